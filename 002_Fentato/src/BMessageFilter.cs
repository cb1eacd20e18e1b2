/*
 * Wraps a native message filter object in a managed class that can be subclassed. Public
 * constructors allocate the 56-byte native block, record it in the shared NativeToManagedMap, run
 * a native constructor into it and then point its vtable at managed tables built once by
 * VTableLoader. When the runtime type is a subclass, the installed table also routes native Filter
 * calls through _FilterDelegateHook to the managed Filter override; otherwise only the destructor
 * entry is redirected. Wrappers for existing native pointers come from __CreateInstance or
 * __GetOrCreateInstance, and Dispose or the finalizer restores the original table before any
 * native destruction and freeing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace App
    {
        /// <summary>
        /// Holds __Instance, the address of the native object, and __ownsNativeInstance, which
        /// decides whether Dispose runs the native destructor and frees the memory; wrappers made
        /// from foreign pointers own nothing.
        /// </summary>
        public unsafe class BMessageFilter : IDisposable
        {
            /// <summary>
            /// Mirrors the native object's memory layout field by field; the explicit Size of 56
            /// bytes is what every AllocHGlobal(sizeof(__Internal)) call allocates, so field order
            /// and size must match the native side.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 56)]
            internal struct __Internal
            {
                /// <summary>
                /// Offset 0 holds the vtable pointer that VTableLoader reads, clones and
                /// overwrites, and that Dispose restores.
                /// </summary>
                internal global::System.IntPtr vptr_BMessageFilter;
                internal byte fFiltersAny;
                internal uint fWhat;
                internal global::Fentato.App.MessageDelivery fDelivery;
                internal global::Fentato.App.MessageSource fSource;
                internal global::System.IntPtr fLooper;
                internal global::System.IntPtr fFilterFunction;
                /// <summary>
                /// Reserved trailing bytes, laid out by the hm struct below.
                /// </summary>
                internal global::Fentato.App.BMessageFilter.__Internal.hm _reserved;

                /// <summary>
                /// Each ctor overload constructs into memory the caller already allocated at
                /// __instance; func may be IntPtr.Zero when no hook delegate is given.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN14BMessageFilterC2EjPF13filter_resultP8BMessagePP8BHandlerPS_E")]
                internal static extern void ctor(global::System.IntPtr __instance, uint what, global::System.IntPtr func);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN14BMessageFilterC2E16message_delivery14message_sourcePF13filter_resultP8BMessagePP8BHandlerPS_E")]
                internal static extern void ctor(global::System.IntPtr __instance, global::Fentato.App.MessageDelivery delivery, global::Fentato.App.MessageSource source, global::System.IntPtr func);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN14BMessageFilterC2E16message_delivery14message_sourcejPF13filter_resultP8BMessagePP8BHandlerPS_E")]
                internal static extern void ctor(global::System.IntPtr __instance, global::Fentato.App.MessageDelivery delivery, global::Fentato.App.MessageSource source, uint what, global::System.IntPtr func);

                /// <summary>
                /// Copy constructor: filter is the native address of the source object.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN14BMessageFilterC2EPKS_")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr filter);

                /// <summary>
                /// The following imports are read-only queries that take only the instance pointer
                /// and are passed straight through by the public methods of the same name.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK14BMessageFilter15MessageDeliveryEv")]
                internal static extern global::Fentato.App.MessageDelivery MessageDelivery(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK14BMessageFilter13MessageSourceEv")]
                internal static extern global::Fentato.App.MessageSource MessageSource(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK14BMessageFilter7CommandEv")]
                internal static extern uint Command(global::System.IntPtr __instance);

                /// <summary>
                /// The native bool is one byte, hence the I1 return marshaling.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK14BMessageFilter17FiltersAnyCommandEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool FiltersAnyCommand(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK14BMessageFilter6LooperEv")]
                internal static extern global::System.IntPtr Looper(global::System.IntPtr __instance);

                /// <summary>
                /// Only the first uint is named, but Size = 12 makes the struct occupy twelve bytes
                /// in the enclosing layout.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 12)]
                [System.Runtime.CompilerServices.UnsafeValueType]
                public struct hm
                {
                    public uint FixedElementField;
                }
            }

            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Shared by all instances and threads; values are weak so an entry never keeps a
            /// wrapper alive, and a collected wrapper simply reads as absent.
            /// </summary>
            internal static readonly ConcurrentDictionary<global::System.IntPtr, WeakReference<BMessageFilter>> NativeToManagedMap =
                new ConcurrentDictionary<global::System.IntPtr, WeakReference<BMessageFilter>>();

            /// <summary>
            /// Indexer assignment overwrites any earlier entry for the same address, so the latest
            /// wrapper wins.
            /// </summary>
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BMessageFilter managed)
            {
                NativeToManagedMap[native] = new WeakReference<BMessageFilter>(managed);
            }

            /// <summary>
            /// Returns false both when the address was never recorded and when its wrapper has been
            /// collected; managed is null in either case.
            /// </summary>
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BMessageFilter managed)
            {
                managed = null;
                return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
            }

            /// <summary>
            /// Set only by constructors that allocate the native memory; Dispose uses it both to
            /// choose whether to call the native destructor and whether to free with FreeHGlobal.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Held in static fields so the delegates behind the thunk pointers in the cloned
            /// tables stay reachable; a marshaled function pointer is only valid while its delegate
            /// lives.
            /// </summary>
            private static global::Fentato.App.Delegates.Action___IntPtr _dtorDelegateInstance;
            private static global::Fentato.App.Delegates.Func_Fentato_App_filter_result___IntPtr___IntPtr___IntPtr _FilterDelegateInstance;

            /// <summary>
            /// Per-instance copy of the table set, filled either from VTableLoader or lazily from
            /// the live vptr by the __VTables getter.
            /// </summary>
            protected CppSharp.Runtime.VTables __vtables;

            /// <summary>
            /// Wraps an existing native object without taking ownership and without recording it in
            /// the map; unless skipVTables is set, it overwrites that object's vptr with the
            /// destructor-only managed table.
            /// </summary>
            internal static BMessageFilter __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new BMessageFilter(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Prefers a live wrapper already recorded for this address; otherwise builds a
            /// non-owning one, which is recorded only when saveInstance is true so later lookups
            /// can reuse it. Zero yields null.
            /// </summary>
            internal static BMessageFilter __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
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
            /// Used by the native-to-managed hooks, which need the wrapper behind the callback;
            /// throws if the address was never recorded or its wrapper was collected. For owned
            /// instances it calls SetupVTables with its default false argument, which asks for the
            /// full table.
            /// </summary>
            internal static BMessageFilter __GetInstance(global::System.IntPtr native)
            {
                if (!__TryGetNativeToManagedMapping(native, out var managed))
                    throw new global::System.Exception("No managed instance was found");
                var result = managed;
                if (result.__ownsNativeInstance)
                    result.SetupVTables();
                return result;
            }

            /// <summary>
            /// Copies a by-value layout into fresh unmanaged memory that the new wrapper owns.
            /// </summary>
            internal static BMessageFilter __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new BMessageFilter(native, skipVTables);
            }

            /// <summary>
            /// Bitwise copy of all 56 bytes, including the vptr, into newly allocated memory; no
            /// native constructor runs on the copy.
            /// </summary>
            private static void* __CopyValue(__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(__Internal));
                *(__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// The chained constructor runs first and may install the destructor-only table; only
            /// afterwards is ownership set and the address recorded.
            /// </summary>
            private BMessageFilter(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// A null pointer leaves __Instance at zero, which makes every later Dispose a no-op.
            /// </summary>
            protected BMessageFilter(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// Order matters: the memory is allocated and mapped before SetupVTables installs
            /// thunks, so any native call through them finds this wrapper with __GetInstance. The
            /// function pointer for func is valid only while func stays reachable, and this class
            /// keeps no reference to it. SetupVTables gets true only for the exact type name, so
            /// plain instances redirect just the destructor while subclasses also get the Filter
            /// thunk that reaches their override.
            /// </summary>
            public BMessageFilter(uint what, global::Fentato.App.FilterHook func = null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                var __funcPtr = func == null ? global::System.IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(func);
                __Internal.ctor(__Instance, what, __funcPtr);
                SetupVTables(GetType().FullName == "Fentato.App.BMessageFilter");
            }

            /// <summary>
            /// Same sequence as the what-based constructor, using the delivery and source overload
            /// of the native constructor.
            /// </summary>
            public BMessageFilter(global::Fentato.App.MessageDelivery delivery, global::Fentato.App.MessageSource source, global::Fentato.App.FilterHook func = null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                var __funcPtr = func == null ? global::System.IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(func);
                __Internal.ctor(__Instance, delivery, source, __funcPtr);
                SetupVTables(GetType().FullName == "Fentato.App.BMessageFilter");
            }

            /// <summary>
            /// Passes delivery, source and what to a single native constructor call; the rest of
            /// the sequence is unchanged.
            /// </summary>
            public BMessageFilter(global::Fentato.App.MessageDelivery delivery, global::Fentato.App.MessageSource source, uint what, global::Fentato.App.FilterHook func = null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                var __funcPtr = func == null ? global::System.IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(func);
                __Internal.ctor(__Instance, delivery, source, what, __funcPtr);
                SetupVTables(GetType().FullName == "Fentato.App.BMessageFilter");
            }

            /// <summary>
            /// A null filter passes IntPtr.Zero as the source address to the native copy
            /// constructor.
            /// </summary>
            public BMessageFilter(BMessageFilter filter)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                var __filterPtr = filter is null ? global::System.IntPtr.Zero : filter.__Instance;
                __Internal.ctor(__Instance, __filterPtr);
                SetupVTables(GetType().FullName == "Fentato.App.BMessageFilter");
            }

            /// <summary>
            /// Runs only if Dispose was not called; passes disposing false but otherwise follows
            /// the same path.
            /// </summary>
            ~BMessageFilter()
            {
                Dispose(false, __ownsNativeInstance);
            }

            /// <summary>
            /// After this the finalizer is suppressed, and a second Dispose returns immediately
            /// because __Instance is zero.
            /// </summary>
            public void Dispose()
            {
                Dispose(true, __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Removes the map entry first, so __GetInstance no longer finds this address, then
            /// writes Tables[0] back into the vptr so the native destructor and any virtual calls
            /// it makes use the original entries, not the managed thunks. The destructor is invoked
            /// as entry 0 of that table. Both public paths pass __ownsNativeInstance as
            /// callNativeDtor, so non-owning wrappers neither destroy nor free the object.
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
            /// Calls entry 2 of __VTables, which for tables set up by VTableLoader is the native
            /// table read before the managed one was installed, so an override that calls
            /// base.Filter reaches the native code instead of looping back through
            /// _FilterDelegateHook. A null message or target is passed as IntPtr.Zero.
            /// </summary>
            public virtual global::Fentato.App.FilterResult Filter(global::Fentato.App.BMessage message, global::Fentato.App.BHandler _target)
            {
                var ___FilterDelegate = __VTables.GetMethodDelegate<global::Fentato.App.Delegates.Func_Fentato_App_filter_result___IntPtr___IntPtr___IntPtr>(0, 2);
                var __messagePtr = message is null ? global::System.IntPtr.Zero : message.__Instance;
                var __targetPtr = _target is null ? global::System.IntPtr.Zero : _target.__Instance;
                // The native side takes a pointer to a handler pointer, so this passes the address
                // of the local copy.
                var __targetRef = new global::System.IntPtr(&__targetPtr);
                return ___FilterDelegate(__Instance, __messagePtr, __targetRef);
            }

            public global::Fentato.App.MessageDelivery MessageDelivery()
            {
                return __Internal.MessageDelivery(__Instance);
            }

            public global::Fentato.App.MessageSource MessageSource()
            {
                return __Internal.MessageSource(__Instance);
            }

            public uint Command()
            {
                return __Internal.Command(__Instance);
            }

            public bool FiltersAnyCommand()
            {
                return __Internal.FiltersAnyCommand(__Instance);
            }

            /// <summary>
            /// The raw looper address from the native call is converted by
            /// BLooper.__GetOrCreateInstance.
            /// </summary>
            public global::Fentato.App.BLooper Looper()
            {
                var __ret = __Internal.Looper(__Instance);
                return global::Fentato.App.BLooper.__GetOrCreateInstance(__ret, true, false);
            }

            /// <summary>
            /// Every conversion allocates a new owned native filter with no hook, which needs
            /// Dispose like any other instance.
            /// </summary>
            public static implicit operator BMessageFilter(uint what)
            {
                return new BMessageFilter(what, null);
            }

            /// <summary>
            /// Entry point for native destructor calls through the managed table; it resolves the
            /// wrapper by address and disposes it with both flags set.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Dispose(true, true);
            }

            /// <summary>
            /// Reached when native code calls Filter through the full managed table. _target points
            /// to a handler pointer: a zero outer pointer becomes a zero handler address, otherwise
            /// it is dereferenced once. The managed Filter, possibly an override, produces the
            /// result.
            /// </summary>
            private static global::Fentato.App.FilterResult _FilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr _target)
            {
                var __target = __GetInstance(__instance);
                var __message = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __handler = global::Fentato.App.BHandler.__GetOrCreateInstance(
                    _target == global::System.IntPtr.Zero ? global::System.IntPtr.Zero : new global::System.IntPtr((void*) *(global::System.IntPtr*) _target),
                    false, true);
                return __target.Filter(__message, __handler);
            }

            /// <summary>
            /// Builds the managed tables once per process for this class and hands the same ones to
            /// every instance, so all wrappers share its static state.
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
                /// Creates the two thunks up front: Thunks[0] targets _dtorDelegateHook and
                /// Thunks[1] targets _FilterDelegateHook, with their delegates kept in the outer
                /// class's static fields.
                /// </summary>
                static VTableLoader()
                {
                    ManagedVTables = new global::System.IntPtr*[1];
                    ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
                    Thunks = new global::System.IntPtr[2];
                    SafeHandles = new List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                    _dtorDelegateInstance += _dtorDelegateHook;
                    _FilterDelegateInstance += _FilterDelegateHook;
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                    Thunks[1] = Marshal.GetFunctionPointerForDelegate(_FilterDelegateInstance);
                }

                /// <summary>
                /// Double-checked locking on the volatile flag lets only the first caller clone
                /// tables, using that caller's current vptr as the template and as Tables[0]. Both
                /// clones come from the same native table; the destructor-only one replaces entry 1
                /// with the destructor thunk, and the full one also replaces entry 2 with the
                /// Filter thunk. After initialization each call just writes the chosen table into
                /// the instance's vptr and returns the shared VTables.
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
                                ManagedVTables[0][2] = Thunks[1];
                                VTables.Methods[0] = new Delegate[7];
                                initialized = true;
                            }
                        }
                    }

                    // Runs on every call, also after initialization, so each instance gets its
                    // vptr overwritten.
                    if (destructorOnly)
                        *(global::System.IntPtr**) (instance + 0) = ManagedVTablesDtorOnly[0];
                    else
                        *(global::System.IntPtr**) (instance + 0) = ManagedVTables[0];
                    // Returns the shared static struct; callers store it as their own __vtables.
                    return VTables;
                }
            }

            /// <summary>
            /// When no tables have been assigned, the getter falls back to the instance's current
            /// vptr, so a wrapper that skipped VTableLoader still has a Tables[0] for Dispose and
            /// Filter.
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
            /// Only when __VTables.IsTransient is true does it ask VTableLoader for the shared
            /// tables and rewrite the vptr; otherwise nothing changes.
            /// </summary>
            internal virtual void SetupVTables(bool destructorOnly = false)
            {
                if (__VTables.IsTransient)
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
        }
    }
}
