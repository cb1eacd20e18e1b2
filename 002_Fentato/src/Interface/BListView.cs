/*
 * Lets managed code create a native list view, call its methods, and receive the calls that native
 * code makes on its virtual methods. The public constructors allocate the native object with
 * AllocHGlobal, record it in the native-to-managed map kept by BArchivable, run a native
 * constructor, and then have VTableLoader repoint the object's vtable pointer at a cloned table.
 * In that table, selected slots lead to static hook methods. Each hook finds the managed wrapper
 * through __GetInstance and calls its virtual method. The list methods declared here reach the
 * native code through the table saved in __VTables. Invoker calls use the address 272 bytes past
 * the object start, and MiscData models the small union passed to DoMiscellaneous.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using Fentato.App;
using Fentato.Support;

namespace Fentato.Interface;

/// <summary>
/// Managed binding for the native BListView class.
/// </summary>
public partial class BListView : BView, IBInvoker, IDisposable
{
    /// <summary>
    /// Each static field holds the delegate whose function pointer VTableLoader puts into the
    /// replacement vtable. Keeping the delegate in a static field keeps it reachable for the life
    /// of the process, which a pointer from GetFunctionPointerForDelegate needs in order to stay
    /// callable. The fields are filled once in VTableLoader's static constructor. Their declaration
    /// order is the order of the Thunks entries 0 to 74: for example,
    /// _GetPreferredSizeDelegateInstance is the 42nd field and becomes Thunks[41].
    /// </summary>
    private static Delegates.Action___IntPtr _dtorDelegateInstance;
    private static Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;
    private static Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;
    private static Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;
    private static Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;
    private static Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;
    private static App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;
    private static App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;
    private static App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;
    private static App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;
    private static Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;
    private static Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;
    private static App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;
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
    private static Delegates.Action___IntPtr___IntPtr _ScrollToDelegateInstance;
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
    private static Delegates.Func_bool___IntPtr___IntPtr _AddItemDelegateInstance;
    private static Delegates.Func_bool___IntPtr___IntPtr_int _AddItem_1DelegateInstance;
    private static Delegates.Func_bool___IntPtr___IntPtr _AddListDelegateInstance;
    private static Delegates.Func_bool___IntPtr___IntPtr_int _AddList_1DelegateInstance;
    private static Delegates.Func_bool___IntPtr___IntPtr _RemoveItemDelegateInstance;
    private static Delegates.Func___IntPtr___IntPtr_int _RemoveItem_1DelegateInstance;
    private static Delegates.Func_bool___IntPtr_int_int _RemoveItemsDelegateInstance;
    private static Delegates.Action___IntPtr___IntPtr _SetSelectionMessageDelegateInstance;
    private static Delegates.Action___IntPtr___IntPtr _SetInvocationMessageDelegateInstance;
    private static Delegates.Action___IntPtr_Fentato_Interface_list_view_type _SetListTypeDelegateInstance;
    private static Delegates.Action___IntPtr _MakeEmptyDelegateInstance;
    private static Delegates.Func_int___IntPtr___IntPtr _InvokeDelegateInstance;
    private static Delegates.Action___IntPtr _SelectionChangedDelegateInstance;
    private static Delegates.Func_bool___IntPtr___IntPtr_int_bool _InitiateDragDelegateInstance;
    private static Delegates.Func_bool___IntPtr_Fentato_Interface_BListView_MiscCode___IntPtr _DoMiscellaneousDelegateInstance;
    private static Delegates.Action___IntPtr___IntPtr___IntPtr_bool _DrawItemDelegateInstance;
    private static App.Delegates.Func_int___IntPtr___IntPtr _SetMessageDelegateInstance;
    private static App.Delegates.Func_int___IntPtr___IntPtr___IntPtr _SetTargetDelegateInstance;
    private static App.Delegates.Func_int___IntPtr___IntPtr _SetTarget_1DelegateInstance;
    private static App.Delegates.Func_int___IntPtr___IntPtr _SetHandlerForReplyDelegateInstance;

    /// <summary>
    /// Wraps an existing native pointer without looking in the map or recording anything in it, so
    /// two calls on the same pointer give two distinct wrappers. This path does not set
    /// __ownsNativeInstance, so unless something else sets it, Dispose on such a wrapper leaves the
    /// memory to its owner.
    /// </summary>
    internal static unsafe BListView __CreateInstance(nint native, bool skipVTables = false)
    {
        // A zero pointer means no native object, and null is returned rather than a wrapper over
        // address zero.
        if (native == IntPtr.Zero)
            return null;
        return new BListView(native.ToPointer(), skipVTables);
    }

    /// <summary>
    /// Keeps one managed identity per native address where possible. An address already in the
    /// shared map returns its existing wrapper. Otherwise a new one is made, and it is recorded
    /// only when saveInstance is true, so the next lookup of the same pointer finds it.
    /// </summary>
    internal static BListView __GetOrCreateInstance(nint native, bool saveInstance = false, bool skipVTables = false)
    {
        if (native == IntPtr.Zero)
            return null;
        // The cast throws InvalidCastException if this address is mapped to an archivable wrapper
        // of another type.
        if (BArchivable.__TryGetNativeToManagedMapping(native, out BArchivable existing))
            return (BListView)existing;
        BListView created = __CreateInstance(native, skipVTables);
        // Getters such as ItemAt and SelectionMessage pass true here, so repeated calls for one
        // native pointer return one object. The hooks pass false, so their argument wrappers stay
        // unrecorded.
        if (saveInstance)
            BArchivable.__RecordNativeToManagedMapping(native, created);
        return created;
    }

    /// <summary>
    /// Every hook in this class starts here to turn the native this-pointer back into its wrapper.
    /// Unlike __GetOrCreateInstance it never creates one. A native call for an object that was
    /// never mapped, or whose mapping Dispose has removed, ends in an exception thrown inside the
    /// native callback.
    /// </summary>
    internal static BListView __GetInstance(nint native)
    {
        if (!BArchivable.__TryGetNativeToManagedMapping(native, out BArchivable existing))
            throw new Exception("No managed instance was found");
        BListView view = (BListView)existing;
        // For wrappers that own their memory, setup is re-run with destructorOnly false.
        // SetupVTables only acts while __VTables is still transient, so once a table has been
        // loaded this call changes nothing.
        if (view.__ownsNativeInstance)
            view.SetupVTables(false);
        return view;
    }

    /// <summary>
    /// Makes a wrapper that owns its own copy of the struct value, through __CopyValue and the
    /// private constructor below.
    /// </summary>
    internal static BListView __CreateInstance(__Internal native, bool skipVTables = false)
    {
        return new BListView(native, skipVTables);
    }

    /// <summary>
    /// Copies the struct bytes into fresh unmanaged memory of sizeof(__Internal), a layout declared
    /// as 432 bytes. No native copy constructor runs, so pointer fields inside the copy refer to
    /// the same objects as the source.
    /// </summary>
    private static unsafe void* __CopyValue(__Internal native)
    {
        nint copy = Marshal.AllocHGlobal(sizeof(__Internal));
        *(__Internal*)copy = native;
        // The caller takes ownership of this block and must release it with FreeHGlobal, which
        // Dispose does when __ownsNativeInstance is set.
        return copy.ToPointer();
    }

    /// <summary>
    /// The block made by __CopyValue belongs to this wrapper, so ownership is set here.
    /// </summary>
    private unsafe BListView(__Internal native, bool skipVTables = false)
        : this(__CopyValue(native), skipVTables)
    {
        __ownsNativeInstance = true;
        // Recording the copy's address lets later lookups of that address return this object.
        BArchivable.__RecordNativeToManagedMapping(__Instance, this);
    }

    /// <summary>
    /// Every constructor ends up here. A null pointer means a public constructor is about to
    /// allocate the object itself, so nothing else is done. Otherwise, unless skipVTables is set,
    /// the destructor-only table is installed if no table is loaded yet, so native destruction
    /// reaches the managed hook.
    /// </summary>
    protected unsafe BListView(void* native, bool skipVTables = false)
        : base(native, skipVTables)
    {
        if (native == null)
            return;
        if (!skipVTables)
            SetupVTables(true);
    }

    /// <summary>
    /// Chains to the protected constructor with a null pointer so the base wrapper starts empty,
    /// then builds the native object in memory this wrapper owns. The mapping is recorded before
    /// SetupVTables points the object at the hook table, so any hook that later fires finds its
    /// wrapper through __GetInstance.
    /// </summary>
    public unsafe BListView(BRect frame, string name, ListViewType type, uint resizeMask, uint flags = 637534208u)
        : this((void*)null, false)
    {
        // The native constructor receives the rectangle by value, so it needs real rectangle
        // memory to copy from, and a null frame cannot be turned into a zero pointer.
        if (frame is null)
            throw new ArgumentNullException("frame", "Cannot be null because it is passed by value.");
        // Only the rectangle's native address is taken; the native constructor copies the value,
        // and the managed BRect keeps its own memory.
        nint framePtr = frame.__Instance;
        // AllocHGlobal does not zero memory, so the block holds arbitrary bytes until the native
        // constructor below fills every field, including the vtable pointer at offset 0.
        __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
        // Set before the native call so that Dispose frees this block even if construction is cut
        // short later.
        __ownsNativeInstance = true;
        BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        // The entry point is an in-place constructor. It writes the native object, and its vtable
        // pointer, into the block just allocated, which SetupVTables reads on the next line.
        __Internal.ctor(__Instance, framePtr, name, type, resizeMask, flags);
        // Passes destructorOnly true exactly when the runtime type is BListView itself, so only
        // the destructor slots are redirected. For a subclass the full name differs, false is
        // passed, and every hooked slot is redirected, so the subclass's overrides receive native
        // calls such as Draw or AddItem. Nothing happens if __VTables was already loaded.
        SetupVTables(GetType().FullName == "Fentato.Interface.BListView");
    }

    /// <summary>
    /// Same allocation, registration and vtable sequence as the frame constructor, but uses the
    /// native constructor that takes a name, a list type and flags. Flags default to the same
    /// constant as the frame overload.
    /// </summary>
    public unsafe BListView(string name, ListViewType type = ListViewType.SingleSelectionList, uint flags = 637534208u)
        : this((void*)null, false)
    {
        __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
        __ownsNativeInstance = true;
        BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        __Internal.ctor(__Instance, name, type, flags);
        SetupVTables(GetType().FullName == "Fentato.Interface.BListView");
    }

    /// <summary>
    /// Same sequence using the native constructor that takes only a list type, single selection by
    /// default.
    /// </summary>
    public unsafe BListView(ListViewType type = ListViewType.SingleSelectionList)
        : this((void*)null, false)
    {
        __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
        __ownsNativeInstance = true;
        BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        __Internal.ctor(__Instance, type);
        SetupVTables(GetType().FullName == "Fentato.Interface.BListView");
    }

    /// <summary>
    /// Builds the native object from an archive message with the same allocate, record, construct
    /// and hook order as the other constructors.
    /// </summary>
    public unsafe BListView(BMessage data)
        : this((void*)null, false)
    {
        __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
        __ownsNativeInstance = true;
        BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        // A null archive reaches the native constructor as a zero pointer.
        nint dataPtr = data == null ? IntPtr.Zero : data.__Instance;
        __Internal.ctor(__Instance, dataPtr);
        SetupVTables(GetType().FullName == "Fentato.Interface.BListView");
    }

    /// <summary>
    /// Convenience overload that passes the fixed resize mask 4626 and the default flags constant
    /// to the main frame constructor.
    /// </summary>
    public BListView(BRect frame, string name, ListViewType type = ListViewType.SingleSelectionList)
        : this(frame, name, type, 4626u, 637534208u)
    {
    }

    /// <summary>
    /// On finalization the native destructor runs only if this wrapper owns the memory. For
    /// borrowed objects Dispose still removes the mapping and rewrites the vtable pointer, but
    /// leaves destruction to the owner.
    /// </summary>
    ~BListView()
    {
        Dispose(false, __ownsNativeInstance);
    }

    /// <summary>
    /// Releases the native side in an order that keeps the destructor from re-entering managed
    /// code. If __Instance is already zero the method returns at once, so repeated disposal does
    /// nothing.
    /// </summary>
    protected internal override unsafe void Dispose(bool disposing, bool callNativeDtor)
    {
        if (__Instance == IntPtr.Zero)
            return;
        // The mapping is removed first, and the next statement writes the table saved in __VTables
        // back into offset 0. As a result the native destructor runs through native slots rather
        // than _dtorDelegateHook, which would call Dispose again. Any later native call for this
        // address finds no wrapper.
        BArchivable.NativeToManagedMap.TryRemove(__Instance, out _);
        *(nint*)(__Instance + 0) = __VTables.Tables[0];
        // The destructor delegate comes from the saved table. It runs before the memory is freed
        // because the destructor still reads the object.
        if (callNativeDtor)
            __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0, 0).Invoke(__Instance);
        // Only a block this wrapper allocated is freed. Objects borrowed from native code stay
        // alive for their owner.
        if (__ownsNativeInstance)
            Marshal.FreeHGlobal(__Instance);
        // Zeroing the pointer makes the early return above stop any second call, for example the
        // finalizer after an explicit dispose.
        __Instance = IntPtr.Zero;
    }

    /// <summary>
    /// Forwarding overrides like this one are what the hooks reach. When native code archives the
    /// object through the hooked table, _ArchiveDelegateHook calls this method, so a subclass
    /// override can intercept the native call, while calling base keeps the inherited behaviour.
    /// </summary>
    public override int Archive(BMessage data, bool deep = true)
    {
        return base.Archive(data, deep);
    }

    /// <summary>
    /// Reached from _DrawDelegateHook with an unrecorded rectangle wrapper over the native update
    /// rectangle. That wrapper is only meaningful for the duration of the call.
    /// </summary>
    public override void Draw(BRect updateRect)
    {
        base.Draw(updateRect);
    }

    /// <summary>
    /// Called by _AttachedToWindowDelegateHook only when the hook table is installed, which for a
    /// plain BListView covers only the destructor, so this path is taken for subclasses.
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

    public override void FrameResized(float newWidth, float newHeight)
    {
        base.FrameResized(newWidth, newHeight);
    }

    public override void FrameMoved(BPoint newPosition)
    {
        base.FrameMoved(newPosition);
    }

    public override void TargetedByScrollView(BScrollView view)
    {
        base.TargetedByScrollView(view);
    }

    public override void WindowActivated(bool active)
    {
        base.WindowActivated(active);
    }

    /// <summary>
    /// Reached from _MessageReceivedDelegateHook. The message wrapper there is not recorded in the
    /// map, so a new wrapper may arrive for each native call unless one is already mapped.
    /// </summary>
    public override void MessageReceived(BMessage message)
    {
        base.MessageReceived(message);
    }

    public override void KeyDown(string bytes, int numBytes)
    {
        base.KeyDown(bytes, numBytes);
    }

    /// <summary>
    /// The point comes from _MouseDownDelegateHook as a wrapper over the native point argument,
    /// created with skipVTables false and not recorded.
    /// </summary>
    public override void MouseDown(BPoint @where)
    {
        base.MouseDown(@where);
    }

    public override void MouseUp(BPoint @where)
    {
        base.MouseUp(@where);
    }

    /// <summary>
    /// The drag message may be null: the hook turns a zero native pointer into a null wrapper
    /// before calling here.
    /// </summary>
    public override void MouseMoved(BPoint @where, uint code, BMessage dragMessage)
    {
        base.MouseMoved(@where, code, dragMessage);
    }

    public override void ResizeToPreferred()
    {
        base.ResizeToPreferred();
    }

    /// <summary>
    /// The ref parameters are bound in _GetPreferredSizeDelegateHook to the native float pointers,
    /// so values a subclass writes here land directly in the caller's native storage.
    /// </summary>
    public override void GetPreferredSize(ref float _width, ref float _height)
    {
        base.GetPreferredSize(ref _width, ref _height);
    }

    /// <summary>
    /// When called from _MinSizeDelegateHook, the returned BSize must not be null, because the hook
    /// copies its bytes into the native return slot.
    /// </summary>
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
    /// Defaults to focusing the view when called from managed code; native calls pass their own
    /// state through _MakeFocusDelegateHook.
    /// </summary>
    public override void MakeFocus(bool state = true)
    {
        base.MakeFocus(state);
    }

    /// <summary>
    /// The mask default 511 is forwarded unchanged; native calls supply their own mask through
    /// _SetFontDelegateHook.
    /// </summary>
    public override void SetFont(BFont font, uint mask = 511u)
    {
        base.SetFont(font, mask);
    }

    /// <summary>
    /// Virtual point overload reached from native code through slot 42 of the hook table; the two
    /// other ScrollTo overloads below go straight to native entry points.
    /// </summary>
    public override void ScrollTo(BPoint @where)
    {
        base.ScrollTo(@where);
    }

    /// <summary>
    /// Non-virtual overload resolved in the FentatoGlue library rather than through a vtable, so
    /// subclasses cannot intercept it and no hook runs.
    /// </summary>
    public void ScrollTo(float x, float y)
    {
        __Internal.ScrollTo(__Instance, x, y);
    }

    /// <summary>
    /// The delegate is read from slot 64 of the table saved in __VTables, not from the hooked table
    /// the object now points to. The hooked table has _AddItemDelegateHook at slot 64, so calling
    /// through the object's own table would loop back into managed code. Trace: native AddItem on a
    /// subclassed view goes to slot 64 of the hooked table, then the hook, then the subclass
    /// override, then base, then this line, then native AddItem. A null item is passed as a zero
    /// pointer.
    /// </summary>
    public virtual bool AddItem(BListItem item)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr___IntPtr>(0, 64, 0);
        nint itemPtr = item == null ? IntPtr.Zero : item.__Instance;
        return method.Invoke(__Instance, itemPtr);
    }

    /// <summary>
    /// Same pattern through slot 65 with an insertion index. Range handling happens in native code,
    /// and its boolean result is returned unchanged.
    /// </summary>
    public virtual bool AddItem(BListItem item, int atIndex)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr___IntPtr_int>(0, 65, 0);
        nint itemPtr = item == null ? IntPtr.Zero : item.__Instance;
        return method.Invoke(__Instance, itemPtr, atIndex);
    }

    /// <summary>
    /// Slot 66. The BList's native pointer is passed, so the native side reads the list object this
    /// wrapper refers to, and a null list becomes a zero pointer.
    /// </summary>
    public virtual bool AddList(BList newItems)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr___IntPtr>(0, 66, 0);
        nint listPtr = newItems is null ? IntPtr.Zero : newItems.__Instance;
        return method.Invoke(__Instance, listPtr);
    }

    /// <summary>
    /// Slot 67, inserting the whole list at the given index.
    /// </summary>
    public virtual bool AddList(BList newItems, int atIndex)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr___IntPtr_int>(0, 67, 0);
        nint listPtr = newItems is null ? IntPtr.Zero : newItems.__Instance;
        return method.Invoke(__Instance, listPtr, atIndex);
    }

    /// <summary>
    /// Slot 68, removing by item pointer; the result tells whether the native list held that item.
    /// </summary>
    public virtual bool RemoveItem(BListItem item)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr___IntPtr>(0, 68, 0);
        nint itemPtr = item == null ? IntPtr.Zero : item.__Instance;
        return method.Invoke(__Instance, itemPtr);
    }

    /// <summary>
    /// Slot 69. The removed item's pointer is wrapped with saveInstance true, so later lookups of
    /// that address, such as ItemAt after re-adding it, return this same object. A zero return
    /// gives null.
    /// </summary>
    public virtual BListItem RemoveItem(int index)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Func___IntPtr___IntPtr_int>(0, 69, 0);
        return BListItem.__GetOrCreateInstance(method.Invoke(__Instance, index), true, false);
    }

    /// <summary>
    /// Slot 70; index and count go to native code as given.
    /// </summary>
    public virtual bool RemoveItems(int index, int count)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr_int_int>(0, 70, 0);
        return method.Invoke(__Instance, index, count);
    }

    /// <summary>
    /// Slot 71; the message's native pointer, or zero for null, is handed to native code.
    /// </summary>
    public virtual void SetSelectionMessage(BMessage message)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 71, 0);
        nint messagePtr = message == null ? IntPtr.Zero : message.__Instance;
        method.Invoke(__Instance, messagePtr);
    }

    /// <summary>
    /// Slot 72, the invocation counterpart of SetSelectionMessage.
    /// </summary>
    public virtual void SetInvocationMessage(BMessage message)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 72, 0);
        nint messagePtr = message == null ? IntPtr.Zero : message.__Instance;
        method.Invoke(__Instance, messagePtr);
    }

    /// <summary>
    /// Read through a direct native entry point rather than a slot. The result is recorded in the
    /// map, so repeated calls return one wrapper while the mapping lasts, and a zero native result
    /// gives null.
    /// </summary>
    public BMessage SelectionMessage()
    {
        return BMessage.__GetOrCreateInstance(__Internal.SelectionMessage(__Instance), true, false);
    }

    /// <summary>
    /// Returns the command through its own native entry point, without building a message wrapper.
    /// </summary>
    public uint SelectionCommand()
    {
        return __Internal.SelectionCommand(__Instance);
    }

    /// <summary>
    /// Same recording behaviour as SelectionMessage, for the invocation message.
    /// </summary>
    public BMessage InvocationMessage()
    {
        return BMessage.__GetOrCreateInstance(__Internal.InvocationMessage(__Instance), true, false);
    }

    public uint InvocationCommand()
    {
        return __Internal.InvocationCommand(__Instance);
    }

    /// <summary>
    /// Slot 73; subclasses overriding SetListType receive native calls through
    /// _SetListTypeDelegateHook.
    /// </summary>
    public virtual void SetListType(ListViewType type)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_Fentato_Interface_list_view_type>(0, 73, 0);
        method.Invoke(__Instance, type);
    }

    public ListViewType ListType()
    {
        return __Internal.ListType(__Instance);
    }

    /// <summary>
    /// The index goes to native code unchecked; when the native call returns a zero pointer the
    /// result is null instead of a wrapper.
    /// </summary>
    public BListItem ItemAt(int index)
    {
        return BListItem.__GetOrCreateInstance(__Internal.ItemAt(__Instance, index), true, false);
    }

    /// <summary>
    /// The native IndexOf receives the point by value, so a real point is required and null is
    /// rejected before the call.
    /// </summary>
    public int IndexOf(BPoint point)
    {
        if (point is null)
            throw new ArgumentNullException("point", "Cannot be null because it is passed by value.");
        nint pointPtr = point.__Instance;
        return __Internal.IndexOf(__Instance, pointPtr);
    }

    /// <summary>
    /// A null item reaches native code as a zero pointer.
    /// </summary>
    public int IndexOf(BListItem item)
    {
        nint itemPtr = item == null ? IntPtr.Zero : item.__Instance;
        return __Internal.IndexOf_1(__Instance, itemPtr);
    }

    /// <summary>
    /// Wrapped and recorded like ItemAt; a zero result gives null.
    /// </summary>
    public BListItem FirstItem()
    {
        return BListItem.__GetOrCreateInstance(__Internal.FirstItem(__Instance), true, false);
    }

    public BListItem LastItem()
    {
        return BListItem.__GetOrCreateInstance(__Internal.LastItem(__Instance), true, false);
    }

    /// <summary>
    /// Direct native query; null becomes a zero pointer.
    /// </summary>
    public bool HasItem(BListItem item)
    {
        nint itemPtr = item == null ? IntPtr.Zero : item.__Instance;
        return __Internal.HasItem(__Instance, itemPtr);
    }

    public int CountItems()
    {
        return __Internal.CountItems(__Instance);
    }

    /// <summary>
    /// Slot 74 of the saved table.
    /// </summary>
    public virtual void MakeEmpty()
    {
        __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 74, 0).Invoke(__Instance);
    }

    public bool IsEmpty()
    {
        return __Internal.IsEmpty(__Instance);
    }

    /// <summary>
    /// The delegate is turned into a native function pointer that the native iteration calls with
    /// each item's raw pointer. A null delegate is passed as a zero pointer.
    /// </summary>
    public void DoForEach(Delegates.Func_bool___IntPtr func)
    {
        nint funcPtr = func == null ? IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(func);
        __Internal.DoForEach(__Instance, funcPtr);
    }

    /// <summary>
    /// The second overload forwards arg unchanged as the second argument of every callback
    /// invocation made by native code.
    /// </summary>
    public void DoForEach(Delegates.Func_bool___IntPtr___IntPtr func, nint arg)
    {
        nint funcPtr = func == null ? IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(func);
        __Internal.DoForEach(__Instance, funcPtr, arg);
    }

    /// <summary>
    /// The native result is treated as a pointer to item pointers, and only its first element is
    /// read and wrapped. For items stored at p0 and p1 the result wraps p0. A zero result, or a
    /// zero first element, gives null.
    /// </summary>
    public unsafe BListItem Items()
    {
        nint items = __Internal.Items(__Instance);
        nint first = items == IntPtr.Zero ? IntPtr.Zero : *(nint*)items;
        return BListItem.__GetOrCreateInstance(first, true, false);
    }

    public void InvalidateItem(int index)
    {
        __Internal.InvalidateItem(__Instance, index);
    }

    public void ScrollTo(int index)
    {
        __Internal.ScrollTo(__Instance, index);
    }

    public void ScrollToSelection()
    {
        __Internal.ScrollToSelection(__Instance);
    }

    /// <summary>
    /// With extend false the native call replaces the selection; the flag is passed through as
    /// given.
    /// </summary>
    public void Select(int index, bool extend = false)
    {
        __Internal.Select(__Instance, index, extend);
    }

    /// <summary>
    /// Range overload; from, to and extend reach native code unchanged.
    /// </summary>
    public void Select(int from, int to, bool extend = false)
    {
        __Internal.Select(__Instance, from, to, extend);
    }

    public bool IsItemSelected(int index)
    {
        return __Internal.IsItemSelected(__Instance, index);
    }

    /// <summary>
    /// The index parameter defaults to 0 and is forwarded to the native query.
    /// </summary>
    public int CurrentSelection(int index = 0)
    {
        return __Internal.CurrentSelection(__Instance, index);
    }

    /// <summary>
    /// Slot 75. The default null message reaches native code as a zero pointer.
    /// </summary>
    public virtual int Invoke(BMessage message = null)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr___IntPtr>(0, 75, 0);
        nint messagePtr = message == null ? IntPtr.Zero : message.__Instance;
        return method.Invoke(__Instance, messagePtr);
    }

    public void DeselectAll()
    {
        __Internal.DeselectAll(__Instance);
    }

    public void DeselectExcept(int exceptFrom, int exceptTo)
    {
        __Internal.DeselectExcept(__Instance, exceptFrom, exceptTo);
    }

    public void Deselect(int index)
    {
        __Internal.Deselect(__Instance, index);
    }

    /// <summary>
    /// Slot 76. Native selection changes on a subclassed view reach _SelectionChangedDelegateHook,
    /// and calling base ends up here.
    /// </summary>
    public virtual void SelectionChanged()
    {
        __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 76, 0).Invoke(__Instance);
    }

    /// <summary>
    /// Slot 77. The delegate is fetched before the point is checked, so a null point throws before
    /// any native call is made.
    /// </summary>
    public virtual bool InitiateDrag(BPoint @where, int index, bool wasSelected)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr___IntPtr_int_bool>(0, 77, 0);
        if (@where is null)
            throw new ArgumentNullException("@where", "Cannot be null because it is passed by value.");
        nint wherePtr = @where.__Instance;
        return method.Invoke(__Instance, wherePtr, index, wasSelected);
    }

    /// <summary>
    /// The comparator is converted to a native function pointer and receives two raw pointers per
    /// comparison. A null delegate is passed as a zero pointer.
    /// </summary>
    public void SortItems(Delegates.Func_int___IntPtr___IntPtr cmp)
    {
        nint cmpPtr = cmp == null ? IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(cmp);
        __Internal.SortItems(__Instance, cmpPtr);
    }

    public bool SwapItems(int a, int b)
    {
        // Both indices go to native code, whose boolean result is returned.
        return __Internal.SwapItems(__Instance, a, b);
    }

    public bool MoveItem(int from, int to)
    {
        return __Internal.MoveItem(__Instance, from, to);
    }

    public bool ReplaceItem(int index, BListItem item)
    {
        nint itemPtr = item == null ? IntPtr.Zero : item.__Instance;
        return __Internal.ReplaceItem(__Instance, index, itemPtr);
    }

    /// <summary>
    /// A BRect value is reserved on the stack, and the native call writes the result through the
    /// hidden return address passed as its first argument. The filled value is then wrapped through
    /// the by-value BRect factory.
    /// </summary>
    public unsafe BRect ItemFrame(int index)
    {
        BRect.__Internal frame = default;
        __Internal.ItemFrame(new IntPtr(&frame), __Instance, index);
        return BRect.__CreateInstance(frame, false);
    }

    /// <summary>
    /// Reached from _ResolveSpecifierDelegateHook. The handler returned here is converted back to
    /// its native pointer, or zero for null.
    /// </summary>
    public override BHandler ResolveSpecifier(BMessage message, int index, BMessage specifier, int what, string property)
    {
        return base.ResolveSpecifier(message, index, specifier, what, property);
    }

    public override int GetSupportedSuites(BMessage data)
    {
        return base.GetSupportedSuites(data);
    }

    /// <summary>
    /// Reached from _PerformDelegateHook with code and argument passed through unchanged.
    /// </summary>
    public override int Perform(uint code, nint arg)
    {
        return base.Perform(code, arg);
    }

    /// <summary>
    /// Slot 81. The struct's union bytes are copied into a stack local whose address goes to native
    /// code, so anything native code writes there is not copied back into the caller's MiscData.
    /// </summary>
    protected virtual unsafe bool DoMiscellaneous(MiscCode code, MiscData data)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr_Fentato_Interface_BListView_MiscCode___IntPtr>(0, 81, 0);
        MiscData.__Internal native = data.__Instance;
        nint dataPtr = new IntPtr(&native);
        return method.Invoke(__Instance, code, dataPtr);
    }

    /// <summary>
    /// Slot 82. A null item becomes a zero pointer, but the rectangle is required because its
    /// native memory is what gets passed.
    /// </summary>
    protected virtual void DrawItem(BListItem item, BRect itemRect, bool complete = false)
    {
        var method = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr___IntPtr_bool>(0, 82, 0);
        nint itemPtr = item == null ? IntPtr.Zero : item.__Instance;
        if (itemRect is null)
            throw new ArgumentNullException("itemRect", "Cannot be null because it is passed by value.");
        nint rectPtr = itemRect.__Instance;
        method.Invoke(__Instance, itemPtr, rectPtr, complete);
    }

    /// <summary>
    /// Each implicit conversion allocates and constructs a new native list view. For example,
    /// assigning a string to a BListView variable creates a single-selection list with that name
    /// and the default flags.
    /// </summary>
    public static implicit operator BListView(string name)
    {
        return new BListView(name, ListViewType.SingleSelectionList, 637534208u);
    }

    /// <summary>
    /// Builds a new list of the given type through the type-only constructor.
    /// </summary>
    public static implicit operator BListView(ListViewType type)
    {
        return new BListView(type);
    }

    /// <summary>
    /// Builds a new list from the archive through the message constructor.
    /// </summary>
    public static implicit operator BListView(BMessage data)
    {
        return new BListView(data);
    }

    /// <summary>
    /// Reads the pointer stored at that offset on every call. VTableLoader rewrites only the
    /// pointer at offset 0, so these slots still hold native implementations. Slots 2 to 5 are used
    /// by the invoker methods below.
    /// </summary>
    private static unsafe nint __InvokerSlot(nint instance, int slot)
    {
        // Reads a function pointer from the BInvoker subobject's own vtable at byte 272.
        return (*(nint**)(instance + 272))[slot];
    }

    /// <summary>
    /// Calls slot 2 of the invoker table. The this-argument is __Instance + 272 because native
    /// invoker methods expect the address of their own subobject; passing the object start would
    /// make them read the list view's fields instead.
    /// </summary>
    public virtual int SetMessage(BMessage message)
    {
        var method = Marshal.GetDelegateForFunctionPointer<Delegates.Func_int___IntPtr___IntPtr>(__InvokerSlot(__Instance, 2));
        nint messagePtr = message == null ? IntPtr.Zero : message.__Instance;
        return method.Invoke(__Instance + 272, messagePtr);
    }

    /// <summary>
    /// Non-virtual invoker getter, also given the adjusted address, with the result recorded like
    /// the other message getters.
    /// </summary>
    public BMessage Message()
    {
        return BMessage.__GetOrCreateInstance(__Internal.Message(__Instance + 272), true, false);
    }

    public uint Command()
    {
        return __Internal.Command(__Instance + 272);
    }

    /// <summary>
    /// Slot 3 of the invoker table; null handler or looper is passed as a zero pointer.
    /// </summary>
    public virtual int SetTarget(BHandler handler, BLooper looper = null)
    {
        var method = Marshal.GetDelegateForFunctionPointer<Delegates.Func_int___IntPtr___IntPtr___IntPtr>(__InvokerSlot(__Instance, 3));
        nint handlerPtr = handler == null ? IntPtr.Zero : handler.__Instance;
        nint looperPtr = looper == null ? IntPtr.Zero : looper.__Instance;
        return method.Invoke(__Instance + 272, handlerPtr, looperPtr);
    }

    /// <summary>
    /// Slot 4. The messenger is received by value on the native side, so it must not be null; the
    /// check comes after the delegate is fetched.
    /// </summary>
    public virtual int SetTarget(BMessenger messenger)
    {
        var method = Marshal.GetDelegateForFunctionPointer<Delegates.Func_int___IntPtr___IntPtr>(__InvokerSlot(__Instance, 4));
        if (messenger is null)
            throw new ArgumentNullException("messenger", "Cannot be null because it is passed by value.");
        nint messengerPtr = messenger.__Instance;
        return method.Invoke(__Instance + 272, messengerPtr);
    }

    /// <summary>
    /// Direct native query on the invoker address.
    /// </summary>
    public bool IsTargetLocal()
    {
        return __Internal.IsTargetLocal(__Instance + 272);
    }

    /// <summary>
    /// The looper argument is copied into a local pointer whose address is passed, matching the
    /// native pointer-to-pointer parameter. Only the returned handler reaches the caller.
    /// </summary>
    public unsafe BHandler Target(BLooper _looper = null)
    {
        nint looperPtr = _looper == null ? IntPtr.Zero : _looper.__Instance;
        nint looperRef = new IntPtr(&looperPtr);
        return BHandler.__GetOrCreateInstance(__Internal.Target(__Instance + 272, looperRef), true, false);
    }

    /// <summary>
    /// Native code constructs the messenger into a stack value through the hidden return address.
    /// The managed wrapper is built from that value before the temporary's native destructor runs,
    /// because building the wrapper reads the value first.
    /// </summary>
    public unsafe BMessenger Messenger()
    {
        BMessenger.__Internal native = default;
        __Internal.Messenger(new IntPtr(&native), __Instance + 272);
        BMessenger messenger = BMessenger.__CreateInstance(native, false);
        BMessenger.__Internal.dtor(new IntPtr(&native));
        return messenger;
    }

    /// <summary>
    /// Slot 5 of the invoker table.
    /// </summary>
    public virtual int SetHandlerForReply(BHandler handler)
    {
        var method = Marshal.GetDelegateForFunctionPointer<Delegates.Func_int___IntPtr___IntPtr>(__InvokerSlot(__Instance, 5));
        nint handlerPtr = handler == null ? IntPtr.Zero : handler.__Instance;
        return method.Invoke(__Instance + 272, handlerPtr);
    }

    public BHandler HandlerForReply()
    {
        return BHandler.__GetOrCreateInstance(__Internal.HandlerForReply(__Instance + 272), true, false);
    }

    /// <summary>
    /// The kind defaults to a fixed constant and is forwarded with the invoker address.
    /// </summary>
    public int InvokeNotify(BMessage message, uint kind = 1128879691u)
    {
        nint messagePtr = message == null ? IntPtr.Zero : message.__Instance;
        return __Internal.InvokeNotify(__Instance + 272, messagePtr, kind);
    }

    /// <summary>
    /// The timeout is passed as a 64-bit value and the native status code is returned.
    /// </summary>
    public int SetTimeout(long timeout)
    {
        return __Internal.SetTimeout(__Instance + 272, timeout);
    }

    public long Timeout()
    {
        return __Internal.Timeout(__Instance + 272);
    }

    /// <summary>
    /// Protected invoker call; its default kind is the same constant InvokeNotify uses.
    /// </summary>
    protected void BeginInvokeNotify(uint kind = 1128879691u)
    {
        __Internal.BeginInvokeNotify(__Instance + 272, kind);
    }

    protected void EndInvokeNotify()
    {
        __Internal.EndInvokeNotify(__Instance + 272);
    }

    /// <summary>
    /// Convenience overload that discards the notify flag the native call writes.
    /// </summary>
    protected uint InvokeKind()
    {
        bool notify = false;
        return InvokeKind(ref notify);
    }

    /// <summary>
    /// fixed pins the caller's bool so native code can write through its address during the call;
    /// the written value is visible in _notify on return.
    /// </summary>
    protected unsafe uint InvokeKind(ref bool _notify)
    {
        fixed (bool* __notify = &_notify)
        {
            return __Internal.InvokeKind(__Instance + 272, __notify);
        }
    }

    /// <summary>
    /// Static factory that asks native code to build an object from an archive. The result is
    /// wrapped through the BArchivable lookup and recorded, so it can be of another archivable
    /// type; a zero result gives null.
    /// </summary>
    public static BArchivable Instantiate(BMessage data)
    {
        nint dataPtr = data == null ? IntPtr.Zero : data.__Instance;
        return BArchivable.__GetOrCreateInstance(__Internal.Instantiate(dataPtr), true, false);
    }

    /// <summary>
    /// Exposes the same adjusted address the invoker methods use, for code that needs this object
    /// where a native invoker pointer is expected.
    /// </summary>
    public nint __PointerToBInvoker => __Instance + 272;

    /// <summary>
    /// Reached when native code destroys the object through slot 1 or 86 of a replacement table.
    /// Dispose(true, true) puts back the saved table before calling the native destructor, so that
    /// destructor does not come back here.
    /// </summary>
    private static void _dtorDelegateHook(nint __instance)
    {
        __GetInstance(__instance).Dispose(true, true);
    }

    /// <summary>
    /// The message pointer is wrapped with saveInstance false and skipVTables true. The result is a
    /// wrapper that is not recorded and does not touch the message's vtable, unless a mapped
    /// wrapper already exists, which is then reused. Most hooks below treat object arguments this
    /// way.
    /// </summary>
    private static int _ArchiveDelegateHook(nint __instance, nint data, bool deep)
    {
        BListView view = __GetInstance(__instance);
        BMessage message = BMessage.__GetOrCreateInstance(data, false, true);
        return view.Archive(message, deep);
    }

    /// <summary>
    /// Code and argument pass straight through; the int result returns to native code as the
    /// status.
    /// </summary>
    private static int _PerformDelegateHook(nint __instance, uint code, nint arg)
    {
        return __GetInstance(__instance).Perform(code, arg);
    }

    /// <summary>
    /// Wraps the archive message the same unrecorded way and returns the managed status to native
    /// code.
    /// </summary>
    private static int _AllUnarchivedDelegateHook(nint __instance, nint archive)
    {
        BListView view = __GetInstance(__instance);
        BMessage message = BMessage.__GetOrCreateInstance(archive, false, true);
        return view.AllUnarchived(message);
    }

    /// <summary>
    /// Same shape as the unarchived hook, for the archiving notification.
    /// </summary>
    private static int _AllArchivedDelegateHook(nint __instance, nint archive)
    {
        BListView view = __GetInstance(__instance);
        BMessage message = BMessage.__GetOrCreateInstance(archive, false, true);
        return view.AllArchived(message);
    }

    private static void _MessageReceivedDelegateHook(nint __instance, nint message)
    {
        BListView view = __GetInstance(__instance);
        BMessage received = BMessage.__GetOrCreateInstance(message, false, true);
        view.MessageReceived(received);
    }

    /// <summary>
    /// The next handler is wrapped without recording, so identity depends on whether a mapped
    /// wrapper already exists for that address.
    /// </summary>
    private static void _SetNextHandlerDelegateHook(nint __instance, nint handler)
    {
        BListView view = __GetInstance(__instance);
        BHandler next = BHandler.__GetOrCreateInstance(handler, false, true);
        view.SetNextHandler(next);
    }

    /// <summary>
    /// Filter wrappers follow the same unrecorded pattern; a zero pointer becomes null before
    /// AddFilter is called.
    /// </summary>
    private static void _AddFilterDelegateHook(nint __instance, nint filter)
    {
        BListView view = __GetInstance(__instance);
        BMessageFilter messageFilter = BMessageFilter.__GetOrCreateInstance(filter, false, true);
        view.AddFilter(messageFilter);
    }

    /// <summary>
    /// The managed boolean result is returned to native code unchanged.
    /// </summary>
    private static bool _RemoveFilterDelegateHook(nint __instance, nint filter)
    {
        BListView view = __GetInstance(__instance);
        BMessageFilter messageFilter = BMessageFilter.__GetOrCreateInstance(filter, false, true);
        return view.RemoveFilter(messageFilter);
    }

    /// <summary>
    /// Wraps the native filter list as a BList wrapper that is not recorded.
    /// </summary>
    private static void _SetFilterListDelegateHook(nint __instance, nint filters)
    {
        BListView view = __GetInstance(__instance);
        BList filterList = BList.__GetOrCreateInstance(filters, false, true);
        view.SetFilterList(filterList);
    }

    /// <summary>
    /// The property name arrives as UTF-8 and is converted by the custom marshaler. Both message
    /// arguments are wrapped without recording.
    /// </summary>
    private static nint _ResolveSpecifierDelegateHook(nint __instance, nint message, int index, nint specifier, int what,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property)
    {
        BListView view = __GetInstance(__instance);
        BMessage messageObj = BMessage.__GetOrCreateInstance(message, false, true);
        BMessage specifierObj = BMessage.__GetOrCreateInstance(specifier, false, true);
        BHandler handler = view.ResolveSpecifier(messageObj, index, specifierObj, what, property);
        // The chosen handler goes back to native code as its native pointer, or zero when the
        // managed method returns null.
        return handler != null ? handler.__Instance : IntPtr.Zero;
    }

    /// <summary>
    /// Wraps the data message and returns the managed status.
    /// </summary>
    private static int _GetSupportedSuitesDelegateHook(nint __instance, nint data)
    {
        BListView view = __GetInstance(__instance);
        BMessage message = BMessage.__GetOrCreateInstance(data, false, true);
        return view.GetSupportedSuites(message);
    }

    /// <summary>
    /// The what code passes through unchanged, and the notice message is wrapped without recording.
    /// </summary>
    private static void _SendNoticesDelegateHook(nint __instance, uint what, nint notice)
    {
        BListView view = __GetInstance(__instance);
        BMessage message = BMessage.__GetOrCreateInstance(notice, false, true);
        view.SendNotices(what, message);
    }

    /// <summary>
    /// Parameterless notifications like this one just look up the wrapper and call the virtual
    /// method.
    /// </summary>
    private static void _AttachedToWindowDelegateHook(nint __instance)
    {
        __GetInstance(__instance).AttachedToWindow();
    }

    private static void _AllAttachedDelegateHook(nint __instance)
    {
        __GetInstance(__instance).AllAttached();
    }

    private static void _DetachedFromWindowDelegateHook(nint __instance)
    {
        __GetInstance(__instance).DetachedFromWindow();
    }

    private static void _AllDetachedDelegateHook(nint __instance)
    {
        __GetInstance(__instance).AllDetached();
    }

    /// <summary>
    /// Rectangle and point arguments are wrapped with skipVTables false, unlike the object
    /// arguments above, but they are still not recorded.
    /// </summary>
    private static void _DrawDelegateHook(nint __instance, nint updateRect)
    {
        BListView view = __GetInstance(__instance);
        BRect rect = BRect.__GetOrCreateInstance(updateRect, false, false);
        view.Draw(rect);
    }

    private static void _MouseDownDelegateHook(nint __instance, nint @where)
    {
        BListView view = __GetInstance(__instance);
        BPoint point = BPoint.__GetOrCreateInstance(@where, false, false);
        view.MouseDown(point);
    }

    private static void _MouseUpDelegateHook(nint __instance, nint @where)
    {
        BListView view = __GetInstance(__instance);
        BPoint point = BPoint.__GetOrCreateInstance(@where, false, false);
        view.MouseUp(point);
    }

    /// <summary>
    /// The point and the drag message are wrapped separately; the transit code passes through as a
    /// plain number.
    /// </summary>
    private static void _MouseMovedDelegateHook(nint __instance, nint @where, uint code, nint dragMessage)
    {
        BListView view = __GetInstance(__instance);
        BPoint point = BPoint.__GetOrCreateInstance(@where, false, false);
        // A zero drag message pointer becomes null here.
        BMessage message = BMessage.__GetOrCreateInstance(dragMessage, false, true);
        view.MouseMoved(point, code, message);
    }

    private static void _WindowActivatedDelegateHook(nint __instance, bool active)
    {
        __GetInstance(__instance).WindowActivated(active);
    }

    /// <summary>
    /// The key bytes arrive as UTF-8 through the custom marshaler, and the byte count is passed
    /// separately as native code gave it.
    /// </summary>
    private static void _KeyDownDelegateHook(nint __instance,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
    {
        __GetInstance(__instance).KeyDown(bytes, numBytes);
    }

    /// <summary>
    /// Calls KeyUp, which this class does not override, so the inherited implementation handles it
    /// unless a subclass overrides it.
    /// </summary>
    private static void _KeyUpDelegateHook(nint __instance,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
    {
        __GetInstance(__instance).KeyUp(bytes, numBytes);
    }

    private static void _PulseDelegateHook(nint __instance)
    {
        __GetInstance(__instance).Pulse();
    }

    private static void _FrameMovedDelegateHook(nint __instance, nint newPosition)
    {
        BListView view = __GetInstance(__instance);
        BPoint point = BPoint.__GetOrCreateInstance(newPosition, false, false);
        view.FrameMoved(point);
    }

    private static void _FrameResizedDelegateHook(nint __instance, float newWidth, float newHeight)
    {
        __GetInstance(__instance).FrameResized(newWidth, newHeight);
    }

    /// <summary>
    /// The scroll view argument is wrapped without recording and handed to TargetedByScrollView.
    /// </summary>
    private static void _TargetedByScrollViewDelegateHook(nint __instance, nint view)
    {
        BListView listView = __GetInstance(__instance);
        BScrollView scrollView = BScrollView.__GetOrCreateInstance(view, false, true);
        listView.TargetedByScrollView(scrollView);
    }

    /// <summary>
    /// The clipping region is wrapped the same way; a zero pointer becomes null.
    /// </summary>
    private static void _ConstrainClippingRegionDelegateHook(nint __instance, nint region)
    {
        BListView view = __GetInstance(__instance);
        BRegion clipping = BRegion.__GetOrCreateInstance(region, false, true);
        view.ConstrainClippingRegion(clipping);
    }

    /// <summary>
    /// The drawing mode arrives as an enum value and is passed straight on.
    /// </summary>
    private static void _SetDrawingModeDelegateHook(nint __instance, DrawingMode mode)
    {
        __GetInstance(__instance).SetDrawingMode(mode);
    }

    private static void _SetPenSizeDelegateHook(nint __instance, float size)
    {
        __GetInstance(__instance).SetPenSize(size);
    }

    /// <summary>
    /// The color arrives by value as a struct and is wrapped through the by-value factory, so the
    /// managed method receives its own copy.
    /// </summary>
    private static void _SetViewColorDelegateHook(nint __instance, RgbColor.__Internal color)
    {
        __GetInstance(__instance).SetViewColor(RgbColor.__CreateInstance(color, false));
    }

    private static void _SetHighColorDelegateHook(nint __instance, RgbColor.__Internal color)
    {
        __GetInstance(__instance).SetHighColor(RgbColor.__CreateInstance(color, false));
    }

    private static void _SetLowColorDelegateHook(nint __instance, RgbColor.__Internal color)
    {
        __GetInstance(__instance).SetLowColor(RgbColor.__CreateInstance(color, false));
    }

    /// <summary>
    /// The font is wrapped with skipVTables false and not recorded; the mask passes through.
    /// </summary>
    private static void _SetFontDelegateHook(nint __instance, nint font, uint mask)
    {
        BListView view = __GetInstance(__instance);
        BFont fontObj = BFont.__GetOrCreateInstance(font, false, false);
        view.SetFont(fontObj, mask);
    }

    private static void _SetFlagsDelegateHook(nint __instance, uint flags)
    {
        __GetInstance(__instance).SetFlags(flags);
    }

    private static void _SetResizingModeDelegateHook(nint __instance, uint mode)
    {
        __GetInstance(__instance).SetResizingMode(mode);
    }

    private static void _ScrollToDelegateHook(nint __instance, nint @where)
    {
        BListView view = __GetInstance(__instance);
        BPoint point = BPoint.__GetOrCreateInstance(@where, false, false);
        view.ScrollTo(point);
    }

    private static void _MakeFocusDelegateHook(nint __instance, bool state)
    {
        __GetInstance(__instance).MakeFocus(state);
    }

    private static void _ShowDelegateHook(nint __instance)
    {
        __GetInstance(__instance).Show();
    }

    private static void _HideDelegateHook(nint __instance)
    {
        __GetInstance(__instance).Hide();
    }

    private static void _ResizeToPreferredDelegateHook(nint __instance)
    {
        __GetInstance(__instance).ResizeToPreferred();
    }

    private static void _DrawAfterChildrenDelegateHook(nint __instance, nint updateRect)
    {
        BListView view = __GetInstance(__instance);
        BRect rect = BRect.__GetOrCreateInstance(updateRect, false, false);
        view.DrawAfterChildren(rect);
    }

    /// <summary>
    /// Native callers pass the address of the result slot first and the object second. The managed
    /// result is delivered by copying its BSize bytes into that slot, and a null result throws
    /// inside the callback.
    /// </summary>
    private static unsafe void _MinSizeDelegateHook(nint @return, nint __instance)
    {
        BSize size = __GetInstance(__instance).MinSize();
        if (size is null)
            throw new ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
        *(BSize.__Internal*)@return = *(BSize.__Internal*)size.__Instance;
    }

    /// <summary>
    /// Same return-slot handling as the MinSize hook, for the maximum size.
    /// </summary>
    private static unsafe void _MaxSizeDelegateHook(nint @return, nint __instance)
    {
        BSize size = __GetInstance(__instance).MaxSize();
        if (size is null)
            throw new ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
        *(BSize.__Internal*)@return = *(BSize.__Internal*)size.__Instance;
    }

    /// <summary>
    /// Same return-slot handling, for the preferred size.
    /// </summary>
    private static unsafe void _PreferredSizeDelegateHook(nint @return, nint __instance)
    {
        BSize size = __GetInstance(__instance).PreferredSize();
        if (size is null)
            throw new ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
        *(BSize.__Internal*)@return = *(BSize.__Internal*)size.__Instance;
    }

    /// <summary>
    /// Copies the alignment bytes into the native return slot; a null alignment throws.
    /// </summary>
    private static unsafe void _LayoutAlignmentDelegateHook(nint @return, nint __instance)
    {
        BAlignment alignment = __GetInstance(__instance).LayoutAlignment();
        if (alignment is null)
            throw new ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
        *(BAlignment.__Internal*)@return = *(BAlignment.__Internal*)alignment.__Instance;
    }

    /// <summary>
    /// The managed boolean goes straight back to native code.
    /// </summary>
    private static bool _HasHeightForWidthDelegateHook(nint __instance)
    {
        return __GetInstance(__instance).HasHeightForWidth();
    }

    /// <summary>
    /// The layout is wrapped with skipVTables false and not recorded before SetLayout is called.
    /// </summary>
    private static void _SetLayoutDelegateHook(nint __instance, nint layout)
    {
        BListView view = __GetInstance(__instance);
        BLayout layoutObj = BLayout.__GetOrCreateInstance(layout, false, false);
        view.SetLayout(layoutObj);
    }

    private static void _LayoutInvalidatedDelegateHook(nint __instance, bool descendants)
    {
        __GetInstance(__instance).LayoutInvalidated(descendants);
    }

    private static void _DoLayoutDelegateHook(nint __instance)
    {
        __GetInstance(__instance).DoLayout();
    }

    /// <summary>
    /// The point arrives by value and _tip is the address of a tooltip pointer slot. The pointer
    /// currently in that slot is read, or zero when the slot address is zero, and is wrapped for
    /// the managed method. The slot itself is not written here.
    /// </summary>
    private static unsafe bool _GetToolTipAtDelegateHook(nint __instance, BPoint.__Internal point, nint _tip)
    {
        BListView view = __GetInstance(__instance);
        nint tipPtr = _tip == IntPtr.Zero ? IntPtr.Zero : *(nint*)_tip;
        BToolTip tip = BToolTip.__GetOrCreateInstance(tipPtr, false, false);
        return view.GetToolTipAt(BPoint.__CreateInstance(point, false), tip);
    }

    private static void _LayoutChangedDelegateHook(nint __instance)
    {
        __GetInstance(__instance).LayoutChanged();
    }

    /// <summary>
    /// Reached when native code calls AddItem through slot 64 of the hooked table. The item is
    /// wrapped without recording and passed to the virtual AddItem, which a subclass may override.
    /// </summary>
    private static bool _AddItemDelegateHook(nint __instance, nint item)
    {
        BListView view = __GetInstance(__instance);
        BListItem listItem = BListItem.__GetOrCreateInstance(item, false, true);
        return view.AddItem(listItem);
    }

    private static bool _AddItem_1DelegateHook(nint __instance, nint item, int atIndex)
    {
        BListView view = __GetInstance(__instance);
        BListItem listItem = BListItem.__GetOrCreateInstance(item, false, true);
        return view.AddItem(listItem, atIndex);
    }

    /// <summary>
    /// The list of new items is wrapped without recording before AddList runs.
    /// </summary>
    private static bool _AddListDelegateHook(nint __instance, nint newItems)
    {
        BListView view = __GetInstance(__instance);
        BList list = BList.__GetOrCreateInstance(newItems, false, true);
        return view.AddList(list);
    }

    private static bool _AddList_1DelegateHook(nint __instance, nint newItems, int atIndex)
    {
        BListView view = __GetInstance(__instance);
        BList list = BList.__GetOrCreateInstance(newItems, false, true);
        return view.AddList(list, atIndex);
    }

    /// <summary>
    /// The native item pointer is wrapped before RemoveItem decides whether it is in the list.
    /// </summary>
    private static bool _RemoveItemDelegateHook(nint __instance, nint item)
    {
        BListView view = __GetInstance(__instance);
        BListItem listItem = BListItem.__GetOrCreateInstance(item, false, true);
        return view.RemoveItem(listItem);
    }

    /// <summary>
    /// The removed item goes back as its native pointer, or zero when the managed method returns
    /// null.
    /// </summary>
    private static nint _RemoveItem_1DelegateHook(nint __instance, int index)
    {
        BListItem removed = __GetInstance(__instance).RemoveItem(index);
        return removed != null ? removed.__Instance : IntPtr.Zero;
    }

    /// <summary>
    /// Index and count pass through, and the boolean result returns unchanged.
    /// </summary>
    private static bool _RemoveItemsDelegateHook(nint __instance, int index, int count)
    {
        return __GetInstance(__instance).RemoveItems(index, count);
    }

    /// <summary>
    /// Wraps the message without recording and passes it to the virtual setter.
    /// </summary>
    private static void _SetSelectionMessageDelegateHook(nint __instance, nint message)
    {
        BListView view = __GetInstance(__instance);
        BMessage selection = BMessage.__GetOrCreateInstance(message, false, true);
        view.SetSelectionMessage(selection);
    }

    private static void _SetInvocationMessageDelegateHook(nint __instance, nint message)
    {
        BListView view = __GetInstance(__instance);
        BMessage invocation = BMessage.__GetOrCreateInstance(message, false, true);
        view.SetInvocationMessage(invocation);
    }

    /// <summary>
    /// The list type arrives as an enum value and is passed straight through.
    /// </summary>
    private static void _SetListTypeDelegateHook(nint __instance, ListViewType type)
    {
        __GetInstance(__instance).SetListType(type);
    }

    private static void _MakeEmptyDelegateHook(nint __instance)
    {
        __GetInstance(__instance).MakeEmpty();
    }

    /// <summary>
    /// The message may be a zero pointer, which becomes null and reaches Invoke as its default.
    /// </summary>
    private static int _InvokeDelegateHook(nint __instance, nint message)
    {
        BListView view = __GetInstance(__instance);
        BMessage invokeMessage = BMessage.__GetOrCreateInstance(message, false, true);
        return view.Invoke(invokeMessage);
    }

    private static void _SelectionChangedDelegateHook(nint __instance)
    {
        __GetInstance(__instance).SelectionChanged();
    }

    /// <summary>
    /// Point, index and selection flag are passed to InitiateDrag; the boolean result returns to
    /// native code.
    /// </summary>
    private static bool _InitiateDragDelegateHook(nint __instance, nint @where, int index, bool wasSelected)
    {
        BListView view = __GetInstance(__instance);
        BPoint point = BPoint.__GetOrCreateInstance(@where, false, false);
        return view.InitiateDrag(point, index, wasSelected);
    }

    /// <summary>
    /// A zero data pointer becomes a default MiscData; otherwise the 16 union bytes are copied out
    /// of native memory into the struct. Because the struct is a copy, changes a managed override
    /// makes to it are not written back to data.
    /// </summary>
    private static bool _DoMiscellaneousDelegateHook(nint __instance, MiscCode code, nint data)
    {
        BListView view = __GetInstance(__instance);
        MiscData miscData = data == IntPtr.Zero ? default : MiscData.__CreateInstance(data, false);
        return view.DoMiscellaneous(code, miscData);
    }

    /// <summary>
    /// A zero item pointer becomes null, and the rectangle is wrapped with skipVTables false before
    /// DrawItem runs.
    /// </summary>
    private static void _DrawItemDelegateHook(nint __instance, nint item, nint itemRect, bool complete)
    {
        BListView view = __GetInstance(__instance);
        BListItem listItem = BListItem.__GetOrCreateInstance(item, false, true);
        BRect rect = BRect.__GetOrCreateInstance(itemRect, false, false);
        view.DrawItem(listItem, rect, complete);
    }

    /// <summary>
    /// Reached through slot 87 of the hooked table. The message is wrapped without recording, and
    /// SetMessage then calls the native invoker slot with the adjusted address.
    /// </summary>
    private static int _SetMessageDelegateHook(nint __instance, nint message)
    {
        BListView view = __GetInstance(__instance);
        BMessage invokerMessage = BMessage.__GetOrCreateInstance(message, false, true);
        return view.SetMessage(invokerMessage);
    }

    /// <summary>
    /// Both target arguments are wrapped without recording; zero pointers become null.
    /// </summary>
    private static int _SetTargetDelegateHook(nint __instance, nint handler, nint looper)
    {
        BListView view = __GetInstance(__instance);
        BHandler targetHandler = BHandler.__GetOrCreateInstance(handler, false, true);
        BLooper targetLooper = BLooper.__GetOrCreateInstance(looper, false, true);
        return view.SetTarget(targetHandler, targetLooper);
    }

    /// <summary>
    /// The messenger is wrapped with skipVTables false and not recorded before the messenger
    /// overload of SetTarget is called.
    /// </summary>
    private static int _SetTarget_1DelegateHook(nint __instance, nint messenger)
    {
        BListView view = __GetInstance(__instance);
        BMessenger targetMessenger = BMessenger.__GetOrCreateInstance(messenger, false, false);
        return view.SetTarget(targetMessenger);
    }

    /// <summary>
    /// Wraps the reply handler and returns the managed status code.
    /// </summary>
    private static int _SetHandlerForReplyDelegateHook(nint __instance, nint handler)
    {
        BListView view = __GetInstance(__instance);
        BHandler replyHandler = BHandler.__GetOrCreateInstance(handler, false, true);
        return view.SetHandlerForReply(replyHandler);
    }

    /// <summary>
    /// If the tables are still empty, the getter takes whatever pointer sits at offset 0 at that
    /// moment as the only table. For wrappers set up through VTableLoader, the setter has already
    /// stored the loader's shared VTables, whose table is the native one captured before
    /// replacement.
    /// </summary>
    internal override unsafe CppSharp.Runtime.VTables __VTables
    {
        get
        {
            if (__vtables.IsEmpty)
                __vtables.Tables = new nint[] { *(nint*)(__Instance + 0) };
            return __vtables;
        }
        set
        {
            __vtables = value;
        }
    }

    /// <summary>
    /// Runs only while __VTables is transient, so the first call for an instance decides its
    /// tables. The value stored is the loader's static VTables, shared by every BListView wrapper.
    /// </summary>
    internal override void SetupVTables(bool destructorOnly = false)
    {
        if (__VTables.IsTransient)
            __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
    }

    /// <summary>
    /// A value type over the native union passed to DoMiscellaneous. It holds the 16-byte
    /// __Internal by value, so copying a MiscData copies those bytes, while Replace, Move and Swap
    /// are classes that each own a separate copy of their part.
    /// </summary>
    public struct MiscData
    {
        /// <summary>
        /// The only field: the union bytes themselves, not a pointer to native memory.
        /// </summary>
        private __Internal __instance;

        internal __Internal __Instance => __instance;

        /// <summary>
        /// Reads 16 bytes from the native address into a new struct. The address must be non-zero;
        /// the DoMiscellaneous hook checks for zero before calling this.
        /// </summary>
        internal static unsafe MiscData __CreateInstance(nint native, bool skipVTables = false)
        {
            return new MiscData(native.ToPointer(), skipVTables);
        }

        internal static MiscData __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new MiscData(native, skipVTables);
        }

        /// <summary>
        /// this = default comes first because a struct constructor must assign every field before
        /// the struct is used.
        /// </summary>
        private MiscData(__Internal native, bool skipVTables = false)
        {
            this = default;
            __instance = native;
        }

        private unsafe MiscData(void* native, bool skipVTables = false)
        {
            this = default;
            __instance = *(__Internal*)native;
        }

        /// <summary>
        /// Copies through the native copy constructor instead of bytewise. The source's union is
        /// copied to a stack local, and this struct's field is pinned with fixed so the native call
        /// writes straight into it.
        /// </summary>
        public unsafe MiscData(MiscData _0)
        {
            this = default;
            __Internal source = _0.__Instance;
            nint sourcePtr = new IntPtr(&source);
            fixed (__Internal* destination = &__instance)
            {
                __Internal.cctor(new IntPtr(destination), sourcePtr);
            }
        }

        /// <summary>
        /// The getter copies the bytes into a new Replace that owns its own memory, so changing the
        /// returned object does not change this MiscData. The setter copies bytes from the given
        /// object's native memory into the union. Because replace, move and swap share offset 0,
        /// setting one changes what the others read.
        /// </summary>
        public unsafe Replace replace
        {
            get
            {
                return Replace.__CreateInstance(__instance.replace, false);
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "Cannot be null because it is passed by value.");
                __instance.replace = *(Replace.__Internal*)value.__Instance;
            }
        }

        /// <summary>
        /// After setting move with from 2 and to 5, reading swap gives first 2 and second 5,
        /// because both records hold two ints at offsets 0 and 4, and replace.index reads 2.
        /// Setting move copies only 8 bytes, so union bytes 8 to 15 keep their earlier contents.
        /// </summary>
        public unsafe Move move
        {
            get
            {
                return Move.__CreateInstance(__instance.move, false);
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "Cannot be null because it is passed by value.");
                __instance.move = *(Move.__Internal*)value.__Instance;
            }
        }

        /// <summary>
        /// Same copy-in, copy-out behaviour as replace; on a struct variable the setter changes
        /// only that variable's bytes.
        /// </summary>
        public unsafe Swap swap
        {
            get
            {
                return Swap.__CreateInstance(__instance.swap, false);
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value", "Cannot be null because it is passed by value.");
                __instance.swap = *(Swap.__Internal*)value.__Instance;
            }
        }

        /// <summary>
        /// A managed handle around a 16-byte replace record in unmanaged memory. It keeps its own
        /// map from native addresses to weak references, separate from the BArchivable map, so
        /// wrappers of this type are found again only while the managed object is still alive.
        /// </summary>
        public class Replace : IDisposable
        {
            protected bool __ownsNativeInstance;

            public nint __Instance { get; protected set; }

            /// <summary>
            /// Entries stay in the dictionary until Dispose removes them; a collected target makes
            /// a lookup report no wrapper.
            /// </summary>
            internal static readonly ConcurrentDictionary<nint, WeakReference<Replace>> NativeToManagedMap =
                new ConcurrentDictionary<nint, WeakReference<Replace>>();

            internal static void __RecordNativeToManagedMapping(nint native, Replace @managed)
            {
                NativeToManagedMap[native] = new WeakReference<Replace>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(nint native, out Replace @managed)
            {
                @managed = null;
                return NativeToManagedMap.TryGetValue(native, out WeakReference<Replace> reference)
                    && reference.TryGetTarget(out @managed);
            }

            internal static unsafe Replace __CreateInstance(nint native, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                return new Replace(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Reuses a live mapped wrapper, otherwise wraps the address, recording it only when
            /// saveInstance is true; zero gives null.
            /// </summary>
            internal static Replace __GetOrCreateInstance(nint native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out Replace existing))
                    return existing;
                Replace created = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, created);
                return created;
            }

            internal static Replace __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new Replace(native, skipVTables);
            }

            /// <summary>
            /// Bytewise copy into a fresh block that the new Replace will own and free.
            /// </summary>
            private static unsafe void* __CopyValue(__Internal native)
            {
                nint copy = Marshal.AllocHGlobal(sizeof(__Internal));
                *(__Internal*)copy = native;
                return copy.ToPointer();
            }

            private unsafe Replace(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Stores the address without taking ownership and without recording it in the map.
            /// </summary>
            protected unsafe Replace(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new IntPtr(native);
            }

            /// <summary>
            /// Allocates 16 bytes that AllocHGlobal does not zero, so both fields hold whatever
            /// bytes were there until they are set through the MiscData union.
            /// </summary>
            public unsafe Replace()
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Copies the other object's bytes into a fresh owned block. The other object must not
            /// be null and its memory must not have been freed.
            /// </summary>
            public unsafe Replace(Replace _0)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *(__Internal*)__Instance = *(__Internal*)_0.__Instance;
            }

            /// <summary>
            /// The finalizer frees only a block this object owns.
            /// </summary>
            ~Replace()
            {
                Dispose(false, __ownsNativeInstance);
            }

            /// <summary>
            /// Suppressing finalization after release keeps the finalizer from running the same
            /// cleanup again.
            /// </summary>
            public void Dispose()
            {
                Dispose(true, __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// No native destructor is called for this type: callNativeDtor has no effect, and only
            /// owned memory is freed. Zeroing the address makes repeated calls return at the first
            /// check.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// Sequential layout with an int index followed by a pointer-sized item. The declared
            /// size of 16 matches the MiscData union; in a 64-bit process the item starts at offset
            /// 8 because the pointer is aligned.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 16)]
            internal struct __Internal
            {
                internal int index;
                internal nint item;

                /// <summary>
                /// The native copy constructor entry in FentatoGlue; Replace's managed copy
                /// constructor above copies bytes instead of calling it.
                /// </summary>
                [DllImport("FentatoGlue", EntryPoint = "_ZN9BListView8MiscData7ReplaceC2ERKS1_", CallingConvention = CallingConvention.Cdecl)]
                [SuppressUnmanagedCodeSecurity]
                internal static extern void cctor(nint __instance, nint _0);
            }
        }

        /// <summary>
        /// The same wrapper structure as Replace, over an 8-byte record holding two ints, with its
        /// own weak-reference map.
        /// </summary>
        public class Move : IDisposable
        {
            protected bool __ownsNativeInstance;

            public nint __Instance { get; protected set; }

            /// <summary>
            /// Separate from Replace's map, so one native address can be mapped to both a Move and
            /// a Replace wrapper at once.
            /// </summary>
            internal static readonly ConcurrentDictionary<nint, WeakReference<Move>> NativeToManagedMap =
                new ConcurrentDictionary<nint, WeakReference<Move>>();

            internal static void __RecordNativeToManagedMapping(nint native, Move @managed)
            {
                NativeToManagedMap[native] = new WeakReference<Move>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(nint native, out Move @managed)
            {
                @managed = null;
                return NativeToManagedMap.TryGetValue(native, out WeakReference<Move> reference)
                    && reference.TryGetTarget(out @managed);
            }

            internal static unsafe Move __CreateInstance(nint native, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                return new Move(native.ToPointer(), skipVTables);
            }

            internal static Move __GetOrCreateInstance(nint native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out Move existing))
                    return existing;
                Move created = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, created);
                return created;
            }

            internal static Move __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new Move(native, skipVTables);
            }

            private static unsafe void* __CopyValue(__Internal native)
            {
                nint copy = Marshal.AllocHGlobal(sizeof(__Internal));
                *(__Internal*)copy = native;
                return copy.ToPointer();
            }

            private unsafe Move(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            protected unsafe Move(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new IntPtr(native);
            }

            /// <summary>
            /// Allocates 8 uninitialised bytes owned by this object.
            /// </summary>
            public unsafe Move()
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            public unsafe Move(Move _0)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *(__Internal*)__Instance = *(__Internal*)_0.__Instance;
            }

            ~Move()
            {
                Dispose(false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(true, __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Frees only owned memory and never calls native code; the second flag has no effect.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// from sits at offset 0 and to at offset 4, which overlay replace.index and the first
            /// half of the pointer slot's predecessor padding in the union.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            internal struct __Internal
            {
                internal int from;
                internal int to;

                [DllImport("FentatoGlue", EntryPoint = "_ZN9BListView8MiscData4MoveC2ERKS1_", CallingConvention = CallingConvention.Cdecl)]
                [SuppressUnmanagedCodeSecurity]
                internal static extern void cctor(nint __instance, nint _0);
            }
        }

        /// <summary>
        /// The same wrapper structure again over an 8-byte record of two ints, with its own
        /// weak-reference map.
        /// </summary>
        public class Swap : IDisposable
        {
            protected bool __ownsNativeInstance;

            public nint __Instance { get; protected set; }

            internal static readonly ConcurrentDictionary<nint, WeakReference<Swap>> NativeToManagedMap =
                new ConcurrentDictionary<nint, WeakReference<Swap>>();

            internal static void __RecordNativeToManagedMapping(nint native, Swap @managed)
            {
                NativeToManagedMap[native] = new WeakReference<Swap>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(nint native, out Swap @managed)
            {
                @managed = null;
                return NativeToManagedMap.TryGetValue(native, out WeakReference<Swap> reference)
                    && reference.TryGetTarget(out @managed);
            }

            internal static unsafe Swap __CreateInstance(nint native, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                return new Swap(native.ToPointer(), skipVTables);
            }

            internal static Swap __GetOrCreateInstance(nint native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out Swap existing))
                    return existing;
                Swap created = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, created);
                return created;
            }

            internal static Swap __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new Swap(native, skipVTables);
            }

            private static unsafe void* __CopyValue(__Internal native)
            {
                nint copy = Marshal.AllocHGlobal(sizeof(__Internal));
                *(__Internal*)copy = native;
                return copy.ToPointer();
            }

            private unsafe Swap(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            protected unsafe Swap(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new IntPtr(native);
            }

            public unsafe Swap()
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            public unsafe Swap(Swap _0)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *(__Internal*)__Instance = *(__Internal*)_0.__Instance;
            }

            ~Swap()
            {
                Dispose(false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(true, __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// first at offset 0 and second at offset 4, the same positions as Move's from and to,
            /// so the two views read identical bytes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            internal struct __Internal
            {
                internal int first;
                internal int second;

                [DllImport("FentatoGlue", EntryPoint = "_ZN9BListView8MiscData4SwapC2ERKS1_", CallingConvention = CallingConvention.Cdecl)]
                [SuppressUnmanagedCodeSecurity]
                internal static extern void cctor(nint __instance, nint _0);
            }
        }

        /// <summary>
        /// The same wrapper structure over a 20-byte record of five ints. It is larger than the
        /// 16-byte MiscData union and is not among the members that MiscData.__Internal overlays.
        /// </summary>
        public class Spare : IDisposable
        {
            protected bool __ownsNativeInstance;

            public nint __Instance { get; protected set; }

            internal static readonly ConcurrentDictionary<nint, WeakReference<Spare>> NativeToManagedMap =
                new ConcurrentDictionary<nint, WeakReference<Spare>>();

            internal static void __RecordNativeToManagedMapping(nint native, Spare @managed)
            {
                NativeToManagedMap[native] = new WeakReference<Spare>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(nint native, out Spare @managed)
            {
                @managed = null;
                return NativeToManagedMap.TryGetValue(native, out WeakReference<Spare> reference)
                    && reference.TryGetTarget(out @managed);
            }

            internal static unsafe Spare __CreateInstance(nint native, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                return new Spare(native.ToPointer(), skipVTables);
            }

            internal static Spare __GetOrCreateInstance(nint native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out Spare existing))
                    return existing;
                Spare created = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, created);
                return created;
            }

            internal static Spare __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new Spare(native, skipVTables);
            }

            private static unsafe void* __CopyValue(__Internal native)
            {
                nint copy = Marshal.AllocHGlobal(sizeof(__Internal));
                *(__Internal*)copy = native;
                return copy.ToPointer();
            }

            private unsafe Spare(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            protected unsafe Spare(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new IntPtr(native);
            }

            public unsafe Spare()
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            public unsafe Spare(Spare _0)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *(__Internal*)__Instance = *(__Internal*)_0.__Instance;
            }

            ~Spare()
            {
                Dispose(false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(true, __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            [StructLayout(LayoutKind.Sequential, Size = 20)]
            internal unsafe struct __Internal
            {
                /// <summary>
                /// A fixed buffer stores the five ints inline in the struct, which needs the unsafe
                /// modifier on the struct.
                /// </summary>
                internal fixed int data[5];

                [DllImport("FentatoGlue", EntryPoint = "_ZN9BListView8MiscData5SpareC2ERKS1_", CallingConvention = CallingConvention.Cdecl)]
                [SuppressUnmanagedCodeSecurity]
                internal static extern void cctor(nint __instance, nint _0);
            }
        }

        /// <summary>
        /// Explicit layout with all three members at offset 0 reproduces the native union: the 16
        /// bytes hold one interpretation at a time, and the size matches the largest member,
        /// replace.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 16)]
        internal struct __Internal
        {
            [FieldOffset(0)]
            internal Replace.__Internal replace;

            [FieldOffset(0)]
            internal Move.__Internal move;

            [FieldOffset(0)]
            internal Swap.__Internal swap;

            /// <summary>
            /// Native copy constructor of the whole union, used by the MiscData(MiscData)
            /// constructor.
            /// </summary>
            [DllImport("FentatoGlue", EntryPoint = "_ZN9BListView8MiscDataC2ERKS0_", CallingConvention = CallingConvention.Cdecl)]
            [SuppressUnmanagedCodeSecurity]
            internal static extern void cctor(nint __instance, nint _0);
        }
    }

    /// <summary>
    /// Native code passes two float addresses. Dereferencing them into ref arguments lets the
    /// managed method write its results straight into native storage, so the addresses must be
    /// valid.
    /// </summary>
    private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
    {
        var __target = BListView.__GetInstance(__instance);
        __target.GetPreferredSize(ref *_width, ref *_height);
    }

    /// <summary>
    /// The width arrives by value, while min, max and preferred are written back through their
    /// native addresses in the same way.
    /// </summary>
    private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
    {
        var __target = BListView.__GetInstance(__instance);
        __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
    }

    /// <summary>
    /// Builds, once per process, two replacement vtables cloned from the native table of the first
    /// BListView set up: one redirects only the destructor slots, the other redirects every slot
    /// that has a managed hook. Each instance then has its vtable pointer at offset 0 set to one of
    /// them.
    /// </summary>
    internal static class VTableLoader
    {
        /// <summary>
        /// Declared volatile so a thread that reads true also sees the tables written before it,
        /// which the double-checked lock in SetupVTables relies on.
        /// </summary>
        private static volatile bool initialized;
        /// <summary>
        /// Pointer to the full replacement table; one entry because only the table at offset 0 is
        /// replaced.
        /// </summary>
        private static readonly unsafe nint*[] ManagedVTables;
        /// <summary>
        /// Pointer to the table that redirects only the destructor slots.
        /// </summary>
        private static readonly unsafe nint*[] ManagedVTablesDtorOnly;
        /// <summary>
        /// 75 native-callable function pointers, entry i coming from the ith delegate field. Vtable
        /// slot numbers differ from these indices; the mapping is written out in SetupVTables.
        /// </summary>
        private static readonly nint[] Thunks;
        /// <summary>
        /// The shared value returned to every wrapper. Tables holds the native table pointer
        /// captured at first setup, and Methods caches delegates for its 97 slots.
        /// </summary>
        private static CppSharp.Runtime.VTables VTables;
        /// <summary>
        /// Holds the handles for the cloned table memory so that memory stays alive as long as the
        /// class.
        /// </summary>
        private static readonly List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;

        /// <summary>
        /// Runs once, before the first SetupVTables call, and creates every delegate and function
        /// pointer before any table is built. Using += on a null field just stores the delegate.
        /// </summary>
        static unsafe VTableLoader()
        {
            ManagedVTables = new nint*[1];
            ManagedVTablesDtorOnly = new nint*[1];
            Thunks = new nint[75];
            SafeHandles = new List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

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
            _ScrollToDelegateInstance += _ScrollToDelegateHook;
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
            _AddItemDelegateInstance += _AddItemDelegateHook;
            _AddItem_1DelegateInstance += _AddItem_1DelegateHook;
            _AddListDelegateInstance += _AddListDelegateHook;
            _AddList_1DelegateInstance += _AddList_1DelegateHook;
            _RemoveItemDelegateInstance += _RemoveItemDelegateHook;
            _RemoveItem_1DelegateInstance += _RemoveItem_1DelegateHook;
            _RemoveItemsDelegateInstance += _RemoveItemsDelegateHook;
            _SetSelectionMessageDelegateInstance += _SetSelectionMessageDelegateHook;
            _SetInvocationMessageDelegateInstance += _SetInvocationMessageDelegateHook;
            _SetListTypeDelegateInstance += _SetListTypeDelegateHook;
            _MakeEmptyDelegateInstance += _MakeEmptyDelegateHook;
            _InvokeDelegateInstance += _InvokeDelegateHook;
            _SelectionChangedDelegateInstance += _SelectionChangedDelegateHook;
            _InitiateDragDelegateInstance += _InitiateDragDelegateHook;
            _DoMiscellaneousDelegateInstance += _DoMiscellaneousDelegateHook;
            _DrawItemDelegateInstance += _DrawItemDelegateHook;
            _SetMessageDelegateInstance += _SetMessageDelegateHook;
            _SetTargetDelegateInstance += _SetTargetDelegateHook;
            _SetTarget_1DelegateInstance += _SetTarget_1DelegateHook;
            _SetHandlerForReplyDelegateInstance += _SetHandlerForReplyDelegateHook;

            // Thunks are filled only after every delegate is assigned. The index used here must
            // agree with the slot mapping below; if the two disagree, a native call reaches a hook
            // with a different signature.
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
            Thunks[37] = Marshal.GetFunctionPointerForDelegate(_ScrollToDelegateInstance);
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
            Thunks[55] = Marshal.GetFunctionPointerForDelegate(_AddItemDelegateInstance);
            Thunks[56] = Marshal.GetFunctionPointerForDelegate(_AddItem_1DelegateInstance);
            Thunks[57] = Marshal.GetFunctionPointerForDelegate(_AddListDelegateInstance);
            Thunks[58] = Marshal.GetFunctionPointerForDelegate(_AddList_1DelegateInstance);
            Thunks[59] = Marshal.GetFunctionPointerForDelegate(_RemoveItemDelegateInstance);
            Thunks[60] = Marshal.GetFunctionPointerForDelegate(_RemoveItem_1DelegateInstance);
            Thunks[61] = Marshal.GetFunctionPointerForDelegate(_RemoveItemsDelegateInstance);
            Thunks[62] = Marshal.GetFunctionPointerForDelegate(_SetSelectionMessageDelegateInstance);
            Thunks[63] = Marshal.GetFunctionPointerForDelegate(_SetInvocationMessageDelegateInstance);
            Thunks[64] = Marshal.GetFunctionPointerForDelegate(_SetListTypeDelegateInstance);
            Thunks[65] = Marshal.GetFunctionPointerForDelegate(_MakeEmptyDelegateInstance);
            Thunks[66] = Marshal.GetFunctionPointerForDelegate(_InvokeDelegateInstance);
            Thunks[67] = Marshal.GetFunctionPointerForDelegate(_SelectionChangedDelegateInstance);
            Thunks[68] = Marshal.GetFunctionPointerForDelegate(_InitiateDragDelegateInstance);
            Thunks[69] = Marshal.GetFunctionPointerForDelegate(_DoMiscellaneousDelegateInstance);
            Thunks[70] = Marshal.GetFunctionPointerForDelegate(_DrawItemDelegateInstance);
            Thunks[71] = Marshal.GetFunctionPointerForDelegate(_SetMessageDelegateInstance);
            Thunks[72] = Marshal.GetFunctionPointerForDelegate(_SetTargetDelegateInstance);
            Thunks[73] = Marshal.GetFunctionPointerForDelegate(_SetTarget_1DelegateInstance);
            Thunks[74] = Marshal.GetFunctionPointerForDelegate(_SetHandlerForReplyDelegateInstance);
        }

        /// <summary>
        /// Returns the shared tables and points the given instance at a replacement table. Table
        /// building happens once; the pointer write happens on every call.
        /// </summary>
        public static unsafe CppSharp.Runtime.VTables SetupVTables(nint instance, bool destructorOnly = false)
        {
            // Double-checked locking: the outer test avoids the lock once initialised, and the
            // inner test keeps a second thread from rebuilding the tables. The lock object is the
            // private static ManagedVTables array.
            if (!initialized)
            {
                lock (ManagedVTables)
                {
                    if (!initialized)
                    {
                        // Captures the native vtable pointer of the first instance. The list
                        // methods such as AddItem call through this saved table, and every later
                        // instance is treated as starting from the same native table.
                        VTables.Tables = new nint[] { *(nint*)(instance + 0) };
                        VTables.Methods = new Delegate[1][];

                        // Clones the native table into new memory whose handles go into
                        // SafeHandles, then sets slots 1 and 86 to the destructor thunk. All other
                        // slots keep their native entries.
                        ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 97, 2);
                        ManagedVTablesDtorOnly[0][1] = Thunks[0];
                        ManagedVTablesDtorOnly[0][86] = Thunks[0];

                        // A second clone for the full table. Most hooked slots follow the thunk
                        // order with gaps: for example, Thunks[55], the AddItem hook, goes to slot
                        // 64, the same slot AddItem reads from the saved table. Slots 0, 6, 15 to
                        // 17, 60 to 63, 78 to 80, 83 to 85 and 92 onward keep native entries.
                        ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 97, 2);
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
                        // Slots 64 to 77 hold the list hooks, in the same order as the slot
                        // numbers used by the virtual list methods above: 64 for AddItem through
                        // 77 for InitiateDrag.
                        ManagedVTables[0][64] = Thunks[55];
                        ManagedVTables[0][65] = Thunks[56];
                        ManagedVTables[0][66] = Thunks[57];
                        ManagedVTables[0][67] = Thunks[58];
                        ManagedVTables[0][68] = Thunks[59];
                        ManagedVTables[0][69] = Thunks[60];
                        ManagedVTables[0][70] = Thunks[61];
                        ManagedVTables[0][71] = Thunks[62];
                        ManagedVTables[0][72] = Thunks[63];
                        ManagedVTables[0][73] = Thunks[64];
                        ManagedVTables[0][74] = Thunks[65];
                        ManagedVTables[0][75] = Thunks[66];
                        ManagedVTables[0][76] = Thunks[67];
                        ManagedVTables[0][77] = Thunks[68];
                        ManagedVTables[0][81] = Thunks[69];
                        ManagedVTables[0][82] = Thunks[70];
                        // Slot 86 gets the destructor thunk here as in the destructor-only table,
                        // and slots 87 to 90 get the SetMessage, SetTarget, messenger SetTarget
                        // and SetHandlerForReply hooks.
                        ManagedVTables[0][86] = Thunks[0];
                        ManagedVTables[0][87] = Thunks[71];
                        ManagedVTables[0][88] = Thunks[72];
                        ManagedVTables[0][89] = Thunks[73];
                        ManagedVTables[0][90] = Thunks[74];
                        // Slot 91 reuses Thunks[66], the Invoke hook, so native calls through
                        // either slot 75 or slot 91 reach _InvokeDelegateHook.
                        ManagedVTables[0][91] = Thunks[66];

                        // The delegate cache is sized to 97 entries, the same count passed to
                        // CloneTable.
                        VTables.Methods[0] = new Delegate[97];
                        // Set last so that, with the volatile field, no thread sees initialized
                        // before the tables are complete.
                        initialized = true;
                    }
                }
            }

            // Only the pointer at offset 0 is rewritten; the invoker vtable pointer at byte 272
            // keeps its native value.
            if (destructorOnly)
                *(nint*)(instance + 0) = (nint)ManagedVTablesDtorOnly[0];
            else
                *(nint*)(instance + 0) = (nint)ManagedVTables[0];
            // Every instance receives this same static value, so its Tables entry is the native
            // table of the first instance.
            return VTables;
        }
    }

    /// <summary>
    /// Values passed as a uint code to native DoMiscellaneous and to its hook.
    /// </summary>
    public enum MiscCode : uint
    {
        NoOp = 0u,
        ReplaceOp = 1u,
        MoveOp = 2u,
        SwapOp = 3u,
    }

    /// <summary>
    /// The layout of the native object. Field order and sizes must match exactly, because wrappers
    /// allocate sizeof(__Internal) and native code reads fields at fixed offsets; adding, removing
    /// or reordering a field shifts every later one. Code in this class reads none of these fields
    /// by name; it uses the struct for its size and for the vtable pointer at offset 0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 432)]
    public unsafe struct __Internal
    {
        /// <summary>
        /// The vtable pointer that SetupVTables overwrites and Dispose puts back.
        /// </summary>
        internal nint vptr_BArchivable;
        internal int fArchivingToken;
        internal uint _reserved;
        internal int fToken;
        internal nint fName;
        internal nint fLooper;
        internal nint fNextHandler;
        internal nint fFilters;
        internal nint fObserverList;
        internal fixed uint _reserved1[3];
        internal int _unused_int1;
        internal uint fFlags;
        internal BPoint.__Internal fParentOffset;
        internal nint fOwner;
        internal nint fParent;
        internal nint fNextSibling;
        internal nint fPreviousSibling;
        internal nint fFirstChild;
        internal short fShowLevel;
        internal byte fTopLevelView;
        internal byte fNoISInteraction;
        internal nint fCurrentPicture;
        internal nint fCommArray;
        internal nint fVerScroller;
        internal nint fHorScroller;
        internal byte fIsPrinting;
        internal byte fAttached;
        internal byte _unused_bool1;
        internal byte _unused_bool2;
        internal nint fState;
        internal BRect.__Internal fBounds;
        internal nint fShelf;
        internal uint fEventMask;
        internal uint fEventOptions;
        internal uint fMouseEventOptions;
        internal nint fLayoutData;
        internal nint fToolTip;
        internal fixed uint _reserved2[6];
        /// <summary>
        /// Second vtable pointer, at the start of the invoker fields that follow.
        /// </summary>
        internal nint vptr_BInvoker;
        internal nint fMessage;
        internal BMessenger.__Internal fMessenger;
        internal nint fReplyTo;
        internal long fTimeout;
        internal uint fNotifyKind;
        internal fixed uint _reserved3[1];
        /// <summary>
        /// The item list stored inline as a BList value, not as a pointer.
        /// </summary>
        internal BList.__Internal fList;
        internal ListViewType fListType;
        internal int fFirstSelected;
        internal int fLastSelected;
        internal int fAnchorIndex;
        internal nint fSelectMessage;
        internal nint fScrollView;
        internal nint fTrack;
        internal fixed uint _reserved4[4];

        /// <summary>
        /// In-place constructors from the be library. Each takes the preallocated block as its
        /// first argument and writes the whole object into it, including its vtable pointer.
        /// </summary>
        [DllImport("be", EntryPoint = "_ZN9BListViewC2E5BRectPKc14list_view_typejj", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ctor(nint __instance, nint frame,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name,
            ListViewType type, uint resizeMask, uint flags);

        [DllImport("be", EntryPoint = "_ZN9BListViewC2EPKc14list_view_typej", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ctor(nint __instance,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name,
            ListViewType type, uint flags);

        [DllImport("be", EntryPoint = "_ZN9BListViewC2E14list_view_type", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ctor(nint __instance, ListViewType type);

        [DllImport("be", EntryPoint = "_ZN9BListViewC2EP8BMessage", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ctor(nint __instance, nint data);

        /// <summary>
        /// Static entry with no instance argument; it returns a newly built native object, or zero.
        /// </summary>
        [DllImport("be", EntryPoint = "_ZN9BListView11InstantiateEP8BMessage", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern nint Instantiate(nint data);

        /// <summary>
        /// Comes from FentatoGlue rather than be, unlike the integer ScrollTo overload below.
        /// </summary>
        [DllImport("FentatoGlue", EntryPoint = "_ZN9BListView8ScrollToEff", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ScrollTo(nint __instance, float x, float y);

        [DllImport("be", EntryPoint = "_ZNK9BListView16SelectionMessageEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern nint SelectionMessage(nint __instance);

        [DllImport("be", EntryPoint = "_ZNK9BListView16SelectionCommandEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint SelectionCommand(nint __instance);

        [DllImport("be", EntryPoint = "_ZNK9BListView17InvocationMessageEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern nint InvocationMessage(nint __instance);

        [DllImport("be", EntryPoint = "_ZNK9BListView17InvocationCommandEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint InvocationCommand(nint __instance);

        [DllImport("be", EntryPoint = "_ZNK9BListView8ListTypeEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern ListViewType ListType(nint __instance);

        /// <summary>
        /// Const accessors like this one take the object address and return a raw item pointer that
        /// the managed side wraps.
        /// </summary>
        [DllImport("be", EntryPoint = "_ZNK9BListView6ItemAtEi", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern nint ItemAt(nint __instance, int index);

        [DllImport("be", EntryPoint = "_ZNK9BListView7IndexOfE6BPoint", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int IndexOf(nint __instance, nint point);

        [DllImport("be", EntryPoint = "_ZNK9BListView7IndexOfEP9BListItem", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int IndexOf_1(nint __instance, nint item);

        [DllImport("be", EntryPoint = "_ZNK9BListView9FirstItemEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern nint FirstItem(nint __instance);

        [DllImport("be", EntryPoint = "_ZNK9BListView8LastItemEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern nint LastItem(nint __instance);

        [DllImport("be", EntryPoint = "_ZNK9BListView7HasItemEP9BListItem", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool HasItem(nint __instance, nint item);

        [DllImport("be", EntryPoint = "_ZNK9BListView10CountItemsEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int CountItems(nint __instance);

        [DllImport("be", EntryPoint = "_ZNK9BListView7IsEmptyEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool IsEmpty(nint __instance);

        /// <summary>
        /// The native parameter is a function taking an item pointer and returning bool; the
        /// delegate's function pointer is passed here.
        /// </summary>
        [DllImport("be", EntryPoint = "_ZN9BListView9DoForEachEPFbP9BListItemE", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void DoForEach(nint __instance, nint func);

        [DllImport("be", EntryPoint = "_ZN9BListView9DoForEachEPFbP9BListItemPvES2_", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void DoForEach(nint __instance, nint func, nint arg);

        /// <summary>
        /// Returns a pointer that Items() dereferences once to get the first item.
        /// </summary>
        [DllImport("be", EntryPoint = "_ZNK9BListView5ItemsEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern nint Items(nint __instance);

        [DllImport("be", EntryPoint = "_ZN9BListView14InvalidateItemEi", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void InvalidateItem(nint __instance, int index);

        [DllImport("be", EntryPoint = "_ZN9BListView8ScrollToEi", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ScrollTo(nint __instance, int index);

        [DllImport("be", EntryPoint = "_ZN9BListView17ScrollToSelectionEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ScrollToSelection(nint __instance);

        [DllImport("be", EntryPoint = "_ZN9BListView6SelectEib", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void Select(nint __instance, int index, bool extend);

        [DllImport("be", EntryPoint = "_ZN9BListView6SelectEiib", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void Select(nint __instance, int from, int to, bool extend);

        [DllImport("be", EntryPoint = "_ZNK9BListView14IsItemSelectedEi", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool IsItemSelected(nint __instance, int index);

        [DllImport("be", EntryPoint = "_ZNK9BListView16CurrentSelectionEi", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int CurrentSelection(nint __instance, int index);

        [DllImport("be", EntryPoint = "_ZN9BListView11DeselectAllEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void DeselectAll(nint __instance);

        [DllImport("be", EntryPoint = "_ZN9BListView14DeselectExceptEii", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void DeselectExcept(nint __instance, int exceptFrom, int exceptTo);

        [DllImport("be", EntryPoint = "_ZN9BListView8DeselectEi", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void Deselect(nint __instance, int index);

        /// <summary>
        /// The comparator parameter takes two const void pointers and returns an int, matching the
        /// delegate type SortItems accepts.
        /// </summary>
        [DllImport("be", EntryPoint = "_ZN9BListView9SortItemsEPFiPKvS1_E", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void SortItems(nint __instance, nint cmp);

        [DllImport("be", EntryPoint = "_ZN9BListView9SwapItemsEii", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool SwapItems(nint __instance, int first, int second);

        [DllImport("be", EntryPoint = "_ZN9BListView8MoveItemEii", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool MoveItem(nint __instance, int from, int to);

        [DllImport("be", EntryPoint = "_ZN9BListView11ReplaceItemEiP9BListItem", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool ReplaceItem(nint __instance, int index, nint item);

        /// <summary>
        /// The first argument is caller-provided storage for the BRect result, which ItemFrame
        /// reserves on the stack.
        /// </summary>
        [DllImport("be", EntryPoint = "_ZN9BListView9ItemFrameEi", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ItemFrame(nint @return, nint __instance, int index);

        /// <summary>
        /// BInvoker entry points expect the invoker address, so every caller passes __Instance +
        /// 272.
        /// </summary>
        [DllImport("be", EntryPoint = "_ZNK8BInvoker7MessageEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern nint Message(nint __instance);

        [DllImport("be", EntryPoint = "_ZNK8BInvoker7CommandEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint Command(nint __instance);

        [DllImport("be", EntryPoint = "_ZNK8BInvoker13IsTargetLocalEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.I1)]
        internal static extern bool IsTargetLocal(nint __instance);

        /// <summary>
        /// The second parameter is the address of a looper pointer slot, supplied by Target from a
        /// local variable.
        /// </summary>
        [DllImport("be", EntryPoint = "_ZNK8BInvoker6TargetEPP7BLooper", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern nint Target(nint __instance, nint _looper);

        /// <summary>
        /// Result storage comes first, as with ItemFrame; Messenger destroys this temporary after
        /// wrapping it.
        /// </summary>
        [DllImport("be", EntryPoint = "_ZNK8BInvoker9MessengerEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void Messenger(nint @return, nint __instance);

        [DllImport("be", EntryPoint = "_ZNK8BInvoker15HandlerForReplyEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern nint HandlerForReply(nint __instance);

        [DllImport("be", EntryPoint = "_ZN8BInvoker12InvokeNotifyEP8BMessagej", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int InvokeNotify(nint __instance, nint message, uint kind);

        /// <summary>
        /// The timeout crosses as a 64-bit integer, matching the long parameter.
        /// </summary>
        [DllImport("be", EntryPoint = "_ZN8BInvoker10SetTimeoutEl", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int SetTimeout(nint __instance, long timeout);

        [DllImport("be", EntryPoint = "_ZNK8BInvoker7TimeoutEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern long Timeout(nint __instance);

        /// <summary>
        /// Receives the address of a bool that the native call writes, pinned by InvokeKind.
        /// </summary>
        [DllImport("be", EntryPoint = "_ZN8BInvoker10InvokeKindEPb", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern uint InvokeKind(nint __instance, bool* _notify);

        /// <summary>
        /// Protected pair with EndInvokeNotify below, both given the invoker address.
        /// </summary>
        [DllImport("be", EntryPoint = "_ZN8BInvoker17BeginInvokeNotifyEj", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void BeginInvokeNotify(nint __instance, uint kind);

        [DllImport("be", EntryPoint = "_ZN8BInvoker15EndInvokeNotifyEv", CallingConvention = CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void EndInvokeNotify(nint __instance);
    }
}
