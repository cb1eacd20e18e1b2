/*
 * Wraps a 144-byte unmanaged record of overlay limits: source and destination rectangle limits
 * held by value, four float scale bounds and reserved space, matching a native layout. An instance
 * either owns a block it allocated or views memory passed in as a pointer. Release frees the block
 * only for owners. A static weak-reference table maps recorded addresses back to their wrappers,
 * so __GetOrCreateInstance can reuse them. The nested limits are stored in this record itself, not
 * as pointers to separate OverlayRectLimits objects.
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
        public unsafe class OverlayRestrictions : IDisposable
        {
            /// <summary>
            /// 48 (source) + 48 (destination) + 4 floats × 4 = 16 + reserved 8 × 4 = 32 gives 144
            /// bytes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 144)]
            internal struct __Internal
            {
                /// <summary>
                /// Held inline, so copying this record also copies both rectangle limit sets.
                /// </summary>
                internal global::Fentato.Interface.OverlayRectLimits.__Internal source;

                internal global::Fentato.Interface.OverlayRectLimits.__Internal destination;

                /// <summary>
                /// Minimum and maximum scale bounds for width and height, stored as 32-bit floats.
                /// </summary>
                internal float min_width_scale;

                internal float max_width_scale;

                internal float min_height_scale;

                internal float max_height_scale;

                /// <summary>
                /// Fills the record to its native size; no code here touches it.
                /// </summary>
                internal fixed uint reserved[8];

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN20overlay_restrictionsC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }
            
            /// <summary>
            /// Base address of the 144-byte block, or IntPtr.Zero after release or when wrapping a
            /// null pointer.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }
            
            /// <summary>
            /// Set to true only by the allocating constructors, and Dispose frees memory only when
            /// it is set.
            /// </summary>
            protected bool __ownsNativeInstance;
            
            /// <summary>
            /// Static and shared by every instance, with safe concurrent access; weak references
            /// mean a listed wrapper can still be collected.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.OverlayRestrictions>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.OverlayRestrictions>>();
            
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.OverlayRestrictions managed)
            {
                // An existing entry for this address is replaced.
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.OverlayRestrictions>(managed);
            }
            
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.OverlayRestrictions managed)
            {
                managed = default;
                // Fails, leaving managed null, for an unknown address or a collected wrapper.
                return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
            }
            
            internal static global::Fentato.Interface.OverlayRestrictions __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // A non-owning, unrecorded view; the memory's lifetime belongs to whoever supplied
                // the pointer.
                return new global::Fentato.Interface.OverlayRestrictions((void*) native, skipVTables);
            }
            
            internal static global::Fentato.Interface.OverlayRestrictions __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // A still-live recorded wrapper is reused rather than duplicated.
                if (__TryGetNativeToManagedMapping(native, out var managed))
                    return managed;
                var result = __CreateInstance(native, skipVTables);
                // Without saveInstance, a later lookup of this address builds a fresh wrapper
                // again.
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }
            
            internal static global::Fentato.Interface.OverlayRestrictions __CreateInstance(global::Fentato.Interface.OverlayRestrictions.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.OverlayRestrictions(native, skipVTables);
            }
            
            private static void* __CopyValue(global::Fentato.Interface.OverlayRestrictions.__Internal native)
            {
                // Copies the whole 144-byte struct, nested limits included, into a new block that
                // the calling constructor owns.
                var __ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.OverlayRestrictions.__Internal));
                *(global::Fentato.Interface.OverlayRestrictions.__Internal*) __ret = native;
                return __ret.ToPointer();
            }
            
            private OverlayRestrictions(global::Fentato.Interface.OverlayRestrictions.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                // Set after chaining, because the pointer constructor stores only the address.
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            protected OverlayRestrictions(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }
            
            public OverlayRestrictions()
            {
                // Allocates 144 bytes, marks them owned and registers this wrapper under the new
                // address.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.OverlayRestrictions.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            /// <summary>
            /// Copies all 144 bytes from the source's block into a freshly allocated owned block; a
            /// null source throws NullReferenceException.
            /// </summary>
            public OverlayRestrictions(global::Fentato.Interface.OverlayRestrictions _0)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.OverlayRestrictions.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *((global::Fentato.Interface.OverlayRestrictions.__Internal*) __Instance) = *((global::Fentato.Interface.OverlayRestrictions.__Internal*) _0.__Instance);
            }

            ~OverlayRestrictions()
            {
                // Runs only if Dispose was never called.
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }
            
            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
                // Keeps the finalizer from repeating the release.
                GC.SuppressFinalize(this);
            }
            
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                // A zero address means the record was already released, so the call returns at
                // once.
                if (__Instance == IntPtr.Zero)
                    return;
                // Unmapping happens before the free, so the address stops resolving to this
                // wrapper.
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }
        }
    }
}
