/*
 * Wraps a native BInvoker object from the "be" library in a managed class so managed code can
 * create, call and dispose it through P/Invoke. The nested __Internal struct mirrors the native
 * 64-byte layout and declares the exported entry points; non-virtual methods call these directly,
 * while virtual ones call through function pointers read from the object's vtable. A process-wide
 * map from native address to a weak managed reference lets native callbacks find their wrapper;
 * constructors add to it and Dispose removes from it. VTableLoader builds patched copies of the
 * native vtable whose slots point at static hook methods, and each public constructor asks
 * SetupVTables to install one after the native constructor has run.
 */
namespace Fentato.App
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    public unsafe partial class BInvoker : global::Fentato.App.IBInvoker, global::System.IDisposable
    {
        [StructLayout(LayoutKind.Sequential, Size = 64)]
        internal unsafe partial struct __Internal
        {
            /// <summary>
            /// Must stay the first field: Dispose, the __VTables getter and VTableLoader all read
            /// or overwrite the pointer stored at offset 0 of the instance.
            /// </summary>
            internal global::System.IntPtr vptr_BInvoker;

            internal global::System.IntPtr fMessage;

            /// <summary>
            /// Embedded by value, so its size comes from BMessenger.__Internal and any change there
            /// shifts every later field.
            /// </summary>
            internal global::Fentato.App.BMessenger.__Internal fMessenger;

            internal global::System.IntPtr fReplyTo;

            internal long fTimeout;

            internal uint fNotifyKind;

            /// <summary>
            /// StructLayout fixes the total at 64 bytes, and every allocation uses
            /// sizeof(__Internal), so this size must match the native object or the native code
            /// writes past the buffer.
            /// </summary>
            internal fixed uint _reserved[1];

            /// <summary>
            /// The three ctor overloads construct in place at __instance; they do not allocate, so
            /// the caller must already hold sizeof(__Internal) bytes there.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BInvokerC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BInvokerC2EP8BMessagePK8BHandlerPK7BLooper")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr handler, global::System.IntPtr looper);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BInvokerC2EP8BMessage10BMessenger")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr target);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BInvoker7MessageEv")]
            internal static extern global::System.IntPtr Message(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BInvoker7CommandEv")]
            internal static extern uint Command(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BInvoker13IsTargetLocalEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsTargetLocal(global::System.IntPtr __instance);

            /// <summary>
            /// Takes the address of a looper pointer rather than the pointer itself, so the native
            /// side can write through it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BInvoker6TargetEPP7BLooper")]
            internal static extern global::System.IntPtr Target(global::System.IntPtr __instance, global::System.IntPtr _looper);

            /// <summary>
            /// The result is returned through caller-supplied storage passed as the first argument,
            /// ahead of the instance.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BInvoker9MessengerEv")]
            internal static extern void Messenger(global::System.IntPtr @return, global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BInvoker15HandlerForReplyEv")]
            internal static extern global::System.IntPtr HandlerForReply(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BInvoker12InvokeNotifyEP8BMessagej")]
            internal static extern int InvokeNotify(global::System.IntPtr __instance, global::System.IntPtr message, uint kind);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BInvoker10SetTimeoutEl")]
            internal static extern int SetTimeout(global::System.IntPtr __instance, long timeout);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BInvoker7TimeoutEv")]
            internal static extern long Timeout(global::System.IntPtr __instance);

            /// <summary>
            /// Writes the notify flag through the pointer, so the caller must pin the bool for the
            /// duration of the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BInvoker10InvokeKindEPb")]
            internal static extern uint InvokeKind(global::System.IntPtr __instance, bool* _notify);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BInvoker17BeginInvokeNotifyEj")]
            internal static extern void BeginInvokeNotify(global::System.IntPtr __instance, uint kind);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BInvoker15EndInvokeNotifyEv")]
            internal static extern void EndInvokeNotify(global::System.IntPtr __instance);
        }

        /// <summary>
        /// Address of the native object; it stays zero when the protected constructor gets null,
        /// and is reset to zero by Dispose.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Holds weak references so the map alone never keeps a wrapper alive; an entry whose
        /// target was collected simply fails lookup.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr,
            global::System.WeakReference<global::Fentato.App.IBInvoker>> NativeToManagedMap = new ();

        protected global::CppSharp.Runtime.VTables __vtables;

        /// <summary>
        /// True when this wrapper allocated the native memory with AllocHGlobal; it decides whether
        /// Dispose frees that memory and whether the native destructor runs.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// These static fields keep the hook delegates reachable, which keeps the function pointers
        /// stored in Thunks valid for as long as a patched vtable may call them.
        /// </summary>
        private static global::Fentato.App.Delegates.Action___IntPtr _dtorDelegateInstance;

        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetMessageDelegateInstance;

        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr___IntPtr _SetTargetDelegateInstance;

        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetTarget_1DelegateInstance;

        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetHandlerForReplyDelegateInstance;

        private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _InvokeDelegateInstance;

        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.App.IBInvoker @managed)
        {
            // Overwrites any existing entry for the same address, so the last wrapper registered
            // for an address wins.
            NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.App.IBInvoker>(@managed);
        }

        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.App.IBInvoker @managed)
        {
            @managed = null;
            // Returns false with managed set to null both when the address is absent and when its
            // wrapper has been collected.
            return NativeToManagedMap.TryGetValue(native, out var reference) && reference.TryGetTarget(out @managed);
        }

        internal static global::Fentato.App.BInvoker __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            // The wrapper neither owns nor registers the native object, so Dispose will neither
            // free it nor run its destructor.
            return new global::Fentato.App.BInvoker(native.ToPointer(), skipVTables);
        }

        internal static global::Fentato.App.BInvoker __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;

            // An existing wrapper wins; the cast throws InvalidCastException if the registered
            // object is some other IBInvoker implementation.
            if (__TryGetNativeToManagedMapping(native, out global::Fentato.App.IBInvoker __result0))
                return (global::Fentato.App.BInvoker) __result0;

            var __result = __CreateInstance(native, skipVTables);
            // Only saved wrappers can later be found by __GetInstance or by native callbacks.
            if (saveInstance)
                __RecordNativeToManagedMapping(native, __result);
            return __result;
        }

        internal static global::Fentato.App.BInvoker __GetInstance(global::System.IntPtr native)
        {
            // Used by the hooks; a native callback on an object whose wrapper was never
            // registered, or was collected, ends in this exception.
            if (!__TryGetNativeToManagedMapping(native, out global::Fentato.App.IBInvoker __result0))
                throw new global::System.Exception("No managed instance was found");

            var result = (global::Fentato.App.BInvoker) __result0;
            // Reinstalls the full patched table on owned instances each time a hook resolves them;
            // SetupVTables does nothing unless the cached table is transient.
            if (((global::Fentato.App.BInvoker) result).__ownsNativeInstance)
                ((global::Fentato.App.BInvoker) result).SetupVTables();
            return result;
        }

        internal static global::Fentato.App.BInvoker __CreateInstance(global::Fentato.App.BInvoker.__Internal native, bool skipVTables = false)
        {
            // Goes through the private constructor, which copies the struct into fresh unmanaged
            // memory that the new wrapper owns.
            return new global::Fentato.App.BInvoker(native, skipVTables);
        }

        private static void* __CopyValue(global::Fentato.App.BInvoker.__Internal native)
        {
            // The memory is uninitialised until the struct is copied into it; ownership passes to
            // the constructor that called this.
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BInvoker.__Internal));
            *(global::Fentato.App.BInvoker.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private BInvoker(global::Fentato.App.BInvoker.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            // Registered only after the chained constructor has set __Instance to the copied
            // memory.
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected BInvoker(void* native, bool skipVTables = false)
        {
            // A null pointer leaves __Instance at zero; the public constructors depend on this and
            // allocate afterwards.
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        public BInvoker()
            : this((global::Fentato.App.BInvoker.__Internal*) null)
        {
            // Allocated after the chained constructor returns, and it holds no valid object until
            // __Internal.ctor runs.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BInvoker.__Internal));
            __ownsNativeInstance = true;
            // The wrapper is registered before the native constructor runs.
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance);
            // An exact BInvoker passes true and gets the table in which only the destructor slot
            // is hooked; a subclass such as Derived : BInvoker passes false and gets the table
            // with all six hooks, so native calls reach its overrides.
            SetupVTables(GetType().FullName == "Fentato.App.BInvoker");
        }

        public BInvoker(global::Fentato.App.BMessage message, global::Fentato.App.BHandler handler, global::Fentato.App.BLooper looper = null)
            : this((global::Fentato.App.BInvoker.__Internal*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BInvoker.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null managed argument is passed to the native constructor as a zero pointer.
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __arg1 = ReferenceEquals(handler, null) ? global::System.IntPtr.Zero : handler.__Instance;
            var __arg2 = ReferenceEquals(looper, null) ? global::System.IntPtr.Zero : looper.__Instance;
            __Internal.ctor(__Instance, __arg0, __arg1, __arg2);
            SetupVTables(GetType().FullName == "Fentato.App.BInvoker");
        }

        public BInvoker(global::Fentato.App.BMessage message, global::Fentato.App.BMessenger target)
            : this((global::Fentato.App.BInvoker.__Internal*) null)
        {
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            // The check runs before any allocation or registration, so throwing here leaks
            // nothing.
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg1 = target.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BInvoker.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance, __arg0, __arg1);
            SetupVTables(GetType().FullName == "Fentato.App.BInvoker");
        }

        /// <summary>
        /// The finalizer passes disposing false; only owned instances get their native destructor
        /// run.
        /// </summary>
        ~BInvoker()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            global::System.GC.SuppressFinalize(this);
        }

        protected internal virtual unsafe void Dispose(bool disposing, bool callNativeDtor)
        {
            // Once __Instance is zero, later calls return at once, so Dispose can run from both
            // Dispose() and the finalizer.
            if (__Instance == IntPtr.Zero)
                return;
            // The map entry goes first so that a later allocation at the same address cannot
            // resolve to this wrapper; then the saved native vtable pointer is written back, so
            // the destructor below and any virtual call made during destruction use native entries
            // instead of the managed hooks.
            NativeToManagedMap.TryRemove(__Instance, out _);
            *(global::System.IntPtr*)(__Instance + 0) = __VTables.Tables[0];
            if (callNativeDtor)
            {
                // Slot 0 of the saved native table, not the patched copy, so this calls native
                // code and does not re-enter _dtorDelegateHook.
                var ___dtorDelegate = __VTables.GetMethodDelegate<global::Fentato.App.Delegates.Action___IntPtr>(0, 0, 0);
                ___dtorDelegate(__Instance);
            }
            // Memory this wrapper did not allocate is left to its owner.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        public virtual int SetMessage(global::Fentato.App.BMessage message)
        {
            // The delegate comes from the table saved in __VTables, which holds the native vtable
            // captured before patching, so this runs the native implementation; an override that
            // calls base reaches native code instead of looping back through the hook.
            var ___SetMessageDelegate = __VTables.GetMethodDelegate<global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr>(0, 2, 0);
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __ret = ___SetMessageDelegate(__Instance, __arg0);
            return __ret;
        }

        public global::Fentato.App.BMessage Message()
        {
            var __ret = __Internal.Message(__Instance);
            // The returned wrapper is registered (saveInstance true), so repeated calls for the
            // same native message yield the same object; a zero pointer yields null.
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(__ret, true, false);
            return __result0;
        }

        public uint Command()
        {
            var __ret = __Internal.Command(__Instance);
            return __ret;
        }

        public virtual int SetTarget(global::Fentato.App.BHandler handler, global::Fentato.App.BLooper looper = null)
        {
            // Slot 3 holds the handler-and-looper overload; slot 4 holds the messenger overload
            // below.
            var ___SetTargetDelegate = __VTables.GetMethodDelegate<global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr___IntPtr>(0, 3, 0);
            var __arg0 = ReferenceEquals(handler, null) ? global::System.IntPtr.Zero : handler.__Instance;
            var __arg1 = ReferenceEquals(looper, null) ? global::System.IntPtr.Zero : looper.__Instance;
            var __ret = ___SetTargetDelegate(__Instance, __arg0, __arg1);
            return __ret;
        }

        public virtual int SetTarget(global::Fentato.App.BMessenger messenger)
        {
            var ___SetTarget_1Delegate = __VTables.GetMethodDelegate<global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr>(0, 4, 0);
            // The messenger is passed by value to native code, so null cannot be represented.
            if (ReferenceEquals(messenger, null))
                throw new global::System.ArgumentNullException("messenger", "Cannot be null because it is passed by value.");
            var __arg0 = messenger.__Instance;
            var __ret = ___SetTarget_1Delegate(__Instance, __arg0);
            return __ret;
        }

        public bool IsTargetLocal()
        {
            var __ret = __Internal.IsTargetLocal(__Instance);
            return __ret;
        }

        public global::Fentato.App.BHandler Target(global::Fentato.App.BLooper _looper = null)
        {
            var __arg0 = ReferenceEquals(_looper, null) ? global::System.IntPtr.Zero : _looper.__Instance;
            // Passes the address of a local copy of the looper pointer; anything the native side
            // writes there is discarded and _looper is not updated.
            var ____arg0 = new global::System.IntPtr(&__arg0);
            var __ret = __Internal.Target(__Instance, ____arg0);
            var __result0 = global::Fentato.App.BHandler.__GetOrCreateInstance(__ret, true, false);
            return __result0;
        }

        public global::Fentato.App.BMessenger Messenger()
        {
            // Stack storage receives the native return value; __CreateInstance then copies it into
            // owned unmanaged memory, and the native destructor runs on the stack copy before the
            // copy is returned.
            var __ret = new global::Fentato.App.BMessenger.__Internal();
            __Internal.Messenger(new IntPtr(&__ret), __Instance);
            var ____result = global::Fentato.App.BMessenger.__CreateInstance(__ret);
            global::Fentato.App.BMessenger.__Internal.dtor(new IntPtr(&__ret));
            return ____result;
        }

        public virtual int SetHandlerForReply(global::Fentato.App.BHandler handler)
        {
            var ___SetHandlerForReplyDelegate = __VTables.GetMethodDelegate<global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr>(0, 5, 0);
            var __arg0 = ReferenceEquals(handler, null) ? global::System.IntPtr.Zero : handler.__Instance;
            var __ret = ___SetHandlerForReplyDelegate(__Instance, __arg0);
            return __ret;
        }

        public global::Fentato.App.BHandler HandlerForReply()
        {
            var __ret = __Internal.HandlerForReply(__Instance);
            // Like Message(), registers the returned wrapper and maps a zero pointer to null.
            var __result0 = global::Fentato.App.BHandler.__GetOrCreateInstance(__ret, true, false);
            return __result0;
        }

        public virtual int Invoke(global::Fentato.App.BMessage message = null)
        {
            // A null message is passed to native code as a zero pointer.
            var ___InvokeDelegate = __VTables.GetMethodDelegate<global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr>(0, 6, 0);
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __ret = ___InvokeDelegate(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// kind defaults to the same constant as BeginInvokeNotify.
        /// </summary>
        public int InvokeNotify(global::Fentato.App.BMessage message, uint kind = 1128879691u)
        {
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __ret = __Internal.InvokeNotify(__Instance, __arg0, kind);
            return __ret;
        }

        public int SetTimeout(long timeout)
        {
            var __ret = __Internal.SetTimeout(__Instance, timeout);
            return __ret;
        }

        public long Timeout()
        {
            var __ret = __Internal.Timeout(__Instance);
            return __ret;
        }

        protected void BeginInvokeNotify(uint kind = 1128879691u)
        {
            __Internal.BeginInvokeNotify(__Instance, kind);
        }

        protected void EndInvokeNotify()
        {
            __Internal.EndInvokeNotify(__Instance);
        }

        /// <summary>
        /// Discards the flag the native side writes back; use the ref overload to read it.
        /// </summary>
        protected uint InvokeKind()
        {
            var __notify = false;
            return InvokeKind(ref __notify);
        }

        protected uint InvokeKind(ref bool _notify)
        {
            // Pins the caller's bool so the native side can write to it during the call.
            fixed (bool* __notify = &_notify)
            {
                return __Internal.InvokeKind(__Instance, __notify);
            }
        }

        public global::System.IntPtr __PointerToBInvoker
        {
            get
            {
                // The BInvoker part starts at offset 0, so this equals __Instance.
                return (__Instance + 0);
            }
        }

        /// <summary>
        /// Called by native code through the patched destructor slot; it disposes the wrapper with
        /// callNativeDtor true, which restores the native vtable and then runs native slot 0.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).Dispose(true, true);
        }

        /// <summary>
        /// Each hook turns raw pointers into wrappers and dispatches virtually, so a subclass
        /// override runs; argument wrappers are not registered (saveInstance false).
        /// </summary>
        private static int _SetMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {

            var __arg0Wrapper = __GetInstance(__instance);
            var __ret = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, skipVTables: true);
            return __arg0Wrapper.SetMessage(__ret);
        }

        private static int _SetTargetDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler, global::System.IntPtr looper)
        {

            var __arg0Wrapper = __GetInstance(__instance);
            var __ret = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, skipVTables: true);
            var __arg1 = global::Fentato.App.BLooper.__GetOrCreateInstance(looper, false, skipVTables: true);
            return __arg0Wrapper.SetTarget(__ret, __arg1);
        }

        private static int _SetTarget_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr messenger)
        {

            var __arg0Wrapper = __GetInstance(__instance);
            // Unlike the other hooks, the messenger wrapper is created without skipping vtable
            // setup.
            var __ret = global::Fentato.App.BMessenger.__GetOrCreateInstance(messenger, false, false);
            return __arg0Wrapper.SetTarget(__ret);
        }

        private static int _SetHandlerForReplyDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {

            var __arg0Wrapper = __GetInstance(__instance);
            var __ret = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, skipVTables: true);
            return __arg0Wrapper.SetHandlerForReply(__ret);
        }

        private static int _InvokeDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {

            var __arg0Wrapper = __GetInstance(__instance);
            var __ret = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, skipVTables: true);
            return __arg0Wrapper.Invoke(__ret);
        }

        internal virtual global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // When nothing is cached yet, captures the vptr currently stored in the object,
                // which is the native one before any patching.
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*)(__Instance + 0) };
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            // Only a transient table is replaced, so repeated calls leave an installed table in
            // place.
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        internal static class VTableLoader
        {
            /// <summary>
            /// Volatile so the unlocked first check in SetupVTables sees the write made at the end
            /// of initialisation.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// One entry per vtable; this class has a single vtable.
            /// </summary>
            private static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            /// <summary>
            /// Thunk order: destructor, SetMessage, SetTarget with handler and looper, SetTarget
            /// with messenger, SetHandlerForReply, Invoke.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[6];

            /// <summary>
            /// Shared by all instances; its Tables[0] is the native vtable that Dispose restores
            /// and that the virtual wrappers call through.
            /// </summary>
            private static global::CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Holds the memory of the cloned tables so it stays allocated while objects point at
            /// it.
            /// </summary>
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles
                = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            static VTableLoader()
            {
                // Adding to a null delegate field just assigns it; the static constructor
                // completes before SetupVTables first touches Thunks.
                _dtorDelegateInstance += _dtorDelegateHook;
                _SetMessageDelegateInstance += _SetMessageDelegateHook;
                _SetTargetDelegateInstance += _SetTargetDelegateHook;
                _SetTarget_1DelegateInstance += _SetTarget_1DelegateHook;
                _SetHandlerForReplyDelegateInstance += _SetHandlerForReplyDelegateHook;
                _InvokeDelegateInstance += _InvokeDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_SetMessageDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_SetTargetDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_SetTarget_1DelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_SetHandlerForReplyDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(_InvokeDelegateInstance);
            }

            public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        // Checked again under the lock so two threads racing past the first check
                        // build the tables only once.
                        if (!initialized)
                        {
                            // Captured from the first instance passed in; every later instance is
                            // patched with clones of that same table, so all instances are
                            // expected to share one native vtable.
                            VTables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*)(instance + 0) };
                            VTables.Methods = new global::System.Delegate[1][];
                            // In the destructor-only clone only slot 1 is replaced, so native
                            // calls to the other virtual methods stay native.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            // The full clone maps slots 1 to 6 onto Thunks 0 to 5, the same slot
                            // numbers the virtual wrappers pass to GetMethodDelegate (2 for
                            // SetMessage up to 6 for Invoke).
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            ManagedVTables[0][6] = Thunks[5];
                            // A cache with room for 12 delegates for the single table.
                            VTables.Methods[0] = new global::System.Delegate[12];
                            // Set last, so a thread that sees true through the volatile read also
                            // sees the finished tables.
                            initialized = true;
                        }
                    }
                }

                // Writes the clone's address over the object's vptr; from then on, native virtual
                // calls through the patched slots go to the managed hooks.
                if (destructorOnly)
                    *(global::System.IntPtr*)(instance + 0) = (global::System.IntPtr) ManagedVTablesDtorOnly[0];
                else
                    *(global::System.IntPtr*)(instance + 0) = (global::System.IntPtr) ManagedVTables[0];
                // Returns the shared table so the caller caches the native vtable and its delegate
                // slots.
                return VTables;
            }
        }
    }
}
