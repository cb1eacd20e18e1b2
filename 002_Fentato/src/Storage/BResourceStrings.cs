/*
 * Wraps a native string-resource object that lives in unmanaged memory behind a managed class. A
 * static map from native addresses to weakly held wrappers lets callbacks from native code find
 * the managed object. Constructors allocate the native block, record the mapping and run the
 * native constructor. They then swap the object's table of virtual-function pointers for a cloned
 * one whose slots point at managed thunks. Native calls through those slots reach the delegate
 * hooks, which look the wrapper up and invoke its virtual methods. A nested wrapper handles a
 * 32-byte native hash entry the same way, but without swapping tables.
 */
namespace Fentato.Storage
{
    using Support;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Collections.Concurrent;

    /// <summary>
    /// Managed binding for a native collection of strings that are looked up
    /// by id from a resource file.
    /// </summary>
    public unsafe class BResourceStrings : IDisposable
    {
        #region Delegate Fields

        /// <summary>
        /// Static delegates for four virtual slots. The VTableLoader static constructor attaches
        /// the hooks to them and turns them into function pointers. Because these fields are
        /// static, the delegates stay reachable and those pointers stay usable.
        /// </summary>
        private static Delegates.Action___IntPtr _dtorDelegateInstance;
        private static Delegates.Func___IntPtr___IntPtr_int _NewStringDelegateInstance;
        private static Delegates.Func___IntPtr___IntPtr_int _FindStringDelegateInstance;
        private static Delegates.Func_int___IntPtr___IntPtr _SetStringFileDelegateInstance;
        #endregion
        /// <summary>
        /// True when this wrapper allocated the native block itself. Dispose frees the memory only
        /// then, and both the finalizer and Dispose pass this flag as the choice to run the native
        /// destructor.
        /// </summary>
        protected bool __ownsNativeInstance;
        /// <summary>
        /// Cached tables of virtual-function pointers. __VTables fills them lazily and SetupVTables
        /// may replace them.
        /// </summary>
        protected CppSharp.Runtime.VTables __vtables;

        /// <summary>
        /// Shared by all instances and threads. Values are weak, so the map never keeps a wrapper
        /// alive, and a collected entry reads as absent.
        /// </summary>
        internal static readonly ConcurrentDictionary<IntPtr, WeakReference<BResourceStrings>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, WeakReference<BResourceStrings>>();

        public IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Overwrites any earlier entry for the same address, so the newest wrapper wins.
        /// </summary>
        internal static void __RecordNativeToManagedMapping(IntPtr native, BResourceStrings managed)
        {
            NativeToManagedMap[native] = new WeakReference<BResourceStrings>(managed);
        }

        /// <summary>
        /// Returns false both when no entry exists and when the wrapper was collected; managed is
        /// null in either case.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BResourceStrings managed)
        {
            managed = null;
            WeakReference<BResourceStrings> managedWeak;
            return NativeToManagedMap.TryGetValue(native, out managedWeak) && managedWeak.TryGetTarget(out managed);
        }

        /// <summary>
        /// Wraps an existing native pointer without claiming ownership, so disposing the result
        /// won't free that memory. A zero pointer gives null.
        /// </summary>
        internal static BResourceStrings __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new BResourceStrings((void*) native, skipVTables);
        }

        /// <summary>
        /// Reuses a live mapped wrapper when there is one. Otherwise it makes a non-owning wrapper
        /// and records it only when saveInstance is true, so an unsaved wrapper is not found by a
        /// later lookup.
        /// </summary>
        internal static BResourceStrings __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            BResourceStrings managed;
            if (__TryGetNativeToManagedMapping(native, out managed))
                return managed;

            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Used by the hooks when native code calls back; throws when the address has no live
        /// wrapper. For owning wrappers it calls SetupVTables with destructorOnly false, which
        /// changes nothing unless the cached tables report IsTransient.
        /// </summary>
        internal static BResourceStrings __GetInstance(IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");

            if (managed.__ownsNativeInstance)
                managed.SetupVTables();
            return managed;
        }

