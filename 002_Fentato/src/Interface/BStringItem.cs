/*
 * Wraps a native string list item so managed code can create, draw, archive and query it, and so
 * native callers reach managed overrides. The owning constructors follow a fixed order. They
 * allocate unmanaged memory of the __Internal size, record the pointer-to-object mapping, run the
 * native constructor through P/Invoke, then replace the object's vtable pointer with a patched
 * copy whose slots point at managed thunks. A native call through a patched slot lands in a static
 * hook, which finds the managed object by pointer and calls its virtual method, so subclass
 * overrides run for native callers. Disposal undoes this: it drops the mapping, puts the saved
 * native vtable pointer back, optionally runs the native destructor, and frees memory the wrapper
 * owns.
 */
namespace Fentato.Interface
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Security;
    using __IntPtr = global::System.IntPtr;

    /// <summary>
    /// __Instance, __ownsNativeInstance and __vtables are not declared here; they come from the
    /// base chain and are shared with BListItem's own wrapper code.
    /// </summary>
    public unsafe class BStringItem : global::Fentato.Interface.BListItem, global::System.IDisposable
    {
        /// <summary>
        /// Mirror of the native object's memory. Offsets must match the native layout exactly,
        /// because fields are reached by pointer and sizeof(__Internal), 72 bytes, decides how much
        /// the constructors and __CopyValue allocate.
        /// </summary>
        [global::System.Runtime.InteropServices.StructLayout(LayoutKind.Explicit, Size = 72)]
        public struct __Internal
        {
            /// <summary>
            /// Offset 0 holds the vtable pointer. SetupVTables overwrites this word and Dispose
            /// writes the saved original back.
            /// </summary>
            [global::System.Runtime.InteropServices.FieldOffset(0)]
            internal global::System.IntPtr vptr_BArchivable;

            [global::System.Runtime.InteropServices.FieldOffset(8)]
            internal int fArchivingToken;

            [global::System.Runtime.InteropServices.FieldOffset(12)]
            internal uint _reserved;

            [global::System.Runtime.InteropServices.FieldOffset(16)]
            internal float fTop;

            /// <summary>
            /// The pointer sits at 24, not 20, so the four bytes after fTop at 16 are padding.
            /// </summary>
            [global::System.Runtime.InteropServices.FieldOffset(24)]
            internal global::System.IntPtr fTemporaryList;

            [global::System.Runtime.InteropServices.FieldOffset(32)]
            internal float fWidth;

            [global::System.Runtime.InteropServices.FieldOffset(36)]
            internal float fHeight;

            [global::System.Runtime.InteropServices.FieldOffset(40)]
            internal uint fLevel;

            [global::System.Runtime.InteropServices.FieldOffset(44)]
            internal byte fSelected;

            [global::System.Runtime.InteropServices.FieldOffset(45)]
            internal byte fEnabled;

            [global::System.Runtime.InteropServices.FieldOffset(46)]
            internal byte fExpanded;

            [global::System.Runtime.InteropServices.FieldOffset(47)]
            internal byte fHasSubitems;

            [global::System.Runtime.InteropServices.FieldOffset(47)]
            internal byte fVisible;

            /// <summary>
            /// Text() does not read this field; it asks the native Text accessor instead.
            /// </summary>
            [global::System.Runtime.InteropServices.FieldOffset(48)]
            internal global::System.IntPtr fText;

            [global::System.Runtime.InteropServices.FieldOffset(56)]
            internal float fBaselineOffset;

            /// <summary>
            /// This block ends at 68; the declared size of 72 covers the remaining bytes.
            /// </summary>
            [global::System.Runtime.InteropServices.FieldOffset(60)]
            internal __Internal.@ec _reserved1;

            /// <summary>
            /// An 8-byte block whose only named member is the first uint.
            /// </summary>
            [global::System.Runtime.CompilerServices.UnsafeValueType]
            [global::System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential, Size = 8)]
            public struct @ec
            {
                public uint FixedElementField;
            }

            /// <summary>
            /// Native constructor run in place on memory the caller has already allocated; the text
            /// is converted to UTF-8 by the custom marshaller.
            /// </summary>
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
              EntryPoint="_ZN11BStringItemC2EPKcjb")]
            internal static extern void ctor(global::System.IntPtr __instance, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string text, uint outlineLevel, bool expanded);

            /// <summary>
            /// Native constructor from an archive message; it receives the raw message pointer,
            /// which is zero when the managed archive is null.
            /// </summary>
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
              EntryPoint="_ZN11BStringItemC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

            /// <summary>
            /// Creates a new native object and returns its pointer; the public Instantiate wraps
            /// the result.
            /// </summary>
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
              EntryPoint="_ZN11BStringItem11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

            /// <summary>
            /// Returns a pointer to native character data, which Text() copies into a managed
            /// string.
            /// </summary>
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
              EntryPoint="_ZNK11BStringItem4TextEv")]
            internal static extern global::System.IntPtr Text(global::System.IntPtr __instance);

            [global::System.Security.SuppressUnmanagedCodeSecurity]
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
              EntryPoint="_ZNK11BStringItem14BaselineOffsetEv")]
            internal static extern float BaselineOffset(global::System.IntPtr __instance);
        }

        /// <summary>
        /// These static fields keep the hook delegates reachable for the life of the process. A
        /// function pointer from Marshal.GetFunctionPointerForDelegate is invalid once its delegate
        /// is collected, and native code keeps calling these pointers through the patched vtables.
        /// </summary>
        private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_Fentato_Interface_BRect___Internal_bool _DrawItemDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr _UpdateDelegateInstance;

        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8 _SetTextDelegateInstance;

        /// <summary>
        /// Wraps an existing pointer as is, with no copy and no entry in the mapping; a zero
        /// pointer gives null. This path does not itself mark the wrapper as owner, so disposal
        /// will not free the memory.
        /// </summary>
        internal static new global::Fentato.Interface.BStringItem __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.BStringItem((global::Fentato.Interface.BStringItem.__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Returns an already recorded wrapper first, so a pointer seen again yields the same
        /// object while it is alive. A new wrapper is recorded only when saveInstance is true. The
        /// cast throws if the recorded object is not a BStringItem.
        /// </summary>
        internal static new global::Fentato.Interface.BStringItem __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            global::Fentato.Support.BArchivable @this;
            if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out @this))
                return (global::Fentato.Interface.BStringItem) @this;
            var ret = global::Fentato.Interface.BStringItem.__CreateInstance(native, skipVTables);
            if (saveInstance)
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, ret);
            return ret;
        }

        /// <summary>
        /// Used by every hook. It throws when no wrapper is recorded, which is why the owning
        /// constructors record the mapping before SetupVTables installs any thunk. For owned
        /// instances it calls SetupVTables again; that call does nothing unless the tables are
        /// transient.
        /// </summary>
        internal static new global::Fentato.Interface.BStringItem __GetInstance(global::System.IntPtr native)
        {
            global::Fentato.Support.BArchivable @this;
            if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out @this))
                throw new global::System.Exception("No managed instance was found");

            var ret = (global::Fentato.Interface.BStringItem) @this;
            if (ret.__ownsNativeInstance)
                @this.SetupVTables();
            return ret;
        }

        internal new static global::Fentato.Interface.BStringItem __CreateInstance(global::Fentato.Interface.BStringItem.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BStringItem(native, skipVTables);
        }

        /// <summary>
        /// Copies the struct's bytes into a new unmanaged block. Embedded pointers such as fText
        /// are copied as plain values, so the copy points at the same native data.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.BStringItem.__Internal native)
        {
            var ret = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BStringItem.__Internal));
            *((global::Fentato.Interface.BStringItem.__Internal*) ret) = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Copy path: the wrapper owns the new block, so Dispose will free it, and it is recorded
        /// so hooks can find it.
        /// </summary>
        private BStringItem(global::Fentato.Interface.BStringItem.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Public constructors pass null here and allocate memory themselves. A non-null pointer
        /// gets the destructor-only table unless skipVTables is set, so the other native virtual
        /// calls on a wrapped foreign object stay native.
        /// </summary>
        protected BStringItem(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// The argument to SetupVTables is true only for the exact type. new BStringItem("a")
        /// therefore gets the destructor-only table, while a subclass that overrides DrawItem gets
        /// the full table, so native drawing reaches the override.
        /// </summary>
        public BStringItem(string text, uint outlineLevel = 0, bool expanded = true)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BStringItem.__Internal));
            // Ownership must be set before any failure or finalization, because the finalizer and
            // Dispose use it to decide whether to run the native destructor and free the memory.
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Interface.BStringItem.__Internal.ctor((__IntPtr) __Instance, text, outlineLevel, expanded);
            SetupVTables(GetType().FullName == "Fentato.Interface.BStringItem");
        }

        public BStringItem(global::Fentato.App.BMessage archive)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BStringItem.__Internal));
            __ownsNativeInstance = true;
            global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // A null archive is passed to the native constructor as a zero pointer.
            var __arg0 = archive is null ? global::System.IntPtr.Zero : ((global::Fentato.App.BMessage) archive).__Instance;
            global::Fentato.Interface.BStringItem.__Internal.ctor((__IntPtr) __Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BStringItem");
        }

        /// <summary>
        /// The finalizer runs the native destructor only for owned memory; borrowed pointers are
        /// left to whoever created them.
        /// </summary>
        ~BStringItem()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            // A zero pointer means the object is already disposed, so repeated Dispose calls do
            // nothing.
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<global::Fentato.Support.BArchivable> _;
            // The mapping is removed first so that no hook or lookup can reach this object while
            // it is torn down.
            global::Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out _);
            *(IntPtr*)(__Instance + 0) = __VTables.Tables[0];
            // Runs the destructor found at slot 0 of the original table.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Clearing the pointer makes later calls return at the first check.
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Only forwards to the base. The native Archive slot reaches this method through
        /// _ArchiveDelegateHook and virtual dispatch, so a subclass override is what actually runs.
        /// </summary>
        public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
        {
            return base.Archive(archive, deep);
        }

        /// <summary>
        /// Looks up slot 8 through __VTables, whose table is the saved native one, so this runs the
        /// native drawing and does not loop back through the managed thunk patched into that slot.
        /// </summary>
        public override void DrawItem(global::Fentato.Interface.BView owner, global::Fentato.Interface.BRect frame, bool complete = false)
        {
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_Fentato_Interface_BRect___Internal_bool>(0, 8);
            var __arg0 = owner is null ? global::System.IntPtr.Zero : ((global::Fentato.Interface.BView) owner).__Instance;
            // The native signature takes the rectangle by value, so its bytes are copied from
            // frame.__Instance and a null frame cannot be passed.
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            var __arg1 = ((global::Fentato.Interface.BRect) frame).__Instance;
            __slot(__Instance, __arg0, *(global::Fentato.Interface.BRect.__Internal*) __arg1, complete);
        }

        public virtual void SetText(string text)
        {
            // Slot 12 of the saved native table; the delegate type marshals the text as UTF-8.
            var __slot = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_string8>(0, 12);
            __slot(__Instance, text);
        }

        public string Text()
        {
            // Copies the returned native characters into a new managed string on every call.
            var __ret = __Internal.Text((__IntPtr) __Instance);
            string __result0 = CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
            return __result0;
        }

        public override void Update(global::Fentato.Interface.BView owner, global::Fentato.Interface.BFont font)
        {
            base.Update(owner, font);
        }

        public override int Perform(uint code, global::System.IntPtr arg)
        {
            return base.Perform(code, arg);
        }

        /// <summary>
        /// Non-virtual: it calls the native function directly and has no vtable slot or hook.
        /// </summary>
        protected float BaselineOffset()
        {
            var __ret = __Internal.BaselineOffset((__IntPtr) __Instance);
            return __ret;
        }

        /// <summary>
        /// Each conversion creates a new owning wrapper with its own native allocation. The caller
        /// must dispose it, or the finalizer will free it.
        /// </summary>
        public static implicit operator global::Fentato.Interface.BStringItem(string text)
        {
            return new global::Fentato.Interface.BStringItem(text);
        }

        public static implicit operator global::Fentato.Interface.BStringItem(global::Fentato.App.BMessage archive)
        {
            return new global::Fentato.Interface.BStringItem(archive);
        }

        public static new global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage archive)
        {
            // A zero pointer from native code becomes null through the lookup below. saveInstance
            // is true, so the returned wrapper is recorded.
            var __ret = __Internal.Instantiate(archive is null ? global::System.IntPtr.Zero : ((global::Fentato.App.BMessage) archive).__Instance);
            var __result0 = global::Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
            return __result0;
        }

        /// <summary>
        /// Target of the patched destructor slot. Dispose restores the native table before calling
        /// the destructor, so this hook is entered once per object.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var @this = global::Fentato.Interface.BStringItem.__GetInstance(__instance);
            @this.Dispose(true, true);
        }

        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
        {
            var @this = global::Fentato.Interface.BStringItem.__GetInstance(__instance);
            // Incoming pointers are wrapped without being recorded and with skipVTables set, so an
            // argument never gains a mapping or a patched vtable.
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = @this.Archive(__result0, deep);
            return __ret;
        }

        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint code, global::System.IntPtr arg)
        {
            var @this = global::Fentato.Interface.BStringItem.__GetInstance(__instance);
            var __ret = @this.Perform(code, arg);
            return __ret;
        }

        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var @this = global::Fentato.Interface.BStringItem.__GetInstance(__instance);
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = @this.AllUnarchived(__result0);
            return __ret;
        }

        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var @this = global::Fentato.Interface.BStringItem.__GetInstance(__instance);
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = @this.AllArchived(__result0);
            return __ret;
        }

        private static void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool enabled)
        {
            var @this = global::Fentato.Interface.BStringItem.__GetInstance(__instance);
            @this.SetEnabled(enabled);
        }

        /// <summary>
        /// The frame arrives by value and is wrapped in a BRect before the virtual DrawItem is
        /// called.
        /// </summary>
        private static void _DrawItemDelegateHook(global::System.IntPtr __instance, global::System.IntPtr owner, global::Fentato.Interface.BRect.@__Internal frame, bool complete)
        {
            var @this = global::Fentato.Interface.BStringItem.__GetInstance(__instance);
            var __result0 = global::Fentato.Interface.BView.__GetOrCreateInstance(owner, false, true);
            @this.DrawItem(__result0, global::Fentato.Interface.BRect.__CreateInstance(frame), complete);
        }

        private static void _UpdateDelegateHook(global::System.IntPtr __instance, global::System.IntPtr owner, global::System.IntPtr font)
        {
            var @this = global::Fentato.Interface.BStringItem.__GetInstance(__instance);
            var __result0 = global::Fentato.Interface.BView.__GetOrCreateInstance(owner, false, true);
            // The font is wrapped using the defaults: it is not recorded and vtables are not
            // skipped.
            var __result1 = global::Fentato.Interface.BFont.__GetOrCreateInstance(font);
            @this.Update(__result0, __result1);
        }

        private static void _SetTextDelegateHook(global::System.IntPtr __instance, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string text)
        {
            var @this = global::Fentato.Interface.BStringItem.__GetInstance(__instance);
            @this.SetText(text);
        }

        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // When nothing is cached yet, the table is read from the object's current vtable
                // pointer at offset 0.
                if (__vtables.IsEmpty)
                {
                    __vtables.Tables = new IntPtr[]
                    {
                        *(IntPtr*)(__Instance + 0)
                    };
                }
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Tables are replaced only while transient, so calls such as the one in __GetInstance do
        /// not reinstall tables that are already set.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = global::Fentato.Interface.BStringItem.VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Builds two process-wide patched copies of the native vtable, one full and one
        /// destructor-only, a single time, then points each instance at one of them.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// volatile so that the unlocked check in SetupVTables sees the flag only after the
            /// tables are complete.
            /// </summary>
            private static volatile bool initialized;
            private static readonly unsafe IntPtr*[] ManagedVTables = new IntPtr*[1];
            private static readonly unsafe IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
            /// <summary>
            /// Nine thunks, one per hook. Their index order matches the order of the assignments in
            /// the static constructor below.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[9];
            private static CppSharp.Runtime.VTables VTables;
            private static readonly global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// += on a null delegate field is the same as assignment here, since each field starts
            /// null and is set once.
            /// </summary>
            static VTableLoader()
            {

                global::Fentato.Interface.BStringItem._dtorDelegateInstance += global::Fentato.Interface.BStringItem._dtorDelegateHook;
                global::Fentato.Interface.BStringItem._ArchiveDelegateInstance += global::Fentato.Interface.BStringItem._ArchiveDelegateHook;
                global::Fentato.Interface.BStringItem._PerformDelegateInstance += global::Fentato.Interface.BStringItem._PerformDelegateHook;
                global::Fentato.Interface.BStringItem._AllUnarchivedDelegateInstance += global::Fentato.Interface.BStringItem._AllUnarchivedDelegateHook;
                global::Fentato.Interface.BStringItem._AllArchivedDelegateInstance += global::Fentato.Interface.BStringItem._AllArchivedDelegateHook;
                global::Fentato.Interface.BStringItem._SetEnabledDelegateInstance += global::Fentato.Interface.BStringItem._SetEnabledDelegateHook;
                global::Fentato.Interface.BStringItem._DrawItemDelegateInstance += global::Fentato.Interface.BStringItem._DrawItemDelegateHook;
                global::Fentato.Interface.BStringItem._UpdateDelegateInstance += global::Fentato.Interface.BStringItem._UpdateDelegateHook;
                global::Fentato.Interface.BStringItem._SetTextDelegateInstance += global::Fentato.Interface.BStringItem._SetTextDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BStringItem._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BStringItem._ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BStringItem._PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BStringItem._AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BStringItem._AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BStringItem._SetEnabledDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BStringItem._DrawItemDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BStringItem._UpdateDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BStringItem._SetTextDelegateInstance);
            }

            public static unsafe CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking. The first instance's vtable pointer is the one cloned
                // and saved, and every later instance gets a copy patched from it.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            VTables.Tables = new IntPtr[] { *(IntPtr*)(instance + 0) };
                            VTables.Methods = new Delegate[1][];

                            // A 17-entry copy in which only slot 1, the destructor slot, goes to
                            // managed code. The SafeHandles list keeps the cloned memory alive.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 17, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];

                            // Slots 1 to 5, 7, 8, 9 and 12 go to Thunks 0 to 8; the rest stay
                            // native. For example, a native call through slot 8 goes to Thunks[6],
                            // then _DrawItemDelegateHook, then the managed DrawItem.
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 17, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            ManagedVTables[0][7] = Thunks[5];
                            ManagedVTables[0][8] = Thunks[6];
                            ManagedVTables[0][9] = Thunks[7];
                            ManagedVTables[0][12] = Thunks[8];
                            VTables.Methods[0] = new Delegate[17];
                            initialized = true;
                        }
                    }
                }

                // Patches this instance's vtable pointer on every call. The returned VTables still
                // holds the original native pointer, which Dispose and DrawItem rely on.
                if (destructorOnly)
                    *(IntPtr*)(instance + 0) = (IntPtr) ManagedVTablesDtorOnly[0];
                else
                    *(IntPtr*)(instance + 0) = (IntPtr) ManagedVTables[0];

                return VTables;
            }
        }
    }
}
