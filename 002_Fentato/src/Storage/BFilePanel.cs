/*
 * Wraps a native file panel object so managed code can create, show and configure it and receive
 * its virtual callbacks. Each wrapper owns or borrows a block of native memory at __Instance, and
 * a static weak map from native address to wrapper lets callbacks coming from native code find the
 * matching managed object. VTableLoader clones the native vtable once and patches slots with
 * managed thunks, so native calls to the destructor, WasHidden, SelectionChanged and SendMessage
 * land in the hook methods below. Dispose reverses this: it removes the mapping, restores the
 * original vtable, optionally runs the native destructor and frees owned memory.
 */
namespace Fentato.Storage
{
    using Fentato.App;
    using Fentato.Interface;
    using System;
    using System.Collections.Concurrent;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Managed wrapper over one native panel; __Instance is the native address, and
    /// __ownsNativeInstance decides whether Dispose frees that memory.
    /// </summary>
    public unsafe class BFilePanel : IDisposable
    {
        /// <summary>
        /// Native layout of the object, used only for sizeof and field offsets; AllocHGlobal calls
        /// below reserve exactly this many bytes per panel.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 56)]
        internal struct __Internal
        {
            /// <summary>
            /// Offset 0 holds the vtable pointer; SetupVTables and Dispose overwrite this word to
            /// switch between the managed and original tables.
            /// </summary>
            internal global::System.IntPtr vptr_BFilePanel;

            internal global::System.IntPtr fWindow;

            /// <summary>
            /// Two pointers plus ten uints; with 8-byte pointers that is 8 + 8 + 40 = 56 bytes,
            /// matching the declared Size.
            /// </summary>
            internal fixed uint _reserved[10];

            /// <summary>
            /// Native constructor run in place on memory the caller already allocated; every object
            /// argument may be IntPtr.Zero when the managed argument was null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanelC2E15file_panel_modeP10BMessengerPK9entry_refjbP8BMessageP10BRefFilterbb")]
            internal static extern void ctor(global::System.IntPtr __instance, Fentato.Storage.FilePanelMode mode, global::System.IntPtr target, global::System.IntPtr directory, uint nodeFlavors, bool allowMultipleSelection, global::System.IntPtr message, global::System.IntPtr refFilter, bool modal, bool hideWhenDone);