        internal partial struct __Internal
        {
            /// <summary>
            /// Bound by symbol name with Cdecl. The constructor runs on memory the caller has
            /// already allocated.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BResourceStringsC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// Constructor taking an entry reference; the managed side passes the native address of
            /// an EntryRef.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BResourceStringsC2ERK9entry_ref")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr @ref);

            /// <summary>
            /// Plain exported calls that don't go through the virtual table, so managed overrides
            /// and thunks never intercept them.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BResourceStrings9InitCheckEv")]
            internal static extern int InitCheck(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BResourceStrings13GetStringFileEP9entry_ref")]
            internal static extern int GetStringFile(global::System.IntPtr __instance, global::System.IntPtr outRef);
        }

        /// <summary>
        /// Copies the struct by value into new unmanaged memory of sizeof(__Internal), which is 168
        /// bytes per the layout attribute. The caller owns that allocation.
        /// </summary>
        private static void* __CopyValue(BResourceStrings.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(BResourceStrings.__Internal));
            *(BResourceStrings.__Internal*) ret = native;
            return ret.ToPointer();
        }

        internal static BResourceStrings __CreateInstance(BResourceStrings.__Internal native, bool skipVTables = false)
        {
            return new BResourceStrings(native, skipVTables);
        }

        /// <summary>
        /// The chained constructor runs first and sets __Instance and the tables; only afterwards
        /// is ownership marked and the mapping recorded.
        /// </summary>
        private BResourceStrings(BResourceStrings.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// A null pointer leaves __Instance zero, so a later Dispose returns at once. Otherwise the
        /// tables are swapped to the destructor-only set unless skipVTables is true.
        /// </summary>
        protected BResourceStrings(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Order: allocate, record the mapping, run the native constructor, then swap tables. The
        /// flag passed to SetupVTables is true only when the runtime type is exactly this class,
        /// which gives it the destructor-only table. A subclass gets the full table, so native
        /// calls reach its overrides.
        /// </summary>
        public BResourceStrings()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BResourceStrings.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance);
            SetupVTables((GetType().FullName == "Fentato.Storage.BResourceStrings"));
        }

