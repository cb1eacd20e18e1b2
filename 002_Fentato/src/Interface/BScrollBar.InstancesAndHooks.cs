/*
 * Binds a native scroll bar object to a managed BScrollBar so that each side can reach the other.
 * Wrappers for raw pointers are found or made through the native-to-managed map kept on
 * BArchivable. The public constructors allocate unmanaged storage, record the map entry, run a
 * native constructor and then overwrite the object's vtable pointer. VTableLoader builds the
 * replacement tables once, from the first instance's native table, and they send chosen virtual
 * slots to the static hook methods here. Each hook looks up its wrapper with __GetInstance, wraps
 * any pointer arguments and calls the matching managed method, so a hook can only succeed after
 * its pointer has been mapped.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public unsafe partial class BScrollBar
    {
        /// <summary>
        /// Wraps an existing native pointer without recording it in the map and without taking
        /// ownership. A zero pointer gives null.
        /// </summary>
        internal static new BScrollBar __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            // A zero pointer returns null here, so callers never get a wrapper over address zero.
            if (native == global::System.IntPtr.Zero)
                return null;
            // Goes through the protected pointer constructor, which calls SetupVTables(true)
            // unless skipVTables is true. With the default argument, wrapping a pointer this way
            // therefore overwrites that native object's vptr even though nothing is recorded in
            // the map.
            return new Fentato.Interface.BScrollBar((__Internal*) native, skipVTables);
        }
        
        /// <summary>
        /// Reuses any managed wrapper already mapped to this pointer, so one native object never
        /// gets two wrappers that disagree about ownership.
        /// </summary>
        internal static new BScrollBar __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            // Checked before the map lookup, so a zero pointer neither reaches the map nor is ever
            // recorded in it.
            if (native == global::System.IntPtr.Zero)
                return null;
            Fentato.Support.BArchivable ret;
            // The map is keyed on BArchivable. The cast assumes that whatever was recorded for
            // this pointer is a BScrollBar; a different type there would throw
            // InvalidCastException.
            if (Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out ret))
                return (Fentato.Interface.BScrollBar) ret;
            // No mapping exists, so a fresh wrapper is built. skipVTables is passed through
            // unchanged, so with false the object's native vptr is replaced as it is wrapped.
            var result = __CreateInstance(native, skipVTables);
            // Only callers that pass saveInstance make the new wrapper discoverable. Otherwise a
            // later lookup creates another wrapper for the same pointer.
            if (saveInstance)
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, result);
            // With saveInstance false, the caller holds the only reference to this wrapper, and no
            // map entry points back to it.
            return result;
        }
        
        /// <summary>
        /// Used by every native-to-managed hook. It throws if the native object was never mapped,
        /// so a vtable entry must not point at these hooks for an unmapped instance.
        /// </summary>
        internal static new BScrollBar __GetInstance(global::System.IntPtr native)
        {
            Fentato.Support.BArchivable instance;
            // There is no fallback here, unlike __GetOrCreateInstance. A hook fired for a pointer
            // that was never recorded ends in this exception, raised while native code is waiting
            // on the virtual call.
            if (!Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out instance))
                throw new global::System.Exception("No managed instance was found");
 
            var result = (Fentato.Interface.BScrollBar) instance;
            // Owned instances get their destructor-only table reinstalled. This keeps native
            // destruction routed through the managed dtor hook.
            if (result.__ownsNativeInstance)
                result.SetupVTables(false);
            // A non-owning wrapper is returned as found, and its native vptr is not touched by
            // this lookup.
            return result;
        }
        
        /// <summary>
        /// Value overload. It copies the struct into fresh unmanaged memory that the new wrapper
        /// owns.
        /// </summary>
        internal static new BScrollBar __CreateInstance(__Internal native, bool skipVTables = false)
        {
            // Forwards to the private value constructor, which copies the struct, marks ownership
            // and records the map entry. Unlike the pointer overload, the returned wrapper can
            // therefore always be found by later lookups.
            return new Fentato.Interface.BScrollBar(native, skipVTables);
        }
        
        /// <summary>
        /// Allocates sizeof(__Internal), 336 bytes, then runs the native copy constructor into it.
        /// The block is freed later by Dispose, because the wrapper that receives it is marked as
        /// the owner.
        /// </summary>
        private static void* __CopyValue(BScrollBar.__Internal native)
        {
            // AllocHGlobal throws OutOfMemoryException if the block cannot be obtained, and this
            // happens before any native code runs on it.
            var ret = Marshal.AllocHGlobal(sizeof(BScrollBar.__Internal));
            // The native copy constructor fills the new block from the parameter's address, so the
            // copy follows the native class's own copy rules rather than a byte copy. Because
            // native is a by-value parameter, &native points at this method's own copy and stays
            // valid for the whole call.
            Fentato.Interface.BScrollBar.__Internal.cctor_1((global::System.IntPtr) ret, new global::System.IntPtr(&native));
            // The raw pointer is handed on to the pointer constructor through the constructor
            // chain.
            return ret.ToPointer();
        }
        
        /// <summary>
        /// The struct is copied before the pointer constructor runs, so the wrapper never points at
        /// the caller's stack copy.
        /// </summary>
        private BScrollBar(BScrollBar.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            // The flag is false while the chained pointer constructor runs SetupVTables(true), and
            // it becomes true only here, after the vtable is in place.
            __ownsNativeInstance = true;
            // Recorded so that native callbacks on the copy can find this wrapper.
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }
        
        /// <summary>
        /// Base constructor for every path. A null pointer leaves setup to the public constructors,
        /// which allocate and construct afterwards.
        /// </summary>
        protected BScrollBar(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            // The public constructors pass null so that they can allocate and construct the native
            // object themselves. At that point there is no object yet, so there is no vptr to
            // patch.
            if (native == null)
                return;
            // When skipVTables is false, the destructor-only table is installed: only the dtor is
            // redirected to managed code.
            if (!skipVTables)
                SetupVTables(true);
        }
        
        /// <summary>
        /// Order matters. Memory is allocated and mapped before the native constructor runs, so any
        /// virtual call made during native construction can already find this wrapper.
        /// </summary>
        public BScrollBar(Fentato.Interface.BRect frame, string name, Fentato.Interface.BView target, float min, float max, Orientation direction)
            : this((void*) null)
        {
            // Checked before any allocation, so a null frame throws without leaving unmanaged
            // memory or a map entry behind.
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            // Only the native pointer of frame is passed on, and the native constructor reads the
            // rectangle through it.
            var __arg0 = frame.__Instance;
            // A null target becomes a zero pointer rather than an exception, unlike frame.
            var __arg2 = ReferenceEquals(target, null) ? global::System.IntPtr.Zero : target.__Instance;
            // Sized by the __Internal struct, the same 336 bytes that the copy path allocates.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BScrollBar.__Internal));
            // Marks this wrapper as the one responsible for releasing the block that was just
            // allocated.
            __ownsNativeInstance = true;
            // From here until the native constructor returns, the map holds a wrapper over memory
            // that is not yet a constructed native object.
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // Constructs the object in place in the allocated block. frame is read through __arg0
            // and target through __arg2, and name, min, max and direction are passed as given.
            Fentato.Interface.BScrollBar.__Internal.ctor(__Instance, __arg0, name, __arg2, min, max, direction);
            // A plain BScrollBar gets only the destructor hook. A subclass gets the full table, so
            // its overrides are reached from native calls. The check is against the exact type
            // name.
            SetupVTables(this.GetType().FullName == "Fentato.Interface.BScrollBar");
        }
        
        /// <summary>
        /// Same ordering rule as the frame constructor: allocate, map, construct natively, then
        /// patch the vtable.
        /// </summary>
        public BScrollBar(string name, Fentato.Interface.BView target, float min, float max, Fentato.Interface.Orientation orientation)
            : this((void*) null)
        {
            // This overload takes no frame, so nothing is checked before the block is allocated.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BScrollBar.__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // A null target again becomes a zero pointer. target is read after the map entry is
            // made, which changes nothing for target itself.
            var __arg1 = ReferenceEquals(target, null) ? global::System.IntPtr.Zero : target.__Instance;
            // This native overload takes no frame. name, target, min, max and orientation go
            // through as given, and the object is constructed in the block allocated above.
            Fentato.Interface.BScrollBar.__Internal.ctor(__Instance, name, __arg1, min, max, orientation);
            SetupVTables(this.GetType().FullName == "Fentato.Interface.BScrollBar");
        }
        
        /// <summary>
        /// A null archive is passed to the native archive constructor as a zero pointer.
        /// </summary>
        public BScrollBar(Fentato.App.BMessage archive)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BScrollBar.__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
            // Constructs the scroll bar in place from the archive. What is read from the message
            // is decided by the native constructor.
            Fentato.Interface.BScrollBar.__Internal.ctor(__Instance, __arg0);
            // Worked case: for a subclass named App.MyBar, GetType().FullName is "App.MyBar", the
            // comparison gives false, and SetupVTables(false) is called. A plain BScrollBar gives
            // true.
            SetupVTables(this.GetType().FullName == "Fentato.Interface.BScrollBar");
        }

        /// <summary>
        /// The native destructor has reached managed code. Disposing with callNativeDtor true runs
        /// the original native destructor from Dispose, once Dispose has restored the native
        /// vtable.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            // Looks up the wrapper recorded for the object being destroyed. If the lookup fails,
            // the exception surfaces inside the native destructor call.
            var __target = __GetInstance(__instance);
            __target.Dispose(disposing: true, callNativeDtor: true);
        }

        /// <summary>
        /// The int returned by the managed Archive becomes the return value of the native virtual
        /// call, unchanged.
        /// </summary>
        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
        {
            var __target = __GetInstance(__instance);
            // Argument wrappers are not recorded (saveInstance false) and skip vtable setup, so
            // wrapping a callback argument never patches that object's native vtable.
            var __result0 = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, skipVTables: true);
            // deep passes through as a plain bool. Only the archive pointer needed wrapping.
            return __target.Archive(__result0, deep);
        }

        /// <summary>
        /// Neither d nor arg is wrapped. arg stays an IntPtr, so the override decides how to read
        /// it.
        /// </summary>
        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
        {
            var __target = __GetInstance(__instance);
            return __target.Perform(d, arg);
        }

        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __result0 = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, skipVTables: true);
            // The override's int result goes back to native code without any mapping of its value.
            return __target.AllUnarchived(__result0);
        }

        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __result0 = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, skipVTables: true);
            return __target.AllArchived(__result0);
        }

        /// <summary>
        /// The message wrapper is built per call and is not recorded. Two callbacks carrying the
        /// same pointer therefore give two different wrapper objects.
        /// </summary>
        private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var __target = __GetInstance(__instance);
            var __result0 = Fentato.App.BMessage.__GetOrCreateInstance(message, false, skipVTables: true);
            __target.MessageReceived(__result0);
        }

        private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            var __target = __GetInstance(__instance);
            var __result0 = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, skipVTables: true);
            // The handler wrapper was made with skipVTables true, so wrapping it leaves the
            // handler's native vptr alone.
            __target.SetNextHandler(__result0);
        }

        private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __result0 = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, skipVTables: true);
            __target.AddFilter(__result0);
        }

        private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __result0 = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, skipVTables: true);
            // RemoveFilter's bool result is returned to native code unchanged.
            return __target.RemoveFilter(__result0);
        }

        private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
        {
            var __target = __GetInstance(__instance);
            // The list is wrapped like the archivable arguments, unrecorded and with skipVTables
            // true.
            var __result0 = Fentato.Support.BList.__GetOrCreateInstance(filters, false, skipVTables: true);
            __target.SetFilterList(__result0);
        }

        /// <summary>
        /// The property name arrives as a UTF-8 C string and is marshalled to a managed string.
        /// </summary>
        private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string property)
        {
            var __target = __GetInstance(__instance);
            var __result0 = Fentato.App.BMessage.__GetOrCreateInstance(message, false, skipVTables: true);
            var __result2 = Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, skipVTables: true);
            // index and what pass through unchanged as ints. Only message and specifier were
            // wrapped.
            var ___ret = __target.ResolveSpecifier(__result0, index, __result2, what, property);
            // A null handler from the override is returned to native code as a zero pointer.
            return ReferenceEquals(___ret, null) ? global::System.IntPtr.Zero : ___ret.__Instance;
        }

        private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var __target = __GetInstance(__instance);
            var __result0 = Fentato.App.BMessage.__GetOrCreateInstance(message, false, skipVTables: true);
            // The int result goes back to native code unchanged.
            return __target.GetSupportedSuites(__result0);
        }

        private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
        {
            var __target = __GetInstance(__instance);
            var __result1 = Fentato.App.BMessage.__GetOrCreateInstance(notice, false, skipVTables: true);
            // what is a uint passed straight through. Only notice is wrapped.
            __target.SendNotices(what, __result1);
        }

        /// <summary>
        /// The hooks that take no arguments only resolve the wrapper and call the override, so the
        /// only way they can fail is the __GetInstance lookup.
        /// </summary>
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

        private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var __target = __GetInstance(__instance);
            // Geometry arguments are wrapped without recording and without skipping vtables. They
            // are not archivable handlers, so no vtable is patched.
            var __result0 = Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false);
            __target.Draw(__result0);
        }

        private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
        {
            var __target = __GetInstance(__instance);
            // where arrives as a pointer and is wrapped like the rectangle in the Draw hook,
            // unrecorded and with skipVTables false.
            var __result0 = Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
            __target.MouseDown(__result0);
        }

        private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
        {
            var __target = __GetInstance(__instance);
            var __result0 = Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
            __target.MouseUp(__result0);
        }

        private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where, uint code, global::System.IntPtr dragMessage)
        {
            var __target = __GetInstance(__instance);
            var __result0 = Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
            var __result2 = Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, skipVTables: true);
            // The two pointers are wrapped differently: the point with skipVTables false and the
            // drag message with true. code passes through unchanged.
            __target.MouseMoved(__result0, code, __result2);
        }

        private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool active)
        {
            var __target = __GetInstance(__instance);
            __target.WindowActivated(active);
        }

        /// <summary>
        /// bytes is decoded from UTF-8 for managed code; numBytes is passed through as the native
        /// count.
        /// </summary>
        private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            var __target = __GetInstance(__instance);
            __target.KeyDown(bytes, numBytes);
        }

        private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            var __target = __GetInstance(__instance);
            // Same handling as KeyDown: bytes is decoded by the custom marshaler and numBytes is
            // passed through unchanged.
            __target.KeyUp(bytes, numBytes);
        }

        private static void _PulseDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Pulse();
        }

        private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr new_position)
        {
            var __target = __GetInstance(__instance);
            var __result0 = Fentato.Interface.BPoint.__GetOrCreateInstance(new_position, false, false);
            __target.FrameMoved(__result0);
        }

        private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float newWidth, float newHeight)
        {
            var __target = __GetInstance(__instance);
            // Width and height arrive as plain floats, so there is nothing to wrap.
            __target.FrameResized(newWidth, newHeight);
        }

        private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr scrollView)
        {
            var __target = __GetInstance(__instance);
            // BScrollView is wrapped with skipVTables true, so wrapping the argument does not
            // replace its native vptr.
            var __result0 = Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, skipVTables: true);
            __target.TargetedByScrollView(__result0);
        }

        private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
        {
            var __target = __GetInstance(__instance);
            // The region is wrapped with skipVTables true, like the other archivable arguments.
            var __result0 = Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, skipVTables: true);
            __target.ConstrainClippingRegion(__result0);
        }

        private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, Fentato.Interface.DrawingMode mode)
        {
            var __target = __GetInstance(__instance);
            // mode already arrives as the managed DrawingMode enum, so there is no conversion
            // step.
            __target.SetDrawingMode(mode);
        }

        private static void _SetPenSizeDelegateHook(global::System.IntPtr __instance, float size)
        {
            var __target = __GetInstance(__instance);
            __target.SetPenSize(size);
        }

        /// <summary>
        /// The color arrives by value as the native struct and is wrapped in a new RgbColor before
        /// the override is called.
        /// </summary>
        private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            __target.SetViewColor(Fentato.Interface.RgbColor.__CreateInstance(color, false));
        }

        private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            // Same by-value color path as the SetViewColor hook.
            __target.SetHighColor(Fentato.Interface.RgbColor.__CreateInstance(color, false));
        }

        private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = __GetInstance(__instance);
            // Same by-value color path as the SetViewColor hook.
            __target.SetLowColor(Fentato.Interface.RgbColor.__CreateInstance(color, false));
        }

        private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint mask)
        {
            var __target = __GetInstance(__instance);
            var __result0 = Fentato.Interface.BFont.__GetOrCreateInstance(font, false, false);
            // The font wrapper uses skipVTables false, and mask passes through as a uint.
            __target.SetFont(__result0, mask);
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
            var __result0 = Fentato.Interface.BPoint.__GetOrCreateInstance(where, false, false);
            // where is wrapped like the other point arguments before the managed ScrollTo is
            // called.
            __target.ScrollTo(__result0);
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
            var __result0 = Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false);
            // Same rectangle wrapping as the Draw hook.
            __target.DrawAfterChildren(__result0);
        }

        private static void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            // The override's BSize must have a valid __Instance, because the unnamed line below
            // copies the whole __Internal struct from it into the return slot.
            var ___ret = __target.MinSize();
            // A by-value result cannot be null, so a null from an override throws instead of
            // leaving the return slot unwritten.
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) ___ret.__Instance;
        }

        private static void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            // Same hidden-return path as the MinSize hook.
            var ___ret = __target.MaxSize();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) ___ret.__Instance;
        }

        private static void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            // Same hidden-return path as the MinSize hook.
            var ___ret = __target.PreferredSize();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) ___ret.__Instance;
        }

        /// <summary>
        /// Same hidden-return handling as the size hooks, here for BAlignment.
        /// </summary>
        private static void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var ___ret = __target.LayoutAlignment();
            if (ReferenceEquals(___ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(Fentato.Interface.BAlignment.__Internal*) @return = *(Fentato.Interface.BAlignment.__Internal*) ___ret.__Instance;
        }

        private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            // A bool result travels back directly, with no hidden return slot.
            return __target.HasHeightForWidth();
        }

        private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
        {
            var __target = __GetInstance(__instance);
            // BLayout is wrapped with skipVTables false, unlike the message and handler arguments.
            var __result0 = Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false, false);
            __target.SetLayout(__result0);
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
        /// _tip points at a native pointer slot. It is read only when non-zero, and a zero slot
        /// gives a null BToolTip wrapper. Any tooltip that the override assigns is not written back
        /// into the slot.
        /// </summary>
        private static bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
        {
            var __target = __GetInstance(__instance);
            // Dereferences the caller's slot to get the current tooltip pointer, if there is one.
            var __tipPtr = _tip == global::System.IntPtr.Zero ? global::System.IntPtr.Zero : *(global::System.IntPtr*) _tip;
            var __result1 = Fentato.Interface.BToolTip.__GetOrCreateInstance(__tipPtr, false, false);
            // point arrives by value and goes through the value overload of
            // BPoint.__CreateInstance. The override's bool is returned to native code unchanged.
            return __target.GetToolTipAt(Fentato.Interface.BPoint.__CreateInstance(point, false), __result1);
        }

        private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.LayoutChanged();
        }

        private static void _ValueChangedDelegateHook(global::System.IntPtr __instance, float newValue)
        {
            var __target = __GetInstance(__instance);
            // newValue passes through as a float. This hook is wired to thunk 55, which
            // VTableLoader places in slot 64.
            __target.ValueChanged(newValue);
        }

        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BScrollBar.__GetInstance(__instance);
            // The native float pointers become ref arguments, so assignments in the override write
            // straight into the caller's storage, with no copy back afterwards.
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BScrollBar.__GetInstance(__instance);
            // width is an input only. min, max and preferred are locations the override writes
            // through the refs.
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// Builds one shared pair of patched vtables per process, cloned from the first instance
        /// that asks. Every later instance of every subtype reuses them.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// The volatile write at the end of the build has release semantics, so a thread that
            /// reads true here also sees the filled tables.
            /// </summary>
            private static volatile bool initialized;
            
            /// <summary>
            /// Full table: the destructor plus every hooked method, installed when destructorOnly
            /// is false.
            /// </summary>
            private static readonly global::System.IntPtr*[] ManagedVTables;
            /// <summary>
            /// Table that redirects only the destructor, installed when destructorOnly is true.
            /// </summary>
            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly;
            
            /// <summary>
            /// Native-callable addresses of the hook delegates, indexed 0 to 55 in the order in
            /// which the thunks are filled below.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks;
            
            /// <summary>
            /// Holds the saved native table pointer and the per-slot delegate cache. Every
            /// SetupVTables call returns it.
            /// </summary>
            private static global::CppSharp.Runtime.VTables VTables;
            
            /// <summary>
            /// Holds the memory of the cloned tables. As a static list that is never cleared here,
            /// it keeps every clone alive for the life of the process.
            /// </summary>
            private static readonly global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;
 
            /// <summary>
            /// Runs once per process, before any member of VTableLoader is used, so the hooks and
            /// thunks exist before the first table is patched.
            /// </summary>
            static VTableLoader()
            {
                // One table each, because the native class has a single vptr, at offset 0.
                ManagedVTables = new global::System.IntPtr*[1];
                ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
                // Holds 56 entries, one per hook wired below. Thunks[i] must stay in step with the
                // slot mapping in SetupVTables.
                Thunks = new global::System.IntPtr[56];
                SafeHandles = new global::System.Collections.Generic.List <CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                // The delegates are held in static fields so they stay alive; a collected delegate
                // would leave a dangling native function pointer in every patched vtable.
                Fentato.Interface.BScrollBar._dtorDelegateInstance += _dtorDelegateHook;
                Fentato.Interface.BScrollBar._ArchiveDelegateInstance += _ArchiveDelegateHook;
                Fentato.Interface.BScrollBar._PerformDelegateInstance += _PerformDelegateHook;
                Fentato.Interface.BScrollBar._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                Fentato.Interface.BScrollBar._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                Fentato.Interface.BScrollBar._MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
                Fentato.Interface.BScrollBar._SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
                Fentato.Interface.BScrollBar._AddFilterDelegateInstance += _AddFilterDelegateHook;
                Fentato.Interface.BScrollBar._RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
                Fentato.Interface.BScrollBar._SetFilterListDelegateInstance += _SetFilterListDelegateHook;
                Fentato.Interface.BScrollBar._ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
                Fentato.Interface.BScrollBar._GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
                Fentato.Interface.BScrollBar._SendNoticesDelegateInstance += _SendNoticesDelegateHook;
                Fentato.Interface.BScrollBar._AttachedToWindowDelegateInstance += _AttachedToWindowDelegateHook;
                Fentato.Interface.BScrollBar._AllAttachedDelegateInstance += _AllAttachedDelegateHook;
                Fentato.Interface.BScrollBar._DetachedFromWindowDelegateInstance += _DetachedFromWindowDelegateHook;
                Fentato.Interface.BScrollBar._AllDetachedDelegateInstance += _AllDetachedDelegateHook;
                Fentato.Interface.BScrollBar._DrawDelegateInstance += _DrawDelegateHook;
                Fentato.Interface.BScrollBar._MouseDownDelegateInstance += _MouseDownDelegateHook;
                Fentato.Interface.BScrollBar._MouseUpDelegateInstance += _MouseUpDelegateHook;
                Fentato.Interface.BScrollBar._MouseMovedDelegateInstance += _MouseMovedDelegateHook;
                Fentato.Interface.BScrollBar._WindowActivatedDelegateInstance += _WindowActivatedDelegateHook;
                Fentato.Interface.BScrollBar._KeyDownDelegateInstance += _KeyDownDelegateHook;
                Fentato.Interface.BScrollBar._KeyUpDelegateInstance += _KeyUpDelegateHook;
                Fentato.Interface.BScrollBar._PulseDelegateInstance += _PulseDelegateHook;
                Fentato.Interface.BScrollBar._FrameMovedDelegateInstance += _FrameMovedDelegateHook;
                Fentato.Interface.BScrollBar._FrameResizedDelegateInstance += _FrameResizedDelegateHook;
                Fentato.Interface.BScrollBar._TargetedByScrollViewDelegateInstance += _TargetedByScrollViewDelegateHook;
                Fentato.Interface.BScrollBar._ConstrainClippingRegionDelegateInstance += _ConstrainClippingRegionDelegateHook;
                Fentato.Interface.BScrollBar._SetDrawingModeDelegateInstance += _SetDrawingModeDelegateHook;
                Fentato.Interface.BScrollBar._SetPenSizeDelegateInstance += _SetPenSizeDelegateHook;
                Fentato.Interface.BScrollBar._SetViewColorDelegateInstance += _SetViewColorDelegateHook;
                Fentato.Interface.BScrollBar._SetHighColorDelegateInstance += _SetHighColorDelegateHook;
                Fentato.Interface.BScrollBar._SetLowColorDelegateInstance += _SetLowColorDelegateHook;
                Fentato.Interface.BScrollBar._SetFontDelegateInstance += _SetFontDelegateHook;
                Fentato.Interface.BScrollBar._SetFlagsDelegateInstance += _SetFlagsDelegateHook;
                Fentato.Interface.BScrollBar._SetResizingModeDelegateInstance += _SetResizingModeDelegateHook;
                Fentato.Interface.BScrollBar._ScrollTo_1DelegateInstance += _ScrollTo_1DelegateHook;
                Fentato.Interface.BScrollBar._MakeFocusDelegateInstance += _MakeFocusDelegateHook;
                Fentato.Interface.BScrollBar._ShowDelegateInstance += _ShowDelegateHook;
                Fentato.Interface.BScrollBar._HideDelegateInstance += _HideDelegateHook;
                // GetPreferredSize is wired between Hide and ResizeToPreferred. Its thunk index 41
                // follows this wiring order, not the order of the hook methods above.
                Fentato.Interface.BScrollBar._GetPreferredSizeDelegateInstance += _GetPreferredSizeDelegateHook;
                Fentato.Interface.BScrollBar._ResizeToPreferredDelegateInstance += _ResizeToPreferredDelegateHook;
                Fentato.Interface.BScrollBar._DrawAfterChildrenDelegateInstance += _DrawAfterChildrenDelegateHook;
                Fentato.Interface.BScrollBar._MinSizeDelegateInstance += _MinSizeDelegateHook;
                Fentato.Interface.BScrollBar._MaxSizeDelegateInstance += _MaxSizeDelegateHook;
                Fentato.Interface.BScrollBar._PreferredSizeDelegateInstance += _PreferredSizeDelegateHook;
                Fentato.Interface.BScrollBar._LayoutAlignmentDelegateInstance += _LayoutAlignmentDelegateHook;
                Fentato.Interface.BScrollBar._HasHeightForWidthDelegateInstance += _HasHeightForWidthDelegateHook;
                // GetHeightForWidth gets thunk 49, which is placed in slot 54 below.
                Fentato.Interface.BScrollBar._GetHeightForWidthDelegateInstance += _GetHeightForWidthDelegateHook;
                Fentato.Interface.BScrollBar._SetLayoutDelegateInstance += _SetLayoutDelegateHook;
                Fentato.Interface.BScrollBar._LayoutInvalidatedDelegateInstance += _LayoutInvalidatedDelegateHook;
                Fentato.Interface.BScrollBar._DoLayoutDelegateInstance += _DoLayoutDelegateHook;
                Fentato.Interface.BScrollBar._GetToolTipAtDelegateInstance += _GetToolTipAtDelegateHook;
                Fentato.Interface.BScrollBar._LayoutChangedDelegateInstance += _LayoutChangedDelegateHook;
                // ValueChanged is wired last, which gives it the final thunk index, 55.
                Fentato.Interface.BScrollBar._ValueChangedDelegateInstance += _ValueChangedDelegateHook;
 
                // GetFunctionPointerForDelegate returns a native-callable stub. The stub stays
                // valid only while the static field keeps its delegate reachable.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._MessageReceivedDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._SetNextHandlerDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._AddFilterDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._RemoveFilterDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._SetFilterListDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._ResolveSpecifierDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._GetSupportedSuitesDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._SendNoticesDelegateInstance);
                Thunks[13] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._AttachedToWindowDelegateInstance);
                Thunks[14] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._AllAttachedDelegateInstance);
                Thunks[15] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._DetachedFromWindowDelegateInstance);
                Thunks[16] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._AllDetachedDelegateInstance);
                Thunks[17] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._DrawDelegateInstance);
                Thunks[18] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._MouseDownDelegateInstance);
                Thunks[19] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._MouseUpDelegateInstance);
                Thunks[20] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._MouseMovedDelegateInstance);
                Thunks[21] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._WindowActivatedDelegateInstance);
                Thunks[22] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._KeyDownDelegateInstance);
                Thunks[23] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._KeyUpDelegateInstance);
                Thunks[24] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._PulseDelegateInstance);
                Thunks[25] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._FrameMovedDelegateInstance);
                Thunks[26] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._FrameResizedDelegateInstance);
                Thunks[27] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._TargetedByScrollViewDelegateInstance);
                Thunks[28] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._ConstrainClippingRegionDelegateInstance);
                Thunks[29] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._SetDrawingModeDelegateInstance);
                Thunks[30] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._SetPenSizeDelegateInstance);
                Thunks[31] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._SetViewColorDelegateInstance);
                Thunks[32] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._SetHighColorDelegateInstance);
                Thunks[33] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._SetLowColorDelegateInstance);
                Thunks[34] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._SetFontDelegateInstance);
                Thunks[35] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._SetFlagsDelegateInstance);
                Thunks[36] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._SetResizingModeDelegateInstance);
                Thunks[37] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._ScrollTo_1DelegateInstance);
                Thunks[38] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._MakeFocusDelegateInstance);
                Thunks[39] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._ShowDelegateInstance);
                Thunks[40] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._HideDelegateInstance);
                Thunks[41] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._GetPreferredSizeDelegateInstance);
                Thunks[42] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._ResizeToPreferredDelegateInstance);
                Thunks[43] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._DrawAfterChildrenDelegateInstance);
                Thunks[44] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._MinSizeDelegateInstance);
                Thunks[45] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._MaxSizeDelegateInstance);
                Thunks[46] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._PreferredSizeDelegateInstance);
                Thunks[47] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._LayoutAlignmentDelegateInstance);
                Thunks[48] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._HasHeightForWidthDelegateInstance);
                Thunks[49] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._GetHeightForWidthDelegateInstance);
                Thunks[50] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._SetLayoutDelegateInstance);
                Thunks[51] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._LayoutInvalidatedDelegateInstance);
                Thunks[52] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._DoLayoutDelegateInstance);
                Thunks[53] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._GetToolTipAtDelegateInstance);
                Thunks[54] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._LayoutChangedDelegateInstance);
                Thunks[55] = Marshal.GetFunctionPointerForDelegate(Fentato.Interface.BScrollBar._ValueChangedDelegateInstance);
            }
 
            /// <summary>
            /// instance must point at a live native object whose first pointer-sized field is the
            /// vptr. That field is read on the first call and overwritten on every call.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance,
                bool destructorOnly = false)
            {
                // Double-checked initialisation. initialized is volatile, and is set inside the
                // lock after the tables are filled.
                if (!initialized)
                {
                    // Locks on the static array object itself, which no other code here locks.
                    // Only table construction is serialised, and calls made after initialisation
                    // take no lock.
                    lock (ManagedVTables)
                    {
                        // Second check: a thread that waited on the lock finds the flag set and
                        // skips the build.
                        if (!initialized)
                        {
                            // A single saved native table, matching the single vptr.
                            VTables.Tables = new global::System.IntPtr[1];
                            // Saves the native vtable pointer of the first instance. Dispose
                            // restores it and GetMethodDelegate calls through it, so every
                            // instance is assumed to share the same native table.
                            VTables.Tables[0] = *(global::System.IntPtr*) ((global::System.IntPtr) instance + 0);
                            // One delegate cache per table, filled in at the end of the build.
                            VTables.Methods = new global::System.Delegate[1][];
                            // Clones 71 entries, starting 2 pointers before the address point,
                            // which is why slot indices are offset by that prefix. The clones are
                            // kept alive in SafeHandles.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles,instance, 0, 71, 2);
                            // Only the destructor is redirected. All other entries keep their
                            // native targets.
                            ManagedVTablesDtorOnly[0][1] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[0];
                            // A separate clone from the destructor-only table, so patching its
                            // slots leaves that table untouched.
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles,instance, 0, 71, 2);
                            // The destructor sits at slot 1 in both tables, so destruction reaches
                            // the same hook whichever table is installed.
                            ManagedVTables[0][1] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[0];
                            // Thunks 1 to 4 fill slots 2 to 5, so each slot is the thunk index
                            // plus one.
                            ManagedVTables[0][2] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[1];
                            ManagedVTables[0][3] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[2];
                            ManagedVTables[0][4] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[3];
                            ManagedVTables[0][5] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[4];
                            // Slots 6, 15 to 17 and 60 to 63 keep their native entries; only the
                            // methods listed here are routed to managed code.
                            ManagedVTables[0][7] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[5];
                            // From slot 7 to slot 14, each slot is the thunk index plus two; for
                            // example, Thunks[6] goes to slot 8, because slot 6 was skipped.
                            ManagedVTables[0][8] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[6];
                            ManagedVTables[0][9] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[7];
                            ManagedVTables[0][10] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[8];
                            ManagedVTables[0][11] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[9];
                            ManagedVTables[0][12] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[10];
                            ManagedVTables[0][13] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[11];
                            ManagedVTables[0][14] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[12];
                            // Skipping slots 15 to 17 widens the gap to five, running from
                            // Thunks[13] at slot 18 up to Thunks[54] at slot 59.
                            ManagedVTables[0][18] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[13];
                            ManagedVTables[0][19] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[14];
                            ManagedVTables[0][20] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[15];
                            ManagedVTables[0][21] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[16];
                            ManagedVTables[0][22] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[17];
                            ManagedVTables[0][23] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[18];
                            ManagedVTables[0][24] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[19];
                            ManagedVTables[0][25] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[20];
                            ManagedVTables[0][26] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[21];
                            ManagedVTables[0][27] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[22];
                            ManagedVTables[0][28] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[23];
                            ManagedVTables[0][29] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[24];
                            ManagedVTables[0][30] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[25];
                            ManagedVTables[0][31] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[26];
                            ManagedVTables[0][32] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[27];
                            ManagedVTables[0][33] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[28];
                            ManagedVTables[0][34] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[29];
                            ManagedVTables[0][35] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[30];
                            ManagedVTables[0][36] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[31];
                            ManagedVTables[0][37] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[32];
                            ManagedVTables[0][38] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[33];
                            ManagedVTables[0][39] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[34];
                            ManagedVTables[0][40] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[35];
                            ManagedVTables[0][41] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[36];
                            ManagedVTables[0][42] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[37];
                            ManagedVTables[0][43] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[38];
                            ManagedVTables[0][44] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[39];
                            ManagedVTables[0][45] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[40];
                            // GetPreferredSize, thunk 41, is patched into slot 46. A change to the
                            // wiring order above must be matched in these slot assignments.
                            ManagedVTables[0][46] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[41];
                            ManagedVTables[0][47] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[42];
                            ManagedVTables[0][48] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[43];
                            ManagedVTables[0][49] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[44];
                            ManagedVTables[0][50] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[45];
                            ManagedVTables[0][51] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[46];
                            ManagedVTables[0][52] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[47];
                            ManagedVTables[0][53] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[48];
                            ManagedVTables[0][54] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[49];
                            ManagedVTables[0][55] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[50];
                            ManagedVTables[0][56] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[51];
                            ManagedVTables[0][57] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[52];
                            ManagedVTables[0][58] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[53];
                            ManagedVTables[0][59] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[54];
                            // ValueChanged sits at slot 64. The managed ValueChanged calls the
                            // native slot 64 from the saved native table, not this patched one.
                            ManagedVTables[0][64] = Fentato.Interface.BScrollBar.VTableLoader.Thunks[55];
                            // An empty cache of 71 entries that GetMethodDelegate fills as native
                            // slots are first called.
                            VTables.Methods[0] = new global::System.Delegate[71];
                            // Set last, inside the lock, so the unlocked check at the top passes
                            // only once every table entry above has been written.
                            initialized = true;
                        }
                    }
                }
                // The vptr at offset 0 is overwritten for every caller, including the first, once
                // the shared tables exist.
                if (destructorOnly)
                    *((global::System.IntPtr*) ((global::System.IntPtr) instance + 0)) = (IntPtr) ManagedVTablesDtorOnly[0];
                else
                    *((global::System.IntPtr*) ((global::System.IntPtr) instance + 0)) = (IntPtr) ManagedVTables[0];
 
                // Every caller gets the same VTables value, and its saved native table came from
                // whichever instance arrived first.
                return VTables;
            }
        }
    }
}
