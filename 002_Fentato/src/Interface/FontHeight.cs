/*
 * Wraps a twelve-byte native record of three floats (ascent, descent and leading) kept in
 * unmanaged memory from Marshal.AllocHGlobal. Wrappers made by the public constructors, or from a
 * by-value __Internal, own their block and register in NativeToManagedMap under its address.
 * Wrappers around a pointer from elsewhere do not own it and are registered only when
 * __GetOrCreateInstance is asked to save them. Dispose or the finalizer removes the map entry and
 * frees owned memory exactly once, because __Instance is zeroed afterwards.
 */
using System;
using System.Runtime.InteropServices;

namespace Fentato.Interface;

public unsafe class FontHeight : IDisposable
{
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
    internal partial struct __Internal
    {
        internal float ascent;

        internal float descent;

        internal float leading;

        [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN11font_heightC2ERKS_")]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
    }

    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public nint __Instance { get; protected set; }

    /// <summary>
    /// Set by every constructor that allocates; Dispose frees __Instance only when it is true.
    /// </summary>
    protected bool __ownsNativeInstance;

    /// <summary>
    /// Lets a native address be turned back into its wrapper; weak entries do not stop a wrapper
    /// from being collected.
    /// </summary>
    internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<nint, global::System.WeakReference<global::Fentato.Interface.FontHeight>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<nint, global::System.WeakReference<global::Fentato.Interface.FontHeight>>();

    internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.FontHeight managed)
    {
        NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.FontHeight>(managed);
    }

    internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.FontHeight managed)
    {
        managed = default;
        // False if the address was never recorded or the wrapper it named has been collected.
        return NativeToManagedMap.TryGetValue(native, out var value) && value.TryGetTarget(out managed);
    }

    internal static global::Fentato.Interface.FontHeight __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        return new global::Fentato.Interface.FontHeight((void*) native, skipVTables);
    }

    /// <summary>
    /// Reuses a live wrapper if one is registered. Otherwise it creates a non-owning one, which is
    /// stored in the map only when saveInstance is true.
    /// </summary>
    internal static global::Fentato.Interface.FontHeight __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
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

    internal static global::Fentato.Interface.FontHeight __CreateInstance(global::Fentato.Interface.FontHeight.__Internal native, bool skipVTables = false)
    {
        return new global::Fentato.Interface.FontHeight(native, skipVTables);
    }

    private static void* __CopyValue(global::Fentato.Interface.FontHeight.__Internal native)
    {
        // Moves the 12-byte value into new unmanaged memory so that the wrapper has an address to
        // hold and free.
        var ret = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.FontHeight.__Internal));
        *(global::Fentato.Interface.FontHeight.__Internal*) ret = native;
        return ret.ToPointer();
    }

    private FontHeight(global::Fentato.Interface.FontHeight.__Internal native, bool skipVTables = false)
        : this(__CopyValue(native), skipVTables)
    {
        // Ownership is set after the chained constructor has stored the copied block's address.
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
    }

    protected FontHeight(void* native, bool skipVTables = false)
    {
        if (native == null)
            return;
        __Instance = new global::System.IntPtr(native);
    }

    public FontHeight()
    {
        // The 12 bytes come straight from AllocHGlobal without clearing, so the three floats are
        // unspecified until set.
        __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.FontHeight.__Internal));
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
    }

    /// <summary>
    /// The source's three floats are copied in one struct assignment into a new owned block; the
    /// source must be non-null and not yet disposed.
    /// </summary>
    public FontHeight(global::Fentato.Interface.FontHeight _0)
    {
        __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.FontHeight.__Internal));
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
        *((global::Fentato.Interface.FontHeight.__Internal*) __Instance) = *((global::Fentato.Interface.FontHeight.__Internal*) _0.__Instance);
    }

    ~FontHeight()
    {
        // Safety net for wrappers that were never disposed; it frees owned memory when the wrapper
        // is collected.
        Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
    }

    public void Dispose()
    {
        Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
        // Skips finalization, since the memory has already been released here.
        global::System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The disposing and callNativeDtor arguments are not used; the ownership field alone decides
    /// whether FreeHGlobal runs.
    /// </summary>
    protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
    {
        // Zero means disposed or never attached; returning here makes a second Dispose harmless.
        if (__Instance == IntPtr.Zero)
            return;
        // Removing the entry before freeing means the map never points at a freed address that a
        // later allocation may reuse.
        NativeToManagedMap.TryRemove(__Instance, out _);
        if (__ownsNativeInstance)
            Marshal.FreeHGlobal(__Instance);
        __Instance = IntPtr.Zero;
    }
}
