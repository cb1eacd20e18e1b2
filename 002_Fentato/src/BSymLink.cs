/*
 * Wraps a native symbolic-link object from the "be" library so managed code can create one, read
 * its target and resolve it to a path. Each public constructor allocates an 80-byte unmanaged
 * block, registers it in the shared native-to-managed map, runs the matching native constructor in
 * place, then swaps the object's table pointer for a managed copy. In that copy the destructor
 * slot is redirected to a managed hook, so a native-side destruction disposes the wrapper.
 * Dispose, the finalizer and that hook all end in one Dispose path, which removes the mapping,
 * runs the native destructor if asked and frees the memory it owns.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Storage
    {
        public unsafe partial class BSymLink : global::Fentato.Storage.BNode, IDisposable
        {
            [StructLayout(LayoutKind.Sequential, Size = 80)]
            public partial struct __Internal
            {
                /// <summary>
                /// The first pointer of the native object holds its table pointer; the __VTables
                /// getter, VTableLoader.SetupVTables and Dispose all read or overwrite this word at
                /// offset 0.
                /// </summary>
                internal global::System.IntPtr vptr_BStatable;

                /// <summary>
                /// The fixed arrays only reserve space so later fields land at the native offsets;
                /// on a 64-bit process the layout runs 0 vptr, 8 _reserved, 24 rudeData, 40 fFd, 44
                /// fAttrFd, 48 fCStatus, 52 _reservedData.
                /// </summary>
                internal fixed uint _reserved[4];

                internal fixed uint rudeData[4];

                internal int fFd;

                internal int fAttrFd;

                internal int fCStatus;

                internal fixed uint _reservedData[4];

                /// <summary>
                /// Pointer alignment moves this field from 68 to 72, so it ends at 80, matching the
                /// declared Size.
                /// </summary>
                internal global::System.IntPtr fSecretEntry;

                /// <summary>
                /// Runs the native default constructor in memory the caller has already allocated;
                /// it does not allocate by itself.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BSymLinkC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);

                /// <summary>
                /// Native copy constructor; both __CopyValue and the copying public constructor use
                /// it to fill a fresh block from an existing object.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BSymLinkC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr other);

                /// <summary>
                /// The string overloads below pass managed strings through the UTF-8 custom
                /// marshaler, so paths reach native code as UTF-8 bytes.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BSymLinkC2EPK9entry_ref")]
                internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr @ref);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BSymLinkC2EPK6BEntry")]
                internal static extern void ctor_2(global::System.IntPtr __instance, global::System.IntPtr entry);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BSymLinkC2EPKc")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string path);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BSymLinkC2EPK10BDirectoryPKc")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr dir, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string path);

                /// <summary>
                /// Native code writes the link target into the caller's buffer, limited by size,
                /// and returns a signed status or length.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BSymLink8ReadLinkEPcm")]
                internal static extern long ReadLink(global::System.IntPtr __instance, sbyte* buf, ulong size);

                /// <summary>
                /// Both MakeLinkedPath overloads write their result into the native path object
                /// passed as the last argument and return a signed status.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BSymLink14MakeLinkedPathEPKcP5BPath")]
                internal static extern long MakeLinkedPath(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string dirPath, global::System.IntPtr path);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BSymLink14MakeLinkedPathEPK10BDirectoryP5BPath")]
                internal static extern long MakeLinkedPath(global::System.IntPtr __instance, global::System.IntPtr dir, global::System.IntPtr path);

                /// <summary>
                /// The native bool is marshalled as a single byte.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8BSymLink10IsAbsoluteEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsAbsolute(global::System.IntPtr __instance);
            }
            
            /// <summary>
            /// Holds the destructor delegate in a static field so it stays reachable while native
            /// tables hold the function pointer made from it.
            /// </summary>
            private static global::Fentato.Storage.Delegates.Action___IntPtr _dtorDelegateInstance;

            /// <summary>
            /// Wraps an existing native pointer without copying it and without setting
            /// __ownsNativeInstance here, so Dispose leaves that memory alone.
            /// </summary>
            internal new static global::Fentato.Storage.BSymLink __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new global::Fentato.Storage.BSymLink((global::Fentato.Storage.BSymLink.__Internal*) native, skipVTables);
            }

            /// <summary>
            /// Checks the shared map first, so one native pointer yields the same wrapper each
            /// time; a new wrapper is recorded only when saveInstance is true.
            /// </summary>
            internal static new global::Fentato.Storage.BSymLink __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                global::Fentato.Storage.BStatable ret;
                if (global::Fentato.Storage.BStatable.__TryGetNativeToManagedMapping(native, out ret))
                    return (global::Fentato.Storage.BSymLink) ret;
                var result = global::Fentato.Storage.BSymLink.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    global::Fentato.Storage.BStatable.__RecordNativeToManagedMapping(native, result);
                return result;
            }

            /// <summary>
            /// Unlike __GetOrCreateInstance, a missing mapping throws instead of creating a
            /// wrapper; the destructor hook relies on this lookup.
            /// </summary>
            internal static new global::Fentato.Storage.BSymLink __GetInstance(global::System.IntPtr native)
            {
                global::Fentato.Storage.BStatable ret;
                if (!global::Fentato.Storage.BStatable.__TryGetNativeToManagedMapping(native, out ret))
                    throw new global::System.Exception("No managed instance was found");

                var result = (global::Fentato.Storage.BSymLink) ret;
                // An owning wrapper gets its tables set up again before it is returned.
                if (result.__ownsNativeInstance)
                    result.SetupVTables();
                return result;
            }

            internal static global::Fentato.Storage.BSymLink __CreateInstance(global::Fentato.Storage.BSymLink.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Storage.BSymLink(native, skipVTables);
            }

            /// <summary>
            /// Allocates a fresh block and copy-constructs into it from the stack copy of the
            /// struct; the pointer is handed to the private constructor below, which marks it owned
            /// so Dispose frees it.
            /// </summary>
            private static void* __CopyValue(global::Fentato.Storage.BSymLink.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BSymLink.__Internal));
                global::Fentato.Storage.BSymLink.__Internal.cctor(ret, new global::System.IntPtr(&native));
                return (void*) ret;
            }

            /// <summary>
            /// Receives a struct by value, so the wrapper owns a private native copy and records it
            /// in the map.
            /// </summary>
            private BSymLink(global::Fentato.Storage.BSymLink.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                global::Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// A null pointer means the calling public constructor will allocate and construct the
            /// object itself, so table setup is left to it.
            /// </summary>
            protected BSymLink(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
                if (native == null)
                    return;
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// The order matters: allocate, mark owned, record the mapping, run the native
            /// constructor, then replace the table pointer. Replacing it earlier would be undone
            /// when the native constructor writes its own table. The exact type gets the
            /// destructor-only table (true); a subclass gets the full table (false).
            /// </summary>
            public BSymLink()
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BSymLink.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Storage.BSymLink.__Internal.ctor((__Instance));
                SetupVTables(GetType().FullName == "Fentato.Storage.BSymLink");
            }

            public BSymLink(global::Fentato.Storage.BSymLink @other)
                : this((void*) null)
            {
                // The native parameter is a reference, so null is rejected before any memory is
                // allocated.
                if (ReferenceEquals(@other, null))
                    throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
                var __arg0 = ReferenceEquals(@other, null) ? global::System.IntPtr.Zero : @other.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BSymLink.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Storage.BSymLink.__Internal.cctor((__Instance), __arg0);
                SetupVTables(GetType().FullName == "Fentato.Storage.BSymLink");
            }

            /// <summary>
            /// A null ref is passed to the native constructor as a zero pointer.
            /// </summary>
            public BSymLink(global::Fentato.Storage.EntryRef @ref)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BSymLink.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
                global::Fentato.Storage.BSymLink.__Internal.ctor_1((__Instance), __arg0);
                SetupVTables(GetType().FullName == "Fentato.Storage.BSymLink");
            }

            public BSymLink(global::Fentato.Storage.BEntry entry)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BSymLink.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = ReferenceEquals(entry, null) ? global::System.IntPtr.Zero : entry.__Instance;
                global::Fentato.Storage.BSymLink.__Internal.ctor_2((__Instance), __arg0);
                SetupVTables(GetType().FullName == "Fentato.Storage.BSymLink");
            }

            /// <summary>
            /// The path reaches the native constructor as UTF-8 through the marshaler on the
            /// import.
            /// </summary>
            public BSymLink(string path)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BSymLink.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Storage.BSymLink.__Internal.ctor((__Instance), path);
                SetupVTables(GetType().FullName == "Fentato.Storage.BSymLink");
            }

            public BSymLink(global::Fentato.Storage.BDirectory dir, string path)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BSymLink.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = ReferenceEquals(dir, null) ? global::System.IntPtr.Zero : dir.__Instance;
                global::Fentato.Storage.BSymLink.__Internal.ctor((__Instance), __arg0, path);
                SetupVTables(GetType().FullName == "Fentato.Storage.BSymLink");
            }

            /// <summary>
            /// Finalizer path: disposing is false, and the native destructor runs only if this
            /// wrapper allocated the object.
            /// </summary>
            ~BSymLink()
            {
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }

            /// <summary>
            /// Setting __Instance to zero at the end makes later calls return here at once, so
            /// Dispose, the finalizer and the hook can each run it without a second free.
            /// </summary>
            protected internal override void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                global::Fentato.Storage.BStatable.NativeToManagedMap.TryRemove(__Instance, out _);
                var native = (global::Fentato.Storage.BSymLink.__Internal*)__Instance;
                *(global::System.IntPtr*)native = __VTables.Tables[0];
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Action___IntPtr>(0, 0, 0)((__Instance));
                // Memory is freed only when this wrapper allocated it; wrappers made by
                // __CreateInstance(IntPtr) leave it to its owner.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            public long ReadLink(char* buf, ulong size)
            {
                // The buffer pointer is reinterpreted, not converted; native code writes raw bytes
                // into it.
                var __arg0 = (sbyte*) buf;
                var __ret = global::Fentato.Storage.BSymLink.__Internal.ReadLink((__Instance), __arg0, size);
                return __ret;
            }

            public long MakeLinkedPath(string dirPath, global::Fentato.Storage.BPath path)
            {
                // A null path becomes a zero pointer, which is handed to native code unchecked.
                var __arg1 = ReferenceEquals(path, null) ? global::System.IntPtr.Zero : path.__Instance;
                var __ret = global::Fentato.Storage.BSymLink.__Internal.MakeLinkedPath((__Instance), dirPath, __arg1);
                return __ret;
            }

            public long MakeLinkedPath(global::Fentato.Storage.BDirectory dir, global::Fentato.Storage.BPath path)
            {
                // Either argument may become a zero pointer if null.
                var __arg0 = ReferenceEquals(dir, null) ? global::System.IntPtr.Zero : dir.__Instance;
                var __arg1 = ReferenceEquals(path, null) ? global::System.IntPtr.Zero : path.__Instance;
                var __ret = global::Fentato.Storage.BSymLink.__Internal.MakeLinkedPath((__Instance), __arg0, __arg1);
                return __ret;
            }

            public bool IsAbsolute()
            {
                var __ret = global::Fentato.Storage.BSymLink.__Internal.IsAbsolute((__Instance));
                return __ret;
            }

            /// <summary>
            /// Each implicit conversion builds a new owning wrapper and a new native object, so a
            /// conversion written inline allocates every time.
            /// </summary>
            public static implicit operator BSymLink(global::Fentato.Storage.EntryRef @ref)
            {
                return new global::Fentato.Storage.BSymLink(@ref);
            }

            public static implicit operator BSymLink(global::Fentato.Storage.BEntry entry)
            {
                return new global::Fentato.Storage.BSymLink(entry);
            }

            public static implicit operator BSymLink(string path)
            {
                return new global::Fentato.Storage.BSymLink(path);
            }

            /// <summary>
            /// Reached through Thunks[0] when native code calls the destructor slot of a managed
            /// table; it finds the wrapper by pointer and disposes it, running the native
            /// destructor.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Storage.BSymLink.__GetInstance(__instance);
                __target.Dispose(disposing: true, callNativeDtor: true);
            }

            internal override CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    // The first access captures whatever table pointer the object holds at that
                    // moment; SetupVTables reads this before overwriting offset 0, so the native
                    // table is what gets saved.
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new System.IntPtr[]
                        {
                            *(global::System.IntPtr*) (__Instance + 0)
                        };
                    return __vtables;
                }
                set
                {
                    __vtables = value;
                }
            }

            internal override void SetupVTables(bool destructorOnly = false)
            {
                // The loader runs only while the current tables report IsTransient; once set, they
                // are kept.
                if (__VTables.IsTransient)
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }

            internal static partial class VTableLoader
            {
                /// <summary>
                /// Checked once without the lock and again inside it, so the shared tables are
                /// built only once across threads; volatile makes the flag set at the end visible
                /// to other threads.
                /// </summary>
                private static volatile bool initialized;
                /// <summary>
                /// One entry each, because the object has a single table pointer at offset 0.
                /// </summary>
                private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
                private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
                private static readonly IntPtr[] Thunks = new IntPtr[1];
                private static CppSharp.Runtime.VTables VTables;
                private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                /// <summary>
                /// Turns the destructor hook into a native-callable pointer once, before any table
                /// is built.
                /// </summary>
                static VTableLoader()
                {
                    global::Fentato.Storage.BSymLink._dtorDelegateInstance += _dtorDelegateHook;
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Storage.BSymLink._dtorDelegateInstance);
                }

                public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
                {
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // The native table captured from the first instance is shared by
                                // every later instance, and so are the cloned tables below.
                                VTables.Tables = new System.IntPtr[] { *(global::System.IntPtr*) (instance + 0) };

                                VTables.Methods = new Delegate[1][];

                                // Copies 22 entries plus the two entries before the table's start;
                                // entry 1 is then replaced with the hook pointer.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 22, offsetRTTI: 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];

                                // The full table is built the same way, with the same destructor
                                // replacement.
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 22, offsetRTTI: 2);
                                ManagedVTables[0][1] = Thunks[0];
                                // Holds 22 empty delegate slots, one per cloned entry.
                                VTables.Methods[0] = new Delegate[22];
                                initialized = true;
                            }
                        }
                    }
                    // Writes the chosen managed table into the object's first word, so later
                    // native calls through that object use it.
                    if (destructorOnly)
                        *(global::System.IntPtr*) (instance + 0) = (global::System.IntPtr) ManagedVTablesDtorOnly[0];
                    else
                        *(global::System.IntPtr*) (instance + 0) = (global::System.IntPtr) ManagedVTables[0];
                    return VTables;
                }
            }
        }
    }
}
