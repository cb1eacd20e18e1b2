/*
 * Wraps a native view object in a managed class, so C# code can build view trees, draw, clip,
 * convert coordinates and react to window, mouse and keyboard events. Each wrapper holds a
 * pointer, __Instance, to native memory. A native-to-managed map kept in BArchivable ties that
 * pointer to its wrapper, and the lookup helpers consult the map so repeated queries can return
 * the same object. Constructors allocate native memory, record the mapping, run the native
 * constructor and then set up the virtual tables; Dispose undoes these steps in reverse.
 * Overridable members reach native code through delegates fetched from table 0 by slot number,
 * while the other members call static functions on __Internal directly.
 */
namespace Fentato.Interface
{
    using Fentato.App;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using Fentato.Support;

    /// <summary>
    ///  BView - Drawable and messageable UI element
    /// </summary>
    public unsafe partial class BView : BHandler, IDisposable
    {
        /// <summary>
        /// Static delegate fields named after the overridable members. Each delegate type name
        /// spells out the native signature with the instance pointer first, so
        /// Action___IntPtr_float_float matches the shape of FrameResized(IntPtr, float, float).
        /// </summary>
        private static Delegates.Action___IntPtr _dtorDelegateInstance;
        
        private static Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;
        
        private static Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;
        
        private static Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;
        
        private static Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;
        
        private static Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;
        
        private static Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;
        
        private static Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;
        
        private static Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;
        
        private static Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;
        
        private static Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;
        
        private static Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;
        
        private static Delegates.Action___IntPtr _AttachedToWindowDelegateInstance;
        
        private static Delegates.Action___IntPtr _AllAttachedDelegateInstance;
        
        private static Delegates.Action___IntPtr _DetachedFromWindowDelegateInstance;
        
        private static Delegates.Action___IntPtr _AllDetachedDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _DrawDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _MouseDownDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _MouseUpDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;
        
        private static Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;
        
        private static Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;
        
        private static Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;
        
        private static Delegates.Action___IntPtr _PulseDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;
        
        private static Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;
        
        private static Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;
        
        private static Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;
        
        private static Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetViewColorDelegateInstance;
        
        private static Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetHighColorDelegateInstance;
        
        private static Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetLowColorDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr_uint _SetFontDelegateInstance;
        
        private static Delegates.Action___IntPtr_uint _SetFlagsDelegateInstance;
        
        private static Delegates.Action___IntPtr_uint _SetResizingModeDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _ScrollTo_1DelegateInstance;
        
        private static Delegates.Action___IntPtr_bool _MakeFocusDelegateInstance;
        
        private static Delegates.Action___IntPtr _ShowDelegateInstance;
        
        private static Delegates.Action___IntPtr _HideDelegateInstance;
        
        private static Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;
        
        private static Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _MinSizeDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _MaxSizeDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;
        
        private static Delegates.Func_bool___IntPtr _HasHeightForWidthDelegateInstance;
        
        private static Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;
        
        private static Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;
        
        private static Delegates.Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;
        
        private static Delegates.Action___IntPtr _DoLayoutDelegateInstance;
        
        private static Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;
        
        private static Delegates.Action___IntPtr _LayoutChangedDelegateInstance;
        
        /// <summary>
        /// Wraps an existing native pointer without reading or updating the map and without taking
        /// ownership, so Dispose will not free it. A zero pointer yields null. skipVTables is
        /// passed on so the protected constructor can skip SetupVTables.
        /// </summary>
        internal new static BView __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new BView((__Internal*) native, skipVTables);
        }
        
