/*
 * Wraps a native string list object that lives in unmanaged memory and exposes its list operations
 * to C# through the nested __Internal entry points in the "be" and "FentatoGlue" libraries. Each
 * wrapper holds the native address in __Instance and registers itself in the native-to-managed map
 * shared through BFlattenable, so a raw native pointer can be turned back into the same C# object.
 * The nested VTableLoader clones the native virtual table once and swaps in thunks, so native
 * virtual calls for flattening, type codes and destruction reach the C# overrides through that
 * map. Constructors allocate, record the mapping, run the native constructor and only then install
 * tables, and Dispose undoes those steps in reverse.
 */
namespace Fentato.Support
{
    using Fentato.App;
    using Fentato.Interface;
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    
    public unsafe class BStringList : BFlattenable, IDisposable
    {
        /// <summary>
        /// Mirrors the native object's memory layout: 48 bytes, with the virtual table pointer at
        /// offset 0 followed by the embedded list storage. sizeof(__Internal) is the size allocated
        /// for every native instance, so the field order and the declared size must stay as they
        /// are.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 48)]
        public struct __Internal
        {
            /// <summary>
            /// Holds the address of the object's virtual table. Dispose, the __VTables getter and
            /// VTableLoader all read or overwrite this first pointer-sized word directly through
            /// __Instance.
            /// </summary>
            internal global::System.IntPtr vptr_BFlattenable;
            
            internal global::Fentato.Support.BList.__Internal fStrings;
            
            /// <summary>
            /// Runs the native constructor in place on memory the caller has already allocated.
            /// count is passed through unchanged from the public constructor, whose default is 20.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringListC2Ei")]
            internal static extern void ctor(global::System.IntPtr __instance, int count);
            
            /// <summary>
            /// Runs the native copy constructor, building a new object at __instance from the one
            /// at other. Both the public copy constructor and __CopyValue use it.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringListC2ERKS_")]
            internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr other);
            
            /// <summary>
            /// Each Add, Remove, Replace, Swap and Move entry returns a C++ bool marshalled as a
            /// single byte (UnmanagedType.I1) rather than the default four-byte BOOL. The return
            /// attribute must therefore stay paired with these signatures.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList3AddERK7BStringi")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Add(global::System.IntPtr __instance, global::System.IntPtr @string, int index);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList3AddERK7BString")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Add(global::System.IntPtr __instance, global::System.IntPtr @string);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList3AddERKS_i")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Add_1(global::System.IntPtr __instance, global::System.IntPtr list, int index);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList3AddERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Add_1(global::System.IntPtr __instance, global::System.IntPtr list);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList6RemoveERK7BStringb")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Remove(global::System.IntPtr __instance, global::System.IntPtr @string, bool ignoreCase);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList6RemoveERKS_b")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Remove_1(global::System.IntPtr __instance, global::System.IntPtr list, bool ignoreCase);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList6RemoveEi")]
            internal static extern void Remove_2(global::System.IntPtr @return, global::System.IntPtr __instance, int index);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList6RemoveEii")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Remove(global::System.IntPtr __instance, int index, int count);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList7ReplaceEiRK7BString")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Replace(global::System.IntPtr __instance, int index, global::System.IntPtr @string);
            
