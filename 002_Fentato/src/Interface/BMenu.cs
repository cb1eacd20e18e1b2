/*
 * Exposes a native menu object from the "be" library to managed code; __Instance points at that
 * object, which the wrapper either allocated and owns or received from native code. Ordinary
 * members call the imports in __Internal with __Instance as the first argument, and the virtual
 * members declared here call a fixed slot of the native table kept in __VTables. In the other
 * direction, VTableLoader clones the native vtable, points chosen slots at the static hooks and
 * writes the clone into the object. Each hook finds its wrapper in the shared native-to-managed
 * map and calls the overridable member. Constructors record the map entry, run the native
 * constructor and then install a table; Dispose removes the entry, restores the native table,
 * optionally runs the destructor and frees owned memory.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public partial class BMenu : Fentato.Interface.BView, IDisposable
    {
        /// <summary>
        /// Wraps a native pointer in a new BMenu without reading or writing the native-to-managed
        /// map, so two calls on the same pointer give two separate wrappers. This path never sets
        /// __ownsNativeInstance itself, unlike the allocating constructors. A zero pointer yields
        /// null rather than a wrapper around nothing.
        /// </summary>
        internal static unsafe new BMenu __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            // The cast to __Internal* resolves to the protected void* constructor, which installs
            // the destructor-only table unless skipVTables is true.
            return new Fentato.Interface.BMenu((Fentato.Interface.BMenu.__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Returns the wrapper already recorded for a native pointer, or builds one with
        /// __CreateInstance. Every pointer-returning method below passes saveInstance true, so
        /// calling SubmenuAt(0) twice yields the same wrapper for as long as the mapping lasts.
        /// </summary>
        internal static new BMenu __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;

            if (Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                return (Fentato.Interface.BMenu) managed;

            var result = Fentato.Interface.BMenu.__CreateInstance(native, skipVTables);
            // Without saveInstance the new wrapper is not recorded, so a later lookup of the same
            // pointer creates a fresh one.
            if (saveInstance)
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Every native-to-managed hook below uses this to find the wrapper that should handle the
        /// call. Unlike __GetOrCreateInstance it never builds a wrapper, so a hook fired for a
        /// pointer that was never recorded, or whose entry Dispose removed, throws here.
        /// </summary>
        internal static new BMenu __GetInstance(global::System.IntPtr native)
        {
            if (!Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");

            var result = (Fentato.Interface.BMenu) managed;
            // Wrappers that allocated their native object request the full table again.
            // SetupVTables only swaps the table when __VTables reports itself transient.
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        /// <summary>
        /// Takes the native struct by value. The private constructor copies it into new unmanaged
        /// memory that the resulting wrapper owns.
        /// </summary>
        internal static new BMenu __CreateInstance(Fentato.Interface.BMenu.__Internal native, bool skipVTables = false)
        {
            return new Fentato.Interface.BMenu(native, skipVTables);
        }

        /// <summary>
        /// Allocates unmanaged memory of sizeof(__Internal), which StructLayout fixes at 464 bytes,
        /// and copies the struct into it bit for bit. No native copy constructor runs, so any
        /// pointers inside the struct are shared with the source.
        /// </summary>
        private static unsafe void* __CopyValue(Fentato.Interface.BMenu.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenu.__Internal));
            *(Fentato.Interface.BMenu.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Chains to the void* constructor with the fresh copy, so table setup happens first. The
        /// body then marks the memory as owned, so that Dispose frees it, and records the mapping
        /// so that hooks can find this wrapper.
        /// </summary>
        private unsafe BMenu(Fentato.Interface.BMenu.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Every other constructor chains to this one. The public ones pass null, so nothing is set
        /// up here, and they install the table themselves after the native constructor has run.
        /// </summary>
        protected unsafe BMenu(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            // A null pointer means the caller will allocate and construct the native object
            // itself. Setting up a table now would read a vtable pointer from memory that does not
            // exist yet.
            if (native == null)
                return;
            // Wrapping an existing native object installs only the destructor thunk in slot 1.
            // Native virtual calls keep reaching native code, while destruction through that slot
            // still reaches Dispose.
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Allocates and constructs a native menu with the given name and layout. The memory
        /// belongs to this wrapper and is freed by Dispose.
        /// </summary>
        public unsafe BMenu(string name, global::Fentato.Interface.MenuLayout layout = global::Fentato.Interface.MenuLayout.ItemsInColumn)
            : this((void*) null)
        {
            // The allocation uses the managed size of __Internal, so that struct must be at least
            // as large as the object the native constructor fills in.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenu.__Internal));
            __ownsNativeInstance = true;
            // The mapping is recorded before the native constructor runs and before any managed
            // table exists, so it is already in place when any hook asks for this wrapper.
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // The native constructor writes its own vtable pointer into the object, which is why
            // SetupVTables must come after it. If it ran earlier, the managed table would be
            // overwritten and __VTables would capture a pointer read from uninitialized memory.
            Fentato.Interface.BMenu.__Internal.ctor((__Instance), name, layout);
            // An exact BMenu gets the destructor-only table, and any subclass gets the full table
            // so that native calls to Draw, MessageReceived and the other routed slots reach its
            // overrides. The comparison is against the full type name, so the string must track
            // the namespace and class name.
            SetupVTables(GetType().FullName == "Fentato.Interface.BMenu");
        }

        /// <summary>
        /// Follows the same allocate, record, construct and install sequence, but the native
        /// overload takes a width and a height instead of a layout.
        /// </summary>
        public unsafe BMenu(string name, float width, float height)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenu.__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // The name is marshalled to the native constructor as UTF-8 through the custom
            // marshaller on the import.
            Fentato.Interface.BMenu.__Internal.ctor((__Instance), name, width, height);
            SetupVTables(GetType().FullName == "Fentato.Interface.BMenu");
        }

        /// <summary>
        /// Rebuilds a menu from an archive message, using the same four-step sequence as the other
        /// public constructors.
        /// </summary>
        public unsafe BMenu(Fentato.App.BMessage archive)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenu.__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // A null archive reaches the native constructor as a zero pointer. How that pointer is
            // handled is decided on the native side.
            Fentato.Interface.BMenu.__Internal.ctor((__Instance), ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance);
            SetupVTables(GetType().FullName == "Fentato.Interface.BMenu");
        }

        /// <summary>
        /// Subclasses can build a menu from a frame, resize mask, view flags, layout and
        /// resize-to-fit flag. Because only subclasses can call this constructor, it always ends
        /// with the full managed table.
        /// </summary>
        protected unsafe BMenu(Fentato.Interface.BRect frame, string name, uint resizeMask, uint flags, global::Fentato.Interface.MenuLayout layout, bool resizeToFit)
            : this((void*) null)
        {
            // The frame is checked before any allocation, so a null frame throws without
            // allocating unmanaged memory or leaving a map entry behind.
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            // Only the frame's native pointer is taken. The rectangle itself is read by the native
            // constructor.
            var __arg0 = frame.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenu.__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            Fentato.Interface.BMenu.__Internal.ctor((__Instance), __arg0, name, resizeMask, flags, layout, resizeToFit);
            SetupVTables(GetType().FullName == "Fentato.Interface.BMenu");
        }

        /// <summary>
        /// The finalizer passes disposing false and asks for the native destructor only when this
        /// wrapper allocated the object. Objects handed over by native code are left to their
        /// owner.
        /// </summary>
        ~BMenu()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Tears down in a fixed order: drop the map entry, put the original vtable pointer back,
        /// run the native destructor if asked, free owned memory, then clear __Instance. A second
        /// call returns at the zero check, because the last step zeroes __Instance.
        /// </summary>
        protected internal override unsafe void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<Fentato.Support.BArchivable> __dummy;
            // Once the entry is gone, __GetInstance throws for this pointer and
            // __GetOrCreateInstance no longer returns this wrapper for it.
            Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out __dummy);
            ((IntPtr*) __Instance)[0] = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr>(0, 0)(__Instance);
            // Memory is freed only when this wrapper allocated it. Wrapped native objects stay
            // allocated.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = global::System.IntPtr.Zero;
        }

        /// <summary>
        /// Forwards to BView. When the full managed table is installed, native calls through the
        /// Archive slot arrive here via _ArchiveDelegateHook.
        /// </summary>
        public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
        {
            return base.Archive(archive, deep);
        }

        /// <summary>
        /// Forwards to BView. _AttachedToWindowDelegateHook calls this when native code uses the
        /// routed slot, so a subclass override here runs on native notifications.
        /// </summary>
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

        /// <summary>
        /// Forwards to BView. The native update rectangle reaches this method through
        /// _DrawDelegateHook as a BRect wrapper.
        /// </summary>
        public override void Draw(global::Fentato.Interface.BRect updateRect)
        {
            base.Draw(updateRect);
        }

        /// <summary>
        /// Forwards to BView. _MessageReceivedDelegateHook wraps the native message without
        /// recording it in the map before calling this.
        /// </summary>
        public override void MessageReceived(global::Fentato.App.BMessage message)
        {
            base.MessageReceived(message);
        }

        /// <summary>
        /// Forwards to BView. The key bytes arrive from native code already converted from UTF-8 by
        /// the hook's marshaller, and numBytes is the native count passed through unchanged.
        /// </summary>
        public override void KeyDown(string bytes, int numBytes)
        {
            base.KeyDown(bytes, numBytes);
        }

        /// <summary>
        /// Native code gets this result through _MinSizeDelegateHook, which copies the returned
        /// struct into native storage and throws if an override returns null.
        /// </summary>
        public override global::Fentato.Interface.BSize MinSize()
        {
            return base.MinSize();
        }

        public override global::Fentato.Interface.BSize MaxSize()
        {
            return base.MaxSize();
        }

        public override global::Fentato.Interface.BSize PreferredSize()
        {
            return base.PreferredSize();
        }

        /// <summary>
        /// Both sizes are in/out. _GetPreferredSizeDelegateHook passes references to the native
        /// floats, so whatever an override writes here lands directly in the native caller's
        /// storage.
        /// </summary>
        public override void GetPreferredSize(ref float _width, ref float _height)
        {
            base.GetPreferredSize(ref _width, ref _height);
        }

        public override void ResizeToPreferred()
        {
            base.ResizeToPreferred();
        }

        public override void DoLayout()
        {
            base.DoLayout();
        }

        public override void FrameMoved(global::Fentato.Interface.BPoint where)
        {
            base.FrameMoved(where);
        }

        public override void FrameResized(float width, float height)
        {
            base.FrameResized(width, height);
        }

        /// <summary>
        /// A direct, non-virtual call into the native library. It does not go through any table, so
        /// no managed override can intercept it.
        /// </summary>
        public void InvalidateLayout()
        {
            Fentato.Interface.BMenu.__Internal.InvalidateLayout((__Instance));
        }

        public override void MakeFocus(bool focus = true)
        {
            base.MakeFocus(focus);
        }

        /// <summary>
        /// <para>AddItem() puts an item at the end of the menu, adjusts its size and puts</para>
        /// <para>a BMenu too. Returns false, if item could not be added.</para>
        /// </summary>
        public bool AddItem(Fentato.Interface.BMenuItem item)
        {
            // A null item is not rejected here. It reaches the native AddItem as a zero pointer,
            // and the native result becomes the return value.
            var __arg0 = ReferenceEquals(item, null) ? global::System.IntPtr.Zero : item.__Instance;
            // The native bool comes back as one byte because of the I1 marshalling on the import.
            var __ret = Fentato.Interface.BMenu.__Internal.AddItem((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// <para>AddItem() puts MenuItem at index. Is index larger than the current</para>
        /// <para>number of items the item will be appended</para>
        /// </summary>
        public bool AddItem(Fentato.Interface.BMenuItem item, int index)
        {
            // The index is passed through unchecked. According to the summary, an index past the
            // end appends the item.
            var __arg0 = ReferenceEquals(item, null) ? global::System.IntPtr.Zero : item.__Instance;
            var __ret = Fentato.Interface.BMenu.__Internal.AddItem((__Instance), __arg0, index);
            return __ret;
        }

        /// <summary>
        /// <para>AddItem() puts item at the specified position respectivly index.</para>
        /// </summary>
        public unsafe bool AddItem(Fentato.Interface.BMenuItem item, Fentato.Interface.BRect frame)
        {
            // The item may be null and is then passed as a zero pointer; the frame may not.
            var __arg0 = ReferenceEquals(item, null) ? global::System.IntPtr.Zero : item.__Instance;
            // The native overload expects a rectangle value, so there has to be a source rectangle
            // to read from.
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            var __arg1 = frame.__Instance;
            // The three-argument AddItem_1 is the import taking an item and a frame. The
            // two-argument AddItem_1 used by AddItem(BMenu) is a different native overload.
            var __ret = Fentato.Interface.BMenu.__Internal.AddItem_1((__Instance), __arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// <para>AddItem() adds a menu at the end.</para>
        /// </summary>
        public bool AddItem(Fentato.Interface.BMenu menu)
        {
            // A submenu goes through the two-argument AddItem_1 import, which appends it at the
            // end.
            var __arg0 = ReferenceEquals(menu, null) ? global::System.IntPtr.Zero : menu.__Instance;
            var __ret = Fentato.Interface.BMenu.__Internal.AddItem_1((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// <para>AddItem() adds menu at index.</para>
        /// </summary>
        public bool AddItem(Fentato.Interface.BMenu menu, int index)
        {
            var __arg0 = ReferenceEquals(menu, null) ? global::System.IntPtr.Zero : menu.__Instance;
            // AddItem_2 is the menu-at-index import. The index is passed through unchecked.
            var __ret = Fentato.Interface.BMenu.__Internal.AddItem_2((__Instance), __arg0, index);
            return __ret;
        }

        /// <summary>
        /// <para>AddItem() puts menu at the specified position.</para>
        /// </summary>
        public bool AddItem(Fentato.Interface.BMenu menu, Fentato.Interface.BRect frame)
        {
            var __arg0 = ReferenceEquals(menu, null) ? global::System.IntPtr.Zero : menu.__Instance;
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            var __arg1 = frame.__Instance;
            // This three-argument AddItem is the menu-and-frame import, not the item import used
            // by AddItem(item, frame).
            var __ret = Fentato.Interface.BMenu.__Internal.AddItem((__Instance), __arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// <para>AddList() puts items of list at index. If index is larger</para>
        /// <para>than the current number of items the items will be appended</para>
        /// </summary>
        public bool AddList(Fentato.Support.BList list, int index)
        {
            // The list is handed over as its native BList pointer, and a null list becomes a zero
            // pointer.
            var __arg0 = ReferenceEquals(list, null) ? global::System.IntPtr.Zero : list.__Instance;
            var __ret = Fentato.Interface.BMenu.__Internal.AddList((__Instance), __arg0, index);
            return __ret;
        }

        /// <summary>
        /// <para>AddSeparatorItem() puts a barmenuseparator item at the end of the menu,</para>
        /// <para>adjusts its size and puts a BView to it. Returns false if</para>
        /// <para>item could not be added.</para>
        /// </summary>
        public bool AddSeparatorItem()
        {
            // The native call creates the separator itself, so no managed item object is involved.
            var __ret = Fentato.Interface.BMenu.__Internal.AddSeparatorItem((__Instance));
            return __ret;
        }

        /// <summary>
        /// <para>RemoveItem() removes the specified item from the menu.</para>
        /// <para>It doesn't free the memory used by the item, an explicit delete is</para>
        /// <para>necessary. Returns false, if the specified item couldn't be removed.</para>
        /// </summary>
        public bool RemoveItem(Fentato.Interface.BMenuItem item)
        {
            // Only the native menu changes. The item's managed wrapper and its map entry stay as
            // they are, and its native object stays alive as the summary describes.
            var __arg0 = ReferenceEquals(item, null) ? global::System.IntPtr.Zero : item.__Instance;
            var __ret = Fentato.Interface.BMenu.__Internal.RemoveItem((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// <para>RemoveItem() removes the item at index and returns a pointer to it.</para>
        /// <para>NULL will be returned if index is greater than the number of items</para>
        /// <para>attached to the menu. It doesn't free the memory used by the item,</para>
        /// <para>an explicit delete is necessary.</para>
        /// </summary>
        public Fentato.Interface.BMenuItem RemoveItem(int index)
        {
            // The native call returns the removed item's pointer, which is zero when nothing was
            // removed.
            var __ret = Fentato.Interface.BMenu.__Internal.RemoveItem((__Instance), index);
            // A zero pointer becomes null. Otherwise the item's existing wrapper is reused or a
            // new one is recorded, so a caller gets back the same object it added while that
            // wrapper is still mapped.
            var __result0 = Fentato.Interface.BMenuItem.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// <para>RemoveItems() removes all the items between index and index + count.</para>
        /// <para>Removed items are deleted if deleteItems is true.</para>
        /// </summary>
        public bool RemoveItems(int index, int count, bool deleteItems = false)
        {
            // index, count and deleteItems are passed straight through. The native side reports
            // whether the removal happened.
            var __ret = Fentato.Interface.BMenu.__Internal.RemoveItems((__Instance), index, count, deleteItems);
            return __ret;
        }

        /// <summary>
        /// <para>RemoveItem() removes a menu and returns true on success.</para>
        /// </summary>
        public bool RemoveItem(Fentato.Interface.BMenu menu)
        {
            // Uses the menu overload RemoveItem_1, which returns only a success flag and not the
            // removed object.
            var __arg0 = ReferenceEquals(menu, null) ? global::System.IntPtr.Zero : menu.__Instance;
            var __ret = Fentato.Interface.BMenu.__Internal.RemoveItem_1((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// <para>ItemAt() returns the BMenuItem at index position. If there isn't such</para>
        /// <para>one, NULL will be returned.</para>
        /// </summary>
        public Fentato.Interface.BMenuItem ItemAt(int index)
        {
            // An out-of-range index gives a zero pointer, which __GetOrCreateInstance turns into
            // null.
            var __ret = Fentato.Interface.BMenu.__Internal.ItemAt((__Instance), index);
            var __result0 = Fentato.Interface.BMenuItem.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// <para>SubmenuAt() returns the BMenu associated with the BMenuItem at</para>
        /// <para>the specified index or NULL of the item has no submenu.</para>
        /// </summary>
        public Fentato.Interface.BMenu SubmenuAt(int index)
        {
            // The submenu is looked up through BMenu's own map access. A submenu created from
            // managed code therefore comes back as the same wrapper, including a subclass
            // instance.
            var __ret = Fentato.Interface.BMenu.__Internal.SubmenuAt((__Instance), index);
            return Fentato.Interface.BMenu.__GetOrCreateInstance(__ret, true);
        }

        /// <summary>
        /// <para>CountItems() returns the number of items in the menu's list</para>
        /// <para>of items. This includes menu items and separator items.</para>
        /// </summary>
        public int CountItems()
        {
            // The count comes straight from the native list and includes separator items.
            var __ret = Fentato.Interface.BMenu.__Internal.CountItems((__Instance));
            return __ret;
        }

        /// <summary>
        /// <para>IndexOf() is given a pointer to a  BMenuItem object and returns</para>
        /// <para>the index position of the object within the menu.</para>
        /// <para>-1 indicates that the specified item is not in the menu.</para>
        /// </summary>
        public int IndexOf(Fentato.Interface.BMenuItem item)
        {
            // A null item becomes a zero pointer. The native result, which the summary gives as -1
            // when the item is absent, passes through unchanged.
            var __arg0 = ReferenceEquals(item, null) ? global::System.IntPtr.Zero : item.__Instance;
            var __ret = Fentato.Interface.BMenu.__Internal.IndexOf((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// <para>IndexOf() is given a pointer to a BMenu object and returns</para>
        /// <para>the index position of the object in the menu.</para>
        /// <para>-1 indicates that the specified menu is not submenu at this menu.</para>
        /// </summary>
        public int IndexOf(Fentato.Interface.BMenu menu)
        {
            // IndexOf_1 is the submenu overload, and its result follows the same -1 rule as the
            // item overload.
            var __arg0 = ReferenceEquals(menu, null) ? global::System.IntPtr.Zero : menu.__Instance;
            var __ret = Fentato.Interface.BMenu.__Internal.IndexOf_1((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// <para>FindItem() finds the menu or menu item that has the specified</para>
        /// <para>Command value. The search starts at the menu that has been sent</para>
        /// <para>this message and progresses hierarchically through its submenus.</para>
        /// </summary>
        public Fentato.Interface.BMenuItem FindItem(uint command)
        {
            // The search runs entirely on the native side. Only its result is wrapped, or null
            // when nothing matches.
            var __ret = Fentato.Interface.BMenu.__Internal.FindItem((__Instance), command);
            var __result0 = Fentato.Interface.BMenuItem.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// <para>FindItem() finds the menu or menu item that has the specified</para>
        /// <para>name. The search starts at the menu that has been sent this</para>
        /// <para>message and progresses hierarchically through its submenus.</para>
        /// </summary>
        public Fentato.Interface.BMenuItem FindItem(string name)
        {
            // The name is marshalled as UTF-8 through the custom marshaller on FindItem_1.
            var __ret = Fentato.Interface.BMenu.__Internal.FindItem_1((__Instance), name);
            var __result0 = Fentato.Interface.BMenuItem.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// <para>SetTargetForItems() sets the target of all the items in the menu</para>
        /// <para>to the given target. It steps down all the submenus to set their targets as well.</para>
        /// </summary>
        public virtual int SetTargetForItems(Fentato.App.BHandler target)
        {
            // Calls slot 64 of the table held in __VTables, the slot that VTableLoader fills with
            // _SetTargetForItemsDelegateHook in the managed copy. __VTables keeps the original
            // native table, so this reaches the native implementation instead of looping back into
            // the hook.
            var __ret = __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr>(0, 64)((__Instance), ReferenceEquals(target, null) ? global::System.IntPtr.Zero : target.__Instance);
            return __ret;
        }

        /// <summary>
        /// <para>SetTargetForItems() sets the target of all the items in the</para>
        /// <para>menu to the given target (which must be a member of the same application team).</para>
        /// <para>It steps down all the submenus to set their targets as well.</para>
        /// </summary>
        public virtual unsafe int SetTargetForItems(Fentato.App.BMessenger messenger)
        {
            // The messenger is passed by value, so its wrapper is required. Its native struct is
            // read through __Instance and pushed onto the call in full.
            if (ReferenceEquals(messenger, null))
                throw new global::System.ArgumentNullException("messenger", "Cannot be null because it is passed by value.");
            var __arg0 = messenger.__Instance;
            // Slot 65 holds the messenger overload, which is matched by
            // _SetTargetForItems_1DelegateHook in the managed table.
            var __ret = __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Func_int___IntPtr_Fentato_App_BMessenger___Internal>(0, 65)((__Instance), *(Fentato.App.BMessenger.__Internal*) __arg0);
            return __ret;
        }

        public virtual void SetEnabled(bool enable)
        {
            // Slot 66, matched by _SetEnabledDelegateHook. A subclass override that calls base
            // ends up here in the native implementation.
            __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 66)((__Instance), enable);
        }

        public virtual void SetRadioMode(bool on)
        {
            // Slot 67, matched by _SetRadioModeDelegateHook.
            __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 67)((__Instance), on);
        }

        public virtual void SetTriggersEnabled(bool enable)
        {
            // Slot 68, matched by _SetTriggersEnabledDelegateHook.
            __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 68)((__Instance), enable);
        }

        public virtual void SetMaxContentWidth(float maxWidth)
        {
            // Slot 69, matched by _SetMaxContentWidthDelegateHook. The width is passed through as
            // a float without checks.
            __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr_float>(0, 69)((__Instance), maxWidth);
        }

        /// <summary>
        /// <para>SetLabelFromMarked() toggles if the menu's label gets updated to</para>
        /// <para>the marked child item.</para>
        /// </summary>
        public void SetLabelFromMarked(bool on)
        {
            // A non-virtual native call. Unlike the virtual setters above, it has no managed hook.
            Fentato.Interface.BMenu.__Internal.SetLabelFromMarked((__Instance), on);
        }

        /// <summary>
        /// <para>IsLabelFromMarked() returns the state of the automatic label generation</para>
        /// <para>for this menu.</para>
        /// </summary>
        public bool IsLabelFromMarked()
        {
            // Reads the flag that SetLabelFromMarked sets, directly from the native object.
            var __ret = Fentato.Interface.BMenu.__Internal.IsLabelFromMarked((__Instance));
            return __ret;
        }

        /// <summary>
        /// <para>IsEnabled() returns the current state of the enabled flag.</para>
        /// </summary>
        public bool IsEnabled()
        {
            // A direct native read. It does not go through SetEnabled's virtual slot.
            var __ret = Fentato.Interface.BMenu.__Internal.IsEnabled((__Instance));
            return __ret;
        }

        /// <summary>
        /// <para>IsRadioMode() returns the current state of the radio mode flag.</para>
        /// </summary>
        public bool IsRadioMode()
        {
            var __ret = Fentato.Interface.BMenu.__Internal.IsRadioMode((__Instance));
            return __ret;
        }

        /// <summary>
        /// <para>AreTriggersEnabled() returns the current state of the triggers enabled flag.</para>
        /// </summary>
        public bool AreTriggersEnabled()
        {
            var __ret = Fentato.Interface.BMenu.__Internal.AreTriggersEnabled((__Instance));
            return __ret;
        }

        public bool IsRedrawAfterSticky()
        {
            // A direct native query with no setter among the members here.
            var __ret = Fentato.Interface.BMenu.__Internal.IsRedrawAfterSticky((__Instance));
            return __ret;
        }

        public float MaxContentWidth()
        {
            // Returns the value last given to the native side, including any value set through
            // SetMaxContentWidth.
            var __ret = Fentato.Interface.BMenu.__Internal.MaxContentWidth((__Instance));
            return __ret;
        }

        /// <summary>
        /// <para>FindMarked() returns the currently marked items.</para>
        /// </summary>
        public Fentato.Interface.BMenuItem FindMarked()
        {
            // The marked item comes back through the map, and the result is null when the native
            // call returns zero.
            var __ret = Fentato.Interface.BMenu.__Internal.FindMarked((__Instance));
            var __result0 = Fentato.Interface.BMenuItem.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// <para>FindMarkedIndex() returns the index of the currently marked item.</para>
        /// </summary>
        public int FindMarkedIndex()
        {
            // The native index is returned unchanged.
            var __ret = Fentato.Interface.BMenu.__Internal.FindMarkedIndex((__Instance));
            return __ret;
        }

        /// <summary>
        /// <para>Supermenu() returns the menu containing this  menu as submenu,</para>
        /// <para>or NULL if this menu is not contained in another menu.</para>
        /// </summary>
        public Fentato.Interface.BMenu Supermenu()
        {
            // Returns null when this menu has no parent menu, because the native zero pointer maps
            // to null.
            var __ret = Fentato.Interface.BMenu.__Internal.Supermenu((__Instance));
            return Fentato.Interface.BMenu.__GetOrCreateInstance(__ret, true);
        }

        /// <summary>
        /// <para>Superitem() returns the parent item of this BMenu. If this</para>
        /// <para>menu is not contained in another menu, NULL will be</para>
        /// <para>returned.</para>
        /// </summary>
        public Fentato.Interface.BMenuItem Superitem()
        {
            // Same pattern as Supermenu, but the result is the BMenuItem that holds this menu.
            var __ret = Fentato.Interface.BMenu.__Internal.Superitem((__Instance));
            var __result0 = Fentato.Interface.BMenuItem.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// _ResolveSpecifierDelegateHook hands the result back to native code as the handler's
        /// native pointer, or as zero when the result is null.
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
        /// The selector and the raw argument pointer pass through untouched in both directions, so
        /// they are not marshalled anywhere.
        /// </summary>
        public override int Perform(uint d, IntPtr arg)
        {
            return base.Perform(d, arg);
        }

        /// <summary>
        /// Protected. _LayoutInvalidatedDelegateHook calls it with the native descendants flag.
        /// </summary>
        protected override void LayoutInvalidated(bool descendants = false)
        {
            base.LayoutInvalidated(descendants);
        }

        /// <summary>
        /// Protected virtual on slot 70. The native function returns its point through a hidden
        /// result pointer, so the call passes the address of a stack struct first and the instance
        /// second, then wraps the filled struct.
        /// </summary>
        protected virtual unsafe global::Fentato.Interface.BPoint ScreenLocation()
        {
            var __ret = new Fentato.Interface.BPoint.__Internal();
            // The struct lives on this method's stack, so it is wrapped before the method returns.
            __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 70)(new IntPtr(&__ret), (__Instance));
            return Fentato.Interface.BPoint.__CreateInstance(__ret);
        }

        /// <summary>
        /// Protected direct call that sets the four item margins natively.
        /// </summary>
        protected void SetItemMargins(float left, float top, float right, float bottom)
        {
            Fentato.Interface.BMenu.__Internal.SetItemMargins((__Instance), left, top, right, bottom);
        }

        /// <summary>
        /// Protected. Returns the native layout enum value unchanged.
        /// </summary>
        protected global::Fentato.Interface.MenuLayout Layout()
        {
            var __ret = Fentato.Interface.BMenu.__Internal.Layout((__Instance));
            return __ret;
        }

        /// <summary>
        /// Forwards to BView. The native Show slot routes here through _ShowDelegateHook.
        /// </summary>
        public override void Show()
        {
            base.Show();
        }

        /// <summary>
        /// This protected overload goes straight to the native entry, bypassing the virtual Show()
        /// slot and its hook.
        /// </summary>
        protected void Show(bool selectFirstItem)
        {
            Fentato.Interface.BMenu.__Internal.Show((__Instance), selectFirstItem);
        }

        public override void Hide()
        {
            base.Hide();
        }

        /// <summary>
        /// specialRect may be null, in which case it is passed as a zero pointer.
        /// </summary>
        protected global::Fentato.Interface.BMenuItem Track(bool startOpened = false, global::Fentato.Interface.BRect specialRect = null)
        {
            var __arg1 = ReferenceEquals(specialRect, null) ? global::System.IntPtr.Zero : specialRect.__Instance;
            var __ret = Fentato.Interface.BMenu.__Internal.Track((__Instance), startOpened, __arg1);
            // The chosen item comes back through the map, and the result is null when tracking
            // returns zero.
            var __result0 = Fentato.Interface.BMenuItem.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Slot 71 with the AddState value. _AddDynamicItemDelegateHook forwards native calls back
        /// to this method.
        /// </summary>
        public virtual bool AddDynamicItem(Fentato.Interface.BMenu.AddState state)
        {
            // The bool result is returned to the caller unchanged.
            return __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BMenu_add_state>(0, 71)((__Instance), state);
        }

        /// <summary>
        /// Slot 72. The update rectangle must be non-null, like every by-value rectangle in this
        /// class.
        /// </summary>
        public virtual unsafe void DrawBackground(global::Fentato.Interface.BRect updateRect)
        {
            if (ReferenceEquals(updateRect, null))
                throw new global::System.ArgumentNullException("updateRect", "Cannot be null because it is passed by value.");
            var __arg0 = updateRect.__Instance;
            __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 72)((__Instance), __arg0);
        }

        public void SetTrackingHook(global::Fentato.Interface.MenuTrackingHook hook, IntPtr state)
        {
            // Only a function pointer reaches the native side and this method keeps no reference
            // to hook, so the caller must keep hook reachable for as long as native code may call
            // it. A null hook is passed as zero.
            var __arg0 = ReferenceEquals(hook, null) ? global::System.IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(hook);
            Fentato.Interface.BMenu.__Internal.SetTrackingHook((__Instance), __arg0, state);
        }

        public void SortItems(global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr compare)
        {
            // compare receives raw native item pointers, not wrappers.
            // BMenuItem.__GetOrCreateInstance can turn them into managed items.
            var __arg0 = ReferenceEquals(compare, null) ? global::System.IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(compare);
            Fentato.Interface.BMenu.__Internal.SortItems((__Instance), __arg0);
        }

        /// <summary>
        /// Both indices are passed through unchecked, and the native result reports success.
        /// </summary>
        public bool SwapItems(int indexA, int indexB)
        {
            var __ret = Fentato.Interface.BMenu.__Internal.SwapItems((__Instance), indexA, indexB);
            return __ret;
        }

        /// <summary>
        /// Both indices are passed through unchecked, and the native result reports whether the
        /// move happened.
        /// </summary>
        public bool MoveItem(int indexFrom, int indexTo)
        {
            var __ret = Fentato.Interface.BMenu.__Internal.MoveItem((__Instance), indexFrom, indexTo);
            return __ret;
        }

        /// <summary>
        /// A protected, non-virtual native draw of the items inside updateRect. Like
        /// DrawBackground, it rejects a null rectangle.
        /// </summary>
        protected unsafe void DrawItems(global::Fentato.Interface.BRect updateRect)
        {
            if (ReferenceEquals(updateRect, null))
                throw new global::System.ArgumentNullException("updateRect", "Cannot be null because it is passed by value.");
            var __arg0 = updateRect.__Instance;
            Fentato.Interface.BMenu.__Internal.DrawItems((__Instance), __arg0);
        }

        /// <summary>
        /// Each conversion from a string allocates and constructs a new native menu in column
        /// layout, owned by the returned wrapper.
        /// </summary>
        public static implicit operator BMenu(string name)
        {
            return new Fentato.Interface.BMenu(name, global::Fentato.Interface.MenuLayout.ItemsInColumn);
        }

        /// <summary>
        /// Each conversion from a message constructs a new menu from that archive, owned by the
        /// returned wrapper.
        /// </summary>
        public static implicit operator BMenu(Fentato.App.BMessage archive)
        {
            return new Fentato.Interface.BMenu(archive);
        }

        /// <summary>
        /// A static native factory. Its result is not a BMenu constructor call, so ownership
        /// follows whatever BArchivable's wrapping decides.
        /// </summary>
        public static new Fentato.Support.BArchivable Instantiate(Fentato.App.BMessage archive)
        {
            var __ret = Fentato.Interface.BMenu.__Internal.Instantiate(ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance);
            // The pointer goes through BArchivable's lookup with saveInstance true, so an existing
            // wrapper for it is reused and a new one is recorded.
            return Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true);
        }

        /// <summary>
        /// These values are passed to AddDynamicItem and carried unchanged across slot 71. The uint
        /// base and the explicit numbers must match the native enumeration.
        /// </summary>
        public enum AddState : uint
        {
            /// <summary>
            /// Called the first time we try to add dynamic items.
            /// </summary>
            InitialAdd = 0,
            /// <summary>
            /// The menu has been opened and the items from previous runs
            /// have been removed.
            /// </summary>
            Processing = 1,
            /// <summary>
            /// Adding the dynamic items has ceased (the return value of a
            /// previous AddDynamicItem(kProcessing) invocation was
            /// \c false).
            /// </summary>
            Abort = 2
        }

        #region Dispose callback for the native destructor

        /// <summary>
        /// Static delegate fields keep each hook's delegate alive for the life of the process. The
        /// function pointers VTableLoader takes from them would be invalid if the delegates were
        /// collected.
        /// </summary>
        private static Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Reached through slot 1 of either managed table when native code destroys the object. It
        /// disposes the wrapper, which restores the original table and runs the native destructor
        /// from slot 0.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.Dispose(disposing: true, callNativeDtor: true);
        }

        #endregion

        #region Virtual table interop

        // Reimplementations for methods
        private static Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        /// <summary>
        /// Reached through slot 2 of the full managed table. The archive message is wrapped without
        /// being recorded and without table setup, then the virtual Archive runs, so a subclass
        /// override takes effect and its status goes back to native code.
        /// </summary>
        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalarchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.Archive(__marshalarchive, deep);
            return __ret;
        }

        private static Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        /// <summary>
        /// Slot 3. The selector and raw pointer reach Perform unchanged, and its int result is
        /// returned to native code.
        /// </summary>
        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __ret = __target.Perform(d, arg);
            return __ret;
        }

        private static Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        /// <summary>
        /// Slot 4. Wraps the archive the same way as the Archive hook and calls the inherited
        /// AllUnarchived.
        /// </summary>
        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalarchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllUnarchived(__marshalarchive);
            return __ret;
        }

        private static Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        /// <summary>
        /// Slot 5. The counterpart of the AllUnarchived hook, forwarding to AllArchived.
        /// </summary>
        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalarchive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllArchived(__marshalarchive);
            return __ret;
        }

        private static Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;

        /// <summary>
        /// Slot 7; slot 6 is not routed. The message is wrapped without a map entry, so each call
        /// may produce a fresh wrapper for it.
        /// </summary>
        private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            __target.MessageReceived(__marshalmessage);
        }

        private static Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;

        /// <summary>
        /// Slot 8. The handler is wrapped with skipVTables true, so this wrapping leaves its native
        /// table alone.
        /// </summary>
        private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalhandler = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            __target.SetNextHandler(__marshalhandler);
        }

        private static Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;

        /// <summary>
        /// Slot 9. The filter is wrapped as a BMessageFilter without being recorded.
        /// </summary>
        private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalfilter = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            __target.AddFilter(__marshalfilter);
        }

        private static Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;

        /// <summary>
        /// Slot 10. The managed RemoveFilter result goes back to native code as the bool return.
        /// </summary>
        private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalfilter = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            var __ret = __target.RemoveFilter(__marshalfilter);
            return __ret;
        }

        private static Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;

        /// <summary>
        /// Slot 11. The filter list arrives as a native BList and is wrapped as one.
        /// </summary>
        private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalfilters = Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
            __target.SetFilterList(__marshalfilters);
        }

        private static Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;

        /// <summary>
        /// Slot 12. The property name arrives as UTF-8 and is decoded by the custom marshaller, and
        /// both messages are wrapped without map entries.
        /// </summary>
        private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int form, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string property)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalmessage = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var __marshalspecifier = Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
            var __ret = __target.ResolveSpecifier(__marshalmessage, index, __marshalspecifier, form, property);
            // A null managed handler becomes a zero pointer for the native caller.
            return ReferenceEquals(__ret, null) ? global::System.IntPtr.Zero : __ret.__Instance;
        }

        private static Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;

        /// <summary>
        /// Slot 13. The data message is wrapped and passed to GetSupportedSuites, whose status is
        /// returned.
        /// </summary>
        private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshaldata = Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
            var __ret = __target.GetSupportedSuites(__marshaldata);
            return __ret;
        }

        private static Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;

        /// <summary>
        /// Slot 14. The what code passes through unchanged and the notice message is wrapped.
        /// </summary>
        private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalnotice = Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
            __target.SendNotices(what, __marshalnotice);
        }

        private static Delegates.Action___IntPtr _AttachedToWindowDelegateInstance;

        /// <summary>
        /// Slot 18; slots 15 to 17 are not routed.
        /// </summary>
        private static void _AttachedToWindowDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.AttachedToWindow();
        }

        private static Delegates.Action___IntPtr _AllAttachedDelegateInstance;

        /// <summary>
        /// Slot 19.
        /// </summary>
        private static void _AllAttachedDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.AllAttached();
        }

        private static Delegates.Action___IntPtr _DetachedFromWindowDelegateInstance;

        /// <summary>
        /// Slot 20.
        /// </summary>
        private static void _DetachedFromWindowDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.DetachedFromWindow();
        }

        private static Delegates.Action___IntPtr _AllDetachedDelegateInstance;

        /// <summary>
        /// Slot 21.
        /// </summary>
        private static void _AllDetachedDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.AllDetached();
        }

        private static Delegates.Action___IntPtr___IntPtr _DrawDelegateInstance;

        /// <summary>
        /// Slot 22. The update rectangle is wrapped with saveInstance and skipVTables both false.
        /// </summary>
        private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalupdateRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false);
            __target.Draw(__marshalupdateRect);
        }

        private static Delegates.Action___IntPtr___IntPtr _MouseDownDelegateInstance;

        /// <summary>
        /// Slot 23. The point is wrapped with the same flags as the Draw rectangle.
        /// </summary>
        private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalwhere = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false, false);
            __target.MouseDown(__marshalwhere);
        }

        private static Delegates.Action___IntPtr___IntPtr _MouseUpDelegateInstance;

        /// <summary>
        /// Slot 24.
        /// </summary>
        private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalwhere = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false, false);
            __target.MouseUp(__marshalwhere);
        }

        private static Delegates.Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;

        /// <summary>
        /// Slot 25. A zero dragMessage pointer becomes a null message, because
        /// __GetOrCreateInstance returns null for zero.
        /// </summary>
        private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where, uint code, global::System.IntPtr dragMessage)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalwhere = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false, false);
            var __marshaldragMessage = Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, true);
            __target.MouseMoved(__marshalwhere, code, __marshaldragMessage);
        }

        private static Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;

        /// <summary>
        /// Slot 26.
        /// </summary>
        private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool active)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.WindowActivated(active);
        }

        private static Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;

        /// <summary>
        /// Slot 27. The key bytes are decoded from UTF-8 by the marshaller, while numBytes keeps
        /// the native count.
        /// </summary>
        private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.KeyDown(bytes, numBytes);
        }

        private static Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;

        /// <summary>
        /// Slot 28, with the same marshalling as KeyDown.
        /// </summary>
        private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.KeyUp(bytes, numBytes);
        }

        private static Delegates.Action___IntPtr _PulseDelegateInstance;

        /// <summary>
        /// Slot 29.
        /// </summary>
        private static void _PulseDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.Pulse();
        }

        private static Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;

        /// <summary>
        /// Slot 30.
        /// </summary>
        private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalwhere = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false, false);
            __target.FrameMoved(__marshalwhere);
        }

        private static Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;

        /// <summary>
        /// Slot 31. The width and height arrive as plain floats.
        /// </summary>
        private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float width, float height)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.FrameResized(width, height);
        }

        private static Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;

        /// <summary>
        /// Slot 32. The scroll view is wrapped with skipVTables true.
        /// </summary>
        private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr scrollView)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalscrollView = global::Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, true);
            __target.TargetedByScrollView(__marshalscrollView);
        }

        private static Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;

        /// <summary>
        /// Slot 33. The region is wrapped with skipVTables true.
        /// </summary>
        private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalregion = global::Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, true);
            __target.ConstrainClippingRegion(__marshalregion);
        }

        private static Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;

        /// <summary>
        /// Slot 34. The drawing mode enum passes through without conversion.
        /// </summary>
        private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.DrawingMode mode)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.SetDrawingMode(mode);
        }

        private static Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;

        /// <summary>
        /// Slot 35.
        /// </summary>
        private static void _SetPenSizeDelegateHook(global::System.IntPtr __instance, float size)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.SetPenSize(size);
        }

        private static Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetViewColorDelegateInstance;

        /// <summary>
        /// Slot 36. The colour arrives by value as the native struct and is wrapped through
        /// RgbColor.__CreateInstance instead of the map.
        /// </summary>
        private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalcolor = Fentato.Interface.RgbColor.__CreateInstance(color);
            __target.SetViewColor(__marshalcolor);
        }

        private static Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetHighColorDelegateInstance;

        /// <summary>
        /// Slot 37, with the same by-value colour handling.
        /// </summary>
        private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalcolor = Fentato.Interface.RgbColor.__CreateInstance(color);
            __target.SetHighColor(__marshalcolor);
        }

        private static Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetLowColorDelegateInstance;

        /// <summary>
        /// Slot 38, with the same by-value colour handling.
        /// </summary>
        private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalcolor = Fentato.Interface.RgbColor.__CreateInstance(color);
            __target.SetLowColor(__marshalcolor);
        }

        private static Delegates.Action___IntPtr___IntPtr_uint _SetFontDelegateInstance;

        /// <summary>
        /// Slot 39. The font is wrapped with saveInstance and skipVTables false, and the mask
        /// passes through.
        /// </summary>
        private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint mask)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalfont = global::Fentato.Interface.BFont.__GetOrCreateInstance(font, false, false);
            __target.SetFont(__marshalfont, mask);
        }

        private static Delegates.Action___IntPtr_uint _SetFlagsDelegateInstance;

        /// <summary>
        /// Slot 40.
        /// </summary>
        private static void _SetFlagsDelegateHook(global::System.IntPtr __instance, uint flags)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.SetFlags(flags);
        }

        private static Delegates.Action___IntPtr_uint _SetResizingModeDelegateInstance;

        /// <summary>
        /// Slot 41.
        /// </summary>
        private static void _SetResizingModeDelegateHook(global::System.IntPtr __instance, uint mode)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.SetResizingMode(mode);
        }

        private static Delegates.Action___IntPtr___IntPtr _ScrollTo_1DelegateInstance;

        /// <summary>
        /// Slot 42. ScrollTo_1 is the point overload, and the point is wrapped like the mouse
        /// hooks' points.
        /// </summary>
        private static void _ScrollTo_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalwhere = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false, false);
            __target.ScrollTo(__marshalwhere);
        }

        private static Delegates.Action___IntPtr_bool _MakeFocusDelegateInstance;

        /// <summary>
        /// Slot 43.
        /// </summary>
        private static void _MakeFocusDelegateHook(global::System.IntPtr __instance, bool focus)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.MakeFocus(focus);
        }

        private static Delegates.Action___IntPtr _ShowDelegateInstance;

        /// <summary>
        /// Slot 44.
        /// </summary>
        private static void _ShowDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.Show();
        }

        private static Delegates.Action___IntPtr _HideDelegateInstance;

        /// <summary>
        /// Slot 45.
        /// </summary>
        private static void _HideDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.Hide();
        }

        /// <summary>
        /// The matching hook is defined near SetupVTables, together with the other hooks that take
        /// float pointers.
        /// </summary>
        private static Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;

        private static Fentato.Interface.Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;

        /// <summary>
        /// Slot 47; slot 46 belongs to GetPreferredSize.
        /// </summary>
        private static void _ResizeToPreferredDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.ResizeToPreferred();
        }

        private static Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;

        /// <summary>
        /// Slot 48.
        /// </summary>
        private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalupdateRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false);
            __target.DrawAfterChildren(__marshalupdateRect);
        }

        private static Delegates.Action___IntPtr___IntPtr _MinSizeDelegateInstance;

        /// <summary>
        /// Slot 49. The native caller passes a hidden result pointer first and the instance second.
        /// The managed BSize is copied into that storage, and a null result throws because there
        /// would be nothing to copy.
        /// </summary>
        private static unsafe void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __ret = __target.MinSize();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static Delegates.Action___IntPtr___IntPtr _MaxSizeDelegateInstance;

        /// <summary>
        /// Slot 50, with the same hidden-result handling as MinSize.
        /// </summary>
        private static unsafe void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __ret = __target.MaxSize();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static Delegates.Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;

        /// <summary>
        /// Slot 51, with the same hidden-result handling.
        /// </summary>
        private static unsafe void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __ret = __target.PreferredSize();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static Delegates.Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;

        /// <summary>
        /// Slot 52. The alignment struct is copied into the native result storage in the same way.
        /// </summary>
        private static unsafe void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __ret = __target.LayoutAlignment();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BAlignment.__Internal*) @return = *(global::Fentato.Interface.BAlignment.__Internal*) __ret.__Instance;
        }

        private static Fentato.Interface.Delegates.Func_bool___IntPtr _HasHeightForWidthDelegateInstance;

        /// <summary>
        /// Slot 53.
        /// </summary>
        private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __ret = __target.HasHeightForWidth();
            return __ret;
        }

        /// <summary>
        /// The matching hook is defined near SetupVTables and turns its float pointers into ref
        /// parameters.
        /// </summary>
        private static Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;

        private static Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;

        /// <summary>
        /// Slot 55; slot 54 belongs to GetHeightForWidth.
        /// </summary>
        private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshallayout = global::Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false, false);
            __target.SetLayout(__marshallayout);
        }

        private static Delegates.Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;

        /// <summary>
        /// Slot 56.
        /// </summary>
        private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr __instance, bool descendants)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.LayoutInvalidated(descendants);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr _DoLayoutDelegateInstance;

        /// <summary>
        /// Slot 57.
        /// </summary>
        private static void _DoLayoutDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.DoLayout();
        }

        private static Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;

        /// <summary>
        /// Slot 58. The point arrives by value and is wrapped through __CreateInstance.
        /// </summary>
        private static unsafe bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalpoint = global::Fentato.Interface.BPoint.__CreateInstance(point);
            // _tip points to a native tooltip pointer. The inner pointer is read and wrapped, and
            // a zero _tip gives a null tooltip.
            var __marshal_tip = global::Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == global::System.IntPtr.Zero ? global::System.IntPtr.Zero : new IntPtr((void*) *(void**) _tip), false, false);
            var __ret = __target.GetToolTipAt(__marshalpoint, __marshal_tip);
            return __ret;
        }

        private static Delegates.Action___IntPtr _LayoutChangedDelegateInstance;

        /// <summary>
        /// Slot 59; slots 60 to 63 are not routed.
        /// </summary>
        private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.LayoutChanged();
        }

        private static Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _SetTargetForItemsDelegateInstance;

        /// <summary>
        /// Slot 64. The target handler is wrapped with skipVTables true before the virtual
        /// SetTargetForItems runs.
        /// </summary>
        private static int _SetTargetForItemsDelegateHook(global::System.IntPtr __instance, global::System.IntPtr target)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshaltarget = global::Fentato.App.BHandler.__GetOrCreateInstance(target, false, true);
            var __ret = __target.SetTargetForItems(__marshaltarget);
            return __ret;
        }

        private static Fentato.Interface.Delegates.Func_int___IntPtr_Fentato_App_BMessenger___Internal _SetTargetForItems_1DelegateInstance;

        /// <summary>
        /// Slot 65. Forwards to the messenger overload of SetTargetForItems.
        /// </summary>
        private static unsafe int _SetTargetForItems_1DelegateHook(global::System.IntPtr __instance, global::Fentato.App.BMessenger.__Internal messenger)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalmessenger = global::Fentato.App.BMessenger.__CreateInstance(messenger);
            Fentato.App.BMessenger.__Internal.dtor((new IntPtr(&messenger)));
            var __ret = __target.SetTargetForItems(__marshalmessenger);
            return __ret;
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;

        /// <summary>
        /// Slot 66, the same slot SetEnabled invokes through __VTables.
        /// </summary>
        private static void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool enable)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.SetEnabled(enable);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _SetRadioModeDelegateInstance;

        /// <summary>
        /// Slot 67.
        /// </summary>
        private static void _SetRadioModeDelegateHook(global::System.IntPtr __instance, bool on)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.SetRadioMode(on);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_bool _SetTriggersEnabledDelegateInstance;

        /// <summary>
        /// Slot 68.
        /// </summary>
        private static void _SetTriggersEnabledDelegateHook(global::System.IntPtr __instance, bool enable)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.SetTriggersEnabled(enable);
        }

        private static Fentato.Interface.Delegates.Action___IntPtr_float _SetMaxContentWidthDelegateInstance;

        /// <summary>
        /// Slot 69.
        /// </summary>
        private static void _SetMaxContentWidthDelegateHook(global::System.IntPtr __instance, float maxWidth)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            __target.SetMaxContentWidth(maxWidth);
        }

        private static Delegates.Action___IntPtr___IntPtr _ScreenLocationDelegateInstance;

        /// <summary>
        /// Slot 70. Like the size hooks, it writes the managed point into the native result
        /// pointer, and a null result throws.
        /// </summary>
        private static unsafe void _ScreenLocationDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __ret = __target.ScreenLocation();
            if (ReferenceEquals(__ret, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BPoint.__Internal*) @return = *(global::Fentato.Interface.BPoint.__Internal*) __ret.__Instance;
        }

        private static Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BMenu_add_state _AddDynamicItemDelegateInstance;

        /// <summary>
        /// Slot 71. The AddState value passes through and the bool result goes back.
        /// </summary>
        private static bool _AddDynamicItemDelegateHook(global::System.IntPtr __instance, Fentato.Interface.BMenu.AddState state)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __ret = __target.AddDynamicItem(state);
            return __ret;
        }

        private static Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawBackgroundDelegateInstance;

        /// <summary>
        /// Slot 72.
        /// </summary>
        private static void _DrawBackgroundDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var __target = Fentato.Interface.BMenu.__GetInstance(__instance);
            var __marshalupdateRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false);
            __target.DrawBackground(__marshalupdateRect);
        }

        /// <summary>
        /// When the table set is empty, the getter fills it with the pointer currently at the start
        /// of the native object. That pointer is only meaningful after the native constructor has
        /// written it.
        /// </summary>
        internal override unsafe CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                {
                    __vtables.Tables = new IntPtr[] { ((IntPtr*) __Instance)[0] };
                }
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// When the current set is transient, replaces __VTables with the loader's shared tables.
        /// destructorOnly chooses which managed table is written into the object.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Slot 46. The float pointers become ref parameters, so a managed override writes the
        /// native caller's width and height in place.
        /// </summary>
        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BMenu.__GetInstance(__instance);
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        /// <summary>
        /// Slot 54. The width is passed by value, and min, max and preferred are written through to
        /// native storage.
        /// </summary>
        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BMenu.__GetInstance(__instance);
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// Builds, once, the two managed copies of the native table that BMenu objects are switched
        /// to. Every object is handed the same VTables instance, which holds the original native
        /// table.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// volatile, so the unlocked check in SetupVTables sees the tables fully built once
            /// another thread has set the flag.
            /// </summary>
            private static volatile bool initialized;
            /// <summary>
            /// One-element arrays, because the class has a single vtable. Element 0 of this one is
            /// the full managed table.
            /// </summary>
            private static unsafe readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
            /// <summary>
            /// The table in which only the destructor slot is redirected.
            /// </summary>
            private static unsafe readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
            /// <summary>
            /// Holds 64 function pointers, one per hook, in the order the static constructor
            /// assigns them. The slot each pointer lands in is decided only in SetupVTables.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[64];
            private static CppSharp.Runtime.VTables VTables = new CppSharp.Runtime.VTables();
            /// <summary>
            /// Passed to every CloneTable call. As a static field, the list stays reachable for the
            /// life of the process.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Attaches each static hook to its delegate field and converts each delegate to a
            /// native function pointer. This runs before the first SetupVTables call, because a
            /// static constructor completes before any static member is used.
            /// </summary>
            static unsafe VTableLoader()
            {
                // += on a null delegate field simply stores the hook.
                BMenu._dtorDelegateInstance += _dtorDelegateHook;

                BMenu._ArchiveDelegateInstance += _ArchiveDelegateHook;
                BMenu._PerformDelegateInstance += _PerformDelegateHook;
                BMenu._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                BMenu._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                BMenu._MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
                BMenu._SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
                BMenu._AddFilterDelegateInstance += _AddFilterDelegateHook;
                BMenu._RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
                BMenu._SetFilterListDelegateInstance += _SetFilterListDelegateHook;
                BMenu._ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
                BMenu._GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
                BMenu._SendNoticesDelegateInstance += _SendNoticesDelegateHook;
                BMenu._AttachedToWindowDelegateInstance += _AttachedToWindowDelegateHook;
                BMenu._AllAttachedDelegateInstance += _AllAttachedDelegateHook;
                BMenu._DetachedFromWindowDelegateInstance += _DetachedFromWindowDelegateHook;
                BMenu._AllDetachedDelegateInstance += _AllDetachedDelegateHook;
                BMenu._DrawDelegateInstance += _DrawDelegateHook;
                BMenu._MouseDownDelegateInstance += _MouseDownDelegateHook;
                BMenu._MouseUpDelegateInstance += _MouseUpDelegateHook;
                BMenu._MouseMovedDelegateInstance += _MouseMovedDelegateHook;
                BMenu._WindowActivatedDelegateInstance += _WindowActivatedDelegateHook;
                BMenu._KeyDownDelegateInstance += _KeyDownDelegateHook;
                BMenu._KeyUpDelegateInstance += _KeyUpDelegateHook;
                BMenu._PulseDelegateInstance += _PulseDelegateHook;
                BMenu._FrameMovedDelegateInstance += _FrameMovedDelegateHook;
                BMenu._FrameResizedDelegateInstance += _FrameResizedDelegateHook;
                BMenu._TargetedByScrollViewDelegateInstance += _TargetedByScrollViewDelegateHook;
                BMenu._ConstrainClippingRegionDelegateInstance += _ConstrainClippingRegionDelegateHook;
                BMenu._SetDrawingModeDelegateInstance += _SetDrawingModeDelegateHook;
                BMenu._SetPenSizeDelegateInstance += _SetPenSizeDelegateHook;
                BMenu._SetViewColorDelegateInstance += _SetViewColorDelegateHook;
                BMenu._SetHighColorDelegateInstance += _SetHighColorDelegateHook;
                BMenu._SetLowColorDelegateInstance += _SetLowColorDelegateHook;
                BMenu._SetFontDelegateInstance += _SetFontDelegateHook;
                BMenu._SetFlagsDelegateInstance += _SetFlagsDelegateHook;
                BMenu._SetResizingModeDelegateInstance += _SetResizingModeDelegateHook;
                BMenu._ScrollTo_1DelegateInstance += _ScrollTo_1DelegateHook;
                BMenu._MakeFocusDelegateInstance += _MakeFocusDelegateHook;
                BMenu._ShowDelegateInstance += _ShowDelegateHook;
                BMenu._HideDelegateInstance += _HideDelegateHook;
                BMenu._GetPreferredSizeDelegateInstance += _GetPreferredSizeDelegateHook;
                BMenu._ResizeToPreferredDelegateInstance += _ResizeToPreferredDelegateHook;
                BMenu._DrawAfterChildrenDelegateInstance += _DrawAfterChildrenDelegateHook;
                BMenu._MinSizeDelegateInstance += _MinSizeDelegateHook;
                BMenu._MaxSizeDelegateInstance += _MaxSizeDelegateHook;
                BMenu._PreferredSizeDelegateInstance += _PreferredSizeDelegateHook;
                BMenu._LayoutAlignmentDelegateInstance += _LayoutAlignmentDelegateHook;
                BMenu._HasHeightForWidthDelegateInstance += _HasHeightForWidthDelegateHook;
                BMenu._GetHeightForWidthDelegateInstance += _GetHeightForWidthDelegateHook;
                BMenu._SetLayoutDelegateInstance += _SetLayoutDelegateHook;
                BMenu._LayoutInvalidatedDelegateInstance += _LayoutInvalidatedDelegateHook;
                BMenu._DoLayoutDelegateInstance += _DoLayoutDelegateHook;
                BMenu._GetToolTipAtDelegateInstance += _GetToolTipAtDelegateHook;
                BMenu._LayoutChangedDelegateInstance += _LayoutChangedDelegateHook;
                BMenu._SetTargetForItemsDelegateInstance += _SetTargetForItemsDelegateHook;
                BMenu._SetTargetForItems_1DelegateInstance += _SetTargetForItems_1DelegateHook;
                BMenu._SetEnabledDelegateInstance += _SetEnabledDelegateHook;
                BMenu._SetRadioModeDelegateInstance += _SetRadioModeDelegateHook;
                BMenu._SetTriggersEnabledDelegateInstance += _SetTriggersEnabledDelegateHook;
                BMenu._SetMaxContentWidthDelegateInstance += _SetMaxContentWidthDelegateHook;
                BMenu._ScreenLocationDelegateInstance += _ScreenLocationDelegateHook;
                BMenu._AddDynamicItemDelegateInstance += _AddDynamicItemDelegateHook;
                BMenu._DrawBackgroundDelegateInstance += _DrawBackgroundDelegateHook;

                // Thunks[0] is the destructor hook; Thunks[1] to Thunks[63] follow the field order
                // above.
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
                Thunks[55] = Marshal.GetFunctionPointerForDelegate(_SetTargetForItemsDelegateInstance);
                Thunks[56] = Marshal.GetFunctionPointerForDelegate(_SetTargetForItems_1DelegateInstance);
                Thunks[57] = Marshal.GetFunctionPointerForDelegate(_SetEnabledDelegateInstance);
                Thunks[58] = Marshal.GetFunctionPointerForDelegate(_SetRadioModeDelegateInstance);
                Thunks[59] = Marshal.GetFunctionPointerForDelegate(_SetTriggersEnabledDelegateInstance);
                Thunks[60] = Marshal.GetFunctionPointerForDelegate(_SetMaxContentWidthDelegateInstance);
                Thunks[61] = Marshal.GetFunctionPointerForDelegate(_ScreenLocationDelegateInstance);
                Thunks[62] = Marshal.GetFunctionPointerForDelegate(_AddDynamicItemDelegateInstance);
                Thunks[63] = Marshal.GetFunctionPointerForDelegate(_DrawBackgroundDelegateInstance);
            }

            /// <summary>
            /// Initializes the shared tables from the first object passed in, then writes one of
            /// the managed tables into that object's vtable pointer and returns the shared VTables.
            /// </summary>
            public static unsafe CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking: the unlocked read skips the lock once initialized is
                // true. The locked re-check stops two threads that both read false from building
                // the tables twice.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Captures the object's current vtable pointer, which is still the
                            // native one. Managed calls to base virtual methods go through this
                            // captured table, not through the thunks.
                            VTables.Tables = new IntPtr[] {*(IntPtr*) instance};
                            VTables.Methods = new Delegate[1][];

                            // Clones the native table for the destructor-only variant. The same
                            // 0x4F count later sizes the delegate array, so the two must change
                            // together.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 0x4F, 2);
                            // Only slot 1 is redirected, to the destructor hook. Every other slot
                            // keeps whatever CloneTable put there.
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];

                            // The full variant starts from its own clone, so patching it leaves
                            // the destructor-only table unchanged.
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 0x4F, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            // Slot 6 is skipped and keeps its cloned entry, so Thunks[5] goes to
                            // slot 7.
                            ManagedVTables[0][7] = Thunks[5];
                            ManagedVTables[0][8] = Thunks[6];
                            ManagedVTables[0][9] = Thunks[7];
                            ManagedVTables[0][10] = Thunks[8];
                            ManagedVTables[0][11] = Thunks[9];
                            ManagedVTables[0][12] = Thunks[10];
                            ManagedVTables[0][13] = Thunks[11];
                            ManagedVTables[0][14] = Thunks[12];
                            // Slots 15 to 17 are skipped as well. Mapping resumes with Thunks[13]
                            // at slot 18 and advances one for one up to Thunks[54] at slot 59.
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
                            // Slots 60 to 63 keep their cloned entries. Slots 64 to 72 take the
                            // menu's own virtual methods, matching the indices that
                            // SetTargetForItems, SetEnabled, ScreenLocation, AddDynamicItem and
                            // DrawBackground pass to GetMethodDelegate.
                            ManagedVTables[0][64] = Thunks[55];
                            ManagedVTables[0][65] = Thunks[56];
                            ManagedVTables[0][66] = Thunks[57];
                            ManagedVTables[0][67] = Thunks[58];
                            ManagedVTables[0][68] = Thunks[59];
                            ManagedVTables[0][69] = Thunks[60];
                            ManagedVTables[0][70] = Thunks[61];
                            ManagedVTables[0][71] = Thunks[62];
                            ManagedVTables[0][72] = Thunks[63];

                            // Sized to the same entry count as the cloned tables.
                            VTables.Methods[0] = new Delegate[0x4F];
                            // Set last, after every table is complete, so a thread that passes the
                            // unlocked check never sees partial tables.
                            initialized = true;
                        }
                    }
                }

                // The first word of the native object is its vtable pointer. Overwriting it
                // switches all later virtual calls on this object to the chosen managed table.
                if (destructorOnly)
                    *(void**) (instance + 0) = ManagedVTablesDtorOnly[0];
                else
                    *(void**) (instance + 0) = ManagedVTables[0];

                // Every object gets the same VTables instance, whose Tables entry is the native
                // table captured at initialization.
                return VTables;
            }
        }

        #endregion

        /// <summary>
        /// A sequential mirror of the native object's memory, fixed at 464 bytes. __CopyValue and
        /// the allocating constructors rely on this size, and the vtable pointer that SetupVTables
        /// overwrites is the first field, so field order and types must stay in step with the
        /// native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 464)]
        public unsafe struct __Internal
        {
            /// <summary>
            /// Offset zero, the word read by __VTables and rewritten by SetupVTables and Dispose.
            /// </summary>
            internal global::System.IntPtr vptr_BArchivable;

            internal int fArchivingToken;

            internal uint _reserved;

            internal int fToken;

            internal IntPtr fName;

            internal IntPtr fLooper;

            internal IntPtr fNextHandler;

            internal IntPtr fFilters;

            internal IntPtr fObserverList;

            /// <summary>
            /// Fixed buffers reserve raw space so that later fields land at their native offsets.
            /// </summary>
            internal fixed uint _reserved1[3];

            internal int _unused_int1;

            internal uint fFlags;

            /// <summary>
            /// Embedded structs are laid out inline, not as pointers.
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
            /// The rectangle is stored inline, so its struct size shifts every field after it.
            /// </summary>
            internal global::Fentato.Interface.BRect.__Internal fBounds;

            internal IntPtr fShelf;

            internal uint fEventMask;

            internal uint fEventOptions;

            internal uint fMouseEventOptions;

            internal IntPtr fLayoutData;

            internal IntPtr fToolTip;

            /// <summary>
            /// Six reserved words, so that the fields after it start at their native offsets.
            /// </summary>
            internal fixed uint _reserved2[6];

            internal IntPtr fChosenItem;

            /// <summary>
            /// The item list is stored inline as a native BList.
            /// </summary>
            internal global::Fentato.Support.BList.__Internal fItems;

            internal global::Fentato.Interface.BRect.__Internal fPad;

            internal IntPtr fSelected;

            internal IntPtr fCachedMenuWindow;

            internal IntPtr fSuper;

            internal IntPtr fSuperitem;

            internal global::Fentato.Interface.BRect.__Internal fSuperbounds;

            internal float fAscent;

            internal float fDescent;

            internal float fFontHeight;

            internal uint fState1;

            internal global::Fentato.Interface.MenuLayout fLayout;

            internal IntPtr fExtraRect;

            internal float fMaxContentWidth;

            internal IntPtr fInitMatrixSize;

            internal IntPtr fExtraMenuData;

            internal IntPtr fLayoutData1;

            internal int _reserved3;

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
            /// Each import is cdecl and takes the native object as an explicit first argument. The
            /// entry points are the library's C++ symbol names, so a signature change on either
            /// side fails when the call is first made.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenuC2EPKc11menu_layout")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, global::Fentato.Interface.MenuLayout layout);

            /// <summary>
            /// The width-and-height constructor, used by the matching public constructor.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenuC2EPKcff")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, float width, float height);

            /// <summary>
            /// The archive constructor. The archive is passed as a raw pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenuC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenuC2E5BRectPKcjj11menu_layoutb")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, uint resizeMask, uint flags, global::Fentato.Interface.MenuLayout layout, bool resizeToFit);

            /// <summary>
            /// A static factory, so there is no instance argument.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu16InvalidateLayoutEv")]
            internal static extern void InvalidateLayout(global::System.IntPtr __instance);

            /// <summary>
            /// I1 marshals the return as a one-byte bool to match the native bool, instead of the
            /// default four-byte conversion.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu7AddItemEP9BMenuItem")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AddItem(global::System.IntPtr __instance, global::System.IntPtr item);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu7AddItemEP9BMenuItemi")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AddItem(global::System.IntPtr __instance, global::System.IntPtr item, int index);

            /// <summary>
            /// The item-and-frame overload, reached from AddItem(item, frame).
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu7AddItemEP9BMenuItem5BRect")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AddItem_1(global::System.IntPtr __instance, global::System.IntPtr item, global::System.IntPtr frame);

            /// <summary>
            /// The submenu-append overload, which shares the AddItem_1 name with the item-and-frame
            /// import.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu7AddItemEPS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AddItem_1(global::System.IntPtr __instance, global::System.IntPtr menu);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu7AddItemEPS_i")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AddItem_2(global::System.IntPtr __instance, global::System.IntPtr menu, int index);

            /// <summary>
            /// The menu-and-frame overload, which shares the AddItem name with the item import.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu7AddItemEPS_5BRect")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AddItem(global::System.IntPtr __instance, global::System.IntPtr menu, global::System.IntPtr frame);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu7AddListEP5BListi")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AddList(global::System.IntPtr __instance, global::System.IntPtr list, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu16AddSeparatorItemEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AddSeparatorItem(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu10RemoveItemEP9BMenuItem")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool RemoveItem(global::System.IntPtr __instance, global::System.IntPtr item);

            /// <summary>
            /// Returns the removed item's pointer instead of a bool, so it has no I1 attribute.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu10RemoveItemEi")]
            internal static extern global::System.IntPtr RemoveItem(global::System.IntPtr __instance, int index);

            /// <summary>
            /// All three arguments pass through unchanged.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu11RemoveItemsEiib")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool RemoveItems(global::System.IntPtr __instance, int index, int count, bool deleteItems);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu10RemoveItemEPS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool RemoveItem_1(global::System.IntPtr __instance, global::System.IntPtr menu);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu6ItemAtEi")]
            internal static extern global::System.IntPtr ItemAt(global::System.IntPtr __instance, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu9SubmenuAtEi")]
            internal static extern global::System.IntPtr SubmenuAt(global::System.IntPtr __instance, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu10CountItemsEv")]
            internal static extern int CountItems(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu7IndexOfEP9BMenuItem")]
            internal static extern int IndexOf(global::System.IntPtr __instance, global::System.IntPtr item);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu7IndexOfEPS_")]
            internal static extern int IndexOf_1(global::System.IntPtr __instance, global::System.IntPtr menu);

            /// <summary>
            /// The command value is passed as an unsigned 32-bit integer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu8FindItemEj")]
            internal static extern global::System.IntPtr FindItem(global::System.IntPtr __instance, uint command);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu8FindItemEPKc")]
            internal static extern global::System.IntPtr FindItem_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu18SetLabelFromMarkedEb")]
            internal static extern void SetLabelFromMarked(global::System.IntPtr __instance, bool on);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu17IsLabelFromMarkedEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsLabelFromMarked(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu9IsEnabledEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsEnabled(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu11IsRadioModeEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsRadioMode(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu18AreTriggersEnabledEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AreTriggersEnabled(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu19IsRedrawAfterStickyEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsRedrawAfterSticky(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu15MaxContentWidthEv")]
            internal static extern float MaxContentWidth(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu10FindMarkedEv")]
            internal static extern global::System.IntPtr FindMarked(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu15FindMarkedIndexEv")]
            internal static extern int FindMarkedIndex(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu9SupermenuEv")]
            internal static extern global::System.IntPtr Supermenu(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu9SuperitemEv")]
            internal static extern global::System.IntPtr Superitem(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu14SetItemMarginsEffff")]
            internal static extern void SetItemMargins(global::System.IntPtr __instance, float left, float top, float right, float bottom);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu14GetItemMarginsEPfS0_S0_S0_")]
            internal static extern void GetItemMargins(global::System.IntPtr __instance, float* _left, float* _top, float* _right, float* _bottom);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BMenu6LayoutEv")]
            internal static extern global::Fentato.Interface.MenuLayout Layout(global::System.IntPtr __instance);

            /// <summary>
            /// The protected Show(bool) uses this import directly, bypassing the virtual slot.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu4ShowEb")]
            internal static extern void Show(global::System.IntPtr __instance, bool selectFirstItem);

            /// <summary>
            /// specialRect may be a zero pointer, which is how Track passes a null rectangle.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu5TrackEbP5BRect")]
            internal static extern global::System.IntPtr Track(global::System.IntPtr __instance, bool startOpened, global::System.IntPtr specialRect);

            /// <summary>
            /// hook and state are raw pointers. The native side calls hook with this menu and
            /// state.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu15SetTrackingHookEPFbPS_PvES1_")]
            internal static extern void SetTrackingHook(global::System.IntPtr __instance, global::System.IntPtr hook, global::System.IntPtr state);

            /// <summary>
            /// compare is a native function pointer that receives two item pointers and returns an
            /// int.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu9SortItemsEPFiPK9BMenuItemS2_E")]
            internal static extern void SortItems(global::System.IntPtr __instance, global::System.IntPtr compare);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu9SwapItemsEii")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool SwapItems(global::System.IntPtr __instance, int indexA, int indexB);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu8MoveItemEii")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool MoveItem(global::System.IntPtr __instance, int indexFrom, int indexTo);

            /// <summary>
            /// The update rectangle is passed as its native pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BMenu9DrawItemsE5BRect")]
            internal static extern void DrawItems(global::System.IntPtr __instance, global::System.IntPtr updateRect);
        }
    }
}
