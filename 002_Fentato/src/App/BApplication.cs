/*
 * Wraps a native C++ application object from the "be" library so managed code can create one, call
 * its methods and override its virtual methods. A public constructor allocates a 368-byte native
 * block, runs the native constructor, records a weak native-to-managed mapping, and then swaps the
 * object's vtable pointer for a managed copy. When native code calls a patched virtual slot, a
 * static hook looks up the managed wrapper by pointer and calls the matching C# method. Calling a
 * virtual method from C# goes back through the original native table. Dispose restores that table,
 * may run the native destructor, and frees memory the wrapper owns.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections.Generic;
using Fentato.Support;

namespace Fentato.App
{
    public unsafe partial class BApplication : BLooper, IDisposable
    {
        #region Base Type Hiding
        #region Fields
        /// <summary>
        /// Each hook delegate is kept in a static field so the garbage collector never collects it
        /// while native code still holds the function pointer made from it in VTableLoader. Every
        /// field below is filled once, in that static constructor.
        /// </summary>
        private static Delegates.Action___IntPtr _dtorDelegateInstance;

        private static Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        private static Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        private static Support.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        private static Support.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        private static Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;

        private static Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;

        private static Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;

        private static Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;

        private static Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;

        /// <summary>
        /// The trailing string is passed as UTF-8 to match the custom marshaller on the
        /// ResolveSpecifier hook, which returns a native handler pointer.
        /// </summary>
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

        private static Delegates.Action___IntPtr _PulseDelegateInstance;

        private static Delegates.Action___IntPtr _ReadyToRunDelegateInstance;

        /// <summary>
        /// The argument vector arrives as sbyte** and is recast to char** before it reaches
        /// ArgvReceived.
        /// </summary>
        private static Delegates.Action___IntPtr_int_sbytePtrPtr _ArgvReceivedDelegateInstance;

        private static Delegates.Action___IntPtr_bool _AppActivatedDelegateInstance;

        private static Delegates.Action___IntPtr___IntPtr _RefsReceivedDelegateInstance;

        private static Delegates.Action___IntPtr _AboutRequestedDelegateInstance;
        #endregion

        [StructLayout(LayoutKind.Sequential, Size = 368)]
        public partial struct __Internal
        {
            /// <summary>
            /// The first word of the native object is the vtable pointer: SetupVTables overwrites
            /// it with a managed table, and Dispose writes the original back.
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
            /// The reserved arrays only pad the sequential layout so that later fields keep their
            /// native offsets within the fixed 368-byte size.
            /// </summary>
            internal fixed uint _reserved1[3];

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
            /// This embeds a whole list layout inline rather than a pointer to one, so its size
            /// counts toward the offsets of every field after it.
            /// </summary>
            internal global::Fentato.Support.BList.__Internal fHandlers;

            internal global::System.IntPtr fCommonFilters;

            /// <summary>
            /// These three single-byte flags sit next to each other, as in the native layout.
            /// </summary>
            internal byte fTerminating;

            internal byte fRunCalled;

            internal byte fOwnsPort;

            internal fixed uint _reserved2[11];

            internal global::System.IntPtr fAppName;

            internal global::System.IntPtr fServerLink;

            internal global::System.IntPtr fServerAllocator;

            internal global::System.IntPtr fCursorData;

            internal long fPulseRate;

            internal uint fInitialWorkspace;

            internal global::System.IntPtr fPulseRunner;

            internal int fInitError;

            internal global::System.IntPtr fServerReadOnlyMemory;

            internal fixed uint _reserved3[12];

            internal byte fReadyToRunCalled;

            #region Constructors
            /// <summary>
            /// Each constructor overload builds the object in memory the caller has already
            /// allocated and passes as instance; none of them allocates.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BApplicationC2EPKc")]
            internal static extern void ctor(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string signature);

            /// <summary>
            /// The extra int pointer receives a native status code from this constructor overload;
            /// no managed constructor in this class calls it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BApplicationC2EPKcPi")]
            internal static extern void ctor(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string signature, int* error);

            /// <summary>
            /// Rebuilds the object from an archived message pointer, which may be IntPtr.Zero when
            /// the managed message is null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BApplicationC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr instance, global::System.IntPtr data);
            #endregion

            #region Static methods
            /// <summary>
            /// Static native entry point with no instance argument; it returns a new native object
            /// pointer, or zero, for the wrapper to map.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BApplication11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr data);
            
            #endregion

            #region Methods
            /// <summary>
            /// Returns the status code the native object recorded while it was being constructed.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BApplication9InitCheckEv")]
            internal static extern int InitCheck(global::System.IntPtr instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BApplication10ShowCursorEv")]
            internal static extern void ShowCursor(global::System.IntPtr instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BApplication10HideCursorEv")]
            internal static extern void HideCursor(global::System.IntPtr instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BApplication13ObscureCursorEv")]
            internal static extern void ObscureCursor(global::System.IntPtr instance);

            /// <summary>
            /// The return is marshalled as a single byte, the size of a C++ bool, instead of the
            /// default four-byte Windows BOOL.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BApplication14IsCursorHiddenEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsCursorHidden(global::System.IntPtr instance);

            /// <summary>
            /// This overload takes a raw cursor data pointer, while the one below takes a cursor
            /// object and a sync flag.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BApplication9SetCursorEPKv")]
            internal static extern void SetCursor(global::System.IntPtr instance, global::System.IntPtr cursor);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BApplication9SetCursorEPK7BCursorb")]
            internal static extern void SetCursor(global::System.IntPtr instance, global::System.IntPtr cursor, bool sync);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BApplication12CountWindowsEv")]
            internal static extern int CountWindows(global::System.IntPtr instance);

            /// <summary>
            /// The index goes to native code unchecked; the wrapper turns a zero result into null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BApplication8WindowAtEi")]
            internal static extern global::System.IntPtr WindowAt(global::System.IntPtr instance, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BApplication12CountLoopersEv")]
            internal static extern int CountLoopers(global::System.IntPtr instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BApplication8LooperAtEi")]
            internal static extern global::System.IntPtr LooperAt(global::System.IntPtr instance, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BApplication11IsLaunchingEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsLaunching(global::System.IntPtr instance);

            /// <summary>
            /// Returns a pointer to native UTF-8 text, which the managed Signature method copies
            /// into a string.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BApplication9SignatureEv")]
            internal static extern global::System.IntPtr Signature(global::System.IntPtr instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BApplication10GetAppInfoEP8app_info")]
            internal static extern int GetAppInfo(global::System.IntPtr instance, global::System.IntPtr info);

            /// <summary>
            /// A static native call with no instance pointer, unlike the other methods here.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BApplication12AppResourcesEv")]
            internal static extern global::System.IntPtr AppResources();

            /// <summary>
            /// The rate is passed as a 64-bit long, matching the long fPulseRate field in the
            /// layout.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BApplication12SetPulseRateEl")]
            internal static extern void SetPulseRate(global::System.IntPtr instance, long rate);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BApplication14RegisterLooperEP7BLooper")]
            internal static extern int RegisterLooper(global::System.IntPtr instance, global::System.IntPtr looper);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BApplication16UnregisterLooperEP7BLooper")]
            internal static extern int UnregisterLooper(global::System.IntPtr instance, global::System.IntPtr looper);
            #endregion
        }

        /// <summary>
        /// Wraps an existing native pointer without a mapping lookup, so calling it twice on the
        /// same pointer gives two separate wrappers; a zero pointer gives null.
        /// </summary>
        internal static new BApplication __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == System.IntPtr.Zero)
                return null;
            return new BApplication((void*) native, skipVTables);
        }

        /// <summary>
        /// Returns the mapped wrapper if one is still alive, otherwise makes a new one. It records
        /// the new wrapper only when saveInstance is true, so later lookups on the same pointer
        /// find it.
        /// </summary>
        internal static new BApplication __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == System.IntPtr.Zero)
                return null;
            BArchivable __result0;
            // The mapping table belongs to the BArchivable base and stores base-typed references,
            // hence the cast back to BApplication.
            if (BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                return (BApplication) __result0;
            var __result1 = BApplication.__CreateInstance(native, skipVTables);
            if (saveInstance)
                BArchivable.__RecordNativeToManagedMapping(native, __result1);
            return __result1;
        }

        /// <summary>
        /// Used by every native-to-managed hook; unlike the lookup above it never creates a wrapper
        /// and throws when the pointer has no live mapping. An owned instance gets its full managed
        /// vtable reinstalled on each lookup.
        /// </summary>
        internal static new BApplication __GetInstance(global::System.IntPtr native)
        {
            BArchivable __result0;
            if (!BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                throw new System.Exception("No managed instance was found");

            var __result = (BApplication) __result0;
            // Only wrappers that own their native memory are re-patched, so a borrowed native
            // object keeps whatever table pointer it already has.
            if (__result.__ownsNativeInstance)
                __result.SetupVTables(destructorOnly: false);
            return __result;
        }

        internal static BApplication __CreateInstance(BApplication.__Internal native, bool skipVTables = false)
        {
            return new BApplication(native, skipVTables);
        }

        /// <summary>
        /// Copies a by-value layout into newly allocated unmanaged memory of the same size; the
        /// constructor that calls it marks the wrapper as owning that block, so Dispose frees it.
        /// </summary>
        private static void* __CopyValue(BApplication.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(BApplication.__Internal));
            *(BApplication.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The chained constructor adopts the copied block; this body then records ownership and
        /// the mapping so hooks and lookups can find the wrapper.
        /// </summary>
        private BApplication(BApplication.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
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
            /// A separate map from the base one, keyed by native pointer and holding weak
            /// references, so an entry never keeps its wrapper alive.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BApplication.Private>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BApplication.Private>>();

            protected bool __ownsNativeInstance;

            public System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Indexer assignment replaces any existing entry for the same pointer, so the most
            /// recently recorded wrapper wins.
            /// </summary>
            internal static void __RecordNativeToManagedMapping(IntPtr native, BApplication.Private @managed)
            {
                NativeToManagedMap[native] = new WeakReference<BApplication.Private>(@managed);
            }

            /// <summary>
            /// Returns false both when no entry exists and when the entry's wrapper has already
            /// been collected; in either case managed stays null.
            /// </summary>
            internal static Boolean __TryGetNativeToManagedMapping(IntPtr native, out BApplication.Private @managed)
            {
                @managed = null;
                WeakReference<BApplication.Private> __result0;
                return NativeToManagedMap.TryGetValue(native, out __result0) &&
                    __result0.TryGetTarget(out @managed);
            }

            /// <summary>
            /// A zero pointer yields null instead of a wrapper around address zero.
            /// </summary>
            internal static unsafe BApplication.Private __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == System.IntPtr.Zero)
                    return null;
                return new BApplication.Private((void*) native, skipVTables);
            }

            /// <summary>
            /// Same lookup-then-create pattern as the outer class, but it uses this nested type's
            /// own map.
            /// </summary>
            internal static BApplication.Private __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == System.IntPtr.Zero)
                    return null;
                BApplication.Private __result0;
                if (BApplication.Private.__TryGetNativeToManagedMapping(native, out __result0))
                    return __result0;
                var __result1 = BApplication.Private.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    BApplication.Private.__RecordNativeToManagedMapping(native, __result1);
                return __result1;
            }

            internal static BApplication.Private __CreateInstance(Fentato.App.BApplication.Private.__Internal native, bool skipVTables = false)
            {
                return new Fentato.App.BApplication.Private(native, skipVTables);
            }

            /// <summary>
            /// The layout has no fields, so this allocates and copies whatever size the runtime
            /// gives an empty struct.
            /// </summary>
            private static unsafe void* __CopyValue(Fentato.App.BApplication.Private.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(Fentato.App.BApplication.Private.__Internal));
                *(Fentato.App.BApplication.Private.__Internal*) ret = native;
                return ret.ToPointer();
            }

            private Private(Fentato.App.BApplication.Private.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// A null pointer leaves __Instance at its default zero value.
            /// </summary>
            protected Private(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new IntPtr(native);
            }
        }

        /// <summary>
        /// Builds the managed vtables once per process and shares them with every instance that
        /// asks for them.
        /// </summary>
        internal new static class VTableLoader
        {
            /// <summary>
            /// Marked volatile so the unlocked check in SetupVTables sees the flag only after the
            /// tables it guards are written.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// Holds a cloned table in which the overridable slots point at managed thunks; it also
            /// serves as the lock object for initialization.
            /// </summary>
            private static readonly unsafe global::System.IntPtr*[] ManagedVTables;

            /// <summary>
            /// Holds a cloned table in which only the destructor slot is redirected, used for
            /// instances of exactly this class.
            /// </summary>
            private static readonly unsafe global::System.IntPtr*[] ManagedVTablesDtorOnly;

            /// <summary>
            /// Function pointers for the 26 hook delegates, in the order they are assigned in the
            /// static constructor.
            /// </summary>
            private static readonly IntPtr[] Thunks;

            private static CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Keeps the unmanaged memory handles of the cloned tables reachable so that memory
            /// stays valid while objects point at it.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            static unsafe VTableLoader()
            {
                ManagedVTables = new IntPtr*[1];
                ManagedVTablesDtorOnly = new IntPtr*[1];
                Thunks = new IntPtr[26];
                // The fields start out null, so += here simply assigns the single hook method to
                // each delegate.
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
                _DispatchMessageDelegateInstance += _DispatchMessageDelegateHook;
                _RunDelegateInstance += _RunDelegateHook;
                _QuitDelegateInstance += _QuitDelegateHook;
                _QuitRequestedDelegateInstance += _QuitRequestedDelegateHook;
                _AddCommonFilterDelegateInstance += _AddCommonFilterDelegateHook;
                _RemoveCommonFilterDelegateInstance += _RemoveCommonFilterDelegateHook;
                _SetCommonFilterListDelegateInstance += _SetCommonFilterListDelegateHook;
                _PulseDelegateInstance += _PulseDelegateHook;
                _ReadyToRunDelegateInstance += _ReadyToRunDelegateHook;
                _ArgvReceivedDelegateInstance += _ArgvReceivedDelegateHook;
                _AppActivatedDelegateInstance += _AppActivatedDelegateHook;
                _RefsReceivedDelegateInstance += _RefsReceivedDelegateHook;
                _AboutRequestedDelegateInstance += _AboutRequestedDelegateHook;
                // Each pointer stays valid only while its delegate field stays referenced, which
                // the static fields ensure.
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
                Thunks[13] = Marshal.GetFunctionPointerForDelegate(_DispatchMessageDelegateInstance);
                Thunks[14] = Marshal.GetFunctionPointerForDelegate(_RunDelegateInstance);
                Thunks[15] = Marshal.GetFunctionPointerForDelegate(_QuitDelegateInstance);
                Thunks[16] = Marshal.GetFunctionPointerForDelegate(_QuitRequestedDelegateInstance);
                Thunks[17] = Marshal.GetFunctionPointerForDelegate(_AddCommonFilterDelegateInstance);
                Thunks[18] = Marshal.GetFunctionPointerForDelegate(_RemoveCommonFilterDelegateInstance);
                Thunks[19] = Marshal.GetFunctionPointerForDelegate(_SetCommonFilterListDelegateInstance);
                Thunks[20] = Marshal.GetFunctionPointerForDelegate(_PulseDelegateInstance);
                Thunks[21] = Marshal.GetFunctionPointerForDelegate(_ReadyToRunDelegateInstance);
                Thunks[22] = Marshal.GetFunctionPointerForDelegate(_ArgvReceivedDelegateInstance);
                Thunks[23] = Marshal.GetFunctionPointerForDelegate(_AppActivatedDelegateInstance);
                Thunks[24] = Marshal.GetFunctionPointerForDelegate(_RefsReceivedDelegateInstance);
                Thunks[25] = Marshal.GetFunctionPointerForDelegate(_AboutRequestedDelegateInstance);
            }


            /// <summary>
            /// Points the native object at a managed table and returns the shared VTables, whose
            /// Tables entry still holds the original native table pointer. Callers use that
            /// original table to reach native implementations without going back through the
            /// thunks.
            /// </summary>
            public static unsafe CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking: the first caller clones the tables under the lock, and
                // later callers skip both the lock and the cloning.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Records the vtable pointer of whichever instance arrives first, so
                            // it must already hold the native constructor's table; every later
                            // instance shares this captured pointer.
                            VTables.Tables = new IntPtr[] { *(IntPtr*) instance };

                            VTables.Methods = new Delegate[1][];

                            // Both clones copy the same slot range from the current instance, so
                            // either one can be written in place over its table pointer.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 50, 50 - 48);
                            // The dtor-only table redirects slot 1 alone and leaves every other
                            // virtual pointing at native code.
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];

                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 50, 50 - 48);
                            // Thunk indexes map onto vtable slots with gaps: thunks 0 to 4 go to
                            // slots 1 to 5, slot 6 is left untouched, thunks 5 to 12 go to slots 7
                            // to 14, and thunks 13 to 19 go to slots 18 to 24.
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
                            ManagedVTables[0][18] = Thunks[13];
                            ManagedVTables[0][19] = Thunks[14];
                            ManagedVTables[0][20] = Thunks[15];
                            ManagedVTables[0][21] = Thunks[16];
                            ManagedVTables[0][22] = Thunks[17];
                            ManagedVTables[0][23] = Thunks[18];
                            ManagedVTables[0][24] = Thunks[19];
                            // Thunks 20 to 25 fill slots 33 to 38, the same slots that Pulse,
                            // ReadyToRun, ArgvReceived, AppActivated, RefsReceived and
                            // AboutRequested read. For example, a native call through slot 33
                            // reaches Thunks[20] and then _PulseDelegateHook.
                            ManagedVTables[0][33] = Thunks[20];
                            ManagedVTables[0][34] = Thunks[21];
                            ManagedVTables[0][35] = Thunks[22];
                            ManagedVTables[0][36] = Thunks[23];
                            ManagedVTables[0][37] = Thunks[24];
                            ManagedVTables[0][38] = Thunks[25];

                            // One delegate cache entry per slot, sized to the 50 entries cloned
                            // above.
                            VTables.Methods[0] = new Delegate[50];
                            // Set last, after both tables are complete, so no thread skips the
                            // lock and finds half-built tables.
                            initialized = true;
                        }
                    }
                }
                // Writes straight over the object's first word, the vptr field of the layout.
                if (destructorOnly)
                    *(IntPtr*) instance = (IntPtr) ManagedVTablesDtorOnly[0];
                else
                    *(IntPtr*) instance = (IntPtr) ManagedVTables[0];

                return VTables;
            }
        }

        /// <summary>
        /// When nothing has been assigned yet, it falls back to reading the instance's current
        /// vtable pointer, which may still be the native one.
        /// </summary>
        internal override CppSharp.Runtime.VTables __VTables {
            get {
                if (__vtables.IsEmpty)
                {
                    // Pointer arithmetic at offset 0 reads the first word of the native object,
                    // the vtable pointer.
                    __vtables.Tables = new nint[1] {*((nint*) __Instance + 0)};
                }
                return __vtables;
            }
            set => __vtables = value;
        }

        /// <summary>
        /// Patches only while the current tables report IsTransient; after VTableLoader's result is
        /// assigned, later calls use that result.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Used both for wrapping existing pointers and, with null, as the first step of the public
        /// constructors; the null case returns before any vtable work.
        /// </summary>
        protected BApplication(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            // Wrapping an existing pointer redirects only the destructor, so native code that
            // destroys the object still reaches the managed cleanup.
            if (!skipVTables)
            SetupVTables(true);
        }

        /// <summary>
        /// Passing null through the chain makes the base constructors skip setup, so the native
        /// memory is allocated only here.
        /// </summary>
        public BApplication(string signature)
            : this((__Internal*) null)
        {
            // The 368 bytes match the Size given on the __Internal layout.
            __Instance = Marshal.AllocHGlobal(368);

            __ownsNativeInstance = true;
            // The mapping is recorded before the native constructor runs, so any hook that fires
            // later can find this wrapper.
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // The native constructor writes its own vtable pointer, so the managed table has to be
            // installed after it; installing it earlier would be overwritten, and VTableLoader
            // clones from the pointer this call leaves.
            __Internal.ctor(__Instance, signature);
            // Passes true only for an exact BApplication, giving it the destructor-only table. A
            // subclass passes false and gets every overridable slot routed to managed code, so its
            // overrides of Pulse, ReadyToRun and the rest are called from native code.
            SetupVTables(GetType ().FullName == "Fentato.App.BApplication");
        }

        public BApplication(Fentato.App.BMessage data)
            : this((__Internal*) null)
        {
            __Instance = Marshal.AllocHGlobal(368);

            __ownsNativeInstance = true;
            BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // A null message becomes IntPtr.Zero, and the native constructor receives that instead
            // of an exception being thrown here.
            var __arg0 = ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance;
            __Internal.ctor(__Instance, __arg0);
            SetupVTables(GetType ().FullName == "Fentato.App.BApplication");
        }

        ~BApplication()
        {
            // Runs the native destructor only for objects this wrapper allocated; borrowed native
            // objects are left for their owner to destroy.
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Tears down in a fixed order: drop the mapping, restore the original table, optionally
        /// run the native destructor, free owned memory, and zero the pointer. The zero check at
        /// the top makes a second call, such as the finalizer after an explicit dispose, do
        /// nothing.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            WeakReference<BArchivable> __dummy;
            // Removed first so no hook or lookup can hand out this wrapper while the native object
            // is being destroyed.
            BArchivable.NativeToManagedMap.TryRemove(__Instance, out __dummy);
            *(IntPtr*) __Instance = __VTables.Tables[0];
            // The destructor is taken from slot 0 of the original table held in __VTables.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0)(__Instance);

            // Only memory allocated by this wrapper is freed; a borrowed pointer's memory is left
            // alone.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Overrides that just call the base method still occupy the patched slots, so native calls
        /// arrive here and a subclass can change the behaviour.
        /// </summary>
        public override int Archive(Fentato.App.BMessage data, bool deep = true)
        {
            return base.Archive(data, deep);
        }

        public int InitCheck()
        {
            var __ret = __Internal.InitCheck(__Instance);
            return __ret;
        }

        public override int Run()
        {
            return base.Run();
        }

        public override void Quit()
        {
            base.Quit();
        }

        public override bool QuitRequested()
        {
            return base.QuitRequested();
        }

        public virtual void Pulse()
        {
            // Reads slot 33 from the original table in __VTables, so the native implementation
            // runs even when this object's vptr points at the managed thunk. Without that, the
            // hook would call this method again.
            __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 33)(__Instance);
        }

        public virtual void ReadyToRun()
        {
            __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 34)(__Instance);
        }

        public override void MessageReceived(BMessage message)
        {
            base.MessageReceived(message);
        }

        /// <summary>
        /// The char** is reinterpreted as sbyte** without copying, matching the hook's native
        /// signature; the pointers stay as native memory.
        /// </summary>
        public virtual void ArgvReceived(int argc, char** argv)
        {
            var __ptr0 = (sbyte**)argv;
            __VTables.GetMethodDelegate<Delegates.Action___IntPtr_int_sbytePtrPtr>(0, 35)(__Instance, argc, __ptr0);
        }

        public virtual void AppActivated(bool active)
        {
            __VTables.GetMethodDelegate<Delegates.Action___IntPtr_bool>(0, 36)(__Instance, active);
        }

        public virtual void RefsReceived(Fentato.App.BMessage message)
        {
            // A null message is passed to native code as a zero pointer, the same null mapping the
            // other object arguments use.
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 37)(__Instance, __arg0);
        }

        public virtual void AboutRequested()
        {
            __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 38)(__Instance);
        }

        public override BHandler ResolveSpecifier(BMessage message, int index, BMessage specifier, int form, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string property)
        {
            return base.ResolveSpecifier(message, index, specifier, form, property);
        }

        public void ShowCursor()
        {
            __Internal.ShowCursor(__Instance);
        }

        public void HideCursor()
        {
            __Internal.HideCursor(__Instance);
        }

        public void ObscureCursor()
        {
            __Internal.ObscureCursor(__Instance);
        }

        public bool IsCursorHidden()
        {
            var __ret = __Internal.IsCursorHidden(__Instance);
            return __ret;
        }

        public void SetCursor(IntPtr cursor)
        {
            __Internal.SetCursor(__Instance, cursor);
        }

        /// <summary>
        /// A null cursor object becomes a zero pointer; sync defaults to true.
        /// </summary>
        public void SetCursor(BCursor cursor, bool sync = true)
        {
            var __arg0 = ReferenceEquals(cursor, null) ? global::System.IntPtr.Zero : cursor.__Instance;
            __Internal.SetCursor(__Instance, __arg0, sync);
        }

        public int CountWindows()
        {
            var __ret = __Internal.CountWindows(__Instance);
            return __ret;
        }

        public Fentato.Interface.BWindow WindowAt(int index)
        {
            var __ret = __Internal.WindowAt(__Instance, index);
            // Saving the mapping means a later WindowAt for the same native window returns this
            // same wrapper while it stays alive; a zero result gives null.
            Fentato.Interface.BWindow __result0 = Fentato.Interface.BWindow.__GetOrCreateInstance(__ret, saveInstance: true);
            return __result0;
        }

        public int CountLoopers()
        {
            var __ret = __Internal.CountLoopers(__Instance);
            return __ret;
        }

        public Fentato.App.BLooper LooperAt(int index)
        {
            var __ret = __Internal.LooperAt(__Instance, index);
            // Same pattern as WindowAt: the result is recorded in the map, and a zero pointer
            // returns null.
            BLooper __result0 = BLooper.__GetOrCreateInstance(__ret, saveInstance: true);
            return __result0;
        }

        public bool IsLaunching()
        {
            var __ret = __Internal.IsLaunching(__Instance);
            return __ret;
        }

        [return: MarshalAsAttribute(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))]
        public string Signature()
        {
            var __ret = __Internal.Signature(__Instance);
            // Copies the native UTF-8 text into a new managed string, so the result does not
            // depend on the native buffer afterwards.
            var __result0 = CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
            return __result0;
        }

        public int GetAppInfo(Fentato.App.AppInfo info)
        {
            var __arg0 = ReferenceEquals(info, null) ? global::System.IntPtr.Zero : info.__Instance;
            // A null info object is passed to native code as a zero pointer, and its return code
            // comes back unchanged.
            var __ret = __Internal.GetAppInfo(__Instance, __arg0);

            return __ret;
        }

        public override void DispatchMessage(BMessage message, BHandler handler)
        {
            base.DispatchMessage(message, handler);
        }

        public void SetPulseRate(long rate)
        {
            __Internal.SetPulseRate(__Instance, rate);
        }

        /// <summary>
        /// The returned int is the native status code; a null looper is sent as a zero pointer.
        /// </summary>
        public int RegisterLooper(Fentato.App.BLooper looper)
        {
            var __arg0 = ReferenceEquals(looper, null) ? global::System.IntPtr.Zero : looper.__Instance;
            var __ret = __Internal.RegisterLooper(__Instance, __arg0);
            return __ret;
        }

        public int UnregisterLooper(Fentato.App.BLooper looper)
        {
            var __arg0 = ReferenceEquals(looper, null) ? global::System.IntPtr.Zero : looper.__Instance;
            var __ret = __Internal.UnregisterLooper(__Instance, __arg0);
            return __ret;
        }

        public override int GetSupportedSuites(Fentato.App.BMessage data)
        {
            return base.GetSupportedSuites(data);
        }

        public override int Perform(uint d, IntPtr arg)
        {
            return base.Perform(d, arg);
        }

        /// <summary>
        /// Every implicit conversion builds a new native application object, so assigning a string
        /// to a BApplication variable allocates and constructs one.
        /// </summary>
        public static implicit operator BApplication(string signature)
        {
            return new BApplication(signature);
        }

        public static implicit operator BApplication(Fentato.App.BMessage data)
        {
            return new BApplication(data);
        }

        /// <summary>
        /// Hides the base Instantiate. The result is typed as the archivable base, and its wrapper
        /// is recorded in the map.
        /// </summary>
        public static new Fentato.Support.BArchivable Instantiate(Fentato.App.BMessage data)
        {
            var __ret = __Internal.Instantiate(ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance);
            BArchivable __result0 = BArchivable.__GetOrCreateInstance(__ret, saveInstance: true);
            return __result0;
        }

        /// <summary>
        /// Static, with no instance pointer; the resource wrapper is recorded so repeated calls on
        /// the same native pointer share one wrapper.
        /// </summary>
        public static Fentato.Storage.BResources AppResources()
        {
            var __ret = __Internal.AppResources();
            Fentato.Storage.BResources __result0 = Fentato.Storage.BResources.__GetOrCreateInstance(__ret, saveInstance: true);
            return __result0;
        }

        /// <summary>
        /// Reached when native code destroys a patched object. It disposes the managed wrapper,
        /// which restores the native table and then calls the real destructor.
        /// </summary>
        private static void _dtorDelegateHook(IntPtr __instance)
        {
            var __target = (BApplication) __GetInstance(__instance);
            __target.Dispose(disposing: true, callNativeDtor: true);
        }

        /// <summary>
        /// Every hook follows the same pattern: find the registered wrapper, which throws if none
        /// exists, wrap each pointer argument, call the C# virtual, and return the result.
        /// </summary>
        private static int _ArchiveDelegateHook(IntPtr __instance, IntPtr data, bool deep)
        {
            var __target = (BApplication) __GetInstance(__instance);
            // Argument wrappers are made with saveInstance false and skipVTables true, so they are
            // not recorded in the map and the argument's native vtable is left as it is.
            var __arg0 = BMessage.__GetOrCreateInstance(data, saveInstance: false, skipVTables: true);
            var __ret = __target.Archive(__arg0, deep);
            return __ret;
        }

        private static int _PerformDelegateHook(IntPtr __instance, uint d, IntPtr arg)
        {
            var __target = (BApplication) __GetInstance(__instance);
            // Value arguments such as d and arg pass through as they are, with no wrapping.
            var __result0 = __target.Perform(d, arg);
            return __result0;
        }

        private static int _AllUnarchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BMessage.__GetOrCreateInstance(archive, saveInstance: false, skipVTables: true);
            var __ret = __target.AllUnarchived(__arg0);
            return __ret;
        }

        private static int _AllArchivedDelegateHook(IntPtr __instance, IntPtr archive)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BMessage.__GetOrCreateInstance(archive, saveInstance: false, skipVTables: true);
            var __ret = __target.AllArchived(__arg0);
            return __ret;
        }

        private static void _MessageReceivedDelegateHook(IntPtr __instance, IntPtr message)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BMessage.__GetOrCreateInstance(message, saveInstance: false, skipVTables: true);
            __target.MessageReceived(__arg0);
        }

        private static void _SetNextHandlerDelegateHook(IntPtr __instance, IntPtr handler)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BHandler.__GetOrCreateInstance(handler, saveInstance: false, skipVTables: true);
            __target.SetNextHandler(__arg0);
        }

        private static void _AddFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BMessageFilter.__GetOrCreateInstance(filter, saveInstance: false, skipVTables: true);
            __target.AddFilter(__arg0);
        }

        private static bool _RemoveFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BMessageFilter.__GetOrCreateInstance(filter, saveInstance: false, skipVTables: true);
            var __ret = __target.RemoveFilter(__arg0);
            return __ret;
        }

        private static void _SetFilterListDelegateHook(IntPtr __instance, IntPtr filters)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BList.__GetOrCreateInstance(filters, saveInstance: false, skipVTables: true);
            __target.SetFilterList(__arg0);
        }

        /// <summary>
        /// The property string arrives through the UTF-8 custom marshaller, already converted to a
        /// managed string.
        /// </summary>
        private static IntPtr _ResolveSpecifierDelegateHook(IntPtr __instance, IntPtr message, int index, IntPtr specifier, int form, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string property)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BMessage.__GetOrCreateInstance(message, saveInstance: false, skipVTables: true);
            var __arg2 = BMessage.__GetOrCreateInstance(specifier, saveInstance: false, skipVTables: true);
            var __ret = __target.ResolveSpecifier(__arg0, index, __arg2, form, property);
            // A null handler from the managed override is returned to native code as a zero
            // pointer; otherwise the handler's native address is returned.
            return __ret is null ? IntPtr.Zero : __ret.__Instance;
        }

        private static int _GetSupportedSuitesDelegateHook(IntPtr __instance, IntPtr data)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BMessage.__GetOrCreateInstance(data, saveInstance: false, skipVTables: true);
            var __ret = __target.GetSupportedSuites(__arg0);
            return __ret;
        }

        private static void _SendNoticesDelegateHook(IntPtr __instance, uint what, IntPtr notice)
        {
            var __target = (BApplication) __GetInstance(__instance);
            // Only the notice pointer is wrapped; the what code goes through unchanged.
            var __arg1 = BMessage.__GetOrCreateInstance(notice, saveInstance: false, skipVTables: true);
            __target.SendNotices(what, __arg1);
        }

        private static void _DispatchMessageDelegateHook(IntPtr __instance, IntPtr message, IntPtr handler)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BMessage.__GetOrCreateInstance(message, saveInstance: false, skipVTables: true);
            // Both the message and the handler get transient, unrecorded wrappers.
            var __arg1 = BHandler.__GetOrCreateInstance(handler, saveInstance: false, skipVTables: true);
            __target.DispatchMessage(__arg0, __arg1);
        }

        private static int _RunDelegateHook(IntPtr __instance)
        {
            var __target = (BApplication) __GetInstance(__instance);
            // Native code that calls this slot runs the managed Run override, and the base version
            // of Run decides how it returns to native code.
            var __ret = __target.Run();
            return __ret;
        }

        private static void _QuitDelegateHook(IntPtr __instance)
        {
            var __target = (BApplication) __GetInstance(__instance);
            __target.Quit();
        }

        private static bool _QuitRequestedDelegateHook(IntPtr __instance)
        {
            var __target = (BApplication) __GetInstance(__instance);
            // The managed result goes back to native code as the hook's bool return value.
            var __ret = __target.QuitRequested();
            return __ret;
        }

        private static void _AddCommonFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BMessageFilter.__GetOrCreateInstance(filter, saveInstance: false, skipVTables: true);
            __target.AddCommonFilter(__arg0);
        }

        private static bool _RemoveCommonFilterDelegateHook(IntPtr __instance, IntPtr filter)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BMessageFilter.__GetOrCreateInstance(filter, saveInstance: false, skipVTables: true);
            var __ret = __target.RemoveCommonFilter(__arg0);
            return __ret;
        }

        private static void _SetCommonFilterListDelegateHook(IntPtr __instance, IntPtr filters)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BList.__GetOrCreateInstance(filters, saveInstance: false, skipVTables: true);
            __target.SetCommonFilterList(__arg0);
        }

        /// <summary>
        /// Reached through slot 33; the managed Pulse a subclass overrides is called here.
        /// </summary>
        private static void _PulseDelegateHook(IntPtr __instance)
        {
            var __target = (BApplication) __GetInstance(__instance);
            __target.Pulse();
        }

        private static void _ReadyToRunDelegateHook(IntPtr __instance)
        {
            var __target = (BApplication) __GetInstance(__instance);
            __target.ReadyToRun();
        }

        private static void _ArgvReceivedDelegateHook(IntPtr __instance, int argc, sbyte** argv)
        {
            var __target = (BApplication) __GetInstance(__instance);
            // Casts the native sbyte** back to char** for the managed signature, again without
            // copying.
            __target.ArgvReceived(argc, (char**) argv);
        }

        /// <summary>
        /// The active flag is passed through as the hook received it.
        /// </summary>
        private static void _AppActivatedDelegateHook(IntPtr __instance, bool active)
        {
            var __target = (BApplication) __GetInstance(__instance);
            __target.AppActivated(active);
        }

        private static void _RefsReceivedDelegateHook(IntPtr __instance, IntPtr message)
        {
            var __target = (BApplication) __GetInstance(__instance);
            var __arg0 = BMessage.__GetOrCreateInstance(message, saveInstance: false, skipVTables: true);
            __target.RefsReceived(__arg0);
        }

        /// <summary>
        /// Reached through slot 38, the last patched slot.
        /// </summary>
        private static void _AboutRequestedDelegateHook(IntPtr __instance)
        {
            var __target = (BApplication) __GetInstance(__instance);
            __target.AboutRequested();
        }
        #endregion
    }
}
