/*
 * Wraps a native looper object from the "be" library so managed code can construct one, post and
 * dispatch messages, manage its handlers and common filters, and query its lock and thread state.
 * Each public method turns managed wrappers into raw pointers, with IntPtr.Zero for null. It then
 * calls either a P/Invoke entry in the nested __Internal struct or a slot of the object's virtual
 * table, and maps any returned pointer back to a managed wrapper through the native-to-managed map
 * kept by BArchivable. VTableLoader makes the virtual methods overridable from C#: it copies the
 * native virtual table once, patches chosen slots with function pointers to static hook methods,
 * and writes that copy into each instance. Each hook looks up the managed object for the native
 * pointer and calls its virtual method. Constructors record the mapping before the native
 * constructor runs and install tables after it; Dispose removes the mapping, restores the captured
 * table pointer and frees memory the wrapper owns.
 */
namespace Fentato.App
{
    using CppSharp.Runtime;
    using Fentato.Support;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Security;

    public unsafe partial class BLooper : BHandler, IDisposable
    {
        [StructLayout(LayoutKind.Sequential, Size = 240)]
        public partial struct __Internal
        {
            /// <summary>
            /// Field order and field types follow the native object's memory layout, and Size = 240
            /// fixes the total so that an allocation of sizeof(__Internal) covers the whole object;
            /// retyping or reordering any field would shift every later offset read or written by
            /// native code.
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
            /// Held inline as a 12-byte block of type hh rather than as a pointer, so it takes 12
            /// bytes of this layout.
            /// </summary>
            internal BLooper.__Internal.hh _reserved1;

            internal global::System.IntPtr fDirectTarget;

            internal global::System.IntPtr fLastMessage;

            internal int fMsgPort;

            internal int fAtomicCount;

            internal int fLockSem;

            internal int fOwnerCount;

            internal int fOwner;

            internal int fThread;

            internal ulong fCachedStack;

            internal int fInitPriority;

            internal global::System.IntPtr fPreferred;

            /// <summary>
            /// Embedded by value, not as a pointer, so the size of BList.__Internal counts toward
            /// the offsets of every field after it.
            /// </summary>
            internal global::Fentato.Support.BList.__Internal fHandlers;

            internal global::System.IntPtr fCommonFilters;

            internal byte fTerminating;

            internal byte fRunCalled;

            internal byte fOwnsPort;

            /// <summary>
            /// Held inline as a 44-byte block of type hi, placed at the end of the layout.
            /// </summary>
            internal BLooper.__Internal.hi _reserved2;

            [StructLayout(LayoutKind.Sequential, Size = 12)]
            [global::System.Runtime.CompilerServices.UnsafeValueType]
            public partial struct hh
            {
                /// <summary>
                /// Only the first uint is named; the remaining bytes of the declared 12 exist only
                /// as size and are not reachable through a named field.
                /// </summary>
                public uint FixedElementField;
            }

            [StructLayout(LayoutKind.Sequential, Size = 44)]
            [global::System.Runtime.CompilerServices.UnsafeValueType]
            public partial struct hi
            {
                /// <summary>
                /// As in hh, only the first uint is named, and the declared Size = 44 reserves the
                /// rest of the block.
                /// </summary>
                public uint FixedElementField;
            }

            /// <summary>
            /// Runs the native constructor in place at __instance, which the caller must already
            /// have allocated at full size. The name is converted to UTF-8 by CppSharp's custom
            /// marshaller before the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooperC2EPKcii")]
            internal static extern void ctor(
                global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")]string name,
                int priority, int portCapacity);

            /// <summary>
            /// Constructor overload that builds the looper from an archive message pointer; the
            /// wrapper passes IntPtr.Zero when the managed BMessage is null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooperC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);

            /// <summary>
            /// Static entry with no instance argument; it returns a raw pointer that the managed
            /// Instantiate maps to a BArchivable wrapper.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr data);

            /// <summary>
            /// The four PostMessage entries share one name and are told apart by their native
            /// symbols; C# overload resolution picks one by argument types, and each returns the
            /// native int status unchanged.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper11PostMessageEj")]
            internal static extern int PostMessage(global::System.IntPtr __instance, uint command);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper11PostMessageEP8BMessage")]
            internal static extern int PostMessage(global::System.IntPtr __instance, global::System.IntPtr message);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper11PostMessageEjP8BHandlerS1_")]
            internal static extern int PostMessage(global::System.IntPtr __instance, uint command, global::System.IntPtr handler, global::System.IntPtr replyTo);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper11PostMessageEP8BMessageP8BHandlerS3_")]
            internal static extern int PostMessage(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr handler, global::System.IntPtr replyTo);

