/*
 * Wraps an 8-byte unmanaged pattern value held as raw bytes, laid out to match a native record. A
 * wrapper either owns a block it allocated or views an address it was given. Only owners free the
 * block, through Dispose or the finalizer. Recorded addresses sit in a static weak-reference
 * table, so __GetOrCreateInstance can return an existing wrapper instead of a duplicate.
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
        public unsafe class Pattern : IDisposable
        {
            /// <summary>
            /// One fixed array of 8 bytes fills the declared 8-byte size exactly.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            internal struct __Internal
            {
                /// <summary>
                /// Eight raw bytes that no code here interprets.
                /// </summary>
                internal fixed byte data[8];

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7patternC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }
            
            /// <summary>
            /// Address of the 8-byte block, or IntPtr.Zero once released or when built from a null
            /// pointer.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }
            
            /// <summary>
            /// Only the allocating constructors set this, and it decides whether Dispose frees the
            /// block.
            /// </summary>
            protected bool __ownsNativeInstance;
            
            /// <summary>
            /// Shared by all Pattern instances and safe for concurrent access; weak references let
            /// mapped wrappers be collected.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.Pattern>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.Pattern>>();
            
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.Pattern managed)
            {
                // Re-recording an address overwrites its previous wrapper.
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.Pattern>(managed);
            }
            
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.Pattern managed)
            {
                managed = default;
                // Returns false and leaves managed null if the address is unmapped or its wrapper
                // has been collected.
                return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
            }
            
            internal static global::Fentato.Interface.Pattern __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // The result does not own the address and is not recorded.
                return new global::Fentato.Interface.Pattern((void*) native, skipVTables);
            }
            
            internal static global::Fentato.Interface.Pattern __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // Returns the live recorded wrapper for this address, if there is one.
                if (__TryGetNativeToManagedMapping(native, out var managed))
                    return managed;
                var result = __CreateInstance(native, skipVTables);
                // Only saved wrappers can be found by later lookups.
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }
            
            internal static global::Fentato.Interface.Pattern __CreateInstance(global::Fentato.Interface.Pattern.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.Pattern(native, skipVTables);
            }
            
            private static void* __CopyValue(global::Fentato.Interface.Pattern.__Internal native)
            {
                // Copies the 8-byte value into a newly allocated block that the calling
                // constructor then owns.
                var __ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.Pattern.__Internal));
                *(global::Fentato.Interface.Pattern.__Internal*) __ret = native;
                return __ret.ToPointer();
            }
            
            private Pattern(global::Fentato.Interface.Pattern.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                // The chained constructor only stores the address, so ownership and mapping are
                // added here.
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            protected Pattern(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }
            
            public Pattern()
            {
                // Reserves 8 bytes, takes ownership and maps the address to this wrapper.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.Pattern.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            /// <summary>
            /// Allocates a separate 8-byte block and copies the source's bytes into it; a null
            /// source throws NullReferenceException.
            /// </summary>
            public Pattern(global::Fentato.Interface.Pattern _0)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.Pattern.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *((global::Fentato.Interface.Pattern.__Internal*) __Instance) = *((global::Fentato.Interface.Pattern.__Internal*) _0.__Instance);
            }

            ~Pattern()
            {
                // Reached only if Dispose was not called.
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
                // A zero address makes repeated Dispose calls harmless.
                if (__Instance == IntPtr.Zero)
                    return;
                // Unmapped before freeing, so the address no longer resolves to this wrapper.
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }
        }
    }
}