        /// <summary>
        /// Returns the wrapper already mapped to native if there is one; otherwise it builds a new
        /// one. The new wrapper is recorded only when saveInstance is true, and every call in this
        /// file passes true, so later lookups of the same pointer return the same object. If the
        /// mapped object is not a BView, the cast throws InvalidCastException.
        /// </summary>
        internal new static BView __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            BArchivable managed;
            if (BArchivable.__TryGetNativeToManagedMapping(native, out managed))
                return (BView) managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
            {
                BArchivable.__RecordNativeToManagedMapping(native, result);
            }
            return result;
        }
        
        /// <summary>
        /// Unlike __GetOrCreateInstance, this never creates a wrapper, and an unmapped pointer
        /// throws. If the found wrapper owns its native memory, SetupVTables(false) runs again
        /// before the wrapper is returned.
        /// </summary>
        internal new static BView __GetInstance(IntPtr native)
        {
            BArchivable managed;
            var found = BArchivable.__TryGetNativeToManagedMapping(native, out managed);
            if (!found)
                throw new global::System.Exception("No managed instance was found");
            
            var res = (BView) managed;
            if (res.__ownsNativeInstance)
                res.SetupVTables(false);
            return res;
        }
        
        /// <summary>
        /// Builds an owning wrapper from a native struct value through the private constructor
        /// below.
        /// </summary>
        internal new static BView __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new Fentato.Interface.BView(native, skipVTables);
        }
        
        /// <summary>
        /// Allocates unmanaged memory the size of __Internal, writes native into it and returns the
        /// raw address. The constructor that uses this marks the instance as owned, so Dispose
        /// later releases the block with FreeHGlobal.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BView.__Internal));
            *(global::Fentato.Interface.BView.__Internal*) ret = native;
            return ret.ToPointer();
        }
        
        /// <summary>
        /// The protected constructor runs on the new block first. Only then is the block marked
        /// owned and mapped, so Dispose frees it and lookups of its address return this object.
        /// </summary>
        private BView(Fentato.Interface.BView.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }
        
        /// <summary>
        /// Stores native through the base constructor. A null pointer returns at once, and the
        /// public constructors rely on that: they pass zero with skipVTables true and allocate the
        /// native object themselves afterwards.
        /// </summary>
        protected BView(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// The order of steps matters. Memory is allocated, marked owned and mapped before the
        /// native constructor runs, so any lookup of the address from then on, including one made
        /// during that constructor, finds this object. A null layout is sent as a zero pointer.
        /// </summary>
        public BView(string name, uint flags, Fentato.Interface.BLayout layout = null)
            : this((void*) IntPtr.Zero, true)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BView.__Internal));
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = ReferenceEquals(layout, null) ? global::System.IntPtr.Zero : layout.__Instance;
            global::Fentato.Interface.BView.__Internal.ctor(__Instance, name, flags, __arg0);
            // SetupVTables receives true only when the runtime type is exactly BView. For any
            // subclass it receives false.
            SetupVTables(this.GetType().FullName == "Fentato.Interface.BView");
        }
        
        /// <summary>
        /// Follows the same sequence as the name-and-flags constructor, but frame is checked first.
        /// A null frame therefore throws before any memory is allocated or mapped.
        /// </summary>
        public BView(Fentato.Interface.BRect frame, string name, uint resizingMode, uint flags)
            : this((void*) IntPtr.Zero, true)
        {
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            var __arg0 = frame.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BView.__Internal));
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Interface.BView.__Internal.ctor(__Instance, __arg0, name, resizingMode, flags);
            SetupVTables(this.GetType().FullName == "Fentato.Interface.BView");
        }
        
        /// <summary>
        /// Builds the view from an archive message. A null archive becomes a zero pointer; the
        /// other steps match the other public constructors.
        /// </summary>
        public BView(Fentato.App.BMessage archive)
            : this((void*) IntPtr.Zero, true)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BView.__Internal));
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
            global::Fentato.Interface.BView.__Internal.ctor(__Instance, __arg0);
            SetupVTables(this.GetType().FullName == "Fentato.Interface.BView");
        }

        /// <summary>
        /// On the finalizer path, disposing is false and the native destructor runs only if this
        /// wrapper owns the native memory. Pointers wrapped by __CreateInstance(IntPtr) are left
        /// alone.
        /// </summary>
        ~BView()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }
        
        /// <summary>
        /// Returns at once when __Instance is already zero, so a second call does nothing.
        /// Otherwise the map entry is removed first, so the pointer can no longer resolve to this
        /// wrapper during teardown. Then __VTables.Tables[0] is written into the first
        /// pointer-sized word of the native object before any destructor call.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<BArchivable> __dummy;
            BArchivable.NativeToManagedMap.TryRemove(__Instance, out __dummy);
            *(IntPtr*) __Instance = __VTables.Tables[0];
            // Slot 0 of table 0 holds the destructor. It is called only when callNativeDtor is
            // true, which the finalizer ties to ownership.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            // FreeHGlobal matches the AllocHGlobal used by every owning constructor in this class.
            // Memory this wrapper does not own is left to its owner.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Zeroing marks the wrapper as disposed, and the early return at the top of this
            // method checks for that.
            __Instance = IntPtr.Zero;
        }
        
        /// <summary>
        /// Forwards to the base class with the same arguments and returns its status unchanged.
        /// AllUnarchived and AllArchived below do the same.
        /// </summary>
        public override int Archive(Fentato.App.BMessage archive, bool deep = true)
        {
            return base.Archive(archive, deep);
        }

        public override int AllUnarchived(Fentato.App.BMessage archive)
        {
            return base.AllUnarchived(archive);
        }

        public override int AllArchived(Fentato.App.BMessage archive)
        {
            return base.AllArchived(archive);
        }

        /// <summary>
        /// Fetches the delegate in slot 18 of table 0 and calls it on this object. A subclass
        /// override that does not call base.AttachedToWindow() skips that native step. The other
        /// virtual members follow the same pattern, using slots 19 through 36.
        /// </summary>
        public virtual void AttachedToWindow()
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 18, 0);
            __slot(__Instance);
        }

        /// <summary>
        /// Same dispatch as AttachedToWindow, through slot 19.
        /// </summary>
        public virtual void AllAttached()
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 19, 0);
            __slot(__Instance);
        }

        /// <summary>
        /// Same dispatch, through slot 20.
        /// </summary>
        public virtual void DetachedFromWindow()
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 20, 0);
            __slot(__Instance);
        }

        /// <summary>
        /// Same dispatch, through slot 21.
        /// </summary>
        public virtual void AllDetached()
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 21, 0);
            __slot(__Instance);
        }

        /// <summary>
        /// Forwards to the handler base class.
        /// </summary>
        public override void MessageReceived(Fentato.App.BMessage message)
        {
            base.MessageReceived(message);
        }
        
        /// <summary>
        /// child and before each become a zero pointer when null; before is null by default.
        /// Nothing is returned, so failure is not reported to the caller.
        /// </summary>
        public void AddChild(Fentato.Interface.BView child, Fentato.Interface.BView before = null)
        {
            var __arg0 = ReferenceEquals(child, null) ? global::System.IntPtr.Zero : child.__Instance;
            var __arg1 = ReferenceEquals(before, null) ? global::System.IntPtr.Zero : before.__Instance;
            __Internal.AddChild(__Instance, __arg0, __arg1);
        }

        /// <summary>
        /// Overload for layout items, which returns the native result as a bool. A null item is
        /// sent as a zero pointer.
        /// </summary>
        public bool AddChild(Fentato.Interface.BLayoutItem child)
        {
            var __arg0 = ReferenceEquals(child, null) ? global::System.IntPtr.Zero : child.__Instance;
            var __ret = __Internal.AddChild(__Instance, __arg0);
            return __ret;
        }
        
        /// <summary>
        /// Returns the native result. A null child is sent as a zero pointer.
        /// </summary>
        public bool RemoveChild(Fentato.Interface.BView child)
        {
            var __arg0 = ReferenceEquals(child, null) ? global::System.IntPtr.Zero : child.__Instance;
            var __ret = __Internal.RemoveChild(__Instance, __arg0);
            return __ret;
        }
        
        public int CountChildren()
        {
            var __ret = __Internal.CountChildren(__Instance);
            return __ret;
        }
        
        /// <summary>
        /// The returned pointer is looked up or wrapped, and the wrapper is recorded in the map, so
        /// asking twice for the same child returns the same object. A zero pointer from native
        /// gives null.
        /// </summary>
        public Fentato.Interface.BView ChildAt(int index)
        {
            var __ret = __Internal.ChildAt(__Instance, index);
            var __result0 = Fentato.Interface.BView.__GetOrCreateInstance(__ret, true, false);
            return __result0;
        }
        
        /// <summary>
        /// Uses the same lookup-or-wrap path as ChildAt; a zero pointer gives null.
        /// </summary>
        public Fentato.Interface.BView NextSibling()
        {
            var __ret = __Internal.NextSibling(__Instance);
            var __result0 = Fentato.Interface.BView.__GetOrCreateInstance(__ret, true, false);
            return __result0;
        }
        
        /// <summary>
        /// Uses the same lookup-or-wrap path as ChildAt; a zero pointer gives null.
        /// </summary>
        public Fentato.Interface.BView PreviousSibling()
        {
            var __ret = __Internal.PreviousSibling(__Instance);
            var __result0 = Fentato.Interface.BView.__GetOrCreateInstance(__ret, true, false);
            return __result0;
        }
        
        public bool RemoveSelf()
        {
            var __ret = __Internal.RemoveSelf(__Instance);
            return __ret;
        }
        
        /// <summary>
        /// Resolves through BWindow.__GetOrCreateInstance, so the result is typed and recorded as a
        /// BWindow. A zero pointer from native gives null.
        /// </summary>
        public Fentato.Interface.BWindow Window()
        {
            var __ret = __Internal.Window(__Instance);
            var __result0 = Fentato.Interface.BWindow.__GetOrCreateInstance(__ret, true, false);
            return __result0;
        }

        /// <summary>
        /// Slot 22. The delegate is fetched before the null check, but the check still runs before
        /// any native call. updateRect is passed as the address of its native data, and null is
        /// refused because the native parameter takes the rectangle by value.
        /// </summary>
        public virtual void Draw(Fentato.Interface.BRect updateRect)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 22, 0);
            if (ReferenceEquals(updateRect, null))
                throw new global::System.ArgumentNullException("updateRect", "Cannot be null because it is passed by value.");
            var __arg0 = updateRect.__Instance;
            __slot(__Instance, __arg0);
        }

        /// <summary>
        /// Slot 23. where must be non-null for the same by-value reason as in Draw.
        /// </summary>
        public virtual void MouseDown(Fentato.Interface.BPoint where)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 23, 0);
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg0 = where.__Instance;
            __slot(__Instance, __arg0);
        }

        /// <summary>
        /// Slot 24, with the same rule that where must be non-null.
        /// </summary>
        public virtual void MouseUp(Fentato.Interface.BPoint where)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 24, 0);
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg0 = where.__Instance;
            __slot(__Instance, __arg0);
        }

        /// <summary>
        /// Slot 25. where is required. dragMessage may be null and is then sent as a zero pointer.
        /// code is passed through unchanged.
        /// </summary>
        public virtual void MouseMoved(Fentato.Interface.BPoint where, uint code, Fentato.App.BMessage dragMessage)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr>(0, 25, 0);
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg0 = where.__Instance;
            var __arg2 = ReferenceEquals(dragMessage, null) ? global::System.IntPtr.Zero : dragMessage.__Instance;
            __slot(__Instance, __arg0, code, __arg2);
        }

        /// <summary>
        /// Slot 26. The flag is passed through unchanged.
        /// </summary>
        public virtual void WindowActivated(bool active)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 26, 0);
            __slot(__Instance, active);
        }

        /// <summary>
        /// Slot 27. bytes goes out as the delegate's string8 parameter, and numBytes is sent
        /// alongside it without any check against the string's length.
        /// </summary>
        public virtual void KeyDown(string bytes, int numBytes)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_string8_int>(0, 27, 0);
            __slot(__Instance, bytes, numBytes);
        }

        /// <summary>
        /// Slot 28, with the same argument handling as KeyDown.
        /// </summary>
        public virtual void KeyUp(string bytes, int numBytes)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_string8_int>(0, 28, 0);
            __slot(__Instance, bytes, numBytes);
        }

        /// <summary>
        /// Slot 29. It takes only the instance pointer.
        /// </summary>
        public virtual void Pulse()
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 29, 0);
            __slot(__Instance);
        }

        /// <summary>
        /// Slot 30. newPosition is required because it is passed by value.
        /// </summary>
        public virtual void FrameMoved(Fentato.Interface.BPoint newPosition)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 30, 0);
            if (ReferenceEquals(newPosition, null))
                throw new global::System.ArgumentNullException("newPosition", "Cannot be null because it is passed by value.");
            var __arg0 = newPosition.__Instance;
            __slot(__Instance, __arg0);
        }

        /// <summary>
        /// Slot 31. Both sizes are passed through unchanged.
        /// </summary>
        public virtual void FrameResized(float newWidth, float newHeight)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_float_float>(0, 31, 0);
            __slot(__Instance, newWidth, newHeight);
        }

        /// <summary>
        /// Slot 32. A null scroll view is sent as a zero pointer.
        /// </summary>
        public virtual void TargetedByScrollView(Fentato.Interface.BScrollView scrollView)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 32, 0);
            var __arg0 = ReferenceEquals(scrollView, null) ? global::System.IntPtr.Zero : scrollView.__Instance;
            __slot(__Instance, __arg0);
        }
        
        /// <summary>
        /// This member is not virtual, so it calls __Internal directly and a subclass cannot
        /// intercept it. startRect is required, and style defaults to 0.
        /// </summary>
        public void BeginRectTracking(Fentato.Interface.BRect startRect, uint style = 0)
        {
            if (ReferenceEquals(startRect, null))
                throw new global::System.ArgumentNullException("startRect", "Cannot be null because it is passed by value.");
            var __arg0 = startRect.__Instance;
            __Internal.BeginRectTracking(__Instance, __arg0, style);
        }
        
        /// <summary>
        /// Calls the native function with only the instance pointer.
        /// </summary>
        public void EndRectTracking()
        {
            __Internal.EndRectTracking(__Instance);
        }
        
        /// <summary>
        /// DragMessage has three overloads: one with a rectangle, one with a bitmap and offset, and
        /// one with a bitmap, drawing mode and offset. In each, message, bitmap and replyTo become
        /// zero pointers when null, while dragRect and offset must be non-null.
        /// </summary>
        public void DragMessage(Fentato.App.BMessage message, Fentato.Interface.BRect dragRect, Fentato.App.BHandler replyTo = null)
        {
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            if (ReferenceEquals(dragRect, null))
                throw new global::System.ArgumentNullException("dragRect", "Cannot be null because it is passed by value.");
            var __arg1 = dragRect.__Instance;
            var __arg2 = ReferenceEquals(replyTo, null) ? global::System.IntPtr.Zero : replyTo.__Instance;
            __Internal.DragMessage(__Instance, __arg0, __arg1, __arg2);
        }
        
        /// <summary>
        /// Bitmap overload. offset is checked after message and bitmap are converted, but before
        /// the native call.
        /// </summary>
        public void DragMessage(Fentato.App.BMessage message, Fentato.Interface.BBitmap bitmap, Fentato.Interface.BPoint offset, Fentato.App.BHandler replyTo = null)
        {
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __arg1 = ReferenceEquals(bitmap, null) ? global::System.IntPtr.Zero : bitmap.__Instance;
            if (ReferenceEquals(offset, null))
                throw new global::System.ArgumentNullException("offset", "Cannot be null because it is passed by value.");
            var __arg2 = offset.__Instance;
            var __arg3 = ReferenceEquals(replyTo, null) ? global::System.IntPtr.Zero : replyTo.__Instance;
            __Internal.DragMessage(__Instance, __arg0, __arg1, __arg2, __arg3);
        }
        
        /// <summary>
        /// Same as the previous overload, plus dragMode, which is passed to native as its enum
        /// value.
        /// </summary>
        public void DragMessage(Fentato.App.BMessage message, Fentato.Interface.BBitmap bitmap, Fentato.Interface.DrawingMode dragMode, Fentato.Interface.BPoint offset, Fentato.App.BHandler replyTo = null)
        {
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __arg1 = ReferenceEquals(bitmap, null) ? global::System.IntPtr.Zero : bitmap.__Instance;
            if (ReferenceEquals(offset, null))
                throw new global::System.ArgumentNullException("offset", "Cannot be null because it is passed by value.");
            var __arg2 = offset.__Instance;
            var __arg3 = ReferenceEquals(replyTo, null) ? global::System.IntPtr.Zero : replyTo.__Instance;
            __Internal.DragMessage(__Instance, __arg0, __arg1, dragMode, __arg2, __arg3);
        }
        
        /// <summary>
        /// Looked up or wrapped like ChildAt. A zero result from native gives null.
        /// </summary>
        public Fentato.Interface.BView FindView(string name)
        {
            var __ret = __Internal.FindView(__Instance, name);
            var __result0 = Fentato.Interface.BView.__GetOrCreateInstance(__ret, true, false);
            return __result0;
        }
        
        /// <summary>
        /// Looked up or wrapped like ChildAt. A top-level view gives null whenever native returns
        /// zero.
        /// </summary>
        public Fentato.Interface.BView Parent()
        {
            var __ret = __Internal.Parent(__Instance);
            var __result0 = Fentato.Interface.BView.__GetOrCreateInstance(__ret, true, false);
            return __result0;
        }
        
        /// <summary>
        /// Native writes the rectangle into a stack-allocated __Internal whose address is passed
        /// first, before the instance pointer. That struct value is then handed to
        /// BRect.__CreateInstance. Frame, LeftTop and all the conversion methods return their
        /// results the same way.
        /// </summary>
        public Fentato.Interface.BRect Bounds()
        {
            var __ret = new Fentato.Interface.BRect.__Internal();
            __Internal.Bounds(new IntPtr(&__ret), __Instance);
            var __result0 = Fentato.Interface.BRect.__CreateInstance(__ret);
            return __result0;
        }
        
        /// <summary>
        /// Same return-by-address pattern as Bounds, calling the native Frame function.
        /// </summary>
        public Fentato.Interface.BRect Frame()
        {
            var __ret = new Fentato.Interface.BRect.__Internal();
            __Internal.Frame(new IntPtr(&__ret), __Instance);
            var __result0 = Fentato.Interface.BRect.__CreateInstance(__ret);
            return __result0;
        }
        
        /// <summary>
        /// BPoint overload of the screen conversion. point must be non-null because it is passed by
        /// value.
        /// </summary>
        public Fentato.Interface.BPoint ConvertToScreen(Fentato.Interface.BPoint point)
        {
            if (ReferenceEquals(point, null))
                throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
            var __arg0 = point.__Instance;
            var __ret = new Fentato.Interface.BPoint.__Internal();
            __Internal.ConvertToScreen(new IntPtr(&__ret), __Instance, __arg0);
            var __result0 = Fentato.Interface.BPoint.__CreateInstance(__ret);
            return __result0;
        }
        
        /// <summary>
        /// Inverse of the point conversion above, with the same argument rule.
        /// </summary>
        public Fentato.Interface.BPoint ConvertFromScreen(Fentato.Interface.BPoint point)
        {
            if (ReferenceEquals(point, null))
                throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
            var __arg0 = point.__Instance;
            var __ret = new Fentato.Interface.BPoint.__Internal();
            __Internal.ConvertFromScreen(new IntPtr(&__ret), __Instance, __arg0);
            var __result0 = Fentato.Interface.BPoint.__CreateInstance(__ret);
            return __result0;
        }
        
        /// <summary>
        /// The BRect overloads call native functions carrying a _1 suffix, which keeps them apart
        /// from the BPoint versions.
        /// </summary>
        public Fentato.Interface.BRect ConvertToScreen(Fentato.Interface.BRect rect)
        {
            if (ReferenceEquals(rect, null))
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            var __arg0 = rect.__Instance;
            var __ret = new Fentato.Interface.BRect.__Internal();
            __Internal.ConvertToScreen_1(new IntPtr(&__ret), __Instance, __arg0);
            var __result0 = Fentato.Interface.BRect.__CreateInstance(__ret);
            return __result0;
        }
        
        /// <summary>
        /// Inverse of the rectangle conversion above; rect is required.
        /// </summary>
        public Fentato.Interface.BRect ConvertFromScreen(Fentato.Interface.BRect rect)
        {
            if (ReferenceEquals(rect, null))
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            var __arg0 = rect.__Instance;
            var __ret = new Fentato.Interface.BRect.__Internal();
            __Internal.ConvertFromScreen_1(new IntPtr(&__ret), __Instance, __arg0);
            var __result0 = Fentato.Interface.BRect.__CreateInstance(__ret);
            return __result0;
        }
        
        /// <summary>
        /// Parent-space point conversion, using the same pattern as the screen conversions.
        /// </summary>
        public Fentato.Interface.BPoint ConvertToParent(Fentato.Interface.BPoint point)
        {
            if (ReferenceEquals(point, null))
                throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
            var __arg0 = point.__Instance;
            var __ret = new Fentato.Interface.BPoint.__Internal();
            __Internal.ConvertToParent(new IntPtr(&__ret), __Instance, __arg0);
            var __result0 = Fentato.Interface.BPoint.__CreateInstance(__ret);
            return __result0;
        }
        
        /// <summary>
        /// Inverse parent-space point conversion.
        /// </summary>
        public Fentato.Interface.BPoint ConvertFromParent(Fentato.Interface.BPoint point)
        {
            if (ReferenceEquals(point, null))
                throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
            var __arg0 = point.__Instance;
            var __ret = new Fentato.Interface.BPoint.__Internal();
            __Internal.ConvertFromParent(new IntPtr(&__ret), __Instance, __arg0);
            var __result0 = Fentato.Interface.BPoint.__CreateInstance(__ret);
            return __result0;
        }
        
        /// <summary>
        /// Rectangle overload of the parent conversion, calling ConvertToParent_1.
        /// </summary>
        public Fentato.Interface.BRect ConvertToParent(Fentato.Interface.BRect rect)
        {
            if (ReferenceEquals(rect, null))
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            var __arg0 = rect.__Instance;
            var __ret = new Fentato.Interface.BRect.__Internal();
            __Internal.ConvertToParent_1(new IntPtr(&__ret), __Instance, __arg0);
            var __result0 = Fentato.Interface.BRect.__CreateInstance(__ret);
            return __result0;
        }
        
        /// <summary>
        /// Rectangle overload of the inverse parent conversion, calling ConvertFromParent_1.
        /// </summary>
        public Fentato.Interface.BRect ConvertFromParent(Fentato.Interface.BRect rect)
        {
            if (ReferenceEquals(rect, null))
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            var __arg0 = rect.__Instance;
            var __ret = new Fentato.Interface.BRect.__Internal();
            __Internal.ConvertFromParent_1(new IntPtr(&__ret), __Instance, __arg0);
            var __result0 = Fentato.Interface.BRect.__CreateInstance(__ret);
            return __result0;
        }
        
        /// <summary>
        /// Returns a BPoint through the same stack-struct pattern as Bounds.
        /// </summary>
        public Fentato.Interface.BPoint LeftTop()
        {
            var __ret = new Fentato.Interface.BPoint.__Internal();
            __Internal.LeftTop(new IntPtr(&__ret), __Instance);
            var __result0 = Fentato.Interface.BPoint.__CreateInstance(__ret);
            return __result0;
        }
        
        /// <summary>
        /// Passes the region's native pointer, or zero when region is null, to the native function.
        /// Nothing is returned.
        /// </summary>
        public void GetClippingRegion(Fentato.Interface.BRegion region)
        {
            var __arg0 = ReferenceEquals(region, null) ? global::System.IntPtr.Zero : region.__Instance;
            __Internal.GetClippingRegion(__Instance, __arg0);
        }

        /// <summary>
        /// Slot 33. A null region is sent as a zero pointer.
        /// </summary>
        public virtual void ConstrainClippingRegion(Fentato.Interface.BRegion region)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 33, 0);
            var __arg0 = ReferenceEquals(region, null) ? global::System.IntPtr.Zero : region.__Instance;
            __slot(__Instance, __arg0);
        }

        /// <summary>
        /// where is required because it is passed by value, and sync defaults to true.
        /// </summary>
        public void ClipToPicture(Fentato.Interface.BPicture picture, Fentato.Interface.BPoint where, bool sync = true)
        {
            var __arg0 = ReferenceEquals(picture, null) ? global::System.IntPtr.Zero : picture.__Instance;
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg1 = where.__Instance;
            // A null picture becomes a zero pointer.
            __Internal.ClipToPicture(__Instance, __arg0, __arg1, sync);
        }
        
        /// <summary>
        /// Same argument handling as ClipToPicture, calling the inverse native function.
        /// </summary>
        public void ClipToInversePicture(Fentato.Interface.BPicture picture, Fentato.Interface.BPoint where, bool sync = true)
        {
            var __arg0 = ReferenceEquals(picture, null) ? global::System.IntPtr.Zero : picture.__Instance;
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg1 = where.__Instance;
            __Internal.ClipToInversePicture(__Instance, __arg0, __arg1, sync);
        }
        
        /// <summary>
        /// rect is required because it is passed by value.
        /// </summary>
        public void ClipToRect(Fentato.Interface.BRect rect)
        {
            if (ReferenceEquals(rect, null))
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            var __arg0 = rect.__Instance;
            __Internal.ClipToRect(__Instance, __arg0);
        }
        
        /// <summary>
        /// Inverse of ClipToRect, with the same null rule.
        /// </summary>
        public void ClipToInverseRect(Fentato.Interface.BRect rect)
        {
            if (ReferenceEquals(rect, null))
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            var __arg0 = rect.__Instance;
            __Internal.ClipToInverseRect(__Instance, __arg0);
        }
        
        /// <summary>
        /// A null shape is sent as a zero pointer rather than refused.
        /// </summary>
        public void ClipToShape(Fentato.Interface.BShape shape)
        {
            var __arg0 = ReferenceEquals(shape, null) ? global::System.IntPtr.Zero : shape.__Instance;
            __Internal.ClipToShape(__Instance, __arg0);
        }
        
        /// <summary>
        /// Inverse of ClipToShape, with the same null handling.
        /// </summary>
        public void ClipToInverseShape(Fentato.Interface.BShape shape)
        {
            var __arg0 = ReferenceEquals(shape, null) ? global::System.IntPtr.Zero : shape.__Instance;
            __Internal.ClipToInverseShape(__Instance, __arg0);
        }

        /// <summary>
        /// Slot 34. The mode enum is passed through unchanged.
        /// </summary>
        public virtual void SetDrawingMode(Fentato.Interface.DrawingMode mode)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode>(0, 34, 0);
            __slot(__Instance, mode);
        }

        /// <summary>
        /// Reads the mode straight from native. Unlike SetDrawingMode, it does not go through a
        /// virtual slot.
        /// </summary>
        public Fentato.Interface.DrawingMode DrawingMode()
        {
            var __ret = __Internal.DrawingMode(__Instance);
            return __ret;
        }

        /// <summary>
        /// Both enums are passed to native unchanged.
        /// </summary>
        public void SetBlendingMode(Fentato.Interface.SourceAlpha srcAlpha, Fentato.Interface.AlphaFunction alphaFunc)
        {
            __Internal.SetBlendingMode(__Instance, srcAlpha, alphaFunc);
        }

        /// <summary>
        /// Slot 35. The size is passed through with no range check.
        /// </summary>
        public virtual void SetPenSize(float size)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_float>(0, 35, 0);
            __slot(__Instance, size);
        }

        public float PenSize()
        {
            var __ret = __Internal.PenSize(__Instance);
            return __ret;
        }

        /// <summary>
        /// A null cursor is sent as a zero pointer, and sync defaults to true.
        /// </summary>
        public void SetViewCursor(Fentato.App.BCursor cursor, bool sync = true)
        {
            var __arg0 = ReferenceEquals(cursor, null) ? global::System.IntPtr.Zero : cursor.__Instance;
            __Internal.SetViewCursor(__Instance, __arg0, sync);
        }

        public bool HasDefaultColors()
        {
            var __ret = __Internal.HasDefaultColors(__Instance);
            return __ret;
        }

        public bool HasSystemColors()
        {
            var __ret = __Internal.HasSystemColors(__Instance);
            return __ret;
        }

        /// <summary>
        /// Calls the native function with only the instance pointer; AdoptSystemColors does the
        /// same.
        /// </summary>
        public void AdoptParentColors()
        {
            __Internal.AdoptParentColors(__Instance);
        }

        public void AdoptSystemColors()
        {
            __Internal.AdoptSystemColors(__Instance);
        }

        /// <summary>
        /// A null view is sent as a zero pointer.
        /// </summary>
        public void AdoptViewColors(Fentato.Interface.BView view)
        {
            var __arg0 = ReferenceEquals(view, null) ? global::System.IntPtr.Zero : view.__Instance;
            __Internal.AdoptViewColors(__Instance, __arg0);
        }

        /// <summary>
        /// Slot 36. Unlike the other value arguments, the color is not sent as a pointer: its
        /// native data is dereferenced and passed as a struct. For that reason a null color is
        /// refused.
        /// </summary>
        public virtual void SetViewColor(Fentato.Interface.RgbColor color)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal>(0, 36, 0);
            if (ReferenceEquals(color, null))
                throw new global::System.ArgumentNullException("color", "Cannot be null because it is passed by value.");
            var __arg0 = color.__Instance;
            __slot(__Instance, *(Fentato.Interface.RgbColor.__Internal*) __arg0);
        }

        /// <summary>
        /// This byte overload calls the native function directly and does not go through
        /// SetViewColor(RgbColor), so a managed override of that method is not reached from here.
        /// alpha defaults to 255.
        /// </summary>
        public void SetViewColor(byte red, byte green, byte blue, byte alpha = 255)
        {
            __Internal.SetViewColor(__Instance, red, green, blue, alpha);
        }

        /// <summary>
        /// Native returns the color struct by value, and RgbColor.__CreateInstance wraps it.
        /// </summary>
        public Fentato.Interface.RgbColor ViewColor()
        {
            var __ret = __Internal.ViewColor(__Instance);
            var __result0 = Fentato.Interface.RgbColor.__CreateInstance(__ret);
            return __result0;
        }

        /// <summary>
        /// which and tint go to native unchanged; tint defaults to 1.
        /// </summary>
        public void SetViewUIColor(Fentato.Interface.ColorWhich which, float tint = 1)
        {
            __Internal.SetViewUIColor(__Instance, which, tint);
        }

        /// <summary>
        /// bitmap may be null, but both rectangles are required. followFlags is passed through, and
        /// options defaults to 3.
        /// </summary>
        public void SetViewBitmap(Fentato.Interface.BBitmap bitmap, Fentato.Interface.BRect srcRect, Fentato.Interface.BRect dstRect, uint followFlags, uint options = 3)
        {
            var __arg0 = ReferenceEquals(bitmap, null) ? global::System.IntPtr.Zero : bitmap.__Instance;
            if (ReferenceEquals(srcRect, null))
                throw new global::System.ArgumentNullException("srcRect", "Cannot be null because it is passed by value.");
            var __arg1 = srcRect.__Instance;
            if (ReferenceEquals(dstRect, null))
                throw new global::System.ArgumentNullException("dstRect", "Cannot be null because it is passed by value.");
            var __arg2 = dstRect.__Instance;
            __Internal.SetViewBitmap(__Instance, __arg0, __arg1, __arg2, followFlags, options);
        }
        
        /// <summary>
        /// Overload without rectangles. bitmap becomes a zero pointer when null, and options again
        /// defaults to 3.
        /// </summary>
        public void SetViewBitmap(Fentato.Interface.BBitmap bitmap, uint followFlags, uint options = 3)
        {
            var __arg0 = ReferenceEquals(bitmap, null) ? global::System.IntPtr.Zero : bitmap.__Instance;
            __Internal.SetViewBitmap(__Instance, __arg0, followFlags, options);
        }

        /// <summary>
        /// Calls the native function with only the instance pointer.
        /// </summary>
        public void ClearViewBitmap()
        {
            __Internal.ClearViewBitmap(__Instance);
        }
        
        /// <summary>
        /// overlay and colorKey become zero pointers when null, while both rectangles are required.
        /// options defaults to 0. The native int result is returned unchanged.
        /// </summary>
        public int SetViewOverlay(Fentato.Interface.BBitmap overlay, Fentato.Interface.BRect srcRect, Fentato.Interface.BRect dstRect, Fentato.Interface.RgbColor colorKey, uint followFlags, uint options = 0)
        {
            var __arg0 = ReferenceEquals(overlay, null) ? global::System.IntPtr.Zero : overlay.__Instance;
            if (ReferenceEquals(srcRect, null))
                throw new global::System.ArgumentNullException("srcRect", "Cannot be null because it is passed by value.");
            var __arg1 = srcRect.__Instance;
            if (ReferenceEquals(dstRect, null))
                throw new global::System.ArgumentNullException("dstRect", "Cannot be null because it is passed by value.");
            var __arg2 = dstRect.__Instance;
            var __arg3 = ReferenceEquals(colorKey, null) ? global::System.IntPtr.Zero : colorKey.__Instance;
            var __ret = __Internal.SetViewOverlay(__Instance, __arg0, __arg1, __arg2, __arg3, followFlags, options);
            return __ret;
        }
    }
}
