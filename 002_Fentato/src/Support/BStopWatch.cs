/*
 * Wraps a native stop-watch object that lives in unmanaged memory so managed code can create,
 * copy, query and destroy it. Constructors allocate a block sized by __Internal, run a native
 * constructor into it, and record the address in a weak native-to-managed map; the public methods
 * pass __Instance to the imported entry points. VTableLoader builds one shared copy of the
 * object's dispatch table with a managed destructor hook in slot 1, and each instance's first word
 * is pointed at that copy. Destruction runs from Dispose or the finalizer, or from native code
 * through the hook, which finds the wrapper in the map and disposes it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using CppSharp.Runtime;
using Fentato.Support.Delegates;
using Fentato.Support;

namespace Fentato.Support
{
    public unsafe class BStopWatch : IDisposable
    {
        /// <summary>
        /// Owned instances get exactly sizeof(__Internal) bytes of unmanaged memory, so the
        /// declared Size and the field order must match the native object's layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 136)]
        internal struct __Internal
        {
            /// <summary>
            /// Code reads and writes this first word as the dispatch-table pointer: SetupVTables
            /// points it at a managed copy, and Dispose writes the saved original back.
            /// </summary>
            internal global::System.IntPtr vptr_BStopWatch;

            internal long fStart;

            internal long fSuspendTime;

            internal fixed long fLaps[10];

            internal int fLap;

            internal global::System.IntPtr fName;

            internal fixed uint _reserved[2];

            internal byte fSilent;

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BStopWatchC2EPKcb")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, bool silent);

            /// <summary>
            /// Native copy constructor, used by both the public copy constructor and __CopyValue;
            /// unlike the other entry points it is imported from FentatoGlue.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BStopWatchC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BStopWatch7SuspendEv")]
            internal static extern void Suspend(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BStopWatch6ResumeEv")]
            internal static extern void Resume(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BStopWatch3LapEv")]
            internal static extern long Lap(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BStopWatch11ElapsedTimeEv")]
            internal static extern long ElapsedTime(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BStopWatch5ResetEv")]
            internal static extern void Reset(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BStopWatch4NameEv")]
            internal static extern global::System.IntPtr Name(global::System.IntPtr __instance);
        }

        public global::System.IntPtr __Instance { get; protected set; }

        protected bool __ownsNativeInstance;

        /// <summary>
        /// Weak references let a wrapper be collected even while its address is mapped; entries are
        /// keyed by native address and removed in Dispose.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<global::Fentato.Support.BStopWatch>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<global::Fentato.Support.BStopWatch>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.Support.BStopWatch managed)
        {
            // A later registration for the same address replaces the earlier one.
            NativeToManagedMap[native] = new WeakReference<global::Fentato.Support.BStopWatch>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.Support.BStopWatch managed)
        {
            managed = default;
            // Returns false both when no entry exists and when the mapped wrapper has already been
            // collected; managed is null in either case.
            return NativeToManagedMap.TryGetValue(native, out var weak) && weak.TryGetTarget(out managed);
        }

        private static Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Filled lazily by the __VTables getter and replaced by SetupVTables.
        /// </summary>
        protected CppSharp.Runtime.VTables __vtables;

        internal static BStopWatch __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Support.BStopWatch(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Reuses a mapped wrapper when one exists. Otherwise it builds a new, non-owning wrapper
        /// and maps it only when saveInstance is true, so repeated calls without it give distinct
        /// wrappers for one address.
        /// </summary>
        internal static BStopWatch __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            global::Fentato.Support.BStopWatch ret;
            if (__TryGetNativeToManagedMapping(native, out ret))
                return (global::Fentato.Support.BStopWatch) ret;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Used by the native-side hook, so a missing mapping (already disposed, or never recorded)
        /// throws rather than returning null.
        /// </summary>
        internal static BStopWatch __GetInstance(global::System.IntPtr native)
        {
            global::Fentato.Support.BStopWatch ret;
            if (!__TryGetNativeToManagedMapping(native, out ret))
                throw new global::System.Exception("No managed instance was found");

            var result = (global::Fentato.Support.BStopWatch) ret;
            if (((global::Fentato.Support.BStopWatch) result).__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        internal static BStopWatch __CreateInstance(global::Fentato.Support.BStopWatch.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Support.BStopWatch(native, skipVTables);
        }

        private static void* __CopyValue(BStopWatch.__Internal native)
        {
            // The struct arrives by value; its address is passed to the native copy constructor,
            // so the new block is a C++ copy and not a byte copy.
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BStopWatch.__Internal));
            global::Fentato.Support.BStopWatch.__Internal.cctor(ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }

        private BStopWatch(global::Fentato.Support.BStopWatch.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Wraps existing memory without taking ownership or recording a mapping; a null pointer
        /// leaves __Instance at zero. Unless skipped, the destructor-only table is installed.
        /// </summary>
        protected BStopWatch(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        public BStopWatch(string name, bool silent = false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BStopWatch.__Internal));
            __ownsNativeInstance = true;
            // The mapping is recorded before the native constructor runs, so the address already
            // resolves to this wrapper.
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance, name, silent);
            // The destructor-only table is chosen only when the runtime type is exactly
            // BStopWatch; subclasses get the full table. Here both tables carry just the
            // destructor thunk in slot 1, so the choice changes which copy is installed, not its
            // contents.
            SetupVTables(GetType().FullName == "Fentato.Support.BStopWatch");
        }

        public BStopWatch(global::Fentato.Support.BStopWatch _0)
        {
            // A null argument throws at once, before any allocation.
            if (ReferenceEquals(_0, null))
                throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = ReferenceEquals(_0, null) ? global::System.IntPtr.Zero : _0.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BStopWatch.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor(__Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Support.BStopWatch");
        }

        ~BStopWatch()
        {
            // Finalizer path: the native destructor runs only when this wrapper allocated the
            // memory.
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            // Suppressing finalization after disposal keeps the finalizer from running Dispose a
            // second time.
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Repeated calls return early because __Instance is zeroed at the end.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == global::System.IntPtr.Zero)
                return;
            WeakReference<BStopWatch> __dummy;
            // Removing the mapping first means any later native call into the hook for this
            // address fails in __GetInstance instead of reaching a half-destroyed wrapper.
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            ((global::System.IntPtr*) __Instance)[0] = __VTables.Tables[0];
            // The original table pointer was written back just before, so this slot-0 delegate is
            // resolved from that original table rather than from the managed copy.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Action___IntPtr>(0, 0)(__Instance);
            // Memory is freed only for owned instances; a non-owning wrapper still has its
            // object's first word restored above.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = global::System.IntPtr.Zero;
        }

        public void Suspend()
        {
            global::Fentato.Support.BStopWatch.__Internal.Suspend(__Instance);
        }

        public void Resume()
        {
            global::Fentato.Support.BStopWatch.__Internal.Resume(__Instance);
        }

        /// <summary>
        /// Forwards to the native object; after Dispose, __Instance is zero and is passed on
        /// unchanged.
        /// </summary>
        public long Lap()
        {
            var __ret = global::Fentato.Support.BStopWatch.__Internal.Lap(__Instance);
            return __ret;
        }

        public long ElapsedTime()
        {
            var __ret = global::Fentato.Support.BStopWatch.__Internal.ElapsedTime(__Instance);
            return __ret;
        }

        public void Reset()
        {
            global::Fentato.Support.BStopWatch.__Internal.Reset(__Instance);
        }

        public string Name()
        {
            // The pointer returned by native code is decoded as UTF-8 into a new managed string on
            // each call.
            var __ret = global::Fentato.Support.BStopWatch.__Internal.Name(__Instance);
            var __result0 = CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
            return __result0;
        }

        /// <summary>
        /// Each conversion allocates a new owned native instance with silent set to false, which
        /// the caller must dispose.
        /// </summary>
        public static implicit operator global::Fentato.Support.BStopWatch(string name)
        {
            return new global::Fentato.Support.BStopWatch(name);
        }

        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            // Native-side destruction enters here through slot 1 of the managed table; it disposes
            // with the native destructor enabled.
            __GetInstance(__instance).Dispose(disposing: true, callNativeDtor: true);
        }

        internal virtual VTables __VTables
        {
            get
            {
                // When nothing is cached yet, the current first word of the instance is taken as
                // the table.
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[] { ((global::System.IntPtr*) __Instance)[0] };
                return __vtables;
            }

            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Tables are replaced only while the cached set reports itself transient, so installing
        /// them again through __GetInstance is skipped once a loader-built set is in place.
        /// </summary>
        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        internal static class VTableLoader
        {
            private static volatile bool initialized;

            private static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            /// <summary>
            /// Holds one function pointer, for the destructor hook.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks = new IntPtr[1];

            private static VTables VTables;

            private static readonly System.Collections.Generic.List<SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<SafeUnmanagedMemoryHandle>();

            static VTableLoader()
            {
                // Keeping the delegate in a static field keeps it alive, which the function
                // pointer taken from it requires.
                _dtorDelegateInstance += _dtorDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
            }

            public static VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking on a volatile flag: the first caller builds the shared
                // tables once, and later callers skip the lock.
                if (!initialized)
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The original table pointer is taken from whichever instance arrives
                            // first, and all later instances share this saved value.
                            VTables.Tables = new global::System.IntPtr[] {((global::System.IntPtr*) ((global::System.IntPtr) instance + 0))[0] + 0};
                            VTables.Methods = new global::System.Delegate[1][];
                            // Two copies are cloned from that instance's table and slot 1 of each
                            // is patched with the destructor thunk; the cloned memory handles are
                            // held in SafeHandles.
                            ManagedVTablesDtorOnly[0] = VTables.CloneTable(SafeHandles, instance + 0, 0, 6, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = VTables.CloneTable(SafeHandles, instance + 0, 0, 6, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            VTables.Methods[0] = new global::System.Delegate[6];
                            initialized = true;
                        }
                    }

                // Every call, including the first, redirects this instance's first word to one of
                // the shared copies.
                if (destructorOnly)
                    ((global::System.IntPtr*) ((global::System.IntPtr) instance + 0))[0] = (global::System.IntPtr) ManagedVTablesDtorOnly[0];
                else
                    ((global::System.IntPtr*) ((global::System.IntPtr) instance + 0))[0] = (global::System.IntPtr) ManagedVTables[0];

                return VTables;
            }
        }
    }
}
