/*
 * Wraps a native picture object so managed code can create, copy, play, flatten, unflatten and
 * instantiate it, and so native virtual calls can reach managed overrides. Each wrapper keeps its
 * native address in __Instance, and a native-to-managed map of weak references lets lookups and
 * callback hooks find the same wrapper again. Constructors allocate native memory, record the
 * mapping and run a native constructor, then call SetupVTables, which writes a cloned table into
 * the object's first pointer slot whose entries point at the static hooks. Dispose undoes this by
 * dropping the mapping, restoring the original table, optionally running the native destructor and
 * freeing owned memory.
 */
namespace Fentato.Interface
{
    using System;
    using Fentato.Support;
    using global::System.Runtime.InteropServices;
    using System.Security;
    using System.Collections.Concurrent;
    using global::System.Runtime.CompilerServices;

    public unsafe partial class BPicture : BArchivable, IDisposable
    {
        /// <summary>
        /// The five hook delegates stay in static fields so the delegates behind the function
        /// pointers in VTableLoader.Thunks are not collected while native code can still call them.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        /// <summary>
        /// Wraps an existing native pointer without recording it in the map and without taking
        /// ownership; a zero pointer gives null.
        /// </summary>
        internal static new BPicture __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new BPicture((__Internal*) native, skipVTables);
        }

