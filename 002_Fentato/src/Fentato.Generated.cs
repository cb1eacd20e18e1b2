/*
 * Wraps a native C++ directory object so managed code can open a directory, walk its entries and
 * create files, directories and symlinks in it, with each call passed to an export of the "be"
 * library. A BDirectory holds a pointer to a 96-byte native block laid out as __Internal, and a
 * shared map from native pointers to managed objects. Native code that calls back through the
 * object's virtual table lands in static hooks, which look up the managed object and run its
 * virtual methods. VTableLoader builds the replacement table once and hands it to every instance.
 * Dispose puts the native table back and then releases the block.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Fentato.Storage;
using Fentato.Storage.Delegates;
namespace Fentato
{
    namespace Storage
    {
        /// <summary>
        /// Managed wrapper over one native directory object at __Instance, which is also reachable
        /// as an entry list through the pointer at offset 56.
        /// </summary>
        public unsafe class BDirectory : Fentato.Storage.BNode, Fentato.Storage.IBEntryList
        {
            /// <summary>
            /// These static delegate fields keep the hook delegates reachable; the function
            /// pointers taken from them in VTableLoader are only valid while the delegates are
            /// alive.
            /// </summary>
            private new static Fentato.Storage.Delegates.Action___IntPtr _dtorDelegateInstance;
            private static Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr_bool _GetNextEntryDelegateInstance;
            private static Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr _GetNextRefDelegateInstance;
            private static Fentato.Storage.Delegates.Func_int___IntPtr _RewindDelegateInstance;
            private static Fentato.Storage.Delegates.Func_int___IntPtr _CountEntriesDelegateInstance;
            /// <summary>
            /// Wraps an existing native pointer without recording it in the map, so every call
            /// makes a new wrapper; a zero pointer gives null.
            /// </summary>
            internal static new BDirectory __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new BDirectory(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Returns the managed object already mapped to this pointer if there is one; otherwise
            /// it wraps the pointer and records the mapping only when saveInstance is true.
            /// </summary>
            internal static new BDirectory __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // The cast assumes the mapped object is a BDirectory and throws
                // InvalidCastException if another BStatable was recorded for this address.
                if (Fentato.Storage.BStatable.__TryGetNativeToManagedMapping(native, out global::Fentato.Storage.BStatable managed))
                    return (BDirectory) managed;
                var ret = __CreateInstance(native, skipVTables);
                if (saveInstance)
                   Fentato.Storage.BStatable.__RecordNativeToManagedMapping(native, ret);
                return ret;
            }

            /// <summary>
            /// Used by the native-to-managed hooks, which need the exact managed object already
            /// mapped to the native instance, so a missing mapping is an exception rather than a
            /// new wrapper.
            /// </summary>
            internal static new BDirectory __GetInstance(global::System.IntPtr native)
            {
                if (!Fentato.Storage.BStatable.__TryGetNativeToManagedMapping(native, out global::Fentato.Storage.BStatable managed))
                    throw new global::System.Exception("No managed instance was found");

                var ret = (BDirectory) managed;
                // SetupVTables acts only while the table is still transient, so calling it on each
                // lookup costs nothing once the instance has been set up.
                if (ret.__ownsNativeInstance)
                    ret.SetupVTables();
                return ret;
            }

            /// <summary>
            /// Builds an owning wrapper around a native copy of the given struct value.
            /// </summary>
            internal static BDirectory __CreateInstance(BDirectory.__Internal native, bool skipVTables = false)
            {
                return new BDirectory(native, skipVTables);
            }

            /// <summary>
            /// Allocates a fresh 96-byte block and has the native copy constructor fill it from the
            /// struct, which sits on this method's stack only for the duration of the call.
            /// </summary>
            private static void* __CopyValue(BDirectory.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(BDirectory.__Internal));
                BDirectory.__Internal.cctor((global::System.IntPtr) ret.ToPointer(), new global::System.IntPtr(&native));
                return ret.ToPointer();
            }

            /// <summary>
            /// The base call first makes the wrapper with its own native copy; this body then marks
            /// the copy as owned and maps it so callbacks can find this object.
            /// </summary>
            private BDirectory(BDirectory.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Every public constructor reaches this with a null pointer; the early return leaves
            /// __Instance for the caller to allocate and initialise.
            /// </summary>
            protected BDirectory(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
                if (native == null)
                    return;
                // Wrapping an existing native object installs only the destructor hook here.
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// Constructs an empty native directory in memory this wrapper allocates and owns.
            /// </summary>
            public BDirectory()
                : this((void*) null)
            {
                // The block is sized from __Internal, so 96 bytes, and is freed in Dispose because
                // __ownsNativeInstance is set.
                __Instance = Marshal.AllocHGlobal(sizeof(BDirectory.__Internal));
                __ownsNativeInstance = true;
                // The mapping is recorded before the native constructor runs.
                Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((global::System.IntPtr) __Instance);
                // For an exact BDirectory only the destructor slots are redirected; for a derived
                // class every hooked slot is redirected, so native calls to GetNextEntry and the
                // like reach its overrides.
                SetupVTables(GetType().FullName == "Fentato.Storage.BDirectory");
            }

            /// <summary>
            /// The copy constructor rejects null because the native parameter is a reference.
            /// </summary>
            public BDirectory(global::Fentato.Storage.BDirectory dir)
                : this((void*) null)
            {
                // Unlike the other constructors, which pass IntPtr.Zero for a null argument, this
                // one throws before any native memory is allocated.
                if (ReferenceEquals(dir, null))
                    throw new global::System.ArgumentNullException("dir", "Cannot be null because it is a C++ reference (&).");
                // The source's native pointer is passed as-is; the native copy constructor fills
                // the new block from it.
                var __arg0 = dir.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(BDirectory.__Internal));
                __ownsNativeInstance = true;
                Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
                __Internal.cctor((global::System.IntPtr) __Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Storage.BDirectory");
            }

            /// <summary>
            /// Opens the directory named by an entry reference; a null reference reaches the native
            /// constructor as a zero pointer.
            /// </summary>
            public BDirectory(global::Fentato.Storage.EntryRef @ref)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(BDirectory.__Internal));
                __ownsNativeInstance = true;
                Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
                __Internal.ctor_1((global::System.IntPtr) __Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Storage.BDirectory");
            }

            public BDirectory(global::Fentato.Storage.NodeRef nref)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(BDirectory.__Internal));
                __ownsNativeInstance = true;
                Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = ReferenceEquals(nref, null) ? global::System.IntPtr.Zero : nref.__Instance;
                __Internal.ctor_2((global::System.IntPtr) __Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Storage.BDirectory");
            }

            public BDirectory(BEntry entry)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(BDirectory.__Internal));
                __ownsNativeInstance = true;
                Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = ReferenceEquals(entry, null) ? global::System.IntPtr.Zero : entry.__Instance;
                __Internal.ctor_3((global::System.IntPtr) __Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Storage.BDirectory");
            }

            /// <summary>
            /// The path is marshalled to a UTF-8 C string by CppSharp.Runtime.UTF8Marshaller for
            /// the native constructor.
            /// </summary>
            public BDirectory(global::System.String path)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(BDirectory.__Internal));
                __ownsNativeInstance = true;
                Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((global::System.IntPtr) __Instance, path);
                SetupVTables(GetType().FullName == "Fentato.Storage.BDirectory");
            }

            /// <summary>
            /// Opens path relative to dir; a null dir is passed as a zero pointer and left to the
            /// native code to interpret.
            /// </summary>
            public BDirectory(global::Fentato.Storage.BDirectory dir, global::System.String path)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(BDirectory.__Internal));
                __ownsNativeInstance = true;
                Fentato.Storage.BStatable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = ReferenceEquals(dir, null) ? global::System.IntPtr.Zero : dir.__Instance;
                __Internal.ctor((global::System.IntPtr) __Instance, __arg0, path);
                SetupVTables(GetType().FullName == "Fentato.Storage.BDirectory");
            }

            /// <summary>
            /// The finalizer runs the native destructor only when this wrapper allocated the block;
            /// borrowed native objects are never destroyed from here.
            /// </summary>
            ~BDirectory()
            {
                Dispose(false, __ownsNativeInstance);
            }

            /// <summary>
            /// Tears down in a fixed order: drop the map entry, restore the native vtable pointer,
            /// run the native destructor if asked, then free owned memory. Clearing __Instance
            /// makes a second call return at once.
            /// </summary>
            protected internal override void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                global::System.WeakReference<Fentato.Storage.BStatable> managed;
                // Removing the mapping first means later hooks cannot find this object. The next
                // line writes the saved native table back into the vptr so the destructor run
                // below does not re-enter _dtorDelegateHook.
                Fentato.Storage.BStatable.NativeToManagedMap.TryRemove(__Instance, out managed);
                *(IntPtr*) ((byte*) __Instance + 0) = __VTables.Tables[0];
                // Slot 0 of the saved native table is the entry used as the native destructor.
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<Fentato.Storage.Delegates.Action___IntPtr>(0, 0, 0)((__Instance + 0));
                // Memory is freed only if this wrapper allocated it with AllocHGlobal; a wrapped
                // foreign pointer is left to its owner.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(new IntPtr((void*) __Instance));
                // Zeroing __Instance marks the wrapper disposed; native calls made through it
                // afterwards would receive a zero pointer.
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// Re-points this directory at another target and returns the native status code
            /// unchanged; the SetTo overloads differ only in which native export they call.
            /// </summary>
            public int SetTo(global::Fentato.Storage.EntryRef @ref)
            {
                var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
                var __ret = __Internal.SetTo((__Instance + 0), __arg0);
                return __ret;
            }

            public int SetTo(global::Fentato.Storage.NodeRef nref)
            {
                var __arg0 = ReferenceEquals(nref, null) ? global::System.IntPtr.Zero : nref.__Instance;
                var __ret = __Internal.SetTo_1((__Instance + 0), __arg0);
                return __ret;
            }

            public int SetTo(BEntry entry)
            {
                var __arg0 = ReferenceEquals(entry, null) ? global::System.IntPtr.Zero : entry.__Instance;
                var __ret = __Internal.SetTo_2((__Instance + 0), __arg0);
                return __ret;
            }

            public int SetTo(global::System.String path)
            {
                var __ret = __Internal.SetTo((__Instance + 0), path);
                return __ret;
            }

            public int SetTo(global::Fentato.Storage.BDirectory dir, global::System.String path)
            {
                var __arg0 = ReferenceEquals(dir, null) ? global::System.IntPtr.Zero : dir.__Instance;
                var __ret = __Internal.SetTo((__Instance + 0), __arg0, path);
                return __ret;
            }

            /// <summary>
            /// Fills the given entry with this directory's own entry; the result is the native
            /// status code.
            /// </summary>
            public int GetEntry(global::Fentato.Storage.BEntry entry)
            {
                var __arg0 = ReferenceEquals(entry, null) ? global::System.IntPtr.Zero : entry.__Instance;
                var __ret = __Internal.GetEntry((__Instance + 0), __arg0);
                return __ret;
            }

            public bool IsRootDirectory()
            {
                var __ret = __Internal.IsRootDirectory((__Instance + 0));
                return __ret;
            }

            /// <summary>
            /// Looks up path and fills entry; traverse is passed straight to the native call.
            /// </summary>
            public int FindEntry(global::System.String path, global::Fentato.Storage.BEntry entry, bool traverse = false)
            {
                var __arg1 = ReferenceEquals(entry, null) ? global::System.IntPtr.Zero : entry.__Instance;
                var __ret = __Internal.FindEntry((__Instance + 0), path, __arg1, traverse);
                return __ret;
            }

            /// <summary>
            /// The default nodeFlags value of 7 is forwarded unchanged to the native check.
            /// </summary>
            public bool Contains(global::System.String path, int nodeFlags = 7)
            {
                var __ret = __Internal.Contains((__Instance + 0), path, nodeFlags);
                return __ret;
            }

            public bool Contains(global::Fentato.Storage.BEntry entry, int nodeFlags = 7)
            {
                var __arg0 = ReferenceEquals(entry, null) ? global::System.IntPtr.Zero : entry.__Instance;
                var __ret = __Internal.Contains((__Instance + 0), __arg0, nodeFlags);
                return __ret;
            }

            /// <summary>
            /// Calls the native implementation through slot 14 of the saved original table, not the
            /// managed table, so it does not loop back into _GetNextEntryDelegateHook.
            /// </summary>
            public virtual int GetNextEntry(global::Fentato.Storage.BEntry entry, bool traverse = false)
            {
                // GetMethodDelegate reads from __VTables, whose first table is the vptr captured
                // before the managed table was installed.
                var ___GetNextEntryDelegate = __VTables.GetMethodDelegate<Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr_bool>(0, 14, 0);
                var __arg0 = ReferenceEquals(entry, null) ? global::System.IntPtr.Zero : entry.__Instance;
                var __ret = ___GetNextEntryDelegate((__Instance + 0), __arg0, traverse);
                return __ret;
            }

            public virtual int GetNextRef(global::Fentato.Storage.EntryRef @ref)
            {
                var ___GetNextRefDelegate = __VTables.GetMethodDelegate<Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr>(0, 15, 0);
                var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
                var __ret = ___GetNextRefDelegate((__Instance + 0), __arg0);
                return __ret;
            }

            /// <summary>
            /// Restarts iteration via slot 17 of the saved native table; the return value is the
            /// native status code.
            /// </summary>
            public virtual int Rewind()
            {
                var ___RewindDelegate = __VTables.GetMethodDelegate<Fentato.Storage.Delegates.Func_int___IntPtr>(0, 17, 0);
                var __ret = ___RewindDelegate((__Instance + 0));
                return __ret;
            }

            /// <summary>
            /// Uses slot 18 of the saved native table; the count comes from native code.
            /// </summary>
            public virtual int CountEntries()
            {
                var ___CountEntriesDelegate = __VTables.GetMethodDelegate<Fentato.Storage.Delegates.Func_int___IntPtr>(0, 18, 0);
                var __ret = ___CountEntriesDelegate((__Instance + 0));
                return __ret;
            }

            /// <summary>
            /// Creates a directory at path; when dir is not null the native call receives its
            /// pointer.
            /// </summary>
            public int CreateDirectory(global::System.String path, global::Fentato.Storage.BDirectory dir)
            {
                var __arg1 = ReferenceEquals(dir, null) ? global::System.IntPtr.Zero : dir.__Instance;
                var __ret = __Internal.CreateDirectory((__Instance + 0), path, __arg1);
                return __ret;
            }

            /// <summary>
            /// failIfExists is forwarded unchanged; the return value is the native status code.
            /// </summary>
            public int CreateFile(global::System.String path, global::Fentato.Storage.BFile file, bool failIfExists = false)
            {
                var __arg1 = ReferenceEquals(file, null) ? global::System.IntPtr.Zero : file.__Instance;
                var __ret = __Internal.CreateFile((__Instance + 0), path, __arg1, failIfExists);
                return __ret;
            }

            public int CreateSymLink(global::System.String path, global::System.String linkToPath, BSymLink link)
            {
                var __arg2 = ReferenceEquals(link, null) ? global::System.IntPtr.Zero : link.__Instance;
                var __ret = __Internal.CreateSymLink((__Instance + 0), path, linkToPath, __arg2);
                return __ret;
            }

            /// <summary>
            /// Each implicit conversion allocates and owns a new native object, so the result has
            /// to be disposed like any other BDirectory.
            /// </summary>
            public static implicit operator Fentato.Storage.BDirectory(Fentato.Storage.EntryRef @ref)
            {
                return new Fentato.Storage.BDirectory(@ref);
            }

            public static implicit operator Fentato.Storage.BDirectory(Fentato.Storage.NodeRef nref)
            {
                return new Fentato.Storage.BDirectory(nref);
            }

            public static implicit operator Fentato.Storage.BDirectory(Fentato.Storage.BEntry entry)
            {
                return new Fentato.Storage.BDirectory(entry);
            }

            public static implicit operator Fentato.Storage.BDirectory(global::System.String path)
            {
                return new Fentato.Storage.BDirectory(path);
            }

            /// <summary>
            /// Address of the entry-list part of the native object. With 8-byte pointers, 8 (vptr)
            /// + 16 + 16 + 3×4 = 52 bytes precede it, padded to 56 so vptr_BEntryList starts
            /// pointer-aligned.
            /// </summary>
            public IntPtr __PointerToBEntryList
            {
                get
                {
                    return (IntPtr) (__Instance + 56);
                }
            }

            /// <summary>
            /// Native destruction through the managed table lands here; Dispose restores the native
            /// table and then runs the real destructor.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Dispose(true, true);
            }

            /// <summary>
            /// The native entry pointer is wrapped without saving a mapping and with skipVTables
            /// true, so the temporary wrapper's setup leaves the entry's vtable unchanged.
            /// </summary>
            private static int _GetNextEntryDelegateHook(global::System.IntPtr __instance, global::System.IntPtr entry, bool traverse)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = BEntry.__GetOrCreateInstance(entry, false, true);
                return __target.GetNextEntry(__arg0, traverse);
            }

            private static int _GetNextRefDelegateHook(global::System.IntPtr __instance, global::System.IntPtr @ref)
            {
                var __target = __GetInstance(__instance);
                // The reference is wrapped without being recorded, so a new wrapper is made each
                // time unless one is already mapped.
                var __arg0 = EntryRef.__GetOrCreateInstance(@ref, false, false);
                return __target.GetNextRef(__arg0);
            }

            private static int _RewindDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                return __target.Rewind();
            }

            private static int _CountEntriesDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                return __target.CountEntries();
            }

            /// <summary>
            /// Holds the tables for this instance; the first read captures whatever pointer is
            /// stored at offset 0.
            /// </summary>
            internal override CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    // If this runs after SetupVTables has replaced the vptr, it would capture the
                    // managed table instead of the native one, so it has to be read first.
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new global::System.IntPtr[] { *(IntPtr*) ((byte*) __Instance + 0) };
                    return __vtables;
                }

                set
                {
                    __vtables = value;
                }
            }

            internal override void SetupVTables(bool destructorOnly = false)
            {
            // Reading __VTables here captures the native vptr before VTableLoader overwrites it;
            // once a table is installed IsTransient is false and later calls do nothing.
            if (__VTables.IsTransient) __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }

            /// <summary>
            /// Builds the replacement virtual tables once per process and points each instance's
            /// vptr at one of them.
            /// </summary>
            internal static class VTableLoader
            {
                /// <summary>
                /// Volatile so that a thread seeing true also sees the tables written under the
                /// lock.
                /// </summary>
                private static volatile bool initialized;
                private unsafe static readonly IntPtr*[] ManagedVTables;
                private unsafe static readonly IntPtr*[] ManagedVTablesDtorOnly;
                private static readonly IntPtr[] Thunks;
                private static CppSharp.Runtime.VTables VTables;
                /// <summary>
                /// Keeps the cloned table memory reachable for as long as the loader exists.
                /// </summary>
                private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>
                    SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                /// <summary>
                /// Turns the five hooks into native function pointers: index 0 is the destructor
                /// and indexes 1 to 4 are GetNextEntry, GetNextRef, Rewind and CountEntries.
                /// </summary>
                static unsafe VTableLoader()
                {
                    ManagedVTables = new IntPtr*[1];
                    ManagedVTablesDtorOnly = new IntPtr*[1];
                    Thunks = new IntPtr[5];
                    _dtorDelegateInstance += _dtorDelegateHook;
                    _GetNextEntryDelegateInstance += _GetNextEntryDelegateHook;
                    _GetNextRefDelegateInstance += _GetNextRefDelegateHook;
                    _RewindDelegateInstance += _RewindDelegateHook;
                    _CountEntriesDelegateInstance += _CountEntriesDelegateHook;
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                    Thunks[1] = Marshal.GetFunctionPointerForDelegate(_GetNextEntryDelegateInstance);
                    Thunks[2] = Marshal.GetFunctionPointerForDelegate(_GetNextRefDelegateInstance);
                    Thunks[3] = Marshal.GetFunctionPointerForDelegate(_RewindDelegateInstance);
                    Thunks[4] = Marshal.GetFunctionPointerForDelegate(_CountEntriesDelegateInstance);
                }

                /// <summary>
                /// The first call clones tables from the given instance under a lock; every call
                /// then overwrites that instance's vptr and returns the one shared VTables.
                /// </summary>
                public static unsafe CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
                {
                    // Double-checked locking: the unlocked test skips the lock after setup, and
                    // the second test stops two racing threads from both building tables.
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // The stored native table comes from whichever instance is set up
                                // first, and all later instances share it.
                                VTables.Tables = new global::System.IntPtr[] { *(IntPtr*) ((byte*) instance + 0) };
                                VTables.Methods = new System.Delegate[1][];

                        // Both clones copy 44 entries from the instance's current table; the
                        // destructor-only copy replaces just slots 1 and 28 with the destructor
                        // thunk.
                        ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 44, 2);
                        ManagedVTablesDtorOnly[0][1] = Thunks[0];
                        ManagedVTablesDtorOnly[0][28] = Thunks[0];
                                // The full copy also redirects slots 14, 15, 17 and 18, and
                                // repeats the same thunks in slots 28 to 33, so calls through
                                // either group reach the same hooks.
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 44, 2);
                        ManagedVTables[0][1] = Thunks[0];
                        ManagedVTables[0][14] = Thunks[1];
                        ManagedVTables[0][15] = Thunks[2];
                        ManagedVTables[0][17] = Thunks[3];
                        ManagedVTables[0][18] = Thunks[4];
                        ManagedVTables[0][28] = Thunks[0];
                        ManagedVTables[0][29] = Thunks[1];
                        ManagedVTables[0][30] = Thunks[2];
                        ManagedVTables[0][32] = Thunks[3];
                        ManagedVTables[0][33] = Thunks[4];
                            // Sized to match the 44 cloned entries so delegates can later be
                            // cached by slot; initialized is set last, after all tables are
                            // complete.
                            VTables.Methods[0] = new System.Delegate[44];
                                initialized = true;
                            }
                        }
                    }

                    // Only the vptr at offset 0 is replaced; the pointer at offset 56 keeps its
                    // native value.
                    if (destructorOnly)
                        *(void**) ((byte*) instance + 0) = ManagedVTablesDtorOnly[0];
                    else
                        *(void**) ((byte*) instance + 0) = ManagedVTables[0];

                    return VTables;
                }
            }

            /// <summary>
            /// Native layout fixed at 96 bytes; the field order and offsets must match the native
            /// object, since offsets 0 and 56 are read and written directly.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 96)]
            public unsafe struct __Internal
            {
                /// <summary>
                /// First vtable pointer, the one read and replaced through offset 0.
                /// </summary>
                internal global::System.IntPtr vptr_BStatable;

                internal fixed uint _reserved[4];

                internal fixed uint rudeData[4];

                internal int fFd;

                internal int fAttrFd;

                internal int fCStatus;

                /// <summary>
                /// Starts at offset 56 after padding, the address __PointerToBEntryList returns.
                /// </summary>
                internal global::System.IntPtr vptr_BEntryList;

                internal fixed uint _reservedData[7];

                /// <summary>
                /// Ends at byte 96: 56 + 8 + 28 + 4.
                /// </summary>
                internal int fDirFd;

                /// <summary>
                /// The entry points are C++ symbols, called with the cdecl convention and the
                /// instance pointer passed first.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectoryC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectoryC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr dir);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectoryC2EPK9entry_ref")]
                internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr @ref);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectoryC2EPK8node_ref")]
                internal static extern void ctor_2(global::System.IntPtr __instance, global::System.IntPtr nref);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectoryC2EPK6BEntry")]
                internal static extern void ctor_3(global::System.IntPtr __instance, global::System.IntPtr entry);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectoryC2EPKc")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectoryC2EPKS_PKc")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr dir, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectory5SetToEPK9entry_ref")]
                internal static extern int SetTo(global::System.IntPtr __instance, global::System.IntPtr @ref);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectory5SetToEPK8node_ref")]
                internal static extern int SetTo_1(global::System.IntPtr __instance, global::System.IntPtr nref);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectory5SetToEPK6BEntry")]
                internal static extern int SetTo_2(global::System.IntPtr __instance, global::System.IntPtr entry);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectory5SetToEPKc")]
                internal static extern int SetTo(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectory5SetToEPKS_PKc")]
                internal static extern int SetTo(global::System.IntPtr __instance, global::System.IntPtr dir, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK10BDirectory8GetEntryEP6BEntry")]
                internal static extern int GetEntry(global::System.IntPtr __instance, global::System.IntPtr entry);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK10BDirectory15IsRootDirectoryEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsRootDirectory(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK10BDirectory9FindEntryEPKcP6BEntryb")]
                internal static extern int FindEntry(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path, global::System.IntPtr entry, bool traverse);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK10BDirectory8ContainsEPKci")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool Contains(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path, int nodeFlags);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK10BDirectory8ContainsEPK6BEntryi")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool Contains(global::System.IntPtr __instance, global::System.IntPtr entry, int nodeFlags);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectory15CreateDirectoryEPKcPS_")]
                internal static extern int CreateDirectory(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path, global::System.IntPtr dir);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectory10CreateFileEPKcP5BFileb")]
                internal static extern int CreateFile(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path, global::System.IntPtr file, bool failIfExists);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BDirectory13CreateSymLinkEPKcS1_P8BSymLink")]
                internal static extern int CreateSymLink(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string linkToPath, global::System.IntPtr link);
            }
        }
    }
}
