/*
 * Wraps a native BFile object from the "be" library so managed code can open a file by entry
 * reference, BEntry, path or directory-relative path, then read, write, seek, size and flush it.
 * Each wrapper points at a 120-byte native block laid out by __Internal, and a static map from
 * native pointer to managed object lets native callbacks find their wrapper. VTableLoader copies
 * the native vtable once and puts function pointers to the static hooks into selected slots, so
 * native code that calls a virtual I/O method reaches the managed override. The public I/O methods
 * go the other way and call the native slots directly. Dispose puts the native vtable back before
 * it runs the destructor.
 */
namespace Fentato.Storage
{
    using System;
    using Fentato.Support;
    using System.Runtime.InteropServices;
    using System.Security;
    using Fentato.Storage.Delegates;

    public unsafe partial class BFile : BNode, IBPositionIO, IBDataIO, IDisposable
    {
        #region Virtual table invocation delegates

        /// <summary>
        /// Each static delegate field below holds the delegate whose function pointer VTableLoader
        /// places into a native vtable slot. Keeping the delegate in a static field keeps it
        /// reachable for as long as native code may call through that pointer.
        /// </summary>
        private static Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Native destructor entry point for instances whose vtable was replaced. It looks up the
        /// managed wrapper and disposes it with the native destructor enabled.
        /// </summary>
        private static void _dtorDelegateHook(IntPtr __instance)
        {
            // Throws if no managed object is mapped to this pointer, so a hook only works for
            // instances recorded through __RecordNativeToManagedMapping.
            var __target = __GetInstance(__instance);
            __target.Dispose(true, true);
        }

        private static Func_long___IntPtr___IntPtr_ulong _ReadDelegateInstance;

        /// <summary>
        /// Native code lands here when it calls the Read slot of a managed table. The call is
        /// passed to the virtual Read, so a subclass override of Read is the code that runs.
        /// </summary>
        private static long _ReadDelegateHook(IntPtr __instance, IntPtr buffer, ulong size)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.Read(buffer, size);
            return __ret;
        }

        private static Func_long___IntPtr_long___IntPtr_ulong _ReadAtDelegateInstance;

