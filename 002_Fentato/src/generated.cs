/*
 * Wraps two native structures, a text run and an array of runs, as disposable managed objects that
 * each hold a pointer to an unmanaged block laid out like the native struct. A wrapper that
 * allocates gets its block from Marshal.AllocHGlobal, owns it, and has a FentatoGlue entry point
 * fill it. It also records the address in a static map of weak references, so a later lookup of
 * that address can return the existing wrapper. Wrappers built over a raw pointer neither own nor
 * register it unless asked. The two classes follow the same pattern separately and share no state.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Interface
    {
        public unsafe class TextRun : IDisposable
        {
            /// <summary>
            /// Mirrors the native layout, 56 bytes in all, with offset first and then the font and
            /// color structs inline; sizeof of this struct sizes every allocation below, so it has
            /// to match the native side.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 56)]
            internal struct __Internal
            {
                internal int offset;

                internal global::Fentato.Interface.BFont.__Internal font;

                internal global::Fentato.Interface.RgbColor.__Internal color;

                /// <summary>
                /// Fills the block at __instance from the struct at _0; both callers pass a
                /// destination they have just allocated.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8text_runC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

                /// <summary>
                /// Initializes the block in place; the parameterless constructor calls it only
                /// after allocating and registering that block.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN8text_runC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);
            }

            /// <summary>
            /// Address of the unmanaged block; it is zero after Dispose or when built from a null
            /// pointer, and Dispose treats that zero as already done.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// True only when this wrapper allocated the block; Dispose frees memory only in that
            /// case, so wrappers over borrowed pointers leave the memory to its owner.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Shared by all threads and instances; weak references let a registered wrapper still
            /// be collected, and lookups for that address then miss.
            /// </summary>
            internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.TextRun>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.TextRun>>();

            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.TextRun @managed)
            {
                // Indexer assignment replaces any earlier entry for the same address instead of
                // failing on a duplicate.
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.TextRun>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.TextRun @managed)
            {
                @managed = default;
                // Succeeds only when the address is present and its wrapper is still alive; a
                // stale entry returns false with managed left null.
                return NativeToManagedMap.TryGetValue(native, out var __result0) && __result0.TryGetTarget(out @managed);
            }

            internal static global::Fentato.Interface.TextRun __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                // Wraps without copying or owning the memory; a zero pointer gives null rather
                // than an empty wrapper.
                return native == global::System.IntPtr.Zero ? null : new global::Fentato.Interface.TextRun((void*) native, skipVTables);
            }

            internal static global::Fentato.Interface.TextRun __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // Returns a live registered wrapper so one address keeps one managed object where
                // possible; otherwise a new non-owning wrapper is made and registered only when
                // saveInstance is set.
                if (__TryGetNativeToManagedMapping(native, out var __result0))
                    return __result0;
                var __result1 = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, __result1);
                return __result1;
            }

            internal static TextRun __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.TextRun(native, skipVTables);
            }

            private static void* __CopyValue(TextRun.__Internal native)
            {
                // The parameter is a by-value copy on this method's stack, so &native is valid
                // only during this call; the native fill copies from it into the new block.
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.TextRun.__Internal));
                global::Fentato.Interface.TextRun.__Internal.cctor(ret, new global::System.IntPtr(&native));
                return ret.ToPointer();
            }

            /// <summary>
            /// Goes through __CopyValue first, so the wrapper gets its own block, then marks it
            /// owned and registers it.
            /// </summary>
            private TextRun(global::Fentato.Interface.TextRun.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            protected TextRun(void* native, bool skipVTables = false)
            {
                // A null pointer leaves __Instance at zero, which later makes Dispose return at
                // once.
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            public TextRun(global::Fentato.Interface.TextRun _0)
            {
                if (ReferenceEquals(_0, null))
                    throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
                var __arg0 = _0.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.TextRun.__Internal));
                __ownsNativeInstance = true;
                // Registration happens before the native copy runs, so the map holds this address
                // while the block is still unfilled.
                __RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Interface.TextRun.__Internal.cctor(__Instance, __arg0);
            }

            public TextRun()
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.TextRun.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Interface.TextRun.__Internal.ctor(__Instance);
            }

            ~TextRun()
            {
                // Runs on the finalizer thread when Dispose was never called, and still frees an
                // owned block.
                Dispose(disposing: false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(disposing: true, __ownsNativeInstance);
                // Finalization is no longer needed because the block is released and __Instance is
                // zero.
                GC.SuppressFinalize(this);
            }

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                // This check makes repeated Dispose calls, and the finalizer after an earlier
                // Dispose, do nothing.
                if (__Instance == IntPtr.Zero)
                    return;
                // Unregisters before freeing so a lookup cannot return a wrapper whose memory is
                // about to be released.
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Zeroing marks the wrapper disposed for the check above.
                __Instance = IntPtr.Zero;
            }
        }

        public unsafe class TextRunArray : IDisposable
        {
            /// <summary>
            /// 60 bytes: a 4-byte count, then 56 raw bytes, the same size as one
            /// TextRun.__Internal.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 60)]
            internal struct __Internal
            {
                internal int count;

                /// <summary>
                /// The fixed buffer sits inline in the struct, so copying __Internal by value
                /// copies all 56 bytes along with the count.
                /// </summary>
                internal fixed byte runs[56];

                /// <summary>
                /// Initializes a freshly allocated block in place; only the parameterless
                /// constructor calls it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN14text_run_arrayC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);

                /// <summary>
                /// Fills the block at __instance from the struct at _0, as used by __CopyValue and
                /// the copying constructor.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN14text_run_arrayC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }

            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Decides whether Dispose frees the block; it is set only by constructors that
            /// allocate.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Separate from the TextRun map, so the same address can be registered in both without
            /// conflict.
            /// </summary>
            internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.TextRunArray>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.TextRunArray>>();

            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.TextRunArray @managed)
            {
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.TextRunArray>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.TextRunArray @managed)
            {
                @managed = default;
                // False both for an unknown address and for one whose wrapper has already been
                // collected.
                return NativeToManagedMap.TryGetValue(native, out var __result0) && __result0.TryGetTarget(out @managed);
            }

            internal static global::Fentato.Interface.TextRunArray __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                return native == global::System.IntPtr.Zero ? null : new global::Fentato.Interface.TextRunArray((void*) native, skipVTables);
            }

            internal static global::Fentato.Interface.TextRunArray __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // Reuses a live wrapper; otherwise it makes a non-owning one and registers it only
                // when saveInstance is set.
                if (__TryGetNativeToManagedMapping(native, out var __result0))
                    return __result0;
                var __result1 = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, __result1);
                return __result1;
            }

            internal static TextRunArray __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.TextRunArray(native, skipVTables);
            }

            private static void* __CopyValue(TextRunArray.__Internal native)
            {
                // The block is sized from sizeof(__Internal), 60 bytes, and is filled from the
                // stack copy of native before returning.
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.TextRunArray.__Internal));
                global::Fentato.Interface.TextRunArray.__Internal.cctor(ret, new global::System.IntPtr(&native));
                return ret.ToPointer();
            }

            /// <summary>
            /// Chains through __CopyValue so this wrapper owns a private copy of the passed struct.
            /// </summary>
            private TextRunArray(global::Fentato.Interface.TextRunArray.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            protected TextRunArray(void* native, bool skipVTables = false)
            {
                // A null pointer leaves __Instance at zero, so Dispose later does nothing.
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            public TextRunArray()
            {
                // Allocates, owns and registers the block before the native constructor fills it.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.TextRunArray.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Interface.TextRunArray.__Internal.ctor(__Instance);
            }

            public TextRunArray(global::Fentato.Interface.TextRunArray _0)
            {
                // A null source is rejected before anything is allocated, so no block is lost on
                // this path.
                if (ReferenceEquals(_0, null))
                    throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
                var __arg0 = _0.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.TextRunArray.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Interface.TextRunArray.__Internal.cctor(__Instance, __arg0);
            }

            /// <summary>
            /// Frees an owned block if the object is collected without Dispose.
            /// </summary>
            ~TextRunArray()
            {
                Dispose(disposing: false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(disposing: true, __ownsNativeInstance);
                // Skips the finalizer, which would only find __Instance already zero.
                GC.SuppressFinalize(this);
            }

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                // Removal comes before freeing, so the map never points a lookup at released
                // memory.
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Zero here is what the early return above checks on a second call.
                __Instance = IntPtr.Zero;
            }
        }
    }
}
