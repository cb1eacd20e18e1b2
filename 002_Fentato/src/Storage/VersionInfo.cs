/*
 * Wraps a fixed 340-byte native version record held in unmanaged memory that the wrapper may own
 * and free. A static map of weak references ties each native address to its wrapper, so
 * __GetOrCreateInstance can reuse a live wrapper without keeping it alive. Copies are plain memory
 * copies of the __Internal layout, and Dispose frees owned memory without calling any native
 * destructor.
 */
namespace Fentato.Storage
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// VERSION INFORMATION
    /// </summary>
    public unsafe class VersionInfo : IDisposable
    {
        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Weak references let wrappers be collected while still present in the map; a lookup of a
        /// collected wrapper fails, and a new one is built.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<Fentato.Storage.VersionInfo>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<Fentato.Storage.VersionInfo>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, Fentato.Storage.VersionInfo managed)
        {
            NativeToManagedMap[native] = new WeakReference<Fentato.Storage.VersionInfo>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out Fentato.Storage.VersionInfo managed)
        {
            managed = null;
            // Both steps must succeed: a missing key or a collected target returns false, with
            // managed left null.
            return NativeToManagedMap.TryGetValue(native, out var reference) && reference.TryGetTarget(out managed);
        }

        internal static VersionInfo __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new VersionInfo(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// With saveInstance false, the new wrapper is not recorded, so repeated calls on the same
        /// address give separate non-owning wrappers.
        /// </summary>
        internal static VersionInfo __GetOrCreateInstance(IntPtr native, bool saveInstance = false,
            bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var managed))
                return managed;
            var result = VersionInfo.__CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        #region Structure

        /// <summary>
        /// 340 bytes is five 4-byte fields (20) plus 64 plus 256; the allocations below use this
        /// literal.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 340)]
        internal struct __Internal
        {
            internal uint major;

            internal uint middle;

            internal uint minor;

            internal uint variety;

            internal uint @internal;

            internal fixed sbyte short_info[64];

            internal fixed sbyte long_info[256];

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12version_infoC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
        }

        internal static VersionInfo __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new VersionInfo(native, skipVTables);
        }

        private static void* __CopyValue(VersionInfo.__Internal native)
        {
            // A plain byte copy with no native constructor; the wrapper built from the result owns
            // it.
            var ret = Marshal.AllocHGlobal(340);
            *(VersionInfo.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private VersionInfo(VersionInfo.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected VersionInfo(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }

        public VersionInfo()
        {
            __Instance = Marshal.AllocHGlobal(340);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// _0 must not be null, because its __Instance is read directly; the 340 bytes are then
        /// copied by struct assignment.
        /// </summary>
        public VersionInfo(Fentato.Storage.VersionInfo _0)
        {
            __Instance = Marshal.AllocHGlobal(340);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            *(__Internal*) __Instance = *(__Internal*) _0.__Instance;
        }

        ~VersionInfo()
        {
            Dispose(false, __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// callNativeDtor is not consulted: only owned memory is freed, and a zero __Instance makes
        /// repeat calls return immediately.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out _);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        #endregion
    }
}
