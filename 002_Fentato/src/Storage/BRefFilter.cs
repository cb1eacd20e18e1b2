/*
 * Lets C# subclasses act as a native reference filter. Each wrapper points its 8-byte native block
 * at a cloned vtable whose slot 2 calls a static hook. That hook finds the wrapper by address in
 * NativeToManagedMap and invokes the abstract Filter. The hook turns the native ref, node and stat
 * pointers into managed wrappers and receives the MIME type as a UTF-8 string. The cloned tables,
 * thunks and map are static and shared, and Dispose restores the original table pointer before
 * freeing an owned block.
 */
namespace Fentato.Storage
{
    using System;
    using System.Runtime.InteropServices;
    using Fentato.Storage.Delegates;
    using global::System.Collections.Concurrent;
    using global::System.Collections.Generic;
    using global::System.Security;

    public unsafe abstract class BRefFilter : IDisposable
    {
        /// <summary>
        /// Size = 8 covers only the vtable pointer, which is all the native block holds.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct __Internal
        {
            internal global::System.IntPtr vptr_BRefFilter;

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BRefFilterC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10BRefFilterC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
        }

        protected bool __ownsNativeInstance;

        /// <summary>
        /// Holds BRefFilter directly, so lookups need no cast; entries are weak and die with their
        /// wrapper.
        /// </summary>
        internal static readonly ConcurrentDictionary<IntPtr, WeakReference<BRefFilter>> NativeToManagedMap = new ConcurrentDictionary<IntPtr, WeakReference<BRefFilter>>();

        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Kept in a static field so the function pointer derived from it remains callable from
        /// native code.
        /// </summary>
        private static Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Slot 1 in both cloned tables points here; it throws through __GetInstance if the wrapper
        /// is gone.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (BRefFilter) __GetInstance(__instance);
            __target.Dispose(true, callNativeDtor: true);
        }

        private static Func_bool___IntPtr___IntPtr___IntPtr___IntPtr_string8 _FilterDelegateInstance;

