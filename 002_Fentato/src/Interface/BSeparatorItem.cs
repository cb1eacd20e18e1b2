/*
 * Wraps a native separator menu item so managed code can create one, wrap an existing native
 * pointer, and let native virtual calls reach managed overrides. Construction allocates unmanaged
 * memory sized by __Internal, records the pointer in the shared native-to-managed map, runs the
 * native constructor and then patches the object's first word with a vtable cloned by
 * VTableLoader. Each patched slot points at a static hook that looks the managed object up in that
 * map and calls its virtual method, wrapping pointer arguments as managed objects. Dispose undoes
 * this in reverse: it drops the mapping, restores the native vtable, optionally runs the native
 * destructor and frees owned memory.
 */
namespace Fentato.Interface
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Security;
    using Fentato;

    public unsafe partial class BSeparatorItem : global::Fentato.Interface.BMenuItem, IDisposable
    {
        /// <summary>
        /// Mirrors the native object's memory layout field by field; the explicit Size and each
        /// field's order and type must match the native class, because instances are allocated with
        /// sizeof of this struct and native code reads and writes them in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 168)]
        public unsafe struct __Internal
        {
            /// <summary>
            /// First word of the object: the vtable pointer that SetupVTables reads and replaces
            /// and that Dispose writes back.
            /// </summary>
            internal global::System.IntPtr vptr_BArchivable;

            internal int fArchivingToken;

            internal uint _reserved;

            /// <summary>
            /// Second vtable pointer; the loader below patches only the first word, so this one
            /// keeps whatever the native constructor stored.
            /// </summary>
            internal global::System.IntPtr vptr_BInvoker;

            internal global::System.IntPtr fMessage;

            /// <summary>
            /// Embedded by value, so its whole layout counts toward this struct's size.
            /// </summary>
            internal global::Fentato.App.BMessenger.__Internal fMessenger;

            internal global::System.IntPtr fReplyTo;

            internal long fTimeout;

            internal uint fNotifyKind;

            internal fixed uint _reserved1[1];

            internal global::System.IntPtr fLabel;

            internal global::System.IntPtr fSubmenu;

            internal global::System.IntPtr fWindow;

            internal global::System.IntPtr fSuper;

            internal global::Fentato.Interface.BRect.__Internal fBounds;

            internal uint fModifiers;

            internal float fCachedWidth;

            internal short fTriggerIndex;

            internal sbyte fUserTrigger;

            internal sbyte fShortcutChar;

            internal byte fMark;

            internal byte fEnabled;

            internal byte fSelected;

            internal uint fTrigger;

            internal fixed uint _reserved2[3];

            internal fixed uint _reserved3[1];

            /// <summary>
            /// Constructs the native object in place at __instance, which the caller must already
            /// have allocated with at least sizeof(__Internal) bytes.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN14BSeparatorItemC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// Same in-place construction from an archive message; the managed constructor passes
            /// IntPtr.Zero when its message is null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN14BSeparatorItemC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);

            /// <summary>
            /// Native factory that builds a new object from an archive message and returns its
            /// pointer, which the managed Instantiate wraps.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN14BSeparatorItem11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr data);
        }

        /// <summary>
        /// Hook delegates live in static fields so they stay reachable as long as native vtables
        /// hold function pointers made from them; a collected delegate would leave those pointers
        /// dangling.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Each of these fields is filled once in VTableLoader's static constructor and turned into
        /// the matching Thunks entry.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        private static global::Fentato.Support.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8 _SetLabelDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _SetMarkedDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_sbyte _SetTriggerDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_sbyte_uint _SetShortcutDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetContentSizeDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_float_sbytePtr _TruncateLabelDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _DrawContentDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr _DrawDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _HighlightDelegateInstance;

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _InvokeDelegateInstance;

        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetMessageDelegateInstance;

        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr___IntPtr _SetTargetDelegateInstance;

        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetTarget_1DelegateInstance;

        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetHandlerForReplyDelegateInstance;

        /// <summary>
        /// A zero pointer yields null; unlike __GetOrCreateInstance this neither consults nor
        /// updates the map, so calling it twice for one pointer gives two distinct wrappers.
        /// </summary>
        internal static new BSeparatorItem __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BSeparatorItem(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns the wrapper already mapped to native when there is one, so repeated lookups
        /// share one managed object; otherwise wraps it and records the mapping only when
        /// saveInstance is true, so unsaved wrappers are rebuilt on each call.
        /// </summary>
        internal static new BSeparatorItem __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            // The cast throws InvalidCastException if the pointer is mapped to a managed object of
            // another type.
            if (__TryGetNativeToManagedMapping(native, out global::Fentato.Support.BArchivable __result0))
                return (BSeparatorItem) __result0;
            BSeparatorItem __result1 = BSeparatorItem.__CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, __result1);
            return __result1;
        }

        /// <summary>
        /// Used by every hook: native code calls in with the object's pointer and this finds the
        /// managed object registered for it, throwing when none is, for example after Dispose has
        /// removed the mapping.
        /// </summary>
        internal static new BSeparatorItem __GetInstance(global::System.IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out global::Fentato.Support.BArchivable __result0))
                throw new global::System.Exception("No managed instance was found");
            var result = (BSeparatorItem) __result0;
            // SetupVTables here replaces the tables only when __VTables reports them as transient.
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        /// <summary>
        /// Builds an owned copy of a by-value native struct through the private constructor below.
        /// </summary>
        internal static BSeparatorItem __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BSeparatorItem(native, skipVTables);
        }

        /// <summary>
        /// Copies the struct bytes into fresh unmanaged memory of exactly sizeof(__Internal) bytes;
        /// the resulting wrapper owns it, so Dispose releases it with FreeHGlobal.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BSeparatorItem.__Internal));
            *(global::Fentato.Interface.BSeparatorItem.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The chained constructor runs first with the copy's pointer, so SetupVTables(true) has
        /// already been applied, unless skipVTables is set, before ownership and the mapping are
        /// recorded.
        /// </summary>
        private BSeparatorItem(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Shared by the other constructors; a null pointer means the caller allocates and
        /// constructs afterwards, so vtable setup is skipped here and left to that caller.
        /// </summary>
        protected BSeparatorItem(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        public BSeparatorItem()
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BSeparatorItem.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // Must precede SetupVTables: the native constructor writes the native vtable pointer
            // into the first word, which the loader clones on first use and then overwrites.
            __Internal.ctor((__Instance));
            // An exact BSeparatorItem gets only its destructor slots redirected; a subclass such
            // as MyItem : BSeparatorItem has a different FullName, so destructorOnly is false and
            // the full table lets native virtual calls reach its overrides.
            SetupVTables(GetType().FullName == "Fentato.Interface.BSeparatorItem");
        }

        public BSeparatorItem(global::Fentato.App.BMessage data)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BSeparatorItem.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null message becomes IntPtr.Zero rather than throwing.
            var __arg0 = ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance;
            // Same order as the default constructor: construct natively first, patch the vtable
            // after.
            __Internal.ctor((__Instance), __arg0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BSeparatorItem");
        }

        /// <summary>
        /// The native destructor runs only when this wrapper owns the native object; a borrowed
        /// pointer is left for its owner to destroy.
        /// </summary>
        ~BSeparatorItem()
        {
            Dispose(false, __ownsNativeInstance);
        }

        /// <summary>
        /// Repeat calls return at once, because the first call leaves __Instance at zero.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            // With the mapping gone, any hook reached later for this pointer fails in
            // __GetInstance.
            global::Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out global::System.WeakReference<global::Fentato.Support.BArchivable> __dummy);
            *(IntPtr*) __Instance = __VTables.Tables[0];
            // Slot 0 of table 0 is fetched as a destructor delegate and invoked on the object.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            // Only memory this wrapper allocated, in a public constructor or __CopyValue, is
            // freed; wrapped foreign pointers are left alone.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        #region BArchivable

        /// <summary>
        /// Forwards to BMenuItem; because the hook calls this virtually, a subclass override is
        /// what native archiving reaches.
        /// </summary>
        public override int Archive(global::Fentato.App.BMessage data, bool deep = true)
        {
            return base.Archive(data, deep);
        }

        #endregion

        #region BMenuItem

        /// <summary>
        /// Forwards to BMenuItem; reached from native code through _SetEnabledDelegateHook when the
        /// full table is installed.
        /// </summary>
        public override void SetEnabled(bool enable)
        {
            base.SetEnabled(enable);
        }

        /// <summary>
        /// Width and height are in/out through ref, matching the pointers
        /// _GetContentSizeDelegateHook receives from native code.
        /// </summary>
        protected override void GetContentSize(ref float _width, ref float _height)
        {
            base.GetContentSize(ref _width, ref _height);
        }

        /// <summary>
        /// Forwards to BMenuItem; native draw calls reach it through _DrawDelegateHook.
        /// </summary>
        protected override void Draw()
        {
            base.Draw();
        }

        #endregion

        /// <summary>
        /// Each conversion constructs a new owned native item from the message; nothing is cached.
        /// </summary>
        public static implicit operator BSeparatorItem(global::Fentato.App.BMessage data)
        {
            return new BSeparatorItem(data);
        }

        /// <summary>
        /// Returns the base BArchivable type; the native result is wrapped with saveInstance true,
        /// so later lookups of the same pointer return this wrapper.
        /// </summary>
        public static new global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage data)
        {
            return global::Fentato.Support.BArchivable.__GetOrCreateInstance(__Internal.Instantiate(ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance), true, false);
        }

        /// <summary>
        /// Target of the destructor slots in both tables: when native code destroys the object, the
        /// wrapper is disposed with the native destructor run, after Dispose has put the native
        /// vtable back.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            BSeparatorItem.__GetInstance(__instance).Dispose(true, true);
        }

        /// <summary>
        /// Each hook follows one pattern: resolve the managed object from the native pointer, wrap
        /// pointer arguments through their type's __GetOrCreateInstance with saveInstance false,
        /// call the virtual method, and hand its result back to native code.
        /// </summary>
        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data, bool deep)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
            var __ret = __target.Archive(__arg0, deep);
            return __ret;
        }

        /// <summary>
        /// d and the raw arg pointer are passed through unchanged.
        /// </summary>
        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            var __ret = __target.Perform(d, arg);
            return __ret;
        }

        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllUnarchived(__arg0);
            return __ret;
        }

        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllArchived(__arg0);
            return __ret;
        }

        /// <summary>
        /// The custom marshaller on the parameter converts the native UTF-8 string to a managed
        /// string before SetLabel sees it.
        /// </summary>
        private static void _SetLabelDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            __target.SetLabel(name);
        }

        private static void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool enable)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            __target.SetEnabled(enable);
        }

        private static void _SetMarkedDelegateHook(global::System.IntPtr __instance, bool mark)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            __target.SetMarked(mark);
        }

        /// <summary>
        /// The native sbyte is converted with Convert.ToChar before the managed call.
        /// </summary>
        private static void _SetTriggerDelegateHook(global::System.IntPtr __instance, sbyte trigger)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            __target.SetTrigger(Convert.ToChar(trigger));
        }

        /// <summary>
        /// Both the shortcut character and the modifier mask are passed on; only the character is
        /// converted.
        /// </summary>
        private static void _SetShortcutDelegateHook(global::System.IntPtr __instance, sbyte shortcut, uint modifiers)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            __target.SetShortcut(Convert.ToChar(shortcut), modifiers);
        }

        /// <summary>
        /// Dereferencing the pointers as ref lets the managed override write the size straight into
        /// the native caller's variables.
        /// </summary>
        private static void _GetContentSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            __target.GetContentSize(ref *_width, ref *_height);
        }

        private static void _TruncateLabelDelegateHook(global::System.IntPtr __instance, float maxWidth, sbyte* newLabel)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            __target.TruncateLabel(maxWidth, (char*) newLabel);
        }

        private static void _DrawContentDelegateHook(global::System.IntPtr __instance)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            __target.DrawContent();
        }

        private static void _DrawDelegateHook(global::System.IntPtr __instance)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            __target.Draw();
        }

        private static void _HighlightDelegateHook(global::System.IntPtr __instance, bool highlight)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            __target.Highlight(highlight);
        }

        /// <summary>
        /// Thunks[15] is installed at two slots of the full table, so both reach this one hook.
        /// </summary>
        private static int _InvokeDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var __ret = __target.Invoke(__arg0);
            return __ret;
        }

        private static int _SetMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var __ret = __target.SetMessage(__arg0);
            return __ret;
        }

        private static int _SetTargetDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler, global::System.IntPtr looper)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            var __arg0 = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            var __arg1 = global::Fentato.App.BLooper.__GetOrCreateInstance(looper, false, true);
            var __ret = __target.SetTarget(__arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// Unlike the other hooks, the messenger argument is wrapped with skipVTables false.
        /// </summary>
        private static int _SetTarget_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr messenger)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessenger.__GetOrCreateInstance(messenger, false, false);
            var __ret = __target.SetTarget(__arg0);
            return __ret;
        }

        private static int _SetHandlerForReplyDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            var __target = BSeparatorItem.__GetInstance(__instance);
            var __arg0 = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            var __ret = __target.SetHandlerForReply(__arg0);
            return __ret;
        }

        /// <summary>
        /// On first read, captures the object's current first word as the table, so a wrapper that
        /// never ran SetupVTables still reports the vtable it was built with.
        /// </summary>
        internal override global::CppSharp.Runtime.VTables __VTables
        {
            get {
                if (__vtables.IsEmpty)
                    __vtables.Tables = [*(IntPtr*) __Instance];
                return __vtables;
            }
            set => __vtables = value;
        }

        /// <summary>
        /// The loader patches the object's first word and returns the shared tables; storing them
        /// here is what lets Dispose restore Tables[0].
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = BSeparatorItem.VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Builds once the two patched copies of the native vtable that every BSeparatorItem
        /// instance and subclass instance shares.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Volatile so the unlocked first check in SetupVTables sees the write made at the end
            /// of initialisation.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// One full table with every managed hook installed and one with only the destructor
            /// slots replaced; each array holds a single table.
            /// </summary>
            private static readonly IntPtr*[] ManagedVTables;
            private static readonly IntPtr*[] ManagedVTablesDtorOnly;

            /// <summary>
            /// Function pointers for the 20 hooks, in the order the delegates are assigned below;
            /// SetupVTables copies them into vtable slots by index.
            /// </summary>
            private static readonly IntPtr[] Thunks;

            private static CppSharp.Runtime.VTables VTables;
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;

            /// <summary>
            /// Runs before the first SetupVTables call, so Thunks is complete before any slot is
            /// copied from it.
            /// </summary>
            static unsafe VTableLoader()
            {
                ManagedVTables = new IntPtr*[1];
                ManagedVTablesDtorOnly = new IntPtr*[1];
                Thunks = new IntPtr[20];
                SafeHandles = [];

                // Each field starts null, and += on null just stores the hook, so each field ends
                // up holding exactly one delegate.
                global::Fentato.Interface.BSeparatorItem._dtorDelegateInstance += _dtorDelegateHook;
                global::Fentato.Interface.BSeparatorItem._ArchiveDelegateInstance += _ArchiveDelegateHook;
                global::Fentato.Interface.BSeparatorItem._PerformDelegateInstance += _PerformDelegateHook;
                global::Fentato.Interface.BSeparatorItem._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                global::Fentato.Interface.BSeparatorItem._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                global::Fentato.Interface.BSeparatorItem._SetLabelDelegateInstance += _SetLabelDelegateHook;
                global::Fentato.Interface.BSeparatorItem._SetEnabledDelegateInstance += _SetEnabledDelegateHook;
                global::Fentato.Interface.BSeparatorItem._SetMarkedDelegateInstance += _SetMarkedDelegateHook;
                global::Fentato.Interface.BSeparatorItem._SetTriggerDelegateInstance += _SetTriggerDelegateHook;
                global::Fentato.Interface.BSeparatorItem._SetShortcutDelegateInstance += _SetShortcutDelegateHook;
                global::Fentato.Interface.BSeparatorItem._GetContentSizeDelegateInstance += _GetContentSizeDelegateHook;
                global::Fentato.Interface.BSeparatorItem._TruncateLabelDelegateInstance += _TruncateLabelDelegateHook;
                global::Fentato.Interface.BSeparatorItem._DrawContentDelegateInstance += _DrawContentDelegateHook;
                global::Fentato.Interface.BSeparatorItem._DrawDelegateInstance += _DrawDelegateHook;
                global::Fentato.Interface.BSeparatorItem._HighlightDelegateInstance += _HighlightDelegateHook;
                global::Fentato.Interface.BSeparatorItem._InvokeDelegateInstance += _InvokeDelegateHook;
                global::Fentato.Interface.BSeparatorItem._SetMessageDelegateInstance += _SetMessageDelegateHook;
                global::Fentato.Interface.BSeparatorItem._SetTargetDelegateInstance += _SetTargetDelegateHook;
                global::Fentato.Interface.BSeparatorItem._SetTarget_1DelegateInstance += _SetTarget_1DelegateHook;
                global::Fentato.Interface.BSeparatorItem._SetHandlerForReplyDelegateInstance += _SetHandlerForReplyDelegateHook;
                // Thunk index k matches the k-th delegate assigned above; for example Thunks[0] is
                // the destructor hook and Thunks[15] the Invoke hook.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._SetLabelDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._SetEnabledDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._SetMarkedDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._SetTriggerDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._SetShortcutDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._GetContentSizeDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._TruncateLabelDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._DrawContentDelegateInstance);
                Thunks[13] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._DrawDelegateInstance);
                Thunks[14] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._HighlightDelegateInstance);
                Thunks[15] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._InvokeDelegateInstance);
                Thunks[16] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._SetMessageDelegateInstance);
                Thunks[17] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._SetTargetDelegateInstance);
                Thunks[18] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._SetTarget_1DelegateInstance);
                Thunks[19] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BSeparatorItem._SetHandlerForReplyDelegateInstance);
            }

            /// <summary>
            /// Returns the shared tables and points instance's first word at either the
            /// destructor-only or the full managed table.
            /// </summary>
            public static unsafe CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking: the first caller clones the tables under the lock, later
                // callers skip straight to patching their instance.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Captures the native vtable pointer of the first instance seen,
                            // before its first word is overwritten below; Dispose writes this
                            // pointer back into every instance before running the destructor.
                            VTables.Tables = [*(IntPtr*) instance];
                            VTables.Methods = new global::System.Delegate[1][];

                            // Copies 38 entries of the native table into new memory; only the two
                            // destructor slots are then redirected, so every other virtual call
                            // stays on native code.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 38, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTablesDtorOnly[0][27] = Thunks[0];

                            // Slots not assigned below, for example 6 and 17 through 20, keep the
                            // cloned native entries.
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 38, 2);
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
                            ManagedVTables[0][15] = Thunks[13];
                            ManagedVTables[0][16] = Thunks[14];
                            // The Invoke thunk fills slots 21 and 32, and the destructor thunk
                            // fills 1 and 27, as in the destructor-only table.
                            ManagedVTables[0][21] = Thunks[15];
                            ManagedVTables[0][27] = Thunks[0];
                            ManagedVTables[0][28] = Thunks[16];
                            ManagedVTables[0][29] = Thunks[17];
                            ManagedVTables[0][30] = Thunks[18];
                            ManagedVTables[0][31] = Thunks[19];
                            ManagedVTables[0][32] = Thunks[15];

                            // One cache entry per cloned table entry.
                            VTables.Methods[0] = new global::System.Delegate[38];
                            // Set last, after both tables are complete, so a thread passing the
                            // unlocked check never sees half-built tables.
                            initialized = true;
                        }
                    }
                }

                // Every call patches its instance even when the tables already existed; which
                // table it gets is decided by the caller, as in the public constructors.
                if (destructorOnly)
                    ((void**) instance)[0] = ManagedVTablesDtorOnly[0];
                else
                    ((void**) instance)[0] = ManagedVTables[0];

                return VTables;
            }
        }
    }
}
