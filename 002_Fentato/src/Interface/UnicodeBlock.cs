/*
 * Wraps a sixteen-byte native value and exposes its native constructors, an inclusion test, two
 * combining operators and equality checks as C# members. Each public constructor allocates an
 * owned block, registers it in NativeToManagedMap, and then either fills it natively or copies
 * another wrapper's bytes. Operations pass the addresses of both operands to the native side. &
 * and | receive a 16-byte result by value, and __CreateInstance copies it into a new owned block,
 * so every result is a separate wrapper to dispose. Equality handles null operands in C# and asks
 * the native side only when both are present.
 */
using System;
using System.Runtime.InteropServices;

namespace Fentato.Interface;

public unsafe class UnicodeBlock : IDisposable
{
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
    internal partial struct __Internal
    {
        [global::System.Runtime.CompilerServices.UnsafeValueType]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
        public partial struct cq
        {
            public ulong FixedElementField;
        }

        internal global::Fentato.Interface.UnicodeBlock.__Internal.cq fData;
        
        /// <summary>
        /// Fills the block at __instance in place; the caller allocates the memory beforehand.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN13unicode_blockC2Ev")]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern void ctor(global::System.IntPtr __instance);

        /// <summary>
        /// Takes the two ulong arguments in the order block2, block1, the same order the public
        /// constructor passes them.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN13unicode_blockC2Emm")]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern void ctor(global::System.IntPtr __instance, ulong block2, ulong block1);

        [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN13unicode_blockC2ERKS_")]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
        
        /// <summary>
        /// The result comes back as a single byte, which I1 marshals to bool.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK13unicode_block8IncludesERKS_")]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern bool Includes(global::System.IntPtr __instance, global::System.IntPtr block);

        /// <summary>
        /// Returns the full 16-byte value by value rather than a pointer, so the managed side must
        /// copy it into memory of its own.
        /// </summary>
        [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK13unicode_blockanERKS_")]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern global::Fentato.Interface.UnicodeBlock.__Internal OperatorAmp(global::System.IntPtr __instance, global::System.IntPtr block);

        [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK13unicode_blockorERKS_")]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern global::Fentato.Interface.UnicodeBlock.__Internal OperatorPipe(global::System.IntPtr __instance, global::System.IntPtr block);

        [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK13unicode_blockeqERKS_")]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr block);

        [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, 
            EntryPoint="_ZNK13unicode_blockneERKS_")]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
        [global::System.Security.SuppressUnmanagedCodeSecurity]
        internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr block);
    }

    /// <summary>
    /// Address of the 16-byte block; zero after Dispose.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    public nint __Instance { get; protected set; }

    /// <summary>
    /// Set by every allocating constructor and by wrappers made from a by-value result; false for
    /// wrappers around an outside pointer.
    /// </summary>
    protected bool __ownsNativeInstance;

    /// <summary>
    /// Weak, address-keyed registry shared by all UnicodeBlock wrappers; a collected wrapper's
    /// entry simply stops resolving.
    /// </summary>
    internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<nint, global::System.WeakReference<global::Fentato.Interface.UnicodeBlock>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<nint, global::System.WeakReference<global::Fentato.Interface.UnicodeBlock>>();

    internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.UnicodeBlock managed)
    {
        NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.UnicodeBlock>(managed);
    }

    internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.UnicodeBlock managed)
    {
        managed = default;
        return NativeToManagedMap.TryGetValue(native, out var value) && value.TryGetTarget(out managed);
    }

