/*
 * Wraps a native tab object so managed code can create, query, draw and subclass it. Each BTab
 * holds a pointer to native memory laid out as __Internal and calls native functions through
 * P/Invoke; non-virtual queries such as Label or IsSelected go straight to exports, while virtual
 * members are called through the recorded native vtable. VTableLoader builds a patched copy of the
 * native vtable whose slots point at static delegate hooks, so native virtual calls land in the
 * matching managed override. A process-wide map from native pointer to weakly held managed object
 * lets those hooks find the wrapper again, and Dispose removes the entry before freeing anything.
 */
namespace Fentato.Interface
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Security;
    using size_t = System.UInt64;
    #nullable enable

    // <summary>

    // Tab objects represent one labeled, selectable tab in a TabView.

    // </summary>
    public unsafe class BTab : Fentato.Support.BArchivable, IDisposable
    {
        /// <summary>
        /// Mirrors the native object's memory, 88 bytes in all: the vtable pointer at 0, two 4-byte
        /// ints at 8 and 12, three flag bytes at 16 to 18, padding to 24, two pointers at 24 and
        /// 32, then 11 uints (44 bytes) from 40 to 84, padded to 88.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 88)]
        public struct __Internal
        {
            internal global::System.IntPtr vptr_BArchivable;

            internal int fArchivingToken;

            internal uint _reserved;

            /// <summary>
            /// Single bytes rather than bool so each flag takes exactly one byte, matching the
            /// native layout.
            /// </summary>
            internal byte fEnabled;

            internal byte fSelected;

            internal byte fFocus;

            internal global::System.IntPtr fView;

            internal global::System.IntPtr fTabView;

            internal fixed uint _reserved1[11];

            /// <summary>
            /// Runs the native constructor in place on memory the caller has already allocated;
            /// contentsView may be IntPtr.Zero.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN4BTabC2EP5BView")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr contentsView);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN4BTabC2EP8BMessage")]
            internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr archive);

            /// <summary>
            /// Native copy constructor, imported from FentatoGlue rather than from be; it copies
            /// from the object at _0 into the memory at __instance.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN4BTabC2ERKS_")]
            internal static extern void cctor_2(global::System.IntPtr __instance, global::System.IntPtr _0);

            /// <summary>
            /// Returns a pointer to a newly created native object, or whatever the native side
            /// yields for the given archive.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN4BTab11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

            /// <summary>
            /// Returns a pointer to a native C string; the caller turns it into a managed string as
            /// UTF-8.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK4BTab5LabelEv")]
            internal static extern global::System.IntPtr Label(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK4BTab10IsSelectedEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsSelected(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK4BTab9IsEnabledEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsEnabled(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN4BTab9MakeFocusEb")]
            internal static extern void MakeFocus(global::System.IntPtr __instance, bool focus);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK4BTab7IsFocusEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsFocus(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK4BTab4ViewEv")]
            internal static extern global::System.IntPtr View(global::System.IntPtr __instance);
        }

        public new partial class Private
        {
            /// <summary>
            /// The native layout is opaque to the bindings: they only hold pointers to it.
            /// </summary>
            public partial struct __Internal
            {
            }

            /// <summary>
            /// Weak references let wrappers be collected while still registered, so a lookup can
            /// find the key yet fail to get the target.
            /// </summary>
            internal static readonly ConcurrentDictionary<System.IntPtr, WeakReference<Private>> NativeToManagedMap = new ConcurrentDictionary<System.IntPtr, WeakReference<Private>>();

            /// <summary>
            /// The indexer overwrites any earlier entry for the same pointer, so the last wrapper
            /// recorded wins.
            /// </summary>
            internal static void __RecordNativeToManagedMapping(IntPtr native, Private @managed)
            {
                NativeToManagedMap[native] = new WeakReference<Private>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(IntPtr native, out Private @managed)
            {
                @managed = null;
                // Succeeds only when the key exists and its target is still alive; otherwise
                // managed ends up null.
                return NativeToManagedMap.TryGetValue(native, out var weakManaged) && weakManaged.TryGetTarget(out @managed);
            }

            #region Static methods

            /// <summary>
            /// A zero pointer yields null; any other pointer gets a fresh wrapper that is not
            /// registered in the map.
            /// </summary>
            internal static global::Fentato.Interface.BTab.Private __CreateInstance(System.IntPtr native, bool skipVTables = false)
            {
                if (native == System.IntPtr.Zero)
                    return null;
                return new global::Fentato.Interface.BTab.Private(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Returns an existing wrapper first; a new one is recorded only when saveInstance is
            /// true, so later lookups miss it otherwise.
            /// </summary>
            internal static global::Fentato.Interface.BTab.Private __GetOrCreateInstance(System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out var managed))
                    return managed;
                var result = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }

            internal static global::Fentato.Interface.BTab.Private __CreateInstance(global::Fentato.Interface.BTab.Private.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.BTab.Private(native, skipVTables);
            }

            /// <summary>
            /// Bitwise copy into newly allocated unmanaged memory, which the resulting wrapper then
            /// owns.
            /// </summary>
            private static void* __CopyValue(global::Fentato.Interface.BTab.Private.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BTab.Private.__Internal));
                *(global::Fentato.Interface.BTab.Private.__Internal*) ret = native;
                return ret.ToPointer();
            }

            #endregion

            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// True only when this wrapper allocated the native memory.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Wraps a private copy of the value, so the wrapper owns and records that memory.
            /// </summary>
            private Private(global::Fentato.Interface.BTab.Private.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(this.__Instance, this);
            }

            /// <summary>
            /// A null pointer leaves __Instance at zero.
            /// </summary>
            protected Private(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }
        }

        #region Virtual table interop

        /// <summary>
        /// Builds, once per process, the managed copies of the native vtable and the function
        /// pointers for the hook methods that get patched into them.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Volatile so the unlocked first check in SetupVTables sees the write made inside the
            /// lock.
            /// </summary>
            private static volatile bool initialized;
            /// <summary>
            /// Full table: every hooked virtual is redirected to a managed hook.
            /// </summary>
            private static readonly IntPtr*[] ManagedVTables;
            /// <summary>
            /// Only the destructor slot is redirected, used for instances whose exact type is BTab.
            /// </summary>
            private static readonly IntPtr*[] ManagedVTablesDtorOnly;
            private static readonly IntPtr[] Thunks;
            private static CppSharp.Runtime.VTables VTables;
            /// <summary>
            /// Keeps the handles for the cloned tables' unmanaged memory.
            /// </summary>
            private static readonly List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Each += on a null static field creates the delegate. Keeping the delegates in static
            /// fields keeps them rooted, so the function pointers taken from them below stay valid.
            /// </summary>
            static VTableLoader()
            {
                ManagedVTables = new IntPtr*[1];
                ManagedVTablesDtorOnly = new IntPtr*[1];
                Thunks = new IntPtr[13];

                global::Fentato.Interface.BTab._dtorDelegateInstance += _dtorDelegateHook;
                global::Fentato.Interface.BTab._ArchiveDelegateInstance += _ArchiveDelegateHook;
                global::Fentato.Interface.BTab._PerformDelegateInstance += _PerformDelegateHook;
                global::Fentato.Interface.BTab._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                global::Fentato.Interface.BTab._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                global::Fentato.Interface.BTab._SetLabelDelegateInstance += _SetLabelDelegateHook;
                global::Fentato.Interface.BTab._SelectDelegateInstance += _SelectDelegateHook;
                global::Fentato.Interface.BTab._DeselectDelegateInstance += _DeselectDelegateHook;
                global::Fentato.Interface.BTab._SetEnabledDelegateInstance += _SetEnabledDelegateHook;
                global::Fentato.Interface.BTab._SetViewDelegateInstance += _SetViewDelegateHook;
                global::Fentato.Interface.BTab._DrawFocusMarkDelegateInstance += _DrawFocusMarkDelegateHook;
                global::Fentato.Interface.BTab._DrawLabelDelegateInstance += _DrawLabelDelegateHook;
                global::Fentato.Interface.BTab._DrawTabDelegateInstance += _DrawTabDelegateHook;

                // Thunk order is the order used when patching slots in SetupVTables: 0 destructor,
                // 1 to 4 the base-class virtuals, 5 to 12 the tab's own virtuals.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BTab._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BTab._ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BTab._PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BTab._AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BTab._AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BTab._SetLabelDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BTab._SelectDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BTab._DeselectDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BTab._SetEnabledDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BTab._SetViewDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BTab._DrawFocusMarkDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BTab._DrawLabelDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BTab._DrawTabDelegateInstance);
            }

            /// <summary>
            /// Double-checked locking ensures the tables are built once, using the first instance's
            /// native vtable as the template; every later call only swaps the instance's vtable
            /// pointer.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            VTables.Tables = new IntPtr[1];
                            VTables.Methods = new Delegate[1][];
                            // Records the original native table so GetMethodDelegate can still
                            // reach the native implementations.
                            VTables.Tables[0] = *(IntPtr*)instance;
                            // Clones the native table the instance points to, passing 29 as the
                            // slot count (which VTables.Methods also uses), and keeps the memory
                            // handle in SafeHandles.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 29, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 29, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            // Slot 6 is left as cloned, so that virtual keeps its native target;
                            // slots 7 to 14 map to Thunks 5 to 12.
                            ManagedVTables[0][7] = Thunks[5];
                            ManagedVTables[0][8] = Thunks[6];
                            ManagedVTables[0][9] = Thunks[7];
                            ManagedVTables[0][10] = Thunks[8];
                            ManagedVTables[0][11] = Thunks[9];
                            ManagedVTables[0][12] = Thunks[10];
                            ManagedVTables[0][13] = Thunks[11];
                            ManagedVTables[0][14] = Thunks[12];
                            VTables.Methods[0] = new Delegate[29];
                            initialized = true;
                        }
                    }
                }

                // Overwrites the first word of the native object, its vtable pointer, with the
                // chosen managed copy.
                if (destructorOnly)
                    *(IntPtr*)(instance + 0) = (IntPtr)ManagedVTablesDtorOnly[0];
                else
                    *(IntPtr*)(instance + 0) = (IntPtr)ManagedVTables[0];

                return VTables;
            }
        }

        /// <summary>
        /// On first read, captures whatever vtable pointer the native object currently holds.
        /// </summary>
        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                {
                    __vtables.Tables = new IntPtr[]
                        {
                            *(IntPtr*) (__Instance + 0)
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
        /// Replaces the table only while the current one is transient, so a second call does not
        /// patch it again.
        /// </summary>
        internal override unsafe void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
            {
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
        }

        #endregion

        #region Static methods

        internal static new BTab __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.BTab(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Checks the base-class map first; a hit is cast to BTab, which throws if another wrapper
        /// type was recorded for that pointer.
        /// </summary>
        internal static new global::Fentato.Interface.BTab __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                return (BTab)managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Used by the native-to-managed hooks; a pointer with no live registered wrapper throws,
        /// so hooks only work for instances created or saved through this class.
        /// </summary>
        internal static new global::Fentato.Interface.BTab __GetInstance(global::System.IntPtr native)
        {
            if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");

            var result = (BTab) managed;
            // Owned instances get their vtable set up again here, which SetupVTables skips if it
            // is no longer transient.
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        internal static new BTab __CreateInstance(global::Fentato.Interface.BTab.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BTab(native, skipVTables);
        }

        /// <summary>
        /// Unlike the Private copy, this uses the native copy constructor, so the native object's
        /// own copy rules apply rather than a raw byte copy.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.BTab.__Internal native)
        {
            var __ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BTab.__Internal));
            global::Fentato.Interface.BTab.__Internal.cctor_2(__ret, new global::System.IntPtr(&native));
            return __ret.ToPointer();
        }

        #endregion

        private BTab(global::Fentato.Interface.BTab.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(this.__Instance, this);
        }

        /// <summary>
        /// The public constructors pass null, so they skip vtable setup here and do it after the
        /// native constructor has filled in the real vtable pointer.
        /// </summary>
        protected BTab(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Allocates unmanaged memory for the object, registers it before the native constructor
        /// runs, then patches the vtable. An exact BTab gets the destructor-only table; any
        /// subclass gets the full one so its overrides receive native calls.
        /// </summary>
        public BTab(global::Fentato.Interface.BView contentsView = null)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BTab.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(this.__Instance, this);
            // A null contentsView is passed to the native constructor as IntPtr.Zero.
            var __contentsView = contentsView is null ? global::System.IntPtr.Zero : contentsView.__Instance;
            global::Fentato.Interface.BTab.__Internal.ctor(__Instance, __contentsView);
            SetupVTables((this.GetType().FullName == "Fentato.Interface.BTab"));
        }

        public BTab(global::Fentato.App.BMessage archive)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BTab.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(this.__Instance, this);
            var __archive = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
            global::Fentato.Interface.BTab.__Internal.ctor_1(__Instance, __archive);
            SetupVTables((this.GetType().FullName == "Fentato.Interface.BTab"));
        }

        /// <summary>
        /// The source must be non-null because it becomes the native reference argument to the copy
        /// constructor.
        /// </summary>
        public BTab(global::Fentato.Interface.BTab _0)
            : this((void*) null)
        {
            if (ReferenceEquals(_0, null))
                throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
            var __1 = _0.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BTab.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(this.__Instance, this);
            global::Fentato.Interface.BTab.__Internal.cctor_2(__Instance, __1);
            SetupVTables((this.GetType().FullName == "Fentato.Interface.BTab"));
        }

        /// <summary>
        /// The finalizer runs the native destructor only for memory this wrapper allocated.
        /// </summary>
        ~BTab()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Removes the map entry, restores the original native vtable pointer, optionally runs the
        /// native destructor, frees owned memory, then zeroes __Instance so a second call returns
        /// at the first check. Restoring the vtable first means any virtual call the native
        /// destructor makes goes to native code rather than back into the managed hooks.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<global::Fentato.Support.BArchivable> weakManaged;
            global::Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out weakManaged);
            *(IntPtr*) (__Instance + 0) = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0).Invoke(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Calls base.Archive, so a managed subclass that overrides Archive can still reach this
        /// implementation.
        /// </summary>
        public override int Archive(global::Fentato.App.BMessage data, bool deep = true)
        {
            return base.Archive(data, deep);
        }

        public override int Perform(uint d, IntPtr arg)
        {
            return base.Perform(d, arg);
        }

        public string Label()
        {
            var __ret = __Internal.Label(__Instance);
            return CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
        }

        public virtual void SetLabel(string label)
        {
            // Calls the native implementation from the recorded original table, not the patched
            // copy, so a managed override calling base does not loop back into itself.
            __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_string8>(0, 7).Invoke(__Instance, label);
        }

        public bool IsSelected()
        {
            // Reads the native flag directly; this is not virtual, so subclasses cannot override
            // it.
            var __ret = __Internal.IsSelected(__Instance);
            return __ret;
        }

        public virtual void Select(global::Fentato.Interface.BView owner)
        {
            // A null owner is passed to the native code as IntPtr.Zero.
            var __arg0 = owner is null ? global::System.IntPtr.Zero : owner.__Instance;
            __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 8).Invoke(__Instance, __arg0);
        }

        public virtual void Deselect()
        {
            __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 9).Invoke(__Instance);
        }

        public virtual void SetEnabled(bool enable)
        {
            __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 10).Invoke(__Instance, enable);
        }

        public bool IsEnabled()
        {
            var __ret = __Internal.IsEnabled(__Instance);
            return __ret;
        }

        public void MakeFocus(bool focus = true)
        {
            __Internal.MakeFocus(__Instance, focus);
        }

        public bool IsFocus()
        {
            var __ret = __Internal.IsFocus(__Instance);
            return __ret;
        }

        public virtual void SetView(global::Fentato.Interface.BView view)
        {
            var __arg0 = view is null ? global::System.IntPtr.Zero : view.__Instance;
            __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr>(0, 11).Invoke(__Instance, __arg0);
        }

        public BView View()
        {
            var __ret = __Internal.View(__Instance);
            // Saves the mapping for the returned view, so later calls with the same native pointer
            // return the same wrapper while it is alive; a zero pointer gives null.
            return global::Fentato.Interface.BView.__GetOrCreateInstance(__ret, true);
        }

        public virtual void DrawFocusMark(global::Fentato.Interface.BView owner, global::Fentato.Interface.BRect frame)
        {
            var __arg0 = owner is null ? global::System.IntPtr.Zero : owner.__Instance;
            // A null frame throws rather than passing a zero pointer, since the native method
            // takes the rectangle by value.
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            var __arg1 = frame.__Instance;
            __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr>(0, 12).Invoke(__Instance, __arg0, __arg1);
        }

        public virtual void DrawLabel(global::Fentato.Interface.BView owner, global::Fentato.Interface.BRect frame)
        {
            var __arg0 = owner is null ? global::System.IntPtr.Zero : owner.__Instance;
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            var __arg1 = frame.__Instance;
            __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr>(0, 13).Invoke(__Instance, __arg0, __arg1);
        }

        /// <summary>
        /// position and full are passed through unchanged after the two pointer arguments.
        /// </summary>
        public virtual void DrawTab(global::Fentato.Interface.BView owner, global::Fentato.Interface.BRect frame, TabPosition position, bool full = true)
        {
            var __arg0 = owner is null ? global::System.IntPtr.Zero : owner.__Instance;
            if (ReferenceEquals(frame, null))
                throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
            var __arg1 = frame.__Instance;
            __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr_Fentato_Interface_tab_position_bool>(0, 14).Invoke(__Instance, __arg0, __arg1, position, full);
        }

        /// <summary>
        /// Each implicit conversion constructs a new tab with its own native object; it does not
        /// look up an existing one.
        /// </summary>
        public static implicit operator global::Fentato.Interface.BTab(global::Fentato.Interface.BView contentsView)
        {
            return new global::Fentato.Interface.BTab(contentsView);
        }

        public static implicit operator global::Fentato.Interface.BTab(Fentato.App.BMessage archive)
        {
            return new global::Fentato.Interface.BTab(archive);
        }

        public static global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage archive)
        {
            // A null archive is passed to native Instantiate as IntPtr.Zero.
            var __ret = global::Fentato.Interface.BTab.__Internal.Instantiate(ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance);
            // Looks up the result in the BArchivable map and records it there if no wrapper exists
            // yet.
            return global::Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;
        /// <summary>
        /// Reached when native code destroys an object whose vtable was patched; disposes the
        /// wrapper and runs the native destructor through the restored table.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).Dispose(disposing: true, callNativeDtor: true);
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;
        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data, bool deep)
        {
            var __target = __GetInstance(__instance);
            // Argument wrappers are neither saved in the map nor given vtables, so each call may
            // create a short-lived wrapper around memory it does not own.
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
            var __ret = __target.Archive(__arg0, @deep);
            return __ret;
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;
        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.Perform(d, arg);
            return __ret;
        }

        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;
        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllUnarchived(__arg0);
            return __ret;
        }

        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;
        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllArchived(__arg0);
            return __ret;
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_string8 _SetLabelDelegateInstance;
        /// <summary>
        /// The custom marshaller turns the native UTF-8 string into the managed string before the
        /// override runs.
        /// </summary>
        private static void _SetLabelDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string label)
        {
            var __target = __GetInstance(__instance);
            __target.SetLabel(@label);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SelectDelegateInstance;
        private static void _SelectDelegateHook(global::System.IntPtr __instance, global::System.IntPtr owner)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = global::Fentato.Interface.BView.__GetOrCreateInstance(owner, false, true);
            __target.Select(@__arg0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr _DeselectDelegateInstance;
        private static void _DeselectDelegateHook(global::System.IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Deselect();
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;
        private static void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool enable)
        {
            var __target = __GetInstance(__instance);
            __target.SetEnabled(@enable);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetViewDelegateInstance;
        private static void _SetViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr view)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = global::Fentato.Interface.BView.__GetOrCreateInstance(view, false, true);
            __target.SetView(@__arg0);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr _DrawFocusMarkDelegateInstance;
        private static void _DrawFocusMarkDelegateHook(global::System.IntPtr __instance, global::System.IntPtr owner, global::System.IntPtr frame)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = global::Fentato.Interface.BView.__GetOrCreateInstance(owner, false, true);
            // The rectangle wrapper is created with vtable setup allowed, unlike the view
            // wrappers, and is not recorded in the map.
            var __arg1 = global::Fentato.Interface.BRect.__GetOrCreateInstance(frame, false, false);
            __target.DrawFocusMark(@__arg0, @__arg1);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr _DrawLabelDelegateInstance;
        private static void _DrawLabelDelegateHook(global::System.IntPtr __instance, global::System.IntPtr owner, global::System.IntPtr frame)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = global::Fentato.Interface.BView.__GetOrCreateInstance(owner, false, true);
            var __arg1 = global::Fentato.Interface.BRect.__GetOrCreateInstance(frame, false, false);
            __target.DrawLabel(@__arg0, @__arg1);
        }

        private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr_Fentato_Interface_tab_position_bool _DrawTabDelegateInstance;
        /// <summary>
        /// Dispatches the native DrawTab call to the managed override, passing position and full
        /// through unchanged.
        /// </summary>
        private static void _DrawTabDelegateHook(global::System.IntPtr __instance, global::System.IntPtr owner, global::System.IntPtr frame, TabPosition position, bool full)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = global::Fentato.Interface.BView.__GetOrCreateInstance(owner, false, true);
            var __arg1 = global::Fentato.Interface.BRect.__GetOrCreateInstance(frame, false, false);
            __target.DrawTab(@__arg0, @__arg1, position, @full);
        }
    }
}