            /// <summary>
            /// Returns a raw message pointer; the wrapper turns a zero pointer into null and any
            /// other into a cached BMessage wrapper.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper14CurrentMessageEv")]
            internal static extern global::System.IntPtr CurrentMessage(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper20DetachCurrentMessageEv")]
            internal static extern global::System.IntPtr DetachCurrentMessage(global::System.IntPtr __instance);

            /// <summary>
            /// The last parameter is a pointer through which native code can write a bool, so any
            /// caller must pass the address of a live local.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper23DispatchExternalMessageEP8BMessageP8BHandlerRb")]
            internal static extern void DispatchExternalMessage(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr handler, bool* _detached);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper12MessageQueueEv")]
            internal static extern global::System.IntPtr MessageQueue(global::System.IntPtr __instance);

            /// <summary>
            /// MarshalAs I1 reads the native return as a single byte; without it, the default bool
            /// marshaling would read four bytes and could report garbage in the upper bytes as
            /// true.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper16IsMessageWaitingEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsMessageWaiting(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper10AddHandlerEP8BHandler")]
            internal static extern void AddHandler(global::System.IntPtr __instance, global::System.IntPtr handler);

            /// <summary>
            /// Returns the native bool as one byte, marshalled the same way as IsMessageWaiting.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper13RemoveHandlerEP8BHandler")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool RemoveHandler(global::System.IntPtr __instance, global::System.IntPtr handler);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper13CountHandlersEv")]
            internal static extern int CountHandlers(global::System.IntPtr __instance);

            /// <summary>
            /// The index is passed as is; no range check happens on the managed side.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper9HandlerAtEi")]
            internal static extern global::System.IntPtr HandlerAt(global::System.IntPtr __instance, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper7IndexOfEP8BHandler")]
            internal static extern int IndexOf(global::System.IntPtr __instance, global::System.IntPtr handler);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper16PreferredHandlerEv")]
            internal static extern global::System.IntPtr PreferredHandler(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper19SetPreferredHandlerEP8BHandler")]
            internal static extern void SetPreferredHandler(global::System.IntPtr __instance, global::System.IntPtr handler);

            /// <summary>
            /// Called directly by symbol rather than through the virtual table, so a managed
            /// override cannot intercept it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper4LoopEv")]
            internal static extern void Loop(global::System.IntPtr __instance);

            /// <summary>
            /// Like the other bool entries, the result is read as a single byte.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper4LockEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Lock(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper6UnlockEv")]
            internal static extern void Unlock(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper8IsLockedEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsLocked(global::System.IntPtr __instance);

            /// <summary>
            /// The timeout is passed as a 64-bit long and the native int status comes back
            /// unchanged.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper15LockWithTimeoutEl")]
            internal static extern int LockWithTimeout(global::System.IntPtr __instance, long timeout);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper6ThreadEv")]
            internal static extern int Thread(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper4TeamEv")]
            internal static extern int Team(global::System.IntPtr __instance);

            /// <summary>
            /// Static entry keyed only by a thread id; the returned pointer may be zero, which the
            /// wrapper turns into null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper15LooperForThreadEi")]
            internal static extern global::System.IntPtr LooperForThread(int thread);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper13LockingThreadEv")]
            internal static extern int LockingThread(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper10CountLocksEv")]
            internal static extern int CountLocks(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper17CountLockRequestsEv")]
            internal static extern int CountLockRequests(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper3SemEv")]
            internal static extern int Sem(global::System.IntPtr __instance);

            /// <summary>
            /// Returns a pointer to a native list that the wrapper maps to a cached BList.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZNK7BLooper16CommonFilterListEv")]
            internal static extern global::System.IntPtr CommonFilterList(
                global::System.IntPtr __instance);

            /// <summary>
            /// Takes one 64-bit argument whose managed default is set on the protected wrapper.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                 EntryPoint="_ZN7BLooper15MessageFromPortEl")]
            internal static extern global::System.IntPtr MessageFromPort(
                global::System.IntPtr __instance, long _0);
        }

        /// <summary>
        /// These static delegate fields keep the hook delegates reachable for the whole process;
        /// the function pointers taken from them in VTableLoader stay valid only while the
        /// delegates are not collected.
        /// </summary>
        private static Delegates.Action___IntPtr _dtorDelegateInstance;
        private static Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;
        private static Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;
        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;
        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;
        private static Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;
        private static Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;
        private static Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;
        private static Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;
        private static Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;
        private static Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;
        private static Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;
        private static Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;
        private static Delegates.Action___IntPtr___IntPtr___IntPtr _DispatchMessageDelegateInstance;
        private static Delegates.Func_int___IntPtr _RunDelegateInstance;
        private static Delegates.Action___IntPtr _QuitDelegateInstance;
        private static Delegates.Func_bool___IntPtr _QuitRequestedDelegateInstance;
        private static Delegates.Action___IntPtr___IntPtr _AddCommonFilterDelegateInstance;
        private static Delegates.Func_bool___IntPtr___IntPtr _RemoveCommonFilterDelegateInstance;
        private static Delegates.Action___IntPtr___IntPtr _SetCommonFilterListDelegateInstance;

        /// <summary>
        /// Always builds a new wrapper without recording it in the map; unless skipVTables is true,
        /// the protected constructor also installs the managed table into the native object.
        /// </summary>
        internal static new BLooper __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BLooper(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns the existing wrapper when the pointer is already mapped. Otherwise it builds one
        /// and records it only when saveInstance is true, so a first call with true followed by a
        /// second call returns the same object.
        /// </summary>
        internal static new BLooper __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;

            // The cast throws InvalidCastException if the pointer is mapped to an object that is
            // not a BLooper.
            if (BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                return (BLooper) managed;

            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                BArchivable.__RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Used by every hook to find the managed target of a native call; it throws if no mapping
        /// exists, so a hook firing for an unmapped pointer fails here.
        /// </summary>
        internal static new BLooper __GetInstance(global::System.IntPtr native)
        {
            if(!BArchivable.__TryGetNativeToManagedMapping(native,  out var managed))
                throw new global::System.Exception("No managed instance was found");

            var result = (BLooper) managed;
            // Only wrappers that own their native memory have their tables set up again;
            // SetupVTables replaces them only while __VTables is still transient.
            if (result.__ownsNativeInstance)
                result.SetupVTables();

            return result;
        }

        /// <summary>
        /// Copies the given value into newly allocated unmanaged memory and wraps that copy, so
        /// later changes do not touch the original struct.
        /// </summary>
        internal static new BLooper __CreateInstance(BLooper.__Internal native, bool skipVTables = false)
        {
            return new BLooper(native, skipVTables);
        }

        /// <summary>
        /// Allocates sizeof(__Internal) bytes and copies the struct into them; the returned memory
        /// belongs to the caller and is freed by Dispose when __ownsNativeInstance is true.
        /// </summary>
        private static void* __CopyValue(BLooper.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(BLooper.__Internal));
            *(BLooper.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Marks the copy as owned and records it in the map, so __GetInstance can find this
        /// wrapper from the copied pointer.
        /// </summary>
        private BLooper(BLooper.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// The null path returns early without touching tables; the public constructors rely on
        /// this, then allocate and construct the native object themselves.
        /// </summary>
        protected BLooper(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// The defaults 10 and 200 are passed straight to the native constructor; every
        /// construction allocates its own native memory, which this wrapper owns.
        /// </summary>
        public BLooper(global::System.String name = null, int priority = 10, int portCapacity = 200)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BLooper.__Internal));
            __ownsNativeInstance = true;
            // The mapping is recorded before the native constructor runs, so any lookup by pointer
            // made after this line finds this wrapper.
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance), name, priority, portCapacity);
            // Installs the destructor-only table, where just slot 1 is patched, when the runtime
            // type is exactly BLooper, since no managed override exists to reach. A subclass gets
            // the fully patched table so its overrides are called from native code.
            SetupVTables(GetType().FullName == "Fentato.App.BLooper");
        }

        public BLooper(BMessage data)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BLooper.__Internal));
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // A null message is passed as IntPtr.Zero rather than dereferenced.
            var __arg0 = ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance;
            __Internal.ctor((__Instance), __arg0);
            SetupVTables(GetType().FullName == "Fentato.App.BLooper");
        }

        /// <summary>
        /// The finalizer runs the native destructor only for wrappers that own their native memory;
        /// borrowed objects are only unmapped.
        /// </summary>
        ~BLooper()
        {
            Dispose(false, this.__ownsNativeInstance);
        }

        /// <summary>
        /// Order matters: the map entry goes first, the captured table pointer is written back,
        /// then the native destructor in slot 0 runs, and only owned memory is freed.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            // A zero __Instance means the wrapper is already disposed, so repeated calls return
            // here.
            if (__Instance == IntPtr.Zero)
                return;
            BArchivable.NativeToManagedMap.TryRemove(__Instance, out var _);
            var vTables = __VTables;
            ((IntPtr*) __Instance)[0] = vTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Zeroing the pointer marks the wrapper as disposed for the guard above.
            __Instance = IntPtr.Zero;
        }

        public override int Archive(BMessage data, bool deep = true)
        {
            return base.Archive(data, deep);
        }
        /// <summary>
        /// Returns the native int status unchanged; no exception is raised on failure.
        /// </summary>
        public int PostMessage(uint command)
        {
            var __ret = __Internal.PostMessage(__Instance, command);
            return __ret;
        }

        public int PostMessage(BMessage message)
        {
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __ret = __Internal.PostMessage(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// A null handler or replyTo is passed as IntPtr.Zero.
        /// </summary>
        public int PostMessage(uint command, BHandler handler, BHandler replyTo = null)
        {
            var __arg1 = ReferenceEquals(handler, null) ? global::System.IntPtr.Zero : handler.__Instance;
            var __arg2 = ReferenceEquals(replyTo, null) ? global::System.IntPtr.Zero : replyTo.__Instance;
            var __ret = __Internal.PostMessage(__Instance, command, __arg1, __arg2);
            return __ret;
        }

        /// <summary>
        /// Each of the three wrappers may be null and becomes IntPtr.Zero.
        /// </summary>
        public int PostMessage(BMessage message, BHandler handler, BHandler replyTo = null)
        {
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __arg1 = ReferenceEquals(handler, null) ? global::System.IntPtr.Zero : handler.__Instance;
            var __arg2 = ReferenceEquals(replyTo, null) ? global::System.IntPtr.Zero : replyTo.__Instance;
            var __ret = __Internal.PostMessage(__Instance, __arg0, __arg1, __arg2);
            return __ret;
        }

        /// <summary>
        /// Calls slot 18 of table 0 through __VTables. VTableLoader fills that slot in the patched
        /// copy with the DispatchMessage hook, and the hook calls this method again, so the call
        /// must resolve through the table captured before patching to reach native code.
        /// </summary>
        public virtual void DispatchMessage(BMessage message, BHandler handler)
        {
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __arg1 = ReferenceEquals(handler, null) ? global::System.IntPtr.Zero : handler.__Instance;
            __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr___IntPtr>(0, 18)(__Instance, __arg0, __arg1);
        }

        public override void MessageReceived(BMessage message)
        {
            base.MessageReceived(message);
        }

        /// <summary>
        /// saveInstance is true, so repeated calls for the same native message return the same
        /// recorded wrapper.
        /// </summary>
        public BMessage CurrentMessage()
        {
            var __ret = __Internal.CurrentMessage(__Instance);
            var __result0 = BMessage.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Maps the returned pointer the same way as CurrentMessage, recording the wrapper in the
        /// map.
        /// </summary>
        public BMessage DetachCurrentMessage()
        {
            var __ret = __Internal.DetachCurrentMessage(__Instance);
            var __result0 = BMessage.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// The returned queue wrapper is recorded in the map, so later calls reuse it.
        /// </summary>
        public BMessageQueue MessageQueue()
        {
            var __ret = __Internal.MessageQueue(__Instance);
            var __result0 = BMessageQueue.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        public bool IsMessageWaiting()
        {
            var __ret = __Internal.IsMessageWaiting(__Instance);
            return __ret;
        }

        /// <summary>
        /// A null handler is passed as IntPtr.Zero to the native call.
        /// </summary>
        public void AddHandler(BHandler handler)
        {
            var __arg0 = ReferenceEquals(handler, null) ? global::System.IntPtr.Zero : handler.__Instance;
            __Internal.AddHandler(__Instance, __arg0);
        }

        public bool RemoveHandler(BHandler handler)
        {
            var __arg0 = ReferenceEquals(handler, null) ? global::System.IntPtr.Zero : handler.__Instance;
            var __ret = __Internal.RemoveHandler(__Instance, __arg0);
            return __ret;
        }

        public int CountHandlers()
        {
            var __ret = __Internal.CountHandlers(__Instance);
            return __ret;
        }

        /// <summary>
        /// An out-of-range index is not checked here; a zero pointer from native code comes back as
        /// null.
        /// </summary>
        public BHandler HandlerAt(int index)
        {
            var __ret = __Internal.HandlerAt(__Instance, index);
            var __result0 = BHandler.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        public int IndexOf(BHandler handler)
        {
            var __arg0 = ReferenceEquals(handler, null) ? global::System.IntPtr.Zero : handler.__Instance;
            var __ret = __Internal.IndexOf(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// The returned handler is recorded in the map; a zero pointer comes back as null.
        /// </summary>
        public BHandler PreferredHandler()
        {
            var __ret = __Internal.PreferredHandler(__Instance);
            var __result0 =  BHandler.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        public void SetPreferredHandler(BHandler handler)
        {
            var __arg0 = ReferenceEquals(handler, null) ? global::System.IntPtr.Zero : handler.__Instance;
            __Internal.SetPreferredHandler(__Instance, __arg0);
        }

        /// <summary>
        /// Calls slot 19 of table 0, the slot VTableLoader patches with the Run hook.
        /// </summary>
        public virtual int Run()
        {
            var __ret = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr>(0, 19)(__Instance);
            return __ret;
        }

        public void Loop()
        {
            __Internal.Loop(__Instance);
        }

        /// <summary>
        /// Calls slot 20, the slot patched with the Quit hook.
        /// </summary>
        public virtual void Quit()
        {
            __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 20)(__Instance);
        }

        /// <summary>
        /// Calls slot 21 and returns the native bool.
        /// </summary>
        public virtual bool QuitRequested()
        {
            var __ret = __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr>(0, 21)(__Instance);
            return __ret;
        }

        /// <summary>
        /// Each lock query below calls the native entry directly and returns its result unchanged.
        /// </summary>
        public bool Lock()
        {
            var __ret = __Internal.Lock(__Instance);
            return __ret;
        }

        public void Unlock()
        {
            __Internal.Unlock(__Instance);
        }

        public bool IsLocked()
        {
            var __ret = __Internal.IsLocked(__Instance);
            return __ret;
        }

        /// <summary>
        /// Returns the native int status rather than a bool, so callers must check the code.
        /// </summary>
        public int LockWithTimeout(long timeout)
        {
            var __ret = __Internal.LockWithTimeout(__Instance, timeout);
            return __ret;
        }

        /// <summary>
        /// Thread and Team return native integer ids unchanged.
        /// </summary>
        public int Thread()
        {
            var __ret = __Internal.Thread(__Instance);
            return __ret;
        }

        public int Team()
        {
            var __ret = __Internal.Team(__Instance);
            return __ret;
        }
        public int LockingThread()
        {
            var __ret = __Internal.LockingThread(__Instance);
            return __ret;
        }

        public int CountLocks()
        {
            var __ret = __Internal.CountLocks(__Instance);
            return __ret;
        }

        public int CountLockRequests()
        {
            var __ret = __Internal.CountLockRequests(__Instance);
            return __ret;
        }

        public int Sem()
        {
            var __ret = __Internal.Sem(__Instance);
            return __ret;
        }

        /// <summary>
        /// The custom UTF-8 marshaller attribute on property matches the native string parameter;
        /// the body only defers to BHandler.
        /// </summary>
        public override BHandler ResolveSpecifier(BMessage message, int index, BMessage specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property)
        {
            return base.ResolveSpecifier(message, index, specifier, what, property);
        }

        public override int GetSupportedSuites(BMessage data)
        {
            return base.GetSupportedSuites(data);
        }

        /// <summary>
        /// Calls slot 22, the slot patched with the AddCommonFilter hook; a null filter becomes
        /// IntPtr.Zero.
        /// </summary>
        public virtual void AddCommonFilter(BMessageFilter filter)
        {
            var __arg0 = ReferenceEquals(filter, null) ? global::System.IntPtr.Zero : filter.__Instance;
            __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 22)(__Instance, __arg0);
        }

        /// <summary>
        /// Calls slot 23 and returns the native bool.
        /// </summary>
        public virtual bool RemoveCommonFilter(BMessageFilter filter)
        {
            var __arg0 = ReferenceEquals(filter, null) ? global::System.IntPtr.Zero : filter.__Instance;
            var __ret = __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr___IntPtr>(0, 23)(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// Calls slot 24; a null list is passed as IntPtr.Zero.
        /// </summary>
        public virtual void SetCommonFilterList(BList filters)
        {
            var __arg0 = ReferenceEquals(filters, null) ? global::System.IntPtr.Zero : filters.__Instance;
            __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 24)(__Instance, __arg0);
        }

        /// <summary>
        /// Maps the returned native list to a BList wrapper and records it in the map.
        /// </summary>
        public BList CommonFilterList()
        {
            var __ret = __Internal.CommonFilterList(__Instance);
            var __result0 = global::Fentato.Support.BList.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Passes the raw arg pointer through to BHandler unchanged.
        /// </summary>
        public override int Perform(uint d, IntPtr arg)
        {
            return base.Perform(d, arg);
        }
        /// <summary>
        /// The default argument is long.MaxValue, the largest long; the result is mapped to a
        /// recorded BMessage wrapper.
        /// </summary>
        protected BMessage MessageFromPort(long _0 = 9223372036854775807)
        {
            var __ret = __Internal.MessageFromPort(__Instance, _0);
            var __result0 = BMessage.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Each implicit conversion from a string constructs a new native looper with defaults 10
        /// and 200, so an assignment like BLooper x = "name" allocates native memory owned by the
        /// new wrapper.
        /// </summary>
        public static implicit operator BLooper(global::System.String name)
        {
            return new BLooper((global::System.String) name, (int) 10, (int) 200);
        }
        /// <summary>
        /// Converting a BMessage likewise constructs a new native looper from that message.
        /// </summary>
        public static implicit operator BLooper(BMessage data)
        {
            return new BLooper(data);
        }

        /// <summary>
        /// The static result is typed BArchivable and recorded in the map, so callers must cast it
        /// to a concrete type.
        /// </summary>
        public static BArchivable Instantiate(BMessage data)
        {
            var __ret = __Internal.Instantiate(ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance);
            var __result0 = BArchivable.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Uses BLooper's own lookup, so a pointer already mapped to a different type makes the
        /// cast throw; an unknown pointer is wrapped and recorded.
        /// </summary>
        public static BLooper LooperForThread(int thread)
        {
            var __ret = __Internal.LooperForThread(thread);
            var __result0 = __GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// Native code reaches this hook through slot 1 of either managed table; Dispose(true,
        /// true) then restores the captured table and runs slot 0.
        /// </summary>
        private static void _dtorDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Dispose(true, true);
        }

        /// <summary>
        /// The message is wrapped with saveInstance false and skipVTables true, so the temporary
        /// wrapper is not recorded and does not rewrite the message's own table.
        /// </summary>
        private static int _ArchiveDelegateHook(IntPtr __instance, IntPtr data, bool deep)
        {
            var __target = __GetInstance(__instance);
            var __result0 = BMessage.__GetOrCreateInstance(data, false, true);
            var __ret = __target.Archive(__result0, deep);
            return __ret;
        }

        /// <summary>
        /// The raw arg pointer is forwarded untouched to the managed override.
        /// </summary>
        private static int _PerformDelegateHook(IntPtr __instance, uint d, IntPtr arg)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.Perform(d, arg);
            return __ret;
        }

        private static int _AllUnarchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __result0 = BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllUnarchived(__result0);
            return __ret;
        }

        private static int _AllArchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __result0 = BMessage.__GetOrCreateInstance(archive, false, true);
            var __ret = __target.AllArchived(__result0);
            return __ret;
        }

        /// <summary>
        /// Native message delivery lands here and dispatches to the managed MessageReceived
        /// override through a temporary wrapper.
        /// </summary>
        private static void _MessageReceivedDelegateHook(IntPtr __instance, IntPtr message)
        {
            var __target = __GetInstance(__instance);
            var __result0 = BMessage.__GetOrCreateInstance(message, false, true);
            __target.MessageReceived(__result0);
        }

        private static void _SetNextHandlerDelegateHook(IntPtr __instance, IntPtr handler)
        {
            var __target = __GetInstance(__instance);
            var __result0 = BHandler.__GetOrCreateInstance(handler, false, true);
            __target.SetNextHandler(__result0);
        }

        private static void _AddFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __result0 = BMessageFilter.__GetOrCreateInstance(filter, false, true);
            __target.AddFilter(__result0);
        }

        private static bool _RemoveFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __result0 = BMessageFilter.__GetOrCreateInstance(filter, false, true);
            var __ret = __target.RemoveFilter(__result0);
            return __ret;
        }

        private static void _SetFilterListDelegateHook(IntPtr __instance, IntPtr filters)
        {
            var __target = __GetInstance(__instance);
            var __result0 = global::Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
            __target.SetFilterList(__result0);
        }

        /// <summary>
        /// Both messages are wrapped temporarily; the returned handler becomes its native pointer,
        /// or IntPtr.Zero when the override returns null.
        /// </summary>
        private static IntPtr _ResolveSpecifierDelegateHook(IntPtr __instance, IntPtr message, int index, IntPtr specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property)
        {
            var __target = __GetInstance(__instance);
            var __result0 = BMessage.__GetOrCreateInstance(message, false, true);
            var __result2 = BMessage.__GetOrCreateInstance(specifier, false, true);
            var __ret = __target.ResolveSpecifier(__result0, index, __result2, what, property);
            return ReferenceEquals(__ret, null) ? global::System.IntPtr.Zero : __ret.__Instance;
        }

        private static int _GetSupportedSuitesDelegateHook(IntPtr __instance, IntPtr data)
        {
            var __target = __GetInstance(__instance);
            var __result0 = BMessage.__GetOrCreateInstance(data, false, true);
            var __ret = __target.GetSupportedSuites(__result0);
            return __ret;
        }

        /// <summary>
        /// The what code passes through as a uint; only the notice pointer gets wrapped.
        /// </summary>
        private static void _SendNoticesDelegateHook(IntPtr __instance, uint what, IntPtr notice)
        {
            var __target = __GetInstance(__instance);
            var __result1 = BMessage.__GetOrCreateInstance(notice, false, true);
            __target.SendNotices(what, __result1);
        }

        /// <summary>
        /// Native dispatch enters here and calls the managed DispatchMessage, whose default body
        /// calls back into native slot 18.
        /// </summary>
        private static void _DispatchMessageDelegateHook(IntPtr __instance, IntPtr message, IntPtr handler)
        {
            var __target = __GetInstance(__instance);
            var __result0 = BMessage.__GetOrCreateInstance(message, false, true);
            var __result1 = BHandler.__GetOrCreateInstance(handler, false, true);
            __target.DispatchMessage(__result0, __result1);
        }

        /// <summary>
        /// Returns the managed Run result to the native caller as an int.
        /// </summary>
        private static int _RunDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.Run();
            return __ret;
        }

        /// <summary>
        /// After Quit, ownership is cleared and Dispose(false, false) removes the mapping and
        /// zeroes __Instance without running the native destructor or freeing memory.
        /// </summary>
        private static void _QuitDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Quit();
            __target.__ownsNativeInstance = false;
            __target.Dispose(false, false);
        }

        /// <summary>
        /// Returns the managed QuitRequested result to native code.
        /// </summary>
        private static bool _QuitRequestedDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.QuitRequested();
            return __ret;
        }

        /// <summary>
        /// Wraps the filter temporarily and calls the managed AddCommonFilter.
        /// </summary>
        private static void _AddCommonFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __result0 = BMessageFilter.__GetOrCreateInstance(filter, false, true);
            __target.AddCommonFilter(__result0);
        }

        private static bool _RemoveCommonFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = __GetInstance(__instance);
            var __result0 = BMessageFilter.__GetOrCreateInstance(filter, false, true);
            var __ret = __target.RemoveCommonFilter(__result0);
            return __ret;
        }

        /// <summary>
        /// Wraps the list temporarily and calls the managed SetCommonFilterList.
        /// </summary>
        private static void _SetCommonFilterListDelegateHook(IntPtr __instance, IntPtr filters)
        {
            var __target = __GetInstance(__instance);
            var __result0 = global::Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
            __target.SetCommonFilterList(__result0);
        }

        /// <summary>
        /// Builds the hook thunks once in its static constructor and shares one pair of patched
        /// tables among all instances.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Volatile, so the double-checked lock in SetupVTables does not read a stale false
            /// after another thread finished setup.
            /// </summary>
            private static volatile bool initialized;
            private static readonly IntPtr*[] ManagedVTables;
            private static readonly IntPtr*[] ManagedVTablesDtorOnly;
            private static readonly IntPtr[] Thunks;
            private static VTables VTables;
            /// <summary>
            /// Holds the unmanaged memory of the cloned tables so it stays allocated for the
            /// process.
            /// </summary>
            private static readonly List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;
            static unsafe VTableLoader()
            {
                ManagedVTables = new IntPtr*[1];
                ManagedVTablesDtorOnly = new IntPtr*[1];
                Thunks = new IntPtr[20];
                SafeHandles = new List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                // Adding to a null delegate field just stores the hook, so each field ends up
                // holding exactly one method.
                BLooper._dtorDelegateInstance += _dtorDelegateHook;
                    BLooper._ArchiveDelegateInstance += _ArchiveDelegateHook;
                    BLooper._PerformDelegateInstance += _PerformDelegateHook;
                    BLooper._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                    BLooper._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                    BLooper._MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
                    BLooper._SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
                    BLooper._AddFilterDelegateInstance += _AddFilterDelegateHook;
                    BLooper._RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
                    BLooper._SetFilterListDelegateInstance += _SetFilterListDelegateHook;
                    BLooper._ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
                    BLooper._GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
                    BLooper._SendNoticesDelegateInstance += _SendNoticesDelegateHook;
                    BLooper._DispatchMessageDelegateInstance += _DispatchMessageDelegateHook;
                    BLooper._RunDelegateInstance += _RunDelegateHook;
                    BLooper._QuitDelegateInstance += _QuitDelegateHook;
                    BLooper._QuitRequestedDelegateInstance += _QuitRequestedDelegateHook;
                    BLooper._AddCommonFilterDelegateInstance += _AddCommonFilterDelegateHook;
                    BLooper._RemoveCommonFilterDelegateInstance += _RemoveCommonFilterDelegateHook;
                    BLooper._SetCommonFilterListDelegateInstance += _SetCommonFilterListDelegateHook;

                // The index into Thunks is not the table slot; SetupVTables maps them, for example
                // Thunks[13] to slot 18.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(BLooper._dtorDelegateInstance);
                    Thunks[1] = Marshal.GetFunctionPointerForDelegate(BLooper._ArchiveDelegateInstance);
                    Thunks[2] = Marshal.GetFunctionPointerForDelegate(BLooper._PerformDelegateInstance);
                    Thunks[3] = Marshal.GetFunctionPointerForDelegate(BLooper._AllUnarchivedDelegateInstance);
                    Thunks[4] = Marshal.GetFunctionPointerForDelegate(BLooper._AllArchivedDelegateInstance);
                    Thunks[5] = Marshal.GetFunctionPointerForDelegate(BLooper._MessageReceivedDelegateInstance);
                    Thunks[6] = Marshal.GetFunctionPointerForDelegate(BLooper._SetNextHandlerDelegateInstance);
                    Thunks[7] = Marshal.GetFunctionPointerForDelegate(BLooper._AddFilterDelegateInstance);
                    Thunks[8] = Marshal.GetFunctionPointerForDelegate(BLooper._RemoveFilterDelegateInstance);
                    Thunks[9] = Marshal.GetFunctionPointerForDelegate(BLooper._SetFilterListDelegateInstance);
                    Thunks[10] = Marshal.GetFunctionPointerForDelegate(BLooper._ResolveSpecifierDelegateInstance);
                    Thunks[11] = Marshal.GetFunctionPointerForDelegate(BLooper._GetSupportedSuitesDelegateInstance);
                    Thunks[12] = Marshal.GetFunctionPointerForDelegate(BLooper._SendNoticesDelegateInstance);
                    Thunks[13] = Marshal.GetFunctionPointerForDelegate(BLooper._DispatchMessageDelegateInstance);
                    Thunks[14] = Marshal.GetFunctionPointerForDelegate(BLooper._RunDelegateInstance);
                    Thunks[15] = Marshal.GetFunctionPointerForDelegate(BLooper._QuitDelegateInstance);
                    Thunks[16] = Marshal.GetFunctionPointerForDelegate(BLooper._QuitRequestedDelegateInstance);
                    Thunks[17] = Marshal.GetFunctionPointerForDelegate(BLooper._AddCommonFilterDelegateInstance);
                    Thunks[18] = Marshal.GetFunctionPointerForDelegate(BLooper._RemoveCommonFilterDelegateInstance);
                    Thunks[19] = Marshal.GetFunctionPointerForDelegate(BLooper._SetCommonFilterListDelegateInstance);
            }

            /// <summary>
            /// The first caller's native table becomes the source copy for all later instances;
            /// later calls skip straight to writing the table pointer.
            /// </summary>
            public static unsafe VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    // A second check inside the lock keeps two threads from both building the
                    // tables.
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Captures the instance's current table pointer before it is
                            // overwritten below; Dispose and the virtual wrappers rely on this
                            // captured value.
                            VTables.Tables = new IntPtr[]
                            {
                                *(IntPtr*)(instance + 0)
                            };

                            // One entry, for the single table this class patches.
                            VTables.Methods = new Delegate[1][];

                            // The destructor-only copy patches just slot 1 with the destructor
                            // hook and keeps every other native entry.
                            ManagedVTablesDtorOnly[0] = VTables.CloneTable(SafeHandles, instance, 0, 35, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = VTables.CloneTable(SafeHandles, instance, 0, 35, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            // Slots 6 and 15 to 17 are not assigned here, so they keep the copied
                            // native entries.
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
                            // Sized 35, matching the count passed to CloneTable.
                            VTables.Methods[0] = new Delegate[35];
                            // Set last, so another thread that sees true also sees complete
                            // tables.
                            initialized = true;
                        }
                    }
                }

                // Writes the chosen table into the object's first word, the slot the native object
                // reads its table pointer from.
                if (destructorOnly)
                    *(IntPtr*)(instance + 0) = (IntPtr) ManagedVTablesDtorOnly[0];
                else
                    *(IntPtr*)(instance + 0) = (IntPtr) ManagedVTables[0];

                return VTables;
            }
        }

        /// <summary>
        /// Lazily fills Tables from the object's current table pointer when the cached value is
        /// empty.
        /// </summary>
        internal override VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new IntPtr[] { *(IntPtr*)(__Instance + 0) };
                return __vtables;
            }

            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Only replaces the tables while they are transient, so calling it again after setup
        /// leaves them unchanged.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }
    }
}
