/*
 * Wraps a 20-byte unmanaged block, a 4-byte unsigned value followed by a 16-byte block, in a
 * disposable class. Public constructors allocate and own the block, the protected pointer
 * constructor only borrows one, and a static weak-reference map lets internal callers get back the
 * wrapper recorded for an address. Dispose and the finalizer remove that entry, free owned blocks
 * and zero the address so later calls do nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Interface
    {
        public unsafe class KeyInfo : IDisposable
        {
            /// <summary>
            /// Size 20 is 4 bytes for modifiers plus 16 for key_states. The byte block follows a
            /// 4-byte field, so no padding is needed.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 20)]
            internal struct __Internal
            {
                public uint modifiers;

                public bv key_states;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue",
                    CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8key_infoC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

                /// <summary>
                /// Reserves 16 bytes. FixedElementField names only the first byte, and the other 15
                /// are reached by offset from its address.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct bv
                {
                    public byte FixedElementField;
                }
            }

            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Set only by constructors that allocate. It decides whether Dispose frees the block.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Shared by all KeyInfo wrappers on all threads. Weak references let a listed wrapper
            /// still be collected.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.KeyInfo>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.KeyInfo>>();

            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.KeyInfo @managed)
            {
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.KeyInfo>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.KeyInfo @managed)
            {
                @managed = default;
                return NativeToManagedMap.TryGetValue(native, out global::System.WeakReference<global::Fentato.Interface.KeyInfo> __result0) && __result0.TryGetTarget(out @managed);
            }

            internal static global::Fentato.Interface.KeyInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                return native == global::System.IntPtr.Zero ? null : new global::Fentato.Interface.KeyInfo((void*) native, skipVTables);
            }

            internal static global::Fentato.Interface.KeyInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // Reuses a live recorded wrapper. Otherwise a new borrowing wrapper is built and
                // recorded only when saveInstance is true.
                if (__TryGetNativeToManagedMapping(native, out global::Fentato.Interface.KeyInfo __result0))
                    return __result0;
                var __object = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, __object);
                return __object;
            }

            internal static global::Fentato.Interface.KeyInfo __CreateInstance(global::Fentato.Interface.KeyInfo.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.KeyInfo(native, skipVTables);
            }

            private static void* __CopyValue(global::Fentato.Interface.KeyInfo.__Internal native)
            {
                // Allocates exactly the 20 bytes of __Internal, and the caller owns the returned
                // block.
                var ret = Marshal.AllocHGlobal(20);
                *(global::Fentato.Interface.KeyInfo.__Internal*) ret = native;
                return ret.ToPointer();
            }

            private KeyInfo(global::Fentato.Interface.KeyInfo.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            protected KeyInfo(void* native, bool skipVTables = false)
            {
                // A null pointer leaves the address at zero, which Dispose treats as already
                // released.
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            public KeyInfo()
            {
                // AllocHGlobal leaves the 20 bytes uninitialized.
                __Instance = Marshal.AllocHGlobal(20);
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            public KeyInfo(global::Fentato.Interface.KeyInfo _0)
            {
                // Copies all 20 bytes from the source block. _0 must be non-null and not yet
                // disposed.
                __Instance = Marshal.AllocHGlobal(20);
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *((global::Fentato.Interface.KeyInfo.__Internal*) __Instance) = *((global::Fentato.Interface.KeyInfo.__Internal*) _0.__Instance);
            }

            ~KeyInfo()
            {
                // Frees an owned block when the wrapper is collected without Dispose having run.
                Dispose(false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(disposing: true, __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                global::System.WeakReference<global::Fentato.Interface.KeyInfo> __dummy;
                // The entry goes before the free, so the address can be reused without a lookup
                // returning this wrapper.
                NativeToManagedMap.TryRemove(__Instance, out __dummy);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Zeroing makes repeat Dispose calls and the finalizer return early.
                __Instance = IntPtr.Zero;
            }
        }
    }
}
