/*
 * Wraps a native record of a device number, a directory number and a name pointer, so managed code
 * can create, copy, rename, compare and release it through functions in the native "be" library.
 * Owning wrappers allocate a 24-byte unmanaged block and run the native constructor into it. On
 * Dispose or finalization, they run the native destructor before freeing the block, while wrappers
 * made from a bare address do neither. A static weak map from address to wrapper lets existing
 * wrappers be found again. The equality operators settle null cases in managed code and defer to
 * native comparison otherwise.
 */
namespace Fentato.Storage
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public unsafe class EntryRef : IDisposable
    {
        /// <summary>
        /// Sequential layout, with Size pinning the block at 24 bytes, the amount every constructor
        /// allocates. The name field holds a native character pointer, not a managed string.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        internal struct __Internal
        {
            internal int device;

            internal long directory;

            internal global::System.IntPtr name;

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9entry_refC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// The name string is converted to UTF-8 by the CppSharp UTF8Marshaller before the
            /// native call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9entry_refC2EilPKc")]
            internal static extern void ctor(global::System.IntPtr __instance, int dev, long dir,
                [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9entry_refC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr @ref);

            /// <summary>
            /// Dispose runs this native destructor only when callNativeDtor is true, and always
            /// before the block is freed.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9entry_refD2Ev")]
            internal static extern void dtor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9entry_ref8set_nameEPKc")]
            internal static extern int SetName(global::System.IntPtr __instance,
                [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name);

            /// <summary>
            /// Equality and inequality are separate native entry points, and the managed == and !=
            /// operators each call their own.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9entry_refeqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr @ref);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9entry_refneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr @ref);
        }

        public IntPtr __Instance { get; protected set; }

        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<EntryRef>>
            NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<EntryRef>>();

        /// <summary>
        /// Set only by constructors that allocate the block. It decides both whether the finalizer
        /// asks for the native destructor and whether the block is freed.
        /// </summary>
        protected bool __ownsNativeInstance;

        internal static void __RecordNativeToManagedMapping(IntPtr native, EntryRef managed)
        {
            NativeToManagedMap[native] = new WeakReference<EntryRef>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out EntryRef managed)
        {
            managed = null;
            WeakReference<EntryRef> result;
            // Returns false for an unknown address and for a wrapper that has already been
            // collected.
            return NativeToManagedMap.TryGetValue(native, out result) && result.TryGetTarget(out managed);
        }

        internal static EntryRef __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new EntryRef(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Example: a first call with saveInstance true records the new wrapper, so a second call
        /// on the same address returns that same object while it is alive.
        /// </summary>
        internal static EntryRef __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            EntryRef __result0;
            if (__TryGetNativeToManagedMapping(native, out __result0))
                return __result0;
            var __instance = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, __instance);
            return __instance;
        }

        internal static EntryRef __CreateInstance(global::Fentato.Storage.EntryRef.__Internal native, bool skipVTables = false)
        {
            return new Fentato.Storage.EntryRef(native, skipVTables);
        }

        /// <summary>
        /// Unlike a raw copy, the native copy constructor copies the value from a pointer to this
        /// stack parameter, so the new block gets whatever that native copy does with the name.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Storage.EntryRef.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.EntryRef.__Internal));
            global::Fentato.Storage.EntryRef.__Internal.cctor(ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }

        /// <summary>
        /// Owns the copied block, so Dispose will run the native destructor on it and then free it.
        /// </summary>
        private EntryRef(global::Fentato.Storage.EntryRef.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Adopts a block held elsewhere without owning it, so disposal later neither destroys nor
        /// frees it.
        /// </summary>
        protected EntryRef(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }

        /// <summary>
        /// Registers the block and then lets the native default constructor initialise it, since
        /// AllocHGlobal memory starts uninitialised.
        /// </summary>
        public EntryRef()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.EntryRef.__Internal));
            __ownsNativeInstance = true;

            __RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Storage.EntryRef.__Internal.ctor(__Instance);
        }

        public EntryRef(int dev, long dir, string name)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.EntryRef.__Internal));
            __ownsNativeInstance = true;

            __RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Storage.EntryRef.__Internal.ctor(__Instance, dev, dir, name);
        }

        /// <summary>
        /// A null source throws ArgumentNullException. Otherwise the native copy constructor fills
        /// the new block from the source's block.
        /// </summary>
        public EntryRef(Fentato.Storage.EntryRef @ref)
        {
            if (ReferenceEquals(@ref, null))
                throw new global::System.ArgumentNullException("@ref", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @ref.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.EntryRef.__Internal));
            __ownsNativeInstance = true;

            __RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Storage.EntryRef.__Internal.cctor(__Instance, __arg0);
        }

        ~EntryRef()
        {
            // Runs when the GC collects a wrapper that was never disposed explicitly.
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }

        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            WeakReference<EntryRef> __dummy;
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            // Runs the destructor before FreeHGlobal so the native object is torn down while its
            // memory is still valid.
            if (callNativeDtor)
                Fentato.Storage.EntryRef.__Internal.dtor(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Replaces the name through the native setter and passes its int result back unchanged.
        /// </summary>
        public int SetName(string name)
        {
            var __ret = Fentato.Storage.EntryRef.__Internal.SetName(__Instance, name);
            return __ret;
        }

        public static bool operator==(EntryRef __op, EntryRef @ref)
        {
            // Null cases never reach native code: both null gives true, and exactly one null gives
            // false.
            var  __opNull = ReferenceEquals(__op, null);
            var  __refNull = ReferenceEquals(@ref, null);
            if (__opNull || __refNull)
                return __opNull && __refNull;
            var __arg0 = __op.__Instance;
            var __arg1 = @ref.__Instance;
            var __ret = Fentato.Storage.EntryRef.__Internal.OperatorEqualEqual(__arg0, __arg1);
            return __ret;
        }

		/// <summary>
		/// A non-EntryRef argument becomes null through as, and since this is not null, the result
		/// is false.
		/// </summary>
		public override bool Equals(object obj)
        {
            return this == (obj as global::Fentato.Storage.EntryRef);
        }

        public static bool operator!=(EntryRef __op, EntryRef @ref)
        {
            // Mirror of ==: exactly one null side gives true, and both null gives false.
            var  __opNull = ReferenceEquals(__op, null);
            var  __refNull = ReferenceEquals(@ref, null);
            if (__opNull || __refNull)
                return !(__opNull && __refNull);
            var __arg0 = __op.__Instance;
            var __arg1 = @ref.__Instance;
            var __ret = Fentato.Storage.EntryRef.__Internal.OperatorExclaimEqual(__arg0, __arg1);
            return __ret;
        }
    }
}
