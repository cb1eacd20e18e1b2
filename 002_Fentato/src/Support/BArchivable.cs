/*
 * Wraps a native archivable object in a managed class so C# code can create, copy, call and
 * dispose it, and so native calls to its virtual methods reach C# overrides. Each wrapper holds
 * the native address in __Instance and registers itself in a static map of weak references keyed
 * by that address, which the factory methods and native-called hooks use to find it again.
 * Construction allocates the native block, records the mapping, runs a native constructor, then
 * writes a shared cloned method table, whose slots call static hooks, into the object's first
 * word. Each hook finds the wrapper by address and calls its virtual method; the base methods call
 * the native table captured at setup. Dispose removes the mapping, restores the native table, then
 * destroys and frees owned memory.
 */
namespace Fentato.Support
{
    using global::Fentato.App;
    using global::System;
    using global::System.Collections.Concurrent;
    using global::System.Collections.Generic;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Security;

    public unsafe class BArchivable : IDisposable
    {
        /// <summary>
        /// True only when this wrapper allocated the native block itself, in which case the public
        /// Dispose and the finalizer run the native destructor and free the block; wrappers built
        /// around an existing pointer leave it false.
        /// </summary>
        protected bool __ownsNativeInstance;
        /// <summary>
        /// Zero before a successful construction and after Dispose, which is what turns a second
        /// Dispose into a no-op.
        /// </summary>
        public IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Lets hooks called from native code find the C# object for a native address. The values
        /// are weak references, so this map alone does not keep a wrapper alive, and a collected
        /// wrapper reads as missing.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<global
			::Fentato.Support.BArchivable>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary
			<IntPtr, WeakReference<global::Fentato.Support.BArchivable>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.Support.BArchivable managed
			)
        {
            NativeToManagedMap[native] = new WeakReference<global::Fentato.Support.BArchivable>(managed);
        }

        /// <summary>
        /// Fails both when no entry exists and when the referenced wrapper has been collected;
        /// managed is null in either case.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.Support.BArchivable managed)
		{
            managed = default;
            return NativeToManagedMap.TryGetValue(native, out var managedWeak) &&
                   managedWeak.TryGetTarget(out managed);
        }

