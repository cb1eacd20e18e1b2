using System;
using System.Runtime.InteropServices;
using Fentato;

namespace Fentato.Interface
{
    /// <summary>
    /// <para>BScreen encapsulates access to a screen (also known as a display)</para>
    /// <para>being used by the Application Server. A BScreen may represent any</para>
    /// <para>screen currently attached to a system, thus enabling control over</para>
    /// <para>multiple displays.</para>
    /// </summary>
    unsafe public class BScreen : IDisposable
    {
        /// <summary>
        /// The native object holds a single pointer field, so 8 bytes is the whole block that gets
        /// allocated for it. Any field added here must also change Size, or the allocations in the
        /// constructors and in __CopyValue will be too small.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct __Internal
        {
            /// <summary>
            /// This is the only native field. Managed code never reads it directly; it only fixes
            /// the layout the native constructor writes into.
            /// </summary>
            internal global::System.IntPtr fScreen;
            /// <summary>
            /// This binds the base-object constructor for a screen id. The id struct is passed by
            /// value, so callers must dereference a managed ScreenId into its raw struct first.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreenC2E9screen_id")]
            [global::System.Security.SuppressUnmanagedCodeSecurityAttribute]
            internal static extern void ctor(global::System.IntPtr __instance, Fentato.Interface.ScreenId.__Internal id);

            /// <summary>
            /// This binds the constructor taking a window pointer. The wrapper passes IntPtr.Zero
            /// when no window is given.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreenC2EP7BWindow")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr window);

            /// <summary>
            /// This runs the native destructor in place. It does not free the memory, so Dispose
            /// must free the block separately afterwards.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreenD2Ev")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern void dtor(global::System.IntPtr __instance);

            /// <summary>
            /// The native bool is one byte, so it is marshalled as I1. The default four-byte
            /// marshalling would read junk in the upper bytes.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen7IsValidEv")]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern bool IsValid(global::System.IntPtr __instance);

            /// <summary>
            /// Returns a status code rather than a bool. A non-zero value means no further screen
            /// was found.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen9SetToNextEv")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int SetToNext(global::System.IntPtr __instance);

            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen10ColorSpaceEv")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern Fentato.Interface.ColorSpace ColorSpace(global::System.IntPtr __instance);

            /// <summary>
            /// The native method returns the rectangle by value. Under this calling convention the
            /// caller passes a hidden pointer for the result as the first argument, ahead of the
            /// instance pointer.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen5FrameEv")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern void Frame(global::System.IntPtr @return, global::System.IntPtr __instance);

            /// <summary>
            /// The screen id struct comes back by value and is copied into a managed wrapper by the
            /// caller.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen2IDEv")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern Fentato.Interface.ScreenId.__Internal ID(global::System.IntPtr __instance);

            /// <summary>
            /// The status code is marshalled as a four-byte integer and returned unchanged to the
            /// caller.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen14WaitForRetraceEv")]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I4)]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int WaitForRetrace(global::System.IntPtr __instance);

            /// <summary>
            /// The timeout is a 64-bit count of microseconds, matching the long overload below.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen14WaitForRetraceEl")]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I4)]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int WaitForRetrace(global::System.IntPtr __instance, long timeout);

            /// <summary>
            /// This overload comes from the glue library rather than the system library, because
            /// the colour is passed as a struct by value.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen13IndexForColorE9rgb_color")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern byte IndexForColor(global::System.IntPtr __instance, Fentato.Interface.RgbColor.__Internal color);

            /// <summary>
            /// This overload passes the colour as four separate bytes and is bound straight to the
            /// system library.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen13IndexForColorEhhhh")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern byte IndexForColor(global::System.IntPtr __instance, byte red, byte green, byte blue, byte alpha);

            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen13ColorForIndexEh")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern Fentato.Interface.RgbColor.__Internal ColorForIndex(global::System.IntPtr __instance, byte index);

            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen11InvertIndexEh")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern byte InvertIndex(global::System.IntPtr __instance, byte index);

            /// <summary>
            /// Returns a pointer owned by the native side. The managed wrapper built from it must
            /// not free it.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen8ColorMapEv")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern global::System.IntPtr ColorMap(global::System.IntPtr __instance);

            /// <summary>
            /// The native signature takes a pointer to a bitmap pointer. The caller must therefore
            /// pass the address of a variable that holds the bitmap pointer, not the bitmap pointer
            /// itself.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen9GetBitmapEPP7BBitmapbP5BRect")]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I4)]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern global::System.Int32 GetBitmap(global::System.IntPtr __instance,
                global::System.IntPtr _bitmap, bool drawCursor, global::System.IntPtr frame);

