/*
 * Wraps native objects in managed classes. Each wrapper holds the address of a native block in
 * __Instance and a flag saying whether it allocated that block. Each class also has a static map
 * from native address to a weak managed reference, so the wrapper for an address can be found
 * again. BMessageRunner builds its native object in place, then swaps the object's table pointer
 * for a cloned table whose entry 1 calls back into Dispose. CompoundType, FieldPair and
 * PropertyInfo are plain blocks copied byte for byte, and a per-field bool tracks who owns each
 * UTF-8 string pointer. Dispose, which the finalizer also calls, frees only owned memory and then
 * zeroes __Instance, so a second call does nothing.
 */
namespace Fentato.App
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Security;

    /// <summary>Periodically sends a scheduled message</summary>
    public unsafe class BMessageRunner : IDisposable
    {
        /// <summary>
        /// On a 64-bit process the fields take 8 + 4 + 24 = 36 bytes, and Size = 40 pads the struct
        /// to the 40 bytes that every allocation in this class requests.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 40)]
        internal struct __Internal
        {
            /// <summary>
            /// This pointer-sized slot at offset 0 is the one SetupVTables and Dispose read and
            /// overwrite through (__Instance + 0).
            /// </summary>
            internal global::System.IntPtr vptr_BMessageRunner;

            internal int fToken;

            internal fixed uint _reserved[6];

            /// <summary>
            /// Constructs the native object in place into memory the caller already allocated; the
            /// public constructors allocate 40 bytes before calling this.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN14BMessageRunnerC2E10BMessengerRK8BMessageli")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr target, global::System.IntPtr message, long interval, int count);

            /// <summary>
            /// Same in-place construction, with an extra reply-to messenger passed by its native
            /// address.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN14BMessageRunnerC2E10BMessengerRK8BMessageliS0_")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr target, global::System.IntPtr message, long interval, int count, global::System.IntPtr replyTo);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK14BMessageRunner9InitCheckEv")]
            internal static extern int InitCheck(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN14BMessageRunner11SetIntervalEl")]
            internal static extern int SetInterval(global::System.IntPtr __instance, long interval);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN14BMessageRunner8SetCountEi")]
            internal static extern int SetCount(global::System.IntPtr __instance, int count);

            /// <summary>
            /// Results come back through the two pointers rather than through the return value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK14BMessageRunner7GetInfoEPlPi")]
            internal static extern int GetInfo(global::System.IntPtr __instance, long* interval, int* count);

            /// <summary>
            /// Static: it takes no instance pointer, so it can be called without any BMessageRunner
            /// having been constructed.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN14BMessageRunner12StartSendingE10BMessengerPK8BMessageli")]
            internal static extern int StartSending(global::System.IntPtr target, global::System.IntPtr message, long interval, int count);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN14BMessageRunner12StartSendingE10BMessengerPK8BMessageliS0_")]
            internal static extern int StartSending(global::System.IntPtr target, global::System.IntPtr message, long interval, int count, global::System.IntPtr replyTo);
        }

        /// <summary>
        /// Zero after Dispose, or when the wrapper was built from a null pointer; Dispose uses zero
        /// as its "already released" marker.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// True only when this wrapper allocated the block itself with AllocHGlobal; Dispose frees
        /// the block only in that case, and the finalizer passes the flag as callNativeDtor.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Values are weak references, so an entry never keeps a wrapper alive; Dispose removes the
        /// entry for its own address.
        /// </summary>
        internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.App.BMessageRunner>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.App.BMessageRunner>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.App.BMessageRunner managed)
        {
            // Overwrites any earlier entry for the same address, so the last wrapper recorded
            // wins.
            NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.App.BMessageRunner>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.App.BMessageRunner managed)
        {
            managed = default;
            // Returns false both when no entry exists and when the wrapper has been collected; in
            // either case managed comes back null.
            return NativeToManagedMap.TryGetValue(native, out var value) == true && value.TryGetTarget(out managed) == true;
        }

        internal static global::Fentato.App.BMessageRunner __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            // The new wrapper neither owns the block nor is recorded in the map, so its Dispose
            // will not free or destroy the native object.
            return native == global::System.IntPtr.Zero ? null : new global::Fentato.App.BMessageRunner((void*) native, skipVTables);
        }

        /// <summary>
        /// Returns an existing live wrapper when there is one. Otherwise it makes a borrowed one
        /// and records it only if saveInstance is set. For example, two calls with saveInstance
        /// false on the same unmapped address return two distinct wrappers.
        /// </summary>
        internal static global::Fentato.App.BMessageRunner __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if(native == global::System.IntPtr.Zero)
                return null;
            if(__TryGetNativeToManagedMapping(native, out var managed))
                return managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Used when native code calls back with a bare address; throws if the wrapper was never
        /// recorded, has been collected, or was removed by Dispose.
        /// </summary>
        internal static global::Fentato.App.BMessageRunner __GetInstance(global::System.IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out var managed))
                throw new System.Exception("No managed instance was found");

            var __result0 = (global::Fentato.App.BMessageRunner) managed;
            // Owning wrappers get their tables set up again here; SetupVTables does nothing unless
            // the current table set is still transient.
            if (__result0.__ownsNativeInstance)
                __result0.SetupVTables();
            return __result0;
        }

        internal static global::Fentato.App.BMessageRunner __CreateInstance(global::Fentato.App.BMessageRunner.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.App.BMessageRunner(native, skipVTables);
        }

        /// <summary>
        /// Copies the struct bit for bit into a fresh 40-byte unmanaged block; the caller takes
        /// ownership and must free it with FreeHGlobal.
        /// </summary>
        private static void* __CopyValue(global::Fentato.App.BMessageRunner.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(40);
            *(global::Fentato.App.BMessageRunner.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Chains to the pointer constructor, which runs SetupVTables(true) unless skipVTables is
        /// set, and only then marks the copy as owned and records it.
        /// </summary>
        private BMessageRunner(global::Fentato.App.BMessageRunner.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Makes a borrowed wrapper: it does not own the block and it is not added to the map. A
        /// null pointer leaves __Instance at zero, so Dispose returns at once.
        /// </summary>
        protected BMessageRunner(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Both arguments are checked before anything is allocated, so a null argument throws with
        /// no unmanaged memory to leak. count defaults to -1.
        /// </summary>
        public BMessageRunner(global::Fentato.App.BMessenger target, global::Fentato.App.BMessage message, long interval, int count = -1)
        {
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg0 = target.__Instance;
            if (ReferenceEquals(message, null))
                throw new global::System.ArgumentNullException("message", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = message.__Instance;
            // The native constructor builds in place, so the block has to exist first.
            __Instance = Marshal.AllocHGlobal(40);
            __ownsNativeInstance = true;
            // The mapping is recorded before native construction, so a callback made during
            // construction can already find this wrapper by address.
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance + 0), __arg0, __arg1, interval, count);
            // Has to follow the native constructor, because SetupVTables saves the table pointer
            // that constructor wrote at offset 0. Only an object whose exact type is
            // BMessageRunner gets the destructor-only table; a subclass gets the full one.
            SetupVTables(GetType().FullName == "Fentato.App.BMessageRunner");
        }

        /// <summary>
        /// Same sequence as the four-argument constructor, except that replyTo must also be
        /// non-null and is passed as a sixth native argument.
        /// </summary>
        public BMessageRunner(global::Fentato.App.BMessenger target, global::Fentato.App.BMessage message, long interval, int count, global::Fentato.App.BMessenger replyTo)
        {
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg0 = target.__Instance;
            if (ReferenceEquals(message, null))
                throw new global::System.ArgumentNullException("message", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = message.__Instance;
            if (ReferenceEquals(replyTo, null))
                throw new global::System.ArgumentNullException("replyTo", "Cannot be null because it is passed by value.");
            var __arg4 = replyTo.__Instance;
            __Instance = Marshal.AllocHGlobal(40);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance + 0), __arg0, __arg1, interval, count, __arg4);
            SetupVTables(GetType().FullName == "Fentato.App.BMessageRunner");
        }

        ~BMessageRunner()
        {
            // Passes the ownership flag as callNativeDtor, so a borrowed wrapper never runs the
            // native destructor from the finalizer.
            Dispose(disposing: false, __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, __ownsNativeInstance);
            // Suppressed after the dispose so the finalizer cannot release the same block a second
            // time.
            global::System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs in a fixed order: drop the map entry, put back the saved table pointer, optionally
        /// call the native destructor, free an owned block, then zero the address.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<BMessageRunner> __dummy;
            // The original table pointer is restored before the destructor runs. Otherwise the
            // call would go through the patched entry into _dtorDelegateHook, and __GetInstance
            // would throw because the map entry is already gone.
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            ((global::System.IntPtr*) (__Instance + 0))[0] = __VTables.Tables[0];
            // Fetches a delegate from the restored table through __VTables and invokes it on this
            // instance.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.App.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            // Borrowed memory belongs to whoever allocated it, so only owned blocks are freed
            // here.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Zeroing makes any later Dispose or finalizer call return at the first check.
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Passes the native block and returns the native int result unchanged; SetInterval and
        /// SetCount below follow the same pattern.
        /// </summary>
        public int InitCheck()
        {
            var __ret = __Internal.InitCheck((__Instance + 0));
            return __ret;
        }

        public int SetInterval(long interval)
        {
            var __ret = __Internal.SetInterval((__Instance + 0), interval);
            return __ret;
        }

        public int SetCount(int count)
        {
            var __ret = __Internal.SetCount((__Instance + 0), count);
            return __ret;
        }

        /// <summary>
        /// Unlike the constructors, a null message is allowed and is sent as a zero pointer; target
        /// must still be non-null.
        /// </summary>
        public static int StartSending(global::Fentato.App.BMessenger target, global::Fentato.App.BMessage message, long interval, int count)
        {
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg0 = target.__Instance;
            var __arg1 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __ret = __Internal.StartSending(__arg0, __arg1, interval, count);
            return __ret;
        }

        /// <summary>
        /// All argument checks finish before the native call, so a null replyTo throws without
        /// starting anything.
        /// </summary>
        public static int StartSending(global::Fentato.App.BMessenger target, global::Fentato.App.BMessage message, long interval, int count, global::Fentato.App.BMessenger replyTo)
        {
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg0 = target.__Instance;
            var __arg1 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            if (ReferenceEquals(replyTo, null))
                throw new global::System.ArgumentNullException("replyTo", "Cannot be null because it is passed by value.");
            var __arg4 = replyTo.__Instance;
            var __ret = __Internal.StartSending(__arg0, __arg1, interval, count, __arg4);
            return __ret;
        }

        /// <summary>
        /// Held in a static field so the delegate behind the function pointer in Thunks stays
        /// reachable; the pointer from GetFunctionPointerForDelegate is only valid while its
        /// delegate is alive.
        /// </summary>
        private static global::Fentato.App.Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Native code reaches this through entry 1 of the patched table. It maps the raw address
        /// back to its wrapper and runs the full dispose, which restores the original table and
        /// calls the native destructor.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            global::Fentato.App.BMessageRunner.__GetInstance(__instance).Dispose(true, true);
        }

        /// <summary>
        /// When no table set is held yet, the getter captures whatever pointer currently sits at
        /// offset 0 as the original table.
        /// </summary>
        internal virtual global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (this.__vtables.IsEmpty)
                {
                    this.__vtables.Tables = new global::System.IntPtr[] { *((global::System.IntPtr*)(this.__Instance + 0)) };
                }

                return this.__vtables;
            }
            set
            {
                this.__vtables = value;
            }
        }

        protected global::CppSharp.Runtime.VTables __vtables;

        /// <summary>
        /// Only replaces the tables while the current set is transient. The result is the shared
        /// set from VTableLoader, and the instance's pointer is also patched to point at a cloned
        /// table.
        /// </summary>
        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Builds the cloned tables once per process, from the first instance it sees, and shares
        /// them with every later instance.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Volatile so the unlocked first check in SetupVTables sees the write made inside the
            /// lock.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// One slot each, since the class has a single table pointer at offset 0.
            /// </summary>
            private static readonly global::System.IntPtr*[] ManagedVTables;

            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly;

            /// <summary>
            /// Thunks[0] is the unmanaged entry point for _dtorDelegateHook, written into entry 1
            /// of each cloned table.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks;

            private static global::CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Handed to CloneTable with each clone, so the memory of the cloned tables is tied to
            /// this static list.
            /// </summary>
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;

            static VTableLoader()
            {
                ManagedVTables = new global::System.IntPtr*[1];
                ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
                Thunks = new global::System.IntPtr[1];
                SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                // Combining with += onto a null delegate field simply stores the hook.
                _dtorDelegateInstance += _dtorDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
            }

            public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking: the unlocked test skips the lock once setup is done, and
                // the locked test stops two threads from both cloning.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The first instance's native table pointer is saved here, and this is
                            // what Dispose writes back before destroying an object.
                            VTables.Tables = new global::System.IntPtr[] { *((global::System.IntPtr*)(instance + 0)) };
                            VTables.Methods = new global::System.Delegate[1][];
                            // Each clone gets entry 1 overwritten with the thunk, so a native call
                            // through that entry lands in _dtorDelegateHook.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 10, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 10, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            VTables.Methods[0] = new global::System.Delegate[10];
                            // Set last, so a thread that sees true through the volatile read also
                            // sees the filled tables.
                            initialized = true;
                        }
                    }
                }

                // Every call, including the first, patches this instance's offset-0 pointer to one
                // of the two clones; the instance's own original pointer is not saved here.
                if (destructorOnly)
                    ((global::System.IntPtr*)(instance + 0))[0] = (global::System.IntPtr)ManagedVTablesDtorOnly[0];
                else
                    ((global::System.IntPtr*)(instance + 0))[0] = (global::System.IntPtr)ManagedVTables[0];
                return VTables;
            }
        }
    }

    public unsafe partial class CompoundType : IDisposable
    {
        /// <summary>
        /// Managed code sees this 80-byte block only as raw bytes; it has no field accessors.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 80)]
        internal struct __Internal
        {
            internal fixed byte pairs[80];

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN13compound_typeC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
        }

        public unsafe partial class FieldPair : IDisposable
        {
            /// <summary>
            /// On a 64-bit process, name takes 8 bytes and type 4, and Size = 16 adds 4 bytes of
            /// padding after type.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 16)]
            internal struct __Internal
            {
                internal global::System.IntPtr name;

                internal uint type;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13compound_type10field_pairC2ERKS0_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }

            /// <summary>
            /// True only after the Name setter stored a non-null copy. A copied or borrowed block
            /// starts false, so its existing pointer is never freed by this wrapper.
            /// </summary>
            private bool __name_OwnsNativeMemory;

            protected bool __ownsNativeInstance;

            public global::System.IntPtr __Instance { get; protected set; }

            internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.App.CompoundType.FieldPair>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.App.CompoundType.FieldPair>>();

            internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.App.CompoundType.FieldPair managed)
            {
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.App.CompoundType.FieldPair>(managed);
            }

            internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.App.CompoundType.FieldPair managed)
            {
                managed = default;
                return NativeToManagedMap.TryGetValue(native, out var value) == true && value.TryGetTarget(out managed) == true;
            }

            internal static global::Fentato.App.CompoundType.FieldPair __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                return native == global::System.IntPtr.Zero ? null : new global::Fentato.App.CompoundType.FieldPair((void*) native, skipVTables);
            }

            internal static global::Fentato.App.CompoundType.FieldPair __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if(native == global::System.IntPtr.Zero)
                    return null;
                if(__TryGetNativeToManagedMapping(native, out var managed))
                    return managed;
                var result = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }

            internal static global::Fentato.App.CompoundType.FieldPair __CreateInstance(global::Fentato.App.CompoundType.FieldPair.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.App.CompoundType.FieldPair(native, skipVTables);
            }

            private static void* __CopyValue(global::Fentato.App.CompoundType.FieldPair.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(16);
                *(global::Fentato.App.CompoundType.FieldPair.__Internal*) ret = native;
                return ret.ToPointer();
            }

            private FieldPair(global::Fentato.App.CompoundType.FieldPair.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// A FieldPair has no table pointer, so skipVTables has no effect. The wrapper is
            /// borrowed and not recorded.
            /// </summary>
            protected FieldPair(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            /// <summary>
            /// Allocates an owned 16-byte block and records it; no native constructor runs and no
            /// field is written here.
            /// </summary>
            public FieldPair()
            {
                __Instance = Marshal.AllocHGlobal(16);
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// The byte copy makes both blocks share the source's name pointer.
            /// </summary>
            public FieldPair(global::Fentato.App.CompoundType.FieldPair _0)
            {
                __Instance = Marshal.AllocHGlobal(16);
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *((__Internal*) __Instance) = *((__Internal*) _0.__Instance);
                // If the source owns its string, assigning Name allocates a separate copy for this
                // block. The setter frees nothing first, because this new wrapper's flag is still
                // false. A borrowed string stays shared and neither wrapper frees it.
                if (_0.__name_OwnsNativeMemory)
                    Name = _0.Name;
            }

            ~FieldPair()
            {
                Dispose(disposing: false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(disposing: true, __ownsNativeInstance);
                global::System.GC.SuppressFinalize(this);
            }

            /// <summary>
            /// The native string is read as UTF-8. Setting it stores a copy this wrapper owns and frees;
            /// null stores a null pointer.
            /// </summary>
            public string Name
            {
                get
                {
                    return CppSharp.Runtime.MarshalUtil.GetString(global::System.Text.Encoding.UTF8, ((global::Fentato.App.CompoundType.FieldPair.__Internal*) __Instance)->name);
                }

                set
                {
                    // The previous copy is freed only if this wrapper made it; a borrowed pointer
                    // is simply overwritten.
                    if (__name_OwnsNativeMemory)
                        Marshal.FreeHGlobal(((global::Fentato.App.CompoundType.FieldPair.__Internal*) __Instance)->name);
                    __name_OwnsNativeMemory = value != null;
                    if (value == null)
                    {
                        ((global::Fentato.App.CompoundType.FieldPair.__Internal*) __Instance)->name = global::System.IntPtr.Zero;
                        return;
                    }
                    // For example, "é" encodes to 2 UTF-8 bytes, so 3 bytes are allocated and the
                    // terminating zero goes at offset 2.
                    var __bytes = global::System.Text.Encoding.UTF8.GetBytes(value);
                    var __native = Marshal.AllocHGlobal(__bytes.Length + 1);
                    Marshal.Copy(__bytes, 0, __native, __bytes.Length);
                    Marshal.WriteByte(__native, __bytes.Length, 0);
                    ((global::Fentato.App.CompoundType.FieldPair.__Internal*) __Instance)->name = __native;
                }
            }

            /// <summary>
            /// Frees the strings this wrapper copied in, then its own block; borrowed memory is left alone.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                // The string is freed before the block, because its pointer is read from inside
                // the block.
                if (__Instance == global::System.IntPtr.Zero)
                    return;
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__name_OwnsNativeMemory)
                    Marshal.FreeHGlobal(((global::Fentato.App.CompoundType.FieldPair.__Internal*) __Instance)->name);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = global::System.IntPtr.Zero;
            }
        }

        /// <summary>
        /// CompoundType follows the same ownership and map rules as FieldPair, but with an 80-byte
        /// block and no string fields.
        /// </summary>
        protected bool __ownsNativeInstance;

        public global::System.IntPtr __Instance { get; protected set; }

        internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.App.CompoundType>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.App.CompoundType>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.App.CompoundType managed)
        {
            NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.App.CompoundType>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.App.CompoundType managed)
        {
            managed = default;
            return NativeToManagedMap.TryGetValue(native, out var value) == true && value.TryGetTarget(out managed) == true;
        }

        internal static global::Fentato.App.CompoundType __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return native == global::System.IntPtr.Zero ? null : new global::Fentato.App.CompoundType((void*) native, skipVTables);
        }

        internal static global::Fentato.App.CompoundType __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if(native == global::System.IntPtr.Zero)
                return null;
            if(__TryGetNativeToManagedMapping(native, out var managed))
                return managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        internal static global::Fentato.App.CompoundType __CreateInstance(global::Fentato.App.CompoundType.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.App.CompoundType(native, skipVTables);
        }

        private static void* __CopyValue(global::Fentato.App.CompoundType.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(80);
            *(global::Fentato.App.CompoundType.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private CompoundType(global::Fentato.App.CompoundType.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected CompoundType(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        /// <summary>
        /// Allocates an owned 80-byte block and records it; the bytes are not written here.
        /// </summary>
        public CompoundType()
        {
            __Instance = Marshal.AllocHGlobal(80);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Copies all 80 bytes as they are. Since no ownership flags are tracked, any pointers
        /// inside those bytes end up shared with the source.
        /// </summary>
        public CompoundType(global::Fentato.App.CompoundType _0)
        {
            __Instance = Marshal.AllocHGlobal(80);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            *((__Internal*) __Instance) = *((__Internal*) _0.__Instance);
        }

        ~CompoundType()
        {
            Dispose(disposing: false, __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, __ownsNativeInstance);
            global::System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// No native destructor is called even when callNativeDtor is true; Dispose only removes
        /// the mapping and frees an owned block.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<CompoundType> __dummy;
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }
    }

    public unsafe partial class PropertyInfo : IDisposable
    {
        /// <summary>
        /// On a 64-bit process the offsets run: name 0, commands 8, specifiers 48, usage 88,
        /// extra_data 96, types 100, ctypesPadding 140, ctypes 144, _reserved 384, ending at 424.
        /// The padding moves ctypes from 140 to 144.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 424)]
        internal struct __Internal
        {
            internal global::System.IntPtr name;

            internal fixed uint commands[10];

            internal fixed uint specifiers[10];

            internal global::System.IntPtr usage;

            internal uint extra_data;

            internal fixed uint types[10];

            internal fixed byte ctypesPadding[4];

            internal fixed byte ctypes[240];

            internal fixed uint _reserved[10];

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN13property_infoC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
        }

        /// <summary>
        /// Each string field has its own ownership flag, so Name and Usage can be owned or borrowed
        /// independently.
        /// </summary>
        private bool __name_OwnsNativeMemory;

        private bool __usage_OwnsNativeMemory;

        protected bool __ownsNativeInstance;

        public global::System.IntPtr __Instance { get; protected set; }

        internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.App.PropertyInfo>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.App.PropertyInfo>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.App.PropertyInfo managed)
        {
            NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.App.PropertyInfo>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.App.PropertyInfo managed)
        {
            managed = default;
            return NativeToManagedMap.TryGetValue(native, out var value) == true && value.TryGetTarget(out managed) == true;
        }

        internal static global::Fentato.App.PropertyInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return native == global::System.IntPtr.Zero ? null : new global::Fentato.App.PropertyInfo((void*) native, skipVTables);
        }

        internal static global::Fentato.App.PropertyInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if(native == global::System.IntPtr.Zero)
                return null;
            if(__TryGetNativeToManagedMapping(native, out var managed))
                return managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        internal static global::Fentato.App.PropertyInfo __CreateInstance(global::Fentato.App.PropertyInfo.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.App.PropertyInfo(native, skipVTables);
        }

        private static void* __CopyValue(global::Fentato.App.PropertyInfo.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(424);
            *(global::Fentato.App.PropertyInfo.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private PropertyInfo(global::Fentato.App.PropertyInfo.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected PropertyInfo(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        /// <summary>
        /// Allocates an owned 424-byte block and records it; no field is written, and both string
        /// flags start false.
        /// </summary>
        public PropertyInfo()
        {
            __Instance = Marshal.AllocHGlobal(424);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// After the byte copy, each string the source owns is copied again through its setter, so
        /// each wrapper frees only its own copy; borrowed strings stay shared.
        /// </summary>
        public PropertyInfo(global::Fentato.App.PropertyInfo _0)
        {
            __Instance = Marshal.AllocHGlobal(424);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            *((__Internal*) __Instance) = *((__Internal*) _0.__Instance);
            if (_0.__name_OwnsNativeMemory)
                Name = _0.Name;
            if (_0.__usage_OwnsNativeMemory)
                Usage = _0.Usage;
        }

        ~PropertyInfo()
        {
            Dispose(disposing: false, __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, __ownsNativeInstance);
            global::System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The native string is read as UTF-8. Setting it stores a copy this wrapper owns and frees;
        /// null stores a null pointer.
        /// </summary>
        public string Name
        {
            get
            {
                return CppSharp.Runtime.MarshalUtil.GetString(global::System.Text.Encoding.UTF8, ((global::Fentato.App.PropertyInfo.__Internal*) __Instance)->name);
            }

            set
            {
                // The previous copy is freed only if this wrapper made it; a borrowed pointer is
                // simply overwritten.
                if (__name_OwnsNativeMemory)
                    Marshal.FreeHGlobal(((global::Fentato.App.PropertyInfo.__Internal*) __Instance)->name);
                __name_OwnsNativeMemory = value != null;
                if (value == null)
                {
                    ((global::Fentato.App.PropertyInfo.__Internal*) __Instance)->name = global::System.IntPtr.Zero;
                    return;
                }
                var __bytes = global::System.Text.Encoding.UTF8.GetBytes(value);
                var __native = Marshal.AllocHGlobal(__bytes.Length + 1);
                Marshal.Copy(__bytes, 0, __native, __bytes.Length);
                Marshal.WriteByte(__native, __bytes.Length, 0);
                ((global::Fentato.App.PropertyInfo.__Internal*) __Instance)->name = __native;
            }
        }

        /// <summary>
        /// The native string is read as UTF-8. Setting it stores a copy this wrapper owns and frees;
        /// null stores a null pointer.
        /// </summary>
        public string Usage
        {
            get
            {
                return CppSharp.Runtime.MarshalUtil.GetString(global::System.Text.Encoding.UTF8, ((global::Fentato.App.PropertyInfo.__Internal*) __Instance)->usage);
            }

            set
            {
                // Works the same way as the Name setter, using the usage pointer and its own flag.
                if (__usage_OwnsNativeMemory)
                    Marshal.FreeHGlobal(((global::Fentato.App.PropertyInfo.__Internal*) __Instance)->usage);
                __usage_OwnsNativeMemory = value != null;
                if (value == null)
                {
                    ((global::Fentato.App.PropertyInfo.__Internal*) __Instance)->usage = global::System.IntPtr.Zero;
                    return;
                }
                var __bytes = global::System.Text.Encoding.UTF8.GetBytes(value);
                var __native = Marshal.AllocHGlobal(__bytes.Length + 1);
                Marshal.Copy(__bytes, 0, __native, __bytes.Length);
                Marshal.WriteByte(__native, __bytes.Length, 0);
                ((global::Fentato.App.PropertyInfo.__Internal*) __Instance)->usage = __native;
            }
        }

        /// <summary>
        /// Frees the strings this wrapper copied in, then its own block; borrowed memory is left alone.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == global::System.IntPtr.Zero)
                return;
            // Both owned strings are freed before the block, since their pointers are read from
            // inside it.
            NativeToManagedMap.TryRemove(__Instance, out _);
            if (__name_OwnsNativeMemory)
                Marshal.FreeHGlobal(((global::Fentato.App.PropertyInfo.__Internal*) __Instance)->name);
            if (__usage_OwnsNativeMemory)
                Marshal.FreeHGlobal(((global::Fentato.App.PropertyInfo.__Internal*) __Instance)->usage);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = global::System.IntPtr.Zero;
        }
    }
}
