/*
 * Wraps a native BPath object from the "be" library so managed code can build, re-target, query,
 * compare and flatten paths. Each managed BPath holds a pointer to a 40-byte native block laid out
 * by __Internal. It registers itself in the base class's native-to-managed map and frees that
 * block on Dispose when it owns it. Public constructors allocate the block, run a native
 * constructor, then patch the object's vtable pointer through VTableLoader. Native virtual calls
 * through a patched table land in static hook methods, which find the managed wrapper through the
 * map and call its overridable Flatten-family methods; those methods in turn call the original
 * native slots.
 */
namespace Fentato
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Security;

    namespace Storage
    {
        /// <summary>
        /// Managed handle over one native BPath; __Instance points at the native block, and
        /// __ownsNativeInstance decides whether Dispose frees that block.
        /// </summary>
        public unsafe class BPath : global::Fentato.Support.BFlattenable, IDisposable
        {
            /// <summary>
            /// Wraps an existing native pointer without copying it, taking no ownership and
            /// recording no mapping; a zero pointer gives null. With skipVTables false, the
            /// protected constructor installs the destructor-only table over the object's vtable
            /// pointer.
            /// </summary>
            internal static new global::Fentato.Storage.BPath __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new global::Fentato.Storage.BPath((global::Fentato.Storage.BPath.__Internal*) native, skipVTables);
            }

            /// <summary>
            /// Reuses the wrapper already mapped to this pointer, so one native object keeps one
            /// managed identity. Otherwise it wraps the pointer and records the new wrapper only
            /// when saveInstance is true, so later lookups of an unsaved pointer create fresh
            /// wrappers.
            /// </summary>
            internal static new global::Fentato.Storage.BPath __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                if (global::Fentato.Support.BFlattenable.__TryGetNativeToManagedMapping(native, out var __result0))
                    return (global::Fentato.Storage.BPath) __result0;
                var __result1 = global::Fentato.Storage.BPath.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    global::Fentato.Support.BFlattenable.__RecordNativeToManagedMapping(native, __result1);
                return __result1;
            }
            
            /// <summary>
            /// Used by the hooks, which receive only the raw this pointer from native code. Throws
            /// when the pointer has no mapping, for example for a wrapper made by __CreateInstance
            /// without saving. For owned objects it calls SetupVTables with the full table, which
            /// acts only while the current tables are transient.
            /// </summary>
            internal static new global::Fentato.Storage.BPath __GetInstance(global::System.IntPtr native)
            {
                if (!global::Fentato.Support.BFlattenable.__TryGetNativeToManagedMapping(native, out var managed))
                    throw new global::System.Exception("No managed instance was found");

                var __result0 = (global::Fentato.Storage.BPath) managed;
                if (__result0.__ownsNativeInstance)
                    __result0.SetupVTables();
                return __result0;
            }

            /// <summary>
            /// Takes a native struct by value and makes an owned copy through __CopyValue, so the
            /// caller's struct and the new wrapper never share memory.
            /// </summary>
            internal static new global::Fentato.Storage.BPath __CreateInstance(global::Fentato.Storage.BPath.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Storage.BPath(native, skipVTables);
            }

            private static void* __CopyValue(global::Fentato.Storage.BPath.__Internal native)
            {
                // Allocates sizeof(__Internal), 40 bytes; the native copy constructor then fills
                // it from the address of the by-value parameter.
                var __ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BPath.__Internal));
                global::Fentato.Storage.BPath.__Internal.cctor((global::System.IntPtr) __ret, new global::System.IntPtr(&native));
                return __ret.ToPointer();
            }

            /// <summary>
            /// The chained constructor has already installed the destructor-only table unless
            /// skipVTables is true; ownership and the mapping are added afterwards.
            /// </summary>
            private BPath(global::Fentato.Storage.BPath.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            protected BPath(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
                // Public constructors chain here with null and allocate afterwards, so this early
                // return leaves allocation and vtable setup to them.
                if (native == null)
                    return;
                // For wrapped pointers, only the destructor thunk is installed, so a native
                // destructor call reaches Dispose while every other virtual call stays native.
                if (!skipVTables)
                    SetupVTables(true);
            }

            public BPath()
                : this((global::Fentato.Storage.BPath.__Internal*) null)
            {
                // Allocate, take ownership, record the mapping, run the native constructor, then
                // patch the vtable; the same sequence repeats in every public constructor below.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BPath.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Storage.BPath.__Internal.ctor((global::System.IntPtr) __Instance);
                // An exact BPath gets the destructor-only table; a subclass gets the full table,
                // so native virtual calls reach its overrides through the hooks. The check
                // compares the full type name as a string.
                SetupVTables(GetType().FullName == "Fentato.Storage.BPath");
            }

            public BPath(global::Fentato.Storage.BPath path)
                : this((global::Fentato.Storage.BPath.__Internal*) null)
            {
                // The native copy constructor takes a reference, so null is rejected here instead
                // of being passed as a zero pointer.
                if (ReferenceEquals(path, null))
                    throw new global::System.ArgumentNullException("path", "Cannot be null because it is a C++ reference (&).");
                // The source's native pointer is read before allocation; the native copy
                // constructor copies its state into the new block.
                var __arg0 = path.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BPath.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Storage.BPath.__Internal.cctor((global::System.IntPtr) __Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Storage.BPath");
            }

            public BPath(global::Fentato.Storage.EntryRef @ref)
                : this((global::Fentato.Storage.BPath.__Internal*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BPath.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                // A null EntryRef is passed as a zero pointer; no managed check is made before the
                // native constructor receives it.
                var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
                global::Fentato.Storage.BPath.__Internal.ctor_1((global::System.IntPtr) __Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Storage.BPath");
            }

            public BPath(global::Fentato.Storage.BEntry entry)
                : this((global::Fentato.Storage.BPath.__Internal*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BPath.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = ReferenceEquals(entry, null) ? global::System.IntPtr.Zero : entry.__Instance;
                global::Fentato.Storage.BPath.__Internal.ctor_2((global::System.IntPtr) __Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Storage.BPath");
            }

            /// <summary>
            /// Both strings go through CppSharp's UTF-8 marshaller; leaf defaults to null and
            /// normalize to false.
            /// </summary>
            public BPath(string dir, string leaf = null, bool normalize = false)
                : this((global::Fentato.Storage.BPath.__Internal*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BPath.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = dir;
                var __arg1 = leaf;
                global::Fentato.Storage.BPath.__Internal.ctor((global::System.IntPtr) __Instance, __arg0, __arg1, normalize);
                SetupVTables(GetType().FullName == "Fentato.Storage.BPath");
            }

            /// <summary>
            /// Same as the string overload, but the directory is passed by its native pointer,
            /// which is zero when dir is null.
            /// </summary>
            public BPath(global::Fentato.Storage.BDirectory dir, string leaf = null, bool normalize = false)
                : this((global::Fentato.Storage.BPath.__Internal*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Storage.BPath.__Internal));
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = ReferenceEquals(dir, null) ? global::System.IntPtr.Zero : dir.__Instance;
                var __arg1 = leaf;
                global::Fentato.Storage.BPath.__Internal.ctor((global::System.IntPtr) __Instance, __arg0, __arg1, normalize);
                SetupVTables(GetType().FullName == "Fentato.Storage.BPath");
            }

            /// <summary>
            /// Runs when Dispose was never called. Because callNativeDtor is the ownership flag,
            /// the native destructor runs and the block is freed only for owned instances.
            /// </summary>
            ~BPath()
            {
                Dispose(false, __ownsNativeInstance);
            }

            protected internal override void Dispose(bool disposing, bool callNativeDtor)
            {
                // This guard makes Dispose idempotent, since __Instance is zero after the first
                // call.
                if (__Instance == IntPtr.Zero)
                    return;

                // The mapping is removed first so hooks can no longer resolve this wrapper. Then
                // the original native vtable pointer, Tables[0], is written back into the object's
                // first word, so the native destructor dispatches to native code rather than to
                // the managed thunks.
                NativeToManagedMap.TryRemove(__Instance, out _);
                *(nint*)(__Instance + 0) = __VTables.Tables[0];
                
                // Slot 6 of the original table is called as the destructor; slots 0 to 5 are the
                // Flatten-family methods used by the overrides below.
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Action___IntPtr>(0, 6)(__Instance);

                // Memory is freed only when this wrapper allocated it; pointers borrowed through
                // __CreateInstance stay with their owner.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);

                // Zeroing the pointer sends any later call to the guard above.
                __Instance = IntPtr.Zero;
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BPath9InitCheckEv")]
            internal static extern int __Internal_InitCheck(global::System.IntPtr instance);

            /// <summary>
            /// Returns the native object's status as a raw int; nothing here turns it into an
            /// exception.
            /// </summary>
            public int InitCheck()
            {
                var __ret =__Internal_InitCheck(__Instance);
                return __ret;
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BPath5SetToEPK9entry_ref")]
            internal static extern int __Internal_SetTo(global::System.IntPtr instance, global::System.IntPtr ref_);

            /// <summary>
            /// Each SetTo overload re-targets the existing native object in place and returns the
            /// native int status. A null EntryRef is passed as a zero pointer.
            /// </summary>
            public int SetTo(global::Fentato.Storage.EntryRef @ref)
            {
                var __arg0 = ReferenceEquals(@ref, null) ? global::System.IntPtr.Zero : @ref.__Instance;
                var __ret =__Internal_SetTo(__Instance, __arg0);
                return __ret;
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BPath5SetToEPK6BEntry")]
            internal static extern int __Internal_SetTo_1(global::System.IntPtr instance, global::System.IntPtr entry);

            /// <summary>
            /// A null BEntry is passed as a zero pointer, just as in the EntryRef overload.
            /// </summary>
            public int SetTo(global::Fentato.Storage.BEntry entry)
            {
                var __arg0 = ReferenceEquals(entry, null) ? global::System.IntPtr.Zero : entry.__Instance;
                var __ret =__Internal_SetTo_1(__Instance, __arg0);
                return __ret;
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BPath5SetToEPKcS1_b")]
            internal static extern int __Internal_SetTo(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string leaf, bool normalize);

            /// <summary>
            /// path and leaf are both marshalled as UTF-8 strings; normalize is passed through
            /// unchanged.
            /// </summary>
            public int SetTo(string path, string leaf = null, bool normalize = false)
            {
                var __arg0 = path;
                var __arg1 = leaf;
                var __ret =__Internal_SetTo(__Instance, __arg0, __arg1, normalize);
                return __ret;
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BPath5SetToEPK10BDirectoryPKcb")]
            internal static extern int __Internal_SetTo(global::System.IntPtr instance, global::System.IntPtr dir, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string leaf, bool normalize);

            /// <summary>
            /// The directory is passed by its native pointer, zero when null, with leaf marshalled
            /// as UTF-8.
            /// </summary>
            public int SetTo(global::Fentato.Storage.BDirectory dir, string leaf = null, bool normalize = false)
            {
                var __arg0 = ReferenceEquals(dir, null) ? global::System.IntPtr.Zero : dir.__Instance;
                var __arg1 = leaf;
                var __ret =__Internal_SetTo(__Instance, __arg0, __arg1, normalize);
                return __ret;
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BPath5UnsetEv")]
            internal static extern void __Internal_Unset(global::System.IntPtr instance);

            /// <summary>
            /// Changes only the native object's state; the wrapper and its allocated block stay
            /// valid for later SetTo calls.
            /// </summary>
            public void Unset()
            {
                __Internal_Unset(__Instance);
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BPath6AppendEPKcb")]
            internal static extern int __Internal_Append(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path, bool normalize);

            /// <summary>
            /// Appends to the stored path in place and returns the native status, with path
            /// marshalled as UTF-8.
            /// </summary>
            public int Append(string path, bool normalize = false)
            {
                var __arg0 = path;
                var __ret =__Internal_Append(__Instance, __arg0, normalize);
                return __ret;
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BPath4PathEv")]
            internal static extern global::System.IntPtr __Internal_Path(global::System.IntPtr instance);

            /// <summary>
            /// The native call returns a pointer into memory the native object holds.
            /// MarshalUtil.GetString decodes it as UTF-8 into a new managed string, so the result
            /// stays usable after the path changes or is disposed.
            /// </summary>
            public string Path()
            {
                var __ret =__Internal_Path(__Instance);
                var __ret0 = global::CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
                return __ret0;
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BPath4LeafEv")]
            internal static extern global::System.IntPtr __Internal_Leaf(global::System.IntPtr instance);

            /// <summary>
            /// Same decoding as Path, applied to the pointer returned for the last component.
            /// </summary>
            public string Leaf()
            {
                var __ret =__Internal_Leaf(__Instance);
                var __ret0 = global::CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
                return __ret0;
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BPath9GetParentEPS_")]
            internal static extern int __Internal_GetParent(global::System.IntPtr instance, global::System.IntPtr path);

            /// <summary>
            /// The parent is written into the caller's BPath instead of being returned; a null
            /// argument passes a zero pointer, and the int status reports the outcome.
            /// </summary>
            public int GetParent(global::Fentato.Storage.BPath path)
            {
                var __arg0 = ReferenceEquals(path, null) ? global::System.IntPtr.Zero : path.__Instance;
                var __ret =__Internal_GetParent(__Instance, __arg0);
                return __ret;
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BPath10IsAbsoluteEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool __Internal_IsAbsolute(global::System.IntPtr instance);

            /// <summary>
            /// The native bool comes back as one byte, as set by the I1 return marshalling.
            /// </summary>
            public bool IsAbsolute()
            {
                var __ret =__Internal_IsAbsolute(__Instance);
                return __ret;
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BPatheqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool __Internal_OperatorEqualEqual(global::System.IntPtr instance, global::System.IntPtr item);

            /// <summary>
            /// Null handling stays managed: two nulls are equal and one null is unequal. Only two
            /// live wrappers reach the native comparison, so null == null gives true without a
            /// native call.
            /// </summary>
            public static bool operator==(global::Fentato.Storage.BPath __op, global::Fentato.Storage.BPath item)
            {
                if (ReferenceEquals(__op, null) || ReferenceEquals(item, null))
                    return ReferenceEquals(__op, null) && ReferenceEquals(item, null);
                var __arg0 = __op.__Instance;
                var __arg1 = item.__Instance;
                var __ret =__Internal_OperatorEqualEqual(__arg0, __arg1);
                return __ret;
            }

            /// <summary>
            /// A non-BPath obj becomes null through the as cast, so the operator returns false for
            /// it, because this is never null inside an instance method.
            /// </summary>
            public override bool Equals(object obj)
            {
                return this == (obj as global::Fentato.Storage.BPath);
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BPatheqEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool __Internal_OperatorEqualEqual(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path);

            /// <summary>
            /// Compares against a UTF-8 marshalled string; a null string or a null path follows the
            /// same null rules as the BPath overload.
            /// </summary>
            public static bool operator==(global::Fentato.Storage.BPath __op, string path)
            {
                if (ReferenceEquals(__op, null) || ReferenceEquals(path, null))
                    return ReferenceEquals(__op, null) && ReferenceEquals(path, null);
                var __arg0 = path;
                var __ret =__Internal_OperatorEqualEqual(__op.__Instance, __arg0);
                return __ret;
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BPathneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool __Internal_OperatorExclaimEqual(global::System.IntPtr instance, global::System.IntPtr item);

            /// <summary>
            /// Mirrors operator==: the null branch negates the both-null test, so exactly one null
            /// operand gives true and two nulls give false.
            /// </summary>
            public static bool operator!=(global::Fentato.Storage.BPath __op, global::Fentato.Storage.BPath item)
            {
                if (ReferenceEquals(__op, null) || ReferenceEquals(item, null))
                    return !(ReferenceEquals(__op, null) && ReferenceEquals(item, null));
                var __arg0 = __op.__Instance;
                var __arg1 = item.__Instance;
                var __ret =__Internal_OperatorExclaimEqual(__arg0, __arg1);
                return __ret;
            }

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BPathneEPKc")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool __Internal_OperatorExclaimEqual(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path);

            /// <summary>
            /// Same null rules as the BPath overload of operator!=, with the string marshalled as
            /// UTF-8 before the native call.
            /// </summary>
            public static bool operator!=(global::Fentato.Storage.BPath __op, string path)
            {
                if (ReferenceEquals(__op, null) || ReferenceEquals(path, null))
                    return !(ReferenceEquals(__op, null) && ReferenceEquals(path, null));
                var __arg0 = path;
                var __ret =__Internal_OperatorExclaimEqual(__op.__Instance, __arg0);
                return __ret;
            }

            /// <summary>
            /// Calls slot 0 of the original native table, not the patched one. A call made from the
            /// hook therefore reaches the native implementation without looping back into managed
            /// code.
            /// </summary>
            public override bool IsFixedSize()
            {
                return __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Func_bool___IntPtr>(0, 0)(__Instance);
            }

            /// <summary>
            /// Slot 1 of the original native table.
            /// </summary>
            public override uint TypeCode()
            {
                return __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Func_uint___IntPtr>(0, 1)(__Instance);
            }

            /// <summary>
            /// Slot 2 of the original native table.
            /// </summary>
            public override long FlattenedSize()
            {
                return __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Func_long___IntPtr>(0, 2)(__Instance);
            }

            /// <summary>
            /// Slot 3; buffer and size go straight to native code, so the buffer must really hold
            /// at least size bytes.
            /// </summary>
            public override int Flatten(global::System.IntPtr buffer, long size)
            {
                return __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr_long>(0, 3)(__Instance, buffer, size);
            }

            /// <summary>
            /// Unlike the other overrides, this one defers to the base class instead of calling
            /// slot 4 directly.
            /// </summary>
            public override bool AllowsTypeCode(uint code)
            {
                return base.AllowsTypeCode(code);
            }

            /// <summary>
            /// Slot 5; code, buffer and size pass through unchanged.
            /// </summary>
            public override int Unflatten(uint code, global::System.IntPtr buffer, long size)
            {
                return __VTables.GetMethodDelegate<global::Fentato.Storage.Delegates.Func_int___IntPtr_uint___IntPtr_long>(0, 5)(__Instance, code, buffer, size);
            }

            /// <summary>
            /// Each implicit conversion allocates a new owned native BPath through the matching
            /// constructor, so a converted value holds unmanaged memory until it is disposed or
            /// finalized.
            /// </summary>
            public static implicit operator Fentato.Storage.BPath(global::Fentato.Storage.EntryRef @ref)
            {
                return new global::Fentato.Storage.BPath(@ref);
            }

            public static implicit operator Fentato.Storage.BPath(global::Fentato.Storage.BEntry entry)
            {
                return new global::Fentato.Storage.BPath(entry);
            }

            /// <summary>
            /// A string converts with leaf null and normalize false.
            /// </summary>
            public static implicit operator Fentato.Storage.BPath(string dir)
            {
                return new global::Fentato.Storage.BPath(dir);
            }

            public static implicit operator Fentato.Storage.BPath(global::Fentato.Storage.BDirectory dir)
            {
                return new global::Fentato.Storage.BPath(dir);
            }

            /// <summary>
            /// Hooks are the managed targets of the thunks. Native code passes its this pointer,
            /// __GetInstance maps it back to the wrapper, and the virtual call dispatches to any
            /// subclass override.
            /// </summary>
            private static bool _IsFixedSizeDelegateHook(IntPtr __instance)
            {
                return __GetInstance((global::System.IntPtr) __instance).IsFixedSize();
            }

            private static uint _TypeCodeDelegateHook(IntPtr __instance)
            {
                return __GetInstance((global::System.IntPtr) __instance).TypeCode();
            }

            private static long _FlattenedSizeDelegateHook(IntPtr __instance)
            {
                return __GetInstance((global::System.IntPtr) __instance).FlattenedSize();
            }

            private static int _FlattenDelegateHook(IntPtr __instance, global::System.IntPtr buffer, long size)
            {
                return __GetInstance((global::System.IntPtr) __instance).Flatten(buffer, size);
            }

            private static bool _AllowsTypeCodeDelegateHook(IntPtr __instance, uint code)
            {
                return __GetInstance((global::System.IntPtr) __instance).AllowsTypeCode(code);
            }

            private static int _UnflattenDelegateHook(IntPtr __instance, uint code, global::System.IntPtr buffer, long size)
            {
                return __GetInstance((global::System.IntPtr) __instance).Unflatten(code, buffer, size);
            }

            /// <summary>
            /// Runs Dispose with both flags true, so the native destructor is invoked from the
            /// original table and the block is freed if owned.
            /// </summary>
            private static void _dtorDelegateHook(IntPtr __instance)
            {
                __GetInstance((global::System.IntPtr) __instance).Dispose(true, true);
            }

            /// <summary>
            /// These static fields keep the hook delegates reachable, so the garbage collector
            /// never collects them while native tables still hold their function pointers.
            /// </summary>
            static global::Fentato.Storage.Delegates.Func_bool___IntPtr _IsFixedSizeDelegateInstance;

            static global::Fentato.Storage.Delegates.Func_uint___IntPtr _TypeCodeDelegateInstance;

            static global::Fentato.Storage.Delegates.Func_long___IntPtr _FlattenedSizeDelegateInstance;

            static global::Fentato.Storage.Delegates.Func_int___IntPtr___IntPtr_long _FlattenDelegateInstance;

            static global::Fentato.Storage.Delegates.Func_bool___IntPtr_uint _AllowsTypeCodeDelegateInstance;

            static global::Fentato.Storage.Delegates.Func_int___IntPtr_uint___IntPtr_long _UnflattenDelegateInstance;

            static global::Fentato.Storage.Delegates.Action___IntPtr _dtorDelegateInstance;

            /// <summary>
            /// When no tables are set, the getter lazily captures the object's current vtable
            /// pointer. VTableLoader.SetupVTables later replaces this with the shared set, whose
            /// Tables[0] is the original native pointer.
            /// </summary>
            internal override CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    if (__vtables.IsEmpty)
                    {
                        __vtables.Tables = new nint[]
                        {
                            ((global::Fentato.Storage.BPath.__Internal*) __Instance)->vptr_BFlattenable
                        };
                    }
                    return __vtables;
                }

                set
                {
                    __vtables = value;
                }
            }
            
            internal override void SetupVTables(bool destructorOnly = false)
            {
                // Replacement happens only while IsTransient is true; the loader then patches the
                // object's vtable pointer and returns the shared tables.
                if (__VTables.IsTransient)
                {
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
                }
            }

            /// <summary>
            /// Builds one pair of patched vtables shared by all BPath instances. The full table
            /// routes slots 0 to 5 and slot 7 to managed thunks; the destructor-only table routes
            /// just slot 7.
            /// </summary>
            internal static unsafe class VTableLoader
            {
                /// <summary>
                /// Marked volatile so the unlocked first check sees the value written inside the
                /// lock.
                /// </summary>
                private static volatile bool initialized;

                private static readonly nint*[] ManagedVTables = new nint*[1];

                private static readonly nint*[] ManagedVTablesDtorOnly = new nint*[1];

                /// <summary>
                /// Seven thunks: six for slots 0 to 5 and one for the destructor.
                /// </summary>
                private static readonly nint[] Thunks = new System.IntPtr[7];

                /// <summary>
                /// Turns each hook into a native-callable function pointer once for the whole type.
                /// </summary>
                static VTableLoader()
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

                public static CppSharp.Runtime.VTables SetupVTables(nint instance, bool destructorOnly = false)
                {
                    if (!initialized)
                    {
                        // Double-checked locking: only the first caller builds the tables under
                        // the lock on ManagedVTables, and later callers go straight to patching
                        // their own instance.
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // The first instance's vtable pointer is kept as the original
                                // table; later instances reuse this value without their own
                                // pointer being read.
                                VTables.Tables = new nint[]
                                {
                                    ((global::Fentato.Storage.BPath.__Internal*) instance)->vptr_BFlattenable
                                };

                                VTables.Methods = new Delegate[1][];

                                // CloneTable copies 15 entries of the native table into new
                                // memory, tracked through SafeHandles. In this destructor-only
                                // copy, only slot 7 is replaced, with the destructor thunk, so
                                // every other slot stays native.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 15, 2);

                                ManagedVTablesDtorOnly[0][7] = Thunks[6];

                                // The full copy replaces slots 0 to 5 with thunks 0 to 5 in order
                                // and slot 7 with the destructor thunk. Slot 6 stays native, which
                                // is the slot Dispose calls.
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 15, 2);

                                *ManagedVTables[0] = Thunks[0];

                                ManagedVTables[0][1] = Thunks[1];

                                ManagedVTables[0][2] = Thunks[2];

                                ManagedVTables[0][3] = Thunks[3];

                                ManagedVTables[0][4] = Thunks[4];

                                ManagedVTables[0][5] = Thunks[5];

                                ManagedVTables[0][7] = Thunks[6];

                                // Sized to match the 15 cloned slots.
                                VTables.Methods[0] = new Delegate[15];
                                // Set last, after both tables are complete, so an unlocked reader
                                // never sees half-built tables.
                                initialized = true;
                            }
                        }
                    }

                    // Writes the chosen table into the instance's first word, which is the
                    // vptr_BFlattenable field.
                    if (destructorOnly)
                    {
                        *((void**) instance + 0) = ManagedVTablesDtorOnly[0];
                    }
                    else
                    {
                        *((void**) instance + 0) = ManagedVTables[0];
                    }

                    // Every instance receives the same static VTables object; its Tables[0] is the
                    // original native table that the overrides and Dispose call through.
                    return VTables;
                }

                private static CppSharp.Runtime.VTables VTables;

                /// <summary>
                /// Passed to every CloneTable call and held statically for the lifetime of the
                /// type.
                /// </summary>
                private static readonly List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new();

            }

            /// <summary>
            /// Mirrors the native object's 40-byte layout in a 64-bit process. The 8-byte vtable
            /// pointer sits at offset 0, 16 reserved bytes at 8, the fName pointer at 24 and
            /// fCStatus at 32; that adds up to 36 bytes, padded to 40 by Size.
            /// </summary>
            [StructLayoutAttribute(LayoutKind.Sequential, Size = 40)]
            public struct __Internal
            {
                /// <summary>
                /// Size fixes this block at 16 bytes, although the declared field covers only 4 of
                /// them.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 16)]
                public struct bd
                {
                    public uint FixedElementField;
                }


                internal global::System.IntPtr vptr_BFlattenable;

                internal global::Fentato.Storage.BPath.__Internal.@bd _reserved;
                
                internal global::System.IntPtr fName;
                
                internal int fCStatus;
                
                /// <summary>
                /// These constructors run on memory the managed constructors have already
                /// allocated, so the managed side owns every block they fill.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN5BPathC2Ev")]
                internal static extern void ctor(global::System.IntPtr __instance);
                
                /// <summary>
                /// The copy constructor is used both by the BPath copy constructor and by
                /// __CopyValue.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN5BPathC2ERKS_")]
                internal static extern void cctor(global::System.IntPtr __instance, global::System.IntPtr path);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN5BPathC2EPK9entry_ref")]
                internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr @ref);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN5BPathC2EPK6BEntry")]
                internal static extern void ctor_2(global::System.IntPtr __instance, global::System.IntPtr entry);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN5BPathC2EPKcS1_b")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string dir, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string leaf, bool normalize);
                
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN5BPathC2EPK10BDirectoryPKcb")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr dir, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string leaf, bool normalize);
            }
        }
    }
}
