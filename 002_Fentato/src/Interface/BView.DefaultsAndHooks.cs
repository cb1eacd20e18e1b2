/*
 * Gives BView its drawing shortcuts, its native wrapper and its native-to-managed callback hooks.
 * The parameterless drawing overloads forward to their pattern-taking versions with
 * Symbols.B_SOLID_HIGH, and the tiled-bitmap shortcuts pass Symbols.B_ORIGIN. Instantiate rebuilds
 * an archived object through the native entry point and wraps the returned pointer. The nested
 * Private class keeps a process-wide map from native pointers to weakly held wrappers, so a
 * pointer seen again can resolve to the same managed object. Each static hook receives a native
 * instance pointer, looks up the managed BView, wraps the pointer arguments in managed objects,
 * calls the matching virtual method and converts its result back for the native caller.
 */
using System;
using System.Runtime.InteropServices;

namespace Fentato.Interface
{
    public unsafe partial class BView : Fentato.App.BHandler, IDisposable
    {
        #region Public Methods

        /// <summary>
        /// Every shortcut from here through FillShape adds only the Symbols.B_SOLID_HIGH pattern
        /// and forwards to the overload with the same shape arguments, so drawing behaviour,
        /// validation and error handling all belong to that overload.
        /// </summary>
        public void FillRect(BRect rect)
        {
            FillRect(rect, Symbols.B_SOLID_HIGH);
        }

        public void FillRegion(BRegion rectegion)
        {
            FillRegion(rectegion, Symbols.B_SOLID_HIGH);
        }

        public void StrokeRoundRect(BRect rect, float xRadius, float yRadius)
        {
            StrokeRoundRect(rect, xRadius, yRadius, Symbols.B_SOLID_HIGH);
        }

        public void FillRoundRect(BRect rect, float xRadius, float yRadius)
        {
            FillRoundRect(rect, xRadius, yRadius, Symbols.B_SOLID_HIGH);
        }

        /// <summary>
        /// The center-and-radii form and the BRect form stay separate all the way down, because
        /// each forwards to its own pattern-taking counterpart; the arc overloads below are split
        /// the same way.
        /// </summary>
        public void StrokeEllipse(BPoint center, float xRadius, float yRadius)
        {
            StrokeEllipse(center, xRadius, yRadius, Symbols.B_SOLID_HIGH);
        }

        public void StrokeEllipse(BRect rect)
        {
            StrokeEllipse(rect, Symbols.B_SOLID_HIGH);
        }

        public void FillEllipse(BPoint center, float xRadius, float yRadius)
        {
            FillEllipse(center, xRadius, yRadius, Symbols.B_SOLID_HIGH);
        }

        public void FillEllipse(BRect rect)
        {
            FillEllipse(rect, Symbols.B_SOLID_HIGH);
        }

        public void StrokeArc(BPoint center, float xRadius, float yRadius, float startAngle, float arcAngle)
        {
            StrokeArc(center, xRadius, yRadius, startAngle, arcAngle, Symbols.B_SOLID_HIGH);
        }

        public void StrokeArc(BRect rect, float startAngle, float arcAngle)
        {
            StrokeArc(rect, startAngle, arcAngle, Symbols.B_SOLID_HIGH);
        }

        public void FillArc(BPoint center, float xRadius, float yRadius, float startAngle, float arcAngle)
        {
            FillArc(center, xRadius, yRadius, startAngle, arcAngle, Symbols.B_SOLID_HIGH);
        }

        public void FillArc(BRect rect, float startAngle, float arcAngle)
        {
            FillArc(rect, startAngle, arcAngle, Symbols.B_SOLID_HIGH);
        }

        /// <summary>
        /// Takes a single BPoint as its controlPoints argument and passes it through unchanged
        /// along with the default pattern.
        /// </summary>
        public void StrokeBezier(BPoint controlPoints)
        {
            StrokeBezier(controlPoints, Symbols.B_SOLID_HIGH);
        }

        public void FillBezier(BPoint controlPoints)
        {
            FillBezier(controlPoints, Symbols.B_SOLID_HIGH);
        }

        public void StrokeShape(BShape shape)
        {
            StrokeShape(shape, Symbols.B_SOLID_HIGH);
        }

        public void FillShape(BShape shape)
        {
            FillShape(shape, Symbols.B_SOLID_HIGH);
        }

