/*
 * Wraps a native block-cache object that lives in unmanaged memory, forwarding construction, Get
 * and Save to exported functions and tracking wrappers in a static map of weak references keyed by
 * native address. After native construction, the object's vtable pointer is swapped for a managed
 * clone whose second entry is a thunk, so a destructor call from native code reaches
 * _dtorDelegateHook, finds the wrapper and runs Dispose. Dispose removes the map entry, puts the
 * table pointer captured by __VTables back into the object, calls the native destructor when
 * requested and frees memory the wrapper allocated. VTableLoader builds the cloned tables once,
 * from the first instance that asks, and shares them with every later instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Support
    {
        public unsafe class BBlockCache : IDisposable
        {
            [StructLayout(LayoutKind.Sequential, Size = 96)]
            internal struct __Internal
            {
                /// <summary>
                /// The first word of the native object, read by __VTables and overwritten by
                /// VTableLoader and Dispose.
                /// </summary>
                internal global::System.IntPtr vptr_BBlockCache;

                internal global::System.IntPtr fFreeList;

                internal ulong fBlockSize;

                internal int fFreeBlocks;

                internal int fBlockCount;

                /// <summary>
                /// The locker's whole layout is embedded inline, so its size counts toward the 96
                /// bytes reserved for this struct.
                /// </summary>
                internal global::Fentato.Support.BLocker.__Internal fLocker;

                internal global::System.IntPtr fAlloc;

                internal global::System.IntPtr fFree;

                internal global::Fentato.Support.BBlockCache.__Internal.ab _reserved;

                [StructLayout(LayoutKind.Sequential, Size = 8)]
                [System.Runtime.CompilerServices.UnsafeValueType]
                public struct ab
                {
                    public uint FixedElementField;
                }
                
                /// <summary>
                /// Initialises an object in memory the caller already allocated; the wrapper
                /// constructor supplies a 96-byte AllocHGlobal block.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN11BBlockCacheC2Ejmj")]
                internal static extern void ctor(global::System.IntPtr __instance, uint blockCount, ulong blockSize, uint allocationType);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN11BBlockCache3GetEm")]
                internal static extern global::System.IntPtr Get(global::System.IntPtr __instance, ulong blockSize);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN11BBlockCache4SaveEPvm")]
                internal static extern void Save(global::System.IntPtr __instance, global::System.IntPtr pointer, ulong blockSize);
            }

            public global::System.IntPtr __Instance { get; protected set; }

            protected bool __ownsNativeInstance;

            /// <summary>
            /// Holding weak references lets wrappers be collected while still registered; Dispose
            /// removes the entry, and lookups fail once a target is gone.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Support.BBlockCache>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Support.BBlockCache>>();

            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Support.BBlockCache @managed)
            {
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Support.BBlockCache>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Support.BBlockCache @managed)
            {
                @managed = default;
                return NativeToManagedMap.TryGetValue(native, out var weakManaged) && weakManaged.TryGetTarget(out @managed);
            }

            internal static global::Fentato.Support.BBlockCache __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new global::Fentato.Support.BBlockCache((global::Fentato.Support.BBlockCache.__Internal*) native, skipVTables);
            }

            /// <summary>
            /// Returns a live wrapper already mapped to the address if there is one; otherwise
            /// builds a new one that is added to the map only when saveInstance is true, so later
            /// calls may create further wrappers for the same address.
            /// </summary>
            internal static global::Fentato.Support.BBlockCache __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out var managed))
                    return (global::Fentato.Support.BBlockCache) managed;
                var result = __CreateInstance(native, skipVTables);
                if (saveInstance)
                {
                    __RecordNativeToManagedMapping(native, result);
                }
                return result;
            }

            /// <summary>
            /// Used only by the destructor hook, where a missing mapping throws instead of
            /// returning null.
            /// </summary>
            internal static global::Fentato.Support.BBlockCache __GetInstance(global::System.IntPtr native)
            {
                if (!__TryGetNativeToManagedMapping(native, out var managed))
                    throw new global::System.Exception("No managed instance was found");
                

                var result = (global::Fentato.Support.BBlockCache) managed;
                // An owned instance gets SetupVTables again, which replaces the table only if
                // __VTables reports IsTransient.
                if (result.__ownsNativeInstance)
                    result.SetupVTables();
                return result;
            }

            internal static global::Fentato.Support.BBlockCache __CreateInstance(global::Fentato.Support.BBlockCache.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Support.BBlockCache(native, skipVTables);
            }

            /// <summary>
            /// Makes a bitwise copy of the 96-byte struct in fresh unmanaged memory, so the wrapper
            /// built from it owns that copy.
            /// </summary>
            private static void* __CopyValue(global::Fentato.Support.BBlockCache.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BBlockCache.__Internal));
                *(global::Fentato.Support.BBlockCache.__Internal*) ret = native;
                return ret.ToPointer();
            }

            private BBlockCache(global::Fentato.Support.BBlockCache.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                // Because the copy belongs to this wrapper, Dispose and the finalizer will run the
                // native destructor on it and free it.
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Wraps memory owned elsewhere: __ownsNativeInstance stays false, so neither Dispose
            /// nor the finalizer destroys or frees it.
            /// </summary>
            protected BBlockCache(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
                if (!skipVTables)
                    SetupVTables(true);
            }

            public BBlockCache(uint blockCount, ulong blockSize, uint allocationType)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BBlockCache.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor(__Instance, blockCount, blockSize, allocationType);
                // Only an object whose runtime type is exactly BBlockCache gets the
                // destructor-only table; a subclass gets the full managed table.
                SetupVTables(GetType().FullName == "Fentato.Support.BBlockCache");
            }

            ~BBlockCache()
            {
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
                global::System.GC.SuppressFinalize(this);
            }

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                NativeToManagedMap.TryRemove(__Instance, out _);
                // The original table pointer is written back before the destructor runs, so the
                // call goes to native code rather than to the thunk that would re-enter Dispose.
                short __slot = 0;
                *(IntPtr*) __Instance = __VTables.Tables[__slot];

                if (callNativeDtor)
                    __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(__slot, 0, 0)(__Instance);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Zeroing the pointer makes later Dispose calls, including the finalizer's, return
                // at the first check.
                __Instance = IntPtr.Zero;
            }

            public global::System.IntPtr Get(ulong blockSize)
            {
                var __ret = __Internal.Get(__Instance, blockSize);
                return __ret;
            }

            public void Save(global::System.IntPtr pointer, ulong blockSize)
            {
                __Internal.Save(__Instance, pointer, blockSize);
            }

            /// <summary>
            /// Reached through the thunk placed in entry 1 of the cloned tables when native code
            /// destroys the object; it disposes with callNativeDtor true, so the native destructor
            /// still runs.
            /// </summary>
            private static void _dtorDelegateHook(IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Dispose(true, true);
            }

            /// <summary>
            /// Kept in a static field so the delegate behind the function pointer stays reachable,
            /// since the runtime does not keep it alive for native callers.
            /// </summary>
            private static global::Fentato.Support.Delegates.Action___IntPtr _dtorDelegateInstance;

            protected CppSharp.Runtime.VTables __vtables = default;
            internal virtual CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    // With no tables set yet, the current first word of the object is taken as the
                    // table, which before SetupVTables is the native one.
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new System.IntPtr[] {
                            *(IntPtr*) __Instance};
                    return __vtables;
                }

                set
                {
                    __vtables = value;
                }
            }


            internal virtual void SetupVTables(bool destructorOnly = false)
            {
                if (__VTables.IsTransient)
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }

            internal static unsafe class VTableLoader
            {
                static unsafe VTableLoader()
                {
                    // The thunk is created once per process, before any table is cloned, and
                    // placed in both tables at entry 1.
                    _dtorDelegateInstance += _dtorDelegateHook;
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                }

                private static volatile bool initialized;
                private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
                private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
                private static readonly IntPtr[] Thunks = new IntPtr[1];
                static private CppSharp.Runtime.VTables VTables;
                private static readonly List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
                {
                    // Double-checked locking: the volatile flag skips the lock after setup, and
                    // the second check stops two threads that both saw false from cloning twice.
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // The vtable pointer of the first instance to arrive becomes the
                                // saved native table for every instance, which Dispose later
                                // restores.
                                VTables.Tables = new System.IntPtr[] {
                                    *(IntPtr*) instance};
                                    VTables.Methods = new System.Delegate[1][];
                                // Each clone copies entries from the native table, with the
                                // copies' memory tracked in SafeHandles, and its entry 1 is then
                                // pointed at the thunk.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 6, 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];

                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 6, 2);
                                ManagedVTables[0][1] = Thunks[0];
                                // Space for six cached method delegates in table 0, filled later
                                // by GetMethodDelegate.
                                VTables.Methods[0] = new System.Delegate[6];
                                initialized = true;
                            }
                        }
                    }
                    // Only this step touches the given instance: its first word is set to the
                    // shared clone chosen by destructorOnly.
                    if(destructorOnly)
                    {
                        *(IntPtr*) instance = (IntPtr) ManagedVTablesDtorOnly[0];
                    }
                    else
                    {
                        *(IntPtr*) instance = (IntPtr) ManagedVTables[0];
                    }
                    // Every caller gets the same shared VTables value, holding the original native
                    // table pointer.
                    return VTables;
                }
            }
        }
    }
}
