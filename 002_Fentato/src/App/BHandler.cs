/*
 * Wraps the native BHandler from the "be" library for C# use: __Internal mirrors the native
 * object's layout and binds its exported members, and each wrapper owns or borrows one native
 * object at __Instance. Virtual calls cross in both directions. C# virtuals look up and call a
 * native vtable slot, while VTableLoader points the object's vtable at a copy whose slots call
 * static hooks, and each hook finds the wrapper in BArchivable's native-to-managed map and runs
 * its possibly overridden method. Dispose restores the vtable, runs the native destructor and
 * frees owned memory.
 */
namespace Fentato.App
{
    using Fentato.Support;
    using __Delegates = Fentato.Support.Delegates;
    using __AppDelegates = Fentato.App.Delegates;
    using __BeSupportDelegates = Fentato.Support.Delegates;
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Security;
    
    /// <summary>
    /// <para>The BHandler class permits a derived object to respond to BMessage objects</para>
    /// <para>BHandler is BeOS's basic message-response class. By itself, the class can't do much,</para>
    /// <para>but with a new subclass you can use it to respond to BMessage objects forwarded by a</para>
    /// <para>BLooper object in which it has been placed. The BHandler implements a simple message</para>
    /// <para>filtering mechanism allowing for the creation of BMessageFilter objects to recognize</para>
    /// <para>messages and respond to them.</para>
    /// </summary>
    /// <remarks>
    /// <para>It uses the system-provided Archive() and Instantiate() functions to stream</para>
    /// <para>itself to and from a BMessage.</para>
    /// <para>BHandler objects cannot exist on their own; they must be incorporated into a</para>
    /// <para>BLooper to be useful. Messaging does not occur between two BHandler objects.</para>
    /// <para>Instead, a BHandler places itself in a looper, and uses that object to pass messages to</para>
    /// <para>other BHandler objects. At a minimum, any subclass of BHandler must override</para>
    /// <para>MessageReceived() (inherited from BLooper), to receive BMessage objects sent to the</para>
    /// <para>BLooper. It's in MessageReceived() that the work of responding to messages actually</para>
    /// <para>takes place.</para>
    /// </remarks>
    public unsafe class BHandler : Fentato.Support.BArchivable, IDisposable
    {
        /// <summary>
        /// Mirrors the native object byte for byte, and its size is fixed at 80 bytes. The
        /// constructors use sizeof(__Internal) to size the native allocation, so field order and
        /// sizes must keep matching the native class or every offset below is wrong.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 80)]
        public struct __Internal
        {
            /// <summary>
            /// Offset zero holds the vtable pointer, which is what every (__Instance + 0) read or
            /// write in this file addresses and what VTableLoader overwrites.
            /// </summary>
            internal global::System.IntPtr vptr_BArchivable;
            
            internal int fArchivingToken;
            
            internal uint _reserved;
            
            /// <summary>
            /// None of the data fields are read from C# in this file; they exist so the struct's
            /// size and offsets line up with the native object.
            /// </summary>
            internal int fToken;
            
            internal global::System.IntPtr fName;
            
            internal global::System.IntPtr fLooper;
            
            internal global::System.IntPtr fNextHandler;
            
            internal global::System.IntPtr fFilters;
            
            internal global::System.IntPtr fObserverList;
            
            /// <summary>
            /// The Size attribute forces this nested struct to 12 bytes even though it declares a
            /// single uint.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 12)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public struct hg
            {
                public uint FixedElementField;
            }
            
            internal BHandler.__Internal.hg _reserved1;
            
            /// <summary>
            /// Constructs a BHandler in place at __instance from a name; the custom marshaller
            /// passes the C# string as UTF-8, and a null name becomes a null pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandlerC2EPKc")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name);
            
            /// <summary>
            /// Constructs a BHandler in place at __instance from an archive message pointer, which
            /// may be IntPtr.Zero.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandlerC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);
            
