/*
 * Lets managed subclasses act as native list items by routing the native object's virtual calls
 * into C#. The constructors allocate the 48-byte native object, record it in the native-to-managed
 * map, run the native constructor and then have VTableLoader replace the object's vtable pointer
 * with a shared copy whose slots point at static hook delegates. When native code calls a replaced
 * slot, the hook finds the wrapper through __GetInstance and calls its virtual member, so subclass
 * overrides run. Native pointers with no managed subclass get BListItemInternal wrappers, whose
 * DrawItem calls the native slot. Dispose writes the native table pointer back before freeing an
 * owned block.
 */
namespace Fentato.Interface
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::System.Runtime.CompilerServices;
    using global::System.Security;

    using Fentato.Support;

    #region Dependentt Types
    using Fentato.Support.Delegates;
    #endregion

    public unsafe abstract class BListItem : BArchivable, IDisposable
    {
        /// <summary>
        /// Mirrors the native object's 48-byte layout; the first word is the vtable pointer that
        /// SetupVTables and Dispose overwrite through ((IntPtr*)instance)[0].
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 48)]
        public struct __Internal
        {
            [FieldOffset(0)]
            internal global::System.IntPtr vptr_BArchivable;

            [FieldOffset(8)]
            internal int fArchivingToken;

            [FieldOffset(12)]
            internal uint _reserved;

            [FieldOffset(16)]
            internal float fTop;

            /// <summary>
            /// fTop ends at offset 20 and the pointer is aligned to 24, leaving a four-byte gap.
            /// </summary>
            [FieldOffset(24)]
            internal global::System.IntPtr fTemporaryList;

            [FieldOffset(32)]
            internal float fWidth;

            [FieldOffset(36)]
            internal float fHeight;

            [FieldOffset(40)]
            internal uint fLevel;

            [FieldOffset(44)]
            internal byte fSelected;

            [FieldOffset(45)]
            internal byte fEnabled;

            [FieldOffset(46)]
            internal byte fExpanded;

            [FieldOffset(47)]
            internal byte fHasSubitems;

            [FieldOffset(47)]
            internal byte fVisible;

            /// <summary>
            /// Both constructors build the native object in place, in memory the wrapper has
            /// already allocated.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BListItemC2Ejb")]
            internal static extern void ctor(global::System.IntPtr __instance, uint outlineLevel, bool expanded);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BListItemC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BListItem6HeightEv")]
            internal static extern float Height(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BListItem5WidthEv")]
            internal static extern float Width(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BListItem10IsSelectedEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsSelected(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BListItem6SelectEv")]
            internal static extern void Select(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BListItem8DeselectEv")]
            internal static extern void Deselect(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BListItem9IsEnabledEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsEnabled(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BListItem9SetHeightEf")]
            internal static extern void SetHeight(global::System.IntPtr __instance, float height);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BListItem8SetWidthEf")]
            internal static extern void SetWidth(global::System.IntPtr __instance, float width);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BListItem10IsExpandedEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsExpanded(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BListItem11SetExpandedEb")]
            internal static extern void SetExpanded(global::System.IntPtr __instance, bool expanded);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BListItem12OutlineLevelEv")]
            internal static extern uint OutlineLevel(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BListItem15SetOutlineLevelEj")]
            internal static extern void SetOutlineLevel(global::System.IntPtr __instance, uint level);
        }

        /// <summary>
        /// Slot 8 of the managed table reaches this through _DrawItemDelegateHook, so each concrete
        /// subclass decides how the native list draws the item.
        /// </summary>
        public abstract void DrawItem(global::Fentato.Interface.BView owner, global::Fentato.Interface.BRect frame, bool complete = false);

        /// <summary>
        /// BListItem is abstract, so a bare native pointer gets a BListItemInternal wrapper that
        /// does not own the memory; unless skipVTables is set, its constructor asks for the
        /// destructor-only table.
        /// </summary>
        internal static BListItem __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.BListItemInternal((__Internal*) native, skipVTables);
        }

        /// <summary>
        /// A live mapped wrapper, which may be a managed subclass, is preferred over creating a new
        /// BListItemInternal.
        /// </summary>
        internal static BListItem __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var managed))
                return (BListItem) managed;

            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Called by every hook; an address with no live wrapper throws, since there is no managed
        /// object to dispatch to. For owning wrappers SetupVTables runs again, which replaces
        /// tables only while __VTables is transient.
        /// </summary>
        internal static BListItem __GetInstance(global::System.IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");

            var result = (BListItem) managed;
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        internal static BListItem __CreateInstance(global::Fentato.Interface.BListItem.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BListItemInternal(native, skipVTables);
        }

        /// <summary>
        /// Wrapping an existing object installs only the destructor-only table, so native
        /// destruction is routed into managed code while every other virtual stays native.
        /// </summary>
        protected BListItem(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Chains to the pointer constructor with null, which returns early and installs nothing,
        /// so the steps below run in order: allocate, take ownership, map, construct natively, then
        /// replace the vtable.
        /// </summary>
        protected BListItem(uint outlineLevel = 0, bool expanded = true)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BListItem.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // The native constructor writes its own vtable pointer, so SetupVTables must come
            // after it to capture that pointer and replace it.
            __Internal.ctor(__Instance, outlineLevel, expanded);
            // BListItem is abstract, so GetType() always names a subclass; this argument is
            // therefore false and the full table with every hook is installed.
            SetupVTables((this.GetType().FullName == "Fentato.Interface.BListItem"));
        }

        protected BListItem(global::Fentato.App.BMessage archive)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BListItem.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null archive is passed to the native constructor as a null pointer.
            var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
            __Internal.ctor(__Instance, __arg0);
            SetupVTables((this.GetType().FullName == "Fentato.Interface.BListItem"));
        }

        ~BListItem()
        {
            // The finalizer and the destructor hook both end in the override below; only an owning
            // wrapper frees its block.
            Dispose(disposing: false, __ownsNativeInstance);
        }

        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;

            // With the entry removed first, later hooks for this address throw in __GetInstance
            // instead of reaching a disposed wrapper.
            NativeToManagedMap.TryRemove(__Instance, out _);
            ((global::System.IntPtr*) __Instance)[0] = __VTables.Tables[0];
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Zeroing the address makes repeated Dispose calls return at the guard.
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// <para>Inserts the object's message representation into archive.</para>
        /// </summary>
        /// <returns>0 on success, or an error code on failure.</returns>
        public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
        {
            // Forwards to BArchivable; _ArchiveDelegateHook calls this virtual member, so a
            // subclass override runs when native code archives the item.
            var __ret = base.Archive(archive, deep);
            return __ret;
        }

        /// <summary>
        /// <para>Return the object's height as set with SetHeight(), plus the standard</para>
        /// <para>divider height.</para>
        /// </summary>
        public float Height()
        {
            var __ret = __Internal.Height((__Instance));
            return __ret;
        }

        /// <summary>
        /// <para>Returns the last width value passed to SetWidth().</para>
        /// </summary>
        public float Width()
        {
            var __ret = __Internal.Width((__Instance));
            return __ret;
        }

        /// <summary>
        /// <para>Returns Whether the object is currently selected.</para>
        /// <para>FBC. Do not use.</para>
        /// </summary>
        /// <seealso cref="Width"/>
        /// <seealso cref="Height"/>
        public bool IsSelected()
        {
            var __ret = __Internal.IsSelected((__Instance));
            return __ret;
        }

        /// <summary>
        /// <para>Marks the item as selected.</para>
        /// <para>Part of the standard BListItem protocol. FBC. Do not use.</para>
        /// </summary>
        /// <seealso cref="IsSelected"/>
        public void Select()
        {
            __Internal.Select((__Instance));
        }

        /// <summary>
        /// <para>Marks the item as deselected.</para>
        /// <para>Part of the standard BListItem protocol. FBC. Do not use./</para>
        /// </summary>
        /// <seealso cref="Select"/>
        public void Deselect()
        {
            __Internal.Deselect((__Instance));
        }

        /// <summary>
        /// <para>Marks the item as [dis/en]abled.</para>
        /// <para>FBC. Do not use.</para>
        /// </summary>
        /// <seealso cref="IsEnabled"/>
        public virtual void SetEnabled(bool enabled)
        {
            // Slot 7 is read from __VTables, whose Tables[0] is the native table captured by
            // VTableLoader before replacement, so this reaches the native implementation instead
            // of looping back through the managed thunk placed in slot 7.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr_bool>(0, 7);
            __slot(__Instance, enabled);
        }

        /// <summary>
        /// <para>Part of the standard BListItem protocol.</para>
        /// <para>Tests whether the item is [dis/en]abled. FBC. Do not use.</para>
        /// </summary>
        /// <seealso cref="SetEnabled"/>
        public bool IsEnabled()
        {
            var __ret = __Internal.IsEnabled((__Instance));
            return __ret;
        }

        /// <summary>
        /// <para>Part of the standard BListItem protocol.</para>
        /// <para>Sets how tall the item is. FBC. Do not use.</para>
        /// </summary>
        /// <seealso cref="Height"/>
        public void SetHeight(float height)
        {
            __Internal.SetHeight((__Instance), height);
        }

        /// <summary>
        /// <para>Sets the last width value passed to SetWidth().</para>
        /// </summary>
        /// <seealso cref="Width"/>
        public void SetWidth(float width)
        {
            __Internal.SetWidth((__Instance), width);
        }

        /// <summary>
        /// <para>Recalculates the item's height and width.</para>
        /// <para>FBC. Do not use.</para>
        /// </summary>
        /// <seealso cref="Height"/>
        /// <seealso cref="Width"/>
        /// <seealso cref="DrawItem"/>
        /// <seealso cref="SetHeight"/>
        /// <seealso cref="SetWidth"/>
        public virtual void Update(global::Fentato.Interface.BView owner, global::Fentato.Interface.BFont font)
        {
            // Slot 9 is the entry the Update thunk replaces; a null owner or font becomes a null
            // pointer.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr___IntPtr>(0, 9);
            var __arg0 = ReferenceEquals(owner, null) ? global::System.IntPtr.Zero : owner.__Instance;
            var __arg1 = ReferenceEquals(font, null) ? global::System.IntPtr.Zero : font.__Instance;
            __slot(__Instance, __arg0, __arg1);
        }

        /// <summary>
        /// <para>Returns true if the item has subitems flagged as expanded.</para>
        /// <para>FBC. Do not use.</para>
        /// </summary>
        /// <seealso cref="SetExpanded"/>
        public bool IsExpanded()
        {
            var __ret = __Internal.IsExpanded((__Instance));
            return __ret;
        }

        /// <summary>
        /// <para>Flags the item to show its subitems.</para>
        /// <para>FBC. Do not use.</para>
        /// </summary>
        /// <seealso cref="IsExpanded"/>
        public void SetExpanded(bool expanded)
        {
            __Internal.SetExpanded((__Instance), expanded);
        }

        /// <summary>
        /// <para>Returns the item's outline level (the depth to which it should be</para>
        /// <para>indented).</para>
        /// <para>FBC. Do not use.</para>
        /// </summary>
        /// <seealso cref="SetOutlineLevel"/>
        public uint OutlineLevel()
        {
            var __ret = __Internal.OutlineLevel((__Instance));
            return __ret;
        }

        /// <summary>
        /// <para>Sets the item's outline level.</para>
        /// <para>FBC. Do not use.</para>
        /// </summary>
        /// <seealso cref="OutlineLevel"/>
        public void SetOutlineLevel(uint level)
        {
            __Internal.SetOutlineLevel((__Instance), level);
        }

        /// <summary>
        /// 0 on success, an error number otherwise
        /// </summary>
        public override int Perform(uint code, global::System.IntPtr arg)
        {
            // Forwards to BArchivable; _PerformDelegateHook calls this virtual member for native
            // Perform calls.
            var __ret = base.Perform(code, arg);
            return __ret;
        }

        /// <summary>
        /// Builds the replacement tables once per process and shares them among all BListItem
        /// objects.
        /// </summary>
        internal static unsafe class VTableLoader
        {
            /// <summary>
            /// Volatile so the unlocked first check sees the value written inside the lock.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// One entry each, since BListItem has a single table, the one it inherits through
            /// BArchivable.
            /// </summary>
            private static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];
            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
            /// <summary>
            /// Native-callable pointers for the eight hook delegates, filled once in the static
            /// constructor.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[8];

            // ~BListItem() -- VTable entry
            // Archive(BMessage* archive, bool deep) -- VTable entry
            // Perform(unsigned int code, void* arg) -- VTable entry
            // AllUnarchived(const BMessage* archive) -- VTable entry
            // AllArchived(BMessage* archive) -- VTable entry
            // SetEnabled(bool enabled) -- VTable entry
            // DrawItem(BView* owner, BRect frame, bool complete) -- VTable entry
            // Update(BView* owner, const BFont* font) -- VTable entry

            private static CppSharp.Runtime.VTables VTables = new CppSharp.Runtime.VTables();
            /// <summary>
            /// Passed to CloneTable along with each table copy it makes.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// The delegates live in static fields for the whole process, so the garbage collector
            /// cannot reclaim them while the shared tables hold their function pointers.
            /// </summary>
            static VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                _ArchiveDelegateInstance += _ArchiveDelegateHook;
                _PerformDelegateInstance += _PerformDelegateHook;
                _AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                _AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                _SetEnabledDelegateInstance += _SetEnabledDelegateHook;
                _DrawItemDelegateInstance += _DrawItemDelegateHook;
                _UpdateDelegateInstance += _UpdateDelegateHook;

                // Thunk order follows the slot list above: index 0 is the destructor and index 7
                // is Update.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(_SetEnabledDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(_DrawItemDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(_UpdateDelegateInstance);

            }

            public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {

                            // The first instance to arrive supplies the native table pointer; it
                            // is kept as Tables[0], and both Dispose and the slot calls use it.
                            VTables.Tables = new global::System.IntPtr[] {
                                ((global::System.IntPtr*) instance)[0]};
                            VTables.Methods = new Delegate[1][];

                            // BListItem: |Support::BArchivable|
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles,
                                instance, 0, 14, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];

                            // In the full copy, slots 1 to 5 and 7 to 9 get thunks in the order of
                            // the list above, while slot 0, slot 6 and any later slots keep their
                            // native entries.
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles,
                                instance, 0, 14, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            ManagedVTables[0][7] = Thunks[5];
                            ManagedVTables[0][8] = Thunks[6];
                            ManagedVTables[0][9] = Thunks[7];
                            // Sized for the 14 slots passed to CloneTable.
                            VTables.Methods[0] = new Delegate[14];

                            // The flag is set only after the tables are built, so threads that
                            // skip the lock always see complete tables.
                            initialized = true;
                        }
                    }
                }

                // Every instance points at the same shared table copy; only the object's first
                // word changes.
                if (destructorOnly)
                    ((global::System.IntPtr*) instance)[0] = (global::System.IntPtr) ManagedVTablesDtorOnly[0];
                else
                    ((global::System.IntPtr*) instance)[0] = (global::System.IntPtr) ManagedVTables[0];

                // The same static VTables object is returned for every instance.
                return VTables;
            }
        }

        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // Captures the object's current table pointer when nothing has been set yet, such
                // as for a wrapper made with skipVTables.
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[] { ((global::System.IntPtr*) __Instance)[0] };
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        internal override void SetupVTables(bool destructorOnly = false)
        {
            // Tables are replaced only while __VTables reports IsTransient; otherwise the current
            // set is kept.
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Native destruction through slot 1 lands here and disposes the wrapper, which removes its
        /// map entry, restores the native table pointer and frees an owned block.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.Interface.BListItem) __GetInstance(__instance);
            __target.Dispose(true, true);
        }

        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
        {
            var __target = (global::Fentato.Interface.BListItem) __GetInstance(__instance);
            // Argument wrappers are looked up or created without being saved to the map and with
            // skipVTables true, so wrapping them changes no native table.
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.Archive(__arg0, deep);
            return __ret;
        }

        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint code, global::System.IntPtr arg)
        {
            var __target = (global::Fentato.Interface.BListItem) __GetInstance(__instance);
            var __ret = __target.Perform(code, arg);
            return __ret;
        }

        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = (global::Fentato.Interface.BListItem) __GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllUnarchived(__arg0);
            return __ret;
        }

        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = (global::Fentato.Interface.BListItem) __GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllArchived(__arg0);
            return __ret;
        }

        private static void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool enabled)
        {
            var __target = (global::Fentato.Interface.BListItem) __GetInstance(__instance);
            __target.SetEnabled(enabled);
        }

        /// <summary>
        /// The frame arrives by value and is turned into a BRect before DrawItem runs.
        /// </summary>
        private static void _DrawItemDelegateHook(global::System.IntPtr __instance, global::System.IntPtr owner, global::Fentato.Interface.BRect.__Internal frame, bool complete)
        {
            var __target = (global::Fentato.Interface.BListItem) __GetInstance(__instance);
            var __arg0 = global::Fentato.Interface.BView.__GetOrCreateInstance(owner, false, true);
            var __arg1 = global::Fentato.Interface.BRect.__CreateInstance(frame, false);
            __target.DrawItem(__arg0, __arg1, complete);
        }

        private static void _UpdateDelegateHook(global::System.IntPtr __instance, global::System.IntPtr owner, global::System.IntPtr font)
        {
            var __target = (global::Fentato.Interface.BListItem) __GetInstance(__instance);
            var __arg0 = global::Fentato.Interface.BView.__GetOrCreateInstance(owner, false, true);
            // BFont is wrapped with skipVTables false, unlike the other hook arguments.
            var __arg1 = global::Fentato.Interface.BFont.__GetOrCreateInstance(font, false, false);
            __target.Update(__arg0, __arg1);
        }

        /// <summary>
        /// Each delegate type matches the signature of the hook method it holds.
        /// </summary>
        private static Delegates.Action___IntPtr _dtorDelegateInstance;
        private static Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;
        private static Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;
        private static Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;
        private static Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;
        private static Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;
        private static Delegates.Action___IntPtr___IntPtr_Fentato_Interface_BRect___Internal_bool _DrawItemDelegateInstance;
        private static Delegates.Action___IntPtr___IntPtr___IntPtr _UpdateDelegateInstance;
    }

    /// <summary>
    /// Concrete wrapper for native list items that have no managed subclass; only DrawItem needs a
    /// body, and it calls the native slot.
    /// </summary>
    public unsafe class BListItemInternal : BListItem, IDisposable
    {
        /// <summary>
        /// Bitwise copy into a new unmanaged block that the wrapper then owns; pointer fields such
        /// as fTemporaryList still refer to the source's memory.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return ret.ToPointer();
        }

        internal BListItemInternal(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Borrowed pointer: the wrapper neither owns it nor records it in the map here.
        /// </summary>
        internal BListItemInternal(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
        }

        public override void DrawItem(global::Fentato.Interface.BView owner, global::Fentato.Interface.BRect frame, bool complete = false)
        {
            // Slot 8 is DrawItem; calling it through __VTables reaches the native implementation
            // rather than re-entering _DrawItemDelegateHook.
            var __slot = __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr_Fentato_Interface_BRect___Internal_bool>(0, 8);
            var __arg0 = ReferenceEquals(owner, null) ? global::System.IntPtr.Zero : owner.__Instance;
            // The native slot takes BRect by value, so the frame has to be dereferenced; a null
            // frame throws instead of reading address zero.
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException(nameof(frame), "Cannot be null because it is passed by value.");
            var __arg1 = frame.__Instance;
            // The BRect struct is copied from the wrapper's native memory into the call.
            __slot(__Instance, __arg0, *(global::Fentato.Interface.BRect.__Internal*) __arg1, complete);
        }
    }
}
