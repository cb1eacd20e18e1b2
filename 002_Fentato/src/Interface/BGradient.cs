/*
 * Wraps a native gradient object that lives in unmanaged memory, and exposes its color-stop
 * operations to managed code through P/Invoke on the raw pointer held by each wrapper. The public
 * constructors allocate an 88-byte block, record the pointer in the map shared with other
 * BArchivable wrappers, and run the native constructor. Last, they install a managed copy of the
 * virtual table whose slots send native virtual calls back into managed overrides through static
 * delegates. Those callbacks find their managed object again only through that map, and Dispose
 * reverses the steps: it removes the entry, restores the native table, destroys and frees.
 * ColorStop follows the same pattern with its own weak map, and FData mirrors the per-shape
 * geometry as one 20-byte union.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface
{
    /// <summary>
    /// A managed handle over a native gradient; __Instance and __ownsNativeInstance are inherited,
    /// and every public method forwards __Instance to a native entry point. Instances built by the
    /// public constructors, or copied from a value, own and free their block; wrappers made from an
    /// existing pointer only borrow it.
    /// </summary>
    public unsafe class BGradient : global::Fentato.Support.BArchivable, global::System.IDisposable
    {
        /// <summary>
        /// Mirrors the native object's memory byte for byte. Size 88 must equal the block the
        /// constructors and __CopyValue allocate, because native code writes the whole object
        /// there; field order follows the native layout, so reordering fields would shift every
        /// offset after them.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 88)]
        public struct __Internal
        {
            /// <summary>
            /// First word of the object, holding the pointer to its virtual table. SetupVTables
            /// overwrites it with a managed copy, and Dispose writes the saved native one back
            /// before destruction.
            /// </summary>
            internal global::System.IntPtr vptr_BArchivable;

            internal int fArchivingToken;

            internal uint _reserved;

            /// <summary>
            /// The five geometry layouts of FData.__Internal, overlaid in one 20-byte slot.
            /// </summary>
            internal global::Fentato.Interface.BGradient.FData.__Internal fData;

            /// <summary>
            /// Native list embedded by value; its size comes from BList.__Internal and determines
            /// where fType lands.
            /// </summary>
            internal global::Fentato.Support.BList.__Internal fColorStops;

            /// <summary>
            /// Declared with the Type enum, whose uint base gives the field a 4-byte width.
            /// </summary>
            internal global::Fentato.Interface.BGradient.Type fType;

            /// <summary>
            /// Works on memory the caller has already reserved: the default constructor allocates
            /// the 88 bytes first, then passes them here.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BGradientC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// Copy-constructs into __instance from other; used by the copying public constructor
            /// and by __CopyValue, which passes the address of a stack copy of __Internal.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BGradientC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr other);

            /// <summary>
            /// Builds the gradient from an archive message; a null archive arrives as IntPtr.Zero.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BGradientC2EP8BMessage")]
            internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr archive);

            /// <summary>
            /// The native bool comes back as one byte, hence I1; the default marshalling of bool as
            /// a four-byte BOOL would read bytes the native side never set.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BGradienteqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BGradientneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr other);

            /// <summary>
            /// Takes both gradients by address; backs the public ColorStopsAreEqual.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BGradient18ColorStopsAreEqualERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool ColorStopsAreEqual(global::System.IntPtr __instance, global::System.IntPtr other);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BGradient13SetColorStopsERKS_")]
            internal static extern void SetColorStops(global::System.IntPtr __instance, global::System.IntPtr other);

            /// <summary>
            /// The color goes by pointer to its native bytes, the offset by value.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BGradient8AddColorERK9rgb_colorf")]
            internal static extern int AddColor(global::System.IntPtr __instance, global::System.IntPtr color, float offset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BGradient12AddColorStopERKNS_9ColorStopEi")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool AddColorStop(global::System.IntPtr __instance, global::System.IntPtr colorStop, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BGradient11RemoveColorEi")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool RemoveColor(global::System.IntPtr __instance, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BGradient12SetColorStopEiRKNS_9ColorStopE")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool SetColorStop(global::System.IntPtr __instance, int index, global::System.IntPtr colorStop);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BGradient8SetColorEiRK9rgb_color")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool SetColor(global::System.IntPtr __instance, int index, global::System.IntPtr color);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BGradient9SetOffsetEif")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool SetOffset(global::System.IntPtr __instance, int index, float offset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BGradient15CountColorStopsEv")]
            internal static extern int CountColorStops(global::System.IntPtr __instance);

            /// <summary>
            /// Returns a raw pointer, which ColorStopAt wraps in a ColorStop that does not own it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BGradient11ColorStopAtEi")]
            internal static extern global::System.IntPtr ColorStopAt(global::System.IntPtr __instance, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BGradient15ColorStopAtFastEi")]
            internal static extern global::System.IntPtr ColorStopAtFast(global::System.IntPtr __instance, int index);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BGradient10ColorStopsEv")]
            internal static extern global::System.IntPtr ColorStops(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BGradient22SortColorStopsByOffsetEv")]
            internal static extern void SortColorStopsByOffset(global::System.IntPtr __instance);

            /// <summary>
            /// Unlike the other imports, resolved from FentatoGlue rather than be.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BGradient7GetTypeEv")]
            internal static extern global::Fentato.Interface.BGradient.Type GetType(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BGradient9MakeEmptyEv")]
            internal static extern void MakeEmpty(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BGradient7FlattenEP7BDataIO")]
            internal static extern int Flatten(global::System.IntPtr __instance, global::System.IntPtr stream);

            /// <summary>
            /// output is the address of a pointer variable that the native side fills; see the
            /// static Unflatten below.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BGradient9UnflattenERPS_P7BDataIO")]
            internal static extern int Unflatten(global::System.IntPtr output, global::System.IntPtr stream);
        }

        /// <summary>
        /// Container for the per-shape geometry layouts; the nested classes carry no state of their
        /// own and only host their __Internal structs.
        /// </summary>
        public struct FData
        {
            public class Linear
            {
                public Linear()
                {
                }

                [StructLayout(LayoutKind.Sequential, Size = 16)]
                internal struct __Internal
                {
                    /// <summary>
                    /// Two points as four 4-byte floats, 16 bytes in all.
                    /// </summary>
                    public float x1;

                    public float y1;

                    public float x2;

                    public float y2;
                }
            }
            public class Radial
            {
                public Radial()
                {
                }

                [StructLayout(LayoutKind.Sequential, Size = 12)]
                internal struct __Internal
                {
                    /// <summary>
                    /// Centre and radius, three floats, 12 bytes.
                    /// </summary>
                    public float cx;

                    public float cy;

                    public float radius;
                }
            }
            public class RadialFocus
            {
                public RadialFocus()
                {
                }

                [StructLayout(LayoutKind.Sequential, Size = 20)]
                internal struct __Internal
                {
                    /// <summary>
                    /// Centre, focus and radius, five floats, 20 bytes: the largest layout, which
                    /// fixes the union's size.
                    /// </summary>
                    public float cx;

                    public float cy;

                    public float fx;

                    public float fy;

                    public float radius;
                }
            }
            public class Diamond
            {
                public Diamond()
                {
                }

                [StructLayout(LayoutKind.Sequential, Size = 8)]
                internal struct __Internal
                {
                    /// <summary>
                    /// Centre only, two floats, 8 bytes.
                    /// </summary>
                    public float cx;

                    public float cy;
                }
            }
            public class Conic
            {
                public Conic()
                {
                }

                [StructLayout(LayoutKind.Sequential, Size = 12)]
                internal struct __Internal
                {
                    /// <summary>
                    /// Centre and angle, three floats, 12 bytes.
                    /// </summary>
                    public float cx;

                    public float cy;

                    public float angle;
                }
            }

            /// <summary>
            /// Explicit layout puts every member at offset 0, so the struct is a union and writing
            /// through one view changes what the others read. Size 20 is RadialFocus's five 4-byte
            /// floats; Linear's 16, Radial's and Conic's 12 and Diamond's 8 bytes fit inside it.
            /// </summary>
            [StructLayout(LayoutKind.Explicit, Size = 20)]
            internal struct __Internal
            {
                [FieldOffset(0)]
                public global::Fentato.Interface.BGradient.FData.Linear.__Internal linear;

                [FieldOffset(0)]
                public global::Fentato.Interface.BGradient.FData.Radial.__Internal radial;

                [FieldOffset(0)]
                public global::Fentato.Interface.BGradient.FData.RadialFocus.__Internal radial_focus;

                [FieldOffset(0)]
                public global::Fentato.Interface.BGradient.FData.Diamond.__Internal diamond;

                [FieldOffset(0)]
                public global::Fentato.Interface.BGradient.FData.Conic.__Internal conic;
            }
        }

        /// <summary>
        /// Backed by uint to match the 4-byte native field fType; the values 0 to 5 cross the
        /// boundary as raw numbers, so they must stay as listed.
        /// </summary>
        public enum Type : uint
        {
            TYPE_LINEAR = 0,
            TYPE_RADIAL = 1,
            TYPE_RADIAL_FOCUS = 2,
            TYPE_DIAMOND = 3,
            TYPE_CONIC = 4,
            TYPE_NONE = 5
        }

        /// <summary>
        /// Wraps one native 8-byte color stop. Stops this wrapper allocates are owned and freed on
        /// Dispose; stops obtained from a gradient through __GetOrCreateInstance are borrowed and
        /// never freed here.
        /// </summary>
        public unsafe class ColorStop : global::System.IDisposable
        {
            /// <summary>
            /// 8 bytes: the color first, then the 4-byte float offset.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            internal struct __Internal
            {
                public global::Fentato.Interface.RgbColor.__Internal color;

                public float offset;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BGradient9ColorStopC2E9rgb_colorf")]
                internal static extern void ctor(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal c, float o);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BGradient9ColorStopC2Ehhhhf")]
                internal static extern void ctor(global::System.IntPtr __instance, byte r, byte g, byte b, byte a, float o);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BGradient9ColorStopC2ERKS0_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr other);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BGradient9ColorStopC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BGradient9ColorStopneERKS0_")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr other);
            }

            /// <summary>
            /// Address of the native stop; it is IntPtr.Zero once disposed, which turns a second
            /// Dispose into a no-op.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Map from native address to wrapper, holding weak references so an entry never keeps
            /// its wrapper alive; Dispose and the finalizer remove the entry.
            /// </summary>
            internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary
                <global::System.IntPtr, global::System.WeakReference<global::Fentato.Interface.BGradient.ColorStop>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary
                <global::System.IntPtr, global::System.WeakReference<global::Fentato.Interface.BGradient.ColorStop>>();

            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, global::Fentato.Interface.BGradient.ColorStop @managed)
            {
                // Indexer assignment replaces any earlier entry for the same address, so the most
                // recently recorded wrapper wins.
                NativeToManagedMap[native] = new global::System.WeakReference<global::Fentato.Interface.BGradient.ColorStop>(@managed);
            }

            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out global::Fentato.Interface.BGradient.ColorStop @managed)
            {
                @managed = null;
                global::System.WeakReference<global::Fentato.Interface.BGradient.ColorStop> value;
                // Fails both when there is no entry and when the wrapper has already been
                // collected but its entry is still present; @managed stays null in either case.
                return NativeToManagedMap.TryGetValue(native, out value) && value.TryGetTarget(out @managed);
            }

            /// <summary>
            /// Decides whether Dispose frees __Instance; false by default and set only by the
            /// constructors that allocate.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Wraps an existing pointer without copying or recording it, so the result does not
            /// own the memory; a zero pointer yields null.
            /// </summary>
            internal static global::Fentato.Interface.BGradient.ColorStop __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new global::Fentato.Interface.BGradient.ColorStop(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Returns a live recorded wrapper for the address when there is one; otherwise it
            /// creates a borrowing wrapper and records it only if saveInstance is set. ColorStopAt
            /// and the similar getters use the default false, so each call yields a fresh wrapper
            /// unless the address was recorded elsewhere.
            /// </summary>
            internal static global::Fentato.Interface.BGradient.ColorStop __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                global::Fentato.Interface.BGradient.ColorStop __result0;
                if (__TryGetNativeToManagedMapping(native, out __result0))
                    return __result0;
                var __instance = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, __instance);
                return __instance;
            }

            /// <summary>
            /// Wraps a copy of a value-type stop; the private constructor below copies it into new
            /// unmanaged memory that it then owns.
            /// </summary>
            internal static global::Fentato.Interface.BGradient.ColorStop __CreateInstance(global::Fentato.Interface.BGradient.ColorStop.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.BGradient.ColorStop(native, skipVTables);
            }

            /// <summary>
            /// Allocates sizeof(__Internal), 8 bytes, and runs the native copy constructor from the
            /// address of the parameter, which is a stack copy; the caller owns the returned block.
            /// </summary>
            private static void* __CopyValue(global::Fentato.Interface.BGradient.ColorStop.__Internal native)
            {
                var ret = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BGradient.ColorStop.__Internal));
                global::Fentato.Interface.BGradient.ColorStop.__Internal.cctor(ret, new global::System.IntPtr(&native));
                return ret.ToPointer();
            }

            /// <summary>
            /// Chains to the pointer constructor with the fresh copy, then marks it owned and
            /// records it, because that constructor does neither.
            /// </summary>
            private ColorStop(global::Fentato.Interface.BGradient.ColorStop.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Borrowing constructor that only stores the pointer; a null pointer leaves __Instance
            /// at zero.
            /// </summary>
            protected ColorStop(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            /// <summary>
            /// c is copied by value: its native bytes are read through c.__Instance and passed to
            /// the native constructor as a struct.
            /// </summary>
            public ColorStop(global::Fentato.Interface.RgbColor c, float o)
            {
                if (ReferenceEquals(c, null))
                    throw new global::System.ArgumentNullException("c", "Cannot be null because it is passed by value.");
                var __arg0 = c.__Instance;
                __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BGradient.ColorStop.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor(__Instance, *(global::Fentato.Interface.RgbColor.__Internal*) __arg0, o);
            }

            /// <summary>
            /// Builds the color from the four channel bytes r, g, b and a, plus the offset.
            /// </summary>
            public ColorStop(byte r, byte g, byte b, byte a, float o)
            {
                __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BGradient.ColorStop.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor(__Instance, r, g, b, a, o);
            }

            /// <summary>
            /// Allocates a new owned block and copy-constructs it from other's native stop.
            /// </summary>
            public ColorStop(global::Fentato.Interface.BGradient.ColorStop other)
            {
                if (ReferenceEquals(other, null))
                    throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
                var __arg0 = other.__Instance;
                __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BGradient.ColorStop.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.cctor(__Instance, __arg0);
            }

            public ColorStop()
            {
                __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BGradient.ColorStop.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor(__Instance);
            }

            /// <summary>
            /// Finalizer path: frees the owned block when Dispose was never called.
            /// </summary>
            ~ColorStop()
            {
                Dispose(false, __ownsNativeInstance);
            }

            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
                // Stops the finalizer from running Dispose a second time; it would return early
                // anyway, because __Instance is now zero.
                global::System.GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Removes the map entry first so a later lookup of this address cannot return a
            /// disposed wrapper, frees the block only when owned, and then zeroes __Instance.
            /// </summary>
            internal protected virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == global::System.IntPtr.Zero)
                    return;
                global::System.WeakReference<global::Fentato.Interface.BGradient.ColorStop> __dummy;
                NativeToManagedMap.TryRemove(__Instance, out __dummy);
                if (__ownsNativeInstance)
                    global::System.Runtime.InteropServices.Marshal.FreeHGlobal(__Instance);
                __Instance = global::System.IntPtr.Zero;
            }

            public static bool operator==(global::Fentato.Interface.BGradient.ColorStop __op, global::Fentato.Interface.BGradient.ColorStop other)
            {
                // Defined as the negation of !=, so equality uses the native inequality operator
                // and the same null rules.
                return !(__op != other);
            }

            public override bool Equals(object obj)
            {
                // An obj that is not a ColorStop becomes null, and because this is non-null the
                // result is false.
                return this == (obj as global::Fentato.Interface.BGradient.ColorStop);
            }

            /// <summary>
            /// Two nulls compare equal (false) and one null compares unequal (true); only when both
            /// are present does the native operator decide, not the managed references.
            /// </summary>
            public static bool operator!=(global::Fentato.Interface.BGradient.ColorStop __op, global::Fentato.Interface.BGradient.ColorStop other)
            {
                var __opIsNull = __op is null;
                var __otherIsNull = other is null;
                if (__opIsNull || __otherIsNull)
                    return !(__opIsNull && __otherIsNull);

                var __arg0 = __op.__Instance;
                var __arg1 = other.__Instance;
                var __ret = __Internal.OperatorExclaimEqual(__arg0, __arg1);
                return __ret;
            }
        }

        /// <summary>
        /// Builds, once per process, two managed copies of the native virtual table and installs
        /// one into each gradient that needs it. The full copy routes five slots to managed hooks
        /// so that derived classes' overrides run when native code calls them; the destructor-only
        /// copy redirects just the destructor slot.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// volatile so that the unlocked first check in SetupVTables sees the write made inside
            /// the lock along with the tables it guards.
            /// </summary>
            private static volatile bool initialized;
            private static readonly void*[] ManagedVTables;
            private static readonly void*[] ManagedVTablesDtorOnly;
            private static readonly global::System.IntPtr[] Thunks;
            private static global::CppSharp.Runtime.VTables VTables;
            private static readonly global::System.Collections.Generic.List
                <global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;
            /// <summary>
            /// Creates the five delegates and their function pointers before any table is built.
            /// Each delegate sits in a static field, which keeps it reachable; a pointer from
            /// GetFunctionPointerForDelegate stays valid only while its delegate is alive.
            /// </summary>
            static VTableLoader()
            {
                ManagedVTables = new void*[1];
                ManagedVTablesDtorOnly = new void*[1];
                Thunks = new global::System.IntPtr[5];
                SafeHandles = new global::System.Collections.Generic.List
                    <global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                BGradient._dtorDelegateInstance += _dtorDelegateHook;
                BGradient._ArchiveDelegateInstance += _ArchiveDelegateHook;
                BGradient._PerformDelegateInstance += _PerformDelegateHook;
                BGradient._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                BGradient._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                // Thunk order: 0 destructor, 1 Archive, 2 Perform, 3 AllUnarchived, 4 AllArchived;
                // SetupVTables copies them into table slots 1 to 5.
                Thunks[0] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(BGradient._dtorDelegateInstance);
                Thunks[1] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(BGradient._ArchiveDelegateInstance);
                Thunks[2] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(BGradient._PerformDelegateInstance);
                Thunks[3] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(BGradient._AllUnarchivedDelegateInstance);
                Thunks[4] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(BGradient._AllArchivedDelegateInstance);
            }

            /// <summary>
            /// The first instance passed in supplies the template table and the native pointer
            /// saved in VTables.Tables[0]; later calls reuse both whatever instance they get. Each
            /// call then points the instance's first word at the chosen managed copy and returns
            /// the shared VTables.
            /// </summary>
            public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    // Double-checked locking: the inner check stops a thread that waited on the
                    // lock from building the tables a second time.
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            VTables.Tables = new global::System.IntPtr[1];
                            // Saves the native table pointer read from the object's first word;
                            // Dispose writes it back before destruction.
                            VTables.Tables[0] = *(((global::System.IntPtr*) instance) + 0);
                            VTables.Methods = new global::System.Delegate[1][];
                            // Destructor-only copy: just slot 1 is replaced, with Thunks[0], and
                            // every other entry keeps its native target.
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 9, 2);
                            *((global::System.IntPtr*) ManagedVTablesDtorOnly[0] + 1) = Thunks[0];
                            // Full copy: slots 1 to 5 receive Thunks[0] to Thunks[4] in order, so,
                            // for example, a native call through slot 3 lands in
                            // _PerformDelegateHook.
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 9, 2);
                            *((global::System.IntPtr*) ManagedVTables[0] + 1) = Thunks[0];
                            *((global::System.IntPtr*) ManagedVTables[0] + 2) = Thunks[1];
                            *((global::System.IntPtr*) ManagedVTables[0] + 3) = Thunks[2];
                            *((global::System.IntPtr*) ManagedVTables[0] + 4) = Thunks[3];
                            *((global::System.IntPtr*) ManagedVTables[0] + 5) = Thunks[4];
                            // Delegate cache sized 9, the same entry count passed to CloneTable.
                            VTables.Methods[0] = new global::System.Delegate[9];
                            // Set last, after every table is written, so readers that skip the
                            // lock never see a half-built state.
                            initialized = true;
                        }
                    }
                }

                // Overwrites the instance's first word; from here on native virtual calls through
                // it go to the managed copy.
                if (destructorOnly)
                    *(void**) instance = ManagedVTablesDtorOnly[0];
                else
                    *(void**) instance = ManagedVTables[0];

                return VTables;
            }
        }
        
        /// <summary>
        /// Static so that the delegate outlives every table holding its function pointer.
        /// </summary>
        private static Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// The destructor slot lands here: it finds the wrapper and disposes it with callNativeDtor
        /// true, so Dispose restores the native table and calls through it.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __target = global::Fentato.Interface.BGradient.__GetInstance(__instance);
            __target.Dispose(disposing: true, callNativeDtor: true);
        }

        private static Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        /// <summary>
        /// Wraps the message pointer without recording it or setting up its table (saveInstance
        /// false, skipVTables true), then calls the virtual Archive so that an override in a
        /// derived class runs.
        /// </summary>
        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr into, bool deep)
        {
            var __target = global::Fentato.Interface.BGradient.__GetInstance(__instance);
            var __ret = __target.Archive(global::Fentato.App.BMessage.__GetOrCreateInstance(into, false, true), deep);
            return __ret;
        }

        private static global::Fentato.Support.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        /// <summary>
        /// Forwards the raw arguments to the managed virtual Perform and hands its int back to
        /// native code.
        /// </summary>
        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
        {
            var __target = global::Fentato.Interface.BGradient.__GetInstance(__instance);
            var __ret = __target.Perform(d, arg);
            return __ret;
        }

        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        /// <summary>
        /// Wraps the archive message the same way as the Archive hook and returns the managed
        /// override's result.
        /// </summary>
        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = global::Fentato.Interface.BGradient.__GetInstance(__instance);
            var __ret = __target.AllUnarchived(global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true));
            return __ret;
        }

        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        /// <summary>
        /// Same shape as the AllUnarchived hook, calling AllArchived instead.
        /// </summary>
        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = global::Fentato.Interface.BGradient.__GetInstance(__instance);
            var __ret = __target.AllArchived(global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true));
            return __ret;
        }

        /// <summary>
        /// Wraps an existing native gradient without recording it, and the wrapper does not own the
        /// memory; a zero pointer yields null.
        /// </summary>
        internal static new global::Fentato.Interface.BGradient __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Interface.BGradient(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// Searches the map shared by all BArchivable wrappers, and the cast throws
        /// InvalidCastException if the address is recorded for a wrapper of another type. Otherwise
        /// it creates a borrowing wrapper, recording it only when saveInstance is true.
        /// </summary>
        internal static new global::Fentato.Interface.BGradient __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            global::Fentato.Support.BArchivable __result0;
            if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                return (global::Fentato.Interface.BGradient) __result0;
            var __instance = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, __instance);
            return __instance;
        }

        /// <summary>
        /// Used by every hook. Unlike __GetOrCreateInstance it never creates: a native pointer with
        /// no recorded wrapper throws, so callbacks reach only objects made by the public
        /// constructors or recorded explicitly. Owned targets also get SetupVTables.
        /// </summary>
        internal static new global::Fentato.Interface.BGradient __GetInstance(global::System.IntPtr native)
        {
            global::Fentato.Support.BArchivable __result0;
            if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                throw new global::System.Exception("No managed instance was found");

            var __target = (global::Fentato.Interface.BGradient) __result0;
            if (__target.__ownsNativeInstance)
                __target.SetupVTables();
            return __target;
        }

        internal static global::Fentato.Interface.BGradient __CreateInstance(global::Fentato.Interface.BGradient.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Interface.BGradient(native, skipVTables);
        }

        /// <summary>
        /// 88 must match __Internal's Size; the native copy constructor reads the parameter's stack
        /// copy into the new block, which the caller then owns.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Interface.BGradient.__Internal native)
        {
            var ret = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(88);
            global::Fentato.Interface.BGradient.__Internal.cctor(ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }

        /// <summary>
        /// Copy from a value: the pointer constructor installs the destructor-only table unless
        /// skipVTables is set, and then this marks the copy owned and records it.
        /// </summary>
        private BGradient(global::Fentato.Interface.BGradient.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Borrowing constructor. The public constructors pass null so that nothing is set up until
        /// they have allocated; for a real pointer the destructor-only table is installed unless
        /// skipVTables is set.
        /// </summary>
        protected BGradient(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == (void*) 0)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Allocates, records the mapping, runs the native constructor and only then installs the
        /// managed tables, because the native constructor writes its own table pointer into the
        /// first word and would undo an earlier install.
        /// </summary>
        public BGradient()
             : this((void*) null, false)
        {
            __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(88);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance);
            // A plain BGradient gets the destructor-only table; a derived class gets the full
            // table so that native calls reach its overrides. For a subclass named
            // Fentato.Interface.MyGradient the comparison is false, so destructorOnly is false.
            SetupVTables(base.GetType().FullName == "Fentato.Interface.BGradient");
        }

        /// <summary>
        /// Copy constructor, in the same order as the default one, starting from other's native
        /// state through the native copy constructor.
        /// </summary>
        public BGradient(global::Fentato.Interface.BGradient other)
             : this((void*) null, false)
        {
            if (ReferenceEquals(other, null))
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = other.__Instance;
            __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(88);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.cctor(__Instance, __arg0);
            SetupVTables(base.GetType().FullName == "Fentato.Interface.BGradient");
        }

        public BGradient(global::Fentato.App.BMessage archive)
             : this((void*) null, false)
        {
            __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(88);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null archive becomes IntPtr.Zero and is passed to the native constructor
            // unchanged.
            var __arg0 = ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance;
            __Internal.ctor_1(__Instance, __arg0);
            SetupVTables(base.GetType().FullName == "Fentato.Interface.BGradient");
        }

        /// <summary>
        /// Seeds Tables lazily with the pointer currently in the object's first word the first time
        /// it is read while empty.
        /// </summary>
        internal override global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    unsafe
                    {
                        __vtables.Tables = new global::System.IntPtr[] { *(((global::System.IntPtr*) __Instance)) };
                    }
                return __vtables;
            }
            set { __vtables = value; }
        }

        /// <summary>
        /// Replaces the vtables only when IsTransient reports true; otherwise the call changes
        /// nothing.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = BGradient.VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        ~BGradient()
        {
            Dispose(false, __ownsNativeInstance);
        }

        internal override protected void Dispose(bool disposing, bool callNativeDtor)
        {
            // Zero __Instance means already disposed, so a second call returns at once.
            if (__Instance == global::System.IntPtr.Zero)
                return;
            global::System.WeakReference<global::Fentato.Support.BArchivable> __dummy;
            // Drops the mapping first so that no callback can find this wrapper during teardown,
            // then writes the saved native table back into the first word so the destructor runs
            // against the native table and not the managed copy.
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            *(global::System.IntPtr*) __Instance = __VTables.Tables[0];
            // The finalizer and Dispose() pass __ownsNativeInstance here, so borrowed wrappers
            // skip this call; the destructor hook passes true.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
            // Only owned blocks were allocated with AllocHGlobal here, so only they are freed.
            if (__ownsNativeInstance)
                global::System.Runtime.InteropServices.Marshal.FreeHGlobal(__Instance);
            __Instance = global::System.IntPtr.Zero;
        }

        /// <summary>
        /// Overrides the virtual that _ArchiveDelegateHook calls and forwards to the base
        /// implementation; a derived class can override it again.
        /// </summary>
        public override int Archive(global::Fentato.App.BMessage into, bool deep = true)
        {
            var __ret = base.Archive(into, deep);
            return __ret;
        }

        /// <summary>
        /// Two nulls are equal and one null is unequal; when both are present the native operator
        /// decides, not reference identity.
        /// </summary>
        public static bool operator==(global::Fentato.Interface.BGradient __op, global::Fentato.Interface.BGradient other)
        {
            var __opIsNull = __op is null;
            var __otherIsNull = other is null;
            if (__opIsNull || __otherIsNull)
                return __opIsNull && __otherIsNull;

            var __arg0 = __op.__Instance;
            var __arg1 = other.__Instance;
            var __ret = __Internal.OperatorEqualEqual(__arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// An obj that is not a BGradient becomes null and compares unequal to this.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == (obj as global::Fentato.Interface.BGradient);
        }

        /// <summary>
        /// Same null rules as ==, but with both present the native inequality operator is called on
        /// its own rather than negating ==.
        /// </summary>
        public static bool operator!=(global::Fentato.Interface.BGradient __op, global::Fentato.Interface.BGradient other)
        {
            var __opIsNull = __op is null;
            var __otherIsNull = other is null;
            if (__opIsNull || __otherIsNull)
                return !(__opIsNull && __otherIsNull);

            var __arg0 = __op.__Instance;
            var __arg1 = other.__Instance;
            var __ret = __Internal.OperatorExclaimEqual(__arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// other is a C++ reference on the native side, so null is rejected here before any native
        /// call.
        /// </summary>
        public bool ColorStopsAreEqual(global::Fentato.Interface.BGradient other)
        {
            if (ReferenceEquals(other, null))
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = other.__Instance;
            var __ret = __Internal.ColorStopsAreEqual(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// A null other is rejected; the native call receives the addresses of both gradients.
        /// </summary>
        public void SetColorStops(global::Fentato.Interface.BGradient other)
        {
            if (ReferenceEquals(other, null))
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = other.__Instance;
            __Internal.SetColorStops(__Instance, __arg0);
        }

        /// <summary>
        /// color goes by pointer to its native bytes; the returned int comes straight from the
        /// native call.
        /// </summary>
        public int AddColor(global::Fentato.Interface.RgbColor color, float offset)
        {
            if (ReferenceEquals(color, null))
                throw new global::System.ArgumentNullException("color", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = color.__Instance;
            var __ret = __Internal.AddColor(__Instance, __arg0, offset);
            return __ret;
        }

        /// <summary>
        /// Passes the stop's own address, so owned and borrowed ColorStop wrappers both work as
        /// long as they have not been disposed.
        /// </summary>
        public bool AddColorStop(global::Fentato.Interface.BGradient.ColorStop colorStop, int index)
        {
            if (ReferenceEquals(colorStop, null))
                throw new global::System.ArgumentNullException("colorStop", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = colorStop.__Instance;
            var __ret = __Internal.AddColorStop(__Instance, __arg0, index);
            return __ret;
        }

        /// <summary>
        /// index goes to native code without a managed check; the result is the native flag.
        /// </summary>
        public bool RemoveColor(int index)
        {
            var __ret = __Internal.RemoveColor(__Instance, index);
            return __ret;
        }

        /// <summary>
        /// Same address passing as AddColorStop, with the index first.
        /// </summary>
        public bool SetColorStop(int index, global::Fentato.Interface.BGradient.ColorStop colorStop)
        {
            if (ReferenceEquals(colorStop, null))
                throw new global::System.ArgumentNullException("colorStop", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = colorStop.__Instance;
            var __ret = __Internal.SetColorStop(__Instance, index, __arg1);
            return __ret;
        }

        public bool SetColor(int index, global::Fentato.Interface.RgbColor color)
        {
            if (ReferenceEquals(color, null))
                throw new global::System.ArgumentNullException("color", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = color.__Instance;
            var __ret = __Internal.SetColor(__Instance, index, __arg1);
            return __ret;
        }

        /// <summary>
        /// index goes to native code without a managed check; offset is passed by value.
        /// </summary>
        public bool SetOffset(int index, float offset)
        {
            var __ret = __Internal.SetOffset(__Instance, index, offset);
            return __ret;
        }

        public int CountColorStops()
        {
            var __ret = __Internal.CountColorStops(__Instance);
            return __ret;
        }

        /// <summary>
        /// Wraps the returned address in a ColorStop that neither owns it nor is recorded, so
        /// disposing the wrapper never frees the native stop; a zero address gives null.
        /// </summary>
        public global::Fentato.Interface.BGradient.ColorStop ColorStopAt(int index)
        {
            var __ret = __Internal.ColorStopAt(__Instance, index);
            var __result0 = global::Fentato.Interface.BGradient.ColorStop.__GetOrCreateInstance(__ret);
            return __result0;
        }

        /// <summary>
        /// Same wrapping as ColorStopAt, over a different native call.
        /// </summary>
        public global::Fentato.Interface.BGradient.ColorStop ColorStopAtFast(int index)
        {
            var __ret = __Internal.ColorStopAtFast(__Instance, index);
            var __result0 = global::Fentato.Interface.BGradient.ColorStop.__GetOrCreateInstance(__ret);
            return __result0;
        }

        /// <summary>
        /// Wraps the single returned address as one non-owning ColorStop; no count comes with it.
        /// </summary>
        public global::Fentato.Interface.BGradient.ColorStop ColorStops()
        {
            var __ret = __Internal.ColorStops(__Instance);
            var __result0 = global::Fentato.Interface.BGradient.ColorStop.__GetOrCreateInstance(__ret);
            return __result0;
        }

        public void SortColorStopsByOffset()
        {
            __Internal.SortColorStopsByOffset(__Instance);
        }

        /// <summary>
        /// new hides object.GetType: through a BGradient reference this returns the gradient kind,
        /// through an object reference the runtime System.Type. The constructors'
        /// base.GetType().FullName still works with a System.Type.
        /// </summary>
        public new global::Fentato.Interface.BGradient.Type GetType()
        {
            var __ret = __Internal.GetType(__Instance);
            return __ret;
        }

        public void MakeEmpty()
        {
            __Internal.MakeEmpty(__Instance);
        }

        /// <summary>
        /// A null stream passes IntPtr.Zero; otherwise the interface supplies its native pointer,
        /// and the int is the native result.
        /// </summary>
        public int Flatten(global::Fentato.Support.IBDataIO stream)
        {
            var __arg0 = ReferenceEquals(stream, null) ? global::System.IntPtr.Zero : ((global::Fentato.Support.IBDataIO)stream).__PointerToBDataIO;
            var __ret = __Internal.Flatten(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// Each conversion builds a new gradient from the archive; the result owns its memory and
        /// should be disposed like any other.
        /// </summary>
        public static implicit operator global::Fentato.Interface.BGradient(global::Fentato.App.BMessage archive)
        {
            var __ret = new global::Fentato.Interface.BGradient(archive);
            return __ret;
        }

        /// <summary>
        /// Static because the gradient comes back through output rather than from an existing
        /// instance.
        /// </summary>
        public static int Unflatten(out global::Fentato.Interface.BGradient output, global::Fentato.Support.IBDataIO stream)
        {
            // Starts at zero, so if the native call writes nothing the output comes back null.
            var __arg0 = global::System.IntPtr.Zero;
            // The native call takes a reference to a pointer: it writes the gradient it reads
            // through the address of this local, and that gradient is handed back in output.
            var __arg0Ref = new global::System.IntPtr(&__arg0);
            // A null stream passes IntPtr.Zero, as in Flatten.
            var __arg1 = ReferenceEquals(stream, null) ? global::System.IntPtr.Zero : ((global::Fentato.Support.IBDataIO)stream).__PointerToBDataIO;
            var __ret = __Internal.Unflatten(__arg0Ref, __arg1);
            // The wrapper is not recorded and does not own the native gradient; because
            // skipVTables is false, its constructor installs the destructor-only table.
            output = global::Fentato.Interface.BGradient.__GetOrCreateInstance(__arg0, false);
            return __ret;
        }
    }
}
