/*
 * Wraps a native message object for managed callers. Each public method forwards its arguments,
 * together with this object's native pointer __Instance, to the matching __Internal entry point
 * and converts the native result back: strings are decoded from UTF-8, out-structs are wrapped
 * through __CreateInstance, and int and bool results are returned unchanged. The nested
 * MessageHeader, FieldHeader and Private types hold only a native pointer and share one pattern: a
 * process-wide map from native addresses to weakly held wrappers, plus factories that either adopt
 * an existing pointer or copy a value into memory they allocate and own. The VTables region
 * rewrites the native object's table pointer so that slot 1, when called from native code, reaches
 * _dtorDelegateHook and disposes the matching managed BMessage. The shared tables are built once,
 * from the first instance passed to SetupVTables, and are then installed on every instance that
 * goes through it.
 */
namespace Fentato.App
{
    using Fentato.App;
    using Fentato.Interface;
    using Fentato.Support;
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    
    public unsafe partial class BMessage : System.IDisposable
    {
        public partial class MessageHeader
        {
            /// <summary>
            /// The native layout is opaque to the bindings: they only hold pointers to it.
            /// </summary>
            public partial struct __Internal
            {
            }

            /// <summary>
            /// Process-wide lookup from a native address to the managed MessageHeader that wraps
            /// it. Values are weak references, so a recorded wrapper can still be collected. Its
            /// entry then stays in the map, but lookups for that address fail until a wrapper is
            /// recorded again. The concurrent dictionary lets several threads record and look up at
            /// the same time.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<global::Fentato.App.BMessage.MessageHeader>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<global::Fentato.App.BMessage.MessageHeader>>();
            
            /// <summary>
            /// True only when this wrapper allocated its native memory itself through __CopyValue.
            /// Wrappers built over a caller's pointer leave it false.
            /// </summary>
            protected bool __ownsNativeInstance;
            
            /// <summary>
            /// Address of the native header. It stays IntPtr.Zero when the wrapper was built from a
            /// null pointer.
            /// </summary>
            public IntPtr __Instance { get; protected set; }
            
            internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.App.BMessage.MessageHeader @managed)
            {
                // The indexer overwrites any earlier entry, so recording a second wrapper for the
                // same address replaces the first in the map. The first wrapper object itself is
                // left as it was.
                NativeToManagedMap[native] = new System.WeakReference<global::Fentato.App.BMessage.MessageHeader>(@managed);
            }
            
            internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.App.BMessage.MessageHeader @managed)
            {
                @managed = default;
                // Fails in two cases: there is no entry for the address, or the entry's wrapper
                // has been collected. @managed is set to default first, so it is null whenever
                // false is returned.
                return NativeToManagedMap.TryGetValue(native, out System.WeakReference<global::Fentato.App.BMessage.MessageHeader> result) && result.TryGetTarget(out @managed);
            }
            
            internal static global::Fentato.App.BMessage.MessageHeader __CreateInstance(IntPtr native, bool skipVTables = false)
            {
                // A null native pointer gives a null wrapper rather than a wrapper around address
                // zero.
                if (native == System.IntPtr.Zero)
                    return null;
                // Wraps the caller's pointer without copying it and without recording it, so the
                // result does not own that memory.
                return new global::Fentato.App.BMessage.MessageHeader((global::Fentato.App.BMessage.MessageHeader.__Internal*) native, skipVTables);
            }
            