            /// <summary>
            /// Native copy constructor, imported from FentatoGlue rather than tracker; it fills
            /// __instance from the object at _0.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanelC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel4ShowEv")]
            internal static extern void Show(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel4HideEv")]
            internal static extern void Hide(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BFilePanel9IsShowingEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsShowing(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BFilePanel6WindowEv")]
            internal static extern global::System.IntPtr Window(global::System.IntPtr __instance);

            /// <summary>
            /// Returns the messenger by value as a raw struct; the caller is responsible for
            /// destroying that temporary.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BFilePanel9MessengerEv")]
            internal static extern global::Fentato.App.BMessenger.__Internal Messenger(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BFilePanel9RefFilterEv")]
            internal static extern global::System.IntPtr RefFilter(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BFilePanel9PanelModeEv")]
            internal static extern global::Fentato.Storage.FilePanelMode PanelMode(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel9SetTargetE10BMessenger")]
            internal static extern void SetTarget(global::System.IntPtr __instance, global::Fentato.App.BMessenger.__Internal target);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel10SetMessageEP8BMessage")]
            internal static extern void SetMessage(global::System.IntPtr __instance, global::System.IntPtr message);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel12SetRefFilterEP10BRefFilter")]
            internal static extern void SetRefFilter(global::System.IntPtr __instance, global::System.IntPtr filter);

            /// <summary>
            /// The string is marshalled as UTF-8 by the custom marshaller before the native call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel11SetSaveTextEPKc")]
            internal static extern void SetSaveText(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string text);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel14SetButtonLabelE17file_panel_buttonPKc")]
            internal static extern void SetButtonLabel(global::System.IntPtr __instance, Fentato.Storage.FilePanelButton button, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel14SetNodeFlavorsEj")]
            internal static extern void SetNodeFlavors(global::System.IntPtr __instance, uint flavors);

            /// <summary>
            /// The four SetPanelDirectory imports share one native name and differ only in entry
            /// point and parameter type, hence the _1 and _2 suffixes.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel17SetPanelDirectoryEPK6BEntry")]
            internal static extern void SetPanelDirectory(global::System.IntPtr __instance, global::System.IntPtr newDirectory);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel17SetPanelDirectoryEPK10BDirectory")]
            internal static extern void SetPanelDirectory_1(global::System.IntPtr __instance, global::System.IntPtr newDirectory);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel17SetPanelDirectoryEPK9entry_ref")]
            internal static extern void SetPanelDirectory_2(global::System.IntPtr __instance, global::System.IntPtr newDirectory);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel17SetPanelDirectoryEPKc")]
            internal static extern void SetPanelDirectory(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string newDirectory);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BFilePanel17GetPanelDirectoryEP9entry_ref")]
            internal static extern void GetPanelDirectory(global::System.IntPtr __instance, global::System.IntPtr @ref);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel15SetHideWhenDoneEb")]
            internal static extern void SetHideWhenDone(global::System.IntPtr __instance, bool hideWhenDone);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BFilePanel13HidesWhenDoneEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HidesWhenDone(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel7RefreshEv")]
            internal static extern void Refresh(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel6RewindEv")]
            internal static extern void Rewind(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("tracker", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BFilePanel18GetNextSelectedRefEP9entry_ref")]
            internal static extern int GetNextSelectedRef(global::System.IntPtr __instance, global::System.IntPtr @ref);
        }

        public global::System.IntPtr __Instance { get; protected set; }

        protected bool __ownsNativeInstance;
        /// <summary>
        /// Weak references keep this lookup from holding wrappers alive; once a wrapper is
        /// collected its entry stays until removed but lookups fail.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BFilePanel>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BFilePanel>>();

        /// <summary>
        /// A second wrapper recorded for the same address replaces the first one's entry.
        /// </summary>
        internal static void __RecordNativeToManagedMapping(IntPtr native, BFilePanel @managed)
        {
            NativeToManagedMap[native] = new WeakReference<BFilePanel>(@managed);
        }

        /// <summary>
        /// Succeeds only if the address is mapped and its wrapper has not been collected; otherwise
        /// managed is null.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BFilePanel @managed)
        {
            @managed = default;
            return NativeToManagedMap.TryGetValue(native, out WeakReference<BFilePanel> managed_value) && managed_value.TryGetTarget(out @managed);
        }

        /// <summary>
        /// Wraps an existing native address without recording it or taking ownership; a zero
        /// address gives null.
        /// </summary>
        internal static BFilePanel __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new Fentato.Storage.BFilePanel((native.ToPointer()), skipVTables);
        }

        /// <summary>
        /// Reuses a live mapped wrapper if there is one; otherwise builds a non-owning wrapper and
        /// maps it only when saveInstance is true, so repeated calls with false give distinct
        /// wrappers.
        /// </summary>
        internal static BFilePanel __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out BFilePanel managed))
                return managed;
            managed = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, managed);
            return managed;
        }

        /// <summary>
        /// Used by the vtable thunks: native code must only reach wrappers that were recorded,
        /// otherwise this throws. Owning wrappers get SetupVTables again, which acts only if their
        /// tables are still transient.
        /// </summary>
        internal static BFilePanel __GetInstance(global::System.IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out BFilePanel managed))
                throw new global::System.Exception("No managed instance was found");

            var __dynamicCast = (BFilePanel) (managed);
            if (__dynamicCast.__ownsNativeInstance)
                __dynamicCast.SetupVTables();
            return __dynamicCast;
        }

        /// <summary>
        /// Builds an owning wrapper from a struct value by copying it into fresh native memory.
        /// </summary>
        internal static BFilePanel __CreateInstance(BFilePanel.__Internal native, bool skipVTables = false)
        {
            return new Fentato.Storage.BFilePanel(native, skipVTables);
        }

        /// <summary>
        /// Allocates new memory and runs the native copy constructor from the address of the local
        /// copy, so the result is a separate native object rather than a raw byte copy.
        /// </summary>
        private static void* __CopyValue(BFilePanel.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BFilePanel.__Internal));
            global::Fentato.Storage.BFilePanel.__Internal.cctor(ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }

        /// <summary>
        /// The copied memory belongs to this wrapper, so it is freed on Dispose, and it is mapped
        /// so callbacks can find it.
        /// </summary>
        private BFilePanel(global::Fentato.Storage.BFilePanel.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Borrowing constructor: ownership stays false and nothing is recorded in the map. A null
        /// pointer leaves __Instance at zero, which makes Dispose a no-op.
        /// </summary>
        protected BFilePanel(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Every argument is optional; null target, directory, message or refFilter become null
        /// native pointers.
        /// </summary>
        public BFilePanel(global::Fentato.Storage.FilePanelMode mode = FilePanelMode.OpenPanel, global::Fentato.App.BMessenger target =  default(global::Fentato.App.BMessenger), global::Fentato.Storage.EntryRef directory =  default(global::Fentato.Storage.EntryRef), uint nodeFlavors = 0U, bool allowMultipleSelection = true, global::Fentato.App.BMessage message =  default(global::Fentato.App.BMessage), global::Fentato.Storage.BRefFilter refFilter =  default(global::Fentato.Storage.BRefFilter), bool modal = false, bool hideWhenDone = true)
        {
            // Memory is allocated and the mapping recorded before the native constructor runs, so
            // the address is known and findable from the first native call.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BFilePanel.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            var __arg1 = ReferenceEquals(target, null) ? global::System.IntPtr.Zero : target.__Instance;
            var __arg2 = ReferenceEquals(directory, null) ? global::System.IntPtr.Zero : directory.__Instance;
            var __arg5 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __arg6 = ReferenceEquals(refFilter, null) ? global::System.IntPtr.Zero : refFilter.__Instance;
            __Internal.ctor((__Instance), mode, __arg1, __arg2, nodeFlavors, allowMultipleSelection, __arg5, __arg6, modal, hideWhenDone);
            // For the exact BFilePanel type only the destructor thunk is installed; a subclass
            // gets all four thunks so its overrides of WasHidden, SelectionChanged and SendMessage
            // are reached from native code.
            SetupVTables(GetType().FullName == "Fentato.Storage.BFilePanel");
        }

        /// <summary>
        /// Copy constructor: _0 must be non-null since the native side takes a reference; the copy
        /// is a new owned native object mapped to this wrapper.
        /// </summary>
        public BFilePanel(global::Fentato.Storage.BFilePanel _0)
        {
            if (ReferenceEquals(_0, null))
                throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = _0.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BFilePanel.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Storage.BFilePanel.__Internal.cctor((__Instance), __arg0);
            SetupVTables(GetType().FullName == "Fentato.Storage.BFilePanel");
        }

        /// <summary>
        /// Finalizer path: same cleanup as Dispose but with disposing false; it still frees owned
        /// memory.
        /// </summary>
        ~BFilePanel()
        {
            Dispose(false, __ownsNativeInstance);
        }

        /// <summary>
        /// SuppressFinalize after cleanup avoids a second pass; __Instance is already zero, so the
        /// finalizer would return early anyway.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true, __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Idempotent: after the first call __Instance is zero and later calls return at once.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            {
                if (__Instance == global::System.IntPtr.Zero)
                    return;
                // The mapping is removed first so no thunk can resolve this address while it is
                // being destroyed.
                NativeToManagedMap.TryRemove(__Instance, out _);
                *(void**)(__Instance + 0) = __VTables.Tables[0].ToPointer();
                // The original table was just restored, so slot 0 here reaches native destructor
                // code rather than the managed thunk, which avoids calling back into this method.
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Action___IntPtr>(0, 0)(__Instance);
                // Borrowed native memory is never freed here; only memory this wrapper allocated
                // or copied.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Clearing the pointer marks the wrapper as disposed for every later call.
                __Instance = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Holds one process-wide pair of cloned vtables shared by every BFilePanel, plus the
        /// function pointers of the four managed hooks.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Volatile so the unlocked first check in SetupVTables sees the flag only after the
            /// tables were published.
            /// </summary>
            private static volatile bool initialized;

            private static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            /// <summary>
            /// Index 0 destructor, 1 WasHidden, 2 SelectionChanged, 3 SendMessage; written into
            /// managed table slots 1 to 4 in that order.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks = new System.IntPtr[4];

            private static global::CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Keeps the cloned table memory referenced for the life of the process so the tables
            /// installed in objects stay valid.
            /// </summary>
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// The delegates live in static fields because a function pointer from
            /// GetFunctionPointerForDelegate is valid only while its delegate is alive.
            /// </summary>
            static VTableLoader()
            {
                global::Fentato.Storage.BFilePanel._dtorDelegateInstance += _dtorDelegateHook;
                global::Fentato.Storage.BFilePanel._WasHiddenDelegateInstance += _WasHiddenDelegateHook;
                global::Fentato.Storage.BFilePanel._SelectionChangedDelegateInstance += _SelectionChangedDelegateHook;
                global::Fentato.Storage.BFilePanel._SendMessageDelegateInstance += _SendMessageDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Storage.BFilePanel._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Storage.BFilePanel._WasHiddenDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Storage.BFilePanel._SelectionChangedDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Storage.BFilePanel._SendMessageDelegateInstance);
            }

            /// <summary>
            /// Double-checked locking: tables are cloned once, under the lock, from whichever
            /// instance arrives first; later calls only write a table pointer.
            /// </summary>
            public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The first instance ever set up supplies the native vtable that every
                            // managed copy is cloned from.
                            VTables.Tables = new global::System.IntPtr[] { new global::System.IntPtr(*(void**)(instance + 0)) };
                            VTables.Methods = new global::System.Delegate[1][]{
                                new System.Delegate[15]};
                            // The destructor-only table replaces just slot 1, so other virtual
                            // calls stay fully native.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 15, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            // The full table replaces slots 1 to 4 with the hooks.
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 15, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            initialized = true;
                        }
                    }
                }
                // Writes the chosen managed table into the object's vtable word at offset 0, so
                // later native virtual calls on this object go through it.
                if (destructorOnly)
                    *(void**)(instance + 0) = ManagedVTablesDtorOnly[0];
                else
                    *(void**)(instance + 0) = ManagedVTables[0];