        /// <summary>
        /// mimeType is converted from UTF-8 by the custom marshaler. The node wrapper skips vtable
        /// setup while the ref and stat wrappers do not, and none of the three is recorded in a
        /// map.
        /// </summary>
        private static bool _FilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @ref, global::System.IntPtr node, global::System.IntPtr stat, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] global::System.String mimeType)
        {
            var __target = (BRefFilter) __GetInstance(__instance);
            var __ret = __target.Filter(EntryRef.__GetOrCreateInstance(@ref, false, false), BNode.__GetOrCreateInstance(node, false, true), StatBeos.__GetOrCreateInstance(stat, false, false), mimeType);
            return __ret;
        }

        protected global::CppSharp.Runtime.VTables __vtables;

        /// <summary>
        /// Fills Tables lazily from offset 0 of the block while the value is still empty.
        /// </summary>
        internal virtual global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[]
                        {*(global::System.IntPtr*) (__Instance + 0)};
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Swaps the tables only when the current ones are transient.
        /// </summary>
        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        internal static class VTableLoader
        {
            static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

            static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            /// <summary>
            /// Two thunks: index 0 for the destructor hook, index 1 for Filter.
            /// </summary>
            static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[2];

            private static volatile bool initialized;

            static global::CppSharp.Runtime.VTables VTables;

            static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>
                SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            static VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                _FilterDelegateInstance += _FilterDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_FilterDelegateInstance);
            }

            /// <summary>
            /// On first use, clones the table twice with double-checked locking; the full copy
            /// overrides slots 1 and 2, the dtor-only copy only slot 1. Each call then stores the
            /// chosen clone's address at offset 0 of the instance, and the returned VTables carries
            /// the pointer to the first instance's original table.
            /// </summary>
            public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance,
                bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            VTables.Tables = new[]
                                {*(global::System.IntPtr*) (instance + 0)};
                            VTables.Methods = new System.Delegate[1][];
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 5, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 5, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            VTables.Methods[0] = new Delegate[5];
                            initialized = true;
                        }
                    }
                }

                *(global::System.IntPtr*) (instance + 0) = (IntPtr)(destructorOnly ? ManagedVTablesDtorOnly[0] : ManagedVTables[0]);
                return VTables;
            }
        }

        /// <summary>
        /// Copies the struct into a new owned block via BRefFilterInternal.
        /// </summary>
        internal static BRefFilter __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BRefFilterInternal(native, skipVTables);
        }

        /// <summary>
        /// A zero pointer gives null; any other pointer is wrapped without ownership.
        /// </summary>
        internal static global::Fentato.Storage.BRefFilter __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BRefFilterInternal(native.ToPointer(), skipVTables);
        }

        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Storage.BRefFilter @managed)
        {
            NativeToManagedMap[native] = new WeakReference<global::Fentato.Storage.BRefFilter>(@managed);
        }

        /// <summary>
        /// Returns false and a null out value for an unmapped address or a collected target.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Storage.BRefFilter managedWeakRef)
        {
            global::Fentato.Storage.BRefFilter @managed = default(global::Fentato.Storage.BRefFilter);
            if (NativeToManagedMap.TryGetValue(native, out var weakManaged) && weakManaged.TryGetTarget(out @managed))
            {
                managedWeakRef = @managed;
                return true;
            }

            managedWeakRef = default(global::Fentato.Storage.BRefFilter);
            return false;
        }

        /// <summary>
        /// An existing wrapper wins; a new one is mapped only when saveInstance is true.
        /// </summary>
        internal static global::Fentato.Storage.BRefFilter __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var managedWeakRef))
                return managedWeakRef;
            var result = __CreateInstance(native, skipVTables);
            if(saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Throws instead of creating a wrapper; owned wrappers get their tables rechecked first.
        /// </summary>
        internal static global::Fentato.Storage.BRefFilter __GetInstance(global::System.IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out var managedWeakRef))
                throw new global::System.Exception("No managed instance was found");
            var @managed = managedWeakRef;
            if (@managed.__ownsNativeInstance)
                @managed.SetupVTables();
            return @managed;
        }

        /// <summary>
        /// With a null pointer nothing is set; otherwise the wrapper borrows the block and installs
        /// the dtor-only table unless skipVTables is set.
        /// </summary>
        protected unsafe BRefFilter(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Does not chain through the borrowing constructor. Allocates and owns 8 bytes and maps
        /// them before the native constructor runs. It then installs the full table, since the name
        /// check never matches an instance of an abstract type.
        /// </summary>
        protected unsafe BRefFilter()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(BRefFilter.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance));
            SetupVTables(GetType().FullName == "Fentato.Storage.BRefFilter");
        }

        /// <summary>
        /// Copy constructor: throws ArgumentNullException for null, then copies from the source's
        /// __Instance into a newly owned block.
        /// </summary>
        protected unsafe BRefFilter(global::Fentato.Storage.BRefFilter _0)
        {
            if (ReferenceEquals(_0, null))
                throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = _0.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(BRefFilter.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor((__Instance), __arg0);
            SetupVTables(GetType().FullName == "Fentato.Storage.BRefFilter");
        }

        /// <summary>
        /// Finalizer; frees an owned block even when Dispose was never called.
        /// </summary>
        ~BRefFilter()
        {
            Dispose(false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            global::System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The early return makes a second call harmless. Otherwise it unmaps the block, restores
        /// the original table pointer, frees owned memory and clears __Instance.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            var key = __Instance;
            NativeToManagedMap.TryRemove(key, out _);
            *(global::System.IntPtr*) (__Instance + 0) = __VTables.Tables[0];
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// The return value passes back to native callers through the Filter hook.
        /// </summary>
        public abstract bool Filter(global::Fentato.Storage.EntryRef @ref, global::Fentato.Storage.BNode node, global::Fentato.Storage.StatBeos stat, global::System.String mimeType);
    }
}
