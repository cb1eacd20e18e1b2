/*
 * Wraps a 144-byte unmanaged block holding menu attributes (font size, font family and style,
 * background color, separator, two flags) behind a managed object whose `__Instance` points at it.
 * A static map from native address to a weak reference lets a known pointer resolve back to its
 * existing wrapper. Wrappers built here allocate and own their block, which Dispose or the
 * finalizer frees. Wrappers created over a pointer obtained elsewhere only borrow it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
#pragma warning disable CS0109

namespace Fentato.Interface;

/// <summary>
/// <para>_BMenuInfo_ describes the attributes to be applied to all menus.</para>
/// </summary>
public unsafe class MenuInfo : IDisposable
{
    /// <summary>
    /// The 144 here must match the literal 144 passed to every AllocHGlobal call below, because
    /// whole-struct copies read and write that many bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 144)]
    internal struct __Internal
    {
        internal float font_size;

        /// <summary>
        /// Fixed buffers sit inline in the struct, so each name occupies exactly 64 bytes of the
        /// layout.
        /// </summary>
        internal fixed sbyte f_family[64];

        internal fixed sbyte f_style[64];

        /// <summary>
        /// The color is embedded by value, not by pointer, so copying this struct copies the color
        /// too.
        /// </summary>
        internal global::Fentato.Interface.RgbColor.__Internal background_color;

        internal int separator;

        internal byte click_to_open;

        internal byte triggers_always_shown;
        [SuppressUnmanagedCodeSecurity]
        [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN9menu_infoC2ERKS_")]
        internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
    }

    public global::System.IntPtr __Instance { get; protected set; }

    protected bool __ownsNativeInstance;

    /// <summary>
    /// Weak references keep the map from holding wrappers alive. Dispose, including the finalizer's
    /// call, removes the entry.
    /// </summary>
    internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.MenuInfo>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.MenuInfo>>();

    internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.MenuInfo @managed)
    {
        NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.MenuInfo>(@managed);
    }

    internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.MenuInfo @managed)
    {
        @managed = null;
        // This yields false both when the address is absent and when its wrapper has already been
        // collected; in either case `managed` stays null.
        return NativeToManagedMap.TryGetValue(native, out var reference) && reference.TryGetTarget(out @managed);
    }

    internal static global::Fentato.Interface.MenuInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        return new global::Fentato.Interface.MenuInfo((void*) native, skipVTables);
    }

    /// <summary>
    /// The new wrapper does not own the pointer. It is recorded only when saveInstance is true, so
    /// otherwise each call returns a fresh wrapper.
    /// </summary>
    internal static global::Fentato.Interface.MenuInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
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

    internal static global::Fentato.Interface.MenuInfo __CreateInstance(global::Fentato.Interface.MenuInfo.__Internal native, bool skipVTables = false)
    {
        return new global::Fentato.Interface.MenuInfo(native, skipVTables);
    }

    /// <summary>
    /// The struct value is copied into a new 144-byte unmanaged block, which the calling
    /// constructor then marks as owned.
    /// </summary>
    private static void* __CopyValue(global::Fentato.Interface.MenuInfo.__Internal native)
    {
        var ret = Marshal.AllocHGlobal(144);
        *(global::Fentato.Interface.MenuInfo.__Internal*) ret = native;
        return ret.ToPointer();
    }

    private MenuInfo(global::Fentato.Interface.MenuInfo.__Internal native, bool skipVTables = false)
        : this(__CopyValue(native), skipVTables)
    {
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
    }

    protected MenuInfo(void* native, bool skipVTables = false)
    {
        // A null pointer leaves `__Instance` at zero, which makes Dispose return at once.
        if (native == null)
            return;
        __Instance = new global::System.IntPtr(native);
    }

    public MenuInfo()
    {
        __Instance = Marshal.AllocHGlobal(144);
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
    }

    public MenuInfo(global::Fentato.Interface.MenuInfo _0)
    {
        __Instance = Marshal.AllocHGlobal(144);
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
        *((global::Fentato.Interface.MenuInfo.__Internal*) __Instance) = *((global::Fentato.Interface.MenuInfo.__Internal*) _0.__Instance);
    }

    ~MenuInfo()
    {
        Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
    }

    public void Dispose()
    {
        Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
        global::System.GC.SuppressFinalize(this);
    }

    protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
    {
        // Because `__Instance` is zeroed at the end, a second Dispose or a later finalizer run
        // returns here instead of freeing twice.
        if (__Instance == IntPtr.Zero)
            return;
        NativeToManagedMap.TryRemove(__Instance, out _);
        // Borrowed pointers are only unmapped and never freed.
        if (__ownsNativeInstance)
            Marshal.FreeHGlobal(__Instance);
        __Instance = IntPtr.Zero;
    }
}
