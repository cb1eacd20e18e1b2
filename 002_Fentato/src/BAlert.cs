/*
 * Wraps a native alert window object from the "be" library so managed code can create it, set its
 * text, icon, buttons and shortcuts, and run it with Go. Each managed BAlert holds a pointer to
 * unmanaged memory laid out by __Internal, and a shared native-to-managed map links that pointer
 * back to the wrapper. The public constructors allocate the block, record the mapping, run the
 * native constructor, and only then point the object's vtable at a managed copy built by
 * VTableLoader, whose slots lead to static hook methods. When native code calls a virtual through
 * that copy, the hook finds the wrapper with __GetInstance and calls the matching C# method.
 * Dispose undoes this: it drops the mapping, writes the saved native vtable pointer back,
 * optionally runs the native destructor and frees memory the wrapper owns.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Interface
    {
        public unsafe class BAlert : Fentato.Interface.BWindow, global::System.IDisposable
        {
            /// <summary>
            /// Mirrors the native object's memory field by field. Sequential layout and the fixed
            /// 608-byte size keep every offset in step with native code, so adding, removing or
            /// reordering a field shifts all later offsets and corrupts reads and writes on both
            /// sides. The constructors allocate exactly sizeof of this struct for the native
            /// object.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 608)]
            public unsafe struct __Internal
            {
                /// <summary>
                /// The first word of the object. SetupVTables overwrites it with a managed table,
                /// the __VTables getter reads it lazily, and Dispose writes the saved native table
                /// back here before destruction.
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
                /// A single uint with an explicit 12-byte size reserves 12 bytes, so the fields
                /// after it keep their native offsets. The cn, co and cp structs below do the same
                /// for 44, 36 and 4 bytes.
                /// </summary>
                [global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
                [StructLayout(LayoutKind.Sequential, Size = 12)]
                public struct cm
                {
                    public uint FixedElementField;
                }
                
                internal global::Fentato.Interface.BAlert.__Internal.cm _reserved1;
                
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
                
                internal global::Fentato.Support.BList.__Internal fHandlers;
                
                internal global::System.IntPtr fCommonFilters;
                
                internal byte fTerminating;
                
                internal byte fRunCalled;
                
                internal byte fOwnsPort;
                
                [global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
                [StructLayout(LayoutKind.Sequential, Size = 44)]
                public struct cn
                {
                    public uint FixedElementField;
                }
                
                internal global::Fentato.Interface.BAlert.__Internal.cn _reserved2;
                
                internal global::System.IntPtr fTitle;
                
                internal int _unused0;
                
                internal byte fInTransaction;
                
                internal byte fActive;
                
                internal short fShowLevel;
                
                internal uint fFlags;
                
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
                
                internal global::Fentato.Interface.BRect.__Internal fFrame;
                
                internal global::Fentato.Interface.WindowLook fLook;
                
                internal global::Fentato.Interface.WindowFeel fFeel;
                
                internal int fLastViewToken;
                
                internal global::System.IntPtr fLink;
                
                internal global::System.IntPtr fPulseRunner;
                
                internal global::Fentato.Interface.BRect.__Internal fPreviousFrame;
                
                [global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
                [StructLayout(LayoutKind.Sequential, Size = 36)]
                public struct co
                {
                    public uint FixedElementField;
                }
                
                internal global::Fentato.Interface.BAlert.__Internal.co _reserved3;
                
                internal int fAlertSem;
                
                internal int fAlertValue;
                
                internal global::System.IntPtr fIconView;
                
                internal global::System.IntPtr fTextView;
                
                internal global::System.IntPtr fButtonLayout;
                
                internal global::Std.Vector.__Internal fButtons;
                
                internal global::Std.Vector.__Internal fKeys;
                
                internal byte fType;
                
                internal byte fButtonSpacing;
                
                internal byte fButtonWidth;
                
                internal global::System.IntPtr fInvoker;
                
                [global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
                [StructLayout(LayoutKind.Sequential, Size = 4)]
                public struct cp
                {
                    public uint FixedElementField;
                }
                
                internal global::Fentato.Interface.BAlert.__Internal.cp _reserved4;
                
                /// <summary>
                /// Each extern below binds one native entry point by its exact EntryPoint symbol
                /// with cdecl; instance methods take the native object pointer first, and string
                /// parameters are converted to UTF-8 by CppSharp's UTF8Marshaller. Renaming the C#
                /// method is harmless, but a wrong EntryPoint fails with
                /// EntryPointNotFoundException on the first call, and a wrong parameter type
                /// silently passes bad data.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlertC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);
                
                /// <summary>
                /// Differs from the next overload only by lacking a spacing argument; the public
                /// constructors below choose between the two by their parameter lists.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlertC2EPKcS1_S1_S1_S1_12button_width10alert_type")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string title, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string text, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string button1, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string button2, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string button3, global::Fentato.Interface.ButtonWidth width, global::Fentato.Interface.AlertType type);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlertC2EPKcS1_S1_S1_S1_12button_width14button_spacing10alert_type")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string title, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string text, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string button1, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string button2, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string button3, global::Fentato.Interface.ButtonWidth width, global::Fentato.Interface.ButtonSpacing spacing, global::Fentato.Interface.AlertType type);
                
                /// <summary>
                /// Rebuilds an alert from an archive message; the managed constructor passes
                /// IntPtr.Zero when the message is null.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlertC2EP8BMessage")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);
                
                /// <summary>
                /// Static native factory with no instance argument; it returns a raw pointer that
                /// the managed Instantiate wraps.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlert11InstantiateEP8BMessage")]
                internal static extern global::System.IntPtr Instantiate(global::System.IntPtr data);
                
                /// <summary>
                /// The enum crosses the boundary as its underlying integer value, with no
                /// conversion on either side.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BAlert4TypeEv")]
                internal static extern global::Fentato.Interface.AlertType Type(global::System.IntPtr __instance);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlert7SetTypeE10alert_type")]
                internal static extern void SetType(global::System.IntPtr __instance, global::Fentato.Interface.AlertType type);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlert7SetIconEP7BBitmap")]
                internal static extern void SetIcon(global::System.IntPtr __instance, global::System.IntPtr bitmap);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlert7SetTextEPKc")]
                internal static extern void SetText(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string text);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlert16SetButtonSpacingE14button_spacing")]
                internal static extern void SetButtonSpacing(global::System.IntPtr __instance, global::Fentato.Interface.ButtonSpacing spacing);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlert14SetButtonWidthE12button_width")]
                internal static extern void SetButtonWidth(global::System.IntPtr __instance, global::Fentato.Interface.ButtonWidth width);
                
                /// <summary>
                /// Native shortcut keys are single signed bytes, which is why the managed wrappers
                /// convert between char and sbyte.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlert11SetShortcutEic")]
                internal static extern void SetShortcut(global::System.IntPtr __instance, int buttonIndex, sbyte key);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BAlert8ShortcutEi")]
                internal static extern sbyte Shortcut(global::System.IntPtr __instance, int buttonIndex);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlert2GoEv")]
                internal static extern int Go(global::System.IntPtr __instance);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlert2GoEP8BInvoker")]
                internal static extern int Go(global::System.IntPtr __instance, global::System.IntPtr invoker);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlert9AddButtonEPKcc")]
                internal static extern void AddButton(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label, sbyte key);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BAlert12CountButtonsEv")]
                internal static extern int CountButtons(global::System.IntPtr __instance);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BAlert8ButtonAtEi")]
                internal static extern global::System.IntPtr ButtonAt(global::System.IntPtr __instance, int index);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BAlert8TextViewEv")]
                internal static extern global::System.IntPtr TextView(global::System.IntPtr __instance);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BAlert13AlertPositionEff")]
                internal static extern void AlertPosition(global::System.IntPtr @return, float width, float height);
            }
            
            /// <summary>
            /// One static delegate field per hooked virtual, filled in VTableLoader's static
            /// constructor. Keeping them in static fields stops the garbage collector from
            /// reclaiming delegates whose function pointers sit in native vtables; losing one would
            /// crash the next native call through that slot.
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
            /// Wraps an existing native pointer; this path neither records the pointer in the map
            /// nor takes ownership. A zero pointer gives null. With skipVTables false the protected
            /// constructor installs the destructor-only table on that object.
            /// </summary>
            internal static Fentato.Interface.BAlert __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new Fentato.Interface.BAlert(native.ToPointer(), skipVTables);
            }
            
            /// <summary>
            /// Checks the shared map first so one native object keeps a single wrapper; on a miss
            /// it builds a new one and records it only when saveInstance is true, so unsaved
            /// wrappers are rebuilt on every call. The cast throws InvalidCastException if the map
            /// holds a wrapper of another type for that pointer.
            /// </summary>
            internal static new Fentato.Interface.BAlert __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                global::Fentato.Support.BArchivable __result0;
                
                if (Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                    return (Fentato.Interface.BAlert) __result0;
                var __object = Fentato.Interface.BAlert.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, __object);
                return __object;
            }
            
            /// <summary>
            /// Used by every hook: the native pointer must already be mapped, otherwise this
            /// throws. For owned objects it calls SetupVTables again, which swaps the table only
            /// while the current tables report IsTransient.
            /// </summary>
            internal static new Fentato.Interface.BAlert __GetInstance(global::System.IntPtr native)
            {
                global::Fentato.Support.BArchivable __result0;
                
                if (!Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                    throw new global::System.Exception("No managed instance was found");
                
                var __object = (Fentato.Interface.BAlert) __result0;
                if (__object.__ownsNativeInstance)
                    __object.SetupVTables();
                return __object;
            }
            
            internal static Fentato.Interface.BAlert __CreateInstance(global::Fentato.Interface.BAlert.__Internal native, bool skipVTables = false)
            {
                return new Fentato.Interface.BAlert(native, skipVTables);
            }
            
            /// <summary>
            /// Allocates a fresh unmanaged block of sizeof(__Internal) bytes and copies the struct
            /// bits into it; the returned memory must be freed by whoever keeps it, which the
            /// struct-based constructor arranges by setting __ownsNativeInstance.
            /// </summary>
            private static void* __CopyValue(global::Fentato.Interface.BAlert.__Internal native)
            {
                var ret = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BAlert.__Internal));
                *((global::Fentato.Interface.BAlert.__Internal*) ret) = native;
                return ret.ToPointer();
            }
            
            /// <summary>
            /// Wraps a private unmanaged copy of the struct, owns it so Dispose frees it, and maps
            /// it so hooks can resolve it.
            /// </summary>
            private BAlert(global::Fentato.Interface.BAlert.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            }
            
            /// <summary>
            /// Shared by every constructor. A null pointer returns at once, letting the public
            /// constructors allocate and construct the native object themselves afterwards. For a
            /// real pointer, unless skipVTables is set, it installs the destructor-only table,
            /// since it passes true.
            /// </summary>
            protected BAlert(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
                if (native == null)
                    return;
                if (!skipVTables)
                    SetupVTables(true);
            }
            
            /// <summary>
            /// Every public constructor follows one order: allocate sizeof(__Internal) bytes, mark
            /// them owned, record the mapping, run the native constructor, then install the vtable.
            /// The vtable must come last because a C++ constructor writes its own vtable pointer
            /// into the first word and would overwrite an earlier swap. destructorOnly is true only
            /// when the runtime type is exactly BAlert, so a subclass gets the full table and
            /// native virtual calls reach its overrides.
            /// </summary>
            public BAlert()
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BAlert.__Internal));
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance));
                SetupVTables(GetType().FullName == "Fentato.Interface.BAlert");
            }
            
            /// <summary>
            /// button2 and button3 default to null, width to WidthAsUsual and type to InfoAlert;
            /// this overload reaches the native constructor that takes no spacing argument.
            /// </summary>
            public BAlert(string title, string text, string button1, string button2 = default(string), string button3 = default(string), Fentato.Interface.ButtonWidth width = Fentato.Interface.ButtonWidth.WidthAsUsual, Fentato.Interface.AlertType type = Fentato.Interface.AlertType.InfoAlert)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BAlert.__Internal));
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance), title, text, button1, button2, button3, width, type);
                SetupVTables(GetType().FullName == "Fentato.Interface.BAlert");
            }
            
            /// <summary>
            /// Only type is optional here, and spacing is required. A call that gives width but no
            /// spacing therefore resolves to the overload above.
            /// </summary>
            public BAlert(string title, string text, string button1, string button2, string button3, Fentato.Interface.ButtonWidth width, Fentato.Interface.ButtonSpacing spacing, Fentato.Interface.AlertType type = Fentato.Interface.AlertType.InfoAlert)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BAlert.__Internal));
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance), title, text, button1, button2, button3, width, spacing, type);
                SetupVTables(GetType().FullName == "Fentato.Interface.BAlert");
            }
            
            /// <summary>
            /// A null message goes to native code as a zero pointer. The implicit conversion
            /// further down calls this constructor.
            /// </summary>
            public BAlert(Fentato.App.BMessage data)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BAlert.__Internal));
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = ReferenceEquals(data, null) ? global::System.IntPtr.Zero : ((global::Fentato.App.BMessage) data).__Instance;
                __Internal.ctor((__Instance), __arg0);
                SetupVTables(GetType().FullName == "Fentato.Interface.BAlert");
            }
            
            /// <summary>
            /// Reached when native code calls the destructor entry that SetupVTables places in slot
            /// 1. It disposes the wrapper with the native destructor call requested, so managed
            /// state and native memory go together.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var __target = ((Fentato.Interface.BAlert) Fentato.Interface.BAlert.__GetInstance(__instance));
                ((Fentato.Interface.BAlert) __target).Dispose(true, true);
            }
            
            /// <summary>
            /// Each hook below follows one pattern: resolve the managed object for the native
            /// pointer (which throws if unmapped), wrap any pointer arguments, call the virtual C#
            /// method, and convert the result back. Message, handler, filter and list arguments are
            /// wrapped with saveInstance false and skipVTables true, so these temporary wrappers
            /// are never mapped and never change the argument object's vtable.
            /// </summary>
            private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data, bool deep)
            {
                var __target = ((Fentato.Interface.BAlert) Fentato.Interface.BAlert.__GetInstance(__instance));
                var __dataObj = Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
                var __ret = __target.Archive(__dataObj, deep);
                return __ret;
            }
            
            /// <summary>
            /// The code d and the raw arg pointer pass through unchanged; only the integer result
            /// crosses back.
            /// </summary>
            private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
            {
                var __target = ((Fentato.Interface.BAlert) Fentato.Interface.BAlert.__GetInstance(__instance));
                var __ret = __target.Perform(d, arg);
                return __ret;
            }
            
            private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __archiveObj = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = __target.AllUnarchived(__archiveObj);
                return __ret;
            }
            
            private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __archiveObj = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = __target.AllArchived(__archiveObj);
                return __ret;
            }
            
            private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __messageObj = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                __target.MessageReceived(__messageObj);
            }
            
            private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __handlerObj = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                __target.SetNextHandler(__handlerObj);
            }
            
            private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __filterObj = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                __target.AddFilter(__filterObj);
            }
            
            private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __filterObj = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                var __ret = __target.RemoveFilter(__filterObj);
                return __ret;
            }
            
            private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __filtersObj = Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
                __target.SetFilterList(__filtersObj);
            }
            
            /// <summary>
            /// The property name arrives through the UTF-8 marshaller. A null handler returned by
            /// the C# override goes back to native code as a zero pointer.
            /// </summary>
            private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int form, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string property)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __messageObj = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __specifierObj = Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
                var __ret = __target.ResolveSpecifier(__messageObj, index, __specifierObj, form, property);
                return ReferenceEquals(__ret, null) ? global::System.IntPtr.Zero : __ret.__Instance;
            }
            
            private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __dataObj = Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
                var __ret = __target.GetSupportedSuites(__dataObj);
                return __ret;
            }
            
            /// <summary>
            /// The what code is forwarded as is; only the notice pointer gets a temporary wrapper.
            /// </summary>
            private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __noticeObj = Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
                __target.SendNotices(what, __noticeObj);
            }
            
            private static void _DispatchMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr handler)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __messageObj = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __handlerObj = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                __target.DispatchMessage(__messageObj, __handlerObj);
            }
            
            private static int _RunDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __ret = __target.Run();
                return __ret;
            }
            
            private static void _QuitDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                __target.Quit();
            }
            
            /// <summary>
            /// The boolean returned by the C# QuitRequested is handed straight back as the native
            /// answer.
            /// </summary>
            private static bool _QuitRequestedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __ret = __target.QuitRequested();
                return __ret;
            }
            
            private static void _AddCommonFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __filterObj = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                __target.AddCommonFilter(__filterObj);
            }
            
            private static bool _RemoveCommonFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __filterObj = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                var __ret = __target.RemoveCommonFilter(__filterObj);
                return __ret;
            }
            
            private static void _SetCommonFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __filtersObj = Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
                __target.SetCommonFilterList(__filtersObj);
            }
            
            private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newPosition)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                // Point, rect and layout arguments are wrapped with skipVTables false, unlike the
                // message and handler arguments above; they are still not recorded in the map.
                var __newPositionObj = Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition, false, false);
                __target.FrameMoved(__newPositionObj);
            }
            
            /// <summary>
            /// Numeric and enum arguments in these window hooks are forwarded unchanged, with no
            /// managed wrapper.
            /// </summary>
            private static void _WorkspacesChangedDelegateHook(global::System.IntPtr __instance, uint oldWorkspaces, uint newWorkspaces)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                __target.WorkspacesChanged(oldWorkspaces, newWorkspaces);
            }
            
            private static void _WorkspaceActivatedDelegateHook(global::System.IntPtr __instance, int workspace, bool state)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                __target.WorkspaceActivated(workspace, state);
            }
            
            private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float newWidth, float newHeight)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                __target.FrameResized(newWidth, newHeight);
            }
            
            private static void _MinimizeDelegateHook(global::System.IntPtr __instance, bool minimize)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                __target.Minimize(minimize);
            }
            
            private static void _ZoomDelegateHook(global::System.IntPtr __instance, global::System.IntPtr origin, float width, float height)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __originObj = Fentato.Interface.BPoint.__GetOrCreateInstance(origin, false, false);
                __target.Zoom(__originObj, width, height);
            }
            
            private static void _ScreenChangedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr screenSize, Fentato.Interface.ColorSpace depth)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __screenSizeObj = Fentato.Interface.BRect.__GetOrCreateInstance(screenSize, false, false);
                __target.ScreenChanged(__screenSizeObj, depth);
            }
            
            private static void _MenusBeginningDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                __target.MenusBeginning();
            }
            
            private static void _MenusEndedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                __target.MenusEnded();
            }
            
            private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool focus)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                __target.WindowActivated(focus);
            }
            
            private static void _ShowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                __target.Show();
            }
            
            private static void _HideDelegateHook(global::System.IntPtr __instance)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                __target.Hide();
            }
            
            private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
            {
                var __target = Fentato.Interface.BAlert.__GetInstance(__instance);
                var __layoutObj = Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false, false);
                __target.SetLayout(__layoutObj);
            }
            
            /// <summary>
            /// The finalizer always passes disposing false and runs the native destructor only for
            /// memory this wrapper owns, so a borrowed native object is left alone.
            /// </summary>
            ~BAlert()
            {
                Dispose(false, __ownsNativeInstance);
            }
            
            /// <summary>
            /// An already disposed wrapper has __Instance zero and returns at once, which makes
            /// repeated Dispose calls harmless. The map entry is removed first so later hook
            /// lookups for this pointer throw instead of reaching a dead wrapper. The saved native
            /// vtable pointer is then written back before destruction, so virtual calls made during
            /// native teardown run native code rather than managed hooks.
            /// </summary>
            protected internal override unsafe void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                
                global::System.WeakReference<Fentato.Support.BArchivable> __dummy;
                Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out __dummy);
                ((global::Fentato.Interface.BAlert.__Internal*) __Instance)->vptr_BArchivable = __VTables.Tables[0];
                
                // Invokes the destructor through a delegate taken from __VTables with the indices
                // 0, 0, 0. A callNativeDtor of false, as from the finalizer of a borrowed object,
                // skips this step.
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
                // Frees only memory this wrapper allocated itself; zeroing __Instance afterwards
                // is what turns later calls into early returns.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal((IntPtr)__Instance);
                __Instance = IntPtr.Zero;
            }
            
            /// <summary>
            /// Lazily captures the object's current first word as Tables[0] on the first read.
            /// SetupVTables reads this property before it swaps the pointer, so the captured value
            /// is the native table that Dispose later restores. A first read after a swap would
            /// capture the managed table instead.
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
            /// Stores the tables the loader returns, so later reads of __VTables use them instead
            /// of the lazily captured record.
            /// </summary>
            internal override unsafe void SetupVTables(bool destructorOnly = false)
            {
                if (__VTables.IsTransient)
                    __VTables = Fentato.Interface.BAlert.VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
            
            internal static class VTableLoader
            {
                /// <summary>
                /// Declared volatile so that a thread seeing initialized as true also sees the
                /// tables written before it; the double-checked lock in SetupVTables relies on
                /// this.
                /// </summary>
                private static volatile bool initialized;
                
                /// <summary>
                /// One entry per native vtable. This class has a single table, so every BAlert
                /// instance shares the one managed copy.
                /// </summary>
                private static readonly System.IntPtr*[] ManagedVTables = new System.IntPtr*[1];
                
                private static readonly System.IntPtr*[] ManagedVTablesDtorOnly = new System.IntPtr*[1];
                
                /// <summary>
                /// 1 * 33 = 33 slots: one native table times 33 hooked virtuals. Thunks[k] is the
                /// native-callable pointer for the k-th hook in the order assigned in the static
                /// constructor.
                /// </summary>
                private static readonly System.IntPtr[] Thunks = new System.IntPtr[1 * 33];
                
                private static global::CppSharp.Runtime.VTables VTables;
                
                /// <summary>
                /// Passed to every CloneTable call; as a static list it lives as long as the class.
                /// </summary>
                private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                
                /// <summary>
                /// Runs once, before the first SetupVTables call. It builds each hook delegate (+=
                /// on a null field simply assigns it) and stores it in its static field. Its order
                /// fixes the thunk indices the table patch depends on: 0 is the destructor, 5 is
                /// MessageReceived and 32 is SetLayout.
                /// </summary>
                static VTableLoader()
                {
                    Fentato.Interface.BAlert._dtorDelegateInstance += Fentato.Interface.BAlert._dtorDelegateHook;
                    Fentato.Interface.BAlert._ArchiveDelegateInstance += Fentato.Interface.BAlert._ArchiveDelegateHook;
                    Fentato.Interface.BAlert._PerformDelegateInstance += Fentato.Interface.BAlert._PerformDelegateHook;
                    Fentato.Interface.BAlert._AllUnarchivedDelegateInstance += Fentato.Interface.BAlert._AllUnarchivedDelegateHook;
                    Fentato.Interface.BAlert._AllArchivedDelegateInstance += Fentato.Interface.BAlert._AllArchivedDelegateHook;
                    Fentato.Interface.BAlert._MessageReceivedDelegateInstance += Fentato.Interface.BAlert._MessageReceivedDelegateHook;
                    Fentato.Interface.BAlert._SetNextHandlerDelegateInstance += Fentato.Interface.BAlert._SetNextHandlerDelegateHook;
                    Fentato.Interface.BAlert._AddFilterDelegateInstance += Fentato.Interface.BAlert._AddFilterDelegateHook;
                    Fentato.Interface.BAlert._RemoveFilterDelegateInstance += Fentato.Interface.BAlert._RemoveFilterDelegateHook;
                    Fentato.Interface.BAlert._SetFilterListDelegateInstance += Fentato.Interface.BAlert._SetFilterListDelegateHook;
                    Fentato.Interface.BAlert._ResolveSpecifierDelegateInstance += Fentato.Interface.BAlert._ResolveSpecifierDelegateHook;
                    Fentato.Interface.BAlert._GetSupportedSuitesDelegateInstance += Fentato.Interface.BAlert._GetSupportedSuitesDelegateHook;
                    Fentato.Interface.BAlert._SendNoticesDelegateInstance += Fentato.Interface.BAlert._SendNoticesDelegateHook;
                    Fentato.Interface.BAlert._DispatchMessageDelegateInstance += Fentato.Interface.BAlert._DispatchMessageDelegateHook;
                    Fentato.Interface.BAlert._RunDelegateInstance += Fentato.Interface.BAlert._RunDelegateHook;
                    Fentato.Interface.BAlert._QuitDelegateInstance += Fentato.Interface.BAlert._QuitDelegateHook;
                    Fentato.Interface.BAlert._QuitRequestedDelegateInstance += Fentato.Interface.BAlert._QuitRequestedDelegateHook;
                    Fentato.Interface.BAlert._AddCommonFilterDelegateInstance += Fentato.Interface.BAlert._AddCommonFilterDelegateHook;
                    Fentato.Interface.BAlert._RemoveCommonFilterDelegateInstance += Fentato.Interface.BAlert._RemoveCommonFilterDelegateHook;
                    Fentato.Interface.BAlert._SetCommonFilterListDelegateInstance += Fentato.Interface.BAlert._SetCommonFilterListDelegateHook;
                    Fentato.Interface.BAlert._FrameMovedDelegateInstance += Fentato.Interface.BAlert._FrameMovedDelegateHook;
                    Fentato.Interface.BAlert._WorkspacesChangedDelegateInstance += Fentato.Interface.BAlert._WorkspacesChangedDelegateHook;
                    Fentato.Interface.BAlert._WorkspaceActivatedDelegateInstance += Fentato.Interface.BAlert._WorkspaceActivatedDelegateHook;
                    Fentato.Interface.BAlert._FrameResizedDelegateInstance += Fentato.Interface.BAlert._FrameResizedDelegateHook;
                    Fentato.Interface.BAlert._MinimizeDelegateInstance += Fentato.Interface.BAlert._MinimizeDelegateHook;
                    Fentato.Interface.BAlert._ZoomDelegateInstance += Fentato.Interface.BAlert._ZoomDelegateHook;
                    Fentato.Interface.BAlert._ScreenChangedDelegateInstance += Fentato.Interface.BAlert._ScreenChangedDelegateHook;
                    Fentato.Interface.BAlert._MenusBeginningDelegateInstance += Fentato.Interface.BAlert._MenusBeginningDelegateHook;
                    Fentato.Interface.BAlert._MenusEndedDelegateInstance += Fentato.Interface.BAlert._MenusEndedDelegateHook;
                    Fentato.Interface.BAlert._WindowActivatedDelegateInstance += Fentato.Interface.BAlert._WindowActivatedDelegateHook;
                    Fentato.Interface.BAlert._ShowDelegateInstance += Fentato.Interface.BAlert._ShowDelegateHook;
                    Fentato.Interface.BAlert._HideDelegateInstance += Fentato.Interface.BAlert._HideDelegateHook;
                    Fentato.Interface.BAlert._SetLayoutDelegateInstance += Fentato.Interface.BAlert._SetLayoutDelegateHook;
                    
                    // A pointer from GetFunctionPointerForDelegate stays valid only while its
                    // delegate is alive, which the static fields guarantee.
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._dtorDelegateInstance);
                    Thunks[1] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._ArchiveDelegateInstance);
                    Thunks[2] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._PerformDelegateInstance);
                    Thunks[3] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._AllUnarchivedDelegateInstance);
                    Thunks[4] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._AllArchivedDelegateInstance);
                    Thunks[5] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._MessageReceivedDelegateInstance);
                    Thunks[6] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._SetNextHandlerDelegateInstance);
                    Thunks[7] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._AddFilterDelegateInstance);
                    Thunks[8] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._RemoveFilterDelegateInstance);
                    Thunks[9] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._SetFilterListDelegateInstance);
                    Thunks[10] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._ResolveSpecifierDelegateInstance);
                    Thunks[11] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._GetSupportedSuitesDelegateInstance);
                    Thunks[12] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._SendNoticesDelegateInstance);
                    Thunks[13] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._DispatchMessageDelegateInstance);
                    Thunks[14] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._RunDelegateInstance);
                    Thunks[15] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._QuitDelegateInstance);
                    Thunks[16] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._QuitRequestedDelegateInstance);
                    Thunks[17] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._AddCommonFilterDelegateInstance);
                    Thunks[18] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._RemoveCommonFilterDelegateInstance);
                    Thunks[19] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._SetCommonFilterListDelegateInstance);
                    Thunks[20] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._FrameMovedDelegateInstance);
                    Thunks[21] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._WorkspacesChangedDelegateInstance);
                    Thunks[22] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._WorkspaceActivatedDelegateInstance);
                    Thunks[23] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._FrameResizedDelegateInstance);
                    Thunks[24] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._MinimizeDelegateInstance);
                    Thunks[25] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._ZoomDelegateInstance);
                    Thunks[26] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._ScreenChangedDelegateInstance);
                    Thunks[27] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._MenusBeginningDelegateInstance);
                    Thunks[28] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._MenusEndedDelegateInstance);
                    Thunks[29] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._WindowActivatedDelegateInstance);
                    Thunks[30] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._ShowDelegateInstance);
                    Thunks[31] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._HideDelegateInstance);
                    Thunks[32] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BAlert._SetLayoutDelegateInstance);
                }
                
                /// <summary>
                /// Builds the shared tables once under a lock. On every call it then points this
                /// instance's first word at either the destructor-only table or the full managed
                /// table, and returns the shared VTables record.
                /// </summary>
                public static unsafe global::CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
                {
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // The first instance to arrive supplies the template: its current
                                // vtable pointer is saved as the native table and then cloned.
                                // That instance must therefore already have been constructed
                                // natively.
                                VTables.Tables = new System.IntPtr[1];
                                VTables.Tables[0] = *(global::System.IntPtr*) (instance + 0);
                                VTables.Methods = new global::System.Delegate[1][];
                                // The destructor-only clone patches slot 1 alone, so only
                                // destruction reaches managed code and every other virtual still
                                // runs native code. The values 58 and 2 are passed to CloneTable
                                // as given.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 58, 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0 * 33 + 0];
                                // The full clone patches slots 1 to 5, 7 to 14, 18 to 24 and 33 to
                                // 45 with the 33 thunks in order, so slot 7 gets Thunks[5]
                                // (MessageReceived) and slot 45 gets Thunks[32] (SetLayout). Slots
                                // 0, 6, 15 to 17, 25 to 32 and any above 45 keep the cloned native
                                // entries. The 0 * 33 + k index equals k because only one table
                                // exists. Any change to the hook order must be matched here.
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 58, 2);
                                ManagedVTables[0][1] = Thunks[0 * 33 + 0];
                                ManagedVTables[0][2] = Thunks[0 * 33 + 1];
                                ManagedVTables[0][3] = Thunks[0 * 33 + 2];
                                ManagedVTables[0][4] = Thunks[0 * 33 + 3];
                                ManagedVTables[0][5] = Thunks[0 * 33 + 4];
                                ManagedVTables[0][7] = Thunks[0 * 33 + 5];
                                ManagedVTables[0][8] = Thunks[0 * 33 + 6];
                                ManagedVTables[0][9] = Thunks[0 * 33 + 7];
                                ManagedVTables[0][10] = Thunks[0 * 33 + 8];
                                ManagedVTables[0][11] = Thunks[0 * 33 + 9];
                                ManagedVTables[0][12] = Thunks[0 * 33 + 10];
                                ManagedVTables[0][13] = Thunks[0 * 33 + 11];
                                ManagedVTables[0][14] = Thunks[0 * 33 + 12];
                                ManagedVTables[0][18] = Thunks[0 * 33 + 13];
                                ManagedVTables[0][19] = Thunks[0 * 33 + 14];
                                ManagedVTables[0][20] = Thunks[0 * 33 + 15];
                                ManagedVTables[0][21] = Thunks[0 * 33 + 16];
                                ManagedVTables[0][22] = Thunks[0 * 33 + 17];
                                ManagedVTables[0][23] = Thunks[0 * 33 + 18];
                                ManagedVTables[0][24] = Thunks[0 * 33 + 19];
                                ManagedVTables[0][33] = Thunks[0 * 33 + 20];
                                ManagedVTables[0][34] = Thunks[0 * 33 + 21];
                                ManagedVTables[0][35] = Thunks[0 * 33 + 22];
                                ManagedVTables[0][36] = Thunks[0 * 33 + 23];
                                ManagedVTables[0][37] = Thunks[0 * 33 + 24];
                                ManagedVTables[0][38] = Thunks[0 * 33 + 25];
                                ManagedVTables[0][39] = Thunks[0 * 33 + 26];
                                ManagedVTables[0][40] = Thunks[0 * 33 + 27];
                                ManagedVTables[0][41] = Thunks[0 * 33 + 28];
                                ManagedVTables[0][42] = Thunks[0 * 33 + 29];
                                ManagedVTables[0][43] = Thunks[0 * 33 + 30];
                                ManagedVTables[0][44] = Thunks[0 * 33 + 31];
                                ManagedVTables[0][45] = Thunks[0 * 33 + 32];
                                // An empty 58-slot delegate array for table 0 is in place before
                                // initialized becomes true.
                                VTables.Methods[0] = new global::System.Delegate[58];
                                initialized = true;
                            }
                        }
                    }
                    
                    // The pointer write runs on every call, not just the first, so each new
                    // instance gets its own first word replaced.
                    if (destructorOnly)
                        *((System.IntPtr**) instance) = ManagedVTablesDtorOnly[0];
                    else
                        *((System.IntPtr**) instance) = ManagedVTables[0];
                    return VTables;
                }
            }
            
            /// <summary>
            /// These overrides forward to the BWindow implementation. When a subclass has the full
            /// table installed, the Archive hook reaches the subclass version instead; deep
            /// defaults to true.
            /// </summary>
            public override int Archive(Fentato.App.BMessage data, bool deep = true)
            {
                return base.Archive(data, deep);
            }
            
            public Fentato.Interface.AlertType Type()
            {
                var __ret = __Internal.Type((__Instance));
                return __ret;
            }
            
            public void SetType(Fentato.Interface.AlertType type)
            {
                __Internal.SetType((__Instance), type);
            }
            
            /// <summary>
            /// A null bitmap goes to native code as a zero pointer.
            /// </summary>
            public void SetIcon(Fentato.Interface.BBitmap bitmap)
            {
                var __arg0 = ReferenceEquals(bitmap, null) ? global::System.IntPtr.Zero : ((global::Fentato.Interface.BBitmap) bitmap).__Instance;
                __Internal.SetIcon((__Instance), __arg0);
            }
            
            public void SetText(string text)
            {
                __Internal.SetText((__Instance), text);
            }
            
            public void SetButtonSpacing(Fentato.Interface.ButtonSpacing spacing)
            {
                __Internal.SetButtonSpacing((__Instance), spacing);
            }
            
            public void SetButtonWidth(Fentato.Interface.ButtonWidth width)
            {
                __Internal.SetButtonWidth((__Instance), width);
            }
            
            /// <summary>
            /// Convert.ToSByte throws OverflowException for chars above 127, before native code is
            /// called. For example, 'y' (121) passes through as 121, while 'é' (233) throws.
            /// </summary>
            public void SetShortcut(int buttonIndex, char key)
            {
                var __arg1 = global::System.Convert.ToSByte(key);
                __Internal.SetShortcut((__Instance), buttonIndex, __arg1);
            }
            
            /// <summary>
            /// Convert.ToChar throws OverflowException for a negative sbyte, so a native key byte
            /// of 128 or more, which is read as negative, throws here. A 0 comes back as '\0'.
            /// </summary>
            public char Shortcut(int buttonIndex)
            {
                var __ret = __Internal.Shortcut((__Instance), buttonIndex);
                return global::System.Convert.ToChar(__ret);
            }
            
            /// <summary>
            /// The native int result is returned unchanged.
            /// </summary>
            public int Go()
            {
                var __ret = __Internal.Go((__Instance));
                return __ret;
            }
            
            /// <summary>
            /// A null invoker becomes a zero pointer. The object is reached through the IBInvoker
            /// interface, so its __PointerToBInvoker is passed rather than an __Instance field.
            /// </summary>
            public int Go(Fentato.App.IBInvoker invoker)
            {
                var __arg0 = ReferenceEquals(invoker, null) ? global::System.IntPtr.Zero : ((global::Fentato.App.IBInvoker) invoker).__PointerToBInvoker;
                var __ret = __Internal.Go((__Instance), __arg0);
                return __ret;
            }
            
            public override void MessageReceived(Fentato.App.BMessage message)
            {
                base.MessageReceived(message);
            }
            
            public override void FrameResized(float newWidth, float newHeight)
            {
                base.FrameResized(newWidth, newHeight);
            }
            
            /// <summary>
            /// The default '\0' converts to 0 and is passed as the key. Non-ASCII keys throw, as in
            /// SetShortcut.
            /// </summary>
            public void AddButton(string label, char key = '\0')
            {
                var __arg1 = global::System.Convert.ToSByte(key);
                __Internal.AddButton((__Instance), label, __arg1);
            }
            
            public int CountButtons()
            {
                var __ret = __Internal.CountButtons((__Instance));
                return __ret;
            }
            
            /// <summary>
            /// saveInstance true records the button wrapper in the map, so later calls for the same
            /// native button return the same managed object.
            /// </summary>
            public global::Fentato.Interface.BButton ButtonAt(int index)
            {
                var __ret = __Internal.ButtonAt((__Instance), index);
                var __result0 = Fentato.Interface.BButton.__GetOrCreateInstance(__ret, true, false);
                return __result0;
            }
            
            /// <summary>
            /// As with ButtonAt, the text view wrapper is recorded, so repeated calls share one
            /// managed object.
            /// </summary>
            public Fentato.Interface.BTextView TextView()
            {
                var __ret = __Internal.TextView((__Instance));
                var __result0 = Fentato.Interface.BTextView.__GetOrCreateInstance(__ret, true, false);
                return __result0;
            }
            
            public override Fentato.App.BHandler ResolveSpecifier(Fentato.App.BMessage message, int index, Fentato.App.BMessage specifier, int form, string property)
            {
                return base.ResolveSpecifier(message, index, specifier, form, property);
            }
            
            public override int GetSupportedSuites(Fentato.App.BMessage data)
            {
                return base.GetSupportedSuites(data);
            }
            
            public override void DispatchMessage(Fentato.App.BMessage message, Fentato.App.BHandler handler)
            {
                base.DispatchMessage(message, handler);
            }
            
            public override void Quit()
            {
                base.Quit();
            }
            
            public override bool QuitRequested()
            {
                return base.QuitRequested();
            }
            
            public override int Perform(uint d, global::System.IntPtr arg)
            {
                return base.Perform(d, arg);
            }
            
            /// <summary>
            /// Each conversion builds a brand-new native alert from the message and returns an
            /// owned wrapper. An implicit conversion therefore allocates unmanaged memory that must
            /// be disposed.
            /// </summary>
            public static implicit operator Fentato.Interface.BAlert(Fentato.App.BMessage data)
            {
                var __ret = new Fentato.Interface.BAlert(data);
                return __ret;
            }
            
            /// <summary>
            /// The result is typed as BArchivable and recorded with saveInstance true; callers cast
            /// it to BAlert to reach the alert methods. A null message is sent as a zero pointer.
            /// </summary>
            public static Fentato.Support.BArchivable Instantiate(Fentato.App.BMessage data)
            {
                var __ret = __Internal.Instantiate(ReferenceEquals(data, null) ? global::System.IntPtr.Zero : ((global::Fentato.App.BMessage) data).__Instance);
                var __result0 = Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
                return __result0;
            }
            
            /// <summary>
            /// Needs no BAlert instance. The point is written into a stack __Internal whose address
            /// serves as the return-storage pointer, and the filled struct is then wrapped by
            /// BPoint's struct-based __CreateInstance.
            /// </summary>
            public static Fentato.Interface.BPoint AlertPosition(float width, float height)
            {
                var __ret = new Fentato.Interface.BPoint.__Internal();
                __Internal.AlertPosition(new IntPtr(&__ret), width, height);
                var ____result0 = Fentato.Interface.BPoint.__CreateInstance(__ret);
                return ____result0;
            }
        }
    }
}
