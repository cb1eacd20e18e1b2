/*
 * Wraps a native BMallocIO object that lives in unmanaged memory, and lets native code call back
 * into managed overrides. Each managed instance owns or borrows a 72-byte native block whose first
 * field is a vtable pointer. The constructors register that pointer in BDataIO's native-to-managed
 * map, then call SetupVTables, which swaps in a cloned table whose slots point at the static hook
 * methods. A hook resolves the native pointer back to its managed object with __GetInstance and
 * forwards to the virtual method, while the public overrides reach the original native slots
 * through __VTables. Dispose restores the original table, can run the native destructor, and frees
 * memory the instance owns.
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

    public unsafe partial class BMallocIO : BPositionIO, IDisposable
    {
        /// <summary>
        /// Mirrors the native object's layout. Every AllocHGlobal here reserves sizeof(__Internal),
        /// which is 72 bytes, so the fields and Size must stay in step with the native class.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 72)]
        public unsafe struct __Internal
        {
            /// <summary>
            /// Holds the table pointer that VTableLoader.SetupVTables overwrites with a managed
            /// clone and Dispose puts back.
            /// </summary>
            internal nint vptr_BDataIO;

            internal fixed uint _reserved[2];

            internal fixed uint _reserved1[2];

            internal ulong fBlockSize;

            internal ulong fMallocSize;

            internal ulong fLength;

            internal nint fData;

            internal long fPosition;

            internal fixed uint _reserved2[1];

            /// <summary>
            /// Native constructor entry, run by the public constructor on freshly allocated,
            /// uninitialised memory.
            /// </summary>
            [DllImport("be", CallingConvention = CallingConvention.Cdecl,
                EntryPoint="_ZN9BMallocIOC2Ev")]
            [SuppressUnmanagedCodeSecurity]
            internal static extern void ctor(nint __instance);

            /// <summary>
            /// This entry point and the two below are non-virtual, so they are called directly
            /// rather than through any table slot.
            /// </summary>
            [DllImport("be", CallingConvention = CallingConvention.Cdecl,
                EntryPoint="_ZN9BMallocIO12SetBlockSizeEm")]
            [SuppressUnmanagedCodeSecurity]
            internal static extern void SetBlockSize(nint __instance, ulong blockSize);

            [DllImport("be", CallingConvention = CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMallocIO6BufferEv")]
            [SuppressUnmanagedCodeSecurity]
            internal static extern nint Buffer(nint __instance);

            [DllImport("be", CallingConvention = CallingConvention.Cdecl,
                EntryPoint="_ZNK9BMallocIO12BufferLengthEv")]
            [SuppressUnmanagedCodeSecurity]
            internal static extern ulong BufferLength(nint __instance);
        }

        /// <summary>
        /// Each static delegate field keeps the delegate behind one thunk reachable. If a delegate
        /// were collected, native code would be left calling a dead function pointer.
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
        /// Wraps an existing native pointer without recording it in the map, so __GetInstance
        /// cannot find the result. A zero pointer yields null.
        /// </summary>
        internal new static BMallocIO __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BMallocIO((__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Returns the managed object already mapped to native if there is one. Otherwise it wraps
        /// the pointer and records the mapping only when saveInstance is true, so two calls with
        /// saveInstance false on one pointer give two separate wrappers.
        /// </summary>
        internal static new BMallocIO __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (BDataIO.__TryGetNativeToManagedMapping(native, out var managed))
                return (BMallocIO) managed;

            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                BDataIO.__RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Every hook uses this to turn the native this pointer back into its managed object. It
        /// throws if the pointer was never recorded or has been disposed. For owned instances it
        /// calls SetupVTables, which acts only while the tables are transient.
        /// </summary>
        internal static BMallocIO __GetInstance(global::System.IntPtr native)
        {
            if (!BDataIO.__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");

            var result = (BMallocIO) managed;
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        internal static new BMallocIO __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BMallocIO(native, skipVTables);
        }

        /// <summary>
        /// Copies the struct by value into fresh unmanaged memory; the private constructor below
        /// takes ownership and Dispose frees it.
        /// </summary>
        private static __Internal* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return (__Internal*) ret;
        }

        /// <summary>
        /// After the copy, this marks ownership and records the mapping, so hooks and Dispose treat
        /// the copy like a constructed instance.
        /// </summary>
        private BMallocIO(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            BDataIO.__RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// A null native is the public constructor's path: the base is set up empty and allocation
        /// happens afterwards. A non-null pointer gets a destructor-only table unless skipVTables
        /// is set.
        /// </summary>
        protected BMallocIO(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Allocates the native block, records the mapping and runs the native constructor. The
        /// managed table is installed only after that, because a native constructor sets the vtable
        /// pointer itself.
        /// </summary>
        public BMallocIO()
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            BDataIO.__RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance));
            // The argument is true only for an exact BMallocIO, which gets a table where just the
            // destructor slot is redirected. A subclass gets the full table, so native calls to
            // Read, Write, Seek and the rest reach its overrides.
            SetupVTables(GetType().FullName == "Fentato.Support.BMallocIO");
        }

        /// <summary>
        /// The finaliser runs the native destructor only for memory this instance owns.
        /// </summary>
        ~BMallocIO()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// A second call returns at once, because the first sets __Instance to zero.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            // The mapping is removed first. The vtable pointer is then reset to the original
            // native table, so the destructor runs native code instead of the managed destructor
            // thunk, which would call Dispose again.
            BDataIO.NativeToManagedMap.TryRemove(__Instance, out _);
            ((__Internal*) __Instance)->vptr_BDataIO = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Action___IntPtr>(0, 0, 0).Invoke(__Instance);
            // Borrowed memory, from __CreateInstance(IntPtr), is left for its owner to free.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>Virtual Interface</summary>
        /// <remarks>
        /// Read with given position
        /// i.e. no seeking
        /// </remarks>
        public override long ReadAt(long position, nint buffer, ulong size)
        {
            // Slot 16 is read from __VTables, whose table is the vtable pointer captured before
            // the managed clone was installed. The call therefore reaches the native ReadAt; the
            // clone's slot 16 would lead back into _ReadAtDelegateHook.
            var __ret = __VTables.GetMethodDelegate<Func_long___IntPtr_long___IntPtr_ulong>(0, 16, 0).Invoke(__Instance, position, buffer, size);
            return __ret;
        }

        /// <summary>
        /// Write method with given position
        /// i.e. no seeking
        /// </summary>
        public override long WriteAt(long position, nint buffer, ulong size)
        {
            // Same pattern as ReadAt, through slot 17 of the native table.
            var __ret = __VTables.GetMethodDelegate<Func_long___IntPtr_long___IntPtr_ulong>(0, 17, 0).Invoke(__Instance, position, buffer, size);
            return __ret;
        }

        public override long Seek(long position, uint seekMode)
        {
            // Slot 18 of the native table; Position below uses slot 19.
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
            // Unlike the other overrides, this defers to BPositionIO's SetSize instead of a native
            // table slot.
            return base.SetSize(size);
        }

        public void SetBlockSize(ulong blockSize)
        {
            // Calls the native member directly; the managed side keeps no copy of the block size,
            // buffer or length.
            __Internal.SetBlockSize((__Instance), blockSize);
        }

        public nint Buffer()
        {
            var __ret = __Internal.Buffer((__Instance));
            return __ret;
        }

        public ulong BufferLength()
        {
            var __ret = __Internal.BufferLength((__Instance));
            return __ret;
        }

        /// <summary>
        /// Hooks are static because native code calls them through plain function pointers. Each
        /// one resolves its instance first, so a pointer missing from the map throws inside the
        /// native call.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var ___inst = __GetInstance(__instance);
            // When native code destroys the object, this leads to a full managed Dispose. Dispose
            // then invokes the native destructor through the restored original table.
            ___inst.Dispose(disposing: true, callNativeDtor: true);
        }

        private static long _ReadDelegateHook(global::System.IntPtr __instance, nint buffer, ulong size)
        {
            var ___inst = __GetInstance(__instance);
            var __ret = ___inst.Read(buffer, size);
            return __ret;
        }

        private static long _WriteDelegateHook(global::System.IntPtr __instance, nint buffer, ulong size)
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

        private static long _ReadAtDelegateHook(global::System.IntPtr __instance, long position, nint buffer, ulong size)
        {
            var ___inst = __GetInstance(__instance);
            var __ret = ___inst.ReadAt(position, buffer, size);
            return __ret;
        }

        private static long _WriteAtDelegateHook(global::System.IntPtr __instance, long position, nint buffer, ulong size)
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
                // When no tables are set, this fills them lazily from the instance's current
                // vtable pointer, so an instance that never got a managed table still dispatches
                // to native code.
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
            // Tables are replaced only while transient, so repeated calls from __GetInstance do
            // not rebuild them.
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Native code passes the size out-parameter as a pointer. Passing ref *size lets GetSize
        /// write straight into that native memory.
        /// </summary>
        private static unsafe int _GetSizeDelegateHook(global::System.IntPtr __instance, long* size)
        {
            var __target = BMallocIO.__GetInstance(__instance);
            return __target.GetSize(ref *size);
        }

        /// <summary>
        /// Builds the cloned tables once for the type and shares them among all instances.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Being volatile lets the unlocked check see the write made at the end of
            /// initialisation.
            /// </summary>
            private static volatile bool initialized;

            private static readonly unsafe global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

            private static readonly unsafe global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            /// <summary>
            /// Holds ten function pointers, one per hook, in the order the static constructor fills
            /// them.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[10];

            private static global::CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Handed to CloneTable to keep the cloned table memory referenced for as long as the
            /// type is loaded.
            /// </summary>
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            static unsafe VTableLoader()
            {
                // Using += on a null field simply stores the hook delegate, so the field keeps it
                // alive while its function pointer is in use.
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
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Captures the first instance's vtable pointer as the native table
                            // before it is replaced. Later instances reuse it, so all instances
                            // are taken to share one native table.
                            VTables.Tables = new[] { ((__Internal*) instance)->vptr_BDataIO };
                            VTables.Methods = new global::System.Delegate[1][];

                            // The destructor-only clone redirects slot 1 alone to the destructor
                            // thunk; every other slot keeps its native entry.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 37, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];

                            // The full clone also points slots 2 to 4 at the Read, Write and Flush
                            // hooks, and slots 16 to 21 at ReadAt, WriteAt, Seek, Position,
                            // SetSize and GetSize.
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
                            // Per-slot cache for delegates that GetMethodDelegate creates from
                            // table 0.
                            VTables.Methods[0] = new global::System.Delegate[37];
                            // Set last, so no thread sees initialized as true before the tables
                            // exist.
                            initialized = true;
                        }
                    }
                }

                // Runs on every call, writing the chosen shared table into this instance's vtable
                // pointer. The returned VTables still refers to the native table.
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