            /// <summary>
            /// Takes only the instance pointer and changes the list in place. Sort, Swap and Move
            /// likewise act on the same native object rather than on a copy.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList9MakeEmptyEv")]
            internal static extern void MakeEmpty(global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList4SortEb")]
            internal static extern void Sort(global::System.IntPtr __instance, bool ignoreCase);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList4SwapEii")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Swap(global::System.IntPtr __instance, int indexA, int indexB);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList4MoveEii")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Move(global::System.IntPtr __instance, int fromIndex, int toIndex);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK11BStringList8StringAtEi")]
            internal static extern void StringAt(global::System.IntPtr @return, global::System.IntPtr __instance, int index);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK11BStringList5FirstEv")]
            internal static extern void First(global::System.IntPtr @return, global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK11BStringList4LastEv")]
            internal static extern void Last(global::System.IntPtr @return, global::System.IntPtr __instance);
            
            /// <summary>
            /// This entry point is bound from FentatoGlue rather than be, so both libraries must be
            /// loadable for HasString to work.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK11BStringList9HasStringERK7BStringb")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool HasString(global::System.IntPtr __instance, global::System.IntPtr @string, bool ignoreCase);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK11BStringList7IndexOfERK7BStringb")]
            internal static extern int IndexOf(global::System.IntPtr __instance, global::System.IntPtr @string, bool ignoreCase);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK11BStringList12CountStringsEv")]
            internal static extern int CountStrings(global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK11BStringList7IsEmptyEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsEmpty(global::System.IntPtr __instance);
            
            /// <summary>
            /// The CppSharp custom marshaller converts separator to a UTF-8 byte string before the
            /// call, and length is forwarded exactly as given.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK11BStringList4JoinEPKci")]
            internal static extern void Join(global::System.IntPtr @return, global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string separator, int length);
            
            /// <summary>
            /// func is a raw native function pointer. The public DoForEach overloads produce it
            /// from a delegate with Marshal.GetFunctionPointerForDelegate.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList9DoForEachEPFbRK7BStringE")]
            internal static extern void DoForEach(global::System.IntPtr __instance, global::System.IntPtr func);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN11BStringList9DoForEachEPFbRK7BStringPvES3_")]
            internal static extern void DoForEach(global::System.IntPtr __instance, global::System.IntPtr func, global::System.IntPtr arg2);
            
            /// <summary>
            /// Computes equality natively from two object addresses. The public operator== handles
            /// nulls before it reaches this call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK11BStringListeqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr other);
            
            /// <summary>
            /// Like HasString, the inequality operator is resolved from FentatoGlue, not be.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK11BStringListneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr other);
        }
        
        /// <summary>
        /// These seven static fields root the hook delegates whose function pointers VTableLoader
        /// stores in Thunks. A pointer from Marshal.GetFunctionPointerForDelegate stays valid only
        /// while its delegate is alive, so the fields must not be cleared.
        /// </summary>
        private static global::Fentato.Support.Delegates.Func_bool___IntPtr _IsFixedSizeDelegateInstance;
        
        private static global::Fentato.Support.Delegates.Func_uint___IntPtr _TypeCodeDelegateInstance;
        
        private static global::Fentato.Support.Delegates.Func_long___IntPtr _FlattenedSizeDelegateInstance;
        
        private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr_long _FlattenDelegateInstance;
        
        private static global::Fentato.Support.Delegates.Func_bool___IntPtr_uint _AllowsTypeCodeDelegateInstance;
        
        private static global::Fentato.Support.Delegates.Func_int___IntPtr_uint___IntPtr_long _UnflattenDelegateInstance;
        
        private static global::Fentato.Support.Delegates.Action___IntPtr _dtorDelegateInstance;
        
        /// <summary>
        /// Wraps an existing native address without copying it, taking ownership or recording it in
        /// the native-to-managed map, and IntPtr.Zero yields null. Unless skipVTables is set, the
        /// protected constructor installs the destructor-only table.
        /// </summary>
        internal static new global::Fentato.Support.BStringList __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new global::Fentato.Support.BStringList(native.ToPointer(), skipVTables);
        }
        
