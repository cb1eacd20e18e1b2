/*
 * Wraps a native BPictureButton from the "be" library so C# code can create it, query it and
 * subclass it, and so native virtual calls reach overridable managed methods. Each wrapper refers
 * to an unmanaged block laid out as __Internal, and it may own that block. Construction allocates
 * the block, records the pointer-to-wrapper mapping in BArchivable, runs the native constructor
 * and then replaces the object's vtable pointer with a managed copy that VTableLoader builds once.
 * Patched slots point at static hook methods, which look the wrapper up by its this-pointer, wrap
 * pointer arguments and call the virtual member. Dispose undoes these steps in reverse: it unmaps,
 * restores the native vtable, destructs and frees.
 */
namespace Fentato.Interface
{
    using App = global::Fentato.App;
    using Delegates = global::Fentato.Interface.Delegates;
    using Support = global::Fentato.Support;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    public unsafe partial class BPictureButton : global::Fentato.Interface.BControl, global::System.IDisposable
    {
        /// <summary>
        /// Hook delegates are held in static fields because Marshal.GetFunctionPointerForDelegate
        /// does not keep a delegate alive. These references stop the garbage collector from freeing
        /// the callbacks that native code reaches through the patched vtable slots. VTableLoader's
        /// static constructor fills each field once, before any table is patched.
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
        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8 _SetLabelDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_int _SetValueDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _InvokeDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_uint _SetIconDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetEnabledOnDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetEnabledOffDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetDisabledOnDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetDisabledOffDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetBehaviorDelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetMessageDelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr___IntPtr _SetTargetDelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetTarget_1DelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetHandlerForReplyDelegateInstance;

        /// <summary>
        /// Wraps an existing native pointer without copying it and without recording it in the
        /// native-to-managed map, and IntPtr.Zero yields null. Nothing in this class marks the
        /// result as owner, so Dispose here will not free that memory. Unless skipVTables is set,
        /// the protected constructor patches that object with the destructor-only table.
        /// </summary>
        internal static new global::Fentato.Interface.BPictureButton __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.BPictureButton(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns the wrapper already mapped to this pointer when there is one, so one native
        /// object keeps one managed identity. Otherwise it makes a new wrapper and records it only
        /// when saveInstance is set, so that later lookups and native callbacks find it. If the map
        /// holds a wrapper of an unrelated type for this pointer, the cast throws
        /// InvalidCastException.
        /// </summary>
        internal static new global::Fentato.Interface.BPictureButton __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                return (global::Fentato.Interface.BPictureButton) managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Every hook calls this to turn the this-pointer passed by native code into its registered
        /// wrapper. It throws when nothing is mapped, for example after Dispose has removed the
        /// entry. For owned objects it calls SetupVTables with destructorOnly false, which replaces
        /// the table record only when __VTables reports itself transient.
        /// </summary>
        internal static new global::Fentato.Interface.BPictureButton __GetInstance(global::System.IntPtr native)
        {
            if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");

            var result = (global::Fentato.Interface.BPictureButton) managed;
            if (result.__ownsNativeInstance)
                result.SetupVTables(destructorOnly: false);
            return result;
        }

        /// <summary>
        /// Builds an owning wrapper from a struct held by value. The bytes are copied into fresh
        /// unmanaged memory, so the wrapper never points into the caller's copy.
        /// </summary>
        internal new static global::Fentato.Interface.BPictureButton __CreateInstance(global::Fentato.Interface.BPictureButton.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BPictureButton(native, skipVTables);
        }

        /// <summary>
        /// Allocates exactly sizeof(__Internal) bytes, which the StructLayout fixes at 424, and
        /// copies the struct into them with a plain assignment. No native constructor runs, so
        /// pointer fields inside are shared with the source rather than duplicated. The caller owns
        /// the block and must release it with Marshal.FreeHGlobal, which Dispose does when
        /// __ownsNativeInstance is set.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.BPictureButton.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BPictureButton.__Internal));
            *(global::Fentato.Interface.BPictureButton.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The protected constructor runs on the copy first, and it may install the destructor-only
        /// vtable. Only after that is the block marked as owned and mapped, so both are set before
        /// any caller can see the wrapper.
        /// </summary>
        private BPictureButton(global::Fentato.Interface.BPictureButton.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Every construction path passes through here. With a null pointer it only runs the base
        /// constructor and returns, and the public constructors rely on that so they can allocate
        /// and construct the native object themselves afterwards. With a real pointer it installs
        /// the destructor-only table unless skipVTables is set, so a native destruction still
        /// notifies the wrapper through the destructor hook.
        /// </summary>
        protected BPictureButton(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Creates a new native button. frame is required: its native pointer goes to the C++
        /// constructor, which takes the rectangle by value. off, on and message may be null, and
        /// each is then passed as a null pointer. name is marshalled as UTF-8.
        /// </summary>
        public BPictureButton(global::Fentato.Interface.BRect frame, string name, global::Fentato.Interface.BPicture off, global::Fentato.Interface.BPicture on, global::Fentato.App.BMessage message, uint behavior, uint resizingMode, uint flgs = 570425344) : this((global::Fentato.Interface.BPictureButton.__Internal*) null)
        {
            // frame is passed by value to native code, so there is no null form of it.
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            var __arg0 = ReferenceEquals(frame, null) ? global::System.IntPtr.Zero : frame.__Instance;
            var __arg1 = off is null ? global::System.IntPtr.Zero : off.__Instance;
            var __arg2 = on is null ? global::System.IntPtr.Zero : on.__Instance;
            var __arg3 = message is null ? global::System.IntPtr.Zero : message.__Instance;
            // The block is allocated, marked owned and mapped before the native constructor runs.
            // The pointer therefore already resolves to this wrapper if anything looks it up while
            // construction is in progress.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BPictureButton.__Internal));
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Interface.BPictureButton.__Internal.ctor(__Instance, __arg0, name, __arg1, __arg2, __arg3, behavior, resizingMode, flgs);
            // The vtable swap must come after the native constructor, because a C++ constructor
            // writes its own vtable pointer at offset 0 and would overwrite an earlier patch. An
            // exact BPictureButton gets the destructor-only table. For a subclass such as MyButton
            // the full name differs from "Fentato.Interface.BPictureButton", so destructorOnly is
            // false and every hooked slot is routed to managed code, where the subclass overrides
            // run.
            SetupVTables(GetType().FullName == "Fentato.Interface.BPictureButton");
        }

        /// <summary>
        /// Rebuilds a button from an archived message through the native archive constructor. It
        /// follows the same order as the frame constructor: allocate, mark owned, map, construct,
        /// patch. A null archive is passed as a null pointer.
        /// </summary>
        public BPictureButton(global::Fentato.App.BMessage archive) : this((global::Fentato.Interface.BPictureButton.__Internal*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BPictureButton.__Internal));
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
            global::Fentato.Interface.BPictureButton.__Internal.ctor(__Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BPictureButton");
        }

        /// <summary>
        /// Convenience form that forwards fixed resizing-mode and view-flag values to the full
        /// constructor. behavior defaults to 0 when omitted.
        /// </summary>
        public BPictureButton(global::Fentato.Interface.BRect frame, string name, global::Fentato.Interface.BPicture off, global::Fentato.Interface.BPicture on, global::Fentato.App.BMessage message, uint behavior = 0) : this(frame, name, off, on, message, behavior, 4626, 570425344)
        {
        }

        /// <summary>
        /// The finalizer runs the native destructor only for memory this wrapper allocated. A
        /// wrapper over a borrowed pointer only drops its mapping and puts the native vtable back.
        /// </summary>
        ~BPictureButton()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Tears the object down in the reverse order of construction. The zero check makes
        /// repeated calls no-ops, because the last step clears __Instance.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<global::Fentato.Support.BArchivable> __dummy;
            // The mapping is dropped first, and then the saved native vtable pointer is written
            // back at offset 0. In that order, any virtual call the native destructor makes
            // reaches native code rather than a hook that would now fail to find this wrapper and
            // throw.
            global::Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out __dummy);
            *(global::System.IntPtr*)(__Instance + 0) = __VTables.Tables[0];
            // The destructor is fetched from slot 0 of the saved native table, not from the
            // managed copy, so this call does not re-enter _dtorDelegateHook and recurse into
            // Dispose.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            // Memory is freed only when this wrapper allocated it. Blocks reached through a
            // borrowed pointer are left allocated.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Clearing the pointer is what makes a second Dispose, or the finalizer after an
            // explicit Dispose, return at the zero check.
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Asks the native getter for the picture pointer and wraps it with saveInstance set, so
        /// the wrapper is recorded and repeated calls return the same object. A null native pointer
        /// gives null.
        /// </summary>
        public global::Fentato.Interface.BPicture EnabledOff()
        {
            return global::Fentato.Interface.BPicture.__GetOrCreateInstance(global::Fentato.Interface.BPictureButton.__Internal.EnabledOff((__Instance)), true, false);
        }

        /// <summary>
        /// This member and the others down to MouseMoved forward to BControl's implementation
        /// unchanged. When the full table is installed, native code reaches them through the
        /// matching hooks, and a subclass override replaces the forwarding.
        /// </summary>
        public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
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

        public override void ResizeToPreferred()
        {
            base.ResizeToPreferred();
        }

        public override void GetPreferredSize(ref float _width, ref float _height)
        {
            base.GetPreferredSize(ref _width, ref _height);
        }

        public override void FrameMoved(global::Fentato.Interface.BPoint newPosition)
        {
            base.FrameMoved(newPosition);
        }

        public override void FrameResized(float newWidth, float newHeight)
        {
            base.FrameResized(newWidth, newHeight);
        }

        public override void WindowActivated(bool active)
        {
            base.WindowActivated(active);
        }

        public override void MakeFocus(bool focus = true)
        {
            base.MakeFocus(focus);
        }

        public override void Draw(global::Fentato.Interface.BRect updateRect)
        {
            base.Draw(updateRect);
        }

        public override void MessageReceived(global::Fentato.App.BMessage message)
        {
            base.MessageReceived(message);
        }

        public override void KeyDown(string bytes, int numBytes)
        {
            base.KeyDown(bytes, numBytes);
        }

        public override void MouseDown(global::Fentato.Interface.BPoint where)
        {
            base.MouseDown(where);
        }

        public override void MouseUp(global::Fentato.Interface.BPoint where)
        {
            base.MouseUp(where);
        }

        public override void MouseMoved(global::Fentato.Interface.BPoint where, uint code, global::Fentato.App.BMessage dragMessage)
        {
            base.MouseMoved(where, code, dragMessage);
        }

        /// <summary>
        /// Calls slot 72 of the saved native table, so it reaches the native setter even though
        /// slot 72 of the managed table is patched to _SetEnabledOnDelegateHook. A subclass
        /// override that calls base therefore goes to native code rather than back through the hook
        /// into itself. A null picture is passed as a null pointer.
        /// </summary>
        public virtual void SetEnabledOn(global::Fentato.Interface.BPicture picture)
        {
            __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 72, 0)(__Instance, picture is null ? global::System.IntPtr.Zero : picture.__Instance);
        }

        /// <summary>
        /// Uses the same route through slot 73, which is the slot patched for
        /// _SetEnabledOffDelegateHook in the full table.
        /// </summary>
        public virtual void SetEnabledOff(global::Fentato.Interface.BPicture picture)
        {
            __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 73, 0)(__Instance, picture is null ? global::System.IntPtr.Zero : picture.__Instance);
        }

        /// <summary>
        /// Uses the same route through slot 74, which is patched for _SetDisabledOnDelegateHook.
        /// </summary>
        public virtual void SetDisabledOn(global::Fentato.Interface.BPicture picture)
        {
            __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 74, 0)(__Instance, picture is null ? global::System.IntPtr.Zero : picture.__Instance);
        }

        /// <summary>
        /// Uses the same route through slot 75, which is patched for _SetDisabledOffDelegateHook.
        /// </summary>
        public virtual void SetDisabledOff(global::Fentato.Interface.BPicture picture)
        {
            __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 75, 0)(__Instance, picture is null ? global::System.IntPtr.Zero : picture.__Instance);
        }

