/*
 * Wraps a native BShapeIterator object for managed code and lets managed subclasses override its
 * five iteration callbacks. Each wrapper holds a pointer to a 24-byte native object, which is
 * either allocated and owned here or adopted from an existing pointer. A static weak map leads
 * from native pointers back to wrappers. VTableLoader swaps the object's virtual table pointer for
 * a cloned table whose destructor slot, and for subclasses slots 2 to 6 as well, point at static
 * hooks that find the wrapper in the map and call its virtual methods. Those virtuals call the
 * original native table, and Dispose restores that table before destroying the object.
 */
namespace Fentato
{
    namespace Interface
    {
        using System;
        using System.Runtime.InteropServices;
        using System.Security;
        
        public unsafe partial class BShapeIterator : IDisposable
        {
            /// <summary>
            /// Mirrors the native object's memory layout so that sizeof gives the number of bytes
            /// to allocate: a table pointer followed by a 16-byte reserved block, 24 bytes in all
            /// on 64-bit.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size=24)]
            internal struct __Internal
            {
                /// <summary>
                /// The explicit Size pads this one-field struct to 16 bytes, so the layout holds
                /// whatever this element type is declared with.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size=16)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct gb
                {
                    public uint FixedElementField;
                }
                
                internal global::System.IntPtr vptr_BShapeIterator;
                
                internal BShapeIterator.__Internal.gb reserved;
                
                /// <summary>
                /// Runs the native default constructor in place on memory the caller has already
                /// allocated.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN14BShapeIteratorC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);

                /// <summary>
                /// Runs the native copy constructor: the first pointer is uninitialised destination
                /// memory and the second is the source object.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN14BShapeIteratorC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
                
                /// <summary>
                /// Calls the non-virtual native Iterate directly, so table patching never redirects
                /// it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN14BShapeIterator7IterateEP6BShape")]
                internal static extern int Iterate(global::System.IntPtr __instance, global::System.IntPtr shape);
            }
            
            public global::System.IntPtr __Instance { get; protected set; }
            
            /// <summary>
            /// True only when this wrapper allocated the native memory, which decides whether
            /// Dispose frees it and whether the native destructor runs.
            /// </summary>
            protected bool __ownsNativeInstance;
            
            internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BShapeIterator managed)
            {
                // A weak reference lets the map find the wrapper without keeping it alive, so an
                // unreferenced wrapper can still be finalized. Recording a pointer a second time
                // overwrites the earlier entry.
                NativeToManagedMap[native] = new global::System.WeakReference<BShapeIterator>(managed);
            }
            
            internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BShapeIterator managed)
            {
                managed = null;
                // Succeeds only if the pointer is mapped and its wrapper has not been collected. A
                // dead weak reference yields false even though the entry is still present.
                return NativeToManagedMap.TryGetValue(native, out global::System.WeakReference<BShapeIterator> weakManaged) &&
                    weakManaged.TryGetTarget(out managed);
            }
            
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<BShapeIterator>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<BShapeIterator>>();
            
