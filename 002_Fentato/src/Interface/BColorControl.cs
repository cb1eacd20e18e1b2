/*
 * Wraps a native BColorControl object from the be library so managed code can create it, call it
 * and subclass it. The public constructors allocate the native object with AllocHGlobal and record
 * it in the BArchivable native-to-managed map. They then construct it in place through the
 * __Internal entry points and point the table pointer at offset 0 to a managed copy that
 * VTableLoader builds once and every instance shares. Each patched slot holds a function pointer
 * to a static hook, which finds the managed wrapper through __GetInstance and calls the matching
 * virtual method, so subclass overrides run when native code dispatches. SetCellSize,
 * SetLayout(ColorControlLayout) and Dispose go through the saved original native table instead,
 * which keeps those calls from coming back into the hooks.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public unsafe partial class BColorControl : Fentato.Interface.BControl
    {
        #region Internal IntPtr constructors

        /// <summary>
        /// Wraps an existing native pointer in a new managed object without reading or adding to
        /// the native-to-managed map, so two calls on the same pointer give two distinct wrappers.
        /// A zero pointer gives null. This method does not set __ownsNativeInstance itself.
        /// </summary>
        internal static new BColorControl __CreateInstance(System.IntPtr native, bool skipVTables = false)
        {
            if (native == System.IntPtr.Zero)
                return null;
            return new BColorControl(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns the wrapper already mapped to this pointer if there is one, so repeated calls
        /// give the same object. Otherwise it creates a wrapper and records it only when
        /// saveInstance is true; without that, a later call on the same pointer builds yet another
        /// wrapper. A zero pointer gives null before any lookup.
        /// </summary>
        internal static new BColorControl __GetOrCreateInstance(System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == System.IntPtr.Zero)
                return null;

            Fentato.Support.BArchivable expectedType;
            // The cast throws InvalidCastException when the pointer is mapped to a BArchivable
            // that is not a BColorControl.
            if (Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out expectedType))
                return (BColorControl) expectedType;

            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Lookup used by every hook in the virtual table region to find the object a native
        /// virtual call is aimed at. It never creates a wrapper: a pointer with no mapping, for
        /// example one Dispose has already removed, makes it throw instead of returning null.
        /// </summary>
        internal static new BColorControl __GetInstance(System.IntPtr native)
        {
            Fentato.Support.BArchivable instance;
            if (!Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out instance))
                throw new global::System.Exception("No managed instance was found");

            var result = (BColorControl) instance;
            // For owned instances this requests the full table (destructorOnly false);
            // SetupVTables itself only replaces the tables while __VTables reports IsTransient.
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        #endregion

        #region Internal __Internal constructors

        /// <summary>
        /// Builds a wrapper from a native struct held by value; the private constructor below
        /// copies it into fresh unmanaged memory that the new wrapper owns.
        /// </summary>
        internal static new BColorControl __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BColorControl(native, skipVTables);
        }

        private static void* __CopyValue(__Internal native)
        {
            // Allocates sizeof(__Internal) bytes and copies the struct bitwise on the next line.
            // No native copy constructor runs, so pointer fields in the copy point at the same
            // objects as the source struct.
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Marks the copied block as owned, so Dispose and the finalizer will destroy and free it,
        /// and records the mapping so the hooks can resolve this wrapper.
        /// </summary>
        private BColorControl(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Constructor that every other one chains to. It hands the pointer to the base class and,
        /// unless skipVTables is set, redirects only the destructor slots (SetupVTables(true)).
        /// </summary>
        protected BColorControl(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            // The public constructors pass null, allocate and construct the native object
            // themselves afterwards, and install tables only once that object exists.
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        #endregion

        /// <summary>
        /// Creates a new native control in unmanaged memory owned by this wrapper. start must not
        /// be null, because its native struct is read through start.__Instance; message may be null
        /// and is sent as a zero pointer. name is converted to a UTF-8 C string by the CppSharp
        /// marshaller declared on __Internal.ctor.
        /// </summary>
        public BColorControl(Fentato.Interface.BPoint start, Fentato.Interface.ColorControlLayout layout, float cellSize, string name, Fentato.App.BMessage message = null, bool useOffscreen = false)
            : this((void*) null)
        {
            if (ReferenceEquals(start, null))
                throw new global::System.ArgumentNullException("start", "Cannot be null because it is passed by value.");
            var __arg0 = start.__Instance;
            // A null message becomes IntPtr.Zero; otherwise the native pointer of the existing
            // message is passed, not a copy.
            var __arg2 = message == null ? global::System.IntPtr.Zero : message.__Instance;
            // The block is sized from __Internal, so that struct's Size must cover the native
            // class or the in-place native constructor writes past the allocation.
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            // Recorded before the tables are installed: each hook finds its target through
            // __GetInstance, which throws when no mapping exists, so a native virtual call after
            // patching needs this entry to be present.
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // Runs the native constructor in place on the block allocated above; at this point the
            // object still uses the native table it sets up itself.
            __Internal.ctor(__Instance, __arg0, layout, cellSize, name, __arg2, useOffscreen);
            // destructorOnly is true only when the runtime type is exactly BColorControl. A plain
            // instance gets the copy where slots 1 and 81 lead to managed destruction and every
            // other slot stays native. A subclass, for example a class Picker deriving from
            // BColorControl, gets the full copy, so a native Draw call through slot 22 reaches
            // Picker.Draw.
            SetupVTables(GetType().FullName == "Fentato.Interface.BColorControl");
        }

        /// <summary>
        /// Rebuilds a control from an archive message. It uses the same allocation, mapping and
        /// table order as the other public constructor; a null data is passed as a zero pointer.
        /// </summary>
        public BColorControl(Fentato.App.BMessage data)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = data == null ? global::System.IntPtr.Zero : data.__Instance;
            __Internal.ctor(__Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BColorControl");
        }

        /// <summary>
        /// The finalizer passes __ownsNativeInstance as callNativeDtor, so a wrapper over memory it
        /// did not allocate never runs the native destructor or frees that memory when it is
        /// collected.
        /// </summary>
        ~BColorControl()
        {
            Dispose(false, __ownsNativeInstance);
        }

        /// <summary>
        /// Repeat calls do nothing, because the first call clears __Instance. It is entered from
        /// managed code, from the finalizer, or from _dtorDelegateHook when native code destroys
        /// the object; that hook passes true for both flags.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == System.IntPtr.Zero)
                return;

            global::System.WeakReference<Fentato.Support.BArchivable> __dummy;
            // The mapping is removed first, so any hook reached for this pointer afterwards would
            // make __GetInstance throw. The next line writes the saved native table back into
            // offset 0, so the native destructor runs against native entries instead of
            // re-entering _dtorDelegateHook through slot 1 or 81.
            Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out __dummy);

            *(global::System.IntPtr*) (__Instance + 0) = __VTables.Tables[0];
            // Calls slot 0 of the saved native table with the object pointer, through a delegate
            // obtained from the CppSharp VTables helper.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr>(0, 0)(__Instance);

            // Memory is freed only when this wrapper allocated it, either through a public
            // constructor or through __CopyValue.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Clearing the pointer is what makes a second Dispose return at the first check.
            __Instance = System.IntPtr.Zero;
        }

        /// <summary>
        /// This override and the many like it below only forward to the base class. They are the
        /// virtual entry points the hooks call, so whichever override is most derived on the
        /// managed side is what a native virtual call through the full table reaches.
        /// </summary>
        public override int Archive(Fentato.App.BMessage data, bool deep = true)
        {
            return base.Archive(data, deep);
        }

        public override void SetLayout(Fentato.Interface.BLayout layout)
        {
            base.SetLayout(layout);
        }

        public override void SetValue(int color_value)
        {
            base.SetValue(color_value);
        }

        /// <summary>
        /// Throws on null because the color is copied into the native call by value from the struct
        /// at color.__Instance.
        /// </summary>
        public void SetValue(Fentato.Interface.RgbColor color)
        {
            if (ReferenceEquals(color, null))
                throw new global::System.ArgumentNullException("color", "Cannot be null because it is passed by value.");
            // __arg0 is the address of the wrapper's native RgbColor struct; it is dereferenced
            // below so the struct itself, not its address, goes on the call.
            var __arg0 = color.__Instance;
            // This entry point is bound in the FentatoGlue library, unlike the others, which come
            // from be.
            __Internal.SetValue_1(__Instance, *(Fentato.Interface.RgbColor.__Internal*) __arg0);
        }

        /// <summary>
        /// The native function returns the color struct by value; RgbColor.__CreateInstance turns
        /// that returned struct into a managed wrapper.
        /// </summary>
        public Fentato.Interface.RgbColor ValueAsColor()
        {
            var __ret = __Internal.ValueAsColor(__Instance);
            return Fentato.Interface.RgbColor.__CreateInstance(__ret);
        }

        public override void SetEnabled(bool state)
        {
            base.SetEnabled(state);
        }

        public override void AttachedToWindow()
        {
            base.AttachedToWindow();
        }

        public override void MessageReceived(Fentato.App.BMessage message)
        {
            base.MessageReceived(message);
        }

        public override void Draw(Fentato.Interface.BRect updateRect)
        {
            base.Draw(updateRect);
        }

        public override void MouseDown(Fentato.Interface.BPoint where)
        {
            base.MouseDown(where);
        }

        public override void KeyDown(string bytes, int numBytes)
        {
            base.KeyDown(bytes, numBytes);
        }

        /// <summary>
        /// Calls slot 72 of the saved native table, not the patched copy. In ManagedVTables slot 72
        /// holds the hook that calls this method, so a native SetCellSize(10) on a subclassed
        /// object goes native slot 72, then _SetCellSizeDelegateHook, then this method or an
        /// override, then the saved slot 72, which is the native implementation; reading the
        /// patched table here would loop back into the hook.
        /// </summary>
        public virtual void SetCellSize(float size)
        {
            __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr_float>(0, 72)(__Instance, size);
        }

        /// <summary>
        /// Not virtual on the managed side: it calls the native function directly and goes through
        /// no table.
        /// </summary>
        public float CellSize()
        {
            var __ret = __Internal.CellSize(__Instance);
            return __ret;
        }

        /// <summary>
        /// Overload for the color-control layout enum, distinct from SetLayout(BLayout). Like
        /// SetCellSize it calls the saved native table, here slot 73, which ManagedVTables points
        /// at _SetLayout_1DelegateHook, so the round trip ends in native code.
        /// </summary>
        public virtual void SetLayout(Fentato.Interface.ColorControlLayout layout)
        {
            __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_color_control_layout>(0, 73)(__Instance, layout);
        }

        /// <summary>
        /// Direct native call, like CellSize; the enum comes back unchanged from native code.
        /// </summary>
        public Fentato.Interface.ColorControlLayout Layout()
        {
            var __ret = __Internal.Layout(__Instance);
            return __ret;
        }

        public override void WindowActivated(bool state)
        {
            base.WindowActivated(state);
        }

        public override void MouseUp(Fentato.Interface.BPoint point)
        {
            base.MouseUp(point);
        }

        public override void MouseMoved(Fentato.Interface.BPoint point, uint code, Fentato.App.BMessage dragMessage)
        {
            base.MouseMoved(point, code, dragMessage);
        }

        public override void DetachedFromWindow()
        {
            base.DetachedFromWindow();
        }

        /// <summary>
        /// Both sizes are passed by ref, so values written by the base call reach the caller;
        /// _GetPreferredSizeDelegateHook relies on this to write into native memory.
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
        /// message defaults to null; both slot 67 and slot 86 of the full table lead here through
        /// _InvokeDelegateHook.
        /// </summary>
        public override int Invoke(Fentato.App.BMessage message = null)
        {
            return base.Invoke(message);
        }

        public override void FrameMoved(Fentato.Interface.BPoint newPosition)
        {
            base.FrameMoved(newPosition);
        }

        public override void FrameResized(float newWidth, float newHeight)
        {
            base.FrameResized(newWidth, newHeight);
        }

        public override Fentato.App.BHandler ResolveSpecifier(Fentato.App.BMessage message, int index, Fentato.App.BMessage specifier, int what, string property)
        {
            return base.ResolveSpecifier(message, index, specifier, what, property);
        }

        public override int GetSupportedSuites(Fentato.App.BMessage data)
        {
            return base.GetSupportedSuites(data);
        }

        public override void MakeFocus(bool focused = true)
        {
            base.MakeFocus(focused);
        }

        public override void AllAttached()
        {
            base.AllAttached();
        }

        public override void AllDetached()
        {
            base.AllDetached();
        }

        public override int SetIcon(Fentato.Interface.BBitmap icon, uint flags = 0)
        {
            return base.SetIcon(icon, flags);
        }

        /// <summary>
        /// arg is passed through as a raw pointer with no marshalling.
        /// </summary>
        public override int Perform(uint d, System.IntPtr arg)
        {
            return base.Perform(d, arg);
        }

        /// <summary>
        /// Each conversion runs the archive constructor, so converting the same message twice gives
        /// two separate native controls, each owned by its new wrapper.
        /// </summary>
        public static implicit operator BColorControl(Fentato.App.BMessage data)
        {
            return new Fentato.Interface.BColorControl(data);
        }

        /// <summary>
        /// Hides the base factory. The native Instantiate result is wrapped with saveInstance true,
        /// so the new wrapper is recorded and later lookups of that pointer return it. The declared
        /// return type is BArchivable, so callers cast to BColorControl.
        /// </summary>
        public static new Fentato.Support.BArchivable Instantiate(Fentato.App.BMessage data)
        {
            var __ret = __Internal.Instantiate(data == null ? global::System.IntPtr.Zero : data.__Instance);
            return Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
        }

        #region Virtual table interop

        /// <summary>
        /// Each hook is stored in a static delegate field so it stays reachable for the life of the
        /// type; a function pointer from Marshal.GetFunctionPointerForDelegate is callable only
        /// while its delegate has not been collected.
        /// </summary>
        private static Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Reached from slots 1 and 81 when native code destroys the object. Dispose(true, true)
        /// removes the mapping, restores the native table, runs the native destructor through slot
        /// 0 and frees the memory only if this wrapper owns it.
        /// </summary>
        private static void _dtorDelegateHook(IntPtr __instance)
        {
            __GetInstance(__instance).Dispose(true, true);
        }

        private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        /// <summary>
        /// Pattern shared by the hooks that follow: find the target with __GetInstance, wrap each
        /// pointer argument with the matching type's __GetOrCreateInstance and saveInstance false,
        /// so no new mapping is recorded, then call the virtual method so overrides run.
        /// </summary>
        private static int _ArchiveDelegateHook(IntPtr __instance, IntPtr data, bool deep)
        {
            var __target = __GetInstance(__instance);
            var __marshalData = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, skipVTables: true);
            return __target.Archive(__marshalData, deep);
        }

        private static Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        /// <summary>
        /// d and arg cross unchanged; only the object pointer is resolved.
        /// </summary>
        private static int _PerformDelegateHook(IntPtr __instance, uint d, IntPtr arg)
        {
            var __target = __GetInstance(__instance);
            return __target.Perform(d, arg);
        }

        private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        /// <summary>
        /// Wraps the archive message with skipVTables true, as the other message arguments are,
        /// before calling the managed AllUnarchived.
        /// </summary>
        private static int _AllUnarchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __marshalarchive = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, skipVTables: true);
            return __target.AllUnarchived(__marshalarchive);
        }

        private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        private static int _AllArchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __marshalarchive = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, skipVTables: true);
            return __target.AllArchived(__marshalarchive);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;

        /// <summary>
        /// Reached through slot 7 of the full table; the message wrapper is not recorded in the
        /// map, so another call with the same pointer may build a new wrapper.
        /// </summary>
        private static void _MessageReceivedDelegateHook(IntPtr __instance, IntPtr message)
        {
            var __target = __GetInstance(__instance);
            var __marshalmessage = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, skipVTables: true);
            __target.MessageReceived(__marshalmessage);
        }

        private static Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;

        /// <summary>
        /// The handler argument is wrapped as a BHandler with skipVTables true and passed to the
        /// managed SetNextHandler.
        /// </summary>
        private static void _SetNextHandlerDelegateHook(IntPtr __instance, IntPtr handler)
        {
            var __target = __GetInstance(__instance);
            var __marshalhandler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, skipVTables: true);
            __target.SetNextHandler(__marshalhandler);
        }

        private static Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;

        /// <summary>
        /// Filter pointers are wrapped as BMessageFilter; the managed call's result is discarded,
        /// as the native signature returns nothing.
        /// </summary>
        private static void _AddFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __marshalfilter = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, skipVTables: true);
            __target.AddFilter(__marshalfilter);
        }

        private static Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;

        /// <summary>
        /// Returns the managed RemoveFilter result directly as the native bool.
        /// </summary>
        private static bool _RemoveFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __marshalfilter = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, skipVTables: true);
            return __target.RemoveFilter(__marshalfilter);
        }

        private static Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;

        /// <summary>
        /// The filter list arrives as a BList pointer and is wrapped before the managed call.
        /// </summary>
        private static void _SetFilterListDelegateHook(IntPtr __instance, IntPtr filters)
        {
            var __target = __GetInstance(__instance);
            var __marshalfilters = global::Fentato.Support.BList.__GetOrCreateInstance(filters, false, skipVTables: true);
            __target.SetFilterList(__marshalfilters);
        }

        private static Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;

        /// <summary>
        /// property arrives as a UTF-8 C string and is turned into a managed string by the CppSharp
        /// marshaller; message and specifier are both wrapped as BMessage.
        /// </summary>
        private static IntPtr _ResolveSpecifierDelegateHook(IntPtr __instance, IntPtr message, int index, IntPtr specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string property)
        {
            var __target = __GetInstance(__instance);
            var __marshalmessage = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, skipVTables: true);
            var __marshalspecifier = global::Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, skipVTables: true);
            var __ret = __target.ResolveSpecifier(__marshalmessage, index, __marshalspecifier, what, property);
            // A null managed result becomes a zero pointer; otherwise native code gets the native
            // pointer of the returned handler.
            return __ret is null ? IntPtr.Zero : __ret.__Instance;
        }

        private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;

        private static int _GetSupportedSuitesDelegateHook(IntPtr __instance, IntPtr data)
        {
            var __target = __GetInstance(__instance);
            var __marshaldata = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, skipVTables: true);
            return __target.GetSupportedSuites(__marshaldata);
        }

        private static Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;

        /// <summary>
        /// what passes through unchanged; only the notice pointer is wrapped.
        /// </summary>
        private static void _SendNoticesDelegateHook(IntPtr __instance, uint what, IntPtr notice)
        {
            var __target = __GetInstance(__instance);
            var __marshalnotice = global::Fentato.App.BMessage.__GetOrCreateInstance(notice, false, skipVTables: true);
            __target.SendNotices(what, __marshalnotice);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr _AttachedToWindowDelegateInstance;

        /// <summary>
        /// Hooks with only the object pointer resolve the target and call the managed method with
        /// no other marshalling.
        /// </summary>
        private static void _AttachedToWindowDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.AttachedToWindow();
        }

        private static Fentato.Interface.Delegates.Action___IntPtr _AllAttachedDelegateInstance;

        private static void _AllAttachedDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.AllAttached();
        }

        private static Fentato.Interface.Delegates.Action___IntPtr _DetachedFromWindowDelegateInstance;

        private static void _DetachedFromWindowDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.DetachedFromWindow();
        }

        private static Fentato.Interface.Delegates.Action___IntPtr _AllDetachedDelegateInstance;

        private static void _AllDetachedDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.AllDetached();
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawDelegateInstance;

        /// <summary>
        /// BRect, BPoint, BFont, BLayout, BMessenger and BToolTip arguments are wrapped with
        /// skipVTables false, while message, handler, list, region, scroll view and bitmap
        /// arguments use true.
        /// </summary>
        private static void _DrawDelegateHook(IntPtr __instance, IntPtr updateRect)
        {
            var __target = __GetInstance(__instance);
            var __marshalupdateRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, skipVTables: false);
            __target.Draw(__marshalupdateRect);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseDownDelegateInstance;

        /// <summary>
        /// where is the address of a native BPoint, wrapped without copying it into new memory by
        /// this hook.
        /// </summary>
        private static void _MouseDownDelegateHook(IntPtr __instance, IntPtr where)
        {
            var __target = __GetInstance(__instance);
            var __marshalwhere = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, skipVTables: false);
            __target.MouseDown(__marshalwhere);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseUpDelegateInstance;

        private static void _MouseUpDelegateHook(IntPtr __instance, IntPtr point)
        {
            var __target = __GetInstance(__instance);
            var __marshalpoint = global::Fentato.Interface.BPoint.__GetOrCreateInstance(point, false, skipVTables: false);
            __target.MouseUp(__marshalpoint);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;

        /// <summary>
        /// Two arguments are wrapped, the point and the drag message; code passes straight through.
        /// </summary>
        private static void _MouseMovedDelegateHook(IntPtr __instance, IntPtr point, uint code, IntPtr dragMessage)
        {
            var __target = __GetInstance(__instance);
            var __marshalpoint = global::Fentato.Interface.BPoint.__GetOrCreateInstance(point, false, skipVTables: false);
            var __marshaldragMessage = global::Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, skipVTables: true);
            __target.MouseMoved(__marshalpoint, code, __marshaldragMessage);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;

        private static void _WindowActivatedDelegateHook(IntPtr __instance, bool state)
        {
            var __target = __GetInstance(__instance);
            __target.WindowActivated(state);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;

        /// <summary>
        /// bytes is converted from UTF-8 by the CppSharp marshaller; numBytes is handed on as
        /// native code gave it and is not checked against the string.
        /// </summary>
        private static void _KeyDownDelegateHook(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            var __target = __GetInstance(__instance);
            __target.KeyDown(bytes, numBytes);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;

        private static void _KeyUpDelegateHook(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            var __target = __GetInstance(__instance);
            __target.KeyUp(bytes, numBytes);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr _PulseDelegateInstance;

        private static void _PulseDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Pulse();
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;

        /// <summary>
        /// The new position arrives by address and is wrapped as a BPoint before the managed call.
        /// </summary>
        private static void _FrameMovedDelegateHook(IntPtr __instance, IntPtr newPosition)
        {
            var __target = __GetInstance(__instance);
            var __marshalnewPosition = global::Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition, false, skipVTables: false);
            __target.FrameMoved(__marshalnewPosition);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;

        /// <summary>
        /// Both floats pass by value with no conversion.
        /// </summary>
        private static void _FrameResizedDelegateHook(IntPtr __instance, float newWidth, float newHeight)
        {
            var __target = __GetInstance(__instance);
            __target.FrameResized(newWidth, newHeight);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;

        /// <summary>
        /// The scroll view pointer is wrapped as BScrollView with skipVTables true.
        /// </summary>
        private static void _TargetedByScrollViewDelegateHook(IntPtr __instance, IntPtr scrollView)
        {
            var __target = __GetInstance(__instance);
            var __marshalscrollView = global::Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, skipVTables: true);
            __target.TargetedByScrollView(__marshalscrollView);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;

        private static void _ConstrainClippingRegionDelegateHook(IntPtr __instance, IntPtr region)
        {
            var __target = __GetInstance(__instance);
            var __marshalregion = global::Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, skipVTables: true);
            __target.ConstrainClippingRegion(__marshalregion);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;

        /// <summary>
        /// The drawing mode enum crosses by value with no conversion.
        /// </summary>
        private static void _SetDrawingModeDelegateHook(IntPtr __instance, Fentato.Interface.DrawingMode mode)
        {
            var __target = __GetInstance(__instance);
            __target.SetDrawingMode(mode);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;

        private static void _SetPenSizeDelegateHook(IntPtr __instance, float size)
        {
            var __target = __GetInstance(__instance);
            __target.SetPenSize(size);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetViewColorDelegateInstance;

        /// <summary>
        /// The color arrives by value as the native struct and is wrapped with
        /// RgbColor.__CreateInstance before the managed call; the high and low color hooks below do
        /// the same.
        /// </summary>
        private static void _SetViewColorDelegateHook(IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            __target.SetViewColor(Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetHighColorDelegateInstance;

        private static void _SetHighColorDelegateHook(IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            __target.SetHighColor(Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetLowColorDelegateInstance;

        private static void _SetLowColorDelegateHook(IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            __target.SetLowColor(Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint _SetFontDelegateInstance;

        /// <summary>
        /// mask passes through unchanged; font is wrapped as BFont with skipVTables false.
        /// </summary>
        private static void _SetFontDelegateHook(IntPtr __instance, IntPtr font, uint mask)
        {
            var __target = __GetInstance(__instance);
            var __marshalfont = global::Fentato.Interface.BFont.__GetOrCreateInstance(font, false, skipVTables: false);
            __target.SetFont(__marshalfont, mask);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_uint _SetFlagsDelegateInstance;

        private static void _SetFlagsDelegateHook(IntPtr __instance, uint flags)
        {
            var __target = __GetInstance(__instance);
            __target.SetFlags(flags);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_uint _SetResizingModeDelegateInstance;

        private static void _SetResizingModeDelegateHook(IntPtr __instance, uint mode)
        {
            var __target = __GetInstance(__instance);
            __target.SetResizingMode(mode);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ScrollTo_1DelegateInstance;

        /// <summary>
        /// Covers the overload of ScrollTo that takes a BPoint pointer.
        /// </summary>
        private static void _ScrollTo_1DelegateHook(IntPtr __instance, IntPtr where)
        {
            var __target = __GetInstance(__instance);
            var __marshalwhere = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, skipVTables: false);
            __target.ScrollTo(__marshalwhere);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _MakeFocusDelegateInstance;

        private static void _MakeFocusDelegateHook(IntPtr __instance, bool focused)
        {
            var __target = __GetInstance(__instance);
            __target.MakeFocus(focused);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr _ShowDelegateInstance;

        private static void _ShowDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Show();
        }

        private static Fentato.Interface.Delegates.Action___IntPtr _HideDelegateInstance;

        private static void _HideDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Hide();
        }

        /// <summary>
        /// Its hook, _GetPreferredSizeDelegateHook, is defined further down because it takes raw
        /// float pointers.
        /// </summary>
        private static Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;

        private static void _ResizeToPreferredDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.ResizeToPreferred();
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;

        private static void _DrawAfterChildrenDelegateHook(IntPtr __instance, IntPtr updateRect)
        {
            var __target = __GetInstance(__instance);
            var __marshalupdateRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, skipVTables: false);
            __target.DrawAfterChildren(__marshalupdateRect);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MinSizeDelegateInstance;

        /// <summary>
        /// Return-by-value hook: native code passes the address of the result buffer first and the
        /// object pointer second. The managed BSize is copied byte for byte into that buffer.
        /// </summary>
        private static void _MinSizeDelegateHook(IntPtr @return, IntPtr __instance)
        {
            var __r = __GetInstance(__instance).MinSize();
            // A null result has no struct to copy, so the hook throws instead of writing the
            // buffer.
            if (ReferenceEquals(__r, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) __r.__Instance;
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MaxSizeDelegateInstance;

        /// <summary>
        /// Same buffer copy as _MinSizeDelegateHook, for MaxSize.
        /// </summary>
        private static void _MaxSizeDelegateHook(IntPtr @return, IntPtr __instance)
        {
            var __r = __GetInstance(__instance).MaxSize();
            if (ReferenceEquals(__r, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) __r.__Instance;
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;

        /// <summary>
        /// Same buffer copy as _MinSizeDelegateHook, for PreferredSize.
        /// </summary>
        private static void _PreferredSizeDelegateHook(IntPtr @return, IntPtr __instance)
        {
            var __r = __GetInstance(__instance).PreferredSize();
            if (ReferenceEquals(__r, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) __r.__Instance;
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;

        /// <summary>
        /// Same buffer layout, but the copied struct is BAlignment.__Internal instead of
        /// BSize.__Internal.
        /// </summary>
        private static void _LayoutAlignmentDelegateHook(IntPtr @return, IntPtr __instance)
        {
            var __r = __GetInstance(__instance).LayoutAlignment();
            if (ReferenceEquals(__r, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BAlignment.__Internal*) @return = *(Fentato.Interface.BAlignment.__Internal*) __r.__Instance;
        }

        private static Fentato.Interface.Delegates.Func_bool___IntPtr _HasHeightForWidthDelegateInstance;

        /// <summary>
        /// Returns the managed result directly as the native bool.
        /// </summary>
        private static bool _HasHeightForWidthDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            return __target.HasHeightForWidth();
        }

        /// <summary>
        /// Its hook, _GetHeightForWidthDelegateHook, is defined further down with the other
        /// pointer-taking hook.
        /// </summary>
        private static Fentato.Interface.Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;

        /// <summary>
        /// Covers SetLayout(BLayout) at slot 55; the color-control layout overload has its own hook
        /// at slot 73.
        /// </summary>
        private static void _SetLayoutDelegateHook(IntPtr __instance, IntPtr layout)
        {
            var __target = __GetInstance(__instance);
            var __marshallayout = global::Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false, skipVTables: false);
            __target.SetLayout(__marshallayout);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;

        /// <summary>
        /// descendants passes through unchanged.
        /// </summary>
        private static void _LayoutInvalidatedDelegateHook(IntPtr __instance, bool descendants)
        {
            var __target = __GetInstance(__instance);
            __target.LayoutInvalidated(descendants);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr _DoLayoutDelegateInstance;

        private static void _DoLayoutDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.DoLayout();
        }

        private static Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;

        /// <summary>
        /// point arrives by value and is wrapped with BPoint.__CreateInstance. _tip is the address
        /// of a pointer slot: when it is non-zero the stored tool tip pointer is read and wrapped,
        /// and a zero _tip makes the wrapped pointer zero.
        /// </summary>
        private static bool _GetToolTipAtDelegateHook(IntPtr __instance, Fentato.Interface.BPoint.__Internal point, IntPtr _tip)
        {
            var __target = __GetInstance(__instance);
            var __marshal_tip = global::Fentato.Interface.BToolTip.__GetOrCreateInstance((new IntPtr(_tip == IntPtr.Zero ? null : *(void**)_tip)), false, skipVTables: false);
            return __target.GetToolTipAt(Fentato.Interface.BPoint.__CreateInstance(point), __marshal_tip);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr _LayoutChangedDelegateInstance;

        private static void _LayoutChangedDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.LayoutChanged();
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_string8 _SetLabelDelegateInstance;

        /// <summary>
        /// The label arrives as a UTF-8 C string and is converted before the managed SetLabel call.
        /// </summary>
        private static void _SetLabelDelegateHook(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string @string)
        {
            var __target = __GetInstance(__instance);
            __target.SetLabel(@string);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_int _SetValueDelegateInstance;

        /// <summary>
        /// Native SetValue(int) lands here and calls the managed SetValue(int) override, not the
        /// RgbColor overload.
        /// </summary>
        private static void _SetValueDelegateHook(IntPtr __instance, int color_value)
        {
            var __target = __GetInstance(__instance);
            __target.SetValue(color_value);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;

        private static void _SetEnabledDelegateHook(IntPtr __instance, bool state)
        {
            var __target = __GetInstance(__instance);
            __target.SetEnabled(state);
        }

        private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _InvokeDelegateInstance;

        /// <summary>
        /// Shared by slots 67 and 86 of the full table, which both hold Thunks[58].
        /// </summary>
        private static int _InvokeDelegateHook(IntPtr __instance, IntPtr message)
        {
            var __target = __GetInstance(__instance);
            var __marshalmessage = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, skipVTables: true);
            return __target.Invoke(__marshalmessage);
        }

        private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_uint _SetIconDelegateInstance;

        /// <summary>
        /// The bitmap is wrapped with skipVTables true; flags pass through.
        /// </summary>
        private static int _SetIconDelegateHook(IntPtr __instance, IntPtr icon, uint flags)
        {
            var __target = __GetInstance(__instance);
            var __marshalicon = global::Fentato.Interface.BBitmap.__GetOrCreateInstance(icon, false, skipVTables: true);
            return __target.SetIcon(__marshalicon, flags);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_float _SetCellSizeDelegateInstance;

        /// <summary>
        /// Target of slot 72 in the full table. The managed SetCellSize it calls goes on to the
        /// saved native slot 72, which ends the round trip in native code.
        /// </summary>
        private static void _SetCellSizeDelegateHook(IntPtr __instance, float size)
        {
            var __target = __GetInstance(__instance);
            __target.SetCellSize(size);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_color_control_layout _SetLayout_1DelegateInstance;

        /// <summary>
        /// Target of slot 73 in the full table; the managed SetLayout(ColorControlLayout) it calls
        /// goes on to the saved native slot 73.
        /// </summary>
        private static void _SetLayout_1DelegateHook(IntPtr __instance, Fentato.Interface.ColorControlLayout layout)
        {
            var __target = __GetInstance(__instance);
            __target.SetLayout(layout);
        }

        private static Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetMessageDelegateInstance;

        private static int _SetMessageDelegateHook(IntPtr __instance, IntPtr message)
        {
            var __target = __GetInstance(__instance);
            var __marshalmessage = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, skipVTables: true);
            return __target.SetMessage(__marshalmessage);
        }

        private static Fentato.App.Delegates.Func_int___IntPtr___IntPtr___IntPtr _SetTargetDelegateInstance;

        /// <summary>
        /// Both handler and looper are wrapped, with skipVTables true, before the managed
        /// SetTarget.
        /// </summary>
        private static int _SetTargetDelegateHook(IntPtr __instance, IntPtr handler, IntPtr looper)
        {
            var __target = __GetInstance(__instance);
            var __marshalhandler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, skipVTables: true);
            var __marshallooper = global::Fentato.App.BLooper.__GetOrCreateInstance(looper, false, skipVTables: true);
            return __target.SetTarget(__marshalhandler, __marshallooper);
        }

        private static Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetTarget_1DelegateInstance;

        /// <summary>
        /// The messenger is wrapped with skipVTables false, unlike the handler and looper in the
        /// overload above.
        /// </summary>
        private static int _SetTarget_1DelegateHook(IntPtr __instance, IntPtr messenger)
        {
            var __target = __GetInstance(__instance);
            var __marshalmessenger = global::Fentato.App.BMessenger.__GetOrCreateInstance(messenger, false, skipVTables: false);
            return __target.SetTarget(__marshalmessenger);
        }

        private static Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetHandlerForReplyDelegateInstance;

        private static int _SetHandlerForReplyDelegateHook(IntPtr __instance, IntPtr handler)
        {
            var __target = __GetInstance(__instance);
            var __marshalhandler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, skipVTables: true);
            return __target.SetHandlerForReply(__marshalhandler);
        }

        /// <summary>
        /// The getter fills an empty set with the pointer currently stored at offset 0 of the
        /// native object. The setter receives the shared set from VTableLoader during SetupVTables,
        /// whose Tables[0] is the native table saved before patching; Dispose, SetCellSize and
        /// SetLayout call through that saved table.
        /// </summary>
        internal override unsafe global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*)((global::System.IntPtr) __Instance + 0) };
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Replaces the tables only while IsTransient is true; otherwise the object's table pointer
        /// is left as it is.
        /// </summary>
        internal override unsafe void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = global::Fentato.Interface.BColorControl.VTableLoader.SetupVTables((global::System.IntPtr) __Instance, destructorOnly);
        }

        /// <summary>
        /// Native code passes the addresses of two floats; ref *_width and ref *_height let the
        /// managed method write the preferred size straight into native memory.
        /// </summary>
        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BColorControl.__GetInstance(__instance);
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        /// <summary>
        /// width is passed by value, while min, max and preferred are native addresses the managed
        /// method writes through.
        /// </summary>
        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BColorControl.__GetInstance(__instance);
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// Builds the managed table copies once per process and points each BColorControl object at
        /// one of them. ManagedVTables holds the full copy and ManagedVTablesDtorOnly the copy
        /// where only destructor slots are redirected. SafeHandles is handed to each CloneTable
        /// call, and VTables keeps the saved native table for every instance.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// volatile so the first, unlocked check in SetupVTables sees the write made inside the
            /// lock only after the tables are filled.
            /// </summary>
            private static volatile bool initialized = false;
            private static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];
            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
            /// <summary>
            /// 66 entries, one per hook, at the indices assigned in the static constructor;
            /// SetupVTables copies them into slots by index, so each index must stay paired with
            /// its hook.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[66];
            private static global::CppSharp.Runtime.VTables VTables;
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Runs before the first SetupVTables call. Each += adds a hook to a field that starts
            /// null, leaving exactly one target, and the matching function pointer is stored in
            /// Thunks.
            /// </summary>
            static VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                global::Fentato.Interface.BColorControl._ArchiveDelegateInstance += _ArchiveDelegateHook;
                global::Fentato.Interface.BColorControl._PerformDelegateInstance += _PerformDelegateHook;
                global::Fentato.Interface.BColorControl._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                global::Fentato.Interface.BColorControl._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                global::Fentato.Interface.BColorControl._MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
                global::Fentato.Interface.BColorControl._SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
                global::Fentato.Interface.BColorControl._AddFilterDelegateInstance += _AddFilterDelegateHook;
                global::Fentato.Interface.BColorControl._RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
                global::Fentato.Interface.BColorControl._SetFilterListDelegateInstance += _SetFilterListDelegateHook;
                global::Fentato.Interface.BColorControl._ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
                global::Fentato.Interface.BColorControl._GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
                global::Fentato.Interface.BColorControl._SendNoticesDelegateInstance += _SendNoticesDelegateHook;
                global::Fentato.Interface.BColorControl._AttachedToWindowDelegateInstance += _AttachedToWindowDelegateHook;
                global::Fentato.Interface.BColorControl._AllAttachedDelegateInstance += _AllAttachedDelegateHook;
                global::Fentato.Interface.BColorControl._DetachedFromWindowDelegateInstance += _DetachedFromWindowDelegateHook;
                global::Fentato.Interface.BColorControl._AllDetachedDelegateInstance += _AllDetachedDelegateHook;
                global::Fentato.Interface.BColorControl._DrawDelegateInstance += _DrawDelegateHook;
                global::Fentato.Interface.BColorControl._MouseDownDelegateInstance += _MouseDownDelegateHook;
                global::Fentato.Interface.BColorControl._MouseUpDelegateInstance += _MouseUpDelegateHook;
                global::Fentato.Interface.BColorControl._MouseMovedDelegateInstance += _MouseMovedDelegateHook;
                global::Fentato.Interface.BColorControl._WindowActivatedDelegateInstance += _WindowActivatedDelegateHook;
                global::Fentato.Interface.BColorControl._KeyDownDelegateInstance += _KeyDownDelegateHook;
                global::Fentato.Interface.BColorControl._KeyUpDelegateInstance += _KeyUpDelegateHook;
                global::Fentato.Interface.BColorControl._PulseDelegateInstance += _PulseDelegateHook;
                global::Fentato.Interface.BColorControl._FrameMovedDelegateInstance += _FrameMovedDelegateHook;
                global::Fentato.Interface.BColorControl._FrameResizedDelegateInstance += _FrameResizedDelegateHook;
                global::Fentato.Interface.BColorControl._TargetedByScrollViewDelegateInstance += _TargetedByScrollViewDelegateHook;
                global::Fentato.Interface.BColorControl._ConstrainClippingRegionDelegateInstance += _ConstrainClippingRegionDelegateHook;
                global::Fentato.Interface.BColorControl._SetDrawingModeDelegateInstance += _SetDrawingModeDelegateHook;
                global::Fentato.Interface.BColorControl._SetPenSizeDelegateInstance += _SetPenSizeDelegateHook;
                global::Fentato.Interface.BColorControl._SetViewColorDelegateInstance += _SetViewColorDelegateHook;
                global::Fentato.Interface.BColorControl._SetHighColorDelegateInstance += _SetHighColorDelegateHook;
                global::Fentato.Interface.BColorControl._SetLowColorDelegateInstance += _SetLowColorDelegateHook;
                global::Fentato.Interface.BColorControl._SetFontDelegateInstance += _SetFontDelegateHook;
                global::Fentato.Interface.BColorControl._SetFlagsDelegateInstance += _SetFlagsDelegateHook;
                global::Fentato.Interface.BColorControl._SetResizingModeDelegateInstance += _SetResizingModeDelegateHook;
                global::Fentato.Interface.BColorControl._ScrollTo_1DelegateInstance += _ScrollTo_1DelegateHook;
                global::Fentato.Interface.BColorControl._MakeFocusDelegateInstance += _MakeFocusDelegateHook;
                global::Fentato.Interface.BColorControl._ShowDelegateInstance += _ShowDelegateHook;
                global::Fentato.Interface.BColorControl._HideDelegateInstance += _HideDelegateHook;
                global::Fentato.Interface.BColorControl._GetPreferredSizeDelegateInstance += _GetPreferredSizeDelegateHook;
                global::Fentato.Interface.BColorControl._ResizeToPreferredDelegateInstance += _ResizeToPreferredDelegateHook;
                global::Fentato.Interface.BColorControl._DrawAfterChildrenDelegateInstance += _DrawAfterChildrenDelegateHook;
                global::Fentato.Interface.BColorControl._MinSizeDelegateInstance += _MinSizeDelegateHook;
                global::Fentato.Interface.BColorControl._MaxSizeDelegateInstance += _MaxSizeDelegateHook;
                global::Fentato.Interface.BColorControl._PreferredSizeDelegateInstance += _PreferredSizeDelegateHook;
                global::Fentato.Interface.BColorControl._LayoutAlignmentDelegateInstance += _LayoutAlignmentDelegateHook;
                global::Fentato.Interface.BColorControl._HasHeightForWidthDelegateInstance += _HasHeightForWidthDelegateHook;
                global::Fentato.Interface.BColorControl._GetHeightForWidthDelegateInstance += _GetHeightForWidthDelegateHook;
                global::Fentato.Interface.BColorControl._SetLayoutDelegateInstance += _SetLayoutDelegateHook;
                global::Fentato.Interface.BColorControl._LayoutInvalidatedDelegateInstance += _LayoutInvalidatedDelegateHook;
                global::Fentato.Interface.BColorControl._DoLayoutDelegateInstance += _DoLayoutDelegateHook;
                global::Fentato.Interface.BColorControl._GetToolTipAtDelegateInstance += _GetToolTipAtDelegateHook;
                global::Fentato.Interface.BColorControl._LayoutChangedDelegateInstance += _LayoutChangedDelegateHook;
                global::Fentato.Interface.BColorControl._SetLabelDelegateInstance += _SetLabelDelegateHook;
                global::Fentato.Interface.BColorControl._SetValueDelegateInstance += _SetValueDelegateHook;
                global::Fentato.Interface.BColorControl._SetEnabledDelegateInstance += _SetEnabledDelegateHook;
                global::Fentato.Interface.BColorControl._InvokeDelegateInstance += _InvokeDelegateHook;
                global::Fentato.Interface.BColorControl._SetIconDelegateInstance += _SetIconDelegateHook;
                global::Fentato.Interface.BColorControl._SetCellSizeDelegateInstance += _SetCellSizeDelegateHook;
                global::Fentato.Interface.BColorControl._SetLayout_1DelegateInstance += _SetLayout_1DelegateHook;
                global::Fentato.Interface.BColorControl._SetMessageDelegateInstance += _SetMessageDelegateHook;
                global::Fentato.Interface.BColorControl._SetTargetDelegateInstance += _SetTargetDelegateHook;
                global::Fentato.Interface.BColorControl._SetTarget_1DelegateInstance += _SetTarget_1DelegateHook;
                global::Fentato.Interface.BColorControl._SetHandlerForReplyDelegateInstance += _SetHandlerForReplyDelegateHook;
                // Thunks[0] is the destructor hook; SetupVTables places it in both copies.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._MessageReceivedDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetNextHandlerDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._AddFilterDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._RemoveFilterDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetFilterListDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._ResolveSpecifierDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._GetSupportedSuitesDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SendNoticesDelegateInstance);
                Thunks[13] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._AttachedToWindowDelegateInstance);
                Thunks[14] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._AllAttachedDelegateInstance);
                Thunks[15] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._DetachedFromWindowDelegateInstance);
                Thunks[16] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._AllDetachedDelegateInstance);
                Thunks[17] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._DrawDelegateInstance);
                Thunks[18] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._MouseDownDelegateInstance);
                Thunks[19] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._MouseUpDelegateInstance);
                Thunks[20] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._MouseMovedDelegateInstance);
                Thunks[21] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._WindowActivatedDelegateInstance);
                Thunks[22] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._KeyDownDelegateInstance);
                Thunks[23] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._KeyUpDelegateInstance);
                Thunks[24] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._PulseDelegateInstance);
                Thunks[25] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._FrameMovedDelegateInstance);
                Thunks[26] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._FrameResizedDelegateInstance);
                Thunks[27] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._TargetedByScrollViewDelegateInstance);
                Thunks[28] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._ConstrainClippingRegionDelegateInstance);
                Thunks[29] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetDrawingModeDelegateInstance);
                Thunks[30] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetPenSizeDelegateInstance);
                Thunks[31] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetViewColorDelegateInstance);
                Thunks[32] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetHighColorDelegateInstance);
                Thunks[33] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetLowColorDelegateInstance);
                Thunks[34] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetFontDelegateInstance);
                Thunks[35] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetFlagsDelegateInstance);
                Thunks[36] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetResizingModeDelegateInstance);
                Thunks[37] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._ScrollTo_1DelegateInstance);
                Thunks[38] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._MakeFocusDelegateInstance);
                Thunks[39] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._ShowDelegateInstance);
                Thunks[40] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._HideDelegateInstance);
                Thunks[41] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._GetPreferredSizeDelegateInstance);
                Thunks[42] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._ResizeToPreferredDelegateInstance);
                Thunks[43] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._DrawAfterChildrenDelegateInstance);
                Thunks[44] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._MinSizeDelegateInstance);
                Thunks[45] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._MaxSizeDelegateInstance);
                Thunks[46] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._PreferredSizeDelegateInstance);
                Thunks[47] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._LayoutAlignmentDelegateInstance);
                Thunks[48] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._HasHeightForWidthDelegateInstance);
                Thunks[49] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._GetHeightForWidthDelegateInstance);
                Thunks[50] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetLayoutDelegateInstance);
                Thunks[51] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._LayoutInvalidatedDelegateInstance);
                Thunks[52] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._DoLayoutDelegateInstance);
                Thunks[53] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._GetToolTipAtDelegateInstance);
                Thunks[54] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._LayoutChangedDelegateInstance);
                Thunks[55] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetLabelDelegateInstance);
                Thunks[56] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetValueDelegateInstance);
                Thunks[57] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetEnabledDelegateInstance);
                Thunks[58] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._InvokeDelegateInstance);
                Thunks[59] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetIconDelegateInstance);
                Thunks[60] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetCellSizeDelegateInstance);
                Thunks[61] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetLayout_1DelegateInstance);
                Thunks[62] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetMessageDelegateInstance);
                Thunks[63] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetTargetDelegateInstance);
                Thunks[64] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetTarget_1DelegateInstance);
                Thunks[65] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BColorControl._SetHandlerForReplyDelegateInstance);
            }

            /// <summary>
            /// Fills the shared tables on first use under a lock, then points the given object at
            /// one of them. All objects share the saved native table, so the pointer found in the
            /// first object passed here must be the native BColorControl table; a table already
            /// patched would be saved as the original, and SetCellSize and Dispose would then call
            /// into hooks.
            /// </summary>
            public static unsafe global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    // ManagedVTables doubles as the lock object; the second check stops two
                    // threads that both saw false from building the tables twice.
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Saves the native table pointer of this first object; every later
                            // call through __VTables.Tables[0] uses it.
                            VTables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*)((global::System.IntPtr) instance + 0) };
                            // Only table 0 is tracked, since only the pointer at offset 0 is
                            // replaced.
                            VTables.Methods = new global::System.Delegate[1][];
                            // Both copies are cloned from the native table with 92 as the length,
                            // matching the 92-entry Methods array below. In the destructor-only
                            // copy just slots 1 and 81 are redirected; every other slot keeps what
                            // CloneTable put there, so those virtual calls stay native.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 92, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTablesDtorOnly[0][81] = Thunks[0];
                            // The full copy redirects every slot that has a hook. Slots left
                            // unassigned, such as 0, 6, 15 to 17, 60 to 63, 69 to 71, 74 to 80 and
                            // 87 to 91, keep their cloned entries.
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 92, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            // Slot 6 is skipped, so the message-received hook goes into slot 7 and
                            // the handler hooks follow in 8 to 14.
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
                            // The jump from slot 59 to 64 skips four slots that stay native.
                            ManagedVTables[0][64] = Thunks[55];
                            ManagedVTables[0][65] = Thunks[56];
                            ManagedVTables[0][66] = Thunks[57];
                            ManagedVTables[0][67] = Thunks[58];
                            ManagedVTables[0][68] = Thunks[59];
                            // Slots 72 and 73 must match the indices SetCellSize and
                            // SetLayout(ColorControlLayout) pass to GetMethodDelegate, which read
                            // the same slots from the saved native table.
                            ManagedVTables[0][72] = Thunks[60];
                            ManagedVTables[0][73] = Thunks[61];
                            // Slot 81 gets the destructor hook, as in the destructor-only copy.
                            // Slot 86 reuses Thunks[58], the Invoke hook already in slot 67, so
                            // both slots lead to managed Invoke.
                            ManagedVTables[0][81] = Thunks[0];
                            ManagedVTables[0][82] = Thunks[62];
                            ManagedVTables[0][83] = Thunks[63];
                            ManagedVTables[0][84] = Thunks[64];
                            ManagedVTables[0][85] = Thunks[65];
                            ManagedVTables[0][86] = Thunks[58];
                            // Sized to the 92 entries passed to CloneTable; the GetMethodDelegate
                            // calls in this class use indices 0, 72 and 73 within table 0.
                            VTables.Methods[0] = new global::System.Delegate[92];
                            // Set last, after both copies are filled, so a thread that skips the
                            // lock never uses a half-built table.
                            initialized = true;
                        }
                    }
                }
                // Writes the chosen copy only at offset 0. The second table pointer in __Internal,
                // vptr_BInvoker, is not touched, so virtual calls made through it reach the native
                // entries.
                if (destructorOnly)
                    *(global::System.IntPtr*) (instance + 0) = (global::System.IntPtr) ManagedVTablesDtorOnly[0];
                else
                    *(global::System.IntPtr*) (instance + 0) = (global::System.IntPtr) ManagedVTables[0];
                // Returns the shared set whose Tables[0] is the saved native table; the caller
                // stores it as __VTables.
                return VTables;
            }
        }

        #endregion

        /// <summary>
        /// Mirrors the native object field by field. The constructors allocate sizeof(__Internal)
        /// and __CopyValue copies it whole, so field order, field types and the fixed Size must
        /// match the native class; reserved and unused fields only hold their place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 456)]
        public struct __Internal
        {
            /// <summary>
            /// Offset 0: the table pointer SetupVTables replaces and Dispose restores.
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
            /// Fixed arrays take their full element count inline, so removing one shifts every
            /// later offset.
            /// </summary>
            internal fixed uint _reserved1[3];
            internal int _unused_int1;
            internal uint fFlags;
            /// <summary>
            /// Embedded by value, so the size of BPoint.__Internal sets where the following fields
            /// sit.
            /// </summary>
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
            /// <summary>
            /// BRect is embedded by value, like fParentOffset.
            /// </summary>
            internal global::Fentato.Interface.BRect.__Internal fBounds;
            internal global::System.IntPtr fShelf;
            internal uint fEventMask;
            internal uint fEventOptions;
            internal uint fMouseEventOptions;
            internal global::System.IntPtr fLayoutData;
            internal global::System.IntPtr fToolTip;
            internal fixed uint _reserved2[6];
            /// <summary>
            /// Second table pointer, for the BInvoker part of the object; nothing in this file
            /// replaces it.
            /// </summary>
            internal global::System.IntPtr vptr_BInvoker;
            internal global::System.IntPtr fMessage;
            /// <summary>
            /// BMessenger is embedded by value, not held through a pointer.
            /// </summary>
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
            /// <summary>
            /// Another BRect embedded by value; the fields after it keep their offsets only if its
            /// size matches.
            /// </summary>
            internal global::Fentato.Interface.BRect.__Internal fPaletteFrame;
            internal short fSelectedPaletteColorIndex;
            internal short fPreviousSelectedPaletteColorIndex;
            internal float fCellSize;
            internal int fRows;
            internal int fColumns;
            internal byte fPaletteMode;
            internal fixed byte _unused[3];
            internal global::System.IntPtr fRedText;
            internal global::System.IntPtr fGreenText;
            internal global::System.IntPtr fBlueText;
            internal global::System.IntPtr fOffscreenBitmap;
            internal short fFocusedRamp;
            internal short fClickedRamp;
            internal fixed uint _reserved5[3];

            /// <summary>
            /// Constructs the object in place at __instance, which the caller has already allocated
            /// as sizeof(__Internal) bytes. name is passed as a UTF-8 C string.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN13BColorControlC2E6BPoint20color_control_layoutfPKcP8BMessageb")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr start, Fentato.Interface.ColorControlLayout layout, float cellSize, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, global::System.IntPtr message, bool useOffscreen);

            /// <summary>
            /// Archive constructor, also run in place on caller-allocated memory.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN13BColorControlC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);

            /// <summary>
            /// Static native factory taking no object pointer; Instantiate above wraps and records
            /// the pointer it returns.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN13BColorControl11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr data);

            /// <summary>
            /// Takes the color struct by value, matching the dereference in SetValue(RgbColor).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN13BColorControl8SetValueE9rgb_color")]
            internal static extern void SetValue_1(global::System.IntPtr __instance, Fentato.Interface.RgbColor.__Internal color);

            /// <summary>
            /// Returns the color struct by value, which ValueAsColor wraps.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN13BColorControl12ValueAsColorEv")]
            internal static extern Fentato.Interface.RgbColor.__Internal ValueAsColor(global::System.IntPtr __instance);

            /// <summary>
            /// Plain getter taking only the object pointer; it goes through no table.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK13BColorControl8CellSizeEv")]
            internal static extern float CellSize(global::System.IntPtr __instance);

            /// <summary>
            /// Returns the layout enum by value; like CellSize it goes through no table.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK13BColorControl6LayoutEv")]
            internal static extern Fentato.Interface.ColorControlLayout Layout(global::System.IntPtr __instance);
        }
    }
}
