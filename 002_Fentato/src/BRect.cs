/*
 * Wraps a native rectangle of four floats in a managed class that either owns or borrows its
 * unmanaged memory, and forwards every geometry operation to C entry points in two native
 * libraries. Public constructors allocate 16 bytes with AllocHGlobal, mark them owned, record the
 * address in a static weak map, then run a native constructor on the block. Dispose or the
 * finalizer removes the map entry and frees the block, but only when this wrapper owns it.
 * By-value results are filled by native code into a stack struct and then wrapped, while the Self
 * methods wrap the pointer native code returns, reusing a mapped wrapper when one exists. The
 * equality operators handle C# nulls before any native comparison runs.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Interface
    {
        /// <summary>
        /// Each instance refers to one native rectangle through __Instance, and
        /// __ownsNativeInstance decides whether Dispose frees it. Instances made by the public
        /// constructors, the implicit conversion, the struct-based __CreateInstance and the Copy
        /// methods own their memory. Instances made from a raw pointer only borrow it.
        /// </summary>
        public unsafe class BRect : IDisposable
        {
            /// <summary>
            /// True only for memory this wrapper allocated with AllocHGlobal. Dispose frees
            /// __Instance only when this is set, so a pointer borrowed from native code is not
            /// released here.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Address of the 16-byte native struct, passed as the instance argument to every
            /// native call. IntPtr.Zero means nothing is wrapped: either a null pointer was given
            /// to the protected constructor or Dispose has already run.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Static and concurrent, keyed by native address, so a pointer coming back from native
            /// code can be matched to a wrapper that already exists. Weak references keep the map
            /// from holding wrappers alive; an entry whose target was collected just fails
            /// TryGetTarget.
            /// </summary>
            internal static readonly ConcurrentDictionary<global::System.IntPtr, WeakReference<BRect>> NativeToManagedMap = new ConcurrentDictionary<global::System.IntPtr, WeakReference<BRect>>();

            /// <summary>
            /// Overwrites any earlier entry for the same address, so if two wrappers are recorded
            /// for one pointer the later one wins.
            /// </summary>
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BRect managed)
            {
                // A fresh WeakReference is built on every call, so re-recording replaces the entry
                // instead of retargeting the old reference.
                NativeToManagedMap[native] = new WeakReference<BRect>(managed);
            }

            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BRect managed)
            {
                // Assigned up front because an out parameter must be set even when the lookup
                // fails.
                managed = null;
                WeakReference<BRect> wr;
                // Succeeds only when the address is mapped and its wrapper is still alive. A stale
                // weak entry returns false and leaves managed null.
                return NativeToManagedMap.TryGetValue(native, out wr) && wr.TryGetTarget(out managed);
            }

            /// <summary>
            /// Wraps an existing native pointer without copying it, without recording it and
            /// without taking ownership, so the caller stays responsible for that memory. A zero
            /// pointer gives null rather than an empty wrapper.
            /// </summary>
            internal static BRect __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // The pointer is used as is; no native copy constructor runs, unlike the struct
                // overload further down.
                return new BRect(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Turns a pointer returned from native code into a wrapper. A live mapped wrapper is
            /// returned unchanged; otherwise a new borrowing wrapper is built and recorded only
            /// when saveInstance is true. Every call in this class passes false, so wrappers
            /// created on this path stay out of the map.
            /// </summary>
            internal static BRect __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                BRect managed;
                // If native code returns this rectangle's own address and this wrapper was
                // recorded at construction, the caller gets the same object back.
                if (__TryGetNativeToManagedMapping(native, out managed))
                    return managed;
                // This fallback wrapper borrows the pointer: __ownsNativeInstance stays false, so
                // disposing it frees nothing.
                var result = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }

            /// <summary>
            /// Builds an owning wrapper from a struct value, which the by-value results need. The
            /// private constructor copies the struct into heap memory while the caller's stack
            /// local is still valid.
            /// </summary>
            internal static BRect __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new BRect(native, skipVTables);
            }

            /// <summary>
            /// Allocates sizeof(__Internal), 16 bytes, and has the native copy constructor fill it
            /// from the address of the parameter. The returned block belongs to the caller.
            /// </summary>
            private static void* __CopyValue(__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(__Internal));
                // The source address points at this method's own by-value parameter, so it is only
                // valid for the duration of this call.
                __Internal.cctor(ret, new IntPtr(&native));
                return ret.ToPointer();
            }

            /// <summary>
            /// Chains to the pointer constructor first, so __Instance is already set when ownership
            /// is marked and the mapping recorded.
            /// </summary>
            private BRect(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                // Marked owning only after the chained constructor returns, because the pointer
                // constructor never takes ownership.
                __ownsNativeInstance = true;
                // Recording the address lets a later Self call that returns this same address
                // resolve to this wrapper.
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Base for borrowed wrappers: it stores the pointer and nothing else, leaving
            /// __ownsNativeInstance false and the map untouched.
            /// </summary>
            protected BRect(void* native, bool skipVTables = false)
            {
                // A null pointer leaves __Instance at IntPtr.Zero, which Dispose treats as nothing
                // to release.
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            /// <summary>
            /// Default rectangle: memory is allocated and mapped first, then the native default
            /// constructor initialises the four floats.
            /// </summary>
            public BRect()
            {
                // The public constructors share the same four steps: allocate 16 bytes, mark
                // ownership, record the mapping, then run the native constructor on the new block.
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance));
            }

            /// <summary>
            /// Copy constructor: native code copies other's rectangle into a new owned block, so
            /// the two wrappers refer to separate memory afterwards.
            /// </summary>
            public BRect(Fentato.Interface.BRect other)
            {
                // The null check comes before allocation, so a null argument throws without
                // leaving unmanaged memory behind.
                if (ReferenceEquals(other, null))
                    throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
                var __phother = other.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.cctor((__Instance), __phother);
            }

            /// <summary>
            /// The four edges go to the native constructor unchanged; the managed side does no
            /// ordering check, so a left greater than right is not rejected here.
            /// </summary>
            public BRect(float left, float top, float right, float bottom)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance), left, top, right, bottom);
            }

            /// <summary>
            /// Both points are checked for null before any memory is allocated. Only their native
            /// addresses are passed on, so each BPoint must still wrap live memory when this runs.
            /// </summary>
            public BRect(Fentato.Interface.BPoint leftTop, Fentato.Interface.BPoint rightBottom)
            {
                if (ReferenceEquals(leftTop, null))
                    throw new global::System.ArgumentNullException("leftTop", "Cannot be null because it is passed by value.");
                var __phleftTop = leftTop.__Instance;
                if (ReferenceEquals(rightBottom, null))
                    throw new global::System.ArgumentNullException("rightBottom", "Cannot be null because it is passed by value.");
                var __phrightBottom = rightBottom.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance), __phleftTop, __phrightBottom);
            }

            /// <summary>
            /// Calls ctor_1 because its managed signature, three IntPtr arguments, matches the
            /// two-point ctor and so cannot share that overload name.
            /// </summary>
            public BRect(Fentato.Interface.BPoint leftTop, Fentato.Interface.BSize size)
            {
                if (ReferenceEquals(leftTop, null))
                    throw new global::System.ArgumentNullException("leftTop", "Cannot be null because it is passed by value.");
                var __phleftTop = leftTop.__Instance;
                if (ReferenceEquals(size, null))
                    throw new global::System.ArgumentNullException("size", "Cannot be null because it is passed by value.");
                var __phsize = size.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor_1((__Instance), __phleftTop, __phsize);
            }

            /// <summary>
            /// Single-float constructor; it also backs the implicit conversion from float further
            /// down.
            /// </summary>
            public BRect(float side)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance), side);
            }

            /// <summary>
            /// Runs only when Dispose was not called, since Dispose suppresses finalisation. It
            /// releases owned memory through the same path with disposing false.
            /// </summary>
            ~BRect()
            {
                Dispose(false, __ownsNativeInstance);
            }

            /// <summary>
            /// Frees owned memory immediately and stops the finalizer from running later. A second
            /// call does nothing, because the first one leaves __Instance at zero.
            /// </summary>
            public void Dispose()
            {
                Dispose(true, __ownsNativeInstance);
                // Comes after the release, so if the release throws the finalizer is still
                // registered to run.
                GC.SuppressFinalize(this);
            }

            /// <summary>
            /// The zero check makes repeated calls a no-op. The map entry is removed before the
            /// memory is freed, so the address no longer resolves to this wrapper once it is
            /// released. Only owned memory is freed; a borrowed pointer is just forgotten.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == global::System.IntPtr.Zero)
                    return;
                WeakReference<BRect> removed;
                // Removal is by address, so it drops whatever entry currently holds this address.
                NativeToManagedMap.TryRemove(__Instance, out removed);
                // A borrowed pointer is left alone, since its memory belongs to whoever created
                // it.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Zeroing the field marks the wrapper as released, so later Dispose calls and the
                // finalizer stop at the check above.
                __Instance = global::System.IntPtr.Zero;
            }

            /// <summary>
            /// Lets a float stand where a BRect is expected. Each conversion allocates a new owned
            /// rectangle: passing 5f to a BRect parameter builds new BRect(5f), which holds
            /// unmanaged memory until it is disposed or finalised.
            /// </summary>
            public static implicit operator BRect(float side)
            {
                // Each use allocates; converted values are not cached.
                return new BRect(side);
            }

            /// <summary>
            /// Overwrites all four edges of the wrapped native rectangle in place; no memory is
            /// allocated.
            /// </summary>
            public void Set(float left, float top, float right, float bottom)
            {
                __Internal.Set((__Instance), left, top, right, bottom);
            }

            /// <summary>
            /// The printing is done entirely by the native library.
            /// </summary>
            public void PrintToStream()
            {
                __Internal.PrintToStream((__Instance));
            }

            public Fentato.Interface.BPoint LeftTop()
            {
                var __ret = new Fentato.Interface.BPoint.__Internal();
                // The result slot comes first and the instance second, matching the parameter
                // order of the native entry point.
                __Internal.LeftTop(new IntPtr(&__ret), __Instance);
                return Fentato.Interface.BPoint.__CreateInstance(__ret);
            }

            public Fentato.Interface.BPoint RightBottom()
            {
                var __ret = new Fentato.Interface.BPoint.__Internal();
                __Internal.RightBottom(new IntPtr(&__ret), __Instance);
                return Fentato.Interface.BPoint.__CreateInstance(__ret);
            }

            public Fentato.Interface.BPoint LeftBottom()
            {
                var __ret = new Fentato.Interface.BPoint.__Internal();
                __Internal.LeftBottom(new IntPtr(&__ret), __Instance);
                return Fentato.Interface.BPoint.__CreateInstance(__ret);
            }

            public Fentato.Interface.BPoint RightTop()
            {
                var __ret = new Fentato.Interface.BPoint.__Internal();
                __Internal.RightTop(new IntPtr(&__ret), __Instance);
                return Fentato.Interface.BPoint.__CreateInstance(__ret);
            }

            /// <summary>
            /// Passes only the point's native address; the native call updates this rectangle in
            /// place and returns nothing. The next three setters work the same way.
            /// </summary>
            public void SetLeftTop(Fentato.Interface.BPoint point)
            {
                if (ReferenceEquals(point, null))
                    throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
                var __phpoint = point.__Instance;
                __Internal.SetLeftTop((__Instance), __phpoint);
            }

            public void SetRightBottom(Fentato.Interface.BPoint point)
            {
                if (ReferenceEquals(point, null))
                    throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
                var __phpoint = point.__Instance;
                __Internal.SetRightBottom((__Instance), __phpoint);
            }

            public void SetLeftBottom(Fentato.Interface.BPoint point)
            {
                if (ReferenceEquals(point, null))
                    throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
                var __phpoint = point.__Instance;
                __Internal.SetLeftBottom((__Instance), __phpoint);
            }

            public void SetRightTop(Fentato.Interface.BPoint point)
            {
                if (ReferenceEquals(point, null))
                    throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
                var __phpoint = point.__Instance;
                __Internal.SetRightTop((__Instance), __phpoint);
            }

            /// <summary>
            /// Modifies this rectangle in place through the native library; nothing is returned and
            /// no managed memory is allocated.
            /// </summary>
            public void InsetBy(Fentato.Interface.BPoint inset)
            {
                if (ReferenceEquals(inset, null))
                    throw new global::System.ArgumentNullException("inset", "Cannot be null because it is passed by value.");
                var __phinset = inset.__Instance;
                __Internal.InsetBy((__Instance), __phinset);
            }

            /// <summary>
            /// The same in-place update with the two amounts given as floats, so no wrapper and no
            /// null check are involved.
            /// </summary>
            public void InsetBy(float dx, float dy)
            {
                __Internal.InsetBy((__Instance), dx, dy);
            }

            /// <summary>
            /// The null check runs before the native call, so a null delta never reaches native
            /// code.
            /// </summary>
            public void OffsetBy(Fentato.Interface.BPoint delta)
            {
                if (ReferenceEquals(delta, null))
                    throw new global::System.ArgumentNullException("delta", "Cannot be null because it is passed by value.");
                var __phdelta = delta.__Instance;
                __Internal.OffsetBy((__Instance), __phdelta);
            }

            public void OffsetBy(float dx, float dy)
            {
                __Internal.OffsetBy((__Instance), dx, dy);
            }

            /// <summary>
            /// In-place update from a point that returns nothing, unlike the OffsetToSelf and
            /// OffsetToCopy variants further down.
            /// </summary>
            public void OffsetTo(Fentato.Interface.BPoint offset)
            {
                if (ReferenceEquals(offset, null))
                    throw new global::System.ArgumentNullException("offset", "Cannot be null because it is passed by value.");
                var __phoffset = offset.__Instance;
                __Internal.OffsetTo((__Instance), __phoffset);
            }

            public void OffsetTo(float x, float y)
            {
                __Internal.OffsetTo((__Instance), x, y);
            }

            /// <summary>
            /// Self variants: native code updates this rectangle and returns a pointer, which
            /// __GetOrCreateInstance resolves to a live mapped wrapper if there is one, or else
            /// wraps without taking ownership. A wrapper from the second path must not outlive the
            /// memory it points at, and disposing it frees nothing.
            /// </summary>
            public Fentato.Interface.BRect InsetBySelf(Fentato.Interface.BPoint inset)
            {
                if (ReferenceEquals(inset, null))
                    throw new global::System.ArgumentNullException("inset", "Cannot be null because it is passed by value.");
                var __phinset = inset.__Instance;
                // Passing false keeps any newly created wrapper out of the map.
                return __GetOrCreateInstance(__Internal.InsetBySelf((__Instance), __phinset), false);
            }

            public Fentato.Interface.BRect InsetBySelf(float dx, float dy)
            {
                return __GetOrCreateInstance(__Internal.InsetBySelf((__Instance), dx, dy), false);
            }

            public Fentato.Interface.BRect InsetByCopy(Fentato.Interface.BPoint inset)
            {
                if (ReferenceEquals(inset, null))
                    throw new global::System.ArgumentNullException("inset", "Cannot be null because it is passed by value.");
                var __phinset = inset.__Instance;
                // A stack local that is only valid until this method returns, which is why it is
                // copied to the heap before being wrapped.
                var ___ret = new Fentato.Interface.BRect.__Internal();
                __Internal.InsetByCopy(new IntPtr(&___ret), (__Instance), __phinset);
                // The result is owned and mapped, and its memory is separate from this rectangle's
                // memory.
                return Fentato.Interface.BRect.__CreateInstance(___ret);
            }

            public Fentato.Interface.BRect InsetByCopy(float dx, float dy)
            {
                var ___ret = new Fentato.Interface.BRect.__Internal();
                __Internal.InsetByCopy(new IntPtr(&___ret), (__Instance), dx, dy);
                return Fentato.Interface.BRect.__CreateInstance(___ret);
            }

            /// <summary>
            /// Same Self pattern as InsetBySelf: in-place native update, then the returned address
            /// is mapped back to a wrapper.
            /// </summary>
            public Fentato.Interface.BRect OffsetBySelf(Fentato.Interface.BPoint offset)
            {
                if (ReferenceEquals(offset, null))
                    throw new global::System.ArgumentNullException("offset", "Cannot be null because it is passed by value.");
                var __phoffset = offset.__Instance;
                return __GetOrCreateInstance(__Internal.OffsetBySelf((__Instance), __phoffset), false);
            }

            public Fentato.Interface.BRect OffsetBySelf(float dx, float dy)
            {
                return __GetOrCreateInstance(__Internal.OffsetBySelf((__Instance), dx, dy), false);
            }

            /// <summary>
            /// Same Copy pattern as InsetByCopy, with the result placed in its own owned block.
            /// </summary>
            public Fentato.Interface.BRect OffsetByCopy(Fentato.Interface.BPoint offset)
            {
                if (ReferenceEquals(offset, null))
                    throw new global::System.ArgumentNullException("offset", "Cannot be null because it is passed by value.");
                var __phoffset = offset.__Instance;
                var ___ret = new Fentato.Interface.BRect.__Internal();
                __Internal.OffsetByCopy(new IntPtr(&___ret), (__Instance), __phoffset);
                return Fentato.Interface.BRect.__CreateInstance(___ret);
            }

            public Fentato.Interface.BRect OffsetByCopy(float dx, float dy)
            {
                var ___ret = new Fentato.Interface.BRect.__Internal();
                __Internal.OffsetByCopy(new IntPtr(&___ret), (__Instance), dx, dy);
                return Fentato.Interface.BRect.__CreateInstance(___ret);
            }

            /// <summary>
            /// Self pattern again. If the returned address is this rectangle's own address and this
            /// wrapper was recorded, the caller gets this very object back.
            /// </summary>
            public Fentato.Interface.BRect OffsetToSelf(Fentato.Interface.BPoint offset)
            {
                if (ReferenceEquals(offset, null))
                    throw new global::System.ArgumentNullException("offset", "Cannot be null because it is passed by value.");
                var __phoffset = offset.__Instance;
                return __GetOrCreateInstance(__Internal.OffsetToSelf((__Instance), __phoffset), false);
            }

            public Fentato.Interface.BRect OffsetToSelf(float x, float y)
            {
                return __GetOrCreateInstance(__Internal.OffsetToSelf((__Instance), x, y), false);
            }

            /// <summary>
            /// Copy pattern; the BPoint overload and the float overload differ only in how the
            /// target is passed to native code.
            /// </summary>
            public Fentato.Interface.BRect OffsetToCopy(Fentato.Interface.BPoint offset)
            {
                if (ReferenceEquals(offset, null))
                    throw new global::System.ArgumentNullException("offset", "Cannot be null because it is passed by value.");
                var __phoffset = offset.__Instance;
                var ___ret = new Fentato.Interface.BRect.__Internal();
                __Internal.OffsetToCopy(new IntPtr(&___ret), (__Instance), __phoffset);
                return Fentato.Interface.BRect.__CreateInstance(___ret);
            }

            public Fentato.Interface.BRect OffsetToCopy(float x, float y)
            {
                var ___ret = new Fentato.Interface.BRect.__Internal();
                __Internal.OffsetToCopy(new IntPtr(&___ret), (__Instance), x, y);
                return Fentato.Interface.BRect.__CreateInstance(___ret);
            }

            /// <summary>
            /// Nulls are handled on the managed side first: two nulls compare equal and a single
            /// null compares unequal. For example, r == null with a non-null r gives isNull1 false
            /// and isNull2 true, so the method returns false without touching native memory. Only
            /// when both operands exist do their addresses go to the native comparison.
            /// </summary>
            public static bool operator ==(Fentato.Interface.BRect __op, Fentato.Interface.BRect other)
            {
                var __isNull1 = ReferenceEquals(__op, null);
                var __isNull2 = ReferenceEquals(other, null);
                if (__isNull1 || __isNull2)
                    return __isNull1 && __isNull2;
                var __phother = other.__Instance;
                // The left operand's address is passed as the native instance and the right
                // operand's address as the argument.
                var __ret = __Internal.OperatorEqualEqual(__op.__Instance, __phother);
                return __ret;
            }

            /// <summary>
            /// Mirror of ==: one null gives true and two nulls give false. Otherwise the native !=
            /// entry decides the result, rather than a negation of the native ==.
            /// </summary>
            public static bool operator !=(Fentato.Interface.BRect __op, Fentato.Interface.BRect other)
            {
                var __isNull1 = ReferenceEquals(__op, null);
                var __isNull2 = ReferenceEquals(other, null);
                if (__isNull1 || __isNull2)
                    return !(__isNull1 && __isNull2);
                var __phother = other.__Instance;
                var __ret = __Internal.OperatorExclaimEqual(__op.__Instance, __phother);
                return __ret;
            }

            /// <summary>
            /// A null on either side throws ArgumentNullException, and the left operand is checked
            /// first. The native result is written into a stack struct and copied into a new owned
            /// rectangle that is returned to the caller.
            /// </summary>
            public static Fentato.Interface.BRect operator &(Fentato.Interface.BRect __op, Fentato.Interface.BRect other)
            {
                if (ReferenceEquals(__op, null))
                    throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
                var __phthis = __op.__Instance;
                if (ReferenceEquals(other, null))
                    throw new global::System.ArgumentNullException("other", "Cannot be null because it is passed by value.");
                var __phother = other.__Instance;
                var ___ret = new Fentato.Interface.BRect.__Internal();
                __Internal.OperatorAmp(new IntPtr(&___ret), __phthis, __phother);
                return Fentato.Interface.BRect.__CreateInstance(___ret);
            }

            /// <summary>
            /// Same shape as operator &amp;, but it calls the native OperatorPipe entry.
            /// </summary>
            public static Fentato.Interface.BRect operator |(Fentato.Interface.BRect __op, Fentato.Interface.BRect other)
            {
                if (ReferenceEquals(__op, null))
                    throw new global::System.ArgumentNullException("__op", "Cannot be null because it is a C++ reference (&).");
                var __phthis = __op.__Instance;
                if (ReferenceEquals(other, null))
                    throw new global::System.ArgumentNullException("other", "Cannot be null because it is passed by value.");
                var __phother = other.__Instance;
                var ___ret = new Fentato.Interface.BRect.__Internal();
                __Internal.OperatorPipe(new IntPtr(&___ret), __phthis, __phother);
                return Fentato.Interface.BRect.__CreateInstance(___ret);
            }

            /// <summary>
            /// The answer comes entirely from the native library; the managed side adds no checks
            /// of its own.
            /// </summary>
            public bool IsValid()
            {
                var __ret = __Internal.IsValid((__Instance));
                return __ret;
            }

            /// <summary>
            /// Returned as the native float, with no rounding on the managed side.
            /// </summary>
            public float Width()
            {
                var __ret = __Internal.Width((__Instance));
                return __ret;
            }

            /// <summary>
            /// Integer counterpart of Width, computed by native code and returned as an int.
            /// </summary>
            public int IntegerWidth()
            {
                var __ret = __Internal.IntegerWidth((__Instance));
                return __ret;
            }

            public float Height()
            {
                var __ret = __Internal.Height((__Instance));
                return __ret;
            }

            public int IntegerHeight()
            {
                var __ret = __Internal.IntegerHeight((__Instance));
                return __ret;
            }

            /// <summary>
            /// Same out-pointer pattern as the corner getters, producing a BSize wrapper from the
            /// filled struct.
            /// </summary>
            public Fentato.Interface.BSize Size()
            {
                var __ret = new Fentato.Interface.BSize.__Internal();
                __Internal.Size(new IntPtr(&__ret), __Instance);
                return Fentato.Interface.BSize.__CreateInstance(__ret);
            }

            /// <summary>
            /// A null rectangle is rejected with ArgumentNullException before the native call is
            /// made.
            /// </summary>
            public bool Intersects(Fentato.Interface.BRect rect)
            {
                if (ReferenceEquals(rect, null))
                    throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
                var __phrect = rect.__Instance;
                var __ret = __Internal.Intersects((__Instance), __phrect);
                return __ret;
            }

            /// <summary>
            /// Point form of Contains. The rectangle form below calls Contains_1 because both
            /// native functions take two IntPtr arguments and need distinct managed names.
            /// </summary>
            public bool Contains(Fentato.Interface.BPoint point)
            {
                if (ReferenceEquals(point, null))
                    throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
                var __phpoint = point.__Instance;
                var __ret = __Internal.Contains((__Instance), __phpoint);
                return __ret;
            }

            public bool Contains(Fentato.Interface.BRect rect)
            {
                if (ReferenceEquals(rect, null))
                    throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
                var __phrect = rect.__Instance;
                var __ret = __Internal.Contains_1((__Instance), __phrect);
                return __ret;
            }

            /// <summary>
            /// Managed mirror of the native layout: four 4-byte floats in declaration order, 4 × 4
            /// = 16 bytes, which matches the explicit Size and is what sizeof(__Internal) gives to
            /// every AllocHGlobal call. Adding, removing or reordering fields would change the
            /// memory every native call reads and writes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 16)]
            internal struct __Internal
            {
                /// <summary>
                /// Fields are declared left, top, right, bottom, the same order in which the
                /// four-float constructor and Set take their arguments.
                /// </summary>
                internal float left;

                internal float top;

                internal float right;

                internal float bottom;

                /// <summary>
                /// Entry points are resolved by their mangled native names from two libraries,
                /// FentatoGlue and be. Each name must stay paired with its own library.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRectC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);

                /// <summary>
                /// Copy constructor entry used both by the public copy constructor and by
                /// __CopyValue; the first argument is the destination block and the second is the
                /// source.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRectC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr other);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRectC2Effff")]
                internal static extern void ctor(global::System.IntPtr __instance, float left, float top, float right, float bottom);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRectC2E6BPointS0_")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr leftTop, global::System.IntPtr rightBottom);

                /// <summary>
                /// Named ctor_1 because its managed signature is the same as the two-point ctor
                /// above.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRectC2E6BPoint5BSize")]
                internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr leftTop, global::System.IntPtr size);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRectC2Ef")]
                internal static extern void ctor(global::System.IntPtr __instance, float side);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect3SetEffff")]
                internal static extern void Set(global::System.IntPtr __instance, float left, float top, float right, float bottom);

                /// <summary>
                /// Resolved from be rather than FentatoGlue, as are the in-place setters, the Inset
                /// and Offset entries, the operators, Intersects and Contains.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect13PrintToStreamEv")]
                internal static extern void PrintToStream(global::System.IntPtr __instance);

                /// <summary>
                /// Functions that return a struct by value take a result pointer as the first
                /// argument, ahead of the instance pointer. The managed wrappers pass the address
                /// of a stack struct in that slot.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect7LeftTopEv")]
                internal static extern void LeftTop(global::System.IntPtr @return, global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect11RightBottomEv")]
                internal static extern void RightBottom(global::System.IntPtr @return, global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect10LeftBottomEv")]
                internal static extern void LeftBottom(global::System.IntPtr @return, global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect8RightTopEv")]
                internal static extern void RightTop(global::System.IntPtr @return, global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect10SetLeftTopE6BPoint")]
                internal static extern void SetLeftTop(global::System.IntPtr __instance, global::System.IntPtr point);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect14SetRightBottomE6BPoint")]
                internal static extern void SetRightBottom(global::System.IntPtr __instance, global::System.IntPtr point);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect13SetLeftBottomE6BPoint")]
                internal static extern void SetLeftBottom(global::System.IntPtr __instance, global::System.IntPtr point);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect11SetRightTopE6BPoint")]
                internal static extern void SetRightTop(global::System.IntPtr __instance, global::System.IntPtr point);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect7InsetByE6BPoint")]
                internal static extern void InsetBy(global::System.IntPtr __instance, global::System.IntPtr inset);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect7InsetByEff")]
                internal static extern void InsetBy(global::System.IntPtr __instance, float dx, float dy);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect8OffsetByE6BPoint")]
                internal static extern void OffsetBy(global::System.IntPtr __instance, global::System.IntPtr delta);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect8OffsetByEff")]
                internal static extern void OffsetBy(global::System.IntPtr __instance, float dx, float dy);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect8OffsetToE6BPoint")]
                internal static extern void OffsetTo(global::System.IntPtr __instance, global::System.IntPtr offset);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect8OffsetToEff")]
                internal static extern void OffsetTo(global::System.IntPtr __instance, float x, float y);

                /// <summary>
                /// Returns an IntPtr instead of filling a result slot; the managed wrapper maps
                /// that address back to an object.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect11InsetBySelfE6BPoint")]
                internal static extern global::System.IntPtr InsetBySelf(global::System.IntPtr __instance, global::System.IntPtr inset);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect11InsetBySelfEff")]
                internal static extern global::System.IntPtr InsetBySelf(global::System.IntPtr __instance, float dx, float dy);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect11InsetByCopyE6BPoint")]
                internal static extern void InsetByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr inset);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect11InsetByCopyEff")]
                internal static extern void InsetByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, float dx, float dy);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect12OffsetBySelfE6BPoint")]
                internal static extern global::System.IntPtr OffsetBySelf(global::System.IntPtr __instance, global::System.IntPtr offset);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect12OffsetBySelfEff")]
                internal static extern global::System.IntPtr OffsetBySelf(global::System.IntPtr __instance, float dx, float dy);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect12OffsetByCopyE6BPoint")]
                internal static extern void OffsetByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr offset);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect12OffsetByCopyEff")]
                internal static extern void OffsetByCopy(global::System.IntPtr @return, global::System.IntPtr __instance, float dx, float dy);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect12OffsetToSelfE6BPoint")]
                internal static extern global::System.IntPtr OffsetToSelf(global::System.IntPtr __instance, global::System.IntPtr offset);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BRect12OffsetToSelfEff")]
                internal static extern global::System.IntPtr OffsetToSelf(global::System.IntPtr __instance, float x, float y);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect12OffsetToCopyE6BPoint")]
                internal static extern void OffsetToCopy(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr offset);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect12OffsetToCopyEff")]
                internal static extern void OffsetToCopy(global::System.IntPtr @return, global::System.IntPtr __instance, float x, float y);

                /// <summary>
                /// MarshalAs I1 reads the native return as a one-byte bool; default bool
                /// marshalling would read a four-byte value instead.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRecteqES_")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr other);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRectneES_")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr other);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRectanES_")]
                internal static extern void OperatorAmp(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr other);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRectorES_")]
                internal static extern void OperatorPipe(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr other);

                /// <summary>
                /// IsValid is the only bool entry taken from FentatoGlue; the same one-byte return
                /// marshalling applies to it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect7IsValidEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsValid(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect5WidthEv")]
                internal static extern float Width(global::System.IntPtr __instance);

                /// <summary>
                /// Declared as int on the managed side, so the value is read as a 32-bit integer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect12IntegerWidthEv")]
                internal static extern int IntegerWidth(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect6HeightEv")]
                internal static extern float Height(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect13IntegerHeightEv")]
                internal static extern int IntegerHeight(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect4SizeEv")]
                internal static extern void Size(global::System.IntPtr @return, global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect10IntersectsES_")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool Intersects(global::System.IntPtr __instance, global::System.IntPtr rect);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect8ContainsE6BPoint")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool Contains(global::System.IntPtr __instance, global::System.IntPtr point);

                /// <summary>
                /// Rectangle form of Contains, given a separate name because it has the same
                /// two-IntPtr signature as the point form.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BRect8ContainsES_")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool Contains_1(global::System.IntPtr __instance, global::System.IntPtr rect);
            }
        }
    }
}
