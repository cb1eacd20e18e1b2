/*
 * Wraps a native tab view object so managed code can create it, call it and override its virtual
 * methods. Construction allocates a fixed-size unmanaged block, records a native-to-managed
 * mapping, runs the native constructor through an exported entry point, and then replaces the
 * object's virtual table pointer with a managed copy. In that copy, selected slots point at static
 * hook methods. Each hook finds the managed object by its native address and calls its virtual
 * method, so a subclass override runs when native code calls that slot. Wrapper methods for
 * virtual members call the native implementation through the table saved before the swap, while
 * non-virtual members call exported functions directly. Dispose restores the saved table, removes
 * the mapping, can run the native destructor and frees memory this wrapper owns.
 */
namespace Fentato.Interface;

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using Fentato.App;
using Fentato.Interface.Delegates;
using Fentato.Support;

public unsafe partial class BTabView : BView, global::System.IDisposable
{
    /// <summary>
    /// Each hook's delegate is held in a static field for the life of the process.
    /// Marshal.GetFunctionPointerForDelegate does not keep a delegate alive, so without these
    /// references the collector could reclaim a delegate whose function pointer still sits in the
    /// managed table. Each delegate type matches the native signature, with the object pointer
    /// first, or second after a hidden result pointer.
    /// </summary>
    private static Action___IntPtr _dtorDelegateInstance;
    private static Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;
    private static Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;
    private static Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;
    private static Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;
    private static Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;
    private static Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;
    private static Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;
    private static Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;
    private static Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;
    private static Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;
    private static Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;
    private static Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;
    private static Action___IntPtr _AttachedToWindowDelegateInstance;
    private static Action___IntPtr _AllAttachedDelegateInstance;
    private static Action___IntPtr _DetachedFromWindowDelegateInstance;
    private static Action___IntPtr _AllDetachedDelegateInstance;
    private static Action___IntPtr___IntPtr _DrawDelegateInstance;
    private static Action___IntPtr___IntPtr _MouseDownDelegateInstance;
    private static Action___IntPtr___IntPtr _MouseUpDelegateInstance;
    private static Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;
    private static Action___IntPtr_bool _WindowActivatedDelegateInstance;
    private static Action___IntPtr_string8_int _KeyDownDelegateInstance;
    private static Action___IntPtr_string8_int _KeyUpDelegateInstance;
    private static Action___IntPtr _PulseDelegateInstance;
    private static Action___IntPtr___IntPtr _FrameMovedDelegateInstance;
    private static Action___IntPtr_float_float _FrameResizedDelegateInstance;
    private static Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;
    private static Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;
    private static Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;
    private static Action___IntPtr_float _SetPenSizeDelegateInstance;
    private static Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetViewColorDelegateInstance;
    private static Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetHighColorDelegateInstance;
    private static Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetLowColorDelegateInstance;
    private static Action___IntPtr___IntPtr_uint _SetFontDelegateInstance;
    private static Action___IntPtr_uint _SetFlagsDelegateInstance;
    private static Action___IntPtr_uint _SetResizingModeDelegateInstance;
    private static Action___IntPtr___IntPtr _ScrollTo_1DelegateInstance;
    private static Action___IntPtr_bool _MakeFocusDelegateInstance;
    private static Action___IntPtr _ShowDelegateInstance;
    private static Action___IntPtr _HideDelegateInstance;
    private static Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;
    private static Action___IntPtr _ResizeToPreferredDelegateInstance;
    private static Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;
    private static Action___IntPtr___IntPtr _MinSizeDelegateInstance;
    private static Action___IntPtr___IntPtr _MaxSizeDelegateInstance;
    private static Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;
    private static Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;
    private static Func_bool___IntPtr _HasHeightForWidthDelegateInstance;
    private static Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;
    private static Action___IntPtr___IntPtr _SetLayoutDelegateInstance;
    private static Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;
    private static Action___IntPtr _DoLayoutDelegateInstance;
    private static Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;
    private static Action___IntPtr _LayoutChangedDelegateInstance;
    private static Action___IntPtr_int _SelectDelegateInstance;
    private static Action___IntPtr_int_bool _SetFocusTabDelegateInstance;
    private static Action___IntPtr___IntPtr _DrawTabsDelegateInstance;
    private static Action___IntPtr___IntPtr _DrawBoxDelegateInstance;
    private static Action___IntPtr___IntPtr_int _TabFrameDelegateInstance;
    private static Action___IntPtr___IntPtr___IntPtr _AddTabDelegateInstance;
    private static Func___IntPtr___IntPtr_int _RemoveTabDelegateInstance;
    private static Func___IntPtr___IntPtr_int _TabAtDelegateInstance;
    private static Action___IntPtr_Fentato_Interface_button_width _SetTabWidthDelegateInstance;
    private static Action___IntPtr_float _SetTabHeightDelegateInstance;
    private static Action___IntPtr_Fentato_Interface_border_style _SetBorderDelegateInstance;
    private static Action___IntPtr_Fentato_Interface_BTabView_TabSides _SetTabSideDelegateInstance;

    /// <summary>
    /// Mirrors the native object's memory, so field order and field sizes must not change. Size =
    /// 360 fixes the total that sizeof reports, and every allocation in this class uses that size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 360)]
    public struct __Internal
    {
        /// <summary>
        /// Sits at offset zero of the object. SetupVTables, the __VTables getter and Dispose all
        /// read or overwrite the pointer at __Instance + 0, which is this field.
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
        /// The reserved arrays hold space that the native layout expects. Removing or resizing one
        /// would shift every later field.
        /// </summary>
        internal fixed uint _reserved1[3];

        internal int _unused_int1;

        internal uint fFlags;

        internal BPoint.__Internal fParentOffset;

        internal global::System.IntPtr fOwner;

        internal global::System.IntPtr fParent;

        internal global::System.IntPtr fNextSibling;

        internal global::System.IntPtr fPreviousSibling;

        internal global::System.IntPtr fFirstChild;

        internal short fShowLevel;

        /// <summary>
        /// One-byte native flags are declared as byte so each takes exactly one byte and the struct
        /// stays blittable for the direct pointer writes used in this class.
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

        internal BRect.__Internal fBounds;

        internal global::System.IntPtr fShelf;

        internal uint fEventMask;

        internal uint fEventOptions;

        internal uint fMouseEventOptions;

        internal global::System.IntPtr fLayoutData;

        internal global::System.IntPtr fToolTip;

        internal fixed uint _reserved2[6];

        /// <summary>
        /// The tab view's own members follow the inherited reserved block. No method here reads
        /// them directly; each goes through an exported function or a table slot.
        /// </summary>
        internal global::System.IntPtr fTabList;

        internal global::System.IntPtr fContainerView;

        internal ButtonWidth fTabWidthSetting;

        internal float fTabWidth;

        internal float fTabHeight;

        internal int fSelection;

        internal int fInitialSelection;

        internal int fFocus;

        internal float fTabOffset;

        internal BorderStyle fBorderStyle;

        /// <summary>
        /// TabSides has uint as its underlying type, which gives this field four bytes in the
        /// layout.
        /// </summary>
        internal BTabView.TabSides fTabSide;

        /// <summary>
        /// Trailing reserved space completes the fixed 360-byte size.
        /// </summary>
        internal fixed uint _reserved3[9];

