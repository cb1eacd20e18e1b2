/*
 * Wraps a native message queue so managed code can add, remove, count, find and take messages and
 * lock the queue, with each public method forwarding __Instance to the matching native entry
 * point. Ownership and lifetime follow the filter wrapper's pattern: constructors allocate 88
 * bytes, record the address in a weak NativeToManagedMap and install a managed vtable from
 * VTableLoader, and Dispose restores the native table before destruction. Only the destructor
 * entry is redirected here, through one thunk to _dtorDelegateHook. The file also declares the
 * Cdecl Action___IntPtr delegate that both wrappers use for destructor callbacks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace App
    {
        namespace Delegates
        {
            /// <summary>
            /// Cdecl matches the native calling convention; the delegate takes only the object
            /// address and serves both to call the native destructor and as the type of the
            /// destructor thunk.
            /// </summary>
            [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
            public unsafe delegate void Action___IntPtr(global::System.IntPtr instance);
        }

        /// <summary>
        /// Owning instances come only from the public constructor or a by-value copy; wrappers made
        /// from an existing pointer leave the native queue alone on Dispose.
        /// </summary>
        public unsafe class BMessageQueue : IDisposable
        {
            /// <summary>
            /// Field order and the 88-byte Size must match the native queue, since
            /// AllocHGlobal(sizeof(__Internal)) sizes every allocation from it.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 88)]
            internal struct __Internal
            {
                /// <summary>
                /// Offset 0 is the vptr that VTableLoader overwrites and Dispose puts back.
                /// </summary>
                internal global::System.IntPtr vptr_BMessageQueue;
                internal global::System.IntPtr fHead;
                internal global::System.IntPtr fTail;
                internal int fMessageCount;
                /// <summary>
                /// Embeds the lock's layout by value, so its fields occupy space inside this struct
                /// rather than being reached by pointer.
                /// </summary>
                internal global::Fentato.Support.BLocker.__Internal fLock;
                internal global::Fentato.App.BMessageQueue.__Internal.hn _reserved;

                /// <summary>
                /// Initializes the caller-allocated block at __instance; the public constructor
                /// allocates it first.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13BMessageQueueC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);

                /// <summary>
                /// AddMessage and RemoveMessage receive the native message address, or zero when
                /// the managed message is null.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13BMessageQueue10AddMessageEP8BMessage")]
                internal static extern void AddMessage(global::System.IntPtr __instance, global::System.IntPtr message);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13BMessageQueue13RemoveMessageEP8BMessage")]
                internal static extern void RemoveMessage(global::System.IntPtr __instance, global::System.IntPtr message);

                /// <summary>
                /// CountMessages and IsEmpty are read-only queries passed straight through.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK13BMessageQueue13CountMessagesEv")]
                internal static extern int CountMessages(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK13BMessageQueue7IsEmptyEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsEmpty(global::System.IntPtr __instance);

                /// <summary>
                /// Two FindMessage overloads, by position alone or by what plus a position; both
                /// return a raw message address.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK13BMessageQueue11FindMessageEi")]
                internal static extern global::System.IntPtr FindMessage(global::System.IntPtr __instance, int index);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK13BMessageQueue11FindMessageEji")]
                internal static extern global::System.IntPtr FindMessage(global::System.IntPtr __instance, uint what, int index);

                /// <summary>
                /// Lock, Unlock and IsLocked act on the native queue's lock; the one-byte bools are
                /// marshaled as I1.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13BMessageQueue4LockEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool Lock(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13BMessageQueue6UnlockEv")]
                internal static extern void Unlock(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK13BMessageQueue8IsLockedEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsLocked(global::System.IntPtr __instance);

                /// <summary>
                /// Returns a raw message address that the public NextMessage converts to a wrapper.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13BMessageQueue11NextMessageEv")]
                internal static extern global::System.IntPtr NextMessage(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK13BMessageQueue13IsNextMessageEPK8BMessage")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsNextMessage(global::System.IntPtr __instance, global::System.IntPtr message);

                /// <summary>
                /// Only one uint is named; Size = 12 reserves twelve bytes at the end of the
                /// layout.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 12)]
                [System.Runtime.CompilerServices.UnsafeValueType]
                public struct hn
                {
                    public uint FixedElementField;
                }
            }

            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Process-wide map from native address to a weak wrapper reference; lookups treat
            /// collected wrappers as missing.
            /// </summary>
            internal static readonly ConcurrentDictionary<global::System.IntPtr, WeakReference<BMessageQueue>> NativeToManagedMap =
                new ConcurrentDictionary<global::System.IntPtr, WeakReference<BMessageQueue>>();

            /// <summary>
            /// Indexer assignment replaces any prior entry for the address.
            /// </summary>
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BMessageQueue managed)
            {
                NativeToManagedMap[native] = new WeakReference<BMessageQueue>(managed);
            }

            /// <summary>
            /// Always sets managed, to null on failure.
            /// </summary>
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BMessageQueue managed)
            {
                managed = null;
                return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
            }

            /// <summary>
            /// True only for memory this wrapper allocated; it gates both the destructor call and
            /// FreeHGlobal in Dispose.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Static so the delegate behind Thunks[0] cannot be collected while native tables
            /// point at it.
            /// </summary>
            private static global::Fentato.App.Delegates.Action___IntPtr _dtorDelegateInstance;

            /// <summary>
            /// The instance's copy of the tables, either from VTableLoader or read lazily from the
            /// vptr.
            /// </summary>
            protected CppSharp.Runtime.VTables __vtables;

            /// <summary>
            /// Zero gives null; any other address gets a non-owning, unrecorded wrapper, and unless
            /// skipVTables is set its vptr is replaced with the destructor-only table.
            /// </summary>
            internal static BMessageQueue __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new BMessageQueue(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Reuses a live recorded wrapper when one exists; a freshly created one is recorded
            /// only if saveInstance is true, otherwise each call makes a new wrapper.
            /// </summary>
            internal static BMessageQueue __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out var managed))
                    return managed;
                var result = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }

            /// <summary>
            /// Used by _dtorDelegateHook; throws when no live wrapper is recorded for the address.
            /// </summary>
            internal static BMessageQueue __GetInstance(global::System.IntPtr native)
            {
                if (!__TryGetNativeToManagedMapping(native, out var managed))
                    throw new global::System.Exception("No managed instance was found");
                var result = managed;
                if (result.__ownsNativeInstance)
                    result.SetupVTables();
                return result;
            }

            /// <summary>
            /// Builds an owning wrapper over a copy of the given layout.
            /// </summary>
            internal static BMessageQueue __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new BMessageQueue(native, skipVTables);
            }

            /// <summary>
            /// Copies the struct bitwise, vptr included, into new unmanaged memory without running
            /// a native constructor.
            /// </summary>
            private static void* __CopyValue(__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(__Internal));
                *(__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// The chained constructor sets __Instance and the destructor-only table before this
            /// body marks ownership and records the mapping.
            /// </summary>
            private BMessageQueue(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// With a null pointer __Instance stays zero and Dispose does nothing.
            /// </summary>
            protected BMessageQueue(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// Maps the address before SetupVTables so the destructor thunk can resolve this
            /// wrapper. The argument is true for the exact BMessageQueue type and false for a
            /// subclass; the two tables here are separate clones with the same redirected entry.
            /// </summary>
            public BMessageQueue()
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor(__Instance);
                SetupVTables(GetType().FullName == "Fentato.App.BMessageQueue");
            }

            /// <summary>
            /// Fallback path when Dispose was never called.
            /// </summary>
            ~BMessageQueue()
            {
                Dispose(false, __ownsNativeInstance);
            }

            /// <summary>
            /// Second and later calls return at once since __Instance is reset to zero.
            /// </summary>
            public void Dispose()
            {
                Dispose(true, __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Unmaps the address and restores the saved native table into the vptr, then, for
            /// owners, calls entry 0 of that table as the destructor and frees the memory; on the
            /// public paths both steps follow __ownsNativeInstance.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == global::System.IntPtr.Zero)
                    return;
                NativeToManagedMap.TryRemove(__Instance, out _);
                *(global::System.IntPtr*) (__Instance + 0) = __VTables.Tables[0];
                if (callNativeDtor)
                {
                    var ___dtorDelegate = __VTables.GetMethodDelegate<global::Fentato.App.Delegates.Action___IntPtr>(0, 0);
                    ___dtorDelegate(__Instance);
                }
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = global::System.IntPtr.Zero;
            }

            /// <summary>
            /// A null message becomes address zero.
            /// </summary>
            public void AddMessage(global::Fentato.App.BMessage message)
            {
                var __messagePtr = message is null ? global::System.IntPtr.Zero : message.__Instance;
                __Internal.AddMessage(__Instance, __messagePtr);
            }

            public void RemoveMessage(global::Fentato.App.BMessage message)
            {
                var __messagePtr = message is null ? global::System.IntPtr.Zero : message.__Instance;
                __Internal.RemoveMessage(__Instance, __messagePtr);
            }

            public int CountMessages()
            {
                return __Internal.CountMessages(__Instance);
            }

            public bool IsEmpty()
            {
                return __Internal.IsEmpty(__Instance);
            }

            /// <summary>
            /// The index is forwarded unchanged, and the returned address is turned into a managed
            /// message by BMessage.__GetOrCreateInstance.
            /// </summary>
            public global::Fentato.App.BMessage FindMessage(int index)
            {
                var __ret = __Internal.FindMessage(__Instance, index);
                return global::Fentato.App.BMessage.__GetOrCreateInstance(__ret, true, false);
            }

            /// <summary>
            /// index defaults to 0 when only what is given.
            /// </summary>
            public global::Fentato.App.BMessage FindMessage(uint what, int index = 0)
            {
                var __ret = __Internal.FindMessage(__Instance, what, index);
                return global::Fentato.App.BMessage.__GetOrCreateInstance(__ret, true, false);
            }

            /// <summary>
            /// Lock, Unlock and IsLocked forward to the native lock with no managed bookkeeping, so
            /// balancing Lock and Unlock is up to the caller.
            /// </summary>
            public bool Lock()
            {
                return __Internal.Lock(__Instance);
            }

            public void Unlock()
            {
                __Internal.Unlock(__Instance);
            }

            public bool IsLocked()
            {
                return __Internal.IsLocked(__Instance);
            }

            /// <summary>
            /// Uses the same address-to-wrapper conversion as FindMessage.
            /// </summary>
            public global::Fentato.App.BMessage NextMessage()
            {
                var __ret = __Internal.NextMessage(__Instance);
                return global::Fentato.App.BMessage.__GetOrCreateInstance(__ret, true, false);
            }

            /// <summary>
            /// A null message becomes address zero before the native comparison.
            /// </summary>
            public bool IsNextMessage(global::Fentato.App.BMessage message)
            {
                var __messagePtr = message is null ? global::System.IntPtr.Zero : message.__Instance;
                return __Internal.IsNextMessage(__Instance, __messagePtr);
            }

            /// <summary>
            /// Called from native code through Thunks[0]; finds the wrapper by address and disposes
            /// it as owner.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Dispose(true, true);
            }

            /// <summary>
            /// One set of managed tables per process, shared by every BMessageQueue wrapper.
            /// </summary>
            internal static class VTableLoader
            {
                private static volatile bool initialized;
                private static readonly global::System.IntPtr*[] ManagedVTables;
                private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly;
                private static readonly global::System.IntPtr[] Thunks;
                private static CppSharp.Runtime.VTables VTables;
                private static readonly List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;

                /// <summary>
                /// Only one thunk exists here, for the destructor.
                /// </summary>
                static VTableLoader()
                {
                    ManagedVTables = new global::System.IntPtr*[1];
                    ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
                    Thunks = new global::System.IntPtr[1];
                    SafeHandles = new List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                    _dtorDelegateInstance += _dtorDelegateHook;
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                }

                /// <summary>
                /// Initializes once under a lock with a volatile double check, taking the first
                /// caller's vptr as the template and saving it as Tables[0] for later restores.
                /// Both clones get the destructor thunk at entry 1 and nothing else. Every call
                /// then writes the selected clone into the instance's vptr.
                /// </summary>
                public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
                {
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                VTables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*) (instance + 0) };
                                VTables.Methods = new Delegate[1][];

                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 7, 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 7, 2);
                                ManagedVTables[0][1] = Thunks[0];
                                VTables.Methods[0] = new Delegate[7];
                                initialized = true;
                            }
                        }
                    }

                    // Executed on each call, not just the first.
                    if (destructorOnly)
                        *(global::System.IntPtr**) (instance + 0) = ManagedVTablesDtorOnly[0];
                    else
                        *(global::System.IntPtr**) (instance + 0) = ManagedVTables[0];
                    return VTables;
                }
            }

            /// <summary>
            /// An empty __vtables is filled from the current vptr on first read.
            /// </summary>
            internal virtual CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*) (__Instance + 0) };
                    return __vtables;
                }
                set
                {
                    __vtables = value;
                }
            }

            /// <summary>
            /// Asks VTableLoader only when IsTransient is true, rewriting the vptr; otherwise the
            /// current tables are kept.
            /// </summary>
            internal virtual void SetupVTables(bool destructorOnly = false)
            {
                if (__VTables.IsTransient)
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
        }
    }
}