            /// <summary>
            /// Static native factory that rebuilds an archivable object from a message and returns
            /// a raw pointer, which the managed Instantiate wraps.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr data);
            
            /// <summary>
            /// The entry points are C++ mangled names in the "be" library, so renaming or changing
            /// a native signature changes the symbol and binding fails at call time, not at load.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BHandler6LooperEv")]
            internal static extern global::System.IntPtr Looper(global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler7SetNameEPKc")]
            internal static extern void SetName(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BHandler4NameEv")]
            internal static extern global::System.IntPtr Name(global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BHandler11NextHandlerEv")]
            internal static extern global::System.IntPtr NextHandler(global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler10FilterListEv")]
            internal static extern global::System.IntPtr FilterList(global::System.IntPtr __instance);
            
            /// <summary>
            /// Returns a C++ bool, so the return is marshalled as a single byte (I1) rather than
            /// the default 4-byte Win32 BOOL.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler10LockLooperEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool LockLooper(global::System.IntPtr __instance);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler21LockLooperWithTimeoutEl")]
            internal static extern int LockLooperWithTimeout(global::System.IntPtr __instance, long timeout);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler12UnlockLooperEv")]
            internal static extern void UnlockLooper(global::System.IntPtr __instance);
            
            /// <summary>
            /// The four watching entry points below take a messenger; the "_1" variants further
            /// down take an observer handler pointer instead.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler13StartWatchingE10BMessengerj")]
            internal static extern int StartWatching(global::System.IntPtr __instance, global::System.IntPtr target, uint what);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler16StartWatchingAllE10BMessenger")]
            internal static extern int StartWatchingAll(global::System.IntPtr __instance, global::System.IntPtr target);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler12StopWatchingE10BMessengerj")]
            internal static extern int StopWatching(global::System.IntPtr __instance, global::System.IntPtr target, uint what);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler15StopWatchingAllE10BMessenger")]
            internal static extern int StopWatchingAll(global::System.IntPtr __instance, global::System.IntPtr target);
            
            /// <summary>
            /// Observer-handler overload of StartWatching; the "_1" suffix only separates it from
            /// the messenger overload of the same C# name.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler13StartWatchingEPS_j")]
            internal static extern int StartWatching_1(global::System.IntPtr __instance, global::System.IntPtr observer, uint what);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler16StartWatchingAllEPS_")]
            internal static extern int StartWatchingAll_1(global::System.IntPtr __instance, global::System.IntPtr observer);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler12StopWatchingEPS_j")]
            internal static extern int StopWatching_1(global::System.IntPtr __instance, global::System.IntPtr observer, uint what);
            
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN8BHandler15StopWatchingAllEPS_")]
            internal static extern int StopWatchingAll_1(global::System.IntPtr __instance, global::System.IntPtr observer);
            
            /// <summary>
            /// Like LockLooper, the bool result is read as one byte.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK8BHandler9IsWatchedEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsWatched(global::System.IntPtr __instance);
        }
        
        /// <summary>
        /// These static fields keep the hook delegates reachable for the life of the process.
        /// Marshal.GetFunctionPointerForDelegate pointers stay valid only while their delegate is
        /// alive, and native code calls them through the managed vtable at any time.
        /// </summary>
        private static __AppDelegates.Action___IntPtr _dtorDelegateInstance;
        
        private static __AppDelegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;
        
        private static __AppDelegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;
        
        /// <summary>
        /// The archive hooks use the Support delegate types because their signatures come from
        /// BArchivable, not from the App namespace.
        /// </summary>
        private static __BeSupportDelegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;
        
        private static __BeSupportDelegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;
        
        private static __AppDelegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;
        
        private static __AppDelegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;
        
        private static __AppDelegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;
        
        private static __AppDelegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;
        
        private static __AppDelegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;
        
        private static __AppDelegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;
        
        private static __AppDelegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;
        
        private static __AppDelegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;
        
        /// <summary>
        /// Wraps a native pointer without consulting or updating the native-to-managed map, so
        /// calling it twice for one pointer yields two distinct wrappers. IntPtr.Zero gives null.
        /// </summary>
        internal static BHandler __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BHandler((void*) native, skipVTables);
        }
        
        /// <summary>
        /// Returns the wrapper already mapped to this pointer, so one native handler keeps one
        /// managed identity; otherwise creates a new one and records it only when saveInstance is
        /// true. If the mapped object is not a BHandler, the cast throws InvalidCastException.
        /// </summary>
        internal static BHandler __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            Fentato.Support.BArchivable managed;
            if (Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out managed))
                return (BHandler) managed;
            var result = BHandler.__CreateInstance(native, skipVTables);
            if (saveInstance)
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, result); 
            return result;
        }
        