        /// <summary>
        /// Follows the same lookup-or-wrap pattern as EnabledOff, and records the wrapper in the
        /// map.
        /// </summary>
        public global::Fentato.Interface.BPicture EnabledOn()
        {
            return global::Fentato.Interface.BPicture.__GetOrCreateInstance(global::Fentato.Interface.BPictureButton.__Internal.EnabledOn((__Instance)), true, false);
        }

        public global::Fentato.Interface.BPicture DisabledOff()
        {
            return global::Fentato.Interface.BPicture.__GetOrCreateInstance(global::Fentato.Interface.BPictureButton.__Internal.DisabledOff((__Instance)), true, false);
        }

        public global::Fentato.Interface.BPicture DisabledOn()
        {
            return global::Fentato.Interface.BPicture.__GetOrCreateInstance(global::Fentato.Interface.BPictureButton.__Internal.DisabledOn((__Instance)), true, false);
        }

        /// <summary>
        /// Dispatches through slot 76 of the saved native table, so an override that calls base
        /// reaches the native setter and not _SetBehaviorDelegateHook.
        /// </summary>
        public virtual void SetBehavior(uint behavior)
        {
            __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_uint>(0, 76, 0)(__Instance, behavior);
        }

        /// <summary>
        /// Reads the value through the exported const getter rather than through a vtable slot, so
        /// no hook runs and no subclass can intercept it.
        /// </summary>
        public uint Behavior()
        {
            var __ret = global::Fentato.Interface.BPictureButton.__Internal.Behavior((__Instance));
            return __ret;
        }

