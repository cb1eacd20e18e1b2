/*
 * Wraps a native BMessenger object from the "be" library in a disposable C# class. Each wrapper
 * holds a pointer to 24 bytes of unmanaged memory. The public constructors allocate that block
 * with Marshal.AllocHGlobal and run a native constructor in it, while wrappers built from an
 * existing pointer only borrow it. Each messaging and query method passes __Instance, plus the
 * native pointers of its argument objects (null arguments become zero pointers), to a matching
 * DllImport entry in the nested __Internal struct and returns the native result unchanged. A
 * static map of weak references links native addresses back to their wrappers, and Dispose or the
 * finalizer removes the entry and releases only owned memory.
 */
namespace Fentato.App
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    // <summary>
    // <para>class BMessenger</para>
    // </summary>
    public unsafe class BMessenger : IDisposable
    {
        /// <summary>
        /// Sequential layout with a fixed Size of 24: three int fields (12 bytes) plus three
        /// reserved ints (12 bytes). sizeof(BMessenger.__Internal) therefore yields the 24 bytes
        /// that every allocation in this class requests.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        internal struct __Internal
        {
            internal int fPort;

            internal int fHandlerToken;

            internal int fTeam;

            /// <summary>
            /// Fixed buffer that pads the struct so its managed size adds up to the full 24 bytes.
            /// </summary>
            internal fixed int _reserved[3];

            /// <summary>
            /// Each EntryPoint is the exact C++ symbol name of one native overload, so the C#
            /// parameter list must match that overload. The first argument is always the address of
            /// the 24-byte block being operated on.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BMessengerC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// The signature string is marshalled as UTF-8 by CppSharp's UTF8Marshaller. The native
            /// code can write a status into the int that result points to.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BMessengerC2EPKciPi")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string signature, int team, int* result);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BMessengerC2EPK8BHandlerPK7BLooperPi")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr handler, global::System.IntPtr looper, int* result);

            /// <summary>
            /// Native copy constructor. It builds a new object in the memory at __instance from the
            /// object at other, rather than doing a raw byte copy.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BMessengerC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr other);

            /// <summary>
            /// Native destructor. It runs cleanup on the object but does not release the memory
            /// block, which Dispose frees separately with FreeHGlobal.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BMessengerD2Ev")]
            internal static extern void dtor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BMessenger13IsTargetLocalEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsTargetLocal(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BMessenger6TargetEPP7BLooper")]
            internal static extern global::System.IntPtr Target(global::System.IntPtr __instance, global::System.IntPtr looper);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BMessenger10LockTargetEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool LockTarget(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BMessenger21LockTargetWithTimeoutEl")]
            internal static extern int LockTargetWithTimeout(global::System.IntPtr __instance, long timeout);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BMessenger11SendMessageEjP8BHandler")]
            internal static extern int SendMessage(global::System.IntPtr __instance, uint command, global::System.IntPtr replyTo);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BMessenger11SendMessageEP8BMessageP8BHandlerl")]
            internal static extern int SendMessage(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr replyTo, long timeout);

            /// <summary>
            /// Named with a _1 suffix because its C# parameter list (IntPtr, IntPtr, IntPtr, long)
            /// is identical to the SendMessage entry above, and C# cannot overload on native
            /// pointer types alone.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BMessenger11SendMessageEP8BMessageS_l")]
            internal static extern int SendMessage_1(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr replyTo, long timeout);

            /// <summary>
            /// Also suffixed _1: its parameters (IntPtr, uint, IntPtr) would otherwise clash with
            /// the command-only SendMessage binding declared earlier.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BMessenger11SendMessageEjP8BMessage")]
            internal static extern int SendMessage_1(global::System.IntPtr __instance, uint command, global::System.IntPtr reply);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BMessenger11SendMessageEP8BMessageS1_ll")]
            internal static extern int SendMessage(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr reply, long deliveryTimeout, long replyTimeout);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BMessenger5SetToEPKci")]
            internal static extern int SetTo(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string signature, int team);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BMessenger5SetToEPK8BHandlerPK7BLooper")]
            internal static extern int SetTo(global::System.IntPtr __instance, global::System.IntPtr handler, global::System.IntPtr looper);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BMessengereqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BMessenger7IsValidEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsValid(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BMessenger4TeamEv")]
            internal static extern int Team(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BMessenger9HashValueEv")]
            internal static extern uint HashValue(global::System.IntPtr __instance);
        }

        public partial class Private
        {
            /// <summary>
            /// The native layout is opaque to the bindings: they only hold pointers to it.
            /// </summary>
            public partial struct __Internal
            {
            }

            /// <summary>
            /// Native address of the opaque object. It stays IntPtr.Zero when the wrapper was built
            /// from a null pointer.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Maps native addresses to Private wrappers through weak references, so an entry never
            /// keeps a wrapper alive. This map is separate from the BMessenger map.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<BMessenger.Private>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<BMessenger.Private>>();
            protected bool __ownsNativeInstance;

            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BMessenger.Private managed)
            {
                // Indexer assignment replaces any earlier entry for the same address, so the most
                // recently recorded wrapper wins.
                NativeToManagedMap[native] = new global::System.WeakReference<BMessenger.Private>(managed);
            }

            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BMessenger.Private managed)
            {
                managed = default;
                // Succeeds only if the address is present and its wrapper has not yet been
                // collected. On failure, managed is left as null.
                return NativeToManagedMap.TryGetValue(native, out var weakManaged) && weakManaged.TryGetTarget(out managed);
            }

            internal static BMessenger.Private __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                return native == global::System.IntPtr.Zero ? null : new BMessenger.Private(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// A zero pointer yields null, a live mapped wrapper is returned as is, and otherwise a
            /// new non-owning wrapper is made. The new wrapper is stored in the map only when
            /// saveInstance is true.
            /// </summary>
            internal static BMessenger.Private __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out var managed))
                    return managed;
                var result = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }

            internal static BMessenger.Private __CreateInstance(BMessenger.Private.__Internal native, bool skipVTables = false)
            {
                return new BMessenger.Private(native, skipVTables);
            }

            /// <summary>
            /// Copies the struct bytes into a fresh AllocHGlobal block with a plain assignment; no
            /// native constructor runs here.
            /// </summary>
            private static void* __CopyValue(BMessenger.Private.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(BMessenger.Private.__Internal));
                *(BMessenger.Private.__Internal*) ret = native;
                return ret.ToPointer();
            }

            private Private(BMessenger.Private.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                // Wrappers built from a struct value own their copied block, unlike those built
                // from a raw pointer.
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Pointer constructor. It leaves __ownsNativeInstance false and does not record a
            /// mapping, so the caller keeps responsibility for the memory.
            /// </summary>
            protected Private(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }
        }

        /// <summary>
        /// Address of the 24-byte native BMessenger. Dispose resets it to IntPtr.Zero, and later
        /// calls then pass a zero pointer to native code.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Weak map from native BMessenger addresses to wrappers, shared across threads through
        /// ConcurrentDictionary. Entries are added by the owning constructors and by
        /// __GetOrCreateInstance when saveInstance is true, and are removed in Dispose.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<BMessenger>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<BMessenger>>();
        protected bool __ownsNativeInstance;

        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BMessenger managed)
        {
            NativeToManagedMap[native] = new global::System.WeakReference<BMessenger>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BMessenger managed)
        {
            managed = default;
            return NativeToManagedMap.TryGetValue(native, out var weakManaged) && weakManaged.TryGetTarget(out managed);
        }

        internal static BMessenger __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return native == global::System.IntPtr.Zero ? null : new BMessenger(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns null for IntPtr.Zero. Otherwise it reuses a still-live wrapper for the address
        /// or creates a borrowing one, which is recorded only if saveInstance is true. For example,
        /// two calls with saveInstance true on the same address return the same object as long as
        /// it has not been collected.
        /// </summary>
        internal static BMessenger __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var managed))
                return (BMessenger) managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        internal static BMessenger __CreateInstance(BMessenger.__Internal native, bool skipVTables = false)
        {
            return new BMessenger(native, skipVTables);
        }

        /// <summary>
        /// Allocates 24 bytes and runs the native copy constructor from the address of the by-value
        /// parameter. The new block is therefore a proper native copy, not a byte-for-byte
        /// duplicate.
        /// </summary>
        private static void* __CopyValue(BMessenger.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(BMessenger.__Internal));
            BMessenger.__Internal.cctor((global::System.IntPtr) ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }

        private BMessenger(BMessenger.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected BMessenger(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        /// <summary>
        /// Allocates and owns a fresh block, and records the mapping before the native default
        /// constructor runs. A lookup on this address during construction therefore already finds
        /// this wrapper.
        /// </summary>
        public BMessenger()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BMessenger.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            BMessenger.__Internal.ctor((global::System.IntPtr) __Instance);
        }

        /// <summary>
        /// Copy constructor. A null source throws ArgumentNullException before any memory is
        /// allocated, so nothing needs to be freed on that path.
        /// </summary>
        public BMessenger(BMessenger other)
        {
            if (ReferenceEquals(other, null))
                throw new global::System.ArgumentNullException("other",
                    "Cannot be null because it is a C++ reference (&).");
            __Instance = Marshal.AllocHGlobal(sizeof(BMessenger.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = ReferenceEquals(other, null)
                ? global::System.IntPtr.Zero
                : other.__Instance;
            // Copy-constructs the native object into the newly allocated block from other's native
            // object.
            BMessenger.__Internal.cctor((global::System.IntPtr) __Instance, __arg0);
        }

        ~BMessenger()
        {
            // The finalizer takes the same release path as Dispose, destroying and freeing only
            // when this wrapper owns its block.
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            // Dispose has already reset __Instance to zero, so suppressing finalization just
            // avoids a second pass that would return at once.
            global::System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns immediately once __Instance is zero, which makes repeated calls harmless.
        /// Otherwise it drops the map entry, runs the native destructor if callNativeDtor is set,
        /// frees the block if owned, and clears the pointer. A borrowing wrapper is removed from
        /// the map but its memory is left untouched.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out _);
            if (callNativeDtor)
                __Internal.dtor(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        public bool IsTargetLocal()
        {
            return BMessenger.__Internal.IsTargetLocal(__Instance);
        }

        /// <summary>
        /// Passes the address of a local variable that holds the looper's native pointer, not the
        /// pointer value itself. A null looper places a zero pointer in that local. The returned
        /// native handler pointer is turned into a BHandler through BHandler.__GetOrCreateInstance.
        /// </summary>
        public BHandler Target(BLooper looper)
        {
            var __arg0 = ReferenceEquals(looper, null)
                ? global::System.IntPtr.Zero
                : looper.__Instance;
            var __ret = BMessenger.__Internal.Target(__Instance,
                new IntPtr(&__arg0));
            return BHandler.__GetOrCreateInstance(__ret, true);
        }

        public bool LockTarget()
        {
            return BMessenger.__Internal.LockTarget(__Instance);
        }

        /// <summary>
        /// The timeout is passed to native code unchanged, and the int status comes back as is.
        /// </summary>
        public int LockTargetWithTimeout(long timeout)
        {
            return BMessenger.__Internal.LockTargetWithTimeout(__Instance, timeout);
        }

        /// <summary>
        /// A null replyTo is sent as a zero pointer. The int status from the native call is
        /// returned without interpretation.
        /// </summary>
        public int SendMessage(uint command, BHandler replyTo = null)
        {
            var __arg1 = ReferenceEquals(replyTo, null)
                ? global::System.IntPtr.Zero
                : replyTo.__Instance;
            var __ret = BMessenger.__Internal.SendMessage(__Instance, command, __arg1);
            return __ret;
        }

        /// <summary>
        /// The default timeout, 9223372036854775807, is long.MaxValue and is handed to native code
        /// as is. A null message or replyTo becomes a zero pointer.
        /// </summary>
        public int SendMessage(BMessage message, BHandler replyTo = null,
            long timeout = 9223372036854775807L)
        {
            var __arg0 = ReferenceEquals(message, null)
                ? global::System.IntPtr.Zero
                : message.__Instance;
            var __arg1 = ReferenceEquals(replyTo, null)
                ? global::System.IntPtr.Zero
                : replyTo.__Instance;
            var __ret = BMessenger.__Internal.SendMessage(__Instance, __arg0, __arg1, timeout);
            return __ret;
        }

        /// <summary>
        /// Unlike the BHandler overload, a null replyTo throws here because the native function
        /// takes the messenger by value. A null message is still sent as a zero pointer.
        /// </summary>
        public int SendMessage(BMessage message, BMessenger replyTo,
            long timeout = 9223372036854775807L)
        {
            var __arg0 = ReferenceEquals(message, null)
                ? global::System.IntPtr.Zero
                : message.__Instance;
            if (ReferenceEquals(replyTo, null))
                throw new global::System.ArgumentNullException("replyTo",
                    "Cannot be null because it is passed by value.");
            var __arg1 = replyTo.__Instance;
            var __ret = BMessenger.__Internal.SendMessage_1(__Instance, __arg0, __arg1, timeout);
            return __ret;
        }

        /// <summary>
        /// Sends a bare command and passes reply's native object so the native code can fill it; a
        /// null reply becomes a zero pointer.
        /// </summary>
        public int SendMessage(uint command, BMessage reply)
        {
            var __arg1 = ReferenceEquals(reply, null)
                ? global::System.IntPtr.Zero
                : reply.__Instance;
            var __ret = BMessenger.__Internal.SendMessage_1(__Instance, command, __arg1);
            return __ret;
        }

        /// <summary>
        /// Both timeouts default to long.MaxValue and are passed separately: deliveryTimeout first,
        /// then replyTimeout.
        /// </summary>
        public int SendMessage(BMessage message, BMessage reply,
            long deliveryTimeout = 9223372036854775807L, long replyTimeout = 9223372036854775807L)
        {
            var __arg0 = ReferenceEquals(message, null)
                ? global::System.IntPtr.Zero
                : message.__Instance;
            var __arg1 = ReferenceEquals(reply, null)
                ? global::System.IntPtr.Zero
                : reply.__Instance;
            var __ret = BMessenger.__Internal.SendMessage(__Instance, __arg0, __arg1, deliveryTimeout,
                replyTimeout);
            return __ret;
        }

        /// <summary>
        /// Re-targets this existing native object instead of creating a new one. The signature is
        /// marshalled as UTF-8, and the default team of -1 is passed through unchanged.
        /// </summary>
        public int SetTo(string signature, int team = -1)
        {
            var __ret = BMessenger.__Internal.SetTo(__Instance, signature, team);
            return __ret;
        }

        /// <summary>
        /// A null handler or looper is passed as a zero pointer. The int status is returned as is.
        /// </summary>
        public int SetTo(BHandler handler, BLooper looper = null)
        {
            var __arg0 = ReferenceEquals(handler, null)
                ? global::System.IntPtr.Zero
                : handler.__Instance;
            var __arg1 = ReferenceEquals(looper, null)
                ? global::System.IntPtr.Zero
                : looper.__Instance;
            var __ret = BMessenger.__Internal.SetTo(__Instance, __arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// Null cases are settled in managed code: (null, null) gives true and (x, null) gives
        /// false. Only when both sides are non-null does the native comparison run on their
        /// instance pointers.
        /// </summary>
        public static bool operator==(BMessenger __op, BMessenger other)
        {
            if (ReferenceEquals(__op, null) || ReferenceEquals(other, null))
                return ReferenceEquals(__op, null) && ReferenceEquals(other, null);
            var __arg0 = __op.__Instance;
            var __arg1 = other.__Instance;
            var __ret = BMessenger.__Internal.OperatorEqualEqual(__arg0, __arg1);
            return __ret;
        }

        public static bool operator!=(BMessenger __op, BMessenger other)
        {
            return !(__op == other);
        }

        public override bool Equals(object obj)
        {
            // A non-BMessenger obj becomes null through the as-cast, and since this is never null
            // that makes the result false.
            return this == (obj as BMessenger);
        }

        public bool IsValid()
        {
            return BMessenger.__Internal.IsValid(__Instance);
        }

        public int Team()
        {
            return BMessenger.__Internal.Team(__Instance);
        }

        public uint HashValue()
        {
            return BMessenger.__Internal.HashValue(__Instance);
        }

        /// <summary>
        /// Builds a new owning messenger and re-targets it with the default team. The int status
        /// from SetTo is discarded, so callers who need it must call SetTo directly.
        /// </summary>
        public static implicit operator BMessenger(string signature)
        {
            var __ret = new BMessenger();
            __ret.SetTo(signature);
            return __ret;
        }

        /// <summary>
        /// Same pattern for a handler with no looper. Any failure status from SetTo is not reported
        /// by the conversion.
        /// </summary>
        public static implicit operator BMessenger(BHandler handler)
        {
            var __ret = new BMessenger();
            __ret.SetTo(handler);
            return __ret;
        }
    }
}
