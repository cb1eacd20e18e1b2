/*
 * Gives managed code a handle on a 34052-byte unmanaged block laid out like a native color map
 * record, so it can be allocated, copied, looked up by address and freed. A wrapper either owns a
 * block it allocated with AllocHGlobal or only views an address passed in to it. Only owners free
 * memory, whether through Dispose or the finalizer. A static table of weak references lets
 * __GetOrCreateInstance return the wrapper already recorded for an address instead of building a
 * second one.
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
        public unsafe class ColorMap : IDisposable
        {
            /// <summary>
            /// Size must match the field sum: 4 (id) + 1024 + 256 + 32768 = 34052 bytes, and
            /// sizeof(__Internal) sets every allocation below.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 34052)]
            internal struct __Internal
            {
                internal int id;

                internal fixed byte color_list[1024];

                internal fixed byte inversion_map[256];

                internal fixed byte index_map[32768];

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9color_mapC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }
            
            /// <summary>
            /// IntPtr.Zero after disposal or when built from a null pointer; Dispose reads zero as
            /// nothing left to release.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }
            
            /// <summary>
            /// Set only by constructors that allocate their own block, and it decides whether
            /// Dispose frees that block.
            /// </summary>
            protected bool __ownsNativeInstance;
            
            /// <summary>
            /// One table shared by every ColorMap and safe for concurrent access; weak values do
            /// not keep wrappers alive, so an entry can outlive its target.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.ColorMap>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.ColorMap>>();
            
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.ColorMap managed)
            {
                // Indexer assignment replaces any earlier entry for the same address.
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.ColorMap>(managed);
            }
            
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.ColorMap managed)
            {
                managed = default;
                // False, with managed left null, when the address was never recorded or its
                // wrapper was already collected.
                return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
            }
            
            internal static global::Fentato.Interface.ColorMap __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // The result neither owns the address nor is recorded, so whoever supplied the
                // pointer keeps responsibility for its memory.
                return new global::Fentato.Interface.ColorMap((void*) native, skipVTables);
            }
            
            internal static global::Fentato.Interface.ColorMap __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out var managed))
                    return managed;
                var result = __CreateInstance(native, skipVTables);
                // Recording is opt-in; without it, each later lookup of this address builds
                // another non-owning wrapper.
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }
            
            internal static global::Fentato.Interface.ColorMap __CreateInstance(global::Fentato.Interface.ColorMap.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.ColorMap(native, skipVTables);
            }
            
            private static void* __CopyValue(global::Fentato.Interface.ColorMap.__Internal native)
            {
                var __ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.ColorMap.__Internal));
                *(global::Fentato.Interface.ColorMap.__Internal*) __ret = native;
                return __ret.ToPointer();
            }
            
            private ColorMap(global::Fentato.Interface.ColorMap.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                // The chained constructor only stores the copied address, so ownership and
                // recording happen here afterwards.
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            protected ColorMap(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }
            
            public ColorMap()
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.ColorMap.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            /// <summary>
            /// Copies all 34052 bytes of the source block into a new owned block, so later writes
            /// to one do not reach the other; a null source throws NullReferenceException.
            /// </summary>
            public ColorMap(global::Fentato.Interface.ColorMap _0)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.ColorMap.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *((global::Fentato.Interface.ColorMap.__Internal*) __Instance) = *((global::Fentato.Interface.ColorMap.__Internal*) _0.__Instance);
            }

            ~ColorMap()
            {
                // Runs only when Dispose was never called, and releases through the same path.
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }
            
            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
                // Stops the finalizer from releasing the object a second time after an explicit
                // Dispose.
                GC.SuppressFinalize(this);
            }
            
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                // A zero address means already released or never set, so repeated Dispose calls do
                // nothing.
                if (__Instance == IntPtr.Zero)
                    return;
                // Removing the entry first means the freed address no longer resolves to this
                // wrapper.
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }
        }
    }
}
