/*
 * Wraps a native BBitmap object for managed code through P/Invoke, mostly into the "be" library
 * and once into "FentatoGlue". Each wrapper holds the native address in __Instance. Constructors
 * that create an object allocate a 96-byte block, record it in the shared native-to-managed map,
 * run a native constructor on it, and then point its first word at a managed table. VTableLoader
 * builds two copies of the native table once, with selected entries replaced by thunks; the thunks
 * find the wrapper again through the map and call its virtual methods, so managed overrides answer
 * calls made from native code. Dispose removes the mapping and restores the native table before
 * running the native destructor and freeing the block.
 */
#nullable disable

namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using Fentato.Support;

    public unsafe partial class BBitmap : BArchivable, IDisposable
    {
        /// <summary>
        /// Wraps an existing native address without recording it in the map and without setting the
        /// ownership flag itself. A zero address yields null instead of a wrapper.
        /// </summary>
        internal static new BBitmap __CreateInstance(IntPtr native, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            return new BBitmap((void*) native, skipVTables);
        }

        /// <summary>
        /// Returns the wrapper already mapped to this address if it is still alive, and otherwise
        /// builds a new one. With saveInstance set, the new wrapper is recorded so later lookups of
        /// the same address return it. If a mapped object of another BArchivable type sits at this
        /// address, the cast throws InvalidCastException.
        /// </summary>
        internal static new BBitmap __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            BArchivable __result0;
            if (BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                return (BBitmap) __result0;
            var __result1 = BBitmap.__CreateInstance(native, skipVTables);
            if (saveInstance)
                BArchivable.__RecordNativeToManagedMapping(native, __result1);
            return __result1;
        }

        /// <summary>
        /// The thunks below use this to turn a native address back into its wrapper, so the address
        /// must already be mapped or this throws. For an owning wrapper it calls SetupVTables with
        /// the full table, which has an effect only while the wrapper's table set is still
        /// transient.
        /// </summary>
        internal new static BBitmap __GetInstance(IntPtr native)
        {
            BArchivable __object0;
            if (!BArchivable.__TryGetNativeToManagedMapping(native, out __object0))
                throw new global::System.Exception("No managed instance was found");

            var __result0 = (BBitmap) __object0;
            if (__result0.__ownsNativeInstance)
                __result0.SetupVTables();
            return __result0;
        }

        /// <summary>
        /// Builds an owning wrapper around a copy of a native struct value. The private constructor
        /// below makes the copy and records the mapping.
        /// </summary>
        internal static BBitmap __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new BBitmap(native, skipVTables);
        }

        /// <summary>
        /// Allocates sizeof(__Internal) bytes of unmanaged memory (96 by the StructLayout below)
        /// and copies the struct into it bit for bit. The wrapper that receives the block marks
        /// itself as owner, and Dispose later frees the block with FreeHGlobal.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Chains to the pointer constructor with the fresh copy, then takes ownership and records
        /// the mapping so the thunks and Dispose can find this wrapper.
        /// </summary>
        private BBitmap(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// A null pointer leaves the wrapper empty; the public constructors rely on this and
        /// allocate afterwards. Otherwise, unless skipVTables is set, it installs the
        /// destructor-only table, so the object's destructor entry leads to the managed hook.
        /// </summary>
        protected BBitmap(void* native, bool skipVTables = false)
            : base(native, skipVTables)
        {
            if (native == null)
                return;
            if (!skipVTables)
                SetupVTables(true);
        }

        /// <summary>
        /// Runs this(null) first, which returns at once, so this body owns every step: validate,
        /// allocate, take ownership, record the mapping, call the native constructor on the block,
        /// and install the table.
        /// </summary>
        public BBitmap(Fentato.Interface.BRect bounds, uint flags, Fentato.Interface.ColorSpace colorSpace, int bytesPerRow, Fentato.Interface.ScreenId screenID)
            : this(native: null, skipVTables: false)
        {
            // The null checks come before allocation and registration, so a null argument leaves
            // no allocated or mapped block behind.
            if (ReferenceEquals(bounds, null))
                throw new global::System.ArgumentNullException(nameof(bounds), "Cannot be null because it is passed by value.");
            if (ReferenceEquals(screenID, null))
                throw new global::System.ArgumentNullException(nameof(screenID), "Cannot be null because it is passed by value.");
            // The block is recorded in the map before the native constructor runs, so the mapping
            // already exists while that constructor executes.
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BBitmap.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = bounds.__Instance;
            var __arg6 = screenID.__Instance;
            // bounds goes to native code as the address of its block, while screenID's block is
            // dereferenced and its struct is passed by value as the last argument.
            __Internal.ctor(__Instance, __arg0, flags, colorSpace, bytesPerRow, *(global::Fentato.Interface.ScreenId.__Internal*) __arg6);
            // The argument is destructorOnly. An object whose runtime type is exactly BBitmap gets
            // only the destructor thunk. A subclass gets the full table, so its overrides of the
            // hooked virtual methods are reached from native code.
            SetupVTables((this.GetType().FullName == "Fentato.Interface.BBitmap"));
        }

        /// <summary>
        /// Same sequence as the first constructor for the color-space form. Only bounds is checked
        /// for null; acceptsViews and needsContiguous pass through unchanged.
        /// </summary>
        public BBitmap(Fentato.Interface.BRect bounds, Fentato.Interface.ColorSpace colorSpace, bool acceptsViews = false, bool needsContiguous = false)
            : this(native: null, skipVTables: false)
        {
            if (ReferenceEquals(bounds, null))
                throw new global::System.ArgumentNullException(nameof(bounds), "Cannot be null because it is passed by value.");
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BBitmap.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = bounds.__Instance;
            __Internal.ctor(__Instance, __arg0, colorSpace, acceptsViews, needsContiguous);
            SetupVTables((this.GetType().FullName == "Fentato.Interface.BBitmap"));
        }

        /// <summary>
        /// Copy form. source must not be null because its address is passed as a native reference.
        /// The new object gets its own block and mapping, separate from source's.
        /// </summary>
        public BBitmap(Fentato.Interface.BBitmap source, uint flags)
            : this(native: null, skipVTables: false)
        {
            if (ReferenceEquals(source, null))
                throw new global::System.ArgumentNullException(nameof(source), "Cannot be null because it is a C++ reference (&).");
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BBitmap.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            var __arg0 = source.__Instance;
            __Internal.ctor(__Instance, __arg0, flags);
            SetupVTables((this.GetType().FullName == "Fentato.Interface.BBitmap"));
        }

        /// <summary>
        /// A call with a BBitmap and a uint, including a constant int such as 5, resolves to the
        /// flags form above. A call with only a BBitmap, or with bool arguments, resolves to this
        /// one.
        /// </summary>
        public BBitmap(Fentato.Interface.BBitmap source, bool acceptsViews = false, bool needsContiguous = false)
            : this(native: null, skipVTables: false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BBitmap.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // Unlike the flags form, a null source is allowed here and reaches native code as a
            // zero address.
            var __arg0 = ReferenceEquals(source, null) ? global::System.IntPtr.Zero : source.__Instance;
            __Internal.ctor(__Instance, __arg0, acceptsViews, needsContiguous);
            SetupVTables((this.GetType().FullName == "Fentato.Interface.BBitmap"));
        }

        /// <summary>
        /// Area form. area and areaOffset go to native code as given, and the other arguments are
        /// checked and passed as in the first constructor; bounds becomes the third native argument
        /// and screenID the last.
        /// </summary>
        public BBitmap(int area, long areaOffset, Fentato.Interface.BRect bounds, uint flags, Fentato.Interface.ColorSpace colorSpace, int bytesPerRow, Fentato.Interface.ScreenId screenID)
            : this(native: null, skipVTables: false)
        {
            if (ReferenceEquals(bounds, null))
                throw new global::System.ArgumentNullException(nameof(bounds), "Cannot be null because it is passed by value.");
            if (ReferenceEquals(screenID, null))
                throw new global::System.ArgumentNullException(nameof(screenID), "Cannot be null because it is passed by value.");
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BBitmap.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            var __arg2 = bounds.__Instance;
            var __arg8 = screenID.__Instance;
            // screenID is copied by value out of its block, as in the first constructor.
            __Internal.ctor(__Instance, area, areaOffset, __arg2, flags, colorSpace, bytesPerRow, *(global::Fentato.Interface.ScreenId.__Internal*) __arg8);
            SetupVTables((this.GetType().FullName == "Fentato.Interface.BBitmap"));
        }

        /// <summary>
        /// Unarchiving form. A null message is passed as a zero address instead of throwing.
        /// </summary>
        public BBitmap(Fentato.App.BMessage data)
            : this(native: null, skipVTables: false)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BBitmap.__Internal));
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // Only the message's address is passed, so the message's wrapper keeps ownership of
            // it.
            var __arg0 = ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance;
            __Internal.ctor(__Instance, __arg0);
            SetupVTables((this.GetType().FullName == "Fentato.Interface.BBitmap"));
        }

        /// <summary>
        /// Fills screenID with Symbols.B_MAIN_SCREEN_ID and forwards to the five-argument form, so
        /// all of its null checks and its allocation apply. bytesPerRow defaults to -1 and is
        /// passed through unchanged.
        /// </summary>
        public BBitmap(Fentato.Interface.BRect bounds, uint flags, Fentato.Interface.ColorSpace colorSpace, int bytesPerRow = -1)
            : this(bounds, flags, colorSpace, bytesPerRow, Symbols.B_MAIN_SCREEN_ID)
        {
        }

        /// <summary>
        /// Same forwarding for the area form: screenID becomes Symbols.B_MAIN_SCREEN_ID, and the
        /// seven-argument constructor does the checks and the allocation.
        /// </summary>
        public BBitmap(int area, long areaOffset, Fentato.Interface.BRect bounds, uint flags, Fentato.Interface.ColorSpace colorSpace, int bytesPerRow = -1)
            : this(area, areaOffset, bounds, flags, colorSpace, bytesPerRow, Symbols.B_MAIN_SCREEN_ID)
        {
        }

        /// <summary>
        /// On the finalizer path, disposing is false and the native destructor runs only when this
        /// wrapper owns the block. A wrapper around a borrowed address therefore never destroys a
        /// native object it did not create.
        /// </summary>
        ~BBitmap()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// A zero __Instance means disposal already ran, so a second Dispose, or the finalizer
        /// after Dispose, returns at once.
        /// </summary>
        protected internal override void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            global::System.WeakReference<BArchivable> __removed;
            // The entry is removed so that later lookups of this address, which a new allocation
            // may reuse, build a fresh wrapper instead of returning this one. The next statement
            // writes the saved native table pointer back into the object's first word, undoing
            // SetupVTables.
            BArchivable.NativeToManagedMap.TryRemove(__Instance, out __removed);
            *(IntPtr*) (__Instance + 0) = __VTables.Tables[0];
            // The destructor delegate comes from entry 0 of table 0 in the saved native set, and
            // it runs while the object's first word holds that native table again.
            if (callNativeDtor)
                __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0)(__Instance);
            // Only blocks that this wrapper allocated or copied are freed; a borrowed address is
            // left to its owner.
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            // Clearing the address makes every later Dispose call take the early return.
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Each hook delegate is kept in a static field. The function pointer made from it by
        /// Marshal.GetFunctionPointerForDelegate stays valid only while the delegate is reachable.
        /// </summary>
        private static Delegates.Action___IntPtr _dtorDelegateInstance;

        /// <summary>
        /// Native code reaches this through the destructor entry of a managed table. It resolves
        /// the wrapper, which must be mapped, and disposes it with callNativeDtor true, so the
        /// native destructor still runs once the native table has been restored.
        /// </summary>
        private static void _dtorDelegateHook(System.IntPtr __instance)
        {
            var __target = __GetInstance((IntPtr)__instance);
            __target.Dispose(disposing: true, callNativeDtor: true);
        }

        private static Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

        /// <summary>
        /// Bridge for Archive. It resolves the wrapper and wraps the message with skipVTables and
        /// without recording it, so the temporary message wrapper neither changes the message's
        /// table nor enters the map. It then dispatches to the possibly overridden managed Archive
        /// and returns its int status to native code.
        /// </summary>
        private static int _ArchiveDelegateHook(System.IntPtr __instance, System.IntPtr data, bool deep)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(data, saveInstance: false, skipVTables: true);
            return __target.Archive(__arg0, deep);
        }

        private static Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

        /// <summary>
        /// Bridge for Perform. d and arg pass through unchanged to the managed virtual Perform.
        /// </summary>
        private static int _PerformDelegateHook(System.IntPtr __instance, uint d, System.IntPtr arg)
        {
            var __target = __GetInstance(__instance);
            return __target.Perform(d, arg);
        }

        private static Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

        /// <summary>
        /// Bridge for AllUnarchived. The archive message is wrapped the same transient way as in
        /// the Archive hook.
        /// </summary>
        private static int _AllUnarchivedDelegateHook(System.IntPtr __instance, System.IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(archive, saveInstance: false, skipVTables: true);
            return __target.AllUnarchived(__arg0);
        }

        private static Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

        /// <summary>
        /// Bridge for AllArchived, using the same transient wrapping of the archive message.
        /// </summary>
        private static int _AllArchivedDelegateHook(System.IntPtr __instance, System.IntPtr archive)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(archive, saveInstance: false, skipVTables: true);
            return __target.AllArchived(__arg0);
        }

        private static Delegates.Action___IntPtr___IntPtr _AddChildDelegateInstance;

        /// <summary>
        /// Bridge for AddChild. The view is wrapped with skipVTables and is not recorded, then
        /// handed to the managed virtual AddChild.
        /// </summary>
        private static void _AddChildDelegateHook(System.IntPtr __instance, System.IntPtr view)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.Interface.BView.__GetOrCreateInstance(view, saveInstance: false, skipVTables: true);
            __target.AddChild(__arg0);
        }

        private static Delegates.Func_bool___IntPtr___IntPtr _RemoveChildDelegateInstance;

        /// <summary>
        /// Bridge for RemoveChild. It wraps the view the same way and returns the managed method's
        /// bool to native code.
        /// </summary>
        private static bool _RemoveChildDelegateHook(System.IntPtr __instance, System.IntPtr view)
        {
            var __target = __GetInstance(__instance);
            var __arg0 = Fentato.Interface.BView.__GetOrCreateInstance(view, saveInstance: false, skipVTables: true);
            return __target.RemoveChild(__arg0);
        }

        /// <summary>
        /// The first read while the set is empty captures the object's current first word as table
        /// 0. SetupVTables reads this before any swap, so the value held is the native table
        /// pointer that Dispose restores.
        /// </summary>
        internal override global::CppSharp.Runtime.VTables __VTables
        {
            get
            {
                if (this.__vtables.IsEmpty)
                {
                    this.__vtables.Tables = new global::System.IntPtr[]
                        {
                        *(global::System.IntPtr*) ((global::System.IntPtr)__Instance + 0)
                        };
                }
                return this.__vtables;
            }
            set
            {
                this.__vtables = value;
            }
        }

        /// <summary>
        /// The getter runs first and captures the native pointer if none is stored yet. While that
        /// set is transient, it is replaced with the loader's shared set, and the loader also
        /// points the object's first word at one of its managed tables.
        /// </summary>
        internal override void SetupVTables(bool destructorOnly = false)
        {
            if (__VTables.IsTransient)
                __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
        }

        /// <summary>
        /// Forwards to the base class. The Archive hook reaches it through virtual dispatch, so a
        /// subclass override is what native code sees.
        /// </summary>
        public override int Archive(Fentato.App.BMessage data, bool deep = true)
        {
            return base.Archive(data, deep);
        }

        /// <summary>
        /// The native int status is returned unchanged; nothing is cached on the managed side.
        /// </summary>
        public int InitCheck()
        {
            var __ret = __Internal.InitCheck(__Instance);
            return __ret;
        }

        public bool IsValid()
        {
            var __ret = __Internal.IsValid(__Instance);
            return __ret;
        }

        /// <summary>
        /// Pairs with LockBits; both only forward to the native object.
        /// </summary>
        public void UnlockBits()
        {
            __Internal.UnlockBits(__Instance);
        }

        public int Area()
        {
            var __ret = __Internal.Area(__Instance);
            return __ret;
        }

        /// <summary>
        /// Returns the native pixel address as is. BitsLength and BytesPerRow are likewise read
        /// from native code on each call.
        /// </summary>
        public global::System.IntPtr Bits()
        {
            var __ret = __Internal.Bits(__Instance);
            return __ret;
        }

        public int BitsLength()
        {
            var __ret = __Internal.BitsLength(__Instance);
            return __ret;
        }

        public int BytesPerRow()
        {
            var __ret = __Internal.BytesPerRow(__Instance);
            return __ret;
        }

        public Fentato.Interface.ColorSpace ColorSpace()
        {
            var __ret = __Internal.ColorSpace(__Instance);
            return __ret;
        }

        /// <summary>
        /// The native function writes its result through its first argument, so the address of a
        /// local struct is passed ahead of the instance, and the filled struct is then handed to
        /// BRect.__CreateInstance.
        /// </summary>
        public Fentato.Interface.BRect Bounds()
        {
            var __ret = new global::Fentato.Interface.BRect.__Internal();
            __Internal.Bounds(new IntPtr(&__ret), __Instance);
            return global::Fentato.Interface.BRect.__CreateInstance(__ret);
        }

        /// <summary>
        /// This call is imported from FentatoGlue, not be; its int status is returned unchanged.
        /// </summary>
        public int SetDrawingFlags(uint flags)
        {
            var __ret = __Internal.SetDrawingFlags(__Instance, flags);
            return __ret;
        }

        public uint Flags()
        {
            var __ret = __Internal.Flags(__Instance);
            return __ret;
        }

        /// <summary>
        /// data and the three numbers pass through unchanged. The native side decides how length,
        /// bpr and offset are used, and its int status is returned as is.
        /// </summary>
        public int ImportBits(global::System.IntPtr data, int length, int bpr, int offset, Fentato.Interface.ColorSpace colorSpace)
        {
            var __ret = __Internal.ImportBits(__Instance, data, length, bpr, offset, colorSpace);
            return __ret;
        }

        /// <summary>
        /// from, to and size are checked in that order, so the first null one names the exception.
        /// Each is then passed as the address of its block.
        /// </summary>
        public int ImportBits(global::System.IntPtr data, int length, int bpr, Fentato.Interface.ColorSpace colorSpace, Fentato.Interface.BPoint from, Fentato.Interface.BPoint to, Fentato.Interface.BSize size)
        {
            if (ReferenceEquals(from, null))
                throw new global::System.ArgumentNullException(nameof(from), "Cannot be null because it is passed by value.");
            var __arg4 = from.__Instance;
            if (ReferenceEquals(to, null))
                throw new global::System.ArgumentNullException(nameof(to), "Cannot be null because it is passed by value.");
            var __arg5 = to.__Instance;
            if (ReferenceEquals(size, null))
                throw new global::System.ArgumentNullException(nameof(size), "Cannot be null because it is passed by value.");
            var __arg6 = size.__Instance;
            var __ret = __Internal.ImportBits(__Instance, data, length, bpr, colorSpace, __arg4, __arg5, __arg6);
            return __ret;
        }

        /// <summary>
        /// A null bitmap is passed as a zero address instead of being rejected here.
        /// </summary>
        public int ImportBits(Fentato.Interface.BBitmap bitmap)
        {
            var __arg0 = ReferenceEquals(bitmap, null) ? global::System.IntPtr.Zero : bitmap.__Instance;
            var __ret = __Internal.ImportBits(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// The source bitmap may be null and becomes a zero address, but from, to and size are
        /// required and checked in that order.
        /// </summary>
        public int ImportBits(Fentato.Interface.BBitmap bitmap, Fentato.Interface.BPoint from, Fentato.Interface.BPoint to, Fentato.Interface.BSize size)
        {
            var __arg0 = ReferenceEquals(bitmap, null) ? global::System.IntPtr.Zero : bitmap.__Instance;
            if (ReferenceEquals(from, null))
                throw new global::System.ArgumentNullException(nameof(from), "Cannot be null because it is passed by value.");
            var __arg1 = from.__Instance;
            if (ReferenceEquals(to, null))
                throw new global::System.ArgumentNullException(nameof(to), "Cannot be null because it is passed by value.");
            var __arg2 = to.__Instance;
            if (ReferenceEquals(size, null))
                throw new global::System.ArgumentNullException(nameof(size), "Cannot be null because it is passed by value.");
            var __arg3 = size.__Instance;
            var __ret = __Internal.ImportBits(__Instance, __arg0, __arg1, __arg2, __arg3);
            return __ret;
        }

        /// <summary>
        /// A null restrictions object is passed as a zero address; the native int status is
        /// returned unchanged.
        /// </summary>
        public int GetOverlayRestrictions(Fentato.Interface.OverlayRestrictions restrictions)
        {
            var __arg0 = ReferenceEquals(restrictions, null) ? global::System.IntPtr.Zero : restrictions.__Instance;
            var __ret = __Internal.GetOverlayRestrictions(__Instance, __arg0);
            return __ret;
        }

        /// <summary>
        /// Calls entry 7 of table 0, the same index that VTableLoader fills with the AddChild thunk
        /// in the full table. A null view is passed as a zero address.
        /// </summary>
        public virtual void AddChild(Fentato.Interface.BView view)
        {
            var __arg0 = ReferenceEquals(view, null) ? global::System.IntPtr.Zero : view.__Instance;
            __VTables.GetMethodDelegate<Delegates.Action___IntPtr___IntPtr>(0, 7)(__Instance, __arg0);
        }

        /// <summary>
        /// Calls entry 8 of table 0, the index that holds the RemoveChild thunk in the full table.
        /// A null view is passed as a zero address.
        /// </summary>
        public virtual bool RemoveChild(Fentato.Interface.BView view)
        {
            var __arg0 = ReferenceEquals(view, null) ? global::System.IntPtr.Zero : view.__Instance;
            return __VTables.GetMethodDelegate<Delegates.Func_bool___IntPtr___IntPtr>(0, 8)(__Instance, __arg0);
        }

        public int CountChildren()
        {
            var __ret = __Internal.CountChildren(__Instance);
            return __ret;
        }

        /// <summary>
        /// saveInstance records a newly built wrapper, so repeated calls that return the same
        /// native view give back the same managed object while it is alive. A zero result gives
        /// null.
        /// </summary>
        public Fentato.Interface.BView ChildAt(int index)
        {
            var __ret = Fentato.Interface.BView.__GetOrCreateInstance(__Internal.ChildAt(__Instance, index), saveInstance: true);
            return __ret;
        }

        /// <summary>
        /// The name is marshalled as UTF-8 by the CppSharp marshaller declared on the import. The
        /// result is mapped as in ChildAt.
        /// </summary>
        public Fentato.Interface.BView FindView(string viewName)
        {
            var __ret = Fentato.Interface.BView.__GetOrCreateInstance(__Internal.FindView(__Instance, viewName), saveInstance: true);
            return __ret;
        }

        /// <summary>
        /// point must not be null; its block's address is passed to the second native FindView
        /// import.
        /// </summary>
        public Fentato.Interface.BView FindView(Fentato.Interface.BPoint point)
        {
            if (ReferenceEquals(point, null))
                throw new global::System.ArgumentNullException(nameof(point), "Cannot be null because it is passed by value.");
            var __arg0 = point.__Instance;
            var __ret = Fentato.Interface.BView.__GetOrCreateInstance(__Internal.FindView_1(__Instance, __arg0), saveInstance: true);
            return __ret;
        }

        /// <summary>
        /// Lock, Unlock and IsLocked only forward to the native object and keep no managed lock
        /// state.
        /// </summary>
        public bool Lock()
        {
            var __ret = __Internal.Lock(__Instance);
            return __ret;
        }

        public void Unlock()
        {
            __Internal.Unlock(__Instance);
        }

        public bool IsLocked()
        {
            var __ret = __Internal.IsLocked(__Instance);
            return __ret;
        }

        /// <summary>
        /// data and the numbers pass through unchanged, and no status is returned.
        /// </summary>
        public void SetBits(global::System.IntPtr data, int length, int offset, Fentato.Interface.ColorSpace colorSpace)
        {
            __Internal.SetBits(__Instance, data, length, offset, colorSpace);
        }

        /// <summary>
        /// Forwards to the base class, so the Perform hook reaches any subclass override through
        /// virtual dispatch.
        /// </summary>
        public override int Perform(uint d, global::System.IntPtr arg)
        {
            return base.Perform(d, arg);
        }

        /// <summary>
        /// Each conversion constructs a new owning BBitmap with its own block and mapping. A null
        /// message reaches the native constructor as a zero address.
        /// </summary>
        public static implicit operator BBitmap(Fentato.App.BMessage data)
        {
            return new BBitmap(data);
        }

        /// <summary>
        /// Starts state at 0 and discards whatever the native call writes to it; the ref overload
        /// keeps that value.
        /// </summary>
        public int LockBits()
        {
            uint state = 0;
            var __ret = LockBits(ref state);
            return __ret;
        }

        /// <summary>
        /// fixed pins state so native code can write through the pointer; the pin lasts only for
        /// the duration of the call.
        /// </summary>
        public int LockBits(ref uint state)
        {
            fixed (uint* __state = &state)
            {
                return __Internal.LockBits(__Instance, __state);
            }
        }

        /// <summary>
        /// The native result is wrapped through BArchivable's map with saveInstance set, and the
        /// return type is the base class, so a caller that needs BBitmap members casts it. A zero
        /// result gives null.
        /// </summary>
        public static new Fentato.Support.BArchivable Instantiate(Fentato.App.BMessage data)
        {
            var __ret = BArchivable.__GetOrCreateInstance(global::Fentato.Interface.BBitmap.__Internal.Instantiate(ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance), saveInstance: true);
            return __ret;
        }

        /// <summary>
        /// Lays out the native object field by field. Size fixes it at 96 bytes, the amount every
        /// AllocHGlobal here allocates. The pointer at offset 0 is the word that SetupVTables and
        /// Dispose overwrite.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 96)]
        public struct __Internal
        {
            internal global::System.IntPtr vptr_BArchivable;
            internal int fArchivingToken;
            internal uint _reserved;
            internal global::System.IntPtr fBasePointer;
            internal int fSize;
            internal Fentato.Interface.ColorSpace fColorSpace;
            /// <summary>
            /// The bounds struct is embedded inline, so its size counts toward the fixed 96 bytes.
            /// </summary>
            internal global::Fentato.Interface.BRect.__Internal fBounds;
            internal int fBytesPerRow;
            internal global::System.IntPtr fWindow;
            internal int fServerToken;
            internal int fAreaOffset;
            internal byte unused;
            internal int fArea;
            internal int fServerArea;
            internal uint fFlags;
            internal int fInitError;

            /// <summary>
            /// Each import names its native symbol exactly through EntryPoint and uses Cdecl. The
            /// first argument is the object's address, except in the static Instantiate and in
            /// Bounds, where the result pointer comes first.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmapC2E5BRectj11color_spacei9screen_id")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr bounds, uint flags, Fentato.Interface.ColorSpace colorSpace, int bytesPerRow, global::Fentato.Interface.ScreenId.__Internal screenID);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmapC2E5BRect11color_spacebb")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr bounds, Fentato.Interface.ColorSpace colorSpace, bool acceptsViews, bool needsContiguous);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmapC2ERKS_j")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr source, uint flags);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmapC2EPKS_bb")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr source, bool acceptsViews, bool needsContiguous);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmapC2Eil5BRectj11color_spacei9screen_id")]
            internal static extern void ctor(global::System.IntPtr __instance, int area, long areaOffset, global::System.IntPtr bounds, uint flags, Fentato.Interface.ColorSpace colorSpace, int bytesPerRow, global::Fentato.Interface.ScreenId.__Internal screenID);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmapC2EP8BMessage")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmap11InstantiateEP8BMessage")]
            internal static extern global::System.IntPtr Instantiate(global::System.IntPtr data);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap9InitCheckEv")]
            internal static extern int InitCheck(global::System.IntPtr __instance);

            /// <summary>
            /// I1 marshals the native one-byte bool return instead of the default four-byte BOOL.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap7IsValidEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsValid(global::System.IntPtr __instance);

            /// <summary>
            /// state is a raw pointer, so the wrapper must pin the value it passes.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmap8LockBitsEPj")]
            internal static extern unsafe int LockBits(global::System.IntPtr __instance, uint* state);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmap10UnlockBitsEv")]
            internal static extern void UnlockBits(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap4AreaEv")]
            internal static extern int Area(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap4BitsEv")]
            internal static extern global::System.IntPtr Bits(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap10BitsLengthEv")]
            internal static extern int BitsLength(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap11BytesPerRowEv")]
            internal static extern int BytesPerRow(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap10ColorSpaceEv")]
            internal static extern Fentato.Interface.ColorSpace ColorSpace(global::System.IntPtr __instance);

            /// <summary>
            /// The result slot comes before the instance, matching the argument order Bounds uses.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap6BoundsEv")]
            internal static extern void Bounds(global::System.IntPtr @return, global::System.IntPtr __instance);

            /// <summary>
            /// This is the only import loaded from FentatoGlue instead of be.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmap15SetDrawingFlagsEj")]
            internal static extern int SetDrawingFlags(global::System.IntPtr __instance, uint flags);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap5FlagsEv")]
            internal static extern uint Flags(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmap10ImportBitsEPKviii11color_space")]
            internal static extern int ImportBits(global::System.IntPtr __instance, global::System.IntPtr data, int length, int bpr, int offset, Fentato.Interface.ColorSpace colorSpace);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmap10ImportBitsEPKvii11color_space6BPointS3_5BSize")]
            internal static extern int ImportBits(global::System.IntPtr __instance, global::System.IntPtr data, int length, int bpr, Fentato.Interface.ColorSpace colorSpace, global::System.IntPtr from, global::System.IntPtr to, global::System.IntPtr size);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmap10ImportBitsEPKS_")]
            internal static extern int ImportBits(global::System.IntPtr __instance, global::System.IntPtr bitmap);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmap10ImportBitsEPKS_6BPointS2_5BSize")]
            internal static extern int ImportBits(global::System.IntPtr __instance, global::System.IntPtr bitmap, global::System.IntPtr from, global::System.IntPtr to, global::System.IntPtr size);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap22GetOverlayRestrictionsEP20overlay_restrictions")]
            internal static extern int GetOverlayRestrictions(global::System.IntPtr __instance, global::System.IntPtr restrictions);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap13CountChildrenEv")]
            internal static extern int CountChildren(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap7ChildAtEi")]
            internal static extern global::System.IntPtr ChildAt(global::System.IntPtr __instance, int index);

            /// <summary>
            /// The UTF-8 custom marshaller converts viewName for the duration of the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap8FindViewEPKc")]
            internal static extern global::System.IntPtr FindView(global::System.IntPtr __instance, [MarshalAs (UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string viewName);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap8FindViewE6BPoint")]
            internal static extern global::System.IntPtr FindView_1(global::System.IntPtr __instance, global::System.IntPtr point);

            /// <summary>
            /// Lock and IsLocked also use I1 for their bool returns.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmap4LockEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool Lock(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmap6UnlockEv")]
            internal static extern void Unlock(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZNK7BBitmap8IsLockedEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsLocked(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint="_ZN7BBitmap7SetBitsEPKvii11color_space")]
            internal static extern void SetBits(global::System.IntPtr __instance, global::System.IntPtr data, int length, int offset, Fentato.Interface.ColorSpace colorSpace);
        }

        public new partial class Private
        {
            /// <summary>
            /// Set only by the constructors that allocate or copy a block, and checked before any
            /// free.
            /// </summary>
            protected bool __ownsNativeInstance;

            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// A map separate from BArchivable's, keyed by native address. Its entries are weak
            /// references, so a mapping does not keep its wrapper alive, and a collected wrapper
            /// simply misses on lookup.
            /// </summary>
            internal static readonly global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<Private>> NativeToManagedMap = new global::System.Collections.Concurrent.ConcurrentDictionary<IntPtr, global::System.WeakReference<Private>>();

            /// <summary>
            /// Overwrites any existing entry for the address, so the last wrapper recorded wins.
            /// </summary>
            internal static void __RecordNativeToManagedMapping(IntPtr native, Private managed)
            {
                NativeToManagedMap[native] = new global::System.WeakReference<Private>(managed);
            }

            /// <summary>
            /// Returns false both when no entry exists and when the entry's wrapper has been
            /// collected; in the second case the stale entry stays in the map.
            /// </summary>
            internal static bool __TryGetNativeToManagedMapping(IntPtr native, out Private managed)
            {
                managed = null;
                global::System.WeakReference<Private> __result0;
                return NativeToManagedMap.TryGetValue(native, out __result0) &&
                    __result0.TryGetTarget(out managed);
            }

            /// <summary>
            /// Wraps the address without recording it; a zero address gives null.
            /// </summary>
            internal static BBitmap.Private __CreateInstance(IntPtr native, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                return new BBitmap.Private((void*) native, skipVTables);
            }

            /// <summary>
            /// Looks up this class's own map first; with saveInstance set, a newly built wrapper is
            /// recorded there.
            /// </summary>
            internal static BBitmap.Private __GetOrCreateInstance(IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == IntPtr.Zero)
                    return null;
                Private __privateValue0;
                if (__TryGetNativeToManagedMapping(native, out __privateValue0))
                    return __privateValue0;
                var __result0 = BBitmap.Private.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    __RecordNativeToManagedMapping(native, __result0);
                return __result0;
            }

            /// <summary>
            /// Builds an owning wrapper around a copy of the struct value.
            /// </summary>
            internal static BBitmap.Private __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new BBitmap.Private(native, skipVTables);
            }

            /// <summary>
            /// Same copying as BBitmap's version: a new 96-byte block holding the struct, freed
            /// only by an owner.
            /// </summary>
            private static void* __CopyValue(__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(__Internal));
                *(__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// Takes ownership of the copied block and records it in this class's map.
            /// </summary>
            private Private(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                __RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Stores the pointer only. Unlike BBitmap's constructor, it installs no table and
            /// takes no ownership by itself.
            /// </summary>
            protected Private(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new IntPtr(native);
            }
        }

        /// <summary>
        /// Builds the managed tables once and shares them among all instances; every thunk it
        /// installs is one of the static hooks above.
        /// </summary>
        internal static unsafe class VTableLoader
        {
            /// <summary>
            /// volatile, so a thread that reads true in the unlocked check also sees the tables
            /// written before the flag was set.
            /// </summary>
            private static volatile bool initialized;
            private static readonly IntPtr*[] ManagedVTables;
            private static readonly IntPtr*[] ManagedVTablesDtorOnly;
            private static readonly IntPtr[] Thunks;
            private static CppSharp.Runtime.VTables VTables;
            private static readonly global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;

            /// <summary>
            /// Subscribes each hook to its static delegate field and takes one function pointer per
            /// delegate, so Thunks holds seven pointers in a fixed order: destructor, Archive,
            /// Perform, AllUnarchived, AllArchived, AddChild, RemoveChild.
            /// </summary>
            static VTableLoader()
            {
                ManagedVTables = new IntPtr*[1];
                ManagedVTablesDtorOnly = new IntPtr*[1];
                Thunks = new IntPtr[7];
                SafeHandles = new global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                _dtorDelegateInstance += _dtorDelegateHook;
                _ArchiveDelegateInstance += _ArchiveDelegateHook;
                _PerformDelegateInstance += _PerformDelegateHook;
                _AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                _AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                _AddChildDelegateInstance += _AddChildDelegateHook;
                _RemoveChildDelegateInstance += _RemoveChildDelegateHook;
                Thunks[0] = Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                Thunks[1] = Marshal.GetFunctionPointerForDelegate(_ArchiveDelegateInstance);
                Thunks[2] = Marshal.GetFunctionPointerForDelegate(_PerformDelegateInstance);
                Thunks[3] = Marshal.GetFunctionPointerForDelegate(_AllUnarchivedDelegateInstance);
                Thunks[4] = Marshal.GetFunctionPointerForDelegate(_AllArchivedDelegateInstance);
                Thunks[5] = Marshal.GetFunctionPointerForDelegate(_AddChildDelegateInstance);
                Thunks[6] = Marshal.GetFunctionPointerForDelegate(_RemoveChildDelegateInstance);
            }

            /// <summary>
            /// Double-checked lock: the first caller clones the table from its own instance and
            /// builds both managed tables, and later callers on any thread go straight to the
            /// pointer swap.
            /// </summary>
            public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
            {
                if (!initialized)
                {
                    lock (ManagedVTables)
                    {
                        if (!initialized)
                        {
                            // Captures the instance's first word before it is overwritten below;
                            // this is the native table pointer that Dispose writes back.
                            VTables.Tables = new IntPtr[]
                            {
                                *(IntPtr*) ((IntPtr) instance + 0)
                            };

                            // One slot array of 14 entries for the single table, matching the
                            // count passed to CloneTable.
                            VTables.Methods = new Delegate[][]
                            {
                                new Delegate[14],
                            };
                            // The destructor-only copy replaces just entry 1 with the destructor
                            // thunk; every other entry keeps its native function.
                            ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 14, 2);
                            ManagedVTablesDtorOnly[0][1] = Thunks[0];
                            // The full copy routes entries 1 to 5 and 7 to 8 to thunks 0 to 6 in
                            // order, and entry 6 keeps its native function.
                            ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 14, 2);
                            ManagedVTables[0][1] = Thunks[0];
                            ManagedVTables[0][2] = Thunks[1];
                            ManagedVTables[0][3] = Thunks[2];
                            ManagedVTables[0][4] = Thunks[3];
                            ManagedVTables[0][5] = Thunks[4];
                            ManagedVTables[0][7] = Thunks[5];
                            ManagedVTables[0][8] = Thunks[6];
                            // Set last, after both tables are filled, so an unlocked reader that
                            // sees true finds them complete.
                            initialized = true;
                        }
                    }
                }
                // The instance's first word is pointed at one of the two shared tables. They were
                // cloned from the first instance set up, so all BBitmap objects share them.
                if (destructorOnly)
                    *(IntPtr*) ((IntPtr) instance + 0) = (IntPtr) ManagedVTablesDtorOnly[0];
                else
                    *(IntPtr*) ((IntPtr) instance + 0) = (IntPtr) ManagedVTables[0];
                // Returns the static set, so each wrapper's __VTables ends up holding the native
                // table pointer captured from the first instance.
                return VTables;
            }
        }
    }
}
