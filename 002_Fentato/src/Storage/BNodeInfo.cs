/*
 * Wraps a native BNodeInfo object from the "be" library so managed code can create it, call it and
 * dispose of it. Each wrapper holds a pointer to a 32-byte native block, usually allocated here
 * with AllocHGlobal. A static table maps that pointer back to the wrapper through a weak
 * reference. Non-virtual calls go straight to exported C++ symbols, while five virtual slots are
 * redirected through a shared cloned vtable to static hooks that find the wrapper and call its
 * overridable C# method. Construction records the mapping and patches the vtable before native
 * code can call back, and Dispose restores the native vtable before the destructor runs.
 */
namespace Fentato.Storage
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Instances built by the public constructors, or copied from an __Internal value, own their
    /// native memory and free it on Dispose or finalization. Wrappers built over an existing
    /// pointer never free it.
    /// </summary>
    public unsafe class BNodeInfo : IDisposable
    {
        /// <summary>
        /// Mirrors the native layout. In a 64-bit process the vtable pointer, node pointer and
        /// reserved pair take 24 bytes and the status int 4 more, padded to the declared 32. sizeof
        /// of this struct sizes every AllocHGlobal block in this class.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 32)]
        internal unsafe struct __Internal
        {
            /// <summary>
            /// Entry points are Itanium-mangled C++ symbols bound with cdecl; member functions take
            /// the native object pointer as their first argument.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BNodeInfoC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BNodeInfoC2EP5BNode")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr node);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BNodeInfo5SetToEP5BNode")]
            internal static extern int SetTo(global::System.IntPtr __instance, global::System.IntPtr node);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BNodeInfo9InitCheckEv")]
            internal static extern int InitCheck(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BNodeInfo7GetIconEPPhPmPj")]
            internal static extern int GetIcon(global::System.IntPtr __instance, byte** data, ulong* size, uint* type);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BNodeInfo7SetIconEPKhm")]
            internal static extern int SetIcon(global::System.IntPtr __instance, byte* data, ulong size);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BNodeInfo15GetPreferredAppEPc8app_verb")]
            internal static extern int GetPreferredApp(global::System.IntPtr __instance, sbyte* signature, Fentato.Storage.AppVerb verb);

            /// <summary>
            /// The signature string is converted through CppSharp's UTF8Marshaller for the native
            /// call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BNodeInfo15SetPreferredAppEPKc8app_verb")]
            internal static extern int SetPreferredApp(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string signature, Fentato.Storage.AppVerb verb);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BNodeInfo10GetAppHintEP9entry_ref")]
            internal static extern int GetAppHint(global::System.IntPtr __instance, global::System.IntPtr @ref);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BNodeInfo10SetAppHintEPK9entry_ref")]
            internal static extern int SetAppHint(global::System.IntPtr __instance, global::System.IntPtr @ref);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BNodeInfo14GetTrackerIconEP7BBitmap9icon_size")]
            internal static extern int GetTrackerIcon(global::System.IntPtr __instance, global::System.IntPtr icon, Fentato.Storage.IconSize which);

            /// <summary>
            /// This is the static C++ overload, so no instance pointer is passed and the entry_ref
            /// pointer comes first.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BNodeInfo14GetTrackerIconEPK9entry_refP7BBitmap9icon_size")]
            internal static extern int GetTrackerIcon_1(global::System.IntPtr @ref, global::System.IntPtr icon, Fentato.Storage.IconSize which);

            /// <summary>
            /// Offset 0 holds the vtable pointer that VTableLoader, the __VTables getter and
            /// Dispose read and overwrite at instance + 0.
            /// </summary>
            internal global::System.IntPtr vptr_BNodeInfo;

            internal global::System.IntPtr fNode;

            internal fixed uint _reserved[2];

            internal int fCStatus;
        }

        /// <summary>
        /// True only when this wrapper allocated the native block. Dispose and the finalizer use it
        /// to decide whether to run the native destructor and free the memory.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Weak references let wrappers be collected while still listed, and a lookup fails once
        /// its target is gone. Recording the same address again replaces the earlier entry.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<BNodeInfo>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<BNodeInfo>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, BNodeInfo @managed)
        {
            NativeToManagedMap[native] = new System.WeakReference<BNodeInfo>(@managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BNodeInfo @managed)
        {
            @managed = default;
            // Fails both when the address was never recorded and when its wrapper has already been
            // collected.
            return NativeToManagedMap.TryGetValue(native, out System.WeakReference<BNodeInfo> __result0) && __result0.TryGetTarget(out @managed);
        }

        /// <summary>
        /// Wraps an existing pointer without taking ownership and without recording it in the map;
        /// a zero pointer gives null.
        /// </summary>
        internal static BNodeInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new Fentato.Storage.BNodeInfo((Fentato.Storage.BNodeInfo.__Internal*) native, skipVTables);
        }

        internal static BNodeInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            // A live recorded wrapper wins, so repeated calls for a recorded address return the
            // same object. With saveInstance false, each miss builds a fresh, unrecorded wrapper.
            if (__TryGetNativeToManagedMapping(native, out BNodeInfo __result0))
                return __result0;
            var __result1 = Fentato.Storage.BNodeInfo.__CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, __result1);
            return __result1;
        }

        /// <summary>
        /// Used by the native-to-managed hooks. It throws when the native address has no live
        /// wrapper in the map, for example one never recorded or already collected.
        /// </summary>
        internal static BNodeInfo __GetInstance(global::System.IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out BNodeInfo __result0))
                throw new global::System.Exception("No managed instance was found");
            if (__result0.__ownsNativeInstance)
                __result0.SetupVTables();
            return __result0;
        }

        internal static BNodeInfo __CreateInstance(Fentato.Storage.BNodeInfo.__Internal native, bool skipVTables = false)
        {
            return new Fentato.Storage.BNodeInfo(native, skipVTables);
        }

        /// <summary>
        /// Copies the struct image into fresh unmanaged memory, so the resulting wrapper owns a
        /// block separate from the source value.
        /// </summary>
        private static void* __CopyValue(Fentato.Storage.BNodeInfo.__Internal native)
        {
            var ret = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(Fentato.Storage.BNodeInfo.__Internal));
            *(Fentato.Storage.BNodeInfo.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The copy is owned, is freed on Dispose, and is registered so the hooks can find it when
        /// native code calls through its vtable.
        /// </summary>
        private BNodeInfo(Fentato.Storage.BNodeInfo.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// A null pointer leaves __Instance at zero, which makes Dispose a no-op. This path never
        /// sets ownership, so the memory it points to is not freed by this wrapper.
        /// </summary>
        protected BNodeInfo(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Native calls to the redirected destructor slot land here. The hook looks up the wrapper
        /// and disposes it, which restores the native vtable and then runs the original destructor.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.Storage.BNodeInfo.__GetInstance(__instance);
            __target.Dispose(disposing: true, callNativeDtor: true);
        }

        /// <summary>
        /// The hooks for slots 2 to 5 each resolve the wrapper for the native pointer and call its
        /// virtual method, so a subclass override also handles calls that start in native code.
        /// </summary>
        private static int _GetTypeDelegateHook(global::System.IntPtr __instance, sbyte* type)
        {
            var __target = Fentato.Storage.BNodeInfo.__GetInstance(__instance);
            var __ret = __target.GetType((char*) type);
            return __ret;
        }

        private static int _SetTypeDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string type)
        {
            var __target = Fentato.Storage.BNodeInfo.__GetInstance(__instance);
            var __ret = __target.SetType(type);
            return __ret;
        }

        private static int _GetIconDelegateHook(global::System.IntPtr __instance, global::System.IntPtr icon, Fentato.Storage.IconSize which)
        {
            var __target = Fentato.Storage.BNodeInfo.__GetInstance(__instance);
            // The bitmap is wrapped without ownership, without a map entry and without vtable
            // patching, so the hook neither frees nor retains it.
            var __dup1 = Fentato.Interface.BBitmap.__GetOrCreateInstance(icon, false, skipVTables: true);
            var __ret = __target.GetIcon(__dup1, which);
            return __ret;
        }

        private static int _SetIconDelegateHook(global::System.IntPtr __instance, global::System.IntPtr icon, Fentato.Storage.IconSize which)
        {
            var __target = Fentato.Storage.BNodeInfo.__GetInstance(__instance);
            var __dup1 = Fentato.Interface.BBitmap.__GetOrCreateInstance(icon, false, skipVTables: true);
            var __ret = __target.SetIcon(__dup1, which);
            return __ret;
        }

        /// <summary>
        /// Holds a single pair of cloned vtables shared by every instance, filled from the first
        /// instance passed to SetupVTables.
        /// </summary>
        internal static class VTableLoader
        {
            private static volatile bool initialized;

            private static readonly IntPtr*[] ManagedVTables;

            private static readonly IntPtr*[] ManagedVTablesDtorOnly;

            /// <summary>
            /// Native function pointers for the hooks. The static delegate fields they come from
            /// stay referenced, so the garbage collector cannot reclaim delegates that native code
            /// still calls.
            /// </summary>
            private static readonly IntPtr[] Thunks;

            private static CppSharp.Runtime.VTables VTables;

            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;

            /// <summary>
            /// The thunk order sets the slot mapping used below. Index 0 is the destructor hook for
            /// slot 1, and indices 1 to 4 are the type and icon hooks for slots 2 to 5.
            /// </summary>
            static VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                _GetTypeDelegateInstance += _GetTypeDelegateHook;
                _SetTypeDelegateInstance += _SetTypeDelegateHook;
                _GetIconDelegateInstance += _GetIconDelegateHook;
                _SetIconDelegateInstance += _SetIconDelegateHook;
                ManagedVTables = new IntPtr*[1];
                ManagedVTablesDtorOnly = new IntPtr*[1];
                SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                Thunks = new IntPtr[5];
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_GetTypeDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_SetTypeDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_GetIconDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_SetIconDelegateInstance);
            }

            public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking on the volatile flag builds the tables only once, even
                // when several threads construct instances at the same time.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The original native vtable is saved first. The managed virtual
                            // methods call native code through these saved entries, not through
                            // the patched copy, which would lead straight back into the hooks.
                            VTables.Tables = new IntPtr[] { *(IntPtr*)(instance + 0) };
                            VTables.Methods = new Delegate[1][];
                            // The destructor-only copy redirects just slot 1 and is used when the
                            // object is exactly BNodeInfo. The full copy below also redirects
                            // slots 2 to 5 for subclasses.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 11, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 11, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            VTables.Methods[0] = new Delegate[11];
                            initialized = true;
                        }
                    }
                }

                // Runs for every instance, overwriting the object's vptr at offset 0 with the
                // shared managed table chosen by destructorOnly.
                if (destructorOnly)
                    *(IntPtr*)(instance + 0) = (IntPtr)(ManagedVTablesDtorOnly[0]);
                else
                    *(IntPtr*)(instance + 0) = (IntPtr)(ManagedVTables[0]);

                return VTables;
            }
        }

        private static Fentato.Storage.Delegates.Action___IntPtr _dtorDelegateInstance;

        private static Fentato.Storage.Delegates.Func_int___IntPtr_sbytePtr _GetTypeDelegateInstance;

        private static Fentato.Storage.Delegates.Func_int___IntPtr_string8 _SetTypeDelegateInstance;

        private static Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr_Fentato_Storage_icon_size _GetIconDelegateInstance;

        private static Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr_Fentato_Storage_icon_size _SetIconDelegateInstance;

        public global::System.IntPtr __Instance { get; protected set; }

        protected CppSharp.Runtime.VTables __vtables;

        internal virtual unsafe CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // When no table record is set yet, this lazily records the object's current vptr,
                // which before any patching is the native table.
                if (__vtables.IsEmpty)
                {
                    var __vfptr0 = (void**) *(void**) ((IntPtr) __Instance + 0);
                    __vtables.Tables = new IntPtr[]{(IntPtr)__vfptr0};
                }

                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            if (!__VTables.IsTransient)
                return;

            // Stores the loader's record, whose Tables entry holds the original native vtable
            // later used by Dispose and the virtual methods.
            __VTables = Fentato.Storage.BNodeInfo.VTableLoader.SetupVTables(
                __Instance, destructorOnly);
        }

        /// <summary>
        /// Allocates the native block, records the mapping before the native constructor runs, then
        /// patches the vtable. Exact BNodeInfo instances redirect only the destructor; subclasses
        /// also redirect the four virtuals so native calls reach their overrides.
        /// </summary>
        public unsafe BNodeInfo()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(Fentato.Storage.BNodeInfo.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            Fentato.Storage.BNodeInfo.__Internal.ctor((__Instance));
            // GetType() here is object.GetType, not the char* overload declared further down.
            SetupVTables(GetType().FullName == "Fentato.Storage.BNodeInfo");
        }

        public unsafe BNodeInfo(Fentato.Storage.BNode node)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(Fentato.Storage.BNodeInfo.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null node becomes a zero pointer for the native constructor.
            var __arg0 = ReferenceEquals(node, null) ? global::System.IntPtr.Zero : node.__Instance;
            Fentato.Storage.BNodeInfo.__Internal.ctor((__Instance), __arg0);
            SetupVTables(GetType().FullName == "Fentato.Storage.BNodeInfo");
        }

        /// <summary>
        /// Runs the native destructor only for owned instances and suppresses the finalizer so it
        /// is not queued.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Applies the same ownership rule as Dispose(). The disposing flag is passed as false, but
        /// this class does not branch on it.
        /// </summary>
        ~BNodeInfo()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        protected internal virtual unsafe void Dispose(bool disposing, bool callNativeDtor)
        {
            // A zero pointer means the wrapper was already disposed or never bound, so repeated
            // Dispose calls do nothing.
            if (__Instance == IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out _);
            *(IntPtr*)(__Instance + 0) = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0).Invoke(__Instance);
            // Only the owner frees memory from AllocHGlobal; borrowed pointers stay with whoever
            // allocated them.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// A null node is passed as a zero pointer, and the native status code is returned
        /// unchanged. The remaining non-virtual wrappers below follow the same pattern.
        /// </summary>
        public int SetTo(Fentato.Storage.BNode node)
        {
            var __arg0 = ReferenceEquals(node, null) ? global::System.IntPtr.Zero : node.__Instance;
            var __ret = Fentato.Storage.BNodeInfo.__Internal.SetTo((__Instance), __arg0);
            return __ret;
        }

        public int InitCheck()
        {
            var __ret = Fentato.Storage.BNodeInfo.__Internal.InitCheck((__Instance));
            return __ret;
        }

        /// <summary>
        /// Dispatches through slot 2 of the saved native table, so the native implementation runs
        /// even while the object's vptr points at the managed copy. An override replaces this
        /// method for both managed and native callers.
        /// </summary>
        public virtual unsafe int GetType(char* type)
        {
            var __ret = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr_sbytePtr>(0, 2).Invoke((__Instance), (sbyte*)type);
            return __ret;
        }

        /// <summary>
        /// Works like GetType but goes through slot 3 of the saved native table.
        /// </summary>
        public virtual int SetType(string type)
        {
            var __ret = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr_string8>(0, 3).Invoke(__Instance, type);
            return __ret;
        }

        /// <summary>
        /// Calls slot 4 of the saved native table; a null bitmap is passed as a zero pointer, and
        /// the icon size defaults to LargeIcon.
        /// </summary>
        public virtual int GetIcon(Fentato.Interface.BBitmap icon, Fentato.Storage.IconSize which = Fentato.Storage.IconSize.LargeIcon)
        {
            var __arg0 = ReferenceEquals(icon, null) ? global::System.IntPtr.Zero : icon.__Instance;
            var __ret = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr___IntPtr_Fentato_Storage_icon_size>(0, 4).Invoke((__Instance), __arg0, which);
            return __ret;
        }

        /// <summary>
        /// Calls slot 5 of the saved native table, with the same null handling and default size as
        /// GetIcon.
        /// </summary>
        public virtual int SetIcon(Fentato.Interface.BBitmap icon, Fentato.Storage.IconSize which = Fentato.Storage.IconSize.LargeIcon)
        {
            var __arg0 = ReferenceEquals(icon, null) ? global::System.IntPtr.Zero : icon.__Instance;
            var __ret = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr___IntPtr_Fentato_Storage_icon_size>(0, 5).Invoke((__Instance), __arg0, which);
            return __ret;
        }

        /// <summary>
        /// This raw-byte overload is not routed through the vtable, so subclass overrides of the
        /// BBitmap overload do not affect it.
        /// </summary>
        public int SetIcon(byte* data, ulong size)
        {
            var __ret = Fentato.Storage.BNodeInfo.__Internal.SetIcon((__Instance), data, size);
            return __ret;
        }

        /// <summary>
        /// The char pointer is cast to sbyte* and passed to native code as a raw pointer without
        /// any conversion.
        /// </summary>
        public int GetPreferredApp(char* signature, Fentato.Storage.AppVerb verb = Fentato.Storage.AppVerb.Open)
        {
            var __ret = Fentato.Storage.BNodeInfo.__Internal.GetPreferredApp((__Instance), (sbyte*)signature, verb);
            return __ret;
        }

        public int SetPreferredApp(string signature, Fentato.Storage.AppVerb verb = Fentato.Storage.AppVerb.Open)
        {
            var __ret = Fentato.Storage.BNodeInfo.__Internal.SetPreferredApp((__Instance), signature, verb);
            return __ret;
        }

        public int GetAppHint(Fentato.Storage.EntryRef @ref)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __ret = Fentato.Storage.BNodeInfo.__Internal.GetAppHint((__Instance), __arg0);
            return __ret;
        }

        public int SetAppHint(Fentato.Storage.EntryRef @ref)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __ret = Fentato.Storage.BNodeInfo.__Internal.SetAppHint((__Instance), __arg0);
            return __ret;
        }

        public int GetTrackerIcon(Fentato.Interface.BBitmap icon, Fentato.Storage.IconSize which = Fentato.Storage.IconSize.LargeIcon)
        {
            var __arg0 = ReferenceEquals(icon, null) ? global::System.IntPtr.Zero : icon.__Instance;
            var __ret = Fentato.Storage.BNodeInfo.__Internal.GetTrackerIcon((__Instance), __arg0, which);
            return __ret;
        }

        /// <summary>
        /// Each conversion allocates a new owning wrapper, which the caller must dispose or leave
        /// to the finalizer.
        /// </summary>
        public static implicit operator Fentato.Storage.BNodeInfo(Fentato.Storage.BNode node)
        {
            return new BNodeInfo(node);
        }

        /// <summary>
        /// This static form needs no BNodeInfo instance, and both reference arguments map null to a
        /// zero pointer.
        /// </summary>
        public static int GetTrackerIcon(Fentato.Storage.EntryRef @ref, Fentato.Interface.BBitmap icon, Fentato.Storage.IconSize which = Fentato.Storage.IconSize.LargeIcon)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __arg1 = ReferenceEquals(icon, null) ? global::System.IntPtr.Zero : icon.__Instance;
            var __ret = Fentato.Storage.BNodeInfo.__Internal.GetTrackerIcon_1(__arg0, __arg1, which);
            return __ret;
        }
    }
}
