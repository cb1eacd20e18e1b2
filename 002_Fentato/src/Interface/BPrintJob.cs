/*
 * Wraps a native print job that lives in unmanaged memory and forwards each public call to an
 * exported native function, passing __Instance as the object pointer. A weak map finds wrappers
 * again from native pointers. The first word of each wrapped object, its virtual table pointer, is
 * pointed at tables that VTableLoader builds once, so native calls to the destructor (and, for
 * subclasses, to DrawView) reach static hooks that look up the wrapper and dispatch to it. Dispose
 * restores the native table pointer before running the native destructor, and frees the memory
 * only when this wrapper allocated it.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security;
    using global::Fentato.App;
    using CppSharp.Runtime;
    using Delegates;

    public unsafe class BPrintJob : IDisposable
    {
        /// <summary>
        /// Mirrors the native object byte for byte, 408 bytes in all, so field order and sizes must
        /// match the native layout. sizeof(__Internal) sets how much memory the public constructor
        /// and __CopyValue allocate.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 408)]
        internal struct __Internal
        {
            /// <summary>
            /// Must stay at offset 0: the __VTables getter, Dispose and VTableLoader all read or
            /// overwrite the first pointer-sized word of the instance as the table pointer.
            /// </summary>
            internal global::System.IntPtr vptr_BPrintJob;

            internal global::System.IntPtr fPrintJobName;

            internal int _unused;

            internal global::System.IntPtr fSpoolFile;

            /// <summary>
            /// Holds the print file header inline, by value, so its 28 bytes count toward the
            /// 408-byte total.
            /// </summary>
            internal Fentato.Interface.PrintFileHeader.__Internal fSpoolFileHeader;

            internal Fentato.Interface.BRect.__Internal fPaperSize;

            internal Fentato.Interface.BRect.__Internal fUsableSize;

            internal int fError;

            /// <summary>
            /// A 256-byte inline buffer, not a pointer, so the bytes live inside this struct.
            /// </summary>
            internal fixed sbyte fSpoolFileName[256];

            internal global::System.IntPtr fSetupMessage;

            internal global::System.IntPtr fDefaultSetupMessage;

            internal sbyte fAbort;

            internal int fFirstPage;

            internal int fLastPage;

            internal short fXResolution;

            internal short fYResolution;

            internal global::System.IntPtr fCurrentPageHeader;

            internal long fCurrentPageHeaderOffset;

            internal fixed uint _reserved[2];

            /// <summary>
            /// Runs the native constructor on memory the caller has already allocated. The managed
            /// string is marshalled to UTF-8 for the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJobC2EPKc")]
            internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob8BeginJobEv")]
            internal static extern void BeginJob(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob9CommitJobEv")]
            internal static extern void CommitJob(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob9ConfigJobEv")]
            internal static extern int ConfigJob(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob9CancelJobEv")]
            internal static extern void CancelJob(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob10ConfigPageEv")]
            internal static extern int ConfigPage(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob9SpoolPageEv")]
            internal static extern void SpoolPage(global::System.IntPtr __instance);

            /// <summary>
            /// The native result is read as a one-byte boolean rather than the default four-byte
            /// one.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob11CanContinueEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool CanContinue(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob8SettingsEv")]
            internal static extern global::System.IntPtr Settings(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob11SetSettingsEP8BMessage")]
            internal static extern void SetSettings(global::System.IntPtr __instance, global::System.IntPtr archive);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BPrintJob22IsSettingsMessageValidEP8BMessage")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsSettingsMessageValid(global::System.IntPtr __instance, global::System.IntPtr archive);

            /// <summary>
            /// The native function writes its rectangle through the first pointer argument, so the
            /// caller supplies the storage and passes the instance second.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob9PaperRectEv")]
            internal static extern void PaperRect(global::System.IntPtr @return, global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob13PrintableRectEv")]
            internal static extern void PrintableRect(global::System.IntPtr @return, global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob13GetResolutionEPiS0_")]
            internal static extern void GetResolution(global::System.IntPtr __instance, int* xDPI, int* yDPI);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob9FirstPageEv")]
            internal static extern int FirstPage(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN9BPrintJob8LastPageEv")]
            internal static extern int LastPage(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK9BPrintJob11PrinterTypeEPv")]
            internal static extern int PrinterType(global::System.IntPtr __instance, global::System.IntPtr type);
        }

        /// <summary>
        /// True only when this wrapper allocated the memory itself (the string constructor or the
        /// by-value constructor). It decides both whether the native destructor runs on Dispose and
        /// whether the memory is freed.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Static delegate fields keep the hook delegates reachable, so the function pointers taken
        /// from them in VTableLoader stay valid.
        /// </summary>
        private static Action___IntPtr _dtorDelegateInstance;

        private static Action___IntPtr___IntPtr_Fentato_Interface_BRect___Internal_Fentato_Interface_BPoint___Internal _DrawViewDelegateInstance;

        /// <summary>
        /// Starts empty; the __VTables getter fills it lazily from the instance, and SetupVTables
        /// may replace it with the loader's shared set.
        /// </summary>
        protected CppSharp.Runtime.VTables __vtables;

        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Shared by all threads and instances. Weak references let wrappers be collected even
        /// while their entry is still present.
        /// </summary>
        internal static readonly ConcurrentDictionary<global::System.IntPtr, WeakReference<BPrintJob>> NativeToManagedMap = new ConcurrentDictionary<global::System.IntPtr, WeakReference<BPrintJob>>();

        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, BPrintJob managed)
        {
            // Overwrites any earlier entry for the same pointer, so the most recently recorded
            // wrapper wins.
            NativeToManagedMap[native] = new WeakReference<BPrintJob>(managed);
        }

        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out BPrintJob managed)
        {
            managed = null;
            // Fails both when the pointer was never recorded and when its wrapper has already been
            // collected; in either case managed ends up null.
            return NativeToManagedMap.TryGetValue(native, out var wr) && wr.TryGetTarget(out managed);
        }

        internal static BPrintJob __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new BPrintJob(native.ToPointer(), skipVTables);
        }

        /// <summary>
        /// A live recorded wrapper is returned as is; otherwise a new wrapper is made that does not
        /// own the memory, and it is recorded only when saveInstance is true. A zero pointer gives
        /// null.
        /// </summary>
        internal static BPrintJob __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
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
        /// Used by the native-to-managed hooks, so a pointer with no live wrapper throws instead of
        /// making a new one.
        /// </summary>
        internal static BPrintJob __GetInstance(global::System.IntPtr native)
        {
            if (!__TryGetNativeToManagedMapping(native, out var managed))
                throw new global::System.Exception("No managed instance was found");
            var result = managed;
            // For wrappers that own their memory, SetupVTables runs with destructorOnly false
            // before the call is forwarded. It changes nothing unless the current table set is
            // transient.
            if (result.__ownsNativeInstance)
                result.SetupVTables();
            return result;
        }

        internal static BPrintJob __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BPrintJob(native, skipVTables);
        }

        /// <summary>
        /// Copies the struct's 408 bytes into new unmanaged memory, which the by-value constructor
        /// then treats as owned.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The chained constructor sets up the table pointer first; ownership and the map entry are
        /// added only after that.
        /// </summary>
        private BPrintJob(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Wraps an existing pointer without taking ownership, and records no map entry. Unless
        /// skipVTables is set, it still rewrites the object's table pointer to the destructor-only
        /// table. A null pointer leaves __Instance zero, so later calls pass a null instance.
        /// </summary>
        protected BPrintJob(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
            if (!skipVTables)
                SetupVTables(true);
        }

        public BPrintJob(string name)
        {
            // Allocates the managed-owned memory the native constructor will initialise in place.
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            // Recorded before the native constructor runs, so a native callback made during
            // construction can already find this wrapper.
            __RecordNativeToManagedMapping(__Instance, this);
            __Internal.ctor(__Instance, name);
            // An exact BPrintJob gets the destructor-only table. A subclass gets the full table,
            // whose DrawView slot leads back into managed code, so an override is reachable from
            // native callers.
            SetupVTables(GetType().FullName == "Fentato.Interface.BPrintJob");
        }

        ~BPrintJob()
        {
            // Runs from the finalizer thread. The native destructor is called only for memory this
            // wrapper owns.
            Dispose(false, callNativeDtor: __ownsNativeInstance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            // Explicit disposal has already released the native side, so finalization is skipped.
            GC.SuppressFinalize(this);
        }

        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            // A zero __Instance marks an already disposed or never-bound wrapper, which makes
            // repeated Dispose calls do nothing.
            if (__Instance == global::System.IntPtr.Zero)
                return;
            // The map entry is dropped first. Then the object's first word is set back to the
            // native table held in __VTables.Tables[0], so the destructor about to run does not
            // dispatch into the managed thunks.
            NativeToManagedMap.TryRemove(__Instance, out _);
            *(global::System.IntPtr*) (__Instance + 0) = __VTables.Tables[0];
            if (callNativeDtor)
            {
                // Slot 0 of table 0 is read from the table set to get the destructor to call.
                var ___dtorDelegate = __VTables.GetMethodDelegate<Action___IntPtr>(0, 0, 0);
                ___dtorDelegate(__Instance);
            }
            // Memory that native code allocated is never freed here; only memory allocated by this
            // wrapper is.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Clearing the pointer makes later calls to Dispose return at the first check.
            __Instance = global::System.IntPtr.Zero;
        }

        public void BeginJob()
        {
            __Internal.BeginJob(__Instance);
        }

        public void CommitJob()
        {
            __Internal.CommitJob(__Instance);
        }

        public int ConfigJob()
        {
            return __Internal.ConfigJob(__Instance);
        }

        public void CancelJob()
        {
            __Internal.CancelJob(__Instance);
        }

        public int ConfigPage()
        {
            return __Internal.ConfigPage(__Instance);
        }

        public void SpoolPage()
        {
            __Internal.SpoolPage(__Instance);
        }

        public bool CanContinue()
        {
            return __Internal.CanContinue(__Instance);
        }

        public virtual void DrawView(BView view, BRect rect, BPoint @where)
        {
            // Calls through slot 2 of table 0, the slot the loader points at the DrawView thunk in
            // the full table.
            var ___DrawViewDelegate = __VTables.GetMethodDelegate<Action___IntPtr___IntPtr_Fentato_Interface_BRect___Internal_Fentato_Interface_BPoint___Internal>(0, 2, 0);
            // A null view is passed to native code as a null pointer.
            var __arg0 = view is null ? global::System.IntPtr.Zero : view.__Instance;
            // rect and where are copied by value from their native memory, so null cannot be
            // passed and throws ArgumentNullException instead.
            if (ReferenceEquals(rect, null))
                throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
            var __arg1 = rect.__Instance;
            if (ReferenceEquals(@where, null))
                throw new global::System.ArgumentNullException("@where", "Cannot be null because it is passed by value.");
            var __arg2 = @where.__Instance;
            // The two structs are dereferenced and passed by value, so native code gets copies,
            // not the wrappers' memory.
            ___DrawViewDelegate(__Instance, __arg0, *(BRect.__Internal*) __arg1, *(BPoint.__Internal*) __arg2);
        }

        public BMessage Settings()
        {
            var __ret = __Internal.Settings(__Instance);
            // The result is recorded in BMessage's map (saveInstance true), so repeated calls
            // returning the same pointer yield the same wrapper. A null pointer gives null.
            return BMessage.__GetOrCreateInstance(__ret, true, false);
        }

        public void SetSettings(BMessage archive)
        {
            // A null archive reaches native code as a null pointer.
            var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
            __Internal.SetSettings(__Instance, __arg0);
        }

        public bool IsSettingsMessageValid(BMessage archive)
        {
            var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
            return __Internal.IsSettingsMessageValid(__Instance, __arg0);
        }

        public BRect PaperRect()
        {
            var __ret = new BRect.__Internal();
            // The stack struct's address is the output buffer; it is valid only during this call,
            // which is why the result is handed on by value.
            __Internal.PaperRect(new global::System.IntPtr(&__ret), __Instance);
            return BRect.__CreateInstance(__ret);
        }

        public BRect PrintableRect()
        {
            var __ret = new BRect.__Internal();
            __Internal.PrintableRect(new global::System.IntPtr(&__ret), __Instance);
            return BRect.__CreateInstance(__ret);
        }

        public int FirstPage()
        {
            return __Internal.FirstPage(__Instance);
        }

        public int LastPage()
        {
            return __Internal.LastPage(__Instance);
        }

        public int PrinterType(global::System.IntPtr type = default)
        {
            // With no argument, a null pointer is passed for type.
            return __Internal.PrinterType(__Instance, type);
        }

        /// <summary>
        /// Each conversion builds a new owned native print job, so each converted string needs its
        /// own Dispose.
        /// </summary>
        public static implicit operator BPrintJob(string name)
        {
            return new BPrintJob(name);
        }

        private static void _dtorDelegateHook(global::System.IntPtr __instance)
        {
            // Reached when native code calls the destructor through the managed table. It throws
            // if no live wrapper is recorded for the pointer.
            var __target = __GetInstance(__instance);
            // Dispose restores the native table before calling the destructor, so this call does
            // not come back into this hook.
            __target.Dispose(true, true);
        }

        private static void _DrawViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr view, BRect.__Internal rect, BPoint.__Internal @where)
        {
            var __target = __GetInstance(__instance);
            // The view wrapper is looked up or made without recording it and without touching its
            // tables.
            var __result0 = BView.__GetOrCreateInstance(view, false, true);
            __target.DrawView(__result0, BRect.__CreateInstance(rect), BPoint.__CreateInstance(@where));
        }

        internal virtual CppSharp.Runtime.VTables __VTables
        {
            get
            {
                // On first use, the current table pointer is captured from the instance, so it
                // must be read before any rewrite if it is to hold the native table.
                if (__vtables.IsEmpty)
                    __vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*) (__Instance + 0) };
                return __vtables;
            }

            set
            {
                __vtables = value;
            }
        }

        internal virtual void SetupVTables(bool destructorOnly = false)
        {
            // Only a transient table set is swapped for the loader's shared one; an already-set
            // set is kept.
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        internal static class VTableLoader
        {
            /// <summary>
            /// Volatile, so the unlocked first check sees the write made inside the lock.
            /// </summary>
            private static volatile bool initialized;

            /// <summary>
            /// Holds the single full table: the destructor and DrawView slots both lead to managed
            /// hooks.
            /// </summary>
            private unsafe static readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];

            /// <summary>
            /// Holds the single table where only the destructor slot is redirected.
            /// </summary>
            private unsafe static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];

            /// <summary>Used to keep callbacks from being collected.</summary>
            private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[2];

            /// <summary>
            /// A single set shared by every instance that goes through SetupVTables. Its Tables[0]
            /// is the native table of the first instance passed in.
            /// </summary>
            private static CppSharp.Runtime.VTables VTables;

            /// <summary>
            /// Owns the unmanaged memory of the cloned tables, so the tables stay allocated for as
            /// long as this list does.
            /// </summary>
            private static readonly List<SafeUnmanagedMemoryHandle> SafeHandles = new List<SafeUnmanagedMemoryHandle>();

            static unsafe VTableLoader()
            {
                // The delegates are stored in the outer class's static fields before their
                // function pointers are taken, so they are not collected while native code holds
                // the pointers.
                _dtorDelegateInstance += _dtorDelegateHook;
                _DrawViewDelegateInstance += _DrawViewDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_DrawViewDelegateInstance);
            }

            public static unsafe CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
            {
                // Double-checked locking: the tables are built once, even when several threads set
                // up instances at the same time.
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // The native table is read from whichever instance arrives first, and
                            // all later instances reuse tables cloned from it.
                            VTables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*) instance };
                            VTables.Methods = new Delegate[1][];

                            // Both tables are cloned separately, so redirecting DrawView in the
                            // full table leaves the destructor-only table unchanged.
                            ManagedVTablesDtorOnly[0] = VTables.CloneTable(SafeHandles, instance, 0, 9, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];

                            ManagedVTables[0] = VTables.CloneTable(SafeHandles, instance, 0, 9, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            // Only the full table sends DrawView to managed code; the
                            // destructor-only table keeps the native entry in slot 2.
                            ManagedVTables[0][2] = Thunks[1];

                            // Room for 9 cached delegates, matching the 9 entries passed to
                            // CloneTable.
                            VTables.Methods[0] = new Delegate[9];
                            initialized = true;
                        }
                    }
                }

                // Every call overwrites the instance's first word, even when the tables already
                // existed, so each object is redirected to the shared clone.
                if (destructorOnly)
                    *((void**) instance) = ManagedVTablesDtorOnly[0];
                else
                    *((void**) instance) = ManagedVTables[0];

                return VTables;
            }
        }
    }
}
