/*
 * Wraps a native input device object behind a managed handle, passing each instance call through a
 * DllImport entry with __Instance as the object pointer. A wrapper either owns its 32-byte block,
 * allocated by the value-copy or copy constructor and freed on Dispose, or only points at memory
 * held elsewhere, as with __CreateInstance from a pointer. A process-wide map from native address
 * to a weak reference lets __GetOrCreateInstance reuse a live wrapper for the same address. The
 * static Start, Stop and Control overloads need no instance and pass a device type instead.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    public unsafe class BInputDevice : IDisposable
    {
        /// <summary>
        /// Address of the native object; zero means none was attached or the wrapper is disposed,
        /// and instance methods pass it on to native code as it is.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// True only when this wrapper allocated the block itself; it decides whether Dispose frees
        /// the block and, through Dispose() and the finalizer, whether the native destructor runs.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Size is pinned at 32 bytes, so sizeof(__Internal) sets the size of every AllocHGlobal
        /// here; the reserved buffer fills the space after fName and fType.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 32)]
        internal struct __Internal
        {
            internal global::System.IntPtr fName;

            internal global::Fentato.Interface.InputDeviceType fType;

            internal BInputDevice.__Internal._reservedFixedBuffer _reserved;

            /// <summary>
            /// Size = 16 pads this buffer beyond its single uint field.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 16)]
            [UnsafeValueType]
            public struct _reservedFixedBuffer
            {
                public uint FixedElementField;
            }

            /// <summary>
            /// Copy constructor entry point, called by the managed copy constructor below.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BInputDeviceC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

            /// <summary>
            /// Non-deleting native destructor: it tears the object down in place and leaves
            /// releasing the block to Dispose, which frees it only when owned.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BInputDeviceD2Ev")]
            internal static extern void dtor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BInputDevice4NameEv")]
            internal static extern global::System.IntPtr Name(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BInputDevice4TypeEv")]
            internal static extern global::Fentato.Interface.InputDeviceType Type(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK12BInputDevice9IsRunningEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsRunning(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BInputDevice5StartEv")]
            internal static extern int Start(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BInputDevice4StopEv")]
            internal static extern int Stop(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BInputDevice7ControlEjP8BMessage")]
            internal static extern int Control(global::System.IntPtr __instance, uint code, global::System.IntPtr message);

            /// <summary>
            /// These overloads take a device type instead of an instance pointer, so they need no
            /// wrapper.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BInputDevice5StartE17input_device_type")]
            internal static extern int Start(global::Fentato.Interface.InputDeviceType type);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BInputDevice4StopE17input_device_type")]
            internal static extern int Stop(global::Fentato.Interface.InputDeviceType type);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN12BInputDevice7ControlE17input_device_typejP8BMessage")]
            internal static extern int Control(global::Fentato.Interface.InputDeviceType type, uint code, global::System.IntPtr message);
        }

        /// <summary>
        /// Weak references keep the map from holding wrappers alive; once a wrapper is collected,
        /// lookups for its address fail and a new wrapper gets created.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BInputDevice>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BInputDevice>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, BInputDevice managed)
        {
            // The indexer overwrites any earlier entry for the same address, so the most recently
            // recorded wrapper wins.
            NativeToManagedMap[native] = new WeakReference<BInputDevice>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BInputDevice managed)
        {
            managed = default;
            // Succeeds only when the entry exists and its target is still alive; in every other
            // case managed stays null.
            return NativeToManagedMap.TryGetValue(native, out var weakManaged) && weakManaged.TryGetTarget(out managed);
        }

        /// <summary>
        /// The returned wrapper does not own the memory and is not entered in the map.
        /// </summary>
        internal static BInputDevice __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.BInputDevice((__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Example: with saveInstance false, two calls for the same unmapped address return two
        /// distinct wrappers; with true, the second call finds the first through the map while it
        /// is still alive.
        /// </summary>
        internal static BInputDevice __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var managed))
                return (BInputDevice) managed;

            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        internal static BInputDevice __CreateInstance(BInputDevice.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BInputDevice(native, skipVTables);
        }

        /// <summary>
        /// Allocates an unmanaged block and copies the struct bitwise, so pointer fields such as
        /// fName still refer to the source's memory; the caller takes ownership of the block.
        /// </summary>
        private static void* __CopyValue(BInputDevice.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BInputDevice.__Internal));
            *(global::Fentato.Interface.BInputDevice.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The block made by __CopyValue belongs to this wrapper, which records itself so later
        /// pointer lookups return it.
        /// </summary>
        private BInputDevice(global::Fentato.Interface.BInputDevice.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// A null pointer leaves __Instance at zero, which makes Dispose return immediately.
        /// </summary>
        protected BInputDevice(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        /// <summary>
        /// Allocates this wrapper's own 32 bytes and runs the native copy constructor on them with
        /// the source object, so pointers such as fName are not shared with the source. The source
        /// must not be null and must still hold live memory.
        /// </summary>
        public BInputDevice(global::Fentato.Interface.BInputDevice _0)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BInputDevice.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor(__Instance, _0.__Instance);
        }

        ~BInputDevice()
        {
            // Finalizer path: only an owning wrapper runs the native destructor and frees its
            // block; a wrapper over borrowed memory is just removed from the map.
            Dispose(disposing: false, __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, __ownsNativeInstance);
            // Suppressing finalization avoids a second Dispose; even if it ran, the zeroed
            // __Instance would make it return at the guard.
            GC.SuppressFinalize(this);
        }

        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;

            // The map entry is removed first so no lookup can hand out this wrapper while its
            // native object is being torn down.
            NativeToManagedMap.TryRemove(__Instance, out _);
            // The destructor must run before FreeHGlobal because it works on the object's memory.
            if (callNativeDtor)
                __Internal.dtor((__Instance));

            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Zeroing the address makes any later Dispose return at the guard above.
            __Instance = IntPtr.Zero;
        }

        public string Name()
        {
            // The native call returns a string pointer; GetString decodes it as UTF-8 into a new
            // managed string, and the native buffer is not freed here.
            var __ret = __Internal.Name((__Instance));
            var __result0 = CppSharp.Runtime.MarshalUtil.GetString(global::System.Text.Encoding.UTF8, __ret);
            return __result0;
        }

        public global::Fentato.Interface.InputDeviceType Type()
        {
            var __ret = __Internal.Type((__Instance));
            return __ret;
        }

        public bool IsRunning()
        {
            var __ret = __Internal.IsRunning((__Instance));
            return __ret;
        }

        /// <summary>
        /// 0 on success, an error number otherwise
        /// </summary>
        public int Start()
        {
            var __ret = __Internal.Start((__Instance));
            return __ret;
        }

        /// <summary>
        /// 0 on success, an error number otherwise
        /// </summary>
        public int Stop()
        {
            var __ret = __Internal.Stop((__Instance));
            return __ret;
        }

        /// <summary>
        /// 0 on success, an error number otherwise
        /// </summary>
        public int Control(uint code, global::Fentato.App.BMessage message)
        {
            // A null message is passed as a null pointer rather than raising an exception.
            var __arg1 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __ret = __Internal.Control((__Instance), code, __arg1);
            return __ret;
        }

        /// <summary>
        /// 0 on success, an error number otherwise
        /// </summary>
        public static int Start(global::Fentato.Interface.InputDeviceType type)
        {
            // Acts by device type alone, so it can be called before any BInputDevice wrapper
            // exists.
            var __ret = __Internal.Start(type);
            return __ret;
        }

        /// <summary>
        /// 0 on success, an error number otherwise
        /// </summary>
        public static int Stop(global::Fentato.Interface.InputDeviceType type)
        {
            var __ret = __Internal.Stop(type);
            return __ret;
        }

        /// <summary>
        /// 0 on success, an error number otherwise
        /// </summary>
        public static int Control(global::Fentato.Interface.InputDeviceType type, uint code, global::Fentato.App.BMessage message)
        {
            // As in the instance overload, a null message becomes a null pointer.
            var __arg2 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __ret = __Internal.Control(type, code, __arg2);
            return __ret;
        }
    }
}
