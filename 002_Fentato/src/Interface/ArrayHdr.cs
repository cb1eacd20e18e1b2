/*
 * Gives native ArrayHdr blocks, 32 bytes each, a managed wrapper that stores the block's address
 * in __Instance. The IntPtr overloads wrap a pointer and only borrow its memory. The __Internal
 * overload copies the value into a fresh unmanaged allocation, sets __ownsNativeInstance and
 * records the address-to-wrapper link in NativeToManagedMap, where __GetOrCreateInstance can find
 * it later.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace Fentato.Interface
{
    public unsafe class ArrayHdr
    {
        [StructLayout(LayoutKind.Sequential, Size = 32)]
        public struct __Internal
        {
        }

        internal static readonly ConcurrentDictionary<IntPtr, WeakReference<ArrayHdr>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, WeakReference<ArrayHdr>>();

        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        internal static void __RecordNativeToManagedMapping(IntPtr native, ArrayHdr managed)
        {
            // The indexer overwrites any earlier entry for the same address, so the most recently
            // recorded wrapper is the one found afterwards.
            NativeToManagedMap[native] = new WeakReference<ArrayHdr>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out ArrayHdr managed)
        {
            managed = null;
            WeakReference<ArrayHdr> reference;
            return NativeToManagedMap.TryGetValue(native, out reference) && reference.TryGetTarget(out managed);
        }

        internal static ArrayHdr __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new ArrayHdr(native.ToPointer(), skipVTables);
        }

        internal static ArrayHdr __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            ArrayHdr existing;
            if (__TryGetNativeToManagedMapping(native, out existing))
                return existing;
            ArrayHdr created = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, created);
            return created;
        }

        internal static ArrayHdr __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new ArrayHdr(native, skipVTables);
        }

        private static void* __CopyValue(__Internal native)
        {
            // Allocates exactly sizeof(__Internal), 32 bytes here, and the pointer assignment
            // copies all of them; AllocHGlobal throws OutOfMemoryException rather than returning
            // zero when it cannot allocate.
            IntPtr copy = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*)copy = native;
            return copy.ToPointer();
        }

        private ArrayHdr(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected ArrayHdr(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }
    }
}
