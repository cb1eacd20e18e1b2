/*
 * Wraps a native roster object so managed code can ask which applications are running, read their
 * info, find, launch and activate them, broadcast messages, watch for roster events, and read or
 * add to the recent document, folder and app lists. The public methods turn wrapper arguments into
 * native pointers, then call a matching P/Invoke in __Internal with __Instance as the C++ this
 * pointer. A static weak map from native address to wrapper lets __GetOrCreateInstance reuse a
 * live wrapper, and __ownsNativeInstance decides whether Dispose runs the native destructor and
 * frees the 60-byte block. The nested Private class wraps an opaque native type through pointers
 * only, with the same map and factory pattern.
 */
namespace Fentato.App
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    #region Dependencies

    using global::Fentato.Storage;
    using global::Fentato.Support;

    #endregion

    public unsafe partial class BRoster : IDisposable
    {
        /// <summary>
        /// Sequential layout keeps the fields in the native member order, and Size = 60 fixes the
        /// total block size whatever the fields add up to. The constructors and __CopyValue
        /// allocate exactly 60 bytes to match, so this number and those allocations must change
        /// together.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 60)]
        internal struct __Internal
        {
            /// <summary>
            /// Embeds the native layout of a BMessenger by value rather than through a pointer, so
            /// its size counts toward the 60 bytes.
            /// </summary>
            internal global::Fentato.App.BMessenger.__Internal fMessenger;

            /// <summary>
            /// A second embedded messenger layout, placed straight after fMessenger to keep the
            /// native field order.
            /// </summary>
            internal global::Fentato.App.BMessenger.__Internal fMimeMessenger;

            /// <summary>
            /// Kept as a plain int so its offset and width match the native member. Managed code
            /// here never reads or writes it.
            /// </summary>
            internal int fMimeMessengerInitOnce;

            /// <summary>
            /// Held as a single byte, not a bool, so its width matches the native member exactly.
            /// </summary>
            internal byte fNoRegistrar;

            /// <summary>
            /// A fixed buffer of one uint that keeps room in the layout. No managed code here
            /// touches it.
            /// </summary>
            internal fixed uint _reserved[1];

            /// <summary>
            /// Binds the native constructor symbol and runs it on memory the caller has already
            /// allocated. It does not allocate anything itself.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BRosterC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// The copy constructor is resolved from the FentatoGlue library, while the other
            /// imports come from be. It copies the object at _0 into the block at __instance.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BRosterC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

            /// <summary>
            /// Runs the native destructor in place. Freeing the memory is left to Dispose, which
            /// calls FreeHGlobal separately.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BRosterD2Ev")]
            internal static extern void dtor(global::System.IntPtr __instance);

            /// <summary>
            /// Marshals the return as I1 because the native bool is one byte; default bool
            /// marshalling would read four. The signature string goes through the UTF-8 custom
            /// marshaller.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster9IsRunningEPKc")]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
            internal static extern bool IsRunning(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string signature);

            /// <summary>
            /// The entry_ref overload receives a raw pointer. The managed wrapper passes
            /// IntPtr.Zero when its EntryRef argument is null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster9IsRunningEP9entry_ref")]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.I1)]
            internal static extern bool IsRunning(global::System.IntPtr __instance, global::System.IntPtr @ref);

            /// <summary>
            /// Returns the native int result unchanged. The managed layer does not interpret it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster7TeamForEPKc")]
            internal static extern int TeamFor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string signature);

            /// <summary>
            /// Looks up the team by entry_ref pointer instead of by signature string.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster7TeamForEP9entry_ref")]
            internal static extern int TeamFor(global::System.IntPtr __instance, global::System.IntPtr @ref);

            /// <summary>
            /// The native side fills the BList whose address is passed in. The import returns
            /// nothing, so the results arrive only through that list.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster10GetAppListEP5BList")]
            internal static extern void GetAppList(global::System.IntPtr __instance, global::System.IntPtr teamIDList);

            /// <summary>
            /// Works like the overload above, but also passes a UTF-8 signature string to narrow
            /// the list.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster10GetAppListEPKcP5BList")]
            internal static extern void GetAppList(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string signature, global::System.IntPtr teamIDList);

            /// <summary>
            /// Fills the app_info structure at info and returns a native int status, which the
            /// managed wrapper passes back unchanged.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster10GetAppInfoEPKcP8app_info")]
            internal static extern int GetAppInfo(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string signature, global::System.IntPtr info);

            /// <summary>
            /// Same as the signature overload, but the application is identified by an entry_ref
            /// pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster10GetAppInfoEP9entry_refP8app_info")]
            internal static extern int GetAppInfo(global::System.IntPtr __instance, global::System.IntPtr @ref, global::System.IntPtr info);

            /// <summary>
            /// Takes a team number by value and fills the app_info at info.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster17GetRunningAppInfoEiP8app_info")]
            internal static extern int GetRunningAppInfo(global::System.IntPtr __instance, int team, global::System.IntPtr info);

            /// <summary>
            /// Takes only the output app_info pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster16GetActiveAppInfoEP8app_info")]
            internal static extern int GetActiveAppInfo(global::System.IntPtr __instance, global::System.IntPtr info);

            /// <summary>
            /// The native side writes the found application into the entry_ref at app, so app must
            /// point to a writable entry_ref.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster7FindAppEPKcP9entry_ref")]
            internal static extern int FindApp(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string mimeType, global::System.IntPtr app);

            /// <summary>
            /// The symbol repeats one parameter type for both arguments: the input ref and the
            /// output app are both entry_ref pointers.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster7FindAppEP9entry_refS1_")]
            internal static extern int FindApp(global::System.IntPtr __instance, global::System.IntPtr @ref, global::System.IntPtr app);

            /// <summary>
            /// Passes the BMessage pointer; the native int result is returned as is.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster9BroadcastEP8BMessage")]
            internal static extern int Broadcast(global::System.IntPtr __instance, global::System.IntPtr message);

            /// <summary>
            /// The messenger is a C++ by-value parameter, but it is passed here as a pointer to an
            /// existing native messenger. That is why the managed wrapper refuses a null replyTo.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster9BroadcastEP8BMessage10BMessenger")]
            internal static extern int Broadcast(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr replyTo);

            /// <summary>
            /// Takes the target messenger in the same by-value-through-pointer form, plus a 32-bit
            /// event mask.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster13StartWatchingE10BMessengerj")]
            internal static extern int StartWatching(global::System.IntPtr __instance, global::System.IntPtr target, uint eventMask);

            /// <summary>
            /// Uses the same messenger passing as StartWatching, with no mask.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster12StopWatchingE10BMessenger")]
            internal static extern int StopWatching(global::System.IntPtr __instance, global::System.IntPtr target);

            /// <summary>
            /// Takes a team number by value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster11ActivateAppEi")]
            internal static extern int ActivateApp(global::System.IntPtr __instance, int team);

            /// <summary>
            /// The last argument is an out pointer that the native side may write the team into.
            /// The managed overloads pin a local int or a ref argument to supply it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster6LaunchEPKcP8BMessagePi")]
            internal static extern int Launch(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string mimeType, global::System.IntPtr initialMessage, int* _appTeam);

            /// <summary>
            /// Named Launch_1 because its managed signature (string, IntPtr, int*) would clash with
            /// the BMessage overload. Here the IntPtr is a BList of messages, not a single message.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster6LaunchEPKcP5BListPi")]
            internal static extern int Launch_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string mimeType, global::System.IntPtr messageList, int* _appTeam);

            /// <summary>
            /// Takes argc and an array of native char pointers, so args must point to argc valid C
            /// strings laid out in unmanaged memory.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster6LaunchEPKciPKS1_Pi")]
            internal static extern int Launch(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string mimeType, int argc, sbyte** args, int* _appTeam);

            /// <summary>
            /// Takes the same argument-vector form as above, but the application is given by an
            /// entry_ref pointer instead of a MIME type string.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster6LaunchEPK9entry_refiPKPKcPi")]
            internal static extern int Launch(global::System.IntPtr __instance, global::System.IntPtr @ref, int argc, sbyte** args, int* _appTeam);

            /// <summary>
            /// Fills the BMessage at refList with at most maxCount entries. The two strings are
            /// optional filters; a null string is handed to the marshaller as is.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster18GetRecentDocumentsEP8BMessageiPKcS3_")]
            internal static extern void GetRecentDocuments(global::System.IntPtr __instance, global::System.IntPtr refList, int maxCount, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string fileType, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string signature);

            /// <summary>
            /// The fileTypes array is marshalled as an LPArray, and fileTypesCount is passed
            /// separately rather than taken from the array length, so the caller must keep the two
            /// in agreement.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster18GetRecentDocumentsEP8BMessageiPPKciS3_")]
            internal static extern void GetRecentDocuments(global::System.IntPtr __instance, global::System.IntPtr refList, int maxCount, [MarshalAs(UnmanagedType.LPArray)] string[] fileTypes, int fileTypesCount, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string signature);

            /// <summary>
            /// Same filling pattern as GetRecentDocuments, with only an optional signature filter.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster16GetRecentFoldersEP8BMessageiPKc")]
            internal static extern void GetRecentFolders(global::System.IntPtr __instance, global::System.IntPtr refList, int maxCount, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string signature);

            /// <summary>
            /// Has no filter strings, only the output message and a cap.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster13GetRecentAppsEP8BMessagei")]
            internal static extern void GetRecentApps(global::System.IntPtr __instance, global::System.IntPtr refList, int maxCount);

            /// <summary>
            /// Passes the document's entry_ref pointer and an optional UTF-8 signature string.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster20AddToRecentDocumentsEPK9entry_refPKc")]
            internal static extern void AddToRecentDocuments(global::System.IntPtr __instance, global::System.IntPtr document, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string signature);

            /// <summary>
            /// Mirrors AddToRecentDocuments for folders.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK7BRoster18AddToRecentFoldersEPK9entry_refPKc")]
            internal static extern void AddToRecentFolders(global::System.IntPtr __instance, global::System.IntPtr folder, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string signature);
        }

        /// <summary>
        /// Maps a native address to its wrapper with weak references, so an entry here does not
        /// keep the wrapper alive. Once the wrapper is collected, lookups for that address fail and
        /// a new wrapper is created. ConcurrentDictionary allows lookups from several threads.
        /// </summary>
        internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<System.IntPtr, global::System.WeakReference<global::Fentato.App.BRoster>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<System.IntPtr, global::System.WeakReference<global::Fentato.App.BRoster>>();

        /// <summary>
        /// True only when this wrapper allocated the native block itself. It decides whether
        /// Dispose and the finalizer destroy and free that block.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>Unmanaged object</summary>
        public System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Writes by indexer, so a second registration for the same address replaces the first
        /// without throwing.
        /// </summary>
        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native,
            global::Fentato.App.BRoster @managed)
        {
            global::Fentato.App.BRoster.NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.App.BRoster>(@managed);
        }

        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native,
            out global::Fentato.App.BRoster @managed)
        {
            @managed = default;
            // Succeeds only if an entry exists and its target is still alive. Otherwise managed
            // stays null and the method returns false.
            return global::Fentato.App.BRoster.NativeToManagedMap.TryGetValue(native, out var reference) && reference.TryGetTarget(out @managed);
        }

        /// <summary>
        /// Wraps an existing native pointer without copying it and without taking ownership. The
        /// new wrapper is not recorded in the map.
        /// </summary>
        internal static global::Fentato.App.BRoster __CreateInstance(
            System.IntPtr native, bool skipVTables = false)
        {
            if (native == System.IntPtr.Zero)
                return null;
            return new global::Fentato.App.BRoster((__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Checks the map first, so repeated calls for the same live address return the same
        /// wrapper. A wrapper created with saveInstance false is not recorded, so a later call
        /// creates another one.
        /// </summary>
        internal static global::Fentato.App.BRoster __GetOrCreateInstance(
            System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var __result0))
                return __result0;
            var __result1 = global::Fentato.App.BRoster.__CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, __result1);
            return __result1;
        }

        /// <summary>
        /// Takes the native struct by value, so the resulting wrapper works on its own copy rather
        /// than on caller memory.
        /// </summary>
        internal static global::Fentato.App.BRoster __CreateInstance(global::Fentato.App.BRoster.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.App.BRoster(native, skipVTables);
        }

        /// <summary>
        /// Allocates 60 bytes and copy-constructs into them through the native copy constructor,
        /// reading from the address of the parameter's stack copy. The caller takes over the
        /// returned block.
        /// </summary>
        private static void* __CopyValue(global::Fentato.App.BRoster.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(60);
            global::Fentato.App.BRoster.__Internal.cctor(ret, new IntPtr(&native));
            return ret.ToPointer();
        }

        /// <summary>
        /// Chains to the pointer constructor with a fresh copy, then marks it owned and records it,
        /// so Dispose will destroy and free the copy.
        /// </summary>
        private BRoster(global::Fentato.App.BRoster.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Leaves __Instance at zero when given null; Dispose then returns early. A non-null
        /// pointer is wrapped without ownership.
        /// </summary>
        protected BRoster(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        /// <summary>
        /// Allocates the native block, marks it owned and records the mapping before running the
        /// native constructor, so the map already holds this wrapper while construction runs.
        /// </summary>
        public BRoster()
        {
            __Instance = Marshal.AllocHGlobal(60);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.App.BRoster.__Internal.ctor((__Instance));
        }

        /// <summary>
        /// Copy constructor. A null argument is rejected because the native parameter is a C++
        /// reference.
        /// </summary>
        public BRoster(global::Fentato.App.BRoster _0)
        {
            if (ReferenceEquals(_0, null))
                throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = _0.__Instance;
            // Allocates a fresh 60-byte block for the copy, so the new wrapper owns storage apart
            // from _0's.
            __Instance = Marshal.AllocHGlobal(60);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // Copies _0's native state into the new block through the FentatoGlue copy-constructor
            // entry point.
            global::Fentato.App.BRoster.__Internal.cctor((__Instance), __arg0);
        }

        /// <summary>
        /// Finalizer path, used when Dispose was never called. It runs the native destructor only
        /// for owned blocks, with disposing set to false.
        /// </summary>
        ~BRoster()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            // After an explicit Dispose the finalizer is not needed, and suppressing it keeps it
            // from running on the zeroed instance.
            global::System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does nothing once __Instance is zero, so a second Dispose or a later finalizer is a
        /// no-op. Otherwise it removes the map entry, optionally destroys, frees owned memory and
        /// clears __Instance, in that order.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<global::Fentato.App.BRoster> __dummy;
            // The entry is removed before the memory is freed, so a lookup cannot hand out a
            // wrapper whose address has just been released.
            global::Fentato.App.BRoster.NativeToManagedMap.TryRemove(__Instance, out __dummy);
            if (callNativeDtor)
                global::Fentato.App.BRoster.__Internal.dtor((__Instance));
            // Only owned blocks are freed. A wrapper around borrowed native memory leaves freeing
            // to the memory's owner.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal((__Instance));
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// The string goes to native code as UTF-8. The one-byte native result comes back as a
        /// managed bool.
        /// </summary>
        public bool IsRunning(string signature)
        {
            var __ret = global::Fentato.App.BRoster.__Internal.IsRunning(__Instance, signature);
            return __ret;
        }

        /// <summary>
        /// A null EntryRef is passed on as IntPtr.Zero rather than rejected.
        /// </summary>
        public bool IsRunning(global::Fentato.Storage.EntryRef @ref)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __ret = global::Fentato.App.BRoster.__Internal.IsRunning(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// The int is passed back exactly as native code returns it.
        /// </summary>
        public int TeamFor(string signature)
        {
            var __ret = global::Fentato.App.BRoster.__Internal.TeamFor(__Instance, signature);
            return __ret;
        }

        public int TeamFor(global::Fentato.Storage.EntryRef @ref)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __ret = global::Fentato.App.BRoster.__Internal.TeamFor(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// Native code fills the caller's BList in place, so the caller keeps ownership of the list
        /// and reads results from it after the call.
        /// </summary>
        public void GetAppList(global::Fentato.Support.BList teamIDList)
        {
            var __arg0 = ReferenceEquals(teamIDList, null) ? global::System.IntPtr.Zero : teamIDList.__Instance;
            global::Fentato.App.BRoster.__Internal.GetAppList(__Instance, __arg0);
        }

        public void GetAppList(string signature, global::Fentato.Support.BList teamIDList)
        {
            var __arg1 = ReferenceEquals(teamIDList, null) ? global::System.IntPtr.Zero : teamIDList.__Instance;
            global::Fentato.App.BRoster.__Internal.GetAppList(__Instance, signature, __arg1);
        }

        /// <summary>
        /// Native code fills the caller's AppInfo wrapper. The returned int is the native status,
        /// unchanged.
        /// </summary>
        public int GetAppInfo(string signature, global::Fentato.App.AppInfo info)
        {
            var __arg1 = ReferenceEquals(info, null) ? global::System.IntPtr.Zero : info.__Instance;
            var __ret = global::Fentato.App.BRoster.__Internal.GetAppInfo(__Instance, signature, __arg1);
            return __ret;
        }

        public int GetAppInfo(global::Fentato.Storage.EntryRef @ref, global::Fentato.App.AppInfo info)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __arg1 = ReferenceEquals(info, null) ? global::System.IntPtr.Zero : info.__Instance;
            var __ret = global::Fentato.App.BRoster.__Internal.GetAppInfo(__Instance, __arg0, __arg1);
            return __ret;
        }

        public int GetRunningAppInfo(int team, global::Fentato.App.AppInfo info)
        {
            var __arg1 = ReferenceEquals(info, null) ? global::System.IntPtr.Zero : info.__Instance;
            var __ret = global::Fentato.App.BRoster.__Internal.GetRunningAppInfo(__Instance, team, __arg1);
            return __ret;
        }

        public int GetActiveAppInfo(global::Fentato.App.AppInfo info)
        {
            var __arg0 = ReferenceEquals(info, null) ? global::System.IntPtr.Zero : info.__Instance;
            var __ret = global::Fentato.App.BRoster.__Internal.GetActiveAppInfo(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// The app wrapper receives the result, so it must wrap a writable native entry_ref. A null
        /// app is passed as IntPtr.Zero.
        /// </summary>
        public int FindApp(string mimeType, global::Fentato.Storage.EntryRef app)
        {
            var __arg1 = ReferenceEquals(app, null) ? global::System.IntPtr.Zero : app.__Instance;
            var __ret = global::Fentato.App.BRoster.__Internal.FindApp(__Instance, mimeType, __arg1);
            return __ret;
        }

        public int FindApp(global::Fentato.Storage.EntryRef @ref, global::Fentato.Storage.EntryRef app)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __arg1 = ReferenceEquals(app, null) ? global::System.IntPtr.Zero : app.__Instance;
            var __ret = global::Fentato.App.BRoster.__Internal.FindApp(__Instance, __arg0, __arg1);
            return __ret;
        }

        public int Broadcast(global::Fentato.App.BMessage message)
        {
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __ret = global::Fentato.App.BRoster.__Internal.Broadcast(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// message may be null and becomes IntPtr.Zero, but replyTo must not be: its native
        /// parameter is by value, so a native object must exist to copy from.
        /// </summary>
        public int Broadcast(global::Fentato.App.BMessage message, global::Fentato.App.BMessenger replyTo)
        {
            var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            if (ReferenceEquals(replyTo, null))
                throw new global::System.ArgumentNullException("replyTo", "Cannot be null because it is passed by value.");
            var __arg1 = replyTo.__Instance;
            var __ret = global::Fentato.App.BRoster.__Internal.Broadcast(__Instance, __arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// The default mask of 3 is passed through unchanged when the caller gives none.
        /// </summary>
        public int StartWatching(global::Fentato.App.BMessenger target, uint eventMask = 3)
        {
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg0 = target.__Instance;
            var __ret = global::Fentato.App.BRoster.__Internal.StartWatching(__Instance, __arg0, eventMask);
            return __ret;
        }

        /// <summary>
        /// Rejects a null target for the same by-value reason as StartWatching.
        /// </summary>
        public int StopWatching(global::Fentato.App.BMessenger target)
        {
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg0 = target.__Instance;
            var __ret = global::Fentato.App.BRoster.__Internal.StopWatching(__Instance, __arg0);
            return __ret;
        }

        public int ActivateApp(int team)
        {
            var __ret = global::Fentato.App.BRoster.__Internal.ActivateApp(__Instance, team);
            return __ret;
        }

        /// <summary>
        /// Convenience form: the team written by native code lands in a local int that starts at 0
        /// and is then discarded.
        /// </summary>
        public int Launch(string mimeType, global::Fentato.App.BMessage initialMessage = null)
        {
            int _appTeam = default;
            return Launch(mimeType, initialMessage, ref _appTeam);
        }

        /// <summary>
        /// fixed pins _appTeam so native code can write the launched team straight into the
        /// caller's variable. For example, if it stores 42 there, _appTeam is 42 when this returns.
        /// </summary>
        public int Launch(string mimeType, global::Fentato.App.BMessage initialMessage, ref int _appTeam)
        {
            var __arg1 = ReferenceEquals(initialMessage, null) ? global::System.IntPtr.Zero : initialMessage.__Instance;
            fixed (int* __appTeam = &_appTeam)
            {
                return __Internal.Launch(__Instance, mimeType, __arg1, __appTeam);
            }
        }

        public int Launch(string mimeType, global::Fentato.Support.BList messageList)
        {
            int _appTeam = default;
            return Launch(mimeType, messageList, ref _appTeam);
        }

        /// <summary>
        /// Calls Launch_1, the BList import, so messageList is passed as a list of messages rather
        /// than one message.
        /// </summary>
        public int Launch(string mimeType, global::Fentato.Support.BList messageList, ref int _appTeam)
        {
            var __arg1 = ReferenceEquals(messageList, null) ? global::System.IntPtr.Zero : messageList.__Instance;
            fixed (int* __appTeam = &_appTeam)
            {
                return __Internal.Launch_1(__Instance, mimeType, __arg1, __appTeam);
            }
        }

        public int Launch(string mimeType, int argc, char** args)
        {
            int _appTeam = default;
            return Launch(mimeType, argc, args, ref _appTeam);
        }

        /// <summary>
        /// args is reinterpreted from char** to sbyte** with no conversion, so the memory it points
        /// to must already hold native byte strings.
        /// </summary>
        public int Launch(string mimeType, int argc, char** args, ref int _appTeam)
        {
            fixed (int* __appTeam = &_appTeam)
            {
                return __Internal.Launch(__Instance, mimeType, argc, (sbyte**) args, __appTeam);
            }
        }

        public int Launch(global::Fentato.Storage.EntryRef @ref, int argc, char** args)
        {
            int _appTeam = default;
            return Launch(@ref, argc, args, ref _appTeam);
        }

        /// <summary>
        /// A null EntryRef becomes IntPtr.Zero; the team output is pinned as in the other Launch
        /// overloads.
        /// </summary>
        public int Launch(global::Fentato.Storage.EntryRef @ref, int argc, char** args, ref int _appTeam)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            fixed (int* __appTeam = &_appTeam)
            {
                return __Internal.Launch(__Instance, __arg0, argc, (sbyte**) args, __appTeam);
            }
        }

        /// <summary>
        /// refList is filled by native code, and the two filters default to null when omitted.
        /// </summary>
        public void GetRecentDocuments(global::Fentato.App.BMessage refList, int maxCount, string fileType = null, string signature = null)
        {
            var __arg0 = ReferenceEquals(refList, null) ? global::System.IntPtr.Zero : refList.__Instance;
            global::Fentato.App.BRoster.__Internal.GetRecentDocuments(__Instance, __arg0, maxCount, fileType, signature);
        }

        /// <summary>
        /// fileTypesCount is passed as given, not checked against fileTypes.Length.
        /// </summary>
        public void GetRecentDocuments(global::Fentato.App.BMessage refList, int maxCount, string[] fileTypes, int fileTypesCount, string signature = null)
        {
            var __arg0 = ReferenceEquals(refList, null) ? global::System.IntPtr.Zero : refList.__Instance;
            global::Fentato.App.BRoster.__Internal.GetRecentDocuments(__Instance, __arg0, maxCount, fileTypes, fileTypesCount, signature);
        }

        public void GetRecentFolders(global::Fentato.App.BMessage refList, int maxCount, string signature = null)
        {
            var __arg0 = ReferenceEquals(refList, null) ? global::System.IntPtr.Zero : refList.__Instance;
            global::Fentato.App.BRoster.__Internal.GetRecentFolders(__Instance, __arg0, maxCount, signature);
        }

        /// <summary>
        /// maxCount is passed unchanged; native code decides how many entries it adds to refList.
        /// </summary>
        public void GetRecentApps(global::Fentato.App.BMessage refList, int maxCount)
        {
            var __arg0 = ReferenceEquals(refList, null) ? global::System.IntPtr.Zero : refList.__Instance;
            global::Fentato.App.BRoster.__Internal.GetRecentApps(__Instance, __arg0, maxCount);
        }

        /// <summary>
        /// Passes the document's native entry_ref, or IntPtr.Zero for null, together with the
        /// optional signature.
        /// </summary>
        public void AddToRecentDocuments(global::Fentato.Storage.EntryRef document, string signature = null)
        {
            var __arg0 = ReferenceEquals(document, null) ? global::System.IntPtr.Zero : document.__Instance;
            global::Fentato.App.BRoster.__Internal.AddToRecentDocuments(__Instance, __arg0, signature);
        }

        public void AddToRecentFolders(global::Fentato.Storage.EntryRef folder, string signature = null)
        {
            var __arg0 = ReferenceEquals(folder, null) ? global::System.IntPtr.Zero : folder.__Instance;
            global::Fentato.App.BRoster.__Internal.AddToRecentFolders(__Instance, __arg0, signature);
        }
    }

    public unsafe partial class BRoster
    {
        public unsafe partial class Private
        {
            /// <summary>
            /// The native layout is opaque to the bindings: they only hold pointers to it.
            /// </summary>
            public partial struct __Internal
            {
            }

            /// <summary>
            /// Same ownership flag as the outer class: true only when this Private wrapper
            /// allocated its own native block through __CopyValue.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>Unmanaged object</summary>
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// A separate weak map for Private wrappers, keyed by native address just like the
            /// outer class map.
            /// </summary>
            internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<System.IntPtr,global::System.WeakReference<global::Fentato.App.BRoster.Private>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<System.IntPtr, global::System.WeakReference<global::Fentato.App.BRoster.Private>>();

            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native,
                global::Fentato.App.BRoster.Private @managed)
            {
                global::Fentato.App.BRoster.Private.NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.App.BRoster.Private>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native,
                out global::Fentato.App.BRoster.Private @managed)
            {
                @managed = default;
                return global::Fentato.App.BRoster.Private.NativeToManagedMap.TryGetValue(native, out var reference) && reference.TryGetTarget(out @managed);
            }

            /// <summary>
            /// Wraps a native address without copying, owning or recording it. A zero address gives
            /// null.
            /// </summary>
            internal static global::Fentato.App.BRoster.Private __CreateInstance(
                System.IntPtr native, bool skipVTables = false)
            {
                if (native == System.IntPtr.Zero)
                    return null;
                return new global::Fentato.App.BRoster.Private((__Internal*) native, skipVTables);
            }

            /// <summary>
            /// Returns the live mapped wrapper if there is one. Otherwise it creates a new one and
            /// records it only when saveInstance is true.
            /// </summary>
            internal static global::Fentato.App.BRoster.Private __GetOrCreateInstance(
                System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out var __result0))
                    return __result0;
                var __result1 = global::Fentato.App.BRoster.Private.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, __result1);
                return __result1;
            }

            internal static global::Fentato.App.BRoster.Private __CreateInstance(global::Fentato.App.BRoster.Private.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.App.BRoster.Private(native, skipVTables);
            }

            /// <summary>
            /// Copies the value with a plain struct assignment into memory sized by sizeof. There
            /// is no native copy constructor here, unlike the outer class.
            /// </summary>
            private static void* __CopyValue(global::Fentato.App.BRoster.Private.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BRoster.Private.__Internal));
                *(global::Fentato.App.BRoster.Private.__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// The copy made by __CopyValue belongs to this wrapper, so the constructor marks it
            /// owned and records it in the map.
            /// </summary>
            private Private(global::Fentato.App.BRoster.Private.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// A null pointer leaves __Instance at zero. Otherwise the pointer is stored as is,
            /// without ownership.
            /// </summary>
            protected Private(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }
        }
    }
}
