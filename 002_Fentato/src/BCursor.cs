/*
 * Wraps a native BCursor behind an IntPtr handle and keeps a thread-safe, process-wide cache from
 * native addresses to weakly held wrappers. __GetOrCreateInstance returns null for a zero pointer,
 * reuses a live cached wrapper, or else builds a new non-owning one and caches it only on request.
 * The by-value path copies an __Internal into unmanaged memory, marks the wrapper as owner and
 * always caches it.
 */
using System;
using System.Runtime.InteropServices;

namespace Fentato
{
namespace App
{
    public unsafe partial class BCursor
    {
        /// <summary>
        /// The native layout is opaque to the bindings: they only hold pointers to it.
        /// </summary>
        public partial struct __Internal
        {
        }

        /// <summary>
        /// Weak references let a wrapper be collected even while its address is still a key here.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.App.BCursor>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.App.BCursor>>();

        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.App.BCursor @managed)
        {
            NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.App.BCursor>(@managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.App.BCursor @managed)
        {
            @managed = default;
            // False both when the address was never recorded and when its wrapper has been
            // collected; either way the out value is null.
            return NativeToManagedMap.TryGetValue(native, out var reference) && reference.TryGetTarget(out @managed);
        }

        internal static global::Fentato.App.BCursor __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            return native == IntPtr.Zero ? null : new global::Fentato.App.BCursor(native.ToPointer(), skipVTables);
        }

        internal static global::Fentato.App.BCursor __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;

            if (__TryGetNativeToManagedMapping(native, out var result))
                return result;

            var @new = __CreateInstance(native, skipVTables);
            // Without saveInstance, two calls with the same address yield two distinct wrappers.
            if (saveInstance)
                __RecordNativeToManagedMapping(native, @new);

            return @new;
        }

        internal static global::Fentato.App.BCursor __CreateInstance(global::Fentato.App.BCursor.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.App.BCursor(native, skipVTables);
        }

        private static void* __CopyValue(global::Fentato.App.BCursor.__Internal native)
        {
            // Allocates an unmanaged block the size of __Internal and copies the struct into it,
            // so the wrapper points at its own copy rather than the caller's value.
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BCursor.__Internal));
            *(global::Fentato.App.BCursor.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private BCursor(global::Fentato.App.BCursor.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            // Registered after the chained constructor has set __Instance to the copied block's
            // address.
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected BCursor(void* native, bool skipVTables = false)
        {
            // A null pointer leaves __Instance at IntPtr.Zero.
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }
    }
}
}