            /// <summary>
            /// Unlike GetBitmap, this takes the bitmap pointer directly. A null frame pointer is
            /// passed through to the native side as is.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen10ReadBitmapEP7BBitmapbP5BRect")]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I4)]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern global::System.Int32 ReadBitmap(global::System.IntPtr __instance,
                global::System.IntPtr bitmap, bool drawCursor, global::System.IntPtr frame);

            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen12DesktopColorEv")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern Fentato.Interface.RgbColor.__Internal DesktopColor(global::System.IntPtr __instance);

            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen12DesktopColorEj")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern Fentato.Interface.RgbColor.__Internal DesktopColor(global::System.IntPtr __instance, uint workspace);

            /// <summary>
            /// When stick is true, the colour is also meant to persist beyond the current session.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen15SetDesktopColorE9rgb_colorb")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern void SetDesktopColor(global::System.IntPtr __instance,
                Fentato.Interface.RgbColor.__Internal color, bool stick);

            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen15SetDesktopColorE9rgb_colorjb")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern void SetDesktopColor(global::System.IntPtr __instance,
                Fentato.Interface.RgbColor.__Internal color, uint workspace, bool stick);

            /// <summary>
            /// The mode structures are exposed only as raw int pointers. Callers must supply
            /// buffers laid out the way the native side expects.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen11ProposeModeEPiPKiS2_")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int ProposeMode(global::System.IntPtr __instance, int* target, int* low, int* high);

            /// <summary>
            /// The native side allocates the mode list and writes it and its count through the two
            /// out-pointers. Releasing that list is the caller's job.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen11GetModeListEPPiPj")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int GetModeList(global::System.IntPtr __instance, int** _modeList, uint* _count);

            [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen7GetModeEPi")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int GetMode(global::System.IntPtr __instance, int* mode);

            [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen7GetModeEjPi")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int GetMode(global::System.IntPtr __instance, uint workspace, int* mode);

            [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen7SetModeEPib")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int SetMode(global::System.IntPtr __instance, int* mode, bool makeDefault);

            [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen7SetModeEjPib")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int SetMode(global::System.IntPtr __instance, uint workspace, int* mode, bool makeDefault);

            [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen13GetDeviceInfoEPi")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int GetDeviceInfo(global::System.IntPtr __instance, int* info);

            [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen14GetMonitorInfoEPi")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int GetMonitorInfo(global::System.IntPtr __instance, int* info);

            /// <summary>
            /// Low and high are written through the out-pointers. Mode is read as input.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen19GetPixelClockLimitsEPiPjS1_")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int GetPixelClockLimits(global::System.IntPtr __instance, int* mode, uint* _low, uint* _high);

            [global::System.Runtime.InteropServices.DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen20GetTimingConstraintsEPi")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int GetTimingConstraints(global::System.IntPtr __instance, int* timingConstraints);

            /// <summary>
            /// The state is passed through unchecked. Any value reaches the native side.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen7SetDPMSEj")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int SetDPMS(global::System.IntPtr __instance, uint state);

            /// <summary>
            /// The state bitmask is unsigned, so it is marshalled as U4 to keep the high bit from
            /// turning negative.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen9DPMSStateEv")]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U4)]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern uint DPMSState(global::System.IntPtr __instance);

            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen15DPMSCapabilitesEv")]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.U4)]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern uint DPMSCapabilites(global::System.IntPtr __instance);

            /// <summary>
            /// The brightness is written through the pointer. The return value is the status.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen13GetBrightnessEPf")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int GetBrightness(global::System.IntPtr __instance, float* brightness);

            [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BScreen13SetBrightnessEf")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern int SetBrightness(global::System.IntPtr __instance, float brightness);
        }

        /// <summary>
        /// This is the address of the native object. It becomes zero once the object is disposed,
        /// and every native call passes it as the instance pointer.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Maps native addresses to their managed wrappers. It holds weak references so that the
        /// map alone never keeps a wrapper alive. It is a concurrent dictionary because wrappers
        /// may be created and finalized on different threads.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<BScreen>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<BScreen>>();

        /// <summary>
        /// True only when this wrapper allocated the native block. It decides whether Dispose runs
        /// the destructor and frees the memory.
        /// </summary>
        protected bool __ownsNativeInstance;

        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BScreen managed)
        {
            // Overwrites any earlier entry for the same address, so the most recently recorded
            // wrapper wins.
            NativeToManagedMap[native] = new WeakReference<BScreen>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BScreen managed)
        {
            managed = default;
            // Fails both when the address is unknown and when the wrapper has already been
            // collected. In either case, managed ends up null.
            return NativeToManagedMap.TryGetValue(native, out var weakManaged) && weakManaged.TryGetTarget(out managed);
        }

        /// <summary>
        /// Wraps an existing native pointer without taking ownership and without recording a
        /// mapping. Returns null for a zero pointer.
        /// </summary>
        internal static BScreen __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            // Uses the protected constructor, which leaves __ownsNativeInstance false. Disposing
            // the result therefore never frees or destroys the native object.
            return new Fentato.Interface.BScreen(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns the wrapper that is already mapped for this address if one is still alive.
        /// Otherwise it creates a non-owning wrapper.
        /// </summary>
        internal static BScreen __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;

            // Reusing the live wrapper keeps a single managed identity per native object while
            // that wrapper exists.
            if (__TryGetNativeToManagedMapping(native, out var managed))
                return managed;

            var result = __CreateInstance(native, skipVTables);
            // A new wrapper is recorded only on request, so one-off wrappers do not accumulate
            // entries that would only be cleared on Dispose.
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Builds an owning wrapper from a struct value by copying it to unmanaged memory.
        /// </summary>
        internal static BScreen __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BScreen(native, skipVTables);
        }

        /// <summary>
        /// Copies the 8-byte struct into a fresh unmanaged block. The wrapper that receives it
        /// becomes the block's owner.
        /// </summary>
        private static void* __CopyValue(BScreen.__Internal native)
        {
             // The block has the struct's size, so for the layout above this allocates 8 bytes.
             var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BScreen.__Internal));
             *(global::Fentato.Interface.BScreen.__Internal*) ret = native;
             return ret.ToPointer();
        }

        /// <summary>
        /// Chains to the pointer constructor for the copied block, then marks ownership. The copy
        /// belongs to this wrapper, so Dispose frees it.
        /// </summary>
        private BScreen(global::Fentato.Interface.BScreen.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            // This is recorded after __Instance is set by the chained constructor. Recording
            // earlier would map a zero address.
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Wraps a pointer without owning it. A null pointer leaves __Instance at zero, which makes
        /// Dispose a no-op.
        /// </summary>
        protected BScreen(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }

        public BScreen(global::Fentato.Interface.ScreenId id)
        {
            // A null id throws here, before any allocation, because the id struct must be
            // dereferenced to be passed by value.
            var __arg0 = *((Fentato.Interface.ScreenId.__Internal*) (id == null ? throw new global::System.ArgumentNullException("id", "Cannot be null because it is passed by value.") : id.__Instance));
            // Allocates raw memory for the native object. The native constructor below then
            // initialises it in place.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BScreen.__Internal));
            // The block is owned here, so disposal both runs the destructor and frees the memory.
            __ownsNativeInstance = true;
            // The mapping is recorded before the native constructor runs, so the address is
            // already known while the object is being built.
            __RecordNativeToManagedMapping(__Instance, this);
            // The id struct read above is passed by value.
            global::Fentato.Interface.BScreen.__Internal.ctor((global::System.IntPtr) __Instance, __arg0);
        }

        public BScreen(global::Fentato.Interface.BWindow window)
        {
            // Same allocation as for the id constructor: this wrapper owns the block.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BScreen.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null window becomes a zero pointer. What the native constructor does with a zero
            // pointer is decided on the native side.
            global::Fentato.Interface.BScreen.__Internal.ctor((global::System.IntPtr) __Instance, window == null ? global::System.IntPtr.Zero : ((global::Fentato.Interface.BWindow)window).__Instance);
        }

        /// <summary>
        /// <para>Creates a BScreen for the system's main display.</para>
        /// </summary>
        public BScreen() : this(global::Fentato.Interface.Symbols.B_MAIN_SCREEN_ID)
        {
        }

        /// <summary>
        /// The finalizer runs only if Dispose was not called. It uses the ownership flag for both
        /// arguments, so a non-owning wrapper never calls the native destructor.
        /// </summary>
        ~BScreen()
        {
            // Runs on the finalizer thread. It must not touch other managed objects, and the shown
            // path only uses this object's pointer and the static map.
            Dispose(disposing: false, __ownsNativeInstance);
        }

        public void Dispose()
        {
            // Passing the ownership flag as callNativeDtor means the destructor runs only on
            // objects this wrapper created.
            Dispose(disposing : true, __ownsNativeInstance);
            // After an explicit Dispose the finalizer would find a zero pointer anyway.
            // Suppressing it saves a queue entry on the collector.
            GC.SuppressFinalize(this);
        }

        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            // A zero pointer means the object was never attached or was already disposed, so
            // calling Dispose twice is harmless.
            if (__Instance == IntPtr.Zero)
                return;

            // The map entry is removed before the memory is released. Otherwise a lookup on
            // another thread could hand out a wrapper for freed memory.
            NativeToManagedMap.TryRemove(__Instance, out _);
            // The destructor runs before the memory is freed, because it still works inside that
            // block.
            if (callNativeDtor)
                __Internal.dtor(__Instance);
            // Only memory allocated by this wrapper is freed. Non-owning wrappers leave the native
            // object to whoever created it.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Clearing the pointer makes later calls to Dispose return early.
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// <para>Returns true if display is present and initialized, false if error.</para>
        /// </summary>
        /// <remarks>
        /// <para>Returns whether or not the BScreen is connected to a valid display;</para>
        /// </remarks>
        public bool IsValid()
        {
            // Returns false for a screen that is not connected. The other calls do not check this,
            // so callers should check it first.
            var __ret = __Internal.IsValid(__Instance);
            return __ret;
        }

        /// <summary>
        /// <para>Retrieves the BScreen for the next screen configured on the system,</para>
        /// <para>false if none left</para>
        /// </summary>
        /// <remarks>
        /// <para>Retreive the BScreen for the next display on the system. Every call</para>
        /// <para>to this method iterates through the list of displays. If there are</para>
        /// <para>no more displays, it returns B_BAD_INDEX.</para>
        /// </remarks>
        public int SetToNext()
        {
            // Moves this same object on to the next screen. The status is non-zero when no further
            // screen exists.
            var __ret = __Internal.SetToNext(__Instance);
            return __ret;
        }

        /// <summary>
        /// <para>Returns the color space currently used by the display.</para>
        /// </summary>
        /// <remarks>
        /// <para>Returns the color space used by the display. The most common value</para>
        /// <para>is B_RGB32, but the other available values are defined in ColorSpace.</para>
        /// </remarks>
        public Fentato.Interface.ColorSpace ColorSpace()
        {
            var __ret = __Internal.ColorSpace(__Instance);
            return __ret;
        }

        /// <summary>
        /// <para>Returns the display's resolution.</para>
        /// </summary>
        /// <remarks>
        /// <para>Returns the resolution of the display, defined as the top left corner at</para>
        /// <para>(0, 0) and the bottom right corner at (width - 1, height - 1). Even if the</para>
        /// <para>display is stretched beyond its physical resolution, the system can still</para>
        /// <para>report it at the native resolution.</para>
        /// </remarks>
        public Fentato.Interface.BRect Frame()
        {
            // A zeroed struct on the stack receives the result. Its address is passed as the
            // hidden return pointer.
            var __ret = new Fentato.Interface.BRect.__Internal();
            // Argument order is return slot first, then instance. Swapping them would write the
            // rectangle over the native object.
            __Internal.Frame((IntPtr) (&__ret), __Instance);
            // The stack struct is copied into a new managed BRect before the stack frame ends.
            return Fentato.Interface.BRect.__CreateInstance(__ret);
        }

        /// <summary>
        /// <para>Returns the ScreenId structure that represents the attached screen.</para>
        /// </summary>
        /// <remarks>
        /// <para>Returns the ScreenID of this attached screen.</para>
        /// </remarks>
        public Fentato.Interface.ScreenId ID()
        {
            var __ret = __Internal.ID(__Instance);
            // Wraps the returned id by value, so it stays valid after this BScreen is disposed.
            return Fentato.Interface.ScreenId.__CreateInstance(__ret);
        }

        /// <summary>
        /// <para>Indefinitely blocks to wait for the next tick</para>
        /// <para>of the vertical retrace timer</para>
        /// </summary>
        /// <remarks>
        /// <para>Blocks to get a new tick delivered by the vertical retrace timer.</para>
        /// </remarks>
        public int WaitForRetrace()
        {
            // Blocks with no timeout. The returned status is passed through unchanged.
            var __ret = __Internal.WaitForRetrace(__Instance);
            return __ret;
        }

        /// <summary>
        /// <para>Block for up to as long as indicated by timeout for a new</para>
        /// <para>retrace tick - a negative timeout is interpreted literally, as in</para>
        /// <para>"efficiently sleep for as long as this".</para>
        /// </summary>
        /// <remarks>
        /// <para>Blocks to get a new tick delivered by the vertical retrace timer, waiting</para>
        /// <para>for no longer than the specified timeout (in microseconds).</para>
        /// </remarks>
        public int WaitForRetrace(long timeout)
        {
            // The timeout is in microseconds. The sign is passed through and handled by the native
            // side.
            var __ret = __Internal.WaitForRetrace(__Instance, timeout);
            return __ret;
        }

        /// <summary>
        /// <para>Returns an 8-bit palette index nearest to the requested RGBA color.</para>
        /// </summary>
        /// <remarks>
        /// <para>Given the requested color, returns the nearest palette colors as an</para>
        /// <para>index. This method is commonly used to supply an index to the</para>
        /// <para>SetCursor(uint8*) version of BView::SetCursor().</para>
        /// </remarks>
        public byte IndexForColor(Fentato.Interface.RgbColor color)
        {
            // A null colour throws, because the struct must be dereferenced to pass it by value.
            var __arg0 = color == null ? throw new global::System.ArgumentNullException("color", "Cannot be null because it is passed by value.") : color.__Instance;
            // Reads the managed colour's native struct and passes a copy of it.
            var __ret = __Internal.IndexForColor(__Instance, *(Fentato.Interface.RgbColor.__Internal*) __arg0);
            return __ret;
        }

        /// <summary>
        /// Alpha defaults to 255, i.e. fully opaque. The bytes are sent to the native side as they
        /// are.
        /// </summary>
        public byte IndexForColor(byte red, byte green, byte blue, byte alpha = (byte) 255)
        {
            var __ret = __Internal.IndexForColor(__Instance, red, green, blue, alpha);
            return __ret;
        }

        /// <summary>
        /// <para>Returns the color at a specific palette index.</para>
        /// </summary>
        /// <remarks>
        /// <para>Given an index, returns the color that exists at that point in the</para>
        /// <para>palette in a return-by-value rgb_color structure.</para>
        /// </remarks>
        public Fentato.Interface.RgbColor ColorForIndex(byte index)
        {
            var __ret = __Internal.ColorForIndex(__Instance, index);
            // Copies the returned colour struct into a new managed wrapper.
            return Fentato.Interface.RgbColor.__CreateInstance(__ret);
        }

        /// <summary>
        /// <para>Returns the appropriate inverse index for the palette index</para>
        /// </summary>
        /// <remarks>
        /// <para>Returns the appropriate inverse index for the palette index.</para>
        /// <para>If the index is invalid, 0 will be returned.</para>
        /// </remarks>
        public byte InvertIndex(byte index)
        {
            // Invalid indices are handled on the native side. This wrapper does not range-check
            // them.
            var __ret = __Internal.InvertIndex(__Instance, index);
            return __ret;
        }

        /// <summary>
        /// <para>Returns a pointer to an array color_map structures that represent the</para>
        /// <para>color palette of the display. This may only be called on an 8-bit display.</para>
        /// </summary>
        /// <remarks>
        /// <para>Returns the color palette in the form of a color_map structure. This</para>
        /// <para>method should only be called when the color space is B_COLOR_8_BIT.</para>
        /// <para>If called when the display is running in a different color space,</para>
        /// <para>trouble ahoy!</para>
        /// </remarks>
        public Fentato.Interface.ColorMap ColorMap()
        {
            // The returned pointer belongs to the native side.
            var __ret = __Internal.ColorMap(__Instance);
            // Reuses a recorded wrapper for the same address if one is alive. Otherwise it creates
            // a wrapper that does not own the palette.
            return Fentato.Interface.ColorMap.__GetOrCreateInstance(__ret);
        }

        /// <summary>
        /// <para>Writes the current display into a new bitmap, returned in _bitmap.</para>
        /// </summary>
        /// <remarks>
        /// <para>Places the current graphics card contents into a new RAM-based</para>
        /// <para>bitmap. This method does the same thing as ReadBitmap(), but will</para>
        /// <para>optionally compose onto the screen grab the mouse cursor before returning.</para>
        /// </remarks>
        public int GetBitmap(out global::Fentato.Interface.BBitmap _bitmap, bool drawCursor = true, Fentato.Interface.BRect frame = null)
        {
            // The native side allocates the bitmap and writes its pointer through the address of
            // this local, the pointer-to-pointer it expects.
            var __arg0 = global::System.IntPtr.Zero;
            // A null frame becomes a zero pointer, which passes no rectangle to the native call.
            var __arg2 = frame is null ? global::System.IntPtr.Zero : frame.__Instance;
            // The address of the local is taken while this frame is live, and the native call
            // finishes before the method returns.
            var __ret = __Internal.GetBitmap(__Instance, new IntPtr(&__arg0), drawCursor, __arg2);
            _bitmap = global::Fentato.Interface.BBitmap.__GetOrCreateInstance(__arg0, false);
            return __ret;
        }

        /// <summary>
        /// <para>Stores the current display into the provided bitmap.</para>
        /// </summary>
        /// <remarks>
        /// <para>Places the current graphics card contents into the provided RAM-based</para>
        /// <para>bitmap. This method does the same thing as GetBitmap(), but won't</para>
        /// <para>compose the mouse cursor onto the screen grab.</para>
        /// </remarks>
        public int ReadBitmap(Fentato.Interface.BBitmap bitmap, bool drawCursor = true, Fentato.Interface.BRect frame = null)
        {
            // Unlike GetBitmap, the bitmap pointer itself is passed here, matching the native
            // signature that takes a single pointer.
            var __arg0 = bitmap is null ? global::System.IntPtr.Zero : ((global::Fentato.Interface.BBitmap)bitmap).__Instance;
            // A null frame is passed as a zero pointer.
            var __arg2 = frame is null ? global::System.IntPtr.Zero : frame.__Instance;
            var __ret = __Internal.ReadBitmap(__Instance, __arg0, drawCursor, __arg2);
            return __ret;
        }

        /// <summary>
        /// <para>Returns the current workspace's desktop color.</para>
        /// </summary>
        /// <remarks>
        /// <para>Returns the color of the current workspace's desktop in the form of an</para>
        /// <para>RGB color structure.</para>
        /// </remarks>
        public Fentato.Interface.RgbColor DesktopColor()
        {
            // Copies the returned colour struct into a new managed wrapper.
            var __ret = __Internal.DesktopColor(__Instance);
            return Fentato.Interface.RgbColor.__CreateInstance(__ret);
        }

        /// <summary>
        /// <para>Returns the desktop color for a specific workspace, taken from</para>
        /// <para>the values in Settings.</para>
        /// </summary>
        /// <remarks>
        /// <para>Returns the color of the specified workspace's desktop in the form of an</para>
        /// <para>RGB color structure.</para>
        /// </remarks>
        public Fentato.Interface.RgbColor DesktopColor(uint workspace)
        {
            // Workspace is an unsigned index passed unchecked to the native side.
            var __ret = __Internal.DesktopColor(__Instance, workspace);
            return Fentato.Interface.RgbColor.__CreateInstance(__ret);
        }

        /// <summary>
        /// <para>Sets the desktop color (via SetDesktopColor) and, if stick is true,</para>
        /// <para>saves the new color to the Desktop preferences file to load on</para>
        /// <para>system startup.</para>
        /// </summary>
        /// <remarks>
        /// <para>Sets the current workspace's desktop color. If stick is true, the</para>
        /// <para>workspace's color will be saved to its disk-based preferences.</para>
        /// </remarks>
        public void SetDesktopColor(Fentato.Interface.RgbColor color, bool stick = true)
        {
            // Throws on null before any native call, so the desktop colour is left as it was.
            var __arg0 = color == null ? throw new global::System.ArgumentNullException("color", "Cannot be null because it is passed by value.") : color.__Instance;
            // The colour struct is copied and passed by value. Later changes to the managed colour
            // do not affect it.
            __Internal.SetDesktopColor(__Instance, *(Fentato.Interface.RgbColor.__Internal*) __arg0, stick);
        }

        /// <summary>
        /// <para>Sets a specific workspace's desktop color and, if stick is true, saves</para>
        /// <para>the new color to the Desktop preferences file to load on system startup.</para>
        /// </summary>
        /// <remarks>
        /// <para>Sets the specified workspace's desktop color. If stick is true, the</para>
        /// <para>workspace's color will be saved to its disk-based preferences when the</para>
        /// <para>workspace isn't the current one.</para>
        /// </remarks>
        public void SetDesktopColor(global::Fentato.Interface.RgbColor color, uint workspace, bool stick = true)
        {
            // Same null rule as the overload without a workspace.
            var __arg0 = color == null ? throw new global::System.ArgumentNullException("color", "Cannot be null because it is passed by value.") : color.__Instance;
            // Workspace sits between the colour and stick, matching the native argument order.
            __Internal.SetDesktopColor(__Instance, *(Fentato.Interface.RgbColor.__Internal*) __arg0, workspace, stick);
        }

        /// <summary>
        /// <para>This method uses the BScreen as a go-between to return vital information</para>
        /// <para>about the attached display to a client. In all likelihood, calling this</para>
        /// <para>method and interpreting its results will be required before using this class</para>
        /// <para>in any meaningful manner. Presently, SetMode() only deals with B_8_BIT_640x480</para>
        /// <para>and B_32_BIT_640x480. Many new modes can be set by tweaking display_mode's members</para>
        /// <para>however conforming to an ADCP-compliant video card.</para>
        /// </summary>
        /// <remarks>
        /// <para>Proposes a resolution and bit depth for the display. target carries the</para>
        /// <para>display_mode to be proposed, with low and high defining the lower and</para>
        /// <para>upper bounds. The parameters for low and high are as follows:</para>
        /// <para>- low defines the lowest acceptable value for refresh rate, horizontal</para>
        /// <para>blank timings, and horizontal sync timings. Could be set as NULL if you</para>
        /// <para>wish to use high only.</para>
        /// <para>- high defines the highest acceptable value for refresh rate, horizontal</para>
        /// <para>blank timings, and horizontal sync timings. Could be set as NULL if you</para>
        /// <para>wish to use low only.</para>
        /// <para>After the call, any modifications made to target will signal a suggested</para>
        /// <para>alteration for the client to use.</para>
        /// </remarks>
        /// <param name="target"></param>
        /// <param name="low"></param>
        /// <param name="high"></param>
        public int ProposeMode(int* target, int* low, int* high)
        {
            // All three pointers go straight to the native side. The native side decides whether
            // low or high may be null.
            var __ret = __Internal.ProposeMode(__Instance, target, low, high);
            return __ret;
        }

        /// <summary>
        /// <para>Retrieves a list of modes supported by the system.</para>
        /// </summary>
        /// <remarks>
        /// <para>Returns a list of display_modes supported by the display adapter in</para>
        /// <para>the form of an array and a counter telling you the size of the array.</para>
        /// <para>After you have finished with the list, you should call free() on it</para>
        /// <para>to avoid a memory leak:</para>
        /// <para>display_mode *many_moments_ago;</para>
        /// <para>uint32 numitems;</para>
        /// <para>screen.GetModeList(&amp;many_moments_ago, &amp;numitems);</para>
        /// <para>// operation...</para>
        /// <para>free(many_moments_ago);</para>
        /// </remarks>
        public int GetModeList(int** _modeList, uint* _count)
        {
            // The list the native side writes through _modeList is not tracked by this wrapper.
            // Callers must release it themselves.
            var __ret = __Internal.GetModeList(__Instance, _modeList, _count);
            return __ret;
        }

        /// <summary>
        /// <para>Fills in mode with the display_mode structure that describes the</para>
        /// <para>current resolution and bit depth.</para>
        /// </summary>
        /// <remarks>
        /// <para>In lieu of the workspace ID parameter, returns the display_mode for the</para>
        /// <para>current workspace.</para>
        /// </remarks>
        /// <param name="mode"></param>
        public int GetMode(int* mode)
        {
            // Mode must point to a buffer large enough for the native structure.
            var __ret = __Internal.GetMode(__Instance, mode);
            return __ret;
        }

        /// <summary>
        /// <para>Fills in mode with the display_mode structure for the specified workspace.</para>
        /// </summary>
        /// <param name="mode"></param>
        public int GetMode(uint workspace, int* mode)
        {
            // Workspace is passed unchecked. The status reports failure.
            var __ret = __Internal.GetMode(__Instance, workspace, mode);
            return __ret;
        }

        /// <summary>
        /// <para>Applies the display_mode for the current workspace, changing the system's</para>
        /// <para>resolution and bit depth.</para>
        /// </summary>
        /// <remarks>
        /// <para>Applies the display mode to the system's graphics card, assigning it</para>
        /// <para>to the current workspace. This method may return an error code if</para>
        /// <para>there was a communication error with the app_server.</para>
        /// </remarks>
        /// <param name="mode"></param>
        /// <param name="makeDefault"></param>
        public int SetMode(int* mode, bool makeDefault)
        {
            // Mode is read from the caller's buffer. makeDefault is passed as given.
            var __ret = __Internal.SetMode(__Instance, mode, makeDefault);
            return __ret;
        }

        /// <summary>
        /// <para>Applies the display mode for the specified workspace, changing the</para>
        /// <para>system's resolution and bit depth.</para>
        ///
        /// <para>Applies the display mode to the system's graphics card, assigning it</para>
        /// <para>to the specified workspace. This method may return an error code if</para>
        /// <para>there was a communication error with the app_server.</para>
        /// </summary>
        public int SetMode(uint workspace, int* mode, bool makeDefault)
        {
            // Argument order matches the native signature: workspace, then mode, then makeDefault.
            var __ret = __Internal.SetMode(__Instance, workspace, mode, makeDefault);
            return __ret;
        }

        /// <summary>
        /// <para>Fills in info with a structure describing the connected display</para>
        /// <para>device. Returns a status_t, which may be an error code if there</para>
        /// <para>was a problem with the InterfaceKit.</para>
        /// </summary>
        /// <remarks>
        /// <para>Attempts to communicate with the display device in order to obtain vital</para>
        /// <para>information.</para>
        /// </remarks>
        public int GetDeviceInfo(int* info)
        {
            // Info must point to a buffer of the native structure's size. It is filled only on
            // success.
            var __ret = __Internal.GetDeviceInfo(__Instance, info);
            return __ret;
        }

        /// <summary>
        /// <para>GetMonitorInfo() is like GetDeviceInfo(), except it returns</para>
        /// <para>information about the monitor instead of the video adapter.</para>
        /// </summary>
        /// <remarks>
        /// <para>Attempts to communicate with the display device in order to obtain vital</para>
        /// <para>information about a connected monitor.</para>
        /// </remarks>
        public int GetMonitorInfo(int* info)
        {
            // Same buffer rule as GetDeviceInfo, applied to the monitor structure.
            var __ret = __Internal.GetMonitorInfo(__Instance, info);
            return __ret;
        }

        /// <summary>
        /// <para>Retrieves pixel clock limits from the display adapter.</para>
        /// </summary>
        /// <remarks>
        /// <para>Polls the monitor to determine the maximum pixel clock for each</para>
        /// <para>bit depth at the requested resolution, placing the results in</para>
        /// <para>the low and high arguments which are interpreted on a per-bit</para>
        /// <para>depth basis. To determine if there's a valid clock limit for the</para>
        /// <para>desired bit depth, use (i &lt; 4 &amp;&amp; 1 &lt;&lt; i &amp;&amp; EN_BITNUM)?1:0</para>
        /// </remarks>
        /// <param name="mode"></param>
        /// <param name="_low"></param>
        /// <param name="_high"></param>
        public int GetPixelClockLimits(int* mode, uint* _low, uint* _high)
        {
            // Mode is input. Low and high are written on return.
            var __ret = __Internal.GetPixelClockLimits(__Instance, mode, _low, _high);
            return __ret;
        }

        /// <summary>
        /// <para>Acquires the monitor's frequency capabilities.</para>
        /// </summary>
        /// <remarks>
        /// <para>Returns the display adapter's frequency capabilities as read from</para>
        /// <para>the monitor. timingConstraints follows this structure:</para>
        /// <para>[0] = vertical rate_low</para>
        /// <para>[1] = vertical rate_high</para>
        /// <para>[2] = horizontal rate_low</para>
        /// <para>[3] = horizontal rate_high</para>
        /// </remarks>
        public int GetTimingConstraints(int* timingConstraints)
        {
            // The buffer needs at least four ints for the rates listed above.
            var __ret = __Internal.GetTimingConstraints(__Instance, timingConstraints);
            return __ret;
        }

        /// <summary>
        /// <para>Applies a DPMS (Display Power Management Signaling) mode to the</para>
        /// <para>display. You can specify anything you like as the first parameter</para>
        /// <para>since the parameter is only checked at a later time by the backing</para>
        /// <para>driver.</para>
        /// </summary>
        /// <remarks>
        /// <para>Sets the display current shutdown and screensaver state to the one</para>
        /// <para>specified by the mode parameter.</para>
        /// </remarks>
        public int SetDPMS(uint state)
        {
            // The state is passed unchecked. Any check is left to the driver.
            var __ret = __Internal.SetDPMS(__Instance, state);
            return __ret;
        }

        /// <summary>
        /// <para>Returns the current DPMS mode for the display.</para>
        /// </summary>
        /// <remarks>
        /// <para>This method shows what mode the display is in, irregardless</para>
        /// <para>of what some client set it as when BScreen::SetDPMS() was</para>
        /// <para>called.</para>
        /// </remarks>
        public uint DPMSState()
        {
            // Reports the actual state, which may differ from the last value passed to SetDPMS.
            var __ret = __Internal.DPMSState(__Instance);
            return __ret;
        }

        /// <summary>
        /// <para>Returns a bitmask containing the current DPMS capabilities</para>
        /// <para>for the display adapter (although this should be reading the</para>
        /// <para>caps from the monitor).</para>
        /// </summary>
        /// <remarks>
        /// <para>Returns the current DPMS capabilities for the display.</para>
        /// </remarks>
        public uint DPMSCapabilites()
        {
            // The result is a bitmask of the supported states.
            var __ret = __Internal.DPMSCapabilites(__Instance);
            return __ret;
        }

        /// <summary>
        /// <para>Sets the monitor's brightness, 0 to 100%.</para>
        /// </summary>
        /// <param name="brightness"></param>
        public int SetBrightness(float brightness)
        {
            // The value is passed as given. No range check happens here.
            var __ret = __Internal.SetBrightness(__Instance, brightness);
            return __ret;
        }

        /// <summary>
        /// Converting an id creates a new owning BScreen each time. Callers must dispose each one,
        /// or the finalizer will release its native block.
        /// </summary>
        public static implicit operator global::Fentato.Interface.BScreen(Fentato.Interface.ScreenId id)
        {
            // A null id throws through the constructor.
            return new Fentato.Interface.BScreen(id);
        }

        /// <summary>
        /// Converting a window also creates a new owning BScreen that must be disposed.
        /// </summary>
        public static implicit operator global::Fentato.Interface.BScreen(Fentato.Interface.BWindow window)
        {
            // A null window becomes a zero pointer in the constructor.
            return new Fentato.Interface.BScreen(window);
        }
    }
}
