/*
 * Wraps a native object behind a managed class. Each wrapper holds a pointer to a 24-byte
 * unmanaged block, and its public methods pass that pointer to functions in the native "be"
 * library and return their results unchanged. A wrapper either owns its block, which is allocated
 * here, built by the native constructor and freed on Dispose, or points at memory held elsewhere.
 * A static weak map links native addresses back to wrappers so the same object can be found again
 * from a bare pointer. After construction, the first pointer in the block is swapped for a shared
 * cloned table whose entry 1 calls back into managed code, and Dispose writes the saved pointer
 * back.
 */
namespace Fentato.Storage
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public abstract unsafe partial class BStatable : IDisposable
    {
        /// <summary>
        /// Mirrors the native block: a pointer slot at offset 0, which the table code below reads
        /// and overwrites, followed by 16 reserved bytes. Size pins the whole block at 24 bytes,
        /// which is what the constructors allocate.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        internal unsafe struct __Internal
        {
            internal global::System.IntPtr vptr_BStatable;

            internal fixed uint _reserved[4];

            /// <summary>
            /// The two constructors bind to "FentatoGlue" while every member call binds to "be", so
            /// both libraries must be loadable.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BStatableC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// Fills the block at __instance from the block at _0. The managed copy constructor
            /// passes the source wrapper's __Instance as _0.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BStatableC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

            /// <summary>
            /// Every Is*, Get* and Set* entry takes the wrapper's block pointer as its first
            /// argument, and each bool result is marshalled as a single byte (I1).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BStatable6IsFileEv")]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
            internal static extern bool IsFile(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BStatable11IsDirectoryEv")]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
            internal static extern bool IsDirectory(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BStatable9IsSymLinkEv")]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
            internal static extern bool IsSymLink(global::System.IntPtr __instance);

            /// <summary>
            /// The second pointer is the NodeRef wrapper's own block, or IntPtr.Zero when
            /// GetNodeRef is given null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BStatable10GetNodeRefEP8node_ref")]
            internal static extern int GetNodeRef(global::System.IntPtr __instance, global::System.IntPtr @ref);

            /// <summary>
            /// Out-style entries write their value into the uint or long the pointer addresses, so
            /// that pointer must refer to writable storage that stays put during the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BStatable8GetOwnerEPj")]
            internal static extern int GetOwner(global::System.IntPtr __instance, uint* owner);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BStatable8SetOwnerEj")]
            internal static extern int SetOwner(global::System.IntPtr __instance, uint owner);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BStatable8GetGroupEPj")]
            internal static extern int GetGroup(global::System.IntPtr __instance, uint* group);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BStatable8SetGroupEj")]
            internal static extern int SetGroup(global::System.IntPtr __instance, uint group);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BStatable14GetPermissionsEPj")]
            internal static extern int GetPermissions(global::System.IntPtr __instance, uint* permissions);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BStatable14SetPermissionsEj")]
            internal static extern int SetPermissions(global::System.IntPtr __instance, uint permissions);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BStatable7GetSizeEPl")]
            internal static extern int GetSize(global::System.IntPtr __instance, long* size);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BStatable19GetModificationTimeEPl")]
            internal static extern int GetModificationTime(global::System.IntPtr __instance, long* mtime);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BStatable19SetModificationTimeEl")]
            internal static extern int SetModificationTime(global::System.IntPtr __instance, long mtime);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BStatable15GetCreationTimeEPl")]
            internal static extern int GetCreationTime(global::System.IntPtr __instance, long* ctime);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BStatable15SetCreationTimeEl")]
            internal static extern int SetCreationTime(global::System.IntPtr __instance, long ctime);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BStatable13GetAccessTimeEPl")]
            internal static extern int GetAccessTime(global::System.IntPtr __instance, long* atime);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BStatable13SetAccessTimeEl")]
            internal static extern int SetAccessTime(global::System.IntPtr __instance, long atime);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BStatable9GetVolumeEP7BVolume")]
            internal static extern int GetVolume(global::System.IntPtr __instance, global::System.IntPtr volume);
        }

        public unsafe partial class Private
        {
            /// <summary>
            /// The native layout is opaque to the bindings: they only hold pointers to it.
            /// </summary>
            public partial struct __Internal
            {
            }

            /// <summary>
            /// Address of the wrapped block. It stays IntPtr.Zero when the void* constructor
            /// receives null.
            /// </summary>
            public IntPtr __Instance { get; protected set; }

            /// <summary>
            /// This map is separate from the outer class's map, so addresses recorded for Private
            /// wrappers are looked up only here. Values are weak references, so the map alone never
            /// keeps a wrapper alive.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<global::Fentato.Storage.BStatable.Private>>
                NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<global::Fentato.Storage.BStatable.Private>>();

            protected bool __ownsNativeInstance;

            internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.Storage.BStatable.Private managed)
            {
                // Indexer assignment overwrites any earlier entry for the same address, so the
                // newest wrapper recorded there wins.
                NativeToManagedMap[native] = new WeakReference<global::Fentato.Storage.BStatable.Private>(managed);
            }

            internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.Storage.BStatable.Private managed)
            {
                managed = null;
                WeakReference<global::Fentato.Storage.BStatable.Private> result;
                // Returns false both for an address that was never recorded and for one whose
                // wrapper has since been collected.
                return NativeToManagedMap.TryGetValue(native, out result) && result.TryGetTarget(out managed);
            }

            internal static global::Fentato.Storage.BStatable.Private __CreateInstance(IntPtr native, bool skipVTables = false)
            {
                // A null pointer yields null rather than a wrapper. The new wrapper does not own
                // the block and is not recorded.
                if (native == IntPtr.Zero)
                    return null;
                return new global::Fentato.Storage.BStatable.Private(native.ToPointer(), skipVTables);
            }

            internal static global::Fentato.Storage.BStatable.Private __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                global::Fentato.Storage.BStatable.Private __result0;
                // A live recorded wrapper is reused. Otherwise a fresh, non-owning wrapper is made
                // and recorded only if saveInstance is true.
                if (__TryGetNativeToManagedMapping(native, out __result0))
                    return __result0;
                var __instance = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, __instance);
                return __instance;
            }

            internal static global::Fentato.Storage.BStatable.Private __CreateInstance(global::Fentato.Storage.BStatable.Private.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Storage.BStatable.Private(native, skipVTables);
            }

            /// <summary>
            /// Makes a raw bitwise copy of the struct into a fresh unmanaged block, with no native
            /// copy constructor involved. The caller takes over that memory.
            /// </summary>
            private static void* __CopyValue(global::Fentato.Storage.BStatable.Private.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BStatable.Private.__Internal));
                *(global::Fentato.Storage.BStatable.Private.__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// Wraps a private copy of the value, so this wrapper owns the copy and records itself
            /// under the new address.
            /// </summary>
            private Private(global::Fentato.Storage.BStatable.Private.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Only stores the address. Unlike the outer class, it does not touch any table
            /// pointer.
            /// </summary>
            protected Private(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new IntPtr(native);
            }
        }

        /// <summary>
        /// Address of the native block. It is IntPtr.Zero after Dispose and after construction from
        /// a null pointer, which is how Dispose detects that there is nothing left to do.
        /// </summary>
        public IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Weak map from native address to wrapper. Owning constructors add their entry, Dispose
        /// removes it, and _dtorDelegateHook relies on it to find the wrapper behind a native
        /// callback.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BStatable>>
            NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BStatable>>();

        /// <summary>
        /// True only for blocks this code allocated with AllocHGlobal, and Dispose frees the block
        /// only in that case.
        /// </summary>
        protected bool __ownsNativeInstance;

        internal static void __RecordNativeToManagedMapping(IntPtr native, BStatable managed)
        {
            NativeToManagedMap[native] = new WeakReference<BStatable>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BStatable managed)
        {
            managed = null;
            WeakReference<BStatable> result;
            return NativeToManagedMap.TryGetValue(native, out result) && result.TryGetTarget(out managed);
        }

        /// <summary>
        /// BStatable is abstract, so a bare address is wrapped in the concrete BStatableInternal.
        /// The result does not own the block and, unless skipVTables is set, gets the
        /// destructor-only table.
        /// </summary>
        internal static BStatable __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new global::Fentato.Storage.BStatableInternal(native.ToPointer(), skipVTables);
        }

        internal static BStatable __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            BStatable __result0;
            // Example: two calls on the same address with saveInstance false both miss the map and
            // return two distinct wrappers. With saveInstance true on the first call, the second
            // call returns that same object while it is alive.
            if (__TryGetNativeToManagedMapping(native, out __result0))
                return __result0;
            var __instance = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, __instance);
            return __instance;
        }

        /// <summary>
        /// Used from the native callback. It throws if no live wrapper is recorded for the address,
        /// for instance when the wrapper was created with saveInstance false or has already been
        /// disposed. For owned blocks, SetupVTables runs again before the wrapper is returned.
        /// </summary>
        internal static BStatable __GetInstance(IntPtr native)
        {
            BStatable __result0;
            if (!__TryGetNativeToManagedMapping(native, out __result0))
                throw new global::System.Exception("No managed instance was found");
            var __instance = __result0;
            if (__instance.__ownsNativeInstance)
                __instance.SetupVTables();
            return __instance;
        }

        /// <summary>
        /// Copies the value into a new owned block through BStatableInternal's value constructor,
        /// which records the wrapper.
        /// </summary>
        internal static BStatable __CreateInstance(global::Fentato.Storage.BStatable.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Storage.BStatableInternal(native, skipVTables);
        }

        /// <summary>
        /// Adopts an existing block without owning it. A null pointer leaves __Instance at
        /// IntPtr.Zero and skips table setup. Otherwise, unless skipVTables is set, the
        /// destructor-only table is installed.
        /// </summary>
        protected BStatable(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Allocates the 24-byte block, takes ownership of it and registers it in the map before
        /// the native constructor runs.
        /// </summary>
        protected BStatable()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BStatable.__Internal));
            __ownsNativeInstance = true;

            __RecordNativeToManagedMapping(__Instance, this);
            // SetupVTables reads the first pointer in the block, and AllocHGlobal leaves that
            // memory uninitialised, so the native constructor must fill it first.
            global::Fentato.Storage.BStatable.__Internal.ctor(__Instance);
            // The destructor-only table is chosen only when the runtime type's full name is
            // exactly Fentato.Storage.BStatable. For any other type, the full cloned table is
            // installed.
            SetupVTables(GetType().FullName == "Fentato.Storage.BStatable");
        }

        /// <summary>
        /// A null source throws ArgumentNullException because the native side takes a reference.
        /// Otherwise a fresh owned block is filled by the native copy constructor from the source's
        /// block.
        /// </summary>
        protected BStatable(global::Fentato.Storage.BStatable _0)
        {
            if (ReferenceEquals(_0, null))
                throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = _0.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BStatable.__Internal));
            __ownsNativeInstance = true;

            __RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Storage.BStatable.__Internal.cctor(__Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Storage.BStatable");
        }

        ~BStatable()
        {
            // Performs the same cleanup as Dispose, run by the GC when Dispose was never called.
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            // Stops the finalizer from running the cleanup a second time.
            GC.SuppressFinalize(this);
        }

        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            // Makes repeated Dispose calls, and Dispose after a null-pointer construction, do
            // nothing.
            if (__Instance == IntPtr.Zero)
                return;
            WeakReference<BStatable> __dummy;
            // Unmaps the address so __GetInstance can no longer resolve it. It then writes the
            // pointer saved in __VTables back into slot 0, so the block stops pointing at the
            // shared managed clone.
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            *(IntPtr*) (__Instance + 0) = __VTables.Tables[0];
            // Only owned blocks are freed; a wrapper over memory held elsewhere leaves that memory
            // allocated.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Like every wrapper method below, this forwards __Instance as it stands, which is
        /// IntPtr.Zero after Dispose, and returns the native result unchanged.
        /// </summary>
        public bool IsFile()
        {
            var __ret = global::Fentato.Storage.BStatable.__Internal.IsFile(__Instance);
            return __ret;
        }

        public bool IsDirectory()
        {
            var __ret = global::Fentato.Storage.BStatable.__Internal.IsDirectory(__Instance);
            return __ret;
        }

        public bool IsSymLink()
        {
            var __ret = global::Fentato.Storage.BStatable.__Internal.IsSymLink(__Instance);
            return __ret;
        }

        /// <summary>
        /// A null NodeRef is passed to native code as IntPtr.Zero rather than rejected.
        /// </summary>
        public int GetNodeRef(global::Fentato.Storage.NodeRef @ref)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? IntPtr.Zero : @ref.__Instance;
            var __ret = global::Fentato.Storage.BStatable.__Internal.GetNodeRef(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// The int result of this and the other Set* methods comes straight from the native call;
        /// no check is made and no exception is raised here.
        /// </summary>
        public int SetOwner(uint owner)
        {
            var __ret = global::Fentato.Storage.BStatable.__Internal.SetOwner(__Instance, owner);
            return __ret;
        }

        public int SetGroup(uint group)
        {
            var __ret = global::Fentato.Storage.BStatable.__Internal.SetGroup(__Instance, group);
            return __ret;
        }

        public int SetPermissions(uint permissions)
        {
            var __ret = global::Fentato.Storage.BStatable.__Internal.SetPermissions(__Instance, permissions);
            return __ret;
        }

        public int SetModificationTime(long mtime)
        {
            var __ret = global::Fentato.Storage.BStatable.__Internal.SetModificationTime(__Instance, mtime);
            return __ret;
        }

        public int SetCreationTime(long ctime)
        {
            var __ret = global::Fentato.Storage.BStatable.__Internal.SetCreationTime(__Instance, ctime);
            return __ret;
        }

        public int SetAccessTime(long atime)
        {
            var __ret = global::Fentato.Storage.BStatable.__Internal.SetAccessTime(__Instance, atime);
            return __ret;
        }

        /// <summary>
        /// Uses the same null handling as GetNodeRef: a null BVolume becomes IntPtr.Zero.
        /// </summary>
        public int GetVolume(global::Fentato.Storage.BVolume volume)
        {
            var __arg0 = ReferenceEquals(volume, null) ? IntPtr.Zero : volume.__Instance;
            var __ret = global::Fentato.Storage.BStatable.__Internal.GetVolume(__Instance, __arg0);
            return __ret;
        }

        #region Virtual table interop

        /// <summary>
        /// Held in a static field because native code keeps only the function pointer. Without this
        /// reference, the delegate could be collected while the cloned tables still point at its
        /// thunk.
        /// </summary>
        private static global::Fentato.Storage.Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Target of entry 1 in both cloned tables. It resolves the wrapper for the calling native
        /// address and disposes it with callNativeDtor true; an unmapped address makes
        /// __GetInstance throw.
        /// </summary>
        private static void _dtorDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Dispose(disposing: true, callNativeDtor: true);
        }

        /// <summary>
        /// Builds the cloned tables once per process and reuses them for every instance. The first
        /// instance passed in decides which native table is cloned and saved.
        /// </summary>
        internal static unsafe class VTableLoader
        {
            /// <summary>
            /// Marked volatile so the unlocked first check sees a write made under the lock by
            /// another thread.
            /// </summary>
            private static volatile bool initialized;
            private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
            private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
            /// <summary>
            /// Thunks[0] is the native-callable pointer for _dtorDelegateHook, set once by the
            /// static constructor.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[1];
            private static global::CppSharp.Runtime.VTables VTables;
            /// <summary>
            /// Collects the handles CloneTable creates for the cloned tables. Because the list is
            /// static, it holds them for as long as the type stays loaded.
            /// </summary>
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>
                SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            static VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
            }

            public static global::CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking: the unlocked test skips the lock once setup is done, and
                // the second test under the lock stops two racing threads from cloning twice.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Saves the instance's current first pointer. This becomes the Tables
                            // value every later caller receives, and the one Dispose writes back.
                            VTables.Tables = new IntPtr[] { *(IntPtr*) (instance + 0) };
                            VTables.Methods = new Delegate[1][];

                            // Two clones of the same native table are made. In each clone, entry 1
                            // is replaced by the thunk, so both variants route that entry to
                            // _dtorDelegateHook.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 9, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 9, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            VTables.Methods[0] = new Delegate[9];
                            // Set last, after both tables exist, so a thread that sees true on the
                            // unlocked check never reads half-built tables.
                            initialized = true;
                        }
                    }
                }

                // Overwrites the instance's first pointer with the chosen shared clone. This runs
                // on every call, not only the first.
                if (destructorOnly)
                {
                    *(IntPtr**) (instance + 0) = ManagedVTablesDtorOnly[0];
                }
                else
                {
                    *(IntPtr**) (instance + 0) = ManagedVTables[0];
                }
                return VTables;
            }
        }

        /// <summary>
        /// Per-instance table info. It stays empty until first read through __VTables or set by
        /// SetupVTables.
        /// </summary>
        protected global::CppSharp.Runtime.VTables __vtables;

        internal virtual global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // On first read, captures whatever pointer currently sits in slot 0 of the block.
                if (__vtables.IsEmpty)
                    __vtables.Tables = new IntPtr[] { *(IntPtr*) (__Instance + 0) };
                return __vtables;
            }

            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Calls the loader only when the current table info reports IsTransient. It then stores
        /// what the loader returns, so later reads of __VTables, including the restore in Dispose,
        /// use the saved native pointer.
        /// </summary>
        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        #endregion
    }
}