        /// <summary>
        /// SetValue, Invoke, ResolveSpecifier, GetSupportedSuites, Perform and SetIcon also forward
        /// to the base class unchanged. Invoke's message defaults to null.
        /// </summary>
        public override void SetValue(int value)
        {
            base.SetValue(value);
        }

        public override int Invoke(global::Fentato.App.BMessage message = default(global::Fentato.App.BMessage))
        {
            return base.Invoke(message);
        }

        public override global::Fentato.App.BHandler ResolveSpecifier(global::Fentato.App.BMessage message, int index, global::Fentato.App.BMessage specifier, int what, string property)
        {
            return base.ResolveSpecifier(message, index, specifier, what, property);
        }

        public override int GetSupportedSuites(global::Fentato.App.BMessage data)
        {
            return base.GetSupportedSuites(data);
        }

        public override int Perform(uint code, global::System.IntPtr data)
        {
            return base.Perform(code, data);
        }

        public override int SetIcon(global::Fentato.Interface.BBitmap icon, uint flags = 0)
        {
            return base.SetIcon(icon, flags);
        }

        /// <summary>
        /// Calls the native static factory on the archive and wraps the returned pointer through
        /// BArchivable's lookup with saveInstance set, so the result is recorded. The return type
        /// is BArchivable, so callers cast it to the type they expect.
        /// </summary>
        public static new global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage archive)
        {
            var __ret = global::Fentato.Interface.BPictureButton.__Internal.Instantiate((archive is null ? global::System.IntPtr.Zero : archive.__Instance));
            return global::Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
        }

        /// <summary>
        /// Each conversion constructs a new native button from the message and allocates fresh
        /// unmanaged memory that the resulting wrapper owns. Converting the same message twice
        /// gives two separate objects.
        /// </summary>
        public static implicit operator global::Fentato.Interface.BPictureButton(global::Fentato.App.BMessage archive)
        {
            return new global::Fentato.Interface.BPictureButton(archive);
        }

        /// <summary>
        /// Native destruction through either patched destructor slot lands here. Dispose then
        /// restores the native table, runs the real destructor from slot 0 and frees the block if
        /// this wrapper owns it.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).Dispose(disposing: true, callNativeDtor: true);
        }

        /// <summary>
        /// All hooks share one shape. Each resolves the wrapper from the this-pointer, wraps
        /// pointer arguments, calls the virtual member so subclass overrides run, and hands plain
        /// return values back unchanged. Arguments are wrapped without saveInstance, so a temporary
        /// such as this archive is not added to the map unless it was already there.
        /// </summary>
        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
        {
            var __target = __GetInstance(__instance);
            var _archive = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            int __ret = __target.Archive(_archive, deep);
            return __ret;
        }

        /// <summary>
        /// data crosses as a raw pointer with no wrapping, and the override receives exactly what
        /// native code passed.
        /// </summary>
        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint code, global::System.IntPtr data)
        {
            var __target = __GetInstance(__instance);
            int __ret = __target.Perform(code, data);
            return __ret;
        }

        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var _archive = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            int __ret = __target.AllUnarchived(_archive);
            return __ret;
        }

        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var _archive = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            int __ret = __target.AllArchived(_archive);
            return __ret;
        }

        /// <summary>
        /// A message that native code dispatches to this view arrives here and goes to the virtual
        /// MessageReceived, so a subclass sees it before or instead of BControl's handling.
        /// </summary>
        private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var __target = __GetInstance(__instance);
            var _message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            __target.MessageReceived(_message);
        }

        /// <summary>
        /// The handler, filter and filter-list hooks below work the same way: they wrap the native
        /// pointer and forward it to the inherited handler methods.
        /// </summary>
        private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            var __target = __GetInstance(__instance);
            var _handler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            __target.SetNextHandler(_handler);
        }

        private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var _filter = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            __target.AddFilter(_filter);
        }

        /// <summary>
        /// The managed bool result goes back to native code under the default bool marshalling of
        /// this delegate signature.
        /// </summary>
        private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var _filter = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            bool __ret = __target.RemoveFilter(_filter);
            return __ret;
        }

        private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
        {
            var __target = __GetInstance(__instance);
            var _filters = global::Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
            __target.SetFilterList(_filters);
        }

        /// <summary>
        /// property arrives as UTF-8 and is marshalled to a managed string. The handler the
        /// override returns goes back as its native pointer, or as a null pointer when the override
        /// returns null.
        /// </summary>
        private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property)
        {
            var __target = __GetInstance(__instance);
            var _message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var _specifier = global::Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
            var __ret = __target.ResolveSpecifier(_message, index, _specifier, what, property);
            return __ret is null ? global::System.IntPtr.Zero : __ret.__Instance;
        }

        private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data)
        {
            var __target = __GetInstance(__instance);
            var _data = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
            int __ret = __target.GetSupportedSuites(_data);
            return __ret;
        }

        private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
        {
            var __target = __GetInstance(__instance);
            var _notice = global::Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
            __target.SendNotices(what, _notice);
        }

        private static void _AttachedToWindowDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.AttachedToWindow();
        }

        private static void _AllAttachedDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.AllAttached();
        }

        private static void _DetachedFromWindowDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.DetachedFromWindow();
        }

        private static void _AllDetachedDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.AllDetached();
        }

        /// <summary>
        /// Rectangles, points and fonts are wrapped with the last argument false, while messages
        /// and other handler-side objects use true. Because saveInstance is false, a Draw call on
        /// an unmapped rectangle gets a new wrapper each time.
        /// </summary>
        private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var __target = __GetInstance(__instance);
            var _updateRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false);
            __target.Draw(_updateRect);
        }

        private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
        {
            var __target = __GetInstance(__instance);
            var _where = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
            __target.MouseDown(_where);
        }

        private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
        {
            var __target = __GetInstance(__instance);
            var _where = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
            __target.MouseUp(_where);
        }

        private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where, uint code, global::System.IntPtr dragMessage)
        {
            var __target = __GetInstance(__instance);
            var _where = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
            var _dragMessage = global::Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, true);
            __target.MouseMoved(_where, code, _dragMessage);
        }

        private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool active)
        {
            var __target = __GetInstance(__instance);
            __target.WindowActivated(active);
        }

        /// <summary>
        /// The key bytes arrive through the UTF-8 custom marshaler as a string, and numBytes is
        /// passed along as native code sent it. The string is not trimmed to numBytes here.
        /// </summary>
        private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
        {
            var __target = __GetInstance(__instance);
            __target.KeyDown(bytes, numBytes);
        }

        private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
        {
            var __target = __GetInstance(__instance);
            __target.KeyUp(bytes, numBytes);
        }

        private static void _PulseDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Pulse();
        }

        private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newPosition)
        {
            var __target = __GetInstance(__instance);
            var _newPosition = global::Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition, false, false);
            __target.FrameMoved(_newPosition);
        }

        private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float newWidth, float newHeight)
        {
            var __target = __GetInstance(__instance);
            __target.FrameResized(newWidth, newHeight);
        }

        private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr scrollView)
        {
            var __target = __GetInstance(__instance);
            var _scrollView = global::Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, true);
            __target.TargetedByScrollView(_scrollView);
        }

        private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
        {
            var __target = __GetInstance(__instance);
            var _region = global::Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, true);
            __target.ConstrainClippingRegion(_region);
        }

        /// <summary>
        /// The drawing mode crosses as an enum value by value and needs no wrapping.
        /// </summary>
        private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.DrawingMode mode)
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
        /// Colours arrive as the native struct by value. RgbColor.__CreateInstance builds the
        /// managed colour from that copy, so changes to it do not reach native memory.
        /// </summary>
        private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            __target.SetViewColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            __target.SetHighColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            __target.SetLowColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint mask)
        {
            var __target = __GetInstance(__instance);
            var _font = global::Fentato.Interface.BFont.__GetOrCreateInstance(font, false, false);
            __target.SetFont(_font, mask);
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
            var _where = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
            __target.ScrollTo(_where);
        }

        private static void _MakeFocusDelegateHook(global::System.IntPtr __instance, bool focus)
        {
            var __target = __GetInstance(__instance);
            __target.MakeFocus(focus);
        }

        private static void _ShowDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Show();
        }

        private static void _HideDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Hide();
        }

        private static void _ResizeToPreferredDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.ResizeToPreferred();
        }

        private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var __target = __GetInstance(__instance);
            var _updateRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false);
            __target.DrawAfterChildren(_updateRect);
        }

        private static void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var ___ret = __target.MinSize();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) ___ret.__Instance;
        }

        private static void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var ___ret = __target.MaxSize();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) ___ret.__Instance;
        }

        private static void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var ___ret = __target.PreferredSize();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) ___ret.__Instance;
        }

        /// <summary>
        /// Works the same way as the size hooks, but copies a BAlignment struct into the result
        /// buffer.
        /// </summary>
        private static void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var ___ret = __target.LayoutAlignment();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BAlignment.__Internal*) @return = *(global::Fentato.Interface.BAlignment.__Internal*) ___ret.__Instance;
        }

        private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            bool __ret = __target.HasHeightForWidth();
            return __ret;
        }

        private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
        {
            var __target = __GetInstance(__instance);
            var _layout = global::Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false, false);
            __target.SetLayout(_layout);
        }

        private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr __instance, bool descendants)
        {
            var __target = __GetInstance(__instance);
            __target.LayoutInvalidated(descendants);
        }

        private static void _DoLayoutDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.DoLayout();
        }

        /// <summary>
        /// The point arrives by value and is wrapped from that copy. _tip points to a BToolTip
        /// pointer, so it is dereferenced once to reach the current tooltip. When _tip itself is
        /// null, IntPtr.Zero is passed to the lookup instead.
        /// </summary>
        private static bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = global::Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == IntPtr.Zero ? global::System.IntPtr.Zero : new global::System.IntPtr(*(void**) _tip), false, false);
            bool __ret = __target.GetToolTipAt(global::Fentato.Interface.BPoint.__CreateInstance(point), __arg0);
            return __ret;
        }

        private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.LayoutChanged();
        }

        private static void _SetLabelDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string)
        {
            var __target = __GetInstance(__instance);
            __target.SetLabel(@string);
        }

        private static void _SetValueDelegateHook(global::System.IntPtr __instance, int value)
        {
            var __target = __GetInstance(__instance);
            __target.SetValue(value);
        }

        private static void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool enabled)
        {
            var __target = __GetInstance(__instance);
            __target.SetEnabled(enabled);
        }

        /// <summary>
        /// Both slot 67 and slot 88 of the full table lead to this hook.
        /// </summary>
        private static int _InvokeDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var __target = __GetInstance(__instance);
            var _message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            int __ret = __target.Invoke(_message);
            return __ret;
        }

        private static int _SetIconDelegateHook(global::System.IntPtr __instance, global::System.IntPtr icon, uint flags)
        {
            var __target = __GetInstance(__instance);
            var _icon = global::Fentato.Interface.BBitmap.__GetOrCreateInstance(icon, false, true);
            int __ret = __target.SetIcon(_icon, flags);
            return __ret;
        }

        /// <summary>
        /// This hook and the three after it route native calls to the picture setters through the
        /// virtual members. A subclass override therefore sees each picture the native side sets,
        /// and it reaches the native setter when it calls base.
        /// </summary>
        private static void _SetEnabledOnDelegateHook(global::System.IntPtr __instance, global::System.IntPtr picture)
        {
            var __target = __GetInstance(__instance);
            var _picture = global::Fentato.Interface.BPicture.__GetOrCreateInstance(picture, false, true);
            __target.SetEnabledOn(_picture);
        }

        private static void _SetEnabledOffDelegateHook(global::System.IntPtr __instance, global::System.IntPtr picture)
        {
            var __target = __GetInstance(__instance);
            var _picture = global::Fentato.Interface.BPicture.__GetOrCreateInstance(picture, false, true);
            __target.SetEnabledOff(_picture);
        }

        private static void _SetDisabledOnDelegateHook(global::System.IntPtr __instance, global::System.IntPtr picture)
        {
            var __target = __GetInstance(__instance);
            var _picture = global::Fentato.Interface.BPicture.__GetOrCreateInstance(picture, false, true);
            __target.SetDisabledOn(_picture);
        }

        private static void _SetDisabledOffDelegateHook(global::System.IntPtr __instance, global::System.IntPtr picture)
        {
            var __target = __GetInstance(__instance);
            var _picture = global::Fentato.Interface.BPicture.__GetOrCreateInstance(picture, false, true);
            __target.SetDisabledOff(_picture);
        }

        private static void _SetBehaviorDelegateHook(global::System.IntPtr __instance, uint behavior)
        {
            var __target = __GetInstance(__instance);
            __target.SetBehavior(behavior);
        }

        private static int _SetMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var __target = __GetInstance(__instance);
            var _message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            int __ret = __target.SetMessage(_message);
            return __ret;
        }

        /// <summary>
        /// This hook serves the two-argument SetTarget overload, with handler and looper wrapped
        /// separately. The messenger overload below has its own slot and its own thunk.
        /// </summary>
        private static int _SetTargetDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler, global::System.IntPtr looper)
        {
            var __target = __GetInstance(__instance);
            var _handler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            var _looper = global::Fentato.App.BLooper.__GetOrCreateInstance(looper, false, true);
            int __ret = __target.SetTarget(_handler, _looper);
            return __ret;
        }

        private static int _SetTarget_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr messenger)
        {
            var __target = __GetInstance(__instance);
            var _messenger = global::Fentato.App.BMessenger.__GetOrCreateInstance(messenger, false, false);
            int __ret = __target.SetTarget(_messenger);
            return __ret;
        }

        private static int _SetHandlerForReplyDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            var __target = __GetInstance(__instance);
            var _handler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            int __ret = __target.SetHandlerForReply(_handler);
            return __ret;
        }

        /// <summary>
        /// Returns the table record for this wrapper and captures the object's current vtable
        /// pointer on first access. SetupVTables reads this before it patches, so the captured
        /// pointer is the native one that Dispose later writes back.
        /// </summary>
        internal override global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*)(__Instance + 0) };
                return __vtables;
            }
            set { __vtables = value; }
        }

        /// <summary>
        /// Replaces the record with VTableLoader's shared VTables only when __VTables reports
        /// itself transient. That shared record's Tables entry holds the native vtable pointer
        /// taken from the first instance patched, and the loader also swaps this instance's vptr.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = BPictureButton.VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// The native float pointers are turned into refs, so whatever the managed override writes
        /// lands directly in the caller's variables. For example, an override that sets _width to
        /// 120 leaves 120 in the native float.
        /// </summary>
        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BPictureButton.__GetInstance(__instance);
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        /// <summary>
        /// width arrives by value, while min, max and preferred are out-pointers written through
        /// refs in the same way.
        /// </summary>
        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BPictureButton.__GetInstance(__instance);
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// Builds the patched vtables once per process and installs one of them into each instance.
        /// Thunks holds native entry points for the 69 hooks. ManagedVTables is a copy with every
        /// hooked slot replaced, and ManagedVTablesDtorOnly is a copy where only the destructor
        /// slots are replaced. All instances share these tables, so they rely on every patched
        /// object having the same native vtable as the first one used as template.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Marked volatile so that the unlocked check in SetupVTables sees the write made after
            /// both tables are complete.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// Holds a single entry because only the primary vtable at offset 0 is replaced. The
            /// second vtable pointer inside the object, vptr_BInvoker, stays as the native
            /// constructor set it.
            /// </summary>
            private static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            /// <summary>
            /// Index i holds the native-callable pointer for the i-th hook in the static
            /// constructor. For example, Thunks[0] is the destructor hook and Thunks[68] is the
            /// SetHandlerForReply hook.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[69];

            /// <summary>
            /// This record is returned to every wrapper. Tables[0] is the native vtable pointer of
            /// the first instance seen, and Methods[0] has room for delegates for 94 slots.
            /// </summary>
            private static global::CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Passed to each CloneTable call. Holding it in a static list keeps the handles, and
            /// with them the cloned table memory, reachable for the rest of the process.
            /// </summary>
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Runs before the first SetupVTables call. Using += on a null static field just
            /// assigns the method, so each field ends up holding a single delegate, and its
            /// function pointer is then taken below.
            /// </summary>
            static VTableLoader()
            {
                BPictureButton._dtorDelegateInstance += _dtorDelegateHook;
                BPictureButton._ArchiveDelegateInstance += _ArchiveDelegateHook;
                BPictureButton._PerformDelegateInstance += _PerformDelegateHook;
                BPictureButton._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                BPictureButton._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                BPictureButton._MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
                BPictureButton._SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
                BPictureButton._AddFilterDelegateInstance += _AddFilterDelegateHook;
                BPictureButton._RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
                BPictureButton._SetFilterListDelegateInstance += _SetFilterListDelegateHook;
                BPictureButton._ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
                BPictureButton._GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
                BPictureButton._SendNoticesDelegateInstance += _SendNoticesDelegateHook;
                BPictureButton._AttachedToWindowDelegateInstance += _AttachedToWindowDelegateHook;
                BPictureButton._AllAttachedDelegateInstance += _AllAttachedDelegateHook;
                BPictureButton._DetachedFromWindowDelegateInstance += _DetachedFromWindowDelegateHook;
                BPictureButton._AllDetachedDelegateInstance += _AllDetachedDelegateHook;
                BPictureButton._DrawDelegateInstance += _DrawDelegateHook;
                BPictureButton._MouseDownDelegateInstance += _MouseDownDelegateHook;
                BPictureButton._MouseUpDelegateInstance += _MouseUpDelegateHook;
                BPictureButton._MouseMovedDelegateInstance += _MouseMovedDelegateHook;
                BPictureButton._WindowActivatedDelegateInstance += _WindowActivatedDelegateHook;
                BPictureButton._KeyDownDelegateInstance += _KeyDownDelegateHook;
                BPictureButton._KeyUpDelegateInstance += _KeyUpDelegateHook;
                BPictureButton._PulseDelegateInstance += _PulseDelegateHook;
                BPictureButton._FrameMovedDelegateInstance += _FrameMovedDelegateHook;
                BPictureButton._FrameResizedDelegateInstance += _FrameResizedDelegateHook;
                BPictureButton._TargetedByScrollViewDelegateInstance += _TargetedByScrollViewDelegateHook;
                BPictureButton._ConstrainClippingRegionDelegateInstance += _ConstrainClippingRegionDelegateHook;
                BPictureButton._SetDrawingModeDelegateInstance += _SetDrawingModeDelegateHook;
                BPictureButton._SetPenSizeDelegateInstance += _SetPenSizeDelegateHook;
                BPictureButton._SetViewColorDelegateInstance += _SetViewColorDelegateHook;
                BPictureButton._SetHighColorDelegateInstance += _SetHighColorDelegateHook;
                BPictureButton._SetLowColorDelegateInstance += _SetLowColorDelegateHook;
                BPictureButton._SetFontDelegateInstance += _SetFontDelegateHook;
                BPictureButton._SetFlagsDelegateInstance += _SetFlagsDelegateHook;
                BPictureButton._SetResizingModeDelegateInstance += _SetResizingModeDelegateHook;
                BPictureButton._ScrollTo_1DelegateInstance += _ScrollTo_1DelegateHook;
                BPictureButton._MakeFocusDelegateInstance += _MakeFocusDelegateHook;
                BPictureButton._ShowDelegateInstance += _ShowDelegateHook;
                BPictureButton._HideDelegateInstance += _HideDelegateHook;
                BPictureButton._GetPreferredSizeDelegateInstance += _GetPreferredSizeDelegateHook;
                BPictureButton._ResizeToPreferredDelegateInstance += _ResizeToPreferredDelegateHook;
                BPictureButton._DrawAfterChildrenDelegateInstance += _DrawAfterChildrenDelegateHook;
                BPictureButton._MinSizeDelegateInstance += _MinSizeDelegateHook;
                BPictureButton._MaxSizeDelegateInstance += _MaxSizeDelegateHook;
                BPictureButton._PreferredSizeDelegateInstance += _PreferredSizeDelegateHook;
                BPictureButton._LayoutAlignmentDelegateInstance += _LayoutAlignmentDelegateHook;
                BPictureButton._HasHeightForWidthDelegateInstance += _HasHeightForWidthDelegateHook;
                BPictureButton._GetHeightForWidthDelegateInstance += _GetHeightForWidthDelegateHook;
                BPictureButton._SetLayoutDelegateInstance += _SetLayoutDelegateHook;
                BPictureButton._LayoutInvalidatedDelegateInstance += _LayoutInvalidatedDelegateHook;
                BPictureButton._DoLayoutDelegateInstance += _DoLayoutDelegateHook;
                BPictureButton._GetToolTipAtDelegateInstance += _GetToolTipAtDelegateHook;
                BPictureButton._LayoutChangedDelegateInstance += _LayoutChangedDelegateHook;
                BPictureButton._SetLabelDelegateInstance += _SetLabelDelegateHook;
                BPictureButton._SetValueDelegateInstance += _SetValueDelegateHook;
                BPictureButton._SetEnabledDelegateInstance += _SetEnabledDelegateHook;
                BPictureButton._InvokeDelegateInstance += _InvokeDelegateHook;
                BPictureButton._SetIconDelegateInstance += _SetIconDelegateHook;
                BPictureButton._SetEnabledOnDelegateInstance += _SetEnabledOnDelegateHook;
                BPictureButton._SetEnabledOffDelegateInstance += _SetEnabledOffDelegateHook;
                BPictureButton._SetDisabledOnDelegateInstance += _SetDisabledOnDelegateHook;
                BPictureButton._SetDisabledOffDelegateInstance += _SetDisabledOffDelegateHook;
                BPictureButton._SetBehaviorDelegateInstance += _SetBehaviorDelegateHook;
                BPictureButton._SetMessageDelegateInstance += _SetMessageDelegateHook;
                BPictureButton._SetTargetDelegateInstance += _SetTargetDelegateHook;
                BPictureButton._SetTarget_1DelegateInstance += _SetTarget_1DelegateHook;
                BPictureButton._SetHandlerForReplyDelegateInstance += _SetHandlerForReplyDelegateHook;
                // The order of these assignments fixes the thunk numbers that the slot patching
                // refers to. Moving one changes which hook a slot calls.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(BPictureButton._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(BPictureButton._ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(BPictureButton._PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(BPictureButton._AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(BPictureButton._AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(BPictureButton._MessageReceivedDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetNextHandlerDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(BPictureButton._AddFilterDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(BPictureButton._RemoveFilterDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetFilterListDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate(BPictureButton._ResolveSpecifierDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate(BPictureButton._GetSupportedSuitesDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SendNoticesDelegateInstance);
                Thunks[13] = Marshal.GetFunctionPointerForDelegate(BPictureButton._AttachedToWindowDelegateInstance);
                Thunks[14] = Marshal.GetFunctionPointerForDelegate(BPictureButton._AllAttachedDelegateInstance);
                Thunks[15] = Marshal.GetFunctionPointerForDelegate(BPictureButton._DetachedFromWindowDelegateInstance);
                Thunks[16] = Marshal.GetFunctionPointerForDelegate(BPictureButton._AllDetachedDelegateInstance);
                Thunks[17] = Marshal.GetFunctionPointerForDelegate(BPictureButton._DrawDelegateInstance);
                Thunks[18] = Marshal.GetFunctionPointerForDelegate(BPictureButton._MouseDownDelegateInstance);
                Thunks[19] = Marshal.GetFunctionPointerForDelegate(BPictureButton._MouseUpDelegateInstance);
                Thunks[20] = Marshal.GetFunctionPointerForDelegate(BPictureButton._MouseMovedDelegateInstance);
                Thunks[21] = Marshal.GetFunctionPointerForDelegate(BPictureButton._WindowActivatedDelegateInstance);
                Thunks[22] = Marshal.GetFunctionPointerForDelegate(BPictureButton._KeyDownDelegateInstance);
                Thunks[23] = Marshal.GetFunctionPointerForDelegate(BPictureButton._KeyUpDelegateInstance);
                Thunks[24] = Marshal.GetFunctionPointerForDelegate(BPictureButton._PulseDelegateInstance);
                Thunks[25] = Marshal.GetFunctionPointerForDelegate(BPictureButton._FrameMovedDelegateInstance);
                Thunks[26] = Marshal.GetFunctionPointerForDelegate(BPictureButton._FrameResizedDelegateInstance);
                Thunks[27] = Marshal.GetFunctionPointerForDelegate(BPictureButton._TargetedByScrollViewDelegateInstance);
                Thunks[28] = Marshal.GetFunctionPointerForDelegate(BPictureButton._ConstrainClippingRegionDelegateInstance);
                Thunks[29] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetDrawingModeDelegateInstance);
                Thunks[30] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetPenSizeDelegateInstance);
                Thunks[31] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetViewColorDelegateInstance);
                Thunks[32] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetHighColorDelegateInstance);
                Thunks[33] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetLowColorDelegateInstance);
                Thunks[34] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetFontDelegateInstance);
                Thunks[35] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetFlagsDelegateInstance);
                Thunks[36] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetResizingModeDelegateInstance);
                Thunks[37] = Marshal.GetFunctionPointerForDelegate(BPictureButton._ScrollTo_1DelegateInstance);
                Thunks[38] = Marshal.GetFunctionPointerForDelegate(BPictureButton._MakeFocusDelegateInstance);
                Thunks[39] = Marshal.GetFunctionPointerForDelegate(BPictureButton._ShowDelegateInstance);
                Thunks[40] = Marshal.GetFunctionPointerForDelegate(BPictureButton._HideDelegateInstance);
                Thunks[41] = Marshal.GetFunctionPointerForDelegate(BPictureButton._GetPreferredSizeDelegateInstance);
                Thunks[42] = Marshal.GetFunctionPointerForDelegate(BPictureButton._ResizeToPreferredDelegateInstance);
                Thunks[43] = Marshal.GetFunctionPointerForDelegate(BPictureButton._DrawAfterChildrenDelegateInstance);
                Thunks[44] = Marshal.GetFunctionPointerForDelegate(BPictureButton._MinSizeDelegateInstance);
                Thunks[45] = Marshal.GetFunctionPointerForDelegate(BPictureButton._MaxSizeDelegateInstance);
                Thunks[46] = Marshal.GetFunctionPointerForDelegate(BPictureButton._PreferredSizeDelegateInstance);
                Thunks[47] = Marshal.GetFunctionPointerForDelegate(BPictureButton._LayoutAlignmentDelegateInstance);
                Thunks[48] = Marshal.GetFunctionPointerForDelegate(BPictureButton._HasHeightForWidthDelegateInstance);
                Thunks[49] = Marshal.GetFunctionPointerForDelegate(BPictureButton._GetHeightForWidthDelegateInstance);
                Thunks[50] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetLayoutDelegateInstance);
                Thunks[51] = Marshal.GetFunctionPointerForDelegate(BPictureButton._LayoutInvalidatedDelegateInstance);
                Thunks[52] = Marshal.GetFunctionPointerForDelegate(BPictureButton._DoLayoutDelegateInstance);
                Thunks[53] = Marshal.GetFunctionPointerForDelegate(BPictureButton._GetToolTipAtDelegateInstance);
                Thunks[54] = Marshal.GetFunctionPointerForDelegate(BPictureButton._LayoutChangedDelegateInstance);
                Thunks[55] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetLabelDelegateInstance);
                Thunks[56] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetValueDelegateInstance);
                Thunks[57] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetEnabledDelegateInstance);
                Thunks[58] = Marshal.GetFunctionPointerForDelegate(BPictureButton._InvokeDelegateInstance);
                Thunks[59] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetIconDelegateInstance);
                Thunks[60] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetEnabledOnDelegateInstance);
                Thunks[61] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetEnabledOffDelegateInstance);
                Thunks[62] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetDisabledOnDelegateInstance);
                Thunks[63] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetDisabledOffDelegateInstance);
                Thunks[64] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetBehaviorDelegateInstance);
                Thunks[65] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetMessageDelegateInstance);
                Thunks[66] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetTargetDelegateInstance);
                Thunks[67] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetTarget_1DelegateInstance);
                Thunks[68] = Marshal.GetFunctionPointerForDelegate(BPictureButton._SetHandlerForReplyDelegateInstance);
            }

            /// <summary>
            /// Patches the given instance and returns the shared table record. The first call
            /// clones that instance's native vtable into both managed tables, and later calls reuse
            /// those tables whatever object they receive.
            /// </summary>
            public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking: the outer test skips the lock once setup is done, and
                // the inner test stops a thread that waited on the lock from rebuilding tables
                // that are already in use.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The template object's own vptr is kept as the native table. Dispose
                            // restores it, and the picture and behavior setters fetch their native
                            // targets from it.
                            VTables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*)(instance + 0) };
                            VTables.Methods = new global::System.Delegate[1][];
                            // CloneTable gets SafeHandles and the count 94, the same slot count as
                            // Methods below. The destructor-only copy then gets the destructor
                            // hook in slots 1 and 83 and leaves every other entry at its native
                            // target.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance + 0, 0, 94, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTablesDtorOnly[0][83] = Thunks[0];
                            // The full copy is patched with every hook. Slots 0, 6, 15 to 17, 60
                            // to 63, 69 to 71, 77 to 82 and 89 to 93 keep their native targets.
                            // Slots 72 to 76 match the indices the picture and behavior setters
                            // use to reach native code through the saved table.
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance + 0, 0, 94, 2);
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
                            // Slot 83 takes the destructor hook in both tables, as slot 1 does, so
                            // either destructor entry notifies the wrapper.
                            ManagedVTables[0][83] = Thunks[0];
                            ManagedVTables[0][84] = Thunks[65];
                            ManagedVTables[0][85] = Thunks[66];
                            ManagedVTables[0][86] = Thunks[67];
                            ManagedVTables[0][87] = Thunks[68];
                            // Slot 88 reuses Thunks[58], the Invoke hook already placed at slot
                            // 67, so both slots run the managed Invoke.
                            ManagedVTables[0][88] = Thunks[58];
                            // The delegate array is created before initialized is set, so a thread
                            // that passes the unlocked check never sees a half-built setup.
                            VTables.Methods[0] = new global::System.Delegate[94];
                            initialized = true;
                        }
                    }
                }
                // Runs on every call after setup and overwrites this particular instance's vptr at
                // offset 0 with one of the shared managed tables.
                if (destructorOnly)
                    ((void**)instance)[0] = ManagedVTablesDtorOnly[0];
                else
                    ((void**)instance)[0] = ManagedVTables[0];
                return VTables;
            }
        }

        [StructLayout(LayoutKind.Sequential, Size = 424)]
        public partial struct __Internal
        {
            /// <summary>
            /// Field order and the 424-byte size mirror the native object. Moving or resizing a
            /// field shifts every offset after it, which breaks native calls and the copies made by
            /// __CopyValue. vptr_BArchivable sits at offset 0, the slot the vtable code reads and
            /// writes as __Instance + 0.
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

            internal fixed uint _reserved1[3];

            internal int _unused_int1;

            internal uint fFlags;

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

            internal global::Fentato.Interface.BRect.__Internal fBounds;

            internal global::System.IntPtr fShelf;

            internal uint fEventMask;

            internal uint fEventOptions;

            internal uint fMouseEventOptions;

            internal global::System.IntPtr fLayoutData;

            internal global::System.IntPtr fToolTip;

            internal fixed uint _reserved2[6];

            /// <summary>
            /// This is the second vtable pointer, for the BInvoker part of the object, and nothing
            /// in this class patches it.
            /// </summary>
            internal global::System.IntPtr vptr_BInvoker;

            internal global::System.IntPtr fMessage;

            internal global::Fentato.App.BMessenger.__Internal fMessenger;

            internal global::System.IntPtr fReplyTo;

            internal long fTimeout;

            internal uint fNotifyKind;

            internal fixed uint _reserved3[1];

            internal global::System.IntPtr fLabel;

            internal int fValue;

            internal byte fEnabled;

            internal byte fFocusChanging;

            internal byte fTracking;

            internal byte fWantsNav;

            internal global::System.IntPtr fIcon;

            internal fixed uint _reserved4[2];

            internal global::System.IntPtr fEnabledOff;

            internal global::System.IntPtr fEnabledOn;

            internal global::System.IntPtr fDisabledOff;

            internal global::System.IntPtr fDisabledOn;

            /// <summary>
            /// unused is a single byte. Under sequential layout the uint after it starts at the
            /// next 4-byte boundary, so padding follows it.
            /// </summary>
            internal byte unused;

            internal uint fBehavior;

            internal fixed uint _reserved5[4];

            /// <summary>
            /// Binds the native base-object constructor, the C2 variant in the Itanium-mangled
            /// name. It fills memory the caller has already allocated and does not allocate. name
            /// goes through the UTF-8 custom marshaler, and the "be" library is loaded by name on
            /// the first call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN14BPictureButtonC2E5BRectPKcP8BPictureS4_P8BMessagejjj")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr off, global::System.IntPtr on, global::System.IntPtr message, uint behavior, uint resizingMode, uint flgs);

            /// <summary>
            /// The archive constructor is also the in-place C2 variant, so the caller must supply
            /// memory of sizeof(__Internal) bytes.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN14BPictureButtonC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

            /// <summary>
            /// Static factory that takes only the archive pointer and returns a pointer to an
            /// object the native side created.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN14BPictureButton11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

            /// <summary>
            /// The K after _ZN marks a const member function in the mangled name. These four
            /// getters take only the object pointer and return a picture pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK14BPictureButton9EnabledOnEv")]
            internal static extern global::System.IntPtr EnabledOn(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK14BPictureButton10EnabledOffEv")]
            internal static extern global::System.IntPtr EnabledOff(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK14BPictureButton10DisabledOnEv")]
            internal static extern global::System.IntPtr DisabledOn(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK14BPictureButton11DisabledOffEv")]
            internal static extern global::System.IntPtr DisabledOff(global::System.IntPtr __instance);

            /// <summary>
            /// Behavior is a const getter too, and it returns the value as a plain uint with no
            /// wrapping.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK14BPictureButton8BehaviorEv")]
            internal static extern uint Behavior(global::System.IntPtr __instance);
        }
    }
}