        /// <summary>
        /// A mapped wrapper is returned only while its weak reference is alive; otherwise a new one
        /// is built and recorded only when saveInstance is true, so an unsaved wrapper is not found
        /// by later lookups.
        /// </summary>
        internal static new BPicture __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var __result0))
                return (BPicture) __result0;
            var __result1 = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, __result1);
            return __result1;
        }

        /// <summary>
        /// The hooks use this with pointers that native code passes back; an unmapped pointer
        /// throws. A wrapper that owns its native memory has SetupVTables run again before it is
        /// returned.
        /// </summary>
        internal static new BPicture __GetInstance(IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out var __result0))
                throw new global::System.Exception("No managed instance was found");

            var result = (BPicture) __result0;
            if (result.__ownsNativeInstance)
                result.SetupVTables();

            return result;
        }

        internal static BPicture __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BPicture(native, skipVTables);
        }

        /// <summary>
        /// Allocates sizeof(__Internal) bytes and runs the native copy constructor into them, with
        /// the address of the by-value parameter as the source; the caller owns the new memory.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BPicture.__Internal));
            global::Fentato.Interface.BPicture.__Internal.cctor((global::System.IntPtr) ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }

        /// <summary>
        /// This wrapper owns the copy, so Dispose frees it.
        /// </summary>
        private BPicture(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// A null pointer returns at once, which leaves allocation and table setup to the public
        /// constructors below; skipVTables true keeps the object's current table pointer.
        /// </summary>
        protected BPicture(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// SetupVTables comes after the native constructor because it reads the table pointer that
        /// the constructor writes into the object's first slot.
        /// </summary>
        public BPicture()
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BPicture.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance);
            // An object whose exact type is BPicture gets the table with only the destructor hook;
            // a derived type gets all five hooks, so native calls to Archive, Perform,
            // AllUnarchived and AllArchived reach its overrides.
            SetupVTables(this.GetType().FullName == "Fentato.Interface.BPicture");
        }

        public BPicture(global::Fentato.Interface.BPicture other)
            : this((void*) null)
        {
            // The native copy constructor takes a reference, so a null source throws before any
            // memory is allocated.
            if (ReferenceEquals(other, null))
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");

            var __arg0 = other.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BPicture.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor(__Instance, __arg0);
            SetupVTables(this.GetType().FullName == "Fentato.Interface.BPicture");
        }

        public BPicture(global::Fentato.App.BMessage data)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BPicture.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null message is passed to the native constructor as a zero pointer.
            var __arg0 = data is null ? IntPtr.Zero : data.__Instance;
            __Internal.ctor_1(__Instance, __arg0);
            SetupVTables(this.GetType().FullName == "Fentato.Interface.BPicture");
        }

        ~BPicture()
        {
            // The finalizer passes disposing false and runs the native destructor only for memory
            // this wrapper owns.
            Dispose(false, __ownsNativeInstance);
        }

        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            // A zeroed __Instance marks a disposed wrapper, so a second call does nothing.
            if (__Instance == IntPtr.Zero)
                return;
            // The mapping is removed first, so lookups and hooks no longer resolve this pointer to
            // a disposed wrapper.
            NativeToManagedMap.TryRemove(__Instance, out _);
            ((IntPtr*) __Instance)[0] = __VTables.Tables[0];
            // The original table goes back into the first slot before the destructor call, so the
            // call reaches the native destructor rather than _dtorDelegateHook, which would call
            // Dispose again.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        public override int Archive(global::Fentato.App.BMessage data, bool deep = true)
        {
            return base.Archive(data, deep);
        }

        public override int Perform(uint code, IntPtr arg)
        {
            return base.Perform(code, arg);
        }

        public int Play(global::System.IntPtr* callBackTable, int tableEntries, global::System.IntPtr userData)
        {
            // The callback table pointer, its entry count and userData go to the native Play
            // unchanged; the int result is returned as given.
            var __ret = BPicture.__Internal.Play(__Instance, callBackTable, tableEntries, userData);
            return __ret;
        }

        public int Flatten(global::Fentato.Support.IBDataIO stream)
        {
            // A null stream becomes a zero pointer; otherwise the stream's native BDataIO pointer
            // is passed.
            var __arg0 = stream is null ? IntPtr.Zero : ((global::Fentato.Support.IBDataIO) stream).__PointerToBDataIO;
            var __ret = __Internal.Flatten(__Instance, __arg0);
            return __ret;
        }

        public int Unflatten(global::Fentato.Support.IBDataIO stream)
        {
            var __arg0 = stream is null ? IntPtr.Zero : ((global::Fentato.Support.IBDataIO) stream).__PointerToBDataIO;
            var __ret = __Internal.Unflatten(__Instance, __arg0);
            return __ret;
        }

        public static implicit operator BPicture(global::Fentato.App.BMessage data)
        {
            // Each conversion builds a new picture that owns its own native memory.
            return new global::Fentato.Interface.BPicture(data);
        }

        public static new global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage data)
        {
            // The native result is wrapped as BArchivable, reusing a mapped wrapper or recording
            // the new one because saveInstance is true; a zero result gives null.
            var __ret = __Internal.Instantiate(data is null ? IntPtr.Zero : data.__Instance);
            return global::Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
        }

        private static void _dtorDelegateHook(IntPtr __instance)
        {
            // Native code calls this hook through Thunks[0]; the wrapper is disposed with the
            // native destructor.
            var __target = (global::Fentato.Interface.BPicture) __GetInstance(__instance);
            __target.Dispose(true, true);
        }

        private static int _ArchiveDelegateHook(IntPtr __instance, IntPtr data, bool deep)
        {
            var __target = (global::Fentato.Interface.BPicture) __GetInstance(__instance);
            // The message wrapper is fetched without being recorded and with skipVTables true, so
            // the message's own table pointer is not changed.
            var __dataManaged = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
            var __ret = __target.Archive(__dataManaged, deep);
            return __ret;
        }

        private static int _PerformDelegateHook(IntPtr __instance, uint code, IntPtr arg)
        {
            var __target = (global::Fentato.Interface.BPicture) __GetInstance(__instance);
            var __ret = __target.Perform(code, arg);
            return __ret;
        }

        private static int _AllUnarchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = (global::Fentato.Interface.BPicture) __GetInstance(__instance);
            // Same lookup pattern as the Archive hook; the managed AllUnarchived result goes back
            // to native code.
            var __archiveManaged = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllUnarchived(__archiveManaged);
            return __ret;
        }

        private static int _AllArchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = (global::Fentato.Interface.BPicture) __GetInstance(__instance);
            // Same lookup pattern; the managed AllArchived result goes back to native code.
            var __archiveManaged = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllArchived(__archiveManaged);
            return __ret;
        }

        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // When no table has been captured yet, the object's current first-slot pointer is
                // taken as the original table; Dispose later writes it back.
                if (__vtables.IsEmpty)
                    __vtables.Tables = new IntPtr[] { ((IntPtr*) __Instance)[0] };
                return __vtables;
            }

            set
            {
                __vtables = value;
            }
        }

        internal override void SetupVTables(bool destructorOnly = false)
        {
            // Loader tables replace the current ones only while they are transient.
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables((global::System.IntPtr) __Instance, destructorOnly);
        }

        /// <summary>
        /// Builds the cloned tables once per process; every instance then shares them, so the
        /// loader assumes that all instances start with the same native table.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// volatile lets the unlocked check see the flag only after the tables are built, so
            /// the double-checked lock in SetupVTables works.
            /// </summary>
            private static volatile bool initialized;

            private static readonly global::System.IntPtr*[] ManagedVTables;

            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly;

            private static readonly System.IntPtr[] Thunks;

            private static CppSharp.Runtime.VTables VTables;

            private static readonly global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;
            public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                // Only the first call clones from its instance; later calls go straight to writing
                // the table pointer.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The first instance's table pointer is kept as the original that
                            // Dispose restores.
                            VTables.Tables = new IntPtr[] { ((IntPtr*) instance)[0] };
                            VTables.Methods = new Delegate[1][];
                            // The destructor-only copy replaces only entry 1, with the destructor
                            // thunk.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            // The full copy replaces entries 1 to 5 with the five thunks, in the
                            // order they are filled in the static constructor.
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            VTables.Methods[0] = new Delegate[12];
                            // The flag is set last, so other threads never use half-built tables.
                            initialized = true;
                        }
                    }
                }

                // The chosen table is written into the object's first slot, so native virtual
                // calls now go through it.
                if (destructorOnly)
                {
                    ((IntPtr*) instance)[0] = (IntPtr) ManagedVTablesDtorOnly[0];
                }
                else
                {
                    ((IntPtr*) instance)[0] = (IntPtr) ManagedVTables[0];
                }

                return VTables;
            }

            /// <summary>
            /// The static constructor runs before the first SetupVTables call, so Thunks already
            /// holds the five hook pointers when tables are cloned.
            /// </summary>
            static VTableLoader()
            {
                ManagedVTables = new global::System.IntPtr*[1];
                ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
                Thunks = new System.IntPtr[5];
                SafeHandles = new global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                BPicture._dtorDelegateInstance += _dtorDelegateHook;

                BPicture._ArchiveDelegateInstance += _ArchiveDelegateHook;

                BPicture._PerformDelegateInstance += _PerformDelegateHook;

                BPicture._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;

                BPicture._AllArchivedDelegateInstance += _AllArchivedDelegateHook;

                Thunks[0] = Marshal.GetFunctionPointerForDelegate(BPicture._dtorDelegateInstance);

                Thunks[1] = Marshal.GetFunctionPointerForDelegate(BPicture._ArchiveDelegateInstance);

                Thunks[2] = Marshal.GetFunctionPointerForDelegate(BPicture._PerformDelegateInstance);

                Thunks[3] = Marshal.GetFunctionPointerForDelegate(BPicture._AllUnarchivedDelegateInstance);

                Thunks[4] = Marshal.GetFunctionPointerForDelegate(BPicture._AllArchivedDelegateInstance);
            }
        }

        public partial class Private
        {
            /// <summary>
            /// The native layout is opaque to the bindings: they only hold pointers to it.
            /// </summary>
            public partial struct __Internal
            {
            }

            public IntPtr __Instance { get; protected set; }

            protected bool __ownsNativeInstance;

            /// <summary>
            /// Weak references keep the map from holding wrappers alive; a collected wrapper reads
            /// as missing.
            /// </summary>
            internal static readonly ConcurrentDictionary<IntPtr, global::System.WeakReference<BPicture.Private>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, global::System.WeakReference<BPicture.Private>>();

            internal static void __RecordNativeToManagedMapping(IntPtr native, BPicture.Private managed)
            {
                NativeToManagedMap[native] = new global::System.WeakReference<BPicture.Private>(managed);
            }

            internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BPicture.Private managed)
            {
                managed = default;
                // False when the address is absent or its wrapper has been collected; managed is
                // then null.
                return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
            }

            internal static BPicture.Private __CreateInstance(IntPtr native, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                // The new wrapper neither owns the memory nor is recorded in the map.
                return new BPicture.Private((__Internal*) native, skipVTables);
            }

            internal static BPicture.Private __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out var __result0))
                    return __result0;
                var __result1 = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, __result1);
                return __result1;
            }

            internal static BPicture.Private __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new BPicture.Private(native, skipVTables);
            }

            private static void* __CopyValue(__Internal native)
            {
                // The struct's bytes are copied straight into new memory, with no native
                // constructor.
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BPicture.Private.__Internal));
                *(global::Fentato.Interface.BPicture.Private.__Internal*) ret = native;
                return ret.ToPointer();
            }

            private Private(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// A null pointer leaves __Instance at zero.
            /// </summary>
            protected Private(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new IntPtr(native);
            }
        }

        /// <summary>
        /// The 56-byte layout mirrors the native object; vptr_BArchivable is the first slot that
        /// SetupVTables and Dispose overwrite.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 56, CharSet = CharSet.Ansi)]
        public unsafe struct __Internal
        {
            internal global::System.IntPtr vptr_BArchivable;

            internal global::System.Int32 fArchivingToken;

            internal global::System.UInt32 _reserved;

            internal global::System.Int32 fToken;

            internal global::System.IntPtr fExtent;

            internal global::System.IntPtr fUsurped;

            internal fixed uint _reserved1[3];

            /// <summary>
            /// Each extern binds one native entry point with the cdecl convention; instance methods
            /// take the object pointer as their first argument.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BPictureC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BPictureC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BPictureC2EP8BMessage")]
            internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr data);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BPicture11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr data);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BPicture4PlayEPPviS0_")]
            internal static extern int Play(global::System.IntPtr __instance, global::System.IntPtr* callBackTable, int tableEntries, global::System.IntPtr userData);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BPicture7FlattenEP7BDataIO")]
            internal static extern int Flatten(global::System.IntPtr __instance, global::System.IntPtr stream);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BPicture9UnflattenEP7BDataIO")]
            internal static extern int Unflatten(global::System.IntPtr __instance, global::System.IntPtr stream);
        }
    }
}
