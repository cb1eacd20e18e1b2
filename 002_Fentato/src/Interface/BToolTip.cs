/*
 * Links native BToolTip instances to managed wrappers, recording each wrapper's native address in
 * __Instance and, when requested, in a weak-reference map keyed by that address. IntPtr-based
 * creation borrows existing memory. __Internal-based creation copies the 1-byte value into a new
 * unmanaged allocation, marks it owned and registers it, so __GetOrCreateInstance reuses the
 * wrapper until it is collected.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace Fentato.Interface
{
    public unsafe class BToolTip
    {
        /// <summary>
        /// An empty struct already occupies 1 byte and Size = 1 keeps it there, so __CopyValue
        /// allocates a single byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 1)]
        public struct __Internal
        {
        }

        internal static readonly ConcurrentDictionary<IntPtr, WeakReference<BToolTip>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, WeakReference<BToolTip>>();

        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        internal static void __RecordNativeToManagedMapping(IntPtr native, BToolTip managed)
        {
            NativeToManagedMap[native] = new WeakReference<BToolTip>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BToolTip managed)
        {
            // Assigned up front because, when TryGetValue fails, the short-circuit skips
            // TryGetTarget and managed would otherwise be left unassigned.
            managed = null;
            WeakReference<BToolTip> reference;
            return NativeToManagedMap.TryGetValue(native, out reference) && reference.TryGetTarget(out managed);
        }

        internal static BToolTip __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new BToolTip(native.ToPointer(), skipVTables);
        }

        internal static BToolTip __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            BToolTip existing;
            if (__TryGetNativeToManagedMapping(native, out existing))
                return existing;
            BToolTip created = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, created);
            return created;
        }

        /// <summary>
        /// Unlike the IntPtr overload, this allocates fresh memory on every call and records the
        /// new wrapper in the map.
        /// </summary>
        internal static BToolTip __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BToolTip(native, skipVTables);
        }

        private static void* __CopyValue(__Internal native)
        {
            IntPtr copy = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*)copy = native;
            return copy.ToPointer();
        }

        private BToolTip(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected BToolTip(void* native, bool skipVTables = false)
        {
            // A null pointer returns early, leaving __Instance at IntPtr.Zero.
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }
    }
}
