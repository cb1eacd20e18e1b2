/*
 * Wraps a native polygon object from the "be" library in a managed class, calling its exported
 * functions through P/Invoke on a 40-byte block that mirrors the native object's layout. Each
 * wrapper holds the block's address in __Instance and records in a flag whether it allocated that
 * block and must free it. A static map of weak references finds the wrapper for a native address
 * without keeping the wrapper alive. After construction, SetupVTables swaps the object's vtable
 * pointer for a shared managed copy in which one slot points to a managed thunk. That thunk routes
 * native destruction back into Dispose, which restores the native table, runs the destructor and
 * frees the memory.
 */
namespace Fentato.Interface
{
    using global::System;
    using global::System.Runtime.InteropServices;
    using global::System.Security;

    public unsafe class BPolygon : IDisposable
    {
        /// <summary>
        /// Sequential layout of the native object's fields, 40 bytes in total; the size must match
        /// the native class, because every allocation below uses exactly 40 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 40)]
        internal struct __Internal
        {
            /// <summary>
            /// The first field is the vtable pointer, and SetupVTables and Dispose overwrite it in
            /// place.
            /// </summary>
            internal global::System.IntPtr vptr_BPolygon;

            internal global::Fentato.Interface.BRect.__Internal fBounds;

            internal uint fCount;

            internal global::System.IntPtr fPoints;

            /// <summary>
            /// Each ctor overload constructs the native object in place in memory the caller has
            /// already allocated at __instance.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BPolygonC2EPK6BPointi")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr points, int count);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BPolygonC2EPKS_")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BPolygonC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BPolygon5FrameEv")]
            internal static extern void Frame(global::System.IntPtr @return, global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BPolygon9AddPointsEPK6BPointi")]
            internal static extern void AddPoints(global::System.IntPtr __instance, global::System.IntPtr points, int count);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BPolygon11CountPointsEv")]
            internal static extern int CountPoints(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BPolygon5MapToE5BRectS0_")]
            internal static extern void MapTo(global::System.IntPtr __instance, global::System.IntPtr source, global::System.IntPtr destination);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BPolygon13PrintToStreamEv")]
            internal static extern void PrintToStream(global::System.IntPtr __instance);
        }

        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// True only when this wrapper allocated the 40-byte block, so only then do Dispose and the
        /// finalizer run the native destructor and free the block.
        /// </summary>
        protected bool __ownsNativeInstance;

        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.BPolygon @managed)
        {
            NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.BPolygon>(@managed);
        }

        /// <summary>
        /// Returns false both when no entry exists and when the wrapper in the entry has already
        /// been collected.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.BPolygon @managed)
        {
            @managed = null;
            global::System.WeakReference<global::Fentato.Interface.BPolygon> weakManaged;
            if (NativeToManagedMap.TryGetValue(native, out weakManaged))
                return weakManaged.TryGetTarget(out @managed);

            return false;
        }

        /// <summary>
        /// Weak references let wrappers be collected while they are still listed; Dispose removes
        /// the entry so a freed address is not resolved to a stale wrapper.
        /// </summary>
        internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<global::System.IntPtr, global::System.WeakReference<global::Fentato.Interface.BPolygon>> NativeToManagedMap = new();