        /// <summary>
        /// A null reference throws because the native side takes a C++ reference. Otherwise the
        /// steps match the default constructor, passing the EntryRef's native address.
        /// </summary>
        public BResourceStrings(EntryRef @ref)
        {
            if (@ref is null)
                throw new global::System.ArgumentNullException("@ref", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @ref.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(BResourceStrings.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance, __arg0);
            SetupVTables((GetType().FullName == "Fentato.Storage.BResourceStrings"));
        }

        /// <summary>
        /// Passes disposing false; the native destructor runs only for owned instances.
        /// </summary>
        ~BResourceStrings()
        {
            Dispose(false, __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The zero check makes repeated calls harmless. Next, the mapping is removed and the table
        /// pointer saved in __VTables.Tables[0] is written back at offset 0. When callNativeDtor is
        /// set, slot 0 of that table is invoked as the destructor. Owned memory is then freed and
        /// __Instance is zeroed.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out var _);

            *(IntPtr*)(__Instance + 0) = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Direct native call whose int status is returned unchanged.
        /// </summary>
        public int InitCheck()
        {
            var __ret = BResourceStrings.__Internal.InitCheck(__Instance);
            return __ret;
        }

        /// <summary>
        /// Dispatches through slot 2 of the table saved in __VTables. The returned pointer is
        /// wrapped by BString.__GetOrCreateInstance without recording a mapping.
        /// </summary>
        public virtual Fentato.Support.BString NewString(int id)
        {
            var __ret = __VTables.GetMethodDelegate<Delegates.Func___IntPtr___IntPtr_int>(0, 2, 0)(__Instance, id);
            return Fentato.Support.BString.__GetOrCreateInstance(__ret, false);
        }

        /// <summary>
        /// Dispatches through slot 3 and decodes the returned pointer as a UTF-8, zero-terminated
        /// string.
        /// </summary>
        public virtual string FindString(int id)
        {
            var __ret = __VTables.GetMethodDelegate<Delegates.Func___IntPtr___IntPtr_int>(0, 3, 0)(__Instance, id);
            return CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
        }

        /// <summary>
        /// Dispatches through slot 4; a null ref passes a zero pointer.
        /// </summary>
        public virtual int SetStringFile(EntryRef @ref)
        {
            var __ret = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr___IntPtr>(0, 4, 0)(__Instance, @ref is null ? global::System.IntPtr.Zero : @ref.__Instance);
            return __ret;
        }

        /// <summary>
        /// Passes outRef's native address so the native side can fill it in; a null outRef passes
        /// zero.
        /// </summary>
        public int GetStringFile(EntryRef outRef)
        {
            var __arg0 = outRef is null ? global::System.IntPtr.Zero : outRef.__Instance;
            var __ret = BResourceStrings.__Internal.GetStringFile(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// Wrapper for a 32-byte native hash entry with its own weak map. It never swaps tables,
        /// and its Dispose calls the native destructor directly.
        /// </summary>
        public class StringIdHash : IDisposable
        {
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Separate from the outer class's map, so one address can map to a wrapper of each
            /// type.
            /// </summary>
            internal static readonly ConcurrentDictionary<IntPtr, WeakReference<BResourceStrings.StringIdHash>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, WeakReference<BResourceStrings.StringIdHash>>();

            public IntPtr __Instance { get; protected set; }

            internal static void __RecordNativeToManagedMapping(IntPtr native, BResourceStrings.StringIdHash managed)
            {
                NativeToManagedMap[native] = new WeakReference<BResourceStrings.StringIdHash>(managed);
            }

            internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BResourceStrings.StringIdHash managed)
            {
                managed = null;
                WeakReference<BResourceStrings.StringIdHash> managedWeak;
                return NativeToManagedMap.TryGetValue(native, out managedWeak) && managedWeak.TryGetTarget(out managed);
            }

            internal static StringIdHash __CreateInstance(IntPtr native, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                return new StringIdHash((void*) native, skipVTables);
            }

            internal static StringIdHash __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                BResourceStrings.StringIdHash managed;
                if (__TryGetNativeToManagedMapping(native, out managed))
                    return managed;

                var result = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }

            internal static StringIdHash __CreateInstance(BResourceStrings.StringIdHash.__Internal native, bool skipVTables = false)
            {
                return new StringIdHash(native, skipVTables);
            }

            private static void* __CopyValue(BResourceStrings.StringIdHash.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(BResourceStrings.StringIdHash.__Internal));
                *(BResourceStrings.StringIdHash.__Internal*) ret = native;
                return ret.ToPointer();
            }

            private StringIdHash(BResourceStrings.StringIdHash.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// On 64-bit the fields fill exactly 32 bytes: next at 0, id at 8 padded to 16, data at
            /// 16, data_alloced at 24, three reserved bytes, then _reserved2 at 28.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 32)]
            internal struct __Internal
            {
                internal global::System.IntPtr next;

                internal int id;

                internal global::System.IntPtr data;

                internal byte data_alloced;

                internal fixed byte _reserved1[3];

                internal uint _reserved2;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN16BResourceStrings15_string_id_hashC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);


                /// <summary>
                /// This copy constructor is bound from the FentatoGlue library rather than be; the
                /// managed copy constructor below copies bytes instead of calling it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN16BResourceStrings15_string_id_hashC2ERKS0_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN16BResourceStrings15_string_id_hashD2Ev")]
                internal static extern void dtor(global::System.IntPtr __instance);

                /// <summary>
                /// str is marshalled as UTF-8 by the custom marshaller, and makeCopy is passed
                /// through as a native bool.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN16BResourceStrings15_string_id_hash13assign_stringEPKcb")]
                internal static extern void AssignString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string str, bool makeCopy);
            }

            /// <summary>
            /// Allocates the fixed 32 bytes that match the struct Size, records the mapping, then
            /// runs the native constructor.
            /// </summary>
            public StringIdHash()
            {
                __Instance = Marshal.AllocHGlobal(32);
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor(__Instance);
            }

            /// <summary>
            /// Copies all 32 bytes of the other entry, including its next and data pointers,
            /// without any native copy constructor. Both entries then hold the same data pointer.
            /// </summary>
            public StringIdHash(BResourceStrings.StringIdHash _0)
            {
                __Instance = Marshal.AllocHGlobal(32);
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *(BResourceStrings.StringIdHash.__Internal*) __Instance = *(BResourceStrings.StringIdHash.__Internal*) _0.__Instance;
            }

            /// <summary>
            /// Non-owning wrapper around existing memory. skipVTables has no effect because this
            /// type does no table handling.
            /// </summary>
            protected StringIdHash(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new IntPtr(native);
            }

            /// <summary>
            /// Forwards straight to the native assign call with the UTF-8 marshalled string.
            /// </summary>
            public void AssignString(string str, bool makeCopy)
            {
                var __arg0 = str;
                BResourceStrings.StringIdHash.__Internal.AssignString(__Instance, __arg0, makeCopy);
            }

            ~StringIdHash()
            {
                Dispose(false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(disposing: true, __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Same order as the outer Dispose without the table restore: unmap, run the destructor
            /// if asked, free if owned, then zero the pointer.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                NativeToManagedMap.TryRemove(__Instance, out var _);

            if(__Instance != IntPtr.Zero && callNativeDtor)
            {
                BResourceStrings.StringIdHash.__Internal.dtor(__Instance);
            }
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Each conversion builds a new owning wrapper and runs the native constructor, so the
        /// result must be disposed like any other.
        /// </summary>
        public static implicit operator BResourceStrings(EntryRef @ref)
        {
            return new BResourceStrings(@ref);
        }

        #region Delegate hooks

        /// <summary>
        /// Runs when native code calls the destructor slot. It finds the wrapper via __GetInstance
        /// and disposes it with callNativeDtor true, which restores the saved table and calls its
        /// slot 0.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).Dispose(true, true);
        }

        /// <summary>
        /// Calls the wrapper's virtual NewString and hands back the BString's native address, or
        /// zero for null.
        /// </summary>
        private static global::System.IntPtr _NewStringDelegateHook(global::System.IntPtr __instance, int id)
        {
            var __ret = __GetInstance(__instance).NewString(id);
            return __ret is null ? global::System.IntPtr.Zero : __ret.__Instance;
        }

        /// <summary>
        /// Copies the managed result into new unmanaged memory as UTF-8 plus a terminating zero
        /// byte; for "ab" that is 3 bytes. The pointer goes back to native code.
        /// </summary>
        private static global::System.IntPtr _FindStringDelegateHook(global::System.IntPtr __instance, int id)
        {
            var __ret = __GetInstance(__instance).FindString(id);
            var __bytes = System.Text.Encoding.UTF8.GetBytes(__ret);
            var __ptr = System.Runtime.InteropServices.Marshal.AllocHGlobal(__bytes.Length + 1);
            System.Runtime.InteropServices.Marshal.Copy(__bytes, 0, __ptr, __bytes.Length);
            System.Runtime.InteropServices.Marshal.WriteByte(__ptr + __bytes.Length, 0);
            return __ptr;
        }

        /// <summary>
        /// Wraps the incoming pointer as an EntryRef without recording it, then calls the virtual
        /// SetStringFile.
        /// </summary>
        private static int _SetStringFileDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @ref)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.Storage.EntryRef.__GetOrCreateInstance(@ref, false);
            var __ret = __target.SetStringFile(__arg0);
            return __ret;
        }

        #endregion

        #region VTables

        /// <summary>
        /// On the first read while empty, captures the pointer at offset 0 of the native object as
        /// the only table. Later reads return the cache, even after a different pointer is written
        /// there.
        /// </summary>
        internal virtual CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                {
                    __vtables.Tables = new IntPtr[]
                    {
                        new IntPtr( *((void**) (__Instance + 0)) ),
                    };
                }

                return __vtables;
            }

            set
            {
                __vtables = value;
            }
        }

