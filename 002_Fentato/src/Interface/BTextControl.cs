/*
 * Wraps a native BTextControl object from the "be" library so managed code can create it, call it
 * and subclass it. Each managed instance holds the address of a 440-byte native object and is
 * entered in BArchivable's native-to-managed map, which is how every callback finds its managed
 * object again. Non-virtual calls go straight to the DllImport entry points in __Internal, while
 * virtual calls go through delegates read from the recorded native table. So that native callers
 * reach managed overrides, VTableLoader installs a patched copy of that table whose slots point at
 * the static *DelegateHook methods. The native constructor must run before the table is swapped,
 * and Dispose restores the native table before destruction.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Text;
    using Fentato.Interface;
    using Fentato.App;
    using Fentato.Support;
    using __IntPtr = global::System.IntPtr;
    
    public unsafe partial class BTextControl : BControl, global::System.IDisposable
    {
        /// <summary>
        /// Each static delegate field holds one hook for the life of the process. VTableLoader
        /// turns these delegates into the function pointers stored in Thunks, and keeping the
        /// delegates reachable through static fields keeps those pointers callable from native
        /// code. This field backs Thunks[0], which goes into slots 1 and 83 of both patched tables.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;
        /// <summary>
        /// Backs Thunks[1] and slot 2 of the full table; the bool carries the deep flag straight
        /// through to Archive.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;
        /// <summary>
        /// Backs Thunks[2] and slot 3; both the uint and the pointer argument pass to Perform
        /// unchanged.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;
        /// <summary>
        /// Backs Thunks[5] and slot 7, the MessageReceived entry.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;
        /// <summary>
        /// This field and the three after it are typed from the Fentato.App delegate set because
        /// their hooks call handler members. They fill slots 8 to 11.
        /// </summary>
        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;
        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;
        private static global::Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;
        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;
        /// <summary>
        /// The delegate type carries a UTF-8 marshalled string for the property name. Its hook
        /// returns a native handler address, so the delegate returns an IntPtr.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;
        private static global::Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr _AttachedToWindowDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr _AllAttachedDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr _DetachedFromWindowDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr _AllDetachedDelegateInstance;
        /// <summary>
        /// Backs Thunks[17] and slot 22. A native Draw call on an instance that carries the full
        /// table arrives here.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseDownDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseUpDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;
        /// <summary>
        /// KeyDown and KeyUp take the byte string as UTF-8 together with a separate byte count.
        /// They back slots 27 and 28.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr _PulseDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;
        /// <summary>
        /// The drawing mode enum is passed by value, so its underlying size has to match the native
        /// enum for the call frame to line up.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;
        /// <summary>
        /// The three color delegates take the color struct by value as RgbColor.__Internal rather
        /// than as a pointer. They back slots 36 to 38.
        /// </summary>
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
        /// <summary>
        /// Takes two float pointers so that the hook can write the preferred width and height back
        /// into the native caller's variables.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;
        /// <summary>
        /// The MinSize, MaxSize, PreferredSize and LayoutAlignment delegates take two pointers: the
        /// native caller's return buffer first, then the instance.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MinSizeDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MaxSizeDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr _HasHeightForWidthDelegateInstance;
        /// <summary>
        /// Takes the width by value plus three float pointers that the override writes through by
        /// reference.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr _DoLayoutDelegateInstance;
        /// <summary>
        /// Takes the point by value as BPoint.__Internal and the tooltip as a pointer to a pointer.
        /// Its hook dereferences that pointer once before wrapping it.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr _LayoutChangedDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8 _SetLabelDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_int _SetValueDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;
        /// <summary>
        /// Backs Thunks[58], which the full table places in both slot 67 and slot 88.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _InvokeDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_uint _SetIconDelegateInstance;
        /// <summary>
        /// Backs Thunks[60] in slot 72. That is the same slot index the managed SetText reads from
        /// the recorded native table.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8 _SetTextDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetModificationMessageDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_alignment_Fentato_Interface_alignment _SetAlignmentDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_float _SetDividerDelegateInstance;
        /// <summary>
        /// SetMessage, the two SetTarget forms and SetHandlerForReply use Fentato.App delegate
        /// types and fill slots 84 to 87.
        /// </summary>
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetMessageDelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr___IntPtr _SetTargetDelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetTarget_1DelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetHandlerForReplyDelegateInstance;
        
        /// <summary>
        /// Mirrors the native object's memory layout field by field. The struct is laid over native
        /// memory through pointers and copied whole by __CopyValue, so field order, field types and
        /// the declared Size of 440 must match the native object exactly. They must also agree with
        /// every AllocHGlobal(440) call in the constructors.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 440)]
        public unsafe struct __Internal
        {
            /// <summary>
            /// Offset 0 holds the table pointer. The __VTables getter, Dispose and
            /// VTableLoader.SetupVTables all read or overwrite it at __Instance + 0.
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
            /// Reserved words keep the following fields at their native offsets. Removing or
            /// resizing any fixed array shifts every later field, and with them the native object's
            /// state as seen from managed code.
            /// </summary>
            internal fixed uint _reserved1[3];
            
            internal int _unused_int1;
            
            internal uint fFlags;
            
            /// <summary>
            /// Embedded by value, so BPoint.__Internal's size becomes part of this struct's layout.
            /// </summary>
            internal global::Fentato.Interface.BPoint.__Internal fParentOffset;
            
            internal global::System.IntPtr fOwner;
            
            internal global::System.IntPtr fParent;
            
            internal global::System.IntPtr fNextSibling;
            
            internal global::System.IntPtr fPreviousSibling;
            
            internal global::System.IntPtr fFirstChild;
            
            /// <summary>
            /// Declared as short to keep the native two-byte width. The byte fields after it then
            /// pack as they do natively.
            /// </summary>
            internal short fShowLevel;
            
            /// <summary>
            /// Native bool members are held as single bytes, so each one takes exactly one byte as
            /// in the native object.
            /// </summary>
            internal byte fTopLevelView;
            
            internal byte fNoISInteraction;
            
            internal global::System.IntPtr fCurrentPicture;
            
            internal global::System.IntPtr fCommArray;
            
            internal global::System.IntPtr fVerScroller;
            
            internal global::System.IntPtr fHorScroller;
            
            /// <summary>
            /// fIsPrinting and the three bytes after it form a run of four one-byte fields; the
            /// pointer that follows keeps its native alignment.
            /// </summary>
            internal byte fIsPrinting;
            
            internal byte fAttached;
            
            internal byte _unused_bool1;
            
            internal byte _unused_bool2;
            
            internal global::System.IntPtr fState;
            
            /// <summary>
            /// Embedded by value, so BRect.__Internal's size becomes part of this layout.
            /// </summary>
            internal global::Fentato.Interface.BRect.__Internal fBounds;
            
            internal global::System.IntPtr fShelf;
            
            internal uint fEventMask;
            
            internal uint fEventOptions;
            
            internal uint fMouseEventOptions;
            
            internal global::System.IntPtr fLayoutData;
            
            internal global::System.IntPtr fToolTip;
            
            /// <summary>
            /// Reserved block that keeps the second table pointer below at its native offset.
            /// </summary>
            internal fixed uint _reserved2[6];
            
            /// <summary>
            /// A second table pointer inside the object. VTableLoader works with a single table
            /// (its arrays have length 1) and writes only offset 0, so this pointer keeps whatever
            /// value the native constructor stored.
            /// </summary>
            internal global::System.IntPtr vptr_BInvoker;
            
            internal global::System.IntPtr fMessage;
            
            /// <summary>
            /// The messenger is embedded by value, so its __Internal size is part of the layout and
            /// cannot change independently.
            /// </summary>
            internal global::Fentato.App.BMessenger.__Internal fMessenger;
            
            internal global::System.IntPtr fReplyTo;
            
            /// <summary>
            /// Declared as long, a fixed 64-bit integer, to match the native timeout field.
            /// </summary>
            internal long fTimeout;
            
            internal uint fNotifyKind;
            
            internal fixed uint _reserved3[1];
            
            internal global::System.IntPtr fLabel;
            
            /// <summary>
            /// The control's integer value in native memory. SetValue goes through the base class
            /// rather than writing this field.
            /// </summary>
            internal int fValue;
            
            internal byte fEnabled;
            
            internal byte fFocusChanging;
            
            internal byte fTracking;
            
            internal byte fWantsNav;
            
            internal global::System.IntPtr fIcon;
            
            internal fixed uint _reserved4[2];
            
            /// <summary>
            /// Pointer to native text storage. Text() and TextLength() read the text through native
            /// calls, not through this field.
            /// </summary>
            internal global::System.IntPtr fText;
            
            internal global::System.IntPtr fModificationMessage;
            
            /// <summary>
            /// The enum is stored inline, so its underlying size must equal the native enum's size
            /// for the fields after it to line up.
            /// </summary>
            internal global::Fentato.Interface.Alignment fLabelAlign;
            
            /// <summary>
            /// Divider() reads this value through the native accessor rather than from this field.
            /// </summary>
            internal float fDivider;
            
            internal global::System.IntPtr fLayoutData1;
            
            internal uint fLook;
            
            /// <summary>
            /// Trailing reserved words bring the struct toward the declared Size of 440; the Size
            /// attribute itself fixes the final length.
            /// </summary>
            internal fixed uint _reserved5[8];
            
            /// <summary>
            /// Each constructor entry point constructs in place at an already allocated address
            /// passed as __instance. Binding is by exact symbol name, so a mismatch with the native
            /// export surfaces only on first call, as EntryPointNotFoundException. String arguments
            /// are converted to UTF-8 by CppSharp's custom marshaller.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BTextControlC2E5BRectPKcS2_S2_P8BMessagejj")]
            internal static extern void ctor(__IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string initialText, global::System.IntPtr message, uint resizeMask, uint flags);
            
            /// <summary>
            /// Overload without a frame. The matching public constructor supplies the name, label,
            /// text, message and flags only.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BTextControlC2EPKcS1_S1_P8BMessagej")]
            internal static extern void ctor(__IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string initialText, global::System.IntPtr message, uint flags);

            /// <summary>
            /// Smallest overload: label, initial text and message. The managed constructor turns a
            /// null message into IntPtr.Zero before calling it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BTextControlC2EPKcS1_P8BMessage")]
            internal static extern void ctor(__IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string initialText, global::System.IntPtr message);
            
            /// <summary>
            /// Rebuilds the object in place from an archive message. A null archive arrives here as
            /// IntPtr.Zero.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BTextControlC2EP8BMessage")]
            internal static extern void ctor(__IntPtr __instance, global::System.IntPtr archive);
            
            /// <summary>
            /// Static factory that returns the address of an object the native side allocated. The
            /// managed Instantiate wraps that address as a BArchivable.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BTextControl11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);
            
            /// <summary>
            /// Returns a pointer into native memory. The managed Text() decodes it into a new
            /// managed string right away, so the pointer is not kept.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BTextControl4TextEv")]
            internal static extern global::System.IntPtr Text(global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BTextControl10TextLengthEv")]
            internal static extern int TextLength(global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BTextControl13MarkAsInvalidEb")]
            internal static extern void MarkAsInvalid(global::System.IntPtr __instance, bool invalid);
            
            /// <summary>
            /// Returns the address of the text view held by the control. The managed wrapper
            /// records it so that repeated calls give the same object.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BTextControl8TextViewEv")]
            internal static extern global::System.IntPtr TextView(global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BTextControl19ModificationMessageEv")]
            internal static extern global::System.IntPtr ModificationMessage(global::System.IntPtr __instance);
            
            /// <summary>
            /// Writes both alignments through caller-supplied pointers, which must point at
            /// writable Alignment storage for the duration of the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BTextControl12GetAlignmentEP9alignmentS1_")]
            internal static extern void GetAlignment(global::System.IntPtr __instance, global::Fentato.Interface.Alignment* _label, global::Fentato.Interface.Alignment* _text);
            
            /// <summary>
            /// Returns the divider position as a float straight from the native object.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BTextControl7DividerEv")]
            internal static extern float Divider(global::System.IntPtr __instance);
            
            /// <summary>
            /// Asks the native control to create a layout item and returns its address. The same
            /// applies to the text-view variant below.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BTextControl21CreateLabelLayoutItemEv")]
            internal static extern global::System.IntPtr CreateLabelLayoutItem(global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BTextControl24CreateTextViewLayoutItemEv")]
            internal static extern global::System.IntPtr CreateTextViewLayoutItem(global::System.IntPtr __instance);
        }
        
        /// <summary>
        /// Wraps an existing native address without taking ownership and without recording a
        /// mapping; IntPtr.Zero gives null. Unless skipVTables is true, the protected constructor
        /// goes on to call SetupVTables(true), which installs the destructor-only table while
        /// __VTables is transient.
        /// </summary>
        internal new static global::Fentato.Interface.BTextControl __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;

            return new global::Fentato.Interface.BTextControl((global::Fentato.Interface.BTextControl.__Internal*) native, skipVTables);
        }
        
        /// <summary>
        /// Looks the address up first. An address already in the map returns the recorded wrapper,
        /// so repeated calls give the same managed object; otherwise a new non-owning wrapper is
        /// created and recorded only when saveInstance is true. If the mapped object is not a
        /// BTextControl, the cast throws InvalidCastException.
        /// </summary>
        internal static new global::Fentato.Interface.BTextControl __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            
            global::Fentato.Support.BArchivable managed;
            // The lookup comes before creation so that an address already known, for example one
            // this process constructed, never gets a second wrapper.
            if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out managed))
                return (BTextControl) managed;
            
            var result = global::Fentato.Interface.BTextControl.__CreateInstance(native, skipVTables);
            if (saveInstance)
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, result);
            return result;
        }
        
        /// <summary>
        /// Strict lookup used by every hook. The address must already be mapped, otherwise an
        /// exception is thrown, for instance once Dispose has removed the entry. For an owned
        /// instance it also calls SetupVTables with the full table, which acts only while __VTables
        /// reports IsTransient.
        /// </summary>
        internal new static global::Fentato.Interface.BTextControl __GetInstance(global::System.IntPtr native)
        {
            global::Fentato.Support.BArchivable managed;
            if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out managed))
                throw new global::System.Exception("No managed instance was found");

            var result = (global::Fentato.Interface.BTextControl) managed;
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }
        
        /// <summary>
        /// Takes a native struct by value and builds an owned wrapper around a fresh unmanaged copy
        /// of it, through __CopyValue and the private constructor.
        /// </summary>
        internal new static global::Fentato.Interface.BTextControl __CreateInstance(global::Fentato.Interface.BTextControl.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BTextControl(native, skipVTables);
        }
        
        /// <summary>
        /// Allocates 440 bytes, the same as __Internal's declared Size, and copies the struct into
        /// that block byte for byte. The wrapper that receives the block owns it, and Dispose
        /// releases it with FreeHGlobal.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.BTextControl.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(440);
            *(global::Fentato.Interface.BTextControl.__Internal*) ret = native;
            return ret.ToPointer();
        }
        
        /// <summary>
        /// Marks the copy as owned and maps its address to this wrapper, so Dispose frees it and
        /// hooks can resolve it. It relies on the base constructor chain having stored the copy's
        /// address in __Instance before this body runs.
        /// </summary>
        private BTextControl(global::Fentato.Interface.BTextControl.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }
        
        /// <summary>
        /// Every other constructor passes through here. Public constructors pass null and return
        /// early, so that they can allocate and construct the native object themselves. A non-null
        /// address gets the destructor-only table unless skipVTables is true.
        /// </summary>
        protected BTextControl(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            // With a null address there is no object yet whose table could be captured, so table
            // setup is left to the caller.
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }
        
        /// <summary>
        /// Builds a native object in newly allocated memory. A null frame throws before anything is
        /// allocated, a null message becomes IntPtr.Zero, the address is recorded in the map, and
        /// the native constructor runs in place. The default flags value is a fixed bit pattern
        /// that passes straight through.
        /// </summary>
        public BTextControl(global::Fentato.Interface.BRect frame, string name, string label, string initialText, global::Fentato.App.BMessage message, uint resizeMask, uint flags = (uint)570425344U)
            : this((global::Fentato.Interface.BTextControl.__Internal*) null)
        {
            // frame is required, as the exception text says, because it is passed by value;
            // message is optional and becomes IntPtr.Zero when null.
            var __arg0 = ReferenceEquals(frame, null) ? throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.") : frame.__Instance;
            var __arg4 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            // Ownership is set before the native constructor runs so that Dispose frees this
            // block. The map entry lets hooks resolve this address to this wrapper.
            __Instance = Marshal.AllocHGlobal(440);
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__IntPtr) __Instance, __arg0, name,
                label, initialText, __arg4, resizeMask, flags);
            // Runs after the native constructor, because that constructor sets the table pointer
            // at offset 0, and VTableLoader captures that pointer before replacing it. An exact
            // BTextControl gets the destructor-only table. A managed subclass such as class
            // MyField : BTextControl has a different FullName, so destructorOnly is false and
            // native virtual calls reach its overrides.
            SetupVTables(GetType().FullName == "Fentato.Interface.BTextControl");
        }
        
        /// <summary>
        /// Same sequence without a frame. Here the block is allocated and mapped before the message
        /// argument is read, and no argument can throw.
        /// </summary>
        public BTextControl(string name, string label, string initialText, global::Fentato.App.BMessage message, uint flags = (uint)570425344U)
            : this((global::Fentato.Interface.BTextControl.__Internal*) null)
        {
            __Instance = Marshal.AllocHGlobal(440);
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg3 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            __Internal.ctor((__IntPtr) __Instance, name, label,
                initialText, __arg3, flags);
            // Must follow the native constructor for the same reason as in the frame overload: the
            // table captured and replaced at offset 0 is the one the constructor wrote.
            SetupVTables(GetType().FullName == "Fentato.Interface.BTextControl");
        }
        
        /// <summary>
        /// Label, initial text and message only; this follows the same allocate, record, construct
        /// and swap order as the other overloads.
        /// </summary>
        public BTextControl(string label, string initialText, global::Fentato.App.BMessage message)
            : this((global::Fentato.Interface.BTextControl.__Internal*) null)
        {
            __Instance = Marshal.AllocHGlobal(440);
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg2 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            __Internal.ctor((__IntPtr) __Instance, label, initialText,
                __arg2);
            SetupVTables(GetType().FullName == "Fentato.Interface.BTextControl");
        }
        
        /// <summary>
        /// Rebuilds from an archive message. The native constructor reads the archive's fields, and
        /// a null archive is passed as IntPtr.Zero.
        /// </summary>
        public BTextControl(global::Fentato.App.BMessage archive)
            : this((global::Fentato.Interface.BTextControl.__Internal*) null)
        {
            __Instance = Marshal.AllocHGlobal(440);
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
            // The archive must stay alive for the length of this call, since the native
            // constructor reads it through the passed address.
            __Internal.ctor((__IntPtr) __Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BTextControl");
        }
        
        /// <summary>
        /// Convenience overload that fills in fixed resizeMask and flags values and then follows
        /// the frame constructor's path, including its null-frame check.
        /// </summary>
        public BTextControl(global::Fentato.Interface.BRect frame, string name, string label, string initialText, global::Fentato.App.BMessage message)
            : this(frame, name, label, initialText, message, (uint)4626U, (uint)570425344U)
        {
        }
        
        /// <summary>
        /// Finalizer path, with disposing false. The native destructor runs only if this wrapper
        /// owns the native object; a borrowed object is left to its owner.
        /// </summary>
        ~BTextControl()
        {
            Dispose(false, __ownsNativeInstance);
        }
        
        /// <summary>
        /// Tears the object down in a fixed order. The map entry goes first, so hooks can no longer
        /// find this wrapper. Offset 0 is then set back to Tables[0], the native table captured
        /// before any swap, so the destructor and any virtual call it makes dispatch to native code
        /// rather than to hooks whose lookup would now throw. Finally the destructor runs, the
        /// block is freed if owned, and __Instance is cleared.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            // A cleared __Instance makes a second Dispose, for example from the finalizer after an
            // explicit dispose, return at once.
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<global::Fentato.Support.BArchivable> __dummy;
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            // Offset 0 is the only table pointer this class swaps, so it is the only one that
            // needs restoring.
            var vfptr0 = (void**) (__Instance + 0);
            *vfptr0 = (void*) __VTables.Tables[0];
            // The destructor delegate is read from slot 0 of the recorded table, not from the
            // object's current pointer.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Cleared last, after the native destructor has used the address.
            __Instance = IntPtr.Zero;
        }
        
        /// <summary>
        /// Native calls through slot 2 reach this method via _ArchiveDelegateHook when the full
        /// table is installed. The deep argument defaults to true for managed callers.
        /// </summary>
        public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
        {
            return base.Archive(archive, deep);
        }
        
        /// <summary>
        /// Makes the virtual call through slot 72 of __VTables. For a set-up instance, its Tables
        /// entry holds the native table captured before the swap, while the object's own pointer
        /// may lead to the managed table, where slot 72 is _SetTextDelegateHook, which calls this
        /// method again. The string is marshalled as UTF-8.
        /// </summary>
        public virtual void SetText(string text)
        {
            var __delegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_string8>(0, 72, 0);
            __delegate(__Instance, text);
        }
        
        /// <summary>
        /// Decodes the native pointer as UTF-8 into a new managed string. The returned value is a
        /// snapshot and does not change when the control's text changes later.
        /// </summary>
        public string Text()
        {
            var __ret = __Internal.Text((__IntPtr) __Instance);
            return CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
        }
        
        public int TextLength() {
            var __ret = __Internal.TextLength((__IntPtr) __Instance);
            return __ret;
        }
        
        public void MarkAsInvalid(bool invalid) {
            __Internal.MarkAsInvalid((__IntPtr) __Instance, invalid);
        }
        
        /// <summary>
        /// Native calls through slot 65 reach this method via _SetValueDelegateHook when the full
        /// table is installed.
        /// </summary>
        public override void SetValue(int value)
        {
            base.SetValue(value);
        }
        
        /// <summary>
        /// Both slot 67 and slot 88 of the full table carry the Invoke thunk, so native calls
        /// through either slot land here. A null message is forwarded unchanged to the base class.
        /// </summary>
        public override int Invoke(global::Fentato.App.BMessage message = null)
        {
            return base.Invoke(message);
        }
        
        /// <summary>
        /// Wraps the returned address with saveInstance true. The first call records the wrapper,
        /// and later calls for the same text view return that same managed object.
        /// </summary>
        public global::Fentato.Interface.BTextView TextView() {
            var __ret = __Internal.TextView((__IntPtr) __Instance);
            var __result0 = global::Fentato.Interface.BTextView.__GetOrCreateInstance(__ret, true);
            return __result0;
        }
        
        /// <summary>
        /// A null message becomes IntPtr.Zero. The virtual call goes through slot 73 of the
        /// recorded table, the same slot the full table gives to
        /// _SetModificationMessageDelegateHook.
        /// </summary>
        public virtual void SetModificationMessage(global::Fentato.App.BMessage message)
        {
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __delegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 73, 0);
            __delegate(__Instance, __arg0);
        }
        
        /// <summary>
        /// Wraps the returned message address with saveInstance true, so repeated calls share one
        /// wrapper for the same native message.
        /// </summary>
        public global::Fentato.App.BMessage ModificationMessage() {
            var __ret = __Internal.ModificationMessage((__IntPtr) __Instance);
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(__ret, true);
            return __result0;
        }
        
        /// <summary>
        /// Dispatches through slot 74 of the recorded table. Both enums pass by value with no
        /// conversion.
        /// </summary>
        public virtual void SetAlignment(global::Fentato.Interface.Alignment label, global::Fentato.Interface.Alignment text)
        {
            var __delegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_alignment_Fentato_Interface_alignment>(0, 74, 0);
            __delegate(__Instance, label, text);
        }
        
        /// <summary>
        /// Dispatches through slot 75 of the recorded table. The position passes through as given,
        /// and Divider() reads back whatever the native side stored.
        /// </summary>
        public virtual void SetDivider(float position)
        {
            var __delegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_float>(0, 75, 0);
            __delegate(__Instance, position);
        }
        
        /// <summary>
        /// Non-virtual native read; nothing here routes it through the table.
        /// </summary>
        public float Divider() {
            var __ret = __Internal.Divider((__IntPtr) __Instance);
            return __ret;
        }
        
        /// <summary>
        /// Slot 22 of the full table leads here through _DrawDelegateHook, which wraps the native
        /// rectangle pointer before calling.
        /// </summary>
        public override void Draw(global::Fentato.Interface.BRect updateRect)
        {
            base.Draw(updateRect);
        }
        
        /// <summary>
        /// Slot 23 leads here through _MouseDownDelegateHook with the point wrapped from a native
        /// pointer.
        /// </summary>
        public override void MouseDown(global::Fentato.Interface.BPoint where)
        {
            base.MouseDown(where);
        }
        
        /// <summary>
        /// Slot 18 leads here through _AttachedToWindowDelegateHook.
        /// </summary>
        public override void AttachedToWindow()
        {
            base.AttachedToWindow();
        }
        
        /// <summary>
        /// Slot 43 leads here. The bool comes from the native caller as is, and the default of true
        /// applies only to managed callers.
        /// </summary>
        public override void MakeFocus(bool focus = true)
        {
            base.MakeFocus(focus);
        }
        
        /// <summary>
        /// Slot 66 leads here through _SetEnabledDelegateHook.
        /// </summary>
        public override void SetEnabled(bool enable)
        {
            base.SetEnabled(enable);
        }
        
        /// <summary>
        /// Slot 30 leads here with the new position wrapped by BPoint.__GetOrCreateInstance.
        /// </summary>
        public override void FrameMoved(global::Fentato.Interface.BPoint newPosition)
        {
            base.FrameMoved(newPosition);
        }
        
        /// <summary>
        /// Slot 31 leads here; both floats pass by value.
        /// </summary>
        public override void FrameResized(float newWidth, float newHeight)
        {
            base.FrameResized(newWidth, newHeight);
        }
        
        /// <summary>
        /// Slot 26 leads here through _WindowActivatedDelegateHook.
        /// </summary>
        public override void WindowActivated(bool active)
        {
            base.WindowActivated(active);
        }
        
        /// <summary>
        /// Slot 46 leads here. The hook turns the native float pointers into these refs, so values
        /// assigned here land in the native caller's variables.
        /// </summary>
        public override void GetPreferredSize(ref float _width, ref float _height)
        {
            base.GetPreferredSize(ref _width, ref _height);
        }
        
        /// <summary>
        /// Slot 47 leads here through _ResizeToPreferredDelegateHook.
        /// </summary>
        public override void ResizeToPreferred()
        {
            base.ResizeToPreferred();
        }
        
        /// <summary>
        /// Slot 7 leads here, with the message wrapped from its native address.
        /// </summary>
        public override void MessageReceived(global::Fentato.App.BMessage message)
        {
            base.MessageReceived(message);
        }
        
        /// <summary>
        /// Slot 12 leads here. The hook converts the returned handler back into its native address,
        /// or IntPtr.Zero for null.
        /// </summary>
        public override global::Fentato.App.BHandler ResolveSpecifier(global::Fentato.App.BMessage message, int index, global::Fentato.App.BMessage specifier, int what, string property)
        {
            return base.ResolveSpecifier(message, index, specifier, what, property);
        }
        
        /// <summary>
        /// Slot 24 leads here through _MouseUpDelegateHook.
        /// </summary>
        public override void MouseUp(global::Fentato.Interface.BPoint where)
        {
            base.MouseUp(where);
        }
        
        /// <summary>
        /// Slot 25 leads here. transit passes as a raw uint, and dragMessage is wrapped from
        /// whatever address the native caller supplied.
        /// </summary>
        public override void MouseMoved(global::Fentato.Interface.BPoint where, uint transit, global::Fentato.App.BMessage dragMessage)
        {
            base.MouseMoved(where, transit, dragMessage);
        }
        
        /// <summary>
        /// Slot 20 leads here through _DetachedFromWindowDelegateHook.
        /// </summary>
        public override void DetachedFromWindow()
        {
            base.DetachedFromWindow();
        }
        
        /// <summary>
        /// Slot 19 leads here through _AllAttachedDelegateHook.
        /// </summary>
        public override void AllAttached()
        {
            base.AllAttached();
        }
        
        /// <summary>
        /// Slot 21 leads here through _AllDetachedDelegateHook.
        /// </summary>
        public override void AllDetached()
        {
            base.AllDetached();
        }
        
        /// <summary>
        /// Slot 13 leads here, with the data message wrapped from its native address.
        /// </summary>
        public override int GetSupportedSuites(global::Fentato.App.BMessage data)
        {
            return base.GetSupportedSuites(data);
        }
        
        /// <summary>
        /// Slot 40 leads here through _SetFlagsDelegateHook.
        /// </summary>
        public override void SetFlags(uint flags)
        {
            base.SetFlags(flags);
        }
        
        /// <summary>
        /// Slot 49 leads here. The hook copies the returned BSize into the native return buffer, so
        /// returning null makes the hook throw.
        /// </summary>
        public override global::Fentato.Interface.BSize MinSize()
        {
            return base.MinSize();
        }
        
        /// <summary>
        /// Slot 50 leads here, with the same rule as MinSize: the result must not be null.
        /// </summary>
        public override global::Fentato.Interface.BSize MaxSize()
        {
            return base.MaxSize();
        }
        
        /// <summary>
        /// Slot 51 leads here; the result is copied by value into the native caller's buffer.
        /// </summary>
        public override global::Fentato.Interface.BSize PreferredSize()
        {
            return base.PreferredSize();
        }
        
        /// <summary>
        /// Slot 52 leads here; the BAlignment result is copied by value into the native caller's
        /// buffer.
        /// </summary>
        public override global::Fentato.Interface.BAlignment LayoutAlignment()
        {
            return base.LayoutAlignment();
        }
        
        /// <summary>
        /// Creates a layout item natively and wraps it. No save flag is passed, so whether the
        /// wrapper is recorded follows BLayoutItem.__GetOrCreateInstance's default.
        /// </summary>
        public global::Fentato.Interface.BLayoutItem CreateLabelLayoutItem() {
            var __ret = __Internal.CreateLabelLayoutItem((__IntPtr) __Instance);
            var __result0 = global::Fentato.Interface.BLayoutItem.__GetOrCreateInstance(__ret);
            return __result0;
        }
        
        /// <summary>
        /// Same as CreateLabelLayoutItem, for the text-view part of the control.
        /// </summary>
        public global::Fentato.Interface.BLayoutItem CreateTextViewLayoutItem() {
            var __ret = __Internal.CreateTextViewLayoutItem((__IntPtr) __Instance);
            var __result0 = global::Fentato.Interface.BLayoutItem.__GetOrCreateInstance(__ret);
            return __result0;
        }
        
        /// <summary>
        /// Slot 5 leads here through _AllArchivedDelegateHook.
        /// </summary>
        public override int AllArchived(global::Fentato.App.BMessage into)
        {
            return base.AllArchived(into);
        }
        
        /// <summary>
        /// Slot 4 leads here through _AllUnarchivedDelegateHook.
        /// </summary>
        public override int AllUnarchived(global::Fentato.App.BMessage from)
        {
            return base.AllUnarchived(from);
        }
        
        /// <summary>
        /// Slot 56 leads here. The descendants flag passes as given, and the default of false
        /// applies only to managed callers.
        /// </summary>
        protected override void LayoutInvalidated(bool descendants = false)
        {
            base.LayoutInvalidated(descendants);
        }
        
        /// <summary>
        /// Slot 57 leads here through _DoLayoutDelegateHook.
        /// </summary>
        public override void DoLayout()
        {
            base.DoLayout();
        }
        
        /// <summary>
        /// Slot 68 leads here. The icon is wrapped from its native address, and flags passes as a
        /// raw uint.
        /// </summary>
        public override int SetIcon(global::Fentato.Interface.BBitmap icon, uint flags = 0)
        {
            return base.SetIcon(icon, flags);
        }
        
        /// <summary>
        /// Slot 3 leads here. Both arguments pass as raw values with no wrapping.
        /// </summary>
        public override int Perform(uint d, global::System.IntPtr arg)
        {
            return base.Perform(d, arg);
        }
        
        /// <summary>
        /// Each conversion runs the archive constructor and so allocates and owns a new native
        /// object. Converting the same message twice gives two separate controls.
        /// </summary>
        public static implicit operator global::Fentato.Interface.BTextControl(global::Fentato.App.BMessage archive)
        {
            return new global::Fentato.Interface.BTextControl(archive);
        }
        
        /// <summary>
        /// Lets the native factory choose and build the object, then wraps the result as a
        /// BArchivable with saveInstance true. A null archive is passed as IntPtr.Zero.
        /// </summary>
        public static global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage archive) {
            var __ret = __Internal.Instantiate(ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance);
            var __result0 = global::Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true);
            return __result0;
        }
        
        /// <summary>
        /// Entry for the destructor slots 1 and 83. Dispose(true, true) restores the native table
        /// at offset 0 and then calls the destructor from slot 0 of the recorded table, so the
        /// object no longer points at this hook while it is destroyed.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.Dispose(true, true);
        }
        
        /// <summary>
        /// Pattern shared by the hooks below. Each one resolves the wrapper with __GetInstance,
        /// which throws for an unmapped address, and wraps pointer arguments with
        /// __GetOrCreateInstance with saveInstance false. It then calls the virtual member, so a
        /// managed subclass override runs.
        /// </summary>
        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            // With saveInstance false, a wrapper made here for an address not already mapped is
            // not recorded, and a later callback with the same address gets a new one.
            var _archive = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            return __target.Archive(_archive, deep);
        }
        
        /// <summary>
        /// arg passes through as a raw IntPtr; nothing is wrapped or dereferenced.
        /// </summary>
        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            return __target.Perform(d, arg);
        }
        
        /// <summary>
        /// Slot 4 entry; the source archive is wrapped before the call.
        /// </summary>
        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr from)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _from = global::Fentato.App.BMessage.__GetOrCreateInstance(from, false, true);
            return __target.AllUnarchived(_from);
        }
        
        /// <summary>
        /// Slot 5 entry; the target archive is wrapped before the call.
        /// </summary>
        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr into)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _into = global::Fentato.App.BMessage.__GetOrCreateInstance(into, false, true);
            return __target.AllArchived(_into);
        }
        
        /// <summary>
        /// Slot 7 entry. The message wrapper exists only for this call unless the address was
        /// already mapped.
        /// </summary>
        private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            __target.MessageReceived(_message);
        }
        
        /// <summary>
        /// Slot 8 entry. The handler is wrapped as a BHandler and passed to the inherited
        /// SetNextHandler.
        /// </summary>
        private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _handler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            __target.SetNextHandler(_handler);
        }
        
        /// <summary>
        /// Slot 9 entry; the filter is wrapped as a BMessageFilter.
        /// </summary>
        private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _filter = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            __target.AddFilter(_filter);
        }
        
        /// <summary>
        /// Slot 10 entry. The bool result goes back to the native caller unchanged.
        /// </summary>
        private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _filter = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            return __target.RemoveFilter(_filter);
        }
        
        /// <summary>
        /// Slot 11 entry; the filter list pointer is wrapped as a BList.
        /// </summary>
        private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _filters = global::Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
            __target.SetFilterList(_filters);
        }
        
        /// <summary>
        /// Slot 12 entry. Both message pointers are wrapped, and the property name arrives as a
        /// UTF-8 marshalled string.
        /// </summary>
        private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string property)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var _specifier = global::Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
            var __ret = __target.ResolveSpecifier(_message, index, _specifier, what, property);
            // Hands back the chosen handler's native address, or IntPtr.Zero when the override
            // returns null.
            return ReferenceEquals(__ret, null) ? global::System.IntPtr.Zero : __ret.__Instance;
        }
        
        /// <summary>
        /// Slot 13 entry; the data message is wrapped before the call.
        /// </summary>
        private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _data = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
            return __target.GetSupportedSuites(_data);
        }
        
        /// <summary>
        /// Slot 14 entry. The uint code passes through, and the notice is wrapped.
        /// </summary>
        private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _notice = global::Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
            __target.SendNotices(what, _notice);
        }
        
        /// <summary>
        /// Slot 18 entry. Takes no arguments beyond the instance address.
        /// </summary>
        private static void _AttachedToWindowDelegateHook(global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.AttachedToWindow();
        }
        
        /// <summary>
        /// Slot 19 entry.
        /// </summary>
        private static void _AllAttachedDelegateHook(global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.AllAttached();
        }
        
        /// <summary>
        /// Slot 20 entry.
        /// </summary>
        private static void _DetachedFromWindowDelegateHook(global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.DetachedFromWindow();
        }
        
        /// <summary>
        /// Slot 21 entry.
        /// </summary>
        private static void _AllDetachedDelegateHook(global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.AllDetached();
        }
        
        /// <summary>
        /// Rectangle and point arguments arrive as pointers to native values and are wrapped with
        /// the two-argument __GetOrCreateInstance. Object arguments use the three-argument form.
        /// </summary>
        private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _updateRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false);
            __target.Draw(_updateRect);
        }
        
        /// <summary>
        /// Slot 23 entry; the point pointer is wrapped as a BPoint.
        /// </summary>
        private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _where = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false);
            __target.MouseDown(_where);
        }
        
        /// <summary>
        /// Slot 24 entry; the point pointer is wrapped as a BPoint.
        /// </summary>
        private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _where = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false);
            __target.MouseUp(_where);
        }
        
        /// <summary>
        /// Slot 25 entry. Wraps both the point and the drag message; the transit code passes as a
        /// raw uint.
        /// </summary>
        private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where, uint transit, global::System.IntPtr dragMessage)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _where = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false);
            var _dragMessage = global::Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, true);
            __target.MouseMoved(_where, transit, _dragMessage);
        }
        
        /// <summary>
        /// Slot 26 entry; the bool passes through.
        /// </summary>
        private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool active)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.WindowActivated(active);
        }
        
        /// <summary>
        /// Slot 27 entry. bytes is marshalled from UTF-8, and numBytes is forwarded as the native
        /// caller gave it.
        /// </summary>
        private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.KeyDown(bytes, numBytes);
        }
        
        /// <summary>
        /// Slot 28 entry, using the same marshalling as KeyDown.
        /// </summary>
        private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.KeyUp(bytes, numBytes);
        }
        
        /// <summary>
        /// Slot 29 entry.
        /// </summary>
        private static void _PulseDelegateHook(global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.Pulse();
        }
        
        /// <summary>
        /// Slot 30 entry; the position pointer is wrapped as a BPoint.
        /// </summary>
        private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newPosition)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _newPosition = global::Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition, false);
            __target.FrameMoved(_newPosition);
        }
        
        /// <summary>
        /// Slot 31 entry; both floats pass by value.
        /// </summary>
        private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float newWidth, float newHeight)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.FrameResized(newWidth, newHeight);
        }
        
        /// <summary>
        /// Slot 32 entry; the scroll view address is wrapped as a BScrollView.
        /// </summary>
        private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr scrollView)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _scrollView = global::Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, true);
            __target.TargetedByScrollView(_scrollView);
        }
        
        /// <summary>
        /// Slot 33 entry; the region address is wrapped as a BRegion.
        /// </summary>
        private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _region = global::Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, true);
            __target.ConstrainClippingRegion(_region);
        }
        
        /// <summary>
        /// Slot 34 entry; the enum passes by value with no conversion.
        /// </summary>
        private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.DrawingMode mode)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.SetDrawingMode(mode);
        }
        
        /// <summary>
        /// Slot 35 entry; the float passes by value.
        /// </summary>
        private static void _SetPenSizeDelegateHook(global::System.IntPtr __instance, float size)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.SetPenSize(size);
        }
        
        /// <summary>
        /// Slot 36 entry. The color arrives by value as a copy, so whatever the override does to
        /// _color cannot reach the native caller's color.
        /// </summary>
        private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _color = global::Fentato.Interface.RgbColor.__CreateInstance(color);
            __target.SetViewColor(_color);
        }
        
        /// <summary>
        /// Slot 37 entry, using the same by-value color wrapping.
        /// </summary>
        private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _color = global::Fentato.Interface.RgbColor.__CreateInstance(color);
            __target.SetHighColor(_color);
        }
        
        /// <summary>
        /// Slot 38 entry, using the same by-value color wrapping.
        /// </summary>
        private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _color = global::Fentato.Interface.RgbColor.__CreateInstance(color);
            __target.SetLowColor(_color);
        }
        
        /// <summary>
        /// Slot 39 entry. The font pointer is wrapped with the two-argument form, and the mask
        /// passes as a raw uint.
        /// </summary>
        private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint mask)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _font = global::Fentato.Interface.BFont.__GetOrCreateInstance(font, false);
            __target.SetFont(_font, mask);
        }
        
        /// <summary>
        /// Slot 40 entry.
        /// </summary>
        private static void _SetFlagsDelegateHook(global::System.IntPtr __instance, uint flags)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.SetFlags(flags);
        }
        
        /// <summary>
        /// Slot 41 entry; the mode passes as a raw uint.
        /// </summary>
        private static void _SetResizingModeDelegateHook(global::System.IntPtr __instance, uint mode)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.SetResizingMode(mode);
        }
        
        /// <summary>
        /// Slot 42 entry, for the point-taking ScrollTo form; the point is wrapped from its native
        /// address.
        /// </summary>
        private static void _ScrollTo_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _where = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false);
            __target.ScrollTo(_where);
        }
        
        /// <summary>
        /// Slot 43 entry.
        /// </summary>
        private static void _MakeFocusDelegateHook(global::System.IntPtr __instance, bool focus)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.MakeFocus(focus);
        }
        
        /// <summary>
        /// Slot 44 entry.
        /// </summary>
        private static void _ShowDelegateHook(global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.Show();
        }
        
        /// <summary>
        /// Slot 45 entry.
        /// </summary>
        private static void _HideDelegateHook(global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.Hide();
        }
        
        /// <summary>
        /// Slot 47 entry.
        /// </summary>
        private static void _ResizeToPreferredDelegateHook(global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.ResizeToPreferred();
        }
        
        /// <summary>
        /// Slot 48 entry; the rectangle pointer is wrapped as a BRect.
        /// </summary>
        private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _updateRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false);
            __target.DrawAfterChildren(_updateRect);
        }
        
        private static void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var __ret = __target.MinSize();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
            return;
        }
        
        /// <summary>
        /// Slot 50 entry, following the same return-buffer rule as MinSize.
        /// </summary>
        private static void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var __ret = __target.MaxSize();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
            return;
        }
        
        /// <summary>
        /// Slot 51 entry, following the same return-buffer rule as MinSize.
        /// </summary>
        private static void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var __ret = __target.PreferredSize();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
            return;
        }
        
        /// <summary>
        /// Slot 52 entry. Copies BAlignment.__Internal rather than BSize into the caller's buffer.
        /// </summary>
        private static void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var __ret = __target.LayoutAlignment();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BAlignment.__Internal*) @return = *(global::Fentato.Interface.BAlignment.__Internal*) __ret.__Instance;
            return;
        }
        
        /// <summary>
        /// Slot 53 entry; the bool result goes back to the native caller.
        /// </summary>
        private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            return __target.HasHeightForWidth();
        }
        
        /// <summary>
        /// Slot 55 entry; the layout address is wrapped with the two-argument form.
        /// </summary>
        private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _layout = global::Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false);
            __target.SetLayout(_layout);
        }
        
        /// <summary>
        /// Slot 56 entry; the descendants flag passes through.
        /// </summary>
        private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr __instance, bool descendants)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.LayoutInvalidated(descendants);
        }
        
        /// <summary>
        /// Slot 57 entry.
        /// </summary>
        private static void _DoLayoutDelegateHook(global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.DoLayout();
        }
        
        /// <summary>
        /// Slot 58 entry. point arrives by value and is wrapped with BPoint.__CreateInstance. _tip
        /// points at the caller's tooltip pointer, so a non-zero _tip is dereferenced once and the
        /// current tooltip is wrapped.
        /// </summary>
        private static bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _tip_wrapped = global::Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == global::System.IntPtr.Zero ? global::System.IntPtr.Zero : new global::System.IntPtr((void*) *(global::System.IntPtr*) _tip));
            return __target.GetToolTipAt(global::Fentato.Interface.BPoint.__CreateInstance(point), _tip_wrapped);
        }
        
        /// <summary>
        /// Slot 59 entry.
        /// </summary>
        private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.LayoutChanged();
        }
        
        /// <summary>
        /// Slot 64 entry; the label arrives as a UTF-8 marshalled string.
        /// </summary>
        private static void _SetLabelDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.SetLabel(@string);
        }
        
        /// <summary>
        /// Slot 65 entry.
        /// </summary>
        private static void _SetValueDelegateHook(global::System.IntPtr __instance, int value)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.SetValue(value);
        }
        
        /// <summary>
        /// Slot 66 entry.
        /// </summary>
        private static void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool enable)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.SetEnabled(enable);
        }
        
        /// <summary>
        /// Entry for both slot 67 and slot 88. The message is wrapped from its native address
        /// before the call.
        /// </summary>
        private static int _InvokeDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            return __target.Invoke(_message);
        }
        
        /// <summary>
        /// Slot 68 entry; the icon address is wrapped as a BBitmap.
        /// </summary>
        private static int _SetIconDelegateHook(global::System.IntPtr __instance, global::System.IntPtr icon, uint flags)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _icon = global::Fentato.Interface.BBitmap.__GetOrCreateInstance(icon, false, true);
            return __target.SetIcon(_icon, flags);
        }
        
        /// <summary>
        /// Slot 72 entry. It calls the managed SetText, which dispatches through slot 72 of the
        /// recorded native table rather than back into this hook.
        /// </summary>
        private static void _SetTextDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string text)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.SetText(text);
        }
        
        /// <summary>
        /// Slot 73 entry; the message is wrapped before calling SetModificationMessage.
        /// </summary>
        private static void _SetModificationMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            __target.SetModificationMessage(_message);
        }
        
        /// <summary>
        /// Slot 74 entry; both alignments pass by value.
        /// </summary>
        private static void _SetAlignmentDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.Alignment label, global::Fentato.Interface.Alignment text)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.SetAlignment(label, text);
        }
        
        /// <summary>
        /// Slot 75 entry; the position passes by value.
        /// </summary>
        private static void _SetDividerDelegateHook(global::System.IntPtr __instance, float position)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            __target.SetDivider(position);
        }
        
        /// <summary>
        /// Slot 84 entry; the message is wrapped before the call.
        /// </summary>
        private static int _SetMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            return __target.SetMessage(_message);
        }
        
        /// <summary>
        /// Slot 85 entry. SetTarget and SetTarget_1 fill separate slots, 85 and 86, for the two
        /// native forms, and C# overload resolution picks the BHandler/BLooper form here from the
        /// argument types.
        /// </summary>
        private static int _SetTargetDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler, global::System.IntPtr looper)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _handler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            var _looper = global::Fentato.App.BLooper.__GetOrCreateInstance(looper, false, true);
            return __target.SetTarget(_handler, _looper);
        }
        
        /// <summary>
        /// Slot 86 entry. The messenger is wrapped with the two-argument form, and overload
        /// resolution picks the BMessenger form of SetTarget.
        /// </summary>
        private static int _SetTarget_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr messenger)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _messenger = global::Fentato.App.BMessenger.__GetOrCreateInstance(messenger, false);
            return __target.SetTarget(_messenger);
        }
        
        /// <summary>
        /// Slot 87 entry; the handler is wrapped as a BHandler.
        /// </summary>
        private static int _SetHandlerForReplyDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            global::Fentato.Interface.BTextControl __target = BTextControl.__GetInstance(__instance);
            var _handler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            return __target.SetHandlerForReply(_handler);
        }
        
        /// <summary>
        /// On a read with no tables recorded, captures the instance's current pointer at offset 0
        /// as Tables[0]. Dispose writes that value back. For an instance set up through
        /// VTableLoader, the setter has already stored the loader's tables, whose Tables[0] is the
        /// native table captured at first setup.
        /// </summary>
        internal override global::CppSharp.Runtime.VTables __VTables
        {
            get {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new IntPtr[] { *(IntPtr*) (__Instance + 0) };
                return __vtables;
            }
            set {
                __vtables = value;
            }
        }
        
        /// <summary>
        /// Skips the loader unless __VTables reports IsTransient. When it runs, the loader's shared
        /// tables replace this instance's, and the object's pointer at offset 0 is switched to the
        /// full or destructor-only copy.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }
        
        /// <summary>
        /// Slot 46 entry. The native caller passes the addresses of its two floats, and turning
        /// them into refs makes assignments in the override land at those addresses. For example,
        /// an override that sets _width = 150 stores 150 in the caller's width variable.
        /// </summary>
        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BTextControl.__GetInstance(__instance);
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        /// <summary>
        /// Slot 54 entry. width passes by value, and min, max and preferred become refs into the
        /// caller's memory, so the override writes its results straight back.
        /// </summary>
        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BTextControl.__GetInstance(__instance);
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// Builds two patched copies of the native table once per process and shares them across
        /// all instances: a full copy and a destructor-only copy. Each patched slot points at a
        /// thunk from Thunks, which leads to a static hook that looks up the managed object. After
        /// the first build, every setup call only writes a table pointer into the object.
        /// </summary>
        internal static new class VTableLoader
        {
            /// <summary>
            /// Volatile so that a true value is seen only after the tables it guards are fully
            /// built, which lets later callers skip the lock.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// One entry because this class patches a single table, the one at offset 0.
            /// </summary>
            private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
            
            /// <summary>
            /// The destructor-only copy, used for instances whose type is exactly BTextControl. All
            /// other slots keep their native entries.
            /// </summary>
            private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
            
            /// <summary>
            /// 68 entries, in the same order as the 68 hook delegates. The slot assignments in
            /// SetupVTables refer to these indices.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[68];
            
            /// <summary>
            /// Its Tables entry holds the native table pointer captured from the first instance set
            /// up. It is returned to every instance as that instance's __VTables.
            /// </summary>
            private static global::CppSharp.Runtime.VTables VTables;
            
            /// <summary>
            /// Holds the unmanaged memory behind the cloned tables. Entries are added by CloneTable
            /// and none are removed in this class, so both copies stay valid for the life of the
            /// process.
            /// </summary>
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles
                = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
            
            /// <summary>
            /// Runs once, before the first use of VTableLoader. It subscribes each hook to its
            /// static delegate field and then converts each delegate into a function pointer that
            /// native code can call. Using += on a null delegate field simply assigns the hook.
            /// </summary>
            static VTableLoader()
            {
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
                _SetTextDelegateInstance += _SetTextDelegateHook;
                _SetModificationMessageDelegateInstance += _SetModificationMessageDelegateHook;
                _SetAlignmentDelegateInstance += _SetAlignmentDelegateHook;
                _SetDividerDelegateInstance += _SetDividerDelegateHook;
                _SetMessageDelegateInstance += _SetMessageDelegateHook;
                _SetTargetDelegateInstance += _SetTargetDelegateHook;
                _SetTarget_1DelegateInstance += _SetTarget_1DelegateHook;
                _SetHandlerForReplyDelegateInstance += _SetHandlerForReplyDelegateHook;
                // The Thunks indices are fixed by this block. SetupVTables maps table slots to
                // these indices, so reordering one side requires reordering the other.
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
                Thunks[60] = Marshal.GetFunctionPointerForDelegate(_SetTextDelegateInstance);
                Thunks[61] = Marshal.GetFunctionPointerForDelegate(_SetModificationMessageDelegateInstance);
                Thunks[62] = Marshal.GetFunctionPointerForDelegate(_SetAlignmentDelegateInstance);
                Thunks[63] = Marshal.GetFunctionPointerForDelegate(_SetDividerDelegateInstance);
                Thunks[64] = Marshal.GetFunctionPointerForDelegate(_SetMessageDelegateInstance);
                Thunks[65] = Marshal.GetFunctionPointerForDelegate(_SetTargetDelegateInstance);
                Thunks[66] = Marshal.GetFunctionPointerForDelegate(_SetTarget_1DelegateInstance);
                Thunks[67] = Marshal.GetFunctionPointerForDelegate(_SetHandlerForReplyDelegateInstance);
            }
            
            /// <summary>
            /// Builds the shared tables on the first call and, on every call, points the object's
            /// offset-0 table pointer at one of the two copies. The same VTables value, whose
            /// Tables entry holds the native table, is returned for every instance.
            /// </summary>
            public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // initialized is checked outside and inside the lock, so only one thread builds
                // the tables and later calls skip the lock entirely. ManagedVTables serves as the
                // lock object because it is a private readonly array.
                if (initialized == false)
                    lock (ManagedVTables)
                    {
                        if (initialized == false)
                        {
                            // Captures the first instance's native table before any swap. It is
                            // never read again, so every later instance is assumed to carry the
                            // same native table when it arrives here.
                            VTables.Tables = new IntPtr[] { *(IntPtr*) (instance + 0) };
                            // One delegate array per patched table; the single inner array is
                            // sized to 94 further down.
                            VTables.Methods = new Delegate[1][];
                            // Both copies are cloned from the same native table with 94 slots. The
                            // destructor-only copy replaces just slots 1 and 83 with the
                            // destructor thunk, leaving every other call on native code.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 94, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTablesDtorOnly[0][83] = Thunks[0];
                            // The full copy sends nearly every overridable slot to a hook. Slots
                            // 0, 6, 15 to 17, 60 to 63, 69 to 71, 76 to 82 and 89 to 93 keep their
                            // cloned entries. For example, slot 22 gets Thunks[17], the Draw hook,
                            // so a native Draw call on a subclass instance reaches its managed
                            // Draw override.
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 94, 2);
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
                            // From here the slot numbering jumps past 60 to 63, which keep their
                            // cloned native entries.
                            ManagedVTables[0][64] = Thunks[55];
                            ManagedVTables[0][65] = Thunks[56];
                            ManagedVTables[0][66] = Thunks[57];
                            ManagedVTables[0][67] = Thunks[58];
                            ManagedVTables[0][68] = Thunks[59];
                            // Slots 72 to 75 are the same indices that SetText,
                            // SetModificationMessage, SetAlignment and SetDivider pass to
                            // GetMethodDelegate. The managed side therefore calls the recorded
                            // native entry, while native callers of the object reach these hooks.
                            ManagedVTables[0][72] = Thunks[60];
                            ManagedVTables[0][73] = Thunks[61];
                            ManagedVTables[0][74] = Thunks[62];
                            ManagedVTables[0][75] = Thunks[63];
                            // Slot 83 gets the destructor thunk here, as in the destructor-only
                            // copy, and slot 88 repeats the Invoke thunk already placed in slot
                            // 67.
                            ManagedVTables[0][83] = Thunks[0];
                            ManagedVTables[0][84] = Thunks[64];
                            ManagedVTables[0][85] = Thunks[65];
                            ManagedVTables[0][86] = Thunks[66];
                            ManagedVTables[0][87] = Thunks[67];
                            ManagedVTables[0][88] = Thunks[58];
                            // Sized to 94 to match the slot count of the cloned tables.
                            VTables.Methods[0] = new Delegate[94];
                            // Set last, after both copies are complete, so a thread that sees true
                            // in the unlocked check never reads a half-built table.
                            initialized = true;
                        }
                    }
                
                // Runs on every call, including the first. It overwrites the object's table
                // pointer at offset 0 with one of the two shared copies; the copies themselves are
                // never modified per instance.
                if (destructorOnly)
                    *(IntPtr*) (instance + 0) = (IntPtr) ManagedVTablesDtorOnly[0];
                else
                    *(IntPtr*) (instance + 0) = (IntPtr) ManagedVTables[0];
                return VTables;
            }
        }
    }
}
