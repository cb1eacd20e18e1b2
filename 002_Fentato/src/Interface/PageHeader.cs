/*
 * Holds pointers to a native page header whose layout the bindings do not model, so the struct
 * carries no fields. Wrappers are created from native pointers and can be found again through a
 * weak map keyed by pointer, as the print job and print file header wrappers do. Since the struct
 * has no fields, no member here reads or writes header contents.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.Concurrent;

    public unsafe partial class PageHeader
    {
        /// <summary>
        /// The native layout is opaque to the bindings: they only hold pointers to it.
        /// </summary>
        public partial struct __Internal
        {
        }

        /// <summary>
        /// Set only by the by-value constructor. No member in this class uses it to free memory.
        /// </summary>
        protected bool __ownsNativeInstance;

        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Weak references keep the map from holding wrappers alive; a collected wrapper's entry
        /// stays until it is overwritten.
        /// </summary>
        internal static readonly ConcurrentDictionary<global::System.IntPtr, WeakReference<PageHeader>> NativeToManagedMap = new ConcurrentDictionary<global::System.IntPtr, WeakReference<PageHeader>>();

        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, PageHeader managed)
        {
            NativeToManagedMap[native] = new WeakReference<PageHeader>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out PageHeader managed)
        {
            managed = null;
            return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
        }

        internal static PageHeader __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new PageHeader(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// A zero pointer gives null. A recorded live wrapper is reused, and a new one is recorded
        /// only when saveInstance is true.
        /// </summary>
        internal static PageHeader __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var managed))
                return managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        internal static PageHeader __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new PageHeader(native, skipVTables);
        }

        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Copies the empty struct into newly allocated memory and records the result as owned.
        /// </summary>
        private PageHeader(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Wraps the pointer without copying or taking ownership. skipVTables has no effect here,
        /// and a null pointer leaves __Instance zero.
        /// </summary>
        protected PageHeader(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }
    }
}
