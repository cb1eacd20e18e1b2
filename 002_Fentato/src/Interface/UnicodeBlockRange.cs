/*
 * Wraps a sixteen-byte native record holding two uint bounds and a pointer, kept in unmanaged
 * memory from Marshal.AllocHGlobal. The public constructors and the by-value __CreateInstance
 * allocate an owned block and register it in NativeToManagedMap. The pointer-based factories wrap
 * an existing address without owning it. Count passes the block's address to a native function
 * that reads it. Dispose or the finalizer removes the map entry and frees owned memory once.
 */
using System;
using System.Runtime.InteropServices;

namespace Fentato.Interface;

public unsafe class UnicodeBlockRange : IDisposable
{
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
    internal partial struct __Internal
    {
        internal uint start;

        internal uint end;

        /// <summary>
        /// Only the address is stored here. Copying this struct, as the copy constructor does,
        /// copies the address and not whatever it points to.
        /// </summary>
        internal global::System.IntPtr block;

        [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN19unicode_block_rangeC2ERKS_")]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

        [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK19unicode_block_range5CountEv")]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern uint Count(global::System.IntPtr __instance);
    }

    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public nint __Instance { get; protected set; }

    /// <summary>
    /// Dispose frees __Instance only when this is true; wrappers around outside pointers leave it
    /// false.
    /// </summary>
    protected bool __ownsNativeInstance;

    /// <summary>
    /// Address-to-wrapper table; the weak entries let wrappers be collected while still listed.
    /// </summary>
    internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<nint, global::System.WeakReference<global::Fentato.Interface.UnicodeBlockRange>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<nint, global::System.WeakReference<global::Fentato.Interface.UnicodeBlockRange>>();

    internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.UnicodeBlockRange managed)
    {
        NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.UnicodeBlockRange>(managed);
    }

    internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.UnicodeBlockRange managed)
    {
        managed = default;
        // False when the address is unknown or its wrapper has been collected.
        return NativeToManagedMap.TryGetValue(native, out var value) && value.TryGetTarget(out managed);
    }

    internal static global::Fentato.Interface.UnicodeBlockRange __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        return new global::Fentato.Interface.UnicodeBlockRange((void*) native, skipVTables);
    }

    /// <summary>
    /// Zero yields null. A registered live wrapper is reused; otherwise a non-owning wrapper is
    /// made and registered only when saveInstance is true.
    /// </summary>
    internal static global::Fentato.Interface.UnicodeBlockRange __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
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

    internal static global::Fentato.Interface.UnicodeBlockRange __CreateInstance(global::Fentato.Interface.UnicodeBlockRange.__Internal native, bool skipVTables = false)
    {
        return new global::Fentato.Interface.UnicodeBlockRange(native, skipVTables);
    }

    private static void* __CopyValue(global::Fentato.Interface.UnicodeBlockRange.__Internal native)
    {
        // Places the 16-byte value in new unmanaged memory that the constructed wrapper owns.
        var ret = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.UnicodeBlockRange.__Internal));
        *(global::Fentato.Interface.UnicodeBlockRange.__Internal*) ret = native;
        return ret.ToPointer();
    }

    private UnicodeBlockRange(global::Fentato.Interface.UnicodeBlockRange.__Internal native, bool skipVTables = false)
        : this(__CopyValue(native), skipVTables)
    {
        // The chained constructor has already stored the copied block's address in __Instance, so
        // it is registered here.
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
    }

    protected UnicodeBlockRange(void* native, bool skipVTables = false)
    {
        if (native == null)
            return;
        __Instance = new global::System.IntPtr(native);
    }

    public UnicodeBlockRange()
    {
        // No native constructor is called and AllocHGlobal does not clear memory, so start, end
        // and block are unspecified until they are written.
        __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.UnicodeBlockRange.__Internal));
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
    }

    /// <summary>
    /// Copies all 16 bytes from the source, including the block pointer, into a new owned
    /// allocation. The source must be non-null and not yet disposed.
    /// </summary>
    public UnicodeBlockRange(global::Fentato.Interface.UnicodeBlockRange _0)
    {
        __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.UnicodeBlockRange.__Internal));
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
        *((global::Fentato.Interface.UnicodeBlockRange.__Internal*) __Instance) = *((global::Fentato.Interface.UnicodeBlockRange.__Internal*) _0.__Instance);
    }

    ~UnicodeBlockRange()
    {
        // Frees owned memory for wrappers that were collected without being disposed.
        Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
    }

    public void Dispose()
    {
        Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
        // Suppresses finalization after the block has been freed.
        global::System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The body reads neither argument; __ownsNativeInstance alone decides whether the block is
    /// freed.
    /// </summary>
    protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
    {
        // Zero means disposed or never attached, so repeated calls return immediately.
        if (__Instance == IntPtr.Zero)
            return;
        // The entry is removed before freeing, so a later allocation at the same address cannot be
        // mistaken for this wrapper.
        NativeToManagedMap.TryRemove(__Instance, out _);
        if (__ownsNativeInstance)
            Marshal.FreeHGlobal(__Instance);
        __Instance = IntPtr.Zero;
    }

    /// <summary>
    /// The result comes wholly from the native Count, which receives this wrapper's address;
    /// nothing is computed on the managed side.
    /// </summary>
    public uint Count()
    {
        var __ret = __Internal.Count((__Instance));
        return __ret;
    }
}