        /// <summary>
        /// Used by the hooks: a native call for an object with no mapping throws here instead of
        /// creating a wrapper. For owned instances SetupVTables is called with its default (full
        /// table), and it has no effect unless __VTables reports IsTransient.
        /// </summary>
        internal static BHandler __GetInstance(global::System.IntPtr native)
        {
            Fentato.Support.BArchivable managed;
            if (!Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out managed))
                throw new global::System.Exception("No managed instance was found");
            var result = (BHandler) managed;
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }
        
        /// <summary>
        /// Builds a wrapper that owns a heap copy of the given struct value rather than pointing at
        /// the caller's memory.
        /// </summary>
        internal static BHandler __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BHandler(native, skipVTables);
        }
        
        /// <summary>
        /// Allocates unmanaged memory of the struct's size and copies the value into it bit for
        /// bit; the memory is freed in Dispose because the calling constructor marks the instance
        /// as owned.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return ret.ToPointer();
        }
        
        /// <summary>
        /// Runs the pointer constructor first (which swaps in the destructor-only vtable unless
        /// skipVTables), then marks ownership and records the mapping so hooks can find this
        /// wrapper.
        /// </summary>
        private BHandler(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
        }
        
        /// <summary>
        /// Shared by every path. The public constructors pass null so this returns early and they
        /// can allocate and construct the native object themselves; a non-null pointer gets the
        /// destructor-only table unless skipVTables is set.
        /// </summary>
        protected BHandler(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }
        
        /// <summary>
        /// A null name is passed through to the native constructor as a null pointer.
        /// </summary>
        public BHandler(string name = null)
            : this((void*) null)
        {
            // The mapping is recorded before the native constructor and SetupVTables run, so any
            // hook reached through the swapped vtable can resolve this wrapper via __GetInstance.
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // Offset 0 is the start of the allocation, so the native constructor builds the object
            // directly in the memory this wrapper owns.
            __Internal.ctor((__Instance + 0), name);
            // A plain BHandler gets the destructor-only table because no C# override can exist. A
            // subclass such as MyHandler gets the full table, so native dispatch reaches its
            // overrides. The literal must match this class's full name; if the namespace or class
            // name changes, plain instances would get the full table.
            SetupVTables(GetType().FullName == "Fentato.App.BHandler");
        }
        
        public BHandler(BMessage data)
            : this((void*) null)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            // A null BMessage is passed to the native constructor as IntPtr.Zero.
            var __arg0 = ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance;
            __Internal.ctor((__Instance + 0), __arg0);
            SetupVTables(GetType().FullName == "Fentato.App.BHandler");
        }
        
        /// <summary>
        /// The finalizer runs the native destructor only for owned instances; borrowed wrappers
        /// just drop their mapping and pointer.
        /// </summary>
        ~BHandler()
        {
            Dispose(false, __ownsNativeInstance);
        }
        
        /// <summary>
        /// Order matters. First the mapping is removed, so hooks can no longer find this wrapper.
        /// Then the original native vtable pointer is written back, so any virtual call made during
        /// native destruction reaches native code instead of the managed hooks. Only then does the
        /// destructor run, from slot 0 of that original table.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            // Guard against repeated disposal: __Instance is zeroed at the end, so a second call
            // from Dispose or the finalizer returns here.
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<Fentato.Support.BArchivable> __dummy;
            // The map holds weak references, so removing the entry does not keep or release the
            // wrapper itself.
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            *(void**) ((__Instance + 0)) = __VTables.Tables[0].ToPointer();
            if (callNativeDtor)
                __VTables.GetMethodDelegate<__AppDelegates.Action___IntPtr>(0, 0)(__Instance);

            // Memory allocated by Marshal.AllocHGlobal in the constructors is freed only by the
            // wrapper that owns it; borrowed pointers are left to their native owner.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }
        
        /// <summary>
        /// Native calls to the archive slot arrive here through _ArchiveDelegateHook, so a subclass
        /// override of Archive runs when native code archives this handler.
        /// </summary>
        public override int Archive(BMessage data, bool deep = true)
        {
            return base.Archive(data, deep);
        }
        
        /// <summary>
        /// Calls slot 7 of the table held in __VTables, which is the native vtable captured before
        /// the swap. Example: native dispatch on slot 7 goes to _MessageReceivedDelegateHook, then
        /// to this method, then back to the native implementation, so a base.MessageReceived call
        /// from an override does not loop back into the hook.
        /// </summary>
        public virtual void MessageReceived(BMessage message)
        {
            var __slot = __VTables.GetMethodDelegate<__AppDelegates.Action___IntPtr___IntPtr>(0, 7);
            var ____message = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            __slot(__Instance, ____message);
        }
        
        /// <summary>
        /// The returned pointer is wrapped and recorded (saveInstance true), so repeated
        /// resolutions to the same native handler return the same wrapper; a null result becomes
        /// null.
        /// </summary>
        public virtual BHandler ResolveSpecifier(BMessage message, int index, BMessage specifier, int what, string property)
        {
            var __slot = __VTables.GetMethodDelegate<__AppDelegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8>(0, 12);
            var ____message = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
            var ____specifier = ReferenceEquals(specifier, null) ? global::System.IntPtr.Zero : specifier.__Instance;
            return BHandler.__GetOrCreateInstance(__slot(__Instance, ____message, index, ____specifier, what, property), true, false);
        }
        
        /// <summary>
        /// Dispatches through native slot 13 with the message pointer, or IntPtr.Zero for null.
        /// </summary>
        public virtual int GetSupportedSuites(BMessage data)
        {
            var __slot = __VTables.GetMethodDelegate<__AppDelegates.Func_int___IntPtr___IntPtr>(0, 13);
            var ____data = ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance;
            return __slot(__Instance, ____data);
        }
        
        /// <summary>
        /// Reached from native code through _PerformDelegateHook and slot 3 of the managed table.
        /// </summary>
        public override int Perform(uint d, global::System.IntPtr arg)
        {
            return base.Perform(d, arg);
        }
        
        /// <summary>
        /// Dispatches through native slot 8. A null handler is passed as IntPtr.Zero.
        /// </summary>
        public virtual void SetNextHandler(BHandler handler)
        {
            var __slot = __VTables.GetMethodDelegate<__AppDelegates.Action___IntPtr___IntPtr>(0, 8);
            var ____handler = ReferenceEquals(handler, null) ? global::System.IntPtr.Zero : handler.__Instance;
            __slot(__Instance, ____handler);
        }
        
        /// <summary>
        /// Dispatches through native slot 9. Only the native pointer of the filter crosses over;
        /// this method keeps no managed reference to the wrapper.
        /// </summary>
        public virtual void AddFilter(BMessageFilter filter)
        {
            var __slot = __VTables.GetMethodDelegate<__AppDelegates.Action___IntPtr___IntPtr>(0, 9);
            var ____filter = ReferenceEquals(filter, null) ? global::System.IntPtr.Zero : filter.__Instance;
            __slot(__Instance, ____filter);
        }
        
        /// <summary>
        /// Dispatches through native slot 10; the bool result comes straight from the native call.
        /// </summary>
        public virtual bool RemoveFilter(BMessageFilter filter)
        {
            var __slot = __VTables.GetMethodDelegate<__AppDelegates.Func_bool___IntPtr___IntPtr>(0, 10);
            var ____filter = ReferenceEquals(filter, null) ? global::System.IntPtr.Zero : filter.__Instance;
            return __slot(__Instance, ____filter);
        }
        
        /// <summary>
        /// Dispatches through native slot 11. A null list is passed as IntPtr.Zero.
        /// </summary>
        public virtual void SetFilterList(Fentato.Support.BList filters)
        {
            var __slot = __VTables.GetMethodDelegate<__AppDelegates.Action___IntPtr___IntPtr>(0, 11);
            var ____filters = ReferenceEquals(filters, null) ? global::System.IntPtr.Zero : filters.__Instance;
            __slot(__Instance, ____filters);
        }
        
        /// <summary>
        /// Dispatches through native slot 14. notice defaults to null, which reaches native code as
        /// IntPtr.Zero.
        /// </summary>
        public virtual void SendNotices(uint what, BMessage notice = null)
        {
            var __slot = __VTables.GetMethodDelegate<__AppDelegates.Action___IntPtr_uint___IntPtr>(0, 14);
            var ____notice = ReferenceEquals(notice, null) ? global::System.IntPtr.Zero : notice.__Instance;
            __slot(__Instance, what, ____notice);
        }
        
        /// <summary>
        /// The native looper pointer is wrapped with saveInstance true, so repeated calls return
        /// the same BLooper wrapper; a handler with no looper gives null.
        /// </summary>
        public BLooper Looper()
        {
            var __ret = Fentato.App.BHandler.__Internal.Looper((__Instance + 0));
            return BLooper.__GetOrCreateInstance(__ret, true, false);
        }
        
        public void SetName(string name)
        {
            Fentato.App.BHandler.__Internal.SetName((__Instance + 0), name);
        }
        
        /// <summary>
        /// Reads the native name pointer and decodes it from UTF-8 into a new C# string on each
        /// call.
        /// </summary>
        public string Name()
        {
            var __ret = Fentato.App.BHandler.__Internal.Name((__Instance + 0));
            return CppSharp.Runtime.MarshalUtil.GetString(System.Text.Encoding.UTF8, __ret);
        }
        
        /// <summary>
        /// Same wrapping rule as Looper: the next handler's wrapper is recorded and reused, and the
        /// end of the chain gives null.
        /// </summary>
        public BHandler NextHandler()
        {
            var __ret = Fentato.App.BHandler.__Internal.NextHandler((__Instance + 0));
            return BHandler.__GetOrCreateInstance(__ret, true, false);
        }
        
        public Fentato.Support.BList FilterList()
        {
            var __ret = Fentato.App.BHandler.__Internal.FilterList((__Instance + 0));
            return Fentato.Support.BList.__GetOrCreateInstance(__ret, true, false);
        }
        
        /// <summary>
        /// Returns the native lock result; a true result should be paired with UnlockLooper.
        /// </summary>
        public bool LockLooper()
        {
            var __ret = Fentato.App.BHandler.__Internal.LockLooper((__Instance + 0));
            return __ret;
        }
        
        /// <summary>
        /// Passes the timeout as a 64-bit value and returns the native status code unchanged.
        /// </summary>
        public int LockLooperWithTimeout(long timeout)
        {
            var __ret = Fentato.App.BHandler.__Internal.LockLooperWithTimeout((__Instance + 0), timeout);
            return __ret;
        }
        
        public void UnlockLooper()
        {
            Fentato.App.BHandler.__Internal.UnlockLooper((__Instance + 0));
        }
        
        /// <summary>
        /// The native signature takes the messenger by value, so a null target has no object to
        /// copy and is rejected before the call.
        /// </summary>
        public int StartWatching(BMessenger target, uint what)
        {
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg0 = target.__Instance;
            var __ret = Fentato.App.BHandler.__Internal.StartWatching((__Instance + 0), __arg0, what);
            return __ret;
        }
        
        public int StartWatchingAll(BMessenger target)
        {
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg0 = target.__Instance;
            var __ret = Fentato.App.BHandler.__Internal.StartWatchingAll((__Instance + 0), __arg0);
            return __ret;
        }
        
        public int StopWatching(BMessenger target, uint what)
        {
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg0 = target.__Instance;
            var __ret = Fentato.App.BHandler.__Internal.StopWatching((__Instance + 0), __arg0, what);
            return __ret;
        }
        
        public int StopWatchingAll(BMessenger target)
        {
            if (ReferenceEquals(target, null))
                throw new global::System.ArgumentNullException("target", "Cannot be null because it is passed by value.");
            var __arg0 = target.__Instance;
            var __ret = Fentato.App.BHandler.__Internal.StopWatchingAll((__Instance + 0), __arg0);
            return __ret;
        }
        
        /// <summary>
        /// Unlike the messenger overloads, a null observer is not rejected; it reaches native code
        /// as IntPtr.Zero.
        /// </summary>
        public int StartWatching(BHandler observer, uint what)
        {
            var __arg0 = ReferenceEquals(observer, null) ? global::System.IntPtr.Zero : observer.__Instance;
            var __ret = Fentato.App.BHandler.__Internal.StartWatching_1((__Instance + 0), __arg0, what);
            return __ret;
        }
        
        public int StartWatchingAll(BHandler observer)
        {
            var __arg0 = ReferenceEquals(observer, null) ? global::System.IntPtr.Zero : observer.__Instance;
            var __ret = Fentato.App.BHandler.__Internal.StartWatchingAll_1((__Instance + 0), __arg0);
            return __ret;
        }
        
        public int StopWatching(BHandler observer, uint what)
        {
            var __arg0 = ReferenceEquals(observer, null) ? global::System.IntPtr.Zero : observer.__Instance;
            var __ret = Fentato.App.BHandler.__Internal.StopWatching_1((__Instance + 0), __arg0, what);
            return __ret;
        }
        
        public int StopWatchingAll(BHandler observer)
        {
            var __arg0 = ReferenceEquals(observer, null) ? global::System.IntPtr.Zero : observer.__Instance;
            var __ret = Fentato.App.BHandler.__Internal.StopWatchingAll_1((__Instance + 0), __arg0);
            return __ret;
        }
        
        public bool IsWatched()
        {
            var __ret = Fentato.App.BHandler.__Internal.IsWatched((__Instance + 0));
            return __ret;
        }
        
        /// <summary>
        /// Any string used where a BHandler is expected constructs a new native handler with that
        /// name. For example, passing "x" to SetNextHandler allocates a fresh owned handler instead
        /// of finding an existing one.
        /// </summary>
        public static implicit operator BHandler(string name)
        {
            return new Fentato.App.BHandler(name);
        }
        
        /// <summary>
        /// Likewise, a BMessage used as a BHandler constructs a new handler from that archive.
        /// </summary>
        public static implicit operator BHandler(BMessage data)
        {
            return new Fentato.App.BHandler(data);
        }
        
        /// <param name="data">
        /// <para>BMessage to instantiate from.</para>
        /// </param>
        /// <remarks>
        /// <para>Used internally to reconstruct instances of Fentato classes from BMessage objects</para>
        /// <para>created with Archive().</para>
        /// </remarks>
        public static Fentato.Support.BArchivable Instantiate(BMessage data)
        {
            // A null data argument is passed as IntPtr.Zero. The result is wrapped as a
            // BArchivable and recorded, so its managed type depends on what is already mapped for
            // that pointer.
            var __ret = Fentato.App.BHandler.__Internal.Instantiate(ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance);
            return Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
        }
        
        /// <summary>
        /// Runs when native code destroys the object through the managed table's destructor slot.
        /// Dispose(true, true) puts the native table back and calls the native destructor from slot
        /// 0 of that table.
        /// </summary>
        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            var __target = Fentato.App.BHandler.__GetInstance(__instance);
            __target.Dispose(true, true);
        }
        
        /// <summary>
        /// Each hook follows the same path: find the wrapper via __GetInstance (throws if
        /// unmapped), then wrap the pointer arguments with saveInstance false and skipVTables true,
        /// so these argument wrappers are neither recorded nor given new vtables. Finally call the
        /// C# virtual so any subclass override runs.
        /// </summary>
        private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data, bool deep)
        {
            var __target = Fentato.App.BHandler.__GetInstance(__instance);
            var _data = Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
            return __target.Archive(_data, deep);
        }
        
        private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
        {
            var __target = Fentato.App.BHandler.__GetInstance(__instance);
            return __target.Perform(d, arg);
        }
        
        private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = Fentato.App.BHandler.__GetInstance(__instance);
            var _archive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            return __target.AllUnarchived(_archive);
        }
        
        private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
        {
            var __target = Fentato.App.BHandler.__GetInstance(__instance);
            var _archive = Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
            return __target.AllArchived(_archive);
        }
        
        /// <summary>
        /// Native dispatch on slot 7 ends here. If the wrapper's type does not override
        /// MessageReceived, the call returns to native code through the original slot 7.
        /// </summary>
        private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
        {
            var __target = Fentato.App.BHandler.__GetInstance(__instance);
            var _message = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            __target.MessageReceived(_message);
        }
        
        private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
        {
            var __target = Fentato.App.BHandler.__GetInstance(__instance);
            var _handler = Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
            __target.SetNextHandler(_handler);
        }
        
        private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var __target = Fentato.App.BHandler.__GetInstance(__instance);
            var _filter = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            __target.AddFilter(_filter);
        }
        
        private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
        {
            var __target = Fentato.App.BHandler.__GetInstance(__instance);
            var _filter = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
            return __target.RemoveFilter(_filter);
        }
        
        private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
        {
            var __target = Fentato.App.BHandler.__GetInstance(__instance);
            var _filters = Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
            __target.SetFilterList(_filters);
        }
        
        /// <summary>
        /// The property string is decoded from UTF-8 by the same custom marshaller used by the
        /// native imports.
        /// </summary>
        private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property)
        {
            var __target = Fentato.App.BHandler.__GetInstance(__instance);
            var _message = Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
            var _specifier = Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
            var __ret = __target.ResolveSpecifier(_message, index, _specifier, what, property);
            // A null resolved handler is handed back to native code as a null pointer.
            return __ret?.__Instance ?? IntPtr.Zero;
        }
        
        private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data)
        {
            var __target = Fentato.App.BHandler.__GetInstance(__instance);
            var _data = Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
            return __target.GetSupportedSuites(_data);
        }
        
        private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
        {
            var __target = Fentato.App.BHandler.__GetInstance(__instance);
            var _notice = Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
            __target.SendNotices(what, _notice);
        }
        
        /// <summary>
        /// Filled lazily on first use. Tables[0] is then whatever vtable pointer sits at offset 0,
        /// which for a wrapper created with skipVTables is the object's own native table.
        /// </summary>
        internal override CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*)((__Instance + 0)) };
                return __vtables;
            }
            set
            {
                __vtables = value;
            }
        }
        
        /// <summary>
        /// Replaces the stored tables only when they report IsTransient; otherwise the call does
        /// nothing, so calling it again on an already set-up instance leaves its vtable pointer
        /// alone.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
            {
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
                return;
            }
        }
        
        /// <summary>
        /// Builds two shared managed vtables, one replacing only the destructor slot and one
        /// replacing every hooked slot, and points instances at one of them.
        /// </summary>
        internal static unsafe class VTableLoader
        {
            /// <summary>
            /// volatile so the unlocked first check in SetupVTables sees the write made inside the
            /// lock by another thread.
            /// </summary>
            private static volatile bool initialized;
            
            private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
            
            private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
            
            /// <summary>
            /// One function pointer per hook. The index here is not the vtable slot; SetupVTables
            /// maps thunk 5 to slot 7, and so on.
            /// </summary>
            private static readonly IntPtr[] Thunks = new IntPtr[13];
            
            private static CppSharp.Runtime.VTables VTables;
            
            /// <summary>
            /// Holds the unmanaged memory of the cloned tables so it stays allocated while
            /// instances point at it.
            /// </summary>
            private static readonly System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
            
            /// <summary>
            /// Runs once, before the first SetupVTables call. "+=" on a null delegate field is
            /// plain assignment, so each field ends up holding exactly one hook.
            /// </summary>
            static VTableLoader()
            {
                _dtorDelegateInstance += _dtorDelegateHook;
                _ArchiveDelegateInstance += _ArchiveDelegateHook;
                _PerformDelegateInstance += _PerformDelegateHook;
                _AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                _AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                _MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
                _SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
                _AddFilterDelegateInstance += _AddFilterDelegateHook;
                _RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
                _SetFilterListDelegateInstance += _SetFilterListDelegateHook;
                _ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
                _GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
                _SendNoticesDelegateInstance += _SendNoticesDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(_MessageReceivedDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(_SetNextHandlerDelegateInstance);
                Thunks[7] = Marshal.GetFunctionPointerForDelegate(_AddFilterDelegateInstance);
                Thunks[8] = Marshal.GetFunctionPointerForDelegate(_RemoveFilterDelegateInstance);
                Thunks[9] = Marshal.GetFunctionPointerForDelegate(_SetFilterListDelegateInstance);
                Thunks[10] = Marshal.GetFunctionPointerForDelegate(_ResolveSpecifierDelegateInstance);
                Thunks[11] = Marshal.GetFunctionPointerForDelegate(_GetSupportedSuitesDelegateInstance);
                Thunks[12] = Marshal.GetFunctionPointerForDelegate(_SendNoticesDelegateInstance);
            }
            
            /// <summary>
            /// Double-checked locking builds the tables once, using the first instance's vtable
            /// pointer as the template for all later instances. Each call then overwrites the
            /// instance's vtable pointer and returns the shared VTables, whose Tables entry is that
            /// first native table.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            VTables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*)(instance + 0) };
                            VTables.Methods = new Delegate[1][];
                            // The destructor-only table is a clone of the native table with just
                            // slot 1 pointed at the destructor hook.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 20, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 20, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            // Slots 2 to 5 take the Archive, Perform, AllUnarchived and
                            // AllArchived hooks. Slots 7 to 14 take MessageReceived through
                            // SendNotices, matching the slot numbers the C# virtuals above use.
                            // Slot 6 keeps its cloned native entry.
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            ManagedVTables[0][7] = Thunks[5];
                            ManagedVTables[0][8] = Thunks[6];
                            ManagedVTables[0][9] = Thunks[7];
                            ManagedVTables[0][10] = Thunks[8];
                            ManagedVTables[0][11] = Thunks[9];
                            ManagedVTables[0][12] = Thunks[10];
                            ManagedVTables[0][13] = Thunks[11];
                            ManagedVTables[0][14] = Thunks[12];
                            // Per-slot delegate cache for GetMethodDelegate, sized to the 20
                            // entries the tables are cloned with.
                            VTables.Methods[0] = new Delegate[20];
                            // Set last, after both tables are complete, so a thread passing the
                            // unlocked check never sees a half-built table.
                            initialized = true;
                        }
                    }
                }

                // From here on, virtual calls the native object makes on itself go through the
                // chosen managed table.
                if (destructorOnly)
                    *(IntPtr*)(instance + 0) = (IntPtr) ManagedVTablesDtorOnly[0];
                else
                    *(IntPtr*)(instance + 0) = (IntPtr) ManagedVTables[0];

                return VTables;
            }
        }
    }
}
