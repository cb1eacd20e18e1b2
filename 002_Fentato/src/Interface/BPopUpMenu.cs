/*
 * Wraps a native pop-up menu object from the native "be" library as a managed BPopUpMenu, and
 * keeps one managed wrapper per native pointer through the BArchivable native-to-managed map. The
 * public constructors allocate the native object in unmanaged memory, run its native constructor,
 * then swap the object's vtable pointer for a patched copy whose slots point at the static hook
 * methods, so virtual calls made from native code reach managed overrides. Each hook maps the
 * native this pointer back to its wrapper, wraps the arguments and calls the matching virtual
 * method. VTableLoader builds the function pointers once and the patched tables once under a lock,
 * and instances share them. Dispose puts the saved native table back before running the native
 * destructor and freeing owned memory.
 */
namespace Fentato.Interface
{
    using global::Fentato.App;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    public unsafe partial class BPopUpMenu : Fentato.Interface.BMenu, IDisposable
    {
        /// <summary>
        /// These static delegate fields hold the hook methods that VTableLoader turns into native
        /// function pointers. Keeping the delegates in static fields keeps them reachable for the
        /// life of the process; a delegate collected by the garbage collector would leave a
        /// dangling pointer inside the patched vtable. Each delegate type's name spells out the
        /// native signature, with the first IntPtr being the native this pointer.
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
        /// The string8 part of this signature matches the hook's string parameter, which arrives as
        /// a UTF-8 C string and is converted by the custom marshaller named on that parameter.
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

        /// <summary>
        /// KeyDown and KeyUp share one delegate type: the this pointer, a UTF-8 string and a byte
        /// count.
        /// </summary>
        private static Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _PulseDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;

        /// <summary>
        /// The three colour setters take the colour struct by value, so their hooks receive the
        /// __Internal struct itself rather than a pointer to it.
        /// </summary>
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
        /// floatPtr parameters are raw float pointers; the matching hook turns them into ref
        /// arguments so the override writes into the native caller's storage.
        /// </summary>
        private static Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;

        /// <summary>
        /// The size and alignment delegates take two IntPtr values: first the buffer that receives
        /// the returned value, then the this pointer. This matches the order of the hook parameters
        /// further down.
        /// </summary>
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
        /// The point reaches this hook by value as a BPoint.__Internal struct, while the tooltip
        /// argument is a pointer.
        /// </summary>
        private static Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _LayoutChangedDelegateInstance;

        private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _SetTargetForItemsDelegateInstance;

        /// <summary>
        /// This second SetTargetForItems form receives a BMessenger by value as its __Internal
        /// struct; its hook destroys that by-value argument itself.
        /// </summary>
        private static Fentato.Interface.Delegates.Func_int___IntPtr_Fentato_App_BMessenger___Internal _SetTargetForItems_1DelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _SetRadioModeDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _SetTriggersEnabledDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr_float _SetMaxContentWidthDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ScreenLocationDelegateInstance;

        /// <summary>
        /// AddDynamicItem takes a BMenu.AddState enum value and returns a bool.
        /// </summary>
        private static Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BMenu_add_state _AddDynamicItemDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawBackgroundDelegateInstance;

        /// <summary>
        /// The three Reserved delegates route slots 77 to 79 of the patched table to the Reserved
        /// hooks.
        /// </summary>
        private static Fentato.Interface.Delegates.Action___IntPtr _ReservedPopUpMenu1DelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _ReservedPopUpMenu2DelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _ReservedPopUpMenu3DelegateInstance;

        /// <summary>
        /// Wraps an existing native pointer without consulting or updating the native-to-managed
        /// map, so two calls with one pointer give two distinct wrappers. A zero pointer gives
        /// null. Unless skipVTables is true, the protected constructor requests the destructor-only
        /// table for the object.
        /// </summary>
        internal new static BPopUpMenu __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BPopUpMenu((void*) native, skipVTables);
        }

