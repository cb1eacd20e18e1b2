/*
 * Wraps a native entry-list object so C# code can both call it and subclass it. Each managed
 * object owns or borrows an 8-byte native block that holds only a vtable pointer. SetupVTables
 * swaps that pointer for a cloned table in which chosen slots point at static hook delegates. When
 * native code calls an overridden slot, the hook finds the managed object by address in
 * NativeToManagedMap and runs the abstract C# method. BEntryListInternal goes the other way,
 * calling the original native slots for pointers that came from native code. The map, the cloned
 * tables and the delegate fields are static and shared by every instance.
 */
namespace Fentato.Storage
{
    using System;
    using System.Runtime.InteropServices;
    using Fentato.Storage.Delegates;
    using global::System.Collections.Concurrent;
    using global::System.Collections.Generic;
    using global::System.Security;

    public unsafe abstract class BEntryList : IBEntryList, IDisposable
    {
        /// <summary>
        /// Size = 8 holds exactly the one vtable pointer, which is why
        /// AllocHGlobal(sizeof(__Internal)) below reserves 8 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct __Internal
        {
            internal global::System.IntPtr vptr_BEntryList;

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BEntryListC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BEntryListC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
        }

        /// <summary>
        /// True when this wrapper allocated the native block and so must free it in Dispose;
        /// wrappers over borrowed pointers leave it false.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Keyed by native address; the weak references let wrappers be collected, after which
        /// lookups for that address fail as if it were unmapped.
        /// </summary>
        internal static readonly ConcurrentDictionary<IntPtr, WeakReference<IBEntryList>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, WeakReference<IBEntryList>>();

        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Static delegate fields keep the hook delegates reachable, so the function pointers taken
        /// from them in VTableLoader stay valid while native tables point at them.
        /// </summary>
        private static Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Reached through slot 1 of the patched table; it resolves the wrapper by address, so it
        /// throws if the mapping was removed or collected.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (BEntryList) __GetInstance(__instance);
            __target.Dispose(true, callNativeDtor: true);
        }

        private static Func_int___IntPtr___IntPtr_bool _GetNextEntryDelegateInstance;

        /// <summary>
        /// Wraps the incoming native entry without recording it in the map and without touching its
        /// vtable (skipVTables true), then forwards to the C# override and returns its int.
        /// </summary>
        private static int _GetNextEntryDelegateHook(global::System.IntPtr __instance, global::System.IntPtr entry, bool traverse)
        {
            var __target = (BEntryList) __GetInstance(__instance);
            var __ret = __target.GetNextEntry(BEntry.__GetOrCreateInstance(entry, false, true), traverse);
            return __ret;
        }

        private static Func_int___IntPtr___IntPtr _GetNextRefDelegateInstance;

