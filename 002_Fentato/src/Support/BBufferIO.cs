using System;
using System.Runtime.InteropServices;
using System.Security;
using CppSharp.Runtime;
using Fentato.Support.Delegates;
using Fentato.Support;

namespace Fentato.Support
{
    public unsafe partial class BBufferIO : BPositionIO, IDisposable
    {
        /// <summary>
        /// Mirrors the native object field for field; Size = 96 must equal the native object's
        /// size, because AllocHGlobal uses sizeof of this struct before the native constructor
        /// fills it in.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 96)]
        public struct __Internal
        {
            /// <summary>
            /// The first word is the vtable pointer; SetupVTables and Dispose overwrite it in
            /// place, so it must stay at offset zero.
            /// </summary>
            internal global::System.IntPtr vptr_BDataIO;

            internal fixed uint _reserved[2];

            internal fixed uint _reserved1[2];

            internal long fBufferStart;

            internal global::System.IntPtr fStream;

            internal global::System.IntPtr fBuffer;

            internal ulong fBufferSize;

            internal ulong fBufferUsed;

            internal long fPosition;

            internal fixed uint _reserved_ints[4];

            internal byte fBufferIsDirty;

            internal byte fOwnsStream;

            internal fixed byte _reserved_bools[6];

            /// <summary>
            /// Entry points are mangled C++ names and must match the exported symbols exactly; the
            /// constructor takes an already allocated block and fills it in place.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BBufferIOC2EP11BPositionIOmb")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr stream, ulong bufferSize, bool ownsStream);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BBufferIO6StreamEv")]
            internal static extern global::System.IntPtr Stream(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BBufferIO10BufferSizeEv")]
            internal static extern ulong BufferSize(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BBufferIO10OwnsStreamEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OwnsStream(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BBufferIO13SetOwnsStreamEb")]
            internal static extern void SetOwnsStream(global::System.IntPtr __instance, bool ownsStream);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BBufferIO13PrintToStreamEv")]
            internal static extern void PrintToStream(global::System.IntPtr __instance);
        }

        /// <summary>
        /// These static fields keep the hook delegates reachable, so the function pointers handed
        /// to native code are never collected while the patched vtables exist.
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
        /// Wraps an existing native pointer without taking ownership and without recording it in
        /// the map, so repeated calls give separate wrappers.
        /// </summary>
        internal static BBufferIO __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Support.BBufferIO(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Reuses a wrapper already mapped to this pointer, so one native object keeps one managed
        /// identity; only records the new one when saveInstance is true.
        /// </summary>
        internal static BBufferIO __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            IBDataIO ret;
            if (__TryGetNativeToManagedMapping(native, out ret))
                return (global::Fentato.Support.BBufferIO) ret;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Used by the vtable hooks, which receive only the native pointer; throws if the wrapper
        /// was collected or never recorded, because there is nothing left to dispatch to.
        /// </summary>
        internal static BBufferIO __GetInstance(global::System.IntPtr native)
        {
            IBDataIO ret;
            if (!__TryGetNativeToManagedMapping(native, out ret))
                throw new global::System.Exception("No managed instance was found");

            var result = (global::Fentato.Support.BBufferIO) ret;
            // Only wrappers that own their memory get their managed vtable reinstalled.
            if (((global::Fentato.Support.BBufferIO) result).__ownsNativeInstance)
                ((global::Fentato.Support.BBufferIO) result).SetupVTables();
            return result;
        }

        internal static BBufferIO __CreateInstance(global::Fentato.Support.BBufferIO.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Support.BBufferIO(native, skipVTables);
        }

        /// <summary>
        /// Copies the struct bitwise into fresh unmanaged memory; no native copy constructor runs
        /// here.
        /// </summary>
        private static void* __CopyValue(BBufferIO.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BBufferIO.__Internal));
            *(global::Fentato.Support.BBufferIO.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The copy made by __CopyValue is owned by this wrapper and freed on dispose.
        /// </summary>
        private BBufferIO(global::Fentato.Support.BBufferIO.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        protected BBufferIO(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            // Installs the destructor-only table, so native deletion still reaches the managed
            // dispose path.
            if (!skipVTables)
                SetupVTables(true);
        }

        // @param stream The stream to wrap.
        // @param bufferSize The size of the buffer to use, defaults to 65536.
        // @param ownsStream If true the object will delete the stream when it is deleted. Defaults to true.
        public BBufferIO(global::Fentato.Support.IBPositionIO stream, ulong bufferSize = 65536, bool ownsStream = true)
            : this((void*) null)
        {
            // Memory is allocated and mapped before the native constructor runs, so any virtual
            // call made during construction can already find this wrapper.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BBufferIO.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null stream passes a null pointer through to native code.
            var __arg0 = ReferenceEquals(stream, null) ? global::System.IntPtr.Zero : stream.__PointerToBPositionIO;
            __Internal.ctor(__Instance, __arg0, bufferSize, ownsStream);
            // Only an exact BBufferIO gets the destructor-only table; derived managed types get
            // the full table so their overrides receive native virtual calls.
            SetupVTables(GetType().FullName == "Fentato.Support.BBufferIO");
        }

        ~BBufferIO()
        {
            // The finalizer only runs the native destructor for memory this wrapper allocated;
            // borrowed pointers are left alone.
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            // Makes repeated disposal a no-op once the pointer is cleared.
            if (__Instance == global::System.IntPtr.Zero)
                return;
            global::System.WeakReference<IBDataIO> __dummy;
            // Removing the mapping first keeps hooks from resolving to a wrapper being torn down.
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            ((global::System.IntPtr*) __Instance)[0] = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Action___IntPtr>(0, 0)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = global::System.IntPtr.Zero;
        }

        // @brief Reads a specified amount from the given position
        // @note This calls the stream's ReadAt() method
        //
        // The function reads up to <tt>size</tt> bytes from the stream,
        // starting at the given position, and copies them into
        // <tt>buffer</tt>. The current position in the file is not affected.
        //
        // @param pos The position in the file to start reading at.
        // @param buffer The buffer the read data is put into.
        // @param size The number of bytes to be put into the buffer.
        // @return The amount of data read, or an error code.
        public override long ReadAt(long pos, global::System.IntPtr buffer, ulong size)
        {
            // Slot 16 of the native vtable is ReadAt; calling through the table keeps native
            // overrides in effect.
            return __VTables.GetMethodDelegate<Func_long___IntPtr_long___IntPtr_ulong>(0, 16)(__Instance, pos, buffer, size);
        }

        // @brief Writes a specified amount at the given position
        // @note This calls the stream's WriteAt() method
        //
        // The function writes at most <tt>size</tt> bytes from the buffer to the
        // object at the given position. The current position in the file is not affected.
        //
        // @param pos The position in the file to write the data.
        // @param buffer The buffer containing the data to write.
        // @param size The number of bytes to be written to the file.
        // @return The amount of data written on success, or an error code.
        public override long WriteAt(long pos, global::System.IntPtr buffer, ulong size)
        {
            // Slot 17 is WriteAt, matching the thunk installed at index 17 of the managed table.
            return __VTables.GetMethodDelegate<Func_long___IntPtr_long___IntPtr_ulong>(0, 17)(__Instance, pos, buffer, size);
        }

        // @brief Changes the position in the stream
        // @note This calls the stream's Seek() method
        //
        // The function moves the current position by the given number
        // of bytes. If <tt>seekMode == B_SEEK_CUR</tt>, then movement
        // is relative to the current position. If <tt>seekMode = B_SEEK_END</tt>,
        // then movement is relative to the end of the stream. If
        // <tt>seekMode == B_SEEK_SET</tt>, then movement is relative to
        // <tt>position</tt> and <tt>position</tt> positions the seek
        // absolutely.
        //
        // The function fails if the sum of the begin position (depending
        // on the seek mode) and the offset are negative.
        //
        // @note This function may or may not be supported for a
        // particular stream. If used on a non-seekable stream, the
        // function will fail with \c B_UNSUPPORTED.
        //
        // @param position The amount to seek.
        // @param seekMode The method of seek to use, the valid values are:
        //                 \c B_SEEK_SET, \c B_SEEK_CUR and \c B_SEEK_END.
        // @return The byte position of the stream on success or an error code.
        public override long Seek(long position, uint seekMode)
        {
            // Slot 18 is Seek; the return is a position or a negative error code.
            return __VTables.GetMethodDelegate<Func_long___IntPtr_long_uint>(0, 18)(__Instance, position, seekMode);
        }

        // @brief Returns the stream position
        // @note This calls the stream's Position() method
        // @return The current position in the stream.
        public override long Position()
        {
            // Slot 19 is Position.
            return __VTables.GetMethodDelegate<Func_long___IntPtr>(0, 19)(__Instance);
        }

        // @brief Informs the stream of the expected maximum size of the stream
        // @note This calls the stream's SetSize() method
        // @warning On streams that cannot change size, the set size need
        //          not match the stream size, and it is a good idea to
        //          set the size after seeking has taken place so that you
        //          can stay on top of the stream size correctly.
        //
        // @param size The size that the stream will be set to if possible.
        // @return On success \c B_OK, on failure an error code.
        public override int SetSize(long size)
        {
            return base.SetSize(size);
        }

        // @brief Flush the buffer
        // @return \c B_OK on success, or an error code.
        public override int Flush()
        {
            return base.Flush();
        }

        // @brief Returns the stream that this buffer operates on.
        // @return The stream that this buffer operates on, or NULL.
        public global::Fentato.Support.IBPositionIO Stream()
        {
            var __ret = global::Fentato.Support.BBufferIO.__Internal.Stream(__Instance);
            // Records the returned stream wrapper, so later calls return the same managed object.
            return global::Fentato.Support.BPositionIO.__GetOrCreateInstance(__ret, true);
        }

        // @return The size of the buffer.
        public ulong BufferSize()
        {
            var __ret = global::Fentato.Support.BBufferIO.__Internal.BufferSize(__Instance);
            return __ret;
        }

        // @return true if it owns the stream.
        public bool OwnsStream()
        {
            var __ret = global::Fentato.Support.BBufferIO.__Internal.OwnsStream(__Instance);
            return __ret;
        }

        // @param ownsStream If true the object will delete the
        //                    stream when it is deleted.
        public void SetOwnsStream(bool ownsStream)
        {
            global::Fentato.Support.BBufferIO.__Internal.SetOwnsStream(__Instance, ownsStream);
        }

        // @brief Output object stats
        //
        // This function is for debugging purposes and is not guaranteed
        // to be around in the future.
        // @note This calls the destination stream's PrintToStream()
        public void PrintToStream()
        {
            global::Fentato.Support.BBufferIO.__Internal.PrintToStream(__Instance);
        }

        /// <summary>
        /// Native code calls this through vtable slot 1 when it deletes the object.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).Dispose(disposing: true, callNativeDtor: true);
        }

        private static long _ReadDelegateHook(global::System.IntPtr __instance, global::System.IntPtr buffer, ulong size)
        {
            var ___ret = __GetInstance(__instance).Read(buffer, size);
            return ___ret;
        }

        private static long _WriteDelegateHook(global::System.IntPtr __instance, global::System.IntPtr buffer, ulong size)
        {
            var ___ret = __GetInstance(__instance).Write(buffer, size);
            return ___ret;
        }

        private static int _FlushDelegateHook(global::System.IntPtr __instance)
        {
            var ___ret = __GetInstance(__instance).Flush();
            return ___ret;
        }

        private static long _ReadAtDelegateHook(global::System.IntPtr __instance, long pos, global::System.IntPtr buffer, ulong size)
        {
            var ___ret = __GetInstance(__instance).ReadAt(pos, buffer, size);
            return ___ret;
        }

        private static long _WriteAtDelegateHook(global::System.IntPtr __instance, long pos, global::System.IntPtr buffer, ulong size)
        {
            var ___ret = __GetInstance(__instance).WriteAt(pos, buffer, size);
            return ___ret;
        }

        private static long _SeekDelegateHook(global::System.IntPtr __instance, long position, uint seekMode)
        {
            var ___ret = __GetInstance(__instance).Seek(position, seekMode);
            return ___ret;
        }

        private static long _PositionDelegateHook(global::System.IntPtr __instance)
        {
            var ___ret = __GetInstance(__instance).Position();
            return ___ret;
        }

        private static int _SetSizeDelegateHook(global::System.IntPtr __instance, long size)
        {
            var ___ret = __GetInstance(__instance).SetSize(size);
            return ___ret;
        }

        /// <summary>
        /// The first read snapshots the native vtable pointer currently stored in the object.
        /// </summary>
        internal override VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[] { ((global::System.IntPtr*) __Instance)[0] };
                return __vtables;
            }

            set
            {
                __vtables = value;
            }
        }

        internal override void SetupVTables(bool destructorOnly = false)
        {
            // Only replaces the table while it is still the transient snapshot, so a second call
            // does not swap it again.
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        private static unsafe int _GetSizeDelegateHook(global::System.IntPtr __instance, long* size)
        {
            var __target = BBufferIO.__GetInstance(__instance);
            return __target.GetSize(ref *size);
        }

        /// <summary>
        /// Builds the patched vtables once per type and shares them across all instances.
        /// </summary>
        internal static class VTableLoader
        {
            private static volatile bool initialized;

            private static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

            private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            /// <summary>
            /// Ten thunks, one per hooked virtual; the slot each one goes into is set in
            /// SetupVTables.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks = new IntPtr[10];

            private static VTables VTables;

            private static readonly System.Collections.Generic.List<SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Creating function pointers here ties each thunk to a static delegate that stays
            /// alive for the process.
            /// </summary>
            static VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                _ReadDelegateInstance += _ReadDelegateHook;
                _WriteDelegateInstance += _WriteDelegateHook;
                _FlushDelegateInstance += _FlushDelegateHook;
                _ReadAtDelegateInstance += _ReadAtDelegateHook;
                _WriteAtDelegateInstance += _WriteAtDelegateHook;
                _SeekDelegateInstance += _SeekDelegateHook;
                _PositionDelegateInstance += _PositionDelegateHook;
                _SetSizeDelegateInstance += _SetSizeDelegateHook;
                _GetSizeDelegateInstance += _GetSizeDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_ReadDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_WriteDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_FlushDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_ReadAtDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(_WriteAtDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(_SeekDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(_PositionDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(_SetSizeDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(_GetSizeDelegateInstance);
            }

            public static VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking: the volatile flag skips the lock after the first call,
                // and the second check stops two threads from both building the tables.
                if (!initialized)
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Records the original native vtable from the first instance seen;
                            // every later instance is assumed to share it.
                            VTables.Tables = new global::System.IntPtr[] {((global::System.IntPtr*) ((global::System.IntPtr) instance + 0))[0] + 0};
                            VTables.Methods = new global::System.Delegate[1][];
                            // Copies 40 slots, starting 2 entries before the vtable pointer, so
                            // any header entries stored there are kept.
                            ManagedVTablesDtorOnly[0] = VTables.CloneTable(SafeHandles, instance + 0, 0, 40, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = VTables.CloneTable(SafeHandles, instance + 0, 0, 40, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            // Slots 2 to 4 are Read, Write and Flush, and 16 to 21 are the
                            // positioned and size methods; changing a thunk's slot sends native
                            // calls to the wrong hook.
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][16] = Thunks[4];
                            ManagedVTables[0][17] = Thunks[5];
                            ManagedVTables[0][18] = Thunks[6];
                            ManagedVTables[0][19] = Thunks[7];
                            ManagedVTables[0][20] = Thunks[8];
                            ManagedVTables[0][21] = Thunks[9];
                            VTables.Methods[0] = new global::System.Delegate[40];
                            initialized = true;
                        }
                    }

                // The object's vtable pointer is swapped in place; the native object now
                // dispatches into managed thunks.
                if (destructorOnly)
                    ((global::System.IntPtr*) ((global::System.IntPtr) instance + 0))[0] = (global::System.IntPtr) ManagedVTablesDtorOnly[0];
                else
                    ((global::System.IntPtr*) ((global::System.IntPtr) instance + 0))[0] = (global::System.IntPtr) ManagedVTables[0];

                return VTables;
            }
        }
    }
}
