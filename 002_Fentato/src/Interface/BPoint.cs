/*
 * Wraps a native point made of two floats in a disposable managed class that holds a pointer to
 * the point's native memory. Public constructors allocate an 8-byte block with AllocHGlobal,
 * record it in a shared map of weak references, then let a native constructor fill it; wrappers
 * built from a bare pointer only borrow that memory. Methods and operators hand this pointer, and
 * their arguments' pointers, to native entry points. The arithmetic operators get their result in
 * a stack struct, which is copied into a fresh owned block. Dispose drops the map entry and frees
 * only memory the wrapper owns.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface
{
    public unsafe class BPoint : IDisposable
    {
        /// <summary>
        /// Size 8 matches the two 4-byte floats, and sizeof of this struct sets every allocation
        /// below, so the layout must agree with the native one.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct __Internal
        {
            internal float x;
            internal float y;
        
            /// <summary>
            /// Each entry point takes the native instance address as its first argument; the
            /// constructors initialise memory the caller has already allocated.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BPointC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BPointC2Eff")]
            internal static extern void ctor(global::System.IntPtr __instance, float x, float y);
    
            /// <summary>
            /// Copies the point at p into the uninitialised block at __instance.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BPointC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr p);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BPoint3SetEff")]
            internal static extern void Set(global::System.IntPtr __instance, float x, float y);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BPoint11ConstrainToE5BRect")]
            internal static extern void ConstrainTo(global::System.IntPtr __instance, global::System.IntPtr rect);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BPoint13PrintToStreamEv")]
            internal static extern void PrintToStream(global::System.IntPtr __instance);
        
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BPointplERKS_")]
            internal static extern void OperatorPlus(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr other);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BPointmiERKS_")]
            internal static extern void OperatorMinus(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr other);
    
            /// <summary>
            /// I1 marshals the native one-byte boolean result.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BPointneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr other);
    
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BPointeqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr other);
        }
        
        /// <summary>
        /// Address of the native point; it stays Zero when built from a null pointer and is reset
        /// to Zero by Dispose.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Keyed by native address; weak references let wrappers be collected while still listed,
        /// and the finalizer removes entries on its own thread.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BPoint>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<BPoint>>();

        internal static void __RecordNativeToManagedMapping(IntPtr native, BPoint managed)
        {
            // The indexer replaces any earlier entry for the same address.
            NativeToManagedMap[native] = new WeakReference<BPoint>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out BPoint managed)
        {
            managed = default;
            // False both when the address was never recorded and when its wrapper has been
            // collected; managed is then null.
            return NativeToManagedMap.TryGetValue(native, out var weakManaged) && weakManaged.TryGetTarget(out managed);
        }

        /// <summary>
        /// True only for blocks this class allocated itself; Dispose frees memory only when it is
        /// set.
        /// </summary>
        protected bool __ownsNativeInstance;

        internal static BPoint __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            // The result borrows the memory: it is not marked as owning and is not recorded in the
            // map.
            return new BPoint(native.ToPointer(), skipVTables);
        }

        internal static BPoint __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;

            // A live recorded wrapper is reused, so two lookups of one address return the same
            // object; otherwise a new borrowing wrapper is made, recorded only when saveInstance
            // is true.
            if (__TryGetNativeToManagedMapping(native, out var managed))
                return managed;

            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }
        
        internal static BPoint __CreateInstance(global::Fentato.Interface.BPoint.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BPoint(native, skipVTables);
        }

        /// <summary>
        /// Allocates an 8-byte block and fills it from the by-value struct through the native copy
        /// constructor; whoever receives the pointer owns the block.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.BPoint.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BPoint.__Internal));
            global::Fentato.Interface.BPoint.__Internal.cctor((global::System.IntPtr) ret.ToPointer(), new global::System.IntPtr(&native));
            return ret.ToPointer();
        }

        /// <summary>
        /// Used for operator results: the copied block is owned and recorded, unlike the borrowing
        /// path through the constructor this chains to.
        /// </summary>
        private BPoint(global::Fentato.Interface.BPoint.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }
        
        /// <summary>
        /// Only stores the pointer; ownership and mapping are left to the calling constructor.
        /// </summary>
        protected BPoint(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }
        
        public BPoint()
        {
            // The block is recorded in the map before the native constructor runs, and holds no
            // defined values until that call fills it.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BPoint.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Interface.BPoint.__Internal.ctor(__Instance);
        }

        public BPoint(float x, float y)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BPoint.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Interface.BPoint.__Internal.ctor(__Instance, x, y);
        }

        public BPoint(global::Fentato.Interface.BPoint p)
        {
            if (p is null)
                throw new global::System.ArgumentNullException("p", "Cannot be null because it is a C++ reference (&).");
            // The new block is filled from p's native memory, so later changes to either point do
            // not affect the other.
            var __arg0 = p.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BPoint.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Interface.BPoint.__Internal.cctor(__Instance, __arg0);
        }

        ~BPoint()
        {
            // The finalizer path also frees owned memory and removes the map entry.
            Dispose(disposing: false, __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, __ownsNativeInstance);
            // Resources are already released, so the finalizer need not run.
            GC.SuppressFinalize(this);
        }
        
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            // The Zero check makes a second Dispose, or a Dispose on a null-pointer wrapper, do
            // nothing.
            if (__Instance == IntPtr.Zero)
                return;
            // The entry is removed before the memory is freed, so a lookup cannot return this
            // wrapper for a freed address.
            NativeToManagedMap.TryRemove(__Instance, out _);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }
        
        public void Set(float x, float y)
        {
            __Internal.Set(__Instance, x, y);
        }
    
        public void ConstrainTo(global::Fentato.Interface.BRect rect)
        {
            if (rect is null)
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            // The native call receives a pointer to the rectangle's native memory, so rect must
            // hold one.
            var __arg0 = rect.__Instance;
            __Internal.ConstrainTo(__Instance, __arg0);
        }
    
        public void PrintToStream()
        {
            __Internal.PrintToStream(__Instance);
        }
    
        public static BPoint operator +(global::Fentato.Interface.BPoint __op, global::Fentato.Interface.BPoint other)
        {
            if (__op is null)
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            var arg0 = __op.__Instance;
            if (other is null)
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var arg1 = other.__Instance;
            // Zeroed stack storage of 8 bytes that the native operator writes into; it lives only
            // until this method returns.
            var __ret = new BPoint.__Internal();
            __Internal.OperatorPlus((IntPtr) (&__ret), arg0, arg1);
            // The result is copied into a new owned, recorded block, so the returned point
            // outlives the stack struct.
            return global::Fentato.Interface.BPoint.__CreateInstance(__ret);
        }
    
        public static BPoint operator -(global::Fentato.Interface.BPoint __op, global::Fentato.Interface.BPoint other)
        {
            if (__op is null)
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            var arg0 = __op.__Instance;
            if (other is null)
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var arg1 = other.__Instance;
            var __ret = new BPoint.__Internal();
            __Internal.OperatorMinus((IntPtr) (&__ret), arg0, arg1);
            return global::Fentato.Interface.BPoint.__CreateInstance(__ret);
        }
    
        public static bool operator !=(global::Fentato.Interface.BPoint __op, global::Fentato.Interface.BPoint other)
        {
            // With one side null the result is true and with both null it is false, the negation
            // of what == gives in the same cases.
            if (__op is null || other is null)
                return !(__op is null && other is null);
            var arg0 = __op.__Instance;
            var arg1 = other.__Instance;
            return __Internal.OperatorExclaimEqual(arg0, arg1);
        }
    
        public static bool operator ==(global::Fentato.Interface.BPoint __op, global::Fentato.Interface.BPoint other)
        {
            // Both null compares equal and exactly one null compares unequal; only when both are
            // non-null do the native coordinates decide.
            if (__op is null || other is null)
                return (__op is null && other is null);
            var arg0 = __op.__Instance;
            var arg1 = other.__Instance;
            return __Internal.OperatorEqualEqual(arg0, arg1);
        }

        public override bool Equals(object obj)
        {
            // A non-BPoint argument becomes null after the as cast, and since this is never null
            // the comparison then returns false.
            return this == obj as global::Fentato.Interface.BPoint;
        }
    }
}
