using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Support
    {
        // <summary>
        // <para>A C++ helper to ensure that the BLocker object gets unlocked at the end
        // of the current scope.</para>
        // </summary>
        // <remarks>
        // <para>Objects of the class BAutolock automatically lock a given BLocker in
        // their construction and unlock it on destruction. A BLooper object can also be
        // used, which is especially useful if you need to iterate over a window's
        // views.</para>
        // <para>By locking in the BAutolock's constructor and unlocking in the
        // destructor, BAutolock can lock only for the duration of the object's
        // scope.</para>
        // <para>If a BLocker is passed into the BAutolock constructor more than once,
        // only the first lock will actually do the lock and only the destructor of that
        // one will do the unlock. Hence, if the BLocker supports recursion, you can
        // have nested scopes within the same function using the same BLocker.</para>
        // <para>BAutolock has both IsLocked() and Lock() so that you can relock the
        // object, acting as a semaphore, if you temporarily unlock the BAutolock. If
        // you don't, unlocking BAutolock causes the BLooper or BLocker to unlock at the
        // end of the scope. Thus, using BAutolock relieves you from having to unlock or
        // relock explicitly and parallels that of BLocker's methods for most common
        // uses--just lock and let the destructor unlock.</para>
        // </remarks>
        public unsafe class BAutolock : IDisposable
        {
            /// <summary>
            /// Mirrors the native object's field order and 24-byte size; the struct is copied byte
            /// for byte and allocated with sizeof, so its layout must match the native one exactly.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 24)]
            internal struct __Internal
            {
                internal global::System.IntPtr fLocker;

                internal global::System.IntPtr fLooper;

                /// <summary>
                /// One byte holding the native bool, read and written by the native side only.
                /// </summary>
                internal byte fIsLocked;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN9BAutolockC2EP7BLooper")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr looper);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN9BAutolockC2ER7BLocker")]
                internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr locker);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN9BAutolockC2ERKS_")]
                internal static extern void cctor_2(global::System.IntPtr __instance, global::System.IntPtr _0);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN9BAutolockD2Ev")]
                internal static extern void dtor(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN9BAutolock8IsLockedEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsLocked(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN9BAutolock4LockEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool Lock(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN9BAutolock6UnlockEv")]
                internal static extern void Unlock(global::System.IntPtr __instance);
            }

            /// <summary>
            /// Zero after Dispose; every native call passes this pointer without checking it.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            protected bool __ownsNativeInstance;

            /// <summary>
            /// Weak references let a wrapper be collected while its entry stays; a dead entry reads
            /// as a miss, not as a hit.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Support.BAutolock>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<global::Fentato.Support.BAutolock>>();

            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Support.BAutolock @managed)
            {
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Support.BAutolock>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Support.BAutolock @managed)
            {
                @managed = default;
                // Both lookups must succeed; a key whose wrapper was collected returns false with
                // managed left null.
                return NativeToManagedMap.TryGetValue(native, out var weakManaged) && weakManaged.TryGetTarget(out @managed);
            }

            internal static global::Fentato.Support.BAutolock __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // Wraps memory owned elsewhere: __ownsNativeInstance stays false, so Dispose
                // neither runs the native destructor nor frees it.
                return new global::Fentato.Support.BAutolock((global::Fentato.Support.BAutolock.__Internal*) native, skipVTables);
            }

            internal static global::Fentato.Support.BAutolock __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // A live mapped wrapper is reused so one native address keeps one managed
                // identity.
                if (__TryGetNativeToManagedMapping(native, out var managed))
                    return (global::Fentato.Support.BAutolock) managed;
                var result = __CreateInstance(native, skipVTables);
                // Without saveInstance, a later lookup for the same address builds another
                // wrapper.
                if (saveInstance)
                {
                    __RecordNativeToManagedMapping(native, result);
                }
                return result;
            }

            internal static global::Fentato.Support.BAutolock __CreateInstance(global::Fentato.Support.BAutolock.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Support.BAutolock(native, skipVTables);
            }

            private static void* __CopyValue(global::Fentato.Support.BAutolock.__Internal native)
            {
                // The copy lives in unmanaged memory that this wrapper frees on Dispose.
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BAutolock.__Internal));
                *(global::Fentato.Support.BAutolock.__Internal*) ret = native;
                return ret.ToPointer();
            }

            private BAutolock(global::Fentato.Support.BAutolock.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                // Set after the chained constructor, which leaves ownership false.
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            protected BAutolock(void* native, bool skipVTables = false)
            {
                // A null pointer leaves __Instance at zero, which Dispose treats as already
                // released.
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            public BAutolock(global::Fentato.App.BLooper looper)
            {
                // Memory is allocated and mapped before the native constructor runs, so the native
                // side takes the lock on the already-mapped address.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BAutolock.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                // A null looper passes a zero pointer; only the locker overload throws on null.
                var __arg0 = looper is null ? global::System.IntPtr.Zero : ((global::Fentato.App.BLooper) looper).__Instance;
                __Internal.ctor(__Instance, __arg0);
            }

            public BAutolock(global::Fentato.Support.BLocker locker)
            {
                    // The native constructor takes a reference, so a zero pointer cannot be passed
                    // on.
                    if (locker is null)
                        throw new global::System.ArgumentNullException("locker", "Cannot be null because it is a C++ reference (&).");
                var __arg0 = locker is null ? global::System.IntPtr.Zero : ((global::Fentato.Support.BLocker) locker).__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BAutolock.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor_1(__Instance, __arg0);
            }

            public BAutolock(global::Fentato.Support.BAutolock _0)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BAutolock.__Internal));
                __ownsNativeInstance = true;
                // Copies the raw fields without calling the native copy constructor, so both
                // wrappers point at the same locker or looper and both will run the native
                // destructor.
                __RecordNativeToManagedMapping(__Instance, this);
                *(global::Fentato.Support.BAutolock.__Internal*) __Instance = *(global::Fentato.Support.BAutolock.__Internal*) _0.__Instance;
            }

            ~BAutolock()
            {
                // Runs on the finalizer thread; for an owned instance this unlocks from a thread
                // other than the one that locked.
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }

            public void Dispose()
            {
                // Call this, or use a using block, to unlock at the end of the scope; until then
                // the lock is held.
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
                global::System.GC.SuppressFinalize(this);
            }

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                // Makes a second Dispose a no-op.
                if (__Instance == IntPtr.Zero)
                    return;
                // Removed before the destructor so a lookup during teardown cannot return a
                // wrapper that is half released.
                NativeToManagedMap.TryRemove(__Instance, out _);
                // The native destructor is what unlocks, so it runs before the memory is freed.
                if (callNativeDtor)
                    __Internal.dtor(__Instance);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// <para>Returns true if the BAutolock object has locked either its BLooper or</para>
            /// <para>BLocker.</para>
            /// </summary>
            public bool IsLocked()
            {
                var __ret = __Internal.IsLocked(__Instance);
                return __ret;
            }

            /// <summary>
            /// <para>Locks its BLooper or BLocker.</para>
            /// </summary>
            public bool Lock()
            {
                var __ret = __Internal.Lock(__Instance);
                return __ret;
            }

            /// <summary>
            /// <para>Unlocks its BLooper or BLocker.</para>
            /// </summary>
            public void Unlock()
            {
                __Internal.Unlock(__Instance);
            }

            /// <summary>
            /// Each conversion builds a new owning wrapper that locks at once; it stays locked
            /// until disposed or finalized.
            /// </summary>
            public static implicit operator global::Fentato.Support.BAutolock(global::Fentato.App.BLooper looper)
            {
                return new global::Fentato.Support.BAutolock(looper);
            }

            public static implicit operator global::Fentato.Support.BAutolock(global::Fentato.Support.BLocker locker)
            {
                return new global::Fentato.Support.BAutolock(locker);
            }
        }
    }
}
