/*
 * Wraps a native BMemoryIO object constructed over a caller-supplied data pointer and length, and
 * routes its virtual calls between native code and managed overrides. The public constructor
 * allocates a 72-byte native object, registers it in BDataIO's map, runs the native constructor,
 * then has VTableLoader install a cloned table. The cloned slots point at static hooks that look
 * up the managed instance and call its overrides. The managed overrides in turn reach the original
 * native slots through __VTables. Dispose puts the native table back, can run the native
 * destructor, and frees memory the instance owns.
 */
namespace Fentato.Support
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;
    using System.Security;
    using CppSharp.Runtime;
    using Delegates;

    /// <summary>Memory buffer I/O implementation for <c>BDataIO</c>.</summary>
    public unsafe partial class BMemoryIO : BPositionIO, IDisposable
    {
        /// <summary>
        /// Layout of the native object; Size 72 sets how much each AllocHGlobal here reserves.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 72)]
        public unsafe struct __Internal
        {
            /// <summary>
            /// The vtable pointer that SetupVTables swaps for a managed clone and Dispose resets.
            /// </summary>
            internal nint vptr_BDataIO;

            internal fixed uint _reserved[2];

            internal fixed uint _reserved1[2];

            /// <summary>
            /// Sequential layout pads after this byte, so fBuffer starts on its own alignment.
            /// </summary>
            internal byte fReadOnly;

            internal nint fBuffer;

            internal ulong fLength;

            internal ulong fBufferSize;

            internal ulong fPosition;

            internal fixed uint _reserved2[1];

            /// <summary>
            /// The data and length are handed to the native constructor unchanged; the managed
            /// wrapper keeps no reference of its own to data.
            /// </summary>
            [DllImport("be", CallingConvention = CallingConvention.Cdecl,
                EntryPoint="_ZN9BMemoryIOC2EPvm")]
            [SuppressUnmanagedCodeSecurity]
            internal static extern void ctor(nint __instance, nint data, ulong length);
        }

        /// <summary>
        /// These static fields hold the hook delegates once VTableLoader assigns them, so each
        /// marshalled function pointer stays backed by a live delegate.
        /// </summary>
        private static Action___IntPtr _dtorDelegateInstance;

        private static Func_long___IntPtr___IntPtr_ulong _ReadDelegateInstance;

        private static Func_long___IntPtr___IntPtr_ulong _WriteDelegateInstance;

        private static Func_int___IntPtr _FlushDelegateInstance;

        private static Func_long___IntPtr_long___IntPtr_ulong _ReadAtDelegateInstance;

        private static Func_long___IntPtr_long___IntPtr_ulong _WriteAtDelegateInstance;

        private static Func_long___IntPtr_long_uint _SeekDelegateInstance;

        private static Func_long___IntPtr _PositionDelegateInstance;

        private static Func_int___IntPtr_long _SetSizeDelegateInstance;

        private static Func_int___IntPtr_longPtr _GetSizeDelegateInstance;

        /// <summary>
        /// A zero pointer gives null; otherwise the result is a borrowed wrapper that is not added
        /// to the map.
        /// </summary>
        internal new static BMemoryIO __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BMemoryIO((__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Returns the mapped wrapper if one exists. A new wrapper is recorded only when
        /// saveInstance is true; otherwise later __GetInstance calls on that pointer throw.
        /// </summary>
        internal static new BMemoryIO __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (BDataIO.__TryGetNativeToManagedMapping(native, out var managed))
                return (BMemoryIO) managed;

            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                BDataIO.__RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// The hooks use this lookup. It throws when native has no managed counterpart. For owned
        /// instances it calls SetupVTables, which does nothing once the tables are no longer
        /// transient.
        /// </summary>
        internal static BMemoryIO __GetInstance(global::System.IntPtr native)
        {
            if (!BDataIO.__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");

            var result = (BMemoryIO) managed;
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        internal static new BMemoryIO __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BMemoryIO(native, skipVTables);
        }

        /// <summary>
        /// Copies the struct by value into new unmanaged memory; the private constructor below
        /// takes ownership of it.
        /// </summary>
        private static __Internal* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return (__Internal*) ret;
        }

        private BMemoryIO(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            BDataIO.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// The public constructor passes null here and allocates afterwards. A real pointer gets
        /// the destructor-only table unless skipVTables is true.
        /// </summary>
        protected BMemoryIO(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// The mapping is recorded before the native constructor runs. The managed table is
        /// installed after it, because a native constructor writes its own vtable pointer.
        /// </summary>
        public BMemoryIO(IntPtr data, ulong length)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            BDataIO.__RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance), data, length);
            // For BMemoryIO itself this is true, and only the destructor slot is redirected. For a
            // derived type it is false, so Read, Write, Seek and the other hooked slots reach the
            // managed overrides too.
            SetupVTables(GetType().FullName == "Fentato.Support.BMemoryIO");
        }

        /// <summary>
        /// The finaliser runs the native destructor only when this instance owns the memory.
        /// </summary>
        ~BMemoryIO()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Returns early once __Instance is zero, so a repeated call does nothing.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            // The vtable pointer is reset to the original native table before the destructor runs.
            // This keeps the destructor from reaching the managed thunk in slot 1, which would
            // re-enter Dispose.
            BDataIO.NativeToManagedMap.TryRemove(__Instance, out _);
            ((__Internal*) __Instance)->vptr_BDataIO = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Action___IntPtr>(0, 0, 0).Invoke(__Instance);
            // Memory from __CreateInstance(IntPtr) is borrowed and is not freed here.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Read with given position
        /// i.e. no seeking
        /// </summary>
        public override long ReadAt(long position, nint buffer, ulong size)
        {
            // Dispatches through the native table held in __VTables, not the managed clone, so the
            // native ReadAt runs. The clone's slot 16 would land back in _ReadAtDelegateHook.
            var __ret = __VTables.GetMethodDelegate<Func_long___IntPtr_long___IntPtr_ulong>(0, 16, 0).Invoke(__Instance, position, buffer, size);
            return __ret;
        }

        /// <summary>
        /// Write method with given position
        /// i.e. no seeking
        /// </summary>
        public override long WriteAt(long position, nint buffer, ulong size)
        {
            // WriteAt uses slot 17 of the native table in the same way.
            var __ret = __VTables.GetMethodDelegate<Func_long___IntPtr_long___IntPtr_ulong>(0, 17, 0).Invoke(__Instance, position, buffer, size);
            return __ret;
        }

        public override long Seek(long position, uint seekMode)
        {
            var __ret = __VTables.GetMethodDelegate<Func_long___IntPtr_long_uint>(0, 18, 0).Invoke(__Instance, position, seekMode);
            return __ret;
        }

        public override long Position()
        {
            var __ret = __VTables.GetMethodDelegate<Func_long___IntPtr>(0, 19, 0).Invoke(__Instance);
            return __ret;
        }

        public override int SetSize(long size)
        {
            // Goes to the base class implementation instead of a native table slot.
            return base.SetSize(size);
        }

        /// <summary>
        /// Native code calls this through the cloned table's destructor slot, and a full Dispose
        /// follows.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var ___inst = __GetInstance(__instance);
            ___inst.Dispose(disposing: true, callNativeDtor: true);
        }

        /// <summary>
        /// Each hook maps the native this pointer to the managed instance and forwards to the
        /// virtual member, so native code receives a derived override's result.
        /// </summary>
        private static long _ReadDelegateHook(global::System.IntPtr __instance, global::System.IntPtr buffer, ulong size)
        {
            var ___inst = __GetInstance(__instance);
            var __ret = ___inst.Read(buffer, size);
            return __ret;
        }

        private static long _WriteDelegateHook(global::System.IntPtr __instance, global::System.IntPtr buffer, ulong size)
        {
            var ___inst = __GetInstance(__instance);
            var __ret = ___inst.Write(buffer, size);
            return __ret;
        }

        private static int _FlushDelegateHook(global::System.IntPtr __instance)
        {
            var ___inst = __GetInstance(__instance);
            var __ret = ___inst.Flush();
            return __ret;
        }

        private static long _ReadAtDelegateHook(global::System.IntPtr __instance, long position, global::System.IntPtr buffer, ulong size)
        {
            var ___inst = __GetInstance(__instance);
            var __ret = ___inst.ReadAt(position, buffer, size);
            return __ret;
        }

        private static long _WriteAtDelegateHook(global::System.IntPtr __instance, long position, global::System.IntPtr buffer, ulong size)
        {
            var ___inst = __GetInstance(__instance);
            var __ret = ___inst.WriteAt(position, buffer, size);
            return __ret;
        }

        private static long _SeekDelegateHook(global::System.IntPtr __instance, long position, uint seekMode)
        {
            var ___inst = __GetInstance(__instance);
            var __ret = ___inst.Seek(position, seekMode);
            return __ret;
        }

        private static long _PositionDelegateHook(global::System.IntPtr __instance)
        {
            var ___inst = __GetInstance(__instance);
            var __ret = ___inst.Position();
            return __ret;
        }

        private static int _SetSizeDelegateHook(global::System.IntPtr __instance, long size)
        {
            var ___inst = __GetInstance(__instance);
            var __ret = ___inst.SetSize(size);
            return __ret;
        }

        internal override global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // Falls back to the instance's current vtable pointer when no tables have been
                // set.
                if (__vtables.IsEmpty)
                {
                    __vtables.Tables = new[] { ((__Internal*) __Instance)->vptr_BDataIO };
                }
                return __vtables;
            }

            set => __vtables = value;
        }

        internal override void SetupVTables(bool destructorOnly = false)
        {
            // Does nothing once the tables are no longer transient.
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// GetSize writes through ref *size directly into the native out-parameter.
        /// </summary>
        private static unsafe int _GetSizeDelegateHook(global::System.IntPtr __instance, long* size)
        {
            var __target = BMemoryIO.__GetInstance(__instance);
            return __target.GetSize(ref *size);
        }

        /// <summary>
        /// Builds the cloned tables and thunks once for the type; every instance then uses them.
        /// </summary>
        internal static class VTableLoader
        {
            private static volatile bool initialized;

            private static readonly unsafe global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

            private static readonly unsafe global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            /// <summary>
            /// Function pointers for the ten hooks, indexed in the order the static constructor
            /// fills them.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[10];

            private static global::CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Passed to CloneTable so the cloned table memory stays referenced.
            /// </summary>
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            static unsafe VTableLoader()
            {
                // Assigning through += stores each delegate in its static field, which keeps it
                // from being collected while native code holds the pointer.
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance += _dtorDelegateHook);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_ReadDelegateInstance += _ReadDelegateHook);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_WriteDelegateInstance += _WriteDelegateHook);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_FlushDelegateInstance += _FlushDelegateHook);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_ReadAtDelegateInstance += _ReadAtDelegateHook);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(_WriteAtDelegateInstance += _WriteAtDelegateHook);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(_SeekDelegateInstance += _SeekDelegateHook);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(_PositionDelegateInstance += _PositionDelegateHook);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(_SetSizeDelegateInstance += _SetSizeDelegateHook);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(_GetSizeDelegateInstance += _GetSizeDelegateHook);
            }

            public static unsafe global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    // The volatile flag is checked again inside the lock, so only one thread
                    // builds the tables.
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Captured from the first instance's vtable pointer before any swap,
                            // and reused for all later instances.
                            VTables.Tables = new[] { ((__Internal*) instance)->vptr_BDataIO };
                            VTables.Methods = new global::System.Delegate[1][];

                            // In the destructor-only clone, slot 1 is the only one replaced.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 37, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];

                            // In the full clone, slots 1 to 4 get the destructor, Read, Write and
                            // Flush thunks, and slots 16 to 21 get ReadAt, WriteAt, Seek,
                            // Position, SetSize and GetSize.
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 37, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][16] = Thunks[4];
                            ManagedVTables[0][17] = Thunks[5];
                            ManagedVTables[0][18] = Thunks[6];
                            ManagedVTables[0][19] = Thunks[7];
                            ManagedVTables[0][20] = Thunks[8];
                            ManagedVTables[0][21] = Thunks[9];
                            // Per-slot delegate cache that GetMethodDelegate fills for table 0.
                            VTables.Methods[0] = new global::System.Delegate[37];
                            initialized = true;
                        }
                    }
                }

                // Every call writes the shared table into this instance, and returns VTables whose
                // Tables entry is still the native table.
                if (destructorOnly)
                {
                    ((__Internal*) instance)->vptr_BDataIO = (nint) ManagedVTablesDtorOnly[0];
                }
                else
                {
                    ((__Internal*) instance)->vptr_BDataIO = (nint) ManagedVTables[0];
                }

                return VTables;
            }
        }
    }
}
