/*
 * Wraps a 4-byte native RGBA color and forwards setting, brightness and equality to native
 * functions that take the color's address. A wrapper either owns a block it allocated or views a
 * color at an address it was given. Only owners free the block. Owned colors are recorded in a
 * static weak-reference table. That table lets SetTo return the existing wrapper when the native
 * call returns an address already mapped. The equality operators handle null before any native
 * call, so the native functions only ever receive two live addresses.
 */
namespace Fentato
{
    namespace Interface
    {
        using System;
        using System.Runtime.CompilerServices;
        using System.Runtime.InteropServices;
        using System.Security;
        using __CallingConvention = global::System.Runtime.InteropServices.CallingConvention;
        using __IntPtr = global::System.IntPtr;

        /// <summary>Part of: interface</summary>
        public unsafe class RgbColor : IDisposable
        {
            /// <summary>
            /// Four one-byte channels give the 4-byte size, each ranging from 0 to 255.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            internal struct __Internal
            {
                internal byte red;

                internal byte green;

                internal byte blue;

                internal byte alpha;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9rgb_colorC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9rgb_color6set_toEhhhh")]
                internal static extern global::System.IntPtr SetTo(global::System.IntPtr __instance, byte r, byte g, byte b, byte a);

                /// <summary>
                /// Loaded from the be library rather than FentatoGlue, so that library must also be
                /// present when Brightness is first called.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9rgb_color10BrightnessEv")]
                internal static extern int Brightness(global::System.IntPtr __instance);

                /// <summary>
                /// MarshalAs I1 reads the native result as a single byte, with any nonzero value
                /// meaning true.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9rgb_coloreqERKS_")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr other);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9rgb_colorneERKS_")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr other);
            }
            
            /// <summary>
            /// Address of the 4-byte color, or IntPtr.Zero after release or when the wrapper was
            /// built from a null pointer.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }
            
            /// <summary>
            /// True only for wrappers that allocated their own color; Dispose frees memory only in
            /// that case.
            /// </summary>
            protected bool __ownsNativeInstance;
            
            /// <summary>
            /// Shared by every RgbColor with safe concurrent access; weak values let recorded
            /// wrappers be collected.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.RgbColor>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Interface.RgbColor>>();
            
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.RgbColor managed)
            {
                // Overwrites any entry already held for this address.
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.RgbColor>(managed);
            }
            
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.RgbColor managed)
            {
                managed = default;
                // False, with managed null, when the address is unknown or its wrapper is gone.
                return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
            }
            
            internal static global::Fentato.Interface.RgbColor __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // Produces a view that neither owns nor records the address.
                return new global::Fentato.Interface.RgbColor((void*) native, skipVTables);
            }
            
            internal static global::Fentato.Interface.RgbColor __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // Reuses a live wrapper, which lets SetTo return the same object when the native
                // call returns an owned, recorded address.
                if (__TryGetNativeToManagedMapping(native, out var managed))
                    return managed;
                var result = __CreateInstance(native, skipVTables);
                // SetTo passes false, so wrappers it creates for unrecorded addresses are never
                // saved.
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }
            
            internal static global::Fentato.Interface.RgbColor __CreateInstance(global::Fentato.Interface.RgbColor.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.RgbColor(native, skipVTables);
            }
            
            private static void* __CopyValue(global::Fentato.Interface.RgbColor.__Internal native)
            {
                // Copies the 4 channel bytes into a newly allocated block that the calling
                // constructor owns.
                var __ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.RgbColor.__Internal));
                *(global::Fentato.Interface.RgbColor.__Internal*) __ret = native;
                return __ret.ToPointer();
            }
            
            private RgbColor(global::Fentato.Interface.RgbColor.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                // Ownership and mapping come after the pointer constructor, which stores only the
                // address.
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            protected RgbColor(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }
            
            public RgbColor()
            {
                // Allocates 4 bytes, takes ownership and records this wrapper.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.RgbColor.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Copies the source's 4 bytes into its own new block, so the two colors change
            /// independently; a null source throws NullReferenceException.
            /// </summary>
            public RgbColor(global::Fentato.Interface.RgbColor _0)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.RgbColor.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *((global::Fentato.Interface.RgbColor.__Internal*) __Instance) = *((global::Fentato.Interface.RgbColor.__Internal*) _0.__Instance);
            }

            ~RgbColor()
            {
                // Runs only when Dispose was skipped.
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }
            
            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
                // Prevents the finalizer from releasing the color a second time.
                GC.SuppressFinalize(this);
            }
            
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                // A zero address means already released, so the method returns.
                if (__Instance == IntPtr.Zero)
                    return;
                // Drops the mapping before freeing, so the released address no longer resolves to
                // this color.
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }
            
            /// <summary>
            /// Alpha defaults to 255 when omitted. The result is whatever wrapper
            /// __GetOrCreateInstance finds or builds for the address the native call returns, and a
            /// zero address yields null.
            /// </summary>
            public global::Fentato.Interface.RgbColor SetTo(byte r, byte g, byte b, byte a = 255)
            {
                var __ret = __Internal.SetTo(__Instance, r, g, b, a);
                return __GetOrCreateInstance(__ret, false);
            }
            
            /// <summary>
            /// Returns the native result unchanged; no range is imposed here.
            /// </summary>
            public int Brightness()
            {
                var __ret = __Internal.Brightness(__Instance);
                return __ret;
            }
            
            public static bool operator==(global::Fentato.Interface.RgbColor __op, global::Fentato.Interface.RgbColor other)
            {
                // Null is resolved in managed code: null == null gives true, and null == color
                // gives false without calling native code.
                bool __opNull = __op is null;
                bool otherNull = other is null;
                if (__opNull || otherNull)
                    return __opNull && otherNull;
                var __arg0 = __op.__Instance;
                var __arg1 = other.__Instance;
                var __ret = __Internal.OperatorEqualEqual(__arg0, __arg1);
                return __ret;
            }

            public override bool Equals(object obj)
            {
                // A null obj or one of another type becomes null through as, so the comparison
                // with this non-null color gives false.
                return this == obj as global::Fentato.Interface.RgbColor;
            }

            public static bool operator!=(global::Fentato.Interface.RgbColor __op, global::Fentato.Interface.RgbColor other)
            {
                // Mirrors ==: null != null gives false, and null != color gives true, before any
                // native call.
                bool __opNull = __op is null;
                bool otherNull = other is null;
                if (__opNull || otherNull)
                    return !(__opNull && otherNull);
                var __arg0 = __op.__Instance;
                var __arg1 = other.__Instance;
                // Uses the separate native inequality function rather than negating the equality
                // result.
                var __ret = __Internal.OperatorExclaimEqual(__arg0, __arg1);
                return __ret;
            }
        }
    }
}
