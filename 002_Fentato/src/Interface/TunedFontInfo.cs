/*
 * Manages a 20-byte native record describing one font variant: its size, shear, rotation, flags
 * and face index. The record is held through a managed disposable wrapper. Construction either
 * allocates and owns a fresh block, or wraps an external address without owning it. A shared
 * static table maps addresses to weak references so that an existing wrapper can be returned
 * instead of a new one. Disposal or finalization removes the table entry, releases owned memory
 * and clears the address.
 */
namespace Fentato.Interface
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::System.Security;
    using global::Microsoft.Win32.SafeHandles;
    using global::System.Collections.Concurrent;

    /// <summary>
    /// <para>Information about a font to be cached.</para>
    /// </summary>
    public unsafe class TunedFontInfo : IDisposable
    {
        /// <summary>
        /// The fields take 4+4+4+4+2 = 18 bytes, and Size = 20 pads the struct to a 4-byte
        /// multiple. Every AllocHGlobal below uses this 20-byte size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 20)]
        internal struct __Internal
        {
            internal float size;

            internal float shear;

            internal float rotation;

            internal uint flags;

            internal ushort face;

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN15tuned_font_infoC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
        }

        public global::System.IntPtr __Instance { get; protected set; }

        protected bool __ownsNativeInstance;

        /// <summary>
        /// The table holds weak references, so a wrapper found here may already have been
        /// collected.
        /// </summary>
        internal static readonly ConcurrentDictionary<IntPtr, global::System.WeakReference<TunedFontInfo>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, global::System.WeakReference<TunedFontInfo>>();

        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, TunedFontInfo @managed)
        {
            TunedFontInfo.NativeToManagedMap[native] = new global::System.WeakReference<TunedFontInfo>(@managed);
        }

        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out TunedFontInfo @managed)
        {
            @managed = default;
            // Succeeds only if an entry exists and its target is still alive. Otherwise managed is
            // null.
            return NativeToManagedMap.TryGetValue(native, out global::System.WeakReference<TunedFontInfo> weakManaged) && weakManaged.TryGetTarget(out @managed);
        }

        /// <summary>
        /// Returns null for a zero address. Otherwise the result borrows the memory, so its Dispose
        /// will not free it.
        /// </summary>
        internal static TunedFontInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.TunedFontInfo((global::Fentato.Interface.TunedFontInfo.__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Prefers a registered live wrapper. A new wrapper is recorded only on request, so with
        /// saveInstance false, repeated calls for one address yield separate wrappers.
        /// </summary>
        internal static TunedFontInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out TunedFontInfo managed))
                return managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        internal static TunedFontInfo __CreateInstance(global::Fentato.Interface.TunedFontInfo.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.TunedFontInfo(native, skipVTables);
        }

        private static void* __CopyValue(global::Fentato.Interface.TunedFontInfo.__Internal native)
        {
            // Places a copy of the struct value in newly allocated unmanaged memory that the
            // resulting wrapper will own.
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.TunedFontInfo.__Internal));
            *(global::Fentato.Interface.TunedFontInfo.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private TunedFontInfo(global::Fentato.Interface.TunedFontInfo.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            // Marks the copied block as owned and registers it, after the pointer constructor has
            // set __Instance.
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected TunedFontInfo(void* native, bool skipVTables = false)
        {
            // With a null pointer the wrapper stays empty, and Dispose treats it as already
            // disposed.
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        public TunedFontInfo()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.TunedFontInfo.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        public TunedFontInfo(global::Fentato.Interface.TunedFontInfo _0)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.TunedFontInfo.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            *((global::Fentato.Interface.TunedFontInfo.__Internal*) __Instance) = *((global::Fentato.Interface.TunedFontInfo.__Internal*) _0.__Instance);
        }

        ~TunedFontInfo()
        {
            // Finalization frees an owned block only when Dispose has not already run.
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            // Once memory is released, the finalizer is no longer needed.
            GC.SuppressFinalize(this);
        }

        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            // Guarding on a zero address makes Dispose idempotent and covers wrappers built from a
            // null pointer.
            if (__Instance == IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out _);
            // Only blocks this wrapper allocated are freed. Borrowed addresses are left for their
            // owner.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }
    }
}