        /// <summary>
        /// Both tiled-bitmap shortcuts supply Symbols.B_ORIGIN as the third argument; the async and
        /// synchronous forms forward to different overloads.
        /// </summary>
        public void DrawTiledBitmapAsync(BBitmap aBitmap, BRect viewRect)
        {
            DrawTiledBitmapAsync(aBitmap, viewRect, Symbols.B_ORIGIN);
        }

        public void DrawTiledBitmap(BBitmap aBitmap, BRect viewRect)
        {
            DrawTiledBitmap(aBitmap, viewRect, Symbols.B_ORIGIN);
        }

        /// <summary>
        /// Reconstructs an object from an archive message on the native side and returns the
        /// managed wrapper typed as BArchivable, not as BView.
        /// </summary>
        public static Fentato.Support.BArchivable Instantiate(Fentato.App.BMessage archive)
        {
            // A null archive is sent to the native call as IntPtr.Zero instead of throwing, so how
            // an absent archive is handled depends on the native Instantiate.
            var __ret = __Internal.Instantiate(ReferenceEquals(archive, null) ? IntPtr.Zero : archive.__Instance);
            // Passes true and then false to BArchivable.__GetOrCreateInstance; in the matching
            // Private method in this file, those flags mean the new wrapper is recorded in the map
            // and its vtables are not skipped.
            var __result0 = Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
            return __result0;
        }

        #endregion

        public partial class Private
        {
            /// <summary>
            /// The native layout is opaque to the bindings: they only hold pointers to it.
            /// </summary>
            public partial struct __Internal
            {
            }

            /// <summary>
            /// Address of the native object this wrapper stands for; it stays IntPtr.Zero when the
            /// pointer constructor is given null.
            /// </summary>
            public IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Set only by the constructor that copies an __Internal value into memory it allocates
            /// itself; the pointer constructor leaves it false.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Shared by all threads, keyed by native address; the values are weak references, so
            /// an entry does not keep its wrapper alive, and an entry can remain after its target
            /// has been collected.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.BView.Private>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.BView.Private>>();

            internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.Interface.BView.Private managed)
            {
                // Assigning through the indexer replaces any earlier entry for the same address,
                // so the most recently recorded wrapper wins.
                NativeToManagedMap[native] = new global::System.WeakReference<Fentato.Interface.BView.Private>(managed);
            }

            /// <summary>
            /// Returns true only when the address has an entry and the weakly referenced wrapper is
            /// still alive; in every other case it returns false and managed is null.
            /// </summary>
            internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.Interface.BView.Private managed)
            {
                // Needed because the && below short-circuits when the lookup misses, and then
                // TryGetTarget never runs to assign the out parameter.
                managed = null;
                global::System.WeakReference<global::Fentato.Interface.BView.Private> __wr;
                return NativeToManagedMap.TryGetValue(native, out __wr) && __wr.TryGetTarget(out managed);
            }

