/*
 * Binds a native dragger object to managed code. Public constructors allocate unmanaged memory
 * sized by the layout struct, run a native constructor into it, then replace the object's vtable
 * pointer with a managed copy whose replaced slots lead to the static hook methods. Each hook
 * finds its wrapper through the address-keyed map on BArchivable, wraps pointer arguments and
 * calls the overridable method. VTableLoader builds the shared replacement tables once; the native
 * constructor must run first, since the loader reads the vtable pointer it writes. Dispose
 * restores that pointer, drops the map entry and frees memory the wrapper allocated.
 */
namespace Fentato.Interface
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Security;
    using global::Fentato;
    using global::Fentato.App;
    using global::Fentato.Support;
    using System = global::System;
    
    public unsafe partial class BDragger : global::Fentato.Interface.BView, IDisposable
    {
        /// <summary>
        /// How the dragger stands to the view it drags.
        /// </summary>
        public enum Relation : uint
        {
            /// <summary>
            /// The underlying type is uint, so a value fills the same four bytes as the fRelation
            /// field in the layout struct; TargetUnknown is 0, which is also what default(Relation)
            /// yields.
            /// </summary>
            TargetUnknown = 0,
            TargetIsChild = 1,
            TargetIsParent = 2,
            TargetIsSibling = 3
        }

        [StructLayout(LayoutKind.Sequential, Size = 336)]
        public partial struct __Internal
        {
            /// <summary>
            /// The struct mirrors the native object's memory field by field: order, types and the
            /// fixed padding arrays must match, because every allocation in this file is sized with
            /// sizeof of this struct and native code reads these offsets directly. This first field
            /// sits at offset 0 and is the vtable pointer that SetupVTables overwrites and Dispose
            /// restores.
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
            /// Fixed arrays and the _unused fields hold space so that later fields keep their
            /// offsets; removing or resizing one shifts every field after it.
            /// </summary>
            internal fixed uint _reserved1[3];
            internal int _unused_int1;
            internal uint fFlags;
            /// <summary>
            /// Embedded by value, so its whole size counts toward the offsets of the fields that
            /// follow.
            /// </summary>
            internal global::Fentato.Interface.BPoint.__Internal fParentOffset;
            internal global::System.IntPtr fOwner;
            internal global::System.IntPtr fParent;
            internal global::System.IntPtr fNextSibling;
            internal global::System.IntPtr fPreviousSibling;
            internal global::System.IntPtr fFirstChild;
            internal short fShowLevel;
            /// <summary>
            /// One-byte fields stand for native single-byte values; widening them to bool or int
            /// would move every later offset.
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
            internal fixed uint _reserved2[6];
            internal global::System.IntPtr fTarget;
            /// <summary>
            /// Typed with the uint-based Relation enum, so it occupies four bytes.
            /// </summary>
            internal BDragger.Relation fRelation;
            internal global::System.IntPtr fShelf1;
            internal byte fTransition;
            internal byte fIsZombie;
            internal sbyte fErrCount;
            internal byte fPopUpIsCustom;
            internal global::System.IntPtr fBitmap;
            internal global::System.IntPtr fPopUp;
            /// <summary>
            /// The StructLayout Size of 336 fixes sizeof for this struct, and that is the byte
            /// count each constructor allocates.
            /// </summary>
            internal fixed uint _reserved3[3];
            
            /// <summary>
            /// Three native constructors, each building an object in memory the caller already
            /// owns: __instance is the start of a block of sizeof(__Internal) bytes. A C++
            /// constructor stores the object's vtable pointer at offset 0, which is why
            /// SetupVTables must run after these calls and never before.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BDraggerC2E5BRectP5BViewjj")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, global::System.IntPtr target, uint resizingMode, uint flags);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BDraggerC2EP5BViewj")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr target, uint flags);

            /// <summary>
            /// Builds the object from an archive message; a null BMessage reaches it as
            /// IntPtr.Zero.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BDraggerC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);

            /// <summary>
            /// Static, so no instance pointer; it returns the address of a new native object or
            /// Zero, which the managed Instantiate turns into null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BDragger11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr data);

            /// <summary>
            /// These three act on all draggers at once and take no instance; their int results go
            /// back to callers unchanged.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BDragger15ShowAllDraggersEv")]
            internal static extern int ShowAllDraggers();

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BDragger15HideAllDraggersEv")]
            internal static extern int HideAllDraggers();

            /// <summary>
            /// MarshalAs I1 makes the result marshal as a one-byte bool, the size of a C++ bool,
            /// instead of the four-byte default.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BDragger16AreDraggersDrawnEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AreDraggersDrawn();

            /// <summary>
            /// Instance methods take the object's address explicitly as the first argument, since
            /// each binds to a plain exported symbol in the native library.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BDragger8SetPopUpEP10BPopUpMenu")]
            internal static extern int SetPopUp(global::System.IntPtr __instance, global::System.IntPtr contextMenu);

            /// <summary>
            /// Returns the menu's native address or Zero; the managed PopUp maps Zero to null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BDragger5PopUpEv")]
            internal static extern global::System.IntPtr PopUp(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BDragger7InShelfEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool InShelf(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BDragger6TargetEv")]
            internal static extern global::System.IntPtr Target(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BDragger20IsVisibilityChangingEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsVisibilityChanging(global::System.IntPtr __instance);
        }

        public unsafe partial class Private
        {
            /// <summary>
            /// The native layout is opaque to the bindings: they only hold pointers to it.
            /// </summary>
            public partial struct __Internal
            {
            }

            /// <summary>
            /// True only when this wrapper allocated the native memory itself, as the
            /// struct-copying constructor does; the pointer constructor leaves it at its default of
            /// false.
            /// </summary>
            protected bool __ownsNativeInstance;
            
            /// <summary>
            /// Stays Zero when the pointer constructor is given null.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Keyed by native address; values are weak references, so an entry never keeps a
            /// wrapper alive, and a collected wrapper leaves a dead entry until the same address is
            /// recorded again. ConcurrentDictionary lets lookups and records run from several
            /// threads.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<global::Fentato.Interface.BDragger.Private>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<global::Fentato.Interface.BDragger.Private>>();
            
            /// <summary>
            /// Overwrites any existing entry for the address, live or dead, so the last wrapper
            /// recorded for an address is the one later lookups return.
            /// </summary>
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.BDragger.Private @managed)
            {
                NativeToManagedMap[native] = new WeakReference<global::Fentato.Interface.BDragger.Private>(@managed);
            }
            
            internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.Interface.BDragger.Private @managed)
            {
                @managed = null;
                if (!NativeToManagedMap.TryGetValue(native, out var managed_))
                    return false;
                return managed_.TryGetTarget(out @managed);
            }

            /// <summary>
            /// Makes a new wrapper on every call without recording it, so two calls with one
            /// address give two wrappers over the same memory.
            /// </summary>
            internal static global::Fentato.Interface.BDragger.Private __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new global::Fentato.Interface.BDragger.Private((void*) native, skipVTables);
            }

            /// <summary>
            /// Prefers a live mapped wrapper, so identity holds across calls for recorded
            /// addresses. With saveInstance false a fresh wrapper is returned but not recorded, and
            /// the next call for the same address builds another.
            /// </summary>
            internal static global::Fentato.Interface.BDragger.Private __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out var managed))
                    return managed;
                var result = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }
            
            /// <summary>
            /// Copies the struct value into fresh unmanaged memory through the private constructor,
            /// and the result owns that copy.
            /// </summary>
            internal static global::Fentato.Interface.BDragger.Private __CreateInstance(global::Fentato.Interface.BDragger.Private.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.BDragger.Private(native, skipVTables);
            }

            /// <summary>
            /// Allocates sizeof(__Internal) bytes and copies the value in. The struct has no
            /// fields, and C# gives an empty struct a size of 1, so the block here is 1 byte.
            /// </summary>
            private static void* __CopyValue(global::Fentato.Interface.BDragger.Private.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BDragger.Private.__Internal));
                *((global::Fentato.Interface.BDragger.Private.__Internal*) ret) = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// The pointer constructor runs first on the copy, so __Instance is already set when it
            /// is used as the map key; only then is ownership marked and the mapping recorded.
            /// </summary>
            private Private(global::Fentato.Interface.BDragger.Private.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            /// <summary>
            /// A null pointer returns early and leaves __Instance at Zero.
            /// </summary>
            protected Private(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }
        }

        /// <summary>
        /// Static delegate fields, one per thunk and 56 in all, matching the Thunks array. Native
        /// code holds only raw function pointers made from these delegates, so they must stay
        /// reachable as long as those pointers can be called; static fields keep them alive.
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
        /// Its thunk is placed in slot 64 of the managed table, the same slot DragBitmap reads
        /// through __VTables.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_Fentato_Interface_drawing_modePtr _DragBitmapDelegateInstance;
        
        /// <summary>
        /// Hides the base version so callers get a BDragger. It wraps without recording; with
        /// skipVTables false the protected constructor asks for the destructor-only table, which
        /// SetupVTables installs only while __VTables is transient.
        /// </summary>
        internal static new BDragger __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BDragger((void*) native, skipVTables);
        }

        /// <summary>
        /// Uses BArchivable's shared map, not a per-class one, so a dragger recorded here is also
        /// found by lookups through a base type. The cast throws InvalidCastException if a wrapper
        /// of another type was recorded at that address.
        /// </summary>
        internal static new BDragger __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                return (BDragger) managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                BArchivable.__RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Every hook goes through here. It throws when the address was never recorded or its
        /// wrapper was collected. For an owning wrapper it calls SetupVTables again, which replaces
        /// tables only while __VTables reports transient.
        /// </summary>
        internal new static BDragger __GetInstance(global::System.IntPtr native)
        {
            if (!BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");

            var __result0 = ((BDragger) managed);
            if (__result0.__ownsNativeInstance)
                __result0.SetupVTables();

            return __result0;
        }

        /// <summary>
        /// Like the Private version: the value is copied into new memory that the resulting wrapper
        /// owns and records.
        /// </summary>
        internal static BDragger __CreateInstance(global::Fentato.Interface.BDragger.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BDragger(native, skipVTables);
        }

        /// <summary>
        /// The copy includes the vtable pointer in the first field, so the new block starts out
        /// pointing at whatever table the source value held until SetupVTables runs on it.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.BDragger.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BDragger.__Internal));
            *((global::Fentato.Interface.BDragger.__Internal*) ret) = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The pointer constructor runs first and sets __Instance; ownership and the mapping
        /// follow, so the recorded key is the copy's address, not the source's.
        /// </summary>
        private BDragger(global::Fentato.Interface.BDragger.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Every construction path passes through here. The public constructors hand it null, so it
        /// does nothing and leaves them to allocate and install tables after the native
        /// constructor; given a real pointer it wraps memory it did not allocate and, unless
        /// skipVTables, asks for the destructor-only table.
        /// </summary>
        protected BDragger(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// The frame check comes before any allocation, so a null frame throws without leaking
        /// memory. frame is required because the native constructor takes the rectangle by value; a
        /// null target is passed as Zero.
        /// </summary>
        public BDragger(global::Fentato.Interface.BRect frame, global::Fentato.Interface.BView target, uint resizingMode, uint flags)
            : this((void*) null)
        {
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            var __arg0 = frame.__Instance;
            var __arg1 = ReferenceEquals(target, null) ? global::System.IntPtr.Zero : target.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BDragger.__Internal));
            __ownsNativeInstance = true;
            // Recording before the native constructor runs means this address already resolves to
            // this wrapper while native construction is under way.
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // The native constructor writes its vtable pointer at offset 0 of the new block;
            // SetupVTables reads that pointer, so this call must come first.
            __Internal.ctor(__Instance, __arg0, __arg1, resizingMode, flags);
            // destructorOnly is true only when the runtime type is exactly BDragger: then just the
            // destructor slot is redirected and the other slots keep the entries CloneTable
            // copied. A subclass gets the full managed table, so its overrides are reached from
            // native calls.
            SetupVTables(GetType().FullName == "Fentato.Interface.BDragger");
        }

        public BDragger(global::Fentato.Interface.BView target, uint flags)
            : this((void*) null)
        {
            // Same order as the frame constructor: allocate, mark ownership, record, construct
            // natively, then install tables; there is no argument to validate, so allocation comes
            // first.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BDragger.__Internal));
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = ReferenceEquals(target, null) ? global::System.IntPtr.Zero : target.__Instance;
            __Internal.ctor(__Instance, __arg0, flags);
            SetupVTables(GetType().FullName == "Fentato.Interface.BDragger");
        }

        /// <summary>
        /// Also used by the implicit conversion from BMessage, so every conversion allocates and
        /// constructs a new native dragger.
        /// </summary>
        public BDragger(global::Fentato.App.BMessage data)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BDragger.__Internal));
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance;
            __Internal.ctor(__Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BDragger");
        }

        /// <summary>
        /// The three short forms pass resizing mode 0 where they take none and the same flags value
        /// 536870912, so changing that default means changing all three.
        /// </summary>
        public BDragger(global::Fentato.Interface.BRect frame, global::Fentato.Interface.BView target)
            : this(frame, target, 0, 536870912)
        {
        }

        public BDragger(global::Fentato.Interface.BRect frame, global::Fentato.Interface.BView target, uint resizingMode)
            : this(frame, target, resizingMode, 536870912)
        {
        }

        public BDragger(global::Fentato.Interface.BView target)
            : this(target, 536870912)
        {
        }

        /// <summary>
        /// callNativeDtor follows ownership, so a wrapper around memory it did not allocate never
        /// runs the native destructor from here. After a completed Dispose, __Instance is Zero and
        /// this call returns at once.
        /// </summary>
        ~BDragger()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Undoes construction in reverse: forget the mapping, put back the native vtable,
        /// optionally destroy the native object, free owned memory, clear the pointer.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            // Zero means already disposed or never constructed, so repeated calls do nothing.
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<BArchivable> value;
            // Removing the map entry first makes any later hook for this address throw in
            // __GetInstance instead of reaching a wrapper that is being torn down.
            global::Fentato.Support.BArchivable.NativeToManagedMap.TryRemove((IntPtr) __Instance, out value);
            ((void**) __Instance)[0] = (void*) __VTables.Tables[0];
            // The saved native vtable pointer has just been written back to offset 0, so virtual
            // calls made while the native destructor runs go through the native table, not the
            // managed thunks.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            // Memory from AllocHGlobal is freed only by its owner; a wrapper around native-owned
            // memory leaves it in place.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal((IntPtr) __Instance);
            // Cleared last, so the early return guards every later call, including the
            // finalizer's.
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// This and the overrides below only forward to the base implementation. They are the
        /// methods the hooks call, so a subclass that overrides them again receives native calls
        /// routed through the full managed table.
        /// </summary>
        public override int Archive(BMessage data, bool deep = true)
        {
            return base.Archive(data, deep);
        }

        public override void AttachedToWindow()
        {
            base.AttachedToWindow();
        }

        public override void DetachedFromWindow()
        {
            base.DetachedFromWindow();
        }

        public override void Draw(BRect updateRect)
        {
            base.Draw(updateRect);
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

        public override void MessageReceived(BMessage message)
        {
            base.MessageReceived(message);
        }

        public override void FrameMoved(BPoint newPosition)
        {
            base.FrameMoved(newPosition);
        }

        public override void FrameResized(float newWidth, float newHeight)
        {
            base.FrameResized(newWidth, newHeight);
        }

        public override BHandler ResolveSpecifier(BMessage message, int index, BMessage specifier, int form, string property)
        {
            return base.ResolveSpecifier(message, index, specifier, form, property);
        }

        public override int GetSupportedSuites(BMessage data)
        {
            return base.GetSupportedSuites(data);
        }

        /// <summary>
        /// code and data pass through untouched; data stays a raw IntPtr and nothing here reads it.
        /// </summary>
        public override int Perform(uint code, IntPtr data)
        {
            return base.Perform(code, data);
        }

        public override void ResizeToPreferred()
        {
            base.ResizeToPreferred();
        }

        /// <summary>
        /// When called through the hook, both ref parameters alias native float memory, so values
        /// written here reach the native caller directly.
        /// </summary>
        public override void GetPreferredSize(ref float _width, ref float _height)
        {
            base.GetPreferredSize(ref _width, ref _height);
        }

        public override void MakeFocus(bool focus = true)
        {
            base.MakeFocus(focus);
        }

        public override void AllAttached()
        {
            base.AllAttached();
        }

        public override void AllDetached()
        {
            base.AllDetached();
        }

        /// <summary>
        /// A null menu is sent as Zero, and the int result is the native status, returned
        /// unchanged. The menu wrapper is not recorded here, so PopUp may later return a different
        /// wrapper for the same menu unless that wrapper was recorded elsewhere.
        /// </summary>
        public int SetPopUp(BPopUpMenu contextMenu)
        {
            var __arg0 = ReferenceEquals(contextMenu, null) ? global::System.IntPtr.Zero : contextMenu.__Instance;
            var __ret = __Internal.SetPopUp(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// saveInstance true records any new wrapper, so repeated calls return the same object
        /// while it stays alive; a Zero result gives null.
        /// </summary>
        public BPopUpMenu PopUp()
        {
            var __ret = BPopUpMenu.__GetOrCreateInstance(__Internal.PopUp(__Instance), true);
            return __ret;
        }

        public bool InShelf()
        {
            var __ret = __Internal.InShelf(__Instance);
            return __ret;
        }

        /// <summary>
        /// Same pattern as PopUp: a recorded wrapper for the returned view, or null when native
        /// returns Zero.
        /// </summary>
        public BView Target()
        {
            var __ret = BView.__GetOrCreateInstance(__Internal.Target(__Instance), true);
            return __ret;
        }

        /// <summary>
        /// The delegate comes from __VTables, whose table is the vtable pointer read from an
        /// instance before SetupVTables replaced it, and slot 64 of the managed table is where the
        /// DragBitmap thunk sits. mode is pinned with fixed for the call, so the native side can
        /// update it in place and the caller sees the change. The returned bitmap is wrapped
        /// without recording.
        /// </summary>
        protected virtual global::Fentato.Interface.BBitmap DragBitmap(global::Fentato.Interface.BPoint offset, ref global::Fentato.Interface.DrawingMode mode)
        {
            var __arg0 = ReferenceEquals(offset, null) ? global::System.IntPtr.Zero : offset.__Instance;
            fixed (global::Fentato.Interface.DrawingMode* __mode = &mode)
            {
                var __ret = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_Fentato_Interface_drawing_modePtr>(0, 64, 0)(__Instance, __arg0, __mode);
                return global::Fentato.Interface.BBitmap.__GetOrCreateInstance(__ret, false, false);
            }
        }

        protected bool IsVisibilityChanging()
        {
            var __ret = __Internal.IsVisibilityChanging(__Instance);
            return __ret;
        }

        /// <summary>
        /// Each conversion allocates and constructs a new native dragger that the result owns;
        /// converting the same message twice gives two independent draggers.
        /// </summary>
        public static implicit operator BDragger(BMessage data)
        {
            return new BDragger(data);
        }

        /// <summary>
        /// The result is typed BArchivable; a new wrapper is recorded in the shared map, and a Zero
        /// pointer from native gives null.
        /// </summary>
        public static BArchivable Instantiate(BMessage data)
        {
            var __ret = BArchivable.__GetOrCreateInstance(__Internal.Instantiate(ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance), true);
            return __ret;
        }

        public static int ShowAllDraggers()
        {
            var __ret = __Internal.ShowAllDraggers();
            return __ret;
        }

        public static int HideAllDraggers()
        {
            var __ret = __Internal.HideAllDraggers();
            return __ret;
        }

        public static bool AreDraggersDrawn()
        {
            var __ret = __Internal.AreDraggersDrawn();
            return __ret;
        }

        /// <summary>
        /// Reached when native code destroys an instance whose table has the destructor thunk in
        /// slot 1. Dispose restores the native vtable before invoking the destructor delegate,
        /// frees memory the wrapper owns and clears __Instance, so the finalizer later does
        /// nothing.
        /// </summary>
        private static void _dtorDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Dispose(disposing: true, callNativeDtor: true);
        }

        /// <summary>
        /// Pointer arguments are wrapped with saveInstance false: a mapped live wrapper is reused,
        /// otherwise a new one is made for this call only and not recorded.
        /// </summary>
        private static int _ArchiveDelegateHook(IntPtr __instance, IntPtr data, bool deep)
        {
            var __target = __GetInstance(__instance);
            var __data = BMessage.__GetOrCreateInstance(data, false, skipVTables: true);
            return __target.Archive(__data, deep);
        }

        /// <summary>
        /// data is forwarded as a raw pointer, as in the managed Perform.
        /// </summary>
        private static int _PerformDelegateHook(IntPtr __instance, uint code, IntPtr data)
        {
            var __target = __GetInstance(__instance);
            return __target.Perform(code, data);
        }

        private static int _AllUnarchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __archive = BMessage.__GetOrCreateInstance(archive, false, skipVTables: true);
            return __target.AllUnarchived(__archive);
        }

        private static int _AllArchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __archive = BMessage.__GetOrCreateInstance(archive, false, skipVTables: true);
            return __target.AllArchived(__archive);
        }

        private static void _MessageReceivedDelegateHook(IntPtr __instance, IntPtr message)
        {
            var __target = __GetInstance(__instance);
            var __message = BMessage.__GetOrCreateInstance(message, false, skipVTables: true);
            __target.MessageReceived(__message);
        }

        private static void _SetNextHandlerDelegateHook(IntPtr __instance, IntPtr handler)
        {
            var __target = __GetInstance(__instance);
            var __handler = BHandler.__GetOrCreateInstance(handler, false, skipVTables: true);
            __target.SetNextHandler(__handler);
        }

        private static void _AddFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __filter = BMessageFilter.__GetOrCreateInstance(filter, false, skipVTables: true);
            __target.AddFilter(__filter);
        }

        private static bool _RemoveFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __filter = BMessageFilter.__GetOrCreateInstance(filter, false, skipVTables: true);
            return __target.RemoveFilter(__filter);
        }

        private static void _SetFilterListDelegateHook(IntPtr __instance, IntPtr filters)
        {
            var __target = __GetInstance(__instance);
            var __filters = global::Fentato.Support.BList.__GetOrCreateInstance(filters, false, skipVTables: true);
            __target.SetFilterList(__filters);
        }

        /// <summary>
        /// property arrives as UTF-8 and is decoded by the CppSharp marshaller. The returned
        /// handler goes back as its native address, or Zero for null.
        /// </summary>
        private static IntPtr _ResolveSpecifierDelegateHook(IntPtr __instance, IntPtr message, int index, IntPtr specifier, int form, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property)
        {
            var __target = __GetInstance(__instance);
            var __message = BMessage.__GetOrCreateInstance(message, false, skipVTables: true);
            var __specifier = BMessage.__GetOrCreateInstance(specifier, false, skipVTables: true);
            var ___ret = __target.ResolveSpecifier(__message, index, __specifier, form, property);
            return ReferenceEquals(___ret, null) ? IntPtr.Zero : ___ret.__Instance;
        }

        private static int _GetSupportedSuitesDelegateHook(IntPtr __instance, IntPtr data)
        {
            var __target = __GetInstance(__instance);
            var __data = BMessage.__GetOrCreateInstance(data, false, skipVTables: true);
            return __target.GetSupportedSuites(__data);
        }

        private static void _SendNoticesDelegateHook(IntPtr __instance, uint what, IntPtr notice)
        {
            var __target = __GetInstance(__instance);
            var __notice = BMessage.__GetOrCreateInstance(notice, false, skipVTables: true);
            __target.SendNotices(what, __notice);
        }

        /// <summary>
        /// Hooks without pointer arguments only look up the wrapper and call the method;
        /// __GetInstance throws if the address has no live wrapper.
        /// </summary>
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
        /// Rectangles and points are wrapped with skipVTables false, unlike the message, handler
        /// and filter wrappers, which pass true.
        /// </summary>
        private static void _DrawDelegateHook(IntPtr __instance, IntPtr updateRect)
        {
            var __target = __GetInstance(__instance);
            var __updateRect = BRect.__GetOrCreateInstance(updateRect, false, skipVTables: false);
            __target.Draw(__updateRect);
        }

        private static void _MouseDownDelegateHook(IntPtr __instance, IntPtr @where)
        {
            var __target = __GetInstance(__instance);
            var __where = BPoint.__GetOrCreateInstance(@where, false, skipVTables: false);
            __target.MouseDown(__where);
        }

        private static void _MouseUpDelegateHook(IntPtr __instance, IntPtr @where)
        {
            var __target = __GetInstance(__instance);
            var __where = BPoint.__GetOrCreateInstance(@where, false, skipVTables: false);
            __target.MouseUp(__where);
        }

        /// <summary>
        /// Two wrappers are made per call here, one for the point and one for the drag message.
        /// </summary>
        private static void _MouseMovedDelegateHook(IntPtr __instance, IntPtr @where, uint transit, IntPtr dragMessage)
        {
            var __target = __GetInstance(__instance);
            var __where = BPoint.__GetOrCreateInstance(@where, false, skipVTables: false);
            var __dragMessage = BMessage.__GetOrCreateInstance(dragMessage, false, skipVTables: true);
            __target.MouseMoved(__where, transit, __dragMessage);
        }

        private static void _WindowActivatedDelegateHook(IntPtr __instance, bool active)
        {
            __GetInstance(__instance).WindowActivated(active);
        }

        /// <summary>
        /// bytes is decoded from UTF-8 while numBytes is forwarded unchanged, so when numBytes
        /// counts UTF-8 bytes it will not equal the string length for multi-byte characters: one
        /// two-byte character decodes to a string of length 1 with numBytes 2.
        /// </summary>
        private static void _KeyDownDelegateHook(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
        {
            __GetInstance(__instance).KeyDown(bytes, numBytes);
        }

        private static void _KeyUpDelegateHook(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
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
            var __newPosition = BPoint.__GetOrCreateInstance(newPosition, false, skipVTables: false);
            __target.FrameMoved(__newPosition);
        }

        private static void _FrameResizedDelegateHook(IntPtr __instance, float newWidth, float newHeight)
        {
            __GetInstance(__instance).FrameResized(newWidth, newHeight);
        }

        private static void _TargetedByScrollViewDelegateHook(IntPtr __instance, IntPtr scrollView)
        {
            var __target = __GetInstance(__instance);
            var __scrollView = BScrollView.__GetOrCreateInstance(scrollView, false, skipVTables: true);
            __target.TargetedByScrollView(__scrollView);
        }

        private static void _ConstrainClippingRegionDelegateHook(IntPtr __instance, IntPtr region)
        {
            var __target = __GetInstance(__instance);
            var __region = BRegion.__GetOrCreateInstance(region, false, skipVTables: true);
            __target.ConstrainClippingRegion(__region);
        }

        private static void _SetDrawingModeDelegateHook(IntPtr __instance, DrawingMode mode)
        {
            __GetInstance(__instance).SetDrawingMode(mode);
        }

        private static void _SetPenSizeDelegateHook(IntPtr __instance, float size)
        {
            __GetInstance(__instance).SetPenSize(size);
        }

        /// <summary>
        /// The color arrives by value as the layout struct and is turned into a new RgbColor
        /// wrapper; no native address is involved.
        /// </summary>
        private static void _SetViewColorDelegateHook(IntPtr __instance, RgbColor.__Internal color)
        {
            __GetInstance(__instance).SetViewColor(RgbColor.__CreateInstance(color));
        }

        private static void _SetHighColorDelegateHook(IntPtr __instance, RgbColor.__Internal color)
        {
            __GetInstance(__instance).SetHighColor(RgbColor.__CreateInstance(color));
        }

        private static void _SetLowColorDelegateHook(IntPtr __instance, RgbColor.__Internal color)
        {
            __GetInstance(__instance).SetLowColor(RgbColor.__CreateInstance(color));
        }

        /// <summary>
        /// The font pointer is wrapped with skipVTables false and mask is forwarded unchanged.
        /// </summary>
        private static void _SetFontDelegateHook(IntPtr __instance, IntPtr font, uint mask)
        {
            var __target = __GetInstance(__instance);
            var __font = BFont.__GetOrCreateInstance(font, false, skipVTables: false);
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

        private static void _ScrollTo_1DelegateHook(IntPtr __instance, IntPtr @where)
        {
            var __target = __GetInstance(__instance);
            var __where = BPoint.__GetOrCreateInstance(@where, false, skipVTables: false);
            __target.ScrollTo(__where);
        }

        private static void _MakeFocusDelegateHook(IntPtr __instance, bool focus)
        {
            __GetInstance(__instance).MakeFocus(focus);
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
            var __updateRect = BRect.__GetOrCreateInstance(updateRect, false, skipVTables: false);
            __target.DrawAfterChildren(__updateRect);
        }

        /// <summary>
        /// The native call returns a struct by value through a hidden pointer, which arrives first
        /// as __return, before __instance. The managed result's bytes are copied into that slot; a
        /// null result throws, since there is nothing to copy.
        /// </summary>
        private static void _MinSizeDelegateHook(IntPtr __return, IntPtr __instance)
        {
            var ___ret = __GetInstance(__instance).MinSize();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(BSize.__Internal*) __return = *(BSize.__Internal*) ___ret.__Instance;
        }

        private static void _MaxSizeDelegateHook(IntPtr __return, IntPtr __instance)
        {
            var ___ret = __GetInstance(__instance).MaxSize();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(BSize.__Internal*) __return = *(BSize.__Internal*) ___ret.__Instance;
        }

        private static void _PreferredSizeDelegateHook(IntPtr __return, IntPtr __instance)
        {
            var ___ret = __GetInstance(__instance).PreferredSize();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(BSize.__Internal*) __return = *(BSize.__Internal*) ___ret.__Instance;
        }

        /// <summary>
        /// Same shape as the size hooks, copying a BAlignment layout struct instead of a BSize.
        /// </summary>
        private static void _LayoutAlignmentDelegateHook(IntPtr __return, IntPtr __instance)
        {
            var ___ret = __GetInstance(__instance).LayoutAlignment();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(BAlignment.__Internal*) __return = *(BAlignment.__Internal*) ___ret.__Instance;
        }

        private static bool _HasHeightForWidthDelegateHook(IntPtr __instance)
        {
            return __GetInstance(__instance).HasHeightForWidth();
        }

        private static void _SetLayoutDelegateHook(IntPtr __instance, IntPtr layout)
        {
            var __target = __GetInstance(__instance);
            var __layout = BLayout.__GetOrCreateInstance(layout, false, skipVTables: false);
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
        /// _tip is the address of a native pointer variable: it is dereferenced once to get the
        /// tooltip address, or left Zero when _tip itself is Zero. The point arrives by value and
        /// is wrapped through __CreateInstance.
        /// </summary>
        private static bool _GetToolTipAtDelegateHook(IntPtr __instance, BPoint.__Internal point, IntPtr _tip)
        {
            var __target = __GetInstance(__instance);
            var __tipPointer = _tip == IntPtr.Zero ? IntPtr.Zero : new IntPtr(*(void**) _tip);
            var __tip = BToolTip.__GetOrCreateInstance(__tipPointer, false, skipVTables: false);
            return __target.GetToolTipAt(BPoint.__CreateInstance(point), __tip);
        }

        private static void _LayoutChangedDelegateHook(IntPtr __instance)
        {
            __GetInstance(__instance).LayoutChanged();
        }

        /// <summary>
        /// On first read with no tables yet, it captures the pointer at offset 0 of the instance,
        /// the vtable installed at that moment; read before SetupVTables runs, that is the native
        /// table. The setter lets SetupVTables swap in the loader's shared value.
        /// </summary>
        internal override global::CppSharp.Runtime.VTables __VTables {
            get {
                unsafe
                {
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new global::System.IntPtr[] { new global::System.IntPtr(*(void**) (__Instance + 0)) };
                    return __vtables;
                }
            }

            set => __vtables = value;
        }

        /// <summary>
        /// Replaces tables only while __VTables reports IsTransient. The loader overwrites the
        /// instance's offset-0 pointer and returns the shared VTables, which is stored here.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = global::Fentato.Interface.BDragger.VTableLoader.SetupVTables(__Instance, destructorOnly);
        }
        
        /// <summary>
        /// ref *pointer binds the parameters to native float memory, so writes in the override land
        /// directly in the native caller's variables with no copy back.
        /// </summary>
        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BDragger.__GetInstance(__instance);
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        /// <summary>
        /// width arrives by value; min, max and preferred alias native floats the same way as in
        /// the preferred-size hook.
        /// </summary>
        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BDragger.__GetInstance(__instance);
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// mode refers to native memory, so the override can change the drawing mode the native
        /// caller sees. A null bitmap goes back as Zero.
        /// </summary>
        private static unsafe global::System.IntPtr _DragBitmapDelegateHook(global::System.IntPtr __instance, global::System.IntPtr offset, global::Fentato.Interface.DrawingMode* mode)
        {
            var __target = BDragger.__GetInstance(__instance);
            var __ret = __target.DragBitmap(global::Fentato.Interface.BPoint.__GetOrCreateInstance(offset, false, false), ref *mode);
            return ReferenceEquals(__ret, null) ? global::System.IntPtr.Zero : __ret.__Instance;
        }

        /// <summary>
        /// Holds the replacement tables shared by every BDragger instance. Each replaced entry is a
        /// function pointer to a static hook, and the hook tells instances apart by the address it
        /// receives (second argument for struct returns, first otherwise).
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// volatile so the unlocked check in SetupVTables sees the value set only after the
            /// tables are filled.
            /// </summary>
            private static volatile bool initialized;
            /// <summary>
            /// One table each, built once and then written into the offset-0 slot of every instance
            /// that goes through SetupVTables.
            /// </summary>
            private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
            private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
            /// <summary>
            /// 56 function pointers, filled in the static constructor in the same order as the
            /// delegate fields: index 0 is the destructor hook and index 55 the DragBitmap hook.
            /// </summary>
            private static readonly System.IntPtr[] Thunks = new System.IntPtr[56];
            private static global::CppSharp.Runtime.VTables VTables;
            /// <summary>
            /// Handed to CloneTable with each clone and kept in a static list for as long as the
            /// loader's tables exist.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Runs once, before the first SetupVTables call. Each delegate field starts null, so
            /// += just stores its hook and the field holds exactly one delegate; the function
            /// pointers are taken only after all fields are set.
            /// </summary>
            static VTableLoader()
            {
                global::Fentato.Interface.BDragger._dtorDelegateInstance += _dtorDelegateHook;
                global::Fentato.Interface.BDragger._ArchiveDelegateInstance += _ArchiveDelegateHook;
                global::Fentato.Interface.BDragger._PerformDelegateInstance += _PerformDelegateHook;
                global::Fentato.Interface.BDragger._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                global::Fentato.Interface.BDragger._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                global::Fentato.Interface.BDragger._MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
                global::Fentato.Interface.BDragger._SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
                global::Fentato.Interface.BDragger._AddFilterDelegateInstance += _AddFilterDelegateHook;
                global::Fentato.Interface.BDragger._RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
                global::Fentato.Interface.BDragger._SetFilterListDelegateInstance += _SetFilterListDelegateHook;
                global::Fentato.Interface.BDragger._ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
                global::Fentato.Interface.BDragger._GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
                global::Fentato.Interface.BDragger._SendNoticesDelegateInstance += _SendNoticesDelegateHook;
                global::Fentato.Interface.BDragger._AttachedToWindowDelegateInstance += _AttachedToWindowDelegateHook;
                global::Fentato.Interface.BDragger._AllAttachedDelegateInstance += _AllAttachedDelegateHook;
                global::Fentato.Interface.BDragger._DetachedFromWindowDelegateInstance += _DetachedFromWindowDelegateHook;
                global::Fentato.Interface.BDragger._AllDetachedDelegateInstance += _AllDetachedDelegateHook;
                global::Fentato.Interface.BDragger._DrawDelegateInstance += _DrawDelegateHook;
                global::Fentato.Interface.BDragger._MouseDownDelegateInstance += _MouseDownDelegateHook;
                global::Fentato.Interface.BDragger._MouseUpDelegateInstance += _MouseUpDelegateHook;
                global::Fentato.Interface.BDragger._MouseMovedDelegateInstance += _MouseMovedDelegateHook;
                global::Fentato.Interface.BDragger._WindowActivatedDelegateInstance += _WindowActivatedDelegateHook;
                global::Fentato.Interface.BDragger._KeyDownDelegateInstance += _KeyDownDelegateHook;
                global::Fentato.Interface.BDragger._KeyUpDelegateInstance += _KeyUpDelegateHook;
                global::Fentato.Interface.BDragger._PulseDelegateInstance += _PulseDelegateHook;
                global::Fentato.Interface.BDragger._FrameMovedDelegateInstance += _FrameMovedDelegateHook;
                global::Fentato.Interface.BDragger._FrameResizedDelegateInstance += _FrameResizedDelegateHook;
                global::Fentato.Interface.BDragger._TargetedByScrollViewDelegateInstance += _TargetedByScrollViewDelegateHook;
                global::Fentato.Interface.BDragger._ConstrainClippingRegionDelegateInstance += _ConstrainClippingRegionDelegateHook;
                global::Fentato.Interface.BDragger._SetDrawingModeDelegateInstance += _SetDrawingModeDelegateHook;
                global::Fentato.Interface.BDragger._SetPenSizeDelegateInstance += _SetPenSizeDelegateHook;
                global::Fentato.Interface.BDragger._SetViewColorDelegateInstance += _SetViewColorDelegateHook;
                global::Fentato.Interface.BDragger._SetHighColorDelegateInstance += _SetHighColorDelegateHook;
                global::Fentato.Interface.BDragger._SetLowColorDelegateInstance += _SetLowColorDelegateHook;
                global::Fentato.Interface.BDragger._SetFontDelegateInstance += _SetFontDelegateHook;
                global::Fentato.Interface.BDragger._SetFlagsDelegateInstance += _SetFlagsDelegateHook;
                global::Fentato.Interface.BDragger._SetResizingModeDelegateInstance += _SetResizingModeDelegateHook;
                global::Fentato.Interface.BDragger._ScrollTo_1DelegateInstance += _ScrollTo_1DelegateHook;
                global::Fentato.Interface.BDragger._MakeFocusDelegateInstance += _MakeFocusDelegateHook;
                global::Fentato.Interface.BDragger._ShowDelegateInstance += _ShowDelegateHook;
                global::Fentato.Interface.BDragger._HideDelegateInstance += _HideDelegateHook;
                global::Fentato.Interface.BDragger._GetPreferredSizeDelegateInstance += _GetPreferredSizeDelegateHook;
                global::Fentato.Interface.BDragger._ResizeToPreferredDelegateInstance += _ResizeToPreferredDelegateHook;
                global::Fentato.Interface.BDragger._DrawAfterChildrenDelegateInstance += _DrawAfterChildrenDelegateHook;
                global::Fentato.Interface.BDragger._MinSizeDelegateInstance += _MinSizeDelegateHook;
                global::Fentato.Interface.BDragger._MaxSizeDelegateInstance += _MaxSizeDelegateHook;
                global::Fentato.Interface.BDragger._PreferredSizeDelegateInstance += _PreferredSizeDelegateHook;
                global::Fentato.Interface.BDragger._LayoutAlignmentDelegateInstance += _LayoutAlignmentDelegateHook;
                global::Fentato.Interface.BDragger._HasHeightForWidthDelegateInstance += _HasHeightForWidthDelegateHook;
                global::Fentato.Interface.BDragger._GetHeightForWidthDelegateInstance += _GetHeightForWidthDelegateHook;
                global::Fentato.Interface.BDragger._SetLayoutDelegateInstance += _SetLayoutDelegateHook;
                global::Fentato.Interface.BDragger._LayoutInvalidatedDelegateInstance += _LayoutInvalidatedDelegateHook;
                global::Fentato.Interface.BDragger._DoLayoutDelegateInstance += _DoLayoutDelegateHook;
                global::Fentato.Interface.BDragger._GetToolTipAtDelegateInstance += _GetToolTipAtDelegateHook;
                global::Fentato.Interface.BDragger._LayoutChangedDelegateInstance += _LayoutChangedDelegateHook;
                global::Fentato.Interface.BDragger._DragBitmapDelegateInstance += _DragBitmapDelegateHook;
                // GetFunctionPointerForDelegate gives a native-callable entry point for each
                // stored delegate; the pointer stays valid only while its delegate is alive, which
                // the static fields ensure.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._MessageReceivedDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._SetNextHandlerDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._AddFilterDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._RemoveFilterDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._SetFilterListDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._ResolveSpecifierDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._GetSupportedSuitesDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._SendNoticesDelegateInstance);
                Thunks[13] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._AttachedToWindowDelegateInstance);
                Thunks[14] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._AllAttachedDelegateInstance);
                Thunks[15] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._DetachedFromWindowDelegateInstance);
                Thunks[16] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._AllDetachedDelegateInstance);
                Thunks[17] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._DrawDelegateInstance);
                Thunks[18] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._MouseDownDelegateInstance);
                Thunks[19] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._MouseUpDelegateInstance);
                Thunks[20] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._MouseMovedDelegateInstance);
                Thunks[21] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._WindowActivatedDelegateInstance);
                Thunks[22] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._KeyDownDelegateInstance);
                Thunks[23] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._KeyUpDelegateInstance);
                Thunks[24] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._PulseDelegateInstance);
                Thunks[25] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._FrameMovedDelegateInstance);
                Thunks[26] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._FrameResizedDelegateInstance);
                Thunks[27] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._TargetedByScrollViewDelegateInstance);
                Thunks[28] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._ConstrainClippingRegionDelegateInstance);
                Thunks[29] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._SetDrawingModeDelegateInstance);
                Thunks[30] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._SetPenSizeDelegateInstance);
                Thunks[31] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._SetViewColorDelegateInstance);
                Thunks[32] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._SetHighColorDelegateInstance);
                Thunks[33] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._SetLowColorDelegateInstance);
                Thunks[34] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._SetFontDelegateInstance);
                Thunks[35] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._SetFlagsDelegateInstance);
                Thunks[36] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._SetResizingModeDelegateInstance);
                Thunks[37] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._ScrollTo_1DelegateInstance);
                Thunks[38] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._MakeFocusDelegateInstance);
                Thunks[39] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._ShowDelegateInstance);
                Thunks[40] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._HideDelegateInstance);
                Thunks[41] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._GetPreferredSizeDelegateInstance);
                Thunks[42] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._ResizeToPreferredDelegateInstance);
                Thunks[43] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._DrawAfterChildrenDelegateInstance);
                Thunks[44] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._MinSizeDelegateInstance);
                Thunks[45] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._MaxSizeDelegateInstance);
                Thunks[46] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._PreferredSizeDelegateInstance);
                Thunks[47] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._LayoutAlignmentDelegateInstance);
                Thunks[48] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._HasHeightForWidthDelegateInstance);
                Thunks[49] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._GetHeightForWidthDelegateInstance);
                Thunks[50] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._SetLayoutDelegateInstance);
                Thunks[51] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._LayoutInvalidatedDelegateInstance);
                Thunks[52] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._DoLayoutDelegateInstance);
                Thunks[53] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._GetToolTipAtDelegateInstance);
                Thunks[54] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._LayoutChangedDelegateInstance);
                Thunks[55] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BDragger._DragBitmapDelegateInstance);
            }
            
            public static global::CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                unsafe
                {
                    if (!initialized)
                    {
                        // Double-checked initialization: the volatile flag is tested once without
                        // the lock and again inside it, so the shared tables are built exactly
                        // once even when several instances are constructed on different threads at
                        // the same time. The flag is set only after the tables are filled.
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // Captured from the first instance to reach this point; every
                                // later instance gets the same VTables back.
                                VTables.Tables = new System.IntPtr[] { new global::System.IntPtr(*(void**) (instance + 0)) };
                                VTables.Methods = new global::System.Delegate[1][];
                                // The destructor-only table: a clone with the count 70, the same
                                // count used for VTables.Methods, where only slot 1 is replaced by
                                // the destructor thunk.
                                ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 70, 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                // A separate clone for the full table, so filling it leaves the
                                // destructor-only table untouched. Thunks map to slots with gaps:
                                // Thunks[0..4] go to slots 1 to 5, Thunks[5..12] to 7 to 14,
                                // Thunks[13..54] to 18 to 59 and Thunks[55] to 64. Slots 0, 6, 15
                                // to 17, 60 to 63 and 65 onward keep what CloneTable put there;
                                // for example Thunks[13], the AttachedToWindow hook, lands in slot
                                // 18.
                                ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 70, 2);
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
                                // An array of 70 delegate entries for table 0, left empty here.
                                VTables.Methods[0] = new global::System.Delegate[70];
                                initialized = true;
                            }
                        }
                    }
                    // Every call, first or not, writes the chosen shared table into the instance's
                    // first field, the vptr_BArchivable position in __Internal; the returned
                    // VTables is the same object for all instances.
                    if (destructorOnly)
                        *((void**) (instance + 0)) = ManagedVTablesDtorOnly[0];
                    else
                        *((void**) (instance + 0)) = ManagedVTables[0];
                    return VTables;
                }
            }
        }
    }
}
