/*
 * Wraps a native BScrollView object from the "be" library so managed code can create, query and
 * subclass it. Constructors that build a new object allocate a 320-byte native block, record the
 * pointer in BArchivable's native-to-managed map, run a native constructor and then install a
 * vtable. The map is how the static hook methods find the managed object again when native code
 * calls back. VTableLoader clones the native vtable once, patches chosen slots with thunks to
 * those hooks, and shares the result across instances, so overrides in managed subclasses run when
 * native code dispatches. Dispose reverses the setup: it unregisters the pointer, puts the native
 * table back, runs the native destructor and frees memory it owns.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Fentato.App;
using Fentato.Support;
using CppSharp.Runtime;
using Fentato.Interface.Delegates;
using Fentato.App.Delegates;

namespace Fentato.Interface
{
    public unsafe partial class BScrollView : BView, IDisposable
    {
        /// <summary>
        /// Mirrors the native object's memory layout field by field. Sequential layout with a fixed
        /// Size of 320 makes the struct exactly as large as the blocks that the constructors and
        /// __CopyValue allocate. Reordering, resizing or removing a field shifts every later
        /// offset, so the native library would read and write the wrong bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 320)]
        public struct __Internal
        {
            /// <summary>
            /// First word of the object, which holds the vtable pointer. SetupVTables and Dispose
            /// both overwrite this word through __Instance + 0 to switch between the managed and
            /// native tables.
            /// </summary>
            internal IntPtr vptr_BArchivable;

            internal int fArchivingToken;

            internal uint _reserved;

            internal int fToken;

            internal IntPtr fName;

            internal IntPtr fLooper;

            internal IntPtr fNextHandler;

            internal IntPtr fFilters;

            internal IntPtr fObserverList;

            /// <summary>
            /// Fixed buffer of three uints (12 bytes) stored inline, so the fields after it keep
            /// the offsets the native layout expects.
            /// </summary>
            internal fixed uint _reserved1[3];

            internal int _unused_int1;

            internal uint fFlags;

            /// <summary>
            /// Embedded by value rather than as a pointer, so the size of BPoint.__Internal
            /// directly moves the offset of every field that follows.
            /// </summary>
            internal global::Fentato.Interface.BPoint.__Internal fParentOffset;

            internal IntPtr fOwner;

            internal IntPtr fParent;

            internal IntPtr fNextSibling;

            internal IntPtr fPreviousSibling;

            internal IntPtr fFirstChild;

            internal short fShowLevel;

            internal byte fTopLevelView;

            internal byte fNoISInteraction;

            internal IntPtr fCurrentPicture;

            internal IntPtr fCommArray;

            internal IntPtr fVerScroller;

            internal IntPtr fHorScroller;

            internal byte fIsPrinting;

            internal byte fAttached;

            internal byte _unused_bool1;

            internal byte _unused_bool2;

            internal IntPtr fState;

            /// <summary>
            /// BRect stored inline by value; like the point above, its full size counts toward the
            /// 320 bytes.
            /// </summary>
            internal global::Fentato.Interface.BRect.__Internal fBounds;

            internal IntPtr fShelf;

            internal uint fEventMask;

            internal uint fEventOptions;

            internal uint fMouseEventOptions;

            internal IntPtr fLayoutData;

            internal IntPtr fToolTip;

            /// <summary>
            /// Six inline uints (24 bytes) that keep the fields from fTarget onward at their native
            /// offsets.
            /// </summary>
            internal fixed uint _reserved2[6];

            internal IntPtr fTarget;

            internal IntPtr fHorizontalScrollBar;

            internal IntPtr fVerticalScrollBar;

            /// <summary>
            /// Declared with the same enum type that the constructors and Border() pass across the
            /// boundary, so its size must match the native enum's size for the layout to line up.
            /// </summary>
            internal global::Fentato.Interface.BorderStyle fBorder;

            internal ushort fPreviousWidth;

            internal ushort fPreviousHeight;

            /// <summary>
            /// A single byte followed by a uint: sequential layout aligns fBorders to a four-byte
            /// boundary, so padding bytes sit between these two fields.
            /// </summary>
            internal byte fHighlighted;

            internal uint fBorders;

            /// <summary>
            /// Trailing two-uint buffer; together with the explicit Size it fills the struct out to
            /// 320 bytes.
            /// </summary>
            internal fixed uint _reserved3[2];

            /// <summary>
            /// Binds the native constructor that takes a name, target view, resizing mode, flags,
            /// two scroll-bar switches and a border style. It builds the object in place in memory
            /// the caller has already allocated at __Instance, and UTF8Marshaller converts the
            /// managed name string to UTF-8 for the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN11BScrollViewC2EPKcP5BViewjjbb12border_style", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern void ctor(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string name, IntPtr target, uint resizingMode, uint flags, bool horizontal, bool vertical, global::Fentato.Interface.BorderStyle border);

            /// <summary>
            /// Overload of the native constructor without a resizing-mode argument; the public
            /// constructor with the same parameter list calls it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN11BScrollViewC2EPKcP5BViewjbb12border_style", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern void ctor(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string name, IntPtr target, uint flags, bool horizontal, bool vertical, global::Fentato.Interface.BorderStyle border);

            /// <summary>
            /// Native constructor that rebuilds the object from an archive message. A null managed
            /// archive arrives here as IntPtr.Zero.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN11BScrollViewC2EP8BMessage", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern void ctor(IntPtr __instance, IntPtr archive);

            /// <summary>
            /// Static native factory that returns a pointer to a newly built object, or whatever
            /// the native side returns, for the given archive.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN11BScrollView11InstantiateEP8BMessage", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern IntPtr Instantiate(IntPtr archive);

            /// <summary>
            /// Returns a raw pointer to the scroll bar for the given orientation; the public
            /// ScrollBar method wraps it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZNK11BScrollView9ScrollBarE11orientation", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern IntPtr ScrollBar(IntPtr __instance, Orientation direction);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZNK11BScrollView6BorderEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern global::Fentato.Interface.BorderStyle Border(IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN11BScrollView10SetBordersEj", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern void SetBorders(IntPtr __instance, uint borders);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZNK11BScrollView7BordersEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern uint Borders(IntPtr __instance);

            /// <summary>
            /// The native function returns a one-byte bool, so the I1 return marshalling reads
            /// exactly one byte instead of a four-byte integer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZNK11BScrollView19IsBorderHighlightedEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsBorderHighlighted(IntPtr __instance);

            /// <summary>
            /// Takes the target as a raw view pointer; the public SetTarget passes IntPtr.Zero for
            /// a null view.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZN11BScrollView9SetTargetEP5BView", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern void SetTarget(IntPtr __instance, IntPtr target);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", EntryPoint = "_ZNK11BScrollView6TargetEv", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            internal static extern IntPtr Target(IntPtr __instance);
        }

        /// <summary>
        /// Wraps an existing native pointer without looking in the map and without taking
        /// ownership, because this path never sets __ownsNativeInstance. A zero pointer yields null
        /// instead of a wrapper around nothing.
        /// </summary>
        internal static new BScrollView __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new BScrollView((void*) native, skipVTables);
        }

        /// <summary>
        /// Returns the managed object already registered for this pointer if there is one, so the
        /// same native object keeps one identity in managed code. Otherwise it creates a wrapper
        /// and, only when saveInstance is true, records it in the map. An unsaved wrapper is not
        /// found by later lookups, and the hooks cannot reach it.
        /// </summary>
        internal static new BScrollView __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            BArchivable __result0;
            // The cast assumes whatever is registered at this address is a BScrollView; a
            // different registered type would throw InvalidCastException here.
            if (BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                return (BScrollView) __result0;
            var __result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                BArchivable.__RecordNativeToManagedMapping(native, __result);
            return __result;
        }

        /// <summary>
        /// Used by every hook to turn the native this-pointer back into its managed object. It only
        /// consults the map, so a pointer that was never registered or was already removed by
        /// Dispose makes the hook throw instead of running the managed method.
        /// </summary>
        internal static new BScrollView __GetInstance(IntPtr native)
        {
            BArchivable managed;
            if(!BArchivable.__TryGetNativeToManagedMapping((IntPtr)native, out managed))
                throw new global::System.Exception("No managed instance was found");

            var obj = (BScrollView) managed;
            // Owned objects get SetupVTables with its default argument; the override below only
            // replaces the tables when the current ones are transient, so objects that already
            // have tables installed are left as they are.
            if (obj.__ownsNativeInstance)
                obj.SetupVTables();
            return obj;
        }

        /// <summary>
        /// Builds a wrapper from a struct value by going through the private copying constructor,
        /// so the result owns a separate native copy.
        /// </summary>
        internal static BScrollView __CreateInstance(BScrollView.__Internal native, bool skipVTables = false)
        {
            return new BScrollView(native, skipVTables);
        }

        /// <summary>
        /// Copies all 320 bytes of the struct, including its vtable pointer, into a new unmanaged
        /// block. The block belongs to the caller and is freed through Marshal.FreeHGlobal in
        /// Dispose.
        /// </summary>
        private static void* __CopyValue(BScrollView.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(320);
            *(BScrollView.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Wraps the copy made by __CopyValue, then marks it as owned and registers it so that
        /// hooks and Dispose treat it like an object built by a public constructor.
        /// </summary>
        private BScrollView(BScrollView.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Shared by every constructor: hands the pointer to BView, then installs the
        /// destructor-only table unless skipVTables is set. Public constructors pass null here
        /// because the native block does not exist yet, so they return early and do their own setup
        /// afterward.
        /// </summary>
        protected BScrollView(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Allocates, registers and constructs the native object, in that order. Registration
        /// happens before the native constructor runs, so if native construction calls a virtual
        /// method that reaches a hook, __GetInstance can already find this object.
        /// </summary>
        public BScrollView(string name, BView target, uint resizingMode, uint flags = (uint) 0, bool horizontal = false, bool vertical = false, BorderStyle border = BorderStyle.FancyBorder)
            : this((void*) null, false)
        {
            // Size must match the struct's declared 320 bytes, since the native constructor writes
            // the whole object into this block.
            __Instance = Marshal.AllocHGlobal(320);
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // A null target becomes IntPtr.Zero, so the native constructor receives a null view
            // pointer.
            var __arg1 = ReferenceEquals(target, null) ? IntPtr.Zero : target.__Instance;
            global::Fentato.Interface.BScrollView.__Internal.ctor(__Instance, name, __arg1, resizingMode, flags, horizontal, vertical, border);
            // The argument is true only when the runtime type is exactly BScrollView, which
            // installs the destructor-only table and leaves every other slot native. A subclass,
            // say one named MyScroll, gets false and therefore the full patched table, so a native
            // Draw dispatch reaches MyScroll.Draw.
            SetupVTables((GetType().FullName == "Fentato.Interface.BScrollView"));
        }

        /// <summary>
        /// Same sequence as the constructor above, but it calls the native overload that has no
        /// resizing-mode argument.
        /// </summary>
        public BScrollView(string name, BView target, uint flags, bool horizontal, bool vertical, BorderStyle border = BorderStyle.FancyBorder)
            : this((void*) null, false)
        {
            __Instance = Marshal.AllocHGlobal(320);
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg1 = ReferenceEquals(target, null) ? IntPtr.Zero : target.__Instance;
            global::Fentato.Interface.BScrollView.__Internal.ctor(__Instance, name, __arg1, flags, horizontal, vertical, border);
            SetupVTables((GetType().FullName == "Fentato.Interface.BScrollView"));
        }

        /// <summary>
        /// Rebuilds the object from an archive, following the same allocate, register, construct
        /// and install-vtable order as the other public constructors.
        /// </summary>
        public unsafe BScrollView(global::Fentato.App.BMessage archive)
            : this((void*) null, false)
        {
            __Instance = Marshal.AllocHGlobal(320);
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = ReferenceEquals(archive, null) ? IntPtr.Zero : archive.__Instance;
            global::Fentato.Interface.BScrollView.__Internal.ctor(__Instance, __arg0);
            SetupVTables((GetType().FullName == "Fentato.Interface.BScrollView"));
        }

        /// <summary>
        /// Delegates to the full constructor with 4626u as the resizing mode and the defaults for
        /// the rest: flags 0, no horizontal or vertical bar, and FancyBorder.
        /// </summary>
        public BScrollView(string name, BView target) : this(name, target, 4626u) { }

        /// <summary>
        /// Runs the native destructor only for owned objects; a wrapper around memory owned
        /// elsewhere just drops its map entry and vtable state.
        /// </summary>
        ~BScrollView()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Tears down in a fixed order: unregister, restore the native vtable, optionally run the
        /// native destructor, free owned memory, and clear the pointer. Native code can invoke this
        /// through the destructor hook, and managed code through the finalizer.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            // A zero pointer means teardown already happened, so a second call, such as the
            // finalizer after an explicit dispose, does nothing.
            if (__Instance == IntPtr.Zero)
                return;
            IntPtr __ptr = (IntPtr)__Instance;
            WeakReference<BArchivable> __objPtr;
            // Removing the entry first means any callback arriving later for this address makes
            // __GetInstance throw rather than reach a half-destroyed object.
            var oldTable = BArchivable.NativeToManagedMap.TryRemove(__ptr, out __objPtr);
            *(void**)(__Instance + 0) = __VTables.Tables[0].ToPointer();
            // Slot 0 of table 0 is fetched from the restored native table as a plain delegate
            // taking the instance pointer and invoked as the destructor.
            if (callNativeDtor)
            {
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0).Invoke(__Instance);
            }

            // Only blocks this class allocated, through a public constructor or __CopyValue, are
            // freed; wrappers made by __CreateInstance(IntPtr) leave their memory alone.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal((IntPtr)__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Forwards to BView. It is overridden here so that the Archive hook, which native dispatch
        /// reaches through the patched table, calls a virtual method a subclass can override; the
        /// other forwarding overrides below serve the same purpose for their hooks.
        /// </summary>
        public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
        {
            return base.Archive(archive, deep: deep);
        }

        public override int AllUnarchived(global::Fentato.App.BMessage archive)
        {
            return base.AllUnarchived(archive);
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

        /// <summary>
        /// Reached from native drawing through the Draw hook; a subclass override that skips the
        /// base call replaces the native drawing of this view.
        /// </summary>
        public override void Draw(BRect updateRect)
        {
            base.Draw(updateRect);
        }

        public override void FrameMoved(BPoint newPosition)
        {
            base.FrameMoved(newPosition);
        }

        public override void FrameResized(float newWidth, float newHeight)
        {
            base.FrameResized(newWidth, newHeight);
        }

        public override void MessageReceived(global::Fentato.App.BMessage message)
        {
            base.MessageReceived(message);
        }

        public override void MouseDown(BPoint where)
        {
            base.MouseDown(where);
        }

        public override void MouseMoved(BPoint where, uint code, global::Fentato.App.BMessage dragMessage)
        {
            base.MouseMoved(where, code, dragMessage);
        }

        public override void MouseUp(BPoint where)
        {
            base.MouseUp(where);
        }

        public override void WindowActivated(bool active)
        {
            base.WindowActivated(active);
        }

        /// <summary>
        /// Values pass by reference, so when native code calls through the hook the writes land
        /// directly in the caller's native float variables.
        /// </summary>
        public override void GetPreferredSize(ref float _width, ref float _height)
        {
            base.GetPreferredSize(_width: ref _width, _height: ref _height);
        }

        public override void ResizeToPreferred()
        {
            base.ResizeToPreferred();
        }

        public override void MakeFocus(bool focus = true)
        {
            base.MakeFocus(focus: focus);
        }

        public override BSize MinSize()
        {
            return base.MinSize();
        }

        public override BSize MaxSize()
        {
            return base.MaxSize();
        }

        public override BSize PreferredSize()
        {
            return base.PreferredSize();
        }

        /// <summary>
        /// Wraps the returned pointer through BScrollBar.__GetOrCreateInstance with saveInstance
        /// set, so asking again for the same native bar returns the wrapper already registered for
        /// it.
        /// </summary>
        public BScrollBar ScrollBar(Orientation direction)
        {
            var __ret = __Internal.ScrollBar(__Instance, direction);
            var __result0 = BScrollBar.__GetOrCreateInstance(__ret, saveInstance: true);
            return __result0;
        }

        /// <summary>
        /// Dispatches through slot 64 of the captured native table rather than through a direct
        /// import. That table is read before the managed table is installed, so this reaches the
        /// native implementation. When native code calls slot 64 on a subclass, the thunk runs
        /// _SetBorderDelegateHook, which calls this virtual method; an override that calls base
        /// therefore ends in native code instead of looping.
        /// </summary>
        public virtual void SetBorder(BorderStyle border)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_border_style>(0, 64, 0);
            __slot(__Instance, border);
        }

        public BorderStyle Border()
        {
            var __ret = __Internal.Border(__Instance);
            return __ret;
        }

        /// <summary>
        /// The value is passed through unchanged as a uint; this wrapper does no checking or
        /// combining of its bits.
        /// </summary>
        public void SetBorders(uint borders)
        {
            __Internal.SetBorders(__Instance, borders);
        }

        public uint Borders()
        {
            var __ret = __Internal.Borders(__Instance);
            return __ret;
        }

        /// <summary>
        /// Uses slot 65 of the native table in the same way SetBorder uses slot 64, and returns the
        /// native int result unchanged.
        /// </summary>
        public virtual int SetBorderHighlighted(bool highlight)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Func_int___IntPtr_bool>(0, 65, 0);
            var __ret = __slot(__Instance, highlight);
            return __ret;
        }

        public bool IsBorderHighlighted()
        {
            var __ret = __Internal.IsBorderHighlighted(__Instance);
            return __ret;
        }

        /// <summary>
        /// Passes IntPtr.Zero for a null view. The managed wrapper is not retained here; only its
        /// native pointer is handed over.
        /// </summary>
        public void SetTarget(BView target)
        {
            var __arg0 = ReferenceEquals(target, null) ? IntPtr.Zero : target.__Instance;
            __Internal.SetTarget(__Instance, __arg0);
        }

        /// <summary>
        /// Looks up or creates the managed view for the returned pointer with saveInstance set, so
        /// repeated calls return the same wrapper once it is registered.
        /// </summary>
        public BView Target()
        {
            var __ret = __Internal.Target(__Instance);
            var __result0 = BView.__GetOrCreateInstance(__ret, saveInstance: true);
            return __result0;
        }

        public override BHandler ResolveSpecifier(global::Fentato.App.BMessage message, int index, global::Fentato.App.BMessage specifier, int what, string property)
        {
            return base.ResolveSpecifier(message, index, specifier, what, property);
        }

        public override int GetSupportedSuites(global::Fentato.App.BMessage message)
        {
            return base.GetSupportedSuites(message);
        }

        /// <summary>
        /// Forwarded as is; d and arg are passed to the base implementation without interpretation.
        /// </summary>
        public override int Perform(uint d, IntPtr arg)
        {
            return base.Perform(d, arg);
        }

        protected override void LayoutInvalidated(bool descendants = false)
        {
            base.LayoutInvalidated(descendants: descendants);
        }

        public override void DoLayout()
        {
            base.DoLayout();
        }

        /// <summary>
        /// Every conversion builds a new native scroll view from the message through the archive
        /// constructor, so each assignment from a BMessage allocates a separate owned object.
        /// </summary>
        public static implicit operator BScrollView(BMessage archive)
        {
            return new BScrollView(archive);
        }

        /// <summary>
        /// Hides the inherited Instantiate. The native factory result is wrapped as a BArchivable
        /// and registered, so callers must cast it to use it as a scroll view.
        /// </summary>
        public new static BArchivable Instantiate(BMessage archive)
        {
            var __ret = global::Fentato.Interface.BScrollView.__Internal.Instantiate(ReferenceEquals(archive, null) ? IntPtr.Zero : archive.__Instance);
            var __result0 = BArchivable.__GetOrCreateInstance(__ret, saveInstance: true);
            return __result0;
        }

        #region Virtual table interop

        /// <summary>
        /// Static delegate fields keep the hook delegates reachable for the life of the process;
        /// the function pointers made from them stay valid only while the delegates are not
        /// collected.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Reached when native code runs the destructor slot on a patched object; it finds the
        /// managed wrapper and performs full teardown, including the native destructor call through
        /// the restored native table.
        /// </summary>
        private static void _dtorDelegateHook(IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.Dispose(disposing: true, callNativeDtor: true);
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        /// <summary>
        /// Wraps the archive pointer with skipVTables set, so a message coming in from native code
        /// is not given a managed vtable of its own, then returns the managed Archive result to the
        /// native caller.
        /// </summary>
        private static int _ArchiveDelegateHook(IntPtr __instance, IntPtr archive, bool deep)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, skipVTables: true);
            return __target.Archive(__arg0, deep: deep);
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        /// <summary>
        /// Passes the raw arg pointer straight through; only the instance pointer is translated
        /// into a managed object.
        /// </summary>
        private static int _PerformDelegateHook(IntPtr __instance, uint d, IntPtr arg)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            return __target.Perform(d, arg: arg);
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        private static int _AllUnarchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, skipVTables: true);
            return __target.AllUnarchived(__arg0);
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        private static int _AllArchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, skipVTables: true);
            return __target.AllArchived(__arg0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;

        /// <summary>
        /// Each hook follows this pattern: map the native this-pointer to its managed object, wrap
        /// pointer arguments as managed objects, and call the virtual method.
        /// </summary>
        private static void _MessageReceivedDelegateHook(IntPtr __instance, IntPtr message)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, skipVTables: true);
            __target.MessageReceived(__arg0);
        }

        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;

        private static void _SetNextHandlerDelegateHook(IntPtr __instance, IntPtr handler)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, skipVTables: true);
            __target.SetNextHandler(__arg0);
        }

        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;

        private static void _AddFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, skipVTables: true);
            __target.AddFilter(__arg0);
        }

        private static global::Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;

        /// <summary>
        /// The managed bool result is handed back across the boundary as the delegate's return
        /// value.
        /// </summary>
        private static bool _RemoveFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, skipVTables: true);
            return __target.RemoveFilter(__arg0);
        }

        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;

        private static void _SetFilterListDelegateHook(IntPtr __instance, IntPtr filters)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.Support.BList.__GetOrCreateInstance(filters, skipVTables: true);
            __target.SetFilterList(__arg0);
        }

        private static global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;

        /// <summary>
        /// Both message pointers are wrapped without vtables, and the property string arrives
        /// already decoded from UTF-8 by the marshaller.
        /// </summary>
        private static IntPtr _ResolveSpecifierDelegateHook(IntPtr __instance, IntPtr message, int index, IntPtr specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string property)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, skipVTables: true);
            var __arg2 = global::Fentato.App.BMessage.__GetOrCreateInstance(specifier, skipVTables: true);
            var __ret = __target.ResolveSpecifier(__arg0, index: index, __arg2, what: what, property: property);
            // Converts the managed handler back into its native pointer; a null result becomes
            // IntPtr.Zero for the native caller.
            return ReferenceEquals(__ret, null) ? IntPtr.Zero : __ret.__Instance;
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;

        private static int _GetSupportedSuitesDelegateHook(IntPtr __instance, IntPtr message)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, skipVTables: true);
            return __target.GetSupportedSuites(__arg0);
        }

        private static global::Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;

        /// <summary>
        /// The what code is passed through unchanged; only the notice pointer is wrapped.
        /// </summary>
        private static void _SendNoticesDelegateHook(IntPtr __instance, uint what, IntPtr notice)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg1 = global::Fentato.App.BMessage.__GetOrCreateInstance(notice, skipVTables: true);
            __target.SendNotices(what, __arg1);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _AttachedToWindowDelegateInstance;

        private static void _AttachedToWindowDelegateHook(IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.AttachedToWindow();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _AllAttachedDelegateInstance;

        private static void _AllAttachedDelegateHook(IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.AllAttached();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _DetachedFromWindowDelegateInstance;

        private static void _DetachedFromWindowDelegateHook(IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.DetachedFromWindow();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _AllDetachedDelegateInstance;

        private static void _AllDetachedDelegateHook(IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.AllDetached();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawDelegateInstance;

        /// <summary>
        /// The rectangle arrives as a pointer and is wrapped through BRect.__GetOrCreateInstance
        /// before being handed to Draw.
        /// </summary>
        private static void _DrawDelegateHook(IntPtr __instance, IntPtr updateRect)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect);
            __target.Draw(__arg0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseDownDelegateInstance;

        private static void _MouseDownDelegateHook(IntPtr __instance, IntPtr where)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where);
            __target.MouseDown(__arg0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseUpDelegateInstance;

        private static void _MouseUpDelegateHook(IntPtr __instance, IntPtr where)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where);
            __target.MouseUp(__arg0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;

        /// <summary>
        /// Wraps the position and drag message separately; the transit code travels as a plain
        /// uint.
        /// </summary>
        private static void _MouseMovedDelegateHook(IntPtr __instance, IntPtr where, uint code, IntPtr dragMessage)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where);
            var __arg2 = global::Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, skipVTables: true);
            __target.MouseMoved(__arg0, code, dragMessage: __arg2);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;

        private static void _WindowActivatedDelegateHook(IntPtr __instance, bool active)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.WindowActivated(active);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;

        /// <summary>
        /// The key bytes are marshalled from UTF-8 into a managed string, and numBytes is forwarded
        /// alongside it unchanged.
        /// </summary>
        private static void _KeyDownDelegateHook(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.KeyDown(bytes, numBytes: numBytes);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;

        private static void _KeyUpDelegateHook(IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.KeyUp(bytes, numBytes: numBytes);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _PulseDelegateInstance;

        private static void _PulseDelegateHook(IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.Pulse();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;

        private static void _FrameMovedDelegateHook(IntPtr __instance, IntPtr newPosition)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition);
            __target.FrameMoved(__arg0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;

        private static void _FrameResizedDelegateHook(IntPtr __instance, float newWidth, float newHeight)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.FrameResized(newWidth, newHeight);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;

        /// <summary>
        /// The scroll-view argument is wrapped through this class's own __GetOrCreateInstance with
        /// skipVTables set, so a pointer already in the map returns its registered wrapper.
        /// </summary>
        private static void _TargetedByScrollViewDelegateHook(IntPtr __instance, IntPtr scrollView)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, skipVTables: true);
            __target.TargetedByScrollView(__arg0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;

        private static void _ConstrainClippingRegionDelegateHook(IntPtr __instance, IntPtr region)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.Interface.BRegion.__GetOrCreateInstance(region, skipVTables: true);
            __target.ConstrainClippingRegion(__arg0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;

        private static void _SetDrawingModeDelegateHook(IntPtr __instance, global::Fentato.Interface.DrawingMode mode)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.SetDrawingMode(mode);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;

        private static void _SetPenSizeDelegateHook(IntPtr __instance, float size)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.SetPenSize(size);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetViewColorDelegateInstance;

        /// <summary>
        /// The color comes by value as its raw struct and is turned into a managed RgbColor wrapper
        /// before the call.
        /// </summary>
        private static void _SetViewColorDelegateHook(IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __marshal_color = global::Fentato.Interface.RgbColor.__CreateInstance(color);
            __target.SetViewColor(__marshal_color);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetHighColorDelegateInstance;

        private static void _SetHighColorDelegateHook(IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __marshal_color = global::Fentato.Interface.RgbColor.__CreateInstance(color);
            __target.SetHighColor(__marshal_color);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetLowColorDelegateInstance;

        private static void _SetLowColorDelegateHook(IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __marshal_color = global::Fentato.Interface.RgbColor.__CreateInstance(color);
            __target.SetLowColor(__marshal_color);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint _SetFontDelegateInstance;

        /// <summary>
        /// The font pointer is wrapped through BFont.__GetOrCreateInstance; the mask is forwarded
        /// as given.
        /// </summary>
        private static void _SetFontDelegateHook(IntPtr __instance, IntPtr font, uint mask)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.Interface.BFont.__GetOrCreateInstance(font);
            __target.SetFont(__arg0, mask: mask);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetFlagsDelegateInstance;

        private static void _SetFlagsDelegateHook(IntPtr __instance, uint flags)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.SetFlags(flags);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetResizingModeDelegateInstance;

        private static void _SetResizingModeDelegateHook(IntPtr __instance, uint mode)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.SetResizingMode(mode);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ScrollTo_1DelegateInstance;

        private static void _ScrollTo_1DelegateHook(IntPtr __instance, IntPtr where)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where);
            __target.ScrollTo(__arg0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _MakeFocusDelegateInstance;

        private static void _MakeFocusDelegateHook(IntPtr __instance, bool focus)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.MakeFocus(focus);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _ShowDelegateInstance;

        private static void _ShowDelegateHook(IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.Show();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _HideDelegateInstance;

        private static void _HideDelegateHook(IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.Hide();
        }

        /// <summary>
        /// Its hook method is declared further down, next to the GetHeightForWidth hook, because
        /// both take raw float pointers.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;

        private static void _ResizeToPreferredDelegateHook(IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.ResizeToPreferred();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;

        private static void _DrawAfterChildrenDelegateHook(IntPtr __instance, IntPtr updateRect)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect);
            __target.DrawAfterChildren(__arg0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MinSizeDelegateInstance;

        /// <summary>
        /// Native callers of a by-value BSize return pass a result buffer as the first argument,
        /// before the this-pointer; the hook fills that buffer.
        /// </summary>
        private static void _MinSizeDelegateHook(IntPtr @return, IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __ret = __target.MinSize();
            // A null managed result would leave nothing to copy into the native return buffer, so
            // it throws instead. Otherwise the bytes of the wrapper's native BSize are copied into
            // @return.
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MaxSizeDelegateInstance;

        private static void _MaxSizeDelegateHook(IntPtr @return, IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __ret = __target.MaxSize();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;

        private static void _PreferredSizeDelegateHook(IntPtr @return, IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __ret = __target.PreferredSize();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;

        /// <summary>
        /// Same by-value return scheme as MinSize, but it copies a BAlignment struct.
        /// </summary>
        private static void _LayoutAlignmentDelegateHook(IntPtr @return, IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __ret = __target.LayoutAlignment();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BAlignment.__Internal*) @return = *(global::Fentato.Interface.BAlignment.__Internal*) __ret.__Instance;
        }

        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr _HasHeightForWidthDelegateInstance;

        private static bool _HasHeightForWidthDelegateHook(IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            return __target.HasHeightForWidth();
        }

        /// <summary>
        /// Like GetPreferredSize, its hook is declared further down because it takes raw float
        /// pointers.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;

        private static void _SetLayoutDelegateHook(IntPtr __instance, IntPtr layout)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            var __arg0 = global::Fentato.Interface.BLayout.__GetOrCreateInstance(layout);
            __target.SetLayout(__arg0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;

        private static void _LayoutInvalidatedDelegateHook(IntPtr __instance, bool descendants)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.LayoutInvalidated(descendants: descendants);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _DoLayoutDelegateInstance;

        private static void _DoLayoutDelegateHook(IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.DoLayout();
        }

        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;

        /// <summary>
        /// The point arrives by value as its raw struct and is rebuilt with
        /// BPoint.__CreateInstance.
        /// </summary>
        private static bool _GetToolTipAtDelegateHook(IntPtr __instance, global::Fentato.Interface.BPoint.__Internal point, IntPtr _tip)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            // _tip points to a location holding a tooltip pointer; a non-null _tip is dereferenced
            // once to get that pointer, and a null one yields IntPtr.Zero before wrapping.
            var __marshal__tip = global::Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == IntPtr.Zero ? IntPtr.Zero : new IntPtr((void*) *(IntPtr*) _tip));
            return __target.GetToolTipAt(global::Fentato.Interface.BPoint.__CreateInstance(point), __marshal__tip);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _LayoutChangedDelegateInstance;

        private static void _LayoutChangedDelegateHook(IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.LayoutChanged();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_border_style _SetBorderDelegateInstance;

        /// <summary>
        /// Reaches the managed SetBorder, whose base implementation calls the native slot directly,
        /// so native-to-managed-to-native flow ends after one round.
        /// </summary>
        private static void _SetBorderDelegateHook(IntPtr __instance, global::Fentato.Interface.BorderStyle border)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            __target.SetBorder(border);
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr_bool _SetBorderHighlightedDelegateInstance;

        private static int _SetBorderHighlightedDelegateHook(IntPtr __instance, bool highlight)
        {
            var __target = (global::Fentato.Interface.BScrollView) __GetInstance((IntPtr)__instance);
            return __target.SetBorderHighlighted(highlight);
        }

        /// <summary>
        /// Lazily fills an empty table set with whatever pointer is currently in the object's first
        /// word. An object that never went through SetupVTables then dispatches through its own
        /// current table.
        /// </summary>
        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new IntPtr[] { *(IntPtr*) (__Instance + 0) };
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Builds tables only while the current ones are transient, so calling this again on an
        /// object whose tables are already installed does nothing.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Dereferences the native float pointers into refs, so values an override writes go
        /// straight into the native caller's variables; a null pointer here would fault on access.
        /// </summary>
        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BScrollView.__GetInstance(__instance);
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        /// <summary>
        /// Same pointer-to-ref bridging for the three outputs; width is passed by value.
        /// </summary>
        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BScrollView.__GetInstance(__instance);
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// Builds the patched vtables once per process and installs them into each object. All
        /// instances share the same cloned tables, and their memory stays alive through
        /// SafeHandles.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Volatile so that a thread reading true here also sees the tables written before the
            /// flag was set under the lock.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// One entry, because this class patches a single table, table 0.
            /// </summary>
            private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];

            /// <summary>
            /// Copy of the native table in which only the destructor slot is replaced; exact
            /// BScrollView instances get this one.
            /// </summary>
            private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];

            /// <summary>
            /// One function pointer per hook, 57 in all, filled in the same order as the delegates
            /// are attached.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[57];

            /// <summary>
            /// Single instance returned to every object, so all of them share its Tables and
            /// Methods arrays.
            /// </summary>
            private static CppSharp.Runtime.VTables VTables = new CppSharp.Runtime.VTables();

            /// <summary>
            /// Owns the unmanaged memory of the cloned tables; entries are only ever added, so the
            /// tables outlive every object that points at them.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Runs once before the first use of the loader. It binds each hook to its static field
            /// and converts each into a native-callable function pointer.
            /// </summary>
            static VTableLoader()
            {
                // The fields start out null, so each += leaves the field holding just its one
                // hook.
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
                _SetBorderDelegateInstance += _SetBorderDelegateHook;
                _SetBorderHighlightedDelegateInstance += _SetBorderHighlightedDelegateHook;
                // Each pointer remains valid only as long as its delegate field keeps the delegate
                // alive; the index here is the Thunks index used when patching slots.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(_MessageReceivedDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(_SetNextHandlerDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(_AddFilterDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(_RemoveFilterDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(_SetFilterListDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate(_ResolveSpecifierDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate(_GetSupportedSuitesDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate(_SendNoticesDelegateInstance);
                Thunks[13] = Marshal.GetFunctionPointerForDelegate(_AttachedToWindowDelegateInstance);
                Thunks[14] = Marshal.GetFunctionPointerForDelegate(_AllAttachedDelegateInstance);
                Thunks[15] = Marshal.GetFunctionPointerForDelegate(_DetachedFromWindowDelegateInstance);
                Thunks[16] = Marshal.GetFunctionPointerForDelegate(_AllDetachedDelegateInstance);
                Thunks[17] = Marshal.GetFunctionPointerForDelegate(_DrawDelegateInstance);
                Thunks[18] = Marshal.GetFunctionPointerForDelegate(_MouseDownDelegateInstance);
                Thunks[19] = Marshal.GetFunctionPointerForDelegate(_MouseUpDelegateInstance);
                Thunks[20] = Marshal.GetFunctionPointerForDelegate(_MouseMovedDelegateInstance);
                Thunks[21] = Marshal.GetFunctionPointerForDelegate(_WindowActivatedDelegateInstance);
                Thunks[22] = Marshal.GetFunctionPointerForDelegate(_KeyDownDelegateInstance);
                Thunks[23] = Marshal.GetFunctionPointerForDelegate(_KeyUpDelegateInstance);
                Thunks[24] = Marshal.GetFunctionPointerForDelegate(_PulseDelegateInstance);
                Thunks[25] = Marshal.GetFunctionPointerForDelegate(_FrameMovedDelegateInstance);
                Thunks[26] = Marshal.GetFunctionPointerForDelegate(_FrameResizedDelegateInstance);
                Thunks[27] = Marshal.GetFunctionPointerForDelegate(_TargetedByScrollViewDelegateInstance);
                Thunks[28] = Marshal.GetFunctionPointerForDelegate(_ConstrainClippingRegionDelegateInstance);
                Thunks[29] = Marshal.GetFunctionPointerForDelegate(_SetDrawingModeDelegateInstance);
                Thunks[30] = Marshal.GetFunctionPointerForDelegate(_SetPenSizeDelegateInstance);
                Thunks[31] = Marshal.GetFunctionPointerForDelegate(_SetViewColorDelegateInstance);
                Thunks[32] = Marshal.GetFunctionPointerForDelegate(_SetHighColorDelegateInstance);
                Thunks[33] = Marshal.GetFunctionPointerForDelegate(_SetLowColorDelegateInstance);
                Thunks[34] = Marshal.GetFunctionPointerForDelegate(_SetFontDelegateInstance);
                Thunks[35] = Marshal.GetFunctionPointerForDelegate(_SetFlagsDelegateInstance);
                Thunks[36] = Marshal.GetFunctionPointerForDelegate(_SetResizingModeDelegateInstance);
                Thunks[37] = Marshal.GetFunctionPointerForDelegate(_ScrollTo_1DelegateInstance);
                Thunks[38] = Marshal.GetFunctionPointerForDelegate(_MakeFocusDelegateInstance);
                Thunks[39] = Marshal.GetFunctionPointerForDelegate(_ShowDelegateInstance);
                Thunks[40] = Marshal.GetFunctionPointerForDelegate(_HideDelegateInstance);
                Thunks[41] = Marshal.GetFunctionPointerForDelegate(_GetPreferredSizeDelegateInstance);
                Thunks[42] = Marshal.GetFunctionPointerForDelegate(_ResizeToPreferredDelegateInstance);
                Thunks[43] = Marshal.GetFunctionPointerForDelegate(_DrawAfterChildrenDelegateInstance);
                Thunks[44] = Marshal.GetFunctionPointerForDelegate(_MinSizeDelegateInstance);
                Thunks[45] = Marshal.GetFunctionPointerForDelegate(_MaxSizeDelegateInstance);
                Thunks[46] = Marshal.GetFunctionPointerForDelegate(_PreferredSizeDelegateInstance);
                Thunks[47] = Marshal.GetFunctionPointerForDelegate(_LayoutAlignmentDelegateInstance);
                Thunks[48] = Marshal.GetFunctionPointerForDelegate(_HasHeightForWidthDelegateInstance);
                Thunks[49] = Marshal.GetFunctionPointerForDelegate(_GetHeightForWidthDelegateInstance);
                Thunks[50] = Marshal.GetFunctionPointerForDelegate(_SetLayoutDelegateInstance);
                Thunks[51] = Marshal.GetFunctionPointerForDelegate(_LayoutInvalidatedDelegateInstance);
                Thunks[52] = Marshal.GetFunctionPointerForDelegate(_DoLayoutDelegateInstance);
                Thunks[53] = Marshal.GetFunctionPointerForDelegate(_GetToolTipAtDelegateInstance);
                Thunks[54] = Marshal.GetFunctionPointerForDelegate(_LayoutChangedDelegateInstance);
                Thunks[55] = Marshal.GetFunctionPointerForDelegate(_SetBorderDelegateInstance);
                Thunks[56] = Marshal.GetFunctionPointerForDelegate(_SetBorderHighlightedDelegateInstance);
            }

            /// <summary>
            /// Installs either the destructor-only or the full patched table into the instance and
            /// returns the shared VTables. The first call also builds the tables from that
            /// instance's current native vtable.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking: the outer test skips the lock once setup is done, and
                // the inner test stops a second thread that waited on the lock from rebuilding the
                // tables.
                if (!initialized)
                {
                    lock(ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Captures the native vtable pointer before it is replaced below. This
                            // is the table that Dispose restores and that SetBorder and
                            // SetBorderHighlighted call through.
                            VTables.Tables = new System.IntPtr[1];
                            VTables.Tables[0] = *(System.IntPtr*) (instance + 0);
                            VTables.Methods = new System.Delegate[1][];
                            {
                                // Copies 72 entries of the native table into memory tracked by
                                // SafeHandles, then replaces only entry 1 with the destructor
                                // thunk.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 72, 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                // Separate clone for the full table, so patching it does not
                                // affect the destructor-only copy.
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 72, 2);
                                ManagedVTables[0][1] = Thunks[0];
                                // Slots are patched in ascending order but not contiguously.
                                // Entries 0, 6, 15 to 17, 60 to 63 and 66 to 71 keep their native
                                // pointers, so those virtuals always run native code even for
                                // subclasses.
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
                                // For example, native code calling slot 22 on a subclass instance
                                // reaches Thunks[17], which runs _DrawDelegateHook and then the
                                // subclass's Draw.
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
                                // Slots 64 and 65 are the same indices SetBorder and
                                // SetBorderHighlighted read from the native table, and here they
                                // point to their hooks.
                                ManagedVTables[0][64] = Thunks[55];
                                ManagedVTables[0][65] = Thunks[56];
                                // Empty cache of 72 delegates, one per table entry, to match the
                                // size of the cloned tables.
                                VTables.Methods[0] = new System.Delegate[72];
                            }
                            // Set only after both tables and the method cache are complete, so no
                            // thread sees the flag while a table is half built.
                            initialized = true;
                        }
                    }
                }

                // Writes the chosen table into the object's first word, the vptr_BArchivable
                // field, which changes dispatch for every later virtual call on this object.
                if (destructorOnly)
                {
                    *(void**)(instance + 0) = ManagedVTablesDtorOnly[0];
                }
                else
                {
                    *(void**)(instance + 0) = ManagedVTables[0];
                }
                // Returns the shared instance, whose Tables entry still holds the captured native
                // table, not the patched one just installed.
                return VTables;
            }
        }

        #endregion
    }
}
