/*
 * Wraps a native stat_beos record by its address and lays out the record's fields in __Internal. A
 * process-wide map from native addresses to wrappers lets the same address give back the same
 * wrapper. __GetOrCreateInstance checks the map first; otherwise it builds a new wrapper and
 * records it only when saveInstance is set. Dispose removes the address from the map, frees the
 * memory only when the wrapper owns it, and zeroes __Instance.
 */
namespace Fentato.Storage
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The stat_beos record a file panel's ref filter is given for each entry.
    /// </summary>
    public unsafe class StatBeos : IDisposable
    {
        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Holds weak references, so an entry never keeps its wrapper alive, and a lookup whose
        /// target has been collected counts as a miss.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<Fentato.Storage.StatBeos>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<Fentato.Storage.StatBeos>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, Fentato.Storage.StatBeos managed)
        {
            NativeToManagedMap[native] = new WeakReference<Fentato.Storage.StatBeos>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out Fentato.Storage.StatBeos managed)
        {
            managed = null;
            // Fails both when the address was never recorded and when the recorded wrapper has
            // been collected.
            return NativeToManagedMap.TryGetValue(native, out var reference) && reference.TryGetTarget(out managed);
        }

        internal static StatBeos __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new StatBeos(native.ToPointer(), skipVTables);
        }

        internal static StatBeos __GetOrCreateInstance(IntPtr native, bool saveInstance = false,
            bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var managed))
                return managed;
            var result = StatBeos.__CreateInstance(native, skipVTables);
            // Without saveInstance the new wrapper is not recorded, so the next call for the same
            // address builds another one.
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        #region Structure

        /// <summary>
        /// Size fixes the struct at 80 bytes whatever its fields add up to, so it matches the
        /// native record's size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 80)]
        internal struct __Internal
        {
            internal int st_dev;

            internal long st_ino;

            internal uint st_mode;

            internal int st_nlink;

            internal uint st_uid;

            internal uint st_gid;

            internal long st_size;

            internal int st_rdev;

            internal int st_blksize;

            internal long st_atime;

            internal long st_mtime;

            internal long st_ctime;

            internal long st_crtime;
        }

        /// <summary>
        /// Wraps without owning: the record belongs to the native caller.
        /// </summary>
        protected StatBeos(void* native, bool skipVTables = false)
        {
            // A null pointer leaves __Instance at zero, which makes Dispose do nothing.
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }

        ~StatBeos()
        {
            Dispose(false, __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }

        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            // Zero means nothing was wrapped or Dispose has already run, so a repeated Dispose
            // returns here.
            if (__Instance == IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out _);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Cleared last, so the map removal and the free each happen at most once.
            __Instance = IntPtr.Zero;
        }

        #endregion
    }
}
