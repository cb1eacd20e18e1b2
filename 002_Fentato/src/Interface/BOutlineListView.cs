/*
 * Wraps a native outline list view object from the "be" library so managed code can create it,
 * call its members and override its virtual methods. The allocating constructors reserve the
 * 480-byte native block, record a native-to-managed mapping, run the native constructor in place
 * and then replace the object's first pointer with a cloned table whose slots lead to static hook
 * methods. Native virtual calls land in those hooks, which find the managed wrapper by address and
 * call its virtual methods. Managed calls to this class's own virtuals go back through the saved
 * native table. Dispose puts the native table back before the native destructor runs.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    // <summary>
    // <para>Handles an outline list.</para>
    // </summary>
    public unsafe partial class BOutlineListView : Fentato.Interface.BListView, IDisposable
    {
        [StructLayout(LayoutKind.Sequential, Size = 480)]
        public partial struct __Internal
        {
            /// <summary>
            /// Offset 0 of the native block holds the object's first table pointer. Dispose,
            /// SetupVTables and the __VTables getter all read or overwrite it through instance + 0,
            /// so this field has to stay first.
            /// </summary>
            internal global::System.IntPtr vptr_BArchivable;

            /// <summary>
            /// Field order and types follow the native object's memory layout one field at a time.
            /// Inserting, removing or resizing any field shifts every later offset, and native code
            /// would then read the wrong bytes.
            /// </summary>
            internal int fArchivingToken;

            internal uint _reserved;

            internal int fToken;

            internal global::System.IntPtr fName;

            internal global::System.IntPtr fLooper;

            internal global::System.IntPtr fNextHandler;

            internal global::System.IntPtr fFilters;

            internal global::System.IntPtr fObserverList;

            [StructLayout(LayoutKind.Sequential, Size = 12)]
            [UnsafeValueType()]
            public partial struct _reserved_
            {
                /// <summary>
                /// The attribute's Size of 12 pads this one-field struct to twelve bytes. Only the
                /// first four bytes have a name; the rest keep the native layout's spacing.
                /// </summary>
                public uint FixedElementField;
            }

            internal global::Fentato.Interface.BOutlineListView.__Internal._reserved_ _reserved1;

            internal int _unused_int1;

            internal uint fFlags;

            /// <summary>
            /// Embedded by value, so the size of BPoint.__Internal counts toward every later offset
            /// in this struct.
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

            internal global::Fentato.Interface.BRect.__Internal fBounds;

            internal global::System.IntPtr fShelf;

            internal uint fEventMask;

            internal uint fEventOptions;

            internal uint fMouseEventOptions;

            internal global::System.IntPtr fLayoutData;

            internal global::System.IntPtr fToolTip;

            [StructLayout(LayoutKind.Sequential, Size = 24)]
            [UnsafeValueType()]
            public partial struct _reserved2_
            {
                /// <summary>
                /// Padded to 24 bytes by the attribute, in the same way as the 12-byte reserved
                /// block above.
                /// </summary>
                public uint FixedElementField;
            }

            internal global::Fentato.Interface.BOutlineListView.__Internal._reserved2_ _reserved2;

            /// <summary>
            /// A second table pointer inside the block. SetupVTables and Dispose only touch the
            /// pointer at offset 0, so this one always keeps whatever the native constructor wrote.
            /// </summary>
            internal global::System.IntPtr vptr_BInvoker;

            internal global::System.IntPtr fMessage;

            /// <summary>
            /// BMessenger's native data is embedded inline, not referenced, so its size shifts
            /// everything after it.
            /// </summary>
            internal global::Fentato.App.BMessenger.__Internal fMessenger;

            internal global::System.IntPtr fReplyTo;

            internal long fTimeout;

            internal uint fNotifyKind;

            [StructLayout(LayoutKind.Sequential, Size = 4)]
            [UnsafeValueType()]
            public partial struct _reserved3_
            {
                public uint FixedElementField;
            }

            internal global::Fentato.Interface.BOutlineListView.__Internal._reserved3_ _reserved3;

            /// <summary>
            /// The list's native data is stored inline here. The same BList.__Internal layout
            /// appears again further down as fFullList.
            /// </summary>
            internal global::Fentato.Support.BList.__Internal fList;

            internal global::Fentato.Interface.ListViewType fListType;

            internal int fFirstSelected;

            internal int fLastSelected;

            internal int fAnchorIndex;

            internal global::System.IntPtr fSelectMessage;

            internal global::System.IntPtr fScrollView;

            internal global::System.IntPtr fTrack;

            [StructLayout(LayoutKind.Sequential, Size = 16)]
            [UnsafeValueType()]
            public partial struct _reserved_1
            {
                public uint FixedElementField;
            }

            internal global::Fentato.Interface.BOutlineListView.__Internal._reserved_1 _reserved4;

            internal global::Fentato.Support.BList.__Internal fFullList;

            [StructLayout(LayoutKind.Sequential, Size = 8)]
            [UnsafeValueType()]
            public partial struct _reserved_2
            {
                public uint FixedElementField;
            }

            /// <summary>
            /// Last padding block. The outer StructLayout Size of 480 fixes the total, and every
            /// sizeof(__Internal) allocation in this file depends on that total.
            /// </summary>
            internal global::Fentato.Interface.BOutlineListView.__Internal._reserved_2 _reserved5;

            /// <summary>
            /// Runs the native constructor in place on memory the caller has already allocated. The
            /// C2 in the Itanium-mangled entry name marks the base-object constructor, which does
            /// not allocate the object's storage. frame is the address of a BRect's native data,
            /// and name crosses as UTF-8 through the custom marshaler.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BOutlineListViewC2E5BRectPKc14list_view_typejj")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, global::Fentato.Interface.ListViewType type, uint resizingMode, uint flags);

            /// <summary>
            /// Variant without a frame or resizing mode. The managed caller supplies only name,
            /// list type and flags.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BOutlineListViewC2EPKc14list_view_typej")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, global::Fentato.Interface.ListViewType type, uint flags);

            /// <summary>
            /// Builds the object in place from an archived message's native address. The managed
            /// caller passes zero when its archive is null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BOutlineListViewC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

            /// <summary>
            /// Static native factory: it takes an archive address and returns the address of a new
            /// native object, which the managed Instantiate then wraps.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BOutlineListView11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

            /// <summary>
            /// The K after N in this and the other FullList* entry names marks const member
            /// functions. Like every instance entry here, they take the native object address as
            /// their first argument.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BOutlineListView14FullListItemAtEi")]
            internal static extern global::System.IntPtr FullListItemAt(global::System.IntPtr __instance, int fullListIndex);

            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BOutlineListView15FullListIndexOfE6BPoint")]
            internal static extern int FullListIndexOf(global::System.IntPtr __instance, global::System.IntPtr where);

            /// <summary>
            /// The _1 suffix separates this item overload from the point overload, because both
            /// would otherwise share one extern name.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BOutlineListView15FullListIndexOfEP9BListItem")]
            internal static extern int FullListIndexOf_1(global::System.IntPtr __instance, global::System.IntPtr item);

            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BOutlineListView17FullListFirstItemEv")]
            internal static extern global::System.IntPtr FullListFirstItem(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BOutlineListView16FullListLastItemEv")]
            internal static extern global::System.IntPtr FullListLastItem(global::System.IntPtr __instance);

            /// <summary>
            /// The bool result is marshaled as one byte to match the native bool. Default bool
            /// marshaling expects a four-byte value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BOutlineListView15FullListHasItemEP9BListItem")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool FullListHasItem(global::System.IntPtr __instance, global::System.IntPtr item);

            /// <summary>
            /// Returns a plain count. The managed wrapper passes it through unchanged.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BOutlineListView18FullListCountItemsEv")]
            internal static extern int FullListCountItems(global::System.IntPtr __instance);

            /// <summary>
            /// The index argument selects which selected entry to report; the managed wrapper
            /// defaults it to 0.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BOutlineListView24FullListCurrentSelectionEi")]
            internal static extern int FullListCurrentSelection(global::System.IntPtr __instance, int index);

            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BOutlineListView15FullListIsEmptyEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool FullListIsEmpty(global::System.IntPtr __instance);

            /// <summary>
            /// Takes a native function pointer, which the managed overload gets from a delegate
            /// with Marshal.GetFunctionPointerForDelegate.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BOutlineListView17FullListDoForEachEPFbP9BListItemE")]
            internal static extern void FullListDoForEach(global::System.IntPtr __instance, global::System.IntPtr func);

            /// <summary>
            /// Overload whose callback also receives the opaque arg pointer. arg is passed through
            /// unchanged and never read on the managed side.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BOutlineListView17FullListDoForEachEPFbP9BListItemPvES2_")]
            internal static extern void FullListDoForEach(global::System.IntPtr __instance, global::System.IntPtr func, global::System.IntPtr arg);

            /// <summary>
            /// Returns the address of the item's superitem, or whatever the native side yields for
            /// a top-level or zero item.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BOutlineListView9SuperitemEPK9BListItem")]
            internal static extern global::System.IntPtr Superitem(global::System.IntPtr __instance, global::System.IntPtr item);

            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BOutlineListView6ExpandEP9BListItem")]
            internal static extern void Expand(global::System.IntPtr __instance, global::System.IntPtr item);

            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BOutlineListView8CollapseEP9BListItem")]
            internal static extern void Collapse(global::System.IntPtr __instance, global::System.IntPtr item);

            /// <summary>
            /// Takes an index into the full list rather than an item pointer, unlike Expand and
            /// Collapse.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BOutlineListView10IsExpandedEi")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsExpanded(global::System.IntPtr __instance, int fullListIndex);

            /// <summary>
            /// The comparison callback receives two item addresses and returns an int, as the
            /// mangled signature PFiPK9BListItemS2_ shows.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BOutlineListView17FullListSortItemsEPFiPK9BListItemS2_E")]
            internal static extern void FullListSortItems(global::System.IntPtr __instance, global::System.IntPtr compareFunc);

            /// <summary>
            /// Sorts under one superitem. oneLevelOnly and the comparison pointer pass straight
            /// through from the managed call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BOutlineListView14SortItemsUnderEP9BListItembPFiPKS0_S3_E")]
            internal static extern void SortItemsUnder(global::System.IntPtr __instance, global::System.IntPtr superItem, bool oneLevelOnly, global::System.IntPtr compareFunc);

            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BOutlineListView15CountItemsUnderEP9BListItemb")]
            internal static extern int CountItemsUnder(global::System.IntPtr __instance, global::System.IntPtr superItem, bool oneLevelOnly);

            /// <summary>
            /// Walks items under superItem, calling eachFunc with each item and arg. It returns an
            /// item address, which the managed side wraps.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN16BOutlineListView13EachItemUnderEP9BListItembPFS1_S1_PvES2_")]
            internal static extern global::System.IntPtr EachItemUnder(global::System.IntPtr __instance, global::System.IntPtr superItem, bool oneLevelOnly, global::System.IntPtr eachFunc, global::System.IntPtr arg);

            /// <summary>
            /// Looks up the item at index among those under superItem, restricted to one level when
            /// oneLevelOnly is true.
            /// </summary>
            [SuppressUnmanagedCodeSecurity()]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK16BOutlineListView11ItemUnderAtEP9BListItembi")]
            internal static extern global::System.IntPtr ItemUnderAt(global::System.IntPtr __instance, global::System.IntPtr superItem, bool oneLevelOnly, int index);
        }

        /// <summary>
        /// These static fields hold each hook delegate for the life of the process.
        /// Marshal.GetFunctionPointerForDelegate does not keep its delegate alive, so without these
        /// references the collector could free a delegate whose pointer still sits in a cloned
        /// native table.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;
        /// <summary>
        /// Members inherited from the handler side use delegate types from Fentato.App. The
        /// delegate type must match the hook's exact signature, or the native caller and managed
        /// callee disagree on arguments.
        /// </summary>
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
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ScrollToDelegateInstance;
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
        /// <summary>
        /// Each overload gets its own field, hook and thunk. AddItem and AddItem_1 occupy two
        /// different table slots even though they share a managed name.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr _AddItemDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr_int _AddItem_1DelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr _AddListDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr_int _AddList_1DelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr _RemoveItemDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr_int _RemoveItem_1DelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr_int_int _RemoveItemsDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetSelectionMessageDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetInvocationMessageDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_list_view_type _SetListTypeDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr _MakeEmptyDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _InvokeDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr _SelectionChangedDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr_int_bool _InitiateDragDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BListView_MiscCode___IntPtr _DoMiscellaneousDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr_bool _DrawItemDelegateInstance;
        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr___IntPtr _AddUnderDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_bool _ExpandOrCollapseDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr_int _LatchRectDelegateInstance;
        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_int_bool_bool_bool _DrawLatchDelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetMessageDelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr___IntPtr _SetTargetDelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetTarget_1DelegateInstance;
        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetHandlerForReplyDelegateInstance;

        /// <summary>
        /// Wraps an existing native address without checking or recording the mapping, so two calls
        /// for one address give two distinct wrappers. A zero address gives null.
        /// </summary>
        internal static new BOutlineListView __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            // The protected constructor installs the destructor-only table unless skipVTables is
            // true.
            return new BOutlineListView(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns the recorded wrapper when the address is already mapped, so repeated lookups see
        /// the same managed object. Otherwise it wraps the address and records the mapping only
        /// when saveInstance is true.
        /// </summary>
        internal static new BOutlineListView __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                return (BOutlineListView)managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Every hook uses this. The address must already be mapped, which the allocating
        /// constructors arrange by recording it before the native constructor runs. An unmapped
        /// address throws instead of creating a wrapper.
        /// </summary>
        internal static new BOutlineListView __GetInstance(global::System.IntPtr native)
        {
            if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");
            var result = (BOutlineListView)managed;
            // For a wrapper that owns its native block, this asks for the full table. VTableLoader
            // is only consulted while __VTables reports transient tables, so an instance that is
            // already set up is left unchanged.
            if (result.__ownsNativeInstance)
                result.SetupVTables(false);
            return result;
        }

        /// <summary>
        /// Copies the struct value into newly allocated unmanaged memory that the new wrapper owns.
        /// </summary>
        internal static BOutlineListView __CreateInstance(global::Fentato.Interface.BOutlineListView.__Internal native, bool skipVTables = false)
        {
            return new BOutlineListView(native, skipVTables);
        }

        /// <summary>
        /// Allocates sizeof(__Internal), 480 bytes, with AllocHGlobal and copies the struct into it
        /// bitwise. No native constructor runs on the copy. Dispose frees the memory because the
        /// calling constructor sets __ownsNativeInstance.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.BOutlineListView.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BOutlineListView.__Internal));
            *(global::Fentato.Interface.BOutlineListView.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Ownership and the mapping are set only after the chained constructor has returned. By
        /// then that constructor has installed the destructor-only table, unless skipVTables was
        /// true.
        /// </summary>
        private BOutlineListView(global::Fentato.Interface.BOutlineListView.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Hands the address to the base wrapper. A null address, which the public constructors use
        /// because they allocate afterwards, returns before any table setup: there is no object yet
        /// whose first pointer could be replaced.
        /// </summary>
        protected BOutlineListView(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// The steps run in this order: allocate the 480-byte block, mark it owned, record the
        /// mapping, construct natively in place, then swap the table pointer. A native constructor
        /// writes its own table pointers, so a swap done before it would be overwritten. Default
        /// flags are passed to the native constructor unchanged.
        /// </summary>
        public BOutlineListView(global::Fentato.Interface.BRect frame, string name, global::Fentato.Interface.ListViewType type, uint resizingMode, uint flags = 637534208u)
            : this((void*) null)
        {
            // The native constructor takes a BRect by value, so a null frame cannot be converted.
            // It is rejected before any memory is allocated.
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            var framePtr = frame.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BOutlineListView.__Internal));
            __ownsNativeInstance = true;
            // Recording before the native constructor runs means the address already resolves to
            // this wrapper from that point on.
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance, framePtr, name, type, resizingMode, flags);
            // destructorOnly is true only when the runtime type is exactly BOutlineListView. A
            // managed subclass gets the full table, so native virtual calls reach its overrides
            // through the hooks. For example, a subclass whose FullName differs from the literal
            // makes the comparison false, and all 79 thunks are installed.
            SetupVTables(GetType().FullName == "Fentato.Interface.BOutlineListView");
        }

        /// <summary>
        /// Defaults to a single-selection list. Apart from having no frame or resizing mode, it
        /// follows the same allocate, record, construct, swap order as the frame constructor.
        /// </summary>
        public BOutlineListView(string name, global::Fentato.Interface.ListViewType type = global::Fentato.Interface.ListViewType.SingleSelectionList, uint flags = 637534208u)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BOutlineListView.__Internal));
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance, name, type, flags);
            SetupVTables(GetType().FullName == "Fentato.Interface.BOutlineListView");
        }

        public BOutlineListView(global::Fentato.App.BMessage archive)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BOutlineListView.__Internal));
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // A null archive becomes a zero address. The native constructor receives that zero as
            // is.
            var archivePtr = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
            __Internal.ctor(__Instance, archivePtr);
            SetupVTables(GetType().FullName == "Fentato.Interface.BOutlineListView");
        }

        /// <summary>
        /// Chains to the full frame constructor with resizing mode 4626u and the default flags, so
        /// the two frame forms differ only in those values.
        /// </summary>
        public BOutlineListView(global::Fentato.Interface.BRect frame, string name, global::Fentato.Interface.ListViewType type = global::Fentato.Interface.ListViewType.SingleSelectionList)
            : this(frame, name, type, 4626u, 637534208u)
        {
        }

        /// <summary>
        /// Runs only when Dispose was never called. It calls the native destructor only for blocks
        /// this wrapper owns, so wrapping a borrowed address never destroys the object behind it.
        /// </summary>
        ~BOutlineListView()
        {
            Dispose(false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// A second call finds __Instance zero and returns at once, so repeated Dispose calls do
        /// nothing.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == global::System.IntPtr.Zero)
                return;
            // Removes the mapping, then writes the saved native table pointer back to offset 0.
            // The destructor below, and any virtual calls it makes, then go through native code
            // rather than hooks that would look up this wrapper. After the removal, __GetInstance
            // throws for this address.
            global::Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out _);
            *(global::System.IntPtr*)(__Instance + 0) = __VTables.Tables[0];
            if (callNativeDtor)
            {
                // Takes the delegate for slot 0 of the saved native table and calls it with the
                // object address. This goes through the native table, not the managed one, so
                // _dtorDelegateHook is not re-entered.
                var dtorDelegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0);
                dtorDelegate(__Instance);
            }
            // Memory is freed only when this wrapper allocated it. __Instance is then zeroed, so
            // later calls return early.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = global::System.IntPtr.Zero;
        }

        /// <summary>
        /// Forwards to BListView. When a subclass overrides Archive, _ArchiveDelegateHook calls the
        /// subclass version, because it calls the virtual member.
        /// </summary>
        public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
        {
            return base.Archive(archive, deep);
        }

        /// <summary>
        /// This and the following one-line overrides add no behavior and only call the base.
        /// Behavior changes belong in subclass overrides, which the hooks reach when the full table
        /// is installed.
        /// </summary>
        public override void MouseDown(global::Fentato.Interface.BPoint @where)
        {
            base.MouseDown(@where);
        }

        public override void KeyDown(string bytes, int numBytes)
        {
            base.KeyDown(bytes, numBytes);
        }

        public override void FrameMoved(global::Fentato.Interface.BPoint newPosition)
        {
            base.FrameMoved(newPosition);
        }

        public override void FrameResized(float newWidth, float newHeight)
        {
            base.FrameResized(newWidth, newHeight);
        }

        public override void MouseUp(global::Fentato.Interface.BPoint @where)
        {
            base.MouseUp(@where);
        }

        /// <summary>
        /// Calls slot 83 of the saved native table instead of going through the object's current
        /// pointer. Under the full managed table, slot 83 holds _AddUnderDelegateHook, so calling
        /// through offset 0 would come straight back here and recurse. Slot 83 matches
        /// ThunkSlots[71], where Thunks[71] is the AddUnder hook.
        /// </summary>
        public virtual bool AddUnder(global::Fentato.Interface.BListItem item, global::Fentato.Interface.BListItem superItem)
        {
            var addUnderDelegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr___IntPtr>(0, 83, 0);
            // A null item or superItem is sent as a zero address. Neither is checked on the
            // managed side.
            var itemPtr = item is null ? global::System.IntPtr.Zero : item.__Instance;
            var superItemPtr = superItem is null ? global::System.IntPtr.Zero : superItem.__Instance;
            return addUnderDelegate(__Instance, itemPtr, superItemPtr);
        }

        /// <summary>
        /// The two AddItem overloads map to separate slots and hooks, so a subclass can override
        /// either one independently.
        /// </summary>
        public override bool AddItem(global::Fentato.Interface.BListItem item)
        {
            return base.AddItem(item);
        }

        public override bool AddItem(global::Fentato.Interface.BListItem item, int fullListIndex)
        {
            return base.AddItem(item, fullListIndex);
        }

        public override bool AddList(global::Fentato.Support.BList newItems)
        {
            return base.AddList(newItems);
        }

        public override bool AddList(global::Fentato.Support.BList newItems, int fullListIndex)
        {
            return base.AddList(newItems, fullListIndex);
        }

        /// <summary>
        /// RemoveItem by item returns a bool; the overload below, by full-list index, returns the
        /// removed item's wrapper.
        /// </summary>
        public override bool RemoveItem(global::Fentato.Interface.BListItem item)
        {
            return base.RemoveItem(item);
        }

        public override global::Fentato.Interface.BListItem RemoveItem(int fullListIndex)
        {
            return base.RemoveItem(fullListIndex);
        }

        public override bool RemoveItems(int fullListIndex, int count)
        {
            return base.RemoveItems(fullListIndex, count);
        }

        /// <summary>
        /// Calls the exported member directly, not through a table. It wraps the returned address
        /// with saveInstance true, asking BListItem to record the mapping for later lookups.
        /// </summary>
        public global::Fentato.Interface.BListItem FullListItemAt(int fullListIndex)
        {
            var ret = __Internal.FullListItemAt(__Instance, fullListIndex);
            return global::Fentato.Interface.BListItem.__GetOrCreateInstance(ret, true, false);
        }

        /// <summary>
        /// The native parameter is a point passed by value, so null is rejected with an exception
        /// rather than sent as zero.
        /// </summary>
        public int FullListIndexOf(global::Fentato.Interface.BPoint @where)
        {
            if (ReferenceEquals(@where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var wherePtr = @where.__Instance;
            return __Internal.FullListIndexOf(__Instance, wherePtr);
        }

        /// <summary>
        /// Unlike the point overload, a null item is not rejected; it crosses as a zero address.
        /// </summary>
        public int FullListIndexOf(global::Fentato.Interface.BListItem item)
        {
            var itemPtr = item is null ? global::System.IntPtr.Zero : item.__Instance;
            return __Internal.FullListIndexOf_1(__Instance, itemPtr);
        }

        public global::Fentato.Interface.BListItem FullListFirstItem()
        {
            var ret = __Internal.FullListFirstItem(__Instance);
            return global::Fentato.Interface.BListItem.__GetOrCreateInstance(ret, true, false);
        }

        public global::Fentato.Interface.BListItem FullListLastItem()
        {
            var ret = __Internal.FullListLastItem(__Instance);
            return global::Fentato.Interface.BListItem.__GetOrCreateInstance(ret, true, false);
        }

        /// <summary>
        /// The one-byte bool result comes from the marshaling attribute on the extern.
        /// </summary>
        public bool FullListHasItem(global::Fentato.Interface.BListItem item)
        {
            var itemPtr = item is null ? global::System.IntPtr.Zero : item.__Instance;
            return __Internal.FullListHasItem(__Instance, itemPtr);
        }

        public int FullListCountItems()
        {
            return __Internal.FullListCountItems(__Instance);
        }

        /// <summary>
        /// index defaults to 0 and is passed unchanged.
        /// </summary>
        public int FullListCurrentSelection(int index = 0)
        {
            return __Internal.FullListCurrentSelection(__Instance, index);
        }

        public override void MakeEmpty()
        {
            base.MakeEmpty();
        }

        /// <summary>
        /// Reports on the full list, not the visible list of the base view.
        /// </summary>
        public bool FullListIsEmpty()
        {
            return __Internal.FullListIsEmpty(__Instance);
        }

        /// <summary>
        /// A null delegate becomes a zero function pointer. The pointer is created on each call and
        /// handed only to the native call made here.
        /// </summary>
        public void FullListDoForEach(global::Fentato.Interface.Delegates.Func_bool___IntPtr func)
        {
            var funcPtr = func == null ? global::System.IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(func);
            __Internal.FullListDoForEach(__Instance, funcPtr);
        }

        /// <summary>
        /// arg is an opaque pointer that the native code passes back to func for each item; managed
        /// code here never reads it.
        /// </summary>
        public void FullListDoForEach(global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr func, global::System.IntPtr arg)
        {
            var funcPtr = func == null ? global::System.IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(func);
            __Internal.FullListDoForEach(__Instance, funcPtr, arg);
        }

        /// <summary>
        /// A null item crosses as zero. The returned address is wrapped with its mapping recorded.
        /// </summary>
        public global::Fentato.Interface.BListItem Superitem(global::Fentato.Interface.BListItem item)
        {
            var itemPtr = item is null ? global::System.IntPtr.Zero : item.__Instance;
            var ret = __Internal.Superitem(__Instance, itemPtr);
            return global::Fentato.Interface.BListItem.__GetOrCreateInstance(ret, true, false);
        }

        /// <summary>
        /// Calls the exported Expand directly, not through a table, so overriding ExpandOrCollapse
        /// has no effect on this wrapper's own path to native code.
        /// </summary>
        public void Expand(global::Fentato.Interface.BListItem item)
        {
            var itemPtr = item is null ? global::System.IntPtr.Zero : item.__Instance;
            __Internal.Expand(__Instance, itemPtr);
        }

        public void Collapse(global::Fentato.Interface.BListItem item)
        {
            var itemPtr = item is null ? global::System.IntPtr.Zero : item.__Instance;
            __Internal.Collapse(__Instance, itemPtr);
        }

        /// <summary>
        /// fullListIndex counts positions in the full list. It is not an item pointer.
        /// </summary>
        public bool IsExpanded(int fullListIndex)
        {
            return __Internal.IsExpanded(__Instance, fullListIndex);
        }

        /// <summary>
        /// Forwarding override. _ResolveSpecifierDelegateHook calls it for native scripting
        /// requests.
        /// </summary>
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

        public override void ResizeToPreferred()
        {
            base.ResizeToPreferred();
        }

        /// <summary>
        /// Both values are passed by reference. The base writes the preferred width and height into
        /// the caller's variables.
        /// </summary>
        public override void GetPreferredSize(ref float _width, ref float _height)
        {
            base.GetPreferredSize(ref _width, ref _height);
        }

        public override void MakeFocus(bool focus = true)
        {
            base.MakeFocus(focus);
        }

        public override void AllAttached()
        {
            base.AllAttached();
        }

        public override void AllDetached()
        {
            base.AllDetached();
        }

        public override void DetachedFromWindow()
        {
            base.DetachedFromWindow();
        }

        /// <summary>
        /// The comparison delegate is turned into a function pointer for the duration of this call;
        /// null becomes zero.
        /// </summary>
        public void FullListSortItems(global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr compareFunc)
        {
            var compareFuncPtr = compareFunc == null ? global::System.IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(compareFunc);
            __Internal.FullListSortItems(__Instance, compareFuncPtr);
        }

        /// <summary>
        /// superItem null becomes zero. oneLevelOnly and the comparison pointer pass through
        /// unchanged.
        /// </summary>
        public void SortItemsUnder(global::Fentato.Interface.BListItem superItem, bool oneLevelOnly, global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr compareFunc)
        {
            var superItemPtr = superItem is null ? global::System.IntPtr.Zero : superItem.__Instance;
            var compareFuncPtr = compareFunc == null ? global::System.IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(compareFunc);
            __Internal.SortItemsUnder(__Instance, superItemPtr, oneLevelOnly, compareFuncPtr);
        }

        /// <summary>
        /// Counts under superItem, one level only or all depths depending on oneLevelOnly.
        /// </summary>
        public int CountItemsUnder(global::Fentato.Interface.BListItem superItem, bool oneLevelOnly)
        {
            var superItemPtr = superItem is null ? global::System.IntPtr.Zero : superItem.__Instance;
            return __Internal.CountItemsUnder(__Instance, superItemPtr, oneLevelOnly);
        }

        /// <summary>
        /// Converts eachFunc to a function pointer, passes arg through unchanged and wraps the item
        /// address the native walk returns.
        /// </summary>
        public global::Fentato.Interface.BListItem EachItemUnder(global::Fentato.Interface.BListItem superItem, bool oneLevelOnly, global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr eachFunc, global::System.IntPtr arg)
        {
            var superItemPtr = superItem is null ? global::System.IntPtr.Zero : superItem.__Instance;
            var eachFuncPtr = eachFunc == null ? global::System.IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(eachFunc);
            var ret = __Internal.EachItemUnder(__Instance, superItemPtr, oneLevelOnly, eachFuncPtr, arg);
            return global::Fentato.Interface.BListItem.__GetOrCreateInstance(ret, true, false);
        }

        /// <summary>
        /// index counts within the items under superItem, not within the full list.
        /// </summary>
        public global::Fentato.Interface.BListItem ItemUnderAt(global::Fentato.Interface.BListItem superItem, bool oneLevelOnly, int index)
        {
            var superItemPtr = superItem is null ? global::System.IntPtr.Zero : superItem.__Instance;
            var ret = __Internal.ItemUnderAt(__Instance, superItemPtr, oneLevelOnly, index);
            return global::Fentato.Interface.BListItem.__GetOrCreateInstance(ret, true, false);
        }

        /// <summary>
        /// Forwarding override. _DoMiscellaneousDelegateHook turns a zero data address into a
        /// default MiscData before it gets here.
        /// </summary>
        protected override bool DoMiscellaneous(global::Fentato.Interface.BListView.MiscCode code, global::Fentato.Interface.BListView.MiscData data)
        {
            return base.DoMiscellaneous(code, data);
        }

        public override void MessageReceived(global::Fentato.App.BMessage message)
        {
            base.MessageReceived(message);
        }

        /// <summary>
        /// Like AddUnder, this calls slot 88 of the saved native table directly. Slot 88 of the
        /// managed table holds _ExpandOrCollapseDelegateHook, which would call back into this
        /// method.
        /// </summary>
        protected virtual void ExpandOrCollapse(global::Fentato.Interface.BListItem superItem, bool expand)
        {
            var expandOrCollapseDelegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_bool>(0, 88, 0);
            var superItemPtr = superItem is null ? global::System.IntPtr.Zero : superItem.__Instance;
            expandOrCollapseDelegate(__Instance, superItemPtr, expand);
        }

        /// <summary>
        /// Slot 89 returns a BRect by value, so the call passes the address of a stack-allocated
        /// BRect.__Internal as a hidden first argument, ahead of the object address, and the native
        /// code fills it. BRect.__CreateInstance then copies the filled struct into a new wrapper.
        /// </summary>
        protected virtual global::Fentato.Interface.BRect LatchRect(global::Fentato.Interface.BRect itemRect, int level)
        {
            var latchRectDelegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr_int>(0, 89, 0);
            // The delegate is fetched before the null check, but nothing is called until itemRect
            // is known to be non-null.
            if (ReferenceEquals(itemRect, null))
                throw new global::System.ArgumentNullException("itemRect", "Cannot be null because it is passed by value.");
            var itemRectPtr = itemRect.__Instance;
            var ret = new global::Fentato.Interface.BRect.__Internal();
            latchRectDelegate(new global::System.IntPtr(&ret), __Instance, itemRectPtr, level);
            return global::Fentato.Interface.BRect.__CreateInstance(ret, false);
        }

        /// <summary>
        /// Calls slot 90 of the saved native table, the slot where the full managed table puts
        /// _DrawLatchDelegateHook. The three flags pass through unchanged.
        /// </summary>
        protected virtual void DrawLatch(global::Fentato.Interface.BRect itemRect, int level, bool collapsed, bool highlighted, bool misTracked)
        {
            var drawLatchDelegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_int_bool_bool_bool>(0, 90, 0);
            if (ReferenceEquals(itemRect, null))
                throw new global::System.ArgumentNullException("itemRect", "Cannot be null because it is passed by value.");
            var itemRectPtr = itemRect.__Instance;
            drawLatchDelegate(__Instance, itemRectPtr, level, collapsed, highlighted, misTracked);
        }

        /// <summary>
        /// Forwarding override. _DrawItemDelegateHook wraps the native item and rectangle and calls
        /// it.
        /// </summary>
        protected override void DrawItem(global::Fentato.Interface.BListItem item, global::Fentato.Interface.BRect itemRect, bool complete = false)
        {
            base.DrawItem(item, itemRect, complete);
        }

        /// <summary>
        /// Each conversion allocates and constructs a new native view with the default list type
        /// and flags. For example, BOutlineListView v = "list"; creates an owned object that is
        /// freed only by Dispose or the finalizer.
        /// </summary>
        public static implicit operator global::Fentato.Interface.BOutlineListView(string name)
        {
            return new global::Fentato.Interface.BOutlineListView(name, global::Fentato.Interface.ListViewType.SingleSelectionList, 637534208u);
        }

        /// <summary>
        /// Each conversion runs the archive constructor, so a null message produces a view built
        /// from a zero archive address.
        /// </summary>
        public static implicit operator global::Fentato.Interface.BOutlineListView(global::Fentato.App.BMessage archive)
        {
            return new global::Fentato.Interface.BOutlineListView(archive);
        }

        /// <summary>
        /// Hides BListView's static Instantiate. The native factory's result is wrapped with
        /// saveInstance true and returned typed as BArchivable.
        /// </summary>
        public static new global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage archive)
        {
            var archivePtr = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
            var ret = __Internal.Instantiate(archivePtr);
            return global::Fentato.Support.BArchivable.__GetOrCreateInstance(ret, true, false);
        }

        /// <summary>
        /// Reached when native code destroys the object through slot 1 or slot 94, both of which
        /// hold this hook. It disposes with callNativeDtor true, and Dispose puts the native table
        /// back before calling the real destructor, so this hook does not fire a second time.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var target = __GetInstance(__instance);
            target.Dispose(disposing: true, callNativeDtor: true);
        }

        /// <summary>
        /// Wraps the archive with saveInstance false and skipVTables true, then calls the virtual
        /// Archive so a subclass override runs.
        /// </summary>
        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
        {
            var target = __GetInstance(__instance);
            var managedArchive = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            return target.Archive(managedArchive, deep);
        }

        /// <summary>
        /// code and data pass through unchanged. data stays a raw address.
        /// </summary>
        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint code, global::System.IntPtr data)
        {
            var target = __GetInstance(__instance);
            return target.Perform(code, data);
        }

        /// <summary>
        /// Unarchive notification. The message is wrapped as in the Archive hook.
        /// </summary>
        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var target = __GetInstance(__instance);
            var managedArchive = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            return target.AllUnarchived(managedArchive);
        }

        /// <summary>
        /// Archive-complete notification, converted the same way as above.
        /// </summary>
        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var target = __GetInstance(__instance);
            var managedArchive = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            return target.AllArchived(managedArchive);
        }

        /// <summary>
        /// Native message delivery enters managed code here. The message wrapper is not recorded in
        /// the mapping.
        /// </summary>
        private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var target = __GetInstance(__instance);
            var managedMessage = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            target.MessageReceived(managedMessage);
        }

        /// <summary>
        /// Wraps the native handler address and calls the virtual setter.
        /// </summary>
        private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            var target = __GetInstance(__instance);
            var managedHandler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            target.SetNextHandler(managedHandler);
        }

        /// <summary>
        /// Filter hooks wrap the native filter address and pass it to the virtual member.
        /// </summary>
        private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var target = __GetInstance(__instance);
            var managedFilter = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            target.AddFilter(managedFilter);
        }

        /// <summary>
        /// The managed bool result is returned to the native caller as is.
        /// </summary>
        private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var target = __GetInstance(__instance);
            var managedFilter = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            return target.RemoveFilter(managedFilter);
        }

        /// <summary>
        /// The filter list arrives as a native list address and is wrapped as BList.
        /// </summary>
        private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
        {
            var target = __GetInstance(__instance);
            var managedFilters = global::Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
            target.SetFilterList(managedFilters);
        }

        /// <summary>
        /// property arrives as UTF-8 text decoded by the marshaler. The returned handler goes back
        /// as its native address, or zero for null.
        /// </summary>
        private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int what, [MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string property)
        {
            var target = __GetInstance(__instance);
            var managedMessage = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var managedSpecifier = global::Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
            var handler = target.ResolveSpecifier(managedMessage, index, managedSpecifier, what, property);
            return handler is null ? global::System.IntPtr.Zero : handler.__Instance;
        }

        /// <summary>
        /// Wraps the message that receives the suites and returns the managed status code.
        /// </summary>
        private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data)
        {
            var target = __GetInstance(__instance);
            var managedData = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
            return target.GetSupportedSuites(managedData);
        }

        /// <summary>
        /// what is passed through; notice is wrapped as a message.
        /// </summary>
        private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
        {
            var target = __GetInstance(__instance);
            var managedNotice = global::Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
            target.SendNotices(what, managedNotice);
        }

        /// <summary>
        /// Hooks with nothing to convert just call the virtual member on the looked-up wrapper.
        /// </summary>
        private static void _AttachedToWindowDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).AttachedToWindow();
        }

        private static void _AllAttachedDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).AllAttached();
        }

        private static void _DetachedFromWindowDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).DetachedFromWindow();
        }

        private static void _AllDetachedDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).AllDetached();
        }

        /// <summary>
        /// The update rectangle is wrapped with skipVTables false, unlike the message wrappers,
        /// which pass true.
        /// </summary>
        private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var target = __GetInstance(__instance);
            var managedRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false);
            target.Draw(managedRect);
        }

        private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where)
        {
            var target = __GetInstance(__instance);
            var managedPoint = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false, false);
            target.MouseDown(managedPoint);
        }

        private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where)
        {
            var target = __GetInstance(__instance);
            var managedPoint = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false, false);
            target.MouseUp(managedPoint);
        }

        /// <summary>
        /// code passes through unchanged. The drag message address is wrapped, including when it is
        /// zero.
        /// </summary>
        private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where, uint code, global::System.IntPtr dragMessage)
        {
            var target = __GetInstance(__instance);
            var managedPoint = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false, false);
            var managedDragMessage = global::Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, true);
            target.MouseMoved(managedPoint, code, managedDragMessage);
        }

        private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool active)
        {
            __GetInstance(__instance).WindowActivated(active);
        }

        /// <summary>
        /// bytes is decoded from UTF-8 by the marshaler, while numBytes passes through unchanged,
        /// so it counts native bytes rather than characters. For example, "é" arrives as two UTF-8
        /// bytes, so numBytes is 2 while bytes.Length is 1.
        /// </summary>
        private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            __GetInstance(__instance).KeyDown(bytes, numBytes);
        }

        private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            __GetInstance(__instance).KeyUp(bytes, numBytes);
        }

        private static void _PulseDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).Pulse();
        }

        private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newPosition)
        {
            var target = __GetInstance(__instance);
            var managedPoint = global::Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition, false, false);
            target.FrameMoved(managedPoint);
        }

        /// <summary>
        /// Width and height arrive as plain floats. No wrapper is needed.
        /// </summary>
        private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float newWidth, float newHeight)
        {
            __GetInstance(__instance).FrameResized(newWidth, newHeight);
        }

        /// <summary>
        /// Wraps the native scroll view address and calls the virtual member.
        /// </summary>
        private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr view)
        {
            var target = __GetInstance(__instance);
            var managedView = global::Fentato.Interface.BScrollView.__GetOrCreateInstance(view, false, true);
            target.TargetedByScrollView(managedView);
        }

        private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
        {
            var target = __GetInstance(__instance);
            var managedRegion = global::Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, true);
            target.ConstrainClippingRegion(managedRegion);
        }

        /// <summary>
        /// The drawing mode enum crosses by value with no conversion.
        /// </summary>
        private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.DrawingMode mode)
        {
            __GetInstance(__instance).SetDrawingMode(mode);
        }

        private static void _SetPenSizeDelegateHook(global::System.IntPtr __instance, float size)
        {
            __GetInstance(__instance).SetPenSize(size);
        }

        /// <summary>
        /// The color arrives by value as RgbColor.__Internal. __CreateInstance copies it into a new
        /// wrapper before the call.
        /// </summary>
        private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            __GetInstance(__instance).SetViewColor(global::Fentato.Interface.RgbColor.__CreateInstance(color, false));
        }

        private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            __GetInstance(__instance).SetHighColor(global::Fentato.Interface.RgbColor.__CreateInstance(color, false));
        }

        private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            __GetInstance(__instance).SetLowColor(global::Fentato.Interface.RgbColor.__CreateInstance(color, false));
        }

        /// <summary>
        /// mask is passed through unchanged alongside the wrapped font.
        /// </summary>
        private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint mask)
        {
            var target = __GetInstance(__instance);
            var managedFont = global::Fentato.Interface.BFont.__GetOrCreateInstance(font, false, false);
            target.SetFont(managedFont, mask);
        }

        private static void _SetFlagsDelegateHook(global::System.IntPtr __instance, uint flags)
        {
            __GetInstance(__instance).SetFlags(flags);
        }

        private static void _SetResizingModeDelegateHook(global::System.IntPtr __instance, uint mode)
        {
            __GetInstance(__instance).SetResizingMode(mode);
        }

        /// <summary>
        /// The target point is wrapped like the mouse points above.
        /// </summary>
        private static void _ScrollToDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where)
        {
            var target = __GetInstance(__instance);
            var managedPoint = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false, false);
            target.ScrollTo(managedPoint);
        }

        private static void _MakeFocusDelegateHook(global::System.IntPtr __instance, bool focus)
        {
            __GetInstance(__instance).MakeFocus(focus);
        }

        private static void _ShowDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).Show();
        }

        private static void _HideDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).Hide();
        }

        private static void _ResizeToPreferredDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).ResizeToPreferred();
        }

        private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var target = __GetInstance(__instance);
            var managedRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false, false);
            target.DrawAfterChildren(managedRect);
        }

        private static void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var size = __GetInstance(__instance).MinSize();
            if (ReferenceEquals(size, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*)@return = *(global::Fentato.Interface.BSize.__Internal*)size.__Instance;
        }

        /// <summary>
        /// Same hidden-return copy as MinSize, for the maximum size.
        /// </summary>
        private static void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var size = __GetInstance(__instance).MaxSize();
            if (ReferenceEquals(size, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*)@return = *(global::Fentato.Interface.BSize.__Internal*)size.__Instance;
        }

        /// <summary>
        /// Same hidden-return copy for the preferred size.
        /// </summary>
        private static void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var size = __GetInstance(__instance).PreferredSize();
            if (ReferenceEquals(size, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*)@return = *(global::Fentato.Interface.BSize.__Internal*)size.__Instance;
        }

        /// <summary>
        /// Copies a BAlignment's native bytes through the hidden return pointer. A null result
        /// throws.
        /// </summary>
        private static void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var alignment = __GetInstance(__instance).LayoutAlignment();
            if (ReferenceEquals(alignment, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BAlignment.__Internal*)@return = *(global::Fentato.Interface.BAlignment.__Internal*)alignment.__Instance;
        }

        /// <summary>
        /// The managed bool result is handed back as is.
        /// </summary>
        private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
        {
            return __GetInstance(__instance).HasHeightForWidth();
        }

        /// <summary>
        /// Wraps the layout address with skipVTables false before calling the virtual setter.
        /// </summary>
        private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
        {
            var target = __GetInstance(__instance);
            var managedLayout = global::Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false, false);
            target.SetLayout(managedLayout);
        }

        private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr __instance, bool descendants)
        {
            __GetInstance(__instance).LayoutInvalidated(descendants);
        }

        private static void _DoLayoutDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).DoLayout();
        }

        /// <summary>
        /// _tip points at a pointer slot. The hook reads one level down to get the current tip
        /// address, and a zero _tip gives a zero tip address instead of a dereference. point
        /// arrives by value and is copied into a new BPoint wrapper.
        /// </summary>
        private static bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
        {
            var target = __GetInstance(__instance);
            var tipPtr = _tip == global::System.IntPtr.Zero ? global::System.IntPtr.Zero : *(global::System.IntPtr*)_tip;
            var managedTip = global::Fentato.Interface.BToolTip.__GetOrCreateInstance(tipPtr, false, false);
            return target.GetToolTipAt(global::Fentato.Interface.BPoint.__CreateInstance(point, false), managedTip);
        }

        private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).LayoutChanged();
        }

        /// <summary>
        /// Item-list hooks wrap the native item or list, call the virtual member and return its
        /// result unchanged.
        /// </summary>
        private static bool _AddItemDelegateHook(global::System.IntPtr __instance, global::System.IntPtr item)
        {
            var target = __GetInstance(__instance);
            var managedItem = global::Fentato.Interface.BListItem.__GetOrCreateInstance(item, false, true);
            return target.AddItem(managedItem);
        }

        private static bool _AddItem_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr item, int fullListIndex)
        {
            var target = __GetInstance(__instance);
            var managedItem = global::Fentato.Interface.BListItem.__GetOrCreateInstance(item, false, true);
            return target.AddItem(managedItem, fullListIndex);
        }

        private static bool _AddListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newItems)
        {
            var target = __GetInstance(__instance);
            var managedItems = global::Fentato.Support.BList.__GetOrCreateInstance(newItems, false, true);
            return target.AddList(managedItems);
        }

        private static bool _AddList_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr newItems, int fullListIndex)
        {
            var target = __GetInstance(__instance);
            var managedItems = global::Fentato.Support.BList.__GetOrCreateInstance(newItems, false, true);
            return target.AddList(managedItems, fullListIndex);
        }

        private static bool _RemoveItemDelegateHook(global::System.IntPtr __instance, global::System.IntPtr item)
        {
            var target = __GetInstance(__instance);
            var managedItem = global::Fentato.Interface.BListItem.__GetOrCreateInstance(item, false, true);
            return target.RemoveItem(managedItem);
        }

        /// <summary>
        /// Returns the removed item's native address, or zero when the managed call returns null.
        /// </summary>
        private static global::System.IntPtr _RemoveItem_1DelegateHook(global::System.IntPtr __instance, int fullListIndex)
        {
            var removed = __GetInstance(__instance).RemoveItem(fullListIndex);
            return removed is null ? global::System.IntPtr.Zero : removed.__Instance;
        }

        /// <summary>
        /// Both integers pass through unchanged. No wrapping is needed.
        /// </summary>
        private static bool _RemoveItemsDelegateHook(global::System.IntPtr __instance, int fullListIndex, int count)
        {
            return __GetInstance(__instance).RemoveItems(fullListIndex, count);
        }

        private static void _SetSelectionMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var target = __GetInstance(__instance);
            var managedMessage = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            target.SetSelectionMessage(managedMessage);
        }

        private static void _SetInvocationMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var target = __GetInstance(__instance);
            var managedMessage = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            target.SetInvocationMessage(managedMessage);
        }

        private static void _SetListTypeDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.ListViewType type)
        {
            __GetInstance(__instance).SetListType(type);
        }

        private static void _MakeEmptyDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).MakeEmpty();
        }

        /// <summary>
        /// Invoke's thunk is written to both slot 75, through ThunkSlots[66], and slot 99, so
        /// native calls through either slot arrive here.
        /// </summary>
        private static int _InvokeDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var target = __GetInstance(__instance);
            var managedMessage = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            return target.Invoke(managedMessage);
        }

        private static void _SelectionChangedDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).SelectionChanged();
        }

        private static bool _InitiateDragDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @where, int index, bool wasSelected)
        {
            var target = __GetInstance(__instance);
            var managedPoint = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false, false);
            return target.InitiateDrag(managedPoint, index, wasSelected);
        }

        /// <summary>
        /// A zero data address becomes default(MiscData) instead of a wrapper around address zero.
        /// </summary>
        private static bool _DoMiscellaneousDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.BListView.MiscCode code, global::System.IntPtr data)
        {
            var target = __GetInstance(__instance);
            var managedData = data == global::System.IntPtr.Zero
                ? default(global::Fentato.Interface.BListView.MiscData)
                : global::Fentato.Interface.BListView.MiscData.__CreateInstance(data, false);
            return target.DoMiscellaneous(code, managedData);
        }

        /// <summary>
        /// complete passes through; the item and its rectangle are wrapped separately.
        /// </summary>
        private static void _DrawItemDelegateHook(global::System.IntPtr __instance, global::System.IntPtr item, global::System.IntPtr itemRect, bool complete)
        {
            var target = __GetInstance(__instance);
            var managedItem = global::Fentato.Interface.BListItem.__GetOrCreateInstance(item, false, true);
            var managedRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(itemRect, false, false);
            target.DrawItem(managedItem, managedRect, complete);
        }

        /// <summary>
        /// Calls the virtual AddUnder. The base implementation goes to slot 83 of the saved native
        /// table, not the managed one, so a subclass that does not override it reaches native code
        /// without coming back here.
        /// </summary>
        private static bool _AddUnderDelegateHook(global::System.IntPtr __instance, global::System.IntPtr item, global::System.IntPtr superItem)
        {
            var target = __GetInstance(__instance);
            var managedItem = global::Fentato.Interface.BListItem.__GetOrCreateInstance(item, false, true);
            var managedSuperItem = global::Fentato.Interface.BListItem.__GetOrCreateInstance(superItem, false, true);
            return target.AddUnder(managedItem, managedSuperItem);
        }

        /// <summary>
        /// Wraps the superitem and calls the virtual member, whose base goes to slot 88 of the
        /// saved native table.
        /// </summary>
        private static void _ExpandOrCollapseDelegateHook(global::System.IntPtr __instance, global::System.IntPtr superItem, bool expand)
        {
            var target = __GetInstance(__instance);
            var managedSuperItem = global::Fentato.Interface.BListItem.__GetOrCreateInstance(superItem, false, true);
            target.ExpandOrCollapse(managedSuperItem, expand);
        }

        /// <summary>
        /// Copies the managed BRect's native bytes into the caller's return buffer. The buffer
        /// comes first in this signature, matching the hidden-return order LatchRect uses when
        /// calling native code.
        /// </summary>
        private static void _LatchRectDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr itemRect, int level)
        {
            var target = __GetInstance(__instance);
            var managedRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(itemRect, false, false);
            var latchRect = target.LatchRect(managedRect, level);
            if (ReferenceEquals(latchRect, null))
                throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BRect.__Internal*)@return = *(global::Fentato.Interface.BRect.__Internal*)latchRect.__Instance;
        }

        /// <summary>
        /// Wraps the item rectangle and passes level and the three flags through unchanged.
        /// </summary>
        private static void _DrawLatchDelegateHook(global::System.IntPtr __instance, global::System.IntPtr itemRect, int level, bool collapsed, bool highlighted, bool misTracked)
        {
            var target = __GetInstance(__instance);
            var managedRect = global::Fentato.Interface.BRect.__GetOrCreateInstance(itemRect, false, false);
            target.DrawLatch(managedRect, level, collapsed, highlighted, misTracked);
        }

        /// <summary>
        /// Hooks from the invoker side follow the same pattern: wrap the pointers, call the virtual
        /// member and return its status.
        /// </summary>
        private static int _SetMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var target = __GetInstance(__instance);
            var managedMessage = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            return target.SetMessage(managedMessage);
        }

        /// <summary>
        /// Both the handler and looper addresses are wrapped; either may be zero.
        /// </summary>
        private static int _SetTargetDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler, global::System.IntPtr looper)
        {
            var target = __GetInstance(__instance);
            var managedHandler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            var managedLooper = global::Fentato.App.BLooper.__GetOrCreateInstance(looper, false, true);
            return target.SetTarget(managedHandler, managedLooper);
        }

        /// <summary>
        /// Wraps the messenger with skipVTables false, as for the other wrappers that pass false.
        /// </summary>
        private static int _SetTarget_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr messenger)
        {
            var target = __GetInstance(__instance);
            var managedMessenger = global::Fentato.App.BMessenger.__GetOrCreateInstance(messenger, false, false);
            return target.SetTarget(managedMessenger);
        }

        private static int _SetHandlerForReplyDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            var target = __GetInstance(__instance);
            var managedHandler = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            return target.SetHandlerForReply(managedHandler);
        }

        /// <summary>
        /// On first read, captures whatever pointer sits at offset 0 as table 0. If this happens
        /// before SetupVTables swaps the pointer, the native table is what gets saved. Dispose
        /// restores that value, and AddUnder, ExpandOrCollapse, LatchRect and DrawLatch call
        /// through it.
        /// </summary>
        internal override global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*)(__Instance + 0) };
                return __vtables;
            }

            // SetupVTables assigns VTableLoader's shared value here, so instances share the same
            // saved tables and Methods array.
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Only replaces the pointer while __VTables.IsTransient is true. The getter runs first in
        /// that check, so the current offset-0 pointer is captured before VTableLoader overwrites
        /// it.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// The float pointers are passed as ref, so the managed method writes straight into the
        /// native caller's variables. The caller must point them at valid storage.
        /// </summary>
        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BOutlineListView.__GetInstance(__instance);
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        /// <summary>
        /// width arrives by value. min, max and preferred are written back through their pointers
        /// in the same way.
        /// </summary>
        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BOutlineListView.__GetInstance(__instance);
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// Builds two shared replacement tables once per process and gives each instance one of
        /// them.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// volatile, so a thread that sees true also sees the tables written before it, and the
            /// lock is skipped after the first setup.
            /// </summary>
            private static volatile bool initialized;
            /// <summary>
            /// One entry each, because only the table at offset 0 is replaced.
            /// </summary>
            private static readonly global::System.IntPtr*[] ManagedVTables;
            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly;
            /// <summary>
            /// Native function pointers for the 79 hook delegates, in the order the static
            /// constructor fills them.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks;
            private static global::CppSharp.Runtime.VTables VTables;
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;

            // Slot in the native table for each entry of Thunks, by index.
            private static readonly int[] ThunkSlots =
            {
                1, 2, 3, 4, 5, 7, 8, 9, 10, 11, 12, 13, 14,
                18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38,
                39, 40, 41, 42, 43, 44, 45, 46, 47, 48, 49, 50, 51, 52, 53, 54, 55, 56, 57, 58, 59,
                64, 65, 66, 67, 68, 69, 70, 71, 72, 73, 74, 75, 76, 77,
                81, 82, 83, 88, 89, 90, 95, 96, 97, 98
            };

            /// <summary>
            /// Runs once, before VTableLoader is first used: it subscribes each static hook to its
            /// delegate field and then converts each field to a native function pointer. An index
            /// in Thunks must match the same index in ThunkSlots. For example, Thunks[13] is the
            /// AttachedToWindow hook and ThunkSlots[13] is 18.
            /// </summary>
            static VTableLoader()
            {
                ManagedVTables = new global::System.IntPtr*[1];
                ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
                // 79 entries, the same count as ThunkSlots (13 + 21 + 21 + 14 + 10), so the loop
                // in SetupVTables fills each listed slot exactly once.
                Thunks = new global::System.IntPtr[79];
                SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                // Each field starts null, so += leaves it holding exactly the one hook.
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
                _AddUnderDelegateInstance += _AddUnderDelegateHook;
                _ExpandOrCollapseDelegateInstance += _ExpandOrCollapseDelegateHook;
                _LatchRectDelegateInstance += _LatchRectDelegateHook;
                _DrawLatchDelegateInstance += _DrawLatchDelegateHook;
                _SetMessageDelegateInstance += _SetMessageDelegateHook;
                _SetTargetDelegateInstance += _SetTargetDelegateHook;
                _SetTarget_1DelegateInstance += _SetTarget_1DelegateHook;
                _SetHandlerForReplyDelegateInstance += _SetHandlerForReplyDelegateHook;

                // Each pointer stays valid only while its delegate is alive, which the static
                // fields ensure. Reordering these lines requires reordering ThunkSlots to match.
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
                Thunks[71] = Marshal.GetFunctionPointerForDelegate(_AddUnderDelegateInstance);
                Thunks[72] = Marshal.GetFunctionPointerForDelegate(_ExpandOrCollapseDelegateInstance);
                Thunks[73] = Marshal.GetFunctionPointerForDelegate(_LatchRectDelegateInstance);
                Thunks[74] = Marshal.GetFunctionPointerForDelegate(_DrawLatchDelegateInstance);
                Thunks[75] = Marshal.GetFunctionPointerForDelegate(_SetMessageDelegateInstance);
                Thunks[76] = Marshal.GetFunctionPointerForDelegate(_SetTargetDelegateInstance);
                Thunks[77] = Marshal.GetFunctionPointerForDelegate(_SetTarget_1DelegateInstance);
                Thunks[78] = Marshal.GetFunctionPointerForDelegate(_SetHandlerForReplyDelegateInstance);
            }

            /// <summary>
            /// Double-checked setup: the volatile flag is tested outside and inside the lock, so
            /// exactly one thread builds the tables and the others reuse them.
            /// </summary>
            public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    // Locks on the ManagedVTables array, a private static object that no outside
                    // code can lock.
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The first instance to arrive supplies the native table pointer that
                            // every instance later restores in Dispose.
                            VTables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*)(instance + 0) };
                            VTables.Methods = new global::System.Delegate[1][];

                            // Clones 105 entries of the native table at offset 0 of instance. In
                            // this copy only slots 1 and 94 are redirected, both to the destructor
                            // hook, so native callers of every other virtual still reach native
                            // code.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 105, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTablesDtorOnly[0][94] = Thunks[0];

                            // Second clone of the same native table, which becomes the full table
                            // for managed subclasses.
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 105, 2);
                            // Maps Thunks[i] to slot ThunkSlots[i]. For example, i = 71 writes the
                            // AddUnder hook to slot 83, the slot AddUnder itself calls through the
                            // saved native table, and i = 72, 73 and 74 fill slots 88, 89 and 90.
                            // Slots not listed, such as 0, 6 and 15 to 17, keep their cloned
                            // native entries.
                            for (int i = 0; i < ThunkSlots.Length; i++)
                                ManagedVTables[0][ThunkSlots[i]] = Thunks[i];
                            // Slot 94 also gets the destructor hook, and slot 99 gets the Invoke
                            // hook, which ThunkSlots has already placed at 75. Each of these hooks
                            // is therefore reached from two native slots.
                            ManagedVTables[0][94] = Thunks[0];
                            ManagedVTables[0][99] = Thunks[66];
                            // Sized to match the 105 cloned entries of table 0.
                            VTables.Methods[0] = new global::System.Delegate[105];
                            // Set last, inside the lock, so other threads skip setup only once
                            // both tables and VTables are complete.
                            initialized = true;
                        }
                    }
                }

                // Writes the chosen shared table into this instance's offset 0. The tables are not
                // copied per instance, so changing an entry affects every instance that uses it.
                if (destructorOnly)
                    *(global::System.IntPtr**)(instance + 0) = ManagedVTablesDtorOnly[0];
                else
                    *(global::System.IntPtr**)(instance + 0) = ManagedVTables[0];
                // Returns the shared VTables, whose Tables[0] holds the saved native pointer.
                return VTables;
            }
        }
    }
}
