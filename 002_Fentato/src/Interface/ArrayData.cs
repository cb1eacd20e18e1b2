/*
 * Maps native ArrayData memory blocks to managed wrapper objects, keyed by their address. A caller
 * can wrap an existing pointer, which the wrapper only borrows. A caller can instead pass a
 * 24-byte __Internal value, which is copied into new unmanaged memory, marked as owned and
 * registered in the shared map. __GetOrCreateInstance checks that map first, so the same address
 * can yield the same wrapper while that wrapper is still alive.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace Fentato.Interface
{
    public unsafe class ArrayData
    {
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        public struct __Internal
        {
        }

        /// <summary>
        /// Holds weak references, so an entry does not keep its wrapper alive; once the wrapper is
        /// collected the entry stays, but lookups for that address fail.
        /// </summary>
        internal static readonly ConcurrentDictionary<IntPtr, WeakReference<ArrayData>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, WeakReference<ArrayData>>();

        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        internal static void __RecordNativeToManagedMapping(IntPtr native, ArrayData managed)
        {
            NativeToManagedMap[native] = new WeakReference<ArrayData>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out ArrayData managed)
        {
            managed = null;
            WeakReference<ArrayData> reference;
            return NativeToManagedMap.TryGetValue(native, out reference) && reference.TryGetTarget(out managed);
        }

        internal static ArrayData __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new ArrayData(native.ToPointer(), skipVTables);
        }

        internal static ArrayData __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            ArrayData existing;
            // A miss here covers both an absent entry and a collected wrapper; either way a new
            // wrapper is built, and it is recorded only when saveInstance is true.
            if (__TryGetNativeToManagedMapping(native, out existing))
                return existing;
            ArrayData created = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, created);
            return created;
        }

        internal static ArrayData __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new ArrayData(native, skipVTables);
        }

        private static void* __CopyValue(__Internal native)
        {
            IntPtr copy = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*)copy = native;
            return copy.ToPointer();
        }

        private ArrayData(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected ArrayData(void* native, bool skipVTables = false)
        {
            // A null pointer returns early and leaves __Instance at IntPtr.Zero.
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }
    }
}
