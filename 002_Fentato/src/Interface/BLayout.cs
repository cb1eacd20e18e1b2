/*
 * Wraps native 4-byte BLayout values in managed objects and tracks which wrapper stands for each
 * native address. Creating a wrapper from a pointer only borrows existing memory and leaves
 * __ownsNativeInstance false. Creating one from a value copies the 4 bytes into its own unmanaged
 * allocation, flags it as owned and registers it, so a later __GetOrCreateInstance on that address
 * returns the same object while it lives.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace Fentato.Interface
{
    public unsafe class BLayout
    {
        /// <summary>
        /// Declares no fields; the Size setting alone gives the struct its 4-byte size, which
        /// __CopyValue uses for its allocation.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 4)]
        public struct __Internal
        {
        }

        internal static readonly ConcurrentDictionary<IntPtr, WeakReference<BLayout>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, WeakReference<BLayout>>();

        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        internal static void __RecordNativeToManagedMapping(IntPtr native, BLayout managed)
        {
            NativeToManagedMap[native] = new WeakReference<BLayout>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BLayout managed)
        {
            managed = null;
            WeakReference<BLayout> reference;
            // The short-circuit keeps TryGetTarget from running on a missing entry; if the wrapper
            // was collected, TryGetTarget fails and managed stays null.
            return NativeToManagedMap.TryGetValue(native, out reference) && reference.TryGetTarget(out managed);
        }

        internal static BLayout __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            // A zero address yields null instead of a wrapper around address zero.
            if (native == IntPtr.Zero)
                return null;
            return new BLayout(native.ToPointer(), skipVTables);
        }

        internal static BLayout __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            BLayout existing;
            if (__TryGetNativeToManagedMapping(native, out existing))
                return existing;
            BLayout created = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, created);
            return created;
        }

        internal static BLayout __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BLayout(native, skipVTables);
        }

        private static void* __CopyValue(__Internal native)
        {
            IntPtr copy = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*)copy = native;
            return copy.ToPointer();
        }

        private BLayout(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected BLayout(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }
    }
}
