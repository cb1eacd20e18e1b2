/*
 * Wraps a native window object for managed code. __Internal mirrors the native object's memory,
 * the nested ctor entries run the native constructors in place, and a map from native address to
 * managed object lets callbacks find their wrapper. Native-to-managed calls go through
 * VTableLoader: it builds two shared copies of the native virtual table, one with only the
 * destructor slot redirected and one with every hooked slot pointing at a static hook, and each
 * hook finds the wrapper with __GetInstance and calls its virtual method. Managed-to-native calls
 * go the other way, through __VTables, which keeps the native table. A constructor allocates,
 * records the mapping, runs the native constructor and installs a table; Dispose removes the
 * mapping, restores the native table, calls the destructor and frees the memory.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Interface
    {
        /// <summary>
        /// Managed wrapper over a native window: a looper with its own thread that owns a view
        /// hierarchy and is shown on screen. Native virtual calls reach the overrides of a subclass
        /// through the managed vtable installed in SetupVTables.
        /// </summary>
        public unsafe partial class BWindow : Fentato.App.BLooper, global::System.IDisposable
        {
            /// <summary>
            /// Mirror of the native object's memory layout: the BLooper part, then the window's
            /// own fields. BAlert repeats these fields ahead of its own.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 504)]
            public unsafe partial struct __Internal
            {
                /// <summary>
                /// The object's first word is its virtual table pointer. SetupVTables overwrites it
                /// with a managed copy, and Dispose writes the native one back before destroying
                /// the object.
                /// </summary>
                internal global::System.IntPtr vptr_BArchivable;
                internal int fArchivingToken;
                internal uint _reserved;
                internal int fToken;
                internal global::System.IntPtr fName;
                internal global::System.IntPtr fLooper;
                internal global::System.IntPtr fNextHandler;
                internal global::System.IntPtr fFilters;
                internal global::System.IntPtr fObserverList;
                /// <summary>
                /// Every field is read at its offset, so the order and sizes here must match the
                /// native object exactly; the reserved buffers hold space that resizing or removing
                /// would shift for every field after them.
                /// </summary>
                internal fixed uint _reserved1[3];
                internal global::System.IntPtr fDirectTarget;
                internal global::System.IntPtr fLastMessage;
                internal int fMsgPort;
                internal int fAtomicCount;
                internal int fLockSem;
                internal int fOwnerCount;
                internal int fOwner;
                internal int fThread;
                internal ulong fCachedStack;
                internal int fInitPriority;
                internal global::System.IntPtr fPreferred;
                /// <summary>
                /// fHandlers is held by value, not as a pointer, so the whole list struct takes
                /// space here and shapes the offsets of the fields that follow.
                /// </summary>
                internal global::Fentato.Support.BList.__Internal fHandlers;
                internal global::System.IntPtr fCommonFilters;
                /// <summary>
                /// Single-byte flags stay bytes here, matching one-byte native flags; widening one
                /// to a managed bool of another size would shift the layout.
                /// </summary>
                internal byte fTerminating;
                internal byte fRunCalled;
                internal byte fOwnsPort;
                internal fixed uint _reserved2[11];
                internal global::System.IntPtr fTitle;
                internal int _unused0;
                internal byte fInTransaction;
                internal byte fActive;
                internal short fShowLevel;
                internal uint fFlags;
                /// <summary>
                /// Pointer fields hold raw native addresses; a wrapper for one is obtained through
                /// a __GetOrCreateInstance call, as the hooks below do for their arguments.
                /// </summary>
                internal global::System.IntPtr fTopView;
                internal global::System.IntPtr fFocus;
                internal global::System.IntPtr fLastMouseMovedView;
                internal uint _unused1;
                internal global::System.IntPtr fKeyMenuBar;
                internal global::System.IntPtr fDefaultButton;
                internal global::Fentato.Support.BList.__Internal fShortcuts;
                internal int fTopViewToken;
                internal byte fUpdateRequested;
                internal byte fOffscreen;
                internal byte fIsFilePanel;
                internal byte _unused4;
                internal long fPulseRate;
                internal byte _unused5;
                internal byte fMinimized;
                internal byte fNoQuitShortcut;
                internal byte _unused6;
                internal int fMenuSem;
                internal float fMaxZoomHeight;
                internal float fMaxZoomWidth;
                internal float fMinHeight;
                internal float fMinWidth;
                internal float fMaxHeight;
                internal float fMaxWidth;
                /// <summary>
                /// The frame rectangle is embedded by value, as in the native layout, so its size
                /// counts towards every later offset.
                /// </summary>
                internal global::Fentato.Interface.BRect.__Internal fFrame;
                /// <summary>
                /// Enum fields take their underlying size, which has to match the native enum's
                /// size for the fields after them to line up.
                /// </summary>
                internal global::Fentato.Interface.WindowLook fLook;
                internal global::Fentato.Interface.WindowFeel fFeel;
                internal int fLastViewToken;
                internal global::System.IntPtr fLink;
                internal global::System.IntPtr fPulseRunner;
                internal global::Fentato.Interface.BRect.__Internal fPreviousFrame;
                /// <summary>
                /// Trailing reserved words; with Size = 504 the struct is at least 504 bytes, and
                /// that sizeof is what the public constructors allocate.
                /// </summary>
                internal fixed uint _reserved3[9];

                /// <summary>
                /// The native constructor runs in place on memory the caller has already allocated;
                /// it does not allocate the object itself. The title is marshalled as UTF-8, and
                /// the frame goes as the pointer to its native rectangle. The entry point is the
                /// library's exact symbol name, so it must match it character for character.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BWindowC2E5BRectPKc11window_look11window_feeljj")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string title, global::Fentato.Interface.WindowLook look, global::Fentato.Interface.WindowFeel feel, uint flags, uint workspace);

                /// <summary>
                /// Builds the window from an archived message, in place like the other constructor;
                /// the managed caller passes a zero pointer for a null archive.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BWindowC2EP8BMessage")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);
            }

            /// <summary>
            /// Static delegate fields keep every hook delegate reachable for the life of the
            /// process; the function pointers taken from them in VTableLoader stay valid only while
            /// these delegates are not collected.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;
            private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;
            private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;
            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;
            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;
            private static global::Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;
            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;
            private static global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;
            private static global::Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr _DispatchMessageDelegateInstance;
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr _RunDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr _QuitDelegateInstance;
            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr _QuitRequestedDelegateInstance;
            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _AddCommonFilterDelegateInstance;
            private static global::Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveCommonFilterDelegateInstance;
            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetCommonFilterListDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr_uint_uint _WorkspacesChangedDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr_int_bool _WorkspaceActivatedDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _MinimizeDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_float_float _ZoomDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_Fentato_Interface_color_space _ScreenChangedDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr _MenusBeginningDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr _MenusEndedDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr _ShowDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr _HideDelegateInstance;
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;

            /// <summary>
            /// Makes a new wrapper for a native address without looking in or adding to the map, so
            /// two calls give two wrappers; a zero address gives null. skipVTables true leaves the
            /// object's table as it is.
            /// </summary>
            internal static new Fentato.Interface.BWindow __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new Fentato.Interface.BWindow(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Returns the recorded wrapper for this address when there is one. Otherwise it builds
            /// a new one and records it only if saveInstance is set, so with saveInstance false a
            /// later call for the same address builds yet another wrapper.
            /// </summary>
            internal static new Fentato.Interface.BWindow __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                global::Fentato.Support.BArchivable __result0;
                if (Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                    return (Fentato.Interface.BWindow) __result0;
                var __object = Fentato.Interface.BWindow.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, __object);
                return __object;
            }

            /// <summary>
            /// Every hook calls this, so the address must already be mapped, as the public
            /// constructors arrange before the native constructor runs; an unmapped address throws.
            /// For a wrapper that owns its native object it calls SetupVTables with its default,
            /// the full table, and that call changes nothing unless __VTables is transient.
            /// </summary>
            internal static new Fentato.Interface.BWindow __GetInstance(global::System.IntPtr native)
            {
                global::Fentato.Support.BArchivable __result0;
                if (!Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                    throw new global::System.Exception("No managed instance was found");
                var __object = (Fentato.Interface.BWindow) __result0;
                if (__object.__ownsNativeInstance)
                    __object.SetupVTables();
                return __object;
            }

            /// <summary>
            /// Wraps an existing native object. A null pointer returns at once, which the public
            /// constructors rely on: they allocate and set up the object themselves after this base
            /// call. A wrapped existing object gets SetupVTables(true), only its destructor slot
            /// redirected, so native virtual calls on it still run native code, not managed
            /// overrides.
            /// </summary>
            protected BWindow(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
                if (native == null)
                    return;
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// A window with an empty frame and no title, for subclasses that declare no
            /// constructor of their own.
            /// </summary>
            public BWindow()
                : this(new Fentato.Interface.BRect(), null, Fentato.Interface.WindowLook.TitledWindowLook, Fentato.Interface.WindowFeel.NormalWindowFeel, 0)
            {
            }

            /// <summary>
            /// The mapping is recorded before the native constructor runs, because that constructor
            /// may already call virtuals that reach the hooks through __GetInstance. The frame is
            /// copied by the native constructor.
            /// </summary>
            public BWindow(Fentato.Interface.BRect frame, string title, Fentato.Interface.WindowLook look, Fentato.Interface.WindowFeel feel, uint flags, uint workspace = 0)
                : this((void*) null)
            {
                if (ReferenceEquals(frame, null))
                    throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
                // The managed side allocates the native object's memory itself, sizeof(__Internal)
                // bytes, and marks it owned, so Dispose frees that memory after the native
                // destructor.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BWindow.__Internal));
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance), frame.__Instance, title, look, feel, flags, workspace);
                // An exact BWindow has no managed overrides, so only the destructor slot is
                // redirected. A subclass gets the full table so that native virtual calls reach
                // its overrides.
                SetupVTables(GetType().FullName == "Fentato.Interface.BWindow");
            }

            /// <summary>
            /// Same order as the frame constructor: allocate, record the mapping so virtual calls
            /// from the native constructor can find this wrapper, run the constructor, install the
            /// table.
            /// </summary>
            public BWindow(Fentato.App.BMessage archive)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BWindow.__Internal));
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                // A null archive reaches the native constructor as a zero pointer.
                var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
                __Internal.ctor((__Instance), __arg0);
                SetupVTables(GetType().FullName == "Fentato.Interface.BWindow");
            }

            /// <summary>
            /// The finalizer passes false for disposing and runs the native destructor only when
            /// this wrapper owns the native object; a wrapper over an object made elsewhere leaves
            /// that object alone.
            /// </summary>
            ~BWindow()
            {
                Dispose(false, __ownsNativeInstance);
            }

            /// <summary>
            /// A second call finds __Instance zero and returns at once. Both the finalizer and the
            /// destructor hook end up here.
            /// </summary>
            protected internal override void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                global::System.WeakReference<Fentato.Support.BArchivable> __dummy;
                // Removing the mapping first means the address, which may be reused once the
                // memory is freed, no longer resolves to this wrapper.
                Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out __dummy);
                // The native table goes back before the destructor call, so that call reaches the
                // native destructor in slot 0 and not the managed dtor thunk.
                ((global::Fentato.Interface.BWindow.__Internal*) __Instance)->vptr_BArchivable = __VTables.Tables[0];
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
                // Memory is freed only when a public constructor allocated it with AllocHGlobal; a
                // wrapper over an object made elsewhere never frees it.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Zeroing __Instance is what makes any later Dispose call return at once.
                __Instance = IntPtr.Zero;
            }


            /// <summary>
            /// Calls slot 33 of the native table kept in __VTables, not the managed copy in the
            /// object, so an override that calls base.FrameMoved reaches the native code instead of
            /// coming back through the thunk into itself. A null point passes a zero pointer.
            /// </summary>
            public virtual void FrameMoved(Fentato.Interface.BPoint newPosition)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 33)(__Instance, ReferenceEquals(newPosition, null) ? global::System.IntPtr.Zero : newPosition.__Instance);
            }

            /// <summary>
            /// Slot 34. Each of these wrappers calls the slot that VTableLoader points at the
            /// matching hook, so a wrapper and its hook must keep the same number.
            /// </summary>
            public virtual void WorkspacesChanged(uint oldWorkspaces, uint newWorkspaces)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_uint_uint>(0, 34)(__Instance, oldWorkspaces, newWorkspaces);
            }

            /// <summary>
            /// Slot 35; the workspace number and state are passed through unchanged.
            /// </summary>
            public virtual void WorkspaceActivated(int workspace, bool state)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_int_bool>(0, 35)(__Instance, workspace, state);
            }

            /// <summary>
            /// Slot 36; width and height go to the native method as floats, as the delegate type
            /// declares.
            /// </summary>
            public virtual void FrameResized(float newWidth, float newHeight)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_float_float>(0, 36)(__Instance, newWidth, newHeight);
            }

            /// <summary>
            /// Slot 37; the flag travels through the delegate type of the Interface namespace.
            /// </summary>
            public virtual void Minimize(bool minimize)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 37)(__Instance, minimize);
            }

            /// <summary>
            /// Slot 38; a null origin passes a zero pointer, with width and height unchanged.
            /// </summary>
            public virtual void Zoom(Fentato.Interface.BPoint origin, float width, float height)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_float_float>(0, 38)(__Instance, ReferenceEquals(origin, null) ? global::System.IntPtr.Zero : origin.__Instance, width, height);
            }

            /// <summary>
            /// Slot 39; the rectangle is passed as the pointer to its native rectangle, a null one
            /// as a zero pointer, and the colour space by value.
            /// </summary>
            public virtual void ScreenChanged(Fentato.Interface.BRect screenSize, Fentato.Interface.ColorSpace depth)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_Fentato_Interface_color_space>(0, 39)(__Instance, ReferenceEquals(screenSize, null) ? global::System.IntPtr.Zero : screenSize.__Instance, depth);
            }

            /// <summary>
            /// Slot 40; MenusEnded below uses slot 41, so the pair keeps its order in the table.
            /// </summary>
            public virtual void MenusBeginning()
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 40)(__Instance);
            }

            public virtual void MenusEnded()
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 41)(__Instance);
            }

            /// <summary>
            /// Slot 42; focus is passed through unchanged.
            /// </summary>
            public virtual void WindowActivated(bool focus)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 42)(__Instance, focus);
            }

            /// <summary>
            /// Slot 43. A subclass that overrides Show and calls base.Show runs the native Show
            /// from here.
            /// </summary>
            public virtual void Show()
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 43)(__Instance);
            }

            /// <summary>
            /// Slot 44, next to Show at 43.
            /// </summary>
            public virtual void Hide()
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 44)(__Instance);
            }

            /// <summary>
            /// Slot 45, the last hooked slot; a null layout passes a zero pointer.
            /// </summary>
            public virtual void SetLayout(Fentato.Interface.BLayout layout)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 45)(__Instance, ReferenceEquals(layout, null) ? global::System.IntPtr.Zero : layout.__Instance);
            }

            /// <summary>
            /// Reached when native code destroys the object through its table. Dispose restores the
            /// native table before calling the destructor, so that call does not come back here.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.Dispose(true, true);
            }

            /// <summary>
            /// Wrappers for incoming pointers are made with saveInstance false and skipVTables
            /// true: unless the address is already mapped, each call builds a new unrecorded
            /// wrapper and leaves the argument's table untouched.
            /// </summary>
            private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data, bool deep)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                return __target.Archive(Fentato.App.BMessage.__GetOrCreateInstance(data, false, true), deep);
            }

            /// <summary>
            /// Perform's code and pointer pass through unchanged, and its int result goes back to
            /// the native caller.
            /// </summary>
            private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                return __target.Perform(d, arg);
            }

            private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                return __target.AllUnarchived(Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true));
            }

            private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                return __target.AllArchived(Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true));
            }

            /// <summary>
            /// The route by which native messages reach a managed subclass's MessageReceived
            /// override; the message wrapper follows the same rules as in the archive hook.
            /// </summary>
            private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.MessageReceived(Fentato.App.BMessage.__GetOrCreateInstance(message, false, true));
            }

            private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.SetNextHandler(Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true));
            }

            private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.AddFilter(Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true));
            }

            private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                return __target.RemoveFilter(Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true));
            }

            private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.SetFilterList(Fentato.Support.BList.__GetOrCreateInstance(filters, false, true));
            }

            /// <summary>
            /// The property name arrives as UTF-8 and is marshalled to a managed string. The
            /// managed result goes back as its native pointer, and a null result as a zero pointer.
            /// </summary>
            private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int form, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string property)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                var __ret = __target.ResolveSpecifier(Fentato.App.BMessage.__GetOrCreateInstance(message, false, true), index, Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true), form, property);
                return ReferenceEquals(__ret, null) ? global::System.IntPtr.Zero : __ret.__Instance;
            }

            private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                return __target.GetSupportedSuites(Fentato.App.BMessage.__GetOrCreateInstance(data, false, true));
            }

            private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.SendNotices(what, Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true));
            }

            /// <summary>
            /// Both the message and the handler are wrapped before dispatch, each unrecorded unless
            /// already mapped.
            /// </summary>
            private static void _DispatchMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr handler)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.DispatchMessage(Fentato.App.BMessage.__GetOrCreateInstance(message, false, true), Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true));
            }

            /// <summary>
            /// Run's result is returned to the native caller as is.
            /// </summary>
            private static int _RunDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                return __target.Run();
            }

            private static void _QuitDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.Quit();
            }

            /// <summary>
            /// The bool from QuitRequested goes back to native code through the one-byte
            /// marshalling of the delegate type.
            /// </summary>
            private static bool _QuitRequestedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                return __target.QuitRequested();
            }

            private static void _AddCommonFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.AddCommonFilter(Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true));
            }

            private static bool _RemoveCommonFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                return __target.RemoveCommonFilter(Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true));
            }

            private static void _SetCommonFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.SetCommonFilterList(Fentato.Support.BList.__GetOrCreateInstance(filters, false, true));
            }

            /// <summary>
            /// The point wrapper passes false for skipVTables, unlike the message, handler and
            /// filter wrappers above.
            /// </summary>
            private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newPosition)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.FrameMoved(Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition, false, false));
            }

            private static void _WorkspacesChangedDelegateHook(global::System.IntPtr __instance, uint oldWorkspaces, uint newWorkspaces)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.WorkspacesChanged(oldWorkspaces, newWorkspaces);
            }

            /// <summary>
            /// workspace and state reach the override unchanged; the same holds for the size and
            /// flag hooks that follow.
            /// </summary>
            private static void _WorkspaceActivatedDelegateHook(global::System.IntPtr __instance, int workspace, bool state)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.WorkspaceActivated(workspace, state);
            }

            private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float newWidth, float newHeight)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.FrameResized(newWidth, newHeight);
            }

            private static void _MinimizeDelegateHook(global::System.IntPtr __instance, bool minimize)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.Minimize(minimize);
            }

            private static void _ZoomDelegateHook(global::System.IntPtr __instance, global::System.IntPtr origin, float width, float height)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.Zoom(Fentato.Interface.BPoint.__GetOrCreateInstance(origin, false, false), width, height);
            }

            /// <summary>
            /// The screen rectangle is wrapped with skipVTables false, as the point wrappers are,
            /// and the colour space passes by value.
            /// </summary>
            private static void _ScreenChangedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr screenSize, Fentato.Interface.ColorSpace depth)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.ScreenChanged(Fentato.Interface.BRect.__GetOrCreateInstance(screenSize, false, false), depth);
            }

            private static void _MenusBeginningDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.MenusBeginning();
            }

            private static void _MenusEndedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.MenusEnded();
            }

            private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool focus)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.WindowActivated(focus);
            }

            /// <summary>
            /// A subclass's Show override is reached only through this hook, which the full table
            /// holds at slot 43.
            /// </summary>
            private static void _ShowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.Show();
            }

            private static void _HideDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.Hide();
            }

            /// <summary>
            /// The layout wrapper, as the point and rectangle wrappers, passes false for
            /// skipVTables.
            /// </summary>
            private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
            {
                var __target = Fentato.Interface.BWindow.__GetInstance(__instance);
                __target.SetLayout(Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false, false));
            }

            /// <summary>
            /// On first read, captures the pointer stored in the object's first word as table 0.
            /// SetupVTables reads this before writing the managed table, so the captured table is
            /// the native one, which the virtual wrappers and Dispose use.
            /// </summary>
            internal override unsafe global::CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*) (__Instance + 0) };
                    return __vtables;
                }

                set
                {
                    __vtables = value;
                }
            }

            /// <summary>
            /// Reading IsTransient runs the getter first, so the native table is captured before
            /// the install. What gets stored is the loader's shared VTables, whose Tables hold the
            /// native table of the first window ever set up.
            /// </summary>
            internal override unsafe void SetupVTables(bool destructorOnly = false)
            {
                if (__VTables.IsTransient)
                    __VTables = Fentato.Interface.BWindow.VTableLoader.SetupVTables(__Instance, destructorOnly);
            }

            /// <summary>
            /// Builds the managed tables once for all windows and hands the same two copies to
            /// each. Thunks lists the hooks in a fixed order, and the assignments in SetupVTables
            /// place each one at its table slot.
            /// </summary>
            internal static new class VTableLoader
            {
                /// <summary>
                /// volatile so that the unlocked check sees true only after the tables it guards
                /// are written; with the lock on ManagedVTables this forms double-checked
                /// initialisation.
                /// </summary>
                private static volatile bool initialized;
                private static readonly System.IntPtr*[] ManagedVTables = new System.IntPtr*[1];
                private static readonly System.IntPtr*[] ManagedVTablesDtorOnly = new System.IntPtr*[1];
                /// <summary>
                /// Thirty-three entries, one per hook, filled in the same order as the static
                /// constructor binds them; Thunks[0] is the destructor hook.
                /// </summary>
                private static readonly System.IntPtr[] Thunks = new System.IntPtr[33];
                private static global::CppSharp.Runtime.VTables VTables;
                /// <summary>
                /// Passed to each CloneTable call; keeping the list in a static field keeps
                /// whatever handles it receives reachable for the life of the process.
                /// </summary>
                private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                /// <summary>
                /// Runs once, before the first SetupVTables call: binds each delegate field to its
                /// hook (adding to a null delegate simply assigns it), then takes a native function
                /// pointer for each.
                /// </summary>
                static VTableLoader()
                {
                    Fentato.Interface.BWindow._dtorDelegateInstance += Fentato.Interface.BWindow._dtorDelegateHook;
                    Fentato.Interface.BWindow._ArchiveDelegateInstance += Fentato.Interface.BWindow._ArchiveDelegateHook;
                    Fentato.Interface.BWindow._PerformDelegateInstance += Fentato.Interface.BWindow._PerformDelegateHook;
                    Fentato.Interface.BWindow._AllUnarchivedDelegateInstance += Fentato.Interface.BWindow._AllUnarchivedDelegateHook;
                    Fentato.Interface.BWindow._AllArchivedDelegateInstance += Fentato.Interface.BWindow._AllArchivedDelegateHook;
                    Fentato.Interface.BWindow._MessageReceivedDelegateInstance += Fentato.Interface.BWindow._MessageReceivedDelegateHook;
                    Fentato.Interface.BWindow._SetNextHandlerDelegateInstance += Fentato.Interface.BWindow._SetNextHandlerDelegateHook;
                    Fentato.Interface.BWindow._AddFilterDelegateInstance += Fentato.Interface.BWindow._AddFilterDelegateHook;
                    Fentato.Interface.BWindow._RemoveFilterDelegateInstance += Fentato.Interface.BWindow._RemoveFilterDelegateHook;
                    Fentato.Interface.BWindow._SetFilterListDelegateInstance += Fentato.Interface.BWindow._SetFilterListDelegateHook;
                    Fentato.Interface.BWindow._ResolveSpecifierDelegateInstance += Fentato.Interface.BWindow._ResolveSpecifierDelegateHook;
                    Fentato.Interface.BWindow._GetSupportedSuitesDelegateInstance += Fentato.Interface.BWindow._GetSupportedSuitesDelegateHook;
                    Fentato.Interface.BWindow._SendNoticesDelegateInstance += Fentato.Interface.BWindow._SendNoticesDelegateHook;
                    Fentato.Interface.BWindow._DispatchMessageDelegateInstance += Fentato.Interface.BWindow._DispatchMessageDelegateHook;
                    Fentato.Interface.BWindow._RunDelegateInstance += Fentato.Interface.BWindow._RunDelegateHook;
                    Fentato.Interface.BWindow._QuitDelegateInstance += Fentato.Interface.BWindow._QuitDelegateHook;
                    Fentato.Interface.BWindow._QuitRequestedDelegateInstance += Fentato.Interface.BWindow._QuitRequestedDelegateHook;
                    Fentato.Interface.BWindow._AddCommonFilterDelegateInstance += Fentato.Interface.BWindow._AddCommonFilterDelegateHook;
                    Fentato.Interface.BWindow._RemoveCommonFilterDelegateInstance += Fentato.Interface.BWindow._RemoveCommonFilterDelegateHook;
                    Fentato.Interface.BWindow._SetCommonFilterListDelegateInstance += Fentato.Interface.BWindow._SetCommonFilterListDelegateHook;
                    Fentato.Interface.BWindow._FrameMovedDelegateInstance += Fentato.Interface.BWindow._FrameMovedDelegateHook;
                    Fentato.Interface.BWindow._WorkspacesChangedDelegateInstance += Fentato.Interface.BWindow._WorkspacesChangedDelegateHook;
                    Fentato.Interface.BWindow._WorkspaceActivatedDelegateInstance += Fentato.Interface.BWindow._WorkspaceActivatedDelegateHook;
                    Fentato.Interface.BWindow._FrameResizedDelegateInstance += Fentato.Interface.BWindow._FrameResizedDelegateHook;
                    Fentato.Interface.BWindow._MinimizeDelegateInstance += Fentato.Interface.BWindow._MinimizeDelegateHook;
                    Fentato.Interface.BWindow._ZoomDelegateInstance += Fentato.Interface.BWindow._ZoomDelegateHook;
                    Fentato.Interface.BWindow._ScreenChangedDelegateInstance += Fentato.Interface.BWindow._ScreenChangedDelegateHook;
                    Fentato.Interface.BWindow._MenusBeginningDelegateInstance += Fentato.Interface.BWindow._MenusBeginningDelegateHook;
                    Fentato.Interface.BWindow._MenusEndedDelegateInstance += Fentato.Interface.BWindow._MenusEndedDelegateHook;
                    Fentato.Interface.BWindow._WindowActivatedDelegateInstance += Fentato.Interface.BWindow._WindowActivatedDelegateHook;
                    Fentato.Interface.BWindow._ShowDelegateInstance += Fentato.Interface.BWindow._ShowDelegateHook;
                    Fentato.Interface.BWindow._HideDelegateInstance += Fentato.Interface.BWindow._HideDelegateHook;
                    Fentato.Interface.BWindow._SetLayoutDelegateInstance += Fentato.Interface.BWindow._SetLayoutDelegateHook;
                    // Thunks[i] is the i-th hook's native pointer; these are the values the cloned
                    // tables will hold.
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._dtorDelegateInstance);
                    Thunks[1] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._ArchiveDelegateInstance);
                    Thunks[2] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._PerformDelegateInstance);
                    Thunks[3] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._AllUnarchivedDelegateInstance);
                    Thunks[4] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._AllArchivedDelegateInstance);
                    Thunks[5] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._MessageReceivedDelegateInstance);
                    Thunks[6] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._SetNextHandlerDelegateInstance);
                    Thunks[7] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._AddFilterDelegateInstance);
                    Thunks[8] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._RemoveFilterDelegateInstance);
                    Thunks[9] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._SetFilterListDelegateInstance);
                    Thunks[10] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._ResolveSpecifierDelegateInstance);
                    Thunks[11] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._GetSupportedSuitesDelegateInstance);
                    Thunks[12] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._SendNoticesDelegateInstance);
                    Thunks[13] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._DispatchMessageDelegateInstance);
                    Thunks[14] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._RunDelegateInstance);
                    Thunks[15] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._QuitDelegateInstance);
                    Thunks[16] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._QuitRequestedDelegateInstance);
                    Thunks[17] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._AddCommonFilterDelegateInstance);
                    Thunks[18] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._RemoveCommonFilterDelegateInstance);
                    Thunks[19] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._SetCommonFilterListDelegateInstance);
                    Thunks[20] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._FrameMovedDelegateInstance);
                    Thunks[21] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._WorkspacesChangedDelegateInstance);
                    Thunks[22] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._WorkspaceActivatedDelegateInstance);
                    Thunks[23] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._FrameResizedDelegateInstance);
                    Thunks[24] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._MinimizeDelegateInstance);
                    Thunks[25] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._ZoomDelegateInstance);
                    Thunks[26] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._ScreenChangedDelegateInstance);
                    Thunks[27] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._MenusBeginningDelegateInstance);
                    Thunks[28] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._MenusEndedDelegateInstance);
                    Thunks[29] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._WindowActivatedDelegateInstance);
                    Thunks[30] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._ShowDelegateInstance);
                    Thunks[31] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._HideDelegateInstance);
                    Thunks[32] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BWindow._SetLayoutDelegateInstance);
                }

                /// <summary>
                /// The first call clones the native table from this instance twice, under the lock;
                /// every later call only writes one of the shared copies into the instance's first
                /// word. For an exact BWindow destructorOnly is true, so a native call to Show goes
                /// to native slot 43; a subclass gets Thunks[30] there, which calls its override.
                /// </summary>
                public static unsafe global::CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
                {
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // The native table is read from whichever instance is set up
                                // first; every later window shares it as its base table.
                                VTables.Tables = new System.IntPtr[] { *(global::System.IntPtr*) (instance + 0) };
                                VTables.Methods = new global::System.Delegate[1][];
                                // The window's table has 58 slots, as BAlert's: BLooper's 33, then
                                // the window virtuals from FrameMoved (33) to SetLayout (45).
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 58, 2);
                                // The destructor-only copy differs from the native table in slot 1
                                // alone, which goes to the destructor hook.
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 58, 2);
                                // Slots 0, 6, 15 to 17, 25 to 32 and 46 to 57 are not assigned, so
                                // they keep the entries cloned from the native table and those
                                // calls stay native.
                                ManagedVTables[0][1] = Thunks[0];
                                ManagedVTables[0][2] = Thunks[1];
                                ManagedVTables[0][3] = Thunks[2];
                                ManagedVTables[0][4] = Thunks[3];
                                ManagedVTables[0][5] = Thunks[4];
                                // Slot 7 takes Thunks[5], the MessageReceived hook, so messages
                                // delivered by native code reach a subclass override.
                                ManagedVTables[0][7] = Thunks[5];
                                ManagedVTables[0][8] = Thunks[6];
                                ManagedVTables[0][9] = Thunks[7];
                                ManagedVTables[0][10] = Thunks[8];
                                ManagedVTables[0][11] = Thunks[9];
                                ManagedVTables[0][12] = Thunks[10];
                                ManagedVTables[0][13] = Thunks[11];
                                ManagedVTables[0][14] = Thunks[12];
                                ManagedVTables[0][18] = Thunks[13];
                                ManagedVTables[0][19] = Thunks[14];
                                ManagedVTables[0][20] = Thunks[15];
                                ManagedVTables[0][21] = Thunks[16];
                                ManagedVTables[0][22] = Thunks[17];
                                ManagedVTables[0][23] = Thunks[18];
                                ManagedVTables[0][24] = Thunks[19];
                                // From here slots map one to one: slot 33 + k takes Thunks[20 +
                                // k], FrameMoved at 33 to SetLayout at 45. For k = 10, slot 43
                                // takes Thunks[30], the Show hook, matching the slot the managed
                                // Show calls.
                                ManagedVTables[0][33] = Thunks[20];
                                ManagedVTables[0][34] = Thunks[21];
                                ManagedVTables[0][35] = Thunks[22];
                                ManagedVTables[0][36] = Thunks[23];
                                ManagedVTables[0][37] = Thunks[24];
                                ManagedVTables[0][38] = Thunks[25];
                                ManagedVTables[0][39] = Thunks[26];
                                ManagedVTables[0][40] = Thunks[27];
                                ManagedVTables[0][41] = Thunks[28];
                                ManagedVTables[0][42] = Thunks[29];
                                ManagedVTables[0][43] = Thunks[30];
                                ManagedVTables[0][44] = Thunks[31];
                                ManagedVTables[0][45] = Thunks[32];
                                // Methods[0] has one entry for each of the 58 slots.
                                VTables.Methods[0] = new global::System.Delegate[58];
                                // Set last, after both tables are complete, so a thread that sees
                                // it true without the lock finds them ready.
                                initialized = true;
                            }
                        }
                    }
                    // Writes the chosen shared copy into the object's first word; the native table
                    // stays in the returned VTables, which Dispose writes back.
                    if (destructorOnly)
                        *((System.IntPtr**) instance) = ManagedVTablesDtorOnly[0];
                    else
                        *((System.IntPtr**) instance) = ManagedVTables[0];
                    return VTables;
                }
            }
        }
    }
}
