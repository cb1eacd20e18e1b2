/*
 * Keeps managed wrappers around an opaque native pointer, together with a weak-reference map from
 * pointers to wrappers, so a pointer seen again yields the same wrapper while that wrapper is
 * still alive. A wrapper either borrows an existing pointer or, on the by-value path, owns and
 * records a freshly allocated copy.
 */
namespace Fentato.Interface
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::System.Runtime.CompilerServices;
    using global::System.Security;

    public unsafe partial class TrackData
    {
        /// <summary>
        /// The native layout is opaque to the bindings: they only hold pointers to it.
        /// </summary>
        public partial struct __Internal
        {
        }

        /// <summary>
        /// Holds weak references, so a wrapper can still be collected. Its entry then stays in the
        /// map but TryGetTarget fails, and a new wrapper is created. Recording the same pointer
        /// again overwrites the entry.
        /// </summary>
        internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.TrackData>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.TrackData>>();

        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.Interface.TrackData managed)
        {
            NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.TrackData>(managed);
        }

        /// <summary>
        /// Returns false with managed set to null when the pointer is missing or its wrapper has
        /// been collected.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.Interface.TrackData managed)
        {
            managed = default;
            return NativeToManagedMap.TryGetValue(native, out global::System.WeakReference<global::Fentato.Interface.TrackData> weakManaged) && weakManaged.TryGetTarget(out managed);
        }

        internal static global::Fentato.Interface.TrackData __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == System.IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.TrackData((global::Fentato.Interface.TrackData.__Internal*) native, skipVTables);
        }

        /// <summary>
        /// A new wrapper is recorded only when saveInstance is true; otherwise each call for an
        /// unrecorded pointer builds a separate wrapper.
        /// </summary>
        internal static global::Fentato.Interface.TrackData __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out global::Fentato.Interface.TrackData managed))
                return managed;
            var ret = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, ret);
            return ret;
        }

        internal static global::Fentato.Interface.TrackData __CreateInstance(global::Fentato.Interface.TrackData.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.TrackData(native, skipVTables);
        }

        /// <summary>
        /// A bitwise copy into new unmanaged memory, which the wrapper built from it owns.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.TrackData.__Internal native)
        {
            var ret = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.TrackData.__Internal));
            *((global::Fentato.Interface.TrackData.__Internal*) ret) = native;
            return ret.ToPointer();
        }

        private TrackData(global::Fentato.Interface.TrackData.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// A null pointer leaves __Instance at zero. Any other pointer is stored without taking
        /// ownership or adding a map entry.
        /// </summary>
        protected TrackData(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }
    }
}
