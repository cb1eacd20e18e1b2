/*
 * Wraps a native object whose table pointer sits at offset 0, so managed code can call its virtual
 * methods and also override them. Construction runs __Internal.ctor and then SetupVTables, which
 * swaps the object's table pointer for a managed copy whose chosen slots point to thunks built
 * from the static hook delegates. An exact BPropertyInfo gets a copy with only the destructor slot
 * replaced, while a subclass gets one carrying all eight hooks. When native code calls a replaced
 * slot, the hook finds the wrapper by address through __GetInstance and calls its C# method. Most
 * of the base overrides take their delegate from __VTables, whose Tables[0] is the original table
 * pointer. Dispose writes that pointer back before the native destructor runs.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Fentato.Storage;
using Fentato.App;
using Fentato.Interface;
using Fentato.Support;

namespace Fentato {
namespace App {

    public unsafe class BPropertyInfo : BFlattenable, IDisposable
    {
        [StructLayout(LayoutKind.Sequential, Size = 48)]
        public struct __Internal
        {
            /// <summary>
            /// This is the word at offset 0 that the __VTables getter reads and that
            /// VTableLoader.SetupVTables and Dispose overwrite.
            /// </summary>
            internal global::System.IntPtr vptr_BFlattenable;

            internal global::System.IntPtr fPropInfo;

            internal global::System.IntPtr fValueInfo;

            internal int fPropCount;

            internal byte fInHeap;

            internal ushort fValueCount;

            /// <summary>
            /// hx declares a single uint, but Size = 16 makes it reserve 16 bytes in the layout.
            /// </summary>
            internal hx _reserved;

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN13BPropertyInfoC2EP13property_infoP10value_infob")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr prop, global::System.IntPtr value, bool freeOnDelete);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK13BPropertyInfo10PropertiesEv")]
            internal static extern global::System.IntPtr Properties(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK13BPropertyInfo6ValuesEv")]
            internal static extern global::System.IntPtr Values(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK13BPropertyInfo15CountPropertiesEv")]
            internal static extern int CountProperties(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK13BPropertyInfo11CountValuesEv")]
            internal static extern int CountValues(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK13BPropertyInfo13PrintToStreamEv")]
            internal static extern void PrintToStream(global::System.IntPtr __instance);

            /// <summary>
            /// This and FindSpecifier take no instance pointer. The native bool result is
            /// marshalled as one byte.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN13BPropertyInfo11FindCommandEjiP13property_info")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool FindCommand(uint what, int index, global::System.IntPtr info);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN13BPropertyInfo13FindSpecifierEjP13property_info")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool FindSpecifier(uint form, global::System.IntPtr info);

            [StructLayout(LayoutKind.Sequential, Size = 16)]
            [global::System.Runtime.CompilerServices.UnsafeValueType]
            [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification = "auto-generated")]
            public struct hx
            {
                public uint FixedElementField;
            }
        }
        
        /// <summary>
        /// The delegates stay in static fields so the thunks made from them remain usable, because
        /// a pointer from Marshal.GetFunctionPointerForDelegate is only valid while its delegate is
        /// alive.
        /// </summary>
        private static Fentato.App.Delegates.Func_bool___IntPtr _IsFixedSizeDelegateInstance;
        
        private static Fentato.App.Delegates.Func_uint___IntPtr _TypeCodeDelegateInstance;
        
        private static Fentato.App.Delegates.Func_long___IntPtr _FlattenedSizeDelegateInstance;
        
        private static Fentato.App.Delegates.Func_int___IntPtr___IntPtr_long _FlattenDelegateInstance;
        
        private static Fentato.App.Delegates.Func_bool___IntPtr_uint _AllowsTypeCodeDelegateInstance;
        
        private static Fentato.App.Delegates.Func_int___IntPtr_uint___IntPtr_long _UnflattenDelegateInstance;
        
        private static Fentato.App.Delegates.Action___IntPtr _dtorDelegateInstance;
        
        private static Fentato.App.Delegates.Func_int___IntPtr___IntPtr_int___IntPtr_int_string8___IntPtr _FindMatchDelegateInstance;

        /// <summary>
        /// Wraps an address without owning it. The protected constructor installs the
        /// destructor-only table unless skipVTables is true.
        /// </summary>
        internal static new BPropertyInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new Fentato.App.BPropertyInfo((Fentato.App.BPropertyInfo.__Internal*) native, skipVTables);
        }

        internal static new BPropertyInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            if (__TryGetNativeToManagedMapping(native, out var __result0))
                return (Fentato.App.BPropertyInfo) __result0;
            var __result1 = Fentato.App.BPropertyInfo.__CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, __result1);
            return __result1;
        }

        /// <summary>
        /// Every hook uses this, since native code passes back only the object address. A missing
        /// or collected wrapper therefore throws here rather than producing a new wrapper. For an
        /// owning wrapper it calls SetupVTables(false), which acts only while __VTables is
        /// transient.
        /// </summary>
        internal static BPropertyInfo __GetInstance(global::System.IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");
            var result = (Fentato.App.BPropertyInfo) managed;
            if (result.__ownsNativeInstance)
                result.SetupVTables(false);
            return result;
        }

        internal static BPropertyInfo __CreateInstance(BPropertyInfo.__Internal native, bool skipVTables = false)
        {
            return new Fentato.App.BPropertyInfo(native, skipVTables);
        }
        
        /// <summary>
        /// The struct is copied bit for bit without calling native code, so fPropInfo and
        /// fValueInfo in the copy point at the same memory as the source.
        /// </summary>
        private static void* __CopyValue(BPropertyInfo.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BPropertyInfo.__Internal));
            *(global::Fentato.App.BPropertyInfo.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private BPropertyInfo(BPropertyInfo.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Wraps an existing block. A null pointer returns before any table work, and the public
        /// constructor relies on that to delay setup until its native constructor has run.
        /// Otherwise the destructor-only table is installed unless skipVTables is true.
        /// </summary>
        protected BPropertyInfo(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        public BPropertyInfo(Fentato.App.PropertyInfo prop = default(Fentato.App.PropertyInfo), Fentato.App.ValueInfo value = default(Fentato.App.ValueInfo), bool freeOnDelete = false)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.App.BPropertyInfo.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null prop or value reaches native code as a zero pointer.
            var __arg0 = ReferenceEquals(prop, null) ? global::System.IntPtr.Zero : prop.__Instance;
            var __arg1 = ReferenceEquals(value, null) ? global::System.IntPtr.Zero : value.__Instance;
            __Internal.ctor((__Instance), __arg0, __arg1, freeOnDelete);
            // This call has to follow __Internal.ctor, because the loader clones the table pointer
            // it finds at offset 0 and then overwrites that word. The argument is true only for
            // the exact type. For example, new BPropertyInfo() gets the destructor-only table,
            // while an instance of a subclass gets the full table so its overrides receive native
            // calls.
            SetupVTables(GetType().FullName == "Fentato.App.BPropertyInfo");
        }

        ~BPropertyInfo()
        {
            Dispose(false, __ownsNativeInstance);
        }
        
        /// <summary>
        /// This follows the same order as the other wrappers, with one added step. Writing
        /// __VTables.Tables[0] back to offset 0 restores the original table before slot 6 of that
        /// table is called, so dispatch through the object during destruction uses native entries
        /// instead of the managed copy, whose slot 7 leads to _dtorDelegateHook and back into
        /// Dispose.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<Fentato.Support.BFlattenable> __dummy;
            Fentato.Support.BFlattenable.NativeToManagedMap.TryRemove(__Instance, out __dummy);
            *(IntPtr*) (__Instance + 0) = __VTables.Tables[0];
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Fentato.App.Delegates.Action___IntPtr>(0, 6)(__Instance);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// The delegate comes from slot 10 of __VTables, which is the original table, so this base
        /// version runs native code even though the object's live table sends slot 10 to
        /// _FindMatchDelegateHook. Null msg or specifier is passed as a zero pointer.
        /// </summary>
        public virtual int FindMatch(Fentato.App.BMessage msg, int index, Fentato.App.BMessage specifier, int form, string prop, nint data = default(nint))
        {
            var __slot = __VTables.GetMethodDelegate<Fentato.App.Delegates.Func_int___IntPtr___IntPtr_int___IntPtr_int_string8___IntPtr>(0, 10);
            var __arg0 = ReferenceEquals(msg, null) ? global::System.IntPtr.Zero : msg.__Instance;
            var __arg2 = ReferenceEquals(specifier, null) ? global::System.IntPtr.Zero : specifier.__Instance;
            return __slot(__Instance, __arg0, index, __arg2, form, prop, data);
        }
        
        /// <summary>
        /// IsFixedSize, TypeCode, FlattenedSize, Flatten and Unflatten use slots 0, 1, 2, 3 and 5
        /// of the original table. These are the same slots the loader fills with Thunks[0] to
        /// Thunks[5] in the managed copy.
        /// </summary>
        public override bool IsFixedSize()
        {
            return __VTables.GetMethodDelegate<Fentato.App.Delegates.Func_bool___IntPtr>(0, 0)(__Instance);
        }
        
        public override uint TypeCode()
        {
            return __VTables.GetMethodDelegate<Fentato.App.Delegates.Func_uint___IntPtr>(0, 1)(__Instance);
        }
        
        public override long FlattenedSize()
        {
            return __VTables.GetMethodDelegate<Fentato.App.Delegates.Func_long___IntPtr>(0, 2)(__Instance);
        }
        
        public override int Flatten(global::System.IntPtr buffer, long size)
        {
            return __VTables.GetMethodDelegate<Fentato.App.Delegates.Func_int___IntPtr___IntPtr_long>(0, 3)(__Instance, buffer, size);
        }
        
        /// <summary>
        /// Unlike its neighbours it defers to BFlattenable instead of slot 4, although slot 4 of
        /// the managed table still sends native callers to _AllowsTypeCodeDelegateHook.
        /// </summary>
        public override bool AllowsTypeCode(uint code)
        {
            return base.AllowsTypeCode(code);
        }
        
        public override int Unflatten(uint code, global::System.IntPtr buffer, long size)
        {
            return __VTables.GetMethodDelegate<Fentato.App.Delegates.Func_int___IntPtr_uint___IntPtr_long>(0, 5)(__Instance, code, buffer, size);
        }
        
        public Fentato.App.PropertyInfo Properties()
        {
            var __ret = __Internal.Properties((__Instance));
            return Fentato.App.PropertyInfo.__GetOrCreateInstance(__ret, false, false);
        }
        
        /// <summary>
        /// The result is not recorded and does not own its block, which stays held by this object.
        /// It is null when the native call returns zero, and it is a new wrapper unless one is
        /// already mapped to that address.
        /// </summary>
        public Fentato.App.ValueInfo Values()
        {
            var __ret = __Internal.Values((__Instance));
            return Fentato.App.ValueInfo.__GetOrCreateInstance(__ret, false, false);
        }
        
        public int CountProperties()
        {
            var __ret = __Internal.CountProperties((__Instance));
            return __ret;
        }
        
        public int CountValues()
        {
            var __ret = __Internal.CountValues((__Instance));
            return __ret;
        }
        
        public void PrintToStream()
        {
            __Internal.PrintToStream((__Instance));
        }
        
        /// <summary>
        /// Each conversion allocates and constructs a new owned native object with no value table
        /// and freeOnDelete false. That object is released by Dispose or the finalizer.
        /// </summary>
        public static implicit operator Fentato.App.BPropertyInfo(Fentato.App.PropertyInfo prop)
        {
            return new Fentato.App.BPropertyInfo(prop);
        }
        
        /// <summary>
        /// A null info reaches native code as a zero pointer.
        /// </summary>
        protected static bool FindCommand(uint what, int index, Fentato.App.PropertyInfo info)
        {
            var __arg2 = ReferenceEquals(info, null) ? global::System.IntPtr.Zero : info.__Instance;
            var __ret = __Internal.FindCommand(what, index, __arg2);
            return __ret;
        }
        
        protected static new bool FindSpecifier(uint form, Fentato.App.PropertyInfo info)
        {
            var __arg1 = ReferenceEquals(info, null) ? global::System.IntPtr.Zero : info.__Instance;
            var __ret = __Internal.FindSpecifier(form, __arg1);
            return __ret;
        }

        /// <summary>
        /// This is the native entry for slot 0 of the full managed table. It maps the address back
        /// to its wrapper and calls IsFixedSize virtually, so a subclass override runs, while a
        /// plain instance falls through to the original slot. The other hooks below follow the same
        /// pattern.
        /// </summary>
        private static bool _IsFixedSizeDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.App.BPropertyInfo.__GetInstance(__instance);
            var __ret = __target.IsFixedSize();
            return __ret;
        }
    
        private static uint _TypeCodeDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.App.BPropertyInfo.__GetInstance(__instance);
            var __ret = __target.TypeCode();
            return __ret;
        }
    
        private static long _FlattenedSizeDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.App.BPropertyInfo.__GetInstance(__instance);
            var __ret = __target.FlattenedSize();
            return __ret;
        }

        private static int _FlattenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr buffer, long size)
        {
            var __target = Fentato.App.BPropertyInfo.__GetInstance(__instance);
            var __ret = __target.Flatten(buffer, size);
            return __ret;
        }
    
        private static bool _AllowsTypeCodeDelegateHook(global::System.IntPtr __instance, uint code)
        {
            var __target = Fentato.App.BPropertyInfo.__GetInstance(__instance);
            var __ret = __target.AllowsTypeCode(code);
            return __ret;
        }
    
        private static int _UnflattenDelegateHook(global::System.IntPtr __instance, uint code, global::System.IntPtr buffer, long size)
        {
            var __target = Fentato.App.BPropertyInfo.__GetInstance(__instance);
            var __ret = __target.Unflatten(code, buffer, size);
            return __ret;
        }

        /// <summary>
        /// This is reached through slot 7 of either managed table. Dispose(true, true) restores the
        /// original table, runs the slot 6 destructor, and frees the block if this wrapper owns it.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.App.BPropertyInfo.__GetInstance(__instance);
            __target.Dispose(true, true);
        }

        /// <summary>
        /// msg and specifier are wrapped with skipVTables true, so their tables are left untouched,
        /// and those wrappers are not recorded. prop arrives through the UTF-8 custom marshaler.
        /// </summary>
        private static int _FindMatchDelegateHook(global::System.IntPtr __instance, global::System.IntPtr msg, int index, global::System.IntPtr specifier, int form, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string prop, global::System.IntPtr data)
        {
            var __target = Fentato.App.BPropertyInfo.__GetInstance(__instance);
            var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(msg, false, true);
            var __arg2 = Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
            var __ret = __target.FindMatch(__arg0, index, __arg2, form, prop, data);
            return __ret;
        }
        
        /// <summary>
        /// On the first read it captures the word at offset 0. Because that read happens before
        /// SetupVTables rewrites the word, the captured value is the original table that Dispose
        /// later restores.
        /// </summary>
        internal override global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new IntPtr[] { *(IntPtr*) (__Instance + 0) };
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }

        /// <summary>
        /// When the current tables are transient, it installs a managed table and adopts the shared
        /// VTables object that the loader returns. Otherwise it does nothing.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = BPropertyInfo.VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        internal static class VTableLoader
        {
            /// <summary>
            /// Volatile so that the unlocked first check in SetupVTables sees a value written by
            /// another thread.
            /// </summary>
            private static volatile bool initialized;
            private static readonly unsafe IntPtr*[] ManagedVTables = new IntPtr*[1];
            private static readonly unsafe IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
            /// <summary>
            /// Thunks is filled in the order of the static constructor. Indexes 0 to 5 hold the
            /// flattening hooks, 6 holds the destructor hook and 7 holds FindMatch.
            /// </summary>
            private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[8];

            private static global::CppSharp.Runtime.VTables VTables = new global::CppSharp.Runtime.VTables();

            /// <summary>
            /// Passed to every CloneTable call and held in a static list, so whatever it holds
            /// stays reachable for the life of the process.
            /// </summary>
            private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles =
                new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

            static VTableLoader()
            {
                // Each field starts out null, so += simply stores the hook as a single delegate.
                Fentato.App.BPropertyInfo._IsFixedSizeDelegateInstance += Fentato.App.BPropertyInfo._IsFixedSizeDelegateHook;
                Fentato.App.BPropertyInfo._TypeCodeDelegateInstance += Fentato.App.BPropertyInfo._TypeCodeDelegateHook;
                Fentato.App.BPropertyInfo._FlattenedSizeDelegateInstance += Fentato.App.BPropertyInfo._FlattenedSizeDelegateHook;
                Fentato.App.BPropertyInfo._FlattenDelegateInstance += Fentato.App.BPropertyInfo._FlattenDelegateHook;
                Fentato.App.BPropertyInfo._AllowsTypeCodeDelegateInstance += Fentato.App.BPropertyInfo._AllowsTypeCodeDelegateHook;
                Fentato.App.BPropertyInfo._UnflattenDelegateInstance += Fentato.App.BPropertyInfo._UnflattenDelegateHook;
                Fentato.App.BPropertyInfo._dtorDelegateInstance += Fentato.App.BPropertyInfo._dtorDelegateHook;
                Fentato.App.BPropertyInfo._FindMatchDelegateInstance += Fentato.App.BPropertyInfo._FindMatchDelegateHook;

                Thunks[0] = Marshal.GetFunctionPointerForDelegate(Fentato.App.BPropertyInfo._IsFixedSizeDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(Fentato.App.BPropertyInfo._TypeCodeDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(Fentato.App.BPropertyInfo._FlattenedSizeDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(Fentato.App.BPropertyInfo._FlattenDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(Fentato.App.BPropertyInfo._AllowsTypeCodeDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(Fentato.App.BPropertyInfo._UnflattenDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(Fentato.App.BPropertyInfo._dtorDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(Fentato.App.BPropertyInfo._FindMatchDelegateInstance);
            }

            public static unsafe global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // initialized is checked again under the lock, so two threads setting up their
                // first instances at the same time build the tables only once. The flag is set
                // last, so the unlocked check never passes before the tables are filled.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Both clones are taken from the first instance's table pointer. Every
                            // later instance receives those same two clones, and VTables.Tables[0]
                            // keeps this first pointer.
                            VTables.Tables = new IntPtr[] { *(IntPtr*) (instance + 0) };
                            VTables.Methods = new System.Delegate[1][];
                            ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 17, 2);
                            // Only slot 7 is redirected in this copy, to the destructor hook, so
                            // every other native call keeps its native target.
                            ManagedVTablesDtorOnly[0][7] = Thunks[6];
                            ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 17, 2);
                            ManagedVTables[0][0] = Thunks[0];
                            ManagedVTables[0][1] = Thunks[1];
                            ManagedVTables[0][2] = Thunks[2];
                            ManagedVTables[0][3] = Thunks[3];
                            ManagedVTables[0][4] = Thunks[4];
                            ManagedVTables[0][5] = Thunks[5];
                            // Slot 7 gets the destructor hook and slot 10 gets FindMatch. Slot 6
                            // keeps its native entry, and Dispose calls that entry to perform the
                            // real destruction.
                            ManagedVTables[0][7] = Thunks[6];
                            ManagedVTables[0][10] = Thunks[7];
                            VTables.Methods[0] = new System.Delegate[17];
                            initialized = true;
                        }
                    }
                }
            
                // Overwrites the instance's table pointer with the chosen clone. The shared
                // VTables object returned below still gives access to the original entries.
                if (destructorOnly)
                    ((void**) instance)[0] = (void*) ManagedVTablesDtorOnly[0];
                else
                    ((void**) instance)[0] = (void*) ManagedVTables[0];
            
                return VTables;
            }
        }
    }
}
}