            /// <summary>
            /// Wraps the pointer without consulting or updating the map and without taking
            /// ownership, so calling it twice on one address gives two distinct wrappers.
            /// </summary>
            internal static global::Fentato.Interface.BView.Private __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new global::Fentato.Interface.BView.Private(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Resolution order is: a zero pointer gives null, a live mapped wrapper is returned as
            /// it is, and otherwise a new wrapper is built.
            /// </summary>
            internal static global::Fentato.Interface.BView.Private __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                global::Fentato.Interface.BView.Private __result;
                // When a mapping hits, saveInstance and skipVTables are ignored, because the
                // cached wrapper is returned as it was first created.
                if (__TryGetNativeToManagedMapping(native, out __result))
                    return __result;
                __result = __CreateInstance(native, skipVTables);
                // Without saveInstance the new wrapper is not remembered, so two calls with
                // saveInstance false on the same address each create a separate object.
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, __result);
                return __result;
            }

            /// <summary>
            /// Takes the struct by value, so the private constructor below copies it into new
            /// unmanaged memory that the wrapper owns.
            /// </summary>
            internal static Private __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new Private(native, skipVTables);
            }

            /// <summary>
            /// Copies the value out to unmanaged memory and returns its address, which becomes
            /// __Instance of the owning wrapper.
            /// </summary>
            private static void* __CopyValue(__Internal native)
            {
                // The allocation is sized to the managed __Internal struct; an empty C# struct
                // still has a size of 1, so this allocates one byte.
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BView.Private.__Internal));
                *(global::Fentato.Interface.BView.Private.__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// Chains to the pointer constructor first so __Instance is already set when ownership
            /// is marked and the mapping is recorded.
            /// </summary>
            private Private(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                // Recording here means a later __GetOrCreateInstance on this copied address
                // returns this wrapper while it is alive.
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Stores the address only; it neither records a mapping nor claims ownership, and
            /// those are left to the caller or the by-value constructor.
            /// </summary>
            protected Private(void* native, bool skipVTables = false)
            {
                // A null pointer returns early and leaves __Instance at IntPtr.Zero instead of
                // storing an empty address.
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }
        }

        #region Virtual table interop

        /// <summary>
        /// Lazily fills the vtable set with a single table address, the first pointer-sized word
        /// read from the native object.
        /// </summary>
        internal override unsafe CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // Reads through __Instance without a zero check, so this getter assumes the
                // wrapper already points at a live native object.
                if (__vtables.IsEmpty)
                    __vtables.Tables = new IntPtr[] { *(IntPtr*) (__Instance.ToPointer()) };
                return __vtables;
            }
            // The setter replaces the whole set; SetupVTables uses it to install what VTableLoader
            // returns.
            set { __vtables = value; }
        }

        /// <summary>
        /// Called from native code when the object is destroyed, and routes to the two-argument
        /// Dispose with both flags true.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            // The hooks all assume __GetInstance finds a wrapper that can be cast to BView; the
            // cast throws if the registered object is of another type.
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.Dispose(true, true);
        }

        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            // The message pointer is wrapped with the arguments false, true, the same parameter
            // order as Private.__GetOrCreateInstance, where false means no map entry is recorded.
            var __marshalarchive = (global::Fentato.App.BMessage) Fentato.App.BMessage.__GetOrCreateInstance((global::System.IntPtr) archive, false, true);
            // The int from the managed Archive override is returned unchanged to the native caller
            // as its status.
            var __ret = __target.Archive(__marshalarchive, deep);
            return __ret;
        }

        /// <summary>
        /// The code and the raw data pointer are passed through untouched; data is not wrapped or
        /// read here.
        /// </summary>
        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint code, global::System.IntPtr data)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __ret = __target.Perform(code, data);
            return __ret;
        }

        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalarchive = (global::Fentato.App.BMessage) Fentato.App.BMessage.__GetOrCreateInstance((global::System.IntPtr) archive, false, true);
            var __ret = __target.AllUnarchived(__marshalarchive);
            return __ret;
        }

        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalarchive = (global::Fentato.App.BMessage) Fentato.App.BMessage.__GetOrCreateInstance((global::System.IntPtr) archive, false, true);
            var __ret = __target.AllArchived(__marshalarchive);
            return __ret;
        }

        private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalmessage = (global::Fentato.App.BMessage) Fentato.App.BMessage.__GetOrCreateInstance((global::System.IntPtr) message, false, true);
            __target.MessageReceived(__marshalmessage);
        }

        private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalhandler = (global::Fentato.App.BHandler) Fentato.App.BHandler.__GetOrCreateInstance((global::System.IntPtr) handler, false, true);
            __target.SetNextHandler(__marshalhandler);
        }

        private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalfilter = (global::Fentato.App.BMessageFilter) Fentato.App.BMessageFilter.__GetOrCreateInstance((global::System.IntPtr) filter, false, true);
            __target.AddFilter(__marshalfilter);
        }

        private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            // The managed bool result is returned directly as the native answer to whether the
            // filter was removed.
            var __marshalfilter = (global::Fentato.App.BMessageFilter) Fentato.App.BMessageFilter.__GetOrCreateInstance((global::System.IntPtr) filter, false, true);
            var __ret = __target.RemoveFilter(__marshalfilter);
            return __ret;
        }

        private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalfilters = (global::Fentato.Support.BList) Fentato.Support.BList.__GetOrCreateInstance((global::System.IntPtr) filters, false, true);
            __target.SetFilterList(__marshalfilters);
        }

        /// <summary>
        /// The property name arrives as a native UTF-8 string and is converted by the
        /// UTF8Marshaller before the managed override runs.
        /// </summary>
        private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int form, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalmessage = (global::Fentato.App.BMessage) Fentato.App.BMessage.__GetOrCreateInstance((global::System.IntPtr) message, false, true);
            var __marshalspecifier = (global::Fentato.App.BMessage) Fentato.App.BMessage.__GetOrCreateInstance((global::System.IntPtr) specifier, false, true);
            var __ret = __target.ResolveSpecifier(__marshalmessage, index, __marshalspecifier, form, property);
            // A null handler from the override becomes IntPtr.Zero for the native caller;
            // otherwise the native address of the returned handler is handed back.
            if(ReferenceEquals(__ret, null))
                return global::System.IntPtr.Zero;
            return __ret.__Instance;
        }

        private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshaldata = (global::Fentato.App.BMessage) Fentato.App.BMessage.__GetOrCreateInstance((global::System.IntPtr) data, false, true);
            var __ret = __target.GetSupportedSuites(__marshaldata);
            return __ret;
        }

        /// <summary>
        /// The notice code is passed as-is, and only the notice pointer is wrapped as a BMessage.
        /// </summary>
        private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalnotice = (global::Fentato.App.BMessage) Fentato.App.BMessage.__GetOrCreateInstance((global::System.IntPtr) notice, false, true);
            __target.SendNotices(what, __marshalnotice);
        }

        private static void _AttachedToWindowDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.AttachedToWindow();
        }

        private static void _AllAttachedDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.AllAttached();
        }

        private static void _DetachedFromWindowDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.DetachedFromWindow();
        }

        private static void _AllDetachedDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.AllDetached();
        }

        /// <summary>
        /// The update rectangle comes in as a pointer and is wrapped with only a second argument of
        /// false before Draw runs; the BPoint arguments of the mouse hooks are handled the same
        /// way.
        /// </summary>
        private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalupdateRect = (global::Fentato.Interface.BRect) Fentato.Interface.BRect.__GetOrCreateInstance((global::System.IntPtr) updateRect, false);
            __target.Draw(__marshalupdateRect);
        }

        private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalwhere = (global::Fentato.Interface.BPoint) Fentato.Interface.BPoint.__GetOrCreateInstance((global::System.IntPtr) where, false);
            __target.MouseDown(__marshalwhere);
        }

        private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalwhere = (global::Fentato.Interface.BPoint) Fentato.Interface.BPoint.__GetOrCreateInstance((global::System.IntPtr) where, false);
            __target.MouseUp(__marshalwhere);
        }

        /// <summary>
        /// Both the location and the drag message are wrapped; the transit code is passed through
        /// unchanged.
        /// </summary>
        private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where, uint code, global::System.IntPtr dragMessage)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalwhere = (global::Fentato.Interface.BPoint) Fentato.Interface.BPoint.__GetOrCreateInstance((global::System.IntPtr) where, false);
            var __marshaldragMessage = (global::Fentato.App.BMessage) Fentato.App.BMessage.__GetOrCreateInstance((global::System.IntPtr) dragMessage, false, true);
            __target.MouseMoved(__marshalwhere, code, __marshaldragMessage);
        }

        private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool active)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.WindowActivated(active);
        }

        /// <summary>
        /// The key bytes are converted from UTF-8 to a string, while numBytes still carries the
        /// count the native side reported.
        /// </summary>
        private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.KeyDown(bytes, numBytes);
        }

        private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.KeyUp(bytes, numBytes);
        }

        private static void _PulseDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.Pulse();
        }

        private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newPosition)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalnewPosition = (global::Fentato.Interface.BPoint) Fentato.Interface.BPoint.__GetOrCreateInstance((global::System.IntPtr) newPosition, false);
            __target.FrameMoved(__marshalnewPosition);
        }

        /// <summary>
        /// Width and height arrive as plain floats and need no marshalling.
        /// </summary>
        private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float newWidth, float newHeight)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.FrameResized(newWidth, newHeight);
        }

        private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr scrollView)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalscrollView = (global::Fentato.Interface.BScrollView) Fentato.Interface.BScrollView.__GetOrCreateInstance((global::System.IntPtr) scrollView, false, true);
            __target.TargetedByScrollView(__marshalscrollView);
        }

        private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalregion = (global::Fentato.Interface.BRegion) Fentato.Interface.BRegion.__GetOrCreateInstance((global::System.IntPtr) region, false, true);
            __target.ConstrainClippingRegion(__marshalregion);
        }

        /// <summary>
        /// The drawing mode arrives already typed as the DrawingMode enum and is passed straight
        /// through.
        /// </summary>
        private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.DrawingMode mode)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.SetDrawingMode(mode);
        }

        private static void _SetPenSizeDelegateHook(global::System.IntPtr __instance, float size)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.SetPenSize(size);
        }

        /// <summary>
        /// The color arrives by value as the raw struct; RgbColor.__CreateInstance(color, false)
        /// builds a managed RgbColor from that value, and the high and low color hooks below do the
        /// same.
        /// </summary>
        private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalcolor = global::Fentato.Interface.RgbColor.__CreateInstance(color, false);
            __target.SetViewColor(__marshalcolor);
        }

        private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalcolor = global::Fentato.Interface.RgbColor.__CreateInstance(color, false);
            __target.SetHighColor(__marshalcolor);
        }

        private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalcolor = global::Fentato.Interface.RgbColor.__CreateInstance(color, false);
            __target.SetLowColor(__marshalcolor);
        }

        /// <summary>
        /// The mask is passed through unchanged alongside the wrapped font, so the override decides
        /// which parts of the font apply.
        /// </summary>
        private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint mask)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalfont = (global::Fentato.Interface.BFont) Fentato.Interface.BFont.__GetOrCreateInstance((global::System.IntPtr) font, false);
            __target.SetFont(__marshalfont, mask);
        }

        private static void _SetFlagsDelegateHook(global::System.IntPtr __instance, uint flags)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.SetFlags(flags);
        }

        private static void _SetResizingModeDelegateHook(global::System.IntPtr __instance, uint mode)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.SetResizingMode(mode);
        }

        private static void _ScrollTo_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalwhere = (global::Fentato.Interface.BPoint) Fentato.Interface.BPoint.__GetOrCreateInstance((global::System.IntPtr) where, false);
            __target.ScrollTo(__marshalwhere);
        }

        private static void _MakeFocusDelegateHook(global::System.IntPtr __instance, bool focus)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.MakeFocus(focus);
        }

        private static void _ShowDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.Show();
        }

        private static void _HideDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.Hide();
        }

        private static void _ResizeToPreferredDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.ResizeToPreferred();
        }

        private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalupdateRect = (global::Fentato.Interface.BRect) Fentato.Interface.BRect.__GetOrCreateInstance((global::System.IntPtr) updateRect, false);
            __target.DrawAfterChildren(__marshalupdateRect);
        }

        /// <summary>
        /// Native code calls this with a pointer to storage for the returned size, and the hook
        /// fills it by copying the BSize struct out of the managed result.
        /// </summary>
        private static void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __ret = __target.MinSize();
            // A null result cannot be written into by-value storage, so this throws
            // ArgumentNullException instead of leaving the return slot unfilled.
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __ret = __target.MaxSize();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __ret = __target.PreferredSize();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        /// <summary>
        /// Works like the size hooks above, but copies a BAlignment struct into the return slot.
        /// </summary>
        private static void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __ret = __target.LayoutAlignment();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BAlignment.__Internal*) @return = *(global::Fentato.Interface.BAlignment.__Internal*) __ret.__Instance;
        }

        /// <summary>
        /// The managed bool is returned directly to native code.
        /// </summary>
        private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __ret = __target.HasHeightForWidth();
            return __ret;
        }

        private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshallayout = (global::Fentato.Interface.BLayout) Fentato.Interface.BLayout.__GetOrCreateInstance((global::System.IntPtr) layout, false);
            __target.SetLayout(__marshallayout);
        }

        private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr __instance, bool descendants)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.LayoutInvalidated(descendants);
        }

        private static void _DoLayoutDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.DoLayout();
        }

        /// <summary>
        /// The point arrives by value and is rebuilt with BPoint.__CreateInstance, while the
        /// tooltip argument is a pointer to a pointer.
        /// </summary>
        private static bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            var __marshalpoint = global::Fentato.Interface.BPoint.__CreateInstance((global::Fentato.Interface.BPoint.__Internal ) point);
            // When _tip is non-zero, it is dereferenced once to get the tooltip address; when it
            // is zero, a zero address is passed to BToolTip.__GetOrCreateInstance.
            var __marshal_tip = (global::Fentato.Interface.BToolTip) Fentato.Interface.BToolTip.__GetOrCreateInstance((global::System.IntPtr) (_tip == IntPtr.Zero ? null : *(void**) _tip), false);
            var __ret = __target.GetToolTipAt(__marshalpoint, __marshal_tip);
            return __ret;
        }

        private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BView) Fentato.Interface.BView.__GetInstance(__instance);
            __target.LayoutChanged();
        }

        /// <summary>
        /// Loads vtables only when the current set is transient; otherwise the existing tables are
        /// kept as they are.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            // Reading __VTables here runs the lazy getter first, so the native vtable pointer is
            // read before the transient check is made.
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }
        #endregion
    }
}
