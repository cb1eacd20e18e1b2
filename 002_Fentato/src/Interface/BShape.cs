/*
 * Wraps a native shape object that lives in unmanaged memory, exposing path building (move, line,
 * Bézier, arc, close), bounds and position queries, equality and archiving through the entry
 * points declared in __Internal. Each wrapper is tied to its native pointer through the
 * native-to-managed map it inherits from BArchivable, so a pointer handed back by native code
 * resolves to the same managed object. Constructors allocate __Internal-sized memory, record the
 * mapping, run a native constructor and then install a vtable. VTableLoader clones the native
 * vtable once and patches slots with function pointers to static hooks, so native virtual calls
 * reach managed overrides. Dispose puts the original table back before the native destructor runs
 * and frees memory the wrapper owns.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using Fentato.App;
    using Fentato.Support;

    /// <summary>
    /// The __Instance of this class points to memory laid out as __Internal, and every method
    /// passes that pointer as the native this argument.
    /// </summary>
    public unsafe class BShape : Fentato.Support.BArchivable, IDisposable
    {
        /// <summary>
        /// Mirrors the native object field by field; the order and the fixed Size of 48 must match
        /// the native layout, because sizeof(__Internal) sets how much memory the constructors
        /// allocate.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 48)]
        public struct __Internal
        {
            /// <summary>
            /// The first pointer-sized word of the instance holds the vtable pointer; SetupVTables
            /// and Dispose overwrite this word directly.
            /// </summary>
            internal global::System.IntPtr vptr_BArchivable;
            internal int fArchivingToken;
            internal uint _reserved;
            internal uint fState;
            internal uint fBuildingOp;
            internal global::System.IntPtr fPrivateData;
            /// <summary>
            /// Only FixedElementField is declared, and the Size attribute of gc pads it to 16 bytes
            /// so the offsets that follow stay correct.
            /// </summary>
            internal global::Fentato.Interface.BShape.__Internal.gc reserved;

            [StructLayout(LayoutKind.Sequential, Size = 16)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public struct gc
            {
                public global::System.UInt32 FixedElementField;
            }

            /// <summary>
            /// Runs the native default constructor in place on memory the caller already allocated;
            /// it does not allocate.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BShapeC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// Copy-constructs into __instance from the object at other; used by both __CopyValue
            /// and the public copy constructor.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BShapeC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BShapeC2EP8BMessage")]
            internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr archive);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BShape11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BShapeeqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BShapeneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BShape5ClearEv")]
            internal static extern void Clear(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BShape6BoundsEv")]
            internal static extern void Bounds(global::System.IntPtr @return, global::System.IntPtr __instance);

            /// <summary>
            /// Uses the same hidden-return convention as Bounds: the caller supplies storage for
            /// the point.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK6BShape15CurrentPositionEv")]
            internal static extern void CurrentPosition(global::System.IntPtr @return, global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BShape8AddShapeEPKS_")]
            internal static extern int AddShape(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BShape6MoveToE6BPoint")]
            internal static extern int MoveTo(global::System.IntPtr __instance, global::System.IntPtr point);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BShape6LineToE6BPoint")]
            internal static extern int LineTo(global::System.IntPtr __instance, global::System.IntPtr linePoint);

            /// <summary>
            /// Marshals the managed array as a block of BPoint layouts; the public wrapper
            /// guarantees there are exactly three.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BShape8BezierToEP6BPoint")]
            internal static extern int BezierTo(global::System.IntPtr __instance, global::Fentato.Interface.BPoint.__Internal[] controlPoints);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BShape8BezierToERK6BPointS2_S2_")]
            internal static extern int BezierTo(global::System.IntPtr __instance, global::System.IntPtr control1, global::System.IntPtr control2, global::System.IntPtr endPoint);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BShape5ArcToEfffbbRK6BPoint")]
            internal static extern int ArcTo(global::System.IntPtr __instance, float rx, float ry, float angle, bool largeArc, bool counterClockWise, global::System.IntPtr point);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN6BShape5CloseEv")]
            internal static extern int Close(global::System.IntPtr __instance);
        }

        /// <summary>
        /// Holds the destructor delegate in a static field so the garbage collector cannot reclaim
        /// it while native code still holds the function pointer taken from it.
        /// </summary>
        private static Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Wraps an existing native pointer without taking ownership and without recording a
        /// mapping; a zero pointer gives null.
        /// </summary>
        internal static BShape __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.BShape(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Returns the mapped wrapper when one is still alive; otherwise it makes a new one and
        /// records it only when saveInstance is true, so repeated calls with saveInstance false
        /// give distinct wrappers for the same pointer.
        /// </summary>
        internal static BShape __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var copiedResult))
                return (global::Fentato.Interface.BShape) copiedResult;
            var result = global::Fentato.Interface.BShape.__CreateInstance(native, skipVTables);
            if (saveInstance)
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Used by the vtable hooks to find the managed target of a native call. It throws if no
        /// live mapping exists, and it reinstalls the vtable on instances the wrapper owns.
        /// </summary>
        internal static new BShape __GetInstance(global::System.IntPtr native)
        {
            if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var result))
                throw new global::System.Exception("No managed instance was found");

            var __result0 = (global::Fentato.Interface.BShape) result;
            if (__result0.__ownsNativeInstance)
                __result0.SetupVTables();
            return __result0;
        }

        /// <summary>
        /// Builds an owning wrapper around a fresh native copy of the given layout; see
        /// __CopyValue.
        /// </summary>
        internal static BShape __CreateInstance(global::Fentato.Interface.BShape.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BShape(native, skipVTables);
        }

        /// <summary>
        /// Allocates new native memory and runs the native copy constructor from the address of the
        /// by-value parameter. The caller owns the returned memory, and Dispose frees it when
        /// __ownsNativeInstance is set.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.BShape.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BShape.__Internal));
            global::Fentato.Interface.BShape.__Internal.cctor(ret, new global::System.IntPtr(&native));
            return (void*) ret;
        }

        /// <summary>
        /// The chained constructor stores the copied pointer; this body then marks it as owned and
        /// maps it, so later lookups of that pointer return this wrapper.
        /// </summary>
        private BShape(global::Fentato.Interface.BShape.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// A null pointer leaves setup to the calling constructor, which allocates afterward.
        /// Otherwise, unless skipVTables is set, only the destructor slot is redirected, because
        /// the argument passed is true.
        /// </summary>
        protected BShape(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Allocation, the ownership flag and the mapping all come before the native constructor
        /// runs. SetupVTables gets destructorOnly true only for an exact BShape; for a subclass the
        /// type name differs, so all five hooks are installed and native calls reach its overrides.
        /// </summary>
        public BShape()
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BShape.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Interface.BShape.__Internal.ctor(__Instance);
            SetupVTables(GetType().FullName == "Fentato.Interface.BShape");
        }

        public BShape(global::Fentato.Interface.BShape other)
            : this((void*) null)
        {
            // A C++ reference cannot be null, so a null is rejected before any memory is
            // allocated.
            if (ReferenceEquals(other, null))
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = other.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BShape.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // The native copy constructor fills the new memory from other's native object.
            global::Fentato.Interface.BShape.__Internal.cctor(__Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BShape");
        }

        public BShape(global::Fentato.App.BMessage archive)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BShape.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null archive is passed to the native constructor as a zero pointer.
            var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
            global::Fentato.Interface.BShape.__Internal.ctor_1(__Instance, __arg0);
            SetupVTables(GetType().FullName == "Fentato.Interface.BShape");
        }

        /// <summary>
        /// The finalizer passes disposing false and runs the native destructor only when this
        /// wrapper owns the memory.
        /// </summary>
        ~BShape()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Returns at once when __Instance is already zero, which makes repeated calls harmless.
        /// The original table from __VTables.Tables[0] is written back before the destructor
        /// delegate is called, so the native destructor does not dispatch into managed hooks.
        /// Memory is freed only when owned, and the pointer is then cleared.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<global::Fentato.Support.BArchivable> __dummy;
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            *(IntPtr*)((__Instance).ToPointer()) = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Native Archive calls reach this method through _ArchiveDelegateHook as a virtual call,
        /// so an override in a subclass takes part in native archiving.
        /// </summary>
        public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
        {
            return base.Archive(archive, deep);
        }

        /// <summary>
        /// When both operands are null the result is true, and when only one is null it is false.
        /// Otherwise the native operator compares the two objects; reference identity is not
        /// checked.
        /// </summary>
        public static bool operator==(BShape __op, BShape other)
        {
            if (ReferenceEquals(__op, null) || ReferenceEquals(other, null))
                return ReferenceEquals(__op, null) && ReferenceEquals(other, null);
            var __arg0 = __op.__Instance;
            var __arg1 = other.__Instance;
            var __ret = global::Fentato.Interface.BShape.__Internal.OperatorEqualEqual(__arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// A non-BShape obj becomes null in the cast, so the comparison falls to the null branch
        /// and returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == obj as BShape;
        }

        /// <summary>
        /// Calls the native != operator instead of negating ==. The null cases mirror == (both null
        /// gives false, exactly one gives true).
        /// </summary>
        public static bool operator!=(BShape __op, BShape other)
        {
            if (ReferenceEquals(__op, null) || ReferenceEquals(other, null))
                return !(ReferenceEquals(__op, null) && ReferenceEquals(other, null));
            var __arg0 = __op.__Instance;
            var __arg1 = other.__Instance;
            var __ret = global::Fentato.Interface.BShape.__Internal.OperatorExclaimEqual(__arg0, __arg1);
            return __ret;
        }

        public void Clear()
        {
            __Internal.Clear((__Instance));
        }

        /// <summary>
        /// The native call writes the rectangle into a stack-allocated layout, and the returned
        /// BRect is built from that value.
        /// </summary>
        public BRect Bounds()
        {
            var __ret = new global::Fentato.Interface.BRect.__Internal();
            global::Fentato.Interface.BShape.__Internal.Bounds(new IntPtr(&__ret), (__Instance));
            return global::Fentato.Interface.BRect.__CreateInstance(__ret);
        }

        public BPoint CurrentPosition()
        {
            var __ret = new global::Fentato.Interface.BPoint.__Internal();
            global::Fentato.Interface.BShape.__Internal.CurrentPosition(new IntPtr(&__ret), (__Instance));
            return global::Fentato.Interface.BPoint.__CreateInstance(__ret);
        }

        /// <summary>
        /// A null other is passed as a zero pointer; the int status from the native call is
        /// returned unchanged.
        /// </summary>
        public int AddShape(global::Fentato.Interface.BShape other)
        {
            var __arg0 = ReferenceEquals(other, null) ? global::System.IntPtr.Zero : other.__Instance;
            var __ret = global::Fentato.Interface.BShape.__Internal.AddShape((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// Rejects null because the native function takes the point by value; the point's native
        /// address is what gets passed.
        /// </summary>
        public int MoveTo(global::Fentato.Interface.BPoint point)
        {
            if (ReferenceEquals(point, null))
                throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
            var __arg0 = point.__Instance;
            var __ret = global::Fentato.Interface.BShape.__Internal.MoveTo((__Instance), __arg0);
            return __ret;
        }

        public int LineTo(global::Fentato.Interface.BPoint linePoint)
        {
            if (ReferenceEquals(linePoint, null))
                throw new global::System.ArgumentNullException("linePoint", "Cannot be null because it is passed by value.");
            var __arg0 = linePoint.__Instance;
            var __ret = global::Fentato.Interface.BShape.__Internal.LineTo((__Instance), __arg0);
            return __ret;
        }

        public int BezierTo(global::Fentato.Interface.BPoint[] controlPoints)
        {
            // An array that is null or does not hold exactly three points is rejected before
            // anything is marshaled.
            if (controlPoints == null || controlPoints.Length != 3)
                throw new global::System.ArgumentOutOfRangeException("controlPoints", "The dimensions of the provided array don't match the required size.");
            var __arg0 = controlPoints == null ? null : new global::Fentato.Interface.BPoint.__Internal[controlPoints.Length];
            if (controlPoints != null)
                for (var __i0 = 0; __i0 < controlPoints.Length; __i0++)
                {
                    var __element = controlPoints[__i0];
                    // Each point's native layout is copied into the array by dereferencing its
                    // __Instance; a null element becomes a zeroed point.
                    __arg0[__i0] = __element is null ? new global::Fentato.Interface.BPoint.__Internal() : *(global::Fentato.Interface.BPoint.__Internal*) __element.__Instance;
                }
            var __ret = global::Fentato.Interface.BShape.__Internal.BezierTo((__Instance), __arg0);
            return __ret;
        }

        /// <summary>
        /// Checks the three references in argument order, so the exception names the first one that
        /// is null.
        /// </summary>
        public int BezierTo(global::Fentato.Interface.BPoint control1, global::Fentato.Interface.BPoint control2, global::Fentato.Interface.BPoint endPoint)
        {
            if (ReferenceEquals(control1, null))
                throw new global::System.ArgumentNullException("control1", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = control1.__Instance;
            if (ReferenceEquals(control2, null))
                throw new global::System.ArgumentNullException("control2", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = control2.__Instance;
            if (ReferenceEquals(endPoint, null))
                throw new global::System.ArgumentNullException("endPoint", "Cannot be null because it is a C++ reference (&).");
            var __arg2 = endPoint.__Instance;
            var __ret = global::Fentato.Interface.BShape.__Internal.BezierTo((__Instance), __arg0, __arg1, __arg2);
            return __ret;
        }

        public int ArcTo(float rx, float ry, float angle, bool largeArc, bool counterClockWise, global::Fentato.Interface.BPoint point)
        {
            if (ReferenceEquals(point, null))
                throw new global::System.ArgumentNullException("point", "Cannot be null because it is a C++ reference (&).");
            var __arg5 = point.__Instance;
            var __ret = global::Fentato.Interface.BShape.__Internal.ArcTo((__Instance), rx, ry, angle, largeArc, counterClockWise, __arg5);
            return __ret;
        }

        /// <summary>
        /// Passes only the instance pointer; the int status from the native call is returned as-is.
        /// </summary>
        public int Close()
        {
            var __ret = global::Fentato.Interface.BShape.__Internal.Close((__Instance));
            return __ret;
        }

        /// <summary>
        /// Native Perform calls reach this method through _PerformDelegateHook, so a subclass
        /// override intercepts them.
        /// </summary>
        public override int Perform(uint code, global::System.IntPtr data)
        {
            return base.Perform(code, data);
        }

        /// <summary>
        /// Each conversion builds a new owning BShape through the archive constructor, so a
        /// BMessage converted twice gives two separate native shapes.
        /// </summary>
        public static implicit operator BShape(global::Fentato.App.BMessage archive)
        {
            return new global::Fentato.Interface.BShape(archive);
        }

        /// <summary>
        /// Wraps the pointer returned by the native call and records the mapping (saveInstance
        /// true), so later lookups of that pointer find this wrapper.
        /// </summary>
        public static new global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage archive)
        {
            var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
            var __ret = global::Fentato.Interface.BShape.__Internal.Instantiate(__arg0);
            var __result0 = global::Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
            return __result0;
        }

        /// <summary>
        /// Runs when native code destroys the object through the patched slot. It disposes the
        /// mapped wrapper, which restores the original table and then calls the native destructor.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (BShape) __GetInstance(__instance);
            __target.Dispose(disposing: true, callNativeDtor: true);
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        /// <summary>
        /// Wraps the incoming message pointer with skipVTables set and without recording it, then
        /// dispatches to the virtual Archive.
        /// </summary>
        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
        {
            var __target = (BShape) __GetInstance(__instance);
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, skipVTables: true);
            var __ret = __target.Archive(__result0, deep);
            return __ret;
        }

        private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint code, global::System.IntPtr data)
        {
            var __target = (BShape) __GetInstance(__instance);
            var __ret = __target.Perform(code, data);
            return __ret;
        }

        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        /// <summary>
        /// Same pattern as _ArchiveDelegateHook, dispatching to the AllUnarchived method of the
        /// mapped wrapper.
        /// </summary>
        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = (BShape) __GetInstance(__instance);
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, skipVTables: true);
            var __ret = __target.AllUnarchived(__result0);
            return __ret;
        }

        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        /// <summary>
        /// Same pattern, dispatching to AllArchived.
        /// </summary>
        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = (BShape) __GetInstance(__instance);
            var __result0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, skipVTables: true);
            var __ret = __target.AllArchived(__result0);
            return __ret;
        }

        /// <summary>
        /// When the tables are empty, the getter captures whatever vtable pointer the instance
        /// currently holds in its first word. Dispose restores this captured pointer.
        /// </summary>
        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                {
                    __vtables.Tables = new[]
                    {
                        *(IntPtr*)((__Instance).ToPointer())
                    };
                }
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// Replaces the tables only while they are transient, so an instance that already has
        /// loader tables keeps them; the new tables come from the shared loader.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (!__VTables.IsTransient)
                return;
            __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Keeps one pair of patched vtable clones per process and shares it among all BShape
        /// instances.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Read outside the lock and again inside it, so the clones are built only once even
            /// when threads race.
            /// </summary>
            private static volatile bool initialized;

            private static unsafe readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
            private static unsafe readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
            /// <summary>
            /// Holds one native-callable pointer per hook, in the order destructor, Archive,
            /// Perform, AllUnarchived, AllArchived.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[5];
            private static CppSharp.Runtime.VTables VTables;
            /// <summary>
            /// Holds the unmanaged memory of the cloned tables, passed to CloneTable, so that the
            /// memory stays allocated.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles =
                new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            /// <summary>
            /// Binds each hook to its static delegate field before taking a function pointer from
            /// it, so the fields keep the delegates alive for as long as the pointers are in use.
            /// </summary>
            static VTableLoader()
            {
                BShape._dtorDelegateInstance += BShape._dtorDelegateHook;
                BShape._ArchiveDelegateInstance += BShape._ArchiveDelegateHook;
                BShape._PerformDelegateInstance += BShape._PerformDelegateHook;
                BShape._AllUnarchivedDelegateInstance += BShape._AllUnarchivedDelegateHook;
                BShape._AllArchivedDelegateInstance += BShape._AllArchivedDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(BShape._dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(BShape._ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(BShape._PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(BShape._AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(BShape._AllArchivedDelegateInstance);
            }

            /// <summary>
            /// The first call clones the vtable of the instance it is given. Every later instance
            /// receives pointers to the same clones, whatever table it held.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            VTables.Tables = new[]
                            {
                                *(IntPtr*)((instance).ToPointer())
                            };
                            VTables.Methods = new Delegate[1][];
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 13, 2);
                            // The destructor-only clone redirects slot 1 to the destructor hook
                            // and leaves the other slots pointing at native code.
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];

                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 13, 2);
                            // The full clone redirects slots 1 through 5 to Thunks[0] through
                            // Thunks[4]; for example, slot 3 invokes _PerformDelegateHook.
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            VTables.Methods[0] = new Delegate[13];
                            initialized = true;
                        }
                    }
                }

                // Writes the chosen clone into the instance's first word, which is the vptr field
                // of __Internal.
                if (destructorOnly)
                    *(IntPtr*)((instance).ToPointer()) = (IntPtr) ManagedVTablesDtorOnly[0];
                else
                    *(IntPtr*)((instance).ToPointer()) = (IntPtr) ManagedVTables[0];

                // The returned tables keep, in Tables[0], the original native vtable of the first
                // instance seen, and this is the table Dispose writes back.
                return VTables;
            }
        }
    }
}
