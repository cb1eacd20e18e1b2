/*
 * Wraps a native block laid out as __Internal so managed code can create one, copy one or wrap an
 * existing address. The public constructors allocate the block with AllocHGlobal, mark the wrapper
 * as owner, record it in NativeToManagedMap and run the native ctor or cctor on it, while
 * __CreateInstance(IntPtr) only borrows the address it is given. The static map holds weak
 * references keyed by address, so __GetOrCreateInstance can hand back a live wrapper instead of
 * making a second one. Dispose() and the finalizer remove the map entry and, for owners, run the
 * native dtor and free the block.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Fentato.Storage;
using Fentato.App;
using Fentato.Interface;
using Fentato.Support;

namespace Fentato {
namespace App {

    public unsafe class AppInfo : IDisposable
    {
        [StructLayout(LayoutKind.Sequential, Size = 280)]
        internal struct __Internal
        {
            internal int thread;

            internal int team;

            internal int port;

            internal uint flags;

            internal global::Fentato.Storage.EntryRef.__Internal @ref;

            internal hy signature;

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8app_infoC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8app_infoC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8app_infoD2Ev")]
            internal static extern void dtor(global::System.IntPtr __instance);

            [StructLayout(LayoutKind.Sequential, Size = 240)]
            [global::System.Runtime.CompilerServices.UnsafeValueType]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification = "auto-generated")]
            public struct hy
            {
                public sbyte FixedElementField;
            }
        }
        
        /// <summary>
        /// Address of the native block; it is IntPtr.Zero after disposal or when the wrapper was
        /// built from a null pointer, and Dispose returns at once in that state.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }
        
        /// <summary>
        /// Set only by the constructors that allocate the block; wrappers made from a bare address
        /// leave it false, so they never destroy or free the memory they point at.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// The references are weak, so a mapped wrapper can still be collected, and a lookup then
        /// fails as if nothing were recorded. Each address has one entry, and recording it again
        /// replaces the old one.
        /// </summary>
        internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<AppInfo>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<AppInfo>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, AppInfo managed)
        {
            NativeToManagedMap[native] = new global::System.WeakReference<AppInfo>(managed);
        }

        /// <summary>
        /// Returns false with managed set to null both when the address was never recorded and when
        /// its wrapper has been collected.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out AppInfo managed)
        {
            managed = null;
            global::System.WeakReference<AppInfo> __result0;
            if (!NativeToManagedMap.TryGetValue(native, out __result0)) return false;
            return __result0.TryGetTarget(out managed);
        }

        internal static AppInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new Fentato.App.AppInfo((Fentato.App.AppInfo.__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Gives back the mapped live wrapper if there is one, and otherwise a new non-owning
        /// wrapper that is recorded only when saveInstance is true. With false, repeated calls for
        /// one address yield distinct wrappers.
        /// </summary>
        internal static AppInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var __result0))
                return (Fentato.App.AppInfo) __result0;
            var __result1 = Fentato.App.AppInfo.__CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, __result1);
            return __result1;
        }

        internal static AppInfo __CreateInstance(AppInfo.__Internal native, bool skipVTables = false)
        {
            return new Fentato.App.AppInfo(native, skipVTables);
        }
        
        /// <summary>
        /// The parameter arrives as a by-value copy on the stack, and the native cctor copies from
        /// that copy into a fresh block that the caller then owns.
        /// </summary>
        private static void* __CopyValue(AppInfo.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.App.AppInfo.__Internal));
            global::Fentato.App.AppInfo.__Internal.cctor(ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }

        private AppInfo(AppInfo.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected AppInfo(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        /// <summary>
        /// The mapping exists before __Internal.ctor runs, so the address already resolves to this
        /// wrapper while native code is constructing it.
        /// </summary>
        public AppInfo()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.App.AppInfo.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance));
        }

        /// <summary>
        /// A null argument throws before anything is allocated. Otherwise the new block is filled
        /// by the native copy from _0's block, so the two wrappers own separate memory.
        /// </summary>
        public AppInfo(Fentato.App.AppInfo _0)
        {
            if (ReferenceEquals(_0, null))
                throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = _0.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.App.AppInfo.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor((__Instance), __arg0);
        }

        ~AppInfo()
        {
            Dispose(false, __ownsNativeInstance);
        }
        
        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            global::System.GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// The order matters here. The map entry goes first, the dtor runs while the memory is
        /// still allocated, and FreeHGlobal comes after it. Zeroing __Instance makes a second call
        /// a no-op. A borrowed wrapper, where callNativeDtor and ownership are both false, only
        /// loses its map entry.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<AppInfo> __dummy;
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            if (callNativeDtor)
                __Internal.dtor((__Instance));
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }
    }
}
}