        /// <summary>
        /// Returns the wrapper that is already mapped to native when there is one, so repeated
        /// lookups of one native object yield the same managed object. Otherwise it builds a new
        /// wrapper, and records it only if saveInstance is true. An unsaved wrapper cannot later be
        /// found by __GetInstance, so hooks on that object would throw.
        /// </summary>
        internal new static BPopUpMenu __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            Fentato.Support.BArchivable result;
            if (Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out result))
                return (BPopUpMenu) result;
            // skipVTables passes through to the protected constructor and decides whether the
            // destructor-only table is requested.
            var __result0 = BPopUpMenu.__CreateInstance(native, skipVTables);
            if (saveInstance)
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, __result0);
            return __result0;
        }

        /// <summary>
        /// Each hook uses this to turn the native this pointer back into its managed object. It
        /// throws when no mapping exists. That is the case after Dispose has removed the entry, or
        /// for a wrapper built by __CreateInstance and never saved.
        /// </summary>
        internal static new BPopUpMenu __GetInstance(global::System.IntPtr native)
        {
            Fentato.Support.BArchivable result;
            if (!Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out result))
                throw new global::System.Exception("No managed instance was found");

            var managed = (BPopUpMenu) result;
            // For an owned instance it calls SetupVTables with destructorOnly left false. That
            // call replaces the tables only while __VTables reports IsTransient.
            if (managed.__ownsNativeInstance)
                managed.SetupVTables();
            return managed;
        }

        /// <summary>
        /// Wraps a native object passed by value. The private constructor copies the struct into
        /// fresh unmanaged memory that the new wrapper owns and records in the map.
        /// </summary>
        internal new static BPopUpMenu __CreateInstance(BPopUpMenu.__Internal native, bool skipVTables = false)
        {
            return new BPopUpMenu(native, skipVTables);
        }

        /// <summary>
        /// Allocates sizeof(__Internal) bytes, which is 496 from the StructLayout, and copies the
        /// struct into them by assignment through a typed pointer. The caller takes ownership, and
        /// Dispose later frees the block with FreeHGlobal.
        /// </summary>
        private static void* __CopyValue(BPopUpMenu.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(BPopUpMenu.__Internal));
            *((BPopUpMenu.__Internal*) ret) = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Chains through the protected constructor first, so the copied object may already have
        /// been given destructor-only tables before ownership and the mapping are set here.
        /// </summary>
        private BPopUpMenu(BPopUpMenu.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Serves two uses: wrapping an existing native object, and, with a null pointer, acting as
        /// the first step of the public constructors. The null check returns early so those
        /// constructors can allocate and construct the native object themselves before any table
        /// work.
        /// </summary>
        protected BPopUpMenu(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            // When skipVTables is false, only the destructor-only table is requested. For objects
            // wrapped this way, native virtual calls other than destruction keep their native
            // targets.
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Allocates the native object, records the mapping, runs the native constructor, and then
        /// installs the patched tables. The order matters: table setup reads the vtable pointer
        /// that the native constructor writes at offset 0, and the hooks it installs look the
        /// instance up in the map.
        /// </summary>
        public BPopUpMenu(string name, bool radioMode = true, bool labelFromMarked = true, MenuLayout layout = global::Fentato.Interface.MenuLayout.ItemsInColumn)
            : this((void*) null)
        {
            // The block stays uninitialized until the native constructor below fills it. Its size
            // comes from __Internal, which must match the size of the native object.
            __Instance = Marshal.AllocHGlobal(sizeof(BPopUpMenu.__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance), name, radioMode, labelFromMarked, layout);
            // destructorOnly is true only when the runtime type is exactly BPopUpMenu. For
            // example, new BPopUpMenu("File") compares "Fentato.Interface.BPopUpMenu" with itself
            // and passes true, so only the destructor reaches managed code. An instance of a
            // subclass named App.MyMenu passes false and gets the full table, so a native call to
            // Draw reaches that subclass's override.
            SetupVTables(GetType().FullName == "Fentato.Interface.BPopUpMenu");
        }

        /// <summary>
        /// Follows the same sequence as the name constructor, but builds the native object from an
        /// archive message.
        /// </summary>
        public BPopUpMenu(Fentato.App.BMessage data)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BPopUpMenu.__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // A null data is passed to the native constructor as a zero pointer; otherwise the
            // message's native pointer is passed.
            var __arg0 = data is null ? global::System.IntPtr.Zero : (data).__Instance;
            __Internal.ctor((__Instance), __arg0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BPopUpMenu");
        }

        /// <summary>
        /// The native destructor and FreeHGlobal run only for objects this wrapper owns. A wrapper
        /// over memory it did not allocate just drops its mapping, restores the saved table pointer
        /// and clears its pointer.
        /// </summary>
        ~BPopUpMenu()
        {
            Dispose(false, __ownsNativeInstance);
        }

        /// <summary>
        /// The steps run in a fixed order. First the map entry is removed, so hooks can no longer
        /// find this wrapper. Then the saved native table pointer goes back into the object's first
        /// word, so the native destructor dispatches through native entries instead of the thunks.
        /// Then the destructor runs through that saved table, and finally owned memory is freed.
        /// The zero check at the top makes repeated calls do nothing.
        /// </summary>
        protected override internal void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            Fentato.Support.BArchivable.NativeToManagedMap.TryRemove((IntPtr)__Instance, out _);
            *(nint*) __Instance = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr>(0, 0)((__Instance));
            // Memory this wrapper did not allocate belongs to whoever created it and is left
            // alone.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal((IntPtr) __Instance);
            // Clearing the pointer marks the wrapper as disposed for the check at the top of this
            // method.
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// This override only forwards to BMenu. It exists because _ArchiveDelegateHook calls the
        /// virtual Archive, so when the full table is installed, native archiving reaches any
        /// further override in a subclass.
        /// </summary>
        public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
        {
            return base.Archive(archive, deep);
        }

        /// <summary>
        /// Opens the menu at where and returns the item the native call gives back. where crosses
        /// to native code as the address of its data, so it cannot be null. The returned native
        /// item pointer goes to BMenuItem.__GetOrCreateInstance with saveInstance true.
        /// </summary>
        public global::Fentato.Interface.BMenuItem Go(BPoint where, bool autoInvoke = false, bool keepOpen = false, bool async = false)
        {
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg0 = where.__Instance;
            var __ret = __Internal.Go((__Instance), __arg0, autoInvoke, keepOpen, async);
            // Passing true asks for the returned item's wrapper to be recorded in the map, so a
            // hook later receiving that same item can find it.
            return Fentato.Interface.BMenuItem.__GetOrCreateInstance(__ret, true, false);
        }

        /// <summary>
        /// Works like the shorter Go, but also passes openRect as the address of its data. where is
        /// checked before openRect, so a call with both null reports where.
        /// </summary>
        public global::Fentato.Interface.BMenuItem Go(BPoint where, bool autoInvoke, bool keepOpen, BRect openRect, bool async = false)
        {
            if (ReferenceEquals(where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg0 = where.__Instance;
            if (ReferenceEquals(openRect, null))
                throw new global::System.ArgumentNullException("openRect", "Cannot be null because it is passed by value.");
            var __arg4 = openRect.__Instance;
            var __ret = __Internal.Go((__Instance), __arg0, autoInvoke, keepOpen, __arg4, async);
            return Fentato.Interface.BMenuItem.__GetOrCreateInstance(__ret, true, false);
        }

        /// <summary>
        /// Like the forwarding overrides that follow, this adds no behaviour of its own. It is the
        /// virtual method that _MessageReceivedDelegateHook calls, so native message delivery
        /// reaches a subclass override when the full table is installed.
        /// </summary>
        public override void MessageReceived(global::Fentato.App.BMessage message)
        {
            base.MessageReceived(message);
        }

        public override void MouseDown(BPoint where)
        {
            base.MouseDown(where);
        }

        public override void MouseUp(BPoint where)
        {
            base.MouseUp(where);
        }

        /// <summary>
        /// The MouseMoved hook wraps the drag message pointer without saving it, and passes transit
        /// through unchanged.
        /// </summary>
        public override void MouseMoved(BPoint where, uint transit, global::Fentato.App.BMessage dragMessage)
        {
            base.MouseMoved(where, transit, dragMessage);
        }

        public override void AttachedToWindow()
        {
            base.AttachedToWindow();
        }

        public override void DetachedFromWindow()
        {
            base.DetachedFromWindow();
        }

        public override void FrameMoved(BPoint newPosition)
        {
            base.FrameMoved(newPosition);
        }

        public override void FrameResized(float newWidth, float newHeight)
        {
            base.FrameResized(newWidth, newHeight);
        }

        /// <summary>
        /// The ResolveSpecifier hook converts the handler returned here back to its native pointer,
        /// or to zero when this returns null.
        /// </summary>
        public override global::Fentato.App.BHandler ResolveSpecifier(global::Fentato.App.BMessage message, int index, global::Fentato.App.BMessage specifier, int form, string property)
        {
            return base.ResolveSpecifier(message, index, specifier, form, property);
        }

        public override int GetSupportedSuites(global::Fentato.App.BMessage data)
        {
            return base.GetSupportedSuites(data);
        }

        /// <summary>
        /// Perform passes code and the raw data pointer through to BMenu; the hook does no
        /// conversion on either.
        /// </summary>
        public override int Perform(uint code, IntPtr _data)
        {
            return base.Perform(code, _data);
        }

        public override void ResizeToPreferred()
        {
            base.ResizeToPreferred();
        }

        /// <summary>
        /// Reached from native code through _GetPreferredSizeDelegateHook, whose ref arguments
        /// alias the native caller's floats, so values written here land directly in the caller's
        /// variables.
        /// </summary>
        public override void GetPreferredSize(ref float _width, ref float _height)
        {
            base.GetPreferredSize(ref _width, ref _height);
        }

        /// <summary>
        /// The default of true applies only to managed callers; the hook always passes the state
        /// the native caller gave.
        /// </summary>
        public override void MakeFocus(bool state = true)
        {
            base.MakeFocus(state);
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
        /// Calls straight into the native object and keeps no managed state, so the setting lives
        /// only in the native object.
        /// </summary>
        public void SetAsyncAutoDestruct(bool on)
        {
            __Internal.SetAsyncAutoDestruct((__Instance), on);
        }

        /// <summary>
        /// The native result is marshaled as a one-byte bool, because of the I1 attribute on the
        /// import.
        /// </summary>
        public bool AsyncAutoDestruct()
        {
            var __ret = __Internal.AsyncAutoDestruct((__Instance));
            return __ret;
        }

        /// <summary>
        /// This method is protected. Native code reaches it through _ScreenLocationDelegateHook,
        /// which copies the returned point into a buffer supplied by the native caller.
        /// </summary>
        protected override BPoint ScreenLocation()
        {
            return base.ScreenLocation();
        }

        /// <summary>
        /// Calls slot 77 through the saved native table in __VTables, not through the patched
        /// table. It therefore reaches the native entry and not the thunk, which avoids looping
        /// back into _ReservedPopUpMenu1DelegateHook, the hook that calls this method.
        /// </summary>
        protected virtual void ReservedPopUpMenu1()
        {
            __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr>(0, 77)((__Instance));
        }

        /// <summary>
        /// Works like ReservedPopUpMenu1, but for slot 78.
        /// </summary>
        protected virtual void ReservedPopUpMenu2()
        {
            __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr>(0, 78)((__Instance));
        }

        /// <summary>
        /// Works like ReservedPopUpMenu1, but for slot 79.
        /// </summary>
        protected virtual void ReservedPopUpMenu3()
        {
            __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr>(0, 79)((__Instance));
        }

        /// <summary>
        /// Each conversion allocates and constructs a new owned native menu, with radioMode and
        /// labelFromMarked true and ItemsInColumn layout. Converting the same string twice gives
        /// two separate menus.
        /// </summary>
        public static implicit operator BPopUpMenu(string name)
        {
            return new BPopUpMenu(name, true, true, global::Fentato.Interface.MenuLayout.ItemsInColumn);
        }

        /// <summary>
        /// Runs the archive constructor, so a null message becomes a zero pointer for the native
        /// constructor.
        /// </summary>
        public static implicit operator BPopUpMenu(Fentato.App.BMessage data)
        {
            return new BPopUpMenu(data);
        }

        /// <summary>
        /// Asks native code to build an object from archive and wraps the result with saveInstance
        /// true. A null archive is passed as a zero pointer. The static return type is BArchivable,
        /// so callers cast to the type they expect.
        /// </summary>
        public static new global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage archive)
        {
            var __ret = Fentato.Interface.BPopUpMenu.__Internal.Instantiate((archive == null ? global::System.IntPtr.Zero : (archive).__Instance));
            return Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
        }

        /// <summary>
        /// Reached when native code destroys the object through the patched table; slot 1 holds
        /// Thunks[0] in both shared tables. Dispose(true, true) then removes the mapping, restores
        /// the native table, runs the native destructor through it and frees owned memory. Because
        /// the table is restored before the destructor runs, the destructor does not come back into
        /// this hook.
        /// </summary>
        private static void _dtorDelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.Dispose(true, true);
        }

        /// <summary>
        /// Every hook in this class follows one pattern. It maps the native this pointer to its
        /// wrapper with __GetInstance, which throws when no mapping exists. It wraps pointer
        /// arguments with __GetOrCreateInstance, passing false for saveInstance, and wraps by-value
        /// structs with __CreateInstance. Then it calls the virtual method, so a subclass override
        /// runs.
        /// </summary>
        private static int _ArchiveDelegateHook(IntPtr __instance, IntPtr archive, bool deep)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // The archive message is wrapped without being recorded, and deep is passed as given;
            // the int result returns to native code unchanged.
            var __result0 = __target.Archive(Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true), deep);
            return __result0;
        }

        private static int _PerformDelegateHook(IntPtr __instance, uint code, IntPtr _data)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            var __result0 = __target.Perform(code, _data);
            return __result0;
        }

        private static int _AllUnarchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // AllUnarchived and AllArchived below wrap the archive message the same way Archive
            // does and return the override's int result.
            var __result0 = __target.AllUnarchived(Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true));
            return __result0;
        }

        private static int _AllArchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            var __result0 = __target.AllArchived(Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true));
            return __result0;
        }

        private static void _MessageReceivedDelegateHook(IntPtr __instance, IntPtr message)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.MessageReceived(Fentato.App.BMessage.__GetOrCreateInstance(message, false, true));
        }

        private static void _SetNextHandlerDelegateHook(IntPtr __instance, IntPtr handler)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // The next handler is wrapped as a BHandler without saving, so the managed side
            // receives a temporary wrapper over that native handler.
            __target.SetNextHandler(Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true));
        }

        private static void _AddFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.AddFilter(Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true));
        }

        private static bool _RemoveFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // The filter wrapper is built fresh for this call; the bool result goes back as the
            // override returned it.
            var __result0 = __target.RemoveFilter(Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true));
            return __result0;
        }

        private static void _SetFilterListDelegateHook(IntPtr __instance, IntPtr filters)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // The filter list arrives as a native list pointer and is wrapped as a BList.
            __target.SetFilterList(Fentato.Support.BList.__GetOrCreateInstance(filters, false, true));
        }

        private static IntPtr _ResolveSpecifierDelegateHook(IntPtr __instance, IntPtr message, int index, IntPtr specifier, int form, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // index and form pass through as ints, and the message and specifier are wrapped as
            // BMessage objects.
            var __result0 = __target.ResolveSpecifier(Fentato.App.BMessage.__GetOrCreateInstance(message, false, true), index, Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true), form, property);
            return __result0 is null ? IntPtr.Zero :  __result0.__Instance;
        }

        private static int _GetSupportedSuitesDelegateHook(IntPtr __instance, IntPtr data)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            var __result0 = __target.GetSupportedSuites(Fentato.App.BMessage.__GetOrCreateInstance(data, false, true));
            return __result0;
        }

        private static void _SendNoticesDelegateHook(IntPtr __instance, uint what, IntPtr notice)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // what passes through unchanged, and the notice is wrapped as a BMessage.
            __target.SendNotices(what, Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true));
        }

        private static void _AttachedToWindowDelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.AttachedToWindow();
        }

        private static void _AllAttachedDelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.AllAttached();
        }

        private static void _DetachedFromWindowDelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.DetachedFromWindow();
        }

        private static void _AllDetachedDelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.AllDetached();
        }

        private static void _DrawDelegateHook(IntPtr __instance, IntPtr updateRect)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // Geometry arguments such as BRect, BPoint, BFont and BLayout are wrapped with false
            // as the last argument, while message, handler, filter, scroll-view and region
            // arguments pass true.
            __target.Draw(Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false));
        }

        private static void _MouseDownDelegateHook(IntPtr __instance, IntPtr @where)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.MouseDown(Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false, false));
        }

        private static void _MouseUpDelegateHook(IntPtr __instance, IntPtr @where)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.MouseUp(Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false, false));
        }

        private static void _MouseMovedDelegateHook(IntPtr __instance, IntPtr @where, uint transit, IntPtr dragMessage)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.MouseMoved(Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false, false), transit, Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, true));
        }

        private static void _WindowActivatedDelegateHook(IntPtr __instance, bool active)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // The activation flag arrives as a bool and goes to the override unchanged.
            __target.WindowActivated(active);
        }

        private static void _KeyDownDelegateHook(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // bytes is converted from UTF-8 by the marshaller on the parameter, and numBytes is
            // passed exactly as the native caller gave it.
            __target.KeyDown(bytes, numBytes);
        }

        private static void _KeyUpDelegateHook(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.KeyUp(bytes, numBytes);
        }

        private static void _PulseDelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.Pulse();
        }

        private static void _FrameMovedDelegateHook(IntPtr __instance, IntPtr newPosition)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.FrameMoved(Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition, false, false));
        }

        private static void _FrameResizedDelegateHook(IntPtr __instance, float newWidth, float newHeight)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // Width and height arrive as floats and need no conversion.
            __target.FrameResized(newWidth, newHeight);
        }

        private static void _TargetedByScrollViewDelegateHook(IntPtr __instance, IntPtr scrollView)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.TargetedByScrollView(Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, true));
        }

        private static void _ConstrainClippingRegionDelegateHook(IntPtr __instance, IntPtr region)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // The clipping region is wrapped as a BRegion without saving.
            __target.ConstrainClippingRegion(BRegion.__GetOrCreateInstance(region, false, true));
        }

        private static void _SetDrawingModeDelegateHook(IntPtr __instance, Fentato.Interface.DrawingMode mode)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // DrawingMode arrives as the enum's value and is passed through unchanged.
            __target.SetDrawingMode(mode);
        }

        private static void _SetPenSizeDelegateHook(IntPtr __instance, float size)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.SetPenSize(size);
        }

        private static void _SetViewColorDelegateHook(IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // The colour arrives by value and is wrapped with RgbColor.__CreateInstance, not
            // looked up in the map.
            __target.SetViewColor(Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static void _SetHighColorDelegateHook(IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.SetHighColor(Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static void _SetLowColorDelegateHook(IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.SetLowColor(Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static void _SetFontDelegateHook(IntPtr __instance, IntPtr font, uint mask)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // mask passes through unchanged, and the font pointer is wrapped with false for
            // saveInstance and false as the last argument.
            __target.SetFont(Fentato.Interface.BFont.__GetOrCreateInstance(font, false, false), mask);
        }

        private static void _SetFlagsDelegateHook(IntPtr __instance, uint flags)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.SetFlags(flags);
        }

        private static void _SetResizingModeDelegateHook(IntPtr __instance, uint mode)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.SetResizingMode(mode);
        }

        private static void _ScrollTo_1DelegateHook(IntPtr __instance, IntPtr @where)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // ScrollTo_1 is the ScrollTo form that takes a point, and that point is wrapped like
            // the other geometry arguments.
            __target.ScrollTo(BPoint.__GetOrCreateInstance(@where, false, false));
        }

        private static void _MakeFocusDelegateHook(IntPtr __instance, bool state)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.MakeFocus(state);
        }

        private static void _ShowDelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.Show();
        }

        private static void _HideDelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.Hide();
        }

        private static void _ResizeToPreferredDelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.ResizeToPreferred();
        }

        private static void _DrawAfterChildrenDelegateHook(IntPtr __instance, IntPtr updateRect)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.DrawAfterChildren(Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false));
        }

        private static void _MinSizeDelegateHook(IntPtr @return, IntPtr __instance)
        {
            // A native method returning BSize by value has its caller pass a result buffer as the
            // first argument, ahead of the this pointer. The hook copies the BSize struct from the
            // managed result into that buffer. A null result throws, since there is nothing to
            // copy.
            var __result0 = BPopUpMenu.__GetInstance(__instance).MinSize();
            if (ReferenceEquals(__result0, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BSize.__Internal*) @return = *((Fentato.Interface.BSize.__Internal*) __result0.__Instance);
        }

        private static void _MaxSizeDelegateHook(IntPtr @return, IntPtr __instance)
        {
            // This uses the same result-buffer convention as MinSize.
            var __result0 = BPopUpMenu.__GetInstance(__instance).MaxSize();
            if (ReferenceEquals(__result0, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BSize.__Internal*) @return = *((Fentato.Interface.BSize.__Internal*) __result0.__Instance);
        }

        private static void _PreferredSizeDelegateHook(IntPtr @return, IntPtr __instance)
        {
            // This uses the same result-buffer convention as MinSize.
            var __result0 = BPopUpMenu.__GetInstance(__instance).PreferredSize();
            if (ReferenceEquals(__result0, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BSize.__Internal*) @return = *((Fentato.Interface.BSize.__Internal*) __result0.__Instance);
        }

        private static void _LayoutAlignmentDelegateHook(IntPtr @return, IntPtr __instance)
        {
            // The same result-buffer convention applies, but the copied struct is a BAlignment.
            var __result0 = BPopUpMenu.__GetInstance(__instance).LayoutAlignment();
            if (ReferenceEquals(__result0, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BAlignment.__Internal*) @return = *((Fentato.Interface.BAlignment.__Internal*) __result0.__Instance);
        }

        private static bool _HasHeightForWidthDelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // The bool result goes straight back to the native caller.
            var __result0 = __target.HasHeightForWidth();
            return __result0;
        }

        private static void _SetLayoutDelegateHook(IntPtr __instance, IntPtr layout)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // The layout pointer is wrapped as a BLayout without saving it.
            __target.SetLayout(Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false, false));
        }

        private static void _LayoutInvalidatedDelegateHook(IntPtr __instance, bool descendants)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // descendants is passed as the native caller gave it.
            __target.LayoutInvalidated(descendants);
        }

        private static void _DoLayoutDelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.DoLayout();
        }

        private static bool _GetToolTipAtDelegateHook(IntPtr __instance, Fentato.Interface.BPoint.__Internal point, IntPtr _tip)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // _tip points at a tooltip pointer. When _tip is non-zero, the pointer it holds is
            // read once and wrapped without saving; when _tip is zero, a zero pointer is wrapped
            // instead.
            var __tip0 = Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == IntPtr.Zero ? IntPtr.Zero : new IntPtr((void*) *(nint*) _tip), false, false);
            // point arrives by value and is wrapped with BPoint.__CreateInstance before the call.
            var __result0 = __target.GetToolTipAt(Fentato.Interface.BPoint.__CreateInstance(point), __tip0);
            return __result0;
        }

        private static void _LayoutChangedDelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.LayoutChanged();
        }

        private static int _SetTargetForItemsDelegateHook(IntPtr __instance, IntPtr target)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // The target handler is wrapped without saving, and the int result returns unchanged.
            var __result0 = __target.SetTargetForItems(Fentato.App.BHandler.__GetOrCreateInstance(target, false, true));
            return __result0;
        }

        private static int _SetTargetForItems_1DelegateHook(IntPtr __instance, BMessenger.__Internal messenger)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // messenger arrives by value and is wrapped with BMessenger.__CreateInstance. Then the
            // native destructor runs on the by-value argument's own storage, and only after that
            // is the override called with the wrapper.
            var __messenger0 = Fentato.App.BMessenger.__CreateInstance(messenger);
            Fentato.App.BMessenger.__Internal.dtor((new IntPtr(&messenger)));
            var __result0 = __target.SetTargetForItems(__messenger0);
            return __result0;
        }

        private static void _SetEnabledDelegateHook(IntPtr __instance, bool enable)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.SetEnabled(enable);
        }

        private static void _SetRadioModeDelegateHook(IntPtr __instance, bool on)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.SetRadioMode(on);
        }

        private static void _SetTriggersEnabledDelegateHook(IntPtr __instance, bool enable)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.SetTriggersEnabled(enable);
        }

        private static void _SetMaxContentWidthDelegateHook(IntPtr __instance, float maxWidth)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.SetMaxContentWidth(maxWidth);
        }

        private static void _ScreenLocationDelegateHook(IntPtr @return, IntPtr __instance)
        {
            // Same result-buffer convention as the size hooks, copying a BPoint struct.
            var __result0 = BPopUpMenu.__GetInstance(__instance).ScreenLocation();
            if (ReferenceEquals(__result0, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BPoint.__Internal*) @return = *((Fentato.Interface.BPoint.__Internal*) __result0.__Instance);
        }

        private static bool _AddDynamicItemDelegateHook(IntPtr __instance, Fentato.Interface.BMenu.AddState state)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // state is an enum and passes through unchanged.
            var __result0 = __target.AddDynamicItem(state);
            return __result0;
        }

        private static void _DrawBackgroundDelegateHook(IntPtr __instance, IntPtr updateRect)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // The update rect is wrapped like the Draw argument.
            __target.DrawBackground(Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false));
        }

        private static void _ReservedPopUpMenu1DelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // Reaches the managed ReservedPopUpMenu1, which by default calls the native entry
            // through the saved table.
            __target.ReservedPopUpMenu1();
        }

        private static void _ReservedPopUpMenu2DelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.ReservedPopUpMenu2();
        }

        private static void _ReservedPopUpMenu3DelegateHook(IntPtr __instance)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            __target.ReservedPopUpMenu3();
        }

        /// <summary>
        /// Lazily fills Tables[0] from the object's current first word when the tables are empty.
        /// When first read before patching, as in SetupVTables' IsTransient test, this captures the
        /// native pointer that Dispose later restores and that the Reserved methods call through.
        /// </summary>
        internal override CppSharp.Runtime.VTables __VTables {
            get {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new nint[] {
                        *(nint*)(__Instance + 0)
                    };
                return __vtables;
            }

            // The setter stores the shared object returned by VTableLoader.SetupVTables, replacing
            // the wrapper's own lazily filled tables.
            set {
                __vtables = value;
            }
        }

        /// <summary>
        /// While __VTables reports IsTransient, this replaces the wrapper's tables with the shared
        /// VTables object from VTableLoader and patches the object's vtable pointer. destructorOnly
        /// picks which of the two shared tables is installed.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // The float pointers from native code become ref arguments, so the override writes
            // straight into the caller's storage.
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BPopUpMenu.__GetInstance(__instance);
            // width arrives by value. min, max and preferred alias the caller's floats, so the
            // override fills them in place.
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// Builds native function pointers for the hooks once, and shares the two patched tables
        /// among BPopUpMenu objects.
        /// </summary>
        internal static unsafe class VTableLoader
        {
            /// <summary>
            /// The static constructor runs once, before VTableLoader's static members are first
            /// used. Each += onto a still-null static field stores the single hook.
            /// Marshal.GetFunctionPointerForDelegate then gives a native-callable pointer for each
            /// delegate, and those pointers stay valid while the delegates stay reachable through
            /// the static fields.
            /// </summary>
            static VTableLoader() {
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
                _SetTargetForItemsDelegateInstance += _SetTargetForItemsDelegateHook;
                _SetTargetForItems_1DelegateInstance += _SetTargetForItems_1DelegateHook;
                _SetEnabledDelegateInstance += _SetEnabledDelegateHook;
                _SetRadioModeDelegateInstance += _SetRadioModeDelegateHook;
                _SetTriggersEnabledDelegateInstance += _SetTriggersEnabledDelegateHook;
                _SetMaxContentWidthDelegateInstance += _SetMaxContentWidthDelegateHook;
                _ScreenLocationDelegateInstance += _ScreenLocationDelegateHook;
                _AddDynamicItemDelegateInstance += _AddDynamicItemDelegateHook;
                _DrawBackgroundDelegateInstance += _DrawBackgroundDelegateHook;
                _ReservedPopUpMenu1DelegateInstance += _ReservedPopUpMenu1DelegateHook;
                _ReservedPopUpMenu2DelegateInstance += _ReservedPopUpMenu2DelegateHook;
                _ReservedPopUpMenu3DelegateInstance += _ReservedPopUpMenu3DelegateHook;
                // Thunks has 67 entries, indexed in the order the hooks are listed. SetupVTables
                // maps these indexes to vtable slots; for example, Thunks[13] (AttachedToWindow)
                // goes to slot 18.
                Thunks = new nint[67];
                Thunks[0] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool) BPopUpMenu._ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr) BPopUpMenu._PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr) BPopUpMenu._AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr) BPopUpMenu._AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._MessageReceivedDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate((Fentato.App.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._SetNextHandlerDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate((Fentato.App.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._AddFilterDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate((Fentato.App.Delegates.Func_bool___IntPtr___IntPtr) BPopUpMenu._RemoveFilterDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate((Fentato.App.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._SetFilterListDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8) BPopUpMenu._ResolveSpecifierDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr) BPopUpMenu._GetSupportedSuitesDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate((Fentato.App.Delegates.Action___IntPtr_uint___IntPtr) BPopUpMenu._SendNoticesDelegateInstance);
                Thunks[13] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._AttachedToWindowDelegateInstance);
                Thunks[14] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._AllAttachedDelegateInstance);
                Thunks[15] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._DetachedFromWindowDelegateInstance);
                Thunks[16] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._AllDetachedDelegateInstance);
                Thunks[17] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._DrawDelegateInstance);
                Thunks[18] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._MouseDownDelegateInstance);
                Thunks[19] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._MouseUpDelegateInstance);
                Thunks[20] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr) BPopUpMenu._MouseMovedDelegateInstance);
                Thunks[21] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_bool) BPopUpMenu._WindowActivatedDelegateInstance);
                Thunks[22] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_string8_int) BPopUpMenu._KeyDownDelegateInstance);
                Thunks[23] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_string8_int) BPopUpMenu._KeyUpDelegateInstance);
                Thunks[24] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._PulseDelegateInstance);
                Thunks[25] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._FrameMovedDelegateInstance);
                Thunks[26] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_float_float) BPopUpMenu._FrameResizedDelegateInstance);
                Thunks[27] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._TargetedByScrollViewDelegateInstance);
                Thunks[28] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._ConstrainClippingRegionDelegateInstance);
                Thunks[29] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode) BPopUpMenu._SetDrawingModeDelegateInstance);
                Thunks[30] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_float) BPopUpMenu._SetPenSizeDelegateInstance);
                Thunks[31] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal) BPopUpMenu._SetViewColorDelegateInstance);
                Thunks[32] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal) BPopUpMenu._SetHighColorDelegateInstance);
                Thunks[33] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal) BPopUpMenu._SetLowColorDelegateInstance);
                Thunks[34] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint) BPopUpMenu._SetFontDelegateInstance);
                Thunks[35] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_uint) BPopUpMenu._SetFlagsDelegateInstance);
                Thunks[36] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_uint) BPopUpMenu._SetResizingModeDelegateInstance);
                Thunks[37] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._ScrollTo_1DelegateInstance);
                Thunks[38] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_bool) BPopUpMenu._MakeFocusDelegateInstance);
                Thunks[39] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._ShowDelegateInstance);
                Thunks[40] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._HideDelegateInstance);
                Thunks[41] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr) BPopUpMenu._GetPreferredSizeDelegateInstance);
                Thunks[42] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._ResizeToPreferredDelegateInstance);
                Thunks[43] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._DrawAfterChildrenDelegateInstance);
                Thunks[44] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._MinSizeDelegateInstance);
                Thunks[45] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._MaxSizeDelegateInstance);
                Thunks[46] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._PreferredSizeDelegateInstance);
                Thunks[47] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._LayoutAlignmentDelegateInstance);
                Thunks[48] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Func_bool___IntPtr) BPopUpMenu._HasHeightForWidthDelegateInstance);
                Thunks[49] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr) BPopUpMenu._GetHeightForWidthDelegateInstance);
                Thunks[50] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._SetLayoutDelegateInstance);
                Thunks[51] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_bool) BPopUpMenu._LayoutInvalidatedDelegateInstance);
                Thunks[52] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._DoLayoutDelegateInstance);
                Thunks[53] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr) BPopUpMenu._GetToolTipAtDelegateInstance);
                Thunks[54] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._LayoutChangedDelegateInstance);
                Thunks[55] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr) BPopUpMenu._SetTargetForItemsDelegateInstance);
                Thunks[56] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Func_int___IntPtr_Fentato_App_BMessenger___Internal) BPopUpMenu._SetTargetForItems_1DelegateInstance);
                Thunks[57] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_bool) BPopUpMenu._SetEnabledDelegateInstance);
                Thunks[58] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_bool) BPopUpMenu._SetRadioModeDelegateInstance);
                Thunks[59] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_bool) BPopUpMenu._SetTriggersEnabledDelegateInstance);
                Thunks[60] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr_float) BPopUpMenu._SetMaxContentWidthDelegateInstance);
                Thunks[61] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._ScreenLocationDelegateInstance);
                Thunks[62] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BMenu_add_state) BPopUpMenu._AddDynamicItemDelegateInstance);
                Thunks[63] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr___IntPtr) BPopUpMenu._DrawBackgroundDelegateInstance);
                Thunks[64] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._ReservedPopUpMenu1DelegateInstance);
                Thunks[65] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._ReservedPopUpMenu2DelegateInstance);
                Thunks[66] = Marshal.GetFunctionPointerForDelegate((Fentato.Interface.Delegates.Action___IntPtr) BPopUpMenu._ReservedPopUpMenu3DelegateInstance);
            }

            /// <summary>
            /// Points instance's vtable at one of two shared copies and returns the shared VTables.
            /// Both copies are cloned from the native table of the instance that initialized them.
            /// The destructor-only copy differs from that native table only in slot 1. The full
            /// copy also routes the 66 slots listed below to thunks.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // This is double-checked initialization. The volatile flag lets later calls skip
                // the lock, and the second test inside the lock stops two threads that both saw
                // false from building the tables twice. The flag is set only after the tables
                // are filled.
                if (!initialized)
                    lock (ManagedVTables) {
                        if (!initialized)
                        {
                            // Tables keeps the native pointer that was read before any patching,
                            // and Dispose and the Reserved methods call through it. Because this
                            // runs once, every caller receives the initializing instance's value.
                            VTables.Tables = new nint[] {
                                *(nint*)(instance + 0)
                            };
                            // One row for the single table. It is filled below with 82 entries,
                            // the same count passed to CloneTable.
                            VTables.Methods = new Delegate[1][];
                            // The two tables are cloned separately, so writing thunks into the
                            // full table leaves the destructor-only copy unchanged.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 82, 2);
                            // Only the destructor slot is replaced, so a plain BPopUpMenu routes
                            // nothing else to managed code.
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 82, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            // The thunks fill runs of slots: Thunks[1..4] go to slots 2 to 5,
                            // [5..12] to 7 to 14, [13..54] to 18 to 59, [55..63] to 64 to 72, and
                            // [64..66] to 77 to 79. The slots left out, such as 0, 6, 15 to 17, 60
                            // to 63 and 73 to 76, keep the cloned native entries, so those
                            // virtuals never reach managed code.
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
                            ManagedVTables[0][69] = Thunks[60];
                            ManagedVTables[0][70] = Thunks[61];
                            ManagedVTables[0][71] = Thunks[62];
                            ManagedVTables[0][72] = Thunks[63];
                            ManagedVTables[0][77] = Thunks[64];
                            ManagedVTables[0][78] = Thunks[65];
                            ManagedVTables[0][79] = Thunks[66];
                            // The delegate row is sized to match the 82 entries passed to
                            // CloneTable.
                            VTables.Methods[0] = new Delegate[82];
                            initialized = true;
                        }
                    }
                // This runs on every call, even after initialization, because each new object
                // needs its own first word pointed at a shared table.
                if (destructorOnly)
                    *(nint*)(instance + 0) = (nint) ManagedVTablesDtorOnly[0];
                else
                    *(nint*)(instance + 0) = (nint) ManagedVTables[0];
                // Every caller gets back the same static VTables object.
                return VTables;
            }

            private static volatile bool initialized;

            /// <summary>
            /// Each of these arrays has one element because only table index 0 is used throughout
            /// this class.
            /// </summary>
            private static readonly nint*[] ManagedVTables = new nint*[1];

            private static readonly nint*[] ManagedVTablesDtorOnly = new nint*[1];

            /// <summary>
            /// Filled once by the static constructor, with indexes in hook order as described
            /// there.
            /// </summary>
            private static readonly nint[] Thunks;

            /// <summary>
            /// Shared by every object that goes through SetupVTables; it is assigned only inside
            /// the locked initialization.
            /// </summary>
            private static CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Passed to both CloneTable calls and held in a static field for the life of the
            /// process.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
        }

        [StructLayout(LayoutKind.Sequential, Size = 496)]
        public partial struct __Internal
        {
            /// <summary>
            /// Sequential layout with an explicit Size of 496 mirrors the native object. That size
            /// is what the constructors and __CopyValue allocate. vptr_BArchivable at offset 0 is
            /// the word that the vtable code reads, overwrites and restores. Field order and sizes
            /// must stay in step with the native object, or every later offset shifts.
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
            /// The fixed reserved buffers take up their space inline, so the fields after them keep
            /// their offsets.
            /// </summary>
            internal fixed uint _reserved1[3];

            internal int _unused_int1;

            internal uint fFlags;

            /// <summary>
            /// This point struct is embedded by value, so its full size counts in the layout and
            /// not just a pointer.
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

            /// <summary>
            /// The bounds rect is embedded by value, like the other BRect and BPoint __Internal
            /// fields in this struct.
            /// </summary>
            internal Fentato.Interface.BRect.__Internal fBounds;

            internal global::System.IntPtr fShelf;

            internal uint fEventMask;

            internal uint fEventOptions;

            internal uint fMouseEventOptions;

            internal global::System.IntPtr fLayoutData;

            internal global::System.IntPtr fToolTip;

            internal fixed uint _reserved2[6];

            internal global::System.IntPtr fChosenItem;

            /// <summary>
            /// The item list is embedded by value as a BList.__Internal, so its size is part of the
            /// 496 bytes.
            /// </summary>
            internal Fentato.Support.BList.__Internal fItems;

            internal Fentato.Interface.BRect.__Internal fPad;

            internal global::System.IntPtr fSelected;

            internal global::System.IntPtr fCachedMenuWindow;

            internal global::System.IntPtr fSuper;

            internal global::System.IntPtr fSuperitem;

            internal Fentato.Interface.BRect.__Internal fSuperbounds;

            internal float fAscent;

            internal float fDescent;

            internal float fFontHeight;

            internal uint fState1;

            internal Fentato.Interface.MenuLayout fLayout;

            internal global::System.IntPtr fExtraRect;

            internal float fMaxContentWidth;

            internal global::System.IntPtr fInitMatrixSize;

            internal global::System.IntPtr fExtraMenuData;

            internal global::System.IntPtr fLayoutData1;

            internal int _reserved3;

            /// <summary>
            /// The single-byte fields below sit next to each other and take one byte apiece.
            /// </summary>
            internal sbyte fTrigger;

            internal byte fResizeToFit;

            internal byte fUseCachedMenuLayout;

            internal byte fEnabled;

            internal byte fDynamicName;

            internal byte fRadioMode;

            internal byte fTrackNewBounds;

            internal byte fStickyMode;

            internal byte fIgnoreHidden;

            internal byte fTriggerEnabled;

            internal byte fHasSubmenus;

            internal byte fAttachAborted;

            /// <summary>
            /// The point is embedded by value, followed by single-byte flags.
            /// </summary>
            internal Fentato.Interface.BPoint.__Internal fWhere;

            internal byte fUseWhere;

            internal byte fAutoDestruct;

            internal byte _fUnusedBool1;

            internal byte _fUnusedBool2;

            internal int fTrackThread;

            internal fixed uint _reserved4[3];

            /// <summary>
            /// Runs the native constructor on memory the caller has already allocated. name is
            /// converted to a UTF-8 C string by the custom marshaller, and layout is passed as the
            /// enum value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BPopUpMenuC2EPKcbb11menu_layout")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, bool radioMode, bool labelFromMarked, Fentato.Interface.MenuLayout layout);

            /// <summary>
            /// The archive constructor takes the raw message pointer, which is zero when the
            /// managed data is null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BPopUpMenuC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);

            /// <summary>
            /// A static native call that takes the archive pointer and returns a new object's
            /// pointer, or zero.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BPopUpMenu11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

            /// <summary>
            /// The managed side passes where as the address of its BPoint data; the returned
            /// pointer is the chosen item.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BPopUpMenu2GoE6BPointbbb")]
            internal static extern global::System.IntPtr Go(global::System.IntPtr __instance, global::System.IntPtr where, bool autoInvoke, bool keepOpen, bool async);

            /// <summary>
            /// The same as the Go import above, with openRect also passed as the address of its
            /// data.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BPopUpMenu2GoE6BPointbb5BRectb")]
            internal static extern global::System.IntPtr Go(global::System.IntPtr __instance, global::System.IntPtr where, bool autoInvoke, bool keepOpen, global::System.IntPtr openRect, bool async);

            /// <summary>
            /// The bool on is passed to native code as it is.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BPopUpMenu20SetAsyncAutoDestructEb")]
            internal static extern void SetAsyncAutoDestruct(global::System.IntPtr __instance, bool on);

            /// <summary>
            /// The return attribute makes the runtime read one byte for the native bool result.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BPopUpMenu17AsyncAutoDestructEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AsyncAutoDestruct(global::System.IntPtr __instance);
        }
    }
}
