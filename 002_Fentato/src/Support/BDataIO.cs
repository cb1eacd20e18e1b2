/*
 * Wraps a native BDataIO object so managed code can call it and so managed subclasses can override
 * its Read, Write and Flush. Each wrapper holds the address of native memory laid out as
 * __Internal; when it allocates that memory itself it records the address in NativeToManagedMap
 * and frees the memory on disposal. SetupVTables replaces the object's table pointer with a clone
 * from VTableLoader whose entries point at static hook methods. A native virtual call therefore
 * lands in a hook, which looks the wrapper up in the map and calls the matching virtual method.
 * Dispose removes the map entry, writes the saved native table pointer back and frees owned
 * memory.
 */
namespace Fentato.Support;

using System;
using System.Runtime.InteropServices;
using System.Security;

public unsafe partial class BDataIO : IBDataIO, IDisposable
{
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    internal partial struct __Internal
    {
        /// <summary>
        /// The first word of the object is the table pointer; SetupVTables swaps it for a managed
        /// clone and Dispose writes the saved native value back.
        /// </summary>
        [FieldOffset(0)]
        internal global::System.IntPtr vptr_BDataIO;

        /// <summary>
        /// These eight bytes only pad the struct to the declared 16 bytes; managed code never reads
        /// or writes them.
        /// </summary>
        [FieldOffset(8)]
        internal global::Fentato.Support.BDataIO.__Internal._reserved_e _reserved;

        /// <summary>
        /// Runs the native constructor on memory the caller already allocated. The public
        /// constructor calls it after AllocHGlobal and before SetupVTables, because SetupVTables
        /// reads and clones the table pointer that this constructor writes.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN7BDataIOC2Ev")]
        internal static extern void ctor(global::System.IntPtr __instance);

        /// <summary>
        /// This native helper is not virtual and is not routed through the hooks; the managed
        /// overloads pin a caller's ulong and pass its address as the last argument.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN7BDataIO11ReadExactlyEPvmPm")]
        internal static extern int ReadExactly(global::System.IntPtr __instance, global::System.IntPtr buffer, ulong size, ulong* _bytesRead);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN7BDataIO12WriteExactlyEPKvmPm")]
        internal static extern int WriteExactly(global::System.IntPtr __instance, global::System.IntPtr buffer, ulong size, ulong* _bytesWritten);

        [StructLayout(LayoutKind.Sequential, Size = 8)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        public unsafe partial struct _reserved_e
        {
            /// <summary>
            /// Only the struct's size matters here: StructLayout fixes it at 8 bytes, while this
            /// field covers just 4 of them.
            /// </summary>
            public uint FixedElementField;
        }
    }

    /// <summary>
    /// Zero means either a wrapper built from a null pointer or one already disposed; Dispose
    /// returns at once in both cases.
    /// </summary>
    public global::System.IntPtr __Instance { get; protected set; }

    /// <summary>
    /// This is true only when this wrapper allocated the memory with AllocHGlobal. The finalizer
    /// and the public Dispose pass it as callNativeDtor, so the native destructor runs only for
    /// owned memory.
    /// </summary>
    protected bool __ownsNativeInstance;

    /// <summary>
    /// This starts empty and is filled lazily by the __VTables getter, or replaced by the shared
    /// value that VTableLoader returns.
    /// </summary>
    protected CppSharp.Runtime.VTables __vtables;

    /// <summary>
    /// This overwrites any earlier entry for the same address, so the latest wrapper wins. The weak
    /// reference does not keep the wrapper alive.
    /// </summary>
    internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Support.IBDataIO managed)
    {
        NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Support.IBDataIO>(managed);
    }

