/*
 * Wraps two native classes for managed code: BFlattenable, whose virtual methods can be
 * implemented in C# by pointing the native object's vtable at copies that call managed thunks, and
 * BLocker, a fixed-layout lock whose methods forward to exported native functions. Each wrapper
 * keeps its native address in __Instance and a static map from native addresses to weak managed
 * references. Constructors record the mapping before SetupVTables patches the object, and the
 * thunks later turn the native this pointer back into the managed object through __GetInstance.
 * Vtable copies are built once per class by a lazily initialized VTableLoader and shared by every
 * patched instance. Dispose removes the mapping, writes the saved native vtable pointer back, and
 * frees memory only when the wrapper allocated it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Support
    {
        /// <summary>
        /// Abstract base for managed implementations of the native flattenable interface:
        /// subclasses override the abstract members, and native callers reach those overrides
        /// through the thunk table that SetupVTables writes into the object's first word.
        /// </summary>
        public abstract unsafe class BFlattenable : IDisposable
        {
            /// <summary>
            /// Mirrors only the vtable pointer, so the native object here is 8 bytes; the
            /// constructors allocate exactly sizeof(__Internal) of unmanaged memory.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            internal struct __Internal
            {
                internal global::System.IntPtr vptr_BFlattenable;

                /// <summary>
                /// Native default constructor, run on memory the caller has already allocated; the
                /// pointer it leaves in the first word is what VTableLoader clones.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN12BFlattenableC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);

                /// <summary>
                /// Native copy constructor: fills __instance from the object at _0.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN12BFlattenableC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }

            /// <summary>
            /// Maps each native address to its managed wrapper through a weak reference, so the map
            /// alone never keeps a wrapper alive and a lookup fails once the wrapper has been
            /// collected.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BFlattenable>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BFlattenable>>();

            /// <summary>
            /// Overwrites any earlier entry for the same address, so the most recently recorded
            /// wrapper wins.
            /// </summary>
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BFlattenable @managed)
            {
                Fentato.Support.BFlattenable.NativeToManagedMap[native] = new WeakReference<BFlattenable>(@managed);
            }

            /// <summary>
            /// Succeeds only when the address is present and its wrapper is still alive; in every
            /// other case managed is left null.
            /// </summary>
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BFlattenable @managed)
            {
                @managed = null;
                WeakReference<BFlattenable> value;
                return Fentato.Support.BFlattenable.NativeToManagedMap.TryGetValue(native, out value) && value.TryGetTarget(out @managed);
            }

            /// <summary>
            /// Wraps an existing native pointer in a new BFlattenableInternal without touching the
            /// map; the wrapper does not own the memory, so Dispose will not free it. A zero
            /// pointer gives null.
            /// </summary>
            internal static BFlattenable __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;

                return new Fentato.Support.BFlattenableInternal((Fentato.Support.BFlattenable.__Internal*) native, skipVTables);
            }

            /// <summary>
            /// Returns the mapped wrapper if one is still alive, otherwise creates a non-owning one
            /// and records it only when saveInstance is true; without that flag, two calls with the
            /// same pointer yield two different wrappers.
            /// </summary>
            internal static BFlattenable __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;

                BFlattenable @managed;
                if (Fentato.Support.BFlattenable.__TryGetNativeToManagedMapping(native, out @managed))
                    return @managed;

                var result = Fentato.Support.BFlattenable.__CreateInstance(native, skipVTables: skipVTables);
                if (saveInstance)
                    Fentato.Support.BFlattenable.__RecordNativeToManagedMapping(native, result);

                return result;
            }

            /// <summary>
            /// Every thunk goes through here to turn the native this pointer back into its managed
            /// object. An unknown address, or one whose wrapper was disposed or collected, throws.
            /// For owning wrappers SetupVTables is rerun, which changes nothing unless the cached
            /// tables report IsTransient.
            /// </summary>
            internal static BFlattenable __GetInstance(global::System.IntPtr native)
            {
                BFlattenable @managed;
                if (!Fentato.Support.BFlattenable.__TryGetNativeToManagedMapping(native, out @managed))
                    throw new global::System.Exception("No managed instance was found");

                var result = @managed;
                if (@managed.__ownsNativeInstance)
                    result.SetupVTables();
                return result;
            }

            /// <summary>
            /// Copies a struct value into fresh unmanaged memory through BFlattenableInternal's
            /// by-value constructor, which marks that copy as owned and records it in the map.
            /// </summary>
            internal static BFlattenable __CreateInstance(Fentato.Support.BFlattenable.__Internal native, bool skipVTables = false)
            {
                return new Fentato.Support.BFlattenableInternal(native, skipVTables);
            }

            /// <summary>
            /// True only when managed code allocated the native memory; it decides whether Dispose
            /// calls FreeHGlobal and whether __GetInstance reruns SetupVTables.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// These static fields hold the hook delegates built in VTableLoader's static
            /// constructor; keeping the delegates referenced keeps the function pointers taken from
            /// them valid for native callers.
            /// </summary>
            private static Delegates.Func_bool___IntPtr _IsFixedSizeDelegateInstance;
            private static Delegates.Func_uint___IntPtr _TypeCodeDelegateInstance;
            private static Delegates.Func_long___IntPtr _FlattenedSizeDelegateInstance;
            private static Delegates.Func_int___IntPtr___IntPtr_long _FlattenDelegateInstance;
            private static Delegates.Func_bool___IntPtr_uint _AllowsTypeCodeDelegateInstance;
            private static Delegates.Func_int___IntPtr_uint___IntPtr_long _UnflattenDelegateInstance;
            private static Delegates.Action___IntPtr _dtorDelegateInstance;

            /// <summary>
            /// Wraps memory owned elsewhere: __ownsNativeInstance stays false and no mapping is
            /// recorded. A null pointer leaves __Instance at zero, which makes a later Dispose a
            /// no-op. Unless skipVTables is set, the object's vtable is replaced by the
            /// destructor-only copy.
            /// </summary>
            protected BFlattenable(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// Allocation, the ownership flag and the mapping all come before the native
            /// constructor and SetupVTables, so by the time the thunks are installed this address
            /// already resolves to this object.
            /// </summary>
            protected BFlattenable()
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance));
                // BFlattenable is abstract, so GetType() names a subclass and the comparison
                // yields false: the full thunk table is installed and native virtual calls reach
                // the subclass overrides.
                SetupVTables(GetType().FullName == "Fentato.Support.BFlattenable");
            }

            /// <summary>
            /// The source must be non-null because its native address is passed as the C++
            /// reference; the new object gets its own allocation and mapping, then the full thunk
            /// table as in the default constructor.
            /// </summary>
            protected BFlattenable(global::Fentato.Support.BFlattenable _0)
            {
                if (ReferenceEquals(_0, null))
                    throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
                var __arg0 = _0.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.cctor((__Instance), __arg0);
                SetupVTables(GetType().FullName == "Fentato.Support.BFlattenable");
            }

            /// <summary>
            /// Builds the two patched vtable copies once per process and hands the same copies to
            /// every instance it patches.
            /// </summary>
            internal static unsafe class VTableLoader
            {
                /// <summary>
                /// Volatile so that a thread reading true on the unlocked fast path also sees the
                /// tables written under the lock.
                /// </summary>
                private static volatile bool initialized;

                private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
                private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
                /// <summary>
                /// One function pointer per hook, in the order the static constructor fills them;
                /// index 6 is the destructor hook.
                /// </summary>
                private static readonly IntPtr[] Thunks = new IntPtr[7];

                /// <summary>
                /// Shared result returned to every caller; its Tables entry is the native vtable
                /// pointer read from the first object passed to SetupVTables, before that object
                /// was patched.
                /// </summary>
                private static global::CppSharp.Runtime.VTables VTables = default;
                /// <summary>
                /// Collects the handles for the cloned table memory and keeps them referenced by
                /// the loader.
                /// </summary>
                private static readonly List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new();

                /// <summary>
                /// Combining each hook with the still-null field simply assigns it; the function
                /// pointers are then taken from the stored delegates rather than from temporaries.
                /// </summary>
                static VTableLoader()
                {
                    Fentato.Support.BFlattenable._IsFixedSizeDelegateInstance += global::Fentato.Support.BFlattenable._IsFixedSizeDelegateHook;
                    Fentato.Support.BFlattenable._TypeCodeDelegateInstance += global::Fentato.Support.BFlattenable._TypeCodeDelegateHook;
                    Fentato.Support.BFlattenable._FlattenedSizeDelegateInstance += global::Fentato.Support.BFlattenable._FlattenedSizeDelegateHook;
                    Fentato.Support.BFlattenable._FlattenDelegateInstance += global::Fentato.Support.BFlattenable._FlattenDelegateHook;
                    Fentato.Support.BFlattenable._AllowsTypeCodeDelegateInstance += global::Fentato.Support.BFlattenable._AllowsTypeCodeDelegateHook;
                    Fentato.Support.BFlattenable._UnflattenDelegateInstance += global::Fentato.Support.BFlattenable._UnflattenDelegateHook;
                    Fentato.Support.BFlattenable._dtorDelegateInstance += global::Fentato.Support.BFlattenable._dtorDelegateHook;
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Support.BFlattenable._IsFixedSizeDelegateInstance);
                    Thunks[1] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Support.BFlattenable._TypeCodeDelegateInstance);
                    Thunks[2] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Support.BFlattenable._FlattenedSizeDelegateInstance);
                    Thunks[3] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Support.BFlattenable._FlattenDelegateInstance);
                    Thunks[4] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Support.BFlattenable._AllowsTypeCodeDelegateInstance);
                    Thunks[5] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Support.BFlattenable._UnflattenDelegateInstance);
                    Thunks[6] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Support.BFlattenable._dtorDelegateInstance);
                }

                /// <summary>
                /// Points the first word of instance at one of the shared copies and returns the
                /// shared VTables. The first caller, under the lock, reads the original table from
                /// that instance and clones it twice with the same arguments.
                /// </summary>
                public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance,
                    bool destructorOnly = false)
                {
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                VTables.Tables = new IntPtr[] { *(IntPtr*)instance };
                                VTables.Methods = new global::System.Delegate[1][];
                                // The destructor-only copy replaces just slot 7 with the
                                // destructor thunk; every other slot keeps the cloned native
                                // entry.
                                ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                                ManagedVTablesDtorOnly[0][7] = Thunks[6];
                                // The full copy routes slots 0 through 5 to IsFixedSize, TypeCode,
                                // FlattenedSize, Flatten, AllowsTypeCode and Unflatten, and slot 7
                                // to the destructor; slot 6 keeps the cloned native entry.
                                ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                                ManagedVTables[0][0] = Thunks[0];
                                ManagedVTables[0][1] = Thunks[1];
                                ManagedVTables[0][2] = Thunks[2];
                                ManagedVTables[0][3] = Thunks[3];
                                ManagedVTables[0][4] = Thunks[4];
                                ManagedVTables[0][5] = Thunks[5];
                                ManagedVTables[0][7] = Thunks[6];
                                // Sized to match the 12 passed to CloneTable.
                                VTables.Methods[0] = new global::System.Delegate[12];
                                // Set last, so a thread that sees true on the fast path finds both
                                // tables complete.
                                initialized = true;
                            }
                        }
                    }

                    // This write runs on every call, not only the first, so each instance gets its
                    // own first word redirected to the shared copy.
                    if (destructorOnly)
                        *((IntPtr*) instance) = (IntPtr) ManagedVTablesDtorOnly[0];
                    else
                        *((IntPtr*) instance) = (IntPtr) ManagedVTables[0];

                    return VTables;
                }
            }

            /// <summary>
            /// Per-instance cache behind __VTables; empty until SetupVTables assigns it or the
            /// getter fills it lazily.
            /// </summary>
            protected CppSharp.Runtime.VTables __vtables;

            /// <summary>
            /// Address of the native object; zero after wrapping a null pointer and after Dispose.
            /// </summary>
            public IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Finalizer path: disposing is false, and ownership alone decides whether memory is
            /// freed.
            /// </summary>
            ~BFlattenable()
            {
                Dispose(false, __ownsNativeInstance);
            }

            /// <summary>
            /// Suppressing finalization afterward keeps the finalizer from running Dispose again,
            /// though a second call would also stop at the zero check.
            /// </summary>
            public void Dispose()
            {
                Dispose(true, __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Returns at once when __Instance is already zero, so repeated calls are harmless. It
            /// first drops the map entry so thunks can no longer resolve this address, then writes
            /// the saved native vtable pointer back over the managed copy, frees the memory only if
            /// this wrapper allocated it, and finally zeroes __Instance.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                global::System.WeakReference<BFlattenable> value;
                Fentato.Support.BFlattenable.NativeToManagedMap.TryRemove(__Instance, out value);
                *((IntPtr*) __Instance + 0) = __VTables.Tables[0];
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// Implemented by subclasses; native callers reach the abstract members through slots 0
            /// to 3 and 5 of the full managed table.
            /// </summary>
            public abstract bool IsFixedSize();

            public abstract uint TypeCode();

            public abstract long FlattenedSize();

            public abstract int Flatten(IntPtr buffer, long size);

            public abstract int Unflatten(uint code, IntPtr buffer, long size);

            /// <summary>
            /// The base implementation calls slot 4 of the table held in __VTables; for wrappers
            /// set up through the loader that is the table read before patching, so the native
            /// implementation runs rather than the thunk in the copy.
            /// </summary>
            public virtual bool AllowsTypeCode(uint code)
            {
                var __ret = __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr_uint>(0, 4, 0)(__Instance, code);
                return __ret;
            }

            /// <summary>
            /// When the cache is empty, the getter snapshots the object's current first word, so
            /// for a wrapper made with skipVTables it reflects whatever table the native object
            /// carries.
            /// </summary>
            internal virtual CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new IntPtr[] { *((IntPtr*) __Instance + 0) };
                    return __vtables;
                }
                set
                {
                    __vtables = value;
                }
            }

            /// <summary>
            /// Replaces the cache only when it reports IsTransient; the loader then patches the
            /// object, and the shared VTables becomes this instance's cache.
            /// </summary>
            internal virtual void SetupVTables(bool destructorOnly = false)
            {
                if (__VTables.IsTransient)
                    __VTables = Fentato.Support.BFlattenable.VTableLoader.SetupVTables(__Instance, destructorOnly);
            }

            /// <summary>
            /// Each hook converts the native this pointer with __GetInstance and forwards the
            /// arguments unchanged to the matching virtual member, returning its result to native
            /// code; a missing mapping throws inside __GetInstance.
            /// </summary>
            private static bool
            _IsFixedSizeDelegateHook(global::System.IntPtr __instance)
            {
                var __ret = ((global::Fentato.Support.BFlattenable)global::Fentato.Support.BFlattenable.__GetInstance(__instance)).IsFixedSize();
                return __ret;
            }
            private static uint
            _TypeCodeDelegateHook(global::System.IntPtr __instance)
            {
                var __ret = ((global::Fentato.Support.BFlattenable)global::Fentato.Support.BFlattenable.__GetInstance(__instance)).TypeCode();
                return __ret;
            }
            private static long
            _FlattenedSizeDelegateHook(global::System.IntPtr __instance)
            {
                var __ret = ((global::Fentato.Support.BFlattenable)global::Fentato.Support.BFlattenable.__GetInstance(__instance)).FlattenedSize();
                return __ret;
            }
            private static int
            _FlattenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr buffer, long size)
            {
                var __ret = ((global::Fentato.Support.BFlattenable)global::Fentato.Support.BFlattenable.__GetInstance(__instance)).Flatten(buffer, size);
                return __ret;
            }
            private static bool
            _AllowsTypeCodeDelegateHook(global::System.IntPtr __instance, uint code)
            {
                var __ret = ((global::Fentato.Support.BFlattenable)global::Fentato.Support.BFlattenable.__GetInstance(__instance)).AllowsTypeCode(code);
                return __ret;
            }
            private static int
            _UnflattenDelegateHook(global::System.IntPtr __instance, uint code, global::System.IntPtr buffer, long size)
            {
                var __ret = ((global::Fentato.Support.BFlattenable)global::Fentato.Support.BFlattenable.__GetInstance(__instance)).Unflatten(code, buffer, size);
                return __ret;
            }

            /// <summary>
            /// Native destruction through the patched slot becomes a managed Dispose with
            /// callNativeDtor true, which removes the mapping and frees owned memory.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                global::Fentato.Support.BFlattenable __target = (global::Fentato.Support.BFlattenable) global::Fentato.Support.BFlattenable.__GetInstance(__instance);
                __target.Dispose(disposing: true, callNativeDtor: true);
            }
        }

        /// <summary>
        /// Concrete wrapper used when a native flattenable object is handed to managed code; each
        /// override calls the matching slot of the cached table rather than any managed logic.
        /// </summary>
        public unsafe class BFlattenableInternal : global::Fentato.Support.BFlattenable, IDisposable
        {
            internal BFlattenableInternal(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
            }

            /// <summary>
            /// By-value wrapping: the struct is copied into new unmanaged memory, which this
            /// wrapper owns and records in the map, unlike with the pointer constructor.
            /// </summary>
            internal BFlattenableInternal(global::Fentato.Support.BFlattenable.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Allocates sizeof(__Internal) bytes and copies the struct in; Dispose frees it
            /// because the calling constructor marks it owned.
            /// </summary>
            private static void* __CopyValue(global::Fentato.Support.BFlattenable.__Internal native)
            {
                var __ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BFlattenable.__Internal));
                *((global::Fentato.Support.BFlattenable.__Internal*) __ret) = native;
                return __ret.ToPointer();
            }

            /// <summary>
            /// Slot numbers here match those the loader fills with thunks: 0 IsFixedSize, 1
            /// TypeCode, 2 FlattenedSize, 3 Flatten, 5 Unflatten.
            /// </summary>
            public override bool IsFixedSize()
            {
                var __ret = __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr>(0, 0, 0)(__Instance);
                return __ret;
            }

            public override uint TypeCode()
            {
                var __ret = __VTables.GetMethodDelegate<Delegates.Func_uint___IntPtr>(0, 1, 0)(__Instance);
                return __ret;
            }

            public override long FlattenedSize()
            {
                var __ret = __VTables.GetMethodDelegate<Delegates.Func_long___IntPtr>(0, 2, 0)(__Instance);
                return __ret;
            }

            public override int Flatten(global::System.IntPtr buffer, long size)
            {
                var __ret = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr___IntPtr_long>(0, 3, 0)(__Instance, buffer, size);
                return __ret;
            }

            public override int Unflatten(uint code, global::System.IntPtr buffer, long size)
            {
                var __ret = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr_uint___IntPtr_long>(0, 5, 0)(__Instance, code, buffer, size);
                return __ret;
            }
        }

        /// <summary>
        /// Wraps a native lock object; lock operations go straight to exported native functions,
        /// and only the destructor is routed through a managed thunk.
        /// </summary>
        public unsafe class BLocker : IDisposable
        {
            /// <summary>
            /// The layout matches the Fentato ABI exactly (40 bytes on x86_64):
            ///   offset  0: vptr (8 bytes)
            ///   offset  8: fBenaphoreCount (4 bytes)
            ///   offset 12: fSemaphoreID (4 bytes)
            ///   offset 16: fLockOwner (4 bytes)
            ///   offset 20: fRecursiveCount (4 bytes)
            ///   offset 24: _reserved[16] (16 bytes)
            /// Total: 40 bytes
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 40)]
            internal struct __Internal
            {
                /// <summary>
                /// 16-byte block used for the reserved field; only FixedElementField is named, and
                /// the rest of the size comes from the Size attribute.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 16)]
                [System.Runtime.CompilerServices.UnsafeValueType]
                public struct aa
                {
                    public int FixedElementField;
                }

                internal global::System.IntPtr vptr_BLocker;

                internal int fBenaphoreCount;

                internal int fSemaphoreID;

                internal int fLockOwner;

                internal int fRecursiveCount;

                internal global::Fentato.Support.BLocker.__Internal.aa _reserved;

                /// <summary>
                /// Native constructors run on caller-allocated memory; the string overloads marshal
                /// the name as UTF-8 through CppSharp's marshaller.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BLockerC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BLockerC2EPKc")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BLockerC2Eb")]
                internal static extern void ctor_1(global::System.IntPtr __instance, bool benaphoreStyle);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BLockerC2EPKcb")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, bool benaphoreStyle);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BLocker9InitCheckEv")]
                internal static extern int InitCheck(global::System.IntPtr __instance);

                /// <summary>
                /// The native bool result is marshalled as a single byte.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BLocker4LockEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool Lock(global::System.IntPtr __instance);

                /// <summary>
                /// The timeout value and the returned status pass through unchanged.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BLocker15LockWithTimeoutEl")]
                internal static extern int LockWithTimeout(global::System.IntPtr __instance, long timeout);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BLocker6UnlockEv")]
                internal static extern void Unlock(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BLocker13LockingThreadEv")]
                internal static extern int LockingThread(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BLocker8IsLockedEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsLocked(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BLocker10CountLocksEv")]
                internal static extern int CountLocks(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BLocker17CountLockRequestsEv")]
                internal static extern int CountLockRequests(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BLocker3SemEv")]
                internal static extern int Sem(global::System.IntPtr __instance);
            }

            /// <summary>
            /// Kept separate from BFlattenable's map and keyed the same way, by native address.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BLocker>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BLocker>>();

            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BLocker @managed)
            {
                Fentato.Support.BLocker.NativeToManagedMap[native] = new WeakReference<BLocker>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BLocker @managed)
            {
                @managed = null;
                WeakReference<BLocker> value;
                return Fentato.Support.BLocker.NativeToManagedMap.TryGetValue(native, out value) && value.TryGetTarget(out @managed);
            }

            /// <summary>
            /// Wraps an existing pointer without ownership or a mapping; zero gives null.
            /// </summary>
            internal static BLocker __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;

                return new Fentato.Support.BLocker((Fentato.Support.BLocker.__Internal*) native, skipVTables);
            }

            /// <summary>
            /// Same lookup-then-create rule as BFlattenable.__GetOrCreateInstance: the new wrapper
            /// is recorded only when saveInstance is true.
            /// </summary>
            internal static BLocker __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;

                BLocker @managed;
                if (Fentato.Support.BLocker.__TryGetNativeToManagedMapping(native, out @managed))
                    return @managed;

                var result = Fentato.Support.BLocker.__CreateInstance(native, skipVTables: skipVTables);
                if (saveInstance)
                    Fentato.Support.BLocker.__RecordNativeToManagedMapping(native, result);

                return result;
            }

            /// <summary>
            /// Reached from the destructor hook; throws when the wrapper is unmapped or collected,
            /// and reruns SetupVTables for owning wrappers.
            /// </summary>
            internal static BLocker __GetInstance(global::System.IntPtr native)
            {
                BLocker @managed;
                if (!Fentato.Support.BLocker.__TryGetNativeToManagedMapping(native, out @managed))
                    throw new global::System.Exception("No managed instance was found");

                var result = @managed;
                if (@managed.__ownsNativeInstance)
                    result.SetupVTables();
                return result;
            }

            internal static BLocker __CreateInstance(Fentato.Support.BLocker.__Internal native, bool skipVTables = false)
            {
                return new Fentato.Support.BLocker(native, skipVTables);
            }

            /// <summary>
            /// Copies the full 40-byte struct into newly allocated memory that the calling
            /// constructor then marks as owned.
            /// </summary>
            private static void* __CopyValue(Fentato.Support.BLocker.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(Fentato.Support.BLocker.__Internal));
                *(Fentato.Support.BLocker.__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// Reached only from the by-value __CreateInstance; the copy is owned and mapped, so
            /// Dispose will free it.
            /// </summary>
            private BLocker(Fentato.Support.BLocker.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Non-owning wrap of an existing lock; with a null pointer __Instance stays zero and
            /// nothing is patched.
            /// </summary>
            protected BLocker(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// Each public constructor follows the same order: allocate, mark owned, record the
            /// mapping, run the matching native constructor, then patch the vtable.
            /// </summary>
            public BLocker()
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance));
                // An exact BLocker gets the destructor-only copy, a subclass gets the full one; in
                // this loader both copies redirect the same single slot.
                SetupVTables(GetType().FullName == "Fentato.Support.BLocker");
            }

            public BLocker(string name)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance), name);
                SetupVTables(GetType().FullName == "Fentato.Support.BLocker");
            }

            public BLocker(bool benaphoreStyle)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor_1((__Instance), benaphoreStyle);
                SetupVTables(GetType().FullName == "Fentato.Support.BLocker");
            }

            public BLocker(string name, bool benaphoreStyle)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance), name, benaphoreStyle);
                SetupVTables(GetType().FullName == "Fentato.Support.BLocker");
            }

            /// <summary>
            /// Same scheme as BFlattenable's loader, with a single destructor hook.
            /// </summary>
            internal static unsafe class VTableLoader
            {
                private static volatile bool initialized;

                private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
                private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
                private static readonly IntPtr[] Thunks = new IntPtr[1];

                private static global::CppSharp.Runtime.VTables VTables = default;
                private static readonly List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new();

                static VTableLoader()
                {
                    Fentato.Support.BLocker._dtorDelegateInstance += global::Fentato.Support.BLocker._dtorDelegateHook;
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Support.BLocker._dtorDelegateInstance);
                }

                public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance,
                    bool destructorOnly = false)
                {
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                VTables.Tables = new IntPtr[] { *(IntPtr*)instance };
                                VTables.Methods = new global::System.Delegate[1][];
                                // Both copies redirect only slot 1 to the destructor thunk, and
                                // the delegate array is sized to the 4 passed to CloneTable.
                                ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 4, 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 4, 2);
                                ManagedVTables[0][1] = Thunks[0];
                                VTables.Methods[0] = new global::System.Delegate[4];
                                initialized = true;
                            }
                        }
                    }

                    // Runs on every call, so each instance gets its first word pointed at the
                    // shared copy.
                    if (destructorOnly)
                        *((IntPtr*) instance) = (IntPtr) ManagedVTablesDtorOnly[0];
                    else
                        *((IntPtr*) instance) = (IntPtr) ManagedVTables[0];

                    return VTables;
                }
            }

            /// <summary>
            /// True only for wrappers whose native memory was allocated here; it drives both
            /// freeing and, through the callers of Dispose, the native destructor call.
            /// </summary>
            protected bool __ownsNativeInstance;

            private static Delegates.Action___IntPtr _dtorDelegateInstance;

            protected CppSharp.Runtime.VTables __vtables;

            public IntPtr __Instance { get; protected set; }

            ~BLocker()
            {
                Dispose(false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(true, __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Same order as BFlattenable's Dispose, plus the native destructor: after the original
            /// vtable pointer is restored and before owned memory is freed, slot 0 of the saved
            /// table is called when callNativeDtor is true. The finalizer and public Dispose pass
            /// ownership as callNativeDtor, so a non-owning wrapper leaves the native object in
            /// place.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                global::System.WeakReference<BLocker> value;
                Fentato.Support.BLocker.NativeToManagedMap.TryRemove(__Instance, out value);
                *((IntPtr*) __Instance + 0) = __VTables.Tables[0];
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// Returns the result of the constructor.
            /// </summary>
            /// <returns></returns>
            public int InitCheck()
            {
                var __ret = __Internal.InitCheck((__Instance));
                return __ret;
            }

            /// <summary>
            /// Acquires the lock, blocking forever if necessary.
            /// </summary>
            /// <returns></returns>
            public bool Lock()
            {
                var __ret = __Internal.Lock((__Instance));
                return __ret;
            }

            /// <summary>
            /// Forwards the timeout unchanged and returns the native status code as an int.
            /// </summary>
            public int LockWithTimeout(long timeout)
            {
                var __ret = __Internal.LockWithTimeout((__Instance), timeout);
                return __ret;
            }

            /// <summary>
            /// Releases the lock.
            /// </summary>
            public void Unlock()
            {
                __Internal.Unlock((__Instance));
            }

            /// <summary>
            /// Returns the native value as an int with no conversion.
            /// </summary>
            public int LockingThread()
            {
                var __ret = __Internal.LockingThread((__Instance));
                return __ret;
            }

            /// <summary>
            /// @returns true if locked.
            /// </summary>
            /// <returns></returns>
            public bool IsLocked()
            {
                var __ret = __Internal.IsLocked((__Instance));
                return __ret;
            }

            /// <summary>
            /// Returns the locking count (the recursive level).
            /// </summary>
            /// <returns></returns>
            public int CountLocks()
            {
                var __ret = __Internal.CountLocks((__Instance));
                return __ret;
            }

            /// <summary>
            /// Returns the raw native count with no conversion.
            /// </summary>
            public int CountLockRequests()
            {
                var __ret = __Internal.CountLockRequests((__Instance));
                return __ret;
            }

            public int Sem()
            {
                var __ret = __Internal.Sem((__Instance));
                return __ret;
            }

            /// <summary>
            /// Each conversion creates and owns a new native lock, so an implicit conversion at a
            /// call site allocates unmanaged memory that Dispose or the finalizer must free.
            /// </summary>
            public static implicit operator BLocker(string name)
            {
                return new BLocker(name);
            }
            public static implicit operator BLocker(bool benaphoreStyle)
            {
                return new BLocker(benaphoreStyle);
            }

            /// <summary>
            /// A native destructor call on the patched object lands here and runs Dispose with
            /// callNativeDtor true; the destructor call Dispose then makes goes through slot 0 of
            /// the saved table, not back into this hook at slot 1.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                global::Fentato.Support.BLocker __target = (global::Fentato.Support.BLocker) global::Fentato.Support.BLocker.__GetInstance(__instance);
                __target.Dispose(disposing: true, callNativeDtor: true);
            }

            /// <summary>
            /// Lazily snapshots the object's current first word when empty, the same way as
            /// BFlattenable's cache.
            /// </summary>
            internal virtual CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new IntPtr[] { *((IntPtr*) __Instance + 0) };
                    return __vtables;
                }
                set
                {
                    __vtables = value;
                }
            }

            /// <summary>
            /// Replaces the cache only when it reports IsTransient, then uses the shared tables
            /// from this class's loader.
            /// </summary>
            internal virtual void SetupVTables(bool destructorOnly = false)
            {
                if (__VTables.IsTransient)
                    __VTables = Fentato.Support.BLocker.VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
        }
    }
}
