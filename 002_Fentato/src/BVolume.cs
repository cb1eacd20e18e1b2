/*
 * Wraps a native C++ BVolume object from the "be" library so managed code can create, copy, query,
 * rename and compare volumes through P/Invoke calls on a raw instance pointer. Every public method
 * forwards __Instance to a matching extern in __Internal and returns the native result unchanged.
 * A static weak-reference map ties each native address to its managed wrapper, and the destructor
 * hook uses it to find the wrapper to dispose. At construction the object's native vtable pointer
 * is swapped for a cloned table whose destructor slot calls back into managed code, and Dispose
 * puts the original pointer back before running the native destructor.
 */
namespace Fentato
{
    namespace Storage
    {
        using global::System;
        using global::System.Runtime.CompilerServices;
        using global::System.Runtime.InteropServices;
        using global::System.Security;

        /// <summary>
        /// Owns native memory when built through a public or value-copy constructor, so callers
        /// must Dispose it or leave it to the finalizer; wrappers made from a bare pointer do not
        /// free that memory.
        /// </summary>
        public unsafe class BVolume : global::System.IDisposable
        {
            /// <summary>
            /// Mirrors the native object layout so sizeof gives the allocation size: on a 64-bit
            /// process that is 8 (vptr) + 4 + 4 + 8×4 reserved = 48 bytes, matching the Size
            /// attribute.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 48)]
            internal struct __Internal
            {
                /// <summary>
                /// Holds the native vtable pointer at offset 0, which SetupVTables and Dispose
                /// overwrite directly through __Instance.
                /// </summary>
                internal nint vptr_BVolume;

                internal int fDevice;

                internal int fCStatus;

                internal fixed int _reserved[8];

