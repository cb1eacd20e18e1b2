/*
 * Wraps a native list object from the "be" library so that managed code can create, copy, compare,
 * edit and iterate it through P/Invoke. Every call passes the native object's address, held in
 * __Instance. Construction allocates unmanaged memory, records the address in a weak map and runs
 * the native constructor. VTableLoader then points the object at a shared managed copy of its
 * virtual table, whose slot 1 calls back into Dispose through NativeToManagedMap. Dispose, called
 * directly or by the finalizer, removes the mapping, restores the saved native table, runs the
 * native destructor when owned and frees the memory.
 */
namespace Fentato.Support
{
    #nullable enable

    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Security;

    /// <summary>
    /// Wrappers made by the public constructors own their native memory. Wrappers built from a raw
    /// pointer do not, and their Dispose neither destroys nor frees the object.
    /// </summary>
    public unsafe class BList : global::System.IDisposable
    {
        /// <summary>
        /// Mirrors the native object's memory layout field by field. Size fixes the struct at 40
        /// bytes, which is how much AllocHGlobal reserves through sizeof. In a 64-bit process the
        /// two pointers take 16 bytes, the four ints 16 and _reserved 4, totalling 36, so 4 bytes
        /// of padding bring it to 40.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 40)]
        internal struct __Internal
        {
            /// <summary>
            /// First word of the object. SetupVTables and Dispose read and overwrite it through
            /// ((IntPtr*)__Instance)[0] rather than through this field.
            /// </summary>
            internal global::System.IntPtr vptr_BList;

            /// <summary>
            /// The wrapper never reads the remaining fields. They make the size and layout match,
            /// so that a by-value copy handed to __CopyValue carries the whole object.
            /// </summary>
            internal global::System.IntPtr fObjectList;

            internal int fPhysicalSize;

            internal int fItemCount;

            internal int fBlockSize;

            internal int fResizeThreshold;

            internal global::Fentato.Support.BList.__Internal.z _reserved;

            /// <summary>
            /// Each import binds by exported symbol name from the "be" library with cdecl and takes
            /// the native object's address as its first argument. The copy constructor fills the
            /// memory at __instance from the object at other.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BListC2Ei")]
            internal static extern void ctor(global::System.IntPtr __instance, int count);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BListC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr other);

            /// <summary>
            /// Bool results are marshalled as a single byte (I1) to match a one-byte native bool.
            /// The default four-byte marshalling would read bytes beyond the returned value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BListeqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BListneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList7AddItemEPvi")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AddItem(global::System.IntPtr __instance, global::System.IntPtr item, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList7AddItemEPv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AddItem(global::System.IntPtr __instance, global::System.IntPtr item);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList7AddListEPKS_i")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AddList(global::System.IntPtr __instance, global::System.IntPtr list, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList7AddListEPKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AddList(global::System.IntPtr __instance, global::System.IntPtr list);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList10RemoveItemEPv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool RemoveItem(global::System.IntPtr __instance, global::System.IntPtr item);

            /// <summary>
            /// This index overload returns the removed item's pointer instead of a success flag,
            /// unlike the pointer-taking overload.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList10RemoveItemEi")]
            internal static extern global::System.IntPtr RemoveItem(global::System.IntPtr __instance, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList11RemoveItemsEii")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool RemoveItems(global::System.IntPtr __instance, int index, int count);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList11ReplaceItemEiPv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool ReplaceItem(global::System.IntPtr __instance, int index, global::System.IntPtr item);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList9MakeEmptyEv")]
            internal static extern void MakeEmpty(global::System.IntPtr __instance);

