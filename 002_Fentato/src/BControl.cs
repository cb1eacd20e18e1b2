/*
 * Wraps a native BControl object from the "be" library so C# code can create, query and subclass
 * it. Each wrapper either owns or borrows a 368-byte native block at __Instance, and native
 * members are reached through the DllImport entry points in __Internal. BInvoker members are
 * called on the address 272 bytes into that block, where the object's second vtable pointer sits.
 * So that C# overrides receive native virtual calls, VTableLoader builds one shared copy of the
 * native vtable with chosen slots pointing at the static *DelegateHook methods; each hook finds
 * the managed wrapper in the shared native-to-managed map and calls its virtual method.
 * Constructors record that mapping and install a table after the native constructor, and Dispose
 * undoes both before running the native destructor and freeing owned memory.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Interface
    {
        // <summary>
        // <para>BControl class shouldn't be instantiated directly.</para>
        // <para>You should subclass from it and override MouseDown(),</para>
        // <para>MouseUp(), MouseMoved(), KeyDown(), and Draw() to give the</para>
        // <para>button behavior and appearance.</para>
        // </summary>
        public unsafe partial class BControl : global::Fentato.Interface.BView, Fentato.App.IBInvoker
        {
            /// <summary>
            /// Mirrors the native object's memory byte for byte. Size = 368 must equal the 368
            /// passed to every AllocHGlobal in this class, because constructors allocate exactly
            /// that many bytes before the native constructor fills them. Field order and types fix
            /// every offset, so adding, removing or resizing a field shifts everything after it,
            /// including the second vtable pointer the BInvoker wrappers reach at __Instance + 272.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 368)]
            public struct __Internal
            {
                /// <summary>
                /// Native constructor with a frame; it only initializes memory the caller already
                /// allocated at __instance. frame is the address of the BRect's native data, name
                /// and label are marshalled as UTF-8 by CppSharp's marshaller, and a null managed
                /// message arrives as a zero pointer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN8BControlC2E5BRectPKcS2_P8BMessagejj")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string label, global::System.IntPtr message, uint resizingMode, uint flags);

                /// <summary>
                /// Constructor for controls without a frame or resizing mode. It follows the same
                /// rules as the frame overload: preallocated memory at __instance, UTF-8 strings,
                /// and zero for a missing message.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN8BControlC2EPKcS1_P8BMessagej")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string label, global::System.IntPtr message, uint flags);

                /// <summary>
                /// Archive constructor. data is the native BMessage pointer, or zero when the
                /// managed argument was null.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN8BControlC2EP8BMessage")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);

                /// <summary>
                /// Static native factory that returns a new native object or zero. The static
                /// Instantiate method below wraps the result and records it in the shared map.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN8BControl11InstantiateEP8BMessage")]
                internal static extern global::System.IntPtr Instantiate(global::System.IntPtr data);

                /// <summary>
                /// Returns the address of the native label characters. Label() reads them as UTF-8
                /// into a managed string and frees nothing, so the native side keeps ownership of
                /// that buffer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK8BControl5LabelEv")]
                internal static extern global::System.IntPtr Label(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK8BControl5ValueEv")]
                internal static extern int Value(global::System.IntPtr __instance);

                /// <summary>
                /// The native bool comes back as one byte, hence MarshalAs I1 on the return.
                /// Without it the runtime would use its default four-byte bool marshalling and
                /// could read garbage from the upper bytes.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK8BControl9IsEnabledEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsEnabled(global::System.IntPtr __instance);

                /// <summary>
                /// Non-virtual native icon setter. bitmap is a native pointer or zero, and which
                /// and flags are passed through unchanged.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN8BControl13SetIconBitmapEPK7BBitmapjj")]
                internal static extern int SetIconBitmap(global::System.IntPtr __instance, global::System.IntPtr bitmap, uint which, uint flags);

                /// <summary>
                /// Returns the native bitmap pointer for the given which value. The managed
                /// IconBitmap method wraps it and records the wrapper.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK8BControl10IconBitmapEj")]
                internal static extern global::System.IntPtr IconBitmap(global::System.IntPtr __instance, uint which);

                /// <summary>
                /// This protected query and the tracking ones below read native control state
                /// directly, with no vtable dispatch, and return one-byte bools.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK8BControl15IsFocusChangingEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsFocusChanging(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK8BControl10IsTrackingEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsTracking(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN8BControl11SetTrackingEb")]
                internal static extern void SetTracking(global::System.IntPtr __instance, bool state);

                /// <summary>
                /// Non-virtual setter. The managed SetValueNoUpdate calls it directly rather than
                /// through vtable slot 65 as SetValue does.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN8BControl16SetValueNoUpdateEi")]
                internal static extern void SetValueNoUpdate(global::System.IntPtr __instance, int value);

                /// <summary>
                /// The imports from here to the nested structs are BInvoker members. Each takes the
                /// BInvoker this pointer, which callers form as __Instance + 272 and not as
                /// __Instance.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK8BInvoker7MessageEv")]
                internal static extern global::System.IntPtr Message(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK8BInvoker7CommandEv")]
                internal static extern uint Command(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK8BInvoker13IsTargetLocalEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsTargetLocal(global::System.IntPtr __instance);

                /// <summary>
                /// _looper is the address of a pointer slot the native call can write a looper
                /// into. The function result is the native handler pointer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK8BInvoker6TargetEPP7BLooper")]
                internal static extern global::System.IntPtr Target(global::System.IntPtr __instance, global::System.IntPtr _looper);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK8BInvoker9MessengerEv")]
                internal static extern void Messenger(global::System.IntPtr @return, global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK8BInvoker15HandlerForReplyEv")]
                internal static extern global::System.IntPtr HandlerForReply(global::System.IntPtr __instance);

                /// <summary>
                /// message may be zero, and kind is passed through unchanged.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN8BInvoker12InvokeNotifyEP8BMessagej")]
                internal static extern int InvokeNotify(global::System.IntPtr __instance, global::System.IntPtr message, uint kind);

                /// <summary>
                /// timeout is a 64-bit value passed straight through. The int result is the native
                /// status.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN8BInvoker10SetTimeoutEl")]
                internal static extern int SetTimeout(global::System.IntPtr __instance, long timeout);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK8BInvoker7TimeoutEv")]
                internal static extern long Timeout(global::System.IntPtr __instance);

                /// <summary>
                /// _notify is a raw pointer the native call can write into. The managed overload
                /// pins the caller's bool before passing it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN8BInvoker10InvokeKindEPb")]
                internal static unsafe extern uint InvokeKind(global::System.IntPtr __instance, bool* _notify);

                /// <summary>
                /// BeginInvokeNotify and EndInvokeNotify below take only the invoker pointer, plus
                /// kind for Begin.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN8BInvoker17BeginInvokeNotifyEj")]
                internal static extern void BeginInvokeNotify(global::System.IntPtr __instance, uint kind);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN8BInvoker15EndInvokeNotifyEv")]
                internal static extern void EndInvokeNotify(global::System.IntPtr __instance);

                /// <summary>
                /// Fixed-size filler block. The struct names one uint, but Size = 12 makes the
                /// runtime reserve 12 bytes, so it pads the layout exactly. dg, di and dj below do
                /// the same with 24, 4 and 8 bytes.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 12)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct df
                {
                    /// <summary>
                    /// Only the first four bytes carry a name. Any further bytes of the block can
                    /// be reached only by pointer arithmetic from this field.
                    /// </summary>
                    public uint FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 24)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct dg
                {
                    public uint FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 4)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct di
                {
                    public uint FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 8)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct dj
                {
                    public uint FixedElementField;
                }

                /// <summary>
                /// First word of the native object. SetupVTables overwrites it with a managed
                /// table, and Dispose writes the saved native one back from __VTables.Tables[0].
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
                /// Worked with 8-byte pointers: the vptr, three ints plus four bytes of padding,
                /// and the five pointers above fill bytes 0 to 63, so this 12-byte block covers
                /// bytes 64 to 75.
                /// </summary>
                internal global::Fentato.Interface.BControl.__Internal.df _reserved1;

                internal int _unused_int1;

                internal uint fFlags;

                /// <summary>
                /// An embedded native BPoint value, not a pointer, so the size of its __Internal
                /// counts directly toward every later offset.
                /// </summary>
                internal global::Fentato.Interface.BPoint.__Internal fParentOffset;

                internal global::System.IntPtr fOwner;

                internal global::System.IntPtr fParent;

                internal global::System.IntPtr fNextSibling;

                internal global::System.IntPtr fPreviousSibling;

                internal global::System.IntPtr fFirstChild;

                /// <summary>
                /// fShowLevel and the two one-byte fields after it pack together before the next
                /// pointer is aligned. Their order matters for the offsets.
                /// </summary>
                internal short fShowLevel;

                internal byte fTopLevelView;

                internal byte fNoISInteraction;

                internal global::System.IntPtr fCurrentPicture;

                internal global::System.IntPtr fCommArray;

                internal global::System.IntPtr fVerScroller;

                internal global::System.IntPtr fHorScroller;

                /// <summary>
                /// Native bool fields are declared as single bytes so that each takes exactly one
                /// byte, as it does in the native object.
                /// </summary>
                internal byte fIsPrinting;

                internal byte fAttached;

                internal byte _unused_bool1;

                internal byte _unused_bool2;

                internal global::System.IntPtr fState;

                /// <summary>
                /// An embedded native BRect value. Like fParentOffset, its full size lies inside
                /// this struct.
                /// </summary>
                internal global::Fentato.Interface.BRect.__Internal fBounds;

                internal global::System.IntPtr fShelf;

                internal uint fEventMask;

                internal uint fEventOptions;

                internal uint fMouseEventOptions;

                internal global::System.IntPtr fLayoutData;

                internal global::System.IntPtr fToolTip;

                /// <summary>
                /// With 8-byte pointers this 24-byte block ends exactly at byte 272. That is the
                /// offset of the field below.
                /// </summary>
                internal global::Fentato.Interface.BControl.__Internal.dg _reserved2;

                /// <summary>
                /// Second vtable pointer, at offset 272 with 8-byte pointers. __PointerToBInvoker
                /// and every BInvoker wrapper add that same 272 to __Instance to reach it.
                /// </summary>
                internal global::System.IntPtr vptr_BInvoker;

                internal global::System.IntPtr fMessage;

                /// <summary>
                /// An embedded native BMessenger value, so its layout size is part of this struct's
                /// total of 368.
                /// </summary>
                internal global::Fentato.App.BMessenger.__Internal fMessenger;

                internal global::System.IntPtr fReplyTo;

                internal long fTimeout;

                internal uint fNotifyKind;

                internal global::Fentato.Interface.BControl.__Internal.di _reserved3;

                /// <summary>
                /// Pointer to the native label text that Label() reads.
                /// </summary>
                internal global::System.IntPtr fLabel;

                /// <summary>
                /// Backing value read by Value(). Both SetValue and SetValueNoUpdate change it on
                /// the native side.
                /// </summary>
                internal int fValue;

                /// <summary>
                /// fEnabled, fFocusChanging, fTracking and fWantsNav are one-byte bools read by the
                /// native accessor imports above.
                /// </summary>
                internal byte fEnabled;

                internal byte fFocusChanging;

                internal byte fTracking;

                internal byte fWantsNav;

                internal global::System.IntPtr fIcon;

                /// <summary>
                /// The last declared field, an 8-byte filler block. Size = 368 fixes the total size
                /// whatever trailing padding follows.
                /// </summary>
                internal global::Fentato.Interface.BControl.__Internal.dj _reserved4;
            }

            /// <summary>
            /// Native callback for GetPreferredSize. The two float pointers become ref arguments,
            /// so whatever the managed override writes goes straight into the caller's floats
            /// without any copying back.
            /// </summary>
            private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
            {
                // Throws if this native object was never recorded, since __GetInstance never
                // creates wrappers.
                var __target = BControl.__GetInstance(__instance);
                __target.GetPreferredSize(ref *_width, ref *_height);
            }

            /// <summary>
            /// Native callback for GetHeightForWidth. width arrives by value, and min, max and
            /// preferred are turned into refs so the override writes the caller's floats directly.
            /// </summary>
            private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
            {
                var __target = BControl.__GetInstance(__instance);
                __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
            }

            /// <summary>
            /// Builds the managed vtables that all BControl wrappers share, once per process, and
            /// installs one of them into an instance on each SetupVTables call.
            /// </summary>
            internal static class VTableLoader
            {
                /// <summary>
                /// Read outside the lock in SetupVTables. Volatile makes the true written after
                /// both tables are built visible to other threads, so a thread that sees true also
                /// sees finished tables.
                /// </summary>
                private static volatile bool initialized;

                /// <summary>
                /// One-element arrays of raw table pointers, because index 0 is the only table this
                /// class replaces. This array also serves as the lock object.
                /// </summary>
                private static unsafe readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

                /// <summary>
                /// Holds the destructor-only table that plain BControl wrappers and borrowed
                /// objects receive.
                /// </summary>
                private static unsafe readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

                /// <summary>
                /// Runs once before any VTableLoader member is used. The delegate fields it fills
                /// are static and stay reachable for the life of the process; this matters because
                /// native code keeps calling the function pointers taken from them.
                /// </summary>
                static VTableLoader()
                {
                    // The delegate fields start out null, so += just stores the one hook delegate
                    // in each.
                    _dtorDelegateInstance += _dtorDelegateHook;
                    _ArchiveDelegateInstance += _ArchiveDelegateHook;
                    _PerformDelegateInstance += _PerformDelegateHook;
                    _AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                    _AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                    _MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
                    _SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
                    _AddFilterDelegateInstance += _AddFilterDelegateHook;
                    _RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
                    _SetFilterListDelegateInstance += _SetFilterListDelegateHook;
                    _ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
                    _GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
                    _SendNoticesDelegateInstance += _SendNoticesDelegateHook;
                    _AttachedToWindowDelegateInstance += _AttachedToWindowDelegateHook;
                    _AllAttachedDelegateInstance += _AllAttachedDelegateHook;
                    _DetachedFromWindowDelegateInstance += _DetachedFromWindowDelegateHook;
                    _AllDetachedDelegateInstance += _AllDetachedDelegateHook;
                    _DrawDelegateInstance += _DrawDelegateHook;
                    _MouseDownDelegateInstance += _MouseDownDelegateHook;
                    _MouseUpDelegateInstance += _MouseUpDelegateHook;
                    _MouseMovedDelegateInstance += _MouseMovedDelegateHook;
                    _WindowActivatedDelegateInstance += _WindowActivatedDelegateHook;
                    _KeyDownDelegateInstance += _KeyDownDelegateHook;
                    _KeyUpDelegateInstance += _KeyUpDelegateHook;
                    _PulseDelegateInstance += _PulseDelegateHook;
                    _FrameMovedDelegateInstance += _FrameMovedDelegateHook;
                    _FrameResizedDelegateInstance += _FrameResizedDelegateHook;
                    _TargetedByScrollViewDelegateInstance += _TargetedByScrollViewDelegateHook;
                    _ConstrainClippingRegionDelegateInstance += _ConstrainClippingRegionDelegateHook;
                    _SetDrawingModeDelegateInstance += _SetDrawingModeDelegateHook;
                    _SetPenSizeDelegateInstance += _SetPenSizeDelegateHook;
                    _SetViewColorDelegateInstance += _SetViewColorDelegateHook;
                    _SetHighColorDelegateInstance += _SetHighColorDelegateHook;
                    _SetLowColorDelegateInstance += _SetLowColorDelegateHook;
                    _SetFontDelegateInstance += _SetFontDelegateHook;
                    _SetFlagsDelegateInstance += _SetFlagsDelegateHook;
                    _SetResizingModeDelegateInstance += _SetResizingModeDelegateHook;
                    _ScrollTo_1DelegateInstance += _ScrollTo_1DelegateHook;
                    _MakeFocusDelegateInstance += _MakeFocusDelegateHook;
                    _ShowDelegateInstance += _ShowDelegateHook;
                    _HideDelegateInstance += _HideDelegateHook;
                    _GetPreferredSizeDelegateInstance += _GetPreferredSizeDelegateHook;
                    _ResizeToPreferredDelegateInstance += _ResizeToPreferredDelegateHook;
                    _DrawAfterChildrenDelegateInstance += _DrawAfterChildrenDelegateHook;
                    _MinSizeDelegateInstance += _MinSizeDelegateHook;
                    _MaxSizeDelegateInstance += _MaxSizeDelegateHook;
                    _PreferredSizeDelegateInstance += _PreferredSizeDelegateHook;
                    _LayoutAlignmentDelegateInstance += _LayoutAlignmentDelegateHook;
                    _HasHeightForWidthDelegateInstance += _HasHeightForWidthDelegateHook;
                    _GetHeightForWidthDelegateInstance += _GetHeightForWidthDelegateHook;
                    _SetLayoutDelegateInstance += _SetLayoutDelegateHook;
                    _LayoutInvalidatedDelegateInstance += _LayoutInvalidatedDelegateHook;
                    _DoLayoutDelegateInstance += _DoLayoutDelegateHook;
                    _GetToolTipAtDelegateInstance += _GetToolTipAtDelegateHook;
                    _LayoutChangedDelegateInstance += _LayoutChangedDelegateHook;
                    _SetLabelDelegateInstance += _SetLabelDelegateHook;
                    _SetValueDelegateInstance += _SetValueDelegateHook;
                    _SetEnabledDelegateInstance += _SetEnabledDelegateHook;
                    _InvokeDelegateInstance += _InvokeDelegateHook;
                    _SetIconDelegateInstance += _SetIconDelegateHook;
                    _SetMessageDelegateInstance += _SetMessageDelegateHook;
                    _SetTargetDelegateInstance += _SetTargetDelegateHook;
                    _SetTarget_1DelegateInstance += _SetTarget_1DelegateHook;
                    _SetHandlerForReplyDelegateInstance += _SetHandlerForReplyDelegateHook;

                    // Each thunk index is the one the slot assignments in SetupVTables use. For
                    // example, Thunks[0] (the destructor hook) goes to slots 1 and 75, and
                    // Thunks[58] (Invoke) goes to slots 67 and 80.
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                    Thunks[1] = Marshal.GetFunctionPointerForDelegate(_ArchiveDelegateInstance);
                    Thunks[2] = Marshal.GetFunctionPointerForDelegate(_PerformDelegateInstance);
                    Thunks[3] = Marshal.GetFunctionPointerForDelegate(_AllUnarchivedDelegateInstance);
                    Thunks[4] = Marshal.GetFunctionPointerForDelegate(_AllArchivedDelegateInstance);
                    Thunks[5] = Marshal.GetFunctionPointerForDelegate(_MessageReceivedDelegateInstance);
                    Thunks[6] = Marshal.GetFunctionPointerForDelegate(_SetNextHandlerDelegateInstance);
                    Thunks[7] = Marshal.GetFunctionPointerForDelegate(_AddFilterDelegateInstance);
                    Thunks[8] = Marshal.GetFunctionPointerForDelegate(_RemoveFilterDelegateInstance);
                    Thunks[9] = Marshal.GetFunctionPointerForDelegate(_SetFilterListDelegateInstance);
                    Thunks[10] = Marshal.GetFunctionPointerForDelegate(_ResolveSpecifierDelegateInstance);
                    Thunks[11] = Marshal.GetFunctionPointerForDelegate(_GetSupportedSuitesDelegateInstance);
                    Thunks[12] = Marshal.GetFunctionPointerForDelegate(_SendNoticesDelegateInstance);
                    Thunks[13] = Marshal.GetFunctionPointerForDelegate(_AttachedToWindowDelegateInstance);
                    Thunks[14] = Marshal.GetFunctionPointerForDelegate(_AllAttachedDelegateInstance);
                    Thunks[15] = Marshal.GetFunctionPointerForDelegate(_DetachedFromWindowDelegateInstance);
                    Thunks[16] = Marshal.GetFunctionPointerForDelegate(_AllDetachedDelegateInstance);
                    Thunks[17] = Marshal.GetFunctionPointerForDelegate(_DrawDelegateInstance);
                    Thunks[18] = Marshal.GetFunctionPointerForDelegate(_MouseDownDelegateInstance);
                    Thunks[19] = Marshal.GetFunctionPointerForDelegate(_MouseUpDelegateInstance);
                    Thunks[20] = Marshal.GetFunctionPointerForDelegate(_MouseMovedDelegateInstance);
                    Thunks[21] = Marshal.GetFunctionPointerForDelegate(_WindowActivatedDelegateInstance);
                    Thunks[22] = Marshal.GetFunctionPointerForDelegate(_KeyDownDelegateInstance);
                    Thunks[23] = Marshal.GetFunctionPointerForDelegate(_KeyUpDelegateInstance);
                    Thunks[24] = Marshal.GetFunctionPointerForDelegate(_PulseDelegateInstance);
                    Thunks[25] = Marshal.GetFunctionPointerForDelegate(_FrameMovedDelegateInstance);
                    Thunks[26] = Marshal.GetFunctionPointerForDelegate(_FrameResizedDelegateInstance);
                    Thunks[27] = Marshal.GetFunctionPointerForDelegate(_TargetedByScrollViewDelegateInstance);
                    Thunks[28] = Marshal.GetFunctionPointerForDelegate(_ConstrainClippingRegionDelegateInstance);
                    Thunks[29] = Marshal.GetFunctionPointerForDelegate(_SetDrawingModeDelegateInstance);
                    Thunks[30] = Marshal.GetFunctionPointerForDelegate(_SetPenSizeDelegateInstance);
                    Thunks[31] = Marshal.GetFunctionPointerForDelegate(_SetViewColorDelegateInstance);
                    Thunks[32] = Marshal.GetFunctionPointerForDelegate(_SetHighColorDelegateInstance);
                    Thunks[33] = Marshal.GetFunctionPointerForDelegate(_SetLowColorDelegateInstance);
                    Thunks[34] = Marshal.GetFunctionPointerForDelegate(_SetFontDelegateInstance);
                    Thunks[35] = Marshal.GetFunctionPointerForDelegate(_SetFlagsDelegateInstance);
                    Thunks[36] = Marshal.GetFunctionPointerForDelegate(_SetResizingModeDelegateInstance);
                    Thunks[37] = Marshal.GetFunctionPointerForDelegate(_ScrollTo_1DelegateInstance);
                    Thunks[38] = Marshal.GetFunctionPointerForDelegate(_MakeFocusDelegateInstance);
                    Thunks[39] = Marshal.GetFunctionPointerForDelegate(_ShowDelegateInstance);
                    Thunks[40] = Marshal.GetFunctionPointerForDelegate(_HideDelegateInstance);
                    Thunks[41] = Marshal.GetFunctionPointerForDelegate(_GetPreferredSizeDelegateInstance);
                    Thunks[42] = Marshal.GetFunctionPointerForDelegate(_ResizeToPreferredDelegateInstance);
                    Thunks[43] = Marshal.GetFunctionPointerForDelegate(_DrawAfterChildrenDelegateInstance);
                    Thunks[44] = Marshal.GetFunctionPointerForDelegate(_MinSizeDelegateInstance);
                    Thunks[45] = Marshal.GetFunctionPointerForDelegate(_MaxSizeDelegateInstance);
                    Thunks[46] = Marshal.GetFunctionPointerForDelegate(_PreferredSizeDelegateInstance);
                    Thunks[47] = Marshal.GetFunctionPointerForDelegate(_LayoutAlignmentDelegateInstance);
                    Thunks[48] = Marshal.GetFunctionPointerForDelegate(_HasHeightForWidthDelegateInstance);
                    Thunks[49] = Marshal.GetFunctionPointerForDelegate(_GetHeightForWidthDelegateInstance);
                    Thunks[50] = Marshal.GetFunctionPointerForDelegate(_SetLayoutDelegateInstance);
                    Thunks[51] = Marshal.GetFunctionPointerForDelegate(_LayoutInvalidatedDelegateInstance);
                    Thunks[52] = Marshal.GetFunctionPointerForDelegate(_DoLayoutDelegateInstance);
                    Thunks[53] = Marshal.GetFunctionPointerForDelegate(_GetToolTipAtDelegateInstance);
                    Thunks[54] = Marshal.GetFunctionPointerForDelegate(_LayoutChangedDelegateInstance);
                    Thunks[55] = Marshal.GetFunctionPointerForDelegate(_SetLabelDelegateInstance);
                    Thunks[56] = Marshal.GetFunctionPointerForDelegate(_SetValueDelegateInstance);
                    Thunks[57] = Marshal.GetFunctionPointerForDelegate(_SetEnabledDelegateInstance);
                    Thunks[58] = Marshal.GetFunctionPointerForDelegate(_InvokeDelegateInstance);
                    Thunks[59] = Marshal.GetFunctionPointerForDelegate(_SetIconDelegateInstance);
                    Thunks[60] = Marshal.GetFunctionPointerForDelegate(_SetMessageDelegateInstance);
                    Thunks[61] = Marshal.GetFunctionPointerForDelegate(_SetTargetDelegateInstance);
                    Thunks[62] = Marshal.GetFunctionPointerForDelegate(_SetTarget_1DelegateInstance);
                    Thunks[63] = Marshal.GetFunctionPointerForDelegate(_SetHandlerForReplyDelegateInstance);
                }

                /// <summary>
                /// Static field initializers run before the static constructor body, so this
                /// 64-element array already exists when the constructor fills indices 0 to 63, even
                /// though it is declared further down.
                /// </summary>
                private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[64];

                /// <summary>
                /// Shared by every instance. Tables[0] holds the native vtable pointer captured
                /// from the first instance set up, and Methods caches delegates for the 86 native
                /// slots that GetMethodDelegate reads.
                /// </summary>
                private static CppSharp.Runtime.VTables VTables;

                /// <summary>
                /// Keeps the handles for the cloned table memory. The tables must stay alive as
                /// long as any native object's first word points at them.
                /// </summary>
                private static readonly global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                /// <summary>
                /// Builds both tables on the first call using this instance's native vtable, then
                /// writes the full or the destructor-only table into the instance's first word, and
                /// returns the shared VTables.
                /// </summary>
                public static unsafe CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
                {
                    // Double-checked locking: the unlocked test skips the lock once tables exist,
                    // and the second test inside stops a thread that waited on the lock from
                    // building them again.
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // Saves the instance's native vtable pointer before any overwrite.
                                // Because this happens once, every later instance is assumed to
                                // share the same native vtable.
                                VTables.Tables = new global::System.IntPtr[] { ((global::System.IntPtr*) instance.ToPointer())[0] };
                                VTables.Methods = new global::System.Delegate[1][];
                                // Copies 86 slots of the native table. Only slots 1 and 75 point
                                // at the destructor hook; every other call stays native, so a
                                // wrapper with this table only learns when native code destroys
                                // the object.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 86, 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                ManagedVTablesDtorOnly[0][75] = Thunks[0];
                                // The full table starts as another 86-slot copy; the assignments
                                // below then redirect every overridable slot.
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 86, 2);
                                ManagedVTables[0][1] = Thunks[0];
                                ManagedVTables[0][2] = Thunks[1];
                                ManagedVTables[0][3] = Thunks[2];
                                ManagedVTables[0][4] = Thunks[3];
                                ManagedVTables[0][5] = Thunks[4];
                                // Slots 0, 6, 15 to 17, 60 to 63, 69 to 74 and 81 to 85 are never
                                // assigned, so those calls stay on the native implementations
                                // copied from the original table.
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
                                // Slots 64 to 68 are the same indices SetLabel, SetValue,
                                // SetEnabled, Invoke and SetIcon pass to GetMethodDelegate. Native
                                // calls through these slots therefore enter the C# methods, while
                                // those methods read the saved native entries.
                                ManagedVTables[0][64] = Thunks[55];
                                ManagedVTables[0][65] = Thunks[56];
                                ManagedVTables[0][66] = Thunks[57];
                                ManagedVTables[0][67] = Thunks[58];
                                ManagedVTables[0][68] = Thunks[59];
                                // Slots 75 to 80 repeat the destructor, the invoker setters and
                                // Invoke. Thunks[58] appears at both 67 and 80, so either slot
                                // reaches the same managed Invoke.
                                ManagedVTables[0][75] = Thunks[0];
                                ManagedVTables[0][76] = Thunks[60];
                                ManagedVTables[0][77] = Thunks[61];
                                ManagedVTables[0][78] = Thunks[62];
                                ManagedVTables[0][79] = Thunks[63];
                                ManagedVTables[0][80] = Thunks[58];
                                // One cache entry per cloned slot, 86 in all. GetMethodDelegate
                                // fills each entry the first time that slot is used.
                                VTables.Methods[0] = new System.Delegate[86];
                                // Set last, after both tables are complete, because the unlocked
                                // check above relies on that.
                                initialized = true;
                            }
                        }
                    }
                    // Writes the chosen table into the first word of the native object, after
                    // which native virtual calls through that pointer reach the hooks. This runs
                    // on every call, even when the tables were already built.
                    if (destructorOnly)
                        *(global::System.IntPtr*)instance = (global::System.IntPtr)ManagedVTablesDtorOnly[0];
                    else
                        *(global::System.IntPtr*)instance = (global::System.IntPtr)ManagedVTables[0];
                    return VTables;
                }
            }

            /// <summary>
            /// Wraps an existing native pointer without checking or recording the shared map. A
            /// zero pointer gives null, and __GetOrCreateInstance uses this when no mapping exists.
            /// </summary>
            internal static unsafe new BControl __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // Goes through the protected constructor, which installs the destructor-only table
                // unless skipVTables is true. This class does not set __ownsNativeInstance on this
                // path.
                return new global::Fentato.Interface.BControl(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Returns the wrapper already recorded for native when there is one, so a recorded
            /// native object keeps a single C# wrapper. Otherwise it makes a new wrapper and
            /// records it only if saveInstance is true; with false, a later call for the same
            /// pointer makes yet another wrapper.
            /// </summary>
            internal static new BControl __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                    return (global::Fentato.Interface.BControl) managed;
                var instance = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, instance);
                return instance;
            }

            /// <summary>
            /// Used by every hook. Unlike __GetOrCreateInstance it never creates a wrapper and
            /// throws when the pointer was never recorded, for example an object wrapped with
            /// saveInstance false.
            /// </summary>
            internal static new BControl __GetInstance(global::System.IntPtr native)
            {
                if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                    throw new global::System.Exception("No managed instance was found");
                
                var result = (global::Fentato.Interface.BControl) managed;
                // For wrappers that own their memory it calls SetupVTables again, which asks
                // VTableLoader to install a table only when __VTables reports IsTransient.
                if (result.__ownsNativeInstance)
                    result.SetupVTables();
                return result;
            }

            /// <summary>
            /// Wraps a by-value copy of the native layout. The private constructor moves it into
            /// newly allocated, owned memory.
            /// </summary>
            internal static new BControl __CreateInstance(BControl.__Internal native, bool skipVTables = false)
            {
                return new BControl(native, skipVTables);
            }

            /// <summary>
            /// Allocates 368 unmanaged bytes and copies the struct into them bit for bit. No native
            /// constructor runs, so any pointer inside the copy still refers to whatever the source
            /// referred to; the caller owns the block and Dispose frees it.
            /// </summary>
            private static void* __CopyValue(BControl.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(368);
                *(global::Fentato.Interface.BControl.__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// Chains to the pointer constructor with the fresh copy, so the destructor-only table
            /// is installed unless skipVTables is true.
            /// </summary>
            private BControl(global::Fentato.Interface.BControl.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                // Marked as owner after the chained constructor returns, so that Dispose and the
                // finalizer free the copied block and run its native destructor. The copy is also
                // recorded so hooks can find this wrapper.
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Shared by every constructor. A null native pointer, which the public constructors
            /// pass on purpose, returns before vtable setup because no native object exists yet;
            /// those constructors allocate and set up afterwards.
            /// </summary>
            protected unsafe BControl(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
                if (native == null)
                    return;
                // For an existing object being wrapped, only the destructor is hooked, so the
                // wrapper notices when native code deletes the object.
                if (!skipVTables)
                    SetupVTables(true);
            }

            // <summary>
            // <para>Creates a control suitable for use under a layout management system</para>
            // </summary>
            // <param name="frame">Rectangle the control should initially occupy.</param>
            // <param name="name">Name used to title the control.</param>
            // <param name="label">Text that will be displayed as the label.</param>
            // <param name="message">Message sent to the target.</param>
            // <param name="resizingMode">Determines resizing behavior.</param>
            // <param name="flags">Control flags.</param>
            public unsafe BControl(global::Fentato.Interface.BRect frame, string name, string label, global::Fentato.App.BMessage message, uint resizingMode, uint flags)
                : this((global::Fentato.Interface.BControl.__Internal*) null)
            {
                // The native constructor takes the BRect by value, which cannot represent null. A
                // null frame is therefore rejected before any memory is allocated.
                if (frame is null)
                    throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
                var __arg0 = frame.__Instance;
                var __arg3 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
                // AllocHGlobal memory is not zeroed, so nothing may read the block before the
                // native constructor call below.
                __Instance = Marshal.AllocHGlobal(368);
                __ownsNativeInstance = true;
                // Recorded before the native call so the mapping is in place by the time the hooks
                // are installed and can first be reached through __GetInstance.
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor(__Instance, __arg0, name, label, __arg3, resizingMode, flags);
                // destructorOnly is true only when the runtime type is exactly BControl, since a
                // plain BControl has no C# overrides to route. For a C# class deriving from
                // BControl the comparison fails and the full table is installed, so its Draw,
                // MouseDown and other overrides receive native calls.
                SetupVTables(GetType().FullName == "Fentato.Interface.BControl");
            }

            // <summary>
            // <para>Creates a control suitable for use under a layout management system</para>
            // </summary>
            // <param name="name">Name used to title the control.</param>
            // <param name="label">Text that will be displayed as the label.</param>
            // <param name="message">Message sent to the target.</param>
            // <param name="flags">Control flags.</param>
            public unsafe BControl(string name, string label, global::Fentato.App.BMessage message, uint flags)
                : this((global::Fentato.Interface.BControl.__Internal*) null)
            {
                // Same order as the frame constructor: allocate, claim ownership, record,
                // construct natively, then install tables. No argument is rejected here, and a
                // null message goes down as zero.
                __Instance = Marshal.AllocHGlobal(368);
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg2 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
                __Internal.ctor(__Instance, name, label, __arg2, flags);
                SetupVTables(GetType().FullName == "Fentato.Interface.BControl");
            }

            // <summary>
            // <para>Instantiation function; expects a BMessage produced by</para>
            // <para>BControl::Archive()</para>
            // </summary>
            // <param name="data">BMessage containing all settings.</param>
            public unsafe BControl(global::Fentato.App.BMessage data)
                : this((global::Fentato.Interface.BControl.__Internal*) null)
            {
                // The archive constructor follows the same order, and null data reaches the native
                // constructor as a zero pointer.
                __Instance = Marshal.AllocHGlobal(368);
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance;
                __Internal.ctor(__Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Interface.BControl");
            }

            /// <summary>
            /// Runs on the finalizer thread if the wrapper was never disposed. The native
            /// destructor runs only for memory this wrapper allocated, and borrowed objects are
            /// left alone.
            /// </summary>
            ~BControl()
            {
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }

            /// <summary>
            /// The tear-down order matters: remove the mapping, put the native vtable back, run the
            /// native destructor, free owned memory, then clear __Instance. A zero __Instance
            /// returns at once, so a second call does nothing.
            /// </summary>
            protected internal override unsafe void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                global::Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out _);
                *(global::System.IntPtr*) (__Instance + 0) = __VTables.Tables[0];
                // Calls slot 0 of the saved native table with the object pointer, through the
                // cached delegate. This happens only when callNativeDtor is true.
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
                // Borrowed native objects are never freed here. Only blocks allocated with
                // AllocHGlobal in this class are released.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            // <summary>
            // <para>Archives BControl data into a BMessage. Doesn't archive messages</para>
            // <para>or targets. Adds all the usual fields, plus the value and label.</para>
            // </summary>
            // <param name="data">BMessage to archive to.</param>
            // <param name="deep">If true, calls Archive() on all child views.</param>
            // <returns>B_OK if successful, an error code if not.</returns>
            public override int Archive(global::Fentato.App.BMessage data, bool deep = true)
            {
                // Forwards to BView. It is reached from native code through the Archive hook in
                // slot 2, and subclasses can override it.
                return base.Archive(data, deep);
            }

            // <summary>
            // <para>Override this to respond to window activation changes.</para>
            // </summary>
            // <param name="active">True if window are being activated, false if being deactivated.</param>
            public override void WindowActivated(bool active)
            {
                // Reached through the WindowActivated hook. An override that calls base keeps
                // BView's handling.
                base.WindowActivated(active);
            }

            // <summary>
            // <para>Override this to do any setup procedures, such as looking for</para>
            // <para>a BEntry the control needs.</para>
            // </summary>
            public override void AttachedToWindow()
            {
                // Reached through the AttachedToWindow hook in slot 18 and forwards to BView.
                base.AttachedToWindow();
            }

            // <summary>
            // <para>Override this to do any post-attaching, pre-drawing procedures,</para>
            // <para>such as naming the control's BMessage.</para>
            // </summary>
            public override void AllAttached()
            {
                // Reached through the AllAttached hook in slot 19.
                base.AllAttached();
            }

            // <summary>
            // <para>Override this to do any cleanup.</para>
            // </summary>
            public override void DetachedFromWindow()
            {
                // Reached through the DetachedFromWindow hook in slot 20.
                base.DetachedFromWindow();
            }

            // <summary>
            // <para>Override this to do any post-attaching cleanup.</para>
            // </summary>
            public override void AllDetached()
            {
                // Reached through the AllDetached hook in slot 21.
                base.AllDetached();
            }

            public override void MessageReceived(global::Fentato.App.BMessage message)
            {
                // Reached from native code through the MessageReceived hook. An override should
                // pass messages it does not handle to base so that BView's handling still runs.
                base.MessageReceived(message);
            }

            // <summary>
            // <para>Give the control the keyboard focus.</para>
            // </summary>
            // <param name="focus">True gives focus, false loses it.</param>
            public override void MakeFocus(bool focus = true)
            {
                // focus defaults to true, so calling MakeFocus() with no argument gives focus.
                base.MakeFocus(focus);
            }

            // <summary>
            // <para>Override this to react to key strokes.</para>
            // </summary>
            // <param name="bytes">UTF-8 string received.</param>
            // <param name="numBytes">Number of UTF-8 bytes received.</param>
            public override void KeyDown(string bytes, int numBytes)
            {
                // bytes has already been converted from UTF-8, while numBytes still counts native
                // bytes. For example, input of é gives numBytes 2 but bytes.Length 1.
                base.KeyDown(bytes, numBytes);
            }

            public override void MouseDown(global::Fentato.Interface.BPoint @where)
            {
                // Reached through the MouseDown hook. where is a wrapper over the native BPoint
                // that is not recorded in the shared map.
                base.MouseDown(@where);
            }

            public override void MouseUp(global::Fentato.Interface.BPoint @where)
            {
                base.MouseUp(@where);
            }

            public override void MouseMoved(global::Fentato.Interface.BPoint @where, uint code, global::Fentato.App.BMessage dragMessage)
            {
                // dragMessage wraps the native message, or whatever __GetOrCreateInstance returns
                // for a zero pointer.
                base.MouseMoved(@where, code, dragMessage);
            }

            // <summary>
            // <para>Sets the control's label.</para>
            // </summary>
            // <param name="string">String to use as a label.</param>
            public virtual void SetLabel(string @string)
            {
                // Calls slot 64 of the saved native table rather than the managed one, so this
                // reaches native SetLabel even when a subclass override calls base.SetLabel. Going
                // through the hook slot instead would call the override again without end.
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_string8>(0, 64, 0)(__Instance, @string);
            }

            // <summary>
            // <para>Returns the control's label.</para>
            // </summary>
            // <returns>Control label, or null if none set.</returns>
            public string Label()
            {
                // Reads the native label pointer. GetString decodes it as UTF-8 and does not free
                // it.
                var __ret = __Internal.Label(__Instance);
                return CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
            }

            // <summary>
            // <para>Sets the control's value.</para>
            // </summary>
            // <param name="value">Control value to use.</param>
            public virtual void SetValue(int value)
            {
                // Slot 65 of the saved native table, the same reason as SetLabel: a base call from
                // an override must not re-enter the SetValue hook.
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_int>(0, 65, 0)(__Instance, value);
            }

            // <summary>
            // <para>Returns the control's integer value.</para>
            // </summary>
            // <returns>Control value.</returns>
            public int Value()
            {
                // Non-virtual native read of the stored value.
                var __ret = __Internal.Value(__Instance);
                return __ret;
            }

            // <summary>
            // <para>Changes the control's enabled status.</para>
            // </summary>
            // <param name="enabled">True to allow use, false to disable.</param>
            public virtual void SetEnabled(bool enabled)
            {
                // Slot 66 of the saved native table, so overrides can call base without recursion.
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 66, 0)(__Instance, enabled);
            }

            // <summary>
            // <para>Returns the control's enabled status.</para>
            // </summary>
            // <returns>Enabled status; true if user can interact, else false.</returns>
            public bool IsEnabled()
            {
                var __ret = __Internal.IsEnabled(__Instance);
                return __ret;
            }

            // <summary>
            // <para>Returns min, max, or preferred size of control.</para>
            // </summary>
            // <param name="width">Reference for the width to fill in; may be null.</param>
            // <param name="height">Reference for the height to fill in; may be null.</param>
            public override void GetPreferredSize(ref float _width, ref float _height)
            {
                // Reached through the hook above, which passes the caller's float storage by ref.
                base.GetPreferredSize(ref _width, ref _height);
            }

            // <summary>
            // <para>Resizes the control to its preferred size.</para>
            // </summary>
            public override void ResizeToPreferred()
            {
                // Reached through the ResizeToPreferred hook in slot 47.
                base.ResizeToPreferred();
            }

            // <summary>
            // <para>Triggers action whose parameters have been previously set</para>
            // <para>via SetMessage() or obtained at construction. Takes an extra</para>
            // <para>argument, if provided, to add or override the message (this</para>
            // <para>might save you having to Copy() a set message just to allow</para>
            // <para>additional information to be specified).</para>
            // </summary>
            // <param name="message">Overriding message (optional).</param>
            // <returns>B_OK if successful, an error code if not.</returns>
            public virtual int Invoke(global::Fentato.App.BMessage message = null)
            {
                // Slot 67 of the saved native table, which also backs slot 80 in the managed
                // table. A null message is passed as a zero pointer.
                var __ret = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr>(0, 67, 0)(__Instance, message is null ? global::System.IntPtr.Zero : message.__Instance);
                return __ret;
            }

            public override global::Fentato.App.BHandler ResolveSpecifier(global::Fentato.App.BMessage message, int index, global::Fentato.App.BMessage specifier, int what, string property)
            {
                // ResolveSpecifier, GetSupportedSuites and Perform only forward to BView; their
                // hooks in slots 12, 13 and 3 reach these overrides.
                return base.ResolveSpecifier(message, index, specifier, what, property);
            }

            public override int GetSupportedSuites(global::Fentato.App.BMessage message)
            {
                return base.GetSupportedSuites(message);
            }

            public override int Perform(uint d, global::System.IntPtr arg)
            {
                return base.Perform(d, arg);
            }

            // <summary>
            // <para>Sets the control's icon.</para>
            // </summary>
            // <param name="bitmap">Bitmap of control picture.</param>
            // <param name="flags">Whether to turn disabled styling on for icon.</param>
            public virtual int SetIcon(BBitmap bitmap, uint flags = 0)
            {
                // Slot 68 of the saved native table. A null bitmap goes down as zero, and flags
                // defaults to 0.
                var __ret = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_uint>(0, 68, 0)(__Instance, bitmap is null ? global::System.IntPtr.Zero : bitmap.__Instance, flags);
                return __ret;
            }

            public int SetIconBitmap(BBitmap bitmap, uint which, uint flags = 0)
            {
                // Direct native call with no vtable dispatch, so an override of SetIcon does not
                // run for this path.
                var __arg0 = ReferenceEquals(bitmap, null) ? global::System.IntPtr.Zero : bitmap.__Instance;
                var __ret = __Internal.SetIconBitmap(__Instance, __arg0, which, flags);
                return __ret;
            }

            public global::Fentato.Interface.BBitmap IconBitmap(uint which)
            {
                var __ret = __Internal.IconBitmap(__Instance, which);
                // saveInstance true records the returned bitmap, so repeated calls for the same
                // native bitmap return the same wrapper.
                var __result0 = global::Fentato.Interface.BBitmap.__GetOrCreateInstance(__ret, true);
                return __result0;
            }

            protected bool IsFocusChanging()
            {
                var __ret = __Internal.IsFocusChanging(__Instance);
                return __ret;
            }

            protected bool IsTracking()
            {
                var __ret = __Internal.IsTracking(__Instance);
                return __ret;
            }

            /// <summary>
            /// Direct native write of the tracking state. IsTracking reads it back the same way.
            /// </summary>
            protected void SetTracking(bool state)
            {
                __Internal.SetTracking(__Instance, state);
            }

            protected void SetValueNoUpdate(int value)
            {
                // Does not dispatch through slot 65 as SetValue does, so a C# override of SetValue
                // is not entered from here.
                __Internal.SetValueNoUpdate(__Instance, value);
            }

            public static implicit operator global::Fentato.Interface.BControl(global::Fentato.App.BMessage data)
            {
                // Each conversion builds a new owned native control from the archive. Assigning a
                // BMessage to a BControl variable allocates 368 bytes and runs the archive
                // constructor every time.
                return new BControl(data);
            }

            public virtual int SetMessage(global::Fentato.App.BMessage message)
            {
                // Virtual dispatch happens on the native side. The code reads the table pointer
                // stored at __Instance + 272, takes its entry 2, and calls it with that same
                // address as this.
                var __ret = Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr>((*(global::System.IntPtr**) (__Instance + 272))[2])((__Instance + 272), message is null ? global::System.IntPtr.Zero : message.__Instance);
                return __ret;
            }

            //! Returns the BMessage. The BMessage should not be modified or freed.
            public global::Fentato.App.BMessage Message()
            {
                // BInvoker calls receive __Instance + 272 as this; passing __Instance would make
                // the native code read BView fields as invoker fields. The returned message
                // wrapper is recorded (saveInstance true).
                var __ret = __Internal.Message((__Instance + 272));
                var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(__ret, true);
                return __result0;
            }

            //! Synonymous with Message()->what.
            public uint Command()
            {
                // Non-virtual native read through the BInvoker part.
                var __ret = __Internal.Command((__Instance + 272));
                return __ret;
            }

            public virtual int SetTarget(global::Fentato.App.BHandler handler, global::Fentato.App.BLooper looper = null)
            {
                // Entry 3 of the table at __Instance + 272. A null handler or looper becomes a
                // zero pointer, and looper defaults to null.
                var __ret = Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr___IntPtr>((*(global::System.IntPtr**) (__Instance + 272))[3])((__Instance + 272), handler is null ? global::System.IntPtr.Zero : handler.__Instance, looper is null ? global::System.IntPtr.Zero : looper.__Instance);
                return __ret;
            }

            public virtual int SetTarget(global::Fentato.App.BMessenger messenger)
            {
                // The native parameter is a BMessenger taken by value, so null cannot be passed
                // and is rejected before the call.
                var __arg0 = messenger is null ? throw new global::System.ArgumentNullException("messenger", "Cannot be null because it is passed by value.") : messenger.__Instance;
                // Entry 4 of the same table. The native side gets the address of the messenger's
                // native data.
                var __ret = Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr>((*(global::System.IntPtr**) (__Instance + 272))[4])((__Instance + 272), __arg0);
                return __ret;
            }

            public bool IsTargetLocal()
            {
                // Non-virtual native query through the BInvoker part.
                var __ret = __Internal.IsTargetLocal((__Instance + 272));
                return __ret;
            }

            public global::Fentato.App.BHandler Target(global::Fentato.App.BLooper _looper = null)
            {
                // The looper pointer is copied into a local and that local's address is passed,
                // which matches the native BLooper** parameter.
                var __arg0 = ReferenceEquals(_looper, null) ? global::System.IntPtr.Zero : _looper.__Instance;
                var __ptrarg0 = new IntPtr(&__arg0);
                var __ret = __Internal.Target((__Instance + 272), __ptrarg0);
                // The handler wrapper is recorded (saveInstance true), so the same native handler
                // maps back to the same wrapper later.
                var __result0 = global::Fentato.App.BHandler.__GetOrCreateInstance(__ret, true);
                return __result0;
            }

            public global::Fentato.App.BMessenger Messenger()
            {
                // A zero-initialized BMessenger layout on the stack receives the native return
                // value. After __CreateInstance wraps it, the native destructor runs on the stack
                // copy, so that copy is destroyed exactly once here.
                var __ret = new global::Fentato.App.BMessenger.__Internal();
                __Internal.Messenger(new IntPtr(&__ret), (__Instance + 272));
                var __result0 = global::Fentato.App.BMessenger.__CreateInstance(__ret);
                global::Fentato.App.BMessenger.__Internal.dtor(new IntPtr(&__ret));
                return __result0;
            }

            public virtual int SetHandlerForReply(global::Fentato.App.BHandler handler)
            {
                // Entry 5 of the table at __Instance + 272. A null handler goes down as zero.
                var __ret = Marshal.GetDelegateForFunctionPointer<global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr>((*(global::System.IntPtr**) (__Instance + 272))[5])((__Instance + 272), handler is null ? global::System.IntPtr.Zero : handler.__Instance);
                return __ret;
            }

            public global::Fentato.App.BHandler HandlerForReply()
            {
                // The returned handler is wrapped and recorded like the one from Target().
                var __ret = __Internal.HandlerForReply((__Instance + 272));
                var __result0 = global::Fentato.App.BHandler.__GetOrCreateInstance(__ret, true);
                return __result0;
            }

            /// <summary>
            /// The default kind constant is passed to native code unchanged; BeginInvokeNotify uses
            /// the same default.
            /// </summary>
            public int InvokeNotify(global::Fentato.App.BMessage message, uint kind = 1128879691)
            {
                var __ret = __Internal.InvokeNotify((__Instance + 272), message is null ? global::System.IntPtr.Zero : message.__Instance, kind);
                return __ret;
            }

            public int SetTimeout(long timeout)
            {
                // Passes the 64-bit timeout through and returns the native status.
                var __ret = __Internal.SetTimeout((__Instance + 272), timeout);
                return __ret;
            }

            public long Timeout()
            {
                var __ret = __Internal.Timeout((__Instance + 272));
                return __ret;
            }

            protected void BeginInvokeNotify(uint kind = 1128879691)
            {
                // Protected pair with EndInvokeNotify, both called on the BInvoker part at
                // __Instance + 272.
                __Internal.BeginInvokeNotify((__Instance + 272), kind);
            }

            protected void EndInvokeNotify()
            {
                __Internal.EndInvokeNotify((__Instance + 272));
            }

            protected uint InvokeKind()
            {
                // Discards the notify flag by passing a throwaway local to the ref overload.
                var _notify = false;
                return InvokeKind(ref _notify);
            }

            protected uint InvokeKind(ref bool _notify)
            {
                // fixed pins the caller's bool so that it cannot move while the native call writes
                // through the pointer.
                fixed (bool* __notify = &_notify)
                {
                    return __Internal.InvokeKind((__Instance + 272), __notify);
                }
            }

            public static new global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage data)
            {
                // Null data becomes zero. The result is wrapped as a BArchivable and recorded
                // (saveInstance true).
                var __ret = __Internal.Instantiate(data is null ? global::System.IntPtr.Zero : data.__Instance);
                var __result0 = global::Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true);
                return __result0;
            }

            /// <summary>
            /// Address of the BInvoker part. It equals the 272 added in every BInvoker wrapper, so
            /// both must change together if the layout changes.
            /// </summary>
            public global::System.IntPtr __PointerToBInvoker
            {
                get
                {
                    return (global::System.IntPtr) (__Instance + 272);
                }
            }

            /// <summary>
            /// Delegate fields like this one hold the hooks that VTableLoader's static constructor
            /// turns into function pointers. Being static, they live as long as the process.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

            /// <summary>
            /// Runs when native code destroys the object through slot 1 or 75. It finds the wrapper
            /// and disposes it with the native destructor, which Dispose calls through the restored
            /// native table, and owned memory is then freed.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.Dispose(disposing: true, callNativeDtor: true);
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

            private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data, bool deep)
            {
                var ___inst = __GetInstance(__instance);
                // The incoming message is wrapped without being recorded (saveInstance false) and
                // without touching its vtables (skipVTables true), so the temporary wrapper leaves
                // the shared map unchanged.
                var __data = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
                var __ret = ___inst.Archive(__data, deep);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

            /// <summary>
            /// d and arg pass straight through. arg stays a raw pointer whose meaning depends on d.
            /// </summary>
            private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
            {
                var ___inst = __GetInstance(__instance);
                var __ret = ___inst.Perform(d, arg);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

            /// <summary>
            /// The AllUnarchived and AllArchived hooks wrap the archive the same unrecorded way as
            /// the Archive hook.
            /// </summary>
            private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var ___inst = __GetInstance(__instance);
                var __archive = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = ___inst.AllUnarchived(__archive);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

            private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var ___inst = __GetInstance(__instance);
                var __archive = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = ___inst.AllArchived(__archive);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;

            private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                // If the native object was never recorded, __GetInstance throws here, inside a
                // native callback.
                var ___inst = __GetInstance(__instance);
                var __message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                ___inst.MessageReceived(__message);
            }

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;

            private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
            {
                var ___inst = __GetInstance(__instance);
                // The handler is wrapped unrecorded with skipVTables true, so its own vtable is
                // left as it is.
                var __handler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                ___inst.SetNextHandler(__handler);
            }

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;

            private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var ___inst = __GetInstance(__instance);
                // AddFilter and RemoveFilter wrap the native filter without recording it.
                var __filter = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                ___inst.AddFilter(__filter);
            }

            private static global::Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;

            private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var ___inst = __GetInstance(__instance);
                var __filter = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                // The override's bool result goes straight back to the native caller.
                var __ret = ___inst.RemoveFilter(__filter);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;

            private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
            {
                var ___inst = __GetInstance(__instance);
                // The native filter list is wrapped as a BList without being recorded.
                var __filters = global::Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
                ___inst.SetFilterList(__filters);
            }

            private static global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;

            /// <summary>
            /// property arrives already converted from UTF-8. The handler the override returns goes
            /// back as its native pointer, or zero if the override returns null.
            /// </summary>
            private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property)
            {
                var ___inst = __GetInstance(__instance);
                var __message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __specifier = global::Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
                var __ret = ___inst.ResolveSpecifier(__message, index, __specifier, what, property);
                return __ret is null ? global::System.IntPtr.Zero : __ret.__Instance;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;

            private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var ___inst = __GetInstance(__instance);
                var __message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __ret = ___inst.GetSupportedSuites(__message);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;

            private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
            {
                var ___inst = __GetInstance(__instance);
                // what is passed through, and notice may be a wrapper over a zero pointer.
                var __notice = global::Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
                ___inst.SendNotices(what, __notice);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _AttachedToWindowDelegateInstance;

            /// <summary>
            /// The four attach and detach hooks that follow take only the object pointer and call
            /// the matching virtual method.
            /// </summary>
            private static void _AttachedToWindowDelegateHook(global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.AttachedToWindow();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _AllAttachedDelegateInstance;

            private static void _AllAttachedDelegateHook(global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.AllAttached();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _DetachedFromWindowDelegateInstance;

            private static void _DetachedFromWindowDelegateHook(global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.DetachedFromWindow();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _AllDetachedDelegateInstance;

            private static void _AllDetachedDelegateHook(global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.AllDetached();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawDelegateInstance;

            private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
            {
                var ___inst = __GetInstance(__instance);
                // The update rectangle is wrapped with skipVTables false, unlike the message
                // wrappers, and is not recorded.
                var __updateRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false);
                ___inst.Draw(__updateRect);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseDownDelegateInstance;

            private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var ___inst = __GetInstance(__instance);
                // MouseDown, MouseUp, MouseMoved, FrameMoved and ScrollTo all wrap the native
                // BPoint the same way before calling the override.
                var __where = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
                ___inst.MouseDown(__where);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseUpDelegateInstance;

            private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var ___inst = __GetInstance(__instance);
                var __where = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
                ___inst.MouseUp(__where);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;

            private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where, uint code, global::System.IntPtr dragMessage)
            {
                var ___inst = __GetInstance(__instance);
                var __where = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
                // The drag message is wrapped unrecorded with skipVTables true.
                var __dragMessage = global::Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, true);
                ___inst.MouseMoved(__where, code, __dragMessage);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;

            private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool active)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.WindowActivated(active);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;

            /// <summary>
            /// The UTF-8 marshaller turns the native byte string into a managed string before the
            /// override runs.
            /// </summary>
            private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.KeyDown(bytes, numBytes);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;

            private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.KeyUp(bytes, numBytes);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _PulseDelegateInstance;

            private static void _PulseDelegateHook(global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                // Pulse takes only the object pointer and calls the override.
                ___inst.Pulse();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;

            private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newPosition)
            {
                var ___inst = __GetInstance(__instance);
                var __newPosition = global::Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition, false, false);
                ___inst.FrameMoved(__newPosition);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;

            private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float newWidth, float newHeight)
            {
                var ___inst = __GetInstance(__instance);
                // The new width and height arrive as floats and pass through unchanged.
                ___inst.FrameResized(newWidth, newHeight);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;

            private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr scrollView)
            {
                var ___inst = __GetInstance(__instance);
                // The scroll view is wrapped unrecorded with skipVTables true.
                var __scrollView = global::Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, true);
                ___inst.TargetedByScrollView(__scrollView);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;

            private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
            {
                var ___inst = __GetInstance(__instance);
                // The region is wrapped unrecorded with skipVTables true.
                var __region = global::Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, true);
                ___inst.ConstrainClippingRegion(__region);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;

            /// <summary>
            /// The drawing mode arrives as the enum value itself and is not converted.
            /// </summary>
            private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.DrawingMode mode)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.SetDrawingMode(mode);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;

            private static void _SetPenSizeDelegateHook(global::System.IntPtr __instance, float size)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.SetPenSize(size);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetViewColorDelegateInstance;

            /// <summary>
            /// rgb_color arrives by value as its raw layout and is turned into a wrapper with
            /// __CreateInstance. The high and low color hooks below do the same.
            /// </summary>
            private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var ___inst = __GetInstance(__instance);
                var __color = global::Fentato.Interface.RgbColor.__CreateInstance(color);
                ___inst.SetViewColor(__color);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetHighColorDelegateInstance;

            private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var ___inst = __GetInstance(__instance);
                var __color = global::Fentato.Interface.RgbColor.__CreateInstance(color);
                ___inst.SetHighColor(__color);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetLowColorDelegateInstance;

            private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var ___inst = __GetInstance(__instance);
                var __color = global::Fentato.Interface.RgbColor.__CreateInstance(color);
                ___inst.SetLowColor(__color);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint _SetFontDelegateInstance;

            private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint mask)
            {
                var ___inst = __GetInstance(__instance);
                // The font is wrapped with skipVTables false, and mask passes through unchanged.
                var __font = global::Fentato.Interface.BFont.__GetOrCreateInstance(font, false, false);
                ___inst.SetFont(__font, mask);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetFlagsDelegateInstance;

            private static void _SetFlagsDelegateHook(global::System.IntPtr __instance, uint flags)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.SetFlags(flags);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetResizingModeDelegateInstance;

            private static void _SetResizingModeDelegateHook(global::System.IntPtr __instance, uint mode)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.SetResizingMode(mode);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ScrollTo_1DelegateInstance;

            /// <summary>
            /// Hook for the ScrollTo overload that takes a BPoint, placed in slot 42.
            /// </summary>
            private static void _ScrollTo_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var ___inst = __GetInstance(__instance);
                var __where = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
                ___inst.ScrollTo(__where);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _MakeFocusDelegateInstance;

            private static void _MakeFocusDelegateHook(global::System.IntPtr __instance, bool focus)
            {
                var ___inst = __GetInstance(__instance);
                // Routes native focus changes to MakeFocus, including a subclass override.
                ___inst.MakeFocus(focus);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _ShowDelegateInstance;

            private static void _ShowDelegateHook(global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                // The Show and Hide hooks take only the object pointer.
                ___inst.Show();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _HideDelegateInstance;

            private static void _HideDelegateHook(global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.Hide();
            }

            /// <summary>
            /// Holds the GetPreferredSize hook defined near the top of the class.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;

            private static void _ResizeToPreferredDelegateHook(global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.ResizeToPreferred();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;

            private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
            {
                var ___inst = __GetInstance(__instance);
                var __updateRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false);
                ___inst.DrawAfterChildren(__updateRect);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MinSizeDelegateInstance;

            /// <summary>
            /// Native code passes the address for the returned BSize first and the object second.
            /// The hook copies the managed result's native bytes into that address, and a null
            /// result throws because a value return has no null.
            /// </summary>
            private static void _MinSizeDelegateHook(global::System.IntPtr __ret, global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                var __ret0 = ___inst.MinSize();
                if (__ret0 is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(global::Fentato.Interface.BSize.__Internal*) __ret = *(global::Fentato.Interface.BSize.__Internal*) __ret0.__Instance;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MaxSizeDelegateInstance;

            private static void _MaxSizeDelegateHook(global::System.IntPtr __ret, global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                // Same shape as MinSize: the bytes of the returned BSize are copied into the
                // caller's buffer.
                var __ret0 = ___inst.MaxSize();
                if (__ret0 is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(global::Fentato.Interface.BSize.__Internal*) __ret = *(global::Fentato.Interface.BSize.__Internal*) __ret0.__Instance;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;

            private static void _PreferredSizeDelegateHook(global::System.IntPtr __ret, global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                // Same shape again, for the preferred size.
                var __ret0 = ___inst.PreferredSize();
                if (__ret0 is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(global::Fentato.Interface.BSize.__Internal*) __ret = *(global::Fentato.Interface.BSize.__Internal*) __ret0.__Instance;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;

            private static void _LayoutAlignmentDelegateHook(global::System.IntPtr __ret, global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                // The BAlignment result is copied the same way into the buffer the caller
                // supplies.
                var __ret0 = ___inst.LayoutAlignment();
                if (__ret0 is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(global::Fentato.Interface.BAlignment.__Internal*) __ret = *(global::Fentato.Interface.BAlignment.__Internal*) __ret0.__Instance;
            }

            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr _HasHeightForWidthDelegateInstance;

            private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                // The override's bool result goes straight back to the native caller.
                var __ret = ___inst.HasHeightForWidth();
                return __ret;
            }

            /// <summary>
            /// Holds the GetHeightForWidth hook defined near the top of the class.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;

            private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
            {
                var ___inst = __GetInstance(__instance);
                // The layout is wrapped unrecorded with skipVTables false.
                var __layout = global::Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false, false);
                ___inst.SetLayout(__layout);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;

            private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr __instance, bool descendants)
            {
                var ___inst = __GetInstance(__instance);
                // descendants passes through unchanged.
                ___inst.LayoutInvalidated(descendants);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _DoLayoutDelegateInstance;

            private static void _DoLayoutDelegateHook(global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                // DoLayout and LayoutChanged take only the object pointer.
                ___inst.DoLayout();
            }

            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;

            private static bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
            {
                var ___inst = __GetInstance(__instance);
                // _tip is the address of a BToolTip pointer slot. The hook reads that slot, or
                // uses zero when the slot address itself is zero, and wraps the result; the point
                // arrives by value and is wrapped with __CreateInstance.
                var __tip = global::Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == global::System.IntPtr.Zero ? global::System.IntPtr.Zero : *(global::System.IntPtr*) _tip, false, false);
                var __ret = ___inst.GetToolTipAt(global::Fentato.Interface.BPoint.__CreateInstance(point), __tip);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _LayoutChangedDelegateInstance;

            private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.LayoutChanged();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8 _SetLabelDelegateInstance;

            private static void _SetLabelDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string)
            {
                // A subclass override of SetLabel runs here. Calling base.SetLabel from it reaches
                // the native implementation through slot 64 of the saved table.
                var ___inst = __GetInstance(__instance);
                ___inst.SetLabel(@string);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_int _SetValueDelegateInstance;

            private static void _SetValueDelegateHook(global::System.IntPtr __instance, int value)
            {
                // SetValue and SetEnabled hooks call the C# virtuals, whose base versions use
                // slots 65 and 66 of the saved table.
                var ___inst = __GetInstance(__instance);
                ___inst.SetValue(value);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;

            private static void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool enabled)
            {
                var ___inst = __GetInstance(__instance);
                ___inst.SetEnabled(enabled);
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _InvokeDelegateInstance;

            private static int _InvokeDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var ___inst = __GetInstance(__instance);
                // Reached from slot 67 and from slot 80. The message is wrapped unrecorded, and a
                // null override result is not possible because Invoke returns an int.
                var __message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __ret = ___inst.Invoke(__message);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_uint _SetIconDelegateInstance;

            private static int _SetIconDelegateHook(global::System.IntPtr __instance, global::System.IntPtr bitmap, uint flags)
            {
                var ___inst = __GetInstance(__instance);
                // The bitmap is wrapped unrecorded with skipVTables true before the SetIcon
                // override runs.
                var __bitmap = global::Fentato.Interface.BBitmap.__GetOrCreateInstance(bitmap, false, true);
                var __ret = ___inst.SetIcon(__bitmap, flags);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetMessageDelegateInstance;

            private static int _SetMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var ___inst = __GetInstance(__instance);
                // Hooks from slots 76 to 79 wrap their arguments unrecorded and call the invoker
                // setters on the wrapper.
                var __message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __ret = ___inst.SetMessage(__message);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr___IntPtr _SetTargetDelegateInstance;

            private static int _SetTargetDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler, global::System.IntPtr looper)
            {
                var ___inst = __GetInstance(__instance);
                var __handler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                // Handler and looper are wrapped separately, each unrecorded with skipVTables
                // true.
                var __looper = global::Fentato.App.BLooper.__GetOrCreateInstance(looper, false, true);
                var __ret = ___inst.SetTarget(__handler, __looper);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetTarget_1DelegateInstance;

            private static int _SetTarget_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr messenger)
            {
                var ___inst = __GetInstance(__instance);
                // The messenger is wrapped with skipVTables false. The SetTarget overload it calls
                // throws if that wrapper is null.
                var __messenger = global::Fentato.App.BMessenger.__GetOrCreateInstance(messenger, false, false);
                var __ret = ___inst.SetTarget(__messenger);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetHandlerForReplyDelegateInstance;

            private static int _SetHandlerForReplyDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
            {
                var ___inst = __GetInstance(__instance);
                // The handler is wrapped unrecorded before the SetHandlerForReply override runs.
                var __handler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                var __ret = ___inst.SetHandlerForReply(__handler);
                return __ret;
            }

            /// <summary>
            /// While empty, the getter fills in the table pointer currently stored in the object's
            /// first word. After SetupVTables assigns the shared VTables, it returns the table
            /// captured from the first instance set up, which Dispose and the virtual wrappers
            /// read.
            /// </summary>
            internal override CppSharp.Runtime.VTables __VTables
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
            /// Asks VTableLoader to install a table only when __VTables reports IsTransient, then
            /// keeps the shared VTables it returns. destructorOnly is passed through to choose
            /// between the two tables.
            /// </summary>
            internal override void SetupVTables(bool destructorOnly = false)
            {
                if (__VTables.IsTransient)
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
        }
    }
}
