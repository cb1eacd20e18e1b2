/*
 * Wraps a native node_ref, a device int paired with a node long, from the "be" library.
 * Construction, copying, equality and ordering are forwarded to its C++ members through P/Invoke.
 * Unlike BEntry it keeps no table pointer, so no vtable setup happens, and Dispose only unmaps and
 * frees. Each owning constructor allocates the block, records it in NativeToManagedMap and then
 * runs the native constructor. The map holds weak references, so a lookup returns a wrapper only
 * while that wrapper is still reachable.
 */
namespace Fentato.Storage
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using CppSharp.Runtime;
    using System.Runtime.CompilerServices;

    public unsafe class NodeRef : IDisposable
    {
        /// <summary>
        /// Keyed by native address. The weak references do not keep wrappers alive, and Dispose
        /// removes the entry.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<NodeRef>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<NodeRef>>();

        /// <summary>
        /// Set only by constructors that allocate the block, and Dispose frees memory only when it
        /// is true.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Stores an existing pointer without taking ownership or mapping it. A null pointer leaves
        /// __Instance at its default of IntPtr.Zero.
        /// </summary>
        protected NodeRef(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }

        /// <summary>
        /// With sequential layout the 4-byte int sits at offset 0 and the 8-byte long aligns to
        /// offset 8, so the struct spans 16 bytes, matching Size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal unsafe struct __Internal
        {
            internal int device;

            internal long node;

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8node_refC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8node_refC2Eil")]
            internal static extern void ctor(global::System.IntPtr __instance, int device, long node);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8node_refC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8node_refeqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8node_refneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr other);

            /// <summary>
            /// Backs both &lt; and &gt; on the managed side.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8node_refltERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorLess(global::System.IntPtr __instance, global::System.IntPtr other);
        }

        public IntPtr __Instance { get; protected set; }



        /// <summary>
        /// Overwrites any existing entry for the same address, so the latest wrapper wins.
        /// </summary>
        internal static void __RecordNativeToManagedMapping(IntPtr native, NodeRef @managed)
        {
            NodeRef.NativeToManagedMap[native] = new System.WeakReference<NodeRef>(@managed);
        }

        /// <summary>
        /// Returns false when the address is unmapped or its wrapper has been collected; managed is
        /// null in either case.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(IntPtr native, out NodeRef @managed)
        {
            @managed = null;
            System.WeakReference<NodeRef> __target;
            return NativeToManagedMap.TryGetValue((IntPtr) native, out __target) && __target.TryGetTarget(out @managed);
        }

        /// <summary>
        /// Creates a non-owning, unmapped wrapper; a zero pointer yields null.
        /// </summary>
        internal static NodeRef __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new NodeRef((void*) native, skipVTables);
        }

        /// <param name="saveInstance">
        /// Instance will be stored in the native->managed map if true.
        /// This parameter should be true in cases when the handle might be returned from
        /// unmanaged code to avoid allocating multiple C# wrappers pointing to the same native object.
        /// </param>
        internal static NodeRef __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            NodeRef instance;
            if (__TryGetNativeToManagedMapping(native, out instance))
                return instance;
            instance = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, instance);
            return instance;
        }

        internal static NodeRef __CreateInstance(NodeRef.__Internal native, bool skipVTables = false)
        {
            return new NodeRef(native, skipVTables);
        }

        /// <summary>
        /// Copies the by-value struct into a freshly allocated block using the native copy
        /// constructor, so the new wrapper owns memory separate from the caller's struct.
        /// </summary>
        private static void* __CopyValue(NodeRef.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.NodeRef.__Internal));
            global::Fentato.Storage.NodeRef.__Internal.cctor((IntPtr) ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }

        /// <summary>
        /// After the pointer is stored, the copy is marked as owned and mapped, so Dispose will
        /// free it.
        /// </summary>
        private NodeRef(NodeRef.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Allocates and maps the block before the native constructor initializes it; the other
        /// owning constructors follow the same order.
        /// </summary>
        public NodeRef()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.NodeRef.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance));
        }

        public NodeRef(int device, long node)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.NodeRef.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor((__Instance), device, node);
        }

        /// <summary>
        /// Null is rejected because the native parameter is a reference. The source pointer is read
        /// before allocating, so a throw leaks nothing.
        /// </summary>
        public NodeRef(global::Fentato.Storage.NodeRef other)
        {
            if (ReferenceEquals(other, null))
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");

            var __arg0 = other.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.NodeRef.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor((__Instance), __arg0);
        }

        /// <summary>
        /// Runs only when Dispose was skipped.
        /// </summary>
        ~NodeRef()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Suppresses finalization after disposing, so the finalizer cannot run the same cleanup
        /// again.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns early once __Instance is zero, so later calls do nothing. The entry is unmapped
        /// first, memory is freed only if owned, and the pointer is then zeroed.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == System.IntPtr.Zero)
                return;
            System.WeakReference<global::Fentato.Storage.NodeRef> __dummy;
            global::Fentato.Storage.NodeRef.NativeToManagedMap.TryRemove((IntPtr) __Instance, out __dummy);

            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Null cases are settled without native code: both null gives true, one null gives false.
        /// Two live wrappers compare through the native operator.
        /// </summary>
        public static bool operator==(NodeRef __op, NodeRef other)
        {
            if (ReferenceEquals(__op, null) | ReferenceEquals(other, null))
                return ReferenceEquals(__op, null) & ReferenceEquals(other, null);

            var __arg0 = __op.__Instance;
            var __arg1 = other.__Instance;
            var __ret = __Internal.OperatorEqualEqual(__arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// An obj of another type becomes null through as, and the comparison then returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == obj as NodeRef;
        }

        public static bool operator!=(NodeRef __op, NodeRef other)
        {
            if (ReferenceEquals(__op, null) | ReferenceEquals(other, null))
                return !(ReferenceEquals(__op, null) & ReferenceEquals(other, null));

            var __arg0 = __op.__Instance;
            var __arg1 = other.__Instance;
            var __ret = __Internal.OperatorExclaimEqual(__arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// a &gt; b is evaluated as b &lt; a. So with b null, the check in &lt; reports "__op" as
        /// the null parameter.
        /// </summary>
        public static bool operator>(NodeRef __op, NodeRef other)
        {
            return other < __op;
        }

        /// <summary>
        /// Unlike == and !=, null is not accepted on either side and throws ArgumentNullException.
        /// The left side is checked first.
        /// </summary>
        public static bool operator<(NodeRef __op, NodeRef other)
        {
            if (ReferenceEquals(__op, null))
                throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = __op.__Instance;
            if (ReferenceEquals(other, null))
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = other.__Instance;
            var __ret = __Internal.OperatorLess(__arg0, __arg1);
            return __ret;
        }
    }
}
