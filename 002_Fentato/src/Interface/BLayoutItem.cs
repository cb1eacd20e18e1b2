/*
 * Represents 12-byte native BLayoutItem values through managed wrappers that carry the native
 * address in __Instance, with a shared map from each address to a weak reference of its wrapper.
 * An existing pointer can be wrapped without taking ownership. Alternatively, a __Internal value
 * can be copied to newly allocated unmanaged memory, which the wrapper owns and registers so
 * __GetOrCreateInstance can find it again.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace Fentato.Interface
{
    public unsafe class BLayoutItem
    {
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        public struct __Internal
        {
        }

        internal static readonly ConcurrentDictionary<IntPtr, WeakReference<BLayoutItem>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, WeakReference<BLayoutItem>>();

        protected bool __ownsNativeInstance;

        /// <summary>
        /// Stays zero when the wrapper was built from a null pointer; only the constructors or
        /// derived classes can set it.
        /// </summary>
        public IntPtr __Instance { get; protected set; }

        internal static void __RecordNativeToManagedMapping(IntPtr native, BLayoutItem managed)
        {
            NativeToManagedMap[native] = new WeakReference<BLayoutItem>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BLayoutItem managed)
        {
            managed = null;
            WeakReference<BLayoutItem> reference;
            return NativeToManagedMap.TryGetValue(native, out reference) && reference.TryGetTarget(out managed);
        }

        internal static BLayoutItem __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new BLayoutItem(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Without saveInstance, two calls for the same unmapped address return two distinct
        /// wrappers, since neither is recorded.
        /// </summary>
        internal static BLayoutItem __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            BLayoutItem existing;
            if (__TryGetNativeToManagedMapping(native, out existing))
                return existing;
            BLayoutItem created = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, created);
            return created;
        }

        internal static BLayoutItem __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BLayoutItem(native, skipVTables);
        }

        private static void* __CopyValue(__Internal native)
        {
            // For this type the allocation is 12 bytes, matching the struct's declared Size.
            IntPtr copy = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*)copy = native;
            return copy.ToPointer();
        }

        private BLayoutItem(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            // Marks the copy as belonging to this wrapper, unlike memory reached through a
            // borrowed pointer.
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected BLayoutItem(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }
    }
}
