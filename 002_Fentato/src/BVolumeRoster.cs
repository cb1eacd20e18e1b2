/*
 * Wraps a native volume roster object in a managed class. It keeps a 40-byte native block at
 * __Instance and passes that pointer as the first argument of each exported native function it
 * calls. A shared static map of weak references finds the wrapper again from a native pointer;
 * constructors fill the map and Dispose clears it. After construction, SetupVTables writes a
 * cloned virtual table into the object's first word, so that a native destructor call reaches a
 * managed thunk that disposes the wrapper. Dispose restores the captured native table, runs the
 * native destructor when the wrapper owns the block, and frees the block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using CppSharp.Runtime;

namespace Fentato
{
    namespace Storage
    {
        /// <summary>
        /// <para>Volume/disk device iteration.</para>
        /// </summary>
        /// <remarks>
        /// <para>BVolumeRoster can be used to simply iterate over the currently</para>
        /// <para>mounted volumes/disk devices. In addition it also provides a mechanism</para>
        /// <para>to watch volumes being mounted/unmounted and a way to get the boot</para>
        /// <para>volume.</para>
        /// </remarks>
        public unsafe class BVolumeRoster : IDisposable
        {
            /// <summary>
            /// Mirrors the native object's memory layout; Size = 40 fixes the block size that the
            /// constructors allocate through sizeof, so this struct must stay matched to the native
            /// class or native calls will write outside the block.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 40)]
            internal struct __Internal
            {
                /// <summary>
                /// First word of the object, the virtual table pointer; Dispose, __VTables and
                /// VTableLoader read or overwrite it through __Instance + 0.
                /// </summary>
                internal global::System.IntPtr vptr_BVolumeRoster;
        
                /// <summary>
                /// These fields only reserve native storage; the managed code never reads them and
                /// only passes the whole block to native calls.
                /// </summary>
                internal int fCookie;
        
                internal global::System.IntPtr fTarget;
        
                internal fixed uint _reserved[3];
        
                /// <summary>
                /// Native constructor exported from be; it takes the address of a block the caller
                /// has already allocated, as the public constructor does.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13BVolumeRosterC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);
        
                /// <summary>
                /// The copy constructor is imported from FentatoGlue rather than be; it builds a
                /// copy of the object at _0 into the block at __instance.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13BVolumeRosterC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
        
                /// <summary>
                /// Returns a native status code; volume is the native address of a BVolume, or zero
                /// when the managed argument is null.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13BVolumeRoster13GetNextVolumeEP7BVolume")]
                internal static extern int GetNextVolume(global::System.IntPtr __instance, global::System.IntPtr volume);
        
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13BVolumeRoster6RewindEv")]
                internal static extern void Rewind(global::System.IntPtr __instance);
        
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13BVolumeRoster13GetBootVolumeEP7BVolume")]
                internal static extern int GetBootVolume(global::System.IntPtr __instance, global::System.IntPtr volume);
        
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13BVolumeRoster13StartWatchingE10BMessenger")]
                internal static extern int StartWatching(global::System.IntPtr __instance, global::System.IntPtr messenger);
        
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13BVolumeRoster12StopWatchingEv")]
                internal static extern void StopWatching(global::System.IntPtr __instance);
        
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK13BVolumeRoster9MessengerEv")]
                internal static extern void Messenger(global::System.IntPtr @return, global::System.IntPtr __instance);
            }
        
            /// <summary>
            /// Address of the native block; Dispose treats zero as already released and sets it
            /// back to zero when done.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }
        
            /// <summary>
            /// True when this wrapper allocated the block and must run the native destructor and
            /// free it; false for wrappers around pointers obtained elsewhere.
            /// </summary>
            protected bool __ownsNativeInstance;
            
            /// <summary>
            /// Shared across threads; weak references keep the map from holding wrappers alive, so
            /// a lookup can miss once a wrapper has been collected even though its entry remains.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<BVolumeRoster>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<BVolumeRoster>>();
            
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Storage.BVolumeRoster managed)
            {
                // Overwrites any earlier entry for the same address, so the latest wrapper
                // recorded wins.
                NativeToManagedMap[native] = new WeakReference<global::Fentato.Storage.BVolumeRoster>(managed);
            }
            
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native,  out global::Fentato.Storage.BVolumeRoster managed)
            {
                managed = default;
                // Succeeds only when an entry exists and its target is still alive; otherwise
                // managed stays null.
                return NativeToManagedMap.TryGetValue(native, out var __wr) && __wr.TryGetTarget(out managed);
            }
            
            internal static global::Fentato.Storage.BVolumeRoster __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // The new wrapper does not own the native block and is not recorded in the map.
                return new global::Fentato.Storage.BVolumeRoster((global::Fentato.Storage.BVolumeRoster.__Internal*) native, skipVTables);
            }
            
            internal static global::Fentato.Storage.BVolumeRoster __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // Reuses a live wrapper so the same native object is not wrapped twice.
                if (__TryGetNativeToManagedMapping(native, out var managed))
                    return (global::Fentato.Storage.BVolumeRoster) managed;
                var result = global::Fentato.Storage.BVolumeRoster.__CreateInstance(native, skipVTables);
                // Without saveInstance the fresh wrapper is returned unrecorded, and a later call
                // for the same address creates yet another wrapper.
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }
            
            internal static global::Fentato.Storage.BVolumeRoster __GetInstance(global::System.IntPtr native)
            {
                // Used by the destructor hook; it requires that the wrapper was recorded, which
                // the owning constructors do, and throws otherwise.
                if (!__TryGetNativeToManagedMapping(native, out var managed))
                    throw new global::System.Exception("No managed instance was found");
        
                var result = (global::Fentato.Storage.BVolumeRoster) managed;
                // Reinstalls the managed table for owned objects before the caller proceeds.
                if (result.__ownsNativeInstance)
                    result.SetupVTables();
                return result;
            }
            
            internal static global::Fentato.Storage.BVolumeRoster __CreateInstance(global::Fentato.Storage.BVolumeRoster.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Storage.BVolumeRoster(native, skipVTables);
            }
            
            /// <summary>
            /// Allocates a new native block and copy-constructs into it from native, which sits on
            /// this method's stack, so the returned block does not refer to the argument.
            /// </summary>
            private static void* __CopyValue(global::Fentato.Storage.BVolumeRoster.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BVolumeRoster.__Internal));
                global::Fentato.Storage.BVolumeRoster.__Internal.cctor((global::System.IntPtr) ret, new global::System.IntPtr(&native));
                return ret.ToPointer();
            }
            
            /// <summary>
            /// Takes ownership of the copy and records it, so disposing the wrapper destroys and
            /// frees the copy.
            /// </summary>
            private BVolumeRoster(global::Fentato.Storage.BVolumeRoster.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            /// <summary>
            /// Wraps an existing block without taking ownership; a null pointer leaves __Instance
            /// at zero, and skipVTables leaves the object's table pointer untouched.
            /// </summary>
            protected BVolumeRoster(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
                if (!skipVTables)
                    SetupVTables(true);
            }
            
            public BVolumeRoster()
            {
                // Allocates the block, then records the mapping before the native constructor
                // runs, so any lookup during construction already finds this wrapper.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BVolumeRoster.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Storage.BVolumeRoster.__Internal.ctor(__Instance);
                // Passes true only for an exact BVolumeRoster, so that type gets the
                // destructor-only table while subclasses get the full managed table.
                SetupVTables(GetType().FullName == "Fentato.Storage.BVolumeRoster");
            }
            
            /// <summary>
            /// <para>BVolumeRoster()</para>
            /// <para>BVolumeRoster(const BVolumeRoster &amp;)</para>
            /// </summary>
            /// <param name="_0">
            /// <para>const BVolumeRoster &amp;</para>
            /// </param>
            public BVolumeRoster(global::Fentato.Storage.BVolumeRoster  _0)
            {
                // A C++ reference cannot be null, so null is rejected before any memory is
                // allocated.
                if (ReferenceEquals(_0, null))
                    throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
                var __arg0 = _0.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BVolumeRoster.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                // Copy-constructs from the other wrapper's native block; each wrapper then owns
                // its own separate block.
                global::Fentato.Storage.BVolumeRoster.__Internal.cctor(__Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Storage.BVolumeRoster");
            }
            
            ~BVolumeRoster()
            {
                // Finalizer path: the native destructor still runs for owned blocks, but disposing
                // is false.
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }
                
            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }
            
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                // Removes the mapping first, so lookups by this address stop returning this
                // wrapper.
                NativeToManagedMap.TryRemove(__Instance, out _);
                *((IntPtr*) __Instance + 0) = __VTables.Tables[0];
                // For example, a wrapper from the protected pointer constructor has
                // __ownsNativeInstance false, so through Dispose() neither the native destructor
                // nor FreeHGlobal runs.
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Zeroing makes any later Dispose call return at the first check.
                __Instance = IntPtr.Zero;
            }
            
            /// <summary>
            /// <para>int GetNextVolume(BVolume* volume)</para>
            ///
            /// </summary>
            /// <param name="volume">
            /// <para>BVolume *</para>
            /// </param>
            public int GetNextVolume(global::Fentato.Storage.BVolume  volume)
            {
                // A null volume is passed as a null native pointer; the int result is the native
                // status, returned unchanged.
                var __arg0 = ReferenceEquals(volume, null) ? global::System.IntPtr.Zero : volume.__Instance;
                var __ret = global::Fentato.Storage.BVolumeRoster.__Internal.GetNextVolume((__Instance), __arg0);
                return __ret;
            }
            
            /// <summary>
            /// <para>void Rewind()</para>
            ///
            /// </summary>
            public void Rewind()
            {
                global::Fentato.Storage.BVolumeRoster.__Internal.Rewind((__Instance));
            }
            
            /// <summary>
            /// <para>int GetBootVolume(BVolume* volume)</para>
            ///
            /// </summary>
            /// <param name="volume">
            /// <para>BVolume *</para>
            /// </param>
            public int GetBootVolume(global::Fentato.Storage.BVolume  volume)
            {
                // Same null handling and status return as GetNextVolume.
                var __arg0 = ReferenceEquals(volume, null) ? global::System.IntPtr.Zero : volume.__Instance;
                var __ret = global::Fentato.Storage.BVolumeRoster.__Internal.GetBootVolume((__Instance), __arg0);
                return __ret;
            }
            
            /// <summary>
            /// <para>int StartWatching(BMessenger messenger)</para>
            /// <para>int StartWatching()</para>
            /// </summary>
            /// <param name="messenger">
            /// <para>BMessenger</para>
            /// </param>
            public int StartWatching(global::Fentato.App.BMessenger  messenger)
            {
                // The messenger is a by-value parameter natively, so null throws; otherwise the
                // native address of the messenger is passed.
                var __arg0 = ReferenceEquals(messenger, null) ? throw new global::System.ArgumentNullException("messenger", "Cannot be null because it is passed by value.") : messenger.__Instance;
                var __ret = global::Fentato.Storage.BVolumeRoster.__Internal.StartWatching((__Instance), __arg0);
                return __ret;
            }
            
            /// <summary>
            /// <para>void StopWatching()</para>
            ///
            /// </summary>
            public void StopWatching()
            {
                global::Fentato.Storage.BVolumeRoster.__Internal.StopWatching((__Instance));
            }
            
            /// <summary>
            /// <para>BMessenger Messenger()</para>
            ///
            /// </summary>
            public global::Fentato.App.BMessenger Messenger()
            {
                // Zeroed stack buffer that the native call fills as the return slot.
                var __ret = new Fentato.App.BMessenger.__Internal();
                global::Fentato.Storage.BVolumeRoster.__Internal.Messenger(new IntPtr(&__ret), __Instance);
                var __ret0 = global::Fentato.App.BMessenger.__CreateInstance(__ret);
                // Runs the native destructor on the stack temporary after the managed BMessenger
                // has been built from it; the stack memory itself needs no freeing.
                Fentato.App.BMessenger.__Internal.dtor(new IntPtr(&__ret));
                return __ret0;
            }
            
            /// <summary>
            /// <para>int StartWatching(BMessenger messenger)</para>
            /// <para>int StartWatching()</para>
            /// </summary>
            public int StartWatching()
            {
                // Falls back to the application messenger symbol; if that is null, the overload
                // above throws.
                var __ret = this.StartWatching(Fentato.App.Symbols.be_app_messenger);
                return __ret;
            }
            
            /// <summary>
            /// Kept in a static field so the delegate behind the thunk's function pointer is not
            /// collected while native tables still point at it.
            /// </summary>
            private static Fentato.Storage.Delegates.Action___IntPtr _dtorDelegateInstance;
            
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                // Called from native code through the thunk; looks up the wrapper for the address
                // and disposes it with the native destructor enabled.
                var __target = (global::Fentato.Storage.BVolumeRoster) __GetInstance(__instance);
                __target.Dispose(true, true);
            }
            
            protected CppSharp.Runtime.VTables __vtables;
            
            /// <summary>
            /// On the first read while empty, captures the object's current first word as the
            /// native table; Dispose later writes this value back.
            /// </summary>
            internal virtual CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new IntPtr[] { *(IntPtr*)(__Instance + 0) };
                    return __vtables;
                }
                set
                {
                    __vtables = value;
                }
            }
            
            internal virtual void SetupVTables(bool destructorOnly = false)
            {
                // The loader's result replaces the stored tables, and the loader also rewrites the
                // object's first word.
                if (__VTables.IsTransient)
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
            
            /// <summary>
            /// Builds the managed tables once per process and shares them between all instances.
            /// </summary>
            internal static class VTableLoader
            {
                /// <summary>
                /// volatile lets the unlocked first check see the flag that was set inside the
                /// lock.
                /// </summary>
                static volatile bool initialized;
            
                static readonly unsafe IntPtr*[] ManagedVTables = new IntPtr*[1];
                static readonly unsafe IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
                /// <summary>
                /// Holds the single function pointer that replaces slot 1 in both cloned tables.
                /// </summary>
                static readonly IntPtr[] Thunks = new IntPtr[1];
                static CppSharp.Runtime.VTables VTables;
                static readonly List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                
                static unsafe VTableLoader()
                {
                    // Combining a null delegate with += yields a delegate for the hook alone.
                    BVolumeRoster._dtorDelegateInstance += _dtorDelegateHook;
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(BVolumeRoster._dtorDelegateInstance);
                }
                
                public static unsafe CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
                {
                    // Double-checked lock: the first caller clones the table of the instance it
                    // passes; later callers reuse those clones, whatever instance they pass.
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // The native table of this first instance becomes the shared
                                // original returned to every later caller.
                                VTables.Tables = new IntPtr[] { *(IntPtr*)(instance + 0) };
                                VTables.Methods = new Delegate[1][];
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 6, 2);
                                // Slot 1 of each clone points at the managed destructor thunk.
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 6, 2);
                                ManagedVTables[0][1] = Thunks[0];
                                VTables.Methods[0] = new Delegate[6];
                                initialized = true;
                            }
                        }
                    }
                    // Every call, first or not, writes the chosen table into the instance's first
                    // word.
                    if (destructorOnly)
                        *(IntPtr*)instance = new IntPtr(ManagedVTablesDtorOnly[0]);
                    else
                        *(IntPtr*)instance = new IntPtr(ManagedVTables[0]);
                    return VTables;
                }
            }
        }
    }
}
