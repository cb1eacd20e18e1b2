/*
 * Wraps a native slider object for managed callers and subclasses. Each wrapper owns or borrows a
 * 512-byte block laid out as __Internal. Constructors allocate that block, run a native
 * constructor inside it and record the pointer in the BArchivable native-to-managed map.
 * Non-virtual queries call exported functions directly, while virtual methods call the native
 * entry found in the table captured by __VTables. VTableLoader builds copies of the native method
 * table once per process, with entries pointing at the static hooks; each hook finds its wrapper
 * through __GetInstance and calls the possibly overridden method. Dispose restores the native
 * table before destruction.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
namespace Fentato
{
    namespace Interface
    {
        public unsafe partial class BSlider : Interface.BControl, IDisposable
        {
            /// <summary>
            /// Mirrors the native object's memory field by field. With LayoutKind.Sequential the
            /// declaration order fixes every offset, so fields cannot be reordered, added or
            /// removed unless the native layout changes the same way. Size = 512 pins the total to
            /// the same 512 bytes that each AllocHGlobal call in this class and __CopyValue
            /// allocate, so the struct, the allocations and the native object must all agree on
            /// that size.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 512)]
            public struct __Internal
            {
                /// <summary>
                /// The pointer at offset 0 is the native method table pointer. The __VTables getter
                /// reads it to remember the native table, VTableLoader.SetupVTables overwrites it
                /// with a managed copy, and Dispose writes the remembered value back before
                /// destruction. No other offset in the object is written by this class.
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
                /// Reserved and unused blocks here and further down take up space only so that
                /// every later field keeps its native offset. Nothing in this class reads or writes
                /// them, but removing one would shift all fields after it.
                /// </summary>
                internal fixed uint _reserved1[3];

                internal int _unused_int1;

                internal uint fFlags;

                /// <summary>
                /// An embedded struct is held inline at its full __Internal size, not as a pointer,
                /// so its size counts towards the 512-byte total.
                /// </summary>
                internal Interface.BPoint.__Internal fParentOffset;

                internal global::System.IntPtr fOwner;

                internal global::System.IntPtr fParent;

                internal global::System.IntPtr fNextSibling;

                internal global::System.IntPtr fPreviousSibling;

                internal global::System.IntPtr fFirstChild;

                internal short fShowLevel;

                /// <summary>
                /// Bool-like native members are declared as single bytes. Each therefore takes
                /// exactly one byte, and consecutive bytes pack together the way the sequential
                /// layout requires.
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

                /// <summary>
                /// The bounds rectangle is embedded by value, like the parent offset above.
                /// </summary>
                internal Interface.BRect.__Internal fBounds;

                internal global::System.IntPtr fShelf;

                internal uint fEventMask;

                internal uint fEventOptions;

                internal uint fMouseEventOptions;

                internal global::System.IntPtr fLayoutData;

                internal global::System.IntPtr fToolTip;

                internal fixed uint _reserved2[6];

                /// <summary>
                /// A second method table pointer inside the same object. This class reads and
                /// writes only the pointer at offset 0, so this one keeps whatever the native
                /// constructor stored there.
                /// </summary>
                internal global::System.IntPtr vptr_BInvoker;

                internal global::System.IntPtr fMessage;

                /// <summary>
                /// The messenger is embedded by value at its full __Internal size.
                /// </summary>
                internal Fentato.App.BMessenger.__Internal fMessenger;

                internal global::System.IntPtr fReplyTo;

                internal long fTimeout;

                internal uint fNotifyKind;

                internal fixed uint _reserved3[1];

                internal global::System.IntPtr fLabel;

                /// <summary>
                /// The current value, like the limits further down, lives in native memory. Nothing
                /// in this class reads these fields directly; values come back through native calls
                /// such as Position.
                /// </summary>
                internal int fValue;

                internal byte fEnabled;

                internal byte fFocusChanging;

                internal byte fTracking;

                internal byte fWantsNav;

                internal global::System.IntPtr fIcon;

                internal fixed uint _reserved4[2];

                internal global::System.IntPtr fModificationMessage;

                internal int fSnoozeAmount;

                /// <summary>
                /// Both colors are embedded by value. BarColor obtains the bar color through a
                /// native call that returns it as a struct, not by reading this field.
                /// </summary>
                internal Interface.RgbColor.__Internal fBarColor;

                internal Interface.RgbColor.__Internal fFillColor;

                /// <summary>
                /// A one-byte flag that pairs with fFillColor above. UseFillColor and FillColor
                /// reach it only through native code.
                /// </summary>
                internal byte fUseFillColor;

                internal global::System.IntPtr fMinLimitLabel;

                internal global::System.IntPtr fMaxLimitLabel;

                internal global::System.IntPtr fUpdateText;

                /// <summary>
                /// Both limits are plain ints in native memory. The GetLimits import reports them
                /// by writing through two caller-supplied int pointers.
                /// </summary>
                internal int fMinValue;

                internal int fMaxValue;

                internal int fKeyIncrementValue;

                internal int fHashMarkCount;

                internal Interface.HashMarkLocation fHashMarks;

                internal global::System.IntPtr fOffScreenBits;

                internal global::System.IntPtr fOffScreenView;

                internal Interface.ThumbStyle fStyle;

                internal Interface.BPoint.__Internal fLocation;

                internal Interface.BPoint.__Internal fInitialLocation;

                internal Interface.Orientation fOrientation;

                internal float fBarThickness;

                internal Interface.BSize.__Internal fMinSize;

                internal float fMaxUpdateTextWidth;

                /// <summary>
                /// The trailing reserved words pad the struct out to its native size inside the 512
                /// declared bytes.
                /// </summary>
                internal fixed uint _reserved5[4];

                /// <summary>
                /// Native constructors run in memory the caller has already allocated: __instance
                /// is the 512-byte block and frame is the BRect's own native pointer. Strings pass
                /// through the UTF-8 custom marshaller, and a null message arrives as IntPtr.Zero.
                /// Each overload binds to one native constructor symbol by its mangled C++ name, so
                /// the parameter list must match that symbol's types exactly or the call corrupts
                /// the stack.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BSliderC2E5BRectPKcS2_P8BMessageii11thumb_stylejj")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string label, global::System.IntPtr message, int minValue, int maxValue, Fentato.Interface.ThumbStyle thumbType, uint resizingMode, uint flags);

                /// <summary>
                /// Same as the previous import, with an orientation value placed before the thumb
                /// style.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BSliderC2E5BRectPKcS2_P8BMessageii11orientation11thumb_stylejj")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string label, global::System.IntPtr message, int minValue, int maxValue, Fentato.Interface.Orientation posture, Fentato.Interface.ThumbStyle thumbType, uint resizingMode, uint flags);

                /// <summary>
                /// Frameless variant. It takes no frame rectangle and no resizing mode, only a
                /// flags value after the thumb style.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BSliderC2EPKcS1_P8BMessageii11orientation11thumb_stylej")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string label, global::System.IntPtr message, int minValue, int maxValue, Fentato.Interface.Orientation posture, Fentato.Interface.ThumbStyle thumbType, uint flags);

                /// <summary>
                /// Builds the object in place from an archive message. The BMessage constructor
                /// passes IntPtr.Zero here when the managed archive is null, instead of rejecting
                /// it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BSliderC2EP8BMessage")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

                /// <summary>
                /// A static native factory that allocates the object itself rather than using a
                /// caller block. It returns the new object's pointer, which Instantiate wraps and
                /// records in the map.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BSlider11InstantiateEP8BMessage")]
                internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

                /// <summary>
                /// Returns a pointer to UTF-8 text. MinLimitLabel decodes that text into a new
                /// managed string and does not free the pointer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider13MinLimitLabelEv")]
                internal static extern global::System.IntPtr MinLimitLabel(global::System.IntPtr __instance);

                /// <summary>
                /// Same contract as MinLimitLabel, for the maximum label.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider13MaxLimitLabelEv")]
                internal static extern global::System.IntPtr MaxLimitLabel(global::System.IntPtr __instance);

                /// <summary>
                /// Non-virtual native getter that returns the position as a float directly, with no
                /// marshalling.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider8PositionEv")]
                internal static extern float Position(global::System.IntPtr __instance);

                /// <summary>
                /// Reports both limits by writing through the two int pointers, which must point at
                /// writable ints for the duration of the call.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider9GetLimitsEPiS0_")]
                internal static extern void GetLimits(global::System.IntPtr __instance, int* minimum, int* maximum);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BSlider17UpdateTextChangedEv")]
                internal static extern void UpdateTextChanged(global::System.IntPtr __instance);

                /// <summary>
                /// Returns a message pointer. ModificationMessage wraps it and records it in the
                /// native-to-managed map.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider19ModificationMessageEv")]
                internal static extern global::System.IntPtr ModificationMessage(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider12SnoozeAmountEv")]
                internal static extern int SnoozeAmount(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider17KeyIncrementValueEv")]
                internal static extern int KeyIncrementValue(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider13HashMarkCountEv")]
                internal static extern int HashMarkCount(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider9HashMarksEv")]
                internal static extern Fentato.Interface.HashMarkLocation HashMarks(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider5StyleEv")]
                internal static extern Fentato.Interface.ThumbStyle Style(global::System.IntPtr __instance);

                /// <summary>
                /// Returns the color by value as an RgbColor.__Internal struct. BarColor wraps that
                /// copy in a new managed RgbColor, so changing the result does not affect the
                /// slider.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider8BarColorEv")]
                internal static extern Interface.RgbColor.__Internal BarColor(global::System.IntPtr __instance);

                /// <summary>
                /// Takes a pointer to an rgb_color the native side may write into. The I1 return
                /// marshalling reads the native bool as exactly one byte.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider9FillColorEP9rgb_color")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool FillColor(global::System.IntPtr __instance, global::System.IntPtr color);

                /// <summary>
                /// Returns a view pointer. OffscreenView wraps it and records it in the map, so
                /// repeated calls for the same pointer return the same BView wrapper.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider13OffscreenViewEv")]
                internal static extern global::System.IntPtr OffscreenView(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider11OrientationEv")]
                internal static extern Fentato.Interface.Orientation Orientation(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BSlider12BarThicknessEv")]
                internal static extern float BarThickness(global::System.IntPtr __instance);
            }

            /// <summary>
            /// This field and all the static delegate fields after it hold one delegate per hook
            /// for the life of the process. Marshal.GetFunctionPointerForDelegate does not keep a
            /// delegate alive. Without these strong references the garbage collector could reclaim
            /// a delegate while native code still calls its function pointer through the managed
            /// method table.
            /// </summary>
            private static Delegates.Action___IntPtr _dtorDelegateInstance;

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

            /// <summary>
            /// Delegate type names spell out the native signature in order: the instance pointer
            /// first, then each parameter. Func types list their return type before the parameters.
            /// </summary>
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

            private static Fentato.Interface.Delegates.Action___IntPtr_string8 _SetLabelDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr_int _SetValueDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;

            private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _InvokeDelegateInstance;

            private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_uint _SetIconDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr_string8_string8 _SetLimitLabelsDelegateInstance;

            private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _ValueForPointDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr_float _SetPositionDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr _DrawSliderDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr _DrawBarDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr _DrawHashMarksDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr _DrawThumbDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr _DrawFocusMarkDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr _DrawTextDelegateInstance;

            /// <summary>
            /// UpdateText's native signature returns a char pointer, so this delegate returns
            /// IntPtr. Its hook hands back freshly allocated unmanaged memory instead of a managed
            /// string.
            /// </summary>
            private static Fentato.Interface.Delegates.Func___IntPtr___IntPtr _UpdateTextDelegateInstance;

            /// <summary>
            /// The three frame delegates take a return-buffer pointer first and the instance
            /// second, because the native functions return a BRect by value into caller memory.
            /// </summary>
            private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _BarFrameDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _HashMarksFrameDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ThumbFrameDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetModificationMessageDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr_int _SetSnoozeAmountDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr_int _SetKeyIncrementValueDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr_int _SetHashMarkCountDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_hash_mark_location _SetHashMarksDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_thumb_style _SetStyleDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetBarColorDelegateInstance;

            /// <summary>
            /// The fill flag comes before a color pointer that may be IntPtr.Zero, matching
            /// UseFillColor's optional color.
            /// </summary>
            private static Fentato.Interface.Delegates.Action___IntPtr_bool___IntPtr _UseFillColorDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_orientation _SetOrientationDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr_float _SetBarThicknessDelegateInstance;

            private static Fentato.Interface.Delegates.Action___IntPtr_int_int _SetLimitsDelegateInstance;

            private static Fentato.Interface.Delegates.Func_float___IntPtr _MaxUpdateTextWidthDelegateInstance;

            /// <summary>
            /// The last four delegates serve invoker methods inherited from further up the
            /// hierarchy; their hooks sit at the end of the Thunks list.
            /// </summary>
            private static Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetMessageDelegateInstance;

            private static Fentato.App.Delegates.Func_int___IntPtr___IntPtr___IntPtr _SetTargetDelegateInstance;

            private static Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetTarget_1DelegateInstance;

            private static Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetHandlerForReplyDelegateInstance;

            /// <summary>
            /// Wraps an existing native pointer in a new managed object without recording it in the
            /// map, and does not set __ownsNativeInstance. A zero pointer yields null instead of a
            /// wrapper around nothing. Two calls with the same pointer produce two distinct
            /// wrappers.
            /// </summary>
            internal static BSlider __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new Fentato.Interface.BSlider((native.ToPointer()), skipVTables);
            }

            /// <summary>
            /// Returns the wrapper already mapped to this pointer when there is one, so a recorded
            /// native object always comes back as the same managed object. Otherwise it creates a
            /// new wrapper and records it only when saveInstance is true. A zero pointer yields
            /// null. The cast throws InvalidCastException if the mapped object is not a BSlider.
            /// </summary>
            internal static new BSlider __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                if (Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                    return (BSlider) managed;
                var result = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, result);
                return result;
            }

            /// <summary>
            /// Every hook uses this method to find the managed object behind a native pointer.
            /// Unlike __GetOrCreateInstance it never creates a wrapper: it throws when the pointer
            /// is missing from the map. Any object whose table points at the hooks must therefore
            /// have been recorded, and not yet disposed, when native code calls through that table.
            /// </summary>
            internal static new BSlider __GetInstance(global::System.IntPtr native)
            {
                if (!Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                    throw new global::System.Exception("No managed instance was found");

                var result = (BSlider) managed;
                // Owned instances get SetupVTables with its default destructorOnly of false. That
                // call replaces the table only when __VTables still reports IsTransient, so a
                // repeated lookup does not rebuild anything once the tables are set.
                if (result.__ownsNativeInstance)
                    result.SetupVTables();
                return result;
            }

            /// <summary>
            /// Builds an owning wrapper around a copy of the given struct; the private constructor
            /// below does the copying and the recording.
            /// </summary>
            internal new static BSlider __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new BSlider(native, skipVTables);
            }

            /// <summary>
            /// __CopyValue copies the struct into 512 freshly allocated unmanaged bytes. The
            /// wrapper then owns that copy, so Dispose frees it, and the copy's pointer is recorded
            /// so hooks and lookups find this object. The caller's struct value is left untouched.
            /// </summary>
            private BSlider(BSlider.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Every public constructor chains here with null, which returns right after the base
            /// constructor so the public constructor can allocate and construct the native object
            /// itself. With a real pointer and skipVTables false, this constructor installs the
            /// destructor-only table (destructorOnly true), so the object's native destruction
            /// reaches _dtorDelegateHook.
            /// </summary>
            protected BSlider(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
                if (native == null)
                    return;
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// The order of steps matters. The block is allocated and recorded before the native
            /// constructor runs inside it, and SetupVTables comes last. The __VTables getter must
            /// read the pointer the native constructor stored at offset 0 before VTableLoader
            /// overwrites it.
            /// </summary>
            public BSlider(Fentato.Interface.BRect frame, string name, string label, Fentato.App.BMessage message,
                int minValue, int maxValue, Fentato.Interface.ThumbStyle thumbType, uint resizingMode,
                uint flags = 637534208)
                : this((void*) null)
            {
                // frame is copied by value into the native call through its own native pointer, so
                // a null frame has no memory to pass and is rejected before anything is allocated.
                // message may be null and becomes IntPtr.Zero.
                if (frame is null)
                    throw new global::System.ArgumentNullException(nameof(frame), "Cannot be null because it is passed by value.");
                var __arg0 = frame.__Instance;
                var __arg2 = message is null ? global::System.IntPtr.Zero : message.__Instance;
                // 512 bytes matches the Size of __Internal. The memory is raw until the native
                // constructor fills it.
                __Instance = Marshal.AllocHGlobal(512);
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                BSlider.__Internal.ctor(__Instance, __arg0, name, label, __arg2, minValue, maxValue, thumbType, resizingMode, flags);
                // destructorOnly is true only when the runtime type is exactly BSlider: such an
                // object has no managed overrides, so only the destructor slots are redirected. A
                // subclass gets the full managed table, so native virtual calls reach its
                // overrides through the hooks. For example, a class MySlider deriving from BSlider
                // has a different FullName, so false is passed.
                SetupVTables(GetType().FullName == "Fentato.Interface.BSlider");
            }

            /// <summary>
            /// Same allocate, record, construct and set-up sequence as the previous constructor,
            /// with an explicit orientation passed before the thumb style.
            /// </summary>
            public BSlider(Fentato.Interface.BRect frame, string name, string label, Fentato.App.BMessage message,
                int minValue, int maxValue, Fentato.Interface.Orientation posture,
                Fentato.Interface.ThumbStyle thumbType, uint resizingMode, uint flags = 637534208)
                : this((void*) null)
            {
                if (frame is null)
                    throw new global::System.ArgumentNullException(nameof(frame), "Cannot be null because it is passed by value.");
                var __arg0 = frame.__Instance;
                var __arg2 = message is null ? global::System.IntPtr.Zero : message.__Instance;
                __Instance = Marshal.AllocHGlobal(512);
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                BSlider.__Internal.ctor(__Instance, __arg0, name, label, __arg2, minValue, maxValue, posture, thumbType, resizingMode, flags);
                SetupVTables(GetType().FullName == "Fentato.Interface.BSlider");
            }

            /// <summary>
            /// Frameless constructor with no frame to null-check. It follows the same allocate,
            /// record, construct and set-up order, and it passes only flags, with no resizing mode.
            /// </summary>
            public BSlider(string name, string label, Fentato.App.BMessage message, int minValue, int maxValue,
                Fentato.Interface.Orientation posture,
                Fentato.Interface.ThumbStyle thumbType = Fentato.Interface.ThumbStyle.BlockThumb, uint flags = 637534208)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(512);
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg2 = message is null ? global::System.IntPtr.Zero : message.__Instance;
                BSlider.__Internal.ctor(__Instance, name, label, __arg2, minValue, maxValue,
                    posture, thumbType, flags);
                SetupVTables(GetType().FullName == "Fentato.Interface.BSlider");
            }

            /// <summary>
            /// Rebuilds a slider from an archive message. A null archive is passed to the native
            /// constructor as IntPtr.Zero rather than rejected here.
            /// </summary>
            public BSlider(Fentato.App.BMessage archive)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(512);
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
                // The native archive constructor runs in the already-recorded block, exactly as in
                // the other constructors.
                BSlider.__Internal.ctor(__Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Interface.BSlider");
            }

            /// <summary>
            /// Convenience overload that forwards the fixed default resizing mode 4626 and flags
            /// 637534208 to the full frame constructor, including its null-frame check.
            /// </summary>
            public BSlider(Fentato.Interface.BRect frame, string name, string label, Fentato.App.BMessage message,
                int minValue, int maxValue, Fentato.Interface.ThumbStyle thumbType = Fentato.Interface.ThumbStyle.BlockThumb)
                : this(frame, name, label, message, minValue, maxValue, thumbType, 4626, 637534208)
            {
            }

            /// <summary>
            /// Same forwarding with an orientation. The defaults are repeated literally, so
            /// changing them in one overload leaves the others unchanged.
            /// </summary>
            public BSlider(Fentato.Interface.BRect frame, string name, string label, Fentato.App.BMessage message,
                int minValue, int maxValue, Fentato.Interface.Orientation posture,
                Fentato.Interface.ThumbStyle thumbType = Fentato.Interface.ThumbStyle.BlockThumb)
                : this(frame, name, label, message, minValue, maxValue, posture, thumbType, 4626, 637534208)
            {
            }

            /// <summary>
            /// The finalizer passes __ownsNativeInstance as callNativeDtor. The native destructor
            /// therefore runs only for blocks this wrapper allocated and never for borrowed
            /// pointers, and those borrowed pointers are also left unfreed by Dispose.
            /// </summary>
            ~BSlider()
            {
                Dispose(disposing: false, __ownsNativeInstance);
            }

            /// <summary>
            /// Tears down the native side in a fixed order: unmap, restore the native table,
            /// destroy, free. A second call returns at once because __Instance is already zero.
            /// </summary>
            protected internal override void Dispose(bool disposing, bool callNativeDtor)
            {
                // Zero means already disposed, or the wrapper never received a native object, so
                // there is nothing to release.
                if (__Instance == IntPtr.Zero)
                    return;

                // The map entry is removed first, so later __GetInstance calls for this pointer
                // throw instead of returning a half-disposed wrapper. The unnumbered line below
                // then writes the captured native table back to offset 0.
                Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out var _);

                *(IntPtr*) (__Instance + 0) = __VTables.Tables[0];
                // With the native table restored, virtual calls made while the native destructor
                // runs execute native code. They do not go to hooks that would look up the
                // now-unmapped wrapper and throw. The destructor itself is fetched from slot 0 of
                // that captured table.
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0)(__Instance);

                // Memory is freed only when this wrapper allocated it. Blocks passed in from
                // elsewhere stay with their owner.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Zeroing the pointer is what makes the guard at the top stop a second Dispose.
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// Forwards to the base implementation. Native archiving reaches this method, or a
            /// subclass override of it, through _ArchiveDelegateHook once the full managed table is
            /// installed.
            /// </summary>
            public override int Archive(Fentato.App.BMessage archive, bool deep = true)
            {
                return base.Archive(archive, deep);
            }

            /// <summary>
            /// The data pointer is handed to the base implementation untouched; its meaning depends
            /// on code.
            /// </summary>
            public override int Perform(uint code, global::System.IntPtr data)
            {
                return base.Perform(code, data);
            }

            public override void WindowActivated(bool state)
            {
                base.WindowActivated(state);
            }

            /// <summary>
            /// Attachment and detachment overrides only forward to the base. Their hooks call them
            /// when native code notifies a fully hooked object.
            /// </summary>
            public override void AttachedToWindow()
            {
                base.AttachedToWindow();
            }

            public override void AllAttached()
            {
                base.AllAttached();
            }

            public override void AllDetached()
            {
                base.AllDetached();
            }

            public override void DetachedFromWindow()
            {
                base.DetachedFromWindow();
            }

            /// <summary>
            /// Native message delivery reaches this method through _MessageReceivedDelegateHook,
            /// which wraps the incoming message without recording it in the map.
            /// </summary>
            public override void MessageReceived(Fentato.App.BMessage message)
            {
                base.MessageReceived(message);
            }

            public override void FrameMoved(Fentato.Interface.BPoint newPosition)
            {
                base.FrameMoved(newPosition);
            }

            public override void FrameResized(float width, float height)
            {
                base.FrameResized(width, height);
            }

            /// <summary>
            /// bytes arrives from the hook already decoded by the UTF-8 marshaller. numBytes is the
            /// native count and is passed on unchanged, not recomputed from the string.
            /// </summary>
            public override void KeyDown(string bytes, int numBytes)
            {
                base.KeyDown(bytes, numBytes);
            }

            public override void KeyUp(string bytes, int numBytes)
            {
                base.KeyUp(bytes, numBytes);
            }

            public override void MouseDown(Fentato.Interface.BPoint point)
            {
                base.MouseDown(point);
            }

            public override void MouseUp(Fentato.Interface.BPoint point)
            {
                base.MouseUp(point);
            }

            /// <summary>
            /// dragMessage may be null when the hook receives a zero pointer, depending on what
            /// BMessage.__GetOrCreateInstance returns for zero.
            /// </summary>
            public override void MouseMoved(Fentato.Interface.BPoint point, uint transit, Fentato.App.BMessage dragMessage)
            {
                base.MouseMoved(point, transit, dragMessage);
            }

            public override void Pulse()
            {
                base.Pulse();
            }

            public override void SetLabel(string label)
            {
                base.SetLabel(label);
            }

            /// <summary>
            /// Calls the native implementation in slot 72 of the table captured by __VTables, not
            /// the managed table. In the managed table slot 72 points at
            /// _SetLimitLabelsDelegateHook, and that hook calls this very method, so going through
            /// the object's current table would recurse without end.
            /// </summary>
            public virtual void SetLimitLabels(string minLabel, string maxLabel)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_string8_string8>(0, 72);
                __slot(__Instance, minLabel, maxLabel);
            }

            /// <summary>
            /// Non-virtual, so it calls the exported function directly. The returned UTF-8 pointer
            /// is decoded into a new string on each call.
            /// </summary>
            public string MinLimitLabel()
            {
                var __ret = BSlider.__Internal.MinLimitLabel(__Instance);
                return CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
            }

            public string MaxLimitLabel()
            {
                var __ret = BSlider.__Internal.MaxLimitLabel(__Instance);
                return CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
            }


            public override void SetValue(int value)
            {
                base.SetValue(value);
            }

            /// <summary>
            /// Slot 73 is looked up before the null check, so a null point still performs the
            /// lookup before the ArgumentNullException. The point is passed by its native pointer,
            /// and the int that comes back is whatever the native implementation in that slot
            /// computes.
            /// </summary>
            public virtual int ValueForPoint(Fentato.Interface.BPoint point)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr___IntPtr>(0, 73);
                if (point is null)
                    throw new global::System.ArgumentNullException(nameof(point), "Cannot be null because it is passed by value.");
                var __arg0 = point.__Instance;
                var __ret = __slot(__Instance, __arg0);
                return __ret;
            }

            /// <summary>
            /// Slot 74 of the captured native table. Position below reads the result back through a
            /// direct export, not a table slot.
            /// </summary>
            public virtual void SetPosition(float position)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_float>(0, 74);
                __slot(__Instance, position);
            }

            public float Position()
            {
                var __ret = BSlider.__Internal.Position(__Instance);
                return __ret;
            }

            public override void SetEnabled(bool on)
            {
                base.SetEnabled(on);
            }

            public override void Draw(Fentato.Interface.BRect updateRect)
            {
                base.Draw(updateRect);
            }

            /// <summary>
            /// The drawing family occupies consecutive slots 75 to 80: DrawSlider, DrawBar,
            /// DrawHashMarks, DrawThumb, DrawFocusMark and DrawText. VTableLoader fills the same
            /// slots with Thunks 63 to 68 in that order, so the two lists must stay aligned.
            /// </summary>
            public virtual void DrawSlider()
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 75);
                __slot(__Instance);
            }

            public virtual void DrawBar()
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 76);
                __slot(__Instance);
            }

            public virtual void DrawHashMarks()
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 77);
                __slot(__Instance);
            }

            public virtual void DrawThumb()
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 78);
                __slot(__Instance);
            }

            public virtual void DrawFocusMark()
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 79);
                __slot(__Instance);
            }

            public virtual void DrawText()
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 80);
                __slot(__Instance);
            }

            /// <summary>
            /// Slot 81. The native result is a pointer to UTF-8 text that is decoded into a managed
            /// string; _UpdateTextDelegateHook performs the reverse conversion for calls coming
            /// from native code.
            /// </summary>
            public virtual string UpdateText()
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Func___IntPtr___IntPtr>(0, 81);
                var __ret = __slot(__Instance);
                return CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
            }

            /// <summary>
            /// Non-virtual, so it calls the exported function directly and never goes through the
            /// managed table.
            /// </summary>
            public void UpdateTextChanged()
            {
                BSlider.__Internal.UpdateTextChanged(__Instance);
            }

            public virtual Fentato.Interface.BRect BarFrame()
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 82);
                Fentato.Interface.BRect.__Internal __ret = new Fentato.Interface.BRect.__Internal();
                __slot(new IntPtr(&__ret), __Instance);
                return Fentato.Interface.BRect.__CreateInstance(__ret);
            }

            /// <summary>
            /// Same return-buffer scheme as BarFrame, through slot 83.
            /// </summary>
            public virtual Fentato.Interface.BRect HashMarksFrame()
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 83);
                Fentato.Interface.BRect.__Internal __ret = new Fentato.Interface.BRect.__Internal();
                __slot(new IntPtr(&__ret), __Instance);
                return Fentato.Interface.BRect.__CreateInstance(__ret);
            }

            /// <summary>
            /// Same return-buffer scheme as BarFrame, through slot 84.
            /// </summary>
            public virtual Fentato.Interface.BRect ThumbFrame()
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 84);
                Fentato.Interface.BRect.__Internal __ret = new Fentato.Interface.BRect.__Internal();
                __slot(new IntPtr(&__ret), __Instance);
                return Fentato.Interface.BRect.__CreateInstance(__ret);
            }

            public override void SetFlags(uint flags)
            {
                base.SetFlags(flags);
            }

            public override void SetResizingMode(uint mode)
            {
                base.SetResizingMode(mode);
            }

            public override void GetPreferredSize(ref float _width, ref float _height)
            {
                base.GetPreferredSize(ref _width, ref _height);
            }

            public override void ResizeToPreferred()
            {
                base.ResizeToPreferred();
            }

            /// <summary>
            /// A null message is forwarded as is. The base implementation decides what a missing
            /// message means.
            /// </summary>
            public override int Invoke(Fentato.App.BMessage message = null)
            {
                return base.Invoke(message);
            }

            /// <summary>
            /// Native specifier resolution reaches this method through
            /// _ResolveSpecifierDelegateHook, which converts the returned handler back to its
            /// native pointer, or to zero for null.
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
            /// Slot 85. A null message becomes IntPtr.Zero rather than an exception.
            /// </summary>
            public virtual void SetModificationMessage(Fentato.App.BMessage message)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 85);
                var __arg0 = message is null ? global::System.IntPtr.Zero : message.__Instance;
                __slot(__Instance, __arg0);
            }

            /// <summary>
            /// Non-virtual getter. The result is recorded in the map (saveInstance true), so later
            /// calls returning the same pointer give back the same BMessage wrapper.
            /// </summary>
            public Fentato.App.BMessage ModificationMessage()
            {
                var __ret = BSlider.__Internal.ModificationMessage(__Instance);
                return Fentato.App.BMessage.__GetOrCreateInstance(__ret, true, false);
            }

            /// <summary>
            /// Slot 86. The int goes to native code unchanged, with no unit conversion or range
            /// check on the managed side.
            /// </summary>
            public virtual void SetSnoozeAmount(int microSeconds)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_int>(0, 86);
                __slot(__Instance, microSeconds);
            }

            public int SnoozeAmount()
            {
                var __ret = BSlider.__Internal.SnoozeAmount(__Instance);
                return __ret;
            }

            /// <summary>
            /// Slot 87, passed through unchanged.
            /// </summary>
            public virtual void SetKeyIncrementValue(int value)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_int>(0, 87);
                __slot(__Instance, value);
            }

            public int KeyIncrementValue()
            {
                var __ret = BSlider.__Internal.KeyIncrementValue(__Instance);
                return __ret;
            }

            /// <summary>
            /// Slot 88. No range check happens here; zero or negative counts go to native code as
            /// given.
            /// </summary>
            public virtual void SetHashMarkCount(int count)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_int>(0, 88);
                __slot(__Instance, count);
            }

            public int HashMarkCount()
            {
                var __ret = BSlider.__Internal.HashMarkCount(__Instance);
                return __ret;
            }

            /// <summary>
            /// Slot 89. The enum value is passed as its underlying integer.
            /// </summary>
            public virtual void SetHashMarks(Fentato.Interface.HashMarkLocation where)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_Fentato_Interface_hash_mark_location>(0, 89);
                __slot(__Instance, where);
            }

            public Fentato.Interface.HashMarkLocation HashMarks()
            {
                var __ret = BSlider.__Internal.HashMarks(__Instance);
                return __ret;
            }

            /// <summary>
            /// Slot 90. The getter Style below uses a direct export instead.
            /// </summary>
            public virtual void SetStyle(Fentato.Interface.ThumbStyle style)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_Fentato_Interface_thumb_style>(0, 90);
                __slot(__Instance, style);
            }

            public Fentato.Interface.ThumbStyle Style()
            {
                var __ret = BSlider.__Internal.Style(__Instance);
                return __ret;
            }

            /// <summary>
            /// Slot 91. The color is passed by value: the RgbColor's native memory is dereferenced
            /// and copied into the call. That is why a null color is rejected instead of being
            /// mapped to zero.
            /// </summary>
            public virtual void SetBarColor(Fentato.Interface.RgbColor color)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal>(0, 91);
                if (color is null)
                    throw new global::System.ArgumentNullException(nameof(color), "Cannot be null because it is passed by value.");
                var __arg0 = color.__Instance;
                __slot(__Instance, *(Fentato.Interface.RgbColor.__Internal*) __arg0);
            }

            /// <summary>
            /// Wraps the by-value struct in a new RgbColor on each call, so two calls give two
            /// independent objects.
            /// </summary>
            public Fentato.Interface.RgbColor BarColor()
            {
                var __ret = BSlider.__Internal.BarColor(__Instance);
                return Fentato.Interface.RgbColor.__CreateInstance(__ret);
            }

            /// <summary>
            /// Slot 92. Unlike SetBarColor, the color here is passed by pointer, so null is allowed
            /// and becomes IntPtr.Zero.
            /// </summary>
            public virtual void UseFillColor(bool useFill, Fentato.Interface.RgbColor color = null)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_bool___IntPtr>(0, 92);
                var __arg1 = color is null ? global::System.IntPtr.Zero : color.__Instance;
                __slot(__Instance, useFill, __arg1);
            }

            /// <summary>
            /// Passes the caller's own RgbColor memory by pointer, so anything the native function
            /// writes there is visible in that object afterwards. A null color sends IntPtr.Zero.
            /// The bool result comes back through one-byte marshalling.
            /// </summary>
            public bool FillColor(Fentato.Interface.RgbColor color)
            {
                var __arg0 = color is null ? global::System.IntPtr.Zero : color.__Instance;
                var __ret = BSlider.__Internal.FillColor(__Instance, __arg0);
                return __ret;
            }

            /// <summary>
            /// Non-virtual getter. The view is recorded in the map, so repeated calls for the same
            /// pointer return the same wrapper.
            /// </summary>
            public Fentato.Interface.BView OffscreenView()
            {
                var __ret = BSlider.__Internal.OffscreenView(__Instance);
                return Fentato.Interface.BView.__GetOrCreateInstance(__ret, true, false);
            }

            public Fentato.Interface.Orientation Orientation()
            {
                var __ret = BSlider.__Internal.Orientation(__Instance);
                return __ret;
            }

            /// <summary>
            /// Slot 93, with Orientation above reading the value back through a direct export.
            /// </summary>
            public virtual void SetOrientation(Fentato.Interface.Orientation posture)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_Fentato_Interface_orientation>(0, 93);
                __slot(__Instance, posture);
            }

            public float BarThickness()
            {
                var __ret = BSlider.__Internal.BarThickness(__Instance);
                return __ret;
            }

            /// <summary>
            /// Slot 94. The float goes through unchanged, and BarThickness reads it back through a
            /// direct export.
            /// </summary>
            public virtual void SetBarThickness(float thickness)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_float>(0, 94);
                __slot(__Instance, thickness);
            }

            /// <summary>
            /// The default properties value 511 is forwarded to the base as given.
            /// </summary>
            public override void SetFont(Fentato.Interface.BFont font, uint properties = 511)
            {
                base.SetFont(font, properties);
            }

            /// <summary>
            /// Slot 95. Minimum and maximum go to native code in that order with no managed check
            /// that minimum is below maximum.
            /// </summary>
            public virtual void SetLimits(int minimum, int maximum)
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_int_int>(0, 95);
                __slot(__Instance, minimum, maximum);
            }

            /// <summary>
            /// This method is virtual in native code, so it goes through slot 96 of the captured
            /// table even though it only returns a float.
            /// </summary>
            public virtual float MaxUpdateTextWidth()
            {
                var __slot = __VTables.GetMethodDelegate<Delegates.Func_float___IntPtr>(0, 96);
                var __ret = __slot(__Instance);
                return __ret;
            }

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

            /// <summary>
            /// The icon and flags are forwarded to the base implementation; its hook wraps the
            /// native bitmap without recording it.
            /// </summary>
            public override int SetIcon(Fentato.Interface.BBitmap icon, uint flags = 0U)
            {
                return base.SetIcon(icon, flags);
            }

            protected override void LayoutInvalidated(bool descendants = false)
            {
                base.LayoutInvalidated(descendants);
            }

            /// <summary>
            /// Each implicit conversion from a BMessage constructs a new native slider from that
            /// message as an archive. Assigning the same message twice therefore builds two
            /// separate objects.
            /// </summary>
            public static implicit operator BSlider(Fentato.App.BMessage archive)
            {
                return new Fentato.Interface.BSlider(archive);
            }

            /// <summary>
            /// The native factory allocates the object itself rather than using a managed block.
            /// The result is wrapped as a BArchivable and recorded in the map (saveInstance true).
            /// A null archive is sent as IntPtr.Zero.
            /// </summary>
            public new static Fentato.Support.BArchivable Instantiate(Fentato.App.BMessage archive)
            {
                var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
                var __ret = BSlider.__Internal.Instantiate(__arg0);
                return Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
            }

            /// <summary>
            /// Every hook below has the same shape. It finds the wrapper for the native pointer,
            /// which throws if the pointer is unmapped, converts each native argument to a managed
            /// object, and calls the virtual method so a subclass override runs. Borrowed messages
            /// are wrapped with saveInstance false and skipVTables true, so they are not recorded
            /// and their tables are not touched.
            /// </summary>
            private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BMessage __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                __target.MessageReceived(__marshalmessage);
            }

            private static void _AttachedToWindowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.AttachedToWindow();
            }

            private static void _AllAttachedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.AllAttached();
            }

            private static void _DetachedFromWindowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.DetachedFromWindow();
            }

            private static void _AllDetachedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.AllDetached();
            }

            /// <summary>
            /// The update rectangle arrives as a native pointer and is wrapped through BRect's own
            /// lookup, which takes only the pointer.
            /// </summary>
            private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BRect __marshalupdateRect = Fentato.Interface.BRect.__GetOrCreateInstance(updateRect);
                __target.Draw(__marshalupdateRect);
            }

            private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr point)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BPoint __marshalpoint = Fentato.Interface.BPoint.__GetOrCreateInstance(point);
                __target.MouseDown(__marshalpoint);
            }

            private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr point)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BPoint __marshalpoint = Fentato.Interface.BPoint.__GetOrCreateInstance(point);
                __target.MouseUp(__marshalpoint);
            }

            /// <summary>
            /// Both the point and the possibly zero drag message pointer are converted before the
            /// call. transit is a plain uint passed through.
            /// </summary>
            private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr point, uint transit, global::System.IntPtr dragMessage)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BPoint __marshalpoint = Fentato.Interface.BPoint.__GetOrCreateInstance(point);
                Fentato.App.BMessage __marshaldragMessage = Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, true);
                __target.MouseMoved(__marshalpoint, transit, __marshaldragMessage);
            }

            private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool state)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.WindowActivated(state);
            }

            /// <summary>
            /// The custom marshaller decodes the native bytes as UTF-8 before the hook runs.
            /// numBytes keeps the native byte count, which can differ from the string's length.
            /// </summary>
            private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.KeyDown(bytes, numBytes);
            }

            private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.KeyUp(bytes, numBytes);
            }

            private static void _PulseDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.Pulse();
            }

            private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newPosition)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BPoint __marshalnewPosition = Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition);
                __target.FrameMoved(__marshalnewPosition);
            }

            private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float width, float height)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.FrameResized(width, height);
            }

            private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr scrollView)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BScrollView __marshalscrollView = Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, true);
                __target.TargetedByScrollView(__marshalscrollView);
            }

            private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BRegion __marshalregion = Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, true);
                __target.ConstrainClippingRegion(__marshalregion);
            }

            /// <summary>
            /// The drawing mode arrives as an enum value and needs no conversion.
            /// </summary>
            private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, Interface.DrawingMode mode)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetDrawingMode(mode);
            }

            private static void _SetPenSizeDelegateHook(global::System.IntPtr __instance, float size)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetPenSize(size);
            }

            /// <summary>
            /// The color arrives by value as a struct, not a pointer, so the hook wraps a copy in a
            /// new RgbColor. Changes the override makes to that object do not reach native memory.
            /// </summary>
            private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetViewColor(Fentato.Interface.RgbColor.__CreateInstance(color));
            }

            private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetHighColor(Fentato.Interface.RgbColor.__CreateInstance(color));
            }

            private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetLowColor(Fentato.Interface.RgbColor.__CreateInstance(color));
            }

            private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint properties)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BFont __marshalfont = Fentato.Interface.BFont.__GetOrCreateInstance(font);
                __target.SetFont(__marshalfont, properties);
            }

            private static void _SetFlagsDelegateHook(global::System.IntPtr __instance, uint flags)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetFlags(flags);
            }

            private static void _SetResizingModeDelegateHook(global::System.IntPtr __instance, uint mode)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetResizingMode(mode);
            }

            /// <summary>
            /// The target point arrives as a native pointer and is wrapped through BPoint's own
            /// lookup before the call.
            /// </summary>
            private static void _ScrollTo_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BPoint __marshalwhere = Fentato.Interface.BPoint.__GetOrCreateInstance(where);
                __target.ScrollTo(__marshalwhere);
            }

            private static void _MakeFocusDelegateHook(global::System.IntPtr __instance, bool focus)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.MakeFocus(focus);
            }

            private static void _ShowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.Show();
            }

            private static void _HideDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.Hide();
            }

            private static void _ResizeToPreferredDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.ResizeToPreferred();
            }

            private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BRect __marshalupdateRect = Fentato.Interface.BRect.__GetOrCreateInstance(updateRect);
                __target.DrawAfterChildren(__marshalupdateRect);
            }

            private static void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BSize __ret = __target.MinSize();
                if (__ret is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) __ret.__Instance;
            }

            private static void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BSize __ret = __target.MaxSize();
                if (__ret is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) __ret.__Instance;
            }

            private static void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BSize __ret = __target.PreferredSize();
                if (__ret is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) __ret.__Instance;
            }

            /// <summary>
            /// Same return-buffer scheme as the size hooks, copying a BAlignment.__Internal.
            /// </summary>
            private static void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BAlignment __ret = __target.LayoutAlignment();
                if (__ret is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(Fentato.Interface.BAlignment.__Internal*) @return = *(Fentato.Interface.BAlignment.__Internal*) __ret.__Instance;
            }

            /// <summary>
            /// The bool result is returned directly to native code through the delegate's
            /// marshalling.
            /// </summary>
            private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                return __target.HasHeightForWidth();
            }

            private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BLayout __marshallayout = Fentato.Interface.BLayout.__GetOrCreateInstance(layout);
                __target.SetLayout(__marshallayout);
            }

            private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr __instance, bool descendants)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.LayoutInvalidated(descendants);
            }

            private static void _DoLayoutDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.DoLayout();
            }

            /// <summary>
            /// _tip points at a pointer slot. The hook reads the BToolTip pointer stored there, or
            /// uses zero when _tip itself is zero, and wraps it. The point arrives by value as a
            /// struct and is wrapped in a new BPoint.
            /// </summary>
            private static bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BToolTip __marshal_tip = Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == IntPtr.Zero ? global::System.IntPtr.Zero : new global::System.IntPtr(*(void**) _tip));
                return __target.GetToolTipAt(Fentato.Interface.BPoint.__CreateInstance(point), __marshal_tip);
            }

            private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.LayoutChanged();
            }

            private static void _SetLabelDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string label)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetLabel(label);
            }

            private static void _SetValueDelegateHook(global::System.IntPtr __instance, int value)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetValue(value);
            }

            private static void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool on)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetEnabled(on);
            }

            /// <summary>
            /// Native code reaches this hook through both slot 67 and slot 112 of the full managed
            /// table, so each of those entries ends in the managed Invoke.
            /// </summary>
            private static int _InvokeDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BMessage __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                return __target.Invoke(__marshalmessage);
            }

            private static int _SetIconDelegateHook(global::System.IntPtr __instance, global::System.IntPtr icon, uint flags)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BBitmap __marshalicon = Fentato.Interface.BBitmap.__GetOrCreateInstance(icon, false, true);
                return __target.SetIcon(__marshalicon, flags);
            }

            private static void _SetLimitLabelsDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string minLabel, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string maxLabel)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetLimitLabels(minLabel, maxLabel);
            }

            /// <summary>
            /// Returns the override's int straight back to native code. The point is wrapped from
            /// its native pointer first.
            /// </summary>
            private static int _ValueForPointDelegateHook(global::System.IntPtr __instance, global::System.IntPtr point)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BPoint __marshalpoint = Fentato.Interface.BPoint.__GetOrCreateInstance(point);
                return __target.ValueForPoint(__marshalpoint);
            }

            private static void _SetPositionDelegateHook(global::System.IntPtr __instance, float position)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetPosition(position);
            }

            private static void _DrawSliderDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.DrawSlider();
            }

            private static void _DrawBarDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.DrawBar();
            }

            private static void _DrawHashMarksDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.DrawHashMarks();
            }

            private static void _DrawThumbDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.DrawThumb();
            }

            private static void _DrawFocusMarkDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.DrawFocusMark();
            }

            private static void _DrawTextDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.DrawText();
            }

            /// <summary>
            /// Converts the override's string to UTF-8 in newly allocated unmanaged memory and adds
            /// a terminating zero byte. For example, "50%" encodes to 3 bytes, so 4 bytes are
            /// allocated and the zero goes at offset 3. The block is not freed here. A null string
            /// makes GetBytes throw ArgumentNullException.
            /// </summary>
            private static global::System.IntPtr _UpdateTextDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                string __ret = __target.UpdateText();
                var __retBytes = System.Text.Encoding.UTF8.GetBytes(__ret);
                var __retPtr = Marshal.AllocHGlobal(__retBytes.Length + 1);
                Marshal.Copy(__retBytes, 0, __retPtr, __retBytes.Length);
                Marshal.WriteByte(__retPtr + __retBytes.Length, (byte) 0);
                return __retPtr;
            }

            private static void _BarFrameDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BRect __ret = __target.BarFrame();
                if (__ret is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(Fentato.Interface.BRect.__Internal*) @return = *(Fentato.Interface.BRect.__Internal*) __ret.__Instance;
            }

            private static void _HashMarksFrameDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BRect __ret = __target.HashMarksFrame();
                if (__ret is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(Fentato.Interface.BRect.__Internal*) @return = *(Fentato.Interface.BRect.__Internal*) __ret.__Instance;
            }

            private static void _ThumbFrameDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.BRect __ret = __target.ThumbFrame();
                if (__ret is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(Fentato.Interface.BRect.__Internal*) @return = *(Fentato.Interface.BRect.__Internal*) __ret.__Instance;
            }

            private static void _SetModificationMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BMessage __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                __target.SetModificationMessage(__marshalmessage);
            }

            private static void _SetSnoozeAmountDelegateHook(global::System.IntPtr __instance, int microSeconds)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetSnoozeAmount(microSeconds);
            }

            private static void _SetKeyIncrementValueDelegateHook(global::System.IntPtr __instance, int value)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetKeyIncrementValue(value);
            }

            private static void _SetHashMarkCountDelegateHook(global::System.IntPtr __instance, int count)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetHashMarkCount(count);
            }

            private static void _SetHashMarksDelegateHook(global::System.IntPtr __instance, Fentato.Interface.HashMarkLocation where)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetHashMarks(where);
            }

            private static void _SetStyleDelegateHook(global::System.IntPtr __instance, Fentato.Interface.ThumbStyle style)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetStyle(style);
            }

            private static void _SetBarColorDelegateHook(global::System.IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetBarColor(Fentato.Interface.RgbColor.__CreateInstance(color));
            }

            /// <summary>
            /// The color pointer may be zero. It is wrapped through RgbColor's own lookup, and the
            /// result is passed on even when the pointer was zero.
            /// </summary>
            private static void _UseFillColorDelegateHook(global::System.IntPtr __instance, bool useFill, global::System.IntPtr color)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Interface.RgbColor __marshalcolor = Fentato.Interface.RgbColor.__GetOrCreateInstance(color);
                __target.UseFillColor(useFill, __marshalcolor);
            }

            private static void _SetOrientationDelegateHook(global::System.IntPtr __instance, Fentato.Interface.Orientation posture)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetOrientation(posture);
            }

            private static void _SetBarThicknessDelegateHook(global::System.IntPtr __instance, float thickness)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetBarThickness(thickness);
            }

            private static void _SetLimitsDelegateHook(global::System.IntPtr __instance, int minimum, int maximum)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.SetLimits(minimum, maximum);
            }

            private static float _MaxUpdateTextWidthDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                return __target.MaxUpdateTextWidth();
            }

            private static int _SetMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BMessage __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                return __target.SetMessage(__marshalmessage);
            }

            private static int _SetTargetDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler, global::System.IntPtr looper)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BHandler __marshalhandler = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                Fentato.App.BLooper __marshallooper = Fentato.App.BLooper.__GetOrCreateInstance(looper, false, true);
                return __target.SetTarget(__marshalhandler, __marshallooper);
            }

            /// <summary>
            /// The messenger is wrapped with the two-argument lookup, saveInstance false.
            /// </summary>
            private static int _SetTarget_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr messenger)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BMessenger __marshalmessenger = Fentato.App.BMessenger.__GetOrCreateInstance(messenger, false);
                return __target.SetTarget(__marshalmessenger);
            }

            private static int _SetHandlerForReplyDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BHandler __marshalhandler = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                return __target.SetHandlerForReply(__marshalhandler);
            }

            /// <summary>
            /// Allocates 512 unmanaged bytes and copies the whole struct into them, so the new
            /// block is independent of the caller's value. The caller becomes responsible for that
            /// memory, which the private constructor covers by marking itself as owner.
            /// </summary>
            private static void* __CopyValue(BSlider.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(512);
                *(BSlider.__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// Placed at slots 1 and 107 in both managed tables, so either destructor entry native
            /// code uses lands here. Dispose(true, true) unmaps the wrapper, restores the native
            /// table, runs the destructor from slot 0 of that table and frees the block if this
            /// wrapper owns it.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BSlider) __GetInstance(__instance);
                __target.Dispose(true, true);
            }

            /// <summary>
            /// The archive message is wrapped without recording it. The deep flag is passed through
            /// unchanged to the possibly overridden Archive.
            /// </summary>
            private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BMessage __marshalarchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                return __target.Archive(__marshalarchive, deep);
            }

            /// <summary>
            /// The code and the raw data pointer go to Perform untouched; no conversion happens on
            /// either.
            /// </summary>
            private static int _PerformDelegateHook(global::System.IntPtr __instance, uint code, global::System.IntPtr data)
            {
                var __target = (BSlider) __GetInstance(__instance);
                return __target.Perform(code, data);
            }

            private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BMessage __marshalarchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                return __target.AllUnarchived(__marshalarchive);
            }

            private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BMessage __marshalarchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                return __target.AllArchived(__marshalarchive);
            }

            private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BHandler __marshalhandler = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                __target.SetNextHandler(__marshalhandler);
            }

            private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BMessageFilter __marshalfilter = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                __target.AddFilter(__marshalfilter);
            }

            private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BMessageFilter __marshalfilter = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                return __target.RemoveFilter(__marshalfilter);
            }

            private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.Support.BList __marshalfilters = Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
                __target.SetFilterList(__marshalfilters);
            }

            /// <summary>
            /// Converts both messages, then returns the chosen handler's native pointer to native
            /// code, or IntPtr.Zero when the override returns null.
            /// </summary>
            private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int form, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BMessage __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                Fentato.App.BMessage __marshalspecifier = Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
                var __ret = __target.ResolveSpecifier(__marshalmessage, index, __marshalspecifier, form, property);
                if (__ret is not null)
                    return __ret.__Instance;
                return global::System.IntPtr.Zero;
            }

            private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BMessage __marshaldata = Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
                return __target.GetSupportedSuites(__marshaldata);
            }

            /// <summary>
            /// The notice message is wrapped without recording it; what stays a plain uint.
            /// </summary>
            private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
            {
                var __target = (BSlider) __GetInstance(__instance);
                Fentato.App.BMessage __marshalnotice = Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
                __target.SendNotices(what, __marshalnotice);
            }

            /// <summary>
            /// Holds the method tables the wrapper methods call through. The getter lazily fills
            /// Tables[0] from the object's own offset 0, and the setter lets SetupVTables swap in
            /// the shared tables from VTableLoader.
            /// </summary>
            internal override CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    // The first read captures whatever pointer sits at offset 0. Read after
                    // VTableLoader has installed the managed copy, it would capture the managed
                    // table instead, and the wrapper methods would then call their own hooks.
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new IntPtr[] { *(IntPtr*) (__Instance + 0) };
                    return __vtables;
                }

                set
                {
                    __vtables = value;
                }
            }

            /// <summary>
            /// Reads __VTables first, which captures the native pointer, then lets VTableLoader
            /// overwrite offset 0 and stores the shared tables it returns. Nothing changes unless
            /// the current tables report IsTransient.
            /// </summary>
            internal override void SetupVTables(bool destructorOnly = false)
            {
                if (__VTables.IsTransient)
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
            /// <summary>
            /// Native code passes pointers to two floats. ref *ptr lets the override read and write
            /// them in place, so the results land directly in the caller's variables. __GetInstance
            /// already returns BSlider, so no cast is needed here.
            /// </summary>
            private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
            {
                var __target = BSlider.__GetInstance(__instance);
                __target.GetPreferredSize(ref *_width, ref *_height);
            }

            /// <summary>
            /// Three output floats arrive as pointers and are exposed as ref parameters, so the
            /// override writes min, max and preferred straight into native memory.
            /// </summary>
            private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
            {
                var __target = BSlider.__GetInstance(__instance);
                __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
            }

            /// <summary>
            /// Builds the managed method tables once per process and installs one of them into each
            /// object. Every object set up here shares the same tables, which are cloned from the
            /// first object's native table.
            /// </summary>
            internal static class VTableLoader
            {
                /// <summary>
                /// Volatile, so the unlocked check in SetupVTables sees the value written inside
                /// the lock, together with the tables completed before it was set.
                /// </summary>
                private static volatile bool initialized;

                /// <summary>
                /// ManagedVTables[0] points at the full managed table, where every hooked slot goes
                /// to a thunk.
                /// </summary>
                private static readonly IntPtr*[] ManagedVTables;

                /// <summary>
                /// ManagedVTablesDtorOnly[0] points at a copy where only the destructor slots are
                /// redirected and all other entries stay native.
                /// </summary>
                private static readonly IntPtr*[] ManagedVTablesDtorOnly;

                /// <summary>
                /// Function pointers for the hooks, indexed by position in the static constructor's
                /// list, not by table slot.
                /// </summary>
                private static readonly IntPtr[] Thunks;

                /// <summary>
                /// Shared by every object: Tables[0] is the first object's native table, and
                /// Methods holds one delegate array for that table.
                /// </summary>
                private static CppSharp.Runtime.VTables VTables;

                /// <summary>
                /// Holds the unmanaged memory behind the cloned tables. Because this list is
                /// static, those tables stay valid for the life of the process.
                /// </summary>
                private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;

                /// <summary>
                /// Runs once before VTableLoader is first used. It assigns each hook to its static
                /// delegate field, then converts those fields into function pointers in the same
                /// order, so Thunks[i] always matches the i-th assignment.
                /// </summary>
                static VTableLoader()
                {
                    ManagedVTables = new IntPtr*[1];
                    ManagedVTablesDtorOnly = new IntPtr*[1];
                    // 89 entries, one per hook from _dtorDelegateHook at index 0 to
                    // _SetHandlerForReplyDelegateHook at index 88. Adding a hook means growing
                    // this count and appending in both lists.
                    Thunks = new IntPtr[89];
                    SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                    BSlider._dtorDelegateInstance = _dtorDelegateHook;
                    BSlider._ArchiveDelegateInstance = _ArchiveDelegateHook;
                    BSlider._PerformDelegateInstance = _PerformDelegateHook;
                    BSlider._AllUnarchivedDelegateInstance = _AllUnarchivedDelegateHook;
                    BSlider._AllArchivedDelegateInstance = _AllArchivedDelegateHook;
                    BSlider._MessageReceivedDelegateInstance = _MessageReceivedDelegateHook;
                    BSlider._SetNextHandlerDelegateInstance = _SetNextHandlerDelegateHook;
                    BSlider._AddFilterDelegateInstance = _AddFilterDelegateHook;
                    BSlider._RemoveFilterDelegateInstance = _RemoveFilterDelegateHook;
                    BSlider._SetFilterListDelegateInstance = _SetFilterListDelegateHook;
                    BSlider._ResolveSpecifierDelegateInstance = _ResolveSpecifierDelegateHook;
                    BSlider._GetSupportedSuitesDelegateInstance = _GetSupportedSuitesDelegateHook;
                    BSlider._SendNoticesDelegateInstance = _SendNoticesDelegateHook;
                    BSlider._AttachedToWindowDelegateInstance = _AttachedToWindowDelegateHook;
                    BSlider._AllAttachedDelegateInstance = _AllAttachedDelegateHook;
                    BSlider._DetachedFromWindowDelegateInstance = _DetachedFromWindowDelegateHook;
                    BSlider._AllDetachedDelegateInstance = _AllDetachedDelegateHook;
                    BSlider._DrawDelegateInstance = _DrawDelegateHook;
                    BSlider._MouseDownDelegateInstance = _MouseDownDelegateHook;
                    BSlider._MouseUpDelegateInstance = _MouseUpDelegateHook;
                    BSlider._MouseMovedDelegateInstance = _MouseMovedDelegateHook;
                    BSlider._WindowActivatedDelegateInstance = _WindowActivatedDelegateHook;
                    BSlider._KeyDownDelegateInstance = _KeyDownDelegateHook;
                    BSlider._KeyUpDelegateInstance = _KeyUpDelegateHook;
                    BSlider._PulseDelegateInstance = _PulseDelegateHook;
                    BSlider._FrameMovedDelegateInstance = _FrameMovedDelegateHook;
                    BSlider._FrameResizedDelegateInstance = _FrameResizedDelegateHook;
                    BSlider._TargetedByScrollViewDelegateInstance = _TargetedByScrollViewDelegateHook;
                    BSlider._ConstrainClippingRegionDelegateInstance = _ConstrainClippingRegionDelegateHook;
                    BSlider._SetDrawingModeDelegateInstance = _SetDrawingModeDelegateHook;
                    BSlider._SetPenSizeDelegateInstance = _SetPenSizeDelegateHook;
                    BSlider._SetViewColorDelegateInstance = _SetViewColorDelegateHook;
                    BSlider._SetHighColorDelegateInstance = _SetHighColorDelegateHook;
                    BSlider._SetLowColorDelegateInstance = _SetLowColorDelegateHook;
                    BSlider._SetFontDelegateInstance = _SetFontDelegateHook;
                    BSlider._SetFlagsDelegateInstance = _SetFlagsDelegateHook;
                    BSlider._SetResizingModeDelegateInstance = _SetResizingModeDelegateHook;
                    BSlider._ScrollTo_1DelegateInstance = _ScrollTo_1DelegateHook;
                    BSlider._MakeFocusDelegateInstance = _MakeFocusDelegateHook;
                    BSlider._ShowDelegateInstance = _ShowDelegateHook;
                    BSlider._HideDelegateInstance = _HideDelegateHook;
                    BSlider._GetPreferredSizeDelegateInstance = _GetPreferredSizeDelegateHook;
                    BSlider._ResizeToPreferredDelegateInstance = _ResizeToPreferredDelegateHook;
                    BSlider._DrawAfterChildrenDelegateInstance = _DrawAfterChildrenDelegateHook;
                    BSlider._MinSizeDelegateInstance = _MinSizeDelegateHook;
                    BSlider._MaxSizeDelegateInstance = _MaxSizeDelegateHook;
                    BSlider._PreferredSizeDelegateInstance = _PreferredSizeDelegateHook;
                    BSlider._LayoutAlignmentDelegateInstance = _LayoutAlignmentDelegateHook;
                    BSlider._HasHeightForWidthDelegateInstance = _HasHeightForWidthDelegateHook;
                    BSlider._GetHeightForWidthDelegateInstance = _GetHeightForWidthDelegateHook;
                    BSlider._SetLayoutDelegateInstance = _SetLayoutDelegateHook;
                    BSlider._LayoutInvalidatedDelegateInstance = _LayoutInvalidatedDelegateHook;
                    BSlider._DoLayoutDelegateInstance = _DoLayoutDelegateHook;
                    BSlider._GetToolTipAtDelegateInstance = _GetToolTipAtDelegateHook;
                    BSlider._LayoutChangedDelegateInstance = _LayoutChangedDelegateHook;
                    BSlider._SetLabelDelegateInstance = _SetLabelDelegateHook;
                    BSlider._SetValueDelegateInstance = _SetValueDelegateHook;
                    BSlider._SetEnabledDelegateInstance = _SetEnabledDelegateHook;
                    BSlider._InvokeDelegateInstance = _InvokeDelegateHook;
                    BSlider._SetIconDelegateInstance = _SetIconDelegateHook;
                    BSlider._SetLimitLabelsDelegateInstance = _SetLimitLabelsDelegateHook;
                    BSlider._ValueForPointDelegateInstance = _ValueForPointDelegateHook;
                    BSlider._SetPositionDelegateInstance = _SetPositionDelegateHook;
                    BSlider._DrawSliderDelegateInstance = _DrawSliderDelegateHook;
                    BSlider._DrawBarDelegateInstance = _DrawBarDelegateHook;
                    BSlider._DrawHashMarksDelegateInstance = _DrawHashMarksDelegateHook;
                    BSlider._DrawThumbDelegateInstance = _DrawThumbDelegateHook;
                    BSlider._DrawFocusMarkDelegateInstance = _DrawFocusMarkDelegateHook;
                    BSlider._DrawTextDelegateInstance = _DrawTextDelegateHook;
                    BSlider._UpdateTextDelegateInstance = _UpdateTextDelegateHook;
                    BSlider._BarFrameDelegateInstance = _BarFrameDelegateHook;
                    BSlider._HashMarksFrameDelegateInstance = _HashMarksFrameDelegateHook;
                    BSlider._ThumbFrameDelegateInstance = _ThumbFrameDelegateHook;
                    BSlider._SetModificationMessageDelegateInstance = _SetModificationMessageDelegateHook;
                    BSlider._SetSnoozeAmountDelegateInstance = _SetSnoozeAmountDelegateHook;
                    BSlider._SetKeyIncrementValueDelegateInstance = _SetKeyIncrementValueDelegateHook;
                    BSlider._SetHashMarkCountDelegateInstance = _SetHashMarkCountDelegateHook;
                    BSlider._SetHashMarksDelegateInstance = _SetHashMarksDelegateHook;
                    BSlider._SetStyleDelegateInstance = _SetStyleDelegateHook;
                    BSlider._SetBarColorDelegateInstance = _SetBarColorDelegateHook;
                    BSlider._UseFillColorDelegateInstance = _UseFillColorDelegateHook;
                    BSlider._SetOrientationDelegateInstance = _SetOrientationDelegateHook;
                    BSlider._SetBarThicknessDelegateInstance = _SetBarThicknessDelegateHook;
                    BSlider._SetLimitsDelegateInstance = _SetLimitsDelegateHook;
                    BSlider._MaxUpdateTextWidthDelegateInstance = _MaxUpdateTextWidthDelegateHook;
                    BSlider._SetMessageDelegateInstance = _SetMessageDelegateHook;
                    BSlider._SetTargetDelegateInstance = _SetTargetDelegateHook;
                    BSlider._SetTarget_1DelegateInstance = _SetTarget_1DelegateHook;
                    BSlider._SetHandlerForReplyDelegateInstance = _SetHandlerForReplyDelegateHook;
                    // Pointers are taken from the static fields rather than from temporary
                    // delegates, so each function pointer belongs to a delegate those fields keep
                    // reachable.
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(BSlider._dtorDelegateInstance);
                    Thunks[1] = Marshal.GetFunctionPointerForDelegate(BSlider._ArchiveDelegateInstance);
                    Thunks[2] = Marshal.GetFunctionPointerForDelegate(BSlider._PerformDelegateInstance);
                    Thunks[3] = Marshal.GetFunctionPointerForDelegate(BSlider._AllUnarchivedDelegateInstance);
                    Thunks[4] = Marshal.GetFunctionPointerForDelegate(BSlider._AllArchivedDelegateInstance);
                    Thunks[5] = Marshal.GetFunctionPointerForDelegate(BSlider._MessageReceivedDelegateInstance);
                    Thunks[6] = Marshal.GetFunctionPointerForDelegate(BSlider._SetNextHandlerDelegateInstance);
                    Thunks[7] = Marshal.GetFunctionPointerForDelegate(BSlider._AddFilterDelegateInstance);
                    Thunks[8] = Marshal.GetFunctionPointerForDelegate(BSlider._RemoveFilterDelegateInstance);
                    Thunks[9] = Marshal.GetFunctionPointerForDelegate(BSlider._SetFilterListDelegateInstance);
                    Thunks[10] = Marshal.GetFunctionPointerForDelegate(BSlider._ResolveSpecifierDelegateInstance);
                    Thunks[11] = Marshal.GetFunctionPointerForDelegate(BSlider._GetSupportedSuitesDelegateInstance);
                    Thunks[12] = Marshal.GetFunctionPointerForDelegate(BSlider._SendNoticesDelegateInstance);
                    Thunks[13] = Marshal.GetFunctionPointerForDelegate(BSlider._AttachedToWindowDelegateInstance);
                    Thunks[14] = Marshal.GetFunctionPointerForDelegate(BSlider._AllAttachedDelegateInstance);
                    Thunks[15] = Marshal.GetFunctionPointerForDelegate(BSlider._DetachedFromWindowDelegateInstance);
                    Thunks[16] = Marshal.GetFunctionPointerForDelegate(BSlider._AllDetachedDelegateInstance);
                    Thunks[17] = Marshal.GetFunctionPointerForDelegate(BSlider._DrawDelegateInstance);
                    Thunks[18] = Marshal.GetFunctionPointerForDelegate(BSlider._MouseDownDelegateInstance);
                    Thunks[19] = Marshal.GetFunctionPointerForDelegate(BSlider._MouseUpDelegateInstance);
                    Thunks[20] = Marshal.GetFunctionPointerForDelegate(BSlider._MouseMovedDelegateInstance);
                    Thunks[21] = Marshal.GetFunctionPointerForDelegate(BSlider._WindowActivatedDelegateInstance);
                    Thunks[22] = Marshal.GetFunctionPointerForDelegate(BSlider._KeyDownDelegateInstance);
                    Thunks[23] = Marshal.GetFunctionPointerForDelegate(BSlider._KeyUpDelegateInstance);
                    Thunks[24] = Marshal.GetFunctionPointerForDelegate(BSlider._PulseDelegateInstance);
                    Thunks[25] = Marshal.GetFunctionPointerForDelegate(BSlider._FrameMovedDelegateInstance);
                    Thunks[26] = Marshal.GetFunctionPointerForDelegate(BSlider._FrameResizedDelegateInstance);
                    Thunks[27] = Marshal.GetFunctionPointerForDelegate(BSlider._TargetedByScrollViewDelegateInstance);
                    Thunks[28] = Marshal.GetFunctionPointerForDelegate(BSlider._ConstrainClippingRegionDelegateInstance);
                    Thunks[29] = Marshal.GetFunctionPointerForDelegate(BSlider._SetDrawingModeDelegateInstance);
                    Thunks[30] = Marshal.GetFunctionPointerForDelegate(BSlider._SetPenSizeDelegateInstance);
                    Thunks[31] = Marshal.GetFunctionPointerForDelegate(BSlider._SetViewColorDelegateInstance);
                    Thunks[32] = Marshal.GetFunctionPointerForDelegate(BSlider._SetHighColorDelegateInstance);
                    Thunks[33] = Marshal.GetFunctionPointerForDelegate(BSlider._SetLowColorDelegateInstance);
                    Thunks[34] = Marshal.GetFunctionPointerForDelegate(BSlider._SetFontDelegateInstance);
                    Thunks[35] = Marshal.GetFunctionPointerForDelegate(BSlider._SetFlagsDelegateInstance);
                    Thunks[36] = Marshal.GetFunctionPointerForDelegate(BSlider._SetResizingModeDelegateInstance);
                    Thunks[37] = Marshal.GetFunctionPointerForDelegate(BSlider._ScrollTo_1DelegateInstance);
                    Thunks[38] = Marshal.GetFunctionPointerForDelegate(BSlider._MakeFocusDelegateInstance);
                    Thunks[39] = Marshal.GetFunctionPointerForDelegate(BSlider._ShowDelegateInstance);
                    Thunks[40] = Marshal.GetFunctionPointerForDelegate(BSlider._HideDelegateInstance);
                    Thunks[41] = Marshal.GetFunctionPointerForDelegate(BSlider._GetPreferredSizeDelegateInstance);
                    Thunks[42] = Marshal.GetFunctionPointerForDelegate(BSlider._ResizeToPreferredDelegateInstance);
                    Thunks[43] = Marshal.GetFunctionPointerForDelegate(BSlider._DrawAfterChildrenDelegateInstance);
                    Thunks[44] = Marshal.GetFunctionPointerForDelegate(BSlider._MinSizeDelegateInstance);
                    Thunks[45] = Marshal.GetFunctionPointerForDelegate(BSlider._MaxSizeDelegateInstance);
                    Thunks[46] = Marshal.GetFunctionPointerForDelegate(BSlider._PreferredSizeDelegateInstance);
                    Thunks[47] = Marshal.GetFunctionPointerForDelegate(BSlider._LayoutAlignmentDelegateInstance);
                    Thunks[48] = Marshal.GetFunctionPointerForDelegate(BSlider._HasHeightForWidthDelegateInstance);
                    Thunks[49] = Marshal.GetFunctionPointerForDelegate(BSlider._GetHeightForWidthDelegateInstance);
                    Thunks[50] = Marshal.GetFunctionPointerForDelegate(BSlider._SetLayoutDelegateInstance);
                    Thunks[51] = Marshal.GetFunctionPointerForDelegate(BSlider._LayoutInvalidatedDelegateInstance);
                    Thunks[52] = Marshal.GetFunctionPointerForDelegate(BSlider._DoLayoutDelegateInstance);
                    Thunks[53] = Marshal.GetFunctionPointerForDelegate(BSlider._GetToolTipAtDelegateInstance);
                    Thunks[54] = Marshal.GetFunctionPointerForDelegate(BSlider._LayoutChangedDelegateInstance);
                    Thunks[55] = Marshal.GetFunctionPointerForDelegate(BSlider._SetLabelDelegateInstance);
                    Thunks[56] = Marshal.GetFunctionPointerForDelegate(BSlider._SetValueDelegateInstance);
                    Thunks[57] = Marshal.GetFunctionPointerForDelegate(BSlider._SetEnabledDelegateInstance);
                    Thunks[58] = Marshal.GetFunctionPointerForDelegate(BSlider._InvokeDelegateInstance);
                    Thunks[59] = Marshal.GetFunctionPointerForDelegate(BSlider._SetIconDelegateInstance);
                    Thunks[60] = Marshal.GetFunctionPointerForDelegate(BSlider._SetLimitLabelsDelegateInstance);
                    Thunks[61] = Marshal.GetFunctionPointerForDelegate(BSlider._ValueForPointDelegateInstance);
                    Thunks[62] = Marshal.GetFunctionPointerForDelegate(BSlider._SetPositionDelegateInstance);
                    Thunks[63] = Marshal.GetFunctionPointerForDelegate(BSlider._DrawSliderDelegateInstance);
                    Thunks[64] = Marshal.GetFunctionPointerForDelegate(BSlider._DrawBarDelegateInstance);
                    Thunks[65] = Marshal.GetFunctionPointerForDelegate(BSlider._DrawHashMarksDelegateInstance);
                    Thunks[66] = Marshal.GetFunctionPointerForDelegate(BSlider._DrawThumbDelegateInstance);
                    Thunks[67] = Marshal.GetFunctionPointerForDelegate(BSlider._DrawFocusMarkDelegateInstance);
                    Thunks[68] = Marshal.GetFunctionPointerForDelegate(BSlider._DrawTextDelegateInstance);
                    Thunks[69] = Marshal.GetFunctionPointerForDelegate(BSlider._UpdateTextDelegateInstance);
                    Thunks[70] = Marshal.GetFunctionPointerForDelegate(BSlider._BarFrameDelegateInstance);
                    Thunks[71] = Marshal.GetFunctionPointerForDelegate(BSlider._HashMarksFrameDelegateInstance);
                    Thunks[72] = Marshal.GetFunctionPointerForDelegate(BSlider._ThumbFrameDelegateInstance);
                    Thunks[73] = Marshal.GetFunctionPointerForDelegate(BSlider._SetModificationMessageDelegateInstance);
                    Thunks[74] = Marshal.GetFunctionPointerForDelegate(BSlider._SetSnoozeAmountDelegateInstance);
                    Thunks[75] = Marshal.GetFunctionPointerForDelegate(BSlider._SetKeyIncrementValueDelegateInstance);
                    Thunks[76] = Marshal.GetFunctionPointerForDelegate(BSlider._SetHashMarkCountDelegateInstance);
                    Thunks[77] = Marshal.GetFunctionPointerForDelegate(BSlider._SetHashMarksDelegateInstance);
                    Thunks[78] = Marshal.GetFunctionPointerForDelegate(BSlider._SetStyleDelegateInstance);
                    Thunks[79] = Marshal.GetFunctionPointerForDelegate(BSlider._SetBarColorDelegateInstance);
                    Thunks[80] = Marshal.GetFunctionPointerForDelegate(BSlider._UseFillColorDelegateInstance);
                    Thunks[81] = Marshal.GetFunctionPointerForDelegate(BSlider._SetOrientationDelegateInstance);
                    Thunks[82] = Marshal.GetFunctionPointerForDelegate(BSlider._SetBarThicknessDelegateInstance);
                    Thunks[83] = Marshal.GetFunctionPointerForDelegate(BSlider._SetLimitsDelegateInstance);
                    Thunks[84] = Marshal.GetFunctionPointerForDelegate(BSlider._MaxUpdateTextWidthDelegateInstance);
                    Thunks[85] = Marshal.GetFunctionPointerForDelegate(BSlider._SetMessageDelegateInstance);
                    Thunks[86] = Marshal.GetFunctionPointerForDelegate(BSlider._SetTargetDelegateInstance);
                    Thunks[87] = Marshal.GetFunctionPointerForDelegate(BSlider._SetTarget_1DelegateInstance);
                    Thunks[88] = Marshal.GetFunctionPointerForDelegate(BSlider._SetHandlerForReplyDelegateInstance);
                }

                /// <summary>
                /// Uses double-checked locking. Threads skip the lock once initialized is true, and
                /// the second check inside the lock stops two racing threads from both building the
                /// tables.
                /// </summary>
                public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
                {
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // The first object's native table pointer becomes the original
                                // table for all objects. Every object passed here later must have
                                // been built with that same native table, because they all receive
                                // these clones.
                                VTables.Tables = new IntPtr[] { *(IntPtr*) (instance + 0) };
                                VTables.Methods = new global::System.Delegate[1][];
                                // CloneTable copies 118 entries of the table at offset 0 into
                                // unmanaged memory tracked by SafeHandles. The destructor-only
                                // copy then replaces only slots 1 and 107 with the destructor
                                // thunk, and every other entry keeps pointing at native code.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 118, 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                ManagedVTablesDtorOnly[0][107] = Thunks[0];

                                // Slot-to-thunk pairs must agree with the wrapper methods: slot 72
                                // gets Thunks[60], the SetLimitLabels hook, and slot 96 gets
                                // Thunks[84], matching GetMethodDelegate(0, 72) and (0, 96). Slots
                                // 0, 6, 15 to 17, 60 to 63, 69 to 71, 97 to 106 and 113 to 117 are
                                // not assigned and keep their native entries.
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 118, 2);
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
                                ManagedVTables[0][64] = Thunks[55];
                                ManagedVTables[0][65] = Thunks[56];
                                ManagedVTables[0][66] = Thunks[57];
                                ManagedVTables[0][67] = Thunks[58];
                                ManagedVTables[0][68] = Thunks[59];
                                ManagedVTables[0][72] = Thunks[60];
                                ManagedVTables[0][73] = Thunks[61];
                                ManagedVTables[0][74] = Thunks[62];
                                ManagedVTables[0][75] = Thunks[63];
                                ManagedVTables[0][76] = Thunks[64];
                                ManagedVTables[0][77] = Thunks[65];
                                ManagedVTables[0][78] = Thunks[66];
                                ManagedVTables[0][79] = Thunks[67];
                                ManagedVTables[0][80] = Thunks[68];
                                ManagedVTables[0][81] = Thunks[69];
                                ManagedVTables[0][82] = Thunks[70];
                                ManagedVTables[0][83] = Thunks[71];
                                ManagedVTables[0][84] = Thunks[72];
                                ManagedVTables[0][85] = Thunks[73];
                                ManagedVTables[0][86] = Thunks[74];
                                ManagedVTables[0][87] = Thunks[75];
                                ManagedVTables[0][88] = Thunks[76];
                                ManagedVTables[0][89] = Thunks[77];
                                ManagedVTables[0][90] = Thunks[78];
                                ManagedVTables[0][91] = Thunks[79];
                                ManagedVTables[0][92] = Thunks[80];
                                ManagedVTables[0][93] = Thunks[81];
                                ManagedVTables[0][94] = Thunks[82];
                                ManagedVTables[0][95] = Thunks[83];
                                ManagedVTables[0][96] = Thunks[84];
                                // Slot 107 gets the destructor thunk here too, as in the
                                // destructor-only table.
                                ManagedVTables[0][107] = Thunks[0];
                                ManagedVTables[0][108] = Thunks[85];
                                ManagedVTables[0][109] = Thunks[86];
                                ManagedVTables[0][110] = Thunks[87];
                                ManagedVTables[0][111] = Thunks[88];
                                // Slot 112 receives Thunks[58], the Invoke hook already placed at
                                // slot 67, so both entries lead to the managed Invoke.
                                ManagedVTables[0][112] = Thunks[58];
                                // Sized to the same 118 entries that were cloned, for table 0
                                // only.
                                VTables.Methods[0] = new global::System.Delegate[118];
                                // Set only after both tables and the Methods array are complete,
                                // so no thread can install a half-built table.
                                initialized = true;
                            }
                        }
                    }

                    // Writing the chosen table's address at offset 0 is what redirects the
                    // object's virtual calls. The destructor-only table redirects destruction
                    // alone.
                    if (destructorOnly)
                    {
                        *(void**) (instance + 0) = ManagedVTablesDtorOnly[0];
                    }
                    else
                    {
                        *(void**) (instance + 0) = ManagedVTables[0];
                    }
                    // Returns the shared tables. BSlider.SetupVTables stores them in __VTables, so
                    // every wrapper calls native methods through the first object's original
                    // table.
                    return VTables;
                }
            }
        }
    }
}
