/*
 * Holds a native alert view, whose layout is opaque here, behind a managed wrapper and tracks
 * wrappers in a table keyed by native address. __GetOrCreateInstance reuses a recorded live
 * wrapper and otherwise creates one that borrows the address. The __Internal path instead copies
 * the value into fresh unmanaged memory that the wrapper owns and records.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;

    public unsafe partial class TAlertView
    {
        /// <summary>
        /// The native layout is opaque to the bindings: they only hold pointers to it.
        /// </summary>
        public partial struct __Internal
        {
        }

        /// <summary>
        /// Left as IntPtr.Zero when the raw-pointer constructor receives null; otherwise holds the
        /// native address passed in or allocated.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        protected bool __ownsNativeInstance;

        /// <summary>
        /// Each value is a weak reference, so a recorded wrapper can still be garbage-collected;
        /// its entry then stays but lookups for it fail.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<Fentato.Interface.TAlertView>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<Fentato.Interface.TAlertView>>();

        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.TAlertView @managed)
        {
            Fentato.Interface.TAlertView.NativeToManagedMap[native] = new global::System.WeakReference<Fentato.Interface.TAlertView>(@managed);
        }

        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.TAlertView @managed)
        {
            @managed = null;
            // Returns false both for an unknown address and for one whose wrapper was collected,
            // leaving managed null.
            return Fentato.Interface.TAlertView.NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out @managed);
        }

        internal static TAlertView __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return native == global::System.IntPtr.Zero ? null : new global::Fentato.Interface.TAlertView((native).ToPointer(), skipVTables);
        }

        internal static TAlertView __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var __result0))
                return __result0;
            var __result1 = Fentato.Interface.TAlertView.__CreateInstance(native, skipVTables);
            // Only with saveInstance is the new wrapper recorded; otherwise each call for an
            // unrecorded address returns a distinct wrapper.
            if (saveInstance)
            {
                __RecordNativeToManagedMapping(native, __result1);
            }
            return __result1;
        }

        internal static TAlertView __CreateInstance(Fentato.Interface.TAlertView.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.TAlertView(native, skipVTables);
        }

        private static void* __CopyValue(Fentato.Interface.TAlertView.__Internal native)
        {
            // The value is copied by plain assignment into the new allocation; no native function
            // runs on it.
            var ret = Marshal.AllocHGlobal(sizeof(Fentato.Interface.TAlertView.__Internal));
            *((Fentato.Interface.TAlertView.__Internal*) ret) = native;
            return ret.ToPointer();
        }

        private TAlertView(Fentato.Interface.TAlertView.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected TAlertView(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }
    }
}
