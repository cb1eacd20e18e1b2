/*
 * Wraps a native layout object, known only by its address, in a managed object and keeps a
 * per-type table from native address to wrapper. Lookups go through __GetOrCreateInstance, which
 * returns the recorded wrapper if it is still alive and otherwise builds a new one that does not
 * own the memory. Building from an __Internal value instead copies it into newly allocated
 * unmanaged memory, marks the wrapper as owner and records it in the table.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;

    public unsafe partial class BGroupLayout
    {
        /// <summary>
        /// The native layout is opaque to the bindings: they only hold pointers to it.
        /// </summary>
        public partial struct __Internal
        {
        }

        /// <summary>
        /// Address of the wrapped native object; stays IntPtr.Zero when the wrapper was built from
        /// a null pointer.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// True only when this wrapper allocated the memory at __Instance itself, through the
        /// __Internal constructor.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Values are weak references, so a wrapper can be garbage-collected even while its address
        /// is still a key in this table.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<Fentato.Interface.BGroupLayout>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<Fentato.Interface.BGroupLayout>>();

        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.BGroupLayout @managed)
        {
            // Indexer assignment replaces any earlier entry for the same address, so the most
            // recently recorded wrapper wins.
            Fentato.Interface.BGroupLayout.NativeToManagedMap[native] = new global::System.WeakReference<Fentato.Interface.BGroupLayout>(@managed);
        }

        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.BGroupLayout @managed)
        {
            @managed = null;
            return Fentato.Interface.BGroupLayout.NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out @managed);
        }

        internal static BGroupLayout __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return native == global::System.IntPtr.Zero ? null : new global::Fentato.Interface.BGroupLayout((native).ToPointer(), skipVTables);
        }

        internal static BGroupLayout __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var __result0))
                return __result0;
            var __result1 = Fentato.Interface.BGroupLayout.__CreateInstance(native, skipVTables);
            // With saveInstance false the new wrapper is not recorded, so a second call for the
            // same address builds another wrapper.
            if (saveInstance)
            {
                __RecordNativeToManagedMapping(native, __result1);
            }
            return __result1;
        }

        internal static BGroupLayout __CreateInstance(Fentato.Interface.BGroupLayout.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BGroupLayout(native, skipVTables);
        }

        private static void* __CopyValue(Fentato.Interface.BGroupLayout.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(Fentato.Interface.BGroupLayout.__Internal));
            *((Fentato.Interface.BGroupLayout.__Internal*) ret) = native;
            return ret.ToPointer();
        }

        private BGroupLayout(Fentato.Interface.BGroupLayout.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected BGroupLayout(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }
    }
}