        /// <summary>
        /// The EntryRef wrapper is built with saveInstance and skipVTables both false, so it is not
        /// registered for later lookups.
        /// </summary>
        private static int _GetNextRefDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @ref)
        {
            var __target = (BEntryList) __GetInstance(__instance);
            var __ret = __target.GetNextRef(EntryRef.__GetOrCreateInstance(@ref, false, false));
            return __ret;
        }

        private static Func_int___IntPtr _RewindDelegateInstance;

        private static int _RewindDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (BEntryList) __GetInstance(__instance);
            var __ret = __target.Rewind();
            return __ret;
        }

        private static Func_int___IntPtr _CountEntriesDelegateInstance;

        private static int _CountEntriesDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (BEntryList) __GetInstance(__instance);
            var __ret = __target.CountEntries();
            return __ret;
        }

        protected global::CppSharp.Runtime.VTables __vtables;

        /// <summary>
        /// On the first read of an empty value, captures the pointer currently stored at offset 0
        /// of the native block; if that block is already patched, the captured value is the managed
        /// table.
        /// </summary>
        internal virtual global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[]
                        {*(global::System.IntPtr*) (__Instance + 0)};
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Replaces the tables only when the library marks the current ones transient; otherwise a
        /// repeated call, such as the one from __GetInstance, leaves them as they are.
        /// </summary>
        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Holds one pair of cloned tables shared by all instances: ManagedVTables overrides slots
        /// 1, 2, 3, 5 and 6 with Thunks 0 to 4, while ManagedVTablesDtorOnly overrides slot 1
        /// alone.
        /// </summary>
        internal static class VTableLoader
        {
            static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

            static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[5];

            /// <summary>
            /// Volatile so the unlocked check in SetupVTables sees the flag only after the tables
            /// were written inside the locked block.
            /// </summary>
            private static volatile bool initialized;

            static global::CppSharp.Runtime.VTables VTables;

            static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>
                SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Subscribes each hook and turns it into a native function pointer; the index order in
            /// Thunks fixes which slot each hook lands in below.
            /// </summary>
            static VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                _GetNextEntryDelegateInstance += _GetNextEntryDelegateHook;
                _GetNextRefDelegateInstance += _GetNextRefDelegateHook;
                _RewindDelegateInstance += _RewindDelegateHook;
                _CountEntriesDelegateInstance += _CountEntriesDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_GetNextEntryDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_GetNextRefDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_RewindDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_CountEntriesDelegateInstance);
            }

            /// <summary>
            /// Clones the table once, under a lock with a second check so concurrent first callers
            /// clone only once. Every call then points the given instance at the dtor-only or the
            /// full clone. VTables.Tables keeps the first instance's original table pointer, which
            /// later wrappers use to reach native implementations and Dispose uses to restore the
            /// block.
            /// </summary>
            public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance,
                bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            VTables.Tables = new[]
                                {*(global::System.IntPtr*) (instance + 0)};
                            VTables.Methods = new System.Delegate[1][];
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 17, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 17, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][5] = Thunks[3];
                            ManagedVTables[0][6] = Thunks[4];
                            VTables.Methods[0] = new Delegate[17];
                            initialized = true;
                        }
                    }
                }

                *(global::System.IntPtr*) (instance + 0) = (IntPtr)(destructorOnly ? ManagedVTablesDtorOnly[0] : ManagedVTables[0]);
                return VTables;
            }
        }

        /// <summary>
        /// Builds a BEntryListInternal over a fresh copy of the passed struct, so the new wrapper
        /// owns that copy.
        /// </summary>
        internal static BEntryList __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BEntryListInternal(native, skipVTables);
        }

        /// <summary>
        /// Returns null for a zero pointer; otherwise wraps the pointer in place without taking
        /// ownership.
        /// </summary>
        internal static global::Fentato.Storage.BEntryList __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BEntryListInternal(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Overwrites any earlier entry for the same address.
        /// </summary>
        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Storage.IBEntryList @managed)
        {
            NativeToManagedMap[native] = new WeakReference<global::Fentato.Storage.IBEntryList>(@managed);
        }

        /// <summary>
        /// Fails both when no entry exists and when its target was collected; in either case the
        /// out value is null.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Storage.IBEntryList managedWeakRef)
        {
            global::Fentato.Storage.IBEntryList @managed = default(global::Fentato.Storage.IBEntryList);
            if (NativeToManagedMap.TryGetValue(native, out var weakManaged) && weakManaged.TryGetTarget(out @managed))
            {
                managedWeakRef = @managed;
                return true;
            }

            managedWeakRef = default(global::Fentato.Storage.IBEntryList);
            return false;
        }

        /// <summary>
        /// A hit in the map returns the existing wrapper. A miss creates a new one and records it
        /// only if saveInstance is set, so with saveInstance false, two calls on the same address
        /// yield two separate wrappers.
        /// </summary>
        internal static global::Fentato.Storage.BEntryList __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var managedWeakRef))
                return (global::Fentato.Storage.BEntryList) managedWeakRef;
            var result = __CreateInstance(native, skipVTables);
            if(saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Used by the hooks. Unlike __GetOrCreateInstance it never creates a wrapper and throws
        /// when the address is unmapped. Owned instances have SetupVTables re-run before they are
        /// returned.
        /// </summary>
        internal static global::Fentato.Storage.BEntryList __GetInstance(global::System.IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out var managedWeakRef))
                throw new global::System.Exception("No managed instance was found");
            var @managed = (global::Fentato.Storage.BEntryList) managedWeakRef;
            if (@managed.__ownsNativeInstance)
                @managed.SetupVTables();
            return @managed;
        }

        /// <summary>
        /// Borrowing constructor: a null pointer leaves __Instance zero; otherwise the block gets
        /// the dtor-only table unless skipVTables is set. Ownership stays false.
        /// </summary>
        protected unsafe BEntryList(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Chains to the borrowing constructor with null, which returns at once, then allocates and
        /// owns the block. The mapping is recorded before the native constructor and the table
        /// swap, so hooks reached through the patched table can already resolve this object.
        /// Because the class is abstract, the name test is false for any instance, so the full
        /// table with every override is installed.
        /// </summary>
        protected unsafe BEntryList()
            : this(null, false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BEntryList.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance));
            SetupVTables(GetType().FullName == "Fentato.Storage.BEntryList");
        }

        /// <summary>
        /// Copy constructor: rejects null and reads the source's native address, then follows the
        /// same allocate, record, construct and patch order as the default constructor.
        /// </summary>
        protected unsafe BEntryList(global::Fentato.Storage.IBEntryList _0)
            : this(null, false)
        {
            if (ReferenceEquals(_0, null))
                throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = _0.__PointerToBEntryList;
            __Instance = Marshal.AllocHGlobal(sizeof(BEntryList.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor((__Instance), __arg0);
            SetupVTables(GetType().FullName == "Fentato.Storage.BEntryList");
        }

        /// <summary>
        /// Finalizer path passes disposing false; the native block is still freed if it is owned.
        /// </summary>
        ~BEntryList()
        {
            Dispose(false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            global::System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A zero __Instance makes repeated calls return early. Otherwise it drops the map entry,
        /// writes the original table pointer from __VTables.Tables[0] back into the block, frees
        /// the block only when owned, and zeroes __Instance.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            var key = __Instance;
            NativeToManagedMap.TryRemove(key, out _);
            *(global::System.IntPtr*) (__Instance + 0) = __VTables.Tables[0];
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        public abstract int GetNextEntry(global::Fentato.Storage.BEntry entry, bool traverse = false);

        public abstract int GetNextRef(global::Fentato.Storage.EntryRef @ref);

        public abstract int Rewind();

        public abstract int CountEntries();

        /// <summary>
        /// Offset 0 because the vtable pointer is the object's first and only field.
        /// </summary>
        public global::System.IntPtr __PointerToBEntryList => __Instance + 0;
    }

    public unsafe class BEntryListInternal : BEntryList, IDisposable
    {
        /// <summary>
        /// Allocates an 8-byte block and copies the struct into it; the resulting wrapper is marked
        /// as owning it.
        /// </summary>
        private static void* __CopyValue(BEntryList.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(BEntryList.__Internal));
            *(BEntryList.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The chained constructor sets __Instance and the dtor-only table first; ownership and the
        /// map entry are added afterwards.
        /// </summary>
        internal BEntryListInternal(BEntryList.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            this.__ownsNativeInstance = true;
            BEntryList.__RecordNativeToManagedMapping(__Instance, this);
        }

        internal BEntryListInternal(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
        }

        /// <summary>
        /// Calls slot 2 of the stored table, the same slot the full managed table overrides; a null
        /// entry is passed as a zero pointer.
        /// </summary>
        public override int GetNextEntry(global::Fentato.Storage.BEntry entry, bool traverse = false)
        {
            var __delegate = __VTables.GetMethodDelegate<Func_int___IntPtr___IntPtr_bool>(0, 2, 0);
            var __arg0 = ReferenceEquals(entry, null) ? global::System.IntPtr.Zero : entry.__Instance;
            var __ret = __delegate(__Instance, __arg0, traverse);
            return __ret;
        }

        /// <summary>
        /// Slot 3, matching the GetNextRef thunk's slot; a null ref becomes a zero pointer.
        /// </summary>
        public override int GetNextRef(global::Fentato.Storage.EntryRef @ref)
        {
            var __delegate = __VTables.GetMethodDelegate<Func_int___IntPtr___IntPtr>(0, 3, 0);
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __ret = __delegate(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// Slot 5, the slot VTableLoader patches with the Rewind thunk.
        /// </summary>
        public override int Rewind()
        {
            var __delegate = __VTables.GetMethodDelegate<Func_int___IntPtr>(0, 5, 0);
            var __ret = __delegate(__Instance);
            return __ret;
        }

        /// <summary>
        /// Slot 6, the slot VTableLoader patches with the CountEntries thunk.
        /// </summary>
        public override int CountEntries()
        {
            var __delegate = __VTables.GetMethodDelegate<Func_int___IntPtr>(0, 6, 0);
            var __ret = __delegate(__Instance);
            return __ret;
        }
    }
}
