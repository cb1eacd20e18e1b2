/*
 * Wraps an eight-byte native record holding two floats, nonspace and space, in unmanaged memory
 * from Marshal.AllocHGlobal. The public constructors and the by-value __CreateInstance allocate a
 * block, mark it owned and register the wrapper in NativeToManagedMap. The pointer-taking
 * __CreateInstance and __GetOrCreateInstance only wrap an existing address without taking
 * ownership. Dispose or the finalizer later drops the map entry and frees only owned memory.
 */
using System;
using System.Runtime.InteropServices;

namespace Fentato.Interface;

public unsafe class EscapementDelta : IDisposable
{
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    internal partial struct __Internal
    {
        internal float nonspace;

        internal float space;

        [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN16escapement_deltaC2ERKS_")]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
    }

    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public nint __Instance { get; protected set; }

    /// <summary>
    /// Only when this is true does Dispose hand __Instance to FreeHGlobal; memory reached through a
    /// wrapped pointer is left to whoever allocated it.
    /// </summary>
    protected bool __ownsNativeInstance;

    /// <summary>
    /// Process-wide table from native address to wrapper; entries are weak, so they do not keep
    /// wrappers alive.
    /// </summary>
    internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<nint, global::System.WeakReference<global::Fentato.Interface.EscapementDelta>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<nint, global::System.WeakReference<global::Fentato.Interface.EscapementDelta>>();

    internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.EscapementDelta managed)
    {
        NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.EscapementDelta>(managed);
    }

    internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.EscapementDelta managed)
    {
        managed = default;
        // Succeeds only if the address is listed and its wrapper has not been collected.
        return NativeToManagedMap.TryGetValue(native, out var value) && value.TryGetTarget(out managed);
    }

    internal static global::Fentato.Interface.EscapementDelta __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        return new global::Fentato.Interface.EscapementDelta((void*) native, skipVTables);
    }

    /// <summary>
    /// Zero yields null. A live registered wrapper is reused. Otherwise a fresh non-owning wrapper
    /// is made and recorded only when saveInstance is true.
    /// </summary>
    internal static global::Fentato.Interface.EscapementDelta __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        if (__TryGetNativeToManagedMapping(native, out var managed))
            return managed;
        var result = __CreateInstance(native, skipVTables);
        if (saveInstance)
            __RecordNativeToManagedMapping(native, result);
        return result;
    }

    internal static global::Fentato.Interface.EscapementDelta __CreateInstance(global::Fentato.Interface.EscapementDelta.__Internal native, bool skipVTables = false)
    {
        return new global::Fentato.Interface.EscapementDelta(native, skipVTables);
    }

    private static void* __CopyValue(global::Fentato.Interface.EscapementDelta.__Internal native)
    {
        // Allocates 8 bytes and stores the passed value there, giving the caller a block that it
        // must free.
        var ret = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.EscapementDelta.__Internal));
        *(global::Fentato.Interface.EscapementDelta.__Internal*) ret = native;
        return ret.ToPointer();
    }

    private EscapementDelta(global::Fentato.Interface.EscapementDelta.__Internal native, bool skipVTables = false)
        : this(__CopyValue(native), skipVTables)
    {
        // The chained constructor has already set __Instance to the copied block, so the mapping
        // is recorded for that new address.
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
    }

    protected EscapementDelta(void* native, bool skipVTables = false)
    {
        if (native == null)
            return;
        __Instance = new global::System.IntPtr(native);
    }

    public EscapementDelta()
    {
        // The allocated block is not cleared, so nonspace and space are unspecified until written.
        __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.EscapementDelta.__Internal));
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
    }

    /// <summary>
    /// Copies all 8 bytes from the source's block into a newly owned block; the source must be
    /// non-null and undisposed, since its __Instance is dereferenced.
    /// </summary>
    public EscapementDelta(global::Fentato.Interface.EscapementDelta _0)
    {
        __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.EscapementDelta.__Internal));
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
        *((global::Fentato.Interface.EscapementDelta.__Internal*) __Instance) = *((global::Fentato.Interface.EscapementDelta.__Internal*) _0.__Instance);
    }

    ~EscapementDelta()
    {
        // Runs only if Dispose was not called, and releases owned memory at collection time.
        Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
    }

    public void Dispose()
    {
        Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
        // Prevents the finalizer from running for a wrapper whose block is already gone.
        global::System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Both flags are ignored by the body; freeing is governed by __ownsNativeInstance alone.
    /// </summary>
    protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
    {
        // Guards against double release: after the first call __Instance is zero and later calls
        // return here.
        if (__Instance == IntPtr.Zero)
            return;
        // Unregistering first keeps a reused address from resolving to this disposed wrapper.
        NativeToManagedMap.TryRemove(__Instance, out _);
        if (__ownsNativeInstance)
            Marshal.FreeHGlobal(__Instance);
        __Instance = IntPtr.Zero;
    }
}