    /// <summary>
    /// Returns false both when no entry exists and when the wrapper behind the weak reference has
    /// been collected; in the second case the entry stays in the map.
    /// </summary>
    internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Support.IBDataIO managed)
    {
        managed = null;
        if (!NativeToManagedMap.TryGetValue(native, out var reference))
            return false;
        return reference.TryGetTarget(out managed);
    }

    /// <summary>
    /// BPositionIO shares this map with BDataIO, and it is keyed by native address. Because it is a
    /// concurrent dictionary, hook lookups can run while other threads add or remove entries.
    /// </summary>
    internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<Fentato.Support.IBDataIO>>
        NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<Fentato.Support.IBDataIO>>();

    /// <summary>
    /// Removes the map entry first, so hooks can no longer find this wrapper. It then restores the
    /// saved native table pointer, so the destructor and any later native calls go to native code
    /// rather than the managed hooks. Finally it frees owned memory and zeroes __Instance, so a
    /// second call does nothing.
    /// </summary>
    protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
    {
        if (__Instance == IntPtr.Zero)
            return;

        global::Fentato.Support.BDataIO.NativeToManagedMap.TryRemove(__Instance, out var _);

        ((void**) __Instance)[0] = (void*) __VTables.Tables[0];

        // callNativeDtor decides whether the destructor, fetched from the saved table, runs before
        // the memory is released.
        if (callNativeDtor)
            __VTables.GetMethodDelegate<global::Fentato.Support.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);

        if (__ownsNativeInstance)
            Marshal.FreeHGlobal(__Instance);

        __Instance = IntPtr.Zero;
    }

    /// <summary>
    /// Wraps an existing native object without taking ownership. The result is not added to the
    /// map, so __GetInstance cannot find it unless a caller records it; a zero address gives null.
    /// </summary>
    internal static BDataIO __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
    {
        if (native == IntPtr.Zero)
            return null;
        return new global::Fentato.Support.BDataIO(native.ToPointer(), skipVTables);
    }

    /// <summary>
    /// Returns the mapped wrapper if it is still alive; otherwise it builds a new non-owning
    /// wrapper, which is recorded only when saveInstance is true. Example: two calls on the same
    /// address with saveInstance false return two distinct wrappers.
    /// </summary>
    internal static BDataIO __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
    {
        if (native == IntPtr.Zero)
            return null;
        if (global::Fentato.Support.BDataIO.__TryGetNativeToManagedMapping(native, out var managedResult))
            return (global::Fentato.Support.BDataIO) managedResult;
        var result = global::Fentato.Support.BDataIO.__CreateInstance(native, skipVTables);
        if (saveInstance)
        {
            global::Fentato.Support.BDataIO.__RecordNativeToManagedMapping(native, result);
        }
        return result;
    }

    /// <summary>
    /// The hooks rely on this lookup, so a missing or collected entry throws instead of returning
    /// null. For owning wrappers it calls SetupVTables again with the full table, which has an
    /// effect only while __VTables reports IsTransient.
    /// </summary>
    internal static BDataIO  __GetInstance(global::System.IntPtr native)
    {
        if (!global::Fentato.Support.BDataIO.__TryGetNativeToManagedMapping(native, out var managedResult))
            throw new global::System.Exception("No managed instance was found");
        var result = (global::Fentato.Support.BDataIO) managedResult;
        if (result.__ownsNativeInstance)
            result.SetupVTables();
        return result;
    }

    /// <summary>
    /// Copies the struct value into new unmanaged memory through the private constructor below, so
    /// the result owns that copy and is added to the map.
    /// </summary>
    internal static BDataIO __CreateInstance(global::Fentato.Support.BDataIO.__Internal native, bool skipVTables = false)
    {
        return new global::Fentato.Support.BDataIO(native, skipVTables);
    }

    /// <summary>
    /// Allocates sizeof(__Internal), which is 16 bytes, and copies the whole value in, table
    /// pointer included. The new wrapper takes ownership of the block.
    /// </summary>
    private static void* __CopyValue(global::Fentato.Support.BDataIO.__Internal native)
    {
        var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BDataIO.__Internal));
        *(global::Fentato.Support.BDataIO.__Internal*) ret = native;
        return ret.ToPointer();
    }

    /// <summary>
    /// The chained pointer constructor sets __Instance on the copy and, unless skipVTables is true,
    /// installs the destructor-only table. Only afterwards is the wrapper marked as owner and added
    /// to the map.
    /// </summary>
    private BDataIO(global::Fentato.Support.BDataIO.__Internal native, bool skipVTables = false)
        : this(__CopyValue(native), skipVTables)
    {
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
    }

    /// <summary>
    /// A null pointer leaves __Instance at zero so that the public constructor can allocate
    /// afterwards. Otherwise the wrapper does not own the memory and, unless skipVTables is true,
    /// receives the destructor-only table, which points just the destructor entry at the managed
    /// hook.
    /// </summary>
    protected BDataIO(void* native, bool skipVTables = false)
    {
        if (native == null)
            return;
        __Instance = new IntPtr(native);
        if (!skipVTables)
            SetupVTables(true);
    }

    /// <summary>
    /// The chained call does nothing because the pointer is null. Memory is then allocated and
    /// mapped before the native constructor runs, and SetupVTables comes last because it reads the
    /// table pointer that constructor writes. An exact BDataIO gets only the destructor hook; any
    /// subclass gets the full table, so native calls to Read, Write and Flush reach its overrides.
    /// </summary>
    public BDataIO() : this((void*) null)
    {
        __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BDataIO.__Internal));
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
        global::Fentato.Support.BDataIO.__Internal.ctor(__Instance);
        SetupVTables(GetType().FullName == "Fentato.Support.BDataIO");
    }

    /// <summary>
    /// Passes disposing as false; the native destructor is requested only when this wrapper owns
    /// the memory.
    /// </summary>
    ~BDataIO()
    {
        Dispose(false, __ownsNativeInstance);
    }

    /// <summary>
    /// SuppressFinalize stops the finalizer from repeating teardown after an explicit Dispose.
    /// </summary>
    public void Dispose()
    {
        Dispose(disposing: true, __ownsNativeInstance);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Looks up entry 2 in the table list held by __VTables, which VTableLoader filled with the
    /// native table pointer read before the clone was swapped in. An override that calls base.Read
    /// therefore reaches native code rather than its own hook.
    /// </summary>
    public virtual long Read(System.IntPtr buffer, ulong size)
    {
        return __VTables.GetMethodDelegate<global::Fentato.Support.Delegates.Func_long___IntPtr___IntPtr_ulong>(0, 2, 0)(__Instance, buffer, size);
    }

    public virtual long Write(System.IntPtr buffer, ulong size)
    {
        return __VTables.GetMethodDelegate<global::Fentato.Support.Delegates.Func_long___IntPtr___IntPtr_ulong>(0, 3, 0)(__Instance, buffer, size);
    }

    public virtual int Flush()
    {
        return __VTables.GetMethodDelegate<global::Fentato.Support.Delegates.Func_int___IntPtr>(0, 4, 0)(__Instance);
    }

    /// <summary>
    /// The byte count lands in a discarded local, and the native int result is returned unchanged.
    /// </summary>
    public int ReadExactly(System.IntPtr buffer, ulong size)
    {
        ulong _bytesRead = default;
        return ReadExactly(buffer, size, ref _bytesRead);
    }

    /// <summary>
    /// The caller's ulong stays pinned for the whole native call, so the native side can write
    /// through its address.
    /// </summary>
    public int ReadExactly(System.IntPtr buffer, ulong size, ref ulong _bytesRead)
    {
        fixed (ulong* __bytesRead = &_bytesRead)
        {
            return __Internal.ReadExactly(__PointerToBDataIO, buffer, size, __bytesRead);
        }
    }

    public int WriteExactly(System.IntPtr buffer, ulong size)
    {
        ulong _bytesWritten = default;
        return WriteExactly(buffer, size, ref _bytesWritten);
    }

    public int WriteExactly(System.IntPtr buffer, ulong size, ref ulong _bytesWritten)
    {
        fixed (ulong* __bytesWritten = &_bytesWritten)
        {
            return __Internal.WriteExactly(__PointerToBDataIO, buffer, size, __bytesWritten);
        }
    }

    public global::System.IntPtr __PointerToBDataIO
    {
        get
        {
            return __Instance;
        }
    }

    /// <summary>
    /// These static fields keep the hook delegates reachable for the life of the process; the
    /// function pointers stored in Thunks stay valid only while their delegates are alive.
    /// </summary>
    private static global::Fentato.Support.Delegates.Action___IntPtr _dtorDelegateInstance;
    private static global::Fentato.Support.Delegates.Func_long___IntPtr___IntPtr_ulong _ReadDelegateInstance;
    private static global::Fentato.Support.Delegates.Func_long___IntPtr___IntPtr_ulong _WriteDelegateInstance;
    private static global::Fentato.Support.Delegates.Func_int___IntPtr _FlushDelegateInstance;

    /// <summary>
    /// Native code reaches this hook through the cloned table's destructor entry; it disposes the
    /// mapped wrapper and asks for the native destructor as well.
    /// </summary>
    private static void _dtorDelegateHook(global::System.IntPtr __instance)
    {
        global::Fentato.Support.BDataIO __target = __GetInstance(__instance);
        __target.Dispose(disposing: true, callNativeDtor: true);
    }

    /// <summary>
    /// The Read, Write and Flush hooks share one shape: map the native address back to its wrapper,
    /// call the virtual method and return its result to native code.
    /// </summary>
    private static long _ReadDelegateHook(global::System.IntPtr __instance, System.IntPtr buffer, ulong size)
    {
        global::Fentato.Support.BDataIO __target = __GetInstance(__instance);
        var __ret = __target.Read(buffer, size);
        return __ret;
    }

    private static long _WriteDelegateHook(global::System.IntPtr __instance, System.IntPtr buffer, ulong size)
    {
        global::Fentato.Support.BDataIO __target = __GetInstance(__instance);
        var __ret = __target.Write(buffer, size);
        return __ret;
    }

    private static int _FlushDelegateHook(global::System.IntPtr __instance)
    {
        global::Fentato.Support.BDataIO __target = __GetInstance(__instance);
        var __ret = __target.Flush();
        return __ret;
    }

    /// <summary>
    /// When empty, this captures whatever table pointer is in the object's first word at the moment
    /// of the first read.
    /// </summary>
    internal virtual CppSharp.Runtime.VTables __VTables
    {
        get
        {
            if (__vtables.IsEmpty)
                __vtables.Tables = new nint[] { *(nint*) __Instance };
            return __vtables;
        }
        set
        {
            __vtables = value;
        }
    }

    /// <summary>
    /// The loader both swaps the object's table pointer and returns the shared table info, which
    /// this wrapper then keeps.
    /// </summary>
    internal virtual void SetupVTables(bool destructorOnly = false)
    {
        if (__VTables.IsTransient)
            __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
    }

    /// <summary>
    /// Builds the two cloned tables once per process. Every instance shares the same clones and the
    /// same VTables value.
    /// </summary>
    internal static class VTableLoader
    {
        /// <summary>
        /// This flag is checked outside and then inside the lock, so only the first caller builds
        /// the tables; volatile lets the unlocked check see the write made under the lock.
        /// </summary>
        private static volatile bool initialized;
        private static readonly nint*[] ManagedVTables = new nint*[1];
        private static readonly nint*[] ManagedVTablesDtorOnly = new nint*[1];
        /// <summary>
        /// Holds one function pointer per hook, in the order destructor, Read, Write, Flush.
        /// </summary>
        private static readonly nint[] Thunks = new nint[4];
        private static CppSharp.Runtime.VTables VTables;
        private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

        /// <summary>
        /// The static constructor runs before SetupVTables first uses the class, so the thunks
        /// exist before any table is cloned.
        /// </summary>
        static VTableLoader()
        {
            _dtorDelegateInstance += _dtorDelegateHook;
            _ReadDelegateInstance += _ReadDelegateHook;
            _WriteDelegateInstance += _WriteDelegateHook;
            _FlushDelegateInstance += _FlushDelegateHook;
            Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
            Thunks[1] = Marshal.GetFunctionPointerForDelegate(_ReadDelegateInstance);
            Thunks[2] = Marshal.GetFunctionPointerForDelegate(_WriteDelegateInstance);
            Thunks[3] = Marshal.GetFunctionPointerForDelegate(_FlushDelegateInstance);
        }

        /// <summary>
        /// The first instance's native table serves as the template for both clones and is stored
        /// in VTables.Tables as the original to call for base behaviour. Later instances reuse both
        /// without reading their own table.
        /// </summary>
        public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
        {
            if (!initialized)
            {
                lock (ManagedVTables)
                {
                    if (!initialized)
                    {
                        VTables.Tables = new nint[] { *(nint*) instance };
                        VTables.Methods = new Delegate[1][];
                        ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 18, 2);
                        // The destructor-only clone changes just this entry, so Read, Write and
                        // Flush still point at native code.
                        ManagedVTablesDtorOnly[0][1] = Thunks[0];
                        ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 18, 2);
                        // The full clone also redirects entries 2, 3 and 4 to the Read, Write and
                        // Flush hooks.
                        ManagedVTables[0][1] = Thunks[0];
                        ManagedVTables[0][2] = Thunks[1];
                        ManagedVTables[0][3] = Thunks[2];
                        ManagedVTables[0][4] = Thunks[3];
                        VTables.Methods[0] = new Delegate[18];
                        initialized = true;
                    }
                }
            }
            // Every call, whether or not it built the tables, writes the chosen clone into the
            // instance's first word.
            if (destructorOnly)
                ((void**)instance)[0] = ManagedVTablesDtorOnly[0];
            else
                ((void**)instance)[0] = ManagedVTables[0];
            return VTables;
        }
    }
}
