/*
 * Extends the BDataIO wrapper to a native positionable stream. It adds SetSize and GetSize, which
 * dispatch through the table, non-virtual ReadAtExactly and WriteAtExactly helpers, and abstract
 * ReadAt, WriteAt, Seek and Position that managed subclasses must supply. It shares BDataIO's
 * NativeToManagedMap but has its own hooks and its own VTableLoader, whose full clone points ten
 * entries at managed code, including the positional methods, SetSize and GetSize. The protected
 * parameterless constructor allocates the 24-byte layout, runs the native constructor and installs
 * that full table. Wrappers built from existing native pointers are BPositionIOInternal objects,
 * because this class is abstract.
 */
namespace Fentato.Support;

using System;
using System.Runtime.InteropServices;
using System.Security;

public abstract unsafe partial class BPositionIO : BDataIO, IBPositionIO
{
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    public partial struct __Internal
    {
        /// <summary>
        /// Offsets 0 and 8 match BDataIO.__Internal; one more reserved field at offset 16 brings
        /// the size to 24.
        /// </summary>
        [FieldOffset(0)]
        internal global::System.IntPtr vptr_BDataIO;

        [FieldOffset(8)]
        internal global::Fentato.Support.BPositionIO.__Internal._reserved_e _reserved;

        [FieldOffset(16)]
        internal global::Fentato.Support.BPositionIO.__Internal._reserved_e_1 _reserved1;

        /// <summary>
        /// The protected constructor calls this after allocation and before SetupVTables.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN11BPositionIOC2Ev")]
        internal static extern void ctor(global::System.IntPtr __instance);

        /// <summary>
        /// These positional helpers are not virtual; the managed overloads pin the caller's ulong
        /// and pass its address last.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN11BPositionIO13ReadAtExactlyElPvmPm")]
        internal static extern int ReadAtExactly(global::System.IntPtr __instance, long position, global::System.IntPtr buffer, ulong size, ulong* _bytesRead);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN11BPositionIO14WriteAtExactlyElPKvmPm")]
        internal static extern int WriteAtExactly(global::System.IntPtr __instance, long position, global::System.IntPtr buffer, ulong size, ulong* _bytesWritten);

        [StructLayout(LayoutKind.Sequential, Size = 8)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        public partial struct _reserved_e
        {
            public uint FixedElementField;
        }

        [StructLayout(LayoutKind.Sequential, Size = 8)]
        [System.Runtime.CompilerServices.UnsafeValueType]
        public partial struct _reserved_e_1
        {
            public uint FixedElementField;
        }
    }

    /// <summary>
    /// This must build a BPositionIOInternal because BPositionIO cannot be instantiated; the result
    /// does not own the memory and is not added to the map.
    /// </summary>
    internal static new BPositionIO __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        return new BPositionIOInternal(native.ToPointer(), skipVTables);
    }

