/*
 * Wraps a native object whose layout the bindings never read, linking native addresses to managed
 * wrappers through a process-wide table of weak references. Code holding a raw pointer goes
 * through __GetOrCreateInstance, which reuses a live registered wrapper or builds a new one that
 * does not own the memory. A by-value __Internal is first copied into unmanaged memory by
 * __CopyValue, and the resulting wrapper owns that block and registers itself under its address.
 */
namespace Fentato.Interface;

public unsafe partial class BFontPrivate
{
    /// <summary>
    /// The native layout is opaque to the bindings: they only hold pointers to it.
    /// </summary>
    public partial struct __Internal
    {
    }

    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public nint __Instance { get; protected set; }

    /// <summary>
    /// True only for wrappers built from a by-value __Internal, whose block came from __CopyValue;
    /// wrappers around an outside pointer leave it false.
    /// </summary>
    protected bool __ownsNativeInstance;

    /// <summary>
    /// Holding weak references lets a listed wrapper still be collected; a later lookup for its
    /// address then fails and a fresh wrapper is built.
    /// </summary>
    internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<nint, global::System.WeakReference<global::Fentato.Interface.BFontPrivate>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<nint, global::System.WeakReference<global::Fentato.Interface.BFontPrivate>>();

    internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.BFontPrivate managed)
    {
        NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.BFontPrivate>(managed);
    }

    internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.BFontPrivate managed)
    {
        managed = default;
        // Returns false both when the address was never recorded and when the recorded wrapper has
        // already been collected; managed is null in either case.
        return NativeToManagedMap.TryGetValue(native, out var value) && value.TryGetTarget(out managed);
    }

    internal static global::Fentato.Interface.BFontPrivate __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        return new global::Fentato.Interface.BFontPrivate((void*) native, skipVTables);
    }

    internal static global::Fentato.Interface.BFontPrivate __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        if (__TryGetNativeToManagedMapping(native, out var managed))
            return managed;
        // The new wrapper does not own the native memory. It is cached only when saveInstance is
        // true, so repeated calls without it build a separate wrapper each time.
        var result = __CreateInstance(native, skipVTables);
        if (saveInstance)
            __RecordNativeToManagedMapping(native, result);
        return result;
    }

    internal static global::Fentato.Interface.BFontPrivate __CreateInstance(global::Fentato.Interface.BFontPrivate.__Internal native, bool skipVTables = false)
    {
        return new global::Fentato.Interface.BFontPrivate(native, skipVTables);
    }

    private static void* __CopyValue(global::Fentato.Interface.BFontPrivate.__Internal native)
    {
        // C# gives an empty struct a size of 1, so this allocates and copies a single byte.
        var ret = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BFontPrivate.__Internal));
        *(global::Fentato.Interface.BFontPrivate.__Internal*) ret = native;
        return ret.ToPointer();
    }

    private BFontPrivate(global::Fentato.Interface.BFontPrivate.__Internal native, bool skipVTables = false)
        : this(__CopyValue(native), skipVTables)
    {
        __ownsNativeInstance = true;
        // Registration uses the address set by the chained pointer constructor, which is the block
        // just allocated by __CopyValue.
        __RecordNativeToManagedMapping(__Instance, this);
    }

    protected BFontPrivate(void* native, bool skipVTables = false)
    {
        // A null pointer leaves __Instance at zero. skipVTables is not read here.
        if (native == null)
            return;
        __Instance = new global::System.IntPtr(native);
    }
}