        /// <summary>
        /// Same path as the Read hook, for the positional ReadAt slot; location, buffer and size
        /// are passed through unchanged.
        /// </summary>
        private static long _ReadAtDelegateHook(IntPtr __instance, long location, IntPtr buffer, ulong size)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.ReadAt(location, buffer, size);
            return __ret;
        }

        private static Func_long___IntPtr___IntPtr_ulong _WriteDelegateInstance;

        private static long _WriteDelegateHook(IntPtr __instance, IntPtr buffer, ulong size)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.Write(buffer, size);
            return __ret;
        }

        private static Func_long___IntPtr_long___IntPtr_ulong _WriteAtDelegateInstance;

        /// <summary>
        /// Forwards a native WriteAt call to the managed virtual, which either a subclass overrides
        /// or which calls the native slot again through __VTables.
        /// </summary>
        private static long _WriteAtDelegateHook(IntPtr __instance, long location, IntPtr buffer, ulong size)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.WriteAt(location, buffer, size);
            return __ret;
        }

        private static Func_long___IntPtr_long_uint _SeekDelegateInstance;

        /// <summary>
        /// seekMode is passed through as a raw uint; this code does not check it.
        /// </summary>
        private static long _SeekDelegateHook(IntPtr __instance, long offset, uint seekMode)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.Seek(offset, seekMode);
            return __ret;
        }

        private static Func_long___IntPtr _PositionDelegateInstance;

        private static long _PositionDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.Position();
            return __ret;
        }

        private static Func_int___IntPtr_long _SetSizeDelegateInstance;

        /// <summary>
        /// The int result of SetSize is returned to native code unchanged as the status code.
        /// </summary>
        private static int _SetSizeDelegateHook(IntPtr __instance, long size)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.SetSize(size);
            return __ret;
        }

        /// <summary>
        /// Its hook, _GetSizeDelegateHook, appears after __Internal because it has to dereference a
        /// raw long pointer.
        /// </summary>
        private static Func_int___IntPtr_longPtr _GetSizeDelegateInstance;

        /// <summary>
        /// Flush uses the parameterless Func_int___IntPtr from Fentato.Support.Delegates, not the
        /// Fentato.Storage.Delegates set used by the other slots.
        /// </summary>
        private static global::Fentato.Support.Delegates.Func_int___IntPtr _FlushDelegateInstance;

        private static int _FlushDelegateHook(IntPtr __instance)
        {
            var __target = __GetInstance(__instance);
            var __ret = __target.Flush();
            return __ret;
        }

        #endregion

        #region Native Twin Methods

        /// <summary>
        /// Wraps an existing native pointer without recording it in the map; IntPtr.Zero gives null
        /// instead of a wrapper.
        /// </summary>
        internal new static global::Fentato.Storage.BFile __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Storage.BFile(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns the wrapper already mapped to this pointer when there is one. Otherwise it
        /// creates a wrapper and records it only when saveInstance is true, so a later
        /// __GetInstance on an unsaved wrapper would throw.
        /// </summary>
        internal new static global::Fentato.Storage.BFile __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            global::Fentato.Storage.BStatable __result0;
            // The cast to BFile throws InvalidCastException if the pointer is mapped to a
            // BStatable of another type.
            if (global::Fentato.Storage.BStatable.__TryGetNativeToManagedMapping(native, out __result0))
                return (global::Fentato.Storage.BFile) __result0;
            var __result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                global::Fentato.Storage.BStatable.__RecordNativeToManagedMapping(native, __result);
            return __result;
        }

        /// <summary>
        /// Used by the vtable hooks. Unlike __GetOrCreateInstance, it never creates a wrapper and
        /// throws when the pointer is unmapped.
        /// </summary>
        internal new static global::Fentato.Storage.BFile __GetInstance(global::System.IntPtr native)
        {
            global::Fentato.Storage.BStatable __result0;
            if (!global::Fentato.Storage.BStatable.__TryGetNativeToManagedMapping(native, out __result0))
                throw new global::System.Exception($"No managed instance was found");
            var __result = (global::Fentato.Storage.BFile) __result0;
            // Only wrappers that own their native block have their vtables set up again here. A
            // borrowed pointer keeps whatever vtable it already has.
            if (__result.__ownsNativeInstance)
                __result.SetupVTables();
            return __result;
        }

        internal static new global::Fentato.Storage.BFile __CreateInstance(global::Fentato.Storage.BFile.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Storage.BFile(native, skipVTables);
        }

        /// <summary>
        /// Makes a heap copy of a by-value __Internal by running the native copy constructor. The
        /// source is the address of the parameter copy on the managed stack, so the bytes are
        /// copied before this method returns.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Storage.BFile.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BFile.__Internal));
            // vptr_BStatable is the first field, so its address equals ret, the start of the new
            // block.
            global::Fentato.Storage.BFile.__Internal.cctor((global::System.IntPtr) (&((global::Fentato.Storage.BFile.__Internal*) ret)->vptr_BStatable), new global::System.IntPtr(&native));
            return ((global::Fentato.Storage.BFile.__Internal*) ret);
        }

        /// <summary>
        /// Builds a wrapper over a fresh heap copy of the given struct. The wrapper owns that copy
        /// and frees it on Dispose.
        /// </summary>
        private BFile(global::Fentato.Storage.BFile.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Base for every other constructor. A null pointer skips vtable setup so that public
        /// constructors can allocate and construct the native object first. A non-null pointer gets
        /// only the destructor-only table unless skipVTables is set.
        /// </summary>
        protected BFile(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Each public constructor follows the same order: allocate 120 bytes, mark them owned,
        /// record the mapping, run the native constructor into that memory, then install vtables.
        /// The vtables need a constructed native vptr to clone from.
        /// </summary>
        public BFile()
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BFile.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Storage.BFile.__Internal.ctor((global::System.IntPtr) __Instance);
            // If the runtime type is exactly BFile, only the destructor slots are redirected. A
            // subclass gets every I/O slot redirected so that its overrides are reached from
            // native code.
            SetupVTables(GetType().FullName == "Fentato.Storage.BFile");
        }

        /// <summary>
        /// Copies the native state of another BFile with the native copy constructor; the new
        /// wrapper owns its own block.
        /// </summary>
        public BFile(global::Fentato.Storage.BFile @file)
            : this((void*) null)
        {
            // Null is rejected here because the native copy constructor takes a reference and
            // cannot accept one.
            if (@file is null)
                throw new global::System.ArgumentNullException("file", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @file.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BFile.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Storage.BFile.__Internal.cctor((global::System.IntPtr) __Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Storage.BFile");
        }

        public BFile(global::Fentato.Storage.EntryRef @ref, uint openMode)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BFile.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null EntryRef becomes IntPtr.Zero, so the native constructor receives a null
            // pointer. What the native object then does is reported by its status, not by an
            // exception here.
            var __arg0 = @ref is null ? global::System.IntPtr.Zero : @ref.__Instance;
            global::Fentato.Storage.BFile.__Internal.ctor((global::System.IntPtr) __Instance, __arg0, openMode);
            SetupVTables(GetType().FullName == "Fentato.Storage.BFile");
        }

        public BFile(global::Fentato.Storage.BEntry entry, uint openMode)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BFile.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = entry is null ? global::System.IntPtr.Zero : entry.__Instance;
            // ctor_1 is the BEntry overload. Because both native constructors take (IntPtr,
            // IntPtr, uint), it needs its own name to tell it apart from the entry_ref ctor.
            global::Fentato.Storage.BFile.__Internal.ctor_1((global::System.IntPtr) __Instance, __arg0, openMode);
            SetupVTables(GetType().FullName == "Fentato.Storage.BFile");
        }

        public BFile(string path, uint openMode)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BFile.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // path is marshalled to a UTF-8 C string by the custom marshaller named on the import.
            global::Fentato.Storage.BFile.__Internal.ctor((global::System.IntPtr) __Instance, path, openMode);
            SetupVTables(GetType().FullName == "Fentato.Storage.BFile");
        }

        public BFile(global::Fentato.Storage.BDirectory dir, string path, uint openMode)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BFile.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null directory becomes a null pointer for the native constructor, as with the
            // other reference overloads.
            var __arg0 = dir is null ? global::System.IntPtr.Zero : dir.__Instance;
            global::Fentato.Storage.BFile.__Internal.ctor((global::System.IntPtr) __Instance, __arg0, path, openMode);
            SetupVTables(GetType().FullName == "Fentato.Storage.BFile");
        }

        /// <summary>
        /// The finalizer runs the native destructor only for blocks this wrapper owns. Borrowed
        /// pointers are left for their owner to destroy.
        /// </summary>
        ~BFile()
        {
            Dispose(false, __ownsNativeInstance);
        }

        /// <summary>
        /// Can be called more than once: the first call zeroes __Instance and every later call
        /// returns at the guard. Order matters: the map entry is removed, then the original native
        /// vtable is put back so the destructor cannot call into managed hooks, then the destructor
        /// runs, then memory is freed.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<global::Fentato.Storage.BStatable> __dummy;
            // The map entry is removed first, so a hook reached during destruction would throw in
            // __GetInstance instead of using an object that is half torn down.
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            ((global::Fentato.Storage.BFile.__Internal*) __Instance)->vptr_BStatable = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Action___IntPtr>(0, 0, 0)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }
    
        /// <summary>
        /// Re-targets the existing native object and returns the native status code unchanged. A
        /// null ref is passed as a null pointer.
        /// </summary>
        public int SetTo(global::Fentato.Storage.EntryRef @ref, uint openMode)
        {
            var __arg0 = @ref is null ? global::System.IntPtr.Zero : @ref.__Instance;
            var __ret = global::Fentato.Storage.BFile.__Internal.SetTo((global::System.IntPtr) __Instance, __arg0, openMode);
            return __ret;
        }

        /// <summary>
        /// Uses SetTo_1 because the BEntry overload has the same managed signature as the entry_ref
        /// one.
        /// </summary>
        public int SetTo(global::Fentato.Storage.BEntry entry, uint openMode)
        {
            var __arg0 = entry is null ? global::System.IntPtr.Zero : entry.__Instance;
            var __ret = global::Fentato.Storage.BFile.__Internal.SetTo_1((global::System.IntPtr) __Instance, __arg0, openMode);
            return __ret;
        }

        /// <summary>
        /// The path string goes through the same UTF-8 marshaller as the constructors.
        /// </summary>
        public int SetTo(string path, uint openMode)
        {
            var __ret = global::Fentato.Storage.BFile.__Internal.SetTo((global::System.IntPtr) __Instance, path, openMode);
            return __ret;
        }

        public int SetTo(global::Fentato.Storage.BDirectory dir, string path, uint openMode)
        {
            var __arg0 = dir is null ? global::System.IntPtr.Zero : dir.__Instance;
            var __ret = global::Fentato.Storage.BFile.__Internal.SetTo((global::System.IntPtr) __Instance, __arg0, path, openMode);
            return __ret;
        }

        /// <summary>
        /// The native bool is marshalled as one byte (see the I1 return attribute on the import).
        /// </summary>
        public bool IsReadable()
        {
            var __ret = global::Fentato.Storage.BFile.__Internal.IsReadable((global::System.IntPtr) __Instance);
            return __ret;
        }

        public bool IsWritable()
        {
            var __ret = global::Fentato.Storage.BFile.__Internal.IsWritable((global::System.IntPtr) __Instance);
            return __ret;
        }

        /// <summary>
        /// Calls slot 14 of the table held in __VTables, not the table installed in the instance.
        /// That table holds the native vtable pointer captured before the managed one was
        /// installed, so this reaches the native Read. A subclass calling base.Read therefore does
        /// not loop back through its own hook.
        /// </summary>
        public unsafe virtual long Read(global::System.IntPtr buffer, ulong size)
        {
            var __ret = __VTables.GetMethodDelegate<Func_long___IntPtr___IntPtr_ulong>(0, 14, 0)((global::System.IntPtr) __Instance, buffer, size);
            return __ret;
        }

        /// <summary>
        /// Slot 15 is ReadAt in the first vtable. The hook table also puts this thunk in slot 46 of
        /// the second vtable.
        /// </summary>
        public unsafe virtual long ReadAt(long location, global::System.IntPtr buffer, ulong size)
        {
            var __ret = __VTables.GetMethodDelegate<Func_long___IntPtr_long___IntPtr_ulong>(0, 15, 0)((global::System.IntPtr) __Instance, location, buffer, size);
            return __ret;
        }

        /// <summary>
        /// Slot 16; the return value is the native byte count or negative status, passed through as
        /// a long.
        /// </summary>
        public unsafe virtual long Write(global::System.IntPtr buffer, ulong size)
        {
            var __ret = __VTables.GetMethodDelegate<Func_long___IntPtr___IntPtr_ulong>(0, 16, 0)((global::System.IntPtr) __Instance, buffer, size);
            return __ret;
        }

        /// <summary>
        /// Slot 17, WriteAt. Like ReadAt, it is also reachable from native code through slot 47.
        /// </summary>
        public unsafe virtual long WriteAt(long location, global::System.IntPtr buffer, ulong size)
        {
            var __ret = __VTables.GetMethodDelegate<Func_long___IntPtr_long___IntPtr_ulong>(0, 17, 0)((global::System.IntPtr) __Instance, location, buffer, size);
            return __ret;
        }

        /// <summary>
        /// Slot 18. seekMode is passed raw; its meaning is set by the native library, not by this
        /// wrapper.
        /// </summary>
        public unsafe virtual long Seek(long offset, uint seekMode)
        {
            var __ret = __VTables.GetMethodDelegate<Func_long___IntPtr_long_uint>(0, 18, 0)((global::System.IntPtr) __Instance, offset, seekMode);
            return __ret;
        }

        /// <summary>
        /// Slot 19 returns the native current position.
        /// </summary>
        public unsafe virtual long Position()
        {
            var __ret = __VTables.GetMethodDelegate<Func_long___IntPtr>(0, 19, 0)((global::System.IntPtr) __Instance);
            return __ret;
        }

        /// <summary>
        /// Slot 20 returns an int status, not the new size.
        /// </summary>
        public unsafe virtual int SetSize(long size)
        {
            var __ret = __VTables.GetMethodDelegate<Func_int___IntPtr_long>(0, 20, 0)((global::System.IntPtr) __Instance, size);
            return __ret;
        }

        /// <summary>
        /// Pins the caller's long for the call so that native code can write the file size directly
        /// into it. The int return is the status, and size is only meaningful if that status
        /// reports success.
        /// </summary>
        public unsafe virtual int GetSize(ref long size)
        {
            fixed (long* __size = &size)
            {
                var __ret = __VTables.GetMethodDelegate<Func_int___IntPtr_longPtr>(0, 21, 0)((global::System.IntPtr) __Instance, __size);
                return __ret;
            }
        }

        /// <summary>
        /// Convenience overload that throws away the count of bytes actually read.
        /// </summary>
        public int ReadAtExactly(long position, global::System.IntPtr buffer, ulong size)
        {
            ulong _bytesRead = 0;
            return this.ReadAtExactly(position, buffer, size, ref _bytesRead);
        }

        /// <summary>
        /// Calls the native BPositionIO::ReadAtExactly as a non-virtual import. this has to be the
        /// address of the BPositionIO subobject at offset 56, not __Instance.
        /// </summary>
        public unsafe int ReadAtExactly(long position, global::System.IntPtr buffer, ulong size, ref ulong _bytesRead)
        {
            fixed (ulong* __count = &_bytesRead)
            {
                return __Internal.ReadAtExactly(__PointerToBPositionIO, position, buffer, size, __count);
            }
        }

        /// <summary>
        /// As above, but discards how many bytes were written before the call returned.
        /// </summary>
        public int WriteAtExactly(long position, global::System.IntPtr buffer, ulong size)
        {
            ulong _bytesWritten = 0;
            return this.WriteAtExactly(position, buffer, size, ref _bytesWritten);
        }

        /// <summary>
        /// The native count is written through the pinned pointer, so _bytesWritten holds the
        /// partial count even when the status reports failure.
        /// </summary>
        public unsafe int WriteAtExactly(long position, global::System.IntPtr buffer, ulong size, ref ulong _bytesWritten)
        {
            fixed (ulong* __count = &_bytesWritten)
            {
                return __Internal.WriteAtExactly(__PointerToBPositionIO, position, buffer, size, __count);
            }
        }

        public unsafe virtual int Flush()
        {
            // 56 is the byte offset of vptr_BDataIO inside __Internal: 8 for vptr_BStatable, 16 +
            // 16 for the two four-uint arrays, 12 for the three ints (ending at 52), then 4 bytes
            // of padding to align the pointer. Flush is slot 4 of that second vtable, which is slot
            // 34 of the combined table, so the adjusted pointer must be passed, not __Instance.
            var __ret = __VTables.GetMethodDelegate<Func_int___IntPtr>(0, 34, 0)(__Instance + 56);
            // Returns the native status of Flush unchanged.
            return __ret;
        }

        /// <summary>
        /// Discards the byte count and returns only the status of the read.
        /// </summary>
        public int ReadExactly(global::System.IntPtr buffer, ulong size)
        {
            ulong _bytesRead = 0;
            return this.ReadExactly(buffer, size, ref _bytesRead);
        }

        /// <summary>
        /// BDataIO::ReadExactly also needs the subobject pointer at offset 56; passing __Instance
        /// would make the native code read the wrong vtable.
        /// </summary>
        public unsafe int ReadExactly(global::System.IntPtr buffer, ulong size, ref ulong _bytesRead)
        {
            fixed (ulong* __count = &_bytesRead)
            {
                return __Internal.ReadExactly(__PointerToBDataIO, buffer, size, __count);
            }
        }

        /// <summary>
        /// Overload without the count output; a local takes the written count and is dropped.
        /// </summary>
        public int WriteExactly(global::System.IntPtr buffer, ulong size)
        {
            ulong _bytesWritten = 0;
            return this.WriteExactly(buffer, size, ref _bytesWritten);
        }

        /// <summary>
        /// Same pinning pattern as ReadExactly; the native side writes the final count into
        /// _bytesWritten.
        /// </summary>
        public unsafe int WriteExactly(global::System.IntPtr buffer, ulong size, ref ulong _bytesWritten)
        {
            fixed (ulong* __count = &_bytesWritten)
            {
                return __Internal.WriteExactly(__PointerToBDataIO, buffer, size, __count);
            }
        }

        /// <summary>
        /// Both subobject pointers return the same address, __Instance plus 56, where vptr_BDataIO
        /// sits. Layout example: 8 + 16 + 16 + 12 = 52, padded to 56.
        /// </summary>
        public global::System.IntPtr __PointerToBPositionIO
        {
            get
            {
                return __Instance + 56;
            }
        }

        public global::System.IntPtr __PointerToBDataIO
        {
            get
            {
                return __Instance + 56;
            }
        }

        /// <summary>
        /// If no table has been set up yet, the getter reads the instance's current vptr from
        /// offset 0 and uses it as table 0. Callers can then make slot calls even on wrappers whose
        /// vtables were never replaced.
        /// </summary>
        internal override global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new IntPtr[] { *(IntPtr*) (__Instance + 0) };
                return __vtables;
            }

            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Replaces the shared tables only when the current ones report IsTransient. Otherwise the
        /// instance keeps its existing tables.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = global::Fentato.Storage.BFile.VTableLoader.SetupVTables(__Instance, destructorOnly);
        }
        #endregion

        /// <summary>
        /// Must match the native object byte for byte: reordering or resizing any field moves
        /// vptr_BDataIO away from offset 56 and breaks every subobject call. Offsets: vptr_BDataIO
        /// 56, _reserved1 64, _reserved2 72, _reservedData 80, fMode 112. That ends at 116, padded
        /// to 120.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 120)]
        public struct __Internal
        {
            /// <summary>
            /// Offset 0. VTableLoader writes the managed table pointer into this field, and Dispose
            /// writes the native one back.
            /// </summary>
            internal global::System.IntPtr vptr_BStatable;

            internal fixed uint _reserved[4];

            internal fixed uint rudeData[4];

            internal int fFd;

            internal int fAttrFd;

            internal int fCStatus;

            /// <summary>
            /// Offset 56, the second vtable pointer. Flush and the BDataIO/BPositionIO methods need
            /// a this pointer that points here.
            /// </summary>
            internal global::System.IntPtr vptr_BDataIO;

            internal fixed uint _reserved1[2];

            internal fixed uint _reserved2[2];

            internal fixed uint _reservedData[8];

            internal uint fMode;
            
            /// <summary>
            /// Each import below binds to a C++ symbol in the "be" library by its Itanium-mangled
            /// name with the cdecl convention. The C2 constructor names select the base-object
            /// variant, which does not allocate memory and fills the block that __Instance points
            /// to.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFileC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFileC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr @file);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFileC2EPK9entry_refj")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr @ref, uint openMode);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFileC2EPK6BEntryj")]
            internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr entry, uint openMode);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFileC2EPKcj")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path, uint openMode);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFileC2EPK10BDirectoryPKcj")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr dir, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path, uint openMode);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFile5SetToEPK9entry_refj")]
            internal static extern int SetTo(global::System.IntPtr __instance, global::System.IntPtr @ref, uint openMode);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFile5SetToEPK6BEntryj")]
            internal static extern int SetTo_1(global::System.IntPtr __instance, global::System.IntPtr entry, uint openMode);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFile5SetToEPKcj")]
            internal static extern int SetTo(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path, uint openMode);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFile5SetToEPK10BDirectoryPKcj")]
            internal static extern int SetTo(global::System.IntPtr __instance, global::System.IntPtr dir, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path, uint openMode);

            /// <summary>
            /// IsReadable and IsWritable are const members (K in the mangled name). The I1 return
            /// matches the one-byte C++ bool.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFile10IsReadableEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsReadable(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFile10IsWritableEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsWritable(global::System.IntPtr __instance);

            /// <summary>
            /// The BPositionIO and BDataIO helpers are bound by their base-class symbols, so
            /// callers must pass the subobject pointer and not the start of the BFile.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BPositionIO13ReadAtExactlyElPvmPm")]
            internal static extern unsafe int ReadAtExactly(global::System.IntPtr __instance, long position, global::System.IntPtr buffer, ulong size, global::System.UInt64* _bytesRead);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BPositionIO14WriteAtExactlyElPKvmPm")]
            internal static extern unsafe int WriteAtExactly(global::System.IntPtr __instance, long position, global::System.IntPtr buffer, ulong size, global::System.UInt64* _bytesWritten);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BDataIO11ReadExactlyEPvmPm")]
            internal static extern unsafe int ReadExactly(global::System.IntPtr __instance, global::System.IntPtr buffer, ulong size, global::System.UInt64* _bytesRead);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN7BDataIO12WriteExactlyEPKvmPm")]
            internal static extern unsafe int WriteExactly(global::System.IntPtr __instance, global::System.IntPtr buffer, ulong size, global::System.UInt64* _bytesWritten);
        }

        /// <summary>
        /// Native code calls this when it reads GetSize through a redirected slot. It turns the raw
        /// long pointer back into a ref for the managed virtual, so an override writes straight
        /// into the native caller's variable.
        /// </summary>
        private static unsafe int _GetSizeDelegateHook(global::System.IntPtr __instance, long* size)
        {
            var __target = BFile.__GetInstance(__instance);
            return __target.GetSize(ref *size);
        }

        /// <summary>
        /// Shares one pair of cloned vtables across every BFile wrapper. Both tables are built from
        /// whichever instance first reaches SetupVTables, and later instances only have their vptr
        /// pointed at them.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// volatile so that a thread checking the flag outside the lock sees the tables fully
            /// written.
            /// </summary>
            private static volatile bool initialized;
            private static readonly IntPtr*[] managedVTables = new IntPtr*[1];
            private static readonly IntPtr*[] managedVTablesDtorOnly = new IntPtr*[1];
            /// <summary>
            /// Ten native-callable pointers, one per hook: the destructor, eight I/O methods and
            /// Flush.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[10];
            private static global::CppSharp.Runtime.VTables VTables;
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles
                = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Runs once before the first SetupVTables call. Each += on a null static delegate
            /// simply stores the hook, and each thunk is the native function pointer for that
            /// delegate.
            /// </summary>
            static unsafe VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                _ReadDelegateInstance += _ReadDelegateHook;
                _ReadAtDelegateInstance += _ReadAtDelegateHook;
                _WriteDelegateInstance += _WriteDelegateHook;
                _WriteAtDelegateInstance += _WriteAtDelegateHook;
                _SeekDelegateInstance += _SeekDelegateHook;
                _PositionDelegateInstance += _PositionDelegateHook;
                _SetSizeDelegateInstance += _SetSizeDelegateHook;
                _GetSizeDelegateInstance += _GetSizeDelegateHook;
                _FlushDelegateInstance += _FlushDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_ReadDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_ReadAtDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_WriteDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_WriteAtDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(_SeekDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(_PositionDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(_SetSizeDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(_GetSizeDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(_FlushDelegateInstance);
            }

            /// <summary>
            /// Builds both shared tables on the first call, then points this instance's first vptr
            /// at one of them. The destructor-only table redirects just the destructor; the full
            /// table also redirects every I/O slot to the managed hooks.
            /// </summary>
            public static global::CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                var native = (__Internal*) instance;
                if (!initialized)
                {
                    // Double-checked locking on managedVTables: the second flag check inside the
                    // lock stops two first callers from both cloning the tables.
                    lock (managedVTables)
                    {
                        if (!initialized)
                        {
                            // The flag is set only after the tables are filled, so a thread that
                            // skips the lock always sees complete tables.
                            VTables.Tables = new IntPtr[] { native->vptr_BStatable };
                            VTables.Methods = new Delegate[1][];
                            // Both clones copy 65 entries of this instance's native vtable. Slots
                            // not replaced below still point at the native functions.
                            managedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 65, 2);
                            // Slot 1 and slot 31 are the destructor entries of the first and
                            // second vtables; slot 31 is one past the second table's start at 30.
                            // Only these slots are redirected in this table.
                            managedVTablesDtorOnly[0][1] = Thunks[0];
                            managedVTablesDtorOnly[0][31] = Thunks[0];
                            managedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 65, 2);
                            managedVTables[0][1] = Thunks[0];
                            // Slots 14 to 21 of the first vtable get the Read, ReadAt, Write,
                            // WriteAt, Seek, Position, SetSize and GetSize thunks, matching the
                            // slot numbers that the public methods call.
                            managedVTables[0][14] = Thunks[1];
                            managedVTables[0][15] = Thunks[2];
                            managedVTables[0][16] = Thunks[3];
                            managedVTables[0][17] = Thunks[4];
                            managedVTables[0][18] = Thunks[5];
                            managedVTables[0][19] = Thunks[6];
                            managedVTables[0][20] = Thunks[7];
                            managedVTables[0][21] = Thunks[8];
                            // Slots 31 to 34 are the second vtable's destructor, Read, Write and
                            // Flush entries. Flush is second-table slot 4 (30 + 4 = 34).
                            managedVTables[0][31] = Thunks[0];
                            managedVTables[0][32] = Thunks[1];
                            managedVTables[0][33] = Thunks[3];
                            managedVTables[0][34] = Thunks[9];
                            // Slots 46 to 51 are second-vtable slots 16 to 21 (46 - 30 = 16). They
                            // route native positional calls made through the offset-56 subobject
                            // to ReadAt, WriteAt, Seek, Position, SetSize and GetSize.
                            managedVTables[0][46] = Thunks[2];
                            managedVTables[0][47] = Thunks[4];
                            managedVTables[0][48] = Thunks[5];
                            managedVTables[0][49] = Thunks[6];
                            managedVTables[0][50] = Thunks[7];
                            managedVTables[0][51] = Thunks[8];
                            // Holds up to 65 delegates for table 0, one per slot, for
                            // GetMethodDelegate.
                            VTables.Methods[0] = new Delegate[65];
                            initialized = true;
                        }
                    }
                }

                // destructorOnly selects the table that leaves native I/O behaviour untouched; the
                // full table is installed for subclasses. Only the first vptr is rewritten, while
                // vptr_BDataIO keeps its native value.
                if (destructorOnly)
                    native->vptr_BStatable = (IntPtr) managedVTablesDtorOnly[0];
                else
                    native->vptr_BStatable = (IntPtr) managedVTables[0];
                // Every instance gets back the same shared VTables, whose Tables[0] is the native
                // vptr of the instance that first initialized the loader.
                return VTables;
            }
        }
    }
}
