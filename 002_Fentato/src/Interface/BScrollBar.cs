/*
 * Binds a C# BScrollBar to a native scroll bar in the "be" library: the wrapper holds the native
 * address __Instance, copies the object's vtable pointer into __VTables on first use, and tears
 * the native side down in Dispose. __Internal mirrors the native object's memory layout and
 * declares the Cdecl entry points that the accessors call. Instantiate and the implicit conversion
 * from BMessage build scroll bars from archived messages. Dispose writes the saved vtable pointer
 * back into the object, can run the native destructor through that table, and then frees memory
 * the wrapper owns. So __VTables must stay usable until then. The overrides between these parts
 * only forward to BView.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public unsafe partial class BScrollBar : BView, IDisposable
    {
        /// <summary>
        /// Static delegate slots, one per overridable native method; each delegate type spells out
        /// the native parameter list, starting with the instance pointer, as Action___IntPtr_float
        /// matches the call __slot(__Instance, newValue) in ValueChanged.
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
        private static Fentato.Interface.Delegates.Action___IntPtr_float _ValueChangedDelegateInstance;

        /// <summary>
        /// Runs only when the wrapper is collected without an explicit Dispose; disposing is false,
        /// and the native destructor runs only if this wrapper owns the native instance.
        /// </summary>
        ~BScrollBar()
        {
 
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }
 
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            // A zero pointer means Dispose already finished, so a second Dispose, or a finalizer
            // after Dispose, returns here without touching native memory.
            if (__Instance == IntPtr.Zero)
                return;

            // The address-to-wrapper entry is dropped first, so NativeToManagedMap no longer
            // yields this wrapper for an address that is about to be destroyed or freed.
            NativeToManagedMap.TryRemove(__Instance, out _);

            *(global::System.IntPtr*) (__Instance + 0) = __VTables.Tables[0];
 
            // The destructor delegate is fetched through __VTables after the word at offset 0 was
            // rewritten from Tables[0]; if the getter had never run before, Tables[0] was read
            // from that same word a moment earlier, so the write leaves it unchanged.
            if (callNativeDtor)
            {
                var ___slot = __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0);
                ___slot(__Instance);
            }
            // Marshal.FreeHGlobal only suits memory from Marshal.AllocHGlobal, so
            // __ownsNativeInstance may be true only when the block at __Instance was allocated
            // that way.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Zeroing the address is what makes any later call to Dispose stop at the check at the
            // top.
            __Instance = IntPtr.Zero;
        }
 
        /// <summary>
        /// This override and the ones after it only call BView's version; they add no managed work
        /// of their own.
        /// </summary>
        public override int Archive(Fentato.App.BMessage archive, bool deep = true)
        {
            return base.Archive(archive, deep);
        }
        
        public override void AllAttached()
        {
            base.AllAttached();
        }
        
        public override void AllDetached()
        {
            base.AllDetached();
        }
        
        public override void AttachedToWindow()
        {
            base.AttachedToWindow();
        }
        
        public override void DetachedFromWindow()
        {
            base.DetachedFromWindow();
        }
        
        public override void Draw(Fentato.Interface.BRect updateRect)
        {
            base.Draw(updateRect);
        }
        
        public override void FrameMoved(Fentato.Interface.BPoint new_position)
        {
            base.FrameMoved(new_position);
        }
        
        public override void FrameResized(float newWidth, float newHeight)
        {
            base.FrameResized(newWidth, newHeight);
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
        
        public override void MouseMoved(Fentato.Interface.BPoint where, uint code, Fentato.App.BMessage dragMessage)
        {
            base.MouseMoved(where, code, dragMessage);
        }
        
        public override void WindowActivated(bool active)
        {
            base.WindowActivated(active);
        }

        /// <summary>
        /// The getter fills the table lazily: when it is empty, it allocates a one-entry array and
        /// copies the pointer stored in the first word of the native object, so the first access
        /// needs a live, non-zero __Instance.
        /// </summary>
        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty) {
                    __vtables.Tables = new global::System.IntPtr[1];
                    __vtables.Tables[0] = *(global::System.IntPtr*) ((global::System.IntPtr) __Instance.ToPointer() + 0);
                }
                return __vtables;
            }
            // The setter is what lets SetupVTables replace the captured table with the set that
            // VTableLoader returns.
            set => __vtables = value;
        }


        internal override void SetupVTables(bool destructorOnly = false)
        {
            // Tables are rebuilt only while the current set is transient; otherwise the existing
            // tables stay, and destructorOnly goes to VTableLoader unchanged.
            if (this.__VTables.IsTransient)
                this.__VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }
        
        /// <summary>
        /// Each implicit conversion runs the archive constructor, so every assignment of a BMessage
        /// to a BScrollBar variable creates a new BScrollBar object.
        /// </summary>
        public static implicit operator BScrollBar(Fentato.App.BMessage archive)
        {
            return new Fentato.Interface.BScrollBar(archive);
        }

        public static Fentato.Support.BArchivable Instantiate(Fentato.App.BMessage archive)
        {
            // A null archive reaches the native call as a null pointer, the same mapping SetTarget
            // uses for a null view.
            var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
            var __ret = __Internal.Instantiate(__arg0);
            // The result is typed as BArchivable rather than BScrollBar, so callers have to cast
            // it before using scroll bar members.
            return Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true);
        }
        
        /// <summary>
        /// Size and field order must match the native object exactly: the wrapper reads and writes
        /// memory at __Instance with this layout, and moving, adding or resizing any field shifts
        /// the offset of every field after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 336)]
        public struct __Internal
        {
            /// <summary>
            /// The vtable pointer sits at offset 0, the word that the __VTables getter reads and
            /// Dispose writes back.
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
            /// Fixed reserved arrays hold space in the layout so that the fields after them stay at
            /// their native offsets; their sizes count toward the declared 336 bytes.
            /// </summary>
            internal fixed uint _reserved1[3];
            
            internal int _unused_int1;
            
            internal uint fFlags;
            
            internal Fentato.Interface.BPoint.__Internal fParentOffset;
            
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
            
            internal Fentato.Interface.BRect.__Internal fBounds;
            
            internal global::System.IntPtr fShelf;
            
            internal uint fEventMask;
            
            internal uint fEventOptions;
            
            internal uint fMouseEventOptions;
            
            internal global::System.IntPtr fLayoutData;
            
            internal global::System.IntPtr fToolTip;
            
            internal fixed uint _reserved2[6];
            
            /// <summary>
            /// The range, steps, value and proportion come after the earlier fields; the accessors
            /// reach them through the native calls, not by reading these fields directly.
            /// </summary>
            internal float fMin;
            
            internal float fMax;
            
            internal float fSmallStep;
            
            internal float fLargeStep;
            
            internal float fValue;
            
            internal float fProportion;
            
            internal global::System.IntPtr fTarget;
            
            internal Fentato.Interface.Orientation fOrientation;
            
            internal global::System.IntPtr fPrivateData;
            
            internal fixed uint _reserved3[4];
 
            /// <summary>
            /// The three ctor overloads build a native scroll bar in place in memory the caller
            /// supplies at __instance. One takes a frame pointer, name, target, range and
            /// orientation, one takes the same without a frame, and one takes an archive message.
            /// Names are converted to UTF-8 by CppSharp's UTF8Marshaller for each call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BScrollBarC2E5BRectPKcP5BViewff11orientation")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string name, global::System.IntPtr target, float min, float max, Fentato.Interface.Orientation direction);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BScrollBarC2EPKcP5BViewff11orientation")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string name, global::System.IntPtr target, float min, float max, Fentato.Interface.Orientation orientation);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BScrollBarC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);
            
            /// <summary>
            /// The copy constructor is loaded from FentatoGlue rather than be; all the other entry
            /// points here are in be.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BScrollBarC2ERKS_")]
            internal static extern void cctor_1(global::System.IntPtr __instance, global::System.IntPtr _0);
            
            /// <summary>
            /// Instantiate takes no instance pointer and returns the address of the object it
            /// creates, which the managed Instantiate wraps.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BScrollBar11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);
            
            /// <summary>
            /// Every instance import from here on takes the native object's address as its first
            /// argument, which the managed members supply from __Instance.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BScrollBar8SetValueEf")]
            internal static extern void SetValue(global::System.IntPtr __instance, float value);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BScrollBar5ValueEv")]
            internal static extern float Value(global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BScrollBar13SetProportionEf")]
            internal static extern void SetProportion(global::System.IntPtr __instance, float _0);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BScrollBar10ProportionEv")]
            internal static extern float Proportion(global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BScrollBar8SetRangeEff")]
            internal static extern void SetRange(global::System.IntPtr __instance, float min, float max);
            
            /// <summary>
            /// GetRange writes min and max through the two float pointers, so both must point at
            /// writable floats for the whole call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BScrollBar8GetRangeEPfS0_")]
            internal static extern void GetRange(global::System.IntPtr __instance, float* _min, float* _max);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BScrollBar8SetStepsEff")]
            internal static extern void SetSteps(global::System.IntPtr __instance, float smallStep, float largeStep);
            
            /// <summary>
            /// GetSteps fills its two float pointers the same way GetRange does, with the small and
            /// large step.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BScrollBar8GetStepsEPfS0_")]
            internal static extern void GetSteps(global::System.IntPtr __instance, float* _smallStep, float* _largeStep);
            
            /// <summary>
            /// SetTarget has two native overloads, one taking a view pointer and one taking a
            /// target name; C# picks between them by the type of the second argument.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BScrollBar9SetTargetEP5BView")]
            internal static extern void SetTarget(global::System.IntPtr __instance, global::System.IntPtr target);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BScrollBar9SetTargetEPKc")]
            internal static extern void SetTarget(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string targetName);
            
            /// <summary>
            /// Target returns a raw view pointer, which the managed Target() turns into a BView
            /// wrapper.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BScrollBar6TargetEv")]
            internal static extern global::System.IntPtr Target(global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BScrollBar14SetOrientationE11orientation")]
            internal static extern void SetOrientation(global::System.IntPtr __instance, Fentato.Interface.Orientation direction);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BScrollBar11OrientationEv")]
            internal static extern Fentato.Interface.Orientation Orientation(global::System.IntPtr __instance);
            
            /// <summary>
            /// The int this returns is passed through unchanged as the result of the managed
            /// SetBorderHighlighted.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BScrollBar20SetBorderHighlightedEb")]
            internal static extern int SetBorderHighlighted(global::System.IntPtr __instance, bool highlight);
        }
    }
}
