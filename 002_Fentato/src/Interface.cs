/*
 * Wraps three fixed-size unmanaged blocks (a 5324-byte KeyMap, a 64-byte MouseMap and a 12-byte
 * ScrollBarInfo) in disposable managed classes that share one pattern. Each class either allocates
 * its own block with Marshal.AllocHGlobal and owns it, or wraps an address it is given without
 * owning it. A static dictionary of weak references per class lets internal callers turn a native
 * address back into the wrapper already made for it. Dispose or the finalizer drops that
 * dictionary entry, frees the block only when owned, and zeroes the address so later calls do
 * nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Interface
    {
        /// <summary>
        /// Both public constructors allocate a new 5324-byte block and own it. The protected
        /// pointer constructor only borrows an existing one, and the private struct constructor
        /// copies a value into a new owned block.
        /// </summary>
        public unsafe class KeyMap : IDisposable
        {
            /// <summary>
            /// Sequential layout keeps declaration order, and every field is a multiple of four
            /// bytes, so no padding is added and Size 5324 equals the sum: fourteen 4-byte values
            /// (56), nine 512-byte maps (4608), five 128-byte blocks (640) and five 4-byte values
            /// (20).
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 5324)]
            internal struct __Internal
            {
                public uint version;

                public uint caps_key;

                public uint scroll_key;

                public uint num_key;

                public uint left_shift_key;

                public uint right_shift_key;

                public uint left_command_key;

                public uint right_command_key;

                public uint left_control_key;

                public uint right_control_key;

                public uint left_option_key;

                public uint right_option_key;

                public uint menu_key;

                public uint lock_settings;

                /// <summary>
                /// This is the first of nine 512-byte map blocks, each with room for 128 ints. It
                /// starts at offset 56, right after the fourteen leading uints, and each later map
                /// sits 512 bytes further on.
                /// </summary>
                public cb control_map;

                public cg option_caps_shift_map;

                public cf option_caps_map;

                public ci option_shift_map;

                public ch option_map;

                public bz caps_shift_map;

                public bx caps_map;

                public cj shift_map;

                public ce normal_map;

                /// <summary>
                /// The five 128-byte blocks start at offset 56 + 4608 = 4664, and each holds room
                /// for 32 ints.
                /// </summary>
                public bw acute_dead_key;

                public cd grave_dead_key;

                public ca circumflex_dead_key;

                public cc dieresis_dead_key;

                public ck tilde_dead_key;

                /// <summary>
                /// The five trailing uints start at offset 4664 + 640 = 5304 and end at 5324, the
                /// full block size.
                /// </summary>
                public uint acute_tables;

                public uint grave_tables;

                public uint circumflex_tables;

                public uint dieresis_tables;

                public uint tilde_tables;

                /// <summary>
                /// Binds a cdecl entry in the FentatoGlue library that takes the address to fill
                /// and the address to copy from. SuppressUnmanagedCodeSecurity skips the runtime
                /// security stack walk on each call.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue",
                    CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7key_mapC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

                /// <summary>
                /// Each nested struct only reserves raw bytes. Its declared Size sets the length,
                /// and FixedElementField names just the first element, so later elements are
                /// reached by pointer offsets from that field's address. This one spans 128 bytes.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 128)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct bw
                {
                    public int FixedElementField;
                }

                /// <summary>
                /// The 512-byte variant of the same pattern, holding 128 ints from
                /// FixedElementField onward.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 512)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct bx
                {
                    public int FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 512)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct bz
                {
                    public int FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 128)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct ca
                {
                    public int FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 512)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct cb
                {
                    public int FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 128)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct cc
                {
                    public int FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 128)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct cd
                {
                    public int FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 512)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct ce
                {
                    public int FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 512)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct cf
                {
                    public int FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 512)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct cg
                {
                    public int FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 512)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct ch
                {
                    public int FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 512)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct ci
                {
                    public int FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 512)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct cj
                {
                    public int FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 128)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct ck
                {
                    public int FixedElementField;
                }
            }

            /// <summary>
            /// Address of the unmanaged block. It is zero for a wrapper built from a null pointer
            /// and after disposal, and Dispose treats zero as already released.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// True only when this wrapper allocated the block itself. Dispose frees the block only
            /// in that case and leaves borrowed blocks to whoever allocated them.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Static and shared by all KeyMap wrappers on all threads, keyed by block address.
            /// Weak references let a listed wrapper still be collected and finalized.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.KeyMap>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.KeyMap>>();

            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.KeyMap @managed)
            {
                // The indexer replaces any earlier entry for the same address, so the most
                // recently recorded wrapper wins.
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.KeyMap>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.KeyMap @managed)
            {
                @managed = default;
                // Returns false both when nothing was recorded for the address and when the
                // recorded wrapper is no longer reachable.
                return NativeToManagedMap.TryGetValue(native, out global::System.WeakReference<global::Fentato.Interface.KeyMap> __result0) && __result0.TryGetTarget(out @managed);
            }

            internal static global::Fentato.Interface.KeyMap __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                // A zero address yields null. Any other address gets a new non-owning wrapper that
                // is not recorded in the map.
                return native == global::System.IntPtr.Zero ? null : new global::Fentato.Interface.KeyMap((void*) native, skipVTables);
            }

            internal static global::Fentato.Interface.KeyMap __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                // Order of checks: zero gives null, a live recorded wrapper is reused, and
                // otherwise a new borrowing wrapper is built. Example: two calls with the same
                // address and saveInstance true return one object. With saveInstance false and no
                // earlier record, each call returns a fresh wrapper.
                if (native == global::System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out global::Fentato.Interface.KeyMap __result0))
                    return __result0;
                var __object = __CreateInstance(native, skipVTables);
                // Recording is opt-in. The wrapper built here never owns the block, so disposing
                // it removes the entry but frees nothing.
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, __object);
                return __object;
            }

            internal static global::Fentato.Interface.KeyMap __CreateInstance(global::Fentato.Interface.KeyMap.__Internal native, bool skipVTables = false)
            {
                // The struct arrives by value and is copied into a new owned block, so later
                // changes to the caller's struct do not reach this wrapper.
                return new global::Fentato.Interface.KeyMap(native, skipVTables);
            }

            private static void* __CopyValue(global::Fentato.Interface.KeyMap.__Internal native)
            {
                // The allocation matches the struct's declared Size, so the whole value fits. The
                // caller takes ownership of the returned block.
                var ret = Marshal.AllocHGlobal(5324);
                *(global::Fentato.Interface.KeyMap.__Internal*) ret = native;
                return ret.ToPointer();
            }

            private KeyMap(global::Fentato.Interface.KeyMap.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                // Runs after the chained constructor has stored the copied address, so ownership
                // and the map entry both refer to the new block.
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            protected KeyMap(void* native, bool skipVTables = false)
            {
                // A null pointer leaves __Instance at zero, giving a wrapper that Dispose treats
                // as already released.
                if (native == null)
                    return;
                // Stores the address without copying or recording it. __ownsNativeInstance stays
                // false, so this wrapper never frees the block.
                __Instance = new global::System.IntPtr(native);
            }

            public KeyMap()
            {
                // AllocHGlobal does not zero memory, so the block's contents are unspecified until
                // something writes them.
                __Instance = Marshal.AllocHGlobal(5324);
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            public KeyMap(global::Fentato.Interface.KeyMap _0)
            {
                // Allocates a fresh owned block, then copies all 5324 bytes from the source by raw
                // struct assignment. _0 must be non-null and not yet disposed, because its address
                // is read directly.
                __Instance = Marshal.AllocHGlobal(5324);
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *((global::Fentato.Interface.KeyMap.__Internal*) __Instance) = *((global::Fentato.Interface.KeyMap.__Internal*) _0.__Instance);
            }

            ~KeyMap()
            {
                // Runs only when Dispose was not called, since Dispose suppresses finalization.
                // The ownership flag is passed so an owned block is still freed on collection.
                Dispose(false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(disposing: true, __ownsNativeInstance);
                // Stops the finalizer from running a second release after this one.
                GC.SuppressFinalize(this);
            }

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                // Zero means the block was never wrapped or is already released, so repeat calls
                // do nothing.
                if (__Instance == IntPtr.Zero)
                    return;
                global::System.WeakReference<global::Fentato.Interface.KeyMap> __dummy;
                // The entry is removed before the free, so a later lookup on the same address
                // cannot return this wrapper, even if the allocator hands that address out again.
                NativeToManagedMap.TryRemove(__Instance, out __dummy);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Zeroing marks the wrapper as released for the check at the top of this method.
                __Instance = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Wraps a 64-byte block with the same ownership rules as KeyMap. Public constructors
        /// allocate and own the block, the pointer constructor borrows it, and the static map
        /// returns the wrapper already recorded for an address.
        /// </summary>
        public unsafe class MouseMap : IDisposable
        {
            /// <summary>
            /// Its single field fills all 64 bytes, room for 16 four-byte unsigned values reached
            /// by offset from FixedElementField.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 64)]
            internal struct __Internal
            {
                public cl button;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue",
                    CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9mouse_mapC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

                [StructLayout(LayoutKind.Sequential, Size = 64)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct cl
                {
                    public uint FixedElementField;
                }
            }

            /// <summary>
            /// Zero before any block is set and after disposal, which makes Dispose return early.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            protected bool __ownsNativeInstance;

            /// <summary>
            /// Kept apart from the KeyMap dictionary, so one address can be recorded under each
            /// type without conflict.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.MouseMap>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.MouseMap>>();

            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.MouseMap @managed)
            {
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.MouseMap>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.MouseMap @managed)
            {
                @managed = default;
                // Fails when the address was never recorded or its wrapper has since become
                // unreachable.
                return NativeToManagedMap.TryGetValue(native, out global::System.WeakReference<global::Fentato.Interface.MouseMap> __result0) && __result0.TryGetTarget(out @managed);
            }

            internal static global::Fentato.Interface.MouseMap __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                return native == global::System.IntPtr.Zero ? null : new global::Fentato.Interface.MouseMap((void*) native, skipVTables);
            }

            internal static global::Fentato.Interface.MouseMap __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // Reuses a live recorded wrapper before building one, so a recorded address keeps
                // a single MouseMap object.
                if (__TryGetNativeToManagedMapping(native, out global::Fentato.Interface.MouseMap __result0))
                    return __result0;
                var __object = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, __object);
                return __object;
            }

            internal static global::Fentato.Interface.MouseMap __CreateInstance(global::Fentato.Interface.MouseMap.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.MouseMap(native, skipVTables);
            }

            private static void* __CopyValue(global::Fentato.Interface.MouseMap.__Internal native)
            {
                // 64 bytes matches the __Internal Size, so the struct assignment below fills the
                // block exactly.
                var ret = Marshal.AllocHGlobal(64);
                *(global::Fentato.Interface.MouseMap.__Internal*) ret = native;
                return ret.ToPointer();
            }

            private MouseMap(global::Fentato.Interface.MouseMap.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            protected MouseMap(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                // The address is borrowed: it is not recorded and this wrapper never frees it.
                __Instance = new global::System.IntPtr(native);
            }

            public MouseMap()
            {
                __Instance = Marshal.AllocHGlobal(64);
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            public MouseMap(global::Fentato.Interface.MouseMap _0)
            {
                // Copies all 64 bytes from the source block, so the source must still hold a
                // nonzero address.
                __Instance = Marshal.AllocHGlobal(64);
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *((global::Fentato.Interface.MouseMap.__Internal*) __Instance) = *((global::Fentato.Interface.MouseMap.__Internal*) _0.__Instance);
            }

            ~MouseMap()
            {
                // Frees an owned block if Dispose was never called.
                Dispose(false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(disposing: true, __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                global::System.WeakReference<global::Fentato.Interface.MouseMap> __dummy;
                NativeToManagedMap.TryRemove(__Instance, out __dummy);
                // Only owned blocks are freed. The map entry above is removed for borrowed blocks
                // as well.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Wraps a 12-byte block holding two one-byte fields and two ints, following the same
        /// own-or-borrow pattern as KeyMap.
        /// </summary>
        public unsafe class ScrollBarInfo : IDisposable
        {
            /// <summary>
            /// Sequential layout puts the two bytes at offsets 0 and 1, then adds two padding bytes
            /// so knob starts on the 4-byte boundary at offset 4 and min_knob_size at offset 8, for
            /// 12 bytes in total.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 12)]
            internal struct __Internal
            {
                public byte proportional;

                public byte double_arrows;

                public int knob;

                public int min_knob_size;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue",
                    CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN15scroll_bar_infoC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }

            public global::System.IntPtr __Instance { get; protected set; }

            protected bool __ownsNativeInstance;

            /// <summary>
            /// Static and shared across threads for all ScrollBarInfo wrappers. Weak references do
            /// not keep a listed wrapper alive.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.ScrollBarInfo>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.ScrollBarInfo>>();

            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.ScrollBarInfo @managed)
            {
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.ScrollBarInfo>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.ScrollBarInfo @managed)
            {
                @managed = default;
                return NativeToManagedMap.TryGetValue(native, out global::System.WeakReference<global::Fentato.Interface.ScrollBarInfo> __result0) && __result0.TryGetTarget(out @managed);
            }

            internal static global::Fentato.Interface.ScrollBarInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                return native == global::System.IntPtr.Zero ? null : new global::Fentato.Interface.ScrollBarInfo((void*) native, skipVTables);
            }

            internal static global::Fentato.Interface.ScrollBarInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // A live recorded wrapper is returned as is, so callers that saved an instance
                // keep getting the same object.
                if (__TryGetNativeToManagedMapping(native, out global::Fentato.Interface.ScrollBarInfo __result0))
                    return __result0;
                var __object = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, __object);
                return __object;
            }

            internal static global::Fentato.Interface.ScrollBarInfo __CreateInstance(global::Fentato.Interface.ScrollBarInfo.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.ScrollBarInfo(native, skipVTables);
            }

            private static void* __CopyValue(global::Fentato.Interface.ScrollBarInfo.__Internal native)
            {
                // 12 bytes covers the padding as well as the four fields, so copying the whole
                // struct stays within the block.
                var ret = Marshal.AllocHGlobal(12);
                *(global::Fentato.Interface.ScrollBarInfo.__Internal*) ret = native;
                return ret.ToPointer();
            }

            private ScrollBarInfo(global::Fentato.Interface.ScrollBarInfo.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            protected ScrollBarInfo(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                // Borrowed address: __ownsNativeInstance stays false and no map entry is added.
                __Instance = new global::System.IntPtr(native);
            }

            public ScrollBarInfo()
            {
                __Instance = Marshal.AllocHGlobal(12);
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            public ScrollBarInfo(global::Fentato.Interface.ScrollBarInfo _0)
            {
                // The whole 12-byte struct is assigned at once, so the padding bytes are copied
                // along with the fields. The source must be non-null and undisposed.
                __Instance = Marshal.AllocHGlobal(12);
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *((global::Fentato.Interface.ScrollBarInfo.__Internal*) __Instance) = *((global::Fentato.Interface.ScrollBarInfo.__Internal*) _0.__Instance);
            }

            ~ScrollBarInfo()
            {
                // Reached only when Dispose was skipped, and releases an owned block on
                // collection.
                Dispose(false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(disposing: true, __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                global::System.WeakReference<global::Fentato.Interface.ScrollBarInfo> __dummy;
                // Removing the entry before freeing keeps lookups from returning a wrapper whose
                // block is gone.
                NativeToManagedMap.TryRemove(__Instance, out __dummy);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Marks the wrapper as released, so later Dispose calls and the finalizer return
                // at the zero check.
                __Instance = IntPtr.Zero;
            }
        }
    }
}
