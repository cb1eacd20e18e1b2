/*
 * Gives managed access to a native record holding two UTF-8 string pointers, name and usage, along
 * with numeric fields, without running native constructors or destructors. The public constructors
 * allocate the block with AllocHGlobal and record it in NativeToManagedMap, while __CreateInstance
 * and __GetOrCreateInstance wrap an existing block without owning it. The Name and Usage setters
 * each keep a flag saying whether the current pointer was allocated by this wrapper. Dispose and
 * the copy constructor use those flags so that they free or duplicate only strings this wrapper
 * owns.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Fentato.Storage;
using Fentato.App;
using Fentato.Interface;
using Fentato.Support;

namespace Fentato {
namespace App {

    public unsafe partial class ValueInfo : IDisposable
    {
        [StructLayout(LayoutKind.Sequential, Size = 72)]
        internal struct __Internal
        {
            internal global::System.IntPtr name;

            internal uint value;

            internal global::Fentato.App.ValueKind kind;

            internal global::System.IntPtr usage;

            internal uint extra_data;

            internal hw _reserved;

            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN10value_infoC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);

            [StructLayout(LayoutKind.Sequential, Size = 40)]
            [global::System.Runtime.CompilerServices.UnsafeValueType]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification = "auto-generated")]
            public struct hw
            {
                public uint FixedElementField;
            }
        }

        /// <summary>
        /// Becomes true only after a setter stores a non-null string. Pointers that came from
        /// native memory or from a bitwise copy leave it false and are never freed here.
        /// </summary>
        private bool __name_OwnsNativeMemory;

        private bool __usage_OwnsNativeMemory;

        public global::System.IntPtr __Instance { get; protected set; }

        protected bool __ownsNativeInstance;

        internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<ValueInfo>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<ValueInfo>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, ValueInfo managed)
        {
            NativeToManagedMap[native] = new global::System.WeakReference<ValueInfo>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out ValueInfo managed)
        {
            managed = null;
            global::System.WeakReference<ValueInfo> __result0;
            if (!NativeToManagedMap.TryGetValue(native, out __result0)) return false;
            return __result0.TryGetTarget(out managed);
        }

        internal static ValueInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new Fentato.App.ValueInfo(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns a live mapped wrapper if there is one. Otherwise it returns a new non-owning
        /// wrapper, which is recorded only when saveInstance is true.
        /// </summary>
        internal static ValueInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var __result0))
                return __result0;
            var __result1 = Fentato.App.ValueInfo.__CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, __result1);
            return __result1;
        }

        internal static ValueInfo __CreateInstance(ValueInfo.__Internal native, bool skipVTables = false)
        {
            return new Fentato.App.ValueInfo(native, skipVTables);
        }

        /// <summary>
        /// In the copy, name and usage point at the source's strings. The new wrapper's ownership
        /// flags start false, so it will not free those strings.
        /// </summary>
        private static void* __CopyValue(ValueInfo.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.App.ValueInfo.__Internal));
            *(global::Fentato.App.ValueInfo.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private ValueInfo(ValueInfo.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected ValueInfo(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        /// <summary>
        /// The block is owned and recorded, and no native constructor runs on it. Its fields change
        /// only through the setters or direct copies.
        /// </summary>
        public ValueInfo()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.App.ValueInfo.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// If _0 owns its name, the struct copy first leaves both blocks pointing at _0's string.
        /// this.Name = _0.Name then reads that string, skips the free because this wrapper's flag
        /// is still false, and stores a fresh copy, so each wrapper frees only its own. Strings
        /// that _0 merely borrows stay shared.
        /// </summary>
        public ValueInfo(Fentato.App.ValueInfo _0)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.App.ValueInfo.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            *((global::Fentato.App.ValueInfo.__Internal*) __Instance) = *((global::Fentato.App.ValueInfo.__Internal*) _0.__Instance);
            if (_0.__name_OwnsNativeMemory)
                this.Name = _0.Name;
            if (_0.__usage_OwnsNativeMemory)
                this.Usage = _0.Usage;
        }

        ~ValueInfo()
        {
            Dispose(false, __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(true, __ownsNativeInstance);
            global::System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The native string is read as UTF-8. Setting it stores a copy this wrapper owns and frees;
        /// null stores a null pointer.
        /// </summary>
        public string Name
        {
            get
            {
                return CppSharp.Runtime.MarshalUtil.GetString(global::System.Text.Encoding.UTF8, ((global::Fentato.App.ValueInfo.__Internal*) __Instance)->name);
            }

            set
            {
                // The old string is freed only if this wrapper allocated it, and a borrowed
                // pointer is simply overwritten.
                if (__name_OwnsNativeMemory)
                    Marshal.FreeHGlobal(((global::Fentato.App.ValueInfo.__Internal*) __Instance)->name);
                __name_OwnsNativeMemory = value != null;
                if (value == null)
                {
                    ((global::Fentato.App.ValueInfo.__Internal*) __Instance)->name = global::System.IntPtr.Zero;
                    return;
                }
                // For example, "ab" encodes to 2 bytes, so 3 bytes are allocated and the third is
                // set to 0 as the terminator. An empty string gets a 1-byte block holding only the
                // terminator and still counts as owned.
                var __bytes = global::System.Text.Encoding.UTF8.GetBytes(value);
                var __native = Marshal.AllocHGlobal(__bytes.Length + 1);
                Marshal.Copy(__bytes, 0, __native, __bytes.Length);
                Marshal.WriteByte(__native, __bytes.Length, 0);
                ((global::Fentato.App.ValueInfo.__Internal*) __Instance)->name = __native;
            }
        }

        /// <summary>
        /// The native string is read as UTF-8. Setting it stores a copy this wrapper owns and frees;
        /// null stores a null pointer.
        /// </summary>
        public string Usage
        {
            get
            {
                return CppSharp.Runtime.MarshalUtil.GetString(global::System.Text.Encoding.UTF8, ((global::Fentato.App.ValueInfo.__Internal*) __Instance)->usage);
            }

            set
            {
                // This uses the same ownership rule as Name, tracked by __usage_OwnsNativeMemory.
                if (__usage_OwnsNativeMemory)
                    Marshal.FreeHGlobal(((global::Fentato.App.ValueInfo.__Internal*) __Instance)->usage);
                __usage_OwnsNativeMemory = value != null;
                if (value == null)
                {
                    ((global::Fentato.App.ValueInfo.__Internal*) __Instance)->usage = global::System.IntPtr.Zero;
                    return;
                }
                var __bytes = global::System.Text.Encoding.UTF8.GetBytes(value);
                var __native = Marshal.AllocHGlobal(__bytes.Length + 1);
                Marshal.Copy(__bytes, 0, __native, __bytes.Length);
                Marshal.WriteByte(__native, __bytes.Length, 0);
                ((global::Fentato.App.ValueInfo.__Internal*) __Instance)->usage = __native;
            }
        }

        /// <summary>
        /// Frees the strings this wrapper copied in, then its own block; borrowed memory is left alone.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            // The string pointers are read from inside the block, so they must be freed before the
            // block itself. Zeroing __Instance makes a repeat call return at this first check.
            if (__Instance == global::System.IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out _);
            if (__name_OwnsNativeMemory)
                Marshal.FreeHGlobal(((global::Fentato.App.ValueInfo.__Internal*) __Instance)->name);
            if (__usage_OwnsNativeMemory)
                Marshal.FreeHGlobal(((global::Fentato.App.ValueInfo.__Internal*) __Instance)->usage);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = global::System.IntPtr.Zero;
        }
    }
}
}