        #endregion

        #region SetupVTables

        /// <summary>
        /// Acts only when the cached tables report IsTransient. The loader then writes a managed
        /// table into the object, and its result replaces the cache.
        /// </summary>
        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
            {
                __VTables = BResourceStrings.VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
        }

        #endregion

        #region VTable loader

        /// <summary>
        /// Builds two clones of the native table once per process, with managed thunks in chosen
        /// slots, and writes one of them into each instance.
        /// </summary>
        internal static unsafe class VTableLoader
        {
            /// <summary>
            /// Volatile, so the unlocked first check in SetupVTables sees the write made inside the
            /// lock.
            /// </summary>
            private static volatile bool initialized;

            private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];

            private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];

            /// <summary>
            /// Function pointers for the hooks, in the order destructor, NewString, FindString,
            /// SetStringFile. They go into slots 1 through 4.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[4];

            #region Virtual table function pointers

            private static CppSharp.Runtime.VTables VTables;

            #endregion

            /// <summary>
            /// Tracks the unmanaged memory of the cloned tables; being static, it keeps those
            /// tables allocated.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            static VTableLoader()
            {
                BResourceStrings._dtorDelegateInstance += BResourceStrings._dtorDelegateHook;
                BResourceStrings._NewStringDelegateInstance += BResourceStrings._NewStringDelegateHook;
                BResourceStrings._FindStringDelegateInstance += BResourceStrings._FindStringDelegateHook;
                BResourceStrings._SetStringFileDelegateInstance += BResourceStrings._SetStringFileDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(BResourceStrings._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(BResourceStrings._NewStringDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(BResourceStrings._FindStringDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(BResourceStrings._SetStringFileDelegateInstance);
            }

            #region Table setup


            /// <summary>
            /// Double-checked lock: only the first caller clones, using the table of the instance
            /// it was given, so later instances share tables cloned from that one. Cloning uses the
            /// arguments 0, 14 and 2, with memory tracked by SafeHandles.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                        VTables.Tables = new IntPtr[]
                        {
                            new IntPtr( *((void**)instance + 0) )
                        };

                        VTables.Methods = new System.Delegate[1][];


                        // The destructor-only clone replaces only slot 1, while the full clone
                        // replaces slots 1 to 4. Slot 0 keeps the native entry in both.
                        ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 14, 2);
                        ManagedVTablesDtorOnly[0][1] = Thunks[0];

                        ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 14, 2);
                        ManagedVTables[0][1] = Thunks[0];
                        ManagedVTables[0][2] = Thunks[1];
                        ManagedVTables[0][3] = Thunks[2];
                        ManagedVTables[0][4] = Thunks[3];


                            // One delegate array for the single table, sized 14, the same count
                            // passed to CloneTable.
                            VTables.Methods[0] = new System.Delegate[14];
                            initialized = true;
                        }
                    }
                }

                // Every call, the first included, overwrites the instance's table pointer at
                // offset 0. The returned VTables still holds the native table captured at first
                // setup.
                if (destructorOnly)
                {
                    *((void**)instance + 0) = ManagedVTablesDtorOnly[0];
                }
                else
                {
                    *((void**)instance + 0) = ManagedVTables[0];
                }

                return VTables;
            }

            #endregion


        }

        #endregion

        #region Miscellaneous Data Fields

        [StructLayout(LayoutKind.Sequential, Size = 168)]
        internal partial struct __Internal
        {
            /// <summary>
            /// The table pointer sits at offset 0 of the 168-byte native object, which is why the
            /// code reads and writes the pointer at __Instance + 0.
            /// </summary>
            internal global::System.IntPtr vptr_BResourceStrings;

            internal global::Fentato.Support.BLocker.__Internal _string_lock;

            internal int _init_error;

            internal Fentato.Storage.EntryRef.__Internal fFileRef;

            internal global::System.IntPtr fResources;

            internal global::System.IntPtr fHashTable;

            internal int fHashTableSize;

            internal int fStringCount;

            internal fixed uint _reserved[16];
        }

        #endregion

    }
}
