/*
 * Wraps two native types for managed callers: a four-int clipping rectangle and a 40-byte BRegion
 * object that lives in the "be" library. Each wrapper holds the address of its native block in
 * __Instance and forwards every call through P/Invoke. Both classes keep a static map from native
 * address to a weak reference, so __GetOrCreateInstance can return an existing wrapper for a known
 * pointer. BRegion also swaps the vtable pointer inside each native object for a shared managed
 * copy. Slot 1 of that copy calls _dtorDelegateHook, so a destruction started on the native side
 * disposes the wrapper. Dispose puts the original vtable back, runs the native destructor and
 * frees memory the wrapper allocated.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Interface
    {
        /// <summary>
        /// Holds only a pointer to a 16-byte rectangle in unmanaged memory. No native constructor
        /// or destructor runs for it, so creating, copying and freeing are plain memory operations.
        /// </summary>
        public unsafe class ClippingRect : IDisposable
        {
            /// <summary>
            /// Size 16 pins four 4-byte ints in declared order. BRegion.__Internal embeds this
            /// struct by value at fBounds, so changing its size would move every BRegion field
            /// after it.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 16)]
            internal struct __Internal
            {
                internal int left;

                internal int top;

                internal int right;

                internal int bottom;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN13clipping_rectC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr __0);
            }

            /// <summary>
            /// Address of the rectangle block. It stays Zero when built from a null pointer and is
            /// reset to Zero by Dispose, which is how a second Dispose becomes a no-op.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Keyed by native address and weakly held, so an entry never keeps its wrapper alive.
            /// ConcurrentDictionary lets the finalizer thread remove entries while other threads
            /// read or add.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<ClippingRect>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<ClippingRect>>();
            
            /// <summary>
            /// True only when this wrapper allocated the block itself, through a public constructor
            /// or a by-value copy. Dispose frees the block only in that case.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Indexer assignment replaces any earlier entry for the same address, so the last
            /// wrapper recorded wins.
            /// </summary>
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, ClippingRect @managed)
            {
                NativeToManagedMap[native] = new System.WeakReference<ClippingRect>(@managed);
            }

            /// <summary>
            /// Returns false both when no entry exists and when the wrapper has already been
            /// collected. In either case managed comes back null.
            /// </summary>
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out ClippingRect @managed)
            {
                @managed = default;

                if (!NativeToManagedMap.TryGetValue(native, out var weak))
                    return false;
                return weak.TryGetTarget(out @managed);
            }
            
            /// <summary>
            /// Wraps an existing block without copying it, without taking ownership and without
            /// recording a mapping. skipVTables has no effect because this type has no vtable to
            /// patch.
            /// </summary>
            internal static ClippingRect __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new ClippingRect((global::Fentato.Interface.ClippingRect.__Internal*) native, skipVTables);
            }

            /// <summary>
            /// Prefers a live wrapper from the map. A new wrapper is recorded only when
            /// saveInstance is true, so repeated calls without it return distinct wrappers for the
            /// same pointer.
            /// </summary>
            internal static ClippingRect __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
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
            /// The struct arrives by value and is copied into a fresh unmanaged block that the new
            /// wrapper owns and frees on Dispose.
            /// </summary>
            internal static ClippingRect __CreateInstance(ClippingRect.__Internal native, bool skipVTables = false)
            {
                return new ClippingRect(native, skipVTables);
            }

            /// <summary>
            /// Allocates sizeof(__Internal) bytes, 16 here, and stores the struct with a bitwise
            /// assignment. The caller becomes responsible for freeing the block with FreeHGlobal.
            /// </summary>
            private static void* __CopyValue(ClippingRect.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.ClippingRect.__Internal));
                *(global::Fentato.Interface.ClippingRect.__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// The chained constructor first stores the copied address in __Instance. This body
            /// then marks the block as owned and records it, so the map entry points at memory this
            /// wrapper will free.
            /// </summary>
            private ClippingRect(ClippingRect.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// A null pointer leaves __Instance at Zero, so Dispose later returns at once and frees
            /// nothing.
            /// </summary>
            protected ClippingRect(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            /// <summary>
            /// AllocHGlobal does not clear memory, so the four edges hold unspecified values until
            /// they are written.
            /// </summary>
            public ClippingRect()
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.ClippingRect.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Allocates its own 16 bytes and copies __0's rectangle into them bitwise. Later
            /// changes to either object do not affect the other.
            /// </summary>
            public ClippingRect(global::Fentato.Interface.ClippingRect __0)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.ClippingRect.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                *((global::Fentato.Interface.ClippingRect.__Internal*) __Instance) = *((global::Fentato.Interface.ClippingRect.__Internal*) __0.__Instance);
            }

            /// <summary>
            /// Runs only if Dispose was never called. It takes the same release path with disposing
            /// set to false.
            /// </summary>
            ~ClippingRect()
            {
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }

            /// <summary>
            /// SuppressFinalize stops the finalizer from repeating the release once this call has
            /// freed the block.
            /// </summary>
            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
                global::System.GC.SuppressFinalize(this);
            }
            /// <summary>
            /// Removes the map entry, frees the block if owned and zeroes the pointer. A second
            /// call returns at the Zero check, so the block is never freed twice.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                NativeToManagedMap.TryRemove(__Instance, out _);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Owns or borrows a native BRegion and forwards region operations to it. The constructors,
        /// SetupVTables and Dispose must keep their step order for the vtable swap to stay
        /// consistent.
        /// </summary>
        public unsafe class BRegion : IDisposable
        {
            /// <summary>
            /// With 8-byte pointers the fields sit at vptr 0, fCount 8, fDataSize 12, fBounds 16
            /// (16 bytes) and fData 32. That gives 8+4+4+16+8 = 40, which matches Size.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 40)]
            internal struct __Internal
            {
                /// <summary>
                /// Offset 0 holds the vtable pointer. SetupVTables and Dispose read and overwrite
                /// this slot directly through (IntPtr*)__Instance.
                /// </summary>
                internal global::System.IntPtr vptr_BRegion;

                internal int fCount;

                internal int fDataSize;

                /// <summary>
                /// The bounds rectangle is stored inline, not as a pointer, so its 16 bytes are
                /// part of the 40.
                /// </summary>
                internal global::Fentato.Interface.ClippingRect.__Internal fBounds;

                internal global::System.IntPtr fData;

                /// <summary>
                /// Constructs a region in place in memory the caller already allocated. The
                /// wrappers call this right after AllocHGlobal, before anything reads the block.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegionC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);

                /// <summary>
                /// Copy-constructs into __instance from the region at other. Both __CopyValue and
                /// the public copy constructor use it, so copies get their own native state rather
                /// than a bitwise copy of fData.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegionC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr other);

                /// <summary>
                /// rect is the address of a BRect wrapper's native memory, not a managed object.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegionC2E5BRect")]
                internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr rect);

                /// <summary>
                /// I1 makes the marshaller read a one-byte bool. Without it the default Boolean
                /// marshalling would read a 4-byte value.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BRegioneqERKS_")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr other);

                /// <summary>
                /// Two Set entry points: this one takes a pointer to BRect memory, and the next
                /// takes a clipping rectangle copied by value into the call.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion3SetE5BRect")]
                internal static extern void Set(global::System.IntPtr __instance, global::System.IntPtr rect);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion3SetE13clipping_rect")]
                internal static extern void Set(global::System.IntPtr __instance, global::Fentato.Interface.ClippingRect.__Internal clipping);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BRegion5FrameEv")]
                internal static extern void Frame(global::System.IntPtr @return, global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BRegion8FrameIntEv")]
                internal static extern global::Fentato.Interface.ClippingRect.__Internal FrameInt(global::System.IntPtr __instance);

                /// <summary>
                /// Uses the same caller-buffer pattern as Frame, with the index passed straight
                /// through.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion6RectAtEi")]
                internal static extern void RectAt(global::System.IntPtr @return, global::System.IntPtr __instance, int index);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion9RectAtIntEi")]
                internal static extern global::Fentato.Interface.ClippingRect.__Internal RectAtInt(global::System.IntPtr __instance, int index);

                /// <summary>
                /// Returns the native count as an int.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion10CountRectsEv")]
                internal static extern int CountRects(global::System.IntPtr __instance);

                /// <summary>
                /// Both Intersects overloads marshal their result as a one-byte bool.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BRegion10IntersectsE5BRect")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool Intersects(global::System.IntPtr __instance, global::System.IntPtr rect);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BRegion10IntersectsE13clipping_rect")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool Intersects(global::System.IntPtr __instance, global::Fentato.Interface.ClippingRect.__Internal clipping);

                /// <summary>
                /// The point overload takes the address of a BPoint's memory. The int overload
                /// passes the coordinates directly.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BRegion8ContainsE6BPoint")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool Contains(global::System.IntPtr __instance, global::System.IntPtr point);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion8ContainsEii")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool Contains(global::System.IntPtr __instance, int x, int y);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BRegion13PrintToStreamEv")]
                internal static extern void PrintToStream(global::System.IntPtr __instance);

                /// <summary>
                /// The point overload passes the BPoint by address. The int overload passes the two
                /// offsets as separate ints.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion8OffsetByERK6BPoint")]
                internal static extern void OffsetBy(global::System.IntPtr __instance, global::System.IntPtr point);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion8OffsetByEii")]
                internal static extern void OffsetBy(global::System.IntPtr __instance, int x, int y);

                /// <summary>
                /// ScaleBy takes either a BSize by address or two float factors.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion7ScaleByE5BSize")]
                internal static extern void ScaleBy(global::System.IntPtr __instance, global::System.IntPtr scale);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion7ScaleByEff")]
                internal static extern void ScaleBy(global::System.IntPtr __instance, float x, float y);

                /// <summary>
                /// Acts on the region in place through the instance pointer and returns nothing.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion9MakeEmptyEv")]
                internal static extern void MakeEmpty(global::System.IntPtr __instance);

                /// <summary>
                /// Include comes in three forms: a BRect pointer, a clipping rectangle by value,
                /// and a pointer to another region. The region form (Include_1) can receive Zero
                /// from the wrapper.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion7IncludeE5BRect")]
                internal static extern void Include(global::System.IntPtr __instance, global::System.IntPtr rect);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion7IncludeE13clipping_rect")]
                internal static extern void Include(global::System.IntPtr __instance, global::Fentato.Interface.ClippingRect.__Internal clipping);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion7IncludeEPKS_")]
                internal static extern void Include_1(global::System.IntPtr __instance, global::System.IntPtr region);

                /// <summary>
                /// Exclude mirrors the three Include forms, and Exclude_1 likewise takes another
                /// region's address.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion7ExcludeE5BRect")]
                internal static extern void Exclude(global::System.IntPtr __instance, global::System.IntPtr rect);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion7ExcludeE13clipping_rect")]
                internal static extern void Exclude(global::System.IntPtr __instance, global::Fentato.Interface.ClippingRect.__Internal clipping);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion7ExcludeEPKS_")]
                internal static extern void Exclude_1(global::System.IntPtr __instance, global::System.IntPtr region);

                /// <summary>
                /// IntersectWith and ExclusiveInclude each take another region by address and
                /// change this region in place.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion13IntersectWithEPKS_")]
                internal static extern void IntersectWith(global::System.IntPtr __instance, global::System.IntPtr region);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BRegion16ExclusiveIncludeEPKS_")]
                internal static extern void ExclusiveInclude(global::System.IntPtr __instance, global::System.IntPtr region);
            }

            /// <summary>
            /// Native address of the region. It becomes Zero after Dispose, and every forwarding
            /// method passes it unchecked to native code.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Lets _dtorDelegateHook find the wrapper for a native address. Entries are weak, so a
            /// collected wrapper yields no match and __GetInstance throws.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<BRegion>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<BRegion>>();
            /// <summary>
            /// Keeps the delegate behind Thunks[0] reachable for the process's life. A delegate
            /// whose function pointer native code holds must not be collected.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

            /// <summary>
            /// True when this wrapper allocated the 40-byte block, and then Dispose frees it.
            /// Wrappers made from an existing pointer leave it false.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Per-instance vtable record. It starts empty and is filled either by the __VTables
            /// getter or by SetupVTables.
            /// </summary>
            protected CppSharp.Runtime.VTables __vtables;

            /// <summary>
            /// On first read while empty, the getter captures whatever pointer sits at offset 0 of
            /// the native object at that moment. Dispose later writes that value back into the
            /// object.
            /// </summary>
            internal virtual CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new IntPtr[]
                        {
                            *(IntPtr*) (__Instance + 0)
                        };
                    return __vtables;
                }
                set
                {
                    __vtables = value;
                }
            }

            /// <summary>
            /// destructorOnly chooses which of the two cloned tables VTableLoader installs. The
            /// call returns early unless the current record reports IsTransient.
            /// </summary>
            internal virtual void SetupVTables(bool destructorOnly = false)
            {
                if (!__VTables.IsTransient)
                    return;
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }

            /// <summary>
            /// Builds the cloned vtables once for the whole process and installs them into each
            /// instance that asks.
            /// </summary>
            internal static class VTableLoader
            {
                /// <summary>
                /// volatile lets a thread that reads true see the tables written before the flag
                /// was set.
                /// </summary>
                private static volatile bool initialized;

                /// <summary>
                /// Each array has one entry because the region has a single vtable, matching the
                /// one-element Tables array.
                /// </summary>
                private unsafe static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];

                private unsafe static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];

                /// <summary>
                /// Function pointer for _dtorDelegateHook, written into slot 1 of both cloned
                /// tables.
                /// </summary>
                private static readonly IntPtr[] Thunks = new IntPtr[1];

                /// <summary>
                /// Shared record returned to every instance. Its Tables[0] holds the original
                /// native vtable pointer, which Dispose restores.
                /// </summary>
                private static CppSharp.Runtime.VTables VTables;

                /// <summary>
                /// Passed to CloneTable along with each clone. The list is static, so whatever
                /// handles are added stay referenced for the life of the process.
                /// </summary>
                private static readonly List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                /// <summary>
                /// The runtime runs this static constructor before SetupVTables first executes, so
                /// Thunks[0] is filled before any table is cloned.
                /// </summary>
                static unsafe VTableLoader()
                {
                    BRegion._dtorDelegateInstance = BRegion._dtorDelegateHook;
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(BRegion._dtorDelegateInstance);
                }

                public static unsafe CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
                {
                    // Double-checked initialization. The flag is volatile and is set inside the
                    // lock after the tables are built. The original vtable pointer is captured
                    // only from the first instance that reaches here, and every later instance
                    // reuses the cloned tables.
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // Read from the first instance before its slot is overwritten
                                // below, so this captures the native table rather than a managed
                                // clone.
                                VTables.Tables = new IntPtr[]
                                {
                                    *((IntPtr*) instance + 0)
                                };
                                VTables.Methods = new Delegate[1][];

                                // Clones the native table and then puts the destructor thunk in
                                // slot 1. As a result, native code that destroys the object calls
                                // _dtorDelegateHook.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 4,
                                    2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];

                                // The full table gets the same slot-1 override. Here it differs
                                // from the destructor-only table only in being a separate copy.
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 4, 2);
                                ManagedVTables[0][1] = Thunks[0];

                                VTables.Methods[0] = new Delegate[4];
                                // The flag is set last, so a thread that skips the lock never sees
                                // a partly built table.
                                initialized = true;
                            }
                        }
                    }

                    // Points the native object's vtable slot at the shared managed copy. Without
                    // this, a native destructor call would not reach _dtorDelegateHook. The
                    // destructor-only table is used when skipVTables is false on wrap, and when a
                    // constructor runs for exactly Fentato.Interface.BRegion.
                    if (destructorOnly)
                    {
                        *((IntPtr*) instance + 0) = (IntPtr) ManagedVTablesDtorOnly[0];
                    }
                    else
                    {
                        *((IntPtr*) instance + 0) = (IntPtr) ManagedVTables[0];
                    }

                    // Returns the record holding the original vtable pointer, not the managed
                    // clones. SetupVTables stores it in the instance's __VTables.
                    return VTables;
                }
            }

            /// <summary>
            /// Replaces any earlier entry for the same address with a weak reference to this
            /// wrapper.
            /// </summary>
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BRegion @managed)
            {
                NativeToManagedMap[native] = new System.WeakReference<BRegion>(@managed);
            }

            /// <summary>
            /// Gives false and a null wrapper when the address is unknown or its wrapper has been
            /// collected.
            /// </summary>
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BRegion @managed)
            {
                @managed = default;

                if (!NativeToManagedMap.TryGetValue(native, out var weak))
                    return false;
                return weak.TryGetTarget(out @managed);
            }

            /// <summary>
            /// Wraps an existing native region without owning it or recording it. Unless
            /// skipVTables is true, the protected constructor still patches that object's vtable
            /// slot.
            /// </summary>
            internal static BRegion __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new BRegion((global::Fentato.Interface.BRegion.__Internal*) native, skipVTables);
            }

            /// <summary>
            /// Returns a live mapped wrapper if there is one. Otherwise it creates a non-owning
            /// wrapper and records it only when saveInstance is true.
            /// </summary>
            internal static BRegion __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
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
            /// Used by _dtorDelegateHook, so it throws when no live wrapper is recorded for the
            /// address. For owned instances it calls SetupVTables before returning.
            /// </summary>
            internal static BRegion __GetInstance(global::System.IntPtr native)
            {
                if (!__TryGetNativeToManagedMapping(native, out var managed))
                    throw new global::System.Exception("No managed instance was found");

                var result = managed;
                if (result.__ownsNativeInstance)
                    result.SetupVTables();
                return result;
            }

            /// <summary>
            /// The struct arrives by value and is copied through the native copy constructor into a
            /// block the new wrapper owns.
            /// </summary>
            internal static BRegion __CreateInstance(BRegion.__Internal native, bool skipVTables = false)
            {
                return new BRegion(native, skipVTables);
            }

            /// <summary>
            /// &amp;native is the address of this method's parameter copy, which stays valid only
            /// for the call. The native copy constructor reads from it into the new 40-byte block.
            /// </summary>
            private static void* __CopyValue(BRegion.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BRegion.__Internal));
                global::Fentato.Interface.BRegion.__Internal.cctor(ret, new global::System.IntPtr(&native));
                return ret.ToPointer();
            }

            /// <summary>
            /// The chained constructor stores the copied address and runs SetupVTables(true) unless
            /// skipVTables is set. Ownership and the mapping are recorded only after that.
            /// </summary>
            private BRegion(BRegion.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Public constructors pass null here so that nothing is patched before the native
            /// constructor has run. They do the vtable step themselves afterwards.
            /// </summary>
            protected BRegion(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// Order matters: allocate, mark owned, record, run the native constructor, and only
            /// then patch the vtable. The native constructor writes the original vptr, which would
            /// overwrite an earlier patch. Exactly BRegion gets the destructor-only table; a
            /// subclass's FullName differs, so it gets the full table.
            /// </summary>
            public unsafe BRegion() : this((global::Fentato.Interface.BRegion.__Internal*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BRegion.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor(__Instance);
                SetupVTables(GetType().FullName == "Fentato.Interface.BRegion");
            }

            /// <summary>
            /// A null other throws before any memory is allocated. The native copy constructor then
            /// fills the new block from other's region.
            /// </summary>
            public unsafe BRegion(global::Fentato.Interface.BRegion other) : this((global::Fentato.Interface.BRegion.__Internal*) null)
            {
                if (ReferenceEquals(other, null))
                    throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
                var __arg0 = other.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BRegion.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.cctor(__Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Interface.BRegion");
            }

            /// <summary>
            /// Passes the address of rect's native memory, and the native constructor builds the
            /// region from that rectangle. Null is rejected before allocation.
            /// </summary>
            public unsafe BRegion(global::Fentato.Interface.BRect rect) : this((global::Fentato.Interface.BRegion.__Internal*) null)
            {
                if (ReferenceEquals(rect, null))
                    throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
                var __arg0 = rect.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BRegion.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor_1(__Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Interface.BRegion");
            }

            /// <summary>
            /// Runs only if Dispose was never called. It asks for the native destructor whenever
            /// this wrapper owns the block.
            /// </summary>
            ~BRegion()
            {
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }

            /// <summary>
            /// After the shared release path, SuppressFinalize stops the finalizer from running the
            /// release a second time.
            /// </summary>
            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
                global::System.GC.SuppressFinalize(this);
            }

            /// <summary>
            /// Removes the map entry first and restores the original vtable pointer. That way the
            /// native destructor dispatches through the native table instead of going back into
            /// _dtorDelegateHook. It then runs the destructor if asked, frees owned memory and
            /// zeroes the pointer so repeat calls return early.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                NativeToManagedMap.TryRemove(__Instance, out _);
                *((IntPtr*) (__Instance + 0)) = __VTables.Tables[0];
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// Defined as the negation of ==, so it follows the same null rules.
            /// </summary>
            public static bool operator !=(global::Fentato.Interface.BRegion __op, global::Fentato.Interface.BRegion other)
            {
                return !(__op == other);
            }

            /// <summary>
            /// Two null references compare equal, and one null gives false. Otherwise the two
            /// native regions are compared by content, so two separate wrappers built from the same
            /// rectangle can compare equal.
            /// </summary>
            public static bool operator ==(global::Fentato.Interface.BRegion __op, global::Fentato.Interface.BRegion other)
            {
                if ((object) __op == null || (object) other == null)
                    return (object) __op == null && (object) other == null;
                var __arg0 = __op.__Instance;
                var __arg1 = other.__Instance;
                return __Internal.OperatorEqualEqual(__arg0, __arg1);
            }

            /// <summary>
            /// Accepts only BRegion instances and then uses the content-based == above.
            /// </summary>
            public override bool Equals(object obj)
            {
                return obj is global::Fentato.Interface.BRegion o && this == o;
            }

            /// <summary>
            /// Passes rect's native address; the native side receives the rectangle by value.
            /// </summary>
            public void Set(global::Fentato.Interface.BRect rect)
            {
                if (ReferenceEquals(rect, null))
                    throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
                var __arg0 = rect.__Instance;
                __Internal.Set(__Instance, __arg0);
            }

            /// <summary>
            /// Dereferences clipping's 16 bytes and passes them by value, so later changes to
            /// clipping do not affect this region.
            /// </summary>
            public void Set(global::Fentato.Interface.ClippingRect clipping)
            {
                if (ReferenceEquals(clipping, null))
                    throw new global::System.ArgumentNullException("clipping", "Cannot be null because it is passed by value.");
                var __arg0 = clipping.__Instance;
                __Internal.Set(__Instance, *(global::Fentato.Interface.ClippingRect.__Internal*) __arg0);
            }

            /// <summary>
            /// The result buffer lives on this stack frame. Native code fills it first, and then
            /// BRect.__CreateInstance receives the filled struct.
            /// </summary>
            public global::Fentato.Interface.BRect Frame()
            {
                var __ret = new global::Fentato.Interface.BRect.__Internal();
                __Internal.Frame(new IntPtr(&__ret), __Instance);
                return global::Fentato.Interface.BRect.__CreateInstance(__ret);
            }

            /// <summary>
            /// The returned ClippingRect owns a fresh 16-byte copy and is recorded in its map.
            /// Disposing it frees that copy, and otherwise its finalizer does.
            /// </summary>
            public global::Fentato.Interface.ClippingRect FrameInt()
            {
                var __ret = __Internal.FrameInt(__Instance);
                return global::Fentato.Interface.ClippingRect.__CreateInstance(__ret);
            }

            /// <summary>
            /// The index goes to native code with no range check on the managed side.
            /// </summary>
            public global::Fentato.Interface.BRect RectAt(int index)
            {
                var __ret = new global::Fentato.Interface.BRect.__Internal();
                __Internal.RectAt(new IntPtr(&__ret), __Instance, index);
                return global::Fentato.Interface.BRect.__CreateInstance(__ret);
            }

            /// <summary>
            /// Returns an owned copy of the rectangle at index, just as FrameInt does for the
            /// bounds.
            /// </summary>
            public global::Fentato.Interface.ClippingRect RectAtInt(int index)
            {
                var __ret = __Internal.RectAtInt(__Instance, index);
                return global::Fentato.Interface.ClippingRect.__CreateInstance(__ret);
            }

            /// <summary>
            /// Reads the rectangle count from the native region.
            /// </summary>
            public int CountRects()
            {
                var __ret = __Internal.CountRects(__Instance);
                return __ret;
            }

            /// <summary>
            /// Rejects a null rect before the native call and passes rect's address.
            /// </summary>
            public bool Intersects(global::Fentato.Interface.BRect rect)
            {
                if (ReferenceEquals(rect, null))
                    throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
                var __arg0 = rect.__Instance;
                var __ret = __Internal.Intersects(__Instance, __arg0);
                return __ret;
            }

            /// <summary>
            /// Copies clipping's four ints into the call, so the native side never sees the
            /// wrapper's own memory.
            /// </summary>
            public bool Intersects(global::Fentato.Interface.ClippingRect clipping)
            {
                if (ReferenceEquals(clipping, null))
                    throw new global::System.ArgumentNullException("clipping", "Cannot be null because it is passed by value.");
                var __arg0 = clipping.__Instance;
                var __ret = __Internal.Intersects(__Instance, *(global::Fentato.Interface.ClippingRect.__Internal*) __arg0);
                return __ret;
            }

            /// <summary>
            /// Passes the BPoint's address. A null point throws rather than reaching native code.
            /// </summary>
            public bool Contains(global::Fentato.Interface.BPoint point)
            {
                if (ReferenceEquals(point, null))
                    throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
                var __arg0 = point.__Instance;
                var __ret = __Internal.Contains(__Instance, __arg0);
                return __ret;
            }

            /// <summary>
            /// Coordinates are ints, so no rectangle or point wrapper is created.
            /// </summary>
            public bool Contains(int x, int y)
            {
                var __ret = __Internal.Contains(__Instance, x, y);
                return __ret;
            }

            /// <summary>
            /// All output and formatting happen in native code.
            /// </summary>
            public void PrintToStream()
            {
                __Internal.PrintToStream(__Instance);
            }

            /// <summary>
            /// A null point throws, because the native method takes its argument by reference.
            /// </summary>
            public void OffsetBy(global::Fentato.Interface.BPoint point)
            {
                if (ReferenceEquals(point, null))
                    throw new global::System.ArgumentNullException("point", "Cannot be null because it is a C++ reference (&).");
                var __arg0 = point.__Instance;
                __Internal.OffsetBy(__Instance, __arg0);
            }

            /// <summary>
            /// Shifts the region by integer amounts in place.
            /// </summary>
            public void OffsetBy(int x, int y)
            {
                __Internal.OffsetBy(__Instance, x, y);
            }

            /// <summary>
            /// The native side receives the BSize by value, read from scale's memory.
            /// </summary>
            public void ScaleBy(global::Fentato.Interface.BSize scale)
            {
                if (ReferenceEquals(scale, null))
                    throw new global::System.ArgumentNullException("scale", "Cannot be null because it is passed by value.");
                var __arg0 = scale.__Instance;
                __Internal.ScaleBy(__Instance, __arg0);
            }

            /// <summary>
            /// Scale factors are floats, unlike the int-based offsets above.
            /// </summary>
            public void ScaleBy(float x, float y)
            {
                __Internal.ScaleBy(__Instance, x, y);
            }

            /// <summary>
            /// Clears the native region in place; the wrapper and its block stay valid.
            /// </summary>
            public void MakeEmpty()
            {
                __Internal.MakeEmpty(__Instance);
            }

            /// <summary>
            /// A null rect throws before reaching native code.
            /// </summary>
            public void Include(global::Fentato.Interface.BRect rect)
            {
                if (ReferenceEquals(rect, null))
                    throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
                var __arg0 = rect.__Instance;
                __Internal.Include(__Instance, __arg0);
            }

            /// <summary>
            /// The clipping rectangle is copied by value into the call, as in Set.
            /// </summary>
            public void Include(global::Fentato.Interface.ClippingRect clipping)
            {
                if (ReferenceEquals(clipping, null))
                    throw new global::System.ArgumentNullException("clipping", "Cannot be null because it is passed by value.");
                var __arg0 = clipping.__Instance;
                __Internal.Include(__Instance, *(global::Fentato.Interface.ClippingRect.__Internal*) __arg0);
            }

            /// <summary>
            /// A null region is not rejected; Zero is forwarded and the native side decides what
            /// happens.
            /// </summary>
            public void Include(global::Fentato.Interface.BRegion region)
            {
                var __arg0 = ReferenceEquals(region, null) ? global::System.IntPtr.Zero : region.__Instance;
                __Internal.Include_1(__Instance, __arg0);
            }

            /// <summary>
            /// Passes rect's address, and null is rejected first.
            /// </summary>
            public void Exclude(global::Fentato.Interface.BRect rect)
            {
                if (ReferenceEquals(rect, null))
                    throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
                var __arg0 = rect.__Instance;
                __Internal.Exclude(__Instance, __arg0);
            }

            /// <summary>
            /// Copies the 16 rectangle bytes into the call.
            /// </summary>
            public void Exclude(global::Fentato.Interface.ClippingRect clipping)
            {
                if (ReferenceEquals(clipping, null))
                    throw new global::System.ArgumentNullException("clipping", "Cannot be null because it is passed by value.");
                var __arg0 = clipping.__Instance;
                __Internal.Exclude(__Instance, *(global::Fentato.Interface.ClippingRect.__Internal*) __arg0);
            }

            /// <summary>
            /// A null region is forwarded as Zero, as in Include.
            /// </summary>
            public void Exclude(global::Fentato.Interface.BRegion region)
            {
                var __arg0 = ReferenceEquals(region, null) ? global::System.IntPtr.Zero : region.__Instance;
                __Internal.Exclude_1(__Instance, __arg0);
            }

            /// <summary>
            /// Changes this region in place. A null region becomes a Zero pointer.
            /// </summary>
            public void IntersectWith(global::Fentato.Interface.BRegion region)
            {
                var __arg0 = ReferenceEquals(region, null) ? global::System.IntPtr.Zero : region.__Instance;
                __Internal.IntersectWith(__Instance, __arg0);
            }

            /// <summary>
            /// Same null handling as the other region overloads.
            /// </summary>
            public void ExclusiveInclude(global::Fentato.Interface.BRegion region)
            {
                var __arg0 = ReferenceEquals(region, null) ? global::System.IntPtr.Zero : region.__Instance;
                __Internal.ExclusiveInclude(__Instance, __arg0);
            }

            /// <summary>
            /// Each conversion allocates a new owned native region. For example,
            /// IntersectWith(someRect) builds a temporary BRegion that is freed only by its
            /// finalizer unless it is disposed.
            /// </summary>
            public static implicit operator BRegion(global::Fentato.Interface.BRect rect)
            {
                return new global::Fentato.Interface.BRegion(rect);
            }

            /// <summary>
            /// Reached from native code through slot 1 of the patched vtable. It finds the wrapper,
            /// which throws if none is mapped, and disposes it with the native destructor enabled.
            /// Dispose restores the original vtable first, so the destructor does not call back
            /// into this hook.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (global::Fentato.Interface.BRegion) __GetInstance(__instance);
                __target.Dispose(disposing: true, callNativeDtor: true);
            }

		}
    }
}
