/*
 * Wraps a native BEntry object from the "be" library, so managed code can create, query, retarget,
 * rename, move and remove it through P/Invoke calls on a native block that the wrapper usually
 * allocates itself. Each public member forwards to a matching extern in __Internal. It passes
 * __Instance, plus the __Instance of any wrapper argument or IntPtr.Zero for a null one. The
 * native-to-managed map in BStatable turns a native pointer back into its wrapper, and the
 * destructor thunk depends on that lookup. Allocating constructors record the mapping and then
 * swap the object's table pointer for a managed clone. Dispose removes the mapping, restores the
 * original table pointer and frees the block.
 */
namespace Fentato.Storage
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text;
    using CppSharp.Runtime;

    using Fentato.Storage;

    /// <summary>
    /// Instance members all work through __Instance, a pointer to a block laid out as __Internal.
    /// Once Dispose has zeroed it, any forwarding method passes IntPtr.Zero to native code.
    /// </summary>
    public unsafe class BEntry : global::Fentato.Storage.BStatable, IDisposable
    {
        /// <summary>
        /// Wraps an existing native pointer without setting ownership or recording a mapping, and
        /// returns null for a zero pointer.
        /// </summary>
        internal static new BEntry __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Storage.BEntry(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns the live wrapper already mapped to native if there is one. Otherwise it creates
        /// a wrapper and records it only when saveInstance is true, so repeated calls with
        /// saveInstance false give separate wrappers for one pointer. The cast throws
        /// InvalidCastException if the mapped BStatable is not a BEntry.
        /// </summary>
        internal static new BEntry __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            global::Fentato.Storage.BStatable __result0;
            if (global::Fentato.Storage.BStatable.__TryGetNativeToManagedMapping(native, out __result0))
                return (global::Fentato.Storage.BEntry) __result0;
            var __instance = __CreateInstance(native, skipVTables);
            if (saveInstance)
                global::Fentato.Storage.BStatable.__RecordNativeToManagedMapping(native, __instance);
            return __instance;
        }

        /// <summary>
        /// The destructor hook uses this. Unlike __GetOrCreateInstance it never creates a wrapper,
        /// and it throws when the pointer has no live mapping. For an owning wrapper it calls
        /// SetupVTables again, which replaces the tables only while they report IsTransient.
        /// </summary>
        internal static new BEntry __GetInstance(global::System.IntPtr native)
        {
            global::Fentato.Storage.BStatable __result0;
            if (!global::Fentato.Storage.BStatable.__TryGetNativeToManagedMapping(native, out __result0))
                throw new global::System.Exception("No managed instance was found");

            var result = (global::Fentato.Storage.BEntry) __result0;
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        /// <summary>
        /// Mirrors the native object's 64-byte layout, with the table pointer at offset 0; the
        /// vtable code reads and overwrites that field. The nested externs bind to C++ symbols in
        /// "be" using cdecl, and each takes the object pointer first.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 64)]
        public struct __Internal
        {
            internal global::System.IntPtr vptr_BStatable;

            internal fixed uint _reserved[4];

            internal int fDirFd;

            internal global::System.IntPtr fName;

            internal int fCStatus;

            internal fixed uint _reserved1[4];

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BEntryC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BEntryC2EPK10BDirectoryPKcb")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr dir, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string path, bool traverse);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BEntryC2EPK9entry_refb")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr @ref, bool traverse);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BEntryC2EPKcb")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string path, bool traverse);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BEntryC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr entry);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BEntry9InitCheckEv")]
            internal static extern int InitCheck(global::System.IntPtr __instance);

            /// <summary>
            /// The return is marshaled as a one-byte bool (UnmanagedType.I1) to match a C++ bool
            /// rather than the default four-byte BOOL.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BEntry6ExistsEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Exists(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BEntry4NameEv")]
            internal static extern global::System.IntPtr Name(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BEntry5SetToEPK10BDirectoryPKcb")]
            internal static extern int SetTo(global::System.IntPtr __instance, global::System.IntPtr dir, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string path, bool traverse);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BEntry5SetToEPK9entry_refb")]
            internal static extern int SetTo(global::System.IntPtr __instance, global::System.IntPtr @ref, bool traverse);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BEntry5SetToEPKcb")]
            internal static extern int SetTo(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string path, bool traverse);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BEntry5UnsetEv")]
            internal static extern void Unset(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BEntry6GetRefEP9entry_ref")]
            internal static extern int GetRef(global::System.IntPtr __instance, global::System.IntPtr @ref);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BEntry7GetPathEP5BPath")]
            internal static extern int GetPath(global::System.IntPtr __instance, global::System.IntPtr path);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BEntry9GetParentEPS_")]
            internal static extern int GetParent(global::System.IntPtr __instance, global::System.IntPtr entry);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BEntry9GetParentEP10BDirectory")]
            internal static extern int GetParent_1(global::System.IntPtr __instance, global::System.IntPtr dir);

            /// <summary>
            /// Takes a raw byte pointer and no length, so the native side alone decides how many
            /// bytes it writes.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BEntry7GetNameEPc")]
            internal static extern int GetName(global::System.IntPtr __instance, sbyte* buffer);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BEntry6RenameEPKcb")]
            internal static extern int Rename(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string path, bool clobber);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BEntry6MoveToEP10BDirectoryPKcb")]
            internal static extern int MoveTo(global::System.IntPtr __instance, global::System.IntPtr dir, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string path, bool clobber);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BEntry6RemoveEv")]
            internal static extern int Remove(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BEntryeqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr item);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BEntryneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr item);
        }

        /// <summary>
        /// When Tables is empty, the getter captures whatever pointer sits at offset 0 of the
        /// native block. SetupVTables reads this getter before swapping that pointer, so the native
        /// table is what gets captured.
        /// </summary>
        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new IntPtr[]{ *(IntPtr*)((IntPtr) __Instance + 0) };
                return __vtables;
            }

            set
            {
                __vtables = value;
            }
        }
        /// <summary>
        /// Installs the shared managed tables only when the current tables report IsTransient.
        /// destructorOnly picks which of the two cloned tables is written into the object.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if(__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Holds state shared by every BEntry: one cloned table per mode, the destructor thunk, and
        /// the VTables value handed back to each wrapper. The clones are built once, from whichever
        /// instance reaches SetupVTables first.
        /// </summary>
        internal new static class VTableLoader
        {
            static volatile bool initialized;
            static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
            static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
            static readonly IntPtr[] Thunks = new IntPtr[1];
            static CppSharp.Runtime.VTables VTables;
            static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Adds the hook to a static delegate field before taking its function pointer. The
            /// static field keeps the delegate reachable, which a pointer from
            /// Marshal.GetFunctionPointerForDelegate needs for as long as native code may call it.
            /// </summary>
            static VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate<Delegates.Action___IntPtr>(_dtorDelegateInstance);
            }

            public static unsafe CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking. initialized is volatile, so a thread that reads true
                // also sees the filled tables. The second check inside the lock stops two racing
                // threads from both cloning.
                if (!initialized)
                {
                    lock(ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The first instance's current table pointer becomes the native table
                            // recorded for every wrapper.
                            VTables.Tables = new IntPtr[]{ *(IntPtr*)((IntPtr) instance + 0) };
                            VTables.Methods = new System.Delegate[1][];
                            // Each clone copies the native table, and slot 1 is then overwritten
                            // with the destructor thunk, so a native call through that slot enters
                            // _dtorDelegateHook.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 15, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 15, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            VTables.Methods[0] = new System.Delegate[15];
                            // Set last, so a thread that skips the lock never sees partly built
                            // tables.
                            initialized = true;
                        }
                    }
                }
                // Runs on every call, outside the lock: each object gets its own offset-0 pointer
                // redirected to the shared clone that destructorOnly selects.
                if (destructorOnly)
                {
                    *(IntPtr*)((IntPtr) instance + 0) = (IntPtr) ManagedVTablesDtorOnly[0];
                }
                else
                {
                    *(IntPtr*)((IntPtr) instance + 0) = (IntPtr) ManagedVTables[0];
                }
                return VTables;
            }
        }

        /// <summary>
        /// Takes the struct by value and builds an owning wrapper around a fresh native copy
        /// through the private constructor.
        /// </summary>
        internal new static BEntry __CreateInstance(BEntry.__Internal native, bool skipVTables = false)
        {
            return new BEntry(native, skipVTables);
        }

        /// <summary>
        /// Allocates a new block and runs the native copy constructor from the address of the
        /// by-value parameter, so the result does not alias the caller's struct. The returned
        /// memory is freed by the owning wrapper's Dispose.
        /// </summary>
        private static void* __CopyValue(BEntry.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BEntry.__Internal));
            global::Fentato.Storage.BEntry.__Internal.cctor(ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }

        /// <summary>
        /// After the delegated constructor has stored the copied pointer and set up its tables,
        /// this marks the block as owned and maps it. __CreateInstance(IntPtr) does neither.
        /// </summary>
        private BEntry(BEntry.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Every constructor passes through here. With a null pointer it returns at once and leaves
        /// table setup to the caller; the public constructors pass (void*)0 and then allocate for
        /// themselves. With a real pointer it installs the destructor-only table unless skipVTables
        /// is true.
        /// </summary>
        protected BEntry(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// The order matters. Memory is allocated and mapped before the native constructor runs,
        /// and the table swap comes last, after the native constructor has written the table
        /// pointer at offset 0. The argument is true only when the runtime type is exactly BEntry.
        /// A subclass Sub has FullName "Fentato.Storage.Sub", gets false, and receives the full
        /// managed table.
        /// </summary>
        public BEntry()
            : this((void*) 0, false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BEntry.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance));
            SetupVTables(GetType().FullName == "Fentato.Storage.BEntry");
        }

        /// <summary>
        /// A null dir is passed as a zero pointer rather than rejected. The steps follow the same
        /// order as the default constructor.
        /// </summary>
        public BEntry(global::Fentato.Storage.BDirectory dir, string path, bool traverse = false)
            : this((void*) 0, false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BEntry.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = ReferenceEquals(dir, null) ? global::System.IntPtr.Zero : dir.__Instance;
            __Internal.ctor((__Instance), __arg0, path, traverse);
            SetupVTables(GetType().FullName == "Fentato.Storage.BEntry");
        }

        /// <summary>
        /// A null ref becomes a zero pointer; otherwise this matches the default constructor's
        /// order.
        /// </summary>
        public BEntry(global::Fentato.Storage.EntryRef @ref, bool traverse = false)
            : this((void*) 0, false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BEntry.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            __Internal.ctor((__Instance), __arg0, traverse);
            SetupVTables(GetType().FullName == "Fentato.Storage.BEntry");
        }

        /// <summary>
        /// path reaches native code as a UTF-8 C string through CppSharp's UTF8Marshaller.
        /// </summary>
        public BEntry(string path, bool traverse = false)
            : this((void*) 0, false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BEntry.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance), path, traverse);
            SetupVTables(GetType().FullName == "Fentato.Storage.BEntry");
        }

        /// <summary>
        /// Rejects null up front because the native parameter is a reference. The source pointer is
        /// read before allocating, so a throw leaves nothing to free.
        /// </summary>
        public BEntry(global::Fentato.Storage.BEntry entry)
            : this((void*) 0, false)
        {
            if (ReferenceEquals(entry, null))
                throw new global::System.ArgumentNullException("entry", "Cannot be null because it is a C++ reference (&).");

            var __arg0 = entry.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BEntry.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor((__Instance), __arg0);
            SetupVTables(GetType().FullName == "Fentato.Storage.BEntry");
        }

        /// <summary>
        /// Runs only if Dispose was not called first, and asks for the native destructor exactly
        /// when this wrapper owns the block.
        /// </summary>
        ~BEntry()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Returns at once when __Instance is zero, so repeated calls do nothing. The mapping is
        /// removed first, so no lookup can hand out a wrapper that is being torn down.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == System.IntPtr.Zero)
                return;
            System.WeakReference<global::Fentato.Storage.BStatable> __dummy;
            global::Fentato.Storage.BStatable.NativeToManagedMap.TryRemove((IntPtr) __Instance, out __dummy);

            *(IntPtr*)((IntPtr) __Instance + 0) = __VTables.Tables[0];
            // Calling the destructor and freeing are separate decisions: a non-owning wrapper can
            // still be asked to destroy, but it never frees memory it did not allocate.
            if (callNativeDtor)
            __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // The guard at the top checks this zeroed pointer.
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Returns the native status code unchanged, as do the other int-returning methods below.
        /// </summary>
        public int InitCheck()
        {
            var __ret = __Internal.InitCheck(__Instance);
            return __ret;
        }

        public bool Exists()
        {
            var __ret = __Internal.Exists(__Instance);
            return __ret;
        }

        /// <summary>
        /// Reads the native char pointer and decodes it as UTF-8 into a new managed string.
        /// </summary>
        public string Name()
        {
            var __ret = __Internal.Name(__Instance);
            var __retString = global::CppSharp.Runtime.MarshalUtil.GetString(Encoding.UTF8, __ret);
            return __retString;
        }

        /// <summary>
        /// Retargets this existing native object instead of allocating a new one; a null dir
        /// becomes a zero pointer.
        /// </summary>
        public int SetTo(global::Fentato.Storage.BDirectory dir, string path, bool traverse = false)
        {
            var __arg0 = ReferenceEquals(dir, null) ? global::System.IntPtr.Zero : dir.__Instance;
            var __ret = __Internal.SetTo(__Instance, __arg0, path, traverse);
            return __ret;
        }

        public int SetTo(global::Fentato.Storage.EntryRef @ref, bool traverse = false)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __ret = __Internal.SetTo(__Instance, __arg0, traverse);
            return __ret;
        }

        public int SetTo(string path, bool traverse = false)
        {
            var __ret = __Internal.SetTo(__Instance, path, traverse);
            return __ret;
        }

        public void Unset()
        {
            __Internal.Unset(__Instance);
        }

        /// <summary>
        /// The native side writes into the caller's EntryRef block; a null ref passes a zero
        /// pointer.
        /// </summary>
        public int GetRef(global::Fentato.Storage.EntryRef @ref)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __ret = __Internal.GetRef(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// The native side writes into the caller's BPath; a null path passes a zero pointer.
        /// </summary>
        public int GetPath(global::Fentato.Storage.BPath path)
        {
            var __arg0 = ReferenceEquals(path, null) ? global::System.IntPtr.Zero : path.__Instance;
            var __ret = __Internal.GetPath(__Instance, __arg0);
            return __ret;
        }

        public int GetParent(global::Fentato.Storage.BEntry entry)
        {
            var __arg0 = ReferenceEquals(entry, null) ? global::System.IntPtr.Zero : entry.__Instance;
            var __ret = __Internal.GetParent(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// At the extern level both GetParent overloads reduce to (IntPtr, IntPtr), so this one
        /// binds to GetParent_1, whose entry point takes a BDirectory.
        /// </summary>
        public int GetParent(global::Fentato.Storage.BDirectory dir)
        {
            var __arg0 = ReferenceEquals(dir, null) ? global::System.IntPtr.Zero : dir.__Instance;
            var __ret = __Internal.GetParent_1(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// The char pointer is reinterpreted as a byte pointer. The native side writes bytes into
        /// it, and the caller must supply enough room, since no size is passed.
        /// </summary>
        public int GetName(char* buffer)
        {
            var __arg0 = (sbyte*) buffer;
            var __ret = __Internal.GetName(__Instance, __arg0);
            return __ret;
        }

        public int Rename(string path, bool clobber = false)
        {
            var __ret = __Internal.Rename(__Instance, path, clobber);
            return __ret;
        }

        /// <summary>
        /// path defaults to null, and clobber is forwarded unchanged.
        /// </summary>
        public int MoveTo(global::Fentato.Storage.BDirectory dir, string path = default(string), bool clobber = false)
        {
            var __arg0 = ReferenceEquals(dir, null) ? global::System.IntPtr.Zero : dir.__Instance;
            var __ret = __Internal.MoveTo(__Instance, __arg0, path, clobber);
            return __ret;
        }

        public int Remove()
        {
            var __ret = __Internal.Remove(__Instance);
            return __ret;
        }

        /// <summary>
        /// The non-short-circuit | and &amp; settle null cases without a native call: both null
        /// gives true, and exactly one null gives false (| is true, &amp; is false). Only two live
        /// wrappers reach the native operator.
        /// </summary>
        public static bool operator==(BEntry __op, BEntry item)
        {
            if (ReferenceEquals(__op, null) | ReferenceEquals(item, null))
                return ReferenceEquals(__op, null) & ReferenceEquals(item, null);

            var __arg0 = __op.__Instance;
            var __arg1 = item.__Instance;
            var __ret = __Internal.OperatorEqualEqual(__arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// An obj that is not a BEntry becomes null through as. Since this is non-null, the
        /// operator returns false without a native call.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == obj as BEntry;
        }

        /// <summary>
        /// Calls the native inequality operator rather than negating ==. Null handling mirrors ==:
        /// one null gives true, both null give false.
        /// </summary>
        public static bool operator!=(BEntry __op, BEntry item)
        {
            if (ReferenceEquals(__op, null) | ReferenceEquals(item, null))
                return !(ReferenceEquals(__op, null) & ReferenceEquals(item, null));

            var __arg0 = __op.__Instance;
            var __arg1 = item.__Instance;
            var __ret = __Internal.OperatorExclaimEqual(__arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// Each implicit conversion allocates a new owning native object, so a conversion at a call
        /// site creates a wrapper that needs disposing.
        /// </summary>
        public static implicit operator BEntry(global::Fentato.Storage.EntryRef @ref)
        {
            return new global::Fentato.Storage.BEntry(@ref);
        }

        public static implicit operator BEntry(string path)
        {
            return new global::Fentato.Storage.BEntry(path);
        }

        /// <summary>
        /// Static, so the delegate outlives the function pointer stored in Thunks.
        /// </summary>
        private static Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Entered from native code through slot 1 of a cloned table. It resolves the wrapper from
        /// the native pointer and disposes it with the native destructor. __GetInstance throws if
        /// no live mapping exists.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var ___Instance = (BEntry) __GetInstance(__instance);
            ___Instance.Dispose(disposing: true, callNativeDtor: true);
        }
    }
}
