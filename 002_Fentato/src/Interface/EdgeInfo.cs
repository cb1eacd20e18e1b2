/*
 * Wraps an eight-byte native record of two floats, left and right, kept in unmanaged memory from
 * Marshal.AllocHGlobal. A wrapper either owns a block it allocated (the public constructors, or a
 * copy of a by-value __Internal) or just points at memory held elsewhere (__CreateInstance or
 * __GetOrCreateInstance given a pointer). Owning wrappers record themselves in NativeToManagedMap
 * so an address can be mapped back to its wrapper. Dispose, or the finalizer if Dispose was never
 * called, removes that entry and frees the block when it is owned.
 */
using System;
using System.Runtime.InteropServices;

namespace Fentato.Interface;

public unsafe class EdgeInfo : IDisposable
{
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    internal partial struct __Internal
    {
        internal float left;

        internal float right;

        [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN9edge_infoC2ERKS_")]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
    }

    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public nint __Instance { get; protected set; }

    /// <summary>
    /// Decides whether Dispose frees __Instance; every allocating constructor sets it, and wrapping
    /// an outside pointer leaves it false.
    /// </summary>
    protected bool __ownsNativeInstance;

    /// <summary>
    /// Keyed by native address; weak references let a listed wrapper be collected, after which
    /// lookups for that address fail.
    /// </summary>
    internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<nint, global::System.WeakReference<global::Fentato.Interface.EdgeInfo>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<nint, global::System.WeakReference<global::Fentato.Interface.EdgeInfo>>();

    internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.EdgeInfo managed)
    {
        NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.EdgeInfo>(managed);
    }

    internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.EdgeInfo managed)
    {
        managed = default;
        return NativeToManagedMap.TryGetValue(native, out var value) && value.TryGetTarget(out managed);
    }

    internal static global::Fentato.Interface.EdgeInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        return new global::Fentato.Interface.EdgeInfo((void*) native, skipVTables);
    }

    /// <summary>
    /// Returns a live cached wrapper for the address if one exists; otherwise it builds a
    /// non-owning wrapper and records it only when saveInstance is true.
    /// </summary>
    internal static global::Fentato.Interface.EdgeInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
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

    internal static global::Fentato.Interface.EdgeInfo __CreateInstance(global::Fentato.Interface.EdgeInfo.__Internal native, bool skipVTables = false)
    {
        return new global::Fentato.Interface.EdgeInfo(native, skipVTables);
    }

    private static void* __CopyValue(global::Fentato.Interface.EdgeInfo.__Internal native)
    {
        // Copies the 8-byte value into a new unmanaged block, which the wrapper built by the
        // private constructor then owns.
        var ret = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.EdgeInfo.__Internal));
        *(global::Fentato.Interface.EdgeInfo.__Internal*) ret = native;
        return ret.ToPointer();
    }

    private EdgeInfo(global::Fentato.Interface.EdgeInfo.__Internal native, bool skipVTables = false)
        : this(__CopyValue(native), skipVTables)
    {
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
    }

    protected EdgeInfo(void* native, bool skipVTables = false)
    {
        if (native == null)
            return;
        __Instance = new global::System.IntPtr(native);
    }

    public EdgeInfo()
    {
        // AllocHGlobal does not clear memory, so left and right hold unspecified values until
        // something writes them.
        __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.EdgeInfo.__Internal));
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
    }

    /// <summary>
    /// Gives the new wrapper its own 8-byte block filled by a struct copy, so later writes through
    /// either wrapper do not reach the other. The source must be non-null and still hold its block,
    /// because its __Instance is dereferenced.
    /// </summary>
    public EdgeInfo(global::Fentato.Interface.EdgeInfo _0)
    {
        __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.EdgeInfo.__Internal));
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
        *((global::Fentato.Interface.EdgeInfo.__Internal*) __Instance) = *((global::Fentato.Interface.EdgeInfo.__Internal*) _0.__Instance);
    }

    ~EdgeInfo()
    {
        // Frees owned memory when a wrapper is collected without Dispose having been called.
        Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
    }

    public void Dispose()
    {
        Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
        // The block has already been released, so the finalizer does not need to run.
        global::System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Neither parameter is read; whether memory is freed depends only on __ownsNativeInstance.
    /// </summary>
    protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
    {
        // A zero __Instance means the wrapper is already disposed or was never attached, so
        // repeated calls do nothing.
        if (__Instance == IntPtr.Zero)
            return;
        // The map entry is removed before the memory is freed, so a lookup cannot return this
        // wrapper for an address that a later AllocHGlobal may reuse.
        NativeToManagedMap.TryRemove(__Instance, out _);
        if (__ownsNativeInstance)
            Marshal.FreeHGlobal(__Instance);
        __Instance = IntPtr.Zero;
    }
}
