/*
 * Wraps a native single-line text view from the "be" library for managed code. BStringView holds a
 * block of native memory laid out as __Internal, forwards text, alignment and truncation calls
 * through P/Invoke, and maps each native address back to its managed object through BArchivable's
 * native-to-managed map. Public constructors allocate the block, record the mapping, run the
 * native constructor, then call SetupVTables, which points the object's vtable pointer at one of
 * two managed copies that VTableLoader builds once. The copies send native virtual calls to static
 * hook methods; each hook finds the managed instance with __GetInstance and calls the matching
 * override. Dispose undoes this in reverse: it drops the mapping, restores the saved vtable
 * pointer, optionally runs the native destructor and frees memory it owns.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using Fentato.App;
    using Fentato.Support;
    using Fentato.Interface.Delegates;
    using App.Delegates;

    /// <summary>
    /// <para> A view that displays a single line of text.</para>
    /// </summary>
    public unsafe partial class BStringView : BView, IDisposable
    {
        #region VTable loader

        /// <summary>
        /// Managed picture of the native object's memory. It is sequential, and StructLayout fixes
        /// its size at 296 bytes. The constructors allocate exactly sizeof(__Internal) bytes and
        /// __CopyValue copies that many, so this size must cover the whole native object or the
        /// native constructor would write past the allocation. Field order matters as well, because
        /// the code reads and writes these offsets through raw pointer casts.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 296)]
        public struct @__Internal
        {
            /// <summary>
            /// Offset 0 holds the vtable pointer. __VTables, VTableLoader.SetupVTables and Dispose
            /// read or overwrite exactly this slot through *(IntPtr*)(__Instance + 0).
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
            /// The gn type forces 12 bytes here, which keeps every later field at its expected
            /// offset.
            /// </summary>
            internal gn _reserved1;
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
            /// <summary>
            /// The go type forces 24 bytes here, ahead of the fields that belong to the string view
            /// itself.
            /// </summary>
            internal go _reserved2;
            /// <summary>
            /// These last four fields hold the view's own state: a pointer to its text, the
            /// truncation mode, the alignment and a preferred size. The shown code reaches them
            /// only through the native accessors below and never reads them directly.
            /// </summary>
            internal global::System.IntPtr fText;
            internal uint fTruncation;
            internal global::Fentato.Interface.Alignment fAlign;
            internal global::Fentato.Interface.BSize.__Internal fPreferredSize;

            /// <summary>
            /// StructLayout Size pads this one-uint struct to 12 bytes, so FixedElementField covers
            /// only its first 4 bytes and the rest is filler that holds the layout in place.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 12)]
            [UnsafeValueType]
            public struct gn
            {
                public uint FixedElementField;
            }

            /// <summary>
            /// Same pattern as gn, but padded to 24 bytes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 24)]
            [UnsafeValueType]
            public struct go
            {
                public uint FixedElementField;
            }

            /// <summary>
            /// Native constructor that takes a frame pointer, name, text, resizing mode and flags.
            /// It builds the object in place at __instance, so the caller must already have
            /// allocated sizeof(__Internal) bytes there. UTF8Marshaller converts both managed
            /// strings to UTF-8 for the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringViewC2E5BRectPKcS2_jj")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string text, uint resizingMode, uint flags);

            /// <summary>
            /// Native in-place constructor without a frame; it takes only name, text and flags,
            /// with the same UTF-8 string marshalling.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringViewC2EPKcS1_j")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string text, uint flags);

            /// <summary>
            /// Native in-place constructor that rebuilds the view from an archive message pointer.
            /// The managed caller passes IntPtr.Zero when the archive is null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringViewC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

            /// <summary>
            /// Static native factory. It returns a pointer to a new object built from the archive,
            /// or whatever the native side returns; the managed Instantiate wraps that result.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringView11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

            /// <summary>
            /// Sends new text to the native object. The marshaller converts the managed string to
            /// UTF-8 for the duration of the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringView7SetTextEPKc")]
            internal static extern void SetText(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string text);

            /// <summary>
            /// Returns a pointer to the native text buffer rather than a string; the managed Text()
            /// decodes it as UTF-8.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK11BStringView4TextEv")]
            internal static extern global::System.IntPtr Text(global::System.IntPtr __instance);

            /// <summary>
            /// The Alignment enum crosses the boundary by value, so the managed enum must match the
            /// native enum's underlying size.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringView12SetAlignmentE9alignment")]
            internal static extern void SetAlignment(global::System.IntPtr __instance, global::Fentato.Interface.Alignment flag);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK11BStringView9AlignmentEv")]
            internal static extern global::Fentato.Interface.Alignment Alignment(global::System.IntPtr __instance);

            /// <summary>
            /// The truncation mode is passed as a raw uint. It is neither checked nor converted on
            /// the managed side.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringView13SetTruncationEj")]
            internal static extern void SetTruncation(global::System.IntPtr __instance, uint truncationMode);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK11BStringView10TruncationEv")]
            internal static extern uint Truncation(global::System.IntPtr __instance);
        }

        /// <summary>
        /// Exposes the table set for this instance. The getter fills it lazily, so any read works
        /// even before SetupVTables has run.
        /// </summary>
        internal override global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                unsafe
                {
                    // On first access, remembers whatever vtable pointer currently sits at offset
                    // 0 of the native object. Dispose later writes Tables[0] back to that slot, so
                    // it should capture the native table before a managed one replaces it.
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new IntPtr[] {
                            *(IntPtr*) (__Instance + 0)
                        };
                    return __vtables;
                }
            }

            set {
                // SetupVTables assigns here the shared VTables that VTableLoader returns,
                // replacing the lazily captured value.
                __vtables = value;
            }
        }

        /// <summary>
        /// Redirects this object's virtual calls to managed hooks. destructorOnly picks the table
        /// that overrides only the destructor slot. The getter runs first, so the current native
        /// pointer is captured before any swap. Nothing changes unless the current tables report
        /// IsTransient.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            unsafe
            {
                // Only transient tables get replaced. Once the shared loader result is stored,
                // IsTransient decides whether later calls, such as the one in __GetInstance,
                // change the pointer again.
                if (__VTables.IsTransient)
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
        }

        /// <summary>
        /// Native callers pass the width and height as float pointers. Dereferencing them into ref
        /// arguments lets the managed GetPreferredSize write its results straight into the caller's
        /// storage.
        /// </summary>
        private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BStringView.__GetInstance(__instance);
            __target.GetPreferredSize(ref *_width, ref *_height);
        }

        /// <summary>
        /// Forwards the width by value and the min, max and preferred outputs by pointer, so the
        /// managed override fills the native caller's three floats in place.
        /// </summary>
        private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
        {
            var __target = BStringView.__GetInstance(__instance);
            __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
        }

        /// <summary>
        /// Builds, once per process, the two managed vtables that all BStringView instances share,
        /// and installs one of them into a given native object.
        /// </summary>
        internal unsafe static class VTableLoader
        {
            /// <summary>
            /// volatile makes the unlocked first check in SetupVTables see the write made inside
            /// the lock, so a thread can never treat the tables as ready before another thread has
            /// filled them.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// Each array has one entry because only table 0 is handled. One array holds the full
            /// set of overrides, the other holds the table with just the destructor replaced.
            /// </summary>
            private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
            private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];

            /// <summary>
            /// One native function pointer per hook, 55 in all, filled in the static constructor in
            /// the same order as the delegate assignments.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[55];

            private static CppSharp.Runtime.VTables VTables;
            /// <summary>
            /// Passed to CloneTable. The list is static and never cleared, so whatever CloneTable
            /// adds to it stays reachable for the life of the process, along with the table memory.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Binds every hook to its static delegate field, then turns each delegate into a
            /// native function pointer. The delegates stay in static fields, which keeps them from
            /// being garbage-collected; a collected delegate would leave its function pointer
            /// dangling inside the cloned vtables.
            /// </summary>
            static VTableLoader()
            {
                // The fields start null, so += here simply assigns a single-method delegate.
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
                // Thunks are indexed by hook order, not by vtable slot. The mapping to slots
                // happens in SetupVTables, where the two numberings drift apart.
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
            }

            /// <summary>
            /// Builds the shared tables on first use, then writes one of them into the given
            /// object's offset 0 and returns the shared VTables. Later calls skip construction and
            /// only swap the pointer.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking: the cheap volatile read skips the lock once setup is
                // done. ManagedVTables serves as the lock object because it is a private static
                // readonly array.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        // Checked again inside the lock, because a second thread may have finished
                        // setup while this one was waiting.
                        if (!initialized)
                        {
                            // Saves the vtable pointer of the first instance that reaches this
                            // point. Every instance later gets this saved pointer back from
                            // Dispose, so all instances are expected to share the same native
                            // table.
                            VTables.Tables = new IntPtr[] {
                                *(IntPtr*) (instance + 0)
                            };

                            VTables.Methods = new Delegate[1][];

                            // CloneTable copies the first instance's table into memory tracked by
                            // SafeHandles. In this dtor-only copy only slot 1 is changed, so a
                            // plain BStringView keeps its native behaviour for every other virtual
                            // call.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 69, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];

                            // The full table starts as a second clone with the same arguments,
                            // then the hooks overwrite the slots that managed code can override.
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 69, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            // Slot 6 is skipped: MessageReceived, Thunks[5], goes to slot 7. From
                            // here on each slot index runs ahead of its thunk index, and any
                            // skipped slot keeps the native entry from the clone.
                            ManagedVTables[0][7] = Thunks[5];
                            ManagedVTables[0][8] = Thunks[6];
                            ManagedVTables[0][9] = Thunks[7];
                            ManagedVTables[0][10] = Thunks[8];
                            ManagedVTables[0][11] = Thunks[9];
                            ManagedVTables[0][12] = Thunks[10];
                            ManagedVTables[0][13] = Thunks[11];
                            ManagedVTables[0][14] = Thunks[12];
                            // Slots 15 to 17 are left native, so AttachedToWindow, Thunks[13],
                            // lands in slot 18. The gap between thunk and slot is now five and
                            // holds through Thunks[54], which lands in slot 59.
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
                            // Cache for method delegates, sized to 69, the same count given to
                            // CloneTable.
                            VTables.Methods[0] = new Delegate[69];
                            // Set last, so a thread that passes the unlocked check only ever sees
                            // fully populated tables.
                            initialized = true;
                        }
                    }
                }

                // The vtable pointer is replaced on every call, even when setup was skipped.
                // destructorOnly true installs the table where only the destructor slot reaches
                // managed code.
                if (destructorOnly)
                    *(IntPtr*) (instance + 0) = (IntPtr) ManagedVTablesDtorOnly[0];
                else
                    *(IntPtr*) (instance + 0) = (IntPtr) ManagedVTables[0];
                return VTables;
            }
        }

        #endregion

        /// <summary>
        /// Keeps the destructor hook delegate alive; Thunks[0] is its function pointer and sits in
        /// slot 1 of both managed tables.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// When native code destroys the object through a managed table, this runs the full managed
        /// Dispose, which removes the mapping, restores the native vtable, calls the native
        /// destructor and frees owned memory.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.Dispose(disposing: true, callNativeDtor: true);
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        /// <summary>
        /// The archive pointer is wrapped with saveInstance false and skipVTables true, so the
        /// BMessage wrapper is neither recorded in the map nor given managed tables; it only
        /// borrows the native message.
        /// </summary>
        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __archive0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            return ____target.Archive(__archive0, deep);
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        /// <summary>
        /// Plain values pass straight through; the data pointer is handed on unchanged as IntPtr.
        /// </summary>
        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint code, IntPtr data)
        {
            var ____target = BStringView.__GetInstance(__instance);
            return ____target.Perform(code, data);
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __archive0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            return ____target.AllUnarchived(__archive0);
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __archive0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            return ____target.AllArchived(__archive0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;

        /// <summary>
        /// Hooks that receive native BMessage, BHandler, BMessageFilter or BList pointers all wrap
        /// them the same way, as unrecorded wrappers without managed vtables.
        /// </summary>
        private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __message0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            ____target.MessageReceived(__message0);
        }

        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;

        private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __handler0 = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            ____target.SetNextHandler(__handler0);
        }

        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;

        private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __filter0 = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            ____target.AddFilter(__filter0);
        }

        private static global::Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;

        private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __filter0 = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            return ____target.RemoveFilter(__filter0);
        }

        private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;

        private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __filters0 = global::Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
            ____target.SetFilterList(__filters0);
        }

        private static global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;

        /// <summary>
        /// Two separate BMessage wrappers are created for message and specifier, and the property
        /// string arrives already decoded from UTF-8 by the marshaller.
        /// </summary>
        private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int form, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string property)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __message0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var __specifier0 = global::Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
            var ____ret = ____target.ResolveSpecifier(__message0, index, __specifier0, form, property);
            // A null managed result becomes a null native pointer; otherwise the native address of
            // the returned handler goes back to the caller.
            return ____ret == null ? global::System.IntPtr.Zero : ____ret.__Instance;
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;

        private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __data0 = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
            return ____target.GetSupportedSuites(__data0);
        }

        private static global::Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;

        private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __notice0 = global::Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
            ____target.SendNotices(what, __notice0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _AttachedToWindowDelegateInstance;

        private static void _AttachedToWindowDelegateHook(global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.AttachedToWindow();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _AllAttachedDelegateInstance;

        private static void _AllAttachedDelegateHook(global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.AllAttached();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _DetachedFromWindowDelegateInstance;

        private static void _DetachedFromWindowDelegateHook(global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.DetachedFromWindow();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _AllDetachedDelegateInstance;

        private static void _AllDetachedDelegateHook(global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.AllDetached();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawDelegateInstance;

        /// <summary>
        /// The rectangle pointer is wrapped with the two-argument BRect overload, whose second
        /// argument, false, is the same saveInstance flag the other wrappers pass.
        /// </summary>
        private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr bounds)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __bounds0 = global::Fentato.Interface.BRect.__GetOrCreateInstance(bounds, false);
            ____target.Draw(__bounds0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseDownDelegateInstance;

        private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr point)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __point0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(point, false);
            ____target.MouseDown(__point0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseUpDelegateInstance;

        private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr point)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __point0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(point, false);
            ____target.MouseUp(__point0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;

        /// <summary>
        /// Combines a BPoint wrapper, the raw transit code and a BMessage wrapper for the drag
        /// message. That pointer may be zero when nothing is being dragged.
        /// </summary>
        private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr point, uint transit, IntPtr dragMessage)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __point0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(point, false);
            var __dragMessage0 = global::Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, true);
            ____target.MouseMoved(__point0, transit, __dragMessage0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;

        private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool active)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.WindowActivated(active);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;

        /// <summary>
        /// The key bytes come in as a UTF-8-marshalled string together with the native byte count,
        /// and the managed override receives both unchanged.
        /// </summary>
        private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.KeyDown(bytes, numBytes);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;

        private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.KeyUp(bytes, numBytes);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _PulseDelegateInstance;

        private static void _PulseDelegateHook(global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.Pulse();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;

        private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newPosition)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __newPosition0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition, false);
            ____target.FrameMoved(__newPosition0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;

        private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float newWidth, float newHeight)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.FrameResized(newWidth, newHeight);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;

        private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr scrollView)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __scrollView0 = global::Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, true);
            ____target.TargetedByScrollView(__scrollView0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;

        private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __region0 = global::Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, true);
            ____target.ConstrainClippingRegion(__region0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;

        private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.DrawingMode mode)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.SetDrawingMode(mode);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;

        private static void _SetPenSizeDelegateHook(global::System.IntPtr __instance, float size)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.SetPenSize(size);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetViewColorDelegateInstance;

        /// <summary>
        /// The colour arrives by value as the raw struct, and __CreateInstance builds a managed
        /// RgbColor from that copy before it is passed to the override.
        /// </summary>
        private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.SetViewColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetHighColorDelegateInstance;

        private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.SetHighColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetLowColorDelegateInstance;

        private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.SetLowColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint _SetFontDelegateInstance;

        /// <summary>
        /// Both the BFont pointer wrapper and the attribute mask pass through unchanged to SetFont.
        /// </summary>
        private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint mask)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __font0 = global::Fentato.Interface.BFont.__GetOrCreateInstance(font, false);
            ____target.SetFont(__font0, mask);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetFlagsDelegateInstance;

        private static void _SetFlagsDelegateHook(global::System.IntPtr __instance, uint flags)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.SetFlags(flags);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetResizingModeDelegateInstance;

        private static void _SetResizingModeDelegateHook(global::System.IntPtr __instance, uint mode)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.SetResizingMode(mode);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ScrollTo_1DelegateInstance;

        private static void _ScrollTo_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __where0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false);
            ____target.ScrollTo(__where0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _MakeFocusDelegateInstance;

        private static void _MakeFocusDelegateHook(global::System.IntPtr __instance, bool focus)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.MakeFocus(focus);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _ShowDelegateInstance;

        private static void _ShowDelegateHook(global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.Show();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _HideDelegateInstance;

        private static void _HideDelegateHook(global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.Hide();
        }

        /// <summary>
        /// Delegate for the preferred-size hook defined earlier beside the hook for
        /// height-for-width; it becomes Thunks[41] and slot 46.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;

        private static void _ResizeToPreferredDelegateHook(global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.ResizeToPreferred();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;

        private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __updateRect0 = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false);
            ____target.DrawAfterChildren(__updateRect0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MinSizeDelegateInstance;

        /// <summary>
        /// Native code expects the size returned by value, so it passes a result buffer first,
        /// ahead of the instance pointer. The hook copies the returned BSize's native struct into
        /// that buffer.
        /// </summary>
        private static void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __ret = ____target.MinSize();
            // A by-value return has no null form, so a null managed result throws instead of
            // leaving the native buffer unwritten.
            if (__ret == null) throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MaxSizeDelegateInstance;

        private static void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __ret = ____target.MaxSize();
            if (__ret == null) throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;

        private static void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __ret = ____target.PreferredSize();
            if (__ret == null) throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;

        /// <summary>
        /// Same result-buffer pattern as MinSize, but the copy uses BAlignment's native struct
        /// size.
        /// </summary>
        private static void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __ret = ____target.LayoutAlignment();
            if (__ret == null) throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
            *(global::Fentato.Interface.BAlignment.__Internal*) @return = *(global::Fentato.Interface.BAlignment.__Internal*) __ret.__Instance;
        }

        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr _HasHeightForWidthDelegateInstance;

        /// <summary>
        /// The bool result passes straight back to the native caller.
        /// </summary>
        private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var ____ret = ____target.HasHeightForWidth();
            return ____ret;
        }

        /// <summary>
        /// Delegate for _GetHeightForWidthDelegateHook, stored as Thunks[49] and installed in slot
        /// 54.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;

        private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
        {
            var ____target = BStringView.__GetInstance(__instance);
            var __layout0 = global::Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false);
            ____target.SetLayout(__layout0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;

        private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr __instance, bool descendants)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.LayoutInvalidated(descendants);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _DoLayoutDelegateInstance;

        private static void _DoLayoutDelegateHook(global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.DoLayout();
        }

        private static global::Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;

        /// <summary>
        /// The point comes in by value and is rebuilt with __CreateInstance. _tip is the address of
        /// a tooltip pointer, so the hook wraps the pointer stored there rather than _tip itself.
        /// </summary>
        private static bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
        {
            var ____target = BStringView.__GetInstance(__instance);
            // Dereferences only when _tip is non-zero. With a null _tip the tooltip wrapper is
            // requested for IntPtr.Zero.
            var ___tip = global::Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == IntPtr.Zero ? IntPtr.Zero : new global::System.IntPtr((void*)*(global::System.IntPtr*)_tip));
            return ____target.GetToolTipAt(global::Fentato.Interface.BPoint.__CreateInstance(point), ___tip);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _LayoutChangedDelegateInstance;

        private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
        {
            var ____target = BStringView.__GetInstance(__instance);
            ____target.LayoutChanged();
        }

        /// <summary>
        /// Returns the managed object already mapped to a native address when there is one.
        /// Otherwise it creates a new wrapper, recorded in the map only when saveInstance is true.
        /// A zero address gives null.
        /// </summary>
        internal static BStringView __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;

            // Looking up the map first keeps one managed object per native address, so overrides
            // and fields on an existing subclass instance are the ones reached.
            if (BArchivable.__TryGetNativeToManagedMapping(native, out var __managed))
                return (global::Fentato.Interface.BStringView) __managed;

            var __result0 = __CreateInstance(native, skipVTables);
            // Without saveInstance the new wrapper stays out of the map, so __GetInstance cannot
            // find it and a later lookup creates another wrapper.
            if (saveInstance)
                BArchivable.__RecordNativeToManagedMapping(native, __result0);
            return __result0;
        }

        /// <summary>
        /// Wraps an existing native address without copying or taking ownership;
        /// __ownsNativeInstance stays at its default, so Dispose will not free this memory.
        /// </summary>
        internal new static global::Fentato.Interface.BStringView __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.BStringView((global::Fentato.Interface.BStringView.__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Used by every hook: it requires a recorded mapping and throws when none exists, because
        /// a native callback for an unmapped object has no managed target.
        /// </summary>
        internal new static BStringView __GetInstance(global::System.IntPtr native)
        {
            bool found = BArchivable.__TryGetNativeToManagedMapping(native, out var ret);
            if (!found)
                throw new global::System.Exception("No managed instance was found");

            var __ret = (global::Fentato.Interface.BStringView) ret;
            // Only owned instances get SetupVTables(false), so a callback can move an owned object
            // to the full table when its current tables are transient.
            if (__ret.__ownsNativeInstance)
                __ret.SetupVTables(false);
            return __ret;
        }

        /// <summary>
        /// Builds a wrapper from a struct value through the private copying constructor, so the
        /// result owns a fresh native copy.
        /// </summary>
        internal new static global::Fentato.Interface.BStringView __CreateInstance(global::Fentato.Interface.BStringView.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BStringView(native, skipVTables);
        }

        /// <summary>
        /// Copies a struct value into new unmanaged memory of sizeof(__Internal) bytes and returns
        /// the address. The caller becomes responsible for freeing it, which Dispose does when
        /// __ownsNativeInstance is set.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.BStringView.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BStringView.__Internal));
            *(global::Fentato.Interface.BStringView.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Wraps a private copy of the given struct. It marks the copy as owned so Dispose frees
        /// it, and records the mapping so hooks can find this object.
        /// </summary>
        private BStringView(global::Fentato.Interface.BStringView.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables: skipVTables)
        {
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Base for every other constructor. Passing null, as the public ones do, leaves the object
        /// without native memory so that the caller can allocate and construct it afterwards.
        /// </summary>
        protected BStringView(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            // A null pointer means the calling constructor will allocate and call SetupVTables
            // itself, so no vtable work happens here.
            if ((IntPtr) native == IntPtr.Zero)
                return;
            // For an existing native object, installs the dtor-only table unless skipVTables is
            // set, so the managed side hears of the object's destruction.
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Creates an instance of BStringView.
        /// </summary>
        /// <remarks>
        /// <para>Creates a BStringView object located in frame and
        /// named name. text is the initial text to be displayed. The
        /// resizingMode and flags arguments are referred to the
        /// constructor of the BView base class.</para>
        /// </remarks>
        /// <param name="frame">The frame rectangle of the view.</param>
        /// <param name="name">internal name of the view</param>
        /// <param name="text">text of the view</param>
        /// <param name="resizingMode">resizing mode of the view</param>
        /// <param name="flags">flags of the view</param>
        public BStringView(BRect frame, string name, string text, uint resizingMode, uint flags)
            : this((global::Fentato.Interface.BStringView.__Internal*) null)
        {
            // Checked before any allocation, so a null frame throws without leaving unmanaged
            // memory or a map entry behind.
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            var __arg0 = frame.__Instance;
            // Allocates exactly sizeof(__Internal) bytes, 296, for the native constructor to build
            // into; this object owns and later frees it.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BStringView.__Internal));
            __ownsNativeInstance = true;
            // The mapping is recorded before the native constructor runs, so __GetInstance can
            // already resolve this address by the time any callback arrives.
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // Builds the native object in place. The frame is passed by its native address, and
            // name and text go through the UTF-8 marshaller.
            global::Fentato.Interface.BStringView.__Internal.ctor((__Instance + 0), __arg0, name, text, resizingMode, flags);
            // The exact type gets the dtor-only table, any subclass the full one. For example, for
            // class MyLabel : BStringView the check is false, so a native Draw call goes through
            // slot 22 to Thunks[17] and _DrawDelegateHook, reaching MyLabel's Draw override.
            SetupVTables(GetType().FullName == "Fentato.Interface.BStringView");
        }

        /// <summary>
        /// Creates an instance of BStringView.
        /// </summary>
        /// <remarks>
        /// <para>Creates a BStringView object named name and display
        /// text.</para>
        /// <para>flags are detailed in the BView base class constructor.</para>
        /// </remarks>
        /// <param name="name">internal name of the view</param>
        /// <param name="text">text of the view</param>
        /// <param name="flags">flags of the view</param>
        public BStringView(string name, string text, uint flags)
            : this((global::Fentato.Interface.BStringView.__Internal*) null)
        {
            // Same allocate, own, map, construct and install sequence as the frame constructor,
            // but with no frame to check.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BStringView.__Internal));
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Interface.BStringView.__Internal.ctor((__Instance + 0), name, text, flags);
            SetupVTables(GetType().FullName == "Fentato.Interface.BStringView");
        }

        /// <summary>
        /// Creates an instance of BStringView.
        /// </summary>
        /// <param name="archive">The archive to construct the object from.</param>
        public BStringView(global::Fentato.App.BMessage archive)
            : this((global::Fentato.Interface.BStringView.__Internal*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BStringView.__Internal));
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // A null archive is passed to the native constructor as a zero pointer rather than
            // being rejected here.
            var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
            global::Fentato.Interface.BStringView.__Internal.ctor((__Instance + 0), __arg0);
            // Chooses between the dtor-only and full tables the same way as the other public
            // constructors.
            SetupVTables(GetType().FullName == "Fentato.Interface.BStringView");
        }

        /// <summary>
        /// Creates an instance of BStringView.
        /// </summary>
        public BStringView(global::Fentato.Interface.BRect frame, string name, string text)
            : this(frame, name, text, 0x1212, 0x20000000)
        {
        }

        /// <summary>
        /// Creates an instance of BStringView.
        /// </summary>
        public BStringView(global::Fentato.Interface.BRect frame, string name, string text, uint resizingMode)
            : this(frame, name, text, resizingMode, 0x20000000)
        {
        }

        /// <summary>
        /// Creates an instance of BStringView.
        /// </summary>
        public BStringView(string name, string text)
            : this(name, text, 0x20000000)
        {
        }

        #region IDisposable

        /// <summary>
        /// The finalizer never frees managed state. It runs the native destructor only for memory
        /// this wrapper owns, so wrappers over borrowed addresses do not destroy objects they did
        /// not create.
        /// </summary>
        ~BStringView()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Tears down in a fixed order. Remove the mapping, restore the saved vtable pointer,
        /// optionally run the native destructor, free owned memory and clear __Instance.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            // A cleared __Instance makes any later Dispose or finalizer call a no-op, so nothing
            // is freed twice.
            if (__Instance == IntPtr.Zero)
                return;
            // Removing the mapping first means callbacks can no longer find this object; that is
            // why the vtable pointer is restored next.
            BArchivable.NativeToManagedMap.TryRemove(__Instance, out _);
            // Writing Tables[0] back to offset 0 puts the saved native table in place before
            // destruction, so virtual calls made during native destruction do not reach managed
            // hooks whose mapping is gone.
            unsafe
            {
                *(IntPtr*) (__Instance + 0) = __VTables.Tables[0];
                // The destructor is taken from __VTables as a delegate and called on the native
                // address. The caller decides whether to run it through callNativeDtor.
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            }
            // Only memory this wrapper allocated or copied is freed; borrowed addresses are left
            // to their owner.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal((IntPtr) __Instance);
            __Instance = IntPtr.Zero;
        }

        #endregion

        /// <summary>
        /// <para>Constructs the object based on its archived description.
        /// Specified archive message must have had</para>
        /// <para>been created by an earlier call to Archive().</para>
        /// </summary>
        /// <param name="archive">The BMessage describing the BStringView object.</param>
        public static implicit operator global::Fentato.Interface.BStringView(global::Fentato.App.BMessage archive)
        {
            // Each conversion constructs a new native view from the archive, so assigning the same
            // message twice yields two separate objects.
            return new global::Fentato.Interface.BStringView(archive);
        }

        public new static global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage archive)
        {
            // A null archive is passed to the native factory as a zero pointer.
            var __ret = global::Fentato.Interface.BStringView.__Internal.Instantiate(archive == null ? global::System.IntPtr.Zero : archive.__Instance);
            // The result is wrapped with saveInstance true so it enters the native-to-managed map,
            // and a zero result gives null through __GetOrCreateInstance.
            return global::Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
        }

        /// <summary>
        /// <para>Archives the view into the given message.</para>
        /// </summary>
        /// <param name="archive">A pointer to the archive BMessage object to be
        /// initialized.</param>
        /// <param name="deep">Whether child objects are archived as well.</param>
        public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
        {
            // Forwards to BView's Archive. The archive hook routes native Archive calls here for
            // subclasses that override it.
            return base.Archive(archive, deep);
        }

        /// <summary>
        /// <para>Useful if the display text changes during the life of the</para>
        /// <para>application, remember to make your new string as</para>
        /// <para>small as possible to avoid clipping.</para>
        /// </summary>
        /// <param name="text">The new display text.</param>
        public void SetText(string text)
        {
            // Replaces the text on the native side immediately; no managed copy of the text is
            // kept.
            global::Fentato.Interface.BStringView.__Internal.SetText(__Instance, text);
        }

        /// <summary>
        /// <para>Returns the text currently displayed in the view.</para>
        /// </summary>
        public string Text()
        {
            // The returned pointer refers to native memory, so it is decoded on each call instead
            // of being cached.
            var __ret = global::Fentato.Interface.BStringView.__Internal.Text(__Instance);
            // Decodes the native bytes as UTF-8 into a new managed string, which stays valid after
            // the native text changes.
            return global::CppSharp.Runtime.MarshalUtil.GetString(global::System.Text.Encoding.UTF8, __ret);
        }

        /// <summary>
        /// <para>Changes the alignment of the text in the view.</para>
        /// </summary>
        /// <param name="flag">A known Alignment value.</param>
        public void SetAlignment(global::Fentato.Interface.Alignment flag)
        {
            // Passes the enum value unchecked; the managed side does not reject values outside the
            // known Alignment members.
            global::Fentato.Interface.BStringView.__Internal.SetAlignment(__Instance, flag);
        }

        /// <summary>
        /// <para>Retrieve the text alignment in the view.</para>
        /// </summary>
        public global::Fentato.Interface.Alignment Alignment()
        {
            // Reads the current alignment from the native object on each call.
            var __ret = global::Fentato.Interface.BStringView.__Internal.Alignment(__Instance);
            return __ret;
        }

        /// <summary>
        /// <para>truncationMode is id constant, which specify the string
        /// truncation position.</para>
        /// </summary>
        /// <param name="truncationMode">The new truncation mode.</param>
        public void SetTruncation(uint truncationMode)
        {
            // Stored natively as a uint with no managed validation; Truncation() returns the value
            // the native side holds.
            global::Fentato.Interface.BStringView.__Internal.SetTruncation(__Instance, truncationMode);
        }

        /// <summary>
        /// <para>Retrieve the truncation mode in the view.</para>
        /// </summary>
        public uint Truncation()
        {
            // Returns the raw truncation mode reported by the native object.
            var __ret = global::Fentato.Interface.BStringView.__Internal.Truncation(__Instance);
            return __ret;
        }

        /// <summary>
        /// <para> The function is called after object is added to window.
        /// It's used to initial calculations, which depend</para>
        /// <para> on the existence of the window (or other view ).</para>
        /// </summary>
        public override void AttachedToWindow()
        {
            // This override and the other pass-through overrides below only call BView's version.
            // A subclass that overrides them again is reached from native code through the hooks,
            // as long as it received the full table.
            base.AttachedToWindow();
        }

        /// <summary>
        /// <para> A cleaning operation, which should be called if the
        /// object was attached in Attached To Window.</para>
        /// </summary>
        public override void DetachedFromWindow()
        {
            base.DetachedFromWindow();
        }

        /// <summary>
        /// <para> Called once all views of the window have been attached.</para>
        /// </summary>
        public override void AllAttached()
        {
            base.AllAttached();
        }

        /// <summary>
        /// <para> A cleaning operation, which should be called if the
        /// object was attached in AllAttached().</para>
        /// </summary>
        public override void AllDetached()
        {
            base.AllDetached();
        }

        /// <summary>
        /// <para>Transfers the keyboard focus to or from the BView object.</para>
        /// </summary>
        /// <param name="focus">Whether the view should get the focus.</param>
        public override void MakeFocus(bool focus = true)
        {
            base.MakeFocus(focus);
        }

        /// <summary>
        /// <para>Receives the objects height and width.</para>
        /// </summary>
        /// <param name="_width">The objects width.</param>
        /// <param name="_height">The objects height.</param>
        public override void GetPreferredSize(ref float _width, ref float _height)
        {
            // Both values are passed by ref, so BView's version writes the sizes directly into the
            // caller's variables or, through the hook, into native memory.
            base.GetPreferredSize(ref _width, ref _height);
        }

        /// <summary>
        /// <para>Calculates the views minimal size.</para>
        /// </summary>
        public override global::Fentato.Interface.BSize MinSize()
        {
            // A null result here would make _MinSizeDelegateHook throw, since native callers
            // receive the size by value.
            return base.MinSize();
        }

        /// <summary>
        /// <para>Calculates the views maximum size.</para>
        /// </summary>
        public override global::Fentato.Interface.BSize MaxSize()
        {
            return base.MaxSize();
        }

        /// <summary>
        /// <para>Calculates the views preferred size.</para>
        /// </summary>
        public override global::Fentato.Interface.BSize PreferredSize()
        {
            // Like MinSize and MaxSize, this must return a non-null BSize when reached through a
            // native callback.
            return base.PreferredSize();
        }

        /// <summary>
        /// <para> Resizes the view to its preferred size.</para>
        /// </summary>
        public override void ResizeToPreferred()
        {
            base.ResizeToPreferred();
        }

        /// <summary>
        /// <para> Returns the alignment used when the view is laid out.</para>
        /// </summary>
        public override global::Fentato.Interface.BAlignment LayoutAlignment()
        {
            // Reached through _LayoutAlignmentDelegateHook, which also rejects a null result.
            return base.LayoutAlignment();
        }

        /// <summary>
        /// <para> The view knows its new position via the newPosition.</para>
        /// </summary>
        /// <param name="newPosition">The new position of the frame's origin.</param>
        public override void FrameMoved(BPoint newPosition)
        {
            base.FrameMoved(newPosition);
        }

        /// <summary>
        /// <para> The view knows its new size.</para>
        /// </summary>
        /// <param name="newWidth">The width of the view's frame.</param>
        /// <param name="newHeight">The height of the view's frame.</param>
        public override void FrameResized(float newWidth, float newHeight)
        {
            base.FrameResized(newWidth, newHeight);
        }

        /// <summary>
        /// <para> Draws the view within the given rectangle.</para>
        /// </summary>
        /// <param name="bounds">The rectangle to be drawn.</param>
        public override void Draw(BRect bounds)
        {
            // Reached natively through slot 22 and _DrawDelegateHook once an instance has the full
            // table.
            base.Draw(bounds);
        }

        /// <summary>
        /// <para>Handles a message delivered to the view.</para>
        /// </summary>
        /// <param name="message">The received message.</param>
        public override void MessageReceived(global::Fentato.App.BMessage message)
        {
            base.MessageReceived(message);
        }

        /// <summary>
        /// <para> Called when the user presses a mouse button while the
        /// cursor is over the BView target</para>
        /// </summary>
        /// <param name="point">The position of the cursor when the mouse button was pressed.</param>
        public override void MouseDown(BPoint point)
        {
            base.MouseDown(point);
        }

        /// <summary>
        /// <para> Called when the user releases a mouse button.</para>
        /// </summary>
        /// <param name="point">The position of the cursor.</param>
        public override void MouseUp(BPoint point)
        {
            base.MouseUp(point);
        }

        /// <summary>
        /// <para>Informs the BView that the mouse is moving.</para>
        /// </summary>
        /// <param name="point">The current position of the cursor.</param>
        /// <param name="transit">Indicates where the cursor is with respect to
        /// the view.</param>
        /// <param name="dragMessage">Points to a BMessage object containing data
        /// being dragged, or null.</param>
        public override void MouseMoved(BPoint point, uint transit, global::Fentato.App.BMessage dragMessage)
        {
            base.MouseMoved(point, transit, dragMessage);
        }

        /// <summary>
        /// <para>resolves certain properties of a specifier and
        /// specifier's suite.</para>
        /// </summary>
        /// <param name="message">A BMessage object containing a specifier chain.</param>
        /// <param name="index">The position of the specifier in the message.</param>
        /// <param name="specifier">The specifier containing valid data</param>
        /// <param name="form">Additional info for some cases.</param>
        /// <param name="property">Stores the property of the specifier, passed
        /// in.</param>
        public override global::Fentato.App.BHandler ResolveSpecifier(global::Fentato.App.BMessage message, int index, global::Fentato.App.BMessage specifier, int form, string property)
        {
            // Whatever handler this returns reaches native callers by its native address, or as a
            // zero pointer when null.
            return base.ResolveSpecifier(message, index, specifier, form, property);
        }

        /// <summary>
        /// <para>Is meant to be overridden by BHandler subclasses defined
        /// by applications.</para>
        /// </summary>
        /// <param name="data">A BMessage object with information that describes the
        /// BHandler object.</param>
        public override int GetSupportedSuites(global::Fentato.App.BMessage data)
        {
            return base.GetSupportedSuites(data);
        }

        /// <summary>
        /// <para> Sets the font for subsequent drawing operations. The mask
        /// argument indicates which attributes</para>
        /// <para> the function should override when setting the font.</para>
        /// </summary>
        /// <param name="font">The BFont object.</param>
        /// <param name="mask">The font's atributs.</param>
        public override void SetFont(global::Fentato.Interface.BFont font, uint mask = unchecked((uint) 511))
        {
            // The default mask is 511 unless a caller passes another value; the hook forwards the
            // native caller's mask unchanged.
            base.SetFont(font, mask);
        }

        /// <summary>
        /// <para>Called when the layout of the view is invalidated.</para>
        /// </summary>
        /// <param name="descendants">Whether the descendants are invalidated as well.</param>
        protected override void LayoutInvalidated(bool descendants = false)
        {
            // Protected, yet reachable from native code through _LayoutInvalidatedDelegateHook,
            // which calls it on the instance found by __GetInstance.
            base.LayoutInvalidated(descendants);
        }

        /// <summary>
        /// <para>Performs the action given by code on the object.</para>
        /// </summary>
        /// <param name="code">Defines the action that Perform() has to perform on
        /// the object.</param>
        /// <param name="data">not specified</param>
        public override int Perform(uint code, IntPtr data)
        {
            // Passes the code and the opaque data pointer unchanged to BView's Perform and returns
            // its int result.
            return base.Perform(code, data);
        }
    }
}