        /// <summary>
        /// Wraps an existing pointer without taking ownership and without recording it in the map;
        /// a zero pointer gives null.
        /// </summary>
        internal static global::Fentato.Support.BArchivable __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new global::Fentato.Support.BArchivable(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns the mapped wrapper if it is still alive, otherwise a new non-owning wrapper that
        /// is recorded only when saveInstance is true, so later lookups of that address return the
        /// same object.
        /// </summary>
        internal static global::Fentato.Support.BArchivable __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
		{
            if (native == IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var managed))
                       return (global::Fentato.Support.BArchivable) managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance) {
                       __RecordNativeToManagedMapping(native, result);
            }
            return result;
        }

        /// <summary>
        /// Used by the hooks: unlike __GetOrCreateInstance it throws when no live wrapper is
        /// mapped, and for owning wrappers it calls SetupVTables, which returns at once unless the
        /// current table is transient.
        /// </summary>
        internal static BArchivable __GetInstance(IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");
            var result = (BArchivable) managed;
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        internal static global::Fentato.Support.BArchivable __CreateInstance(BArchivable.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Support.BArchivable(native, skipVTables);
        }


        /// <summary>
        /// Mirrors the native object's memory: table pointer first, then the token and a reserved
        /// word, 16 bytes on a 64-bit process (8 + 4 + 4); the constructors pass this size to
        /// AllocHGlobal.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal struct __Internal
        {
            /// <summary>
            /// SetupVTables overwrites this word with a managed table and Dispose writes the
            /// original back.
            /// </summary>
            internal global::System.IntPtr vptr_BArchivable;
            internal int fArchivingToken;
            internal uint _reserved;

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BArchivableC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr from);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BArchivableC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// Native copy constructor, used by the public copy constructor and by __CopyValue.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BArchivableC2ERKS_")]
            internal static extern void cctor_1(global::System.IntPtr __instance, global::System.IntPtr _0);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BArchivable11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);
        }

        /// <summary>
        /// Copy-constructs into a new block from the address of the by-value parameter, so the
        /// result does not depend on the caller's struct; the wrapper built from it owns the block.
        /// </summary>
        private static void* __CopyValue(BArchivable.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BArchivable.__Internal));
            global::Fentato.Support.BArchivable.__Internal.cctor_1((IntPtr) ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }
        
        /// <summary>
        /// Ownership is set only after the chained constructor has installed the destructor-only
        /// table, then the mapping is recorded so hooks can find the copy.
        /// </summary>
        private BArchivable(BArchivable.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Non-owning path. A null pointer leaves __Instance at zero, so Dispose does nothing;
        /// otherwise, unless skipVTables is set, only the destructor hook is installed.
        /// </summary>
        protected BArchivable(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        public BArchivable(global::Fentato.App.BMessage from)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BArchivable.__Internal));
            __ownsNativeInstance = true;
            // The mapping is recorded before SetupVTables installs the hooks, so a hook fired
            // through the new table can find this wrapper. A null message reaches the native
            // constructor as a zero pointer.
            __RecordNativeToManagedMapping(__Instance, this);
            var __from = from is null ? global::System.IntPtr.Zero : from.__Instance;
            __Internal.ctor((__Instance), __from);
            // An exact BArchivable gets the destructor-only table because it has no overrides to
            // route to; a derived type has a different full name, so destructorOnly is false and
            // native calls to Archive, Perform, AllUnarchived and AllArchived reach its overrides.
            SetupVTables(GetType().FullName == "Fentato.Support.BArchivable");
        }

        public BArchivable()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BArchivable.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance));
            SetupVTables(GetType().FullName == "Fentato.Support.BArchivable");
        }

        /// <summary>
        /// The new block is built by the native copy constructor from _0's address and is owned by
        /// this wrapper, independent of _0.
        /// </summary>
        public BArchivable(global::Fentato.Support.BArchivable _0)
        {
            if (ReferenceEquals(_0, null))
                throw new global
				::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = _0.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BArchivable.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor_1((__Instance), __arg0);
            SetupVTables(GetType().FullName == "Fentato.Support.BArchivable");
        }

        /// <summary>
        /// Runs only if Dispose was not called; passes disposing false but still destroys and frees
        /// owned memory.
        /// </summary>
        ~BArchivable()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Order matters: the mapping goes first so hooks stop resolving this wrapper, then the
        /// original table pointer is written back so the destructor, and any virtual call it makes,
        /// runs native code instead of the managed hooks.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out _);
            *(IntPtr*) __Instance = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            // Memory is freed only if this wrapper allocated it; the destructor hook passes
            // callNativeDtor true, so a non-owning wrapper can run the native destructor without
            // freeing.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Calls slot 2 of the table captured at setup, which holds the native implementation
        /// rather than the hook, so a base call from an override does not loop back into managed
        /// code; a null message goes as a zero pointer.
        /// </summary>
        public virtual int Archive(BMessage into, bool deep = true)
        {
            var __slot = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr___IntPtr_bool>(0, 2, 0);
            var __arg0 = into is null ? global::System.IntPtr.Zero : into.__Instance;
            var __ret = __slot(__Instance, __arg0, deep);
            return __ret;
        }

        /// <summary>
        /// Same pattern through slot 3, with d and arg passed unchanged.
        /// </summary>
        public virtual int Perform(uint d, IntPtr arg)
        {
            var __slot = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr_uint___IntPtr>(0, 3, 0);
            var __ret = __slot(__Instance, d, arg);
            return __ret;
        }

        public virtual int AllUnarchived(BMessage archive)
        {
            var __slot = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr___IntPtr>(0, 4, 0);
            var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
            var __ret = __slot(__Instance, __arg0);
            return __ret;
        }

        public virtual int AllArchived(BMessage archive)
        {
            var __slot = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr___IntPtr>(0, 5, 0);
            var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
            var __ret = __slot(__Instance, __arg0);
            return __ret;
        }


        /// <summary>
        /// Each conversion allocates and owns a new native object built from the message, so each
        /// converted value needs its own Dispose.
        /// </summary>
        public static implicit operator global::Fentato.Support.BArchivable(global::Fentato.App.BMessage from)
        {
            return new global::Fentato.Support.BArchivable(from);
        }

        /// <summary>
        /// The returned wrapper is recorded in the map but does not own the native object, so
        /// disposing it neither destroys nor frees it; a zero result gives null.
        /// </summary>
        public static BArchivable Instantiate(global::Fentato.App.BMessage archive)
        {
            var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
            var __ret = __Internal.Instantiate(__arg0);
            var __result0 = BArchivable.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// When nothing is set yet, it captures the object's current first word as the table, so a
        /// wrapper created with skipVTables still dispatches to the native code.
        /// </summary>
        internal virtual CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new IntPtr[]{ *(IntPtr*) (__Instance + 0) };
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Replaces only a transient table, swapping in the shared loader tables; the flag picks
        /// which clone is written into the object.
        /// </summary>
        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            if (!__VTables.IsTransient)
                return;
            __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Builds the two managed tables once per process and gives every instance the same ones.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Volatile so that the unlocked first check sees the write made inside the lock.
            /// </summary>
            static volatile bool initialized;
            static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
            static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];

            /// <summary>
            /// Native-callable pointers for the destructor, Archive, Perform, AllUnarchived and
            /// AllArchived hooks, in that order.
            /// </summary>
            static readonly IntPtr[] Thunks = new IntPtr[5];

            static CppSharp.Runtime.VTables VTables = new CppSharp.Runtime.VTables();

            static readonly List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>
                SafeHandles = new List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// The delegates stay in static fields so they are not collected while native code
            /// holds function pointers made from them.
            /// </summary>
            static VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                _ArchiveDelegateInstance += _ArchiveDelegateHook;
                _PerformDelegateInstance += _PerformDelegateHook;
                _AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                _AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_AllArchivedDelegateInstance);
            }
            
            public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The first instance to arrive supplies the native table that both
                            // clones copy and that Tables records, so all instances are treated as
                            // sharing one native table. Both clones take 9 entries; the
                            // destructor-only one replaces slot 1 with Thunks[0], the full one
                            // replaces slots 1 to 5 with Thunks[0] to Thunks[4].
                            VTables.Tables = new IntPtr[]{ *(IntPtr*) (instance + 0) };
                            VTables.Methods = new Delegate[1][];
                            ManagedVTablesDtorOnly[0] =
                                CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 9, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 9, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            VTables.Methods[0] = new Delegate[9];
                            initialized = true;
                        }
                    }
                }

                // Runs on every call, first or not: the chosen clone is written into this
                // instance's first word, and the same VTables object is returned to all callers.
                if (destructorOnly)
                    *(IntPtr**) instance = ManagedVTablesDtorOnly[0];
                else
                    *(IntPtr**) instance = ManagedVTables[0];

                return VTables;
            }
        }
        /// <summary>
        /// Per-instance table set, empty until the __VTables getter or SetupVTables fills it.
        /// </summary>
        protected CppSharp.Runtime.VTables __vtables = new CppSharp.Runtime.VTables();

        static
            Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Runs when native code calls the destructor slot; it disposes the wrapper with the native
        /// destructor enabled, and Dispose restores the native table first, so that destructor call
        /// does not re-enter this hook.
        /// </summary>
        static void _dtorDelegateHook(
            global::System.IntPtr __instance)
        {
            var __target = BArchivable.__GetInstance(__instance);
            __target.Dispose(true, true);
        }
        static
            Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        /// <summary>
        /// Wraps the native message and calls the virtual Archive, so a derived override runs and
        /// its result goes back to native code; __GetInstance throws if the wrapper has been
        /// collected or unmapped.
        /// </summary>
        static int _ArchiveDelegateHook(
            global::System.IntPtr __instance,
            global::System.IntPtr into,
            bool deep)
        {
            var __target = BArchivable.__GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(into, false, true);
            var __ret = __target.Archive(__arg0, deep);
            return __ret;
        }
        static
            Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        static int _PerformDelegateHook(
            global::System.IntPtr __instance,
            uint d,
            global::System.IntPtr arg)
        {
            // Passes d and arg through unchanged to the virtual Perform.
            var __target = BArchivable.__GetInstance(__instance);
            var __ret = __target.Perform(d, arg);
            return __ret;
        }
        static
            Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        static int _AllUnarchivedDelegateHook(
            global::System.IntPtr __instance,
            global::System.IntPtr archive)
        {
            // Same path as the Archive hook, without the deep flag.
            var __target = BArchivable.__GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllUnarchived(__arg0);
            return __ret;
        }
        static
            Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        static int _AllArchivedDelegateHook(
            global::System.IntPtr __instance,
            global::System.IntPtr archive)
        {
            // Same path as the AllUnarchived hook, calling AllArchived.
            var __target = BArchivable.__GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllArchived(__arg0);
            return __ret;
        }
    }
}
