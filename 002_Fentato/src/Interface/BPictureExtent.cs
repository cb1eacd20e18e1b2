/*
 * Wraps an opaque native object that is reached only through the pointer in __Instance. A static
 * map of weak references lets __GetOrCreateInstance return the wrapper already recorded for an
 * address, while __CreateInstance builds a wrapper that neither owns nor records the pointer. The
 * private by-value constructor copies the struct into new memory, marks it as owned and records
 * it.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Collections.Concurrent;
    using global::System.Runtime.CompilerServices;

    public unsafe partial class BPictureExtent
    {
        /// <summary>
        /// The native layout is opaque to the bindings: they only hold pointers to it.
        /// </summary>
        public partial struct __Internal
        {
        }

        public IntPtr __Instance { get; protected set; }

        protected bool __ownsNativeInstance;

        /// <summary>
        /// Entries keep wrappers only weakly, so a collected wrapper counts as absent.
        /// </summary>
        internal static readonly ConcurrentDictionary<IntPtr, global::System.WeakReference<BPictureExtent>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, global::System.WeakReference<BPictureExtent>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, BPictureExtent managed)
        {
            NativeToManagedMap[native] = new global::System.WeakReference<BPictureExtent>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BPictureExtent managed)
        {
            managed = default;
            // Returns false when the address is missing or its wrapper has been collected.
            return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
        }

        internal static BPictureExtent __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new BPictureExtent((__Internal*) native, skipVTables);
        }

        /// <summary>
        /// A zero pointer gives null; a new wrapper is recorded only when saveInstance is true.
        /// </summary>
        internal static BPictureExtent __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var __result0))
                return __result0;
            var __result1 = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, __result1);
            return __result1;
        }

        internal static BPictureExtent __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BPictureExtent(native, skipVTables);
        }

        /// <summary>
        /// Allocates sizeof(__Internal) bytes and copies the struct into them; the caller owns the
        /// memory.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BPictureExtent.__Internal));
            *(global::Fentato.Interface.BPictureExtent.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private BPictureExtent(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// A null pointer leaves __Instance at zero; skipVTables has no effect here.
        /// </summary>
        protected BPictureExtent(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }
    }
}
