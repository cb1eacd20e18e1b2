/*
 * Wraps a native check box object so managed code can create it, call into it, and receive its
 * virtual calls back. Each constructor allocates an unmanaged block the size of __Internal and
 * records it in the shared BArchivable native-to-managed map. It then runs a native constructor
 * into that block and has VTableLoader swap the object's first table pointer for a patched copy.
 * When native code calls a patched slot, a static hook finds the managed object by pointer, wraps
 * each pointer argument and calls the matching virtual method, most of which forward to BControl.
 * Dispose undoes this in a fixed order: remove the mapping, restore the saved native table,
 * optionally run the native destructor, then free the memory if this object owns it.
 */
namespace Fentato.Interface
{
    #region Dependencies

    using Fentato.Interface;
    using Fentato.App;
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::System.Security;

    #endregion

    /// \brief BCheckBox
    public unsafe partial class BCheckBox : Fentato.Interface.BControl, IDisposable
    {
        /// <summary>
        /// Each of these static fields holds one hook method below. VTableLoader's static
        /// constructor assigns them and turns each into a native function pointer stored in Thunks.
        /// Because the fields are static, the delegates stay reachable for the life of the process.
        /// Marshal.GetFunctionPointerForDelegate needs that, because a collected delegate would
        /// leave its function pointer dangling inside the patched native tables.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;
        /// <summary>
        /// The handler, filter, notice and messaging fields use delegate types from Fentato.App
        /// rather than Fentato.Interface. The hook assigned to each must match that delegate's
        /// parameter list exactly, because the native function pointer is built from the delegate's
        /// signature.
        /// </summary>
        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;
        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;
        private static global::Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;
        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;
        /// <summary>
        /// The ResolveSpecifier hook returns a native pointer and takes its property name through
        /// the UTF-8 custom marshaler, so this delegate type carries that marshaling in its
        /// signature.
        /// </summary>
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
        /// <summary>
        /// This delegate type and the one for GetHeightForWidth take raw float pointers, so their
        /// hooks are unsafe and write results straight into caller-owned native memory.
        /// </summary>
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
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetMessageDelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr___IntPtr _SetTargetDelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetTarget_1DelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetHandlerForReplyDelegateInstance;

        /// <summary>
        /// Wraps an existing native pointer without copying it, taking ownership or recording it in
        /// the map. A zero pointer gives null. The managed object made here will not free the
        /// native memory when disposed, because __ownsNativeInstance stays false.
        /// </summary>
        internal static new BCheckBox __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BCheckBox((native.ToPointer()), skipVTables);
        }