    /// <summary>
    /// Looks up BDataIO's shared map. If the mapped wrapper is not a BPositionIO, the cast throws
    /// InvalidCastException.
    /// </summary>
    internal new static BPositionIO __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        if (global::Fentato.Support.BDataIO.__TryGetNativeToManagedMapping(native, out var managedResult))
            return (global::Fentato.Support.BPositionIO) managedResult;
        var result = global::Fentato.Support.BPositionIO.__CreateInstance(native, skipVTables);
        if (saveInstance)
        {
            global::Fentato.Support.BDataIO.__RecordNativeToManagedMapping(native, result);
        }
        return result;
    }

    /// <summary>
    /// The hooks below call this lookup. It throws when no live wrapper is mapped and refreshes the
    /// tables for owning wrappers.
    /// </summary>
    internal new static BPositionIO  __GetInstance(global::System.IntPtr native)
    {
        if (!global::Fentato.Support.BDataIO.__TryGetNativeToManagedMapping(native, out var managedResult))
            throw new global::System.Exception("No managed instance was found");
        var result = (global::Fentato.Support.BPositionIO) managedResult;
        if (result.__ownsNativeInstance)
            result.SetupVTables();
        return result;
    }

    internal new static BPositionIO __CreateInstance(global::Fentato.Support.BPositionIO.__Internal native, bool skipVTables = false)
    {
        return new BPositionIOInternal(native, skipVTables);
    }

    /// <summary>
    /// The base constructor already sets __Instance and, unless skipVTables is true, calls
    /// SetupVTables(true), which as a virtual call already runs this class's override. This
    /// constructor then calls it a second time under the same condition.
    /// </summary>
    protected BPositionIO(void* native, bool skipVTables = false)
        : base(native, skipVTables)
    {
        if (native == null)
            return;
        if (!skipVTables)
            SetupVTables(true);
    }

    /// <summary>
    /// The chained calls do nothing with a null pointer. Because the class is abstract, GetType()
    /// never names BPositionIO exactly, so the comparison is false and every instance gets the full
    /// table with all ten managed entries.
    /// </summary>
    protected BPositionIO() : this((void*) null)
    {
        __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BPositionIO.__Internal));
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
        global::Fentato.Support.BPositionIO.__Internal.ctor(__Instance);
        SetupVTables(GetType().FullName == "Fentato.Support.BPositionIO");
    }

    /// <summary>
    /// C# runs this finalizer before BDataIO's; that second Dispose call returns at once because
    /// __Instance is already zero.
    /// </summary>
    ~BPositionIO()
    {
        Dispose(false, __ownsNativeInstance);
    }

    /// <summary>
    /// Follows the same steps and order as BDataIO's Dispose(bool, bool): unmap, restore the saved
    /// table, optionally destroy, free owned memory, then zero the address.
    /// </summary>
    protected internal override void Dispose(bool disposing, bool callNativeDtor)
    {
        if (__Instance == global::System.IntPtr.Zero)
            return;

        global::Fentato.Support.BDataIO.NativeToManagedMap.TryRemove(__Instance, out var _);

        ((void**) __Instance)[0] = (void*) __VTables.Tables[0];

        if (callNativeDtor)
            __VTables.GetMethodDelegate<global::Fentato.Support.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);

        if (__ownsNativeInstance)
            Marshal.FreeHGlobal(__Instance);

        __Instance = global::System.IntPtr.Zero;
    }

    /// <summary>
    /// These overrides only forward to BDataIO, which calls the native function from the saved
    /// original table.
    /// </summary>
    public override long Read(System.IntPtr buffer, ulong size)
    {
        return base.Read(buffer, size);
    }

    public override long Write(System.IntPtr buffer, ulong size)
    {
        return base.Write(buffer, size);
    }

    /// <summary>
    /// Calls entry 20 of the saved native table. A native call that arrives through the cloned
    /// table goes through _SetSizeDelegateHook back to this virtual method, so a subclass override
    /// is what native callers reach.
    /// </summary>
    public virtual int SetSize(long size)
    {
        return __VTables.GetMethodDelegate<global::Fentato.Support.Delegates.Func_int___IntPtr_long>(0, 20, 0)(__Instance, size);
    }

    /// <summary>
    /// size stays pinned so the native function in entry 21 can write through its address.
    /// </summary>
    public virtual int GetSize(ref long size)
    {
        fixed (long* __size = &size)
        {
            return __VTables.GetMethodDelegate<global::Fentato.Support.Delegates.Func_int___IntPtr_longPtr>(0, 21, 0)(__Instance, __size);
        }
    }

    /// <summary>
    /// Every concrete subclass must implement this; native calls arrive here through
    /// _ReadAtDelegateHook.
    /// </summary>
    public abstract long ReadAt(long position, System.IntPtr buffer, ulong size);

    public abstract long WriteAt(long position, System.IntPtr buffer, ulong size);

    /// <summary>
    /// Follows the same pattern as BDataIO.ReadExactly plus a position; the byte count goes to a
    /// discarded local.
    /// </summary>
    public int ReadAtExactly(long position, System.IntPtr buffer, ulong size)
    {
        ulong _bytesRead = default;
        return ReadAtExactly(position, buffer, size, ref _bytesRead);
    }

    public int ReadAtExactly(long position, System.IntPtr buffer, ulong size, ref ulong _bytesRead)
    {
        fixed (ulong* __bytesRead = &_bytesRead)
        {
            return __Internal.ReadAtExactly(__PointerToBPositionIO, position, buffer, size, __bytesRead);
        }
    }

    public int WriteAtExactly(long position, System.IntPtr buffer, ulong size)
    {
        ulong _bytesWritten = default;
        return WriteAtExactly(position, buffer, size, ref _bytesWritten);
    }

    public int WriteAtExactly(long position, System.IntPtr buffer, ulong size, ref ulong _bytesWritten)
    {
        fixed (ulong* __bytesWritten = &_bytesWritten)
        {
            return __Internal.WriteAtExactly(__PointerToBPositionIO, position, buffer, size, __bytesWritten);
        }
    }

    /// <summary>
    /// seekMode is passed unchanged from native callers through _SeekDelegateHook.
    /// </summary>
    public abstract long Seek(long position, uint seekMode);

    public abstract long Position();

    public global::System.IntPtr __PointerToBPositionIO
    {
        get
        {
            return __Instance;
        }
    }

    /// <summary>
    /// These are separate from BDataIO's fields of the same names; each class keeps its own
    /// delegates alive for its own Thunks.
    /// </summary>
    private static global::Fentato.Support.Delegates.Action___IntPtr _dtorDelegateInstance;
    private static global::Fentato.Support.Delegates.Func_long___IntPtr___IntPtr_ulong _ReadDelegateInstance;
    private static global::Fentato.Support.Delegates.Func_long___IntPtr___IntPtr_ulong _WriteDelegateInstance;
    private static global::Fentato.Support.Delegates.Func_int___IntPtr _FlushDelegateInstance;
    private static global::Fentato.Support.Delegates.Func_long___IntPtr_long___IntPtr_ulong _ReadAtDelegateInstance;
    private static global::Fentato.Support.Delegates.Func_long___IntPtr_long___IntPtr_ulong _WriteAtDelegateInstance;
    private static global::Fentato.Support.Delegates.Func_long___IntPtr_long_uint _SeekDelegateInstance;
    private static global::Fentato.Support.Delegates.Func_long___IntPtr _PositionDelegateInstance;
    private static global::Fentato.Support.Delegates.Func_int___IntPtr_long _SetSizeDelegateInstance;
    private static global::Fentato.Support.Delegates.Func_int___IntPtr_longPtr _GetSizeDelegateInstance;

    private static void _dtorDelegateHook(global::System.IntPtr __instance)
    {
        global::Fentato.Support.BPositionIO __target = __GetInstance(__instance);
        __target.Dispose(disposing: true, callNativeDtor: true);
    }

    private static long _ReadDelegateHook(global::System.IntPtr __instance, System.IntPtr buffer, ulong size)
    {
        global::Fentato.Support.BPositionIO __target = __GetInstance(__instance);
        var __ret = __target.Read(buffer, size);
        return __ret;
    }

    private static long _WriteDelegateHook(global::System.IntPtr __instance, System.IntPtr buffer, ulong size)
    {
        global::Fentato.Support.BPositionIO __target = __GetInstance(__instance);
        var __ret = __target.Write(buffer, size);
        return __ret;
    }

    private static int _FlushDelegateHook(global::System.IntPtr __instance)
    {
        global::Fentato.Support.BPositionIO __target = __GetInstance(__instance);
        var __ret = __target.Flush();
        return __ret;
    }

    /// <summary>
    /// The positional hooks follow the base shape. ReadAt, WriteAt, Seek and Position are abstract
    /// here, so the subclass implementation is what runs.
    /// </summary>
    private static long _ReadAtDelegateHook(global::System.IntPtr __instance, long position, System.IntPtr buffer, ulong size)
    {
        global::Fentato.Support.BPositionIO __target = __GetInstance(__instance);
        var __ret = __target.ReadAt(position, buffer, size);
        return __ret;
    }

    private static long _WriteAtDelegateHook(global::System.IntPtr __instance, long position, System.IntPtr buffer, ulong size)
    {
        global::Fentato.Support.BPositionIO __target = __GetInstance(__instance);
        var __ret = __target.WriteAt(position, buffer, size);
        return __ret;
    }

    private static long _SeekDelegateHook(global::System.IntPtr __instance, long position, uint seekMode)
    {
        global::Fentato.Support.BPositionIO __target = __GetInstance(__instance);
        var __ret = __target.Seek(position, seekMode);
        return __ret;
    }

    private static long _PositionDelegateHook(global::System.IntPtr __instance)
    {
        global::Fentato.Support.BPositionIO __target = __GetInstance(__instance);
        var __ret = __target.Position();
        return __ret;
    }

    private static int _SetSizeDelegateHook(global::System.IntPtr __instance, long size)
    {
        global::Fentato.Support.BPositionIO __target = __GetInstance(__instance);
        var __ret = __target.SetSize(size);
        return __ret;
    }

    /// <summary>
    /// Uses the same lazy capture as BDataIO.__VTables and works on the same inherited field.
    /// </summary>
    internal override CppSharp.Runtime.VTables __VTables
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
    /// The override makes sure this class's loader, whose clone covers the positional entries, is
    /// used even when the call comes from the BDataIO constructor.
    /// </summary>
    internal override void SetupVTables(bool destructorOnly = false)
    {
        if (__VTables.IsTransient)
            __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
    }

    /// <summary>
    /// Turns the native pointer into a ref, so whichever GetSize runs, an override or the native
    /// one, writes straight into the caller's long.
    /// </summary>
    private static unsafe int _GetSizeDelegateHook(global::System.IntPtr __instance, long* size)
    {
        var __target = BPositionIO.__GetInstance(__instance);
        return __target.GetSize(ref *size);
    }

    /// <summary>
    /// Keeps its own cloned tables, separate from BDataIO.VTableLoader's; the first BPositionIO
    /// instance's native table serves as the template.
    /// </summary>
    internal static class VTableLoader
    {
        private static volatile bool initialized;
        private static readonly nint*[] ManagedVTables = new nint*[1];
        private static readonly nint*[] ManagedVTablesDtorOnly = new nint*[1];
        /// <summary>
        /// Holds ten hook pointers in the order they are assigned below: the four inherited ones,
        /// then ReadAt, WriteAt, Seek, Position, SetSize and GetSize.
        /// </summary>
        private static readonly nint[] Thunks = new nint[10];
        private static CppSharp.Runtime.VTables VTables;
        private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

        static VTableLoader()
        {
            _dtorDelegateInstance += _dtorDelegateHook;
            _ReadDelegateInstance += _ReadDelegateHook;
            _WriteDelegateInstance += _WriteDelegateHook;
            _FlushDelegateInstance += _FlushDelegateHook;
            _ReadAtDelegateInstance += _ReadAtDelegateHook;
            _WriteAtDelegateInstance += _WriteAtDelegateHook;
            _SeekDelegateInstance += _SeekDelegateHook;
            _PositionDelegateInstance += _PositionDelegateHook;
            _SetSizeDelegateInstance += _SetSizeDelegateHook;
            _GetSizeDelegateInstance += _GetSizeDelegateHook;
            Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
            Thunks[1] = Marshal.GetFunctionPointerForDelegate(_ReadDelegateInstance);
            Thunks[2] = Marshal.GetFunctionPointerForDelegate(_WriteDelegateInstance);
            Thunks[3] = Marshal.GetFunctionPointerForDelegate(_FlushDelegateInstance);
            Thunks[4] = Marshal.GetFunctionPointerForDelegate(_ReadAtDelegateInstance);
            Thunks[5] = Marshal.GetFunctionPointerForDelegate(_WriteAtDelegateInstance);
            Thunks[6] = Marshal.GetFunctionPointerForDelegate(_SeekDelegateInstance);
            Thunks[7] = Marshal.GetFunctionPointerForDelegate(_PositionDelegateInstance);
            Thunks[8] = Marshal.GetFunctionPointerForDelegate(_SetSizeDelegateInstance);
            Thunks[9] = Marshal.GetFunctionPointerForDelegate(_GetSizeDelegateInstance);
        }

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
                        // In the destructor-only clone, only the destructor entry points at
                        // managed code.
                        ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 35, 2);
                        ManagedVTablesDtorOnly[0][1] = Thunks[0];
                        ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 35, 2);
                        ManagedVTables[0][1] = Thunks[0];
                        ManagedVTables[0][2] = Thunks[1];
                        ManagedVTables[0][3] = Thunks[2];
                        ManagedVTables[0][4] = Thunks[3];
                        // Entries 16 to 21 send ReadAt, WriteAt, Seek, Position, SetSize and
                        // GetSize to the hooks; entries 20 and 21 are the same ones that SetSize
                        // and GetSize call in the saved native table.
                        ManagedVTables[0][16] = Thunks[4];
                        ManagedVTables[0][17] = Thunks[5];
                        ManagedVTables[0][18] = Thunks[6];
                        ManagedVTables[0][19] = Thunks[7];
                        ManagedVTables[0][20] = Thunks[8];
                        ManagedVTables[0][21] = Thunks[9];
                        VTables.Methods[0] = new Delegate[35];
                        initialized = true;
                    }
                }
            }
            // The chosen clone is written into the instance on every call, whether or not this
            // call built it.
            if (destructorOnly)
                ((void**)instance)[0] = ManagedVTablesDtorOnly[0];
            else
                ((void**)instance)[0] = ManagedVTables[0];
            return VTables;
        }
    }
}
