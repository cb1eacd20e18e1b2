/*
 * Wraps a native archiver in a managed class that either owns or borrows the native block at
 * __Instance, with a weak-reference map for finding a wrapper by address. Unlike BArchivable, it
 * installs no method table, so native code never calls back into it and its destructor is called
 * directly by entry point. Its public methods pass their arguments, with managed objects reduced
 * to their native addresses, straight to native functions and return the int or bool result
 * unchanged; ArchiveMessage hands the resulting message pointer to BMessage for wrapping.
 */
namespace Fentato.Support
{
    using global::Fentato.App;
    using global::System;
    using global::System.Collections.Concurrent;
    using global::System.Runtime.InteropServices;
    using global::System.Security;

    public unsafe class BArchiver : IDisposable
    {
        /// <summary>
        /// True only when this wrapper allocated the block; only then do the public Dispose and the
        /// finalizer destroy and free it.
        /// </summary>
        protected bool __ownsNativeInstance;
        public IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Weak references, so the map alone does not keep a wrapper alive; a collected entry reads
        /// as missing.
        /// </summary>
        internal static readonly
            ConcurrentDictionary<IntPtr, WeakReference<global::Fentato.Support.BArchiver>> NativeToManagedMap = new
			ConcurrentDictionary<IntPtr, WeakReference<global::Fentato.Support.BArchiver>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.Support.BArchiver managed)
        {
            // Overwrites any earlier entry for the same address.
            NativeToManagedMap[native] = new WeakReference<global::Fentato.Support.BArchiver>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.Support.BArchiver managed)
		{
            managed = default;
            return NativeToManagedMap.TryGetValue(native, out var managedWeak) &&
                   managedWeak.TryGetTarget(out managed);
        }

        /// <summary>
        /// Non-owning and not recorded in the map; a zero pointer gives null.
        /// </summary>
        internal static global::Fentato.Support.BArchiver __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new global::Fentato.Support.BArchiver(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Reuses a live mapped wrapper, otherwise creates a non-owning one and records it only
        /// when saveInstance is true.
        /// </summary>
        internal static global::Fentato.Support.BArchiver __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
		{
            if (native == IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var managed))
                       return (global::Fentato.Support.BArchiver) managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance) {
                       __RecordNativeToManagedMapping(native, result);
            }
            return result;
        }

        internal static global::Fentato.Support.BArchiver __CreateInstance(BArchiver.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Support.BArchiver(native, skipVTables);
        }

        /// <summary>
        /// Two pointers take 16 bytes on a 64-bit process, the flag sits at 16, and the 8-byte
        /// reserved block aligns to 4 at offset 20, ending at 28; Size pads the struct to 32.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 32)]
        internal struct __Internal
        {
            internal global::System.IntPtr fManager;
            internal global::System.IntPtr fArchive;
            internal byte fFinished;
            internal global::Fentato.Support.BArchiver.__Internal.u _reserved;

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BArchiverC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BArchiverD2Ev")]
            internal static extern void dtor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BArchiver13AddArchivableEPKcP11BArchivableb")]
            internal static extern int AddArchivable(global::System.IntPtr __instance,
                [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name,
                global::System.IntPtr archivable, bool deep);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BArchiver21GetTokenForArchivableEP11BArchivableRi")]
            internal static extern int GetTokenForArchivable(global::System.IntPtr __instance,
                global::System.IntPtr archivable, int* _token);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BArchiver21GetTokenForArchivableEP11BArchivablebRi")]
            internal static extern int GetTokenForArchivable(global::System.IntPtr __instance,
                global::System.IntPtr archivable, bool deep, int* _token);

            /// <summary>
            /// The native result is read as a one-byte boolean.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BArchiver10IsArchivedEP11BArchivable")]
            [return: MarshalAs(UnmanagedType.I1)]
            internal static extern bool IsArchived(global::System.IntPtr __instance, global::System.IntPtr archivable);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BArchiver6FinishEi")]
            internal static extern int Finish(global::System.IntPtr __instance, int err);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BArchiver14ArchiveMessageEv")]
            internal static extern global::System.IntPtr ArchiveMessage(global::System.IntPtr __instance);

            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public partial struct u
            {
                public uint FixedElementField;
            }
        }

        /// <summary>
        /// Plain bitwise copy into a new block with no native copy constructor; the wrapper built
        /// from it owns the block.
        /// </summary>
        private static void* __CopyValue(BArchiver.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BArchiver.__Internal));
            *(global::Fentato.Support.BArchiver.__Internal*) ret = native;
            return ret.ToPointer();
        }
        
        private BArchiver(BArchiver.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Borrows the pointer without ownership; a null pointer leaves __Instance at zero, so
        /// Dispose does nothing.
        /// </summary>
        protected BArchiver(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        /// <summary>
        /// Allocates and owns the block and records the mapping before the native constructor runs;
        /// a null message goes as a zero pointer.
        /// </summary>
        public BArchiver(global::Fentato.App.BMessage archive)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BArchiver.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
            __Internal.ctor((__Instance), __arg0);
        }

        /// <summary>
        /// Runs only if Dispose was not called; owned memory is still destroyed and freed.
        /// </summary>
        ~BArchiver()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Removes the mapping, destroys only when asked, frees only owned memory, then zeroes
        /// __Instance so a repeat call returns at the guard.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out _);
            if (callNativeDtor)
                __Internal.dtor(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// The name is marshalled as UTF-8 and a null archivable goes as a zero pointer; the native
        /// int result comes back unchanged.
        /// </summary>
        public int AddArchivable(string name, BArchivable archivable, bool deep = true)
        {
            var __arg1 = archivable is null ? global::System.IntPtr.Zero : archivable.__Instance;
            var __ret = __Internal.AddArchivable(__Instance, name, __arg1, deep);
            return __ret;
        }

        public bool IsArchived(BArchivable archivable)
        {
            var __arg0 = archivable is null ? global::System.IntPtr.Zero : archivable.__Instance;
            var __ret = __Internal.IsArchived(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// err defaults to 0 and is passed to the native call as is.
        /// </summary>
        public int Finish(int err = 0)
        {
            var __ret = __Internal.Finish(__Instance, err);
            return __ret;
        }

        public BMessage ArchiveMessage()
        {
            var __ret = __Internal.ArchiveMessage(__Instance);
            // The native pointer goes to BMessage.__GetOrCreateInstance with true as its second
            // argument, the same call shape BArchivable.Instantiate uses for its own type.
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(__ret, true);
            return __result0;
        }


        /// <summary>
        /// Each conversion allocates and owns a new native archiver on the message, so each result
        /// needs its own Dispose.
        /// </summary>
        public static implicit operator global::Fentato.Support.BArchiver(global::Fentato.App.BMessage archive)
        {
            return new global::Fentato.Support.BArchiver(archive);
        }
    }
}
