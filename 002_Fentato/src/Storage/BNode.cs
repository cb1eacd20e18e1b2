/*
 * Wraps a native file system node in a managed class, forwarding every call through P/Invoke on a
 * pointer to unmanaged memory laid out as __Internal. The public constructors allocate that
 * memory, record the pointer in the native-to-managed map kept by BStatable, run a native
 * constructor and then install a managed copy of the object's virtual table. Slot 1 of that copy
 * points at a thunk that runs _dtorDelegateHook, so a call through that slot from native code
 * disposes the managed wrapper. Dispose undoes these steps: it drops the mapping, writes back the
 * saved native table, optionally runs native destruction and frees memory the wrapper owns.
 */
namespace Fentato.Storage
{
    using Fentato.Storage.Delegates;
    using Fentato.Support;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Represents a file system node object.
    /// </summary>
    public unsafe class BNode : BStatable, IDisposable
    {
        #region Virtual table logic

        /// <summary>
        /// Builds the shared table copies once, on the first SetupVTables call. Every later
        /// instance then reuses the same two managed tables and the same thunk array.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Volatile, so the unlocked read at the start of SetupVTables sees a value that
            /// another thread wrote while holding the lock.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// Table copy installed when destructorOnly is false; the public constructors pass
            /// false only for instances of subclasses.
            /// </summary>
            private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];