        /// <summary>
        /// Constructs the object in memory the caller has already allocated, which is passed as
        /// __instance. The name is converted by CppSharp's UTF8Marshaller.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN8BTabViewC2EPKc12button_widthj")]
        internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] global::System.String name, Fentato.Interface.ButtonWidth width, uint flags);

        /// <summary>
        /// The frame is passed as a pointer to a rectangle the caller owns, so the managed caller
        /// must supply a non-null BRect.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN8BTabViewC2E5BRectPKc12button_widthjj")]
        internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] global::System.String name, Fentato.Interface.ButtonWidth width, uint resizeMask, uint flags);

        /// <summary>
        /// Builds the object from an archive message. The managed side passes a zero pointer when
        /// its archive argument is null.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN8BTabViewC2EP8BMessage")]
        internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

        /// <summary>
        /// Static, so it takes no instance pointer. It returns a native pointer that the managed
        /// Instantiate wraps and records.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN8BTabView11InstantiateEP8BMessage")]
        internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

        /// <summary>
        /// The remaining imports are const accessors that take the object pointer, plus an index or
        /// tab pointer where needed. They are called directly and never through the table, so
        /// subclasses cannot override them.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK8BTabView9SelectionEv")]
        internal static extern int Selection(global::System.IntPtr __instance);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK8BTabView8FocusTabEv")]
        internal static extern int FocusTab(global::System.IntPtr __instance);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK8BTabView8TabWidthEv")]
        internal static extern Fentato.Interface.ButtonWidth TabWidth(global::System.IntPtr __instance);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK8BTabView9TabHeightEv")]
        internal static extern float TabHeight(global::System.IntPtr __instance);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK8BTabView6BorderEv")]
        internal static extern Fentato.Interface.BorderStyle Border(global::System.IntPtr __instance);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK8BTabView7TabSideEv")]
        internal static extern Fentato.Interface.BTabView.TabSides TabSide(global::System.IntPtr __instance);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK8BTabView13ContainerViewEv")]
        internal static extern global::System.IntPtr ContainerView(global::System.IntPtr __instance);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK8BTabView9CountTabsEv")]
        internal static extern int CountTabs(global::System.IntPtr __instance);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK8BTabView10ViewForTabEi")]
        internal static extern global::System.IntPtr ViewForTab(global::System.IntPtr __instance, int tabIndex);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK8BTabView7IndexOfEP4BTab")]
        internal static extern int IndexOf(global::System.IntPtr __instance, global::System.IntPtr tab);
    }

    /// <summary>
    /// Wraps a native pointer without checking or updating the native-to-managed map, and a zero
    /// pointer yields null. Every call makes a new wrapper, so two calls with the same pointer
    /// return two distinct objects.
    /// </summary>
    internal static new BTabView __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        return new BTabView((void*) native, skipVTables);
    }

    /// <summary>
    /// Returns the mapped wrapper if one exists and otherwise creates a new one. When saveInstance
    /// is false the new wrapper is not recorded, so the next call for the same pointer creates
    /// another. The cast throws InvalidCastException if the mapped object is a different
    /// BArchivable type.
    /// </summary>
    internal static new BTabView __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
    {
        if (native == global::System.IntPtr.Zero)
            return null;
        global::Fentato.Support.BArchivable __result0;
        if (BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
            return (BTabView) __result0;
        var __result1 = BTabView.__CreateInstance(native, skipVTables);
        if (saveInstance)
            BArchivable.__RecordNativeToManagedMapping(native, __result1);
        return __result1;
    }

    /// <summary>
    /// The hooks call this with the native object pointer they receive. A missing mapping means the
    /// object was never recorded or has already been disposed, and the method throws. For owned
    /// instances it calls SetupVTables again, which does nothing unless the tables are transient.
    /// </summary>
    internal static new BTabView __GetInstance(global::System.IntPtr native)
    {
        global::Fentato.Support.BArchivable __result0;
        if (!BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
            throw new global::System.Exception("No managed instance was found");

        var __instance = (BTabView) __result0;
        if (__instance.__ownsNativeInstance)
            __instance.SetupVTables();
        return __instance;
    }

    /// <summary>
    /// Builds an owned copy of a struct value. __CopyValue allocates and fills unmanaged memory,
    /// and the private constructor below records the mapping.
    /// </summary>
    internal static new BTabView __CreateInstance(BTabView.__Internal native, bool skipVTables = false)
    {
        return new BTabView(native, skipVTables);
    }

    /// <summary>
    /// Allocates sizeof(__Internal), which is 360 bytes, with AllocHGlobal and writes the struct
    /// into it by value. The block belongs to the new wrapper and is freed in Dispose because the
    /// caller sets __ownsNativeInstance.
    /// </summary>
    private static void* __CopyValue(BTabView.__Internal native)
    {
        var ret = Marshal.AllocHGlobal(sizeof(BTabView.__Internal));
        *(BTabView.__Internal*) ret = native;
        return ret.ToPointer();
    }

    /// <summary>
    /// The chained constructor runs first with the copied block. As a result, table setup in the
    /// protected constructor happens before ownership is marked and before the mapping is recorded.
    /// </summary>
    private BTabView(BTabView.__Internal native, bool skipVTables = false)
        : this(__CopyValue(native), skipVTables)
    {
        __ownsNativeInstance = true;
        BArchivable.__RecordNativeToManagedMapping(__Instance, this);
    }

    /// <summary>
    /// Every other constructor chains here. A null pointer returns at once, leaving __Instance for
    /// the public constructors to fill. Otherwise the table is set up destructor-only unless
    /// skipVTables is true.
    /// </summary>
    protected BTabView(void* native, bool skipVTables = false)
        : base(native, skipVTables)
    {
        if (native == null)
            return;
        if (!skipVTables)
            SetupVTables(true);
    }

    /// <summary>
    /// The steps must run in this order. Memory is allocated, ownership is set and the mapping is
    /// recorded before the native constructor runs. The table is swapped last because SetupVTables
    /// clones the table the native constructor wrote at offset zero. For an exact BTabView the
    /// argument is true and only the destructor is redirected. For a subclass the comparison is
    /// false, so the full managed table is installed and its overrides receive native calls.
    /// </summary>
    public BTabView(string name, ButtonWidth width = ButtonWidth.WidthFromWidest, uint flags = ((uint) 0xae000000UL))
        : this((void*) 0)
    {
        __Instance = Marshal.AllocHGlobal(sizeof(BTabView.__Internal));
        __ownsNativeInstance = true;
        BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        __Internal.ctor((__Instance), name, width, flags);
        SetupVTables(GetType().FullName == "Fentato.Interface.BTabView");
    }

    /// <summary>
    /// A null frame is rejected because the rectangle is passed to native code by value. The check
    /// comes before the memory is allocated and the mapping is recorded.
    /// </summary>
    public BTabView(BRect frame, string name, ButtonWidth width, uint resizeMask, uint flags = ((uint) 0xae000000UL))
        : this((void*) 0)
    {
        if (ReferenceEquals(frame, null))
            throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
        var __arg0 = frame.__Instance;
        __Instance = Marshal.AllocHGlobal(sizeof(BTabView.__Internal));
        __ownsNativeInstance = true;
        BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        __Internal.ctor((__Instance), __arg0, name, width, resizeMask, flags);
        SetupVTables(GetType().FullName == "Fentato.Interface.BTabView");
    }
    /// <summary>
    /// Bit values for the side on which tabs sit. Each member is a distinct bit, so values can be
    /// combined; for example, kLeftSide | kTopSide is 1 + 4 = 5. SetTabSide passes the value
    /// unchanged to the native implementation.
    /// </summary>
    [System.Flags]
    public enum TabSides : uint
    {
        kLeftSide = (1 << 0),
        kRightSide = (1 << 1),
        kTopSide = (1 << 2),
        kBottomSide = (1 << 3)
    }

    /// <summary>
    /// Uses the same allocation, ownership and mapping order as the name constructor. A null
    /// archive is not rejected but passed as a zero pointer.
    /// </summary>
    public BTabView(BMessage archive)
        : this((void*) 0)
    {
        __Instance = Marshal.AllocHGlobal(sizeof(BTabView.__Internal));
        __ownsNativeInstance = true;
        BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
        __Internal.ctor((__Instance), __arg0);
        SetupVTables(GetType().FullName == "Fentato.Interface.BTabView");
    }

    /// <summary>
    /// Chains to the full frame constructor with fixed resize-mask and flags values, so the
    /// null-frame check there applies here too. The default width here is WidthAsUsual, while the
    /// name-only constructor defaults to WidthFromWidest.
    /// </summary>
    public BTabView(BRect frame, string name, ButtonWidth width = ButtonWidth.WidthAsUsual)
        : this(frame, name, width, 0x1234, 0xae000000U) {}

    /// <summary>
    /// Finalizer path. disposing is false, and the native destructor runs only when this wrapper
    /// owns the native memory, so wrappers around pointers from native code leave the object alone.
    /// </summary>
    ~BTabView()
    {
        Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
    }

    /// <summary>
    /// Calling this twice is harmless: the second call finds __Instance zero and returns. The
    /// mapping is removed first, so any hook that arrives for this pointer afterwards makes
    /// __GetInstance throw rather than reach a wrapper that is being torn down.
    /// </summary>
    protected internal override void Dispose(bool disposing, bool callNativeDtor)
    {
        if (__Instance == IntPtr.Zero)
            return;
        WeakReference<BArchivable> __dummy;
        NativeToManagedMap.TryRemove(__Instance, out __dummy);
        *(IntPtr*) (__Instance + 0) = __VTables.Tables[0];
        // The mangled entry names follow the Itanium C++ ABI. Under that ABI, slot 0 is the
        // complete-object destructor, which destroys the object without freeing its memory, so the
        // block is freed separately below.
        if (callNativeDtor)
            __VTables.GetMethodDelegate<Action___IntPtr>(0, 0, 0)(__Instance);
        // Memory is freed only when this wrapper allocated it. For wrappers around pointers
        // obtained from native code, the native side keeps ownership.
        if (__ownsNativeInstance)
            Marshal.FreeHGlobal(__Instance);
        // Setting __Instance to zero marks the wrapper as disposed, and the early return at the
        // top depends on it.
        __Instance = IntPtr.Zero;
    }

    /// <summary>
    /// This override and the other one-line overrides below forward to the base unchanged. Each
    /// hook calls its method virtually on the mapped object, so once the full managed table is
    /// installed, a subclass override is what native callers reach.
    /// </summary>
    public override int Archive(BMessage into, bool deep = true)
    {
        return base.Archive(into, deep);
    }

    public override int AllUnarchived(BMessage from)
    {
        return base.AllUnarchived(from);
    }

    public override int Perform(uint d, global::System.IntPtr arg)
    {
        return base.Perform(d, arg);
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

    public override void Draw(BRect updateRect)
    {
        base.Draw(updateRect);
    }

    public override void MessageReceived(BMessage message)
    {
        base.MessageReceived(message);
    }

    public override void KeyDown(string bytes, int numBytes)
    {
        base.KeyDown(bytes, numBytes);
    }

    public override void MouseDown(BPoint where)
    {
        base.MouseDown(where);
    }

    public override void MouseUp(BPoint where)
    {
        base.MouseUp(where);
    }

    public override void MouseMoved(BPoint where, uint transit, BMessage dragMessage)
    {
        base.MouseMoved(where, transit, dragMessage);
    }

    public override void Pulse()
    {
        base.Pulse();
    }

    /// <summary>
    /// Looks up slot 64 in __VTables.Tables, which after setup holds the table read before the
    /// swap, so the call reaches the native implementation. In the managed table, slot 64 points at
    /// the Select hook, and calling through it here would dispatch back into an override. A
    /// subclass's base.Select call therefore ends in native code.
    /// </summary>
    public virtual void Select(int index)
    {
        __VTables.GetMethodDelegate<Action___IntPtr_int>(0, 64, 0)(__Instance, index);
    }

    /// <summary>
    /// Reads the selection index through the exported function, not through the table.
    /// </summary>
    public int Selection()
    {
        var __ret = BTabView.__Internal.Selection(__Instance);
        return __ret;
    }

    public override void WindowActivated(bool active)
    {
        base.WindowActivated(active);
    }

    public override void MakeFocus(bool focused = true)
    {
        base.MakeFocus(focused);
    }

    /// <summary>
    /// Slot 65 of the saved native table, following the same pattern as Select.
    /// </summary>
    public virtual void SetFocusTab(int tab, bool focused)
    {
        __VTables.GetMethodDelegate<Action___IntPtr_int_bool>(0, 65, 0)(__Instance, tab, focused);
    }

    public int FocusTab()
    {
        var __ret = BTabView.__Internal.FocusTab(__Instance);
        return __ret;
    }

    /// <summary>
    /// The native method returns the rectangle by value. Under the Itanium ABI the caller provides
    /// the result memory as a hidden first argument, ahead of the object pointer. A stack
    /// __Internal is therefore passed by address, filled by slot 66 and then wrapped.
    /// </summary>
    public virtual BRect DrawTabs()
    {
        var __slot = __VTables.GetMethodDelegate<Action___IntPtr___IntPtr>(0, 66, 0);
        var __ret = new BRect.__Internal();
        __slot(new IntPtr(&__ret), __Instance);
        return BRect.__CreateInstance(__ret);
    }

    /// <summary>
    /// The null check comes after the slot lookup but before any native call. The rectangle is
    /// passed by value, so there is nothing to pass for null.
    /// </summary>
    public virtual void DrawBox(BRect selectedTabRect)
    {
        var __slot = __VTables.GetMethodDelegate<Action___IntPtr___IntPtr>(0, 67, 0);
        if (ReferenceEquals(selectedTabRect, null))
            throw new global::System.ArgumentNullException("selectedTabRect", "Cannot be null because it is passed by value.");
        var __arg0 = selectedTabRect.__Instance;
        __slot(__Instance, __arg0);
    }

    /// <summary>
    /// Uses the same hidden-result pattern as DrawTabs, through slot 68, with the index appended
    /// after the object pointer. The index is passed to native code as given.
    /// </summary>
    public virtual BRect TabFrame(int index)
    {
        var __slot = __VTables.GetMethodDelegate<Action___IntPtr___IntPtr_int>(0, 68, 0);
        var __ret = new BRect.__Internal();
        __slot(new IntPtr(&__ret), __Instance, index);
        return BRect.__CreateInstance(__ret);
    }

    public override void SetFlags(uint flags)
    {
        base.SetFlags(flags);
    }

    public override void SetResizingMode(uint mode)
    {
        base.SetResizingMode(mode);
    }

    public override void ResizeToPreferred()
    {
        base.ResizeToPreferred();
    }

    public override void GetPreferredSize(ref float _width, ref float _height)
    {
        base.GetPreferredSize(ref _width, ref _height);
    }

    public override BSize MinSize()
    {
        return base.MinSize();
    }

    public override BSize MaxSize()
    {
        return base.MaxSize();
    }

    public override BSize PreferredSize()
    {
        return base.PreferredSize();
    }

    public override void FrameMoved(BPoint newPosition)
    {
        base.FrameMoved(newPosition);
    }

    public override void FrameResized(float newWidth, float newHeight)
    {
        base.FrameResized(newWidth, newHeight);
    }

    public override BHandler ResolveSpecifier(BMessage message, int index, BMessage specifier, int what, string property)
    {
        return base.ResolveSpecifier(message, index, specifier, what, property);
    }

    public override int GetSupportedSuites(BMessage message)
    {
        return base.GetSupportedSuites(message);
    }

    /// <summary>
    /// A null target or tab is passed as a zero pointer. With the default null tab, the native
    /// implementation in slot 69 receives zero for the tab.
    /// </summary>
    public virtual void AddTab(BView target, BTab tab = null)
    {
        var __slot = __VTables.GetMethodDelegate<Action___IntPtr___IntPtr___IntPtr>(0, 69, 0);
        var __arg0 = ReferenceEquals(target, null) ? global::System.IntPtr.Zero : target.__Instance;
        var __arg1 = ReferenceEquals(tab, null) ? global::System.IntPtr.Zero : tab.__Instance;
        __slot(__Instance, __arg0, __arg1);
    }

    /// <summary>
    /// The returned pointer is recorded with saveInstance true. Later RemoveTab or TabAt calls for
    /// the same native tab therefore return the same managed BTab.
    /// </summary>
    public virtual BTab RemoveTab(int tabIndex)
    {
        return BTab.__GetOrCreateInstance(__VTables.GetMethodDelegate<Func___IntPtr___IntPtr_int>(0, 70, 0)(__Instance, tabIndex), saveInstance: true);
    }

    public virtual BTab TabAt(int index)
    {
        return BTab.__GetOrCreateInstance(__VTables.GetMethodDelegate<Func___IntPtr___IntPtr_int>(0, 71, 0)(__Instance, index), saveInstance: true);
    }

    /// <summary>
    /// The virtual setters in slots 72 to 75 share one pattern: the enum or float goes straight to
    /// the native implementation through the saved table. The cast converts to the same type and
    /// changes nothing.
    /// </summary>
    public virtual void SetTabWidth(ButtonWidth width)
    {
        __VTables.GetMethodDelegate<Action___IntPtr_Fentato_Interface_button_width>(0, 72, 0)(__Instance, (global::Fentato.Interface.ButtonWidth) width);
    }

    /// <summary>
    /// The matching getters call exported functions directly, so a subclass cannot override them.
    /// </summary>
    public ButtonWidth TabWidth()
    {
        var __ret = BTabView.__Internal.TabWidth(__Instance);
        return __ret;
    }

    public virtual void SetTabHeight(float height)
    {
        __VTables.GetMethodDelegate<Action___IntPtr_float>(0, 73, 0)(__Instance, height);
    }

    public float TabHeight()
    {
        var __ret = BTabView.__Internal.TabHeight(__Instance);
        return __ret;
    }

    public virtual void SetBorder(BorderStyle borderStyle)
    {
        __VTables.GetMethodDelegate<Action___IntPtr_Fentato_Interface_border_style>(0, 74, 0)(__Instance, (global::Fentato.Interface.BorderStyle) borderStyle);
    }

    public BorderStyle Border()
    {
        var __ret = BTabView.__Internal.Border(__Instance);
        return __ret;
    }

    public virtual void SetTabSide(BTabView.TabSides tabSide)
    {
        __VTables.GetMethodDelegate<Action___IntPtr_Fentato_Interface_BTabView_TabSides>(0, 75, 0)(__Instance, (global::Fentato.Interface.BTabView.TabSides) tabSide);
    }

    public BTabView.TabSides TabSide()
    {
        var __ret = BTabView.__Internal.TabSide(__Instance);
        return __ret;
    }

    /// <summary>
    /// Wraps the native container pointer and records it, so repeated calls for the same pointer
    /// return the same managed BView.
    /// </summary>
    public BView ContainerView()
    {
        var __ret = global::Fentato.Interface.BView.__GetOrCreateInstance(BTabView.__Internal.ContainerView(__Instance), saveInstance: true);
        return __ret;
    }

    public int CountTabs()
    {
        var __ret = BTabView.__Internal.CountTabs(__Instance);
        return __ret;
    }

    /// <summary>
    /// Passes tabIndex to native code as given and records the returned view wrapper, following the
    /// same pattern as ContainerView.
    /// </summary>
    public BView ViewForTab(int tabIndex)
    {
        var __ret = global::Fentato.Interface.BView.__GetOrCreateInstance(BTabView.__Internal.ViewForTab(__Instance, tabIndex), saveInstance: true);
        return __ret;
    }

    /// <summary>
    /// A null tab becomes a zero pointer. The native return value comes back unchanged.
    /// </summary>
    public int IndexOf(BTab tab)
    {
        var __arg0 = ReferenceEquals(tab, null) ? global::System.IntPtr.Zero : tab.__Instance;
        var __ret = BTabView.__Internal.IndexOf(__Instance, __arg0);
        return __ret;
    }

    /// <summary>
    /// Each conversion builds a new native object with the default width and flags. It allocates
    /// unmanaged memory and records a mapping, so assigning a string creates a new tab view rather
    /// than looking one up.
    /// </summary>
    public static implicit operator BTabView(string name)
    {
        return new BTabView(name: name);
    }

    /// <summary>
    /// Each conversion constructs a new object from the archive. A null archive becomes a zero
    /// pointer through the archive constructor.
    /// </summary>
    public static implicit operator BTabView(BMessage archive)
    {
        return new BTabView(archive: archive);
    }

    /// <summary>
    /// Passes the archive pointer, or zero for null, to the native Instantiate. The result is
    /// wrapped as a BArchivable and its mapping is recorded.
    /// </summary>
    public static global::Fentato.Support.BArchivable Instantiate(BMessage archive)
    {
        var __ret = global::Fentato.Support.BArchivable.__GetOrCreateInstance(BTabView.__Internal.Instantiate(ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance), saveInstance: true);
        return __ret;
    }

    /// <summary>
    /// Target of slot 1, the deleting destructor, in both managed tables. It looks up the wrapper
    /// and disposes it with the native destructor. Dispose restores the native table first, so that
    /// destructor does not come back here.
    /// </summary>
    private static void _dtorDelegateHook(IntPtr __instance)
    {
        __GetInstance(__instance).Dispose(true, true);
    }

    /// <summary>
    /// Most hooks follow one pattern. They resolve the wrapper from the native pointer, wrap
    /// pointer arguments with saveInstance false, and call the virtual method so overrides run.
    /// Message arguments use skipVTables true, so those wrappers are neither recorded nor given
    /// managed tables.
    /// </summary>
    private static int _ArchiveDelegateHook(IntPtr __instance, IntPtr into, bool deep)
    {
        var __target = __GetInstance(__instance);
        var __into = BMessage.__GetOrCreateInstance(into, false, true);
        return __target.Archive(__into, deep);
    }

    private static int _PerformDelegateHook(IntPtr __instance, uint d, IntPtr arg)
    {
        return __GetInstance(__instance).Perform(d, arg);
    }

    private static int _AllUnarchivedDelegateHook(IntPtr __instance, IntPtr from)
    {
        var __target = __GetInstance(__instance);
        var __from = BMessage.__GetOrCreateInstance(from, false, true);
        return __target.AllUnarchived(__from);
    }

    private static int _AllArchivedDelegateHook(IntPtr __instance, IntPtr archive)
    {
        var __target = __GetInstance(__instance);
        var __archive = BMessage.__GetOrCreateInstance(archive, false, true);
        return __target.AllArchived(__archive);
    }

    private static void _MessageReceivedDelegateHook(IntPtr __instance, IntPtr message)
    {
        var __target = __GetInstance(__instance);
        var __message = BMessage.__GetOrCreateInstance(message, false, true);
        __target.MessageReceived(__message);
    }

    private static void _SetNextHandlerDelegateHook(IntPtr __instance, IntPtr handler)
    {
        var __target = __GetInstance(__instance);
        var __handler = BHandler.__GetOrCreateInstance(handler, false, true);
        __target.SetNextHandler(__handler);
    }

    private static void _AddFilterDelegateHook(IntPtr __instance, IntPtr filter)
    {
        var __target = __GetInstance(__instance);
        var __filter = BMessageFilter.__GetOrCreateInstance(filter, false, true);
        __target.AddFilter(__filter);
    }

    private static bool _RemoveFilterDelegateHook(IntPtr __instance, IntPtr filter)
    {
        var __target = __GetInstance(__instance);
        var __filter = BMessageFilter.__GetOrCreateInstance(filter, false, true);
        return __target.RemoveFilter(__filter);
    }

    private static void _SetFilterListDelegateHook(IntPtr __instance, IntPtr filters)
    {
        var __target = __GetInstance(__instance);
        var __filters = BList.__GetOrCreateInstance(filters, false, true);
        __target.SetFilterList(__filters);
    }

    /// <summary>
    /// The property string arrives through UTF8Marshaller. A managed result is converted back to
    /// its native pointer, and a null result becomes zero.
    /// </summary>
    private static IntPtr _ResolveSpecifierDelegateHook(IntPtr __instance, IntPtr message, int index, IntPtr specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string property)
    {
        var __target = __GetInstance(__instance);
        var __message = BMessage.__GetOrCreateInstance(message, false, true);
        var __specifier = BMessage.__GetOrCreateInstance(specifier, false, true);
        var __ret = __target.ResolveSpecifier(__message, index, __specifier, what, property);
        if (__ret != null)
            return __ret.__Instance;
        return IntPtr.Zero;
    }

    private static int _GetSupportedSuitesDelegateHook(IntPtr __instance, IntPtr message)
    {
        var __target = __GetInstance(__instance);
        var __message = BMessage.__GetOrCreateInstance(message, false, true);
        return __target.GetSupportedSuites(__message);
    }

    private static void _SendNoticesDelegateHook(IntPtr __instance, uint what, IntPtr notice)
    {
        var __target = __GetInstance(__instance);
        var __notice = BMessage.__GetOrCreateInstance(notice, false, true);
        __target.SendNotices(what, __notice);
    }

    private static void _AttachedToWindowDelegateHook(IntPtr __instance)
    {
        __GetInstance(__instance).AttachedToWindow();
    }

    private static void _AllAttachedDelegateHook(IntPtr __instance)
    {
        __GetInstance(__instance).AllAttached();
    }

    private static void _DetachedFromWindowDelegateHook(IntPtr __instance)
    {
        __GetInstance(__instance).DetachedFromWindow();
    }

    private static void _AllDetachedDelegateHook(IntPtr __instance)
    {
        __GetInstance(__instance).AllDetached();
    }

    /// <summary>
    /// Rectangle and point arguments are wrapped with skipVTables false, unlike message arguments.
    /// Neither kind is recorded in the map.
    /// </summary>
    private static void _DrawDelegateHook(IntPtr __instance, IntPtr updateRect)
    {
        var __target = __GetInstance(__instance);
        var __updateRect = BRect.__GetOrCreateInstance(updateRect, false, false);
        __target.Draw(__updateRect);
    }

    private static void _MouseDownDelegateHook(IntPtr __instance, IntPtr where)
    {
        var __target = __GetInstance(__instance);
        var __where = BPoint.__GetOrCreateInstance(where, false, false);
        __target.MouseDown(__where);
    }

    private static void _MouseUpDelegateHook(IntPtr __instance, IntPtr where)
    {
        var __target = __GetInstance(__instance);
        var __where = BPoint.__GetOrCreateInstance(where, false, false);
        __target.MouseUp(__where);
    }

    private static void _MouseMovedDelegateHook(IntPtr __instance, IntPtr where, uint transit, IntPtr dragMessage)
    {
        var __target = __GetInstance(__instance);
        var __where = BPoint.__GetOrCreateInstance(where, false, false);
        var __dragMessage = BMessage.__GetOrCreateInstance(dragMessage, false, true);
        __target.MouseMoved(__where, transit, __dragMessage);
    }

    private static void _WindowActivatedDelegateHook(IntPtr __instance, bool active)
    {
        __GetInstance(__instance).WindowActivated(active);
    }

    private static void _KeyDownDelegateHook(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
    {
        __GetInstance(__instance).KeyDown(bytes, numBytes);
    }

    private static void _KeyUpDelegateHook(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
    {
        __GetInstance(__instance).KeyUp(bytes, numBytes);
    }

    private static void _PulseDelegateHook(IntPtr __instance)
    {
        __GetInstance(__instance).Pulse();
    }

    private static void _FrameMovedDelegateHook(IntPtr __instance, IntPtr newPosition)
    {
        var __target = __GetInstance(__instance);
        var __newPosition = BPoint.__GetOrCreateInstance(newPosition, false, false);
        __target.FrameMoved(__newPosition);
    }

    private static void _FrameResizedDelegateHook(IntPtr __instance, float newWidth, float newHeight)
    {
        __GetInstance(__instance).FrameResized(newWidth, newHeight);
    }

    private static void _TargetedByScrollViewDelegateHook(IntPtr __instance, IntPtr scrollView)
    {
        var __target = __GetInstance(__instance);
        var __scrollView = BScrollView.__GetOrCreateInstance(scrollView, false, true);
        __target.TargetedByScrollView(__scrollView);
    }

    private static void _ConstrainClippingRegionDelegateHook(IntPtr __instance, IntPtr region)
    {
        var __target = __GetInstance(__instance);
        var __region = BRegion.__GetOrCreateInstance(region, false, true);
        __target.ConstrainClippingRegion(__region);
    }

    /// <summary>
    /// Enum arguments arrive by value and are passed straight through to the virtual method.
    /// </summary>
    private static void _SetDrawingModeDelegateHook(IntPtr __instance, DrawingMode mode)
    {
        __GetInstance(__instance).SetDrawingMode(mode);
    }

    private static void _SetPenSizeDelegateHook(IntPtr __instance, float size)
    {
        __GetInstance(__instance).SetPenSize(size);
    }

    /// <summary>
    /// The color arrives by value as a struct and is wrapped through __CreateInstance, not looked
    /// up in the map.
    /// </summary>
    private static void _SetViewColorDelegateHook(IntPtr __instance, RgbColor.__Internal color)
    {
        __GetInstance(__instance).SetViewColor(RgbColor.__CreateInstance(color, false));
    }

    private static void _SetHighColorDelegateHook(IntPtr __instance, RgbColor.__Internal color)
    {
        __GetInstance(__instance).SetHighColor(RgbColor.__CreateInstance(color, false));
    }

    private static void _SetLowColorDelegateHook(IntPtr __instance, RgbColor.__Internal color)
    {
        __GetInstance(__instance).SetLowColor(RgbColor.__CreateInstance(color, false));
    }

    private static void _SetFontDelegateHook(IntPtr __instance, IntPtr font, uint mask)
    {
        var __target = __GetInstance(__instance);
        var __font = BFont.__GetOrCreateInstance(font, false, false);
        __target.SetFont(__font, mask);
    }

    private static void _SetFlagsDelegateHook(IntPtr __instance, uint flags)
    {
        __GetInstance(__instance).SetFlags(flags);
    }

    private static void _SetResizingModeDelegateHook(IntPtr __instance, uint mode)
    {
        __GetInstance(__instance).SetResizingMode(mode);
    }

    private static void _ScrollTo_1DelegateHook(IntPtr __instance, IntPtr where)
    {
        var __target = __GetInstance(__instance);
        var __where = BPoint.__GetOrCreateInstance(where, false, false);
        __target.ScrollTo(__where);
    }

    private static void _MakeFocusDelegateHook(IntPtr __instance, bool focused)
    {
        __GetInstance(__instance).MakeFocus(focused);
    }

    private static void _ShowDelegateHook(IntPtr __instance)
    {
        __GetInstance(__instance).Show();
    }

    private static void _HideDelegateHook(IntPtr __instance)
    {
        __GetInstance(__instance).Hide();
    }

    private static void _ResizeToPreferredDelegateHook(IntPtr __instance)
    {
        __GetInstance(__instance).ResizeToPreferred();
    }

    private static void _DrawAfterChildrenDelegateHook(IntPtr __instance, IntPtr updateRect)
    {
        var __target = __GetInstance(__instance);
        var __updateRect = BRect.__GetOrCreateInstance(updateRect, false, false);
        __target.DrawAfterChildren(__updateRect);
    }

    /// <summary>
    /// Native code calls this slot with a hidden result pointer first, and the hook copies the
    /// managed BSize struct into it. A null result throws ArgumentNullException before anything is
    /// written, because a by-value result cannot be null.
    /// </summary>
    private static void _MinSizeDelegateHook(IntPtr __return, IntPtr __instance)
    {
        var __ret = __GetInstance(__instance).MinSize();
        if (ReferenceEquals(__ret, null))
            throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
        *(BSize.__Internal*) __return = *(BSize.__Internal*) __ret.__Instance;
    }

    private static void _MaxSizeDelegateHook(IntPtr __return, IntPtr __instance)
    {
        var __ret = __GetInstance(__instance).MaxSize();
        if (ReferenceEquals(__ret, null))
            throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
        *(BSize.__Internal*) __return = *(BSize.__Internal*) __ret.__Instance;
    }

    private static void _PreferredSizeDelegateHook(IntPtr __return, IntPtr __instance)
    {
        var __ret = __GetInstance(__instance).PreferredSize();
        if (ReferenceEquals(__ret, null))
            throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
        *(BSize.__Internal*) __return = *(BSize.__Internal*) __ret.__Instance;
    }

    private static void _LayoutAlignmentDelegateHook(IntPtr __return, IntPtr __instance)
    {
        var __ret = __GetInstance(__instance).LayoutAlignment();
        if (ReferenceEquals(__ret, null))
            throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
        *(BAlignment.__Internal*) __return = *(BAlignment.__Internal*) __ret.__Instance;
    }

    private static bool _HasHeightForWidthDelegateHook(IntPtr __instance)
    {
        return __GetInstance(__instance).HasHeightForWidth();
    }

    private static void _SetLayoutDelegateHook(IntPtr __instance, IntPtr layout)
    {
        var __target = __GetInstance(__instance);
        var __layout = BLayout.__GetOrCreateInstance(layout, false, false);
        __target.SetLayout(__layout);
    }

    private static void _LayoutInvalidatedDelegateHook(IntPtr __instance, bool descendants)
    {
        __GetInstance(__instance).LayoutInvalidated(descendants);
    }

    private static void _DoLayoutDelegateHook(IntPtr __instance)
    {
        __GetInstance(__instance).DoLayout();
    }

    /// <summary>
    /// _tip points to a tooltip pointer. The hook wraps the pointer stored there, or passes zero
    /// when _tip itself is zero. The point arrives by value as a struct.
    /// </summary>
    private static bool _GetToolTipAtDelegateHook(IntPtr __instance, BPoint.__Internal point, IntPtr _tip)
    {
        var __target = __GetInstance(__instance);
        var __tip = BToolTip.__GetOrCreateInstance(_tip == IntPtr.Zero ? IntPtr.Zero : *(IntPtr*) _tip, false, false);
        return __target.GetToolTipAt(BPoint.__CreateInstance(point, false), __tip);
    }

    private static void _LayoutChangedDelegateHook(IntPtr __instance)
    {
        __GetInstance(__instance).LayoutChanged();
    }

    /// <summary>
    /// Native calls through slot 64 land here and dispatch virtually, so a subclass's Select runs.
    /// If that override calls base.Select, the call then goes to the native implementation through
    /// the saved table.
    /// </summary>
    private static void _SelectDelegateHook(IntPtr __instance, int index)
    {
        __GetInstance(__instance).Select(index);
    }

    private static void _SetFocusTabDelegateHook(IntPtr __instance, int tab, bool focused)
    {
        __GetInstance(__instance).SetFocusTab(tab, focused);
    }

    /// <summary>
    /// Copies the DrawTabs result into the hidden result pointer that native code supplies. A null
    /// result throws before any copy.
    /// </summary>
    private static void _DrawTabsDelegateHook(IntPtr __return, IntPtr __instance)
    {
        var __ret = __GetInstance(__instance).DrawTabs();
        if (ReferenceEquals(__ret, null))
            throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
        *(BRect.__Internal*) __return = *(BRect.__Internal*) __ret.__Instance;
    }

    private static void _DrawBoxDelegateHook(IntPtr __instance, IntPtr selectedTabRect)
    {
        var __target = __GetInstance(__instance);
        var __selectedTabRect = BRect.__GetOrCreateInstance(selectedTabRect, false, false);
        __target.DrawBox(__selectedTabRect);
    }

    private static void _TabFrameDelegateHook(IntPtr __return, IntPtr __instance, int index)
    {
        var __ret = __GetInstance(__instance).TabFrame(index);
        if (ReferenceEquals(__ret, null))
            throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
        *(BRect.__Internal*) __return = *(BRect.__Internal*) __ret.__Instance;
    }

    /// <summary>
    /// The local __target is the tab view itself, while __view holds the target argument. Neither
    /// argument wrapper is recorded.
    /// </summary>
    private static void _AddTabDelegateHook(IntPtr __instance, IntPtr target, IntPtr tab)
    {
        var __target = __GetInstance(__instance);
        var __view = BView.__GetOrCreateInstance(target, false, true);
        var __tab = BTab.__GetOrCreateInstance(tab, false, true);
        __target.AddTab(__view, __tab);
    }

    /// <summary>
    /// Returns the managed BTab's native pointer, or zero when the override returns null.
    /// </summary>
    private static IntPtr _RemoveTabDelegateHook(IntPtr __instance, int tabIndex)
    {
        var __ret = __GetInstance(__instance).RemoveTab(tabIndex);
        if (__ret != null)
            return __ret.__Instance;
        return IntPtr.Zero;
    }

    /// <summary>
    /// Uses the same conversion as RemoveTab: the managed result goes back as a native pointer, or
    /// zero for null.
    /// </summary>
    private static IntPtr _TabAtDelegateHook(IntPtr __instance, int index)
    {
        var __ret = __GetInstance(__instance).TabAt(index);
        if (__ret != null)
            return __ret.__Instance;
        return IntPtr.Zero;
    }

    private static void _SetTabWidthDelegateHook(IntPtr __instance, ButtonWidth width)
    {
        __GetInstance(__instance).SetTabWidth(width);
    }

    private static void _SetTabHeightDelegateHook(IntPtr __instance, float height)
    {
        __GetInstance(__instance).SetTabHeight(height);
    }

    private static void _SetBorderDelegateHook(IntPtr __instance, BorderStyle borderStyle)
    {
        __GetInstance(__instance).SetBorder(borderStyle);
    }

    private static void _SetTabSideDelegateHook(IntPtr __instance, BTabView.TabSides tabSide)
    {
        __GetInstance(__instance).SetTabSide(tabSide);
    }

    /// <summary>
    /// The float pointers become ref to the memory they point at, so assignments in an override
    /// write directly into the native output parameters. Native code must pass valid pointers.
    /// </summary>
    private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
    {
        var __target = BTabView.__GetInstance(__instance);
        __target.GetPreferredSize(ref *_width, ref *_height);
    }

    /// <summary>
    /// Like GetPreferredSize, the three outputs are bound by ref to native memory, while width
    /// arrives by value.
    /// </summary>
    private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
    {
        var __target = BTabView.__GetInstance(__instance);
        __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
    }

    /// <summary>
    /// Holds the hook tables shared by every instance: one managed copy with all redirected slots,
    /// one with only the destructor redirected, and the function pointers the copies receive.
    /// </summary>
    internal static class VTableLoader
    {
        /// <summary>
        /// Declared volatile so the unlocked first check sees the write made inside the lock by
        /// another thread.
        /// </summary>
        private static volatile bool initialized;
        private static readonly unsafe IntPtr*[] ManagedVTables = new IntPtr*[1];
        private static readonly unsafe IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
        /// <summary>
        /// Holds 67 entries, one per hook, in the order the delegates are assigned in the static
        /// constructor. SetupVTables maps each index to a table slot.
        /// </summary>
        private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[67];
        private static CppSharp.Runtime.VTables VTables;
        /// <summary>
        /// Passed to CloneTable for the memory it allocates. The list is static and nothing in this
        /// class clears it, so the entries stay referenced.
        /// </summary>
        private static readonly List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
        /// <summary>
        /// Runs once, before the loader is first used. Using += on a null delegate field simply
        /// assigns the delegate. Each delegate is then converted to a function pointer in Thunks.
        /// </summary>
        static VTableLoader()
        {
            BTabView._dtorDelegateInstance += _dtorDelegateHook;
            BTabView._ArchiveDelegateInstance += _ArchiveDelegateHook;
            BTabView._PerformDelegateInstance += _PerformDelegateHook;
            BTabView._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
            BTabView._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
            BTabView._MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
            BTabView._SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
            BTabView._AddFilterDelegateInstance += _AddFilterDelegateHook;
            BTabView._RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
            BTabView._SetFilterListDelegateInstance += _SetFilterListDelegateHook;
            BTabView._ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
            BTabView._GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
            BTabView._SendNoticesDelegateInstance += _SendNoticesDelegateHook;
            BTabView._AttachedToWindowDelegateInstance += _AttachedToWindowDelegateHook;
            BTabView._AllAttachedDelegateInstance += _AllAttachedDelegateHook;
            BTabView._DetachedFromWindowDelegateInstance += _DetachedFromWindowDelegateHook;
            BTabView._AllDetachedDelegateInstance += _AllDetachedDelegateHook;
            BTabView._DrawDelegateInstance += _DrawDelegateHook;
            BTabView._MouseDownDelegateInstance += _MouseDownDelegateHook;
            BTabView._MouseUpDelegateInstance += _MouseUpDelegateHook;
            BTabView._MouseMovedDelegateInstance += _MouseMovedDelegateHook;
            BTabView._WindowActivatedDelegateInstance += _WindowActivatedDelegateHook;
            BTabView._KeyDownDelegateInstance += _KeyDownDelegateHook;
            BTabView._KeyUpDelegateInstance += _KeyUpDelegateHook;
            BTabView._PulseDelegateInstance += _PulseDelegateHook;
            BTabView._FrameMovedDelegateInstance += _FrameMovedDelegateHook;
            BTabView._FrameResizedDelegateInstance += _FrameResizedDelegateHook;
            BTabView._TargetedByScrollViewDelegateInstance += _TargetedByScrollViewDelegateHook;
            BTabView._ConstrainClippingRegionDelegateInstance += _ConstrainClippingRegionDelegateHook;
            BTabView._SetDrawingModeDelegateInstance += _SetDrawingModeDelegateHook;
            BTabView._SetPenSizeDelegateInstance += _SetPenSizeDelegateHook;
            BTabView._SetViewColorDelegateInstance += _SetViewColorDelegateHook;
            BTabView._SetHighColorDelegateInstance += _SetHighColorDelegateHook;
            BTabView._SetLowColorDelegateInstance += _SetLowColorDelegateHook;
            BTabView._SetFontDelegateInstance += _SetFontDelegateHook;
            BTabView._SetFlagsDelegateInstance += _SetFlagsDelegateHook;
            BTabView._SetResizingModeDelegateInstance += _SetResizingModeDelegateHook;
            BTabView._ScrollTo_1DelegateInstance += _ScrollTo_1DelegateHook;
            BTabView._MakeFocusDelegateInstance += _MakeFocusDelegateHook;
            BTabView._ShowDelegateInstance += _ShowDelegateHook;
            BTabView._HideDelegateInstance += _HideDelegateHook;
            BTabView._GetPreferredSizeDelegateInstance += _GetPreferredSizeDelegateHook;
            BTabView._ResizeToPreferredDelegateInstance += _ResizeToPreferredDelegateHook;
            BTabView._DrawAfterChildrenDelegateInstance += _DrawAfterChildrenDelegateHook;
            BTabView._MinSizeDelegateInstance += _MinSizeDelegateHook;
            BTabView._MaxSizeDelegateInstance += _MaxSizeDelegateHook;
            BTabView._PreferredSizeDelegateInstance += _PreferredSizeDelegateHook;
            BTabView._LayoutAlignmentDelegateInstance += _LayoutAlignmentDelegateHook;
            BTabView._HasHeightForWidthDelegateInstance += _HasHeightForWidthDelegateHook;
            BTabView._GetHeightForWidthDelegateInstance += _GetHeightForWidthDelegateHook;
            BTabView._SetLayoutDelegateInstance += _SetLayoutDelegateHook;
            BTabView._LayoutInvalidatedDelegateInstance += _LayoutInvalidatedDelegateHook;
            BTabView._DoLayoutDelegateInstance += _DoLayoutDelegateHook;
            BTabView._GetToolTipAtDelegateInstance += _GetToolTipAtDelegateHook;
            BTabView._LayoutChangedDelegateInstance += _LayoutChangedDelegateHook;
            BTabView._SelectDelegateInstance += _SelectDelegateHook;
            BTabView._SetFocusTabDelegateInstance += _SetFocusTabDelegateHook;
            BTabView._DrawTabsDelegateInstance += _DrawTabsDelegateHook;
            BTabView._DrawBoxDelegateInstance += _DrawBoxDelegateHook;
            BTabView._TabFrameDelegateInstance += _TabFrameDelegateHook;
            BTabView._AddTabDelegateInstance += _AddTabDelegateHook;
            BTabView._RemoveTabDelegateInstance += _RemoveTabDelegateHook;
            BTabView._TabAtDelegateInstance += _TabAtDelegateHook;
            BTabView._SetTabWidthDelegateInstance += _SetTabWidthDelegateHook;
            BTabView._SetTabHeightDelegateInstance += _SetTabHeightDelegateHook;
            BTabView._SetBorderDelegateInstance += _SetBorderDelegateHook;
            BTabView._SetTabSideDelegateInstance += _SetTabSideDelegateHook;
            // The Thunks index order must match the slot assignments in SetupVTables. For example,
            // Thunks[55] holds the Select hook and goes into slot 64, the slot the Select wrapper
            // reads from the saved table.
            Thunks[0] = Marshal.GetFunctionPointerForDelegate(BTabView._dtorDelegateInstance);
            Thunks[1] = Marshal.GetFunctionPointerForDelegate(BTabView._ArchiveDelegateInstance);
            Thunks[2] = Marshal.GetFunctionPointerForDelegate(BTabView._PerformDelegateInstance);
            Thunks[3] = Marshal.GetFunctionPointerForDelegate(BTabView._AllUnarchivedDelegateInstance);
            Thunks[4] = Marshal.GetFunctionPointerForDelegate(BTabView._AllArchivedDelegateInstance);
            Thunks[5] = Marshal.GetFunctionPointerForDelegate(BTabView._MessageReceivedDelegateInstance);
            Thunks[6] = Marshal.GetFunctionPointerForDelegate(BTabView._SetNextHandlerDelegateInstance);
            Thunks[7] = Marshal.GetFunctionPointerForDelegate(BTabView._AddFilterDelegateInstance);
            Thunks[8] = Marshal.GetFunctionPointerForDelegate(BTabView._RemoveFilterDelegateInstance);
            Thunks[9] = Marshal.GetFunctionPointerForDelegate(BTabView._SetFilterListDelegateInstance);
            Thunks[10] = Marshal.GetFunctionPointerForDelegate(BTabView._ResolveSpecifierDelegateInstance);
            Thunks[11] = Marshal.GetFunctionPointerForDelegate(BTabView._GetSupportedSuitesDelegateInstance);
            Thunks[12] = Marshal.GetFunctionPointerForDelegate(BTabView._SendNoticesDelegateInstance);
            Thunks[13] = Marshal.GetFunctionPointerForDelegate(BTabView._AttachedToWindowDelegateInstance);
            Thunks[14] = Marshal.GetFunctionPointerForDelegate(BTabView._AllAttachedDelegateInstance);
            Thunks[15] = Marshal.GetFunctionPointerForDelegate(BTabView._DetachedFromWindowDelegateInstance);
            Thunks[16] = Marshal.GetFunctionPointerForDelegate(BTabView._AllDetachedDelegateInstance);
            Thunks[17] = Marshal.GetFunctionPointerForDelegate(BTabView._DrawDelegateInstance);
            Thunks[18] = Marshal.GetFunctionPointerForDelegate(BTabView._MouseDownDelegateInstance);
            Thunks[19] = Marshal.GetFunctionPointerForDelegate(BTabView._MouseUpDelegateInstance);
            Thunks[20] = Marshal.GetFunctionPointerForDelegate(BTabView._MouseMovedDelegateInstance);
            Thunks[21] = Marshal.GetFunctionPointerForDelegate(BTabView._WindowActivatedDelegateInstance);
            Thunks[22] = Marshal.GetFunctionPointerForDelegate(BTabView._KeyDownDelegateInstance);
            Thunks[23] = Marshal.GetFunctionPointerForDelegate(BTabView._KeyUpDelegateInstance);
            Thunks[24] = Marshal.GetFunctionPointerForDelegate(BTabView._PulseDelegateInstance);
            Thunks[25] = Marshal.GetFunctionPointerForDelegate(BTabView._FrameMovedDelegateInstance);
            Thunks[26] = Marshal.GetFunctionPointerForDelegate(BTabView._FrameResizedDelegateInstance);
            Thunks[27] = Marshal.GetFunctionPointerForDelegate(BTabView._TargetedByScrollViewDelegateInstance);
            Thunks[28] = Marshal.GetFunctionPointerForDelegate(BTabView._ConstrainClippingRegionDelegateInstance);
            Thunks[29] = Marshal.GetFunctionPointerForDelegate(BTabView._SetDrawingModeDelegateInstance);
            Thunks[30] = Marshal.GetFunctionPointerForDelegate(BTabView._SetPenSizeDelegateInstance);
            Thunks[31] = Marshal.GetFunctionPointerForDelegate(BTabView._SetViewColorDelegateInstance);
            Thunks[32] = Marshal.GetFunctionPointerForDelegate(BTabView._SetHighColorDelegateInstance);
            Thunks[33] = Marshal.GetFunctionPointerForDelegate(BTabView._SetLowColorDelegateInstance);
            Thunks[34] = Marshal.GetFunctionPointerForDelegate(BTabView._SetFontDelegateInstance);
            Thunks[35] = Marshal.GetFunctionPointerForDelegate(BTabView._SetFlagsDelegateInstance);
            Thunks[36] = Marshal.GetFunctionPointerForDelegate(BTabView._SetResizingModeDelegateInstance);
            Thunks[37] = Marshal.GetFunctionPointerForDelegate(BTabView._ScrollTo_1DelegateInstance);
            Thunks[38] = Marshal.GetFunctionPointerForDelegate(BTabView._MakeFocusDelegateInstance);
            Thunks[39] = Marshal.GetFunctionPointerForDelegate(BTabView._ShowDelegateInstance);
            Thunks[40] = Marshal.GetFunctionPointerForDelegate(BTabView._HideDelegateInstance);
            Thunks[41] = Marshal.GetFunctionPointerForDelegate(BTabView._GetPreferredSizeDelegateInstance);
            Thunks[42] = Marshal.GetFunctionPointerForDelegate(BTabView._ResizeToPreferredDelegateInstance);
            Thunks[43] = Marshal.GetFunctionPointerForDelegate(BTabView._DrawAfterChildrenDelegateInstance);
            Thunks[44] = Marshal.GetFunctionPointerForDelegate(BTabView._MinSizeDelegateInstance);
            Thunks[45] = Marshal.GetFunctionPointerForDelegate(BTabView._MaxSizeDelegateInstance);
            Thunks[46] = Marshal.GetFunctionPointerForDelegate(BTabView._PreferredSizeDelegateInstance);
            Thunks[47] = Marshal.GetFunctionPointerForDelegate(BTabView._LayoutAlignmentDelegateInstance);
            Thunks[48] = Marshal.GetFunctionPointerForDelegate(BTabView._HasHeightForWidthDelegateInstance);
            Thunks[49] = Marshal.GetFunctionPointerForDelegate(BTabView._GetHeightForWidthDelegateInstance);
            Thunks[50] = Marshal.GetFunctionPointerForDelegate(BTabView._SetLayoutDelegateInstance);
            Thunks[51] = Marshal.GetFunctionPointerForDelegate(BTabView._LayoutInvalidatedDelegateInstance);
            Thunks[52] = Marshal.GetFunctionPointerForDelegate(BTabView._DoLayoutDelegateInstance);
            Thunks[53] = Marshal.GetFunctionPointerForDelegate(BTabView._GetToolTipAtDelegateInstance);
            Thunks[54] = Marshal.GetFunctionPointerForDelegate(BTabView._LayoutChangedDelegateInstance);
            Thunks[55] = Marshal.GetFunctionPointerForDelegate(BTabView._SelectDelegateInstance);
            Thunks[56] = Marshal.GetFunctionPointerForDelegate(BTabView._SetFocusTabDelegateInstance);
            Thunks[57] = Marshal.GetFunctionPointerForDelegate(BTabView._DrawTabsDelegateInstance);
            Thunks[58] = Marshal.GetFunctionPointerForDelegate(BTabView._DrawBoxDelegateInstance);
            Thunks[59] = Marshal.GetFunctionPointerForDelegate(BTabView._TabFrameDelegateInstance);
            Thunks[60] = Marshal.GetFunctionPointerForDelegate(BTabView._AddTabDelegateInstance);
            Thunks[61] = Marshal.GetFunctionPointerForDelegate(BTabView._RemoveTabDelegateInstance);
            Thunks[62] = Marshal.GetFunctionPointerForDelegate(BTabView._TabAtDelegateInstance);
            Thunks[63] = Marshal.GetFunctionPointerForDelegate(BTabView._SetTabWidthDelegateInstance);
            Thunks[64] = Marshal.GetFunctionPointerForDelegate(BTabView._SetTabHeightDelegateInstance);
            Thunks[65] = Marshal.GetFunctionPointerForDelegate(BTabView._SetBorderDelegateInstance);
            Thunks[66] = Marshal.GetFunctionPointerForDelegate(BTabView._SetTabSideDelegateInstance);
        }

        /// <summary>
        /// The first caller builds the shared tables from its own object's table under
        /// double-checked locking, and later callers skip straight to the pointer swap. The
        /// returned VTables is shared, and its Tables[0] is the native table captured before any
        /// swap.
        /// </summary>
        public static unsafe CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
        {
            if (!initialized)
            {
                lock(ManagedVTables)
                {
                    if (!initialized)
                    {
                        // This read happens before the object's pointer is overwritten below, so
                        // Tables[0] keeps the native table. The wrappers and Dispose depend on it.
                        VTables.Tables = new IntPtr[] { *(IntPtr*) (instance + 0) };
                        VTables.Methods = new Delegate[1][];
                        // CloneTable copies the object's current table into new memory, with 88
                        // slots as passed. The destructor-only copy then redirects only slot 1,
                        // the deleting destructor, to the destructor hook.
                        ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 88, 2);
                        ManagedVTablesDtorOnly[0][1] = Thunks[0];
                        // Full copy. Slots not assigned here, such as 0, 6, 15 to 17, 60 to 63 and
                        // 76 onward, keep the cloned native entries, so native calls through them
                        // go straight to native code.
                        ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 88, 2);
                        ManagedVTables[0][1] = Thunks[0];
                        ManagedVTables[0][2] = Thunks[1];
                        ManagedVTables[0][3] = Thunks[2];
                        ManagedVTables[0][4] = Thunks[3];
                        ManagedVTables[0][5] = Thunks[4];
                        // Slot 6 is skipped, so Thunks[5] goes to slot 7 and the Thunks index is
                        // one below the slot number from here on.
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
                        // Slots 60 to 63 are skipped, so the Select hook, Thunks[55], lands in
                        // slot 64.
                        ManagedVTables[0][64] = Thunks[55];
                        ManagedVTables[0][65] = Thunks[56];
                        ManagedVTables[0][66] = Thunks[57];
                        ManagedVTables[0][67] = Thunks[58];
                        ManagedVTables[0][68] = Thunks[59];
                        ManagedVTables[0][69] = Thunks[60];
                        ManagedVTables[0][70] = Thunks[61];
                        ManagedVTables[0][71] = Thunks[62];
                        ManagedVTables[0][72] = Thunks[63];
                        ManagedVTables[0][73] = Thunks[64];
                        ManagedVTables[0][74] = Thunks[65];
                        ManagedVTables[0][75] = Thunks[66];
                        // Sized to match the 88 cloned slots.
                        VTables.Methods[0] = new Delegate[88];
                    // Set last, after every table is complete, so a thread that sees true on the
                    // unlocked check finds finished tables.
                    initialized = true;
                    }
                }
            }
            // The swap runs on every call, including for later instances, by writing the chosen
            // table's address at offset zero of this object.
            if (destructorOnly)
                *(void**) (instance + 0) = ManagedVTablesDtorOnly[0];
            else
                *(void**) (instance + 0) = ManagedVTables[0];
            return VTables;
        }
    }

    /// <summary>
    /// When nothing has been assigned yet, this seeds Tables[0] from the object's current table
    /// pointer at offset zero, reading it lazily on first access.
    /// </summary>
    internal override unsafe CppSharp.Runtime.VTables __VTables
    {
        get
        {
            if (__vtables.IsEmpty)
            {
                __vtables.Tables = new IntPtr[] { *(IntPtr*) (__Instance + 0) };
            }
            return __vtables;
        }
        set
        {
            __vtables = value;
        }
    }

    /// <summary>
    /// Calls the loader only while __VTables reports transient. The loader swaps the table pointer,
    /// and its result replaces __vtables, so wrapper methods then resolve slots from the captured
    /// native table.
    /// </summary>
    internal override void SetupVTables(bool destructorOnly = false)
    {
        if (__VTables.IsTransient)
            __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
    }
}
