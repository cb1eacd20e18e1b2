/*
 * Wraps a native C++ BQuery object so managed code can build a query, bind it to a volume or
 * messenger, and read its results through the entry-list interface. Each public method forwards
 * through the __Internal P/Invoke declarations, passing __Instance as the native this-pointer and
 * returning the native result unchanged. Wrappers are registered in the shared BEntryList
 * native-to-managed map, so callbacks and repeated wrapping find the same managed object.
 * VTableLoader clones the native vtable once and writes a patched copy's address into each
 * instance, letting native virtual calls reach managed overrides through static hooks. The native
 * constructor must run before the vtable pointer is patched, and Dispose restores the original
 * pointer before destruction.
 */
namespace Fentato.Storage;

using global::System;
using global::System.Runtime.InteropServices;
using global::System.Security;

/// <summary>
/// Ownership is tracked by __ownsNativeInstance. The public constructors and the by-value struct
/// path allocate and own their native memory, while wrappers from __CreateInstance(IntPtr) borrow
/// memory held elsewhere and never free it.
/// </summary>
public unsafe class BQuery : Fentato.Storage.BEntryList, System.IDisposable
{
    /// <summary>
    /// Mirrors the native object's layout, and Size = 72 fixes the byte count that sizeof uses when
    /// allocating. On a 64-bit target the three pointers fill bytes 0..23, then fDevice sits at 24,
    /// fLive at 28, fPort at 32, fToken at 40, fQueryFd at 48 and the reserved block at 52..67,
    /// with 4 bytes of padding reaching 72.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 72)]
    public struct __Internal
    {
        /// <summary>
        /// Runs the native default constructor in place on memory the caller has already allocated;
        /// it allocates nothing itself.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQueryC2Ev")]
        internal static extern void ctor(global::System.IntPtr __instance);

        /// <summary>
        /// Copy-constructs into __instance from the object at _0. Unlike the other imports, it is
        /// resolved from the FentatoGlue library rather than from be.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQueryC2ERKS_")]
        internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery5ClearEv")]
        internal static extern int Clear(global::System.IntPtr __instance);