            /// <summary>
            /// Returns the live wrapper already recorded for native, if there is one; otherwise it
            /// builds a non-owning one. With saveInstance false, two calls for the same address
            /// give two distinct wrappers. With saveInstance true, the second call returns the
            /// first wrapper for as long as it is alive.
            /// </summary>
            internal static global::Fentato.App.BMessage.MessageHeader __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out global::Fentato.App.BMessage.MessageHeader @managed))
                    return @managed;
                // Reached on a map miss, which includes the case where an earlier wrapper for this
                // address was collected.
                var result = __CreateInstance(native, skipVTables);
                // Without saveInstance the new wrapper cannot be found through the map, so a later
                // lookup for the same address builds yet another wrapper.
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }
            
            /// <summary>
            /// Value overload: the private constructor copies the struct into fresh unmanaged
            /// memory. The returned wrapper therefore owns its native storage and is already
            /// recorded in the map.
            /// </summary>
            internal static global::Fentato.App.BMessage.MessageHeader __CreateInstance(global::Fentato.App.BMessage.MessageHeader.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.App.BMessage.MessageHeader(native, skipVTables);
            }

            private static void* __CopyValue(global::Fentato.App.BMessage.MessageHeader.__Internal native)
            {
                // Unmanaged memory sized by the managed __Internal layout. The wrapper built from
                // this pointer takes ownership, which __ownsNativeInstance then records.
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BMessage.MessageHeader.__Internal));
                *(global::Fentato.App.BMessage.MessageHeader.__Internal*) ret = native;
                // Returned as a raw pointer so the chained constructor can store it as __Instance.
                return ret.ToPointer();
            }
            
            /// <summary>
            /// The chained pointer constructor runs first, so __Instance is already set when
            /// ownership is marked and the mapping is recorded below.
            /// </summary>
            private MessageHeader(global::Fentato.App.BMessage.MessageHeader.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                // Records the wrapper under the newly allocated address, so later
                // __GetOrCreateInstance calls for that address return this owning wrapper instead
                // of creating a non-owning one.
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            protected MessageHeader(void* native, bool skipVTables = false)
            {
                // A null pointer leaves __Instance at IntPtr.Zero and is not treated as an error.
                if (native == null)
                    return;
                __Instance = new IntPtr(native);
            }
        }
        
        public partial class FieldHeader
        {
            /// <summary>
            /// The native layout is opaque to the bindings: they only hold pointers to it.
            /// </summary>
            public partial struct __Internal
            {
            }

            /// <summary>
            /// A separate map per wrapper type, so a FieldHeader and a MessageHeader at the same
            /// address never share an entry. Entries hold weak references, as in MessageHeader.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<global::Fentato.App.BMessage.FieldHeader>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<global::Fentato.App.BMessage.FieldHeader>>();
            
            /// <summary>
            /// Set only by the value constructor, after __CopyValue has allocated the memory this
            /// wrapper points to.
            /// </summary>
            protected bool __ownsNativeInstance;
            
            public IntPtr __Instance { get; protected set; }
            
            internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.App.BMessage.FieldHeader @managed)
            {
                // Replaces any earlier FieldHeader recorded for this address.
                NativeToManagedMap[native] = new System.WeakReference<global::Fentato.App.BMessage.FieldHeader>(@managed);
            }
            
            internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.App.BMessage.FieldHeader @managed)
            {
                @managed = default;
                // False when the address is unknown or its wrapper has been collected; @managed is
                // null in both cases.
                return NativeToManagedMap.TryGetValue(native, out System.WeakReference<global::Fentato.App.BMessage.FieldHeader> result) && result.TryGetTarget(out @managed);
            }
            
            internal static global::Fentato.App.BMessage.FieldHeader __CreateInstance(IntPtr native, bool skipVTables = false)
            {
                // Zero maps to null, so callers can pass an unset native field straight through.
                if (native == System.IntPtr.Zero)
                    return null;
                // Adopts the pointer as is; the result is neither owning nor recorded.
                return new global::Fentato.App.BMessage.FieldHeader((global::Fentato.App.BMessage.FieldHeader.__Internal*) native, skipVTables);
            }
            
            /// <summary>
            /// A map hit returns the existing FieldHeader. A miss creates a non-owning wrapper,
            /// which is recorded only when saveInstance is true.
            /// </summary>
            internal static global::Fentato.App.BMessage.FieldHeader __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out global::Fentato.App.BMessage.FieldHeader @managed))
                    return @managed;
                var result = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }
            
            /// <summary>
            /// Copies the struct into owned unmanaged memory and records the new wrapper, through
            /// the private constructor below.
            /// </summary>
            internal static global::Fentato.App.BMessage.FieldHeader __CreateInstance(global::Fentato.App.BMessage.FieldHeader.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.App.BMessage.FieldHeader(native, skipVTables);
            }

            private static void* __CopyValue(global::Fentato.App.BMessage.FieldHeader.__Internal native)
            {
                // Allocates room for one __Internal value; the owning wrapper built over this
                // address keeps the pointer.
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BMessage.FieldHeader.__Internal));
                *(global::Fentato.App.BMessage.FieldHeader.__Internal*) ret = native;
                return ret.ToPointer();
            }
            
            /// <summary>
            /// The pointer constructor stores __Instance before ownership is flagged and the
            /// address is mapped.
            /// </summary>
            private FieldHeader(global::Fentato.App.BMessage.FieldHeader.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                // After this line a lookup by the new address finds this owning wrapper.
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            protected FieldHeader(void* native, bool skipVTables = false)
            {
                // A null pointer is accepted and leaves __Instance at zero.
                if (native == null)
                    return;
                __Instance = new IntPtr(native);
            }
        }
        
        public partial class Private
        {
            /// <summary>
            /// The native layout is opaque to the bindings: they only hold pointers to it.
            /// </summary>
            public partial struct __Internal
            {
            }

            /// <summary>
            /// Weak map from native address to Private wrapper, separate from the other two nested
            /// types' maps.
            /// </summary>
            internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<global::Fentato.App.BMessage.Private>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<global::Fentato.App.BMessage.Private>>();
            
            /// <summary>
            /// Becomes true only in the value constructor, whose memory came from __CopyValue.
            /// </summary>
            protected bool __ownsNativeInstance;
            
            public IntPtr __Instance { get; protected set; }
            
            internal static void __RecordNativeToManagedMapping(IntPtr native, global::Fentato.App.BMessage.Private @managed)
            {
                // Last writer wins for a given address.
                NativeToManagedMap[native] = new System.WeakReference<global::Fentato.App.BMessage.Private>(@managed);
            }
            
            internal static bool __TryGetNativeToManagedMapping(IntPtr native, out global::Fentato.App.BMessage.Private @managed)
            {
                @managed = default;
                // Succeeds only when an entry exists and its target is still alive.
                return NativeToManagedMap.TryGetValue(native, out System.WeakReference<global::Fentato.App.BMessage.Private> result) && result.TryGetTarget(out @managed);
            }
            
            internal static global::Fentato.App.BMessage.Private __CreateInstance(IntPtr native, bool skipVTables = false)
            {
                // Null in, null out.
                if (native == System.IntPtr.Zero)
                    return null;
                // Non-owning and unrecorded wrapper over the caller's pointer.
                return new global::Fentato.App.BMessage.Private((global::Fentato.App.BMessage.Private.__Internal*) native, skipVTables);
            }
            
            /// <summary>
            /// Lookup first, then creation. The new wrapper is mapped only if saveInstance asks for
            /// it.
            /// </summary>
            internal static global::Fentato.App.BMessage.Private __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == System.IntPtr.Zero)
                    return null;
                if (__TryGetNativeToManagedMapping(native, out global::Fentato.App.BMessage.Private @managed))
                    return @managed;
                var result = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, result);
                return result;
            }
            
            /// <summary>
            /// Owning path: copies the value and records the wrapper.
            /// </summary>
            internal static global::Fentato.App.BMessage.Private __CreateInstance(global::Fentato.App.BMessage.Private.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.App.BMessage.Private(native, skipVTables);
            }

            private static void* __CopyValue(global::Fentato.App.BMessage.Private.__Internal native)
            {
                // Allocation that the owning Private wrapper keeps as its __Instance.
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BMessage.Private.__Internal));
                *(global::Fentato.App.BMessage.Private.__Internal*) ret = native;
                return ret.ToPointer();
            }
            
            /// <summary>
            /// Constructor chaining order matters: __Instance must exist before it can be used as
            /// the map key.
            /// </summary>
            private Private(global::Fentato.App.BMessage.Private.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }
            
            protected Private(void* native, bool skipVTables = false)
            {
                // Null leaves the wrapper with a zero __Instance.
                if (native == null)
                    return;
                __Instance = new IntPtr(native);
            }
        }
        
        /// <summary>
        /// Cached vtable description for this BMessage. The __VTables getter fills it lazily from
        /// the native table pointer, and SetupVTables replaces it.
        /// </summary>
        protected CppSharp.Runtime.VTables __vtables;
        
        /// <summary>
        /// A null message is sent as a zero pointer rather than rejected, unlike the
        /// reference-taking methods further down, which throw. The native int result is returned
        /// unchanged.
        /// </summary>
        public int ReplaceMessage(string name, global::Fentato.App.BMessage message)
        {
            var __arg1 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __ret = __Internal.ReplaceMessage(__Instance, name, __arg1);
            return __ret;
        }
        
        /// <summary>
        /// Indexed form: index is forwarded as is to select which entry under name the native call
        /// replaces.
        /// </summary>
        public int ReplaceMessage(string name, int index, global::Fentato.App.BMessage message)
        {
            var __arg2 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var __ret = __Internal.ReplaceMessage(__Instance, name, index, __arg2);
            return __ret;
        }
        
        public int ReplaceFlat(string name, global::Fentato.Support.BFlattenable @object)
        {
            var __arg1 = ReferenceEquals(@object, null) ? global::System.IntPtr.Zero : @object.__Instance;
            var __ret = __Internal.ReplaceFlat(__Instance, name, __arg1);
            return __ret;
        }
        
        public int ReplaceFlat(string name, int index, global::Fentato.Support.BFlattenable @object)
        {
            var __arg2 = ReferenceEquals(@object, null) ? global::System.IntPtr.Zero : @object.__Instance;
            var __ret = __Internal.ReplaceFlat(__Instance, name, index, __arg2);
            return __ret;
        }
        
        /// <summary>
        /// data goes through as a raw pointer with no check here, so numBytes is the only size the
        /// native call receives.
        /// </summary>
        public int ReplaceData(string name, uint type, IntPtr data, long numBytes)
        {
            var __ret = __Internal.ReplaceData(__Instance, name, type, data, numBytes);
            return __ret;
        }
        
        public int ReplaceData(string name, uint type, int index, IntPtr data, long numBytes)
        {
            var __ret = __Internal.ReplaceData(__Instance, name, type, index, data, numBytes);
            return __ret;
        }
        
        /// <summary>
        /// Throws ArgumentNullException before any native call when other is null, because the
        /// native parameter is a reference. By default field order is ignored and the comparison is
        /// not deep.
        /// </summary>
        public bool HasSameData(global::Fentato.App.BMessage other, bool ignoreFieldOrder = true, bool deep = false)
        {
            if (ReferenceEquals(other, null))
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = other.__Instance;
            var __ret = __Internal.HasSameData(__Instance, __arg0, ignoreFieldOrder, deep);
            return __ret;
        }
        
        /// <summary>
        /// n selects the occurrence under name and defaults to 0; the native bool comes back
        /// unchanged. The HasX checks below share this shape and differ only in the entry point
        /// they call.
        /// </summary>
        public bool HasAlignment(string name, int n = 0)
        {
            var __ret = __Internal.HasAlignment(__Instance, name, n);
            return __ret;
        }
        
        public bool HasRect(string name, int n = 0)
        {
            var __ret = __Internal.HasRect(__Instance, name, n);
            return __ret;
        }
        
        public bool HasPoint(string name, int n = 0)
        {
            var __ret = __Internal.HasPoint(__Instance, name, n);
            return __ret;
        }
        
        public bool HasSize(string name, int n = 0)
        {
            var __ret = __Internal.HasSize(__Instance, name, n);
            return __ret;
        }
        
        /// <summary>
        /// Same occurrence check as the others; no string marshalling happens on the way back,
        /// because only a bool is returned.
        /// </summary>
        public bool HasString(string name, int n = 0)
        {
            var __ret = __Internal.HasString(__Instance, name, n);
            return __ret;
        }
        
        public bool HasInt8(string name, int n = 0)
        {
            var __ret = __Internal.HasInt8(__Instance, name, n);
            return __ret;
        }
        
        public bool HasUInt8(string name, int n = 0)
        {
            var __ret = __Internal.HasUInt8(__Instance, name, n);
            return __ret;
        }
        
        public bool HasInt16(string name, int n = 0)
        {
            var __ret = __Internal.HasInt16(__Instance, name, n);
            return __ret;
        }
        
        public bool HasUInt16(string name, int n = 0)
        {
            var __ret = __Internal.HasUInt16(__Instance, name, n);
            return __ret;
        }
        
        public bool HasInt32(string name, int n = 0)
        {
            var __ret = __Internal.HasInt32(__Instance, name, n);
            return __ret;
        }
        
        public bool HasUInt32(string name, int n = 0)
        {
            var __ret = __Internal.HasUInt32(__Instance, name, n);
            return __ret;
        }
        
        public bool HasInt64(string name, int n = 0)
        {
            var __ret = __Internal.HasInt64(__Instance, name, n);
            return __ret;
        }
        
        public bool HasUInt64(string name, int n = 0)
        {
            var __ret = __Internal.HasUInt64(__Instance, name, n);
            return __ret;
        }
        
        public bool HasBool(string name, int n = 0)
        {
            var __ret = __Internal.HasBool(__Instance, name, n);
            return __ret;
        }
        
        public bool HasFloat(string name, int n = 0)
        {
            var __ret = __Internal.HasFloat(__Instance, name, n);
            return __ret;
        }
        
        public bool HasDouble(string name, int n = 0)
        {
            var __ret = __Internal.HasDouble(__Instance, name, n);
            return __ret;
        }
        
        public bool HasColor(string name, int n = 0)
        {
            var __ret = __Internal.HasColor(__Instance, name, n);
            return __ret;
        }
        
        public bool HasPointer(string name, int n = 0)
        {
            var __ret = __Internal.HasPointer(__Instance, name, n);
            return __ret;
        }
        
        public bool HasMessenger(string name, int n = 0)
        {
            var __ret = __Internal.HasMessenger(__Instance, name, n);
            return __ret;
        }
        
        public bool HasRef(string name, int n = 0)
        {
            var __ret = __Internal.HasRef(__Instance, name, n);
            return __ret;
        }
        
        public bool HasNodeRef(string name, int n = 0)
        {
            var __ret = __Internal.HasNodeRef(__Instance, name, n);
            return __ret;
        }
        
        public bool HasMessage(string name, int n = 0)
        {
            var __ret = __Internal.HasMessage(__Instance, name, n);
            return __ret;
        }
        
        /// <summary>
        /// Takes an object to compare against instead of an index; a null object is sent as a zero
        /// pointer.
        /// </summary>
        public bool HasFlat(string name, global::Fentato.Support.BFlattenable @object)
        {
            var __arg1 = ReferenceEquals(@object, null) ? global::System.IntPtr.Zero : @object.__Instance;
            var __ret = __Internal.HasFlat(__Instance, name, __arg1);
            return __ret;
        }
        
        /// <summary>
        /// Indexed variant: n comes before the object in the native argument order as well.
        /// </summary>
        public bool HasFlat(string name, int n, global::Fentato.Support.BFlattenable @object)
        {
            var __arg2 = ReferenceEquals(@object, null) ? global::System.IntPtr.Zero : @object.__Instance;
            var __ret = __Internal.HasFlat(__Instance, name, n, __arg2);
            return __ret;
        }
        
        /// <summary>
        /// _0 is forwarded unchanged between name and n.
        /// </summary>
        public bool HasData(string name, uint _0, int n = 0)
        {
            var __ret = __Internal.HasData(__Instance, name, _0, n);
            return __ret;
        }
        
        /// <summary>
        /// The native result is written into a stack-allocated BRect.__Internal whose address goes
        /// in as the first argument. The filled struct is then handed to BRect.__CreateInstance to
        /// build the returned wrapper.
        /// </summary>
        public Fentato.Interface.BRect FindRect(string name, int n = 0)
        {
            var __ret = new Fentato.Interface.BRect.__Internal();
            __Internal.FindRect(new IntPtr(&__ret), __Instance, name, n);
            return Fentato.Interface.BRect.__CreateInstance(__ret);
        }
        
        /// <summary>
        /// Same out-buffer pattern as FindRect, with a BPoint struct.
        /// </summary>
        public Fentato.Interface.BPoint FindPoint(string name, int n = 0)
        {
            var __ret = new Fentato.Interface.BPoint.__Internal();
            __Internal.FindPoint(new IntPtr(&__ret), __Instance, name, n);
            return Fentato.Interface.BPoint.__CreateInstance(__ret);
        }
        
        /// <summary>
        /// The native call returns a char pointer, which MarshalUtil.GetString decodes as UTF-8
        /// into a managed string.
        /// </summary>
        public string FindString(string name, int n = 0)
        {
            var __ret = __Internal.FindString(__Instance, name, n);
            return CppSharp.Runtime.MarshalUtil.GetString(Encoding.UTF8, __ret);
        }
        
        /// <summary>
        /// Calls the entry point named FindInt8_1 and returns its sbyte unchanged; the other FindX
        /// number methods follow this pattern.
        /// </summary>
        public sbyte FindInt8(string name, int n = 0)
        {
            var __ret = __Internal.FindInt8_1(__Instance, name, n);
            return __ret;
        }
        
        public short FindInt16(string name, int n = 0)
        {
            var __ret = __Internal.FindInt16_1(__Instance, name, n);
            return __ret;
        }
        
        public int FindInt32(string name, int n = 0)
        {
            var __ret = __Internal.FindInt32_1(__Instance, name, n);
            return __ret;
        }
        
        public long FindInt64(string name, int n = 0)
        {
            var __ret = __Internal.FindInt64_1(__Instance, name, n);
            return __ret;
        }
        
        public bool FindBool(string name, int n = 0)
        {
            // The native value is turned into a managed bool with an explicit cast.
            var __ret = (bool) __Internal.FindBool_1(__Instance, name, n);
            return __ret;
        }
        
        public float FindFloat(string name, int n = 0)
        {
            var __ret = __Internal.FindFloat_1(__Instance, name, n);
            return __ret;
        }
        
        public double FindDouble(string name, int n = 0)
        {
            var __ret = __Internal.FindDouble_1(__Instance, name, n);
            return __ret;
        }
        
        /// <summary>
        /// defaultValue is false unless the caller supplies one. Which value comes back is decided
        /// by the native call.
        /// </summary>
        public bool GetBool(string name, bool defaultValue = default(bool))
        {
            var __ret = (bool) __Internal.GetBool(__Instance, name, defaultValue);
            return __ret;
        }
        
        public bool GetBool(string name, int index, bool defaultValue)
        {
            var __ret = (bool) __Internal.GetBool(__Instance, name, index, defaultValue);
            return __ret;
        }
        
        /// <summary>
        /// Each GetX type has an index-less overload and an indexed one, and both forward
        /// defaultValue by value.
        /// </summary>
        public sbyte GetInt8(string name, sbyte defaultValue)
        {
            var __ret = __Internal.GetInt8(__Instance, name, defaultValue);
            return __ret;
        }
        
        public sbyte GetInt8(string name, int index, sbyte defaultValue)
        {
            var __ret = __Internal.GetInt8(__Instance, name, index, defaultValue);
            return __ret;
        }
        
        public byte GetUInt8(string name, byte defaultValue)
        {
            var __ret = __Internal.GetUInt8(__Instance, name, defaultValue);
            return __ret;
        }
        
        public byte GetUInt8(string name, int index, byte defaultValue)
        {
            var __ret = __Internal.GetUInt8(__Instance, name, index, defaultValue);
            return __ret;
        }
        
        public short GetInt16(string name, short defaultValue)
        {
            var __ret = __Internal.GetInt16(__Instance, name, defaultValue);
            return __ret;
        }
        
        public short GetInt16(string name, int index, short defaultValue)
        {
            var __ret = __Internal.GetInt16(__Instance, name, index, defaultValue);
            return __ret;
        }
        
        public ushort GetUInt16(string name, ushort defaultValue)
        {
            var __ret = __Internal.GetUInt16(__Instance, name, defaultValue);
            return __ret;
        }
        
        public ushort GetUInt16(string name, int index, ushort defaultValue)
        {
            var __ret = __Internal.GetUInt16(__Instance, name, index, defaultValue);
            return __ret;
        }
        
        public int GetInt32(string name, int defaultValue)
        {
            var __ret = __Internal.GetInt32(__Instance, name, defaultValue);
            return __ret;
        }
        
        public int GetInt32(string name, int index, int defaultValue)
        {
            var __ret = __Internal.GetInt32(__Instance, name, index, defaultValue);
            return __ret;
        }
        
        public uint GetUInt32(string name, uint defaultValue)
        {
            var __ret = __Internal.GetUInt32(__Instance, name, defaultValue);
            return __ret;
        }
        
        public uint GetUInt32(string name, int index, uint defaultValue)
        {
            var __ret = __Internal.GetUInt32(__Instance, name, index, defaultValue);
            return __ret;
        }
        
        public long GetInt64(string name, long defaultValue)
        {
            var __ret = __Internal.GetInt64(__Instance, name, defaultValue);
            return __ret;
        }
        
        public long GetInt64(string name, int index, long defaultValue)
        {
            var __ret = __Internal.GetInt64(__Instance, name, index, defaultValue);
            return __ret;
        }
        
        public ulong GetUInt64(string name, ulong defaultValue)
        {
            var __ret = __Internal.GetUInt64(__Instance, name, defaultValue);
            return __ret;
        }
        
        public ulong GetUInt64(string name, int index, ulong defaultValue)
        {
            var __ret = __Internal.GetUInt64(__Instance, name, index, defaultValue);
            return __ret;
        }
        
        public float GetFloat(string name, float defaultValue)
        {
            var __ret = __Internal.GetFloat(__Instance, name, defaultValue);
            return __ret;
        }
        
        public float GetFloat(string name, int index, float defaultValue)
        {
            var __ret = __Internal.GetFloat(__Instance, name, index, defaultValue);
            return __ret;
        }
        
        public double GetDouble(string name, double defaultValue)
        {
            var __ret = __Internal.GetDouble(__Instance, name, defaultValue);
            return __ret;
        }
        
        public double GetDouble(string name, int index, double defaultValue)
        {
            var __ret = __Internal.GetDouble(__Instance, name, index, defaultValue);
            return __ret;
        }
        
        /// <summary>
        /// RgbColor is passed by value, so its __Instance pointer is dereferenced to copy the
        /// struct into the call. A null defaultValue has no struct to copy, hence the
        /// ArgumentNullException. The returned struct is wrapped by RgbColor.__CreateInstance.
        /// </summary>
        public Fentato.Interface.RgbColor GetColor(string name, Fentato.Interface.RgbColor defaultValue)
        {
            if (ReferenceEquals(defaultValue, null))
                throw new global::System.ArgumentNullException("defaultValue", "Cannot be null because it is passed by value.");
            var __arg1 = defaultValue.__Instance;
            var __ret = __Internal.GetColor(__Instance, name, *(Fentato.Interface.RgbColor.__Internal*) __arg1);
            return Fentato.Interface.RgbColor.__CreateInstance(__ret);
        }
        
        /// <summary>
        /// Indexed form of the same by-value copy; index sits between name and the copied default.
        /// </summary>
        public Fentato.Interface.RgbColor GetColor(string name, int index, Fentato.Interface.RgbColor defaultValue)
        {
            if (ReferenceEquals(defaultValue, null))
                throw new global::System.ArgumentNullException("defaultValue", "Cannot be null because it is passed by value.");
            var __arg2 = defaultValue.__Instance;
            var __ret = __Internal.GetColor(__Instance, name, index, *(Fentato.Interface.RgbColor.__Internal*) __arg2);
            return Fentato.Interface.RgbColor.__CreateInstance(__ret);
        }
        
        /// <summary>
        /// Both GetPointer overloads default to IntPtr.Zero when no fallback is given.
        /// </summary>
        public IntPtr GetPointer(string name, int index, IntPtr defaultValue = default(IntPtr))
        {
            var __ret = __Internal.GetPointer(__Instance, name, index, defaultValue);
            return __ret;
        }
        
        public IntPtr GetPointer(string name, IntPtr defaultValue = default(IntPtr))
        {
            var __ret = __Internal.GetPointer(__Instance, name, defaultValue);
            return __ret;
        }
        
        /// <summary>
        /// A null defaultValue is the default here; the returned pointer is decoded as UTF-8.
        /// </summary>
        public string GetString(string name, string defaultValue = default(string))
        {
            var __ret = __Internal.GetString(__Instance, name, defaultValue);
            return CppSharp.Runtime.MarshalUtil.GetString(Encoding.UTF8, __ret);
        }
        
        public string GetString(string name, int index, string defaultValue)
        {
            var __ret = __Internal.GetString(__Instance, name, index, defaultValue);
            return CppSharp.Runtime.MarshalUtil.GetString(Encoding.UTF8, __ret);
        }
        
        /// <summary>
        /// BAlignment goes in as a pointer because the native side takes a reference, so null
        /// throws. The returned value is wrapped by BAlignment.__CreateInstance.
        /// </summary>
        public Fentato.Interface.BAlignment GetAlignment(string name, int index, Fentato.Interface.BAlignment defaultValue)
        {
            if (ReferenceEquals(defaultValue, null))
                throw new global::System.ArgumentNullException("defaultValue", "Cannot be null because it is a C++ reference (&).");
            var __arg2 = defaultValue.__Instance;
            var __ret = __Internal.GetAlignment(__Instance, name, index, __arg2);
            return Fentato.Interface.BAlignment.__CreateInstance(__ret);
        }
        
        public Fentato.Interface.BAlignment GetAlignment(string name, Fentato.Interface.BAlignment defaultValue)
        {
            if (ReferenceEquals(defaultValue, null))
                throw new global::System.ArgumentNullException("defaultValue", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = defaultValue.__Instance;
            var __ret = __Internal.GetAlignment(__Instance, name, __arg1);
            return Fentato.Interface.BAlignment.__CreateInstance(__ret);
        }
        
        /// <summary>
        /// Combines both patterns: the default goes in as a pointer, and the result comes back
        /// through a stack buffer that BRect.__CreateInstance wraps.
        /// </summary>
        public Fentato.Interface.BRect GetRect(string name, int index, Fentato.Interface.BRect defaultValue)
        {
            if (ReferenceEquals(defaultValue, null))
                throw new global::System.ArgumentNullException("defaultValue", "Cannot be null because it is a C++ reference (&).");
            var __arg2 = defaultValue.__Instance;
            var __ret = new Fentato.Interface.BRect.__Internal();
            __Internal.GetRect(new IntPtr(&__ret), __Instance, name, index, __arg2);
            return Fentato.Interface.BRect.__CreateInstance(__ret);
        }
        
        public Fentato.Interface.BRect GetRect(string name, Fentato.Interface.BRect defaultValue)
        {
            if (ReferenceEquals(defaultValue, null))
                throw new global::System.ArgumentNullException("defaultValue", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = defaultValue.__Instance;
            var __ret = new Fentato.Interface.BRect.__Internal();
            __Internal.GetRect(new IntPtr(&__ret), __Instance, name, __arg1);
            return Fentato.Interface.BRect.__CreateInstance(__ret);
        }
        
        /// <summary>
        /// Same in-pointer and out-buffer pairing, for BPoint.
        /// </summary>
        public Fentato.Interface.BPoint GetPoint(string name, int index, Fentato.Interface.BPoint defaultValue)
        {
            if (ReferenceEquals(defaultValue, null))
                throw new global::System.ArgumentNullException("defaultValue", "Cannot be null because it is a C++ reference (&).");
            var __arg2 = defaultValue.__Instance;
            var __ret = new Fentato.Interface.BPoint.__Internal();
            __Internal.GetPoint(new IntPtr(&__ret), __Instance, name, index, __arg2);
            return Fentato.Interface.BPoint.__CreateInstance(__ret);
        }
        
        public Fentato.Interface.BPoint GetPoint(string name, Fentato.Interface.BPoint defaultValue)
        {
            if (ReferenceEquals(defaultValue, null))
                throw new global::System.ArgumentNullException("defaultValue", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = defaultValue.__Instance;
            var __ret = new Fentato.Interface.BPoint.__Internal();
            __Internal.GetPoint(new IntPtr(&__ret), __Instance, name, __arg1);
            return Fentato.Interface.BPoint.__CreateInstance(__ret);
        }
        
        /// <summary>
        /// Same in-pointer and out-buffer pairing, for BSize.
        /// </summary>
        public Fentato.Interface.BSize GetSize(string name, int index, Fentato.Interface.BSize defaultValue)
        {
            if (ReferenceEquals(defaultValue, null))
                throw new global::System.ArgumentNullException("defaultValue", "Cannot be null because it is a C++ reference (&).");
            var __arg2 = defaultValue.__Instance;
            var __ret = new Fentato.Interface.BSize.__Internal();
            __Internal.GetSize(new IntPtr(&__ret), __Instance, name, index, __arg2);
            return Fentato.Interface.BSize.__CreateInstance(__ret);
        }
        
        public Fentato.Interface.BSize GetSize(string name, Fentato.Interface.BSize defaultValue)
        {
            if (ReferenceEquals(defaultValue, null))
                throw new global::System.ArgumentNullException("defaultValue", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = defaultValue.__Instance;
            var __ret = new Fentato.Interface.BSize.__Internal();
            __Internal.GetSize(new IntPtr(&__ret), __Instance, name, __arg1);
            return Fentato.Interface.BSize.__CreateInstance(__ret);
        }
        
        /// <summary>
        /// Each SetX forwards name and value and returns the native int unchanged.
        /// </summary>
        public int SetBool(string name, bool value)
        {
            var __ret = __Internal.SetBool(__Instance, name, value);
            return __ret;
        }
        
        public int SetInt8(string name, sbyte value)
        {
            var __ret = __Internal.SetInt8(__Instance, name, value);
            return __ret;
        }
        
        public int SetUInt8(string name, byte value)
        {
            var __ret = __Internal.SetUInt8(__Instance, name, value);
            return __ret;
        }
        
        public int SetInt16(string name, short value)
        {
            var __ret = __Internal.SetInt16(__Instance, name, value);
            return __ret;
        }
        
        public int SetUInt16(string name, ushort value)
        {
            var __ret = __Internal.SetUInt16(__Instance, name, value);
            return __ret;
        }
        
        public int SetInt32(string name, int value)
        {
            var __ret = __Internal.SetInt32(__Instance, name, value);
            return __ret;
        }
        
        public int SetUInt32(string name, uint value)
        {
            var __ret = __Internal.SetUInt32(__Instance, name, value);
            return __ret;
        }
        
        public int SetInt64(string name, long value)
        {
            var __ret = __Internal.SetInt64(__Instance, name, value);
            return __ret;
        }
        
        public int SetUInt64(string name, ulong value)
        {
            var __ret = __Internal.SetUInt64(__Instance, name, value);
            return __ret;
        }
        
        /// <summary>
        /// The colour is copied by value out of the wrapper's native memory, so a null value is
        /// rejected before the dereference.
        /// </summary>
        public int SetColor(string name, Fentato.Interface.RgbColor value)
        {
            if (ReferenceEquals(value, null))
                throw new global::System.ArgumentNullException("value", "Cannot be null because it is passed by value.");
            var __arg1 = value.__Instance;
            var __ret = __Internal.SetColor(__Instance, name, *(Fentato.Interface.RgbColor.__Internal*) __arg1);
            return __ret;
        }
        
        public int SetPointer(string name, IntPtr value)
        {
            var __ret = __Internal.SetPointer(__Instance, name, value);
            return __ret;
        }
        
        /// <summary>
        /// The managed string is marshalled by the __Internal.SetString declaration. The BString
        /// overload below passes a native pointer instead and rejects null.
        /// </summary>
        public int SetString(string name, string @string)
        {
            var __ret = __Internal.SetString(__Instance, name, @string);
            return __ret;
        }
        
        public int SetString(string name, Fentato.Support.BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = @string.__Instance;
            var __ret = __Internal.SetString(__Instance, name, __arg1);
            return __ret;
        }
        
        public int SetFloat(string name, float value)
        {
            var __ret = __Internal.SetFloat(__Instance, name, value);
            return __ret;
        }
        
        public int SetDouble(string name, double value)
        {
            var __ret = __Internal.SetDouble(__Instance, name, value);
            return __ret;
        }
        
        public int SetAlignment(string name, Fentato.Interface.BAlignment value)
        {
            if (ReferenceEquals(value, null))
                throw new global::System.ArgumentNullException("value", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = value.__Instance;
            var __ret = __Internal.SetAlignment(__Instance, name, __arg1);
            return __ret;
        }
        
        public int SetPoint(string name, Fentato.Interface.BPoint value)
        {
            if (ReferenceEquals(value, null))
                throw new global::System.ArgumentNullException("value", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = value.__Instance;
            var __ret = __Internal.SetPoint(__Instance, name, __arg1);
            return __ret;
        }
        
        public int SetRect(string name, Fentato.Interface.BRect value)
        {
            if (ReferenceEquals(value, null))
                throw new global::System.ArgumentNullException("value", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = value.__Instance;
            var __ret = __Internal.SetRect(__Instance, name, __arg1);
            return __ret;
        }
        
        public int SetSize(string name, Fentato.Interface.BSize value)
        {
            if (ReferenceEquals(value, null))
                throw new global::System.ArgumentNullException("value", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = value.__Instance;
            var __ret = __Internal.SetSize(__Instance, name, __arg1);
            return __ret;
        }
        
        /// <summary>
        /// fixedSize defaults to true and count to 1; both are forwarded to native SetData along
        /// with the raw data pointer.
        /// </summary>
        public int SetData(string name, uint type, IntPtr data, long numBytes, bool fixedSize = true, int count = 1)
        {
            var __ret = __Internal.SetData(__Instance, name, type, data, numBytes, fixedSize, count);
            return __ret;
        }
        
        /// <summary>
        /// Each conversion constructs a new BMessage from what; for example, assigning 42u to a
        /// BMessage variable runs new BMessage(42). The result is a fresh IDisposable object, not a
        /// cached one.
        /// </summary>
        public static implicit operator global::Fentato.App.BMessage(uint what)
        {
            var _1 = new global::Fentato.App.BMessage(what);
            return _1;
        }
        
        /// <summary>
        /// Convenience overload: it supplies a local for countFound and discards whatever the
        /// native call writes there.
        /// </summary>
        public int GetInfo(uint typeRequested, int index, char** nameFound, ref uint typeFound)
        {
            int _fixedSize = 0;
            return GetInfo(typeRequested, index, nameFound, ref typeFound, ref _fixedSize);
        }

        public int GetInfo(uint typeRequested, int index, char** nameFound, ref uint typeFound, ref int countFound)
        {
            // fixed pins typeFound and countFound so the native call can write through their
            // addresses. The written values become visible through the ref arguments.
            fixed (uint* __typeFound = &typeFound)
            fixed (int* __countFound = &countFound)
            {
                // nameFound is reinterpreted as sbyte** with no conversion, and the native call
                // writes a pointer into it.
                return __Internal.GetInfo(__Instance, typeRequested, index, (sbyte**) nameFound, __typeFound, __countFound);
            }
        }
        
        /// <summary>
        /// Name-based convenience form; the count written by the native call lands in a local and
        /// is dropped.
        /// </summary>
        public int GetInfo(string name, ref uint typeFound)
        {
            int _fixedSize = 0;
            return GetInfo(name, ref typeFound, ref _fixedSize);
        }

        public int GetInfo(string name, ref uint typeFound, ref int countFound)
        {
            // Both outputs are pinned for the duration of the native call.
            fixed (uint* __typeFound = &typeFound)
            fixed (int* __countFound = &countFound)
            {
                return __Internal.GetInfo(__Instance, name, __typeFound, __countFound);
            }
        }
        
        /// <summary>
        /// The size written by the native call goes into a local and is discarded; only the int
        /// result is returned.
        /// </summary>
        public int Flatten(global::Fentato.Support.IBDataIO stream)
        {
            long flatSize = 0;
            int __ret = Flatten(stream, ref flatSize);
            return __ret;
        }

        public int Flatten(global::Fentato.Support.IBDataIO stream, ref long size)
        {
            // Uses the stream's __PointerToBDataIO, or zero when stream is null.
            var __arg0 = ReferenceEquals(stream, null) ? global::System.IntPtr.Zero : stream.__PointerToBDataIO;
            // size is pinned so the native call can write the flattened size into it.
            fixed (long* __size = &size)
            {
                return __Internal.Flatten(__Instance, __arg0, __size);
            }
        }
        
        /// <summary>
        /// specifier defaults to null. This overload does not return what, and it passes null for
        /// property.
        /// </summary>
        public int GetCurrentSpecifier(ref int index, global::Fentato.App.BMessage specifier = default(global::Fentato.App.BMessage))
        {
            int _what = 0;
            return GetCurrentSpecifier(ref index, specifier, ref _what, null);
        }

        public int GetCurrentSpecifier(ref int index, global::Fentato.App.BMessage specifier, ref int what, char** property)
        {
            // A null specifier goes to the native side as a zero pointer.
            var __arg1 = ReferenceEquals(specifier, null) ? global::System.IntPtr.Zero : specifier.__Instance;
            // index and what are pinned so the native call can update both.
            fixed (int* __index = &index)
            fixed (int* __what = &what)
            {
                return __Internal.GetCurrentSpecifier(__Instance, __index, __arg1, __what, (sbyte**) property);
            }
        }
        
        /// <summary>
        /// Reached from native code through the thunk in patched vtable slot 1. It recovers the
        /// managed BMessage for the native pointer through __GetInstance and calls Dispose(true,
        /// true).
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __target = (global::Fentato.App.BMessage) __GetInstance(__instance);
            __target.Dispose(true, true);
        }
        
        internal virtual CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // Lazily builds a one-entry table list from the pointer stored at offset 0 of the
                // native object, which is its current vtable pointer.
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[]{*(global::System.IntPtr*) (__Instance + 0)};
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }
        
        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            // Only tables still flagged as transient are replaced, so an instance whose tables are
            // already set up is not redirected a second time.
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }
        
        /// <summary>
        /// Weak map from native address to the BMessage wrapper, working in the same way as the
        /// nested types' maps.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<global::Fentato.App.BMessage>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, System.WeakReference<global::Fentato.App.BMessage>>();
        
        #region VTables
        
        /// <summary>
        /// Builds the managed copies of BMessage's native vtable once and installs them on
        /// instances. Its static constructor prepares the single thunk that routes slot 1 to
        /// _dtorDelegateHook.
        /// </summary>
        internal static unsafe class VTableLoader
        {
            /// <summary>
            /// Volatile, so the unlocked check in SetupVTables sees the true written by another
            /// thread once the tables are built.
            /// </summary>
            private static volatile bool initialized;
            
            /// <summary>
            /// One element, because only BMessage's own table is handled; the same holds for the
            /// destructor-only array below.
            /// </summary>
            private static readonly nint*[] ManagedVTables = new nint*[1];
            
            private static readonly nint*[] ManagedVTablesDtorOnly = new nint*[1];
            
            // Class: BMessage
            private static readonly nint[] Thunks = new nint[1];
            
            /// <summary>
            /// Shared description returned to every caller. It is built from the first instance
            /// passed in and is not rebuilt afterwards.
            /// </summary>
            private static CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Collects whatever handles CloneTable adds. Because it is static, they live as long
            /// as the type.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new();
            
            static VTableLoader()
            {
                // Class: BMessage
                global::Fentato.App.BMessage._dtorDelegateInstance += new global::Fentato.App.Delegates.Action___IntPtr(global::Fentato.App.BMessage._dtorDelegateHook);
                // A pointer from GetFunctionPointerForDelegate stays valid only while its delegate
                // is reachable; here the delegate is held in the static _dtorDelegateInstance.
                Thunks[0] = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(global::Fentato.App.BMessage._dtorDelegateInstance);
            }

            public static CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance,
                bool destructorOnly = false)
            {
                // Double-checked locking: the cheap volatile read skips the lock once setup is
                // done, and the second check under the lock stops two racing threads from both
                // building the tables.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {

                            // Class: BMessage
                            VTables.Tables = new IntPtr[] { *(IntPtr*)(instance + 0) };
                            // One delegate array per handled table, so one array here.
                            VTables.Methods = new Delegate[1][];
                            
                            // Clones the first instance's native table, passing the arguments 0, 7
                            // and 2 as they stand, then overwrites slot 1 with the thunk.
                            ManagedVTablesDtorOnly[0] =
                                CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 7, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            // The full table receives the same slot-1 patch, so in this class the
                            // two tables differ only in being separate copies.
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 7, 2);
                            ManagedVTables[0][1] = Thunks[0];

                            // Seven entries, matching the 7 passed to CloneTable.
                            VTables.Methods[0] = new Delegate[7];
                            // Set last, after both tables are filled, so a thread that reads true
                            // through the volatile field finds complete tables.
                            initialized = true;
                        }
                    }
                }

                // Every call, including the first, swaps the instance's table pointer at offset 0
                // for a shared managed copy; destructorOnly chooses which copy.
                if (destructorOnly)
                {
                    *(IntPtr*)(instance + 0) = (IntPtr) ManagedVTablesDtorOnly[0];
                }
                else
                {
                    *(IntPtr*)(instance + 0) = (IntPtr) ManagedVTables[0];
                }

                // Every instance receives the same shared VTables object.
                return VTables;
            }
        }
        
        #endregion
    }
}