        /// <summary>
        /// Returns the wrapper already mapped to native if there is one, so the same address keeps
        /// yielding the same C# object. Otherwise it builds a new non-owning wrapper and records it
        /// only when saveInstance is true. The cast throws InvalidCastException if the map holds a
        /// different BFlattenable type for that address.
        /// </summary>
        internal static new global::Fentato.Support.BStringList __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            global::Fentato.Support.BFlattenable managed;
            if (global::Fentato.Support.BFlattenable.__TryGetNativeToManagedMapping(native, out managed))
                return (global::Fentato.Support.BStringList) managed;
            global::Fentato.Support.BStringList result = global::Fentato.Support.BStringList.__CreateInstance(native, skipVTables);
            if (saveInstance)
                global::Fentato.Support.BFlattenable.__RecordNativeToManagedMapping((global::System.IntPtr) native, result);
            return result;
        }
        
        /// <summary>
        /// Every native-to-managed hook goes through this lookup. It throws when the address was
        /// never recorded, for example for a wrapper from __CreateInstance made without
        /// saveInstance. For owning wrappers it calls SetupVTables, which replaces the tables only
        /// when the current ones are transient.
        /// </summary>
        internal static new global::Fentato.Support.BStringList __GetInstance(global::System.IntPtr native)
        {
            global::Fentato.Support.BFlattenable result;
            if (!global::Fentato.Support.BFlattenable.__TryGetNativeToManagedMapping(native, out result))
                throw new global::System.Exception("No managed instance was found");
            if (((global::Fentato.Support.BStringList) result).__ownsNativeInstance)
                ((global::Fentato.Support.BStringList) result).SetupVTables();
            return ((global::Fentato.Support.BStringList) result);
        }
        
        /// <summary>
        /// Builds an owning wrapper from a struct value by copy-constructing it into new unmanaged
        /// memory through __CopyValue.
        /// </summary>
        internal static new global::Fentato.Support.BStringList __CreateInstance(global::Fentato.Support.BStringList.__Internal native, bool skipVTables = false)
        {
            return new global::Fentato.Support.BStringList(native, skipVTables);
        }
        
        /// <summary>
        /// Allocates sizeof(__Internal) bytes of unmanaged memory and runs the native copy
        /// constructor from the address of the by-value parameter, which lives on this method's
        /// stack. The returned memory belongs to the caller, and the private constructor below
        /// marks it as owned so that Dispose frees it.
        /// </summary>
        private static void* __CopyValue(global::Fentato.Support.BStringList.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BStringList.__Internal));
            global::Fentato.Support.BStringList.__Internal.cctor(ret, new global::System.IntPtr(&native));
            return ret.ToPointer();
        }
        
        /// <summary>
        /// The constructor chain runs first with the copied pointer. By the time this body marks
        /// ownership and records the mapping, the destructor-only table is already installed,
        /// unless skipVTables was true.
        /// </summary>
        private BStringList(global::Fentato.Support.BStringList.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            global::Fentato.Support.BFlattenable.__RecordNativeToManagedMapping(__Instance, this);
        }
        
        /// <summary>
        /// All constructors share this one. The public ones pass null so the base is initialized
        /// without an object, then allocate and construct the native memory themselves. They call
        /// SetupVTables only afterwards, because the table pointer exists only once the native
        /// constructor has run.
        /// </summary>
        protected BStringList(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
            SetupVTables(true);
        }
        
        /// <summary>
        /// The order matters. Memory is allocated, ownership is set and the mapping is recorded
        /// before the native constructor and SetupVTables run, because every thunk finds this
        /// object through __GetInstance. The argument to SetupVTables is true only for the exact
        /// BStringList type, which gets the destructor-only table. Any subclass gets the full
        /// managed table, so native virtual calls reach its overrides.
        /// </summary>
        public BStringList(int count = 20)
            : this((void*) null, false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BStringList.__Internal));
            __ownsNativeInstance = true;
            global::Fentato.Support.BFlattenable.__RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Support.BStringList.__Internal.ctor(__Instance, count);
            SetupVTables(this.GetType().FullName == "Fentato.Support.BStringList");
        }
        
        /// <summary>
        /// other must be non-null because its address is passed to the native copy constructor. The
        /// new object gets its own allocation, so disposing one list does not free the other.
        /// </summary>
        public BStringList(global::Fentato.Support.BStringList other)
            : this((void*) null, false)
        {
            if (ReferenceEquals(other, null))
                throw new global::System.ArgumentNullException("other", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = other.__Instance;
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Support.BStringList.__Internal));
            __ownsNativeInstance = true;
            global::Fentato.Support.BFlattenable.__RecordNativeToManagedMapping(__Instance, this);
            global::Fentato.Support.BStringList.__Internal.cctor(__Instance, __arg0);
            SetupVTables(this.GetType().FullName == "Fentato.Support.BStringList");
        }
        
        /// <summary>
        /// On the finalizer path, the native destructor runs only when this wrapper owns the native
        /// memory, and disposing is passed as false.
        /// </summary>
        ~BStringList()
        {
            Dispose(false, __ownsNativeInstance);
        }
        
        /// <summary>
        /// Returns early once __Instance is zero, so a second Dispose, or a finalizer after
        /// Dispose, does nothing. The mapping is removed first. Then the object's first word is set
        /// back to the native table held in __VTables, so the destructor, called through slot 6 of
        /// that table, runs on an object that again points at native functions. Memory is freed
        /// only if this wrapper allocated it.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<global::Fentato.Support.BFlattenable> native;
            global::Fentato.Support.BFlattenable.NativeToManagedMap.TryRemove(__Instance, out native);
            *(void**)((byte*)__Instance + 0) = (void*) __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Fentato.Support.Delegates.Action___IntPtr>(0, 6)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }
        
        /// <summary>
        /// Passes the BString's native address by reference. A null argument is rejected up front
        /// because the native parameter is a reference, and the same check appears in every method
        /// that takes a BString or a BStringList.
        /// </summary>
        public bool Add(global::Fentato.Support.BString @string, int index)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            var __ret = __Internal.Add(__Instance, __arg0, index);
            return __ret;
        }
        
        public bool Add(global::Fentato.Support.BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            var __ret = __Internal.Add(__Instance, __arg0);
            return __ret;
        }
        
        /// <summary>
        /// Inserts the contents of another list at index. That list's native object is passed by
        /// address and is neither copied nor disposed here.
        /// </summary>
        public bool Add(global::Fentato.Support.BStringList list, int index)
        {
            if (ReferenceEquals(list, null))
                throw new global::System.ArgumentNullException("list", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = list.__Instance;
            var __ret = __Internal.Add_1(__Instance, __arg0, index);
            return __ret;
        }
        
        public bool Add(global::Fentato.Support.BStringList list)
        {
            if (ReferenceEquals(list, null))
                throw new global::System.ArgumentNullException("list", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = list.__Instance;
            var __ret = __Internal.Add_1(__Instance, __arg0);
            return __ret;
        }
        
        public bool Remove(global::Fentato.Support.BString @string, bool ignoreCase = false)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            var __ret = __Internal.Remove(__Instance, __arg0, ignoreCase);
            return __ret;
        }
        
        public bool Remove(global::Fentato.Support.BStringList list, bool ignoreCase = false)
        {
            if (ReferenceEquals(list, null))
                throw new global::System.ArgumentNullException("list", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = list.__Instance;
            var __ret = __Internal.Remove_1(__Instance, __arg0, ignoreCase);
            return __ret;
        }
        
        /// <summary>
        /// The native result is written into __ret, a BString.__Internal on this method's stack. It
        /// is wrapped with BString.__CreateInstance, and the native destructor then runs on the
        /// stack temporary before returning, so the wrapper is all the caller keeps. StringAt,
        /// First, Last and Join follow the same three steps.
        /// </summary>
        public global::Fentato.Support.BString Remove(int index)
        {
            var __ret = new global::Fentato.Support.BString.__Internal();
            global::Fentato.Support.BStringList.__Internal.Remove_2(new IntPtr(&__ret), __Instance, index);
            var ____retMarshal = global::Fentato.Support.BString.__CreateInstance(__ret);
            global::Fentato.Support.BString.__Internal.dtor(new IntPtr(&__ret));
            return ____retMarshal;
        }
        
        /// <summary>
        /// This two-int overload removes a range and returns the native bool, unlike Remove(int),
        /// which returns the removed string.
        /// </summary>
        public bool Remove(int index, int count)
        {
            var __ret = __Internal.Remove(__Instance, index, count);
            return __ret;
        }
        
        public bool Replace(int index, global::Fentato.Support.BString @string)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg1 = @string.__Instance;
            var __ret = __Internal.Replace(__Instance, index, __arg1);
            return __ret;
        }
        
        public void MakeEmpty()
        {
            __Internal.MakeEmpty(__Instance);
        }
        
        public void Sort(bool ignoreCase = false)
        {
            __Internal.Sort(__Instance, ignoreCase);
        }
        
        public bool Swap(int indexA, int indexB)
        {
            var __ret = __Internal.Swap(__Instance, indexA, indexB);
            return __ret;
        }
        
        public bool Move(int fromIndex, int toIndex)
        {
            var __ret = __Internal.Move(__Instance, fromIndex, toIndex);
            return __ret;
        }
        
        /// <summary>
        /// index is passed to the native call without any range test on this side, so how an
        /// out-of-range index is handled is decided natively.
        /// </summary>
        public global::Fentato.Support.BString StringAt(int index)
        {
            var __ret = new global::Fentato.Support.BString.__Internal();
            global::Fentato.Support.BStringList.__Internal.StringAt(new IntPtr(&__ret), __Instance, index);
            var ____retMarshal = global::Fentato.Support.BString.__CreateInstance(__ret);
            global::Fentato.Support.BString.__Internal.dtor(new IntPtr(&__ret));
            return ____retMarshal;
        }
        
        public global::Fentato.Support.BString First()
        {
            var __ret = new global::Fentato.Support.BString.__Internal();
            global::Fentato.Support.BStringList.__Internal.First(new IntPtr(&__ret), __Instance);
            var ____retMarshal = global::Fentato.Support.BString.__CreateInstance(__ret);
            global::Fentato.Support.BString.__Internal.dtor(new IntPtr(&__ret));
            return ____retMarshal;
        }
        
        public global::Fentato.Support.BString Last()
        {
            var __ret = new global::Fentato.Support.BString.__Internal();
            global::Fentato.Support.BStringList.__Internal.Last(new IntPtr(&__ret), __Instance);
            var ____retMarshal = global::Fentato.Support.BString.__CreateInstance(__ret);
            global::Fentato.Support.BString.__Internal.dtor(new IntPtr(&__ret));
            return ____retMarshal;
        }
        
        /// <summary>
        /// ignoreCase defaults to false, as it does for Remove, IndexOf and Sort, and the string is
        /// passed by native address.
        /// </summary>
        public bool HasString(global::Fentato.Support.BString @string, bool ignoreCase = false)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            var __ret = __Internal.HasString(__Instance, __arg0, ignoreCase);
            return __ret;
        }
        
        /// <summary>
        /// Returns the native int unchanged; a not-found result is not translated here.
        /// </summary>
        public int IndexOf(global::Fentato.Support.BString @string, bool ignoreCase = false)
        {
            if (ReferenceEquals(@string, null))
                throw new global::System.ArgumentNullException("@string", "Cannot be null because it is a C++ reference (&).");
            var __arg0 = @string.__Instance;
            var __ret = __Internal.IndexOf(__Instance, __arg0, ignoreCase);
            return __ret;
        }
        
        public int CountStrings()
        {
            var __ret = __Internal.CountStrings(__Instance);
            return __ret;
        }
        
        public bool IsEmpty()
        {
            var __ret = __Internal.IsEmpty(__Instance);
            return __ret;
        }
        
        /// <summary>
        /// length defaults to -1 and is forwarded unchanged along with the UTF-8 separator. The
        /// joined BString comes back through the same stack-temporary steps as Remove(int).
        /// </summary>
        public global::Fentato.Support.BString Join(string separator, int length = -1)
        {
            var __ret = new global::Fentato.Support.BString.__Internal();
            global::Fentato.Support.BStringList.__Internal.Join(new IntPtr(&__ret), __Instance, separator, length);
            var ____retMarshal = global::Fentato.Support.BString.__CreateInstance(__ret);
            global::Fentato.Support.BString.__Internal.dtor(new IntPtr(&__ret));
            return ____retMarshal;
        }
        
        /// <summary>
        /// A null delegate becomes a null function pointer. Otherwise the delegate is converted
        /// with Marshal.GetFunctionPointerForDelegate, and the native list calls back through that
        /// pointer.
        /// </summary>
        public void DoForEach(global::Fentato.Support.Delegates.Func_bool___IntPtr func)
        {
            var __func0 = func == null ? new global::System.IntPtr(null) : Marshal.GetFunctionPointerForDelegate<global::Fentato.Support.Delegates.Func_bool___IntPtr>(func);
            __Internal.DoForEach(__Instance, __func0);
        }
        
        /// <summary>
        /// arg2 is passed to the native call unchanged, as the argument that travels with func.
        /// </summary>
        public void DoForEach(global::Fentato.Support.Delegates.Func_bool___IntPtr___IntPtr func, global::System.IntPtr arg2)
        {
            var __func0 = func == null ? new global::System.IntPtr(null) : Marshal.GetFunctionPointerForDelegate<global::Fentato.Support.Delegates.Func_bool___IntPtr___IntPtr>(func);
            __Internal.DoForEach(__Instance, __func0, arg2);
        }
        
        /// <summary>
        /// Nulls are handled first: two nulls compare equal and exactly one null compares unequal,
        /// so the native comparison only ever sees two live objects. For example, null == list
        /// returns false without any native call.
        /// </summary>
        public static bool operator==(global::Fentato.Support.BStringList __op, global::Fentato.Support.BStringList other)
        {
            var __opIsNull0 = ReferenceEquals(__op, null);
            var __opOtherIsNull0 = ReferenceEquals(other, null);
            if (__opIsNull0 || __opOtherIsNull0)
                return __opIsNull0 && __opOtherIsNull0;
            var __arg0 = __op.__Instance;
            var __arg1 = other.__Instance;
            var __ret = __Internal.OperatorEqualEqual(__arg0, __arg1);
            return __ret;
        }
        
        /// <summary>
        /// obj as BStringList yields null for any other type. Since this is not null, the operator
        /// then returns false, while a BStringList argument is compared natively.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == (obj as global::Fentato.Support.BStringList);
        }
        
        /// <summary>
        /// Mirrors operator== for nulls, returning true for one null and false for two. For two
        /// live objects it calls a separate native inequality entry rather than negating the
        /// equality result.
        /// </summary>
        public static bool operator!=(global::Fentato.Support.BStringList __op, global::Fentato.Support.BStringList other)
        {
            var __opIsNull0 = ReferenceEquals(__op, null);
            var __opOtherIsNull0 = ReferenceEquals(other, null);
            if (__opIsNull0 || __opOtherIsNull0)
                return !(__opIsNull0 && __opOtherIsNull0);
            var __arg0 = __op.__Instance;
            var __arg1 = other.__Instance;
            var __ret = __Internal.OperatorExclaimEqual(__arg0, __arg1);
            return __ret;
        }
        
        /// <summary>
        /// Calls slot 0 of the native table captured at load time, not the object's current table.
        /// A subclass calling base.IsFixedSize() therefore reaches the native implementation
        /// instead of looping back into its own override through the thunk. TypeCode,
        /// FlattenedSize, Flatten and Unflatten use slots 1, 2, 3 and 5 the same way.
        /// </summary>
        public override bool IsFixedSize()
        {
            return this.__VTables.GetMethodDelegate<Fentato.Support.Delegates.Func_bool___IntPtr>(0, 0)(__Instance);
        }
        
        public override uint TypeCode()
        {
            return this.__VTables.GetMethodDelegate<Fentato.Support.Delegates.Func_uint___IntPtr>(0, 1)(__Instance);
        }
        
        /// <summary>
        /// Slot 4 of the managed table holds the AllowsTypeCode thunk, but this override does not
        /// call slot 4; it defers to the BFlattenable implementation.
        /// </summary>
        public override bool AllowsTypeCode(uint code)
        {
            return base.AllowsTypeCode(code);
        }
        
        public override long FlattenedSize()
        {
            return this.__VTables.GetMethodDelegate<Fentato.Support.Delegates.Func_long___IntPtr>(0, 2)(__Instance);
        }
        
        public override int Flatten(global::System.IntPtr buffer, long size)
        {
            return this.__VTables.GetMethodDelegate<Fentato.Support.Delegates.Func_int___IntPtr___IntPtr_long>(0, 3)(__Instance, buffer, size);
        }
        
        /// <summary>
        /// Uses slot 5, which matches Thunks[5] in VTableLoader. Slot 4 belongs to AllowsTypeCode,
        /// so slot numbers do not follow the order in which the overrides appear in this class.
        /// </summary>
        public override int Unflatten(uint code, global::System.IntPtr buffer, long size)
        {
            return this.__VTables.GetMethodDelegate<Fentato.Support.Delegates.Func_int___IntPtr_uint___IntPtr_long>(0, 5)(__Instance, code, buffer, size);
        }
        
        /// <summary>
        /// Lets an int convert implicitly into a new list. For example, BStringList l = 5; calls
        /// the public constructor with count 5 and creates an owning native object that must be
        /// disposed like any other.
        /// </summary>
        public static implicit operator global::Fentato.Support.BStringList(int count)
        {
            return new global::Fentato.Support.BStringList(count);
        }
        
        /// <summary>
        /// Native entry point for slot 0 of the managed table. It resolves the wrapper from the raw
        /// this pointer and calls the virtual method, so a subclass override runs. The other hooks
        /// follow the same pattern for their slots.
        /// </summary>
        private static bool _IsFixedSizeDelegateHook(global::System.IntPtr __instance)
        {
            return __GetInstance(__instance).IsFixedSize();
        }
        
        private static uint _TypeCodeDelegateHook(global::System.IntPtr __instance)
        {
            return __GetInstance(__instance).TypeCode();
        }
        
        private static long _FlattenedSizeDelegateHook(global::System.IntPtr __instance)
        {
            return __GetInstance(__instance).FlattenedSize();
        }
        
        private static int _FlattenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr buffer, long size)
        {
            return __GetInstance(__instance).Flatten(buffer, size);
        }
        
        private static bool _AllowsTypeCodeDelegateHook(global::System.IntPtr __instance, uint code)
        {
            return __GetInstance(__instance).AllowsTypeCode(code);
        }
        
        private static int _UnflattenDelegateHook(global::System.IntPtr __instance, uint code, global::System.IntPtr buffer, long size)
        {
            return __GetInstance(__instance).Unflatten(code, buffer, size);
        }
        
        /// <summary>
        /// Reached when native code destroys the object through slot 7 of a cloned table. It runs
        /// the full Dispose, which removes the mapping, calls the native destructor through slot 6
        /// of the captured table and frees owned memory.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            __GetInstance(__instance).Dispose(disposing: true, callNativeDtor: true);
        }
        
        /// <summary>
        /// On first access, when no tables are recorded yet, captures whatever table pointer the
        /// object holds at offset 0. Dispose relies on this value to restore that table before
        /// destruction.
        /// </summary>
        internal override global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new[]
                    {
                        *((IntPtr*) __Instance + 0)
                    };
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }
        
        #region Virtual table loader
        
        /// <summary>
        /// Replaces the object's table only when the current tables are transient. destructorOnly
        /// chooses between the two clones built by VTableLoader.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
            {
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
        }
        /// <summary>
        /// Builds the cloned tables once per process and installs one of them into the first word
        /// of each object.
        /// </summary>
        internal static class VTableLoader
        {
            /// <summary>
            /// Declared volatile so that a thread reading true in the unlocked check also sees the
            /// table arrays that were filled before the flag was set.
            /// </summary>
            private static volatile bool initialized;
            
            private static unsafe readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
            
            private static unsafe readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
            
            /// <summary>
            /// Holds the function pointers for the seven hooks, indexed 0 to 6. Indexes 0 to 5 go
            /// into slots 0 to 5 of the managed table, and index 6 goes into slot 7.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[7];
            
            private static global::CppSharp.Runtime.VTables VTables;
            
            /// <summary>
            /// Passed to every CloneTable call to hold handles for the unmanaged memory behind the
            /// cloned tables. That memory must outlive every object that points at it.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
            
            #pragma warning disable CS3016
            /// <summary>
            /// Runs before the first SetupVTables call. Each += on a still-null field simply
            /// assigns the hook, and the pointers taken from these rooted delegates stay valid
            /// while the fields hold them.
            /// </summary>
            static unsafe VTableLoader()
            {
                _IsFixedSizeDelegateInstance += _IsFixedSizeDelegateHook;
                _TypeCodeDelegateInstance += _TypeCodeDelegateHook;
                _FlattenedSizeDelegateInstance += _FlattenedSizeDelegateHook;
                _FlattenDelegateInstance += _FlattenDelegateHook;
                _AllowsTypeCodeDelegateInstance += _AllowsTypeCodeDelegateHook;
                _UnflattenDelegateInstance += _UnflattenDelegateHook;
                _dtorDelegateInstance += _dtorDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_IsFixedSizeDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_TypeCodeDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_FlattenedSizeDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_FlattenDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_AllowsTypeCodeDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(_UnflattenDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
            }
            
            /// <summary>
            /// Uses double-checked initialization under a lock on ManagedVTables. The first
            /// instance's current table pointer is captured as the native table for every later
            /// instance, and two clones are then made from that object with the arguments 12 and 2.
            /// The destructor-only clone replaces only slot 7. The full clone replaces slots 0 to 5
            /// and 7 and leaves slot 6 native.
            /// </summary>
            public static global::CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            VTables.Tables = new[]
                            {
                                *((IntPtr*) instance + 0)
                            };
                            // Methods gets one delegate array of 12 entries for table 0, the same
                            // count that is passed to CloneTable.
                            VTables.Methods = new System.Delegate[1][];
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(
                                SafeHandles, instance, 0, 12, 2);
                            ManagedVTablesDtorOnly[0][7] = Thunks[6];
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(
                                SafeHandles, instance, 0, 12, 2);
                            ManagedVTables[0][0] = Thunks[0];
                            ManagedVTables[0][1] = Thunks[1];
                            ManagedVTables[0][2] = Thunks[2];
                            ManagedVTables[0][3] = Thunks[3];
                            ManagedVTables[0][4] = Thunks[4];
                            ManagedVTables[0][5] = Thunks[5];
                            ManagedVTables[0][7] = Thunks[6];
                            VTables.Methods[0] = new System.Delegate[12];
                            // Set last, after both clones and Methods are complete, so no thread
                            // can skip the lock and see partly built tables.
                            initialized = true;
                        }
                    }
                }
                // The object's first word now points at a shared clone, while the returned VTables
                // still records the native table that the overrides and Dispose call into.
                if (destructorOnly)
                    *((IntPtr*) instance + 0) = (IntPtr) ManagedVTablesDtorOnly[0];
                else
                    *((IntPtr*) instance + 0) = (IntPtr) ManagedVTables[0];
                return VTables;
            }
            #pragma warning restore CS3016
        }
        
        #endregion
    }
}