                /// <summary>
                /// Entry points are Itanium C++ mangled names, so each must match the exported
                /// symbol exactly; these constructor externs initialise memory the caller has
                /// already allocated rather than allocating it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BVolumeC2Ev")]
                internal static extern void ctor(nint __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BVolumeC2Ei")]
                internal static extern void ctor(nint __instance, int device);

                /// <summary>
                /// Native copy constructor: fills the first pointer's memory from the object at the
                /// second pointer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BVolumeC2ERKS_")]
                internal static extern void cctor(nint __instance, nint volume);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume9InitCheckEv")]
                internal static extern int InitCheck(nint __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BVolume5SetToEi")]
                internal static extern int SetTo(nint __instance, int device);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BVolume5UnsetEv")]
                internal static extern void Unset(nint __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume6DeviceEv")]
                internal static extern int Device(nint __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume16GetRootDirectoryEP10BDirectory")]
                internal static extern int GetRootDirectory(nint __instance, nint directory);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume8CapacityEv")]
                internal static extern long Capacity(nint __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume9FreeBytesEv")]
                internal static extern long FreeBytes(nint __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume9BlockSizeEv")]
                internal static extern long BlockSize(nint __instance);

                /// <summary>
                /// Writes the name into a byte buffer the caller supplies, so that buffer must be
                /// large enough for what the native side writes.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume7GetNameEPc")]
                internal static extern int GetName(nint __instance, sbyte* name);

                /// <summary>
                /// The string is sent as UTF-8 through the CppSharp marshaler, not the default ANSI
                /// conversion.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BVolume7SetNameEPKc")]
                internal static extern int SetName(nint __instance, [MarshalAs(UnmanagedType.CustomMarshaler,
                        MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume7GetIconEP7BBitmap9icon_size")]
                internal static extern int GetIcon(nint __instance, nint icon, global::Fentato.Storage.IconSize which);

                /// <summary>
                /// Overload with out-pointers for raw icon data; no public wrapper in this class
                /// calls it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume7GetIconEPPhPmPj")]
                internal static extern int GetIcon(nint __instance, byte** _data, ulong* _size, uint* _type);

                /// <summary>
                /// Each bool-returning import marshals a single byte (I1), matching a C++ bool
                /// rather than a 4-byte Win32 BOOL.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume11IsRemovableEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsRemovable(nint __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume10IsReadOnlyEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsReadOnly(nint __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume12IsPersistentEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsPersistent(nint __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume8IsSharedEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsShared(nint __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume9KnowsMimeEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool KnowsMime(nint __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume9KnowsAttrEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool KnowsAttr(nint __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolume10KnowsQueryEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool KnowsQuery(nint __instance);

                /// <summary>
                /// Equality is decided by the native operator, so two distinct wrappers can compare
                /// equal.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolumeeqERKS_")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool OperatorEqualEqual(nint __instance, nint volume);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BVolumeneERKS_")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool OperatorExclaimEqual(nint __instance, nint volume);
            }

            /// <summary>
            /// Address of the native object; zero after Dispose or when built from a null pointer,
            /// and every call after that passes zero to native code.
            /// </summary>
            public nint __Instance { get; protected set; }

            /// <summary>
            /// Decides whether Dispose frees the HGlobal block; the finalizer also passes it as
            /// callNativeDtor, so only owned instances get their native destructor run there.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Weak references let wrappers be collected while still listed, so a lookup can find a
            /// key whose target is gone and fall through to creating a new wrapper.
            /// </summary>
            internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<nint,
                global::System.WeakReference<BVolume>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<nint, global::System.WeakReference<BVolume>>();

            /// <summary>
            /// Overwrites any earlier entry for the same address, so the newest wrapper wins.
            /// </summary>
            internal static void __RecordNativeToManagedMapping(nint native, BVolume @managed)
            {
                NativeToManagedMap[native] = new global::System.WeakReference<BVolume>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(nint native, out BVolume @managed)
            {
                @managed = default;
                return NativeToManagedMap.TryGetValue(native, out var value) && value.TryGetTarget(out @managed);
            }

            /// <summary>
            /// Wraps an existing pointer without taking ownership and without recording it in the
            /// map; a zero pointer gives null.
            /// </summary>
            internal static BVolume __CreateInstance(nint native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new BVolume(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Reuses a live mapped wrapper when one exists; otherwise makes a new non-owning one
            /// and records it only if saveInstance is true, so by default repeated calls on the
            /// same address yield separate wrappers.
            /// </summary>
            internal static BVolume __GetOrCreateInstance(nint native, bool saveInstance = false,
                bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out var result))
                    return result;
                var __result0 = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, __result0);
                return __result0;
            }

            /// <summary>
            /// Used by the destructor hook, so a native address reached with no live mapping throws
            /// instead of returning null.
            /// </summary>
            internal static BVolume __GetInstance(nint native)
            {
                if (!__TryGetNativeToManagedMapping(native, out var result))
                    throw new Exception("No managed instance was found");

                if (((BVolume) result).__ownsNativeInstance)
                    ((BVolume) result).SetupVTables();
                return (BVolume) result;
            }

            internal static BVolume __CreateInstance(global::Fentato.Storage.BVolume.__Internal native,
                bool skipVTables = false)
            {
                return new global::Fentato.Storage.BVolume(native, skipVTables);
            }

            /// <summary>
            /// Allocates fresh native memory and runs the native copy constructor from the stack
            /// copy, so the result is independent of the passed struct.
            /// </summary>
            private static void* __CopyValue(global::Fentato.Storage.BVolume.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BVolume.__Internal));
                global::Fentato.Storage.BVolume.__Internal.cctor(ret,
                    new global::System.IntPtr(&native));
                return (void*) ret;
            }

            /// <summary>
            /// Takes ownership of the copied memory and records it, which the base pointer
            /// constructor it chains to does not do.
            /// </summary>
            private BVolume(global::Fentato.Storage.BVolume.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Wraps memory owned elsewhere; with a null pointer it returns early, leaving
            /// __Instance zero and the vtable untouched.
            /// </summary>
            protected BVolume(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// Allocation, ownership flag and map entry come before the native constructor so the
            /// destructor hook can always find this wrapper through __GetInstance.
            /// </summary>
            public BVolume()
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BVolume.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                // Runs the native default constructor in place on the freshly allocated,
                // uninitialised block.
                global::Fentato.Storage.BVolume.__Internal.ctor(__Instance);
                // Passes true only when the runtime type is exactly this class, choosing the
                // destructor-only table; subclasses get the full managed table.
                SetupVTables(this.GetType().FullName == "Fentato.Storage.BVolume");
            }

            public BVolume(int device)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BVolume.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Storage.BVolume.__Internal.ctor(__Instance, device);
                SetupVTables(this.GetType().FullName == "Fentato.Storage.BVolume");
            }

            /// <summary>
            /// A null argument is rejected because the native copy constructor takes a reference
            /// and cannot accept a null pointer.
            /// </summary>
            public BVolume(global::Fentato.Storage.BVolume volume)
            {
                if (volume is null)
                    throw new global::System.ArgumentNullException("volume",
                        "Cannot be null because it is a C++ reference (&).");
                // Captures the source pointer before allocating; if the source was disposed this
                // is zero and is handed to the native copy constructor as is.
                var __arg0 = volume.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BVolume.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Storage.BVolume.__Internal.cctor(__Instance, __arg0);
                SetupVTables(this.GetType().FullName == "Fentato.Storage.BVolume");
            }

            /// <summary>
            /// Runs only when Dispose was not called, and then does no managed cleanup beyond what
            /// the flag-driven Dispose path does.
            /// </summary>
            ~BVolume()
            {
                Dispose(disposing: false, __ownsNativeInstance);
            }

            /// <summary>
            /// Suppressing finalization after disposal stops a second Dispose from the finalizer,
            /// though a repeat call would return early anyway once __Instance is zero.
            /// </summary>
            public void Dispose()
            {
                Dispose(disposing: true, __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Order matters: the map entry is dropped, then the original vtable pointer is
            /// restored so the native destructor does not dispatch into the managed thunk and
            /// re-enter this method, then the destructor runs, then owned memory is freed.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                // Removing the entry first means __GetInstance can no longer find this wrapper
                // while it is being torn down.
                NativeToManagedMap.TryRemove(__Instance,
                    out global::System.WeakReference<BVolume> _);
                *(IntPtr*) (__Instance + 0) = __VTables.Tables[0];
                // Calls entry 0 of the saved original table, held in __VTables, as the native
                // destructor.
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0)(__Instance);

                // Reads the field rather than callNativeDtor, so memory is freed only for
                // instances this wrapper allocated.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Zeroing makes later Dispose calls return at the first check.
                __Instance = IntPtr.Zero;
            }

            public int InitCheck()
            {
                var __ret = __Internal.InitCheck(__Instance);
                return __ret;
            }

            public int SetTo(int device)
            {
                var __ret = __Internal.SetTo(__Instance, device);
                return __ret;
            }

            public void Unset()
            {
                __Internal.Unset(__Instance);
            }

            public int Device()
            {
                var __ret = __Internal.Device(__Instance);
                return __ret;
            }

            /// <summary>
            /// A null directory is passed as a zero pointer; the native result code is returned
            /// without checks.
            /// </summary>
            public int GetRootDirectory(global::Fentato.Storage.BDirectory directory)
            {
                var __arg0 = ReferenceEquals(directory, null)
                    ? global::System.IntPtr.Zero
                    : directory.__Instance;
                var __ret = __Internal.GetRootDirectory(__Instance, __arg0);
                return __ret;
            }

            public long Capacity()
            {
                var __ret = __Internal.Capacity(__Instance);
                return __ret;
            }

            public long FreeBytes()
            {
                var __ret = __Internal.FreeBytes(__Instance);
                return __ret;
            }

            public long BlockSize()
            {
                var __ret = __Internal.BlockSize(__Instance);
                return __ret;
            }

            /// <summary>
            /// The char pointer is reinterpreted as sbyte, so the native side writes single bytes
            /// and the buffer is not filled with 16-bit chars.
            /// </summary>
            public int GetName(char* name)
            {
                var __arg0 = (sbyte*) name;
                var __ret = __Internal.GetName(__Instance, __arg0);
                return __ret;
            }

            /// <summary>
            /// Returns the native status code; no managed checks are made on name.
            /// </summary>
            public int SetName(string name)
            {
                var __ret = __Internal.SetName(__Instance, name);
                return __ret;
            }

            /// <summary>
            /// A null bitmap becomes a zero pointer, and which is passed through as the native
            /// icon-size value.
            /// </summary>
            public int GetIcon(global::Fentato.Interface.BBitmap icon, global::Fentato.Storage.IconSize which)
            {
                var __arg0 = ReferenceEquals(icon, null)
                    ? global::System.IntPtr.Zero
                    : icon.__Instance;
                var __ret = __Internal.GetIcon(__Instance, __arg0, which);
                return __ret;
            }

            public bool IsRemovable()
            {
                var __ret = __Internal.IsRemovable(__Instance);
                return __ret;
            }

            public bool IsReadOnly()
            {
                var __ret = __Internal.IsReadOnly(__Instance);
                return __ret;
            }

            public bool IsPersistent()
            {
                var __ret = __Internal.IsPersistent(__Instance);
                return __ret;
            }

            public bool IsShared()
            {
                var __ret = __Internal.IsShared(__Instance);
                return __ret;
            }

            public bool KnowsMime()
            {
                var __ret = __Internal.KnowsMime(__Instance);
                return __ret;
            }

            public bool KnowsAttr()
            {
                var __ret = __Internal.KnowsAttr(__Instance);
                return __ret;
            }

            public bool KnowsQuery()
            {
                var __ret = __Internal.KnowsQuery(__Instance);
                return __ret;
            }

            /// <summary>
            /// Null handling happens before any native call: both null gives true, exactly one null
            /// gives false.
            /// </summary>
            public static bool operator ==(global::Fentato.Storage.BVolume __op,
                global::Fentato.Storage.BVolume volume)
            {
                // Example: null == v with v non-null gives true && false = false.
                if (((object) __op is null) || ((object) volume is null))
                    return ((object) __op is null) && ((object) volume is null);
                var __arg0 = __op.__Instance;
                var __arg1 = volume.__Instance;
                var __ret = __Internal.OperatorEqualEqual(__arg0, __arg1);
                return __ret;
            }

            /// <summary>
            /// A non-BVolume obj becomes null through as, and since this is non-null the == rule
            /// returns false.
            /// </summary>
            public override bool Equals(object obj)
            {
                return this == (obj as global::Fentato.Storage.BVolume);
            }

            /// <summary>
            /// Mirror of ==: both null gives !true || !true = false; exactly one null gives true.
            /// </summary>
            public static bool operator !=(global::Fentato.Storage.BVolume __op,
                global::Fentato.Storage.BVolume volume)
            {
                if (((object) __op is null) || ((object) volume is null))
                    return !((object) __op is null) || !((object) volume is null);
                var __arg0 = __op.__Instance;
                var __arg1 = volume.__Instance;
                var __ret = __Internal.OperatorExclaimEqual(__arg0, __arg1);
                return __ret;
            }

            /// <summary>
            /// Each conversion allocates a new owned native volume, so an implicit int-to-BVolume
            /// use creates an object that needs disposing.
            /// </summary>
            public static implicit operator global::Fentato.Storage.BVolume(int device)
            {
                return new global::Fentato.Storage.BVolume(device);
            }

            /// <summary>
            /// Kept in a static field so the delegate behind the function pointer in Thunks stays
            /// reachable for the life of the process.
            /// </summary>
            private static global::Fentato.Storage.Delegates.Action___IntPtr _dtorDelegateInstance;

            /// <summary>
            /// Native code reaches this through the thunk slot of the cloned vtable; it finds the
            /// wrapper by address and disposes it with the native destructor.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                __GetInstance(__instance).Dispose(disposing: true, callNativeDtor: true);
            }

            /// <summary>
            /// Per-instance copy of the table set, filled lazily or by SetupVTables.
            /// </summary>
            protected CppSharp.Runtime.VTables __vtables;

            /// <summary>
            /// On first read of an empty value it captures whatever pointer currently sits at
            /// offset 0 of the native object.
            /// </summary>
            internal virtual CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    // If this runs after the vptr has been replaced, it records the managed clone
                    // rather than the native original.
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new IntPtr[] { *(IntPtr*) (__Instance + 0) };
                    return __vtables;
                }

                set => __vtables = value;
            }

            /// <summary>
            /// Replaces the table set only while it reports IsTransient, so a set that is no longer
            /// transient is kept.
            /// </summary>
            internal virtual void SetupVTables(bool destructorOnly = false)
            {
                if (__VTables.IsTransient)
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }

            /// <summary>
            /// Shared by all instances: builds the cloned tables once from the first instance it
            /// sees and then just points each new instance at them.
            /// </summary>
            internal static class VTableLoader
            {
                /// <summary>
                /// Volatile so the unlocked first check sees the write made inside the lock by
                /// another thread.
                /// </summary>
                private static volatile bool initialized;

                /// <summary>
                /// Holds the clone patched with the thunk; instances of subclasses point here.
                /// </summary>
                private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];

                private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];

                /// <summary>
                /// Function pointer to the managed destructor hook, placed into slot 1 of both
                /// clones.
                /// </summary>
                private static readonly IntPtr[] Thunks = new IntPtr[1];

                private static global::CppSharp.Runtime.VTables VTables;

                /// <summary>
                /// Keeps the unmanaged memory of the cloned tables alive as long as the loader is.
                /// </summary>
                private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                /// <summary>
                /// Builds the thunk before any table is cloned, because SetupVTables copies
                /// Thunks[0] into the clones.
                /// </summary>
                static VTableLoader()
                {
                    global::Fentato.Storage.BVolume._dtorDelegateInstance += global::Fentato.Storage.BVolume._dtorDelegateHook;
                    // Marshal.GetFunctionPointerForDelegate requires the delegate to stay
                    // reachable, which the static field guarantees.
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Storage.BVolume._dtorDelegateInstance);
                }

                /// <summary>
                /// The object's vptr is always overwritten here, but the returned table set always
                /// reflects the first instance processed.
                /// </summary>
                public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance,
                    bool destructorOnly = false)
                {
                    // Double-checked locking: only the first caller clones; later callers skip the
                    // lock once initialized is true.
                    if (!initialized)
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                VTables.Tables = new IntPtr[] { *(IntPtr*) (instance + 0) };
                                VTables.Methods = new global::System.Delegate[1][];
                                // Clones table 0 of the given instance with the size arguments
                                // shown into memory recorded in SafeHandles.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                                // Setting slot 1 to the thunk is what routes native destruction of
                                // the object into _dtorDelegateHook.
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                                ManagedVTables[0][1] = Thunks[0];
                                // Room for one delegate per cloned entry, twelve, matching the
                                // count passed to CloneTable.
                                VTables.Methods[0] = new global::System.Delegate[12];
                                initialized = true;
                            }
                        }

                    // Writing the clone address at offset 0 makes every later virtual call on this
                    // object go through the managed-controlled table.
                    if (destructorOnly)
                        *(IntPtr*) (instance + 0) = (IntPtr) ManagedVTablesDtorOnly[0];
                    else
                        *(IntPtr*) (instance + 0) = (IntPtr) ManagedVTables[0];
                    return VTables;
                }
            }
        }
    }
}
