/*
 * Wraps a native alignment object that holds a horizontal and a vertical alignment mode, and
 * forwards every read, write and comparison to native entry points through P/Invoke. A wrapper
 * either owns its native block or only points at one. It owns the block when it allocates it with
 * AllocHGlobal and then runs a native constructor on it. It only points at one when it is built
 * from an existing address. A static concurrent map from native address to weak reference lets
 * __GetOrCreateInstance hand back an existing wrapper instead of making a second one. Dispose,
 * called directly or from the finalizer, drops the map entry and frees the block only when the
 * wrapper owns it.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// This class hold describes the @ref alignment of a layout object.
    /// 
    /// The class holds two @ref alignment modes. The @ref horizontal alignment
    /// member specifies the alignment of the object contents in horizontal
    /// direction. The @ref vertical alignment member specifies the alignment of
    /// the object contents in vertical direction.
    /// </summary>
    public unsafe class BAlignment : IDisposable
    {
        /// <summary>
        /// The explicit Size of 8 bytes is what sizeof(__Internal) yields, so every AllocHGlobal in
        /// this class reserves exactly 8 bytes for the native object that the native constructors
        /// then fill in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct __Internal
        {
            internal Alignment horizontal;

            internal VerticalAlignment vertical;

            /// <summary>
            /// Every entry point below takes the native object's address as its first argument, in
            /// the place of the C++ this pointer, and the managed wrapper always passes its
            /// __Instance there.
            /// </summary>
            [DllImport("FentatoGlue", EntryPoint = "_ZN10BAlignmentC2Ev", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern void ctor(IntPtr __instance);

            /// <summary>
            /// Copy-constructs into the block at __instance from the object at other, so __instance
            /// must already point at 8 writable bytes.
            /// </summary>
            [DllImport("FentatoGlue", EntryPoint = "_ZN10BAlignmentC2ERKS_", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern void cctor(IntPtr __instance, IntPtr other);

            [DllImport("FentatoGlue", EntryPoint = "_ZN10BAlignmentC2E9alignment18vertical_alignment", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern void ctor(IntPtr __instance, Alignment horizontal, VerticalAlignment vertical);

            [DllImport("FentatoGlue", EntryPoint = "_ZNK10BAlignment10HorizontalEv", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern Alignment Horizontal(IntPtr __instance);

            [DllImport("FentatoGlue", EntryPoint = "_ZNK10BAlignment8VerticalEv", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern VerticalAlignment Vertical(IntPtr __instance);

            /// <summary>
            /// Unlike the other entry points, this one and RelativeVertical bind to the "be"
            /// library rather than "FentatoGlue". A process that loads only the glue library will
            /// fail here at the first call.
            /// </summary>
            [DllImport("be", EntryPoint = "_ZNK10BAlignment18RelativeHorizontalEv", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern float RelativeHorizontal(IntPtr __instance);

            [DllImport("be", EntryPoint = "_ZNK10BAlignment16RelativeVerticalEv", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern float RelativeVertical(IntPtr __instance);

            [DllImport("FentatoGlue", EntryPoint = "_ZN10BAlignment13SetHorizontalE9alignment", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern void SetHorizontal(IntPtr __instance, Alignment horizontal);

            [DllImport("FentatoGlue", EntryPoint = "_ZN10BAlignment11SetVerticalE18vertical_alignment", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern void SetVertical(IntPtr __instance, VerticalAlignment vertical);

            /// <summary>
            /// The return is marshalled as a single byte to match a one-byte C++ bool rather than
            /// the default four-byte Win32 BOOL.
            /// </summary>
            [DllImport("FentatoGlue", EntryPoint = "_ZNK10BAlignment15IsHorizontalSetEv", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            [return: MarshalAs(UnmanagedType.I1)]
            internal static extern bool IsHorizontalSet(IntPtr __instance);

            [DllImport("FentatoGlue", EntryPoint = "_ZNK10BAlignment13IsVerticalSetEv", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            [return: MarshalAs(UnmanagedType.I1)]
            internal static extern bool IsVerticalSet(IntPtr __instance);

            [DllImport("FentatoGlue", EntryPoint = "_ZNK10BAlignmenteqERKS_", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            [return: MarshalAs(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(IntPtr __instance, IntPtr other);

            [DllImport("FentatoGlue", EntryPoint = "_ZNK10BAlignmentneERKS_", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            [return: MarshalAs(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(IntPtr __instance, IntPtr other);
        }
        
        /// <summary>
        /// Address of the native object; it stays Zero when the pointer constructor receives null
        /// and is reset to Zero by Dispose, which is how Dispose detects a repeat call.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Holds weak references so the map alone never keeps a wrapper alive; entries are removed
        /// in Dispose, which the finalizer also reaches.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BAlignment>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BAlignment>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, BAlignment managed)
        {
            // The indexer overwrites any earlier entry for the same address, so the most recently
            // recorded wrapper is the one later lookups return.
            NativeToManagedMap[native] = new WeakReference<BAlignment>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BAlignment managed)
        {
            // managed stays null when the address is absent or when the weak target has already
            // been collected, and false is returned in both cases.
            managed = default;
            WeakReference<BAlignment> weakManaged;
            if (NativeToManagedMap.TryGetValue(native, out weakManaged))
            {
                return weakManaged.TryGetTarget(out managed);
            }
            return false;
        }
        
        /// <summary>
        /// True only for wrappers that allocated their own block; wrappers built around an existing
        /// pointer leave it false, so their Dispose never frees memory they did not allocate.
        /// </summary>
        protected bool __ownsNativeInstance;
        
        /// <summary>
        /// Wraps the address as is: nothing is copied, the wrapper does not own the block, and the
        /// address is not recorded in the map.
        /// </summary>
        internal static BAlignment __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new Fentato.Interface.BAlignment(native.ToPointer(), skipVTables);
        }
        
        /// <summary>
        /// Tries the map first and falls back to a new non-owning wrapper, recording it only when
        /// saveInstance is true. For example, two calls for the same address with saveInstance
        /// false give two distinct wrappers.
        /// </summary>
        internal static BAlignment __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            BAlignment managed;
            if (Interface.BAlignment.__TryGetNativeToManagedMapping(native, out managed))
                return managed;
            managed = Interface.BAlignment.__CreateInstance(native, skipVTables);
            if (saveInstance)
            {
                Interface.BAlignment.__RecordNativeToManagedMapping(native, managed);
            }
            return managed;
        }
        
        /// <summary>
        /// Unlike the pointer overload, this copies the struct value into newly owned native memory
        /// through the private constructor.
        /// </summary>
        internal static BAlignment __CreateInstance(Interface.BAlignment.__Internal native, bool skipVTables = false)
        {
            return new Fentato.Interface.BAlignment(native, skipVTables);
        }

        /// <summary>
        /// Allocates a fresh block and lets the native copy constructor fill it from the
        /// parameter's stack copy; &amp;native is valid only during this call, which is why the
        /// copy must happen here.
        /// </summary>
        private static void* __CopyValue(Interface.BAlignment.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(Interface.BAlignment.__Internal));
            Interface.BAlignment.__Internal.cctor(ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }
        
        /// <summary>
        /// The chained pointer constructor sets __Instance first, and only then is the block marked
        /// as owned and recorded under its new address.
        /// </summary>
        private BAlignment(Fentato.Interface.BAlignment.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }
        
        /// <summary>
        /// A null pointer leaves __Instance at Zero and the wrapper unrecorded and non-owning.
        /// </summary>
        protected BAlignment(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }
        
        /// <summary>
        /// The block is allocated, marked as owned and mapped before the native default constructor
        /// initialises its contents.
        /// </summary>
        public BAlignment()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(Interface.BAlignment.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            Interface.BAlignment.__Internal.ctor((global::System.IntPtr) __Instance);
        }
        
        /// <summary>
        /// Initializes an object with the same content as the @a other object.
        /// </summary>
        public BAlignment(Fentato.Interface.BAlignment other)
        {
            // A null argument is rejected here because the native copy constructor takes a
            // reference, not a pointer.
            if (ReferenceEquals(other, null))
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = other.__Instance;
            // The new wrapper always gets its own block, so disposing either wrapper afterwards
            // leaves the other's native data untouched.
            __Instance = Marshal.AllocHGlobal(sizeof(Interface.BAlignment.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            Interface.BAlignment.__Internal.cctor((global::System.IntPtr) __Instance, __arg0);
        }
        
        public BAlignment(Fentato.Interface.Alignment horizontal, Fentato.Interface.VerticalAlignment vertical)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(Interface.BAlignment.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            Interface.BAlignment.__Internal.ctor((global::System.IntPtr) __Instance, horizontal, vertical);
        }
        
        /// <summary>
        /// The finalizer runs only if Dispose was never called, because Dispose suppresses
        /// finalization.
        /// </summary>
        ~BAlignment()
        {
            Dispose(false, __ownsNativeInstance);
        }
        
        public void Dispose()
        {
            // SuppressFinalize follows the cleanup so the finalizer does not repeat work on an
            // already released block.
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            global::System.GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Whether memory is freed is decided by the __ownsNativeInstance field, and the early
        /// return on Zero makes any second call a no-op.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            WeakReference<BAlignment> _;
            // The map entry is removed before the block is freed, so a later allocation that
            // reuses the same address cannot be resolved to this disposed wrapper.
            Interface.BAlignment.NativeToManagedMap.TryRemove(__Instance, out _);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Resetting to Zero is what makes later Dispose calls, including one from the
            // finalizer, return early.
            __Instance = IntPtr.Zero;
        }
        
        /// <summary>
        /// @returns the horizontal alignment.
        /// </summary>
        public Fentato.Interface.Alignment Horizontal()
        {
            // Reads the value through the native getter rather than from a managed copy, so it
            // reflects any change made on the native side.
            var __ret = Interface.BAlignment.__Internal.Horizontal(__Instance);
            return __ret;
        }
        
        /// <summary>
        /// @returns the vertical alignment.
        /// </summary>
        public Fentato.Interface.VerticalAlignment Vertical()
        {
            var __ret = Interface.BAlignment.__Internal.Vertical(__Instance);
            return __ret;
        }
        
        /// <summary>
        /// Returns the float computed by the native RelativeHorizontal entry point for the current
        /// horizontal mode.
        /// </summary>
        public float RelativeHorizontal()
        {
            var __ret = Interface.BAlignment.__Internal.RelativeHorizontal(__Instance);
            return __ret;
        }
        
        public float RelativeVertical()
        {
            var __ret = Interface.BAlignment.__Internal.RelativeVertical(__Instance);
            return __ret;
        }
        
        /// <summary>
        /// Sets the horizontal alignment to the given @a alignment.
        /// </summary>
        public void SetHorizontal(Fentato.Interface.Alignment horizontal)
        {
            // Writes straight into the native object, so every wrapper that points at the same
            // address sees the new value.
            Interface.BAlignment.__Internal.SetHorizontal(__Instance, horizontal);
        }
        
        /// <summary>
        /// Sets the vertical alignment to the given @a alignment.
        /// </summary>
        public void SetVertical(Fentato.Interface.VerticalAlignment vertical)
        {
            Interface.BAlignment.__Internal.SetVertical(__Instance, vertical);
        }
        
        /// <summary>
        /// @returns whether the horizontal @ref alignment has been set.
        /// </summary>
        public bool IsHorizontalSet()
        {
            var __ret = Interface.BAlignment.__Internal.IsHorizontalSet(__Instance);
            return __ret;
        }
        
        /// <summary>
        /// @returns whether the vertical @ref alignment has been set.
        /// </summary>
        public bool IsVerticalSet()
        {
            var __ret = Interface.BAlignment.__Internal.IsVerticalSet(__Instance);
            return __ret;
        }
        
        /// <summary>
        /// Two null operands compare equal, and exactly one null compares unequal; only when both
        /// are non-null does the native operator decide.
        /// </summary>
        public static bool operator==(BAlignment __op, BAlignment other)
        {
            var __null = ReferenceEquals(__op, null) || ReferenceEquals(other, null);
            if (__null)
                return __null && ReferenceEquals(__op, null) && ReferenceEquals(other, null);
            var __arg0 = __op.__Instance;
            var __arg1 = other.__Instance;
            var __ret = Interface.BAlignment.__Internal.OperatorEqualEqual(__arg0, __arg1);
            return __ret;
        }
        
        public override bool Equals(object obj)
        {
            // A non-BAlignment argument becomes null through the as cast, and since this is never
            // null the comparison then returns false.
            return this == (obj as BAlignment);
        }
        
        /// <summary>
        /// Mirrors operator== with its null cases inverted: (a, null) gives true and (null, null)
        /// gives false, while two real objects are compared by the native inequality operator.
        /// </summary>
        public static bool operator!=(BAlignment __op, BAlignment other)
        {
            var __null = ReferenceEquals(__op, null) || ReferenceEquals(other, null);
            if (__null)
                return !(__null && ReferenceEquals(__op, null) && ReferenceEquals(other, null));
            var __arg0 = __op.__Instance;
            var __arg1 = other.__Instance;
            var __ret = Interface.BAlignment.__Internal.OperatorExclaimEqual(__arg0, __arg1);
            return __ret;
        }
    }
}