            /// <summary>
            /// Table copy installed when destructorOnly is true; the public constructors pass true
            /// for exact BNode instances, and the protected constructor always passes true.
            /// </summary>
            private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];

            /// <summary>
            /// Native-callable function pointers. Entry 0 leads to _dtorDelegateHook and is written
            /// into slot 1 of both table copies.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[1];

            /// <summary>
            /// Holds the table pointer read from the first instance set up. It is returned by value
            /// to each caller, and Dispose later writes it back over the instance.
            /// </summary>
            private static CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Handle list passed to every CloneTable call; being static, whatever it holds stays
            /// reachable while the class is loaded.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            static VTableLoader()
            {
                // The combined delegate is kept in a static field before its function pointer is
                // taken. A collected delegate would leave native code calling a dead pointer.
                _dtorDelegateInstance += _dtorDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
            }

            /// <summary>
            /// Uses double-checked locking. The first caller reads the table pointer at offset 0 of
            /// its instance, clones it twice and patches slot 1 of both clones; every caller then
            /// overwrites its own instance's table pointer with one clone. The returned value
            /// carries the table read at setup, never a clone.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance,
                bool destructorOnly = false)
            {
                if (!VTableLoader.initialized)
                {
                    lock (VTableLoader.ManagedVTables)
                    {
                        if (!VTableLoader.initialized)
                        {
                            VTables.Tables = new IntPtr[1];

                            // The instance must already have been built by a native constructor,
                            // because offset 0 holds the vptr_BStatable field that this read
                            // captures.
                            VTables.Tables[0] = *(IntPtr*)(instance + 0);

                            VTables.Methods = new Delegate[1][];

                            for (var i = 0; i < 1; ++i)
                            {
                                // Both loops run once, for table index 0, the only table this
                                // class has.
                                VTableLoader.ManagedVTablesDtorOnly[i] = CppSharp.Runtime.VTables.CloneTable(VTableLoader.SafeHandles, instance, i, 16, 2);
                            }
                            // Slot 1 is redirected to the thunk, which runs _dtorDelegateHook when
                            // native code calls through that slot.
                            VTableLoader.ManagedVTablesDtorOnly[0][1] = VTableLoader.Thunks[0];
                            for (var i = 0; i < 1; ++i)
                            {
                                VTableLoader.ManagedVTables[i] = CppSharp.Runtime.VTables.CloneTable(VTableLoader.SafeHandles, instance, i, 16, 2);
                            }
                            VTableLoader.ManagedVTables[0][1] = VTableLoader.Thunks[0];

                            VTables.Methods[0] = new Delegate[16];
                            // Set last, after both clones are patched, so a thread that passes the
                            // unlocked check never sees half-built tables.
                            VTableLoader.initialized = true;
                        }
                    }
                }

                // The chosen clone replaces the pointer at offset 0, so from here on, calls
                // through the object's table use the managed copy.
                if (destructorOnly)
                {
                    *(void**)(instance + 0) = VTableLoader.ManagedVTablesDtorOnly[0];
                }
                else
                {
                    *(void**)(instance + 0) = VTableLoader.ManagedVTables[0];
                }

                return VTables;
            }
        }

        #endregion

        /// <summary>
        /// Starts null; the static constructor of VTableLoader adds _dtorDelegateHook to it, so it
        /// holds exactly that one method.
        /// </summary>
        private static Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Wraps an existing native pointer without taking ownership and without recording it in
        /// the map; a zero pointer yields null. Unless skipVTables is set, the dtor-only table is
        /// written into that native object.
        /// </summary>
        internal new static BNode __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new BNode(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns the mapped wrapper when one exists, so a recorded address always resolves to the
        /// same object. Otherwise it makes a non-owning wrapper and records it only when
        /// saveInstance is true. Two calls with saveInstance false on an unmapped address return
        /// two separate wrappers.
        /// </summary>
        internal new static BNode __GetOrCreateInstance(IntPtr native, bool saveInstance = false,
            bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            // The cast throws InvalidCastException if the address is mapped to a BStatable of
            // another type.
            if (BStatable.__TryGetNativeToManagedMapping(native, out var managed))
                return (BNode) managed;
            var result = BNode.__CreateInstance(native, skipVTables);
            if (saveInstance)
                BStatable.__RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Used by the destructor hook. The address must already be mapped, or an exception is
        /// thrown. Owned wrappers get SetupVTables, which acts only while their tables are
        /// transient.
        /// </summary>
        internal new static BNode __GetInstance(IntPtr native)
        {
            if (!BStatable.__TryGetNativeToManagedMapping(native, out var managed))
                throw new Exception("No managed instance was found");

            var result = (BNode) managed;
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        /// <summary>
        /// Takes the native struct by value and hands it to __CopyValue, so the new wrapper owns a
        /// separate native block.
        /// </summary>
        internal static new BNode __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BNode(native, skipVTables);
        }

        /// <summary>
        /// The struct lives on the managed stack here; its address goes to the native copy
        /// constructor, which builds the object in the freshly allocated block.
        /// </summary>
        private static void* __CopyValue(BNode.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(BNode.__Internal));
            BNode.__Internal.cctor_2(ret, new IntPtr(&native));
            return (void*) ret;
        }

        /// <summary>
        /// Ownership is set only here and in the public constructors; wrappers from
        /// __CreateInstance(IntPtr) leave the native memory to whoever created it.
        /// </summary>
        private BNode(BNode.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            BStatable.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Shared first step for every constructor. Public constructors pass null, so this returns
        /// at once and they install tables themselves after the native constructor. A real pointer
        /// gets the dtor-only table unless skipVTables is set.
        /// </summary>
        protected BNode(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
            {
                SetupVTables(true);
            }
        }

        /// <summary>
        /// Each public constructor follows the same order: allocate, mark as owned, record the
        /// mapping, run the native constructor, then install tables. Tables must come last because
        /// SetupVTables reads the table pointer that the native constructor wrote at offset 0.
        /// </summary>
        public BNode()
            : this(native: null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BNode.__Internal));
            __ownsNativeInstance = true;
            BStatable.__RecordNativeToManagedMapping(__Instance, this);
            BNode.__Internal.ctor(__Instance);
            // An exact BNode passes true and gets the dtor-only table; a subclass, whose FullName
            // differs, passes false and gets the full table.
            SetupVTables(GetType().FullName == "Fentato.Storage.BNode");
        }

        public BNode(Fentato.Storage.EntryRef @ref)
            : this(native: null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BNode.__Internal));
            __ownsNativeInstance = true;
            BStatable.__RecordNativeToManagedMapping(__Instance, this);
            // A null ref is not rejected; it reaches the native constructor as a zero pointer.
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            BNode.__Internal.ctor(__Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Storage.BNode");
        }

        public BNode(Fentato.Storage.BEntry entry)
            : this(native: null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BNode.__Internal));
            __ownsNativeInstance = true;
            BStatable.__RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = ReferenceEquals(entry, null) ? global::System.IntPtr.Zero : entry.__Instance;
            // ctor_1 needs its own name because, as C# imports, the BEntry and entry_ref overloads
            // both take (IntPtr, IntPtr).
            BNode.__Internal.ctor_1(__Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Storage.BNode");
        }

        public BNode(string path)
            : this(native: null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BNode.__Internal));
            __ownsNativeInstance = true;
            BStatable.__RecordNativeToManagedMapping(__Instance, this);
            // path is marshalled to native code as UTF-8 by the custom marshaler declared on the
            // import.
            BNode.__Internal.ctor(__Instance, path);
            SetupVTables(GetType().FullName == "Fentato.Storage.BNode");
        }

        public BNode(Fentato.Storage.BDirectory dir, string path)
            : this(native: null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BNode.__Internal));
            __ownsNativeInstance = true;
            BStatable.__RecordNativeToManagedMapping(__Instance, this);
            // dir may be null and is then sent as a zero pointer; path still goes as UTF-8.
            var __arg0 = ReferenceEquals(dir, null) ? global::System.IntPtr.Zero : dir.__Instance;
            BNode.__Internal.ctor(__Instance, __arg0, path);
            SetupVTables(GetType().FullName == "Fentato.Storage.BNode");
        }

        public BNode(Fentato.Storage.BNode node)
            : this(native: null)
        {
            // Throws before the memory is allocated, because the native copy constructor takes a
            // reference and cannot accept null.
            if (ReferenceEquals(node, null))
                throw new global::System.ArgumentNullException("node", "Cannot be null because it is a C++ reference (&).");
            // node is read only after the null check above; its address becomes the source for the
            // native copy constructor.
            var __arg0 = node.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(BNode.__Internal));
            __ownsNativeInstance = true;
            BStatable.__RecordNativeToManagedMapping(__Instance, this);
            BNode.__Internal.cctor_2(__Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Storage.BNode");
        }

        /// <summary>
        /// On the finalizer path, disposing is false, and native destruction runs only when this
        /// wrapper owns the memory.
        /// </summary>
        ~BNode()
        {
            Dispose(false, __ownsNativeInstance);
        }

        /// <summary>
        /// A zero __Instance means Dispose already ran, so repeat calls do nothing. The mapping
        /// goes first; then the table saved in __VTables is written back over offset 0, so the
        /// clone whose slot 1 reenters _dtorDelegateHook is gone before a delegate from the saved
        /// tables is invoked on the instance.
        /// </summary>
        internal protected override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out _);
            *(IntPtr*)(__Instance + 0) = __VTables.Tables[0];
            // callNativeDtor is true from _dtorDelegateHook; from the finalizer it equals
            // __ownsNativeInstance.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Action___IntPtr>(0, 0, 0)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Zeroing last is what makes the early return above work on a second call.
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// This and the methods below pass __Instance and their arguments straight to the native
        /// function and return its integer result unchanged.
        /// </summary>
        public int InitCheck()
        {
            var __ret = BNode.__Internal.InitCheck(__Instance);
            return __ret;
        }

        public int SetTo(Fentato.Storage.EntryRef @ref)
        {
            // A null ref reaches native code as a zero pointer.
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __ret = BNode.__Internal.SetTo(__Instance, __arg0);
            return __ret;
        }

        public int SetTo(Fentato.Storage.BEntry entry)
        {
            var __arg0 = ReferenceEquals(entry, null) ? global::System.IntPtr.Zero : entry.__Instance;
            // SetTo_1 has its own name for the same reason as ctor_1: its C# signature matches the
            // entry_ref overload.
            var __ret = BNode.__Internal.SetTo_1(__Instance, __arg0);
            return __ret;
        }

        public int SetTo(string path)
        {
            var __ret = BNode.__Internal.SetTo(__Instance, path);
            return __ret;
        }

        public int SetTo(Fentato.Storage.BDirectory dir, string path)
        {
            // dir may be null and is then sent as a zero pointer.
            var __arg0 = ReferenceEquals(dir, null) ? global::System.IntPtr.Zero : dir.__Instance;
            var __ret = BNode.__Internal.SetTo(__Instance, __arg0, path);
            return __ret;
        }

        public void Unset()
        {
            BNode.__Internal.Unset(__Instance);
        }

        public int Lock()
        {
            var __ret = BNode.__Internal.Lock(__Instance);
            return __ret;
        }

        public int Unlock()
        {
            var __ret = BNode.__Internal.Unlock(__Instance);
            return __ret;
        }

        public int Sync()
        {
            var __ret = BNode.__Internal.Sync(__Instance);
            return __ret;
        }

        /// <summary>
        /// buffer is a raw pointer that the caller owns; it is passed through with no bounds check,
        /// so length must not exceed the memory it points to.
        /// </summary>
        public long WriteAttr(string name, uint type, long offset, IntPtr buffer, ulong length)
        {
            var __ret = BNode.__Internal.WriteAttr(__Instance, name, type, offset, buffer, length);
            return __ret;
        }

        /// <summary>
        /// Same contract as WriteAttr; buffer must be caller-owned memory of at least length bytes.
        /// </summary>
        public long ReadAttr(string name, uint type, long offset, IntPtr buffer, ulong length)
        {
            var __ret = BNode.__Internal.ReadAttr(__Instance, name, type, offset, buffer, length);
            return __ret;
        }

        public int RemoveAttr(string name)
        {
            var __ret = BNode.__Internal.RemoveAttr(__Instance, name);
            return __ret;
        }

        public int RenameAttr(string oldName, string newName)
        {
            var __ret = BNode.__Internal.RenameAttr(__Instance, oldName, newName);
            return __ret;
        }

        public int GetNextAttrName(char* buffer)
        {
            // The caller's pointer is reinterpreted as sbyte* to match the native char pointer
            // parameter; the caller supplies and owns the buffer.
            var __arg0 = (sbyte*) buffer;
            var __ret = BNode.__Internal.GetNextAttrName(__Instance, __arg0);
            return __ret;
        }

        public int RewindAttrs()
        {
            var __ret = BNode.__Internal.RewindAttrs(__Instance);
            return __ret;
        }

        public int WriteAttrString(string name, Fentato.Support.BString data)
        {
            // data may be null and is then sent as a zero pointer.
            var __arg1 = ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance;
            var __ret = BNode.__Internal.WriteAttrString(__Instance, name, __arg1);
            return __ret;
        }

        public int ReadAttrString(string name, Fentato.Support.BString result)
        {
            // result is an existing BString that the caller supplies; only its pointer is passed,
            // and nothing new is returned beyond the status code.
            var __arg1 = ReferenceEquals(result, null) ? global::System.IntPtr.Zero : result.__Instance;
            var __ret = BNode.__Internal.ReadAttrString(__Instance, name, __arg1);
            return __ret;
        }

        /// <summary>
        /// Nulls are handled in managed code: two nulls are equal and one null is unequal. Only two
        /// live wrappers reach the native operator, so null == null is true and node == null is
        /// false.
        /// </summary>
        public static bool operator ==(BNode __op, BNode node)
        {
            if (ReferenceEquals(__op, null) || ReferenceEquals(node, null))
                return (ReferenceEquals(__op, null) && ReferenceEquals(node, null));
            var __arg0 = __op.__Instance;
            var __arg1 = node.__Instance;
            var __ret = BNode.__Internal.OperatorEqualEqual(__arg0, __arg1);
            return __ret;
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a BNode becomes null through as and therefore compares
            // unequal.
            return this == obj as BNode;
        }

        public static bool operator !=(BNode __op, BNode node)
        {
            // Mirrors == for nulls, then calls the native inequality operator rather than negating
            // ==.
            if (ReferenceEquals(__op, null) || ReferenceEquals(node, null))
                return !(ReferenceEquals(__op, null) && ReferenceEquals(node, null));
            var __arg0 = __op.__Instance;
            var __arg1 = node.__Instance;
            var __ret = BNode.__Internal.OperatorExclaimEqual(__arg0, __arg1);
            return __ret;
        }

        public int Dup()
        {
            var __ret = BNode.__Internal.Dup(__Instance);
            return __ret;
        }

        /// <summary>
        /// Each implicit conversion allocates a new owned native node, so a converted argument
        /// needs disposing like any constructed BNode.
        /// </summary>
        public static implicit operator BNode(Fentato.Storage.EntryRef @ref)
        {
            return new Fentato.Storage.BNode(@ref);
        }

        public static implicit operator BNode(Fentato.Storage.BEntry entry)
        {
            return new Fentato.Storage.BNode(entry);
        }

        public static implicit operator BNode(string path)
        {
            return new Fentato.Storage.BNode(path);
        }

        /// <summary>
        /// Reached from native code through slot 1 of the managed table. The address must be
        /// mapped, and the wrapper is disposed with native destruction requested.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __slf = BNode.__GetInstance(__instance);
            __slf.Dispose(true, true);
        }

        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // When nothing has been set, Tables is filled lazily with the object's current
                // table pointer at offset 0.
                if (__vtables.IsEmpty)
                {
                    __vtables.Tables = new IntPtr[] { ((IntPtr*) (__Instance + 0))[0] };
                }
                return __vtables;
            }

            set { __vtables = value; }
        }

        /// <summary>
        /// Acts only while __VTables reports IsTransient; otherwise the tables already stored stay
        /// in place.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
            {
                __VTables = Fentato.Storage.BNode.VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
        }

        #region Structure

        /// <summary>
        /// Size fixes the block at 56 bytes, and every AllocHGlobal in this class uses this size
        /// through sizeof. Field order must match the native layout, because the imports read and
        /// write this block through pointers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 56)]
        public struct __Internal
        {
            /// <summary>
            /// Table pointer at offset 0; SetupVTables, Dispose and __VTables access it as instance
            /// + 0.
            /// </summary>
            internal global::System.IntPtr vptr_BStatable;

            internal fixed uint _reserved[4];

            internal fixed uint rudeData[4];

            internal int fFd;

            internal int fAttrFd;

            internal int fCStatus;

            /// <summary>
            /// Every import takes the object pointer as its first argument, which the native member
            /// function receives as its object.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNodeC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNodeC2EPK9entry_ref")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr @ref);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNodeC2EPK6BEntry")]
            internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr entry);

            /// <summary>
            /// Strings cross the boundary as UTF-8 through CppSharp's custom marshaler.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN5BNodeC2EPKc")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN5BNodeC2EPK10BDirectoryPKc")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr dir, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNodeC2ERKS_")]
            internal static extern void cctor_2(global::System.IntPtr __instance, global::System.IntPtr node);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BNode9InitCheckEv")]
            internal static extern int InitCheck(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode5SetToEPK9entry_ref")]
            internal static extern int SetTo(global::System.IntPtr __instance, global::System.IntPtr @ref);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode5SetToEPK6BEntry")]
            internal static extern int SetTo_1(global::System.IntPtr __instance, global::System.IntPtr entry);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode5SetToEPKc")]
            internal static extern int SetTo(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode5SetToEPK10BDirectoryPKc")]
            internal static extern int SetTo(global::System.IntPtr __instance, global::System.IntPtr dir, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode5UnsetEv")]
            internal static extern void Unset(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode4LockEv")]
            internal static extern int Lock(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode6UnlockEv")]
            internal static extern int Unlock(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode4SyncEv")]
            internal static extern int Sync(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode9WriteAttrEPKcjlPKvm")]
            internal static extern long WriteAttr(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint type, long offset, global::System.IntPtr buffer, ulong length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BNode8ReadAttrEPKcjlPvm")]
            internal static extern long ReadAttr(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint type, long offset, global::System.IntPtr buffer, ulong length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode10RemoveAttrEPKc")]
            internal static extern int RemoveAttr(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode10RenameAttrEPKcS1_")]
            internal static extern int RenameAttr(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string oldName, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string newName);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode15GetNextAttrNameEPc")]
            internal static unsafe extern int GetNextAttrName(global::System.IntPtr __instance, sbyte* buffer);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode11RewindAttrsEv")]
            internal static extern int RewindAttrs(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode15WriteAttrStringEPKcPK7BString")]
            internal static extern int WriteAttrString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr data);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BNode14ReadAttrStringEPKcP7BString")]
            internal static extern int ReadAttrString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, global::System.IntPtr result);

            /// <summary>
            /// The native bool result is marshalled as one byte (I1), not the default four-byte
            /// Win32 BOOL.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BNodeeqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr node);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BNodeneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr node);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BNode3DupEv")]
            internal static extern int Dup(global::System.IntPtr __instance);
        }

        #endregion
    }
}