                return VTables;
            }
        }

        /// <summary>
        /// When nothing has been assigned yet, the object's current vtable pointer is read lazily
        /// and used as the table.
        /// </summary>
        internal virtual CppSharp.Runtime.VTables __VTables {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[] { new global::System.IntPtr(*(void**)(__Instance + 0)) };
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Installs managed tables only while the current tables are transient, so repeated calls
        /// don't redo the work.
        /// </summary>
        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = BFilePanel.VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        protected global::CppSharp.Runtime.VTables __vtables;

        /// <summary>
        /// Reached when native code destroys the object through the managed table; it runs the full
        /// Dispose, which restores the native table and calls the native destructor.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            (__target).Dispose(true, true);
        }

        private static global::Fentato.Storage.Delegates.Action___IntPtr _dtorDelegateInstance;

        public void Show()
        {
            __Internal.Show(__Instance);
        }

        public void Hide()
        {
            __Internal.Hide(__Instance);
        }

        public bool IsShowing()
        {
            var __ret = __Internal.IsShowing(__Instance);
            return __ret;
        }

        private static void _WasHiddenDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            (__target).WasHidden();
        }

        private static global::Fentato.Storage.Delegates.Action___IntPtr _WasHiddenDelegateInstance;
        /// <summary>
        /// Calls slot 2 of __VTables, the native table captured before patching, so this base call
        /// runs native code rather than looping back into the hook.
        /// </summary>
        public virtual void WasHidden()
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Action___IntPtr>(0, 2);
            __slot(__Instance);
        }

        /// <summary>
        /// Native SelectionChanged notifications arrive here via slot 3 of the managed table and
        /// dispatch to the possibly overridden method.
        /// </summary>
        private static void _SelectionChangedDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            (__target).SelectionChanged();
        }

        private static global::Fentato.Storage.Delegates.Action___IntPtr _SelectionChangedDelegateInstance;
        /// <summary>
        /// Slot 3 of the native table; a subclass override can call base to keep native behaviour.
        /// </summary>
        public virtual void SelectionChanged()
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Action___IntPtr>(0, 3);
            __slot(__Instance);
        }

        /// <summary>
        /// The returned window wrapper is recorded in the map, so repeated calls give the same
        /// wrapper while it is alive; a null pointer gives null.
        /// </summary>
        public global::Fentato.Interface.BWindow Window()
        {
            var __ret = __Internal.Window(__Instance);
            global::Fentato.Interface.BWindow __result0 = global::Fentato.Interface.BWindow.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Wraps both native pointers without recording them, then dispatches to the virtual
        /// SendMessage so subclasses can intercept outgoing messages.
        /// </summary>
        private static void _SendMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr target, global::System.IntPtr message)
        {
            var __target = __GetInstance(__instance);
            global::Fentato.App.BMessenger __result0 = global::Fentato.App.BMessenger.__GetOrCreateInstance(target, false);
            global::Fentato.App.BMessage __result1 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            (__target).SendMessage(__result0, __result1);
        }

        private static global::Fentato.Storage.Delegates.Action___IntPtr___IntPtr___IntPtr _SendMessageDelegateInstance;
        /// <summary>
        /// Base implementation forwards to native slot 4; null target or message become null
        /// pointers.
        /// </summary>
        public virtual void SendMessage(Fentato.App.BMessenger target, Fentato.App.BMessage message)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Action___IntPtr___IntPtr___IntPtr>(0, 4);
            var __arg0 = ReferenceEquals(target, null) ? global::System.IntPtr.Zero : target.__Instance;
            var __arg1 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            __slot(__Instance, __arg0, __arg1);
        }

        /// <summary>
        /// The native destructor is run on the returned temporary struct once the wrapper has been
        /// created from it.
        /// </summary>
        public Fentato.App.BMessenger Messenger()
        {
            var __ret = __Internal.Messenger(__Instance);
            var __result0 = Fentato.App.BMessenger.__CreateInstance(__ret);
            global::Fentato.App.BMessenger.__Internal.dtor(new global::System.IntPtr(&__ret));
            return __result0;
        }

        /// <summary>
        /// Mapped like Window(), so the same filter pointer gives back the same wrapper while it is
        /// alive.
        /// </summary>
        public global::Fentato.Storage.BRefFilter RefFilter()
        {
            var __ret = __Internal.RefFilter(__Instance);
            global::Fentato.Storage.BRefFilter __result0 = global::Fentato.Storage.BRefFilter.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        public global::Fentato.Storage.FilePanelMode PanelMode()
        {
            var __ret = __Internal.PanelMode(__Instance);
            return __ret;
        }

        /// <summary>
        /// Null throws, since the native call takes the messenger by value and needs a real object
        /// to copy from.
        /// </summary>
        public void SetTarget(Fentato.App.BMessenger target)
        {
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg0 = target.__Instance;
            // The messenger's native memory is dereferenced and passed as a struct value, so the
            // native side receives a copy.
            __Internal.SetTarget((__Instance), *(global::Fentato.App.BMessenger.__Internal*) __arg0);
        }

        /// <summary>
        /// Null message is passed as a null pointer rather than rejected.
        /// </summary>
        public void SetMessage(Fentato.App.BMessage message)
        {
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            __Internal.SetMessage((__Instance), __arg0);
        }

        public void SetRefFilter(global::Fentato.Storage.BRefFilter filter)
        {
            var __arg0 = ReferenceEquals(filter, null) ? global::System.IntPtr.Zero : filter.__Instance;
            __Internal.SetRefFilter((__Instance), __arg0);
        }

        public void SetSaveText(string text)
        {
            __Internal.SetSaveText((__Instance), text);
        }

        public void SetButtonLabel(Fentato.Storage.FilePanelButton button, string label)
        {
            __Internal.SetButtonLabel((__Instance), button, label);
        }

        public void SetNodeFlavors(uint flavors)
        {
            __Internal.SetNodeFlavors((__Instance), flavors);
        }

        /// <summary>
        /// Each SetPanelDirectory overload passes a null pointer for a null argument; the string
        /// overload marshals to UTF-8.
        /// </summary>
        public void SetPanelDirectory(Fentato.Storage.BEntry newDirectory)
        {
            var __arg0 = ReferenceEquals(newDirectory, null) ? global::System.IntPtr.Zero : newDirectory.__Instance;
            __Internal.SetPanelDirectory((__Instance), __arg0);
        }

        public void SetPanelDirectory(Fentato.Storage.BDirectory newDirectory)
        {
            var __arg0 = ReferenceEquals(newDirectory, null) ? global::System.IntPtr.Zero : newDirectory.__Instance;
            __Internal.SetPanelDirectory_1((__Instance), __arg0);
        }

        public void SetPanelDirectory(Fentato.Storage.EntryRef newDirectory)
        {
            var __arg0 = ReferenceEquals(newDirectory, null) ? global::System.IntPtr.Zero : newDirectory.__Instance;
            __Internal.SetPanelDirectory_2((__Instance), __arg0);
        }

        public void SetPanelDirectory(string newDirectory)
        {
            __Internal.SetPanelDirectory((__Instance), newDirectory);
        }

        public void GetPanelDirectory(Fentato.Storage.EntryRef @ref)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            __Internal.GetPanelDirectory((__Instance), __arg0);
        }

        public void SetHideWhenDone(bool hideWhenDone)
        {
            __Internal.SetHideWhenDone((__Instance), hideWhenDone);
        }

        public bool HidesWhenDone()
        {
            var __ret = __Internal.HidesWhenDone(__Instance);
            return __ret;
        }

        public void Refresh()
        {
            __Internal.Refresh((__Instance));
        }

        public void Rewind()
        {
            __Internal.Rewind((__Instance));
        }

        public int GetNextSelectedRef(Fentato.Storage.EntryRef @ref)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __ret = __Internal.GetNextSelectedRef((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// Each conversion from a mode builds a new owned native panel with all other defaults,
        /// which must be disposed like any other.
        /// </summary>
        public static implicit operator BFilePanel(global::Fentato.Storage.FilePanelMode mode)
        {
            return new Fentato.Storage.BFilePanel(mode);
        }
    }

    /// <summary>
    /// Wrapper for native BRefFilter objects whose managed type is not known; it forwards Filter to
    /// the native table.
    /// </summary>
    public unsafe class BRefFilterInternal : global::Fentato.Storage.BRefFilter, System.IDisposable
    {
        /// <summary>
        /// Unlike BFilePanel, the copy is a plain struct assignment into new memory; no native copy
        /// constructor runs.
        /// </summary>
        private static void* __CopyValue(BRefFilter.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BRefFilter.__Internal));
            *(global::Fentato.Storage.BRefFilter.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The copy belongs to this wrapper and is mapped through BRefFilter's own table, so
        /// lookups return this object.
        /// </summary>
        internal BRefFilterInternal(global::Fentato.Storage.BRefFilter.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            BRefFilter.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Borrowing form: passes the pointer to the base without taking ownership.
        /// </summary>
        internal BRefFilterInternal(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
        }

        /// <summary>
        /// Calls slot 2 of the native table directly; null arguments become null pointers and the
        /// boolean result is returned unchanged.
        /// </summary>
        public override bool Filter(Fentato.Storage.EntryRef @ref, Fentato.Storage.BNode node, Fentato.Storage.StatBeos stat, string mimeType)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Func_bool___IntPtr___IntPtr___IntPtr___IntPtr_string8>(0, 2);
            var __arg1 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __arg2 = ReferenceEquals(node, null) ? global::System.IntPtr.Zero : node.__Instance;
            var __arg3 = ReferenceEquals(stat, null) ? global::System.IntPtr.Zero : stat.__Instance;
            var __ret = __slot(__Instance, __arg1, __arg2, __arg3, mimeType);
            return __ret;
        }
    }
}
