/*
 * Wraps a native clipboard object from the "be" library and manages its lifetime from C#. Each
 * managed BClipboard holds a pointer to a 144-byte native block. When the managed side allocated
 * that block, it also owns it and frees it on Dispose. A weak-reference map lets native pointers
 * be turned back into their existing wrappers. The first construction clones the object's native
 * vtable once and patches the destructor slot with a managed thunk. That thunk lets a native-side
 * destruction reach Dispose. Dispose restores the original vtable pointer before running the
 * native destructor.
 */
namespace Fentato.App
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::System.Security;
    using Fentato.App;
    using Fentato.Support;

    public unsafe class BClipboard : IDisposable
    {
        /// <summary>
        /// Mirrors the native object's memory layout byte for byte, with the vtable pointer at
        /// offset 0; the extern methods bind to the library's C++ entry points by mangled name and
        /// take the object pointer as their first argument.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 144)]
        internal unsafe struct __Internal
        {
            internal global::System.IntPtr vptr_BClipboard;

            internal uint _reserved0;

            internal global::System.IntPtr fData;

            internal global::Fentato.Support.BLocker.__Internal fLock;

            internal global::Fentato.App.BMessenger.__Internal fClipHandler;

            internal global::Fentato.App.BMessenger.__Internal fDataSource;

            internal uint fCount;

            internal global::System.IntPtr fName;

            internal fixed uint _reserved[4];

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN10BClipboardC2EPKcb", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern void ctor(global::System.IntPtr __instance,
                [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name,
                bool transient);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZNK10BClipboard4NameEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern global::System.IntPtr Name(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZNK10BClipboard10LocalCountEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern uint LocalCount(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZNK10BClipboard11SystemCountEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern uint SystemCount(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN10BClipboard13StartWatchingE10BMessenger", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern int StartWatching(global::System.IntPtr __instance,
                global::System.IntPtr target);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN10BClipboard12StopWatchingE10BMessenger", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern int StopWatching(global::System.IntPtr __instance, global::System.IntPtr target);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN10BClipboard4LockEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Lock(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN10BClipboard6UnlockEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern void Unlock(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZNK10BClipboard8IsLockedEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsLocked(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN10BClipboard5ClearEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern int Clear(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN10BClipboard6CommitEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern int Commit(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN10BClipboard6CommitEb", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern int Commit(global::System.IntPtr __instance, bool failIfChanged);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN10BClipboard6RevertEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern int Revert(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZNK10BClipboard10DataSourceEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern void DataSource(global::System.IntPtr @return, global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZNK10BClipboard4DataEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern global::System.IntPtr Data(global::System.IntPtr __instance);
        }

        /// <summary>
        /// Address of the native object; it becomes IntPtr.Zero after Dispose, which makes later
        /// Dispose calls return early.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// When true, the native block was allocated here with AllocHGlobal, so Dispose both runs
        /// the native destructor and frees the memory.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Kept in a static field so the delegate behind the unmanaged thunk stays reachable for as
        /// long as native code may call it.
        /// </summary>
        private static global::Fentato.App.Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Overwrites any earlier entry for the same address; the weak reference does not keep the
        /// wrapper alive.
        /// </summary>
        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BClipboard managed)
        {
            NativeToManagedMap[native] = new WeakReference<BClipboard>(managed);
        }

        /// <summary>
        /// Succeeds only if an entry exists and its wrapper has not yet been collected; otherwise
        /// managed stays null.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native,
            out BClipboard managed)
        {
            managed = null;
            WeakReference<BClipboard> value;
            return NativeToManagedMap.TryGetValue(native, out value) &&
                value.TryGetTarget(out managed);
        }

        /// <summary>
        /// The new wrapper does not own the native memory, so disposing it never frees that memory.
        /// </summary>
        internal static global::Fentato.App.BClipboard __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.App.BClipboard((global::Fentato.App.BClipboard.__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Returns the live wrapper already mapped to this pointer if there is one; otherwise it
        /// builds a non-owning wrapper, and records it only when saveInstance is true, so a later
        /// lookup of the same pointer can find it.
        /// </summary>
        internal static BClipboard __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var managed))
                return (BClipboard) managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Used by the destructor thunk; throws when no live wrapper is mapped, and re-installs the
        /// managed vtable on owned instances.
        /// </summary>
        internal static global::Fentato.App.BClipboard __GetInstance(global::System.IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");

            var result = (BClipboard) managed;
            if (((BClipboard) managed).__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        internal static BClipboard __CreateInstance(global::Fentato.App.BClipboard.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.App.BClipboard(native, skipVTables);
        }

        /// <summary>
        /// Makes a bitwise copy of the struct in fresh unmanaged memory; the caller becomes
        /// responsible for freeing it.
        /// </summary>
        private static void* __CopyValue(global::Fentato.App.BClipboard.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BClipboard.__Internal));
            *(global::Fentato.App.BClipboard.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Wraps a private copy of the given struct, so this wrapper owns and later frees that
        /// copy.
        /// </summary>
        private BClipboard(global::Fentato.App.BClipboard.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// A null pointer leaves __Instance at zero, which the public constructor relies on before
        /// it allocates its own block; otherwise the destructor-only vtable is installed unless
        /// skipVTables is set.
        /// </summary>
        protected BClipboard(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Chains to the protected constructor with null so nothing is wrapped yet, then allocates
        /// and constructs the native object itself.
        /// </summary>
        public BClipboard(string name, bool transient = false) : this((global::Fentato.App.BClipboard.__Internal*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BClipboard.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // The native constructor must run before SetupVTables, because vtable setup reads the
            // vptr that this call writes.
            __Internal.ctor((__Instance), name, transient);
            // An exact BClipboard gets the destructor-only table, and a subclass gets the full
            // managed table; the two are built identically in this class.
            SetupVTables(GetType().FullName == "Fentato.App.BClipboard");
        }

        /// <summary>
        /// The finalizer passes disposing as false but still runs the native destructor when the
        /// instance is owned.
        /// </summary>
        ~BClipboard()
        {
            Dispose(false, __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The mapping is removed first so the destructor thunk cannot find this wrapper during
        /// teardown.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == global::System.IntPtr.Zero)
                return;
            WeakReference<BClipboard> unused;
            NativeToManagedMap.TryRemove(__Instance, out unused);
            ((global::System.IntPtr*) __Instance)[0] = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.App.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Decodes the returned native string as UTF-8 into a new managed string.
        /// </summary>
        public string Name()
        {
            var __ret = __Internal.Name(__Instance);
            var __retMarshal = CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
            return __retMarshal;
        }

        public uint LocalCount()
        {
            var __ret = __Internal.LocalCount(__Instance);
            return __ret;
        }

        public uint SystemCount()
        {
            var __ret = __Internal.SystemCount(__Instance);
            return __ret;
        }

        /// <summary>
        /// The native method takes a BMessenger by value, so a null wrapper cannot be passed and is
        /// rejected before any native call.
        /// </summary>
        public int StartWatching(global::Fentato.App.BMessenger target)
        {
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg0 = (target).__Instance;
            var __ret = __Internal.StartWatching(__Instance, __arg0);
            return __ret;
        }

        public int StopWatching(global::Fentato.App.BMessenger target)
        {
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg0 = (target).__Instance;
            var __ret = __Internal.StopWatching(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// Each successful Lock should be paired with an Unlock on the same instance.
        /// </summary>
        public bool Lock()
        {
            var __ret = __Internal.Lock(__Instance);
            return __ret;
        }

        public void Unlock()
        {
            __Internal.Unlock(__Instance);
        }

        public bool IsLocked()
        {
            var __ret = __Internal.IsLocked(__Instance);
            return __ret;
        }

        public int Clear()
        {
            var __ret = __Internal.Clear(__Instance);
            return __ret;
        }

        /// <summary>
        /// Returns the native status code unchanged; callers must check it, because no exception is
        /// raised on failure.
        /// </summary>
        public int Commit()
        {
            var __ret = __Internal.Commit(__Instance);
            return __ret;
        }

        /// <summary>
        /// failIfChanged is passed straight through to the native overload taking a bool.
        /// </summary>
        public int Commit(bool failIfChanged)
        {
            var __ret = __Internal.Commit(__Instance, failIfChanged);
            return __ret;
        }

        public int Revert()
        {
            var __ret = __Internal.Revert(__Instance);
            return __ret;
        }

        /// <summary>
        /// The native call writes its BMessenger result into a stack temporary. The managed wrapper
        /// is created from that temporary first, and only then does the temporary's native
        /// destructor run.
        /// </summary>
        public global::Fentato.App.BMessenger DataSource()
        {
            var __ret = new global::Fentato.App.BMessenger.__Internal();
            __Internal.DataSource((IntPtr) (&__ret), __Instance);
            var __result0 = global::Fentato.App.BMessenger.__CreateInstance(__ret);
            global::Fentato.App.BMessenger.__Internal.dtor((IntPtr) (&__ret));
            return __result0;
        }

        /// <summary>
        /// Asks for the returned BMessage wrapper to be recorded, so that repeated calls returning
        /// the same native pointer can reuse one wrapper.
        /// </summary>
        public global::Fentato.App.BMessage Data()
        {
            var __ret = __Internal.Data(__Instance);
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(__ret, true, false);
            return __result0;
        }

        /// <summary>
        /// Each conversion allocates and constructs a new owned, non-transient native clipboard
        /// that must be disposed.
        /// </summary>
        public static implicit operator BClipboard(string name)
        {
            return new BClipboard(name);
        }

        /// <summary>
        /// Reached through Thunks[0] when native code calls slot 1 of a patched vtable; it disposes
        /// the wrapper and runs the native destructor.
        /// </summary>
        private static void _dtorDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Dispose(true, true);
        }

        /// <summary>
        /// Shared by all instances and threads; keys are native addresses and values are weak
        /// references.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BClipboard>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BClipboard>>();

        protected CppSharp.Runtime.VTables __vtables;

        /// <summary>
        /// On first access, captures whatever vptr the object holds at that moment as table 0,
        /// which Dispose later restores.
        /// </summary>
        internal virtual unsafe CppSharp.Runtime.VTables __VTables
        {
            get
            {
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
        /// Replaces the vtables only while the current ones are transient. The result holds the
        /// original native vptr, and the object itself is repointed at the managed table.
        /// </summary>
        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
            {
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
        }

        /// <summary>
        /// Builds the managed vtables once per process and shares them across all instances.
        /// </summary>
        internal static class VTableLoader
        {
            private static volatile bool initialized;

            /// <summary>
            /// Both arrays hold one patched copy of the native vtable each, and both copies are
            /// filled in the same way below.
            /// </summary>
            private static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            private static readonly System.IntPtr[] Thunks = new System.IntPtr[1];

            private static CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Holds the unmanaged memory of the cloned tables so it is not released while objects
            /// still point at it.
            /// </summary>
            private static readonly global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Converts the hook delegate into a native function pointer once, before any table is
            /// cloned.
            /// </summary>
            static VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
            }

            public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // Uses double-checked locking; the volatile flag lets later callers skip the lock
                // after initialization has finished.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The tables are cloned from the first instance's vptr, so every later
                            // instance gets a patched copy of that same original.
                            VTables.Tables = new global::System.IntPtr[] { ((global::System.IntPtr*) instance)[0] };
                            VTables.Methods = new global::System.Delegate[1][];
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 7, 2);
                            // Slot 1 is replaced with the managed thunk, which routes native-side
                            // destruction into _dtorDelegateHook.
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 7, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            // Creates an empty, lazily filled delegate cache for the seven cloned
                            // slots.
                            VTables.Methods[0] = new global::System.Delegate[7];
                            initialized = true;
                        }
                    }
                }

                // Points this object's vptr at the patched clone.
                if (destructorOnly)
                {
                    ((global::System.IntPtr*) instance)[0] = (global::System.IntPtr) ManagedVTablesDtorOnly[0];
                }
                else
                {
                    ((global::System.IntPtr*) instance)[0] = (global::System.IntPtr) ManagedVTables[0];
                }
                // The returned VTables keep the unpatched native pointer, which lets Dispose undo
                // the patch.
                return VTables;
            }
        }
    }
}
