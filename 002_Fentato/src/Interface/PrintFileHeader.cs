/*
 * Wraps the 28-byte native print file header, the struct BPrintJob also embeds by value in its own
 * layout. Instances either wrap an existing native pointer without owning it, or allocate their
 * own unmanaged copy, either empty or copied from another header. Every wrapper that allocates is
 * recorded in a weak map from pointer to wrapper. Disposal removes the map entry and frees the
 * memory only when this wrapper owns it; no native destructor is called. Disposal clears
 * __Instance, so repeated disposal does nothing.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.Concurrent;
    using System.Security;

    public unsafe class PrintFileHeader : IDisposable
    {
        /// <summary>
        /// The layout must match the native header: 4 bytes for version, 4 for page_count, 8 for
        /// first_page and 12 reserved, 28 bytes in total.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 28)]
        internal struct __Internal
        {
            internal int version;

            internal int page_count;

            /// <summary>
            /// A 64-bit value at offset 8. The two ints before it already leave it 8-byte aligned,
            /// so no padding is needed.
            /// </summary>
            internal long first_page;

            internal fixed int _reserved[3];

            /// <summary>
            /// Imports the native copy constructor. The managed copy constructor copies the bytes
            /// directly and does not call it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN17print_file_headerC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
        }

        /// <summary>
        /// True for the three constructors that allocate. It decides whether Dispose frees
        /// __Instance.
        /// </summary>
        protected bool __ownsNativeInstance;

        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Shared by all threads. A lookup fails once the wrapper has been collected, even while
        /// the key is still present.
        /// </summary>
        internal static readonly ConcurrentDictionary<global::System.IntPtr, WeakReference<PrintFileHeader>> NativeToManagedMap = new ConcurrentDictionary<global::System.IntPtr, WeakReference<PrintFileHeader>>();

        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, PrintFileHeader managed)
        {
            NativeToManagedMap[native] = new WeakReference<PrintFileHeader>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out PrintFileHeader managed)
        {
            managed = null;
            return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
        }

        internal static PrintFileHeader __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new PrintFileHeader(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns null for a zero pointer and reuses a live recorded wrapper. Otherwise it makes a
        /// non-owning wrapper, recorded only if saveInstance is true.
        /// </summary>
        internal static PrintFileHeader __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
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

        internal static PrintFileHeader __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new PrintFileHeader(native, skipVTables);
        }

        private static void* __CopyValue(__Internal native)
        {
            // Allocates 28 bytes and writes the whole struct into them, so the new wrapper owns an
            // independent copy.
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The chained constructor only stores the pointer; ownership and the map entry are set
        /// afterwards.
        /// </summary>
        private PrintFileHeader(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Neither copies nor owns: disposing this wrapper leaves the native memory alone. A null
        /// pointer leaves __Instance zero.
        /// </summary>
        protected PrintFileHeader(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        public PrintFileHeader()
        {
            // Allocates owned memory of the header's size; no field is written here.
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        public PrintFileHeader(PrintFileHeader _0)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            // Copies all 28 bytes from the source header into the new memory. A null source throws
            // NullReferenceException when its __Instance is read.
            __RecordNativeToManagedMapping(__Instance, this);
            *((__Internal*) __Instance) = *((__Internal*) _0.__Instance);
        }

        ~PrintFileHeader()
        {
            // Runs on the finalizer thread; memory is freed only if owned.
            Dispose(false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// callNativeDtor is ignored, since the header has no native teardown here; only the map
        /// entry and owned memory are released.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == global::System.IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out _);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Clearing the pointer makes repeated Dispose calls return at the first check.
            __Instance = global::System.IntPtr.Zero;
        }
    }
}
