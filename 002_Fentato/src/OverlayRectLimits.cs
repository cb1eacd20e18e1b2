/*
 * Wraps a 48-byte unmanaged record of eight 16-bit size and alignment limits followed by reserved
 * space, laid out to match a native overlay rectangle limits structure. Instances either own a
 * block they allocated or view an address supplied from elsewhere. Only owning instances free
 * their block, either through Dispose or the finalizer. Owned and optionally saved addresses are
 * entered in a static weak-reference table, which __GetOrCreateInstance checks before it builds a
 * new wrapper. OverlayRestrictions embeds this record by value for its source and destination
 * limits.
 */
namespace Fentato
{
    namespace Interface
    {
        using System;
        using System.Runtime.CompilerServices;
        using System.Runtime.InteropServices;
        using System.Security;
        using __CallingConvention = global::System.Runtime.InteropServices.CallingConvention;
        using __IntPtr = global::System.IntPtr;

        /// <summary>Part of: interface</summary>
        public unsafe class OverlayRectLimits : IDisposable
        {
            /// <summary>
            /// 8 ushort fields at 2 bytes each give 16 bytes, and reserved[8] adds 8 × 4 = 32, for
            /// the declared 48.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 48)]
            internal struct __Internal
            {
                /// <summary>
                /// Each limit is an unsigned 16-bit value, so it ranges from 0 to 65535.
                /// </summary>
                internal ushort horizontal_alignment;

                internal ushort vertical_alignment;

                internal ushort width_alignment;

                internal ushort height_alignment;

                internal ushort min_width;

                internal ushort max_width;

                internal ushort min_height;

                internal ushort max_height;

                /// <summary>
                /// Pads the record to its 48-byte native size; no code here reads or writes it.
                /// </summary>
                internal fixed uint reserved[8];

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN19overlay_rect_limitsC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }
            
            /// <summary>
            /// Native address of the record, set to IntPtr.Zero once Dispose has run.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }
            
            /// <summary>
            /// True only when this instance allocated the block itself; non-owning wrappers leave
            /// memory alone on release.
            /// </summary>
            protected bool __ownsNativeInstance;
            
            /// <summary>
            /// Keyed by native address and shared across all OverlayRectLimits instances; weak
            /// values let wrappers be collected while still listed.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.OverlayRectLimits>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.OverlayRectLimits>>();
            
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.OverlayRectLimits managed)
            {
                // A second record for the same address overwrites the first.
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.OverlayRectLimits>(managed);
            }
            
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.OverlayRectLimits managed)
            {
                managed = default;
                // Yields true only if an entry exists and its target is still alive; otherwise
                // managed stays null.
                return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
            }
            
            internal static global::Fentato.Interface.OverlayRectLimits __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // Builds a view of existing memory that is neither owned nor recorded.
                return new global::Fentato.Interface.OverlayRectLimits((void*) native, skipVTables);
            }
            
            internal static global::Fentato.Interface.OverlayRectLimits __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // A live recorded wrapper is returned as is, so repeated lookups of a saved
                // address give the same object.
                if (__TryGetNativeToManagedMapping(native, out var managed))
                    return managed;
                var result = __CreateInstance(native, skipVTables);
                // Only saved results can be found by later lookups.
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }
            
            internal static global::Fentato.Interface.OverlayRectLimits __CreateInstance(global::Fentato.Interface.OverlayRectLimits.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.OverlayRectLimits(native, skipVTables);
            }
            
            private static void* __CopyValue(global::Fentato.Interface.OverlayRectLimits.__Internal native)
            {
                // Allocates 48 bytes and copies the struct into them; the private constructor that
                // calls this then takes ownership.
                var __ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.OverlayRectLimits.__Internal));
                *(global::Fentato.Interface.OverlayRectLimits.__Internal*) __ret = native;
                return __ret.ToPointer();
            }
            
            private OverlayRectLimits(global::Fentato.Interface.OverlayRectLimits.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                // Ownership and mapping follow the chained constructor, which only stores the
                // copied address.
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            protected OverlayRectLimits(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }
            
            public OverlayRectLimits()
            {
                // Reserves 48 bytes, takes ownership and records this wrapper under the new
                // address.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.OverlayRectLimits.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            /// <summary>
            /// Allocates its own 48 bytes and copies the source record into them, so the copy and
            /// the source stay independent; passing null throws NullReferenceException.
            /// </summary>
            public OverlayRectLimits(global::Fentato.Interface.OverlayRectLimits _0)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.OverlayRectLimits.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *((global::Fentato.Interface.OverlayRectLimits.__Internal*) __Instance) = *((global::Fentato.Interface.OverlayRectLimits.__Internal*) _0.__Instance);
            }

            ~OverlayRectLimits()
            {
                // Reached only when Dispose was skipped.
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }
            
            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
                // Prevents a second release by the finalizer.
                GC.SuppressFinalize(this);
            }
            
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                // Early exit on a zero address makes Dispose safe to call repeatedly.
                if (__Instance == IntPtr.Zero)
                    return;
                // Drops the mapping before freeing, so the released address no longer maps to this
                // instance.
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Cleared for owners and non-owners alike, which marks the instance as released.
                __Instance = IntPtr.Zero;
            }
        }
    }
}