            /// <summary>
            /// The comparator arrives as a raw function pointer; the public SortItems produces it
            /// from a delegate.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList9SortItemsEPFiPKvS1_E")]
            internal static extern void SortItems(global::System.IntPtr __instance, global::System.IntPtr compareFunc);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList9SwapItemsEii")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool SwapItems(global::System.IntPtr __instance, int indexA, int indexB);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList8MoveItemEii")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool MoveItem(global::System.IntPtr __instance, int from, int to);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BList6ItemAtEi")]
            internal static extern global::System.IntPtr ItemAt(global::System.IntPtr __instance, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BList9FirstItemEv")]
            internal static extern global::System.IntPtr FirstItem(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BList10ItemAtFastEi")]
            internal static extern global::System.IntPtr ItemAtFast(global::System.IntPtr __instance, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BList8LastItemEv")]
            internal static extern global::System.IntPtr LastItem(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BList5ItemsEv")]
            internal static extern global::System.IntPtr Items(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BList7HasItemEPv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasItem(global::System.IntPtr __instance, global::System.IntPtr item);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BList7IndexOfEPv")]
            internal static extern int IndexOf(global::System.IntPtr __instance, global::System.IntPtr item);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BList10CountItemsEv")]
            internal static extern int CountItems(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BList7IsEmptyEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsEmpty(global::System.IntPtr __instance);

            /// <summary>
            /// The two DoForEach imports differ only in whether a second pointer, arg2, is passed
            /// along with the callback.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList9DoForEachEPFbPvE")]
            internal static extern void DoForEach(global::System.IntPtr __instance, global::System.IntPtr func);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BList9DoForEachEPFbPvS0_ES0_")]
            internal static extern void DoForEach(global::System.IntPtr __instance, global::System.IntPtr func, global::System.IntPtr arg2);

            /// <summary>
            /// Four-byte block stored in _reserved; the wrapper never touches its single uint.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            [global::System.Runtime.CompilerServices.UnsafeValueType]
            public struct z
            {
                public uint FixedElementField;
            }
        }

        /// <summary>
        /// True when this wrapper allocated the native memory, that is, in the public constructors
        /// and the by-value constructor. Dispose uses it to decide whether to run the native
        /// destructor and free the memory.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Maps native addresses to wrappers through weak references, so the map alone does not
        /// keep a wrapper alive. An entry stays until Dispose removes it, and its target may
        /// already have been collected. The concurrent dictionary allows removals from the
        /// finalizer thread alongside lookups on other threads.
        /// </summary>
        internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Support.BList>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Support.BList>>();

        /// <summary>
        /// Address of the native object, passed to every native call. It stays zero when the
        /// raw-pointer constructor receives null, and it is reset to zero by Dispose.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Overwrites any existing entry for the same address, so the most recently recorded
        /// wrapper wins.
        /// </summary>
        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Support.BList @managed)
        {
            NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Support.BList>(@managed);
        }

        /// <summary>
        /// Returns false both when the address was never recorded and when the recorded wrapper has
        /// been collected; managed is null in both cases.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Support.BList @managed)
        {
            @managed = null;
            global::System.WeakReference<global::Fentato.Support.BList> weakManaged;
            return NativeToManagedMap.TryGetValue(native, out weakManaged) && weakManaged.TryGetTarget(out @managed);
        }

        /// <summary>
        /// Wraps an existing pointer without taking ownership or recording a mapping. A zero
        /// pointer yields null.
        /// </summary>
        internal static global::Fentato.Support.BList __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return native == global::System.IntPtr.Zero ? null : new global::Fentato.Support.BList(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Reuses a live mapped wrapper when one exists. Otherwise it builds a non-owning one and
        /// records it only if saveInstance is true, so with false, two calls for the same address
        /// return distinct wrappers.
        /// </summary>
        internal static global::Fentato.Support.BList __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            global::Fentato.Support.BList __result0;
            if (global::Fentato.Support.BList.__TryGetNativeToManagedMapping((IntPtr) native, out __result0))
                return __result0;
            var __result = global::Fentato.Support.BList.__CreateInstance(native, skipVTables);
            if (saveInstance)
                global::Fentato.Support.BList.__RecordNativeToManagedMapping(native, __result);
            return __result;
        }

        /// <summary>
        /// Resolves the wrapper for an address coming back from native code, and throws when none
        /// is mapped or it was collected. For owning wrappers it runs SetupVTables again before
        /// returning.
        /// </summary>
        internal static global::Fentato.Support.BList __GetInstance(global::System.IntPtr native)
        {
            global::Fentato.Support.BList managed;
            if (!global::Fentato.Support.BList.__TryGetNativeToManagedMapping(native, out managed))
                throw new global::System.Exception("No managed instance was found");

            if (((global::Fentato.Support.BList) managed).__ownsNativeInstance)
                ((global::Fentato.Support.BList) managed).SetupVTables();
            return (global::Fentato.Support.BList) managed;
        }

        /// <summary>
        /// Copies a by-value struct into fresh owned memory through the private constructor.
        /// </summary>
        internal static global::Fentato.Support.BList __CreateInstance(global::Fentato.Support.BList.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Support.BList(native, skipVTables);
        }

        /// <summary>
        /// Allocates 40 bytes and runs the native copy constructor into them from the address of
        /// the parameter, which is itself a stack copy of the caller's struct. The returned
        /// allocation then belongs to the wrapper that receives it.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Support.BList.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BList.__Internal));
            global::Fentato.Support.BList.__Internal.cctor(ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }

        /// <summary>
        /// The chained pointer constructor sets __Instance and installs the tables first; only
        /// after that is the copy marked as owned and recorded in the map.
        /// </summary>
        private BList(global::Fentato.Support.BList.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Adopts an existing address without owning it; a null pointer leaves __Instance at zero.
        /// Unless skipVTables is set, it installs the destructor-only table into the first word of
        /// the pointed-to object.
        /// </summary>
        protected BList(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Allocates the native object, records it, then runs the native constructor with count,
        /// which defaults to 20. The destructor-only table is chosen only when the runtime type is
        /// exactly BList; a derived type passes false and gets ManagedVTables.
        /// </summary>
        public BList(int count = 20)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BList.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance), count);
            SetupVTables(GetType().FullName == "Fentato.Support.BList");
        }

        /// <summary>
        /// A null argument throws because the native copy takes a reference. Otherwise the new
        /// owned object is built by the native copy constructor from other's memory, with the same
        /// table choice as the count constructor.
        /// </summary>
        public BList(global::Fentato.Support.BList other)
        {
            if (ReferenceEquals(other, null))
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __other0 = other.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BList.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor((__Instance), __other0);
            SetupVTables(GetType().FullName == "Fentato.Support.BList");
        }

        /// <summary>
        /// Runs only if Dispose was never called, because Dispose suppresses finalization.
        /// Ownership still decides whether the native destructor runs.
        /// </summary>
        ~BList()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            global::System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A zero __Instance returns at once, so a second Dispose, or one on a wrapper built from
        /// null, does nothing. Otherwise the steps go in this order: remove the mapping, restore
        /// the table pointer, optionally destroy, free owned memory, and zero __Instance.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<global::Fentato.Support.BList> __dummy;
            // Once the entry is removed, __GetInstance can no longer find this wrapper. The first
            // word is then set back to the table saved from the native object, so virtual calls
            // during destruction use native entries instead of the managed copy, whose slot 1
            // calls back into Dispose.
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            ((IntPtr*) __Instance)[0] = __VTables.Tables[0];
            // The destructor is fetched as a delegate from the saved tables and called with the
            // object's address.
            if (callNativeDtor)
                __VTables.GetMethodDelegate <global::Fentato.Support.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            // Non-owning wrappers leave the memory to whoever allocated it.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = global::System.IntPtr.Zero;
        }

        /// <summary>
        /// Two null operands compare equal, and exactly one null compares unequal. Otherwise the
        /// native operator decides, so the result depends on the native comparison rather than on
        /// wrapper identity.
        /// </summary>
        public static bool operator ==(global::Fentato.Support.BList __op, global::Fentato.Support.BList other)
        {
            var __ptr_null = ReferenceEquals(__op, null);
            var __ptr_other_null = ReferenceEquals(other, null);
            if (__ptr_null || __ptr_other_null)
                return (__ptr_null) && (__ptr_other_null);
            var __ptr_op_1 = __op.__Instance;
            var __ptr_other_1 = other.__Instance;
            var __ret = __Internal.OperatorEqualEqual((__ptr_op_1), __ptr_other_1);
            return __ret;
        }

        /// <summary>
        /// A non-BList argument becomes null through as. Since this is not null, the result is then
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == obj as global::Fentato.Support.BList;
        }

        /// <summary>
        /// When nulls are involved, it returns true only if exactly one operand is null. For
        /// example, (null, list) gives !true || !false = true, and (null, null) gives false.
        /// </summary>
        public static bool operator !=(global::Fentato.Support.BList __op, global::Fentato.Support.BList other)
        {
            var __ptr_null = ReferenceEquals(__op, null);
            var __ptr_other_null = ReferenceEquals(other, null);
            if (__ptr_null || __ptr_other_null)
                return !(__ptr_null) || !((__ptr_other_null));
            var __ptr_op_1 = __op.__Instance;
            var __ptr_other_1 = other.__Instance;
            var __ret = __Internal.OperatorExclaimEqual((__ptr_op_1), __ptr_other_1);
            return __ret;
        }

        /// <summary>
        /// Items are raw pointers passed through unchanged; the wrapper never frees what they point
        /// to. The bool is the native call's result.
        /// </summary>
        public bool AddItem(global::System.IntPtr item, int index)
        {
            var __ret = __Internal.AddItem((__Instance), item, index);
            return __ret;
        }

        public bool AddItem(global::System.IntPtr item)
        {
            var __ret = __Internal.AddItem((__Instance), item);
            return __ret;
        }

        /// <summary>
        /// A null list is sent as a zero pointer instead of throwing, unlike the copy constructor,
        /// and the native side handles it.
        /// </summary>
        public bool AddList(global::Fentato.Support.BList list, int index)
        {
            var __list0 = ReferenceEquals(list, null) ? global::System.IntPtr.Zero : list.__Instance;
            var __ret = __Internal.AddList((__Instance), __list0, index);
            return __ret;
        }

        public bool AddList(global::Fentato.Support.BList list)
        {
            var __list0 = ReferenceEquals(list, null) ? global::System.IntPtr.Zero : list.__Instance;
            var __ret = __Internal.AddList((__Instance), __list0);
            return __ret;
        }

        public bool RemoveItem(global::System.IntPtr item)
        {
            var __ret = __Internal.RemoveItem((__Instance), item);
            return __ret;
        }

        /// <summary>
        /// Returns the removed item's pointer exactly as the native call reports it.
        /// </summary>
        public global::System.IntPtr RemoveItem(int index)
        {
            var __ret = __Internal.RemoveItem((__Instance), index);
            return __ret;
        }

        public bool RemoveItems(int index, int count)
        {
            var __ret = __Internal.RemoveItems((__Instance), index, count);
            return __ret;
        }

        public bool ReplaceItem(int index, global::System.IntPtr item)
        {
            var __ret = __Internal.ReplaceItem((__Instance), index, item);
            return __ret;
        }

        /// <summary>
        /// Only entries are removed; the wrapper does nothing to the data they point to.
        /// </summary>
        public void MakeEmpty()
        {
            __Internal.MakeEmpty((__Instance));
        }

        /// <summary>
        /// The delegate becomes a function pointer that the native sort calls with two item
        /// pointers, and a null delegate becomes a zero pointer. A function pointer taken from a
        /// delegate works only while that delegate stays reachable.
        /// </summary>
        public void SortItems(global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr compareFunc)
        {
            var __compareFunc0 = compareFunc == null ? global::System.IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(compareFunc);
            __Internal.SortItems((__Instance), __compareFunc0);
        }

        public bool SwapItems(int indexA, int indexB)
        {
            var __ret = __Internal.SwapItems((__Instance), indexA, indexB);
            return __ret;
        }

        public bool MoveItem(int from, int to)
        {
            var __ret = __Internal.MoveItem((__Instance), from, to);
            return __ret;
        }

        /// <summary>
        /// Returns whatever pointer the native lookup yields; the wrapper adds no range check of
        /// its own.
        /// </summary>
        public global::System.IntPtr ItemAt(int index)
        {
            var __ret = __Internal.ItemAt((__Instance), index);
            return __ret;
        }

        public global::System.IntPtr FirstItem()
        {
            var __ret = __Internal.FirstItem((__Instance));
            return __ret;
        }

        public global::System.IntPtr ItemAtFast(int index)
        {
            var __ret = __Internal.ItemAtFast((__Instance), index);
            return __ret;
        }

        public global::System.IntPtr LastItem()
        {
            var __ret = __Internal.LastItem((__Instance));
            return __ret;
        }

        public global::System.IntPtr Items()
        {
            var __ret = __Internal.Items((__Instance));
            return __ret;
        }

        public bool HasItem(global::System.IntPtr item)
        {
            var __ret = __Internal.HasItem((__Instance), item);
            return __ret;
        }

        public int IndexOf(global::System.IntPtr item)
        {
            var __ret = __Internal.IndexOf((__Instance), item);
            return __ret;
        }

        /// <summary>
        /// The count comes from the native object on each call; the fields of __Internal are not
        /// consulted.
        /// </summary>
        public int CountItems()
        {
            var __ret = __Internal.CountItems((__Instance));
            return __ret;
        }

        public bool IsEmpty()
        {
            var __ret = __Internal.IsEmpty((__Instance));
            return __ret;
        }

        /// <summary>
        /// Uses the same delegate-to-pointer conversion as SortItems, with null becoming zero.
        /// </summary>
        public void DoForEach(global::Fentato.Support.Delegates.Func_bool___IntPtr func)
        {
            var __func0 = func == null ? global::System.IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(func);
            __Internal.DoForEach((__Instance), __func0);
        }

        /// <summary>
        /// Passes arg2 to the native call unchanged, alongside the converted callback.
        /// </summary>
        public void DoForEach(global::Fentato.Support.Delegates.Func_bool___IntPtr___IntPtr func, global::System.IntPtr arg2)
        {
            var __func0 = func == null ? global::System.IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(func);
            __Internal.DoForEach((__Instance), __func0, arg2);
        }

        /// <summary>
        /// Lets an int stand where a BList is expected. For example, BList list = 5; allocates a
        /// new owned list with count 5, which needs Dispose like any other.
        /// </summary>
        public static implicit operator global::Fentato.Support.BList(int count)
        {
            var __result0 = new global::Fentato.Support.BList(count);
            return __result0;
        }

        /// <summary>
        /// Keeps the delegate behind Thunks[0] reachable through a static field, because a function
        /// pointer obtained from a delegate is valid only while the delegate is alive.
        /// </summary>
        private static Fentato.Support.Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Runs when native code calls slot 1 of a managed table. It finds the wrapper mapped to
        /// the address and disposes it with the native destructor; Dispose restores the native
        /// table before that destructor runs.
        /// </summary>
        private static void _dtorDelegateHook(IntPtr __instance)
        {
            var __target = global::Fentato.Support.BList.__GetInstance(__instance);
            __target.Dispose(true, true);
        }

        /// <summary>
        /// Builds the managed tables once, from the first instance that reaches SetupVTables, and
        /// shares them with every later instance.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Marked volatile so that the unlocked first check sees the write made inside the lock
            /// by another thread.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// One-entry arrays holding the full table, the destructor-only table and the thunk
            /// placed in slot 1 of both. ManagedVTables also serves as the lock object.
            /// </summary>
            private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
            private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
            private static readonly IntPtr[] Thunks = new IntPtr[1];

            private static CppSharp.Runtime.VTables VTables;
            private static readonly global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Runs before VTableLoader is first used, so Thunks[0] is ready before any table is
            /// cloned.
            /// </summary>
            unsafe static VTableLoader()
            {
                global::Fentato.Support.BList._dtorDelegateInstance += global::Fentato.Support.BList._dtorDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Support.BList._dtorDelegateInstance);
            }

            /// <summary>
            /// The flag is tested without the lock and again inside it, so threads racing on first
            /// use clone the tables only once. Afterwards the chosen table's address is written
            /// into the instance's first word. The returned VTables holds the native table pointer
            /// captured at initialisation.
            /// </summary>
            public static unsafe CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Captures the native table pointer from this instance before it is
                            // overwritten below; Dispose restores it later.
                            VTables.Tables = new IntPtr[] { ((IntPtr*) instance)[0] };
                            VTables.Methods = new Delegate[][]
                            {
                            new Delegate[6],
                            };

                            // Both tables are cloned from the instance's native table, and then
                            // slot 1 in each is pointed at the managed destructor thunk.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 6, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 6, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            initialized = true;
                        }
                    }
                }
                // Only the first word is per instance; every instance points at the same shared
                // table.
                if (destructorOnly)
                    ((IntPtr*) instance)[0] = (IntPtr) ManagedVTablesDtorOnly[0];
                else
                    ((IntPtr*) instance)[0] = (IntPtr) ManagedVTables[0];

                return VTables;
            }
        }

        /// <summary>
        /// When the struct is still empty, the getter fills Tables from the object's current first
        /// word, capturing whatever table is installed at that moment.
        /// </summary>
        internal virtual CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new IntPtr[] { ((IntPtr*) __Instance)[0] };
                return __vtables;
            }

            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Per-instance cache of the tables; SetupVTables stores the loader's shared result here.
        /// </summary>
        protected CppSharp.Runtime.VTables __vtables;

        /// <summary>
        /// Reading __VTables first may fill it from the current first word. Only when that reports
        /// IsTransient does this method install a managed table and replace the cache with the
        /// loader's shared tables.
        /// </summary>
        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = global::Fentato.Support.BList.VTableLoader.SetupVTables(__Instance, destructorOnly);
        }
    }
}
