/*
 * Wraps a native status-bar view from the "be" library so managed code can create, query and drive
 * a progress meter, and so native code can call back into managed overrides. Public constructors
 * allocate a 352-byte unmanaged block, record the pointer-to-wrapper mapping, run the native
 * in-place constructor, and then point the object's first word at a managed copy of its virtual
 * table. Virtual setters such as SetBarColor or Update reach native code through the saved
 * original table, while the plain getters call exported functions directly. When native code calls
 * a patched slot, a static hook finds the wrapper with __GetInstance, wraps the raw arguments and
 * calls the matching virtual method. VTableLoader builds the patched tables once per process, and
 * Dispose writes the native table back before running the native destructor and freeing the block.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    // <summary>
    // <para>BStatusBar class displays a progress meter which is useful for showing</para>
    // <para>a value between limits that you set (typically used for showing the percent of</para>
    // <para>completion of a file transfer).</para>
    // </summary>
    public unsafe partial class BStatusBar : Fentato.Interface.BView, IDisposable
    {
        [StructLayout(LayoutKind.Sequential, Size = 352)]
        public partial struct __Internal
        {
            /// <summary>
            /// The struct mirrors the native object's memory field by field. It uses sequential
            /// layout with an explicit size of 352 bytes, the same size that the constructors and
            /// __CopyValue allocate. Field order, field types and reserved padding must match the
            /// native class exactly, because changing any one of them shifts every later offset.
            /// This first field sits at offset 0 and holds the virtual-table pointer that
            /// SetupVTables overwrites and Dispose restores.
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
            /// Reserved and unused words only hold space, so the fields after them land at the
            /// native offsets. Resizing or dropping one moves every field that follows it.
            /// </summary>
            internal fixed uint _reserved1[3];

            internal int _unused_int1;

            internal uint fFlags;

            /// <summary>
            /// The offset is embedded by value as a BPoint.__Internal rather than as a pointer, so
            /// that struct's size is part of this layout.
            /// </summary>
            internal global::Fentato.Interface.BPoint.__Internal fParentOffset;

            internal global::System.IntPtr fOwner;

            internal global::System.IntPtr fParent;

            internal global::System.IntPtr fNextSibling;

            internal global::System.IntPtr fPreviousSibling;

            internal global::System.IntPtr fFirstChild;

            internal short fShowLevel;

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

            /// <summary>
            /// The bounds rectangle is embedded by value, so BRect.__Internal's size fixes where
            /// every following field starts.
            /// </summary>
            internal global::Fentato.Interface.BRect.__Internal fBounds;

            internal global::System.IntPtr fShelf;

            internal uint fEventMask;

            internal uint fEventOptions;

            internal uint fMouseEventOptions;

            internal global::System.IntPtr fLayoutData;

            internal global::System.IntPtr fToolTip;

            internal fixed uint _reserved2[6];

            /// <summary>
            /// The four text fields are embedded BString layouts, not pointers, and each takes the
            /// size of BString.__Internal. Managed code reads them only through Label,
            /// TrailingLabel, Text and TrailingText, which ask the native side.
            /// </summary>
            internal global::Fentato.Support.BString.__Internal fLabel;

            internal global::Fentato.Support.BString.__Internal fTrailingLabel;

            internal global::Fentato.Support.BString.__Internal fText;

            internal global::Fentato.Support.BString.__Internal fTrailingText;

            internal float fMax;

            internal float fCurrent;

            internal float fBarHeight;

            internal float fTextDivider;

            /// <summary>
            /// The bar colour is stored inline as an RgbColor.__Internal. BarColor returns a copy
            /// produced by the native getter, not a view of this field.
            /// </summary>
            internal global::Fentato.Interface.RgbColor.__Internal fBarColor;

            /// <summary>
            /// This is a one-byte field. Under sequential layout the uint after it is aligned to a
            /// four-byte boundary, so padding bytes sit between the two fields, as they would in
            /// the native class.
            /// </summary>
            internal byte fCustomBarHeight;

            internal uint fInternalFlags;

            internal fixed uint _reserved3[4];

            /// <summary>
            /// The three ctor imports bind to the native base-object constructors, the C2 variants
            /// in the Itanium-mangled entry names. These construct into memory the caller has
            /// already allocated, so __instance must point at 352 writable bytes. String arguments
            /// go through CppSharp's UTF8Marshaller. frame is passed as the address of the
            /// rectangle's native data, not as a copy.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BStatusBarC2E5BRectPKcS2_S2_")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string trailingLabel);

            /// <summary>
            /// This overload takes no frame and passes only the three strings, each converted by
            /// the same UTF-8 marshaller before the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BStatusBarC2EPKcS1_S1_")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string trailingLabel);

            /// <summary>
            /// The archive constructor receives the message as a raw pointer. The managed wrapper
            /// passes IntPtr.Zero when its caller supplies null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BStatusBarC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

            /// <summary>
            /// The static native factory returns a pointer to a newly built object. The managed
            /// Instantiate wraps that pointer and records it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BStatusBar11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

            /// <summary>
            /// The getter imports are const member functions, marked by NK in their mangled names.
            /// They are called directly through P/Invoke, not through the virtual table, so a
            /// managed subclass cannot intercept them.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BStatusBar12CurrentValueEv")]
            internal static extern float CurrentValue(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BStatusBar8MaxValueEv")]
            internal static extern float MaxValue(global::System.IntPtr __instance);

            /// <summary>
            /// The colour comes back as a struct by value, so the managed side receives its own
            /// copy of the four colour components.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BStatusBar8BarColorEv")]
            internal static extern global::Fentato.Interface.RgbColor.__Internal BarColor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BStatusBar9BarHeightEv")]
            internal static extern float BarHeight(global::System.IntPtr __instance);

            /// <summary>
            /// Text, TrailingText, Label and TrailingLabel return raw char pointers into native
            /// memory. The public wrappers decode these into managed strings straight away.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BStatusBar4TextEv")]
            internal static extern global::System.IntPtr Text(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BStatusBar12TrailingTextEv")]
            internal static extern global::System.IntPtr TrailingText(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BStatusBar5LabelEv")]
            internal static extern global::System.IntPtr Label(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BStatusBar13TrailingLabelEv")]
            internal static extern global::System.IntPtr TrailingLabel(global::System.IntPtr __instance);
        }

        /// <summary>
        /// These static fields keep each hook delegate reachable for the life of the process. The
        /// patched native tables hold raw function pointers obtained with
        /// Marshal.GetFunctionPointerForDelegate, and such a pointer is only callable while its
        /// delegate has not been collected. The fields are filled once, in VTableLoader's static
        /// constructor.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;

        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;

        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;

        private static global::Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;

        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;

        private static global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;

        private static global::Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _AttachedToWindowDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _AllAttachedDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _DetachedFromWindowDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _AllDetachedDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseDownDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseUpDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _PulseDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetViewColorDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetHighColorDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetLowColorDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint _SetFontDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetFlagsDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetResizingModeDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ScrollTo_1DelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _MakeFocusDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _ShowDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _HideDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MinSizeDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MaxSizeDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;

        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr _HasHeightForWidthDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _DoLayoutDelegateInstance;

        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _LayoutChangedDelegateInstance;

        /// <summary>
        /// The last eight delegates cover the status bar's own virtual methods. Their thunks go
        /// into slots 64 through 71, the same slot numbers the public virtual methods pass to
        /// GetMethodDelegate.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetBarColorDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_float _SetBarHeightDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8 _SetTextDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8 _SetTrailingTextDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_float _SetMaxValueDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_float_string8_string8 _UpdateDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_string8 _ResetDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_float_string8_string8 _SetToDelegateInstance;

        /// <summary>
        /// Wraps an existing native pointer without allocating memory or recording a mapping, and
        /// returns null for a zero pointer. When skipVTables is true, the protected constructor
        /// leaves the object's table pointer as it found it.
        /// </summary>
        internal new static global::Fentato.Interface.BStatusBar __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.BStatusBar((BStatusBar.__Internal*) native, skipVTables);
        }

        /// <summary>
        /// An existing wrapper recorded for the pointer wins, which keeps one managed object per
        /// native object. Otherwise a new wrapper is made, and it is recorded only when
        /// saveInstance is true. Without saveInstance, two calls with the same pointer return two
        /// different wrappers, and __GetInstance cannot find either of them.
        /// </summary>
        internal new static global::Fentato.Interface.BStatusBar __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var __result0))
                return (BStatusBar) __result0;
            var ret = __CreateInstance(native, skipVTables);
            if (saveInstance)
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, ret);
            return ret;
        }

        /// <summary>
        /// Every hook uses this lookup, because a native callback carries only the raw object
        /// pointer. The wrapper must therefore have been recorded earlier, as the public
        /// constructors, the by-value constructor and Instantiate do, or this throws.
        /// </summary>
        internal new static global::Fentato.Interface.BStatusBar __GetInstance(global::System.IntPtr native)
        {
            if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");

            // The explicit cast throws InvalidCastException if the recorded object for this
            // pointer is not a BStatusBar.
            var result = (BStatusBar) managed;
            // For wrappers that allocated their own block, SetupVTables runs with destructorOnly
            // false. It replaces the table only while __VTables still reports itself transient.
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        /// <summary>
        /// This by-value overload copies the struct into fresh unmanaged memory through the private
        /// constructor. The new wrapper owns that copy and is recorded in the mapping.
        /// </summary>
        internal new static global::Fentato.Interface.BStatusBar __CreateInstance(global::Fentato.Interface.BStatusBar.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BStatusBar(native, skipVTables);
        }

        /// <summary>
        /// Allocates 352 bytes to match the struct size and copies the whole struct into them. The
        /// copy is shallow: pointer fields in the copy hold the same addresses as in the source.
        /// Dispose later frees the block with FreeHGlobal because the private constructor marks the
        /// wrapper as its owner.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.BStatusBar.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(352);
            *(global::Fentato.Interface.BStatusBar.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private BStatusBar(global::Fentato.Interface.BStatusBar.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            // Ownership is set after the chained constructor has run, so Dispose frees the copied
            // block. The mapping lets hooks and __GetInstance find this wrapper from its pointer.
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }

        protected BStatusBar(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            // A null pointer means a public constructor is still about to allocate and construct
            // the object. That constructor calls SetupVTables itself, so the table is left alone
            // here.
            if (native == null)
                return;
            // Wrapping an existing pointer installs the destructor-only table unless skipVTables
            // is set. Only the destructor slot is then routed to managed code, and every other
            // virtual call stays native.
            if (!skipVTables)
                SetupVTables(true);
        }

        // <param name="frame">Position in its window.</param>
        // <param name="name">Name of the status bar. This name is used for finding the</param>
        // <param name="label">Text for the left label of the bar. If null, no label is shown.</param>
        // <param name="trailingLabel">Text for the right label of the bar. If null, no label is shown.</param>
        // <summary>
        // Constructor for BStatusBar.
        // </summary>
        public BStatusBar(global::Fentato.Interface.BRect frame, string name, string label = null, string trailingLabel = null)
            : this((global::Fentato.Interface.BStatusBar.__Internal*) null)
        {
            // Steps run in a fixed order: validate frame, allocate, mark ownership, record the
            // mapping, run the native constructor, then patch the table. A null frame throws,
            // because its native data must be passed to the constructor.
            if (frame is null)
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            // This is the address of frame's native rectangle. The native constructor reads it
            // during the call, so frame only needs to stay alive until the call returns.
            var __arg0 = frame.__Instance;
            __Instance = Marshal.AllocHGlobal(352);
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Interface.BStatusBar.__Internal.ctor((__Instance), __arg0, name, label, trailingLabel);
            // An instance of exactly this type gets only the destructor hook, so native virtual
            // calls go straight to native code. A subclass gets the full table, so native calls
            // reach its overrides. For example, a subclass overriding Draw has a type name other
            // than "Fentato.Interface.BStatusBar", so destructorOnly is false. Slot 22 then holds
            // Thunks[17], and a native Draw lands in _DrawDelegateHook and then in the subclass's
            // Draw.
            SetupVTables(GetType().FullName == "Fentato.Interface.BStatusBar");
        }

        // <param name="name">Name of the status bar. This name is used for finding the</param>
        // <param name="label">Text for the left label of the bar. If null, no label is shown.</param>
        // <param name="trailingLabel">Text for the right label of the bar. If null, no label is shown.</param>
        // <summary>
        // Constructor for BStatusBar.
        // </summary>
        public BStatusBar(string name, string label = null, string trailingLabel = null)
            : this((global::Fentato.Interface.BStatusBar.__Internal*) null)
        {
            // This constructor follows the same order as the frame version: allocate, mark
            // ownership and record the mapping before the native constructor runs, then patch the
            // table according to the runtime type.
            __Instance = Marshal.AllocHGlobal(352);
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Interface.BStatusBar.__Internal.ctor((__Instance), name, label, trailingLabel);
            SetupVTables(GetType().FullName == "Fentato.Interface.BStatusBar");
        }

        // <param name="archive">BMessage archive.</param>
        // <summary>
        // Archive constructor.
        // </summary>
        public BStatusBar(global::Fentato.App.BMessage archive)
            : this((global::Fentato.Interface.BStatusBar.__Internal*) null)
        {
            __Instance = Marshal.AllocHGlobal(352);
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // A null archive is passed to the native archive constructor as IntPtr.Zero.
            var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
            global::Fentato.Interface.BStatusBar.__Internal.ctor((__Instance), __arg0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BStatusBar");
        }

        /// <summary>
        /// The finalizer passes __ownsNativeInstance as callNativeDtor. The native destructor
        /// therefore runs from finalization only for wrappers that allocated their own block, and a
        /// borrowed native object is left intact.
        /// </summary>
        ~BStatusBar()
        {
            Dispose(false, this.__ownsNativeInstance);
        }

        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            // A second Dispose does nothing, because __Instance is set to zero at the end of the
            // first one.
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<global::Fentato.Support.BArchivable> __dummy;
            // The mapping is removed first, so a later hook for this pointer throws instead of
            // reaching a disposed wrapper. The next statement writes the saved native table back
            // into the first word. The destructor then runs against native code, and slot 1 no
            // longer routes to _dtorDelegateHook.
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            *(global::System.IntPtr*) (__Instance + 0) = __VTables.Tables[0];
            // Slot 0 of the restored native table is fetched as a delegate and invoked with the
            // instance pointer as the destructor. The memory itself is released separately below.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            // Only blocks that came from AllocHGlobal, in the public constructors and __CopyValue,
            // are freed here. A borrowed pointer keeps its memory.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
        {
            // Like the other one-line overrides below, this forwards to the BView implementation.
            // A subclass override of it is what _ArchiveDelegateHook reaches when native code
            // archives an object that has the full managed table.
            return base.Archive(archive, deep);
        }

        public override void AttachedToWindow()
        {
            // Native attach notifications reach this method through slot 18 and
            // _AttachedToWindowDelegateHook only when the full table is installed, which means for
            // subclasses.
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

        public override void MakeFocus(bool focus = true)
        {
            base.MakeFocus(focus);
        }

        public override void GetPreferredSize(ref float _width, ref float _height)
        {
            // The ref parameters are filled by the base call. When native code asks for the
            // preferred size, _GetPreferredSizeDelegateHook passes references to the caller's own
            // floats, so values written here go straight into native memory.
            base.GetPreferredSize(ref _width, ref _height);
        }

        public override global::Fentato.Interface.BSize MinSize()
        {
            // _MinSizeDelegateHook copies the returned BSize's native bytes into the caller's
            // result buffer. A null return from an override therefore throws inside that callback.
            return base.MinSize();
        }

        public override global::Fentato.Interface.BSize MaxSize()
        {
            return base.MaxSize();
        }

        public override global::Fentato.Interface.BSize PreferredSize()
        {
            return base.PreferredSize();
        }

        public override void ResizeToPreferred()
        {
            base.ResizeToPreferred();
        }

        public override void FrameMoved(global::Fentato.Interface.BPoint newPosition)
        {
            base.FrameMoved(newPosition);
        }

        public override void FrameResized(float newWidth, float newHeight)
        {
            base.FrameResized(newWidth, newHeight);
        }

        public override void Draw(global::Fentato.Interface.BRect updateRect)
        {
            // A native draw request reaches this method only through the full managed table. For
            // instances of exactly this type, drawing stays entirely native.
            base.Draw(updateRect);
        }

        public override void MessageReceived(global::Fentato.App.BMessage message)
        {
            base.MessageReceived(message);
        }

        public override void MouseDown(global::Fentato.Interface.BPoint where)
        {
            base.MouseDown(where);
        }

        public override void MouseUp(global::Fentato.Interface.BPoint where)
        {
            base.MouseUp(where);
        }

        public override void MouseMoved(global::Fentato.Interface.BPoint where, uint transit, global::Fentato.App.BMessage dragMessage)
        {
            // dragMessage reaches this method already wrapped by _MouseMovedDelegateHook, with
            // skipVTables true, so wrapping it does not alter the message's table.
            base.MouseMoved(where, transit, dragMessage);
        }

        // <param name="color">The new color.</param>
        // <summary>
        // Sets the color of the progress bar.
        // </summary>
        public virtual void SetBarColor(global::Fentato.Interface.RgbColor color)
        {
            // The slot comes from __VTables, whose Tables entry is the native table captured
            // before any patching. The call therefore goes to native code rather than back into
            // _SetBarColorDelegateHook. Using the patched table would loop: managed SetBarColor,
            // then the hook, then managed SetBarColor again. The colour is checked after the slot
            // lookup, and null throws.
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal>(0, 64, 0);
            if (color is null)
                throw new global::System.ArgumentNullException("color", "Cannot be null because it is passed by value.");
            var __arg0 = color.__Instance;
            // The colour's native bytes are dereferenced and passed by value, so the native side
            // gets its own copy.
            __slot(__Instance, *(global::Fentato.Interface.RgbColor.__Internal*) __arg0);
        }

        // <param name="height">The height of the progress bar.</param>
        // <summary>
        // Sets the shown height of the progress bar.
        // </summary>
        public virtual void SetBarHeight(float height)
        {
            // Slot 65 of the native table is the same slot that the full managed table routes to
            // _SetBarHeightDelegateHook for native callers.
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_float>(0, 65, 0);
            __slot(__Instance, height);
        }

        // <param name="string">New text to display.</param>
        // <summary>
        // Sets the text displayed at the left label of the bar.
        // </summary>
        public virtual void SetText(string @string)
        {
            // Slot 66 is the native SetText. A subclass that overrides this method and calls base
            // reaches native code through it without re-entering its own override.
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_string8>(0, 66, 0);
            __slot(__Instance, @string);
        }

        // <param name="string">New text to display.</param>
        // <summary>
        // Sets the text displayed at the right label of the bar.
        // </summary>
        public virtual void SetTrailingText(string @string)
        {
            // Slot 67 is the native SetTrailingText, taken from the table captured before
            // patching.
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_string8>(0, 67, 0);
            __slot(__Instance, @string);
        }

        // <param name="max">The new maximal value.</param>
        // <summary>
        // Sets the maximal value</summary>
        // <remarks>
        // of the status bar.
        // </remarks>
        public virtual void SetMaxValue(float max)
        {
            // Slot 68 is the native SetMaxValue. Native callers of that slot reach
            // _SetMaxValueDelegateHook instead when the full table is installed.
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_float>(0, 68, 0);
            __slot(__Instance, max);
        }

        // <param name="delta">The value to add to the current value.Is allowed to be negative.</param>
        // <param name="text">Text for the left label, or NULL.</param>
        // <param name="trailingText">Text for the right label, or NULL.</param>
        // <summary>
        // Increases the bar by the given value.
        // </summary>
        public virtual void Update(float delta, string text = null, string trailingText = null)
        {
            // Slot 69 is the native Update. The text arguments are passed through unchanged,
            // including null.
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_float_string8_string8>(0, 69, 0);
            __slot(__Instance, delta, text, trailingText);
        }

        // <param name="label">Text for the left label, or NULL.</param>
        // <param name="trailingLabel">Text for the right label, or NULL.</param>
        // <summary>
        // Resets the bar to its initial state.
        // </summary>
        public virtual void Reset(string label = null, string trailingLabel = null)
        {
            // Slot 70 is the native Reset, called with both label strings as given.
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_string8_string8>(0, 70, 0);
            __slot(__Instance, label, trailingLabel);
        }

        // <param name="value">The new current value of the bar.</param>
        // <param name="text">Text for the left label, or NULL.</param>
        // <param name="trailingText">Text for the right label, or NULL.</param>
        // <summary>
        // Sets the bar to a new value.
        // </summary>
        public virtual void SetTo(float value, string text = null, string trailingText = null)
        {
            // Slot 71 is the native SetTo. In the full table, Thunks[62] sits in the same slot, so
            // native calls to SetTo land in _SetToDelegateHook.
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_float_string8_string8>(0, 71, 0);
            __slot(__Instance, value, text, trailingText);
        }

        // <summary>
        // Returns the current value of the status bar.
        // </summary>
        public float CurrentValue()
        {
            // This is a direct P/Invoke call, not a virtual one, so a subclass cannot change the
            // value native code or this method reports.
            var __ret = global::Fentato.Interface.BStatusBar.__Internal.CurrentValue(__Instance);
            return __ret;
        }

        // <summary>
        // Returns the maximal value of the status bar.
        // </summary>
        public float MaxValue()
        {
            var __ret = global::Fentato.Interface.BStatusBar.__Internal.MaxValue(__Instance);
            return __ret;
        }

        // <summary>
        // Returns the color of the progress bar.
        // </summary>
        public global::Fentato.Interface.RgbColor BarColor()
        {
            // The native getter returns the colour by value, and RgbColor.__CreateInstance wraps
            // that copy. Changing the returned object does not change the bar.
            var __ret = global::Fentato.Interface.RgbColor.__CreateInstance(global::Fentato.Interface.BStatusBar.__Internal.BarColor(__Instance));
            return __ret;
        }

        // <summary>
        // Returns the height of progress bar.
        // </summary>
        public float BarHeight()
        {
            var __ret = global::Fentato.Interface.BStatusBar.__Internal.BarHeight(__Instance);
            return __ret;
        }

        // <summary>
        // Returns the string of the left label.
        // </summary>
        public string Text()
        {
            // MarshalUtil.GetString decodes the native char pointer as UTF-8 into a new managed
            // string. Later changes on the native side do not affect the string already returned.
            var __ret = global::Fentato.Interface.BStatusBar.__Internal.Text(__Instance);
            var __ret1 = global::CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
            return __ret1;
        }

        // <summary>
        // Returns the string of the right labell.
        // </summary>
        public string TrailingText()
        {
            // The decoding is the same as in Text: the char pointer is read once and turned into
            // an independent managed string.
            var __ret = global::Fentato.Interface.BStatusBar.__Internal.TrailingText(__Instance);
            var __ret1 = global::CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
            return __ret1;
        }

        // <summary>
        // Returns the label of the status bar.
        // </summary>
        public string Label()
        {
            // The label is fetched from native code on every call and decoded as UTF-8; nothing is
            // cached on the managed side.
            var __ret = global::Fentato.Interface.BStatusBar.__Internal.Label(__Instance);
            var __ret1 = global::CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
            return __ret1;
        }

        // <summary>
        // Returns the trailing label of the status bar.
        // </summary>
        public string TrailingLabel()
        {
            // As with Label, each call asks native code for the pointer and decodes it fresh.
            var __ret = global::Fentato.Interface.BStatusBar.__Internal.TrailingLabel(__Instance);
            var __ret1 = global::CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
            return __ret1;
        }

        public override global::Fentato.App.BHandler ResolveSpecifier(global::Fentato.App.BMessage message, int index, global::Fentato.App.BMessage specifier, int what, string property)
        {
            // This forwards to BView. _ResolveSpecifierDelegateHook returns the resulting
            // handler's native pointer, or zero when this returns null.
            return base.ResolveSpecifier(message, index, specifier, what, property);
        }

        public override int GetSupportedSuites(global::Fentato.App.BMessage data)
        {
            return base.GetSupportedSuites(data);
        }

        public override int Perform(uint d, global::System.IntPtr arg)
        {
            // The raw argument pointer is passed through untouched in both directions. Nothing
            // here interprets d or arg.
            return base.Perform(d, arg);
        }

        public static implicit operator BStatusBar(string name)
        {
            // Every conversion from a string builds and constructs a new native status bar owned
            // by its wrapper, with no labels. Assigning "progress" to a BStatusBar variable, for
            // example, allocates 352 bytes and runs the native constructor with the name
            // "progress".
            return new global::Fentato.Interface.BStatusBar((string) name, (string) null, (string) null);
        }

        public static implicit operator BStatusBar(global::Fentato.App.BMessage archive)
        {
            // A conversion from a message runs the archive constructor, so each conversion
            // allocates and constructs a new native object.
            return new global::Fentato.Interface.BStatusBar((global::Fentato.App.BMessage) archive);
        }

        public static new global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage archive)
        {
            // A null archive is passed as IntPtr.Zero. The returned pointer is wrapped with
            // saveInstance true, so later hooks for it can find the wrapper through __GetInstance.
            var __ret = global::Fentato.Interface.BStatusBar.__Internal.Instantiate(ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance);
            var __result0 = global::Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        private static void _dtorDelegateHook(global::System.IntPtr instance)
        {
            // Native code reaches this hook through slot 1 of either managed table when it
            // destroys the object. Dispose then removes the mapping, restores the native table,
            // runs slot 0 as the destructor, and frees the block if the wrapper owns it.
            var __target = __GetInstance(instance);
            __target.Dispose(disposing: true, callNativeDtor: true);
        }

        private static int _ArchiveDelegateHook(global::System.IntPtr instance, global::System.IntPtr archive, bool deep)
        {
            var __target = __GetInstance(instance);
            // The native message is wrapped with skipVTables true, so creating the wrapper leaves
            // the message's own table pointer unchanged. The int result is handed back to native
            // code as the status.
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, skipVTables: true);
            var __ret = __target.Archive(__result0, deep);
            return __ret;
        }

        private static int _PerformDelegateHook(global::System.IntPtr instance, uint d, global::System.IntPtr arg)
        {
            // No argument needs wrapping here; d and arg pass straight through to the virtual
            // Perform.
            var __target = __GetInstance(instance);
            var __ret = __target.Perform(d, arg);
            return __ret;
        }

        private static int _AllUnarchivedDelegateHook(global::System.IntPtr instance, global::System.IntPtr archive)
        {
            // This follows the same pattern as _ArchiveDelegateHook: wrap the message without
            // touching its table, call the virtual method, and return the int.
            var __target = __GetInstance(instance);
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, skipVTables: true);
            var __ret = __target.AllUnarchived(__result0);
            return __ret;
        }

        private static int _AllArchivedDelegateHook(global::System.IntPtr instance, global::System.IntPtr archive)
        {
            var __target = __GetInstance(instance);
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, skipVTables: true);
            var __ret = __target.AllArchived(__result0);
            return __ret;
        }

        private static void _MessageReceivedDelegateHook(global::System.IntPtr instance, global::System.IntPtr message)
        {
            var __target = __GetInstance(instance);
            // The message wrapper comes from the mapping if one exists, so repeated callbacks with
            // the same message see the same managed object when it has been recorded.
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, skipVTables: true);
            __target.MessageReceived(__result0);
        }

        private static void _SetNextHandlerDelegateHook(global::System.IntPtr instance, global::System.IntPtr handler)
        {
            var __target = __GetInstance(instance);
            // The handler pointer is wrapped without table changes before the virtual
            // SetNextHandler call.
            var __result0 = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, skipVTables: true);
            __target.SetNextHandler(__result0);
        }

        private static void _AddFilterDelegateHook(global::System.IntPtr instance, global::System.IntPtr filter)
        {
            var __target = __GetInstance(instance);
            var __result0 = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, skipVTables: true);
            __target.AddFilter(__result0);
        }

        private static bool _RemoveFilterDelegateHook(global::System.IntPtr instance, global::System.IntPtr filter)
        {
            var __target = __GetInstance(instance);
            // The bool result of the managed RemoveFilter is returned directly to the native
            // caller.
            var __result0 = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, skipVTables: true);
            var __ret = __target.RemoveFilter(__result0);
            return __ret;
        }

        private static void _SetFilterListDelegateHook(global::System.IntPtr instance, global::System.IntPtr filters)
        {
            var __target = __GetInstance(instance);
            // The filter list arrives as a native list pointer and is wrapped with skipVTables
            // true before the call.
            var __result0 = global::Fentato.Support.BList.__GetOrCreateInstance(filters, skipVTables: true);
            __target.SetFilterList(__result0);
        }

        private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string property)
        {
            var __target = __GetInstance(instance);
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, skipVTables: true);
            var __result1 = global::Fentato.App.BMessage.__GetOrCreateInstance(specifier, skipVTables: true);
            // Both messages are wrapped first. A null handler from the override becomes
            // IntPtr.Zero; otherwise its native pointer is returned.
            var __ret = __target.ResolveSpecifier(__result0, index, __result1, what, property);
            if (ReferenceEquals(__ret, null))
                return global::System.IntPtr.Zero;
            return __ret.__Instance;
        }

        private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr instance, global::System.IntPtr data)
        {
            var __target = __GetInstance(instance);
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(data, skipVTables: true);
            var __ret = __target.GetSupportedSuites(__result0);
            return __ret;
        }

        private static void _SendNoticesDelegateHook(global::System.IntPtr instance, uint what, global::System.IntPtr notice)
        {
            var __target = __GetInstance(instance);
            // The what code passes through unchanged, and only the notice message is wrapped.
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(notice, skipVTables: true);
            __target.SendNotices(what, __result0);
        }

        private static void _AttachedToWindowDelegateHook(global::System.IntPtr instance)
        {
            // This hook has no arguments to convert. It only resolves the wrapper and calls the
            // virtual method.
            var __target = __GetInstance(instance);
            __target.AttachedToWindow();
        }

        private static void _AllAttachedDelegateHook(global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            __target.AllAttached();
        }

        private static void _DetachedFromWindowDelegateHook(global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            __target.DetachedFromWindow();
        }

        private static void _AllDetachedDelegateHook(global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            __target.AllDetached();
        }

        private static void _DrawDelegateHook(global::System.IntPtr instance, global::System.IntPtr updateRect)
        {
            var __target = __GetInstance(instance);
            // The rectangle is wrapped with __GetOrCreateInstance without a skipVTables argument,
            // because it is plain data.
            var __result0 = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect);
            __target.Draw(__result0);
        }

        private static void _MouseDownDelegateHook(global::System.IntPtr instance, global::System.IntPtr where)
        {
            var __target = __GetInstance(instance);
            // The point pointer is wrapped as it stands, and the override reads coordinates from
            // native memory through that wrapper.
            var __result0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where);
            __target.MouseDown(__result0);
        }

        private static void _MouseUpDelegateHook(global::System.IntPtr instance, global::System.IntPtr where)
        {
            var __target = __GetInstance(instance);
            var __result0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where);
            __target.MouseUp(__result0);
        }

        private static void _MouseMovedDelegateHook(global::System.IntPtr instance, global::System.IntPtr where, uint transit, global::System.IntPtr dragMessage)
        {
            var __target = __GetInstance(instance);
            var __result0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where);
            // Only the drag message is wrapped with skipVTables true; transit passes through as an
            // unsigned code.
            var __result1 = global::Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, skipVTables: true);
            __target.MouseMoved(__result0, transit, __result1);
        }

        private static void _WindowActivatedDelegateHook(global::System.IntPtr instance, bool state)
        {
            var __target = __GetInstance(instance);
            __target.WindowActivated(state);
        }

        private static void _KeyDownDelegateHook(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            // The key bytes arrive as a UTF-8 marshalled string together with numBytes, and both
            // are handed to KeyDown as they are.
            var __target = __GetInstance(instance);
            __target.KeyDown(bytes, numBytes);
        }

        private static void _KeyUpDelegateHook(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            var __target = __GetInstance(instance);
            __target.KeyUp(bytes, numBytes);
        }

        private static void _PulseDelegateHook(global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            __target.Pulse();
        }

        private static void _FrameMovedDelegateHook(global::System.IntPtr instance, global::System.IntPtr newPosition)
        {
            var __target = __GetInstance(instance);
            // As with the other geometry hooks, the point is wrapped without a skipVTables
            // argument.
            var __result0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition);
            __target.FrameMoved(__result0);
        }

        private static void _FrameResizedDelegateHook(global::System.IntPtr instance, float newWidth, float newHeight)
        {
            var __target = __GetInstance(instance);
            // The two floats arrive by value, so this hook needs no wrapping.
            __target.FrameResized(newWidth, newHeight);
        }

        private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr instance, global::System.IntPtr scrollView)
        {
            var __target = __GetInstance(instance);
            // The scroll view is wrapped with skipVTables true, so its own table is not patched by
            // this call.
            var __result0 = global::Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, skipVTables: true);
            __target.TargetedByScrollView(__result0);
        }

        private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr instance, global::System.IntPtr region)
        {
            var __target = __GetInstance(instance);
            var __result0 = global::Fentato.Interface.BRegion.__GetOrCreateInstance(region, skipVTables: true);
            __target.ConstrainClippingRegion(__result0);
        }

        private static void _SetDrawingModeDelegateHook(global::System.IntPtr instance, global::Fentato.Interface.DrawingMode mode)
        {
            var __target = __GetInstance(instance);
            __target.SetDrawingMode(mode);
        }

        private static void _SetPenSizeDelegateHook(global::System.IntPtr instance, float size)
        {
            var __target = __GetInstance(instance);
            __target.SetPenSize(size);
        }

        private static void _SetViewColorDelegateHook(global::System.IntPtr instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(instance);
            // The colour arrives by value as a raw struct, and RgbColor.__CreateInstance wraps a
            // copy of it before the virtual setter runs.
            __target.SetViewColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static void _SetHighColorDelegateHook(global::System.IntPtr instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(instance);
            __target.SetHighColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static void _SetLowColorDelegateHook(global::System.IntPtr instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(instance);
            __target.SetLowColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static void _SetFontDelegateHook(global::System.IntPtr instance, global::System.IntPtr font, uint mask)
        {
            var __target = __GetInstance(instance);
            // The font pointer is wrapped, and the mask is passed through as a raw bit set.
            var __result0 = global::Fentato.Interface.BFont.__GetOrCreateInstance(font);
            __target.SetFont(__result0, mask);
        }

        private static void _SetFlagsDelegateHook(global::System.IntPtr instance, uint flags)
        {
            var __target = __GetInstance(instance);
            __target.SetFlags(flags);
        }

        private static void _SetResizingModeDelegateHook(global::System.IntPtr instance, uint mode)
        {
            var __target = __GetInstance(instance);
            __target.SetResizingMode(mode);
        }

        private static void _ScrollTo_1DelegateHook(global::System.IntPtr instance, global::System.IntPtr where)
        {
            var __target = __GetInstance(instance);
            var __result0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where);
            // This is the point-taking ScrollTo overload, the one the full table routes through
            // slot 42.
            __target.ScrollTo(__result0);
        }

        private static void _MakeFocusDelegateHook(global::System.IntPtr instance, bool focus)
        {
            var __target = __GetInstance(instance);
            __target.MakeFocus(focus);
        }

        private static void _ShowDelegateHook(global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            __target.Show();
        }

        private static void _HideDelegateHook(global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            __target.Hide();
        }

        private static void _ResizeToPreferredDelegateHook(global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            __target.ResizeToPreferred();
        }

        private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr instance, global::System.IntPtr updateRect)
        {
            var __target = __GetInstance(instance);
            var __result0 = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect);
            // This follows the same wrapping as _DrawDelegateHook, but reaches the virtual
            // DrawAfterChildren.
            __target.DrawAfterChildren(__result0);
        }

        private static void _MinSizeDelegateHook(global::System.IntPtr ret, global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            var __ret = __target.MinSize();
            // The native caller passes the address of the by-value BSize result as the first
            // argument, ahead of the instance. The managed result's native bytes are copied into
            // it, and a null result throws ArgumentNullException inside the native callback.
            var ___ret = (global::Fentato.Interface.BSize.__Internal*) ret;
            if (__ret is null)
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *___ret = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static void _MaxSizeDelegateHook(global::System.IntPtr ret, global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            var __ret = __target.MaxSize();
            // This follows the same result-buffer pattern as _MinSizeDelegateHook, with the copy
            // taken from the returned BSize's native data.
            var ___ret = (global::Fentato.Interface.BSize.__Internal*) ret;
            if (__ret is null)
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *___ret = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static void _PreferredSizeDelegateHook(global::System.IntPtr ret, global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            var __ret = __target.PreferredSize();
            var ___ret = (global::Fentato.Interface.BSize.__Internal*) ret;
            if (__ret is null)
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *___ret = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static void _LayoutAlignmentDelegateHook(global::System.IntPtr ret, global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            var __ret = __target.LayoutAlignment();
            // Here the result buffer has the BAlignment layout, and the copied bytes are the
            // returned alignment's native data.
            var ___ret = (global::Fentato.Interface.BAlignment.__Internal*) ret;
            if (__ret is null)
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *___ret = *(global::Fentato.Interface.BAlignment.__Internal*) __ret.__Instance;
        }

        private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            var __ret = __target.HasHeightForWidth();
            return __ret;
        }

        private static void _SetLayoutDelegateHook(global::System.IntPtr instance, global::System.IntPtr layout)
        {
            var __target = __GetInstance(instance);
            // The layout pointer is wrapped with __GetOrCreateInstance without a skipVTables
            // argument.
            var __result0 = global::Fentato.Interface.BLayout.__GetOrCreateInstance(layout);
            __target.SetLayout(__result0);
        }

        private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr instance, bool descendants)
        {
            var __target = __GetInstance(instance);
            __target.LayoutInvalidated(descendants);
        }

        private static void _DoLayoutDelegateHook(global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            __target.DoLayout();
        }

        private static bool _GetToolTipAtDelegateHook(global::System.IntPtr instance, global::Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
        {
            var __target = __GetInstance(instance);
            // _tip is the address of a tooltip pointer. The hook reads the pointer stored there,
            // or uses zero when _tip itself is zero, and wraps that pointer. The point arrives by
            // value and is wrapped as a copy through BPoint.__CreateInstance.
            var __result1 = global::Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == global::System.IntPtr.Zero ? global::System.IntPtr.Zero : new global::System.IntPtr(*(void**) _tip));
            var __ret = __target.GetToolTipAt(global::Fentato.Interface.BPoint.__CreateInstance(point), __result1);
            return __ret;
        }

        private static void _LayoutChangedDelegateHook(global::System.IntPtr instance)
        {
            var __target = __GetInstance(instance);
            __target.LayoutChanged();
        }

        private static void _SetBarColorDelegateHook(global::System.IntPtr instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(instance);
            // Native calls to slot 64 arrive here, and then go to the virtual SetBarColor. Without
            // a subclass override, that method calls back into native code through the original
            // table, so the chain ends in native code.
            __target.SetBarColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static void _SetBarHeightDelegateHook(global::System.IntPtr instance, float height)
        {
            var __target = __GetInstance(instance);
            __target.SetBarHeight(height);
        }

        private static void _SetTextDelegateHook(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string)
        {
            var __target = __GetInstance(instance);
            __target.SetText(@string);
        }

        private static void _SetTrailingTextDelegateHook(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string)
        {
            var __target = __GetInstance(instance);
            __target.SetTrailingText(@string);
        }

        private static void _SetMaxValueDelegateHook(global::System.IntPtr instance, float max)
        {
            var __target = __GetInstance(instance);
            __target.SetMaxValue(max);
        }

        private static void _UpdateDelegateHook(global::System.IntPtr instance, float delta, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string text, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string trailingText)
        {
            var __target = __GetInstance(instance);
            // A subclass overriding Update sees native callers of slot 69 here. Its base call then
            // goes to native code through the original table.
            __target.Update(delta, text, trailingText);
        }

        private static void _ResetDelegateHook(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string trailingLabel)
        {
            var __target = __GetInstance(instance);
            __target.Reset(label, trailingLabel);
        }

        private static void _SetToDelegateHook(global::System.IntPtr instance, float value, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string text, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string trailingText)
        {
            var __target = __GetInstance(instance);
            // Native SetTo calls pass value and both strings through unchanged to the virtual
            // SetTo.
            __target.SetTo(value, text, trailingText);
        }

        internal override global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // When the table list is empty, it is filled lazily from the object's first word.
                // For a wrapper whose table was never patched, that is its own native table.
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*) (__Instance + 0) };
                return __vtables;
            }

            set
            {
                __vtables = value;
            }
        }

        internal override void SetupVTables(bool destructorOnly = false)
        {
            // The table is patched only while __VTables reports transient. The shared VTables
            // returned by the loader then replace it, and its Tables entry holds the native table
            // captured by VTableLoader.
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            // The float pointers become ref arguments that alias the native caller's variables, so
            // whatever the override stores there is what native code reads back.
            var __target = BStatusBar.__GetInstance(__instance);
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            // Each of min, max and preferred is passed by reference into native memory, while
            // width arrives by value.
            var __target = BStatusBar.__GetInstance(__instance);
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// VTableLoader holds process-wide state shared by every instance: the hook function
        /// pointers, and two patched copies of the native table built once from the first object
        /// set up.
        /// </summary>
        internal static unsafe class VTableLoader
        {
            /// <summary>
            /// The flag is volatile so that the double-checked test outside the lock sees the write
            /// made inside it.
            /// </summary>
            private static volatile bool initialized;

            private static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            /// <summary>
            /// There are 63 thunk slots, one per hook. The index follows the order in which the
            /// static constructor fills them, so Thunks[55] is SetBarColor's hook.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[63];

            private static global::CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// The handles keep the cloned table memory alive for as long as this static class
            /// exists, since objects point into it.
            /// </summary>
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            static VTableLoader()
            {
                // Adding a hook to a null delegate field simply stores that hook, so each field
                // ends up holding exactly one delegate.
                BStatusBar._dtorDelegateInstance += _dtorDelegateHook;
                BStatusBar._ArchiveDelegateInstance += _ArchiveDelegateHook;
                BStatusBar._PerformDelegateInstance += _PerformDelegateHook;
                BStatusBar._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                BStatusBar._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                BStatusBar._MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
                BStatusBar._SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
                BStatusBar._AddFilterDelegateInstance += _AddFilterDelegateHook;
                BStatusBar._RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
                BStatusBar._SetFilterListDelegateInstance += _SetFilterListDelegateHook;
                BStatusBar._ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
                BStatusBar._GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
                BStatusBar._SendNoticesDelegateInstance += _SendNoticesDelegateHook;
                BStatusBar._AttachedToWindowDelegateInstance += _AttachedToWindowDelegateHook;
                BStatusBar._AllAttachedDelegateInstance += _AllAttachedDelegateHook;
                BStatusBar._DetachedFromWindowDelegateInstance += _DetachedFromWindowDelegateHook;
                BStatusBar._AllDetachedDelegateInstance += _AllDetachedDelegateHook;
                BStatusBar._DrawDelegateInstance += _DrawDelegateHook;
                BStatusBar._MouseDownDelegateInstance += _MouseDownDelegateHook;
                BStatusBar._MouseUpDelegateInstance += _MouseUpDelegateHook;
                BStatusBar._MouseMovedDelegateInstance += _MouseMovedDelegateHook;
                BStatusBar._WindowActivatedDelegateInstance += _WindowActivatedDelegateHook;
                BStatusBar._KeyDownDelegateInstance += _KeyDownDelegateHook;
                BStatusBar._KeyUpDelegateInstance += _KeyUpDelegateHook;
                BStatusBar._PulseDelegateInstance += _PulseDelegateHook;
                BStatusBar._FrameMovedDelegateInstance += _FrameMovedDelegateHook;
                BStatusBar._FrameResizedDelegateInstance += _FrameResizedDelegateHook;
                BStatusBar._TargetedByScrollViewDelegateInstance += _TargetedByScrollViewDelegateHook;
                BStatusBar._ConstrainClippingRegionDelegateInstance += _ConstrainClippingRegionDelegateHook;
                BStatusBar._SetDrawingModeDelegateInstance += _SetDrawingModeDelegateHook;
                BStatusBar._SetPenSizeDelegateInstance += _SetPenSizeDelegateHook;
                BStatusBar._SetViewColorDelegateInstance += _SetViewColorDelegateHook;
                BStatusBar._SetHighColorDelegateInstance += _SetHighColorDelegateHook;
                BStatusBar._SetLowColorDelegateInstance += _SetLowColorDelegateHook;
                BStatusBar._SetFontDelegateInstance += _SetFontDelegateHook;
                BStatusBar._SetFlagsDelegateInstance += _SetFlagsDelegateHook;
                BStatusBar._SetResizingModeDelegateInstance += _SetResizingModeDelegateHook;
                BStatusBar._ScrollTo_1DelegateInstance += _ScrollTo_1DelegateHook;
                BStatusBar._MakeFocusDelegateInstance += _MakeFocusDelegateHook;
                BStatusBar._ShowDelegateInstance += _ShowDelegateHook;
                BStatusBar._HideDelegateInstance += _HideDelegateHook;
                BStatusBar._GetPreferredSizeDelegateInstance += _GetPreferredSizeDelegateHook;
                BStatusBar._ResizeToPreferredDelegateInstance += _ResizeToPreferredDelegateHook;
                BStatusBar._DrawAfterChildrenDelegateInstance += _DrawAfterChildrenDelegateHook;
                BStatusBar._MinSizeDelegateInstance += _MinSizeDelegateHook;
                BStatusBar._MaxSizeDelegateInstance += _MaxSizeDelegateHook;
                BStatusBar._PreferredSizeDelegateInstance += _PreferredSizeDelegateHook;
                BStatusBar._LayoutAlignmentDelegateInstance += _LayoutAlignmentDelegateHook;
                BStatusBar._HasHeightForWidthDelegateInstance += _HasHeightForWidthDelegateHook;
                BStatusBar._GetHeightForWidthDelegateInstance += _GetHeightForWidthDelegateHook;
                BStatusBar._SetLayoutDelegateInstance += _SetLayoutDelegateHook;
                BStatusBar._LayoutInvalidatedDelegateInstance += _LayoutInvalidatedDelegateHook;
                BStatusBar._DoLayoutDelegateInstance += _DoLayoutDelegateHook;
                BStatusBar._GetToolTipAtDelegateInstance += _GetToolTipAtDelegateHook;
                BStatusBar._LayoutChangedDelegateInstance += _LayoutChangedDelegateHook;
                BStatusBar._SetBarColorDelegateInstance += _SetBarColorDelegateHook;
                BStatusBar._SetBarHeightDelegateInstance += _SetBarHeightDelegateHook;
                BStatusBar._SetTextDelegateInstance += _SetTextDelegateHook;
                BStatusBar._SetTrailingTextDelegateInstance += _SetTrailingTextDelegateHook;
                BStatusBar._SetMaxValueDelegateInstance += _SetMaxValueDelegateHook;
                BStatusBar._UpdateDelegateInstance += _UpdateDelegateHook;
                BStatusBar._ResetDelegateInstance += _ResetDelegateHook;
                BStatusBar._SetToDelegateInstance += _SetToDelegateHook;
                // Function pointers are taken only after every delegate field is set. The fields
                // keep the delegates alive, so these pointers stay callable.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(BStatusBar._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(BStatusBar._ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(BStatusBar._PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(BStatusBar._AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(BStatusBar._AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(BStatusBar._MessageReceivedDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetNextHandlerDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(BStatusBar._AddFilterDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(BStatusBar._RemoveFilterDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetFilterListDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate(BStatusBar._ResolveSpecifierDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate(BStatusBar._GetSupportedSuitesDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SendNoticesDelegateInstance);
                Thunks[13] = Marshal.GetFunctionPointerForDelegate(BStatusBar._AttachedToWindowDelegateInstance);
                Thunks[14] = Marshal.GetFunctionPointerForDelegate(BStatusBar._AllAttachedDelegateInstance);
                Thunks[15] = Marshal.GetFunctionPointerForDelegate(BStatusBar._DetachedFromWindowDelegateInstance);
                Thunks[16] = Marshal.GetFunctionPointerForDelegate(BStatusBar._AllDetachedDelegateInstance);
                Thunks[17] = Marshal.GetFunctionPointerForDelegate(BStatusBar._DrawDelegateInstance);
                Thunks[18] = Marshal.GetFunctionPointerForDelegate(BStatusBar._MouseDownDelegateInstance);
                Thunks[19] = Marshal.GetFunctionPointerForDelegate(BStatusBar._MouseUpDelegateInstance);
                Thunks[20] = Marshal.GetFunctionPointerForDelegate(BStatusBar._MouseMovedDelegateInstance);
                Thunks[21] = Marshal.GetFunctionPointerForDelegate(BStatusBar._WindowActivatedDelegateInstance);
                Thunks[22] = Marshal.GetFunctionPointerForDelegate(BStatusBar._KeyDownDelegateInstance);
                Thunks[23] = Marshal.GetFunctionPointerForDelegate(BStatusBar._KeyUpDelegateInstance);
                Thunks[24] = Marshal.GetFunctionPointerForDelegate(BStatusBar._PulseDelegateInstance);
                Thunks[25] = Marshal.GetFunctionPointerForDelegate(BStatusBar._FrameMovedDelegateInstance);
                Thunks[26] = Marshal.GetFunctionPointerForDelegate(BStatusBar._FrameResizedDelegateInstance);
                Thunks[27] = Marshal.GetFunctionPointerForDelegate(BStatusBar._TargetedByScrollViewDelegateInstance);
                Thunks[28] = Marshal.GetFunctionPointerForDelegate(BStatusBar._ConstrainClippingRegionDelegateInstance);
                Thunks[29] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetDrawingModeDelegateInstance);
                Thunks[30] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetPenSizeDelegateInstance);
                Thunks[31] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetViewColorDelegateInstance);
                Thunks[32] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetHighColorDelegateInstance);
                Thunks[33] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetLowColorDelegateInstance);
                Thunks[34] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetFontDelegateInstance);
                Thunks[35] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetFlagsDelegateInstance);
                Thunks[36] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetResizingModeDelegateInstance);
                Thunks[37] = Marshal.GetFunctionPointerForDelegate(BStatusBar._ScrollTo_1DelegateInstance);
                Thunks[38] = Marshal.GetFunctionPointerForDelegate(BStatusBar._MakeFocusDelegateInstance);
                Thunks[39] = Marshal.GetFunctionPointerForDelegate(BStatusBar._ShowDelegateInstance);
                Thunks[40] = Marshal.GetFunctionPointerForDelegate(BStatusBar._HideDelegateInstance);
                Thunks[41] = Marshal.GetFunctionPointerForDelegate(BStatusBar._GetPreferredSizeDelegateInstance);
                Thunks[42] = Marshal.GetFunctionPointerForDelegate(BStatusBar._ResizeToPreferredDelegateInstance);
                Thunks[43] = Marshal.GetFunctionPointerForDelegate(BStatusBar._DrawAfterChildrenDelegateInstance);
                Thunks[44] = Marshal.GetFunctionPointerForDelegate(BStatusBar._MinSizeDelegateInstance);
                Thunks[45] = Marshal.GetFunctionPointerForDelegate(BStatusBar._MaxSizeDelegateInstance);
                Thunks[46] = Marshal.GetFunctionPointerForDelegate(BStatusBar._PreferredSizeDelegateInstance);
                Thunks[47] = Marshal.GetFunctionPointerForDelegate(BStatusBar._LayoutAlignmentDelegateInstance);
                Thunks[48] = Marshal.GetFunctionPointerForDelegate(BStatusBar._HasHeightForWidthDelegateInstance);
                Thunks[49] = Marshal.GetFunctionPointerForDelegate(BStatusBar._GetHeightForWidthDelegateInstance);
                Thunks[50] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetLayoutDelegateInstance);
                Thunks[51] = Marshal.GetFunctionPointerForDelegate(BStatusBar._LayoutInvalidatedDelegateInstance);
                Thunks[52] = Marshal.GetFunctionPointerForDelegate(BStatusBar._DoLayoutDelegateInstance);
                Thunks[53] = Marshal.GetFunctionPointerForDelegate(BStatusBar._GetToolTipAtDelegateInstance);
                Thunks[54] = Marshal.GetFunctionPointerForDelegate(BStatusBar._LayoutChangedDelegateInstance);
                Thunks[55] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetBarColorDelegateInstance);
                Thunks[56] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetBarHeightDelegateInstance);
                Thunks[57] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetTextDelegateInstance);
                Thunks[58] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetTrailingTextDelegateInstance);
                Thunks[59] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetMaxValueDelegateInstance);
                Thunks[60] = Marshal.GetFunctionPointerForDelegate(BStatusBar._UpdateDelegateInstance);
                Thunks[61] = Marshal.GetFunctionPointerForDelegate(BStatusBar._ResetDelegateInstance);
                Thunks[62] = Marshal.GetFunctionPointerForDelegate(BStatusBar._SetToDelegateInstance);
            }

            public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // The outer check skips the lock once setup is done. The inner check stops a
                // second thread from rebuilding the tables if two threads arrive together.
                if (!initialized)
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The native table is captured from the first object passed in, before
                            // its first word is overwritten below. All later instances share this
                            // entry, and every GetMethodDelegate call goes through it.
                            VTables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*) (instance + 0) };
                            VTables.Methods = new global::System.Delegate[1][];
                            // The destructor-only copy is a clone of 77 native entries with only
                            // slot 1 replaced by the destructor hook.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 77, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            // The full copy replaces 63 slots. Slots 0, 6, 15 to 17, 60 to 63 and
                            // 72 to 76 keep the native pointers copied by the clone.
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 77, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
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
                            // Slots 64 to 71 line up with the GetMethodDelegate indices in the
                            // public virtual methods. For example, SetTo asks for slot 71, and
                            // here slot 71 receives Thunks[62], which is _SetToDelegateHook.
                            ManagedVTables[0][64] = Thunks[55];
                            ManagedVTables[0][65] = Thunks[56];
                            ManagedVTables[0][66] = Thunks[57];
                            ManagedVTables[0][67] = Thunks[58];
                            ManagedVTables[0][68] = Thunks[59];
                            ManagedVTables[0][69] = Thunks[60];
                            ManagedVTables[0][70] = Thunks[61];
                            ManagedVTables[0][71] = Thunks[62];
                            // This holds one delegate entry per slot, 77 in all, matching the slot
                            // count given to CloneTable.
                            VTables.Methods[0] = new global::System.Delegate[77];
                            // The flag is set only after both tables are complete. Because the
                            // write is volatile, a thread that sees true also sees the finished
                            // tables.
                            initialized = true;
                        }
                    }
                // Only the first word of the instance changes, and it points at one of the two
                // shared tables; no per-instance table copy is made.
                if (destructorOnly)
                    *(void**) instance = ManagedVTablesDtorOnly[0];
                else
                    *(void**) instance = ManagedVTables[0];
                // Every caller receives the same shared VTables, which the instance SetupVTables
                // stores into __VTables.
                return VTables;
            }
        }
    }
}
