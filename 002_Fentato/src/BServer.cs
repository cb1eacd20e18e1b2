/*
 * Gives BServer the same native-handle wrapper pattern: an IntPtr to an opaque native object plus
 * a shared cache from addresses to weak wrapper references. Callers holding a raw address go
 * through __GetOrCreateInstance, which checks the cache before creating a wrapper that does not
 * own the native memory. Wrappers built from an __Internal value instead own an unmanaged copy and
 * register themselves in the cache at construction.
 */
using System;
using System.Runtime.InteropServices;

namespace Fentato
{
namespace App
{
    public unsafe partial class BServer
    {
        /// <summary>
        /// The native layout is opaque to the bindings: they only hold pointers to it.
        /// </summary>
        public partial struct __Internal
        {
        }

        /// <summary>
        /// Keyed by native address; values are weak, so this cache alone does not keep a wrapper
        /// alive.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.App.BServer>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.App.BServer>>();

        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.App.BServer @managed)
        {
            NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.App.BServer>(@managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.App.BServer @managed)
        {
            @managed = default;
            // The && short-circuits, so TryGetTarget runs only when the address has an entry.
            return NativeToManagedMap.TryGetValue(native, out var reference) && reference.TryGetTarget(out @managed);
        }

        internal static global::Fentato.App.BServer __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            // Wraps the address without taking ownership and without touching the cache.
            return native == IntPtr.Zero ? null : new global::Fentato.App.BServer(native.ToPointer(), skipVTables);
        }

        internal static global::Fentato.App.BServer __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;

            if (__TryGetNativeToManagedMapping(native, out var result))
                return result;

            var @new = __CreateInstance(native, skipVTables);
            // Recording overwrites any existing entry for the address, including one whose wrapper
            // was collected.
            if (saveInstance)
                __RecordNativeToManagedMapping(native, @new);

            return @new;
        }

        internal static global::Fentato.App.BServer __CreateInstance(global::Fentato.App.BServer.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.App.BServer(native, skipVTables);
        }

        private static void* __CopyValue(global::Fentato.App.BServer.__Internal native)
        {
            // The struct is copied byte for byte into freshly allocated unmanaged memory, which
            // this wrapper then owns.
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BServer.__Internal));
            *(global::Fentato.App.BServer.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private BServer(global::Fentato.App.BServer.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            // Caching here means a later __GetOrCreateInstance with this address returns this
            // object while it stays alive.
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected BServer(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }
    }
}
}