    internal static global::Fentato.Interface.UnicodeBlock __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        return new global::Fentato.Interface.UnicodeBlock((void*) native, skipVTables);
    }

    /// <summary>
    /// Zero gives null. A live registered wrapper is returned as is; otherwise a non-owning wrapper
    /// is built and kept only when saveInstance is true.
    /// </summary>
    internal static global::Fentato.Interface.UnicodeBlock __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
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

    /// <summary>
    /// Used for the results of &amp; and |: the value is copied into a new owned and registered
    /// block.
    /// </summary>
    internal static global::Fentato.Interface.UnicodeBlock __CreateInstance(global::Fentato.Interface.UnicodeBlock.__Internal native, bool skipVTables = false)
    {
        return new global::Fentato.Interface.UnicodeBlock(native, skipVTables);
    }

    private static void* __CopyValue(global::Fentato.Interface.UnicodeBlock.__Internal native)
    {
        // Allocates 16 bytes and stores the value in them.
        var ret = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.UnicodeBlock.__Internal));
        *(global::Fentato.Interface.UnicodeBlock.__Internal*) ret = native;
        return ret.ToPointer();
    }

    private UnicodeBlock(global::Fentato.Interface.UnicodeBlock.__Internal native, bool skipVTables = false)
        : this(__CopyValue(native), skipVTables)
    {
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
    }

    protected UnicodeBlock(void* native, bool skipVTables = false)
    {
        if (native == null)
            return;
        __Instance = new global::System.IntPtr(native);
    }

    public UnicodeBlock()
    {
        // The block is allocated and registered first because the native constructor writes into
        // it through __Instance.
        __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.UnicodeBlock.__Internal));
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
        __Internal.ctor((__Instance));
    }

    public UnicodeBlock(ulong block2, ulong block1)
    {
        // Same order as the default constructor: allocate, mark owned, register, then let the
        // native constructor fill the 16 bytes from block2 and block1.
        __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.UnicodeBlock.__Internal));
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
        __Internal.ctor((__Instance), block2, block1);
    }

    /// <summary>
    /// Copies the 16 bytes directly with a struct assignment rather than the native copy
    /// constructor; the source must be non-null and still hold its block.
    /// </summary>
    public UnicodeBlock(global::Fentato.Interface.UnicodeBlock _0)
    {
        __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.UnicodeBlock.__Internal));
        __ownsNativeInstance = true;
        __RecordNativeToManagedMapping(__Instance, this);
        *((global::Fentato.Interface.UnicodeBlock.__Internal*) __Instance) = *((global::Fentato.Interface.UnicodeBlock.__Internal*) _0.__Instance);
    }

    ~UnicodeBlock()
    {
        // Releases owned memory for wrappers collected without a Dispose call.
        Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
    }

    public void Dispose()
    {
        Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
        global::System.GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Freeing depends on __ownsNativeInstance alone; neither parameter is read.
    /// </summary>
    protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
    {
        // After the first call __Instance is zero, so later calls stop here.
        if (__Instance == IntPtr.Zero)
            return;
        // Drop the mapping before freeing so that a reused address cannot resolve to this wrapper.
        NativeToManagedMap.TryRemove(__Instance, out _);
        if (__ownsNativeInstance)
            Marshal.FreeHGlobal(__Instance);
        __Instance = IntPtr.Zero;
    }

    /// <summary>
    /// Passes the addresses of this block and of the argument; the argument is checked because the
    /// native side takes it by reference.
    /// </summary>
    public bool Includes(global::Fentato.Interface.UnicodeBlock block)
    {
        if (block is null)
            throw new global::System.ArgumentNullException(nameof (block), "Cannot be null because it is a C++ reference (&).");
        var __arg0 = block.__Instance;
        var __ret = __Internal.Includes((__Instance), __arg0);
        return __ret;
    }
    
    /// <summary>
    /// Both operands are checked for null in order, so a null left operand is reported first. The
    /// native result is copied into a new owned block: a &amp; b yields a third wrapper with its
    /// own 16 bytes, and neither operand changes.
    /// </summary>
    public static Fentato.Interface.UnicodeBlock operator &(Fentato.Interface.UnicodeBlock __op, Fentato.Interface.UnicodeBlock block)
    {
        if (__op is null)
            throw new global::System.ArgumentNullException(nameof (__op), "Cannot be null because it is a C++ reference (&).");
        var __arg0 = __op.__Instance;
        if (block is null)
            throw new global::System.ArgumentNullException(nameof (block), "Cannot be null because it is a C++ reference (&).");
        var __arg1 = block.__Instance;
        var __ret = __Internal.OperatorAmp((__arg0), __arg1);
        return Fentato.Interface.UnicodeBlock.__CreateInstance(__ret);
    }

    /// <summary>
    /// Same flow as &amp;: null checks, then the native call with both addresses, then a copy of
    /// the 16-byte result into a new owned wrapper.
    /// </summary>
    public static Fentato.Interface.UnicodeBlock operator |(Fentato.Interface.UnicodeBlock __op, Fentato.Interface.UnicodeBlock block)
    {
        if (__op is null)
            throw new global::System.ArgumentNullException(nameof (__op), "Cannot be null because it is a C++ reference (&).");
        var __arg0 = __op.__Instance;
        if (block is null)
            throw new global::System.ArgumentNullException(nameof (block), "Cannot be null because it is a C++ reference (&).");
        var __arg1 = block.__Instance;
        var __ret = __Internal.OperatorPipe((__arg0), __arg1);
        return Fentato.Interface.UnicodeBlock.__CreateInstance(__ret);
    }

    /// <summary>
    /// The `is null` tests do not call this operator again. Both null gives true and exactly one
    /// null gives false; only two real operands reach the native comparison.
    /// </summary>
    public static bool operator ==(Fentato.Interface.UnicodeBlock __op, Fentato.Interface.UnicodeBlock block)
    {
        var __opIsNull = __op is null;
        var blockIsNull = block is null;
        if (__opIsNull || blockIsNull)
            return __opIsNull == blockIsNull;
        var __arg0 = __op.__Instance;
        var __arg1 = block.__Instance;
        var __ret = __Internal.OperatorEqualEqual((__arg0), __arg1);
        return __ret;
    }

    /// <summary>
    /// A non-UnicodeBlock argument turns into null through `as`, and comparing the non-null this
    /// with null gives false.
    /// </summary>
    public override bool Equals(object obj)
    {
        return this == obj as Fentato.Interface.UnicodeBlock;
    }
    
    /// <summary>
    /// Mirrors ==: exactly one null gives true, both null gives false, and otherwise the native
    /// inequality decides.
    /// </summary>
    public static bool operator !=(Fentato.Interface.UnicodeBlock __op, Fentato.Interface.UnicodeBlock block)
    {
        var __opIsNull = __op is null;
        var blockIsNull = block is null;
        if (__opIsNull || blockIsNull)
            return __opIsNull != blockIsNull;
        var __arg0 = __op.__Instance;
        var __arg1 = block.__Instance;
        var __ret = __Internal.OperatorExclaimEqual((__arg0), __arg1);
        return __ret;
    }
}
