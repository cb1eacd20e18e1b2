/*
 * Wraps a native menu bar object from the "be" library so managed code can create, archive and
 * subclass it. __Internal mirrors the native object's memory and holds the P/Invoke entry points.
 * Constructors allocate that block with AllocHGlobal, record it in BArchivable's native-to-managed
 * map and then run the native constructor in place. Calls also go the other way: VTableLoader
 * builds patched copies of the native virtual table whose slots point at static hook methods, and
 * each hook finds the managed object by its native pointer and calls the matching virtual method.
 * Dispose writes the original table back before running the native destructor and freeing memory
 * this wrapper owns.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using Fentato.App;
    using Fentato.Support;

    public unsafe partial class BMenuBar : Fentato.Interface.BMenu
    {
        /// <summary>
        /// Byte-for-byte image of the native object, declared with a size of 504 bytes and fields
        /// in sequential order. It starts with the virtual table pointer and ends with the menu-bar
        /// members. Adding, removing or reordering a field shifts every later offset.
        /// sizeof(__Internal) is what the constructors and __CopyValue allocate, so a wrong layout
        /// makes native code read and write past the block or at the wrong places.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 504)]
        public struct __Internal
        {
            /// <summary>
            /// Reserved 12-byte block, room for three uint values, of which only the first has a
            /// name; the explicit Size keeps the fields after it at their native offsets.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 12)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public struct em
            {
                public uint FixedElementField;
            }

            /// <summary>
            /// Reserved 24-byte block, room for six uint values, sized in the same way as em.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 24)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public struct en
            {
                public uint FixedElementField;
            }

            /// <summary>
            /// Reserved four-byte block holding a single uint.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public struct eo
            {
                public uint FixedElementField;
            }

            /// <summary>
            /// Native constructor taking the frame by pointer, the name converted to UTF-8 by
            /// CppSharp's UTF8Marshaller, then resizing mode, layout and resize-to-fit flag. It
            /// initialises memory already allocated at __instance and does not allocate any itself.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMenuBarC2E5BRectPKcj11menu_layoutb")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint resizingMode, global::Fentato.Interface.MenuLayout layout, bool resizeToFit);

            /// <summary>
            /// Constructor overload without a frame: name, layout and view flags, again run in
            /// memory the caller has already allocated.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMenuBarC2EPKc11menu_layoutj")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::Fentato.Interface.MenuLayout layout, uint flags);

            /// <summary>
            /// Constructor that rebuilds a menu bar from an archive message passed by pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMenuBarC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

            /// <summary>
            /// Static native factory; unlike the constructors it returns a pointer to an object the
            /// library built itself, which the managed Instantiate below wraps.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMenuBar11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

            /// <summary>
            /// Border, SetBorders, Borders and StartMenuBar are bound by symbol and called
            /// directly, so these calls go around the virtual table and never reach a managed
            /// override.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMenuBar6BorderEv")]
            internal static extern global::Fentato.Interface.MenuBarBorder Border(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMenuBar10SetBordersEj")]
            internal static extern void SetBorders(global::System.IntPtr __instance, uint borders);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BMenuBar7BordersEv")]
            internal static extern uint Borders(global::System.IntPtr __instance);

            /// <summary>
            /// special_rect is a pointer and may be zero; the managed wrapper sends zero for a null
            /// rectangle.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BMenuBar12StartMenuBarEibbP5BRect")]
            internal static extern void StartMenuBar(global::System.IntPtr __instance, int menuIndex, bool sticky, bool showMenu, global::System.IntPtr special_rect);

            /// <summary>
            /// First word of the object and the pointer to its active virtual table. SetupVTables
            /// overwrites it with a managed copy, and Dispose writes the original back before
            /// destruction.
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
            /// Reserved block laid out by em, taking 12 bytes here.
            /// </summary>
            internal global::Fentato.Interface.BMenuBar.__Internal.em _reserved1;

            internal int _unused_int1;

            internal uint fFlags;

            /// <summary>
            /// Embedded by value rather than as a pointer, like fBounds, fItems, fPad and
            /// fSuperbounds, so each struct's full size counts toward the 504 bytes.
            /// </summary>
            internal global::Fentato.Interface.BPoint.__Internal fParentOffset;

            internal global::System.IntPtr fOwner;

            internal global::System.IntPtr fParent;

            internal global::System.IntPtr fNextSibling;

            internal global::System.IntPtr fPreviousSibling;

            internal global::System.IntPtr fFirstChild;

            internal short fShowLevel;

            /// <summary>
            /// C++ bool members are mirrored as single bytes so each flag takes one byte, as in the
            /// native layout; read a nonzero byte as true.
            /// </summary>
            internal byte fTopLevelView;

            internal byte fNoISInteraction;

            internal global::System.IntPtr fCurrentPicture;

            internal global::System.IntPtr fCommArray;

            internal global::System.IntPtr fVerScroller;

            internal global::System.IntPtr fHorScroller;

            internal byte fIsPrinting;

            internal byte fAttached;

            internal byte _unused_bool1;

            internal byte _unused_bool2;

            internal global::System.IntPtr fState;

            internal global::Fentato.Interface.BRect.__Internal fBounds;

            internal global::System.IntPtr fShelf;

            internal uint fEventMask;

            internal uint fEventOptions;

            internal uint fMouseEventOptions;

            internal global::System.IntPtr fLayoutData;

            internal global::System.IntPtr fToolTip;

            /// <summary>
            /// Reserved block laid out by en, taking 24 bytes here.
            /// </summary>
            internal global::Fentato.Interface.BMenuBar.__Internal.en _reserved2;

            internal global::System.IntPtr fChosenItem;

            /// <summary>
            /// A whole list object held inline; its layout comes from BList.__Internal, so a change
            /// there moves every field below.
            /// </summary>
            internal global::Fentato.Support.BList.__Internal fItems;

            internal global::Fentato.Interface.BRect.__Internal fPad;

            internal global::System.IntPtr fSelected;

            internal global::System.IntPtr fCachedMenuWindow;

            internal global::System.IntPtr fSuper;

            internal global::System.IntPtr fSuperitem;

            internal global::Fentato.Interface.BRect.__Internal fSuperbounds;

            internal float fAscent;

            internal float fDescent;

            internal float fFontHeight;

            internal uint fState1;

            internal global::Fentato.Interface.MenuLayout fLayout;

            internal global::System.IntPtr fExtraRect;

            internal float fMaxContentWidth;

            internal global::System.IntPtr fInitMatrixSize;

            internal global::System.IntPtr fExtraMenuData;

            internal global::System.IntPtr fLayoutData1;

            internal int _reserved3;

            internal sbyte fTrigger;

            internal byte fResizeToFit;

            internal byte fUseCachedMenuLayout;

            internal byte fEnabled;

            internal byte fDynamicName;

            internal byte fRadioMode;

            internal byte fTrackNewBounds;

            internal byte fStickyMode;

            internal byte fIgnoreHidden;

            internal byte fTriggerEnabled;

            internal byte fHasSubmenus;

            internal byte fAttachAborted;

            /// <summary>
            /// Stored with the width of MenuBarBorder's underlying type, so changing that enum's
            /// base type would move fTrackingPID and every field after it.
            /// </summary>
            internal global::Fentato.Interface.MenuBarBorder fBorder;

            internal int fTrackingPID;

            internal int fPrevFocusToken;

            internal int fMenuSem;

            internal global::System.IntPtr fLastBounds;

            internal uint fBorders;

            /// <summary>
            /// Reserved block laid out by eo, four bytes.
            /// </summary>
            internal global::Fentato.Interface.BMenuBar.__Internal.eo _reserved4;

            /// <summary>
            /// Last named field; the declared Size of 504 sets the struct's minimum size whatever
            /// padding follows it.
            /// </summary>
            internal byte fTracking;
        }

        /// <summary>
        /// Each static delegate field holds the delegate whose function pointer is stored in
        /// Thunks. Keeping it in a static field stops the garbage collector from reclaiming it
        /// while native code can still call that pointer through a patched table.
        /// </summary>
        private static Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

        private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        private static Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;

        private static Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;

        private static Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;

        private static Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;

        private static Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;

        private static Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;

        private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;

        private static Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _AttachedToWindowDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _AllAttachedDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _DetachedFromWindowDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _AllDetachedDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseDownDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseUpDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _PulseDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetViewColorDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetHighColorDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetLowColorDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint _SetFontDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_uint _SetFlagsDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_uint _SetResizingModeDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ScrollTo_1DelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _MakeFocusDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _ShowDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _HideDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MinSizeDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MaxSizeDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;

        private static Fentato.Interface.Delegates.Func_bool___IntPtr _HasHeightForWidthDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _DoLayoutDelegateInstance;

        private static Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _LayoutChangedDelegateInstance;

        private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _SetTargetForItemsDelegateInstance;

        private static Fentato.Interface.Delegates.Func_int___IntPtr_Fentato_App_BMessenger___Internal _SetTargetForItems_1DelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _SetRadioModeDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _SetTriggersEnabledDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_float _SetMaxContentWidthDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ScreenLocationDelegateInstance;

        private static Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BMenu_add_state _AddDynamicItemDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawBackgroundDelegateInstance;

        /// <summary>
        /// Bound to the hook placed at slot 77, the same slot number SetBorder reads from the
        /// original table.
        /// </summary>
        private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_menu_bar_border _SetBorderDelegateInstance;

        /// <summary>
        /// Wraps an existing native pointer without recording it in the map and without taking
        /// ownership, so Dispose will never free it; a zero pointer yields null. skipVTables is
        /// passed to the protected constructor and decides whether the object's table is patched.
        /// </summary>
        internal new static BMenuBar __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BMenuBar(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns the managed object already mapped to native when there is one, so repeated
        /// lookups of the same pointer give the same instance. Otherwise it makes a new unowned
        /// wrapper, which is recorded only when saveInstance is true; an unrecorded wrapper is not
        /// found by later lookups. The cast throws if the pointer is mapped to an object that is
        /// not a BMenuBar.
        /// </summary>
        internal new static BMenuBar __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            BArchivable __result0;
            if (BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                return (BMenuBar) __result0;
            var __object = __CreateInstance(native, skipVTables);
            if (saveInstance)
                BArchivable.__RecordNativeToManagedMapping(native, __object);
            return __object;
        }

        /// <summary>
        /// Used by every hook: native code calls a thunk with the object pointer, and this finds
        /// the managed object behind it. An unmapped pointer throws instead of returning null, so a
        /// hook only works for objects that were registered and not yet disposed.
        /// </summary>
        internal new static BMenuBar __GetInstance(global::System.IntPtr native)
        {
            BArchivable __result0;
            if (!BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                throw new global::System.Exception("No managed instance was found");

            // For objects whose memory this wrapper owns, SetupVTables(false) asks for the full
            // managed table; it acts only while __VTables reports IsTransient.
            var __object = (BMenuBar) __result0;
            if (__object.__ownsNativeInstance)
                __object.SetupVTables(destructorOnly: false);
            return __object;
        }

        /// <summary>
        /// Builds an owned wrapper from a struct value; the bytes are copied into fresh unmanaged
        /// memory, so later changes to the caller's struct do not reach the new object.
        /// </summary>
        internal new static BMenuBar __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BMenuBar(native, skipVTables);
        }

        /// <summary>
        /// Allocates sizeof(__Internal), 504 bytes, and copies the struct bitwise, including any
        /// pointers inside it, so both copies then point at the same native data. The caller must
        /// release the block, which Dispose does when __ownsNativeInstance is set.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Marks the copied block as owned and records the mapping, so Dispose frees it and hooks
        /// can find this object.
        /// </summary>
        private BMenuBar(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Base of every other constructor. Public constructors pass null here and allocate
        /// afterwards, so the early return skips table setup for them. For an existing pointer the
        /// default requests the destructor-only table, which redirects just the destructor slot to
        /// managed code.
        /// </summary>
        protected BMenuBar(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// The default resizingMode, layout and resizeToFit values are passed unchanged to the
        /// native constructor.
        /// </summary>
        public BMenuBar(Fentato.Interface.BRect frame, string name, uint resizingMode = 4628U, Fentato.Interface.MenuLayout layout = Fentato.Interface.MenuLayout.ItemsInRow, bool resizeToFit = true)
            : this((void*) null)
        {
            // frame is required because the native constructor receives the rectangle by value;
            // only the pointer to the BRect's native memory is passed.
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            var __arg0 = frame.__Instance;
            // Allocation, ownership and mapping are all in place before the native constructor
            // runs, so the map already links this pointer to this object when native code starts
            // using it.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuBar.__Internal));
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance, __arg0, name, resizingMode, layout, resizeToFit);
            // The exact type compares equal, giving destructorOnly true, so only the destructor
            // slot is redirected. A subclass has a different FullName and gets the full table, so
            // native calls to any of the 65 hooked virtual methods reach its overrides. Example:
            // new BMenuBar("menu") passes true; an instance of class MyBar : BMenuBar passes
            // false.
            SetupVTables(GetType().FullName == "Fentato.Interface.BMenuBar");
        }

        /// <summary>
        /// The flags default is passed through unchanged; the implicit conversion from string uses
        /// the same value.
        /// </summary>
        public BMenuBar(string name, Fentato.Interface.MenuLayout layout = Fentato.Interface.MenuLayout.ItemsInRow, uint flags = 603979776U)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuBar.__Internal));
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance, name, layout, flags);
            SetupVTables(GetType().FullName == "Fentato.Interface.BMenuBar");
        }

        public BMenuBar(Fentato.App.BMessage archive)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuBar.__Internal));
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // A null archive is sent as a zero pointer; any other archive is passed by the address
            // of its native message.
            var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
            __Internal.ctor(__Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BMenuBar");
        }

        /// <summary>
        /// Runs without disposing managed state and calls the native destructor only when this
        /// wrapper owns the memory, so a wrapper around a borrowed pointer never destroys the
        /// native object.
        /// </summary>
        ~BMenuBar()
        {
            Dispose(false, __ownsNativeInstance);
        }

        /// <summary>
        /// A second call returns at once, because the last step clears __Instance.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<BArchivable> __dummy;
            // With the mapping gone, a hook later called for this pointer throws in __GetInstance
            // instead of reaching an object that is being destroyed.
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            *(IntPtr*) (__Instance + 0) = __VTables.Tables[0];
            // Slot 0 of the restored table is fetched as a delegate and called on the object.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr>(0, 0)(__Instance);
            // Memory is freed only when it was allocated by this wrapper; a borrowed pointer stays
            // with its native owner.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// This override and the ones after it add nothing and forward to BMenu's implementation.
        /// They are the methods the hooks call virtually, so a subclass that overrides one of them
        /// receives the calls native code makes through the patched table.
        /// </summary>
        public override int Archive(Fentato.App.BMessage archive, bool deep = true)
        {
            return base.Archive(archive, deep);
        }

        public override void AttachedToWindow()
        {
            base.AttachedToWindow();
        }

        public override void DetachedFromWindow()
        {
            base.DetachedFromWindow();
        }

        public override void AllAttached()
        {
            base.AllAttached();
        }

        public override void AllDetached()
        {
            base.AllDetached();
        }

        public override void WindowActivated(bool state)
        {
            base.WindowActivated(state);
        }

        public override void MakeFocus(bool state = true)
        {
            base.MakeFocus(state);
        }

        public override void ResizeToPreferred()
        {
            base.ResizeToPreferred();
        }

        /// <summary>
        /// Both values are in and out; when native code calls through _GetPreferredSizeDelegateHook
        /// they are refs to the native caller's floats, so any write lands in native memory.
        /// </summary>
        public override void GetPreferredSize(ref float _width, ref float _height)
        {
            base.GetPreferredSize(ref _width, ref _height);
        }

        /// <summary>
        /// When called from native code, the BSize returned here is copied into native memory by
        /// _MinSizeDelegateHook, which throws if an override returns null; MaxSize and
        /// PreferredSize are handled the same way.
        /// </summary>
        public override Fentato.Interface.BSize MinSize()
        {
            return base.MinSize();
        }

        public override Fentato.Interface.BSize MaxSize()
        {
            return base.MaxSize();
        }

        public override Fentato.Interface.BSize PreferredSize()
        {
            return base.PreferredSize();
        }

        public override void FrameMoved(Fentato.Interface.BPoint newPosition)
        {
            base.FrameMoved(newPosition);
        }

        public override void FrameResized(float newWidth, float newHeight)
        {
            base.FrameResized(newWidth, newHeight);
        }

        public override void Show()
        {
            base.Show();
        }

        public override void Hide()
        {
            base.Hide();
        }

        public override void Draw(Fentato.Interface.BRect updateRect)
        {
            base.Draw(updateRect);
        }

        public override void MessageReceived(Fentato.App.BMessage message)
        {
            base.MessageReceived(message);
        }

        public override void MouseDown(Fentato.Interface.BPoint where)
        {
            base.MouseDown(where);
        }

        public override void MouseUp(Fentato.Interface.BPoint where)
        {
            base.MouseUp(where);
        }

        /// <summary>
        /// When native code calls this through its hook, a null result is turned into a zero
        /// pointer.
        /// </summary>
        public override Fentato.App.BHandler ResolveSpecifier(Fentato.App.BMessage message, int index, Fentato.App.BMessage specifier, int form, string property)
        {
            return base.ResolveSpecifier(message, index, specifier, form, property);
        }

        public override int GetSupportedSuites(Fentato.App.BMessage data)
        {
            return base.GetSupportedSuites(data);
        }

        /// <summary>
        /// Virtual call made through slot 77 of __VTables. After setup __VTables holds the original
        /// native table, so this reaches the native implementation even though the installed
        /// table's slot 77 points at _SetBorderDelegateHook. As a result, a subclass override that
        /// calls base.SetBorder ends in native code and does not loop back into itself.
        /// </summary>
        public virtual void SetBorder(Fentato.Interface.MenuBarBorder border)
        {
            __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_menu_bar_border>(0, 77)(__Instance, border);
        }

        /// <summary>
        /// Plain call by symbol that does not go through the table; a managed override of SetBorder
        /// has no part in it.
        /// </summary>
        public Fentato.Interface.MenuBarBorder Border()
        {
            var __ret = __Internal.Border(__Instance);
            return __ret;
        }

        /// <summary>
        /// Non-virtual, unlike SetBorder, so a subclass cannot intercept it.
        /// </summary>
        public void SetBorders(uint borders)
        {
            __Internal.SetBorders(__Instance, borders);
        }

        public uint Borders()
        {
            var __ret = __Internal.Borders(__Instance);
            return __ret;
        }

        public override int Perform(uint code, global::System.IntPtr data)
        {
            return base.Perform(code, data);
        }

        /// <summary>
        /// Reachable only from subclasses. A null special_rect is sent as a zero pointer; any other
        /// rectangle is passed by the address of its native memory, so native code sees that live
        /// object.
        /// </summary>
        protected void StartMenuBar(int menuIndex, bool sticky = true, bool showMenu = false, Fentato.Interface.BRect special_rect = null)
        {
            var __arg3 = ReferenceEquals(special_rect, null) ? global::System.IntPtr.Zero : special_rect.__Instance;
            __Internal.StartMenuBar(__Instance, menuIndex, sticky, showMenu, __arg3);
        }

        /// <summary>
        /// Each conversion allocates a new owned native object. Assigning a string where a BMenuBar
        /// is expected therefore creates a menu bar with ItemsInRow layout and the same flags as
        /// the name-only constructor's default.
        /// </summary>
        public static implicit operator Fentato.Interface.BMenuBar(string name)
        {
            return new Fentato.Interface.BMenuBar(name, Fentato.Interface.MenuLayout.ItemsInRow, 603979776U);
        }

        /// <summary>
        /// Each conversion runs the archive constructor and allocates a new owned object; a null
        /// archive is sent to native code as a zero pointer.
        /// </summary>
        public static implicit operator Fentato.Interface.BMenuBar(Fentato.App.BMessage archive)
        {
            return new Fentato.Interface.BMenuBar(archive);
        }

        /// <summary>
        /// The native factory builds the object, then BArchivable's lookup wraps the pointer with
        /// saveInstance true, so the wrapper is registered and later lookups of the pointer return
        /// it. The declared result is BArchivable, so callers cast it to BMenuBar.
        /// </summary>
        public static new Fentato.Support.BArchivable Instantiate(Fentato.App.BMessage archive)
        {
            var __ret = __Internal.Instantiate(ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance);
            var __result0 = Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Reached when native code destroys an object whose table is patched: both table variants
        /// put this hook in slot 1. Dispose(true, true) restores the native table, runs the native
        /// destructor and frees the memory if it is owned.
        /// </summary>
        private static void _dtorDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Dispose(true, true);
        }

        /// <summary>
        /// Hooks share one shape: find the managed target, wrap each native pointer argument, call
        /// the virtual method and convert the result back. Message arguments are wrapped with
        /// skipVTables true, so wrapping them leaves their tables unpatched, and no saveInstance
        /// argument is passed.
        /// </summary>
        private static int _ArchiveDelegateHook(IntPtr __instance, IntPtr archive, bool deep)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(archive, skipVTables: true);
            var __ret = __target.Archive(__arg0, deep);
            return __ret;
        }

        private static int _PerformDelegateHook(IntPtr __instance, uint code, IntPtr data)
        {
            // data is a raw pointer passed through untouched; its meaning depends on code.
            var __target = __GetInstance(__instance);
            var __ret = __target.Perform(code, data);
            return __ret;
        }

        private static int _AllUnarchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(archive, skipVTables: true);
            var __ret = __target.AllUnarchived(__arg0);
            return __ret;
        }

        private static int _AllArchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(archive, skipVTables: true);
            var __ret = __target.AllArchived(__arg0);
            return __ret;
        }

        private static void _MessageReceivedDelegateHook(IntPtr __instance, IntPtr message)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(message, skipVTables: true);
            __target.MessageReceived(__arg0);
        }

        private static void _SetNextHandlerDelegateHook(IntPtr __instance, IntPtr handler)
        {
            var __target = __GetInstance(__instance);
            // The handler pointer is wrapped with skipVTables true, like the message arguments,
            // before SetNextHandler is called.
            var __arg0 = Fentato.App.BHandler.__GetOrCreateInstance(handler, skipVTables: true);
            __target.SetNextHandler(__arg0);
        }

        private static void _AddFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, skipVTables: true);
            __target.AddFilter(__arg0);
        }

        private static bool _RemoveFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, skipVTables: true);
            var __ret = __target.RemoveFilter(__arg0);
            return __ret;
        }

        private static void _SetFilterListDelegateHook(IntPtr __instance, IntPtr filters)
        {
            var __target = __GetInstance(__instance);
            // The filter list arrives as a pointer to a native list and is wrapped with BList's
            // lookup before SetFilterList runs.
            var __arg0 = Fentato.Support.BList.__GetOrCreateInstance(filters, skipVTables: true);
            __target.SetFilterList(__arg0);
        }

        /// <summary>
        /// property arrives as UTF-8 and is decoded by the same marshaller used for native calls. A
        /// null managed result goes back as a zero pointer, any other as the handler's native
        /// pointer.
        /// </summary>
        private static IntPtr _ResolveSpecifierDelegateHook(IntPtr __instance, IntPtr message, int index, IntPtr specifier, int form, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] global::System.String property)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(message, skipVTables: true);
            var __arg2 = Fentato.App.BMessage.__GetOrCreateInstance(specifier, skipVTables: true);
            var __ret = __target.ResolveSpecifier(__arg0, index, __arg2, form, property);
            if (ReferenceEquals(__ret, null))
                return global::System.IntPtr.Zero;
            return __ret.__Instance;
        }

        private static int _GetSupportedSuitesDelegateHook(IntPtr __instance, IntPtr data)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(data, skipVTables: true);
            var __ret = __target.GetSupportedSuites(__arg0);
            return __ret;
        }

        private static void _SendNoticesDelegateHook(IntPtr __instance, uint what, IntPtr notice)
        {
            var __target = __GetInstance(__instance);
            // what is passed through unchanged; only the notice pointer is wrapped.
            var __arg1 = Fentato.App.BMessage.__GetOrCreateInstance(notice, skipVTables: true);
            __target.SendNotices(what, __arg1);
        }

        private static void _AttachedToWindowDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.AttachedToWindow();
        }

        private static void _AllAttachedDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.AllAttached();
        }

        private static void _DetachedFromWindowDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.DetachedFromWindow();
        }

        private static void _AllDetachedDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.AllDetached();
        }

        private static void _DrawDelegateHook(IntPtr __instance, IntPtr updateRect)
        {
            var __target = __GetInstance(__instance);
            // The update rectangle is wrapped from the pointer native code passed, without a
            // skipVTables argument, unlike the message wrappers.
            var __arg0 = Fentato.Interface.BRect.__GetOrCreateInstance(updateRect);
            __target.Draw(__arg0);
        }

        private static void _MouseDownDelegateHook(IntPtr __instance, IntPtr where)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.Interface.BPoint.__GetOrCreateInstance(where);
            __target.MouseDown(__arg0);
        }

        private static void _MouseUpDelegateHook(IntPtr __instance, IntPtr where)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.Interface.BPoint.__GetOrCreateInstance(where);
            __target.MouseUp(__arg0);
        }

        /// <summary>
        /// code is passed through unchanged; the point and the drag message are wrapped from their
        /// native pointers.
        /// </summary>
        private static void _MouseMovedDelegateHook(IntPtr __instance, IntPtr where, uint code, IntPtr dragMessage)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.Interface.BPoint.__GetOrCreateInstance(where);
            var __arg2 = Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, skipVTables: true);
            __target.MouseMoved(__arg0, code, __arg2);
        }

        private static void _WindowActivatedDelegateHook(IntPtr __instance, bool state)
        {
            var __target = __GetInstance(__instance);
            __target.WindowActivated(state);
        }

        /// <summary>
        /// bytes is decoded from UTF-8 by the marshaller, while numBytes is forwarded as given and
        /// is not recomputed, so for multi-byte UTF-8 it can differ from bytes.Length.
        /// </summary>
        private static void _KeyDownDelegateHook(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] global::System.String bytes, int numBytes)
        {
            var __target = __GetInstance(__instance);
            __target.KeyDown(bytes, numBytes);
        }

        private static void _KeyUpDelegateHook(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] global::System.String bytes, int numBytes)
        {
            var __target = __GetInstance(__instance);
            __target.KeyUp(bytes, numBytes);
        }

        private static void _PulseDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Pulse();
        }

        private static void _FrameMovedDelegateHook(IntPtr __instance, IntPtr newPosition)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition);
            __target.FrameMoved(__arg0);
        }

        private static void _FrameResizedDelegateHook(IntPtr __instance, float newWidth, float newHeight)
        {
            var __target = __GetInstance(__instance);
            __target.FrameResized(newWidth, newHeight);
        }

        private static void _TargetedByScrollViewDelegateHook(IntPtr __instance, IntPtr scrollView)
        {
            var __target = __GetInstance(__instance);
            // The scroll view is wrapped with skipVTables true before TargetedByScrollView is
            // called.
            var __arg0 = Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, skipVTables: true);
            __target.TargetedByScrollView(__arg0);
        }

        private static void _ConstrainClippingRegionDelegateHook(IntPtr __instance, IntPtr region)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.Interface.BRegion.__GetOrCreateInstance(region, skipVTables: true);
            __target.ConstrainClippingRegion(__arg0);
        }

        private static void _SetDrawingModeDelegateHook(IntPtr __instance, global::Fentato.Interface.DrawingMode mode)
        {
            var __target = __GetInstance(__instance);
            __target.SetDrawingMode(mode);
        }

        private static void _SetPenSizeDelegateHook(IntPtr __instance, float size)
        {
            var __target = __GetInstance(__instance);
            __target.SetPenSize(size);
        }

        /// <summary>
        /// The color arrives by value as the raw struct and is wrapped with
        /// RgbColor.__CreateInstance before the call; the high and low color hooks do the same.
        /// </summary>
        private static void _SetViewColorDelegateHook(IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = global::Fentato.Interface.RgbColor.__CreateInstance(color);
            __target.SetViewColor(__arg0);
        }

        private static void _SetHighColorDelegateHook(IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = global::Fentato.Interface.RgbColor.__CreateInstance(color);
            __target.SetHighColor(__arg0);
        }

        private static void _SetLowColorDelegateHook(IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = global::Fentato.Interface.RgbColor.__CreateInstance(color);
            __target.SetLowColor(__arg0);
        }

        /// <summary>
        /// mask is passed through unchanged alongside the wrapped font.
        /// </summary>
        private static void _SetFontDelegateHook(IntPtr __instance, IntPtr font, uint mask)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.Interface.BFont.__GetOrCreateInstance(font);
            __target.SetFont(__arg0, mask);
        }

        private static void _SetFlagsDelegateHook(IntPtr __instance, uint flags)
        {
            var __target = __GetInstance(__instance);
            __target.SetFlags(flags);
        }

        private static void _SetResizingModeDelegateHook(IntPtr __instance, uint mode)
        {
            var __target = __GetInstance(__instance);
            __target.SetResizingMode(mode);
        }

        private static void _ScrollTo_1DelegateHook(IntPtr __instance, IntPtr where)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.Interface.BPoint.__GetOrCreateInstance(where);
            __target.ScrollTo(__arg0);
        }

        private static void _MakeFocusDelegateHook(IntPtr __instance, bool state)
        {
            var __target = __GetInstance(__instance);
            __target.MakeFocus(state);
        }

        private static void _ShowDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Show();
        }

        private static void _HideDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Hide();
        }

        private static void _ResizeToPreferredDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.ResizeToPreferred();
        }

        private static void _DrawAfterChildrenDelegateHook(IntPtr __instance, IntPtr updateRect)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.Interface.BRect.__GetOrCreateInstance(updateRect);
            __target.DrawAfterChildren(__arg0);
        }

        /// <summary>
        /// Native code takes the BSize result by value through a hidden buffer, passed first as
        /// __ret ahead of the object pointer. The managed result's bytes are copied into that
        /// buffer. A null result throws ArgumentNullException, since nothing could be written.
        /// </summary>
        private static void _MinSizeDelegateHook(global::System.IntPtr __ret, IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret0 = __target.MinSize();
            if (ReferenceEquals(__ret0, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            var s___ret = *(global::Fentato.Interface.BSize.__Internal*) __ret0.__Instance;
            *(global::Fentato.Interface.BSize.__Internal*)__ret = s___ret;
        }

        /// <summary>
        /// Same result-buffer handling as _MinSizeDelegateHook.
        /// </summary>
        private static void _MaxSizeDelegateHook(global::System.IntPtr __ret, IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret0 = __target.MaxSize();
            if (ReferenceEquals(__ret0, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            var s___ret = *(global::Fentato.Interface.BSize.__Internal*) __ret0.__Instance;
            *(global::Fentato.Interface.BSize.__Internal*)__ret = s___ret;
        }

        /// <summary>
        /// Same result-buffer handling as _MinSizeDelegateHook.
        /// </summary>
        private static void _PreferredSizeDelegateHook(global::System.IntPtr __ret, IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret0 = __target.PreferredSize();
            if (ReferenceEquals(__ret0, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            var s___ret = *(global::Fentato.Interface.BSize.__Internal*) __ret0.__Instance;
            *(global::Fentato.Interface.BSize.__Internal*)__ret = s___ret;
        }

        /// <summary>
        /// Same result-buffer handling, with BAlignment's layout in place of BSize.
        /// </summary>
        private static void _LayoutAlignmentDelegateHook(global::System.IntPtr __ret, IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret0 = __target.LayoutAlignment();
            if (ReferenceEquals(__ret0, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            var s___ret = *(global::Fentato.Interface.BAlignment.__Internal*) __ret0.__Instance;
            *(global::Fentato.Interface.BAlignment.__Internal*)__ret = s___ret;
        }

        private static bool _HasHeightForWidthDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.HasHeightForWidth();
            return __ret;
        }

        private static void _SetLayoutDelegateHook(IntPtr __instance, IntPtr layout)
        {
            var __target = __GetInstance(__instance);
            // The layout is wrapped from its native pointer without a skipVTables argument.
            var __arg0 = Fentato.Interface.BLayout.__GetOrCreateInstance(layout);
            __target.SetLayout(__arg0);
        }

        private static void _LayoutInvalidatedDelegateHook(IntPtr __instance, bool descendants)
        {
            var __target = __GetInstance(__instance);
            __target.LayoutInvalidated(descendants);
        }

        private static void _DoLayoutDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.DoLayout();
        }

        /// <summary>
        /// point arrives by value and is wrapped with BPoint.__CreateInstance. _tip is the address
        /// of a native pointer slot: when it is nonzero it is read once to wrap the current tool
        /// tip, and a zero address leads to wrapping a zero pointer.
        /// </summary>
        private static bool _GetToolTipAtDelegateHook(IntPtr __instance, global::Fentato.Interface.BPoint.__Internal point, IntPtr _tip)
        {
            var __target = __GetInstance(__instance);
            var __arg1 = global::Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == IntPtr.Zero ? IntPtr.Zero : *(IntPtr*) _tip);
            var __ret = __target.GetToolTipAt(global::Fentato.Interface.BPoint.__CreateInstance(point), __arg1);
            return __ret;
        }

        private static void _LayoutChangedDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.LayoutChanged();
        }

        private static int _SetTargetForItemsDelegateHook(IntPtr __instance, IntPtr target)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.App.BHandler.__GetOrCreateInstance(target, skipVTables: true);
            var __ret = __target.SetTargetForItems(__arg0);
            return __ret;
        }

        /// <summary>
        /// messenger arrives as a by-value struct. After it is wrapped, the native destructor runs
        /// on the argument's own storage at &amp;messenger, and only then is the managed method
        /// called.
        /// </summary>
        private static int _SetTargetForItems_1DelegateHook(IntPtr __instance, global::Fentato.App.BMessenger.__Internal messenger)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessenger.__CreateInstance(messenger);
            global::Fentato.App.BMessenger.__Internal.dtor((IntPtr) (&messenger));
            var __ret = __target.SetTargetForItems(__arg0);
            return __ret;
        }

        private static void _SetEnabledDelegateHook(IntPtr __instance, bool enable)
        {
            var __target = __GetInstance(__instance);
            __target.SetEnabled(enable);
        }

        private static void _SetRadioModeDelegateHook(IntPtr __instance, bool on)
        {
            var __target = __GetInstance(__instance);
            __target.SetRadioMode(on);
        }

        private static void _SetTriggersEnabledDelegateHook(IntPtr __instance, bool enable)
        {
            var __target = __GetInstance(__instance);
            __target.SetTriggersEnabled(enable);
        }

        private static void _SetMaxContentWidthDelegateHook(IntPtr __instance, float maxWidth)
        {
            var __target = __GetInstance(__instance);
            __target.SetMaxContentWidth(maxWidth);
        }

        /// <summary>
        /// Returns a BPoint by value through __ret, in the same way as the size hooks.
        /// </summary>
        private static void _ScreenLocationDelegateHook(global::System.IntPtr __ret, IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret0 = __target.ScreenLocation();
            if (ReferenceEquals(__ret0, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            var s___ret = *(global::Fentato.Interface.BPoint.__Internal*) __ret0.__Instance;
            *(global::Fentato.Interface.BPoint.__Internal*)__ret = s___ret;
        }

        /// <summary>
        /// The add_state value is passed through unchanged, and the managed bool goes back as the
        /// result.
        /// </summary>
        private static bool _AddDynamicItemDelegateHook(IntPtr __instance, Fentato.Interface.BMenu.AddState state)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.AddDynamicItem(state);
            return __ret;
        }

        private static void _DrawBackgroundDelegateHook(IntPtr __instance, IntPtr updateRect)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.Interface.BRect.__GetOrCreateInstance(updateRect);
            __target.DrawBackground(__arg0);
        }

        /// <summary>
        /// Installed at slot 77. It calls the virtual SetBorder, which, in a class without an
        /// override, ends in the native implementation through the original table.
        /// </summary>
        private static void _SetBorderDelegateHook(IntPtr __instance, global::Fentato.Interface.MenuBarBorder border)
        {
            var __target = __GetInstance(__instance);
            __target.SetBorder(border);
        }

        /// <summary>
        /// On first read while empty, the object's current first word is captured as its table.
        /// After SetupVTables the setter stores the loader's shared VTables, whose table is the
        /// original native one, so calls made through it go to native code and not to the hooks.
        /// </summary>
        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new IntPtr[]{ *((IntPtr*) __Instance.ToPointer() + 0) };

                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Acts only while __VTables reports IsTransient; it then patches the object's table
        /// pointer and keeps the VTables the loader returns.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = BMenuBar.VTableLoader.SetupVTables((IntPtr) __Instance, destructorOnly);
        }

        /// <summary>
        /// Native code supplies float pointers; dereferencing them as refs lets the override write
        /// straight into the caller's variables.
        /// </summary>
        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BMenuBar.__GetInstance(__instance);
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        /// <summary>
        /// Same pointer-to-ref handling as _GetPreferredSizeDelegateHook, for three outputs; width
        /// is a plain input.
        /// </summary>
        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BMenuBar.__GetInstance(__instance);
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// Builds the two patched tables once and shares them among all objects that reach it; each
        /// object then only gets its table pointer changed.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Set to true inside the lock only after both tables are complete; volatile keeps the
            /// flag's reads and writes from being reordered.
            /// </summary>
            private static volatile bool initialized = false;

            /// <summary>
            /// One entry each, because the object holds a single table pointer, at offset 0.
            /// </summary>
            private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];

            private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];

            /// <summary>
            /// 65 native-callable function pointers, one per hook, indexed in the order the static
            /// constructor fills them.
            /// </summary>
            private static readonly System.IntPtr[] Thunks = new System.IntPtr[65];

            /// <summary>
            /// Shared result given to every caller; its table is whatever table pointer the first
            /// instance held when setup ran.
            /// </summary>
            private static CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Holds the unmanaged memory of the cloned tables so it lasts as long as the loader's
            /// static state.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Runs once, before the loader is first used. Each += on a still-null delegate field
            /// simply stores the hook, and GetFunctionPointerForDelegate then gives the pointer
            /// native code can call. Thunk indexes here must stay in step with the slot assignments
            /// in SetupVTables.
            /// </summary>
            static VTableLoader()
            {
                BMenuBar._dtorDelegateInstance += BMenuBar._dtorDelegateHook;
                BMenuBar._ArchiveDelegateInstance += BMenuBar._ArchiveDelegateHook;
                BMenuBar._PerformDelegateInstance += BMenuBar._PerformDelegateHook;
                BMenuBar._AllUnarchivedDelegateInstance += BMenuBar._AllUnarchivedDelegateHook;
                BMenuBar._AllArchivedDelegateInstance += BMenuBar._AllArchivedDelegateHook;
                BMenuBar._MessageReceivedDelegateInstance += BMenuBar._MessageReceivedDelegateHook;
                BMenuBar._SetNextHandlerDelegateInstance += BMenuBar._SetNextHandlerDelegateHook;
                BMenuBar._AddFilterDelegateInstance += BMenuBar._AddFilterDelegateHook;
                BMenuBar._RemoveFilterDelegateInstance += BMenuBar._RemoveFilterDelegateHook;
                BMenuBar._SetFilterListDelegateInstance += BMenuBar._SetFilterListDelegateHook;
                BMenuBar._ResolveSpecifierDelegateInstance += BMenuBar._ResolveSpecifierDelegateHook;
                BMenuBar._GetSupportedSuitesDelegateInstance += BMenuBar._GetSupportedSuitesDelegateHook;
                BMenuBar._SendNoticesDelegateInstance += BMenuBar._SendNoticesDelegateHook;
                BMenuBar._AttachedToWindowDelegateInstance += BMenuBar._AttachedToWindowDelegateHook;
                BMenuBar._AllAttachedDelegateInstance += BMenuBar._AllAttachedDelegateHook;
                BMenuBar._DetachedFromWindowDelegateInstance += BMenuBar._DetachedFromWindowDelegateHook;
                BMenuBar._AllDetachedDelegateInstance += BMenuBar._AllDetachedDelegateHook;
                BMenuBar._DrawDelegateInstance += BMenuBar._DrawDelegateHook;
                BMenuBar._MouseDownDelegateInstance += BMenuBar._MouseDownDelegateHook;
                BMenuBar._MouseUpDelegateInstance += BMenuBar._MouseUpDelegateHook;
                BMenuBar._MouseMovedDelegateInstance += BMenuBar._MouseMovedDelegateHook;
                BMenuBar._WindowActivatedDelegateInstance += BMenuBar._WindowActivatedDelegateHook;
                BMenuBar._KeyDownDelegateInstance += BMenuBar._KeyDownDelegateHook;
                BMenuBar._KeyUpDelegateInstance += BMenuBar._KeyUpDelegateHook;
                BMenuBar._PulseDelegateInstance += BMenuBar._PulseDelegateHook;
                BMenuBar._FrameMovedDelegateInstance += BMenuBar._FrameMovedDelegateHook;
                BMenuBar._FrameResizedDelegateInstance += BMenuBar._FrameResizedDelegateHook;
                BMenuBar._TargetedByScrollViewDelegateInstance += BMenuBar._TargetedByScrollViewDelegateHook;
                BMenuBar._ConstrainClippingRegionDelegateInstance += BMenuBar._ConstrainClippingRegionDelegateHook;
                BMenuBar._SetDrawingModeDelegateInstance += BMenuBar._SetDrawingModeDelegateHook;
                BMenuBar._SetPenSizeDelegateInstance += BMenuBar._SetPenSizeDelegateHook;
                BMenuBar._SetViewColorDelegateInstance += BMenuBar._SetViewColorDelegateHook;
                BMenuBar._SetHighColorDelegateInstance += BMenuBar._SetHighColorDelegateHook;
                BMenuBar._SetLowColorDelegateInstance += BMenuBar._SetLowColorDelegateHook;
                BMenuBar._SetFontDelegateInstance += BMenuBar._SetFontDelegateHook;
                BMenuBar._SetFlagsDelegateInstance += BMenuBar._SetFlagsDelegateHook;
                BMenuBar._SetResizingModeDelegateInstance += BMenuBar._SetResizingModeDelegateHook;
                BMenuBar._ScrollTo_1DelegateInstance += BMenuBar._ScrollTo_1DelegateHook;
                BMenuBar._MakeFocusDelegateInstance += BMenuBar._MakeFocusDelegateHook;
                BMenuBar._ShowDelegateInstance += BMenuBar._ShowDelegateHook;
                BMenuBar._HideDelegateInstance += BMenuBar._HideDelegateHook;
                BMenuBar._GetPreferredSizeDelegateInstance += BMenuBar._GetPreferredSizeDelegateHook;
                BMenuBar._ResizeToPreferredDelegateInstance += BMenuBar._ResizeToPreferredDelegateHook;
                BMenuBar._DrawAfterChildrenDelegateInstance += BMenuBar._DrawAfterChildrenDelegateHook;
                BMenuBar._MinSizeDelegateInstance += BMenuBar._MinSizeDelegateHook;
                BMenuBar._MaxSizeDelegateInstance += BMenuBar._MaxSizeDelegateHook;
                BMenuBar._PreferredSizeDelegateInstance += BMenuBar._PreferredSizeDelegateHook;
                BMenuBar._LayoutAlignmentDelegateInstance += BMenuBar._LayoutAlignmentDelegateHook;
                BMenuBar._HasHeightForWidthDelegateInstance += BMenuBar._HasHeightForWidthDelegateHook;
                BMenuBar._GetHeightForWidthDelegateInstance += BMenuBar._GetHeightForWidthDelegateHook;
                BMenuBar._SetLayoutDelegateInstance += BMenuBar._SetLayoutDelegateHook;
                BMenuBar._LayoutInvalidatedDelegateInstance += BMenuBar._LayoutInvalidatedDelegateHook;
                BMenuBar._DoLayoutDelegateInstance += BMenuBar._DoLayoutDelegateHook;
                BMenuBar._GetToolTipAtDelegateInstance += BMenuBar._GetToolTipAtDelegateHook;
                BMenuBar._LayoutChangedDelegateInstance += BMenuBar._LayoutChangedDelegateHook;
                BMenuBar._SetTargetForItemsDelegateInstance += BMenuBar._SetTargetForItemsDelegateHook;
                BMenuBar._SetTargetForItems_1DelegateInstance += BMenuBar._SetTargetForItems_1DelegateHook;
                BMenuBar._SetEnabledDelegateInstance += BMenuBar._SetEnabledDelegateHook;
                BMenuBar._SetRadioModeDelegateInstance += BMenuBar._SetRadioModeDelegateHook;
                BMenuBar._SetTriggersEnabledDelegateInstance += BMenuBar._SetTriggersEnabledDelegateHook;
                BMenuBar._SetMaxContentWidthDelegateInstance += BMenuBar._SetMaxContentWidthDelegateHook;
                BMenuBar._ScreenLocationDelegateInstance += BMenuBar._ScreenLocationDelegateHook;
                BMenuBar._AddDynamicItemDelegateInstance += BMenuBar._AddDynamicItemDelegateHook;
                BMenuBar._DrawBackgroundDelegateInstance += BMenuBar._DrawBackgroundDelegateHook;
                BMenuBar._SetBorderDelegateInstance += BMenuBar._SetBorderDelegateHook;
                // Thunks[0] is the destructor hook and the only thunk placed in the
                // destructor-only table.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr>(BMenuBar._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool>(BMenuBar._ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr>(BMenuBar._PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr>(BMenuBar._AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr>(BMenuBar._AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._MessageReceivedDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate<Fentato.App.Delegates.Action___IntPtr___IntPtr>(BMenuBar._SetNextHandlerDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate<Fentato.App.Delegates.Action___IntPtr___IntPtr>(BMenuBar._AddFilterDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate<Fentato.App.Delegates.Func_bool___IntPtr___IntPtr>(BMenuBar._RemoveFilterDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate<Fentato.App.Delegates.Action___IntPtr___IntPtr>(BMenuBar._SetFilterListDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8>(BMenuBar._ResolveSpecifierDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr>(BMenuBar._GetSupportedSuitesDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate<Fentato.App.Delegates.Action___IntPtr_uint___IntPtr>(BMenuBar._SendNoticesDelegateInstance);
                Thunks[13] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr>(BMenuBar._AttachedToWindowDelegateInstance);
                Thunks[14] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr>(BMenuBar._AllAttachedDelegateInstance);
                Thunks[15] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr>(BMenuBar._DetachedFromWindowDelegateInstance);
                Thunks[16] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr>(BMenuBar._AllDetachedDelegateInstance);
                Thunks[17] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._DrawDelegateInstance);
                Thunks[18] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._MouseDownDelegateInstance);
                Thunks[19] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._MouseUpDelegateInstance);
                Thunks[20] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr>(BMenuBar._MouseMovedDelegateInstance);
                Thunks[21] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_bool>(BMenuBar._WindowActivatedDelegateInstance);
                Thunks[22] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_string8_int>(BMenuBar._KeyDownDelegateInstance);
                Thunks[23] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_string8_int>(BMenuBar._KeyUpDelegateInstance);
                Thunks[24] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr>(BMenuBar._PulseDelegateInstance);
                Thunks[25] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._FrameMovedDelegateInstance);
                Thunks[26] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_float_float>(BMenuBar._FrameResizedDelegateInstance);
                Thunks[27] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._TargetedByScrollViewDelegateInstance);
                Thunks[28] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._ConstrainClippingRegionDelegateInstance);
                Thunks[29] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode>(BMenuBar._SetDrawingModeDelegateInstance);
                Thunks[30] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_float>(BMenuBar._SetPenSizeDelegateInstance);
                Thunks[31] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal>(BMenuBar._SetViewColorDelegateInstance);
                Thunks[32] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal>(BMenuBar._SetHighColorDelegateInstance);
                Thunks[33] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal>(BMenuBar._SetLowColorDelegateInstance);
                Thunks[34] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint>(BMenuBar._SetFontDelegateInstance);
                Thunks[35] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_uint>(BMenuBar._SetFlagsDelegateInstance);
                Thunks[36] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_uint>(BMenuBar._SetResizingModeDelegateInstance);
                Thunks[37] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._ScrollTo_1DelegateInstance);
                Thunks[38] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_bool>(BMenuBar._MakeFocusDelegateInstance);
                Thunks[39] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr>(BMenuBar._ShowDelegateInstance);
                Thunks[40] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr>(BMenuBar._HideDelegateInstance);
                Thunks[41] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr>(BMenuBar._GetPreferredSizeDelegateInstance);
                Thunks[42] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr>(BMenuBar._ResizeToPreferredDelegateInstance);
                Thunks[43] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._DrawAfterChildrenDelegateInstance);
                Thunks[44] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._MinSizeDelegateInstance);
                Thunks[45] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._MaxSizeDelegateInstance);
                Thunks[46] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._PreferredSizeDelegateInstance);
                Thunks[47] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._LayoutAlignmentDelegateInstance);
                Thunks[48] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Func_bool___IntPtr>(BMenuBar._HasHeightForWidthDelegateInstance);
                Thunks[49] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr>(BMenuBar._GetHeightForWidthDelegateInstance);
                Thunks[50] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._SetLayoutDelegateInstance);
                Thunks[51] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_bool>(BMenuBar._LayoutInvalidatedDelegateInstance);
                Thunks[52] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr>(BMenuBar._DoLayoutDelegateInstance);
                Thunks[53] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr>(BMenuBar._GetToolTipAtDelegateInstance);
                Thunks[54] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr>(BMenuBar._LayoutChangedDelegateInstance);
                Thunks[55] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr>(BMenuBar._SetTargetForItemsDelegateInstance);
                Thunks[56] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Func_int___IntPtr_Fentato_App_BMessenger___Internal>(BMenuBar._SetTargetForItems_1DelegateInstance);
                Thunks[57] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_bool>(BMenuBar._SetEnabledDelegateInstance);
                Thunks[58] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_bool>(BMenuBar._SetRadioModeDelegateInstance);
                Thunks[59] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_bool>(BMenuBar._SetTriggersEnabledDelegateInstance);
                Thunks[60] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_float>(BMenuBar._SetMaxContentWidthDelegateInstance);
                Thunks[61] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._ScreenLocationDelegateInstance);
                Thunks[62] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BMenu_add_state>(BMenuBar._AddDynamicItemDelegateInstance);
                Thunks[63] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(BMenuBar._DrawBackgroundDelegateInstance);
                Thunks[64] = Marshal.GetFunctionPointerForDelegate<Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_menu_bar_border>(BMenuBar._SetBorderDelegateInstance);
            }

            /// <summary>
            /// The lock serialises first-time setup; after that, each call only writes a table
            /// pointer into its own object.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                lock (ManagedVTables)
                {
                    if (!initialized)
                    {
                        // The table pointer the instance holds at this moment is kept as the
                        // original; calls made later through __VTables go to it.
                        VTables.Tables = new IntPtr[]{ *(IntPtr*) (instance + 0) };
                        // Room for 84 delegates, one for each entry cloned below.
                        VTables.Methods = new Delegate[1][];
                        VTables.Methods[0] = new Delegate[84];
                        // CloneTable copies 84 entries of the instance's table into memory tracked
                        // by SafeHandles. The destructor-only copy then swaps slot 1 for the
                        // destructor thunk and keeps every other entry native.
                        ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 84, 2);
                        ManagedVTablesDtorOnly[0][1] = Thunks[0];
                        // The full copy starts out identical and then receives all 65 thunks.
                        ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 84, 2);
                        ManagedVTables[0][1] = Thunks[0];
                        ManagedVTables[0][2] = Thunks[1];
                        ManagedVTables[0][3] = Thunks[2];
                        ManagedVTables[0][4] = Thunks[3];
                        ManagedVTables[0][5] = Thunks[4];
                        // Slot 6 is skipped and keeps its native entry, as do slots 15 to 17, 60
                        // to 63, 73 to 76 and 78 to 83, which have no hook. Example: slot 7 gets
                        // Thunks[5], the MessageReceived hook, so table slot and thunk index
                        // differ by two here.
                        ManagedVTables[0][7] = Thunks[5];
                        ManagedVTables[0][8] = Thunks[6];
                        ManagedVTables[0][9] = Thunks[7];
                        ManagedVTables[0][10] = Thunks[8];
                        ManagedVTables[0][11] = Thunks[9];
                        ManagedVTables[0][12] = Thunks[10];
                        ManagedVTables[0][13] = Thunks[11];
                        ManagedVTables[0][14] = Thunks[12];
                        // The gap at 15 to 17 shifts the offset: slot 18 takes Thunks[13], the
                        // AttachedToWindow hook.
                        ManagedVTables[0][18] = Thunks[13];
                        ManagedVTables[0][19] = Thunks[14];
                        ManagedVTables[0][20] = Thunks[15];
                        ManagedVTables[0][21] = Thunks[16];
                        ManagedVTables[0][22] = Thunks[17];
                        ManagedVTables[0][23] = Thunks[18];
                        ManagedVTables[0][24] = Thunks[19];
                        ManagedVTables[0][25] = Thunks[20];
                        ManagedVTables[0][26] = Thunks[21];
                        ManagedVTables[0][27] = Thunks[22];
                        ManagedVTables[0][28] = Thunks[23];
                        ManagedVTables[0][29] = Thunks[24];
                        ManagedVTables[0][30] = Thunks[25];
                        ManagedVTables[0][31] = Thunks[26];
                        ManagedVTables[0][32] = Thunks[27];
                        ManagedVTables[0][33] = Thunks[28];
                        ManagedVTables[0][34] = Thunks[29];
                        ManagedVTables[0][35] = Thunks[30];
                        ManagedVTables[0][36] = Thunks[31];
                        ManagedVTables[0][37] = Thunks[32];
                        ManagedVTables[0][38] = Thunks[33];
                        ManagedVTables[0][39] = Thunks[34];
                        ManagedVTables[0][40] = Thunks[35];
                        ManagedVTables[0][41] = Thunks[36];
                        ManagedVTables[0][42] = Thunks[37];
                        ManagedVTables[0][43] = Thunks[38];
                        ManagedVTables[0][44] = Thunks[39];
                        ManagedVTables[0][45] = Thunks[40];
                        ManagedVTables[0][46] = Thunks[41];
                        ManagedVTables[0][47] = Thunks[42];
                        ManagedVTables[0][48] = Thunks[43];
                        ManagedVTables[0][49] = Thunks[44];
                        ManagedVTables[0][50] = Thunks[45];
                        ManagedVTables[0][51] = Thunks[46];
                        ManagedVTables[0][52] = Thunks[47];
                        ManagedVTables[0][53] = Thunks[48];
                        ManagedVTables[0][54] = Thunks[49];
                        ManagedVTables[0][55] = Thunks[50];
                        ManagedVTables[0][56] = Thunks[51];
                        ManagedVTables[0][57] = Thunks[52];
                        ManagedVTables[0][58] = Thunks[53];
                        ManagedVTables[0][59] = Thunks[54];
                        // After the gap at 60 to 63, the thunks resume at slot 64 with the two
                        // SetTargetForItems overloads.
                        ManagedVTables[0][64] = Thunks[55];
                        ManagedVTables[0][65] = Thunks[56];
                        ManagedVTables[0][66] = Thunks[57];
                        ManagedVTables[0][67] = Thunks[58];
                        ManagedVTables[0][68] = Thunks[59];
                        ManagedVTables[0][69] = Thunks[60];
                        ManagedVTables[0][70] = Thunks[61];
                        ManagedVTables[0][71] = Thunks[62];
                        ManagedVTables[0][72] = Thunks[63];
                        // Slot 77 gets Thunks[64], the SetBorder hook, which is the slot number
                        // the managed SetBorder reads from the original table.
                        ManagedVTables[0][77] = Thunks[64];
                        // Set last, once both tables are fully built.
                        initialized = true;
                    }
                }
                // Outside the lock, the object's first word is pointed at one of the two shared
                // tables, so every patched object of this class uses the same table memory.
                if (destructorOnly) 
                    *(void**) instance = ManagedVTablesDtorOnly[0];
                else
                    *(void**) instance = ManagedVTables[0];
                // Returns the shared VTables, whose table is the original native one; the caller
                // stores it as its __VTables.
                return VTables;
            }
        }
    }
}