        /// <summary>
        /// Returns the managed object already mapped to this native pointer if there is one, so the
        /// same native object keeps a single managed identity. Otherwise it creates a fresh
        /// wrapper. Passing saveInstance true makes later lookups, including those from the native
        /// hooks, find that new wrapper.
        /// </summary>
        internal static new BCheckBox __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            
            Fentato.Support.BArchivable __result0;
            // The mapped object is cast to BCheckBox. If the pointer was recorded for a different
            // BArchivable subclass, this cast throws InvalidCastException rather than returning
            // null.
            if (Support.BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                return (BCheckBox) __result0;
            
            var __instance = __CreateInstance(native, skipVTables);
            // Without saveInstance the new wrapper is not recorded, so a later __GetInstance on
            // the same pointer throws, and a later __GetOrCreateInstance builds yet another
            // wrapper.
            if (saveInstance)
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, __instance);
            return __instance;
        }

        /// <summary>
        /// Used by every hook to turn the native this pointer back into its managed object. It
        /// requires the mapping to exist and throws a plain Exception otherwise. This is why
        /// constructors record the mapping and Dispose removes it before native code can reach the
        /// object again.
        /// </summary>
        internal static new Fentato.Interface.BCheckBox __GetInstance(global::System.IntPtr native)
        {
            Support.BArchivable __result0;
            if (!Support.BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                throw new global::System.Exception("No managed instance was found");
            
            var __instance = (BCheckBox) __result0;
            // Only owning wrappers get SetupVTables here, with destructorOnly left false. That
            // call replaces the table only when the cached tables are transient, so repeated
            // lookups on an already set up object do not repatch it.
            if (__instance.__ownsNativeInstance)
                __instance.SetupVTables();
            return __instance;
        }
        
        /// <summary>
        /// Builds a wrapper around a copy of a by-value native struct. The private constructor
        /// below copies it into fresh unmanaged memory and takes ownership.
        /// </summary>
        internal new static BCheckBox __CreateInstance(BCheckBox.__Internal native, bool skipVTables = false)
        {
            return new BCheckBox(native, skipVTables);
        }
        
        /// <summary>
        /// Allocates sizeof(__Internal) bytes with AllocHGlobal and copies the struct bits into it.
        /// Pointers inside the struct, such as fLabel or fMessage, are copied as plain values, so
        /// the copy refers to the same native sub-objects as the source.
        /// </summary>
        private static void* __CopyValue(BCheckBox.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(BCheckBox.__Internal));
            *(BCheckBox.__Internal*) ret = native;
            return ret.ToPointer();
        }
        
        /// <summary>
        /// Chains to the pointer constructor with the copied block, so the dtor-only table is
        /// installed unless skipVTables is set. It then marks the copy as owned, so Dispose frees
        /// it, and records the mapping so hooks can find this wrapper.
        /// </summary>
        private BCheckBox(BCheckBox.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }
        
        /// <summary>
        /// The shared base path for all constructors. A null pointer, as passed by the public
        /// constructors, returns at once and leaves allocation and setup to the caller. A real
        /// pointer gets the dtor-only table unless skipVTables is set, so only native destruction
        /// is routed back to managed code.
        /// </summary>
        protected BCheckBox(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            
            if (!skipVTables)
                SetupVTables(true);
        }
        
        /// <summary>
        /// Creates a native check box inside the given frame. The default flags value is passed
        /// through unchanged to the native constructor. A null message is sent as a zero pointer,
        /// while a null frame is rejected.
        /// </summary>
        public BCheckBox(Fentato.Interface.BRect frame, string name, string label, Fentato.App.BMessage message, uint resizingMode, uint flags = (uint) 570425344)
            : this((void*) null)
        {
            // frame is checked before anything is allocated, so a null frame throws
            // ArgumentNullException with no memory allocated and no mapping recorded.
            var __arg0 = ReferenceEquals(frame, null) ? throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.") : frame.__Instance;
            var __arg3 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            // The block is sized from __Internal, whose StructLayout Size makes it at least 384
            // bytes. The native constructor writes into this block and does not allocate the
            // object itself.
            __Instance = Marshal.AllocHGlobal(sizeof(BCheckBox.__Internal));
            __ownsNativeInstance = true;
            // The mapping is recorded before the native constructor runs and before the tables are
            // patched. Any hook reached on this pointer afterwards therefore resolves to this
            // object.
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // The string arguments go through the UTF-8 custom marshaler on the import, so name
            // and label arrive as UTF-8 C strings for the duration of the call.
            BCheckBox.__Internal.ctor((__Instance), __arg0, name, label, __arg3, resizingMode, flags);
            // destructorOnly is true only when the runtime type is exactly BCheckBox. A plain
            // BCheckBox then routes only destruction to managed code. A managed subclass gets the
            // full table, so its overrides are reached when native code calls those virtual
            // methods. For example, a subclass overriding Draw has its Draw called from native
            // drawing only through this full table.
            SetupVTables(GetType().FullName == "Fentato.Interface.BCheckBox");
        }
        
        /// <summary>
        /// Same sequence as the frame constructor, but with no frame or resizing mode. Here the
        /// block is allocated and mapped before message is converted, and a null message becomes a
        /// zero pointer.
        /// </summary>
        public BCheckBox(string name, string label, Fentato.App.BMessage message, uint flags = (uint) 570425344)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BCheckBox.__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            
            var __arg2 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            BCheckBox.__Internal.ctor((__Instance), name, label, __arg2, flags);
            SetupVTables(GetType().FullName == "Fentato.Interface.BCheckBox");
        }
        
        /// <summary>
        /// The label-only constructor. A null message is sent as a zero pointer. The implicit
        /// conversion from string below calls this constructor.
        /// </summary>
        public BCheckBox(string label, Fentato.App.BMessage message = null)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BCheckBox.__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            
            var __arg1 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            BCheckBox.__Internal.ctor((__Instance), label, __arg1);
            SetupVTables(GetType().FullName == "Fentato.Interface.BCheckBox");
        }
        
        /// <summary>
        /// Builds the check box from an archive message, which the native constructor reads. A null
        /// data becomes a zero pointer, and the implicit conversion from BMessage below calls this
        /// constructor.
        /// </summary>
        public BCheckBox(Fentato.App.BMessage data)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BCheckBox.__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            
            var __arg0 = ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance;
            BCheckBox.__Internal.ctor((__Instance), __arg0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BCheckBox");
        }
        
        /// <summary>
        /// Supplies fixed resizing-mode and flags values to the full frame constructor, so all of
        /// its checks and setup apply unchanged.
        /// </summary>
        public BCheckBox(Fentato.Interface.BRect frame, string name, string label, Fentato.App.BMessage message)
            : this(frame, name, label, message, (uint) 4626, (uint) 570425344)
        {
        }
        
        /// <summary>
        /// On finalization the native destructor runs only for an owned instance. A wrapper over
        /// borrowed native memory just drops its mapping and restores the table, leaving that
        /// memory to whoever owns it.
        /// </summary>
        ~BCheckBox()
        {
            Dispose(false, __ownsNativeInstance);
        }
        
        /// <summary>
        /// Safe to reach twice. The first call sets __Instance to zero, so a second call, whether
        /// from the finalizer, an explicit Dispose or the destructor hook, returns at once.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == global::System.IntPtr.Zero)
                return;
            
            global::System.WeakReference<Fentato.Support.BArchivable> __dummy;
            // The mapping is removed first. The next statement then writes the saved native table
            // (Tables[0], captured by the __VTables getter) back into the object's first pointer.
            // Once the mapping is gone, any call into a patched slot would fail in __GetInstance
            // with "No managed instance was found". Restoring the native table first keeps the
            // native destructor's own virtual calls on native code.
            Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out __dummy);
            
            *(void**)((byte*) __Instance + 0) = __VTables.Tables[0].ToPointer();
            
            // The destructor is reached through a delegate taken from the saved native tables, not
            // through the patched table. This avoids re-entering _dtorDelegateHook, which would
            // look up a mapping that no longer exists.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0).Invoke(__Instance);
                
            // FreeHGlobal matches the AllocHGlobal calls in the constructors and __CopyValue.
            // Wrappers made by __CreateInstance over borrowed pointers never free.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Zeroing the pointer is what makes later Dispose calls no-ops, and it leaves a
            // disposed wrapper with no native object.
            __Instance = global::System.IntPtr.Zero;
        }

        /// <summary>
        /// This override and those below it forward to BControl unchanged. They give subclasses a
        /// BCheckBox-level method to override, and the full table routes native calls to them
        /// through the hooks. deep defaults to true here.
        /// </summary>
        public override int Archive(Fentato.App.BMessage data, bool deep = true)
        {
            return base.Archive(data, deep);
        }
        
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
        
        public override void FrameMoved(Fentato.Interface.BPoint newPosition)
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
        
        public override void MessageReceived(Fentato.App.BMessage message)
        {
            base.MessageReceived(message);
        }
        
        public override void KeyDown(string bytes, int numBytes)
        {
            base.KeyDown(bytes, numBytes);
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
        
        /// <summary>
        /// width and height are passed by reference, so whatever the base writes lands in the
        /// caller's variables. When called from _GetPreferredSizeDelegateHook, those variables are
        /// the native float slots themselves.
        /// </summary>
        public override void GetPreferredSize(ref float _width, ref float _height)
        {
            base.GetPreferredSize(ref _width, ref _height);
        }
        
        public override void ResizeToPreferred()
        {
            base.ResizeToPreferred();
        }
        
        /// <summary>
        /// The returned BSize is copied by value into native memory by _MinSizeDelegateHook, so an
        /// override must not return null when native code asks for it.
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
        
        public override void MakeFocus(bool focused = true)
        {
            base.MakeFocus(focused);
        }
        
        public override void SetValue(int value)
        {
            base.SetValue(value);
        }
        
        /// <summary>
        /// A null message is allowed and passed on. The hook at slots 67 and 83 routes native
        /// Invoke calls here.
        /// </summary>
        public override int Invoke(Fentato.App.BMessage message = null)
        {
            return base.Invoke(message);
        }
        
        public override Fentato.App.BHandler ResolveSpecifier(Fentato.App.BMessage message, int index, Fentato.App.BMessage specifier, int what, string property)
        {
            return base.ResolveSpecifier(message, index, specifier, what, property);
        }
        
        public override int GetSupportedSuites(Fentato.App.BMessage message)
        {
            return base.GetSupportedSuites(message);
        }
        
        /// <summary>
        /// code and data are passed through unchanged, and data stays a raw pointer whose meaning
        /// depends on code.
        /// </summary>
        public override int Perform(uint code, global::System.IntPtr data)
        {
            return base.Perform(code, data);
        }
        
        /// <summary>
        /// flags defaults to zero. The hook passes null on when the native icon pointer is zero.
        /// </summary>
        public override int SetIcon(Fentato.Interface.BBitmap icon, uint flags = (uint) 0)
        {
            return base.SetIcon(icon, flags);
        }
        
        /// <summary>
        /// Reads the flag straight from the native object through the imported accessor. The result
        /// is marshaled as a one-byte bool.
        /// </summary>
        public bool IsPartialStateToOff()
        {
            var __ret = __Internal.IsPartialStateToOff((__Instance));
            return __ret;
        }
        
        /// <summary>
        /// Writes the flag straight to the native object. No managed copy of the value is kept, so
        /// IsPartialStateToOff always reads native state.
        /// </summary>
        public void SetPartialStateToOff(bool partialToOff)
        {
            BCheckBox.__Internal.SetPartialStateToOff((__Instance), partialToOff);
        }
        
        /// <summary>
        /// Protected, like its base. Native layout invalidation reaches it through
        /// _LayoutInvalidatedDelegateHook at slot 56 of the full table.
        /// </summary>
        protected override void LayoutInvalidated(bool descendants = false)
        {
            base.LayoutInvalidated(descendants);
        }
        
        /// <summary>
        /// Each conversion from a string builds a new native check box through the label
        /// constructor, so it allocates unmanaged memory that stays until disposal or finalization.
        /// </summary>
        public static implicit operator Fentato.Interface.BCheckBox(string label)
        {
            return new Fentato.Interface.BCheckBox((global::System.String) label);
        }
        
        /// <summary>
        /// Each conversion builds a new native check box from the archive message through the
        /// BMessage constructor, with the same allocation and ownership as an explicit call.
        /// </summary>
        public static implicit operator Fentato.Interface.BCheckBox(Fentato.App.BMessage data)
        {
            return new Fentato.Interface.BCheckBox((Fentato.App.BMessage) data);
        }

        /// <summary>
        /// Asks the native side to build an object from the archive and wraps the returned pointer
        /// through BArchivable's lookup. The result is typed as BArchivable rather than BCheckBox.
        /// </summary>
        public new static Fentato.Support.BArchivable Instantiate(Fentato.App.BMessage data)
        {
            // A null archive message is passed as a zero pointer. What comes back depends on the
            // native Instantiate.
            var __ret = BCheckBox.__Internal.Instantiate(ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance);
            // The arguments true and false ask the BArchivable lookup to record the new wrapper
            // and to leave table setup enabled, so later hooks on this pointer find it.
            return Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
        }
        
        /// <summary>
        /// Reached when native code destroys the object through its patched table. It finds the
        /// wrapper and runs the full Dispose, which restores the native table before calling the
        /// native destructor. That order keeps this hook from being entered again for the same
        /// object.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.Dispose(disposing: true, callNativeDtor: true);
        }
        
        /// <summary>
        /// Wraps the native archive message with saveInstance false and skipVTables true. The
        /// message stays unrecorded and its table is not touched, which fits a borrowed object that
        /// native code still owns. A zero pointer yields null, and `?? default` leaves that null
        /// unchanged.
        /// </summary>
        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data, bool deep)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalData = Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
            var ___ret = ___target.Archive(__marshalData ?? default, deep);
            return ___ret;
        }
        
        /// <summary>
        /// Passes the raw code and data through unchanged and returns the managed result as the
        /// native status.
        /// </summary>
        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint code, global::System.IntPtr data)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var ___ret = ___target.Perform(code, data);
            return ___ret;
        }
        
        /// <summary>
        /// Native unarchive completion is routed to the managed AllUnarchived. The archive message
        /// is wrapped the same borrowed, unrecorded way as in the Archive hook.
        /// </summary>
        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalArchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var ___ret = ___target.AllUnarchived(__marshalArchive ?? default);
            return ___ret;
        }
        
        /// <summary>
        /// Mirrors the unarchive hook for AllArchived, with the same borrowed wrapping of the
        /// archive message.
        /// </summary>
        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalArchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var ___ret = ___target.AllArchived(__marshalArchive ?? default);
            return ___ret;
        }
        
        /// <summary>
        /// Native message delivery reaches the managed MessageReceived, where a subclass can handle
        /// messages. The message is wrapped without being recorded, so each call may build a new
        /// wrapper for the same native message.
        /// </summary>
        private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            ___target.MessageReceived(__marshalmessage ?? default);
        }
        
        /// <summary>
        /// The handler is wrapped without recording or table changes. A zero pointer becomes null
        /// and is passed on as is.
        /// </summary>
        private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalhandler = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            ___target.SetNextHandler(__marshalhandler);
        }
        
        private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalfilter = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            ___target.AddFilter(__marshalfilter);
        }
        
        /// <summary>
        /// Returns the managed RemoveFilter result as the native bool.
        /// </summary>
        private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalfilter = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            var ___ret = ___target.RemoveFilter(__marshalfilter);
            return ___ret;
        }
        
        /// <summary>
        /// The filter list is wrapped as a BList with the same borrowed flags as the message hooks.
        /// </summary>
        private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalfilters = Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
            ___target.SetFilterList(__marshalfilters ?? default);
        }
        
        /// <summary>
        /// The property name arrives as UTF-8 through the custom marshaler. Both message pointers
        /// are wrapped as borrowed objects.
        /// </summary>
        private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var __marshalspecifier = Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
            var __ret = ___target.ResolveSpecifier(__marshalmessage ?? default, index, __marshalspecifier ?? default, what, property);
            // The managed handler is turned back into its native pointer. A null result becomes a
            // zero pointer, so native code sees "no handler" rather than a crash in managed code.
            if (__ret is object)
                return __ret.__Instance;
            return global::System.IntPtr.Zero;
        }
        
        private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var ___ret = ___target.GetSupportedSuites(__marshalmessage ?? default);
            return ___ret;
        }
        
        /// <summary>
        /// what is passed straight through and the notice message is wrapped as borrowed.
        /// </summary>
        private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalnotice = Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
            ___target.SendNotices(what, __marshalnotice ?? default);
        }
        
        /// <summary>
        /// This hook and the other parameterless ones below only look up the wrapper and call the
        /// managed method. __GetInstance throws if the object was already disposed or never
        /// recorded.
        /// </summary>
        private static void _AttachedToWindowDelegateHook(global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.AttachedToWindow();
        }
        
        private static void _AllAttachedDelegateHook(global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.AllAttached();
        }
        
        private static void _DetachedFromWindowDelegateHook(global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.DetachedFromWindow();
        }
        
        private static void _AllDetachedDelegateHook(global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.AllDetached();
        }
        
        /// <summary>
        /// BRect is wrapped with skipVTables false, unlike the message hooks, and still without
        /// recording. The wrapper points at the native rectangle passed by the caller, and Draw
        /// reads it there.
        /// </summary>
        private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalupdateRect = Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false);
            ___target.Draw(__marshalupdateRect);
        }
        
        /// <summary>
        /// BPoint arguments, here and in MouseUp, FrameMoved and ScrollTo, are wrapped the same way
        /// as BRect: not recorded, with skipVTables false.
        /// </summary>
        private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalwhere = Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
            ___target.MouseDown(__marshalwhere);
        }
        
        private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalwhere = Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
            ___target.MouseUp(__marshalwhere);
        }
        
        /// <summary>
        /// code is passed through as is. The drag message may be a zero pointer and then reaches
        /// MouseMoved as null.
        /// </summary>
        private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where, uint code, global::System.IntPtr dragMessage)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalwhere = Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
            var __marshaldragMessage = Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, true);
            ___target.MouseMoved(__marshalwhere, code, __marshaldragMessage ?? default);
        }
        
        private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool active)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.WindowActivated(active);
        }
        
        /// <summary>
        /// The key bytes are converted from UTF-8 to a managed string before KeyDown sees them.
        /// numBytes is still the native byte count, which can differ from the string's Length for
        /// multibyte input.
        /// </summary>
        private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.KeyDown(bytes, numBytes);
        }
        
        /// <summary>
        /// Same conversion as KeyDown. KeyUp has no override in this class, so the inherited
        /// implementation runs.
        /// </summary>
        private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.KeyUp(bytes, numBytes);
        }
        
        private static void _PulseDelegateHook(global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.Pulse();
        }
        
        private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newPosition)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalnewPosition = Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition, false, false);
            ___target.FrameMoved(__marshalnewPosition);
        }
        
        private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float newWidth, float newHeight)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.FrameResized(newWidth, newHeight);
        }
        
        private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr scrollView)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalscrollView = Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, true);
            ___target.TargetedByScrollView(__marshalscrollView);
        }
        
        private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalregion = Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, true);
            ___target.ConstrainClippingRegion(__marshalregion);
        }
        
        /// <summary>
        /// The drawing mode is passed as an enum value, so no wrapper is built.
        /// </summary>
        private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, Fentato.Interface.DrawingMode mode)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.SetDrawingMode(mode);
        }
        
        private static void _SetPenSizeDelegateHook(global::System.IntPtr __instance, float size)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.SetPenSize(size);
        }
        
        /// <summary>
        /// The color arrives by value as a native struct. RgbColor.__CreateInstance builds a
        /// managed color from it, so SetViewColor gets its own copy. The same holds for the high
        /// and low color hooks.
        /// </summary>
        private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalcolor = Fentato.Interface.RgbColor.__CreateInstance(color);
            ___target.SetViewColor(__marshalcolor);
        }
        
        private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalcolor = Fentato.Interface.RgbColor.__CreateInstance(color);
            ___target.SetHighColor(__marshalcolor);
        }
        
        private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalcolor = Fentato.Interface.RgbColor.__CreateInstance(color);
            ___target.SetLowColor(__marshalcolor);
        }
        
        /// <summary>
        /// The font pointer is wrapped with skipVTables false and not recorded. mask is passed
        /// through unchanged.
        /// </summary>
        private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint mask)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalfont = Fentato.Interface.BFont.__GetOrCreateInstance(font, false, false);
            ___target.SetFont(__marshalfont, mask);
        }
        
        private static void _SetFlagsDelegateHook(global::System.IntPtr __instance, uint flags)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.SetFlags(flags);
        }
        
        private static void _SetResizingModeDelegateHook(global::System.IntPtr __instance, uint mode)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.SetResizingMode(mode);
        }
        
        /// <summary>
        /// The _1 suffix marks the ScrollTo overload that takes a BPoint. The point is wrapped like
        /// the other BPoint arguments.
        /// </summary>
        private static void _ScrollTo_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalwhere = Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
            ___target.ScrollTo(__marshalwhere);
        }
        
        private static void _MakeFocusDelegateHook(global::System.IntPtr __instance, bool focused)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.MakeFocus(focused);
        }
        
        private static void _ShowDelegateHook(global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.Show();
        }
        
        private static void _HideDelegateHook(global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.Hide();
        }
        
        /// <summary>
        /// ResizeToPreferred calls from native code land here, and this class forwards them to
        /// BControl.
        /// </summary>
        private static void _ResizeToPreferredDelegateHook(global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.ResizeToPreferred();
        }
        
        private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalupdateRect = Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false);
            ___target.DrawAfterChildren(__marshalupdateRect);
        }
        
        private static void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var ___ret = ___target.MinSize();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) ___ret.__Instance;
        }
        
        /// <summary>
        /// Same by-value copy as MinSize, for MaxSize.
        /// </summary>
        private static void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var ___ret = ___target.MaxSize();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) ___ret.__Instance;
        }
        
        /// <summary>
        /// Same by-value copy, for PreferredSize.
        /// </summary>
        private static void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var ___ret = ___target.PreferredSize();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) ___ret.__Instance;
        }
        
        /// <summary>
        /// Same pattern as the size hooks, but it copies BAlignment.__Internal into the caller's
        /// buffer.
        /// </summary>
        private static void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var ___ret = ___target.LayoutAlignment();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BAlignment.__Internal*) @return = *(Fentato.Interface.BAlignment.__Internal*) ___ret.__Instance;
        }
        
        /// <summary>
        /// Returns the managed answer directly as the native bool.
        /// </summary>
        private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var ___ret = ___target.HasHeightForWidth();
            return ___ret;
        }
        
        /// <summary>
        /// The layout is wrapped with the borrowed flags, without recording or table changes.
        /// </summary>
        private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalset = Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false, true);
            ___target.SetLayout(__marshalset);
        }
        
        private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr __instance, bool descendants)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.LayoutInvalidated(descendants);
        }
        
        private static void _DoLayoutDelegateHook(global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.DoLayout();
        }
        
        /// <summary>
        /// The point arrives by value and is turned into its own managed BPoint. _tip is a pointer
        /// to a tooltip pointer. When _tip is non-zero it is dereferenced once to reach the current
        /// tooltip. A zero _tip gives a null tooltip wrapper.
        /// </summary>
        private static bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshal_tip = Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == global::System.IntPtr.Zero ? global::System.IntPtr.Zero : new global::System.IntPtr((void*)*(void**) _tip), false, false);
            var ___ret = ___target.GetToolTipAt(Fentato.Interface.BPoint.__CreateInstance(point), __marshal_tip);
            return ___ret;
        }
        
        private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.LayoutChanged();
        }
        
        /// <summary>
        /// The label arrives as UTF-8 through the custom marshaler and is passed to SetLabel as a
        /// managed string.
        /// </summary>
        private static void _SetLabelDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.SetLabel(@string);
        }
        
        /// <summary>
        /// Native SetValue calls reach the managed override, which forwards to BControl.
        /// </summary>
        private static void _SetValueDelegateHook(global::System.IntPtr __instance, int value)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.SetValue(value);
        }
        
        private static void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool enabled)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            ___target.SetEnabled(enabled);
        }
        
        /// <summary>
        /// Native Invoke calls, from either slot patched with Thunks[58], come here. A zero message
        /// pointer becomes null.
        /// </summary>
        private static int _InvokeDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var ___ret = ___target.Invoke(__marshalmessage ?? default);
            return ___ret;
        }
        
        private static int _SetIconDelegateHook(global::System.IntPtr __instance, global::System.IntPtr icon, uint flags)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalicon = Fentato.Interface.BBitmap.__GetOrCreateInstance(icon, false, true);
            var ___ret = ___target.SetIcon(__marshalicon ?? default, flags);
            return ___ret;
        }
        
        private static int _SetMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var ___ret = ___target.SetMessage(__marshalmessage ?? default);
            return ___ret;
        }
        
        /// <summary>
        /// Both handler and looper are wrapped as borrowed objects. Either may be null when native
        /// code passes a zero pointer.
        /// </summary>
        private static int _SetTargetDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler, global::System.IntPtr looper)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalhandler = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            var __marshallooper = Fentato.App.BLooper.__GetOrCreateInstance(looper, false, true);
            var ___ret = ___target.SetTarget(__marshalhandler ?? default, __marshallooper ?? default);
            return ___ret;
        }
        
        /// <summary>
        /// The _1 suffix marks the overload that takes a messenger. The messenger is wrapped with
        /// skipVTables false, unlike the handler arguments.
        /// </summary>
        private static int _SetTarget_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr messenger)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalmessenger = Fentato.App.BMessenger.__GetOrCreateInstance(messenger, false, false);
            var ___ret = ___target.SetTarget(__marshalmessenger);
            return ___ret;
        }
        
        /// <summary>
        /// The handler is wrapped as borrowed, and the managed status is returned to native code.
        /// </summary>
        private static int _SetHandlerForReplyDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            var ___target = BCheckBox.__GetInstance(__instance);
            var __marshalhandler = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            var ___ret = ___target.SetHandlerForReply(__marshalhandler);
            return ___ret;
        }
        
        /// <summary>
        /// On first read, the pointer currently at offset 0 of the native object is captured as
        /// Tables[0]. If that read happens before VTableLoader overwrites the pointer, Dispose
        /// later has the native table to restore. SetupVTables reads this property first, so the
        /// capture comes before the swap.
        /// </summary>
        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                {
                    __vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*) ((byte*) __Instance + 0) };
                }
                return __vtables;
            }
            // The setter lets SetupVTables replace the per-instance value with the loader's shared
            // result once the tables are built.
            set { __vtables = value; }
        }

        /// <summary>
        /// The IsTransient test limits loader calls to instances whose cached tables report
        /// themselves as transient. Because the getter runs first, the native table is captured
        /// before the loader swaps in its patched table.
        /// </summary>
        internal override unsafe void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables((__Instance), destructorOnly);
        }
        
        /// <summary>
        /// The native float pointers are turned into refs, so GetPreferredSize writes its results
        /// straight into the caller's floats. For example, a width set to 40 is visible to native
        /// code as soon as the call returns.
        /// </summary>
        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BCheckBox.__GetInstance(__instance);
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        /// <summary>
        /// width comes by value, while min, max and preferred are native pointers passed as refs.
        /// Each value GetHeightForWidth assigns is written into native memory.
        /// </summary>
        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BCheckBox.__GetInstance(__instance);
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// Builds two patched copies of the native table once per process and points each new
        /// instance at one of them. The dtor-only copy routes only destruction to managed code. The
        /// full copy routes every hook listed in Thunks.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// volatile makes a reader outside the lock see the flag only after the tables were
            /// built and published.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// One table per entry because only the first table pointer, at offset 0, is patched.
            /// The lock below also uses this array as its monitor.
            /// </summary>
            private static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];
            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            /// <summary>
            /// Holds 64 function pointers, one per hook, in the order the static constructor
            /// assigns them. Some are placed in more than one slot of the patched tables.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[64];

            /// <summary>
            /// A single shared value. Its Tables and Methods are set once, and every caller of
            /// SetupVTables receives it.
            /// </summary>
            private static CppSharp.Runtime.VTables VTables;
            /// <summary>
            /// Passed to CloneTable for each table copy. As a static readonly field it lives as
            /// long as the process, so the unmanaged memory it tracks stays valid while objects
            /// point at the patched tables.
            /// </summary>
            private static readonly global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles
                = new global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Runs once, before the first use of VTableLoader. It subscribes each hook to its
            /// static delegate field, and since those fields start null each ends up holding just
            /// that hook. It then converts each field into a function pointer.
            /// </summary>
            static VTableLoader()
            {
                global::Fentato.Interface.BCheckBox._dtorDelegateInstance += _dtorDelegateHook;
                global::Fentato.Interface.BCheckBox._ArchiveDelegateInstance += _ArchiveDelegateHook;
                global::Fentato.Interface.BCheckBox._PerformDelegateInstance += _PerformDelegateHook;
                global::Fentato.Interface.BCheckBox._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                global::Fentato.Interface.BCheckBox._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                global::Fentato.Interface.BCheckBox._MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
                global::Fentato.Interface.BCheckBox._SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
                global::Fentato.Interface.BCheckBox._AddFilterDelegateInstance += _AddFilterDelegateHook;
                global::Fentato.Interface.BCheckBox._RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
                global::Fentato.Interface.BCheckBox._SetFilterListDelegateInstance += _SetFilterListDelegateHook;
                global::Fentato.Interface.BCheckBox._ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
                global::Fentato.Interface.BCheckBox._GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
                global::Fentato.Interface.BCheckBox._SendNoticesDelegateInstance += _SendNoticesDelegateHook;
                global::Fentato.Interface.BCheckBox._AttachedToWindowDelegateInstance += _AttachedToWindowDelegateHook;
                global::Fentato.Interface.BCheckBox._AllAttachedDelegateInstance += _AllAttachedDelegateHook;
                global::Fentato.Interface.BCheckBox._DetachedFromWindowDelegateInstance += _DetachedFromWindowDelegateHook;
                global::Fentato.Interface.BCheckBox._AllDetachedDelegateInstance += _AllDetachedDelegateHook;
                global::Fentato.Interface.BCheckBox._DrawDelegateInstance += _DrawDelegateHook;
                global::Fentato.Interface.BCheckBox._MouseDownDelegateInstance += _MouseDownDelegateHook;
                global::Fentato.Interface.BCheckBox._MouseUpDelegateInstance += _MouseUpDelegateHook;
                global::Fentato.Interface.BCheckBox._MouseMovedDelegateInstance += _MouseMovedDelegateHook;
                global::Fentato.Interface.BCheckBox._WindowActivatedDelegateInstance += _WindowActivatedDelegateHook;
                global::Fentato.Interface.BCheckBox._KeyDownDelegateInstance += _KeyDownDelegateHook;
                global::Fentato.Interface.BCheckBox._KeyUpDelegateInstance += _KeyUpDelegateHook;
                global::Fentato.Interface.BCheckBox._PulseDelegateInstance += _PulseDelegateHook;
                global::Fentato.Interface.BCheckBox._FrameMovedDelegateInstance += _FrameMovedDelegateHook;
                global::Fentato.Interface.BCheckBox._FrameResizedDelegateInstance += _FrameResizedDelegateHook;
                global::Fentato.Interface.BCheckBox._TargetedByScrollViewDelegateInstance += _TargetedByScrollViewDelegateHook;
                global::Fentato.Interface.BCheckBox._ConstrainClippingRegionDelegateInstance += _ConstrainClippingRegionDelegateHook;
                global::Fentato.Interface.BCheckBox._SetDrawingModeDelegateInstance += _SetDrawingModeDelegateHook;
                global::Fentato.Interface.BCheckBox._SetPenSizeDelegateInstance += _SetPenSizeDelegateHook;
                global::Fentato.Interface.BCheckBox._SetViewColorDelegateInstance += _SetViewColorDelegateHook;
                global::Fentato.Interface.BCheckBox._SetHighColorDelegateInstance += _SetHighColorDelegateHook;
                global::Fentato.Interface.BCheckBox._SetLowColorDelegateInstance += _SetLowColorDelegateHook;
                global::Fentato.Interface.BCheckBox._SetFontDelegateInstance += _SetFontDelegateHook;
                global::Fentato.Interface.BCheckBox._SetFlagsDelegateInstance += _SetFlagsDelegateHook;
                global::Fentato.Interface.BCheckBox._SetResizingModeDelegateInstance += _SetResizingModeDelegateHook;
                global::Fentato.Interface.BCheckBox._ScrollTo_1DelegateInstance += _ScrollTo_1DelegateHook;
                global::Fentato.Interface.BCheckBox._MakeFocusDelegateInstance += _MakeFocusDelegateHook;
                global::Fentato.Interface.BCheckBox._ShowDelegateInstance += _ShowDelegateHook;
                global::Fentato.Interface.BCheckBox._HideDelegateInstance += _HideDelegateHook;
                global::Fentato.Interface.BCheckBox._GetPreferredSizeDelegateInstance += _GetPreferredSizeDelegateHook;
                global::Fentato.Interface.BCheckBox._ResizeToPreferredDelegateInstance += _ResizeToPreferredDelegateHook;
                global::Fentato.Interface.BCheckBox._DrawAfterChildrenDelegateInstance += _DrawAfterChildrenDelegateHook;
                global::Fentato.Interface.BCheckBox._MinSizeDelegateInstance += _MinSizeDelegateHook;
                global::Fentato.Interface.BCheckBox._MaxSizeDelegateInstance += _MaxSizeDelegateHook;
                global::Fentato.Interface.BCheckBox._PreferredSizeDelegateInstance += _PreferredSizeDelegateHook;
                global::Fentato.Interface.BCheckBox._LayoutAlignmentDelegateInstance += _LayoutAlignmentDelegateHook;
                global::Fentato.Interface.BCheckBox._HasHeightForWidthDelegateInstance += _HasHeightForWidthDelegateHook;
                global::Fentato.Interface.BCheckBox._GetHeightForWidthDelegateInstance += _GetHeightForWidthDelegateHook;
                global::Fentato.Interface.BCheckBox._SetLayoutDelegateInstance += _SetLayoutDelegateHook;
                global::Fentato.Interface.BCheckBox._LayoutInvalidatedDelegateInstance += _LayoutInvalidatedDelegateHook;
                global::Fentato.Interface.BCheckBox._DoLayoutDelegateInstance += _DoLayoutDelegateHook;
                global::Fentato.Interface.BCheckBox._GetToolTipAtDelegateInstance += _GetToolTipAtDelegateHook;
                global::Fentato.Interface.BCheckBox._LayoutChangedDelegateInstance += _LayoutChangedDelegateHook;
                global::Fentato.Interface.BCheckBox._SetLabelDelegateInstance += _SetLabelDelegateHook;
                global::Fentato.Interface.BCheckBox._SetValueDelegateInstance += _SetValueDelegateHook;
                global::Fentato.Interface.BCheckBox._SetEnabledDelegateInstance += _SetEnabledDelegateHook;
                global::Fentato.Interface.BCheckBox._InvokeDelegateInstance += _InvokeDelegateHook;
                global::Fentato.Interface.BCheckBox._SetIconDelegateInstance += _SetIconDelegateHook;
                global::Fentato.Interface.BCheckBox._SetMessageDelegateInstance += _SetMessageDelegateHook;
                global::Fentato.Interface.BCheckBox._SetTargetDelegateInstance += _SetTargetDelegateHook;
                global::Fentato.Interface.BCheckBox._SetTarget_1DelegateInstance += _SetTarget_1DelegateHook;
                global::Fentato.Interface.BCheckBox._SetHandlerForReplyDelegateInstance += _SetHandlerForReplyDelegateHook;
                // The Thunks index follows the order of the subscriptions above. For example,
                // Thunks[0] is the destructor hook and Thunks[58] is the Invoke hook. The slot
                // assignments in SetupVTables rely on this order.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._MessageReceivedDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetNextHandlerDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._AddFilterDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._RemoveFilterDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetFilterListDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._ResolveSpecifierDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._GetSupportedSuitesDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SendNoticesDelegateInstance);
                Thunks[13] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._AttachedToWindowDelegateInstance);
                Thunks[14] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._AllAttachedDelegateInstance);
                Thunks[15] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._DetachedFromWindowDelegateInstance);
                Thunks[16] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._AllDetachedDelegateInstance);
                Thunks[17] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._DrawDelegateInstance);
                Thunks[18] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._MouseDownDelegateInstance);
                Thunks[19] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._MouseUpDelegateInstance);
                Thunks[20] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._MouseMovedDelegateInstance);
                Thunks[21] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._WindowActivatedDelegateInstance);
                Thunks[22] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._KeyDownDelegateInstance);
                Thunks[23] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._KeyUpDelegateInstance);
                Thunks[24] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._PulseDelegateInstance);
                Thunks[25] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._FrameMovedDelegateInstance);
                Thunks[26] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._FrameResizedDelegateInstance);
                Thunks[27] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._TargetedByScrollViewDelegateInstance);
                Thunks[28] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._ConstrainClippingRegionDelegateInstance);
                Thunks[29] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetDrawingModeDelegateInstance);
                Thunks[30] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetPenSizeDelegateInstance);
                Thunks[31] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetViewColorDelegateInstance);
                Thunks[32] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetHighColorDelegateInstance);
                Thunks[33] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetLowColorDelegateInstance);
                Thunks[34] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetFontDelegateInstance);
                Thunks[35] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetFlagsDelegateInstance);
                Thunks[36] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetResizingModeDelegateInstance);
                Thunks[37] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._ScrollTo_1DelegateInstance);
                Thunks[38] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._MakeFocusDelegateInstance);
                Thunks[39] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._ShowDelegateInstance);
                Thunks[40] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._HideDelegateInstance);
                Thunks[41] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._GetPreferredSizeDelegateInstance);
                Thunks[42] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._ResizeToPreferredDelegateInstance);
                Thunks[43] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._DrawAfterChildrenDelegateInstance);
                Thunks[44] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._MinSizeDelegateInstance);
                Thunks[45] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._MaxSizeDelegateInstance);
                Thunks[46] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._PreferredSizeDelegateInstance);
                Thunks[47] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._LayoutAlignmentDelegateInstance);
                Thunks[48] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._HasHeightForWidthDelegateInstance);
                Thunks[49] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._GetHeightForWidthDelegateInstance);
                Thunks[50] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetLayoutDelegateInstance);
                Thunks[51] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._LayoutInvalidatedDelegateInstance);
                Thunks[52] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._DoLayoutDelegateInstance);
                Thunks[53] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._GetToolTipAtDelegateInstance);
                Thunks[54] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._LayoutChangedDelegateInstance);
                Thunks[55] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetLabelDelegateInstance);
                Thunks[56] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetValueDelegateInstance);
                Thunks[57] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetEnabledDelegateInstance);
                Thunks[58] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._InvokeDelegateInstance);
                Thunks[59] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetIconDelegateInstance);
                Thunks[60] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetMessageDelegateInstance);
                Thunks[61] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetTargetDelegateInstance);
                Thunks[62] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetTarget_1DelegateInstance);
                Thunks[63] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BCheckBox._SetHandlerForReplyDelegateInstance);
            }
            
            /// <summary>
            /// Builds the shared tables on the first call, then writes one of them into the
            /// instance's first pointer. A plain BCheckBox gets the dtor-only copy; other uses get
            /// the full copy. The returned VTables holds the table pointer captured from the first
            /// instance that reached this method.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The flag is set only after the tables are built, and the build runs
                            // inside the lock. A second thread sees the flag only after taking the
                            // lock or after this block has finished. The volatile read outside the
                            // lock skips locking on every later call.
                            
                            {
                                // The original table pointer is read from the first instance seen
                                // here and kept as the shared Tables[0]. All later instances
                                // receive this same value, so it matters that every instance of
                                // this class starts with the same native table.
                                VTables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*) ((byte*) instance + 0) };
                                // One method array, matching the single patched table.
                                VTables.Methods = new global::System.Delegate[1][];

                                // The dtor-only copy starts as a clone of this instance's native
                                // table. Its entries stay native except for the two destructor
                                // slots patched next.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 89, 2);
                                // Slot 1 and slot 78 both get the destructor thunk, so native
                                // destruction through either entry reaches _dtorDelegateHook.
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                ManagedVTablesDtorOnly[0][78] = Thunks[0];
                                    
                                // The full copy starts from a separate clone, so patching it does
                                // not change the dtor-only copy. Slots not assigned below keep
                                // whatever CloneTable placed in them.
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 89, 2);
                                ManagedVTables[0][1] = Thunks[0];
                                ManagedVTables[0][2] = Thunks[1];
                                ManagedVTables[0][3] = Thunks[2];
                                ManagedVTables[0][4] = Thunks[3];
                                ManagedVTables[0][5] = Thunks[4];
                                // Slot 6 is left unassigned, so it keeps its cloned entry. Thunks
                                // 5 to 12 fill slots 7 to 14.
                                ManagedVTables[0][7] = Thunks[5];
                                ManagedVTables[0][8] = Thunks[6];
                                ManagedVTables[0][9] = Thunks[7];
                                ManagedVTables[0][10] = Thunks[8];
                                ManagedVTables[0][11] = Thunks[9];
                                ManagedVTables[0][12] = Thunks[10];
                                ManagedVTables[0][13] = Thunks[11];
                                ManagedVTables[0][14] = Thunks[12];
                                // Slots 15 to 17 are skipped, so AttachedToWindow and the hooks
                                // after it start at slot 18.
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
                                // Slots 60 to 63 keep their cloned entries, and SetLabel starts at
                                // slot 64.
                                ManagedVTables[0][64] = Thunks[55];
                                ManagedVTables[0][65] = Thunks[56];
                                ManagedVTables[0][66] = Thunks[57];
                                ManagedVTables[0][67] = Thunks[58];
                                ManagedVTables[0][68] = Thunks[59];
                                // The same destructor thunk as slot 1, matching the dtor-only
                                // copy, so destruction behaves the same through either table.
                                ManagedVTables[0][78] = Thunks[0];
                                ManagedVTables[0][79] = Thunks[60];
                                ManagedVTables[0][80] = Thunks[61];
                                ManagedVTables[0][81] = Thunks[62];
                                ManagedVTables[0][82] = Thunks[63];
                                // Slot 83 repeats the Invoke thunk from slot 67, so native calls
                                // through either slot reach _InvokeDelegateHook.
                                ManagedVTables[0][83] = Thunks[58];
                                // A delegate array of 89 entries is kept for the single table.
                                VTables.Methods[0] = new global::System.Delegate[89];
                            }
                            // Set only after every slot above is written, so no thread can take
                            // the fast path and install a half-built table.
                            initialized = true;
                        }
                    }
                }
                
                // Only the first table pointer, at offset 0, is replaced. The native object's
                // other table pointer, vptr_BInvoker, is left as it was.
                if (destructorOnly)
                {
                    *(void**) ((byte*) instance + 0) = ManagedVTablesDtorOnly[0];
                }
                else
                {
                    *(void**) ((byte*) instance + 0) = ManagedVTables[0];
                }
                
                // Every caller gets the same shared value. The SetupVTables instance method stores
                // it in __VTables, so Dispose restores the table captured from the first instance.
                return VTables;
            }
        }
        
        [StructLayout(LayoutKind.Sequential, Size = 384)]
        public partial struct __Internal
        {
            /// <summary>
            /// The fields mirror the native object's layout in order, so field offsets must match
            /// the native class exactly. The struct's explicit Size fixes how much the constructors
            /// allocate. vptr_BArchivable at offset 0 is the pointer that the table swap and
            /// Dispose rewrite.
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
            /// Fixed buffers keep the reserved space inline, so the later fields stay at their
            /// native offsets.
            /// </summary>
            internal fixed uint _reserved1[3];
            
            internal int _unused_int1;
            
            internal uint fFlags;
            
            internal global::Fentato.Interface.BPoint.__Internal fParentOffset;
            
            internal global::System.IntPtr fOwner;
            
            internal global::System.IntPtr fParent;
            
            internal global::System.IntPtr fNextSibling;
            
            internal global::System.IntPtr fPreviousSibling;
            
            internal global::System.IntPtr fFirstChild;
            
            /// <summary>
            /// fShowLevel is a short, and the byte fields after it stand in for one-byte native
            /// bools. Widening any of them would shift every following offset.
            /// </summary>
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
            /// A second table pointer partway through the object. Nothing in this class patches it,
            /// so calls through it stay native.
            /// </summary>
            internal global::System.IntPtr vptr_BInvoker;
            
            internal global::System.IntPtr fMessage;
            
            /// <summary>
            /// The messenger is embedded by value as its own internal struct, so its full size
            /// counts toward this layout.
            /// </summary>
            internal global::Fentato.App.BMessenger.__Internal fMessenger;
            
            internal global::System.IntPtr fReplyTo;
            
            internal long fTimeout;
            
            internal uint fNotifyKind;
            
            internal fixed uint _reserved3[1];
            
            /// <summary>
            /// fLabel is a native pointer. Reading it yields an address, not a managed string.
            /// </summary>
            internal global::System.IntPtr fLabel;
            
            internal int fValue;
            
            internal byte fEnabled;
            
            internal byte fFocusChanging;
            
            internal byte fTracking;
            
            internal byte fWantsNav;
            
            internal global::System.IntPtr fIcon;
            
            internal fixed uint _reserved4[2];
            
            internal global::Fentato.Interface.BSize.__Internal fPreferredSize;
            
            internal byte fOutlined;
            
            internal byte fPartialToOff;
            
            /// <summary>
            /// Constructs into memory the caller already allocated; __instance must point to a
            /// block of at least sizeof(__Internal) bytes. Both strings are marshaled as UTF-8.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BCheckBoxC2E5BRectPKcS2_P8BMessagejj")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string label, global::System.IntPtr message, uint resizingMode, uint flags);
            
            /// <summary>
            /// The native constructor used by the name, label and message overload, with the same
            /// requirement for pre-allocated memory.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BCheckBoxC2EPKcS1_P8BMessagej")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string label, global::System.IntPtr message, uint flags);
            
            /// <summary>
            /// The label-and-message native constructor. It takes no frame, name or flags.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BCheckBoxC2EPKcP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string label, global::System.IntPtr message);
            
            /// <summary>
            /// The native constructor used by the archive overload. It reads the object's state
            /// from data.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BCheckBoxC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);

            /// <summary>
            /// A static native call that returns a new object's pointer. The managed Instantiate
            /// wraps and records that pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BCheckBox11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr data);

            /// <summary>
            /// The return is marshaled as a single byte (I1) to match a one-byte native bool.
            /// Without this, the default bool marshaling would read four bytes.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BCheckBox19IsPartialStateToOffEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsPartialStateToOff(global::System.IntPtr __instance);

            /// <summary>
            /// Takes the instance pointer and the new flag value and returns nothing, so the
            /// managed setter has no status to check.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BCheckBox20SetPartialStateToOffEb")]
            internal static extern void SetPartialStateToOff(global::System.IntPtr __instance, bool partialToOff);
        }
    }
}
