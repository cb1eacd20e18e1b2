/*
 * Pairs native BLayoutContext blocks, each 26056 bytes, with managed wrapper objects and keeps a
 * concurrent map from each native address to a weak reference of its wrapper. Existing native
 * memory is wrapped and borrowed through the IntPtr overloads. A __Internal value is instead
 * copied into a new unmanaged block that the wrapper owns and that is entered in the map;
 * __GetOrCreateInstance checks the map before building a wrapper.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace Fentato.Interface
{
    public unsafe class BLayoutContext
    {
        [StructLayout(LayoutKind.Sequential, Size = 26056)]
        public struct __Internal
        {
        }

        internal static readonly ConcurrentDictionary<IntPtr, WeakReference<BLayoutContext>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, WeakReference<BLayoutContext>>();

        /// <summary>
        /// True only for wrappers made from a __Internal value, whose memory came from __CopyValue;
        /// pointer-based wrappers leave it false.
        /// </summary>
        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        internal static void __RecordNativeToManagedMapping(IntPtr native, BLayoutContext managed)
        {
            NativeToManagedMap[native] = new WeakReference<BLayoutContext>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BLayoutContext managed)
        {
            managed = null;
            WeakReference<BLayoutContext> reference;
            return NativeToManagedMap.TryGetValue(native, out reference) && reference.TryGetTarget(out managed);
        }

        internal static BLayoutContext __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new BLayoutContext(native.ToPointer(), skipVTables);
        }

        internal static BLayoutContext __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            // Checked before the map lookup, so a zero address neither queries the map nor gets
            // recorded.
            if (native == IntPtr.Zero)
                return null;
            BLayoutContext existing;
            if (__TryGetNativeToManagedMapping(native, out existing))
                return existing;
            BLayoutContext created = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, created);
            return created;
        }

        internal static BLayoutContext __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BLayoutContext(native, skipVTables);
        }

        /// <summary>
        /// The 26056-byte value is passed by value, so it is copied once into the parameter and
        /// again into the new allocation.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            IntPtr copy = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*)copy = native;
            return copy.ToPointer();
        }

        private BLayoutContext(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected BLayoutContext(void* native, bool skipVTables = false)
        {
            // A null pointer leaves __Instance as IntPtr.Zero.
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }
    }
}
