/*
 * Wraps a 24-byte native block of font-cache tuning values, the penalties, thresholds and cache
 * size, behind a disposable managed object. A wrapper either allocates its own block with
 * AllocHGlobal and owns it, or points at memory supplied from elsewhere without owning it. A
 * static map from native address to weak reference lets callers reuse an existing wrapper for an
 * address. Dispose and the finalizer both unregister the address, free the block only when it is
 * owned, and then zero __Instance.
 */
namespace Fentato.Interface
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::System.Security;
    using global::Microsoft.Win32.SafeHandles;
    using global::System.Collections.Concurrent;

    /// <summary>
    /// <para>Information about a font for use in the font cache</para>
    /// </summary>
    public unsafe class FontCacheInfo : IDisposable
    {
        /// <summary>
        /// Six 4-byte fields give 6 × 4 = 24 bytes, so Size adds no padding, and sizeof of this
        /// struct sets the size of every allocation below.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        internal struct __Internal
        {
            internal int sheared_font_penalty;

            internal int rotated_font_penalty;

            internal float oversize_threshold;

            internal int oversize_penalty;

            internal int cache_size;

            internal float spacing_size_threshold;

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN15font_cache_infoC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
        }

        public global::System.IntPtr __Instance { get; protected set; }

        protected bool __ownsNativeInstance;

        /// <summary>
        /// The references are weak, so an entry never keeps a wrapper alive; after the wrapper is
        /// collected, the entry stays until Dispose removes it.
        /// </summary>
        internal static readonly ConcurrentDictionary<IntPtr, global::System.WeakReference<FontCacheInfo>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, global::System.WeakReference<FontCacheInfo>>();

        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, FontCacheInfo @managed)
        {
            FontCacheInfo.NativeToManagedMap[native] = new global::System.WeakReference<FontCacheInfo>(@managed);
        }

        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out FontCacheInfo @managed)
        {
            @managed = default;
            // This is false both when the address was never recorded and when its wrapper has
            // already been collected.
            return NativeToManagedMap.TryGetValue(native, out global::System.WeakReference<FontCacheInfo> weakManaged) && weakManaged.TryGetTarget(out @managed);
        }

        /// <summary>
        /// Wraps the given address as it is. No copy is made, __ownsNativeInstance stays false, and
        /// the address is not recorded in the map.
        /// </summary>
        internal static FontCacheInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.FontCacheInfo((global::Fentato.Interface.FontCacheInfo.__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Returns a live recorded wrapper first. Otherwise it builds a non-owning one, which is
        /// recorded only when saveInstance is true, so that later lookups of the same address can
        /// find it.
        /// </summary>
        internal static FontCacheInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out FontCacheInfo managed))
                return managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        internal static FontCacheInfo __CreateInstance(global::Fentato.Interface.FontCacheInfo.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.FontCacheInfo(native, skipVTables);
        }

        private static void* __CopyValue(global::Fentato.Interface.FontCacheInfo.__Internal native)
        {
            // Copies the value struct into fresh unmanaged memory, so the caller's value and the
            // new block are independent.
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.FontCacheInfo.__Internal));
            *(global::Fentato.Interface.FontCacheInfo.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private FontCacheInfo(global::Fentato.Interface.FontCacheInfo.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            // The block was allocated by __CopyValue, so this wrapper must free it. Setting the
            // flag here happens after the chained constructor has assigned __Instance.
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected FontCacheInfo(void* native, bool skipVTables = false)
        {
            // A null pointer leaves __Instance at zero, which makes a later Dispose return at
            // once.
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        public FontCacheInfo()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.FontCacheInfo.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        public FontCacheInfo(global::Fentato.Interface.FontCacheInfo _0)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.FontCacheInfo.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            *((global::Fentato.Interface.FontCacheInfo.__Internal*) __Instance) = *((global::Fentato.Interface.FontCacheInfo.__Internal*) _0.__Instance);
        }

        ~FontCacheInfo()
        {
            // Runs only when Dispose was never called, since Dispose suppresses finalization.
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }

        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            // A zero __Instance means the object is already disposed or never pointed at memory,
            // so repeated calls do nothing.
            if (__Instance == IntPtr.Zero)
                return;
            // The address is unregistered before it is freed, so a later lookup cannot hand out a
            // wrapper over released memory.
            NativeToManagedMap.TryRemove(__Instance, out _);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }
    }
}
