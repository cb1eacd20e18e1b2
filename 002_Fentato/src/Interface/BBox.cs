/*
 * Wraps a native BBox object for managed code and lets managed subclasses receive its virtual
 * calls. Each public constructor allocates a 320-byte block shaped by __Internal, records the
 * block-to-object mapping in BArchivable's table, runs a native constructor on that block through
 * P/Invoke, and then points the object's first field at a managed copy of its method table.
 * VTableLoader builds those copies once and shares them across instances. Both copies route the
 * destructor slot to a hook; the full copy, which the public constructors choose when the runtime
 * type is a subclass, also routes 55 more slots to static hooks. Each hook finds the managed
 * object by its pointer and calls the matching virtual method. Dispose reverses this: it drops the
 * mapping, restores the recorded native table pointer, optionally runs the native destructor, and
 * frees the block when this wrapper owns it.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public unsafe partial class BBox : BView, System.IDisposable
    {
        /// <summary>
        /// Mirrors the native object's memory layout. Size fixes the struct at 320 bytes, and that
        /// is exactly what every owning constructor allocates with sizeof(BBox.__Internal). Native
        /// code reads and writes this block directly, so field order, types and padding must match
        /// the native side exactly. Adding, removing or reordering a field would shift every later
        /// offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 320)]
        public struct __Internal
        {
            /// <summary>
            /// Offset 0 holds the method-table pointer that __VTables reads and that
            /// VTableLoader.SetupVTables and Dispose overwrite, so it must stay the first field.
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
            /// Fixed buffers reserve their space inline, so their lengths are part of the layout
            /// and cannot change without moving every field after them.
            /// </summary>
            internal fixed uint _reserved1[3];
            internal int _unused_int1;
            internal uint fFlags;
            /// <summary>
            /// BPoint's and BRect's __Internal structs are embedded by value, so their sizes count
            /// toward every offset that follows.
            /// </summary>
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
            internal global::System.IntPtr fLabel;
            internal Fentato.Interface.BRect.__Internal fBounds1;
            /// <summary>
            /// The enum is stored inline, so its underlying size is part of this layout too.
            /// </summary>
            internal Fentato.Interface.BorderStyle fStyle;
            internal global::System.IntPtr fLabelView;
            internal global::System.IntPtr fLayoutData1;

            /// <summary>
            /// Native constructor run on memory the caller has already allocated: __instance is the
            /// AllocHGlobal block, frame is the address of a BRect's native storage, and name is
            /// converted by UTF8Marshaller. Every import binds by exact symbol name with Cdecl, so
            /// a native signature change only shows up when that import is first called.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN4BBoxC2E5BRectPKcjj12border_style")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string name,
            uint resizingMode, uint flags, Fentato.Interface.BorderStyle border);

            /// <summary>
            /// Constructor variant without a frame. child is a raw native view pointer, and the
            /// caller passes IntPtr.Zero when the managed child is null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN4BBoxC2EPKcj12border_styleP5BView")]
            internal static extern void ctor(global::System.IntPtr __instance,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string name,
            uint flags, Fentato.Interface.BorderStyle border, global::System.IntPtr child);

            /// <summary>
            /// Constructor variant that takes only a border style and a child pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN4BBoxC2E12border_styleP5BView")]
            internal static extern void ctor(global::System.IntPtr __instance, Fentato.Interface.BorderStyle border,
            global::System.IntPtr child);

            /// <summary>
            /// Constructor that rebuilds the object from an archive message pointer; the managed
            /// side passes IntPtr.Zero for a null archive.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN4BBoxC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

            /// <summary>
            /// Static native factory returning a raw object pointer, which the managed Instantiate
            /// below wraps as a BArchivable.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN4BBox11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

            /// <summary>
            /// Border, TopBorderOffset, InnerFrame, Label and LabelView are called directly by
            /// symbol rather than through the method table, so no managed override ever takes part
            /// in them.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK4BBox6BorderEv")]
            internal static extern Fentato.Interface.BorderStyle Border(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN4BBox15TopBorderOffsetEv")]
            internal static extern float TopBorderOffset(global::System.IntPtr __instance);

            /// <summary>
            /// Returns a BRect through a hidden buffer. The first argument is the address where
            /// native code writes the rectangle, and the object pointer comes second.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN4BBox10InnerFrameEv")]
            internal static extern void InnerFrame(global::System.IntPtr @return, global::System.IntPtr __instance);

            /// <summary>
            /// The two SetLabel imports share a name. The string form returns nothing, while the
            /// view form returns an int result.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN4BBox8SetLabelEPKc")]
            internal static extern void SetLabel(global::System.IntPtr __instance,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZN4BBox8SetLabelEP5BView")]
            internal static extern int SetLabel(global::System.IntPtr __instance, global::System.IntPtr viewLabel);

            /// <summary>
            /// Returns a pointer to native UTF-8 text, which Label() decodes.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK4BBox5LabelEv")]
            internal static extern global::System.IntPtr Label(global::System.IntPtr __instance);

            /// <summary>
            /// Returns a raw view pointer, which LabelView() maps to a managed wrapper.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
            EntryPoint="_ZNK4BBox9LabelViewEv")]
            internal static extern global::System.IntPtr LabelView(global::System.IntPtr __instance);
        }

        /// <summary>
        /// These static fields hold each hook delegate for as long as the class is loaded.
        /// Marshal.GetFunctionPointerForDelegate requires the delegate to stay reachable for its
        /// function pointer to remain callable from the native tables. VTableLoader's static
        /// constructor fills every one of them.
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

        /// <summary>
        /// The ResolveSpecifier hook takes its property name as UTF-8 text and returns a native
        /// handler pointer.
        /// </summary>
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

        /// <summary>
        /// The preferred-size hook receives raw float pointers, which its hook turns into refs.
        /// </summary>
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

        /// <summary>
        /// The tooltip hook takes the point as a by-value struct and the tooltip as the address of
        /// a pointer.
        /// </summary>
        private static Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _LayoutChangedDelegateInstance;

        /// <summary>
        /// This delegate is for the one method this class adds to the table, SetBorder;
        /// VTableLoader places it in slot 64.
        /// </summary>
        private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_border_style _SetBorderDelegateInstance;

        /// <summary>
        /// Wraps an existing native pointer without taking ownership and without recording a
        /// mapping; a zero pointer gives null. Unless skipVTables is set, the protected constructor
        /// may install the destructor-only table on that borrowed object.
        /// </summary>
        internal static new BBox __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BBox(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// If a managed object is already mapped to the pointer, it is returned, so repeated
        /// lookups of one native object give the same wrapper. Otherwise a new non-owning wrapper
        /// is built and recorded only when saveInstance is true. The cast throws
        /// InvalidCastException if the mapped object is a BArchivable but not a BBox.
        /// </summary>
        internal static BBox __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            Fentato.Support.BArchivable __result0;
            if (Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                return (BBox) __result0;
            var result = Fentato.Interface.BBox.__CreateInstance(native, skipVTables);
            if (saveInstance)
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Every hook starts here. An unmapped pointer throws, so native calls can only land on
        /// objects whose pointer was recorded. For an owning wrapper it calls SetupVTables, which
        /// does real work only while __VTables is transient.
        /// </summary>
        internal static new BBox __GetInstance(global::System.IntPtr native)
        {
            Fentato.Support.BArchivable __result0;
            if (!Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                throw new global::System.Exception("No managed instance was found");
            var __result1 = (BBox) __result0;
            if (__result1.__ownsNativeInstance)
                __result1.SetupVTables();
            return __result1;
        }

        /// <summary>
        /// Builds an owning wrapper around a heap copy of a struct value; the private constructor
        /// below does the work.
        /// </summary>
        internal new static BBox __CreateInstance(BBox.__Internal native, bool skipVTables = false)
        {
            return new BBox(native, skipVTables);
        }

        /// <summary>
        /// Allocates sizeof(BBox.__Internal) bytes of unmanaged memory and copies the struct into
        /// it bitwise. Pointer fields in the copy therefore refer to the same native targets as the
        /// source. The caller must free the block.
        /// </summary>
        private static void* __CopyValue(BBox.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(BBox.__Internal));
            *(BBox.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Takes ownership of the copy, so Dispose frees it, and records the copy's address so
        /// hooks and __GetInstance can find this wrapper.
        /// </summary>
        private BBox(BBox.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Every constructor goes through here. With a null pointer it does nothing, which lets the
        /// public constructors allocate and construct the native object themselves before any table
        /// is installed. With a real pointer it installs the destructor-only table unless
        /// skipVTables is set.
        /// </summary>
        protected BBox(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Allocates the native block, records the mapping, runs the native constructor with the
        /// frame rectangle, and then installs a managed table. The default flags 738197504 and
        /// FancyBorder pass straight through to native code.
        /// </summary>
        public BBox(Fentato.Interface.BRect frame, string name, uint resizingMode, uint flags = 738197504,
            Fentato.Interface.BorderStyle border = Fentato.Interface.BorderStyle.FancyBorder)
            : this((void*) null, false)
        {
            // The null check runs before AllocHGlobal, so a null frame throws without leaving
            // unmanaged memory behind.
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            // Only the address of the rectangle's existing native storage is passed; no managed
            // copy of the BRect is made.
            var __arg0 = frame.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(BBox.__Internal));
            __ownsNativeInstance = true;
            // The mapping is recorded before the native constructor runs. From this point, any
            // lookup of the pointer through __GetInstance finds this object.
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance, __arg0, name, resizingMode, flags, border);
            // An object whose runtime type is exactly Fentato.Interface.BBox gets only the
            // destructor hook. A subclass gets the full table, so native calls to overridable
            // methods reach its overrides. For example, for a class MyBox : BBox, FullName differs
            // from the literal, so destructorOnly is false.
            SetupVTables(this.GetType().FullName == "Fentato.Interface.BBox");
        }

        public BBox(string name, uint flags = 738197504, Fentato.Interface.BorderStyle border = Fentato.Interface.BorderStyle.FancyBorder,
            Fentato.Interface.BView child = null)
            : this((void*) null, false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BBox.__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // A null child becomes IntPtr.Zero; otherwise the child's own native pointer is passed
            // as it is.
            var __arg2 = ReferenceEquals(child, null) ? global::System.IntPtr.Zero : child.__Instance;
            __Internal.ctor(__Instance, name, flags, border, __arg2);
            SetupVTables(this.GetType().FullName == "Fentato.Interface.BBox");
        }

        /// <summary>
        /// Same allocation, mapping and table steps as above, with only a border style and a child,
        /// which may be null.
        /// </summary>
        public BBox(Fentato.Interface.BorderStyle border, Fentato.Interface.BView child)
            : this((void*) null, false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BBox.__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg1 = ReferenceEquals(child, null) ? global::System.IntPtr.Zero : child.__Instance;
            __Internal.ctor(__Instance, border, __arg1);
            SetupVTables(this.GetType().FullName == "Fentato.Interface.BBox");
        }

        /// <summary>
        /// Rebuilds a box from an archive message. A null archive reaches the native constructor as
        /// IntPtr.Zero.
        /// </summary>
        public BBox(Fentato.App.BMessage archive)
            : this((void*) null, false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BBox.__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
            __Internal.ctor(__Instance, __arg0);
            SetupVTables(this.GetType().FullName == "Fentato.Interface.BBox");
        }

        /// <summary>
        /// Chains to the frame constructor with resizing mode 4626, the same default flags and
        /// FancyBorder; name defaults to null.
        /// </summary>
        public BBox(Fentato.Interface.BRect frame, string name = default(string))
            : this(frame, name, 4626, 738197504, Fentato.Interface.BorderStyle.FancyBorder)
        {
        }

        /// <summary>
        /// The finalizer runs the native destructor only when this wrapper owns the block. A
        /// wrapper around a borrowed pointer only drops its mapping and restores the table pointer.
        /// </summary>
        ~BBox()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Tears the object down in a fixed order. The mapping is removed and the recorded table
        /// pointer is restored first, then the native destructor may run, then owned memory is
        /// freed, and finally the pointer is cleared.
        /// </summary>
        protected override internal void Dispose(bool disposing, bool callNativeDtor)
        {
            // A second Dispose, or one after the destructor hook has already disposed the object,
            // returns here.
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<Fentato.Support.BArchivable> __dummy;
            // Removes the mapping first, so hooks can no longer resolve this pointer. The next
            // statement writes Tables[0] from __VTables back to offset 0, so the object stops
            // pointing at a shared managed copy before its destructor is called.
            Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out __dummy);
            *(global::System.IntPtr*) (__Instance + 0) = __VTables.Tables[0];
            // Calls slot 0 of the recorded table with this pointer. The destructor hook always
            // reaches here with callNativeDtor true; the finalizer does so only for owned blocks.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Clearing the pointer makes any later Dispose return at the first check.
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Adds nothing to the BView behavior. The Archive hook calls this virtual method, so a
        /// subclass override takes its place.
        /// </summary>
        public override int Archive(Fentato.App.BMessage archive, bool deep = true)
        {
            return base.Archive(archive, deep);
        }

        /// <summary>
        /// Virtual so subclasses can override it. The call reads slot 64 of the table recorded in
        /// __VTables, which for loader-set objects was captured before patching, so it reaches the
        /// native implementation. It does not reach the managed copy, where slot 64 holds
        /// _SetBorderDelegateHook; calling that slot would come straight back into this method.
        /// </summary>
        public virtual void SetBorder(Fentato.Interface.BorderStyle border)
        {
            __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_border_style>(0, 64, 0)(__Instance, border);
        }

        /// <summary>
        /// A plain native read of the current style.
        /// </summary>
        public Fentato.Interface.BorderStyle Border()
        {
            var __ret = BBox.__Internal.Border(__Instance);
            return __ret;
        }

        /// <summary>
        /// Returns the native float as it is.
        /// </summary>
        public float TopBorderOffset()
        {
            var __ret = BBox.__Internal.TopBorderOffset(__Instance);
            return __ret;
        }

        /// <summary>
        /// Native code writes the rectangle into a stack-allocated struct through its address. The
        /// filled struct is then handed by value to BRect.__CreateInstance to build the managed
        /// result.
        /// </summary>
        public Fentato.Interface.BRect InnerFrame()
        {
            var __ret = new Fentato.Interface.BRect.__Internal();
            BBox.__Internal.InnerFrame(new IntPtr(&__ret), __Instance);
            return Fentato.Interface.BRect.__CreateInstance(__ret);
        }

        /// <summary>
        /// Passes the text through UTF8Marshaller to the native setter; no result comes back.
        /// </summary>
        public void SetLabel(string @string)
        {
            BBox.__Internal.SetLabel(__Instance, @string);
        }

        /// <summary>
        /// Passes the view's native pointer, or IntPtr.Zero for null, and returns the native int
        /// result unchanged.
        /// </summary>
        public int SetLabel(Fentato.Interface.BView viewLabel)
        {
            var __arg0 = ReferenceEquals(viewLabel, null) ? global::System.IntPtr.Zero : viewLabel.__Instance;
            var __ret = BBox.__Internal.SetLabel(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// Decodes the returned pointer as UTF-8 into a new managed string; the native buffer is
        /// not touched.
        /// </summary>
        public string Label()
        {
            var __ret = BBox.__Internal.Label(__Instance);
            var __result0 = CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
            return __result0;
        }

        public Fentato.Interface.BView LabelView()
        {
            var __ret = BBox.__Internal.LabelView(__Instance);
            // With saveInstance set, a view already mapped on the managed side comes back as the
            // same object, and a new wrapper is kept for later lookups.
            var __result0 = Fentato.Interface.BView.__GetOrCreateInstance(__ret, saveInstance: true);
            return __result0;
        }

        /// <summary>
        /// Draw and the overrides after it only call the BView versions. The hooks call these
        /// methods virtually, so a subclass override replaces them once the full table is
        /// installed.
        /// </summary>
        public override void Draw(Fentato.Interface.BRect updateRect)
        {
            base.Draw(updateRect);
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

        public override void FrameResized(float width, float height)
        {
            base.FrameResized(width, height);
        }

        public override void MessageReceived(Fentato.App.BMessage message)
        {
            base.MessageReceived(message);
        }

        public override void MouseDown(Fentato.Interface.BPoint point)
        {
            base.MouseDown(point);
        }

        public override void MouseUp(Fentato.Interface.BPoint point)
        {
            base.MouseUp(point);
        }

        public override void WindowActivated(bool active)
        {
            base.WindowActivated(active);
        }

        public override void MouseMoved(Fentato.Interface.BPoint point, uint transit, Fentato.App.BMessage dragMessage)
        {
            base.MouseMoved(point, transit, dragMessage);
        }

        public override void FrameMoved(Fentato.Interface.BPoint newLocation)
        {
            base.FrameMoved(newLocation);
        }

        public override Fentato.App.BHandler ResolveSpecifier(Fentato.App.BMessage message, int index,
            Fentato.App.BMessage specifier, int what, string property)
        {
            return base.ResolveSpecifier(message, index, specifier, what, property);
        }

        public override void ResizeToPreferred()
        {
            base.ResizeToPreferred();
        }

        /// <summary>
        /// The sizes are in-out. Whatever the base writes through the refs is what the caller sees,
        /// including native code that arrives through _GetPreferredSizeDelegateHook.
        /// </summary>
        public override void GetPreferredSize(ref float _width, ref float _height)
        {
            base.GetPreferredSize(ref _width, ref _height);
        }

        public override void MakeFocus(bool focused = true)
        {
            base.MakeFocus(focused);
        }

        public override int GetSupportedSuites(Fentato.App.BMessage message)
        {
            return base.GetSupportedSuites(message);
        }

        /// <summary>
        /// The raw pointer argument is passed on untouched; its meaning depends on d.
        /// </summary>
        public override int Perform(uint d, global::System.IntPtr arg)
        {
            return base.Perform(d, arg);
        }

        /// <summary>
        /// When reached from a hook, MinSize, MaxSize, PreferredSize and LayoutAlignment must not
        /// return null. Their hooks copy the result into a native return buffer and throw on null.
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

        public override Fentato.Interface.BAlignment LayoutAlignment()
        {
            return base.LayoutAlignment();
        }

        protected override void LayoutInvalidated(bool descendants = false)
        {
            base.LayoutInvalidated(descendants);
        }

        public override void DoLayout()
        {
            base.DoLayout();
        }

        /// <summary>
        /// Each implicit conversion constructs a new native box owned by its wrapper. Using a
        /// BRect, string or BMessage where a BBox is expected therefore allocates unmanaged memory
        /// that Dispose or the finalizer must release.
        /// </summary>
        public static implicit operator BBox(Fentato.Interface.BRect frame)
        {
            return new Fentato.Interface.BBox(frame);
        }

        /// <summary>
        /// A string converts through the name constructor with its defaults: the default flags,
        /// FancyBorder and no child.
        /// </summary>
        public static implicit operator BBox(string name)
        {
            return new Fentato.Interface.BBox(name);
        }

        public static implicit operator BBox(Fentato.App.BMessage archive)
        {
            return new Fentato.Interface.BBox(archive);
        }

        /// <summary>
        /// Hides the inherited Instantiate. The native factory builds the object from the archive,
        /// and the result is wrapped as a BArchivable, so callers must cast it to BBox themselves.
        /// </summary>
        public new static Fentato.Support.BArchivable Instantiate(Fentato.App.BMessage archive)
        {
            var __ret = Fentato.Interface.BBox.__Internal.Instantiate(ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance);
            // saveInstance true records the wrapper, so later lookups of the same pointer return
            // this object.
            var __result0 = Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, saveInstance: true);
            return __result0;
        }

        /// <summary>
        /// Native destruction reaches this hook through slot 1 of either managed table.
        /// Dispose(true, true) unmaps the object, restores the recorded table, calls the native
        /// destructor through it, and frees the block if owned.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).Dispose(true, true);
        }

        /// <summary>
        /// The pointer-taking hooks share one pattern. Each finds the target by its native pointer
        /// and wraps each pointer argument with saveInstance false and skipVTables true. Those
        /// argument wrappers are neither recorded nor allowed to patch the argument objects'
        /// tables. The hook then calls the virtual method and hands any result back to native code.
        /// </summary>
        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
        {
            var __target = __GetInstance(__instance);
            var __marshalArchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.Archive(__marshalArchive, deep);
            return __ret;
        }

        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.Perform(d, arg);
            return __ret;
        }

        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __marshalArchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllUnarchived(__marshalArchive);
            return __ret;
        }

        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __marshalArchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllArchived(__marshalArchive);
            return __ret;
        }

        private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var __target = __GetInstance(__instance);
            var __marshalMessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            __target.MessageReceived(__marshalMessage);
        }

        private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            var __target = __GetInstance(__instance);
            var __marshalHandler = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            __target.SetNextHandler(__marshalHandler);
        }

        private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __marshalFilter = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            __target.AddFilter(__marshalFilter);
        }

        /// <summary>
        /// The override's bool goes back to native code as the hook's return value.
        /// </summary>
        private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __marshalFilter = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            var __ret = __target.RemoveFilter(__marshalFilter);
            return __ret;
        }

        private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
        {
            var __target = __GetInstance(__instance);
            var __marshalFilters = Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
            __target.SetFilterList(__marshalFilters);
        }

        /// <summary>
        /// property arrives as native UTF-8 text and is converted to a managed string before the
        /// override runs.
        /// </summary>
        private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index,
            global::System.IntPtr specifier, int what,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string property)
        {
            var __target = __GetInstance(__instance);
            var __marshalMessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var __marshalSpecifier = Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
            var __ret = __target.ResolveSpecifier(__marshalMessage, index, __marshalSpecifier, what, property);
            // A null handler goes back to native code as a zero pointer; otherwise the handler's
            // own native address is returned.
            if (ReferenceEquals(__ret, null))
                return global::System.IntPtr.Zero;
            return __ret.__Instance;
        }

        private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var __target = __GetInstance(__instance);
            var __marshalMessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var __ret = __target.GetSupportedSuites(__marshalMessage);
            return __ret;
        }

        private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
        {
            var __target = __GetInstance(__instance);
            var __marshalNotice = Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
            __target.SendNotices(what, __marshalNotice);
        }

        private static void _AttachedToWindowDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).AttachedToWindow();
        }

        private static void _AllAttachedDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).AllAttached();
        }

        private static void _DetachedFromWindowDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).DetachedFromWindow();
        }

        private static void _AllDetachedDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).AllDetached();
        }

        private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var __target = __GetInstance(__instance);
            // BRect, BPoint, BFont and BLayout arguments use a one-argument __GetOrCreateInstance,
            // so that method's defaults apply instead of the explicit false, true used for
            // messages, handlers and filters.
            var __marshalupdateRect = Fentato.Interface.BRect.__GetOrCreateInstance(updateRect);
            __target.Draw(__marshalupdateRect);
        }

        private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr point)
        {
            var __target = __GetInstance(__instance);
            var __marshalpoint = Fentato.Interface.BPoint.__GetOrCreateInstance(point);
            __target.MouseDown(__marshalpoint);
        }

        private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr point)
        {
            var __target = __GetInstance(__instance);
            var __marshalpoint = Fentato.Interface.BPoint.__GetOrCreateInstance(point);
            __target.MouseUp(__marshalpoint);
        }

        private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr point, uint transit,
            global::System.IntPtr dragMessage)
        {
            var __target = __GetInstance(__instance);
            var __marshalpoint = Fentato.Interface.BPoint.__GetOrCreateInstance(point);
            var __marshaldragMessage = Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, true);
            __target.MouseMoved(__marshalpoint, transit, __marshaldragMessage);
        }

        private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool active)
        {
            var __target = __GetInstance(__instance);
            __target.WindowActivated(active);
        }

        /// <summary>
        /// numBytes is the native count and is passed on as received; it is not recomputed from the
        /// decoded string.
        /// </summary>
        private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler,
            MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            var __target = __GetInstance(__instance);
            __target.KeyDown(bytes, numBytes);
        }

        private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler,
            MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            var __target = __GetInstance(__instance);
            __target.KeyUp(bytes, numBytes);
        }

        private static void _PulseDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).Pulse();
        }

        private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newLocation)
        {
            var __target = __GetInstance(__instance);
            var __marshalnewLocation = Fentato.Interface.BPoint.__GetOrCreateInstance(newLocation);
            __target.FrameMoved(__marshalnewLocation);
        }

        private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float width, float height)
        {
            var __target = __GetInstance(__instance);
            __target.FrameResized(width, height);
        }

        private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr scrollView)
        {
            var __target = __GetInstance(__instance);
            var __marshalscrollView = Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, true);
            __target.TargetedByScrollView(__marshalscrollView);
        }

        private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
        {
            var __target = __GetInstance(__instance);
            var __marshalRegion = Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, true);
            __target.ConstrainClippingRegion(__marshalRegion);
        }

        private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, Fentato.Interface.DrawingMode mode)
        {
            var __target = __GetInstance(__instance);
            __target.SetDrawingMode(mode);
        }

        private static void _SetPenSizeDelegateHook(global::System.IntPtr __instance, float size)
        {
            var __target = __GetInstance(__instance);
            __target.SetPenSize(size);
        }

        /// <summary>
        /// The color arrives by value as its __Internal struct and is wrapped with
        /// RgbColor.__CreateInstance before the call; the set-high and set-low hooks do the same.
        /// </summary>
        private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            __target.SetViewColor(Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            __target.SetHighColor(Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            __target.SetLowColor(Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint mask)
        {
            var __target = __GetInstance(__instance);
            var __marshalFont = Fentato.Interface.BFont.__GetOrCreateInstance(font);
            __target.SetFont(__marshalFont, mask);
        }

        private static void _SetFlagsDelegateHook(global::System.IntPtr __instance, uint flags)
        {
            var __target = __GetInstance(__instance);
            __target.SetFlags(flags);
        }

        private static void _SetResizingModeDelegateHook(global::System.IntPtr __instance, uint mode)
        {
            var __target = __GetInstance(__instance);
            __target.SetResizingMode(mode);
        }

        private static void _ScrollTo_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
        {
            var __target = __GetInstance(__instance);
            var __marshalwhere = Fentato.Interface.BPoint.__GetOrCreateInstance(where);
            __target.ScrollTo(__marshalwhere);
        }

        private static void _MakeFocusDelegateHook(global::System.IntPtr __instance, bool focused)
        {
            var __target = __GetInstance(__instance);
            __target.MakeFocus(focused);
        }

        private static void _ShowDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).Show();
        }

        private static void _HideDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).Hide();
        }

        private static void _ResizeToPreferredDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).ResizeToPreferred();
        }

        private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var __target = __GetInstance(__instance);
            var __marshalupdateRect = Fentato.Interface.BRect.__GetOrCreateInstance(updateRect);
            __target.DrawAfterChildren(__marshalupdateRect);
        }

        private static void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.MinSize();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *((Fentato.Interface.BSize.__Internal*) @return) = *((Fentato.Interface.BSize.__Internal*) __ret.__Instance);
        }

        private static void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.MaxSize();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *((Fentato.Interface.BSize.__Internal*) @return) = *((Fentato.Interface.BSize.__Internal*) __ret.__Instance);
        }

        private static void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.PreferredSize();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *((Fentato.Interface.BSize.__Internal*) @return) = *((Fentato.Interface.BSize.__Internal*) __ret.__Instance);
        }

        /// <summary>
        /// Same as the size hooks, copying a BAlignment struct into the return buffer.
        /// </summary>
        private static void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.LayoutAlignment();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *((Fentato.Interface.BAlignment.__Internal*) @return) = *((Fentato.Interface.BAlignment.__Internal*) __ret.__Instance);
        }

        private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.HasHeightForWidth();
            return __ret;
        }

        private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
        {
            var __target = __GetInstance(__instance);
            var __marshalLayout = Fentato.Interface.BLayout.__GetOrCreateInstance(layout);
            __target.SetLayout(__marshalLayout);
        }

        private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr __instance, bool descendants)
        {
            var __target = __GetInstance(__instance);
            __target.LayoutInvalidated(descendants);
        }

        private static void _DoLayoutDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).DoLayout();
        }

        /// <summary>
        /// point arrives by value and is wrapped with BPoint.__CreateInstance. _tip is the address
        /// of a tooltip pointer, so a nonzero _tip is dereferenced once to get the current tooltip
        /// pointer, and a zero _tip is passed on as zero.
        /// </summary>
        private static bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.BPoint.__Internal point,
            global::System.IntPtr _tip)
        {
            var __target = __GetInstance(__instance);
            var __marshalpoint = Fentato.Interface.BPoint.__CreateInstance(point);
            var __marshal_tip = Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == global::System.IntPtr.Zero ? global::System.IntPtr.Zero : new global::System.IntPtr((void*) *(global::System.IntPtr*) _tip));
            var __ret = __target.GetToolTipAt(__marshalpoint, __marshal_tip);
            return __ret;
        }

        private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).LayoutChanged();
        }

        private static void _SetBorderDelegateHook(global::System.IntPtr __instance, Fentato.Interface.BorderStyle border)
        {
            var __target = __GetInstance(__instance);
            __target.SetBorder(border);
        }

        /// <summary>
        /// When __vtables is empty, the getter records the pointer currently at offset 0. For
        /// objects set up by VTableLoader, the setter stores the loader's shared tables instead.
        /// Dispose and SetBorder both read Tables[0] from here.
        /// </summary>
        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                {
                    __vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*) (__Instance + 0) };
                }
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Runs the loader only while __VTables is transient. The call also rewrites this object's
        /// table pointer and stores the shared tables it returns.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = Fentato.Interface.BBox.VTableLoader.SetupVTables(
                    __Instance, destructorOnly);
        }

        /// <summary>
        /// The native float pointers become refs, so the override writes straight into the caller's
        /// storage; both pointers must be valid.
        /// </summary>
        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BBox.__GetInstance(__instance);
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        /// <summary>
        /// min, max and preferred are written through in the same way, while width is passed by
        /// value.
        /// </summary>
        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BBox.__GetInstance(__instance);
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// Holds the managed table copies and the function pointers shared by every BBox instance;
        /// all of it is built once, on first use.
        /// </summary>
        internal new static class VTableLoader
        {
            /// <summary>
            /// volatile keeps the unlocked first check from seeing initialized set before the
            /// tables are written.
            /// </summary>
            private static volatile bool initialized;
            /// <summary>
            /// ManagedVTables holds the full copy, with hooks in 56 slots. ManagedVTablesDtorOnly
            /// redirects only slot 1. Each array has one entry, matching the single table pointer
            /// at offset 0.
            /// </summary>
            private static readonly global::System.IntPtr*[] ManagedVTables;
            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly;
            /// <summary>
            /// Function pointers for the 56 hook delegates, indexed 0 to 55 in the order the static
            /// constructor assigns them.
            /// </summary>
            private static readonly System.IntPtr[] Thunks;
            /// <summary>
            /// The shared value returned to every instance. Tables[0] is the native table pointer
            /// captured from the first instance, and Methods[0] has 69 entries.
            /// </summary>
            private static CppSharp.Runtime.VTables VTables;
            /// <summary>
            /// Passed to CloneTable every time a table copy is made.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;

            /// <summary>
            /// The runtime runs a static constructor once, before any static member is used. Every
            /// thunk therefore exists before SetupVTables patches any table.
            /// </summary>
            static VTableLoader()
            {
                ManagedVTables = new global::System.IntPtr*[1];
                ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
                Thunks = new System.IntPtr[56];
                SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                // += on a null delegate field simply stores the hook, so each field ends up
                // holding exactly one delegate.
                Fentato.Interface.BBox._dtorDelegateInstance += _dtorDelegateHook;
                Fentato.Interface.BBox._ArchiveDelegateInstance += _ArchiveDelegateHook;
                Fentato.Interface.BBox._PerformDelegateInstance += _PerformDelegateHook;
                Fentato.Interface.BBox._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                Fentato.Interface.BBox._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                Fentato.Interface.BBox._MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
                Fentato.Interface.BBox._SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
                Fentato.Interface.BBox._AddFilterDelegateInstance += _AddFilterDelegateHook;
                Fentato.Interface.BBox._RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
                Fentato.Interface.BBox._SetFilterListDelegateInstance += _SetFilterListDelegateHook;
                Fentato.Interface.BBox._ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
                Fentato.Interface.BBox._GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
                Fentato.Interface.BBox._SendNoticesDelegateInstance += _SendNoticesDelegateHook;
                Fentato.Interface.BBox._AttachedToWindowDelegateInstance += _AttachedToWindowDelegateHook;
                Fentato.Interface.BBox._AllAttachedDelegateInstance += _AllAttachedDelegateHook;
                Fentato.Interface.BBox._DetachedFromWindowDelegateInstance += _DetachedFromWindowDelegateHook;
                Fentato.Interface.BBox._AllDetachedDelegateInstance += _AllDetachedDelegateHook;
                Fentato.Interface.BBox._DrawDelegateInstance += _DrawDelegateHook;
                Fentato.Interface.BBox._MouseDownDelegateInstance += _MouseDownDelegateHook;
                Fentato.Interface.BBox._MouseUpDelegateInstance += _MouseUpDelegateHook;
                Fentato.Interface.BBox._MouseMovedDelegateInstance += _MouseMovedDelegateHook;
                Fentato.Interface.BBox._WindowActivatedDelegateInstance += _WindowActivatedDelegateHook;
                Fentato.Interface.BBox._KeyDownDelegateInstance += _KeyDownDelegateHook;
                Fentato.Interface.BBox._KeyUpDelegateInstance += _KeyUpDelegateHook;
                Fentato.Interface.BBox._PulseDelegateInstance += _PulseDelegateHook;
                Fentato.Interface.BBox._FrameMovedDelegateInstance += _FrameMovedDelegateHook;
                Fentato.Interface.BBox._FrameResizedDelegateInstance += _FrameResizedDelegateHook;
                Fentato.Interface.BBox._TargetedByScrollViewDelegateInstance += _TargetedByScrollViewDelegateHook;
                Fentato.Interface.BBox._ConstrainClippingRegionDelegateInstance += _ConstrainClippingRegionDelegateHook;
                Fentato.Interface.BBox._SetDrawingModeDelegateInstance += _SetDrawingModeDelegateHook;
                Fentato.Interface.BBox._SetPenSizeDelegateInstance += _SetPenSizeDelegateHook;
                Fentato.Interface.BBox._SetViewColorDelegateInstance += _SetViewColorDelegateHook;
                Fentato.Interface.BBox._SetHighColorDelegateInstance += _SetHighColorDelegateHook;
                Fentato.Interface.BBox._SetLowColorDelegateInstance += _SetLowColorDelegateHook;
                Fentato.Interface.BBox._SetFontDelegateInstance += _SetFontDelegateHook;
                Fentato.Interface.BBox._SetFlagsDelegateInstance += _SetFlagsDelegateHook;
                Fentato.Interface.BBox._SetResizingModeDelegateInstance += _SetResizingModeDelegateHook;
                Fentato.Interface.BBox._ScrollTo_1DelegateInstance += _ScrollTo_1DelegateHook;
                Fentato.Interface.BBox._MakeFocusDelegateInstance += _MakeFocusDelegateHook;
                Fentato.Interface.BBox._ShowDelegateInstance += _ShowDelegateHook;
                Fentato.Interface.BBox._HideDelegateInstance += _HideDelegateHook;
                Fentato.Interface.BBox._GetPreferredSizeDelegateInstance += _GetPreferredSizeDelegateHook;
                Fentato.Interface.BBox._ResizeToPreferredDelegateInstance += _ResizeToPreferredDelegateHook;
                Fentato.Interface.BBox._DrawAfterChildrenDelegateInstance += _DrawAfterChildrenDelegateHook;
                Fentato.Interface.BBox._MinSizeDelegateInstance += _MinSizeDelegateHook;
                Fentato.Interface.BBox._MaxSizeDelegateInstance += _MaxSizeDelegateHook;
                Fentato.Interface.BBox._PreferredSizeDelegateInstance += _PreferredSizeDelegateHook;
                Fentato.Interface.BBox._LayoutAlignmentDelegateInstance += _LayoutAlignmentDelegateHook;
                Fentato.Interface.BBox._HasHeightForWidthDelegateInstance += _HasHeightForWidthDelegateHook;
                Fentato.Interface.BBox._GetHeightForWidthDelegateInstance += _GetHeightForWidthDelegateHook;
                Fentato.Interface.BBox._SetLayoutDelegateInstance += _SetLayoutDelegateHook;
                Fentato.Interface.BBox._LayoutInvalidatedDelegateInstance += _LayoutInvalidatedDelegateHook;
                Fentato.Interface.BBox._DoLayoutDelegateInstance += _DoLayoutDelegateHook;
                Fentato.Interface.BBox._GetToolTipAtDelegateInstance += _GetToolTipAtDelegateHook;
                Fentato.Interface.BBox._LayoutChangedDelegateInstance += _LayoutChangedDelegateHook;
                Fentato.Interface.BBox._SetBorderDelegateInstance += _SetBorderDelegateHook;
                // Thunk indexes follow the subscription order above, not slot numbers;
                // SetupVTables decides which slot each thunk lands in. For example, Thunks[13]
                // (AttachedToWindow) goes to slot 18, and Thunks[55] (SetBorder) goes to slot 64.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._MessageReceivedDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._SetNextHandlerDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._AddFilterDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._RemoveFilterDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._SetFilterListDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._ResolveSpecifierDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._GetSupportedSuitesDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._SendNoticesDelegateInstance);
                Thunks[13] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._AttachedToWindowDelegateInstance);
                Thunks[14] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._AllAttachedDelegateInstance);
                Thunks[15] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._DetachedFromWindowDelegateInstance);
                Thunks[16] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._AllDetachedDelegateInstance);
                Thunks[17] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._DrawDelegateInstance);
                Thunks[18] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._MouseDownDelegateInstance);
                Thunks[19] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._MouseUpDelegateInstance);
                Thunks[20] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._MouseMovedDelegateInstance);
                Thunks[21] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._WindowActivatedDelegateInstance);
                Thunks[22] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._KeyDownDelegateInstance);
                Thunks[23] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._KeyUpDelegateInstance);
                Thunks[24] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._PulseDelegateInstance);
                Thunks[25] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._FrameMovedDelegateInstance);
                Thunks[26] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._FrameResizedDelegateInstance);
                Thunks[27] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._TargetedByScrollViewDelegateInstance);
                Thunks[28] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._ConstrainClippingRegionDelegateInstance);
                Thunks[29] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._SetDrawingModeDelegateInstance);
                Thunks[30] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._SetPenSizeDelegateInstance);
                Thunks[31] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._SetViewColorDelegateInstance);
                Thunks[32] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._SetHighColorDelegateInstance);
                Thunks[33] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._SetLowColorDelegateInstance);
                Thunks[34] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._SetFontDelegateInstance);
                Thunks[35] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._SetFlagsDelegateInstance);
                Thunks[36] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._SetResizingModeDelegateInstance);
                Thunks[37] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._ScrollTo_1DelegateInstance);
                Thunks[38] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._MakeFocusDelegateInstance);
                Thunks[39] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._ShowDelegateInstance);
                Thunks[40] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._HideDelegateInstance);
                Thunks[41] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._GetPreferredSizeDelegateInstance);
                Thunks[42] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._ResizeToPreferredDelegateInstance);
                Thunks[43] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._DrawAfterChildrenDelegateInstance);
                Thunks[44] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._MinSizeDelegateInstance);
                Thunks[45] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._MaxSizeDelegateInstance);
                Thunks[46] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._PreferredSizeDelegateInstance);
                Thunks[47] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._LayoutAlignmentDelegateInstance);
                Thunks[48] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._HasHeightForWidthDelegateInstance);
                Thunks[49] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._GetHeightForWidthDelegateInstance);
                Thunks[50] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._SetLayoutDelegateInstance);
                Thunks[51] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._LayoutInvalidatedDelegateInstance);
                Thunks[52] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._DoLayoutDelegateInstance);
                Thunks[53] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._GetToolTipAtDelegateInstance);
                Thunks[54] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._LayoutChangedDelegateInstance);
                Thunks[55] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BBox._SetBorderDelegateInstance);
            }

            /// <summary>
            /// Double-checked initialization: initialized is rechecked under a lock on
            /// ManagedVTables, so concurrent first calls build the tables only once.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The first instance's native table pointer becomes the recorded
                            // original for every later instance. Dispose writes this pointer back,
                            // and SetBorder calls through it.
                            VTables.Tables = new System.IntPtr[]
                                {*(global::System.IntPtr*) (instance + 0)};
                            // One method array for the single table; it is sized below.
                            VTables.Methods = new System.Delegate[1][];
                            // Both copies are cloned from this instance's current table with the
                            // same arguments and then overwritten slot by slot, so any slot not
                            // assigned below keeps its native entry.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance,
                                0, 69, 2);
                            // Slot 1 of both copies points at the destructor hook, so even a plain
                            // BBox tells its wrapper when native code destroys it.
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance,
                                0, 69, 2);
                            // Slot mapping: thunks 0 to 4 fill slots 1 to 5, and slot 6 is
                            // skipped. Thunks 5 to 12 fill slots 7 to 14, and slots 15 to 17 are
                            // skipped. Thunks 13 to 54 fill slots 18 to 59, slots 60 to 63 are
                            // skipped, and thunk 55 fills slot 64. Changing one slot number sends
                            // a native virtual call to the wrong hook.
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
                            // Sized to the same 69 used when cloning.
                            VTables.Methods[0] = new System.Delegate[69];
                            // Set last and inside the lock, so no thread sees initialized as true
                            // before every slot is written.
                            initialized = true;
                        }
                    }
                }
                // Runs on every call, after initialization. The instance's offset-0 pointer is
                // replaced with one of the two shared copies, so all instances given the same kind
                // of table point at the same memory.
                if (destructorOnly)
                    *(void**) (instance + 0) = ManagedVTablesDtorOnly[0];
                else
                    *(void**) (instance + 0) = ManagedVTables[0];
                // Returns the shared tables, which the instance's SetupVTables stores in
                // __VTables.
                return VTables;
            }
        }
    }
}
