/*
 * Wraps a native resource-container object from the be library so managed code can create, open,
 * query and edit resources through a BResources object. Each public constructor allocates an
 * unmanaged block the size of __Internal, records it in NativeToManagedMap, runs the matching
 * native constructor on it and then points the object's vtable pointer at a shared managed table
 * built by VTableLoader. Most instance methods pass __Instance and their arguments to a P/Invoke
 * entry in __Internal and return the native result unchanged, usually an int status. Dispose and
 * the finalizer reverse the setup: drop the map entry, write back the saved native vtable pointer,
 * optionally run the native destructor, free owned memory and zero __Instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato {
  namespace Storage {
    public unsafe class BResources : IDisposable
    {
        /// <summary>
        /// Mirrors the native object's memory layout; the explicit Size fixes sizeof(__Internal),
        /// which every Marshal.AllocHGlobal in this class uses, so it must match the native
        /// object's real size or native code would write past the allocated block.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 160)]
        internal struct __Internal
        {
            /// <summary>
            /// First word of the native object, the vtable pointer that SetupVTables overwrites and
            /// Dispose writes back.
            /// </summary>
            internal global::System.IntPtr vptr_BResources;

            /// <summary>
            /// The BFile state is embedded by value rather than referenced, so its layout counts
            /// toward this struct's size.
            /// </summary>
            internal global::Fentato.Storage.BFile.__Internal fFile;

            internal global::System.IntPtr fContainer;

            internal global::System.IntPtr fResourceFile;

            /// <summary>
            /// A C++ bool held in one byte; _pad keeps the following uint fields on a four-byte
            /// boundary.
            /// </summary>
            internal byte fReadOnly;

            internal fixed byte _pad[3];

            internal fixed uint _reserved[3];

            /// <summary>
            /// SuppressUnmanagedCodeSecurity skips the runtime's per-call permission check. Every
            /// import binds by mangled symbol name with Cdecl, and DllImport resolves lazily, so a
            /// missing or renamed native symbol only fails with EntryPointNotFoundException on the
            /// first call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResourcesC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResourcesC2EPK5BFileb")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr file, bool clobber);

            /// <summary>
            /// The custom UTF8Marshaller turns the managed string into a UTF-8 byte buffer for the
            /// const char* parameter; the same marshaller handles every string argument below.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResourcesC2EPKcb")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path, bool clobber);

            /// <summary>
            /// The _1 suffix only separates overloads whose managed signatures would otherwise
            /// clash with the BFile overload; the EntryPoint string decides which native function
            /// runs.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResourcesC2EPK9entry_refb")]
            internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr ref_, bool clobber);

            /// <summary>
            /// The copy constructor comes from the FentatoGlue library, while every other entry point
            /// comes from be.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResourcesC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources5SetToEPK5BFileb")]
            internal static extern int SetTo(global::System.IntPtr __instance, global::System.IntPtr file, bool clobber);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources5SetToEPKcb")]
            internal static extern int SetTo(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path, bool clobber);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources5SetToEPK9entry_refb")]
            internal static extern int SetTo_1(global::System.IntPtr __instance, global::System.IntPtr ref_, bool clobber);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources10SetToImageEib")]
            internal static extern int SetToImage(global::System.IntPtr __instance, int image, bool clobber);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources10SetToImageEPKvb")]
            internal static extern int SetToImage(global::System.IntPtr __instance, global::System.IntPtr codeOrDataPointer, bool clobber);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources5UnsetEv")]
            internal static extern void Unset(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BResources9InitCheckEv")]
            internal static extern int InitCheck(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK10BResources4FileEv")]
            internal static extern global::System.IntPtr File(global::System.IntPtr __instance);

            /// <summary>
            /// Returns a native pointer and writes the length through the ulong* argument, so the
            /// caller passes the address of a local to receive it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources12LoadResourceEjiPm")]
            internal static extern global::System.IntPtr LoadResource(global::System.IntPtr __instance, uint type, int id, ulong* _size);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources12LoadResourceEjPKcPm")]
            internal static extern global::System.IntPtr LoadResource_1(global::System.IntPtr __instance, uint type, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, ulong* _size);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources19PreloadResourceTypeEj")]
            internal static extern int PreloadResourceType(global::System.IntPtr __instance, uint type);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources4SyncEv")]
            internal static extern int Sync(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources9MergeFromEP5BFile")]
            internal static extern int MergeFrom(global::System.IntPtr __instance, global::System.IntPtr fromFile);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources7WriteToEP5BFile")]
            internal static extern int WriteTo(global::System.IntPtr __instance, global::System.IntPtr file);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources11AddResourceEjiPKvmPKc")]
            internal static extern int AddResource(global::System.IntPtr __instance, uint type, int id, global::System.IntPtr data, ulong length, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name);

            /// <summary>
            /// MarshalAs I1 reads the return as a single byte to match C++ bool; the default
            /// four-byte bool marshalling would also read the unrelated upper bytes of the return
            /// register.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources11HasResourceEji")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasResource(global::System.IntPtr __instance, uint type, int id);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources11HasResourceEjPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasResource_1(global::System.IntPtr __instance, uint type, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name);

            /// <summary>
            /// The GetResourceInfo overloads return their results only through pointer arguments; a
            /// name comes back as a native char pointer through sbyte**, so it has to be read from
            /// native memory.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources15GetResourceInfoEiPjPiPPKcPm")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool GetResourceInfo(global::System.IntPtr __instance, int byIndex, uint* typeFound, int* idFound, sbyte** nameFound, ulong* lengthFound);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources15GetResourceInfoEjiPiPPKcPm")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool GetResourceInfo_1(global::System.IntPtr __instance, uint byType, int andIndex, int* idFound, sbyte** nameFound, ulong* lengthFound);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources15GetResourceInfoEjiPPKcPm")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool GetResourceInfo(global::System.IntPtr __instance, uint byType, int andID, sbyte** nameFound, ulong* lengthFound);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources15GetResourceInfoEjPKcPiPm")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool GetResourceInfo(global::System.IntPtr __instance, uint byType, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string andName, int* idFound, ulong* lengthFound);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources15GetResourceInfoEPKvPjPiPmPPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool GetResourceInfo(global::System.IntPtr __instance, global::System.IntPtr byPointer, uint* typeFound, int* idFound, ulong* lengthFound, sbyte** nameFound);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources14RemoveResourceEPKv")]
            internal static extern int RemoveResource(global::System.IntPtr __instance, global::System.IntPtr resource);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources14RemoveResourceEji")]
            internal static extern int RemoveResource(global::System.IntPtr __instance, uint type, int id);

            /// <summary>
            /// data is a raw buffer pointer, so the caller must make sure it spans at least length
            /// bytes; offset and length cross as 64-bit values.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources13WriteResourceEjiPKvlm")]
            internal static extern int WriteResource(global::System.IntPtr __instance, uint type, int id, global::System.IntPtr data, long offset, ulong length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources12ReadResourceEjiPvlm")]
            internal static extern int ReadResource(global::System.IntPtr __instance, uint type, int id, global::System.IntPtr data, long offset, ulong length);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources12FindResourceEjiPm")]
            internal static extern global::System.IntPtr FindResource(global::System.IntPtr __instance, uint type, int id, ulong* lengthFound);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BResources12FindResourceEjPKcPm")]
            internal static extern global::System.IntPtr FindResource_1(global::System.IntPtr __instance, uint type, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, ulong* lengthFound);
        }

        /// <summary>
        /// Address of the native object; it stays zero when the void* constructor got null and is
        /// reset to zero on Dispose, and every wrapper method passes it to native code without
        /// checking it.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Decides whether Dispose frees the block and whether finalization runs the native
        /// destructor; only the constructors that allocate memory themselves set it to true.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Kept in a static field so the delegate behind the function pointer in Thunks stays
        /// reachable; if it were collected, native calls through that pointer would jump into freed
        /// code.
        /// </summary>
        private static global::Fentato.Storage.Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Weak references let a native address be turned back into its wrapper without keeping
        /// that wrapper alive; entries are removed in Dispose.
        /// </summary>
        internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<global::Fentato.Storage.BResources>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<global::Fentato.Storage.BResources>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.Storage.BResources managed)
        {
            // The indexer overwrites any earlier entry for the same address, so a newer wrapper
            // replaces an older one.
            NativeToManagedMap[native] = new WeakReference<global::Fentato.Storage.BResources>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.Storage.BResources managed)
        {
            managed = default;
            // Fails both when no entry exists and when the wrapper has been collected; in either
            // case managed stays null.
            return NativeToManagedMap.TryGetValue(native, out WeakReference<global::Fentato.Storage.BResources> value) && value.TryGetTarget(out managed);
        }

        internal static global::Fentato.Storage.BResources __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            // The wrapper built here does not own the pointer, so disposing it neither runs the
            // native destructor nor frees the memory.
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Storage.BResources(native.ToPointer(), skipVTables);
        }

        internal static global::Fentato.Storage.BResources __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            // A live cached wrapper wins. Otherwise a new non-owning one is built and cached only
            // when saveInstance is set, so with the default false two calls for the same pointer
            // return two distinct objects.
            if (__TryGetNativeToManagedMapping(native, out global::Fentato.Storage.BResources managed))
                return managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        internal static global::Fentato.Storage.BResources __GetInstance(global::System.IntPtr native)
        {
            // The destructor thunk goes through here, so a native pointer with no live wrapper
            // throws instead of being disposed.
            if (!__TryGetNativeToManagedMapping(native, out global::Fentato.Storage.BResources managed))
                throw new global::System.Exception("No managed instance was found");

            var instance = managed;
            // Owned instances go through SetupVTables again before being returned; it only
            // replaces tables that report IsTransient.
            if (instance.__ownsNativeInstance)
                instance.SetupVTables();
            return instance;
        }

        internal static BResources __CreateInstance(BResources.__Internal native, bool skipVTables = false)
        {
            return new BResources(native, skipVTables);
        }

        /// <summary>
        /// Allocates a fresh block and runs the native copy constructor on it from the address of
        /// the by-value parameter, so the result is a separate native copy; the caller takes
        /// ownership of the returned block.
        /// </summary>
        private static void* __CopyValue(BResources.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BResources.__Internal));
            global::Fentato.Storage.BResources.__Internal.cctor(ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }

        /// <summary>
        /// The chained void* constructor stores the copied block and installs the destructor-only
        /// table; ownership and the map entry are set only after it returns.
        /// </summary>
        private BResources(BResources.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected BResources(void* native, bool skipVTables = false)
        {
            // A null pointer leaves __Instance at zero, so a later Dispose returns at once.
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
            // Wrapping an existing object installs the destructor-only table unless skipVTables is
            // set.
            if (!skipVTables)
                SetupVTables(true);
        }

        public BResources()
        {
            // Every public constructor keeps this order: allocate, mark as owned, register in the
            // map, construct natively, then swap the vtable pointer. The swap must come last
            // because the native constructor writes the object's own vtable pointer and would
            // overwrite the managed one.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BResources.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance);
            // destructorOnly is true only when the runtime type is exactly this class; a subclass
            // gets false and so receives ManagedVTables instead.
            SetupVTables(GetType().FullName == "Fentato.Storage.BResources");
        }

        public BResources(global::Fentato.Storage.BFile file, bool clobber = false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BResources.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null file becomes a null pointer instead of an exception, and the native
            // constructor receives it as is.
            var __arg0 = ReferenceEquals(file, null) ? global::System.IntPtr.Zero : file.__Instance;
            __Internal.ctor(__Instance, __arg0, clobber);
            SetupVTables(GetType().FullName == "Fentato.Storage.BResources");
        }

        public BResources(string path, bool clobber = false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BResources.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance, path, clobber);
            SetupVTables(GetType().FullName == "Fentato.Storage.BResources");
        }

        public BResources(global::Fentato.Storage.EntryRef @ref, bool clobber = false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BResources.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // As with the BFile overload, a null entry ref is passed as a null pointer.
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            __Internal.ctor_1(__Instance, __arg0, clobber);
            SetupVTables(GetType().FullName == "Fentato.Storage.BResources");
        }

        public BResources(global::Fentato.Storage.BResources _0)
        {
            // A null source throws before any memory is allocated.
            var __arg0 = ReferenceEquals(_0, null) ? throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).") : _0.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BResources.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor(__Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Storage.BResources");
        }

        ~BResources()
        {
            // During finalization the native destructor runs and the memory is freed only for
            // owned instances; a wrapper around a foreign pointer just drops its map entry and
            // writes back the vtable pointer.
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            // Suppressing finalization keeps the finalizer from running the same teardown a second
            // time.
            global::System.GC.SuppressFinalize(this);
        }

        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            // A zero __Instance marks an object that is already disposed, so repeated Dispose
            // calls return here.
            if (__Instance == IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out WeakReference<global::Fentato.Storage.BResources> value);
            *((IntPtr*) __Instance) = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // After this the object must not be used, because the wrapper methods pass __Instance
            // to native code without a check.
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Retargets the existing native object instead of making a new one; the int status comes
        /// back unchanged, and a null file is passed as a null pointer.
        /// </summary>
        public int SetTo(global::Fentato.Storage.BFile file, bool clobber = false)
        {
            var __arg0 = ReferenceEquals(file, null) ? global::System.IntPtr.Zero : file.__Instance;
            var __ret = __Internal.SetTo(__Instance, __arg0, clobber);
            return __ret;
        }

        public int SetTo(string path, bool clobber = false)
        {
            var __ret = __Internal.SetTo(__Instance, path, clobber);
            return __ret;
        }

        public int SetTo(global::Fentato.Storage.EntryRef @ref, bool clobber = false)
        {
            var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
            var __ret = __Internal.SetTo_1(__Instance, __arg0, clobber);
            return __ret;
        }

        /// <summary>
        /// The two SetToImage overloads differ only in whether the image is chosen by an int or by
        /// an address.
        /// </summary>
        public int SetToImage(int image, bool clobber = false)
        {
            var __ret = __Internal.SetToImage(__Instance, image, clobber);
            return __ret;
        }

        /// <param name="codeOrDataPointer">An address known to be in the image.</param>
        public int SetToImage(global::System.IntPtr codeOrDataPointer, bool clobber = false)
        {
            var __ret = __Internal.SetToImage(__Instance, codeOrDataPointer, clobber);
            return __ret;
        }

        public void Unset()
        {
            __Internal.Unset(__Instance);
        }

        public int InitCheck()
        {
            var __ret = __Internal.InitCheck(__Instance);
            return __ret;
        }

        /// <summary>
        /// The returned pointer goes to BFile's lookup helper with saveInstance set, so the
        /// resulting BFile wrapper is registered in BFile's map for that address.
        /// </summary>
        public global::Fentato.Storage.BFile File()
        {
            var __ret = __Internal.File(__Instance);
            var __result0 = global::Fentato.Storage.BFile.__GetOrCreateInstance(__ret, true);
            return __result0;
        }

        /// <summary>
        /// <para>This method is podium for memory shortage scenarios.</para>
        /// <para>It preloads the whole resources of the specified type.</para>
        /// <para>After PreloadResourceType(), all the LoadResource() calls of the</para>
        /// <para>specified type will return immediately as if the resources were</para>
        /// <para>loaded from memory, not from a file.</para>
        /// </summary>
        /// <param name="type">Resource type to be preloaded before used by LoadResource</param>
        /// <returns>'B_OK' if successfully loaded.</returns>
        public int PreloadResourceType(uint type = 0)
        {
            var __ret = __Internal.PreloadResourceType(__Instance, type);
            return __ret;
        }

        public int Sync()
        {
            var __ret = __Internal.Sync(__Instance);
            return __ret;
        }

        public int MergeFrom(global::Fentato.Storage.BFile fromFile)
        {
            var __arg0 = ReferenceEquals(fromFile, null) ? global::System.IntPtr.Zero : fromFile.__Instance;
            var __ret = __Internal.MergeFrom(__Instance, __arg0);
            return __ret;
        }

        public int WriteTo(global::Fentato.Storage.BFile file)
        {
            var __arg0 = ReferenceEquals(file, null) ? global::System.IntPtr.Zero : file.__Instance;
            var __ret = __Internal.WriteTo(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// data and length describe a caller-owned buffer of at least length bytes; name is
        /// optional and defaults to null.
        /// </summary>
        public int AddResource(uint type, int id, global::System.IntPtr data, ulong length, string name = null)
        {
            var __ret = __Internal.AddResource(__Instance, type, id, data, length, name);
            return __ret;
        }

        public bool HasResource(uint type, int id)
        {
            var __ret = __Internal.HasResource(__Instance, type, id);
            return __ret;
        }

        public bool HasResource(uint type, string name)
        {
            var __ret = __Internal.HasResource_1(__Instance, type, name);
            return __ret;
        }

        /// <summary>
        /// This overload identifies the resource by an address instead of by type and id.
        /// </summary>
        public int RemoveResource(global::System.IntPtr resource)
        {
            var __ret = __Internal.RemoveResource(__Instance, resource);
            return __ret;
        }

        public int RemoveResource(uint type, int id)
        {
            var __ret = __Internal.RemoveResource(__Instance, type, id);
            return __ret;
        }

        /// <summary>
        /// The native side reads length bytes from data and writes them at offset within the
        /// resource, so the buffer must hold at least that many bytes.
        /// </summary>
        public int WriteResource(uint type, int id, global::System.IntPtr data, long offset, ulong length)
        {
            var __ret = __Internal.WriteResource(__Instance, type, id, data, offset, length);
            return __ret;
        }

        /// <summary>
        /// The native side writes up to length bytes into data, so the caller must supply a buffer
        /// of at least that size.
        /// </summary>
        public int ReadResource(uint type, int id, global::System.IntPtr data, long offset, ulong length)
        {
            var __ret = __Internal.ReadResource(__Instance, type, id, data, offset, length);
            return __ret;
        }

        /// <summary>
        /// Each implicit conversion builds a new owning wrapper with clobber false, so passing a
        /// BFile, string or EntryRef where BResources is expected creates a native object that
        /// should later be disposed.
        /// </summary>
        public static implicit operator global::Fentato.Storage.BResources(global::Fentato.Storage.BFile file)
        {
            return new global::Fentato.Storage.BResources(file);
        }

        public static implicit operator global::Fentato.Storage.BResources(string path)
        {
            return new global::Fentato.Storage.BResources(path);
        }

        public static implicit operator global::Fentato.Storage.BResources(global::Fentato.Storage.EntryRef @ref)
        {
            return new global::Fentato.Storage.BResources(@ref);
        }

        /// <summary>
        /// Reached when native code calls slot 1 of the managed vtable. It finds the wrapper for
        /// the pointer and disposes it with the native destructor enabled, and Dispose writes back
        /// the native table first so that destructor call does not loop back here.
        /// </summary>
        private static void _dtorDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            __target.Dispose(true, true);
        }

        internal virtual CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // The first time the tables are empty, this records whatever vtable pointer the
                // object currently holds.
                if (__vtables.IsEmpty)
                    __vtables.Tables = new IntPtr[] { *(IntPtr*) __Instance };
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        protected CppSharp.Runtime.VTables __vtables;

        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            // Replacement happens only when the tables report IsTransient.
            // VTableLoader.SetupVTables also overwrites the object's vtable pointer as a side
            // effect.
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Builds the copied vtables that every instance is pointed at, doing so only once, and
        /// keeps the memory behind them alive through SafeHandles.
        /// </summary>
        internal static class VTableLoader
        {
            private static volatile bool initialized;

            private static unsafe readonly IntPtr*[] ManagedVTables;

            private static unsafe readonly IntPtr*[] ManagedVTablesDtorOnly;

            private static readonly IntPtr[] Thunks;

            private static CppSharp.Runtime.VTables VTables;

            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;

            static unsafe VTableLoader()
            {
                ManagedVTables = new IntPtr*[1];
                ManagedVTablesDtorOnly = new IntPtr*[1];
                Thunks = new IntPtr[1];
                SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                // The thunk exists before any table is cloned, so slot 1 of each copy can be
                // patched right after cloning.
                _dtorDelegateInstance += _dtorDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
            }

            public static unsafe global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking: the volatile flag lets later calls skip the lock, and
                // the second check inside it stops two racing threads from cloning twice.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The saved original pointer comes from the first instance set up. All
                            // later instances share both the cloned tables and this saved pointer,
                            // which Dispose writes back into each of them.
                            VTables.Tables = new IntPtr[] { *(IntPtr*) instance };
                            VTables.Methods = new Delegate[1][];
                            // Both tables are cloned from the same native table with the same
                            // arguments and get the same thunk in slot 1, so here they differ only
                            // in being separate copies.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            VTables.Methods[0] = new Delegate[12];
                            initialized = true;
                        }
                    }
                }

                // The pointer is redirected on every call, not only the first, so each new
                // instance is switched to the shared copy.
                if (destructorOnly)
                    *(IntPtr*) instance = (IntPtr) ManagedVTablesDtorOnly[0];
                else
                    *(IntPtr*) instance = (IntPtr) ManagedVTables[0];
                // VTables is a struct, so each caller gets its own copy of the fields but shares
                // the same Tables and Methods arrays.
                return VTables;
            }
        }
    }
}
}
