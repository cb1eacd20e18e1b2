/*
 * Wraps a 4-byte unmanaged record holding a single integer id, laid out to match a native screen
 * id. A wrapper either owns a block it allocated or views an address it was given. Only owners
 * free the block, through Dispose or the finalizer. A static weak-reference table maps recorded
 * addresses to wrappers, so __GetOrCreateInstance can reuse one instead of creating a duplicate.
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
        public unsafe class ScreenId : IDisposable
        {
            /// <summary>
            /// The single 4-byte int fills the declared size exactly.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            internal struct __Internal
            {
                internal int id;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9screen_idC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }
            
            /// <summary>
            /// Address of the 4-byte record, or IntPtr.Zero once released or when built from a null
            /// pointer.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }
            
            /// <summary>
            /// True only for wrappers that allocated their own record, and it controls whether
            /// Dispose frees it.
            /// </summary>
            protected bool __ownsNativeInstance;
            
            /// <summary>
            /// Shared by all ScreenId instances and safe for concurrent access; weak references let
            /// listed wrappers be collected.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.ScreenId>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.ScreenId>>();
            
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.ScreenId managed)
            {
                // The latest record for an address replaces the earlier one.
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.ScreenId>(managed);
            }
            
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.ScreenId managed)
            {
                managed = default;
                // Returns false and leaves managed null if nothing is mapped or the mapped wrapper
                // has been collected.
                return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
            }
            
            internal static global::Fentato.Interface.ScreenId __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // The wrapper does not own the memory and is not mapped.
                return new global::Fentato.Interface.ScreenId((void*) native, skipVTables);
            }
            
            internal static global::Fentato.Interface.ScreenId __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // Returns the live recorded wrapper when one exists.
                if (__TryGetNativeToManagedMapping(native, out var managed))
                    return managed;
                var result = __CreateInstance(native, skipVTables);
                // Only saved results are found by later lookups.
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }
            
            internal static global::Fentato.Interface.ScreenId __CreateInstance(global::Fentato.Interface.ScreenId.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.ScreenId(native, skipVTables);
            }
            
            private static void* __CopyValue(global::Fentato.Interface.ScreenId.__Internal native)
            {
                // Allocates 4 bytes and copies the id into them; the calling constructor owns the
                // block.
                var __ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.ScreenId.__Internal));
                *(global::Fentato.Interface.ScreenId.__Internal*) __ret = native;
                return __ret.ToPointer();
            }
            
            private ScreenId(global::Fentato.Interface.ScreenId.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                // Set after the chained constructor, which only stores the address.
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            protected ScreenId(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }
            
            public ScreenId()
            {
                // Reserves 4 bytes, takes ownership and records this wrapper.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.ScreenId.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            /// <summary>
            /// Gives the new wrapper its own 4-byte block holding a copy of the source id; a null
            /// source throws NullReferenceException.
            /// </summary>
            public ScreenId(global::Fentato.Interface.ScreenId _0)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.ScreenId.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *((global::Fentato.Interface.ScreenId.__Internal*) __Instance) = *((global::Fentato.Interface.ScreenId.__Internal*) _0.__Instance);
            }

            ~ScreenId()
            {
                // Runs only when Dispose was never called.
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }
            
            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
                // Stops a second release by the finalizer.
                GC.SuppressFinalize(this);
            }
            
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                // Returns at once when the record is already released.
                if (__Instance == IntPtr.Zero)
                    return;
                // Unmapped before the free, so the address stops resolving to this wrapper.
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }
        }
    }
}