            /// <summary>
            /// Wraps an existing pointer without taking ownership and without recording a mapping.
            /// A zero pointer gives null.
            /// </summary>
            internal static global::Fentato.Interface.BShapeIterator __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new global::Fentato.Interface.BShapeIterator(native.ToPointer(), skipVTables);
            }
            
            /// <summary>
            /// Returns the mapped wrapper when one is alive. Otherwise it builds a new non-owning
            /// wrapper, which is mapped only when saveInstance is set, so repeated calls with the
            /// default build a fresh wrapper each time.
            /// </summary>
            internal static global::Fentato.Interface.BShapeIterator __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out BShapeIterator managed))
                    return managed;
                var result = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }
            
            /// <summary>
            /// Used by the native-to-managed hooks. It throws when the pointer has no live wrapper,
            /// for example after Dispose has removed the entry. For owned instances it re-runs
            /// table setup before returning.
            /// </summary>
            internal static global::Fentato.Interface.BShapeIterator __GetInstance(global::System.IntPtr native)
            {
                if (!__TryGetNativeToManagedMapping(native, out BShapeIterator managed))
                    throw new global::System.Exception("No managed instance was found");
                
                if (managed.__ownsNativeInstance)
                    managed.SetupVTables();
                return managed;
            }
            
            internal static BShapeIterator __CreateInstance(global::Fentato.Interface.BShapeIterator.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.BShapeIterator(native, skipVTables);
            }
            
            /// <summary>
            /// Copies a by-value struct into new unmanaged memory of sizeof(__Internal) bytes
            /// through the native copy constructor, using a pointer to the parameter's stack copy
            /// as the source. The caller owns the result.
            /// </summary>
            private static void* __CopyValue(BShapeIterator.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BShapeIterator.__Internal));
                global::Fentato.Interface.BShapeIterator.__Internal.cctor(ret, new global::System.IntPtr(&native));
                return ret.ToPointer();
            }
            
            /// <summary>
            /// Unlike the pointer constructor it chains to, this one owns the copied memory and
            /// registers it in the map.
            /// </summary>
            private BShapeIterator(global::Fentato.Interface.BShapeIterator.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            /// <summary>
            /// Adopts memory it does not own. When table setup is not skipped, only the destructor
            /// slot is patched, because destructorOnly is true here.
            /// </summary>
            protected BShapeIterator(void* native, bool skipVTables = false)
            {
                // A null pointer leaves __Instance zero, so Dispose and the table getter must not
                // be reached with it.
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
                if (!skipVTables)
                    SetupVTables(true);
            }
            
            public BShapeIterator()
            {
                // The allocation is sized from the layout struct, so both must stay in step with
                // the native object's size.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BShapeIterator.__Internal));
                __ownsNativeInstance = true;
                // The wrapper is registered before the native constructor runs, so a table hook
                // can already resolve it.
                __RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Interface.BShapeIterator.__Internal.ctor(__Instance);
                // Example: new BShapeIterator() gives true, so only the destructor slot is
                // redirected. A managed subclass has a different full name and gives false, so the
                // native side reaches its overrides through slots 2 to 6.
                SetupVTables(GetType().FullName == "Fentato.Interface.BShapeIterator");
            }
            
            public BShapeIterator(global::Fentato.Interface.BShapeIterator _0)
            {
                // A null argument would hand the native copy constructor an invalid reference, so
                // it is rejected before any memory is allocated.
                if (ReferenceEquals(_0, null))
                    throw new global::System.ArgumentNullException("_0", "Cannot be null because it is a C++ reference (&).");
                var __arg0 = _0.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BShapeIterator.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Interface.BShapeIterator.__Internal.cctor(__Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Interface.BShapeIterator");
            }
            
            ~BShapeIterator()
            {
                // The finalizer passes disposing false. The native destructor still runs when this
                // wrapper owns the memory.
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }
            
            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
                GC.SuppressFinalize(this);
            }
            
            /// <summary>
            /// A zeroed __Instance makes repeated calls do nothing, because the last step sets it
            /// to zero.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                // Removing the mapping first makes any later hook lookup for this pointer fail.
                NativeToManagedMap.TryRemove(__Instance, out global::System.WeakReference<BShapeIterator> value);
                *(global::System.IntPtr*) __Instance = __VTables.Tables[0];
                // Slot 0 of the restored original table is invoked as the native destructor.
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }
            
            /// <summary>
            /// Calls slot 2 of the original native table, so it runs the native implementation. A
            /// subclass override that calls base therefore reaches native code rather than looping
            /// back through its own hook.
            /// </summary>
            public virtual int IterateMoveTo(global::Fentato.Interface.BPoint point)
            {
                var __fptr = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr___IntPtr>(0, 2, 0);
                // A null point is passed to native code as a zero pointer.
                var pointInternal = ReferenceEquals(point, null) ? global::System.IntPtr.Zero : point.__Instance;
                return __fptr(__Instance, pointInternal);
            }
            
            public virtual int IterateLineTo(int lineCount, global::Fentato.Interface.BPoint linePoints)
            {
                // Uses the same slot scheme as IterateMoveTo with slot 3. The count and a single
                // point wrapper's pointer are passed through unchanged.
                var __fptr = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr_int___IntPtr>(0, 3, 0);
                var linePointsInternal = ReferenceEquals(linePoints, null) ? global::System.IntPtr.Zero : linePoints.__Instance;
                return __fptr(__Instance, lineCount, linePointsInternal);
            }
            
            public virtual int IterateBezierTo(int bezierCount, global::Fentato.Interface.BPoint bezierPoints)
            {
                // Slot 4 of the original table. The count and the point pointer go through as
                // given.
                var __fptr = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr_int___IntPtr>(0, 4, 0);
                var bezierPointsInternal = ReferenceEquals(bezierPoints, null) ? global::System.IntPtr.Zero : bezierPoints.__Instance;
                return __fptr(__Instance, bezierCount, bezierPointsInternal);
            }
            
            public virtual int IterateClose()
            {
                // Slot 5 of the original table, which takes only the object pointer.
                var __fptr = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr>(0, 5, 0);
                return __fptr(__Instance);
            }
            
            public virtual int IterateArcTo(ref float rx, ref float ry, ref float angle, bool largeArc, bool counterClockWise, global::Fentato.Interface.BPoint point)
            {
                var __fptr = __VTables.GetMethodDelegate<Delegates.Func_int___IntPtr_floatPtr_floatPtr_floatPtr_bool_bool___IntPtr>(0, 6, 0);
                var pointInternal = ReferenceEquals(point, null) ? global::System.IntPtr.Zero : point.__Instance;
                // Pinning the three floats lets the native call read them and write back through
                // the pointers, so the caller sees any updated values.
                fixed (float* __rx = &rx, __ry = &ry, __angle = &angle)
                {
                    return __fptr(__Instance, __rx, __ry, __angle, largeArc, counterClockWise, pointInternal);
                }
            }

            public int Iterate(global::Fentato.Interface.BShape shape)
            {
                // A null shape reaches native code as a zero pointer.
                var shapeInternal = ReferenceEquals(shape, null) ? global::System.IntPtr.Zero : shape.__Instance;
                var __ret = BShapeIterator.__Internal.Iterate(__Instance, shapeInternal);
                return __ret;
            }
            
            /// <summary>
            /// Each delegate is kept in a static field because the function pointer made from it
            /// stays valid only while the delegate itself is alive.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                // Runs when native code calls the patched destructor slot. It disposes the wrapper
                // with the native destructor enabled, and Dispose restores the original table
                // before that destructor is called.
                __GetInstance(__instance).Dispose(disposing: true, callNativeDtor: true);
            }
            
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _IterateMoveToDelegateInstance;
            private static int _IterateMoveToDelegateHook(global::System.IntPtr __instance, global::System.IntPtr point)
            {
                var __target = __GetInstance(__instance);
                // The native point pointer is wrapped without being recorded, so a pointer with no
                // mapping yields a new, non-owning wrapper on each call, and a zero pointer yields
                // null.
                var __handlerPoint = global::Fentato.Interface.BPoint.__GetOrCreateInstance(point);
                // Dispatches virtually, so a subclass override handles the call coming from native
                // code.
                var __ret = __target.IterateMoveTo(__handlerPoint);
                return __ret;
            }
            
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr_int___IntPtr _IterateLineToDelegateInstance;
            private static int _IterateLineToDelegateHook(global::System.IntPtr __instance, int lineCount, global::System.IntPtr linePoints)
            {
                var __target = __GetInstance(__instance);
                // Only the pointer it is given is wrapped, and lineCount is passed on to the
                // managed method untouched.
                var __handlerLinePoints = global::Fentato.Interface.BPoint.__GetOrCreateInstance(linePoints);
                var __ret = __target.IterateLineTo(lineCount, __handlerLinePoints);
                return __ret;
            }
            
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr_int___IntPtr _IterateBezierToDelegateInstance;
            private static int _IterateBezierToDelegateHook(global::System.IntPtr __instance, int bezierCount, global::System.IntPtr bezierPoints)
            {
                var __target = __GetInstance(__instance);
                // Same wrapping as the line hook, applied to the curve points.
                var __handlerBezierPoints = global::Fentato.Interface.BPoint.__GetOrCreateInstance(bezierPoints);
                var __ret = __target.IterateBezierTo(bezierCount, __handlerBezierPoints);
                return __ret;
            }
            
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr _IterateCloseDelegateInstance;
            private static int _IterateCloseDelegateHook(global::System.IntPtr __instance)
            {
                // Throws if the native object has no live wrapper.
                var __target = __GetInstance(__instance);
                var __ret = __target.IterateClose();
                return __ret;
            }
            
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr_floatPtr_floatPtr_floatPtr_bool_bool___IntPtr _IterateArcToDelegateInstance;
            
            /// <summary>
            /// Starts empty. The getter fills it lazily from the object's current table pointer
            /// until SetupVTables replaces it with the loader's shared set.
            /// </summary>
            protected CppSharp.Runtime.VTables __vtables;
            
            internal virtual CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    // Lazy fill: the first access reads whatever table pointer the native object
                    // currently holds and stores it as table 0.
                    if (__vtables.IsEmpty)
                    {
                        __vtables.Tables = new IntPtr[] {
                            *(global::System.IntPtr*) __Instance
                        };
                    }
                    return __vtables;
                }
                set
                {
                    __vtables = value;
                }
            }
            
            internal virtual void SetupVTables(bool destructorOnly = false)
            {
                // Replaces the table set only while it reports itself transient. The loader's
                // shared set is returned in its place.
                if (__VTables.IsTransient)
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
            
            private static unsafe int _IterateArcToDelegateHook(global::System.IntPtr __instance, float* rx, float* ry, float* angle, bool largeArc, bool counterClockWise, global::System.IntPtr point)
            {
                var __target = BShapeIterator.__GetInstance(__instance);
                // The refs point straight into the native caller's floats, so an override that
                // changes rx, ry or angle writes the new values back to native code.
                return __target.IterateArcTo(ref *rx, ref *ry, ref *angle, largeArc, counterClockWise, global::Fentato.Interface.BPoint.__GetOrCreateInstance(point, false, false));
            }

            internal static class VTableLoader
            {
                /// <summary>
                /// Volatile so the unlocked first check sees the flag as written by whichever
                /// thread completed setup under the lock.
                /// </summary>
                private static volatile bool initialized;
                
                private unsafe static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];
                private unsafe static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
                
                /// <summary>
                /// Thunk entries in order: destructor, move, line, curve, close, arc. Entry 0 goes
                /// to table slot 1 and entries 1 to 5 go to slots 2 to 6.
                /// </summary>
                private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[6];
                
                private static CppSharp.Runtime.VTables VTables;
                
                /// <summary>
                /// Holds the memory handles for the cloned tables, keeping it alive for as long as
                /// the class is loaded.
                /// </summary>
                private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                
                static VTableLoader()
                {
                    // Binds each static hook to its delegate field before any function pointer is
                    // taken from it.
                    _dtorDelegateInstance += _dtorDelegateHook;
                    _IterateMoveToDelegateInstance += _IterateMoveToDelegateHook;
                    _IterateLineToDelegateInstance += _IterateLineToDelegateHook;
                    _IterateBezierToDelegateInstance += _IterateBezierToDelegateHook;
                    _IterateCloseDelegateInstance += _IterateCloseDelegateHook;
                    _IterateArcToDelegateInstance += _IterateArcToDelegateHook;
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                    Thunks[1] = Marshal.GetFunctionPointerForDelegate(_IterateMoveToDelegateInstance);
                    Thunks[2] = Marshal.GetFunctionPointerForDelegate(_IterateLineToDelegateInstance);
                    Thunks[3] = Marshal.GetFunctionPointerForDelegate(_IterateBezierToDelegateInstance);
                    Thunks[4] = Marshal.GetFunctionPointerForDelegate(_IterateCloseDelegateInstance);
                    Thunks[5] = Marshal.GetFunctionPointerForDelegate(_IterateArcToDelegateInstance);
                }
                
                public unsafe static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
                {
                    // Double-checked locking: the shared tables are built once, by the first
                    // thread to reach this point.
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // Captures the first instance's original table pointer. Every
                                // later instance shares this set, and Dispose writes this pointer
                                // back.
                                VTables.Tables = new global::System.IntPtr[] {
                                    *(global::System.IntPtr*) instance
                                };
                                VTables.Methods = new System.Delegate[1][];
                                // Both tables are cloned from the same first instance, copying 12
                                // entries. The destructor-only copy patches just slot 1.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                // The full table additionally routes slots 2 to 6 to the five
                                // callback hooks.
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 12, 2);
                                ManagedVTables[0][1] = Thunks[0];
                                ManagedVTables[0][2] = Thunks[1];
                                ManagedVTables[0][3] = Thunks[2];
                                ManagedVTables[0][4] = Thunks[3];
                                ManagedVTables[0][5] = Thunks[4];
                                ManagedVTables[0][6] = Thunks[5];
                                // One delegate cache per table, sized to match the 12 cloned
                                // entries.
                                VTables.Methods[0] = new System.Delegate[12];
                                initialized = true;
                            }
                        }
                    }
                    // Each call re-points the given instance at one of the shared tables. The
                    // destructor-only table is used for wrappers of the exact base type or for
                    // adopted pointers.
                    if (destructorOnly)
                        Marshal.WriteIntPtr(instance, (global::System.IntPtr) ManagedVTablesDtorOnly[0]);
                    else
                        Marshal.WriteIntPtr(instance, (global::System.IntPtr) ManagedVTables[0]);
                    return VTables;
                }
            }
        }
    }
}