        /// <summary>
        /// String arguments for these imports are marshalled as UTF-8 by the CppSharp runtime
        /// marshaller, not in the platform default encoding.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery8PushAttrEPKc")]
        internal static extern int PushAttr(global::System.IntPtr __instance, [MarshalAsAttribute(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string attrName);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery6PushOpE8query_op")]
        internal static extern int PushOp(global::System.IntPtr __instance, Fentato.Storage.QueryOp op);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery10PushUInt32Ej")]
        internal static extern int PushUInt32(global::System.IntPtr __instance, uint value);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery9PushInt32Ei")]
        internal static extern int PushInt32(global::System.IntPtr __instance, int value);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery10PushUInt64Em")]
        internal static extern int PushUInt64(global::System.IntPtr __instance, ulong value);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery9PushInt64El")]
        internal static extern int PushInt64(global::System.IntPtr __instance, long value);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery9PushFloatEf")]
        internal static extern int PushFloat(global::System.IntPtr __instance, float value);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery10PushDoubleEd")]
        internal static extern int PushDouble(global::System.IntPtr __instance, double value);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery10PushStringEPKcb")]
        internal static extern int PushString(global::System.IntPtr __instance, [MarshalAsAttribute(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string value, bool caseInsensitive);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery8PushDateEPKc")]
        internal static extern int PushDate(global::System.IntPtr __instance, [MarshalAsAttribute(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string date);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery9SetVolumeEPK7BVolume")]
        internal static extern int SetVolume(global::System.IntPtr __instance, global::System.IntPtr volume);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery12SetPredicateEPKc")]
        internal static extern int SetPredicate(global::System.IntPtr __instance, [MarshalAsAttribute(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string expression);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery9SetTargetE10BMessenger")]
        internal static extern int SetTarget(global::System.IntPtr __instance, global::System.IntPtr messenger);

        /// <summary>
        /// The I1 return marshalling reads a one-byte C++ bool; the default four-byte bool
        /// marshalling would misread it.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK6BQuery6IsLiveEv")]
        [return: MarshalAsAttribute(UnmanagedType.I1)]
        internal static extern bool IsLive(global::System.IntPtr __instance);

        /// <summary>
        /// GetPredicate has two native overloads: this one fills a caller-supplied byte buffer of
        /// the given length, and the next one fills a native string object.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery12GetPredicateEPcm")]
        internal static unsafe extern int GetPredicate(global::System.IntPtr __instance, sbyte* buffer, ulong length);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery12GetPredicateEP7BString")]
        internal static extern int GetPredicate(global::System.IntPtr __instance, global::System.IntPtr predicate);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery15PredicateLengthEv")]
        internal static extern ulong PredicateLength(global::System.IntPtr __instance);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK6BQuery12TargetDeviceEv")]
        internal static extern int TargetDevice(global::System.IntPtr __instance);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN6BQuery5FetchEv")]
        internal static extern int Fetch(global::System.IntPtr __instance);

        /// <summary>
        /// Opaque 16-byte reserved block; only its size matters here, and FixedElementField exposes
        /// just its first int.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        [global::System.Runtime.CompilerServices.UnsafeValueType]
        public struct bf
        {
            public int FixedElementField;
        }

        /// <summary>
        /// The native vtable pointer at offset 0. VTableLoader and Dispose read and overwrite this
        /// slot directly through __Instance + 0, not through this field.
        /// </summary>
        internal global::System.IntPtr vptr_BEntryList;
        internal global::System.IntPtr fStack;
        internal global::System.IntPtr fPredicate;
        internal int fDevice;
        /// <summary>
        /// One byte for the native bool, so the next int field is aligned to offset 32 rather than
        /// 29.
        /// </summary>
        internal byte fLive;
        internal int fPort;
        internal long fToken;
        internal int fQueryFd;
        internal Fentato.Storage.BQuery.__Internal.bf _reservedData;
    }

    /// <summary>
    /// Wraps an existing native pointer without taking ownership and without recording it in the
    /// map; a zero pointer yields null.
    /// </summary>
    internal new static Fentato.Storage.BQuery __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        return new Fentato.Storage.BQuery(native.ToPointer(), skipVTables);
    }

    /// <summary>
    /// Returns the managed object already mapped to native, so the same pointer keeps yielding the
    /// same wrapper. Otherwise it creates a non-owning wrapper and records it only when
    /// saveInstance is true, so an unsaved wrapper is built again on the next call.
    /// </summary>
    internal new static Fentato.Storage.BQuery __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        Fentato.Storage.IBEntryList __result0;
        if (global::Fentato.Storage.BEntryList.__TryGetNativeToManagedMapping(native, out __result0))
            return (Fentato.Storage.BQuery) __result0;
        var __object = Fentato.Storage.BQuery.__CreateInstance(native, skipVTables);
        if (saveInstance)
            global::Fentato.Storage.BEntryList.__RecordNativeToManagedMapping(native, __object);
        return __object;
    }

    /// <summary>
    /// The vtable hooks use this to find the managed object behind a native this-pointer. It throws
    /// when no mapping exists, for example after Dispose has removed it. For an owning instance it
    /// runs SetupVTables again, which changes the tables only when they are transient.
    /// </summary>
    internal new static Fentato.Storage.BQuery __GetInstance(global::System.IntPtr native)
    {
        Fentato.Storage.IBEntryList __result0;
        if (!global::Fentato.Storage.BEntryList.__TryGetNativeToManagedMapping(native, out __result0))
            throw new global::System.Exception("No managed instance was found");
        var __result = (Fentato.Storage.BQuery) __result0;
        if (__result.__ownsNativeInstance)
            __result.SetupVTables();
        return __result;
    }

    /// <summary>
    /// Builds an owning wrapper around a native copy of a by-value struct made by __CopyValue.
    /// </summary>
    internal new static Fentato.Storage.BQuery __CreateInstance(Fentato.Storage.BQuery.__Internal native, bool skipVTables = false)
    {
        return new Fentato.Storage.BQuery(native, skipVTables);
    }

    /// <summary>
    /// Allocates sizeof(__Internal) bytes and copy-constructs a new native object there from the
    /// stack copy. The caller owns the returned memory, and Dispose frees it with
    /// Marshal.FreeHGlobal.
    /// </summary>
    private static void* __CopyValue(Fentato.Storage.BQuery.__Internal native)
    {
        var ret = Marshal.AllocHGlobal(sizeof(Fentato.Storage.BQuery.__Internal));
        Fentato.Storage.BQuery.__Internal.cctor(ret, new global::System.IntPtr(&native));
        return ret.ToPointer();
    }

    /// <summary>
    /// The copy is owned and registered in the map, so the hooks and __GetOrCreateInstance resolve
    /// to this object.
    /// </summary>
    private BQuery(Fentato.Storage.BQuery.__Internal native, bool skipVTables = false)
        : this(__CopyValue(native), skipVTables)
    {
        __ownsNativeInstance = true;
        global::Fentato.Storage.BEntryList.__RecordNativeToManagedMapping(__Instance, this);
    }

    /// <summary>
    /// Shared by every constructor. A null pointer leaves setup to the calling constructor, which
    /// allocates afterwards. For a non-null pointer, the destructor-only table is installed unless
    /// skipVTables is set.
    /// </summary>
    protected BQuery(void* native, bool skipVTables = false)
        : base(native, skipVTables)
    {
        if (native == null)
            return;
        
        if (!skipVTables)
            SetupVTables(true);
    }

    public BQuery()
        : this((void*) null)
    {
        // Memory is allocated and mapped before the native constructor runs. That constructor must
        // run before SetupVTables, because SetupVTables captures the vtable pointer at offset 0
        // and then overwrites it with the managed copy.
        __Instance = Marshal.AllocHGlobal(sizeof(Fentato.Storage.BQuery.__Internal));
        __ownsNativeInstance = true;
        global::Fentato.Storage.BEntryList.__RecordNativeToManagedMapping(__Instance, this);
        global::Fentato.Storage.BQuery.__Internal.ctor(__Instance);
        // For an exact BQuery the names match and destructorOnly is true, so only the destructor
        // slot is redirected. For a subclass the names differ, so the full table is installed and
        // native calls to GetNextEntry, GetNextRef, Rewind and CountEntries reach the subclass
        // overrides.
        SetupVTables(GetType().FullName == "Fentato.Storage.BQuery");
    }

    public BQuery(Fentato.Storage.BQuery _0)
        : this((void*) null)
    {
        // Null is rejected because the native copy constructor takes a reference.
        if (ReferenceEquals(_0, null))
            throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
        var __arg0 = _0.__Instance;
        __Instance = Marshal.AllocHGlobal(sizeof(Fentato.Storage.BQuery.__Internal));
        __ownsNativeInstance = true;
        global::Fentato.Storage.BEntryList.__RecordNativeToManagedMapping(__Instance, this);
        // Copies the native state of _0 into the new allocation; the copy's own vtable pointer is
        // then patched just as in the default constructor.
        global::Fentato.Storage.BQuery.__Internal.cctor(__Instance, __arg0);
        SetupVTables(GetType().FullName == "Fentato.Storage.BQuery");
    }

    ~BQuery()
    {
        // The finalizer runs the native destructor only for owned memory, so a borrowed instance
        // is left to its real owner.
        Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
    }

    /// <summary>
    /// Returns at once when __Instance is already zero, so repeated calls do nothing. The mapping
    /// is removed first, so the hooks can no longer resolve this object.
    /// </summary>
    protected internal override void Dispose(bool disposing, bool callNativeDtor)
    {
        if (__Instance == global::System.IntPtr.Zero)
            return;
        global::Fentato.Storage.BEntryList.NativeToManagedMap.TryRemove(__Instance, out _);
        *(nint*) (__Instance + 0) = __VTables.Tables[0];
        if (callNativeDtor)
        {
            var ___dtorDelegate = __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Action___IntPtr>(0, 0);
            ___dtorDelegate(__Instance);
        }
        // Memory is freed only when this wrapper allocated it. A borrowed pointer stays valid for
        // its owner, although the wrapper still zeroes its own reference to it.
        if (__ownsNativeInstance)
            Marshal.FreeHGlobal(__Instance);
        __Instance = global::System.IntPtr.Zero;
    }

    /// <summary>
    /// This and the following forwarding methods pass __Instance as this and return the native int
    /// unchanged. No result becomes an exception, so callers must check it, and after Dispose a
    /// zero pointer is passed.
    /// </summary>
    public int Clear()
    {
        var __ret = Fentato.Storage.BQuery.__Internal.Clear(__Instance);
        return __ret;
    }

    public int PushAttr(string attrName)
    {
        var __ret = Fentato.Storage.BQuery.__Internal.PushAttr(__Instance, attrName);
        return __ret;
    }

    public int PushOp(Fentato.Storage.QueryOp op)
    {
        var __ret = Fentato.Storage.BQuery.__Internal.PushOp(__Instance, op);
        return __ret;
    }

    public int PushUInt32(uint value)
    {
        var __ret = Fentato.Storage.BQuery.__Internal.PushUInt32(__Instance, value);
        return __ret;
    }

    public int PushInt32(int value)
    {
        var __ret = Fentato.Storage.BQuery.__Internal.PushInt32(__Instance, value);
        return __ret;
    }

    public int PushUInt64(ulong value)
    {
        var __ret = Fentato.Storage.BQuery.__Internal.PushUInt64(__Instance, value);
        return __ret;
    }

    public int PushInt64(long value)
    {
        var __ret = Fentato.Storage.BQuery.__Internal.PushInt64(__Instance, value);
        return __ret;
    }

    public int PushFloat(float value)
    {
        var __ret = Fentato.Storage.BQuery.__Internal.PushFloat(__Instance, value);
        return __ret;
    }

    public int PushDouble(double value)
    {
        var __ret = Fentato.Storage.BQuery.__Internal.PushDouble(__Instance, value);
        return __ret;
    }

    /// <summary>
    /// caseInsensitive defaults to false, so a call that omits it pushes a case-sensitive string
    /// operand.
    /// </summary>
    public int PushString(string value, bool caseInsensitive = false)
    {
        var __ret = Fentato.Storage.BQuery.__Internal.PushString(__Instance, value, caseInsensitive);
        return __ret;
    }

    public int PushDate(string date)
    {
        var __ret = Fentato.Storage.BQuery.__Internal.PushDate(__Instance, date);
        return __ret;
    }

    public int SetVolume(Fentato.Storage.BVolume volume)
    {
        // A null volume is passed on as a zero pointer rather than rejected.
        var __arg0 = volume is null ? global::System.IntPtr.Zero : volume.__Instance;
        var __ret = Fentato.Storage.BQuery.__Internal.SetVolume(__Instance, __arg0);
        return __ret;
    }

    public int SetPredicate(string expression)
    {
        var __ret = Fentato.Storage.BQuery.__Internal.SetPredicate(__Instance, expression);
        return __ret;
    }

    public int SetTarget(Fentato.App.BMessenger messenger)
    {
        // Null is rejected because the native method takes the messenger by value; the managed
        // side passes the address of the messenger's native object.
        if (ReferenceEquals(messenger, null))
            throw new global::System.ArgumentNullException("messenger", "Cannot be null because it is passed by value.");
        var __arg0 = messenger.__Instance;
        var __ret = Fentato.Storage.BQuery.__Internal.SetTarget(__Instance, __arg0);
        return __ret;
    }

    public bool IsLive()
    {
        var __ret = Fentato.Storage.BQuery.__Internal.IsLive(__Instance);
        return __ret;
    }

    public int GetPredicate(char* buffer, ulong length)
    {
        var __arg0 = (sbyte*) buffer;
        var __ret = Fentato.Storage.BQuery.__Internal.GetPredicate(__Instance, __arg0, length);
        return __ret;
    }

    public int GetPredicate(Fentato.Support.BString predicate)
    {
        // A null predicate becomes a zero pointer for the native call.
        var __arg0 = predicate is null ? global::System.IntPtr.Zero : predicate.__Instance;
        var __ret = Fentato.Storage.BQuery.__Internal.GetPredicate(__Instance, __arg0);
        return __ret;
    }

    public ulong PredicateLength()
    {
        var __ret = Fentato.Storage.BQuery.__Internal.PredicateLength(__Instance);
        return __ret;
    }

    public int TargetDevice()
    {
        var __ret = Fentato.Storage.BQuery.__Internal.TargetDevice(__Instance);
        return __ret;
    }

    public int Fetch()
    {
        var __ret = Fentato.Storage.BQuery.__Internal.Fetch(__Instance);
        return __ret;
    }

    /// <summary>
    /// Calls through __VTables, whose table is the native one captured before patching (slot 2). A
    /// subclass calling base.GetNextEntry therefore reaches native code instead of looping back
    /// into its own hook.
    /// </summary>
    public override int GetNextEntry(Fentato.Storage.BEntry entry, bool traverse = false)
    {
        // A null entry is passed as a zero pointer.
        var __arg0 = entry is null ? global::System.IntPtr.Zero : entry.__Instance;
        var ___GetNextEntryDelegate = __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr_bool>(0, 2);
        var __ret = ___GetNextEntryDelegate(__Instance, __arg0, traverse);
        return __ret;
    }

    public override int GetNextRef(Fentato.Storage.EntryRef @ref)
    {
        var __arg0 = @ref is null ? global::System.IntPtr.Zero : @ref.__Instance;
        // Slot 3 of the native table, the same slot the full managed table redirects to the
        // GetNextRef hook.
        var ___GetNextRefDelegate = __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr>(0, 3);
        var __ret = ___GetNextRefDelegate(__Instance, __arg0);
        return __ret;
    }

    public override int Rewind()
    {
        // Slots 5 and 6 used by Rewind and CountEntries match the slots patched in
        // VTableLoader.SetupVTables.
        var ___RewindDelegate = __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Func_int___IntPtr>(0, 5);
        var __ret = ___RewindDelegate(__Instance);
        return __ret;
    }

    public override int CountEntries()
    {
        var ___CountEntriesDelegate = __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Func_int___IntPtr>(0, 6);
        var __ret = ___CountEntriesDelegate(__Instance);
        return __ret;
    }

    /// <summary>
    /// Each static delegate field keeps its hook reachable, so the function pointer taken from it
    /// in VTableLoader stays valid while native tables point at it.
    /// </summary>
    static global::Fentato.Storage.Delegates.Action___IntPtr _dtorDelegateInstance;

    /// <summary>
    /// Reached when native code destroys a patched object. It finds the managed wrapper and
    /// disposes it, which restores the native vtable, runs the native destructor and frees owned
    /// memory.
    /// </summary>
    static void _dtorDelegateHook(global::System.IntPtr __instance)
    {
        var __target = global::Fentato.Storage.BQuery.__GetInstance(__instance);
        __target.Dispose(disposing: true, callNativeDtor: true);
    }

    static global::Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr_bool _GetNextEntryDelegateInstance;

    /// <summary>
    /// The entry is wrapped without saving it to the map and without patching its vtable, so the
    /// borrowed native entry is left as it is. The call then dispatches virtually to the most
    /// derived managed override.
    /// </summary>
    static int _GetNextEntryDelegateHook(global::System.IntPtr __instance, global::System.IntPtr entry, bool traverse)
    {
        var __target = global::Fentato.Storage.BQuery.__GetInstance(__instance);
        var __arg0 = global::Fentato.Storage.BEntry.__GetOrCreateInstance(entry, saveInstance: false, skipVTables: true);
        var __ret = __target.GetNextEntry(__arg0, traverse);
        return __ret;
    }

    static global::Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr _GetNextRefDelegateInstance;

    static int _GetNextRefDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @ref)
    {
        var __target = global::Fentato.Storage.BQuery.__GetInstance(__instance);
        // Unlike the entry hook, this hook creates the reference wrapper with skipVTables false.
        var __arg0 = global::Fentato.Storage.EntryRef.__GetOrCreateInstance(@ref, saveInstance: false, skipVTables: false);
        var __ret = __target.GetNextRef(__arg0);
        return __ret;
    }

    static global::Fentato.Storage.Delegates.Func_int___IntPtr _RewindDelegateInstance;

    static int _RewindDelegateHook(global::System.IntPtr __instance)
    {
        // Native Rewind calls on a patched instance arrive here and dispatch to the most derived
        // managed override; CountEntries below works the same way.
        var __target = global::Fentato.Storage.BQuery.__GetInstance(__instance);
        var __ret = __target.Rewind();
        return __ret;
    }

    static global::Fentato.Storage.Delegates.Func_int___IntPtr _CountEntriesDelegateInstance;

    static int _CountEntriesDelegateHook(global::System.IntPtr __instance)
    {
        var __target = global::Fentato.Storage.BQuery.__GetInstance(__instance);
        var __ret = __target.CountEntries();
        return __ret;
    }

    /// <summary>
    /// When empty, the tables are filled lazily from the pointer currently at offset 0, which for a
    /// wrapper that was never patched is the native table.
    /// </summary>
    internal override CppSharp.Runtime.VTables __VTables
    {
        get
        {
            if (__vtables.IsEmpty)
                __vtables.Tables = new[]{*(nint*) (__Instance + 0)};
            return __vtables;
        }

        set
        {
            __vtables = value;
        }
    }

    /// <summary>
    /// Patched tables are installed only while the current ones are transient; the VTables returned
    /// by the loader, which hold the captured native table, replace them.
    /// </summary>
    internal override void SetupVTables(bool destructorOnly = false)
    {
        if (__VTables.IsTransient)
            __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
    }

    /// <summary>
    /// Holds one shared pair of patched tables used by every BQuery instance and every subclass
    /// instance.
    /// </summary>
    internal static class VTableLoader
    {
        /// <summary>
        /// Converts each hook to a native function pointer once. Thunks entries 0..4 go into vtable
        /// slots 1, 2, 3, 5 and 6 in SetupVTables.
        /// </summary>
        static VTableLoader()
        {
            BQuery._dtorDelegateInstance += _dtorDelegateHook;
            BQuery._GetNextEntryDelegateInstance += _GetNextEntryDelegateHook;
            BQuery._GetNextRefDelegateInstance += _GetNextRefDelegateHook;
            BQuery._RewindDelegateInstance += _RewindDelegateHook;
            BQuery._CountEntriesDelegateInstance += _CountEntriesDelegateHook;
            Thunks[0] = Marshal.GetFunctionPointerForDelegate(BQuery._dtorDelegateInstance);
            Thunks[1] = Marshal.GetFunctionPointerForDelegate(BQuery._GetNextEntryDelegateInstance);
            Thunks[2] = Marshal.GetFunctionPointerForDelegate(BQuery._GetNextRefDelegateInstance);
            Thunks[3] = Marshal.GetFunctionPointerForDelegate(BQuery._RewindDelegateInstance);
            Thunks[4] = Marshal.GetFunctionPointerForDelegate(BQuery._CountEntriesDelegateInstance);
        }

        /// <summary>
        /// Double-checked locking on the volatile initialized flag builds the tables on the first
        /// call only. The first instance's vtable pointer becomes the original table for all later
        /// instances.
        /// </summary>
        public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
        {
            if (!initialized)
            {
                lock (ManagedVTables)
                {
                    if (!initialized)
                    {
                        VTables.Tables = new[]{*(nint*) (instance + 0)};
                        VTables.Methods = new Delegate[1][];
                    // Both copies clone 23 entries of the native table. The destructor-only copy
                    // redirects slot 1 to the destructor hook, and the full copy also redirects
                    // slots 2, 3, 5 and 6.
                    ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 23, 2);
                    ManagedVTablesDtorOnly[0][1] = Thunks[0];
                    ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 23, 2);
                    ManagedVTables[0][1] = Thunks[0];
                    ManagedVTables[0][2] = Thunks[1];
                    ManagedVTables[0][3] = Thunks[2];
                    ManagedVTables[0][5] = Thunks[3];
                    ManagedVTables[0][6] = Thunks[4];
                        // A single delegate cache of 23 entries, matching the size of the cloned
                        // table.
                        VTables.Methods[0] = new Delegate[23];
                        initialized = true;
                    }
                }
            }
            // On every call, whether first or not, offset 0 of this instance is overwritten with
            // the address of one of the shared patched copies.
            if (destructorOnly)
                *(nint*) instance = (nint) ManagedVTablesDtorOnly[0];
            else
                *(nint*) instance = (nint) ManagedVTables[0];
            return VTables;
        }
        /// <summary>
        /// Volatile, so a thread that reads true also sees the tables written before it was set.
        /// </summary>
        private static volatile bool initialized;

        private static readonly nint*[] ManagedVTables = new nint*[1];
        private static readonly nint*[] ManagedVTablesDtorOnly = new nint*[1];
        private static readonly IntPtr[] Thunks = new IntPtr[5];
        /// <summary>
        /// Static list passed to CloneTable; because it is static, any handles CloneTable adds stay
        /// reachable.
        /// </summary>
        private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new();

        /// <summary>
        /// Returned to every caller. Its Tables holds the captured native table, which Dispose
        /// restores and the managed overrides call through.
        /// </summary>
        private static CppSharp.Runtime.VTables VTables;
    }
}