        internal static BPolygon __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.BPolygon((global::Fentato.Interface.BPolygon.__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Reuses a live wrapper when one is mapped; otherwise it makes a non-owning wrapper and
        /// records it only if saveInstance is set, so later lookups may create another wrapper for
        /// the same address.
        /// </summary>
        internal static BPolygon __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (global::Fentato.Interface.BPolygon.__TryGetNativeToManagedMapping(native, out var managed))
                return managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                global::Fentato.Interface.BPolygon.__RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Used by the destructor thunk, which needs an existing wrapper; an address with no live
        /// mapping throws instead of creating one.
        /// </summary>
        internal static BPolygon __GetInstance(global::System.IntPtr native)
        {
            if (!global::Fentato.Interface.BPolygon.__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");

            if (managed.__ownsNativeInstance)
                managed.SetupVTables();
            return managed;
        }

        internal static BPolygon __CreateInstance(global::Fentato.Interface.BPolygon.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BPolygon(native, skipVTables);
        }

        /// <summary>
        /// Copies the struct's bytes into fresh unmanaged memory, which the new wrapper then owns
        /// and frees in Dispose.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.BPolygon.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(40);
            *(global::Fentato.Interface.BPolygon.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private BPolygon(global::Fentato.Interface.BPolygon.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// A null pointer leaves __Instance at zero, which makes Dispose a no-op. Passing true
        /// installs the destructor-only table.
        /// </summary>
        protected BPolygon(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
            if (!skipVTables)
                {
                    SetupVTables(true);
                }
        }

        /// <summary>
        /// The mapping is recorded before the native constructor runs. The argument to SetupVTables
        /// is true only when the runtime type is exactly BPolygon, so derived types get the full
        /// managed table.
        /// </summary>
        public BPolygon(global::Fentato.Interface.BPoint points, int count)
        {
            __Instance = Marshal.AllocHGlobal(40);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null points argument is passed to native code as a zero pointer.
            var __points0 = (points) is null ? global::System.IntPtr.Zero : (points).__Instance;
            global::Fentato.Interface.BPolygon.__Internal.ctor((__Instance), __points0, count);
            SetupVTables(GetType().FullName == "Fentato.Interface.BPolygon");
        }

        public BPolygon(global::Fentato.Interface.BPolygon other)
        {
            __Instance = Marshal.AllocHGlobal(40);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            var __other0 = (other) is null ? global::System.IntPtr.Zero : (other).__Instance;
            global::Fentato.Interface.BPolygon.__Internal.ctor((__Instance), __other0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BPolygon");
        }

        public BPolygon()
        {
            __Instance = Marshal.AllocHGlobal(40);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Interface.BPolygon.__Internal.ctor((__Instance));
            SetupVTables(GetType().FullName == "Fentato.Interface.BPolygon");
        }

        /// <summary>
        /// The finalizer passes disposing as false but still destroys and frees the native object
        /// when this wrapper owns it.
        /// </summary>
        ~BPolygon()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            global::System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns at once when __Instance is zero, so a second Dispose, or one on a wrapper built
        /// from a null pointer, does nothing.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == global::System.IntPtr.Zero)
                return;
            global::System.WeakReference<BPolygon> value;
            NativeToManagedMap.TryRemove(__Instance, out value);
            *(void**)(__Instance + 0) = __VTables.Tables[0].ToPointer();
            if (callNativeDtor)
                (__VTables.GetMethodDelegate< global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0))((__Instance));
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal((__Instance));
            // Zeroing the address marks the wrapper as disposed for later calls.
            __Instance = global::System.IntPtr.Zero;
        }

        public global::Fentato.Interface.BRect Frame()
        {
            // A zeroed rectangle struct on the stack serves as the out buffer for the native call,
            // which fills it before it is wrapped.
            var __ret = new global::Fentato.Interface.BRect.__Internal();
            global::Fentato.Interface.BPolygon.__Internal.Frame((IntPtr) (&__ret), __Instance);
            return global::Fentato.Interface.BRect.__CreateInstance(__ret);
        }

        public void AddPoints(global::Fentato.Interface.BPoint points, int count)
        {
            var __points0 = (points) is null ? global::System.IntPtr.Zero : (points).__Instance;
            global::Fentato.Interface.BPolygon.__Internal.AddPoints((__Instance), __points0, count);
        }

        public int CountPoints()
        {
            var __ret = global::Fentato.Interface.BPolygon.__Internal.CountPoints((__Instance));
            return __ret;
        }

        /// <summary>
        /// Both rectangles are required, because the native function takes them by value; null
        /// throws ArgumentNullException before any native call.
        /// </summary>
        public void MapTo(global::Fentato.Interface.BRect source, global::Fentato.Interface.BRect destination)
        {
            if (ReferenceEquals(source, null))
                throw new global::System.ArgumentNullException("source", "Cannot be null because it is passed by value.");
            var __source0 = (source).__Instance;
            if (ReferenceEquals(destination, null))
                throw new global::System.ArgumentNullException("destination", "Cannot be null because it is passed by value.");
            var __destination1 = (destination).__Instance;
            global::Fentato.Interface.BPolygon.__Internal.MapTo((__Instance), __source0, __destination1);
        }

        public void PrintToStream()
        {
            global::Fentato.Interface.BPolygon.__Internal.PrintToStream((__Instance));
        }

        /// <summary>
        /// Reached from native code through the thunk placed in the vtable; it finds the wrapper
        /// for the address and disposes it with the native destructor enabled.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __dispose = global::Fentato.Interface.BPolygon.__GetInstance(__instance);
            __dispose.Dispose(disposing: true, callNativeDtor: true);
        }

        unsafe internal static class VTableLoader
        {

            /// <summary>
            /// Volatile, so a thread that sees true also sees the tables that were filled before
            /// the flag was set.
            /// </summary>
            private volatile static bool initialized;

            private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
            private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];

            /// <summary>
            /// Holds the native function pointer created for the destructor hook delegate.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[1];

            /// <summary>
            /// The delegate is held in a static field so it is not collected, which keeps the
            /// function pointer in Thunks valid.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance = _dtorDelegateHook;

            static VTableLoader()
            {
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
            }

            private static CppSharp.Runtime.VTables VTables;
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles =  new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Uses double-checked locking, so only the first caller builds the tables. It records
            /// that instance's native vtable pointer as Tables[0] and clones the table twice, each
            /// time with slot 1 replaced by the destructor thunk. Every call, including later ones,
            /// then points the given instance's vtable at one of the shared clones.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock(ManagedVTables)
                    {
                        if (!initialized)
                        {
                            VTables.Tables = new IntPtr[1];
                            VTables.Tables[0] = *(IntPtr*) instance;

                            VTables.Methods = new Delegate[1][];

                            // The clone entries are tracked in SafeHandles, and that list lives in
                            // a static field for the rest of the process.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 4, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];

                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 4, 2);

                            ManagedVTables[0][1] = Thunks[0];

                            VTables.Methods[0] = new Delegate[4];
                            // Set last, after all tables are ready, so unlocked readers never see
                            // a half-built state.
                            initialized = true;
                        }
                    }
                }

                *(void**)instance = destructorOnly ? ManagedVTablesDtorOnly[0] : ManagedVTables[0];


                return VTables;
            }
        }

        /// <summary>
        /// When the field is still empty, the getter reads the instance's current vtable pointer
        /// into a new one-entry table. Dispose relies on this snapshot when no managed table has
        /// been stored.
        /// </summary>
        internal virtual CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                {
                    __vtables.Tables = new IntPtr[1];
                    __vtables.Tables[0] = *(IntPtr*) __Instance;
                }
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        protected CppSharp.Runtime.VTables __vtables;

        /// <summary>
        /// Installs the managed table only when the current tables are marked transient, and stores
        /// the shared VTables the loader returns.
        /// </summary>
        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }
    }
}
