/*
 * Binds a native two-float size value to a managed class that keeps its address in __Instance and
 * forwards every getter, setter and comparison to exported functions of the FentatoGlue library.
 * The public constructors allocate 8 bytes of unmanaged memory, record the new wrapper in a weak
 * per-type table, then run the matching native constructor on that memory. The internal factories
 * instead either wrap an existing address without owning it or copy a value into owned memory.
 * Dispose and the finalizer drop the table entry and free only owned memory, after which
 * __Instance is IntPtr.Zero.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public unsafe class BSize : IDisposable
    {
        /// <summary>
        /// Mirrors the native field layout: width at byte offset 0 and height at offset 4, 8 bytes
        /// in all, which is also the size each owned allocation uses.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct __Internal
        {
            internal float width;

            internal float height;

            /// <summary>
            /// Every entry below takes the object's address as its first argument and uses the
            /// Cdecl convention; entry point names must match the symbols exported by FentatoGlue
            /// exactly.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN5BSizeC2Ev")]
            internal static extern void ctor(System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN5BSizeC2ERKS_")]
            internal static extern void cctor(System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN5BSizeC2Eff")]
            internal static extern void ctor(System.IntPtr __instance, float width, float height);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK5BSize5WidthEv")]
            internal static extern float Width(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK5BSize6HeightEv")]
            internal static extern float Height(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN5BSize3SetEff")]
            internal static extern void Set(global::System.IntPtr __instance, float width, float height);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN5BSize8SetWidthEf")]
            internal static extern void SetWidth(global::System.IntPtr __instance, float width);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN5BSize9SetHeightEf")]
            internal static extern void SetHeight(global::System.IntPtr __instance, float height);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK5BSize12IntegerWidthEv")]
            internal static extern int IntegerWidth(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK5BSize13IntegerHeightEv")]
            internal static extern int IntegerHeight(global::System.IntPtr __instance);

            /// <summary>
            /// UnmanagedType.I1 reads the result as a single byte, as a C++ bool is returned,
            /// instead of the default four-byte Win32 BOOL.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK5BSize10IsWidthSetEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsWidthSet(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK5BSize11IsHeightSetEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsHeightSet(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK5BSizeeqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK5BSizeneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr other);
        }

        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Set by every public constructor and by the __Internal constructor; wrappers made from a
        /// raw pointer leave it false, so Dispose will not free memory they do not own.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Keyed by native address; holding weak references means the table never prevents a
        /// wrapper from being finalized.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<Fentato.Interface.BSize>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<Fentato.Interface.BSize>>();

        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.BSize @managed)
        {
            Fentato.Interface.BSize.NativeToManagedMap[native] = new global::System.WeakReference<Fentato.Interface.BSize>(@managed);
        }

        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.BSize @managed)
        {
            @managed = null;
            // Fails both when the address was never recorded and when its wrapper has been
            // collected; managed is null in either case.
            return Fentato.Interface.BSize.NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out @managed);
        }

        internal static BSize __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return native == global::System.IntPtr.Zero ? null : new global::Fentato.Interface.BSize((native).ToPointer(), skipVTables);
        }

        internal static BSize __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var __result0))
                return __result0;
            var __result1 = Fentato.Interface.BSize.__CreateInstance(native, skipVTables);
            // Without saveInstance the new wrapper is not recorded and does not own the memory, so
            // repeated calls for one address yield separate wrappers.
            if (saveInstance)
            {
                __RecordNativeToManagedMapping(native, __result1);
            }
            return __result1;
        }

        internal static BSize __CreateInstance(Fentato.Interface.BSize.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BSize(native, skipVTables);
        }

        private static void* __CopyValue(Fentato.Interface.BSize.__Internal native)
        {
            // Allocates the 8 bytes and runs the native copy constructor from the address of the
            // by-value parameter; that stack address is valid only during this call, which
            // suffices because the copy is finished before returning.
            var ret = Marshal.AllocHGlobal(sizeof(Fentato.Interface.BSize.__Internal));
            Fentato.Interface.BSize.__Internal.cctor((global::System.IntPtr) ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }

        private BSize(Fentato.Interface.BSize.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            // The chained constructor has already set __Instance from the copy, so the mapping is
            // recorded under the new address.
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected BSize(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        public BSize()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(Fentato.Interface.BSize.__Internal));
            __ownsNativeInstance = true;
            // Recorded before the native constructor runs, so the table already holds this wrapper
            // while the native side initialises the memory.
            __RecordNativeToManagedMapping(__Instance, this);
            Fentato.Interface.BSize.__Internal.ctor((__Instance));
        }

        public BSize(BSize other)
        {
            // A null other throws ArgumentNullException before any memory is allocated.
            if (ReferenceEquals(other, null))
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = other.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(Fentato.Interface.BSize.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            Fentato.Interface.BSize.__Internal.cctor((__Instance), __arg0);
        }

        public BSize(float width, float height)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(Fentato.Interface.BSize.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            Fentato.Interface.BSize.__Internal.ctor((__Instance), width, height);
        }

        ~BSize()
        {
            // Runs only if Dispose was never called, because Dispose suppresses finalization; it
            // frees owned memory the same way.
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            global::System.GC.SuppressFinalize(this);
        }

        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            // IntPtr.Zero marks an already disposed wrapper or one built from a null pointer,
            // which makes a second Dispose or a later finalizer do nothing.
            if (__Instance == IntPtr.Zero)
                return;
            // The entry is removed first, so the table stops mapping the address before the memory
            // can be freed and handed out by a later allocation.
            NativeToManagedMap.TryRemove(__Instance, out _);
            // Only owned memory is released; a wrapper around a borrowed pointer just forgets the
            // address.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal((__Instance));
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Each accessor below passes __Instance unchanged to the native function, so after Dispose
        /// it receives IntPtr.Zero.
        /// </summary>
        public float Width()
        {
            var __ret = Fentato.Interface.BSize.__Internal.Width((__Instance));
            return __ret;
        }

        public float Height()
        {
            var __ret = Fentato.Interface.BSize.__Internal.Height((__Instance));
            return __ret;
        }

        public void Set(float width, float height)
        {
            Fentato.Interface.BSize.__Internal.Set((__Instance), width, height);
        }

        public void SetWidth(float width)
        {
            Fentato.Interface.BSize.__Internal.SetWidth((__Instance), width);
        }

        public void SetHeight(float height)
        {
            Fentato.Interface.BSize.__Internal.SetHeight((__Instance), height);
        }

        public int IntegerWidth()
        {
            var __ret = Fentato.Interface.BSize.__Internal.IntegerWidth((__Instance));
            return __ret;
        }

        public int IntegerHeight()
        {
            var __ret = Fentato.Interface.BSize.__Internal.IntegerHeight((__Instance));
            return __ret;
        }

        public bool IsWidthSet()
        {
            var __ret = Fentato.Interface.BSize.__Internal.IsWidthSet((__Instance));
            return __ret;
        }

        public bool IsHeightSet()
        {
            var __ret = Fentato.Interface.BSize.__Internal.IsHeightSet((__Instance));
            return __ret;
        }

        /// <summary>
        /// Two null operands compare equal and one null operand compares unequal; only when both
        /// are non-null are the two addresses passed to the native equality function. For example,
        /// null == null is true and a non-null size == null is false.
        /// </summary>
        public static unsafe bool operator==(BSize __op, BSize other)
        {
            var __op_is_null = ReferenceEquals(__op, null);
            var other_is_null = ReferenceEquals(other, null);
            if (__op_is_null || other_is_null)
                return __op_is_null && other_is_null;
            var __arg1 = __op.__Instance;
            var __arg0 = other.__Instance;
            var __ret = Fentato.Interface.BSize.__Internal.OperatorEqualEqual(__arg1, __arg0);
            return __ret;
        }

        public override bool Equals(object obj)
        {
            // The as cast turns a non-BSize obj into null, so Equals then returns false because
            // this is never null.
            return this == (obj as global::Fentato.Interface.BSize);
        }

        /// <summary>
        /// Mirrors operator== for null operands: one null gives true, two nulls give false;
        /// otherwise the native inequality function decides.
        /// </summary>
        public static unsafe bool operator!=(BSize __op, BSize other)
        {
            var __op_is_null = ReferenceEquals(__op, null);
            var other_is_null = ReferenceEquals(other, null);
            if (__op_is_null || other_is_null)
                return !(__op_is_null && other_is_null);
            var __arg1 = __op.__Instance;
            var __arg0 = other.__Instance;
            var __ret = Fentato.Interface.BSize.__Internal.OperatorExclaimEqual(__arg1, __arg0);
            return __ret;
        }
    }
}
