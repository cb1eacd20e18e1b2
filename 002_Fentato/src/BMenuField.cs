/*
 * Wraps a native menu-field view object from the "be" library so that managed code can create it,
 * query it and subclass it. The public constructors allocate a 336-byte block and record it in the
 * BArchivable native-to-managed map. They then run a native constructor through P/Invoke and swap
 * the object's virtual table pointer for one built by VTableLoader. A native virtual call that
 * reaches a swapped slot enters a static hook, which looks up the wrapper in that map and calls
 * its overridable method. The exact BMenuField type gets a table that redirects only the
 * destructor, while a subclass gets every hooked slot redirected. Dispose writes the captured
 * native table back before running the native destructor, and it removes the map entry, so later
 * lookups for that address fail.
 */
namespace Fentato
{
    namespace Interface
    {
        public unsafe partial class BMenuField : global::Fentato.Interface.BView
        {
            /// <summary>
            /// Wraps an existing native address without reading or updating the native-to-managed
            /// map, so two calls with the same address give two distinct wrappers. A zero address
            /// gives null. The wrapper is built by the protected constructor, which installs the
            /// destructor-only table unless skipVTables is true.
            /// </summary>
            internal static new global::Fentato.Interface.BMenuField __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new global::Fentato.Interface.BMenuField((global::Fentato.Interface.BMenuField.__Internal*) native, skipVTables);
            }

            /// <summary>
            /// Returns the wrapper already recorded for this address when there is one. Otherwise
            /// it builds a new one through __CreateInstance and records it only when saveInstance
            /// is true. A zero address returns null before any lookup happens.
            /// </summary>
            internal static new global::Fentato.Interface.BMenuField __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // A mapped object is cast to BMenuField, so an address recorded for a wrapper of a
                // different managed type makes this cast throw InvalidCastException.
                if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                    return (global::Fentato.Interface.BMenuField) managed;
                // No mapping exists yet. Without saveInstance, the next lookup for the same
                // address finds nothing and builds yet another wrapper.
                var __result0 = global::Fentato.Interface.BMenuField.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, __result0);
                return __result0;
            }

            /// <summary>
            /// Resolves the managed wrapper for a native address while native code is calling back
            /// into managed code; every hook further down starts with this call. Unlike
            /// __GetOrCreateInstance it never creates anything. An address that was never recorded,
            /// or whose wrapper has been disposed (Dispose removes the entry), makes it throw.
            /// </summary>
            internal static new global::Fentato.Interface.BMenuField __GetInstance(global::System.IntPtr native)
            {
                if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out var managed))
                    throw new global::System.Exception("No managed instance was found");

                var target = (global::Fentato.Interface.BMenuField) managed;
                // For a wrapper that owns its native memory, this asks for the full managed table.
                // SetupVTables replaces the table only when __VTables reports IsTransient;
                // otherwise the installed table stays as it is.
                if (target.__ownsNativeInstance)
                    target.SetupVTables(false);
                return target;
            }

            /// <summary>
            /// Mirrors the native object's memory field by field in declaration order, with the
            /// total pinned at 336 bytes. Offsets matter everywhere: __CopyValue copies this struct
            /// bitwise, the constructors allocate exactly sizeof(__Internal), and offset 0 is
            /// treated as the virtual table pointer. Inserting, removing or resizing a field shifts
            /// every field after it away from where native code expects it.
            /// </summary>
            [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 336)]
            public struct __Internal
            {
                /// <summary>
                /// Offset 0 is the virtual table pointer. Dispose, VTableLoader.SetupVTables and
                /// the __VTables getter all read or write the pointer-sized word at __Instance + 0,
                /// and that word is this field.
                /// </summary>
                internal global::System.IntPtr vptr_BArchivable;

                internal int fArchivingToken;

                internal uint _reserved;

                internal int fToken;

                internal global::System.IntPtr fName;

                internal global::System.IntPtr fLooper;

                internal global::System.IntPtr fNextHandler;

                internal global::System.IntPtr fFilters;

                internal global::System.IntPtr fObserverList;

                /// <summary>
                /// A fixed buffer of three uint values reserves space in the layout. Only its size
                /// matters here: it sets the offset of every field that follows.
                /// </summary>
                internal fixed uint _reserved1[3];

                internal int _unused_int1;

                internal uint fFlags;

                /// <summary>
                /// The point struct is embedded by value, not through a pointer, so its full size
                /// counts toward the offset of fOwner.
                /// </summary>
                internal global::Fentato.Interface.BPoint.__Internal fParentOffset;

                internal global::System.IntPtr fOwner;

                internal global::System.IntPtr fParent;

                internal global::System.IntPtr fNextSibling;

                internal global::System.IntPtr fPreviousSibling;

                internal global::System.IntPtr fFirstChild;

                /// <summary>
                /// A short followed by two single-byte fields. Their exact widths, plus any padding
                /// that sequential layout inserts, decide where the next pointer-sized field
                /// starts.
                /// </summary>
                internal short fShowLevel;

                internal byte fTopLevelView;

                internal byte fNoISInteraction;

                internal global::System.IntPtr fCurrentPicture;

                internal global::System.IntPtr fCommArray;

                internal global::System.IntPtr fVerScroller;

                internal global::System.IntPtr fHorScroller;

                /// <summary>
                /// Four single-byte fields in a row. Widening any of them to bool with default
                /// marshalling or to int would move fState and everything after it.
                /// </summary>
                internal byte fIsPrinting;

                internal byte fAttached;

                internal byte _unused_bool1;

                internal byte _unused_bool2;

                internal global::System.IntPtr fState;

                /// <summary>
                /// The rectangle struct is embedded by value, so its full size sits between fState
                /// and fShelf.
                /// </summary>
                internal global::Fentato.Interface.BRect.__Internal fBounds;

                internal global::System.IntPtr fShelf;

                internal uint fEventMask;

                internal uint fEventOptions;

                internal uint fMouseEventOptions;

                internal global::System.IntPtr fLayoutData;

                internal global::System.IntPtr fToolTip;

                /// <summary>
                /// Six reserved uint values pad the layout before the fields that follow. Their
                /// count must stay at six to keep fLabel at its native offset.
                /// </summary>
                internal fixed uint _reserved2[6];

                /// <summary>
                /// Managed code never reads fLabel, fMenu or fMenuBar directly. It reaches them
                /// only through the native accessors Label, Menu and MenuBar, so these slots exist
                /// only to occupy the right bytes.
                /// </summary>
                internal global::System.IntPtr fLabel;

                internal global::System.IntPtr fMenu;

                internal global::System.IntPtr fMenuBar;

                /// <summary>
                /// The managed enum must have the same size as its native counterpart, otherwise
                /// fDivider and the fields after it are misplaced.
                /// </summary>
                internal global::Fentato.Interface.Alignment fAlign;

                internal float fDivider;

                /// <summary>
                /// Two single-byte fields followed by an int. Sequential layout pads after them so
                /// that fMenuTaskID starts on its natural alignment.
                /// </summary>
                internal byte fEnabled;

                internal byte fFixedSizeMB;

                internal int fMenuTaskID;

                internal global::System.IntPtr fLayoutData1;

                internal global::System.IntPtr fMouseDownFilter;

                /// <summary>
                /// The final reserved pair closes the layout. Together with the fields above, it
                /// brings the struct to the declared Size of 336.
                /// </summary>
                internal fixed uint _reserved3[2];

                /// <summary>
                /// Runs the native constructor on memory the caller has already allocated
                /// (__instance); it does not allocate anything itself. Both strings go through
                /// CppSharp's UTF8Marshaller, and frame is the address behind a BRect wrapper's
                /// __Instance. Argument order must match the native signature exactly, because
                /// nothing checks it at run time.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BMenuFieldC2E5BRectPKcS2_P5BMenujj")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label, global::System.IntPtr menu, uint resizingMode, uint flags);

                /// <summary>
                /// Same as the previous import, with fixed_size inserted between menu and
                /// resizingMode. The public constructor that takes fixed_size calls this overload.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BMenuFieldC2E5BRectPKcS2_P5BMenubjj")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label, global::System.IntPtr menu, bool fixed_size, uint resizingMode, uint flags);

                /// <summary>
                /// Constructor overload without a frame rectangle or resizing mode: name, label,
                /// menu and flags only.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BMenuFieldC2EPKcS1_P5BMenuj")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void ctor(global::System.IntPtr __instance, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label, global::System.IntPtr menu, uint flags);

                /// <summary>
                /// The frameless overload again, with fixed_size placed between menu and flags.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BMenuFieldC2EPKcS1_P5BMenubj")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void ctor(global::System.IntPtr __instance, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string name, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label, global::System.IntPtr menu, bool fixed_size, uint flags);

                /// <summary>
                /// Smallest constructor overload: only label, menu and flags are passed, with no
                /// name.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BMenuFieldC2EPKcP5BMenuj")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void ctor(global::System.IntPtr __instance, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label, global::System.IntPtr menu, uint flags);

                /// <summary>
                /// Builds the native object from an archive message whose address is data; a zero
                /// address is passed straight through.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BMenuFieldC2EP8BMessage")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);

                /// <summary>
                /// A static native function that takes no __instance. It returns the address of
                /// whatever object it produces from the archive, and the managed Instantiate below
                /// wraps that address.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BMenuField11InstantiateEP8BMessage")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

                /// <summary>
                /// Returns the native menu pointer for this instance. Menu() turns it into a
                /// recorded BMenu wrapper.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK10BMenuField4MenuEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern global::System.IntPtr Menu(global::System.IntPtr __instance);

                /// <summary>
                /// Returns the native menu bar pointer. MenuBar() wraps it through BMenuBar's map
                /// lookup.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK10BMenuField7MenuBarEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern global::System.IntPtr MenuBar(global::System.IntPtr __instance);

                /// <summary>
                /// Returns the native menu item pointer. MenuItem() wraps it and records the
                /// wrapper.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK10BMenuField8MenuItemEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern global::System.IntPtr MenuItem(global::System.IntPtr __instance);

                /// <summary>
                /// Returns a pointer to native UTF-8 text. Label() decodes it into a managed string
                /// on every call.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK10BMenuField5LabelEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern global::System.IntPtr Label(global::System.IntPtr __instance);

                /// <summary>
                /// The result is marshalled as a one-byte boolean (I1) to match a native one-byte
                /// bool. Default bool return marshalling would read four bytes.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK10BMenuField9IsEnabledEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
                internal static extern bool IsEnabled(global::System.IntPtr __instance);

                /// <summary>
                /// Returns the alignment enum by value, directly in the managed Alignment type.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK10BMenuField9AlignmentEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern global::Fentato.Interface.Alignment Alignment(global::System.IntPtr __instance);

                /// <summary>
                /// Returns the divider position as a float, read straight from the native call.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK10BMenuField7DividerEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern float Divider(global::System.IntPtr __instance);

                /// <summary>
                /// Non-virtual native call. It takes no arguments besides the instance and returns
                /// nothing.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BMenuField15ShowPopUpMarkerEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void ShowPopUpMarker(global::System.IntPtr __instance);

                /// <summary>
                /// Counterpart of ShowPopUpMarker with the same calling shape.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BMenuField15HidePopUpMarkerEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void HidePopUpMarker(global::System.IntPtr __instance);

                /// <summary>
                /// Returns the address of a native layout item. CreateLabelLayoutItem() wraps it
                /// without recording the wrapper in the map.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BMenuField21CreateLabelLayoutItemEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern global::System.IntPtr CreateLabelLayoutItem(global::System.IntPtr __instance);

                /// <summary>
                /// Same shape as CreateLabelLayoutItem, for the menu bar's layout item.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN10BMenuField23CreateMenuBarLayoutItemEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern global::System.IntPtr CreateMenuBarLayoutItem(global::System.IntPtr __instance);
            }

            /// <summary>
            /// Builds an owning wrapper over a copy of the struct value passed in, by way of the
            /// private constructor.
            /// </summary>
            internal static global::Fentato.Interface.BMenuField __CreateInstance(global::Fentato.Interface.BMenuField.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.BMenuField(native, skipVTables);
            }

            /// <summary>
            /// Allocates sizeof(__Internal) bytes, 336, with AllocHGlobal and copies the struct
            /// into them bitwise. No native constructor or copy routine runs, so pointers inside
            /// the copy still refer to the same native objects as the source. The caller becomes
            /// responsible for the block, which Dispose frees with FreeHGlobal once
            /// __ownsNativeInstance is set.
            /// </summary>
            private static void* __CopyValue(global::Fentato.Interface.BMenuField.__Internal native)
            {
                var ret = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuField.__Internal));
                *(global::Fentato.Interface.BMenuField.__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// Chains to the protected constructor with the freshly copied block, so the
            /// destructor-only table is installed there unless skipVTables is true. Ownership and
            /// the map entry are set only after that chain returns.
            /// </summary>
            private BMenuField(global::Fentato.Interface.BMenuField.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Base for every wrapper. A null pointer returns at once with nothing installed; the
            /// public constructors rely on this to start empty before allocating their own memory.
            /// For a real address, unless skipVTables is true, the destructor-only managed table
            /// replaces the object's table, so native destruction still reaches _dtorDelegateHook.
            /// </summary>
            protected BMenuField(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
                if (native == null)
                    return;
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// Creates a new native object in memory owned by this wrapper. The steps run in a
            /// fixed order: check frame, read argument addresses, allocate, mark ownership, record
            /// the map entry, run the native constructor, install a managed table. SetupVTables has
            /// to come last because the native constructor writes its own table pointer at offset
            /// 0. That pointer would overwrite anything installed earlier, and VTableLoader needs
            /// it as the template it clones.
            /// </summary>
            public BMenuField(global::Fentato.Interface.BRect frame, string name, string label, global::Fentato.Interface.BMenu menu, uint resizingMode, uint flags = 570425344u)
                : this((void*) null, false)
            {
                // BRect is passed to native code by value, so a null frame has no representation.
                // Checking before AllocHGlobal means this throw leaves no allocated memory behind.
                if (ReferenceEquals(frame, null))
                    throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
                var __arg0 = frame.__Instance;
                // A null menu becomes a zero address, which the native constructor receives as a
                // null pointer.
                var __arg3 = menu is null ? global::System.IntPtr.Zero : menu.__Instance;
                // The block is exactly sizeof(__Internal), 336 bytes, and its contents are
                // uninitialized until the native constructor fills them in.
                __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuField.__Internal));
                __ownsNativeInstance = true;
                // The map entry is recorded before the native constructor runs, so the address
                // already resolves to this wrapper by the time native code first sees it.
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Interface.BMenuField.__Internal.ctor(__Instance, __arg0, name, label, __arg3, resizingMode, flags);
                // For the exact BMenuField type this passes true and installs the destructor-only
                // table; a subclass passes false and gets the full table. Example: new
                // BMenuField(...) compares "Fentato.Interface.BMenuField" with itself and passes
                // true. A class MyField : BMenuField has a different FullName, passes false, and
                // native calls to hooked slots such as Draw or SetLabel then reach MyField's
                // overrides.
                SetupVTables(GetType().FullName == "Fentato.Interface.BMenuField");
            }

            /// <summary>
            /// Same sequence as the previous constructor, with fixed_size forwarded to the native
            /// overload that accepts it.
            /// </summary>
            public BMenuField(global::Fentato.Interface.BRect frame, string name, string label, global::Fentato.Interface.BMenu menu, bool fixed_size, uint resizingMode, uint flags = 570425344u)
                : this((void*) null, false)
            {
                // Same by-value rule as above: a null frame throws before any memory is allocated.
                if (ReferenceEquals(frame, null))
                    throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
                var __arg0 = frame.__Instance;
                var __arg3 = menu is null ? global::System.IntPtr.Zero : menu.__Instance;
                __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuField.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                global::Fentato.Interface.BMenuField.__Internal.ctor(__Instance, __arg0, name, label, __arg3, fixed_size, resizingMode, flags);
                SetupVTables(GetType().FullName == "Fentato.Interface.BMenuField");
            }

            /// <summary>
            /// Frameless overload. With no by-value argument there is nothing to null-check, so
            /// allocation and the map entry come first. The menu address is read afterwards, and no
            /// native call happens in between.
            /// </summary>
            public BMenuField(string name, string label, global::Fentato.Interface.BMenu menu, uint flags = 570425344u)
                : this((void*) null, false)
            {
                __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuField.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg2 = menu is null ? global::System.IntPtr.Zero : menu.__Instance;
                global::Fentato.Interface.BMenuField.__Internal.ctor(__Instance, name, label, __arg2, flags);
                // Same exact-type test as in the frame constructors: only the plain BMenuField
                // type gets the destructor-only table.
                SetupVTables(GetType().FullName == "Fentato.Interface.BMenuField");
            }

            /// <summary>
            /// The frameless overload with fixed_size added. Its order of steps and its table
            /// choice match the one above.
            /// </summary>
            public BMenuField(string name, string label, global::Fentato.Interface.BMenu menu, bool fixed_size, uint flags = 570425344u)
                : this((void*) null, false)
            {
                __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuField.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg2 = menu is null ? global::System.IntPtr.Zero : menu.__Instance;
                global::Fentato.Interface.BMenuField.__Internal.ctor(__Instance, name, label, __arg2, fixed_size, flags);
                SetupVTables(GetType().FullName == "Fentato.Interface.BMenuField");
            }

            /// <summary>
            /// Label-only overload. It allocates, records and constructs just like the others,
            /// passing only label, menu and flags to native code.
            /// </summary>
            public BMenuField(string label, global::Fentato.Interface.BMenu menu, uint flags = 570425344u)
                : this((void*) null, false)
            {
                __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuField.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg1 = menu is null ? global::System.IntPtr.Zero : menu.__Instance;
                global::Fentato.Interface.BMenuField.__Internal.ctor(__Instance, label, __arg1, flags);
                SetupVTables(GetType().FullName == "Fentato.Interface.BMenuField");
            }

            /// <summary>
            /// Rebuilds a menu field from an archive message. A null data message is passed to the
            /// native constructor as a zero address.
            /// </summary>
            public BMenuField(global::Fentato.App.BMessage data)
                : this((void*) null, false)
            {
                __Instance = global::System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BMenuField.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = data is null ? global::System.IntPtr.Zero : data.__Instance;
                global::Fentato.Interface.BMenuField.__Internal.ctor(__Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Interface.BMenuField");
            }

            /// <summary>
            /// Delegates to the full-frame constructor with fixed resizing-mode and flag values.
            /// The flag value is the same one the other overloads use as the default for their
            /// flags parameter.
            /// </summary>
            public BMenuField(global::Fentato.Interface.BRect frame, string name, string label, global::Fentato.Interface.BMenu menu)
                : this(frame, name, label, menu, 4626u, 570425344u)
            {
            }

            /// <summary>
            /// Same as the previous convenience constructor, with fixed_size forwarded as well.
            /// </summary>
            public BMenuField(global::Fentato.Interface.BRect frame, string name, string label, global::Fentato.Interface.BMenu menu, bool fixed_size)
                : this(frame, name, label, menu, fixed_size, 4626u, 570425344u)
            {
            }

            /// <summary>
            /// Runs on the finalizer thread when a wrapper is collected without an explicit
            /// Dispose. The native destructor runs only if this wrapper owns the native memory.
            /// Otherwise only the map entry is removed and the captured table is written back.
            /// </summary>
            ~BMenuField()
            {
                Dispose(false, __ownsNativeInstance);
            }

            /// <summary>
            /// Tears the wrapper down in a fixed order: drop the map entry, write the captured
            /// native table back to offset 0, optionally run the native destructor, free owned
            /// memory, then clear __Instance.
            /// </summary>
            protected internal override void Dispose(bool disposing, bool callNativeDtor)
            {
                // A zero __Instance means disposal has already run, so repeated calls do nothing.
                // This covers the finalizer after an explicit Dispose and the destructor hook
                // after Dispose.
                if (__Instance == global::System.IntPtr.Zero)
                    return;
                // Removing the entry first means lookups for this address stop returning this
                // wrapper. The next line then writes the table recorded in __VTables back to
                // offset 0, so the native destructor and any virtual calls it makes run native
                // code rather than the managed hooks.
                global::Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out _);
                *(global::System.IntPtr*) (__Instance + 0) = __VTables.Tables[0];
                // With callNativeDtor, slot 0 of the restored table is resolved as a one-pointer
                // action and invoked as the native destructor on this instance.
                if (callNativeDtor)
                {
                    var ___dtorDelegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0);
                    ___dtorDelegate.Invoke(__Instance);
                }
                // Memory is freed only when this wrapper allocated it, through a public
                // constructor or __CopyValue. Memory behind a wrapped foreign address is left
                // alone.
                if (__ownsNativeInstance)
                    global::System.Runtime.InteropServices.Marshal.FreeHGlobal(__Instance);
                // The zero value is the disposed marker that the early return above checks.
                __Instance = global::System.IntPtr.Zero;
            }

            /// <summary>
            /// Forwards to BView. It is declared here so that _ArchiveDelegateHook, which calls
            /// Archive on the resolved wrapper, dispatches to any subclass override. The same holds
            /// for each plain forwarding override that follows: each is reached from its hook when
            /// the full table is installed.
            /// </summary>
            public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
            {
                return base.Archive(archive, deep);
            }

            /// <summary>
            /// Called from _DrawDelegateHook with a wrapper around the native update rectangle. A
            /// subclass override reaches BView's drawing only if it calls base.
            /// </summary>
            public override void Draw(global::Fentato.Interface.BRect updateRect)
            {
                base.Draw(updateRect);
            }

            /// <summary>
            /// Reached through slot 18 of the full table by way of _AttachedToWindowDelegateHook.
            /// </summary>
            public override void AttachedToWindow()
            {
                base.AttachedToWindow();
            }

            /// <summary>
            /// Reached through slot 19 by way of _AllAttachedDelegateHook, after AttachedToWindow's
            /// slot in the table.
            /// </summary>
            public override void AllAttached()
            {
                base.AllAttached();
            }

            /// <summary>
            /// The point arrives as a wrapper that _MouseDownDelegateHook builds over the native
            /// point's address.
            /// </summary>
            public override void MouseDown(global::Fentato.Interface.BPoint @where)
            {
                base.MouseDown(@where);
            }

            /// <summary>
            /// bytes is the key text decoded from UTF-8 by the hook, and numBytes is the native
            /// byte count, so the two can differ. For example, a two-byte UTF-8 character arrives
            /// as a one-character string with numBytes 2.
            /// </summary>
            public override void KeyDown(string bytes, int numBytes)
            {
                base.KeyDown(bytes, numBytes);
            }

            /// <summary>
            /// The default focused value of true applies only to managed callers. The hook always
            /// passes the native value through.
            /// </summary>
            public override void MakeFocus(bool focused = true)
            {
                base.MakeFocus(focused);
            }

            /// <summary>
            /// The message wrapper comes from _MessageReceivedDelegateHook, which neither records
            /// it in the map nor installs tables on it.
            /// </summary>
            public override void MessageReceived(global::Fentato.App.BMessage message)
            {
                base.MessageReceived(message);
            }

            /// <summary>
            /// active is passed through unchanged from native code by _WindowActivatedDelegateHook.
            /// </summary>
            public override void WindowActivated(bool active)
            {
                base.WindowActivated(active);
            }

            /// <summary>
            /// Counterpart of MouseDown, reached through slot 24 of the full table.
            /// </summary>
            public override void MouseUp(global::Fentato.Interface.BPoint @where)
            {
                base.MouseUp(@where);
            }

            /// <summary>
            /// transit is a raw uint from native code. dragMessage is wrapped without being
            /// recorded, just like the other message arguments.
            /// </summary>
            public override void MouseMoved(global::Fentato.Interface.BPoint @where, uint transit, global::Fentato.App.BMessage dragMessage)
            {
                base.MouseMoved(@where, transit, dragMessage);
            }

            /// <summary>
            /// Reached through slot 20 by way of _DetachedFromWindowDelegateHook.
            /// </summary>
            public override void DetachedFromWindow()
            {
                base.DetachedFromWindow();
            }

            /// <summary>
            /// Reached through slot 21 by way of _AllDetachedDelegateHook.
            /// </summary>
            public override void AllDetached()
            {
                base.AllDetached();
            }

            /// <summary>
            /// The new position arrives as a point wrapper built over native memory by
            /// _FrameMovedDelegateHook.
            /// </summary>
            public override void FrameMoved(global::Fentato.Interface.BPoint @where)
            {
                base.FrameMoved(@where);
            }

            /// <summary>
            /// width and height are plain floats copied from the native call.
            /// </summary>
            public override void FrameResized(float width, float height)
            {
                base.FrameResized(width, height);
            }

            /// <summary>
            /// Fetches the native menu pointer and wraps it with saveInstance true, so the wrapper
            /// is recorded and repeated calls for the same menu return the same BMenu object.
            /// </summary>
            public global::Fentato.Interface.BMenu Menu()
            {
                var __ret = global::Fentato.Interface.BMenuField.__Internal.Menu(__Instance);
                return global::Fentato.Interface.BMenu.__GetOrCreateInstance(__ret, true, false);
            }

            /// <summary>
            /// Same pattern as Menu(): the BMenuBar wrapper is recorded on first use and found
            /// again on later calls.
            /// </summary>
            public global::Fentato.Interface.BMenuBar MenuBar()
            {
                var __ret = global::Fentato.Interface.BMenuField.__Internal.MenuBar(__Instance);
                return global::Fentato.Interface.BMenuBar.__GetOrCreateInstance(__ret, true, false);
            }

            /// <summary>
            /// Wraps the native menu item and records it, so identity is stable across calls for
            /// the same item.
            /// </summary>
            public global::Fentato.Interface.BMenuItem MenuItem()
            {
                var __ret = global::Fentato.Interface.BMenuField.__Internal.MenuItem(__Instance);
                return global::Fentato.Interface.BMenuItem.__GetOrCreateInstance(__ret, true, false);
            }

            /// <summary>
            /// Resolves slot 64 from the table held in __VTables. VTableLoader captured that table
            /// from the native object before swapping in the managed one, so this call reaches the
            /// native implementation rather than _SetLabelDelegateHook, which occupies slot 64 in
            /// the managed table. That avoids endless recursion when a hook calls back into the
            /// base method.
            /// </summary>
            public virtual void SetLabel(string label)
            {
                var ___SetLabelDelegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_string8>(0, 64, 0);
                ___SetLabelDelegate.Invoke(__Instance, label);
            }

            /// <summary>
            /// Decodes the native UTF-8 text into a new managed string on each call. Changing the
            /// returned string does not change the label; use SetLabel for that.
            /// </summary>
            public string Label()
            {
                var __ret = global::Fentato.Interface.BMenuField.__Internal.Label(__Instance);
                return global::CppSharp.Runtime.MarshalUtil.GetString(global::System.Text.Encoding.UTF8, __ret);
            }

            /// <summary>
            /// Uses slot 65 of the captured native table. The managed table puts
            /// _SetEnabledDelegateHook (Thunks[56]) in that same slot.
            /// </summary>
            public virtual void SetEnabled(bool on)
            {
                var ___SetEnabledDelegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 65, 0);
                ___SetEnabledDelegate.Invoke(__Instance, on);
            }

            /// <summary>
            /// A direct P/Invoke rather than a table call. A subclass cannot override it, and
            /// native callers never reach managed code through it.
            /// </summary>
            public bool IsEnabled()
            {
                return global::Fentato.Interface.BMenuField.__Internal.IsEnabled(__Instance);
            }

            /// <summary>
            /// Slot 66 of the captured native table. The managed table maps that slot to
            /// _SetAlignmentDelegateHook (Thunks[57]).
            /// </summary>
            public virtual void SetAlignment(global::Fentato.Interface.Alignment label)
            {
                var ___SetAlignmentDelegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_alignment>(0, 66, 0);
                ___SetAlignmentDelegate.Invoke(__Instance, label);
            }

            /// <summary>
            /// Direct native read with no virtual dispatch, so an overridden SetAlignment in a
            /// subclass does not change what this returns unless that override calls base.
            /// </summary>
            public global::Fentato.Interface.Alignment Alignment()
            {
                return global::Fentato.Interface.BMenuField.__Internal.Alignment(__Instance);
            }

            /// <summary>
            /// Slot 67 of the captured native table. In the managed table, Thunks[58],
            /// _SetDividerDelegateHook, takes that slot.
            /// </summary>
            public virtual void SetDivider(float position)
            {
                var ___SetDividerDelegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_float>(0, 67, 0);
                ___SetDividerDelegate.Invoke(__Instance, position);
            }

            /// <summary>
            /// Returns the value straight from native code; there is no managed cache of the
            /// divider.
            /// </summary>
            public float Divider()
            {
                return global::Fentato.Interface.BMenuField.__Internal.Divider(__Instance);
            }

            /// <summary>
            /// A non-virtual native call. It has no slot in either table, so a subclass cannot
            /// intercept it.
            /// </summary>
            public void ShowPopUpMarker()
            {
                global::Fentato.Interface.BMenuField.__Internal.ShowPopUpMarker(__Instance);
            }

            /// <summary>
            /// Same as ShowPopUpMarker: a direct call that no hook can intercept.
            /// </summary>
            public void HidePopUpMarker()
            {
                global::Fentato.Interface.BMenuField.__Internal.HidePopUpMarker(__Instance);
            }

            /// <summary>
            /// Reached from _ResolveSpecifierDelegateHook, which converts the returned handler back
            /// into a native address, or zero for null.
            /// </summary>
            public override global::Fentato.App.BHandler ResolveSpecifier(global::Fentato.App.BMessage message, int index, global::Fentato.App.BMessage specifier, int form, string property)
            {
                return base.ResolveSpecifier(message, index, specifier, form, property);
            }

            /// <summary>
            /// The data message comes in as an unrecorded wrapper, and the int status goes straight
            /// back to native code.
            /// </summary>
            public override int GetSupportedSuites(global::Fentato.App.BMessage data)
            {
                return base.GetSupportedSuites(data);
            }

            /// <summary>
            /// Reached through slot 47 by way of _ResizeToPreferredDelegateHook.
            /// </summary>
            public override void ResizeToPreferred()
            {
                base.ResizeToPreferred();
            }

            /// <summary>
            /// When called from native code, width and height refer directly to the caller's
            /// floats, so writes made by an override land in native memory.
            /// </summary>
            public override void GetPreferredSize(ref float width, ref float height)
            {
                base.GetPreferredSize(ref width, ref height);
            }

            /// <summary>
            /// Native callers receive a copy of the returned size's native bytes, made in
            /// _MinSizeDelegateHook; returning null there throws.
            /// </summary>
            public override global::Fentato.Interface.BSize MinSize()
            {
                return base.MinSize();
            }

            /// <summary>
            /// Copied back into the native caller's buffer in the same way as MinSize.
            /// </summary>
            public override global::Fentato.Interface.BSize MaxSize()
            {
                return base.MaxSize();
            }

            /// <summary>
            /// Copied back into the native caller's buffer in the same way as MinSize, and likewise
            /// must not return null.
            /// </summary>
            public override global::Fentato.Interface.BSize PreferredSize()
            {
                return base.PreferredSize();
            }

            /// <summary>
            /// Wraps the returned layout item with saveInstance false. An address already in the
            /// map returns that wrapper; otherwise each call builds a new wrapper that is never
            /// recorded.
            /// </summary>
            public global::Fentato.Interface.BLayoutItem CreateLabelLayoutItem()
            {
                var __ret = global::Fentato.Interface.BMenuField.__Internal.CreateLabelLayoutItem(__Instance);
                return global::Fentato.Interface.BLayoutItem.__GetOrCreateInstance(__ret, false, false);
            }

            /// <summary>
            /// Same wrapping rule as CreateLabelLayoutItem, for the menu bar's layout item.
            /// </summary>
            public global::Fentato.Interface.BLayoutItem CreateMenuBarLayoutItem()
            {
                var __ret = global::Fentato.Interface.BMenuField.__Internal.CreateMenuBarLayoutItem(__Instance);
                return global::Fentato.Interface.BLayoutItem.__GetOrCreateInstance(__ret, false, false);
            }

            /// <summary>
            /// arg is passed as a raw pointer in both directions. Nothing here interprets d or the
            /// memory arg points to.
            /// </summary>
            public override int Perform(uint d, global::System.IntPtr arg)
            {
                return base.Perform(d, arg);
            }

            /// <summary>
            /// Reached from _AllArchivedDelegateHook with an unrecorded wrapper around the target
            /// message.
            /// </summary>
            public override int AllArchived(global::Fentato.App.BMessage into)
            {
                return base.AllArchived(into);
            }

            /// <summary>
            /// Reached from _AllUnarchivedDelegateHook with an unrecorded wrapper around the source
            /// message.
            /// </summary>
            public override int AllUnarchived(global::Fentato.App.BMessage from)
            {
                return base.AllUnarchived(from);
            }

            /// <summary>
            /// Protected, so only the class hierarchy and the hook can call it. The default false
            /// applies only to managed callers.
            /// </summary>
            protected override void LayoutInvalidated(bool descendants = false)
            {
                base.LayoutInvalidated(descendants);
            }

            /// <summary>
            /// Reached through slot 57 by way of _DoLayoutDelegateHook.
            /// </summary>
            public override void DoLayout()
            {
                base.DoLayout();
            }

            /// <summary>
            /// Every conversion builds a brand-new native object from the message through the
            /// archive constructor, and that object is owned by the returned wrapper. Assigning a
            /// message to a BMenuField variable therefore allocates.
            /// </summary>
            public static implicit operator global::Fentato.Interface.BMenuField(global::Fentato.App.BMessage data)
            {
                return new global::Fentato.Interface.BMenuField(data);
            }

            /// <summary>
            /// Passes the archive's address (zero for null) to the native static function and wraps
            /// the result as a BArchivable, recording it in the map. An address that is already
            /// mapped returns the existing wrapper, typed here as BArchivable.
            /// </summary>
            public static global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage archive)
            {
                var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
                var __ret = global::Fentato.Interface.BMenuField.__Internal.Instantiate(__arg0);
                return global::Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
            }

            /// <summary>
            /// Each hook's delegate is held in a static field so the garbage collector never
            /// collects it. A function pointer from GetFunctionPointerForDelegate stays valid only
            /// while its delegate is alive, and native tables keep these pointers for the life of
            /// the process.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

            /// <summary>
            /// Native code calls this through slot 1 when it destroys an object that carries either
            /// managed table. It disposes the wrapper with both flags true, which writes the
            /// captured native table back and then runs the real native destructor.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var ___dispose = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                ___dispose.Dispose(true, true);
            }

            /// <summary>
            /// Kept alive for slot 2 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

            /// <summary>
            /// The archive message is wrapped with saveInstance false and skipVTables true, so the
            /// temporary wrapper neither enters the map nor touches the message's table.
            /// </summary>
            private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = __target.Archive(__arg0, deep);
                return __ret;
            }

            /// <summary>
            /// Kept alive for slot 3 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

            /// <summary>
            /// Forwards d and arg unchanged and returns the managed result as the native return
            /// value.
            /// </summary>
            private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __ret = __target.Perform(d, arg);
                return __ret;
            }

            /// <summary>
            /// Kept alive for slot 4 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

            /// <summary>
            /// The source message gets the same temporary, unrecorded wrapper as in the archive
            /// hook.
            /// </summary>
            private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr from)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(from, false, true);
                var __ret = __target.AllUnarchived(__arg0);
                return __ret;
            }

            /// <summary>
            /// Kept alive for slot 5 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

            /// <summary>
            /// Hands the target message to the managed AllArchived and returns its status
            /// unchanged.
            /// </summary>
            private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr into)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(into, false, true);
                var __ret = __target.AllArchived(__arg0);
                return __ret;
            }

            /// <summary>
            /// Kept alive for slot 7; slot 6 keeps its native entry in both tables.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;

            /// <summary>
            /// Delivers native messages to the managed MessageReceived. The message wrapper is
            /// temporary and not recorded.
            /// </summary>
            private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                __target.MessageReceived(__arg0);
            }

            /// <summary>
            /// Typed with the App namespace's delegate, since the matching handler method signature
            /// is declared there.
            /// </summary>
            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;

            /// <summary>
            /// Wraps the handler address without recording it and passes it to the inherited
            /// SetNextHandler.
            /// </summary>
            private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                __target.SetNextHandler(__arg0);
            }

            /// <summary>
            /// Kept alive for slot 9 of the full table.
            /// </summary>
            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;

            /// <summary>
            /// Wraps the filter address as a BMessageFilter without recording it and passes it to
            /// the inherited AddFilter.
            /// </summary>
            private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                __target.AddFilter(__arg0);
            }

            /// <summary>
            /// Kept alive for slot 10 of the full table.
            /// </summary>
            private static global::Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;

            /// <summary>
            /// The managed bool result is returned to native code as-is.
            /// </summary>
            private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                var __ret = __target.RemoveFilter(__arg0);
                return __ret;
            }

            /// <summary>
            /// Kept alive for slot 11 of the full table.
            /// </summary>
            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;

            /// <summary>
            /// Wraps the native list without recording it before passing it to SetFilterList.
            /// </summary>
            private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
                __target.SetFilterList(__arg0);
            }

            /// <summary>
            /// Kept alive for slot 12 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;

            /// <summary>
            /// Both message arguments become temporary wrappers, and property is decoded from
            /// UTF-8. A returned handler is converted back to its native address, and a null
            /// handler becomes a zero address.
            /// </summary>
            private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int form, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string property)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __arg3 = global::Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
                var __ret = __target.ResolveSpecifier(__arg0, index, __arg3, form, property);
                return __ret is not null ? __ret.__Instance : global::System.IntPtr.Zero;
            }

            /// <summary>
            /// Kept alive for slot 13 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;

            /// <summary>
            /// Returns the managed status code directly to the native caller.
            /// </summary>
            private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
                var __ret = __target.GetSupportedSuites(__arg0);
                return __ret;
            }

            /// <summary>
            /// Kept alive for slot 14; slots 15 to 17 keep their native entries.
            /// </summary>
            private static global::Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;

            /// <summary>
            /// what passes through unchanged, and the notice message is wrapped without being
            /// recorded.
            /// </summary>
            private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg1 = global::Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
                __target.SendNotices(what, __arg1);
            }

            /// <summary>
            /// Kept alive for slot 18 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _AttachedToWindowDelegateInstance;

            /// <summary>
            /// Takes no arguments besides the instance; it only resolves the wrapper and calls the
            /// virtual method.
            /// </summary>
            private static void _AttachedToWindowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.AttachedToWindow();
            }

            /// <summary>
            /// Kept alive for slot 19 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _AllAttachedDelegateInstance;

            /// <summary>
            /// Same shape as the AttachedToWindow hook, for AllAttached.
            /// </summary>
            private static void _AllAttachedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.AllAttached();
            }

            /// <summary>
            /// Kept alive for slot 20 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _DetachedFromWindowDelegateInstance;

            /// <summary>
            /// Resolves the wrapper and calls DetachedFromWindow. It throws if the wrapper has
            /// already been disposed.
            /// </summary>
            private static void _DetachedFromWindowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.DetachedFromWindow();
            }

            /// <summary>
            /// Kept alive for slot 21 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _AllDetachedDelegateInstance;

            /// <summary>
            /// Same shape as the DetachedFromWindow hook, for AllDetached.
            /// </summary>
            private static void _AllDetachedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.AllDetached();
            }

            /// <summary>
            /// Kept alive for slot 22 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawDelegateInstance;

            /// <summary>
            /// The update rectangle arrives as an address. The two-argument wrapper call used for
            /// rectangles and points takes no skipVTables flag.
            /// </summary>
            private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false);
                __target.Draw(__arg0);
            }

            /// <summary>
            /// Kept alive for slot 23 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseDownDelegateInstance;

            /// <summary>
            /// Wraps the native point passed by address and hands it to MouseDown.
            /// </summary>
            private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false);
                __target.MouseDown(__arg0);
            }

            /// <summary>
            /// Kept alive for slot 24 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseUpDelegateInstance;

            /// <summary>
            /// Same wrapping as in the MouseDown hook.
            /// </summary>
            private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false);
                __target.MouseUp(__arg0);
            }

            /// <summary>
            /// Kept alive for slot 25 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;

            /// <summary>
            /// Builds a point wrapper and a temporary message wrapper, and passes transit through
            /// untouched.
            /// </summary>
            private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where, uint transit, global::System.IntPtr dragMessage)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false);
                var __arg2 = global::Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, true);
                __target.MouseMoved(__arg0, transit, __arg2);
            }

            /// <summary>
            /// Kept alive for slot 26 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;

            /// <summary>
            /// Forwards the activation flag to WindowActivated without any conversion.
            /// </summary>
            private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool active)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.WindowActivated(active);
            }

            /// <summary>
            /// Kept alive for slot 27 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;

            /// <summary>
            /// bytes is decoded from UTF-8 by the custom marshaller, while numBytes stays the
            /// native byte count.
            /// </summary>
            private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.KeyDown(bytes, numBytes);
            }

            /// <summary>
            /// Kept alive for slot 28 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;

            /// <summary>
            /// Same marshalling as the KeyDown hook; it calls the inherited KeyUp.
            /// </summary>
            private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.KeyUp(bytes, numBytes);
            }

            /// <summary>
            /// Kept alive for slot 29 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _PulseDelegateInstance;

            /// <summary>
            /// Calls the inherited Pulse on the resolved wrapper.
            /// </summary>
            private static void _PulseDelegateHook(global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.Pulse();
            }

            /// <summary>
            /// Kept alive for slot 30 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;

            /// <summary>
            /// Wraps the new origin point and calls FrameMoved.
            /// </summary>
            private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false);
                __target.FrameMoved(__arg0);
            }

            /// <summary>
            /// Kept alive for slot 31 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;

            /// <summary>
            /// Passes the new width and height to FrameResized as plain floats.
            /// </summary>
            private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float width, float height)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.FrameResized(width, height);
            }

            /// <summary>
            /// Kept alive for slot 32 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;

            /// <summary>
            /// Wraps the scroll view without recording it or touching its table.
            /// </summary>
            private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr scrollView)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, true);
                __target.TargetedByScrollView(__arg0);
            }

            /// <summary>
            /// Kept alive for slot 33 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;

            /// <summary>
            /// Wraps the region address and forwards it; a zero address is passed to the wrapper
            /// helper unchanged.
            /// </summary>
            private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, true);
                __target.ConstrainClippingRegion(__arg0);
            }

            /// <summary>
            /// Kept alive for slot 34 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;

            /// <summary>
            /// The drawing mode enum crosses the boundary by value with no conversion.
            /// </summary>
            private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.DrawingMode mode)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.SetDrawingMode(mode);
            }

            /// <summary>
            /// Kept alive for slot 35 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;

            /// <summary>
            /// Forwards the pen size float directly.
            /// </summary>
            private static void _SetPenSizeDelegateHook(global::System.IntPtr __instance, float size)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.SetPenSize(size);
            }

            /// <summary>
            /// Kept alive for slot 36 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetViewColorDelegateInstance;

            /// <summary>
            /// The colour arrives as a struct by value rather than as an address, so a wrapper is
            /// built from the struct instead of being looked up in the map.
            /// </summary>
            private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.SetViewColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
            }

            /// <summary>
            /// Kept alive for slot 37 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetHighColorDelegateInstance;

            /// <summary>
            /// Same by-value colour handling as the view colour hook.
            /// </summary>
            private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.SetHighColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
            }

            /// <summary>
            /// Kept alive for slot 38 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetLowColorDelegateInstance;

            /// <summary>
            /// Same by-value colour handling as the view colour hook.
            /// </summary>
            private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.SetLowColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
            }

            /// <summary>
            /// Kept alive for slot 39 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint _SetFontDelegateInstance;

            /// <summary>
            /// The font arrives by address and mask as a raw uint, and both go to SetFont.
            /// </summary>
            private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint mask)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.Interface.BFont.__GetOrCreateInstance(font, false);
                __target.SetFont(__arg0, mask);
            }

            /// <summary>
            /// Kept alive for slot 40 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetFlagsDelegateInstance;

            /// <summary>
            /// Forwards the raw flag word to SetFlags.
            /// </summary>
            private static void _SetFlagsDelegateHook(global::System.IntPtr __instance, uint flags)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.SetFlags(flags);
            }

            /// <summary>
            /// Kept alive for slot 41 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetResizingModeDelegateInstance;

            /// <summary>
            /// Forwards the raw mode value to SetResizingMode.
            /// </summary>
            private static void _SetResizingModeDelegateHook(global::System.IntPtr __instance, uint mode)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.SetResizingMode(mode);
            }

            /// <summary>
            /// Kept alive for slot 42 of the full table. The _1 suffix marks the point-taking
            /// ScrollTo overload.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ScrollTo_1DelegateInstance;

            /// <summary>
            /// Wraps the point and calls the ScrollTo overload that takes one.
            /// </summary>
            private static void _ScrollTo_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where, false);
                __target.ScrollTo(__arg0);
            }

            /// <summary>
            /// Kept alive for slot 43 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _MakeFocusDelegateInstance;

            /// <summary>
            /// Passes the native focused value through, so the managed default of true never
            /// applies here.
            /// </summary>
            private static void _MakeFocusDelegateHook(global::System.IntPtr __instance, bool focused)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.MakeFocus(focused);
            }

            /// <summary>
            /// Kept alive for slot 44 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _ShowDelegateInstance;

            /// <summary>
            /// Calls the inherited Show on the resolved wrapper.
            /// </summary>
            private static void _ShowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.Show();
            }

            /// <summary>
            /// Kept alive for slot 45 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _HideDelegateInstance;

            /// <summary>
            /// Calls the inherited Hide on the resolved wrapper.
            /// </summary>
            private static void _HideDelegateHook(global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.Hide();
            }

            /// <summary>
            /// Kept alive for slot 46. Its hook is defined further down because it takes raw float
            /// pointers.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;

            /// <summary>
            /// Kept alive for slot 47 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;

            /// <summary>
            /// Calls ResizeToPreferred with no arguments.
            /// </summary>
            private static void _ResizeToPreferredDelegateHook(global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.ResizeToPreferred();
            }

            /// <summary>
            /// Kept alive for slot 48 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;

            /// <summary>
            /// Wraps the update rectangle the same way as the Draw hook.
            /// </summary>
            private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false);
                __target.DrawAfterChildren(__arg0);
            }

            /// <summary>
            /// Kept alive for slot 49 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MinSizeDelegateInstance;

            private static void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __ret = __target.MinSize();
                if (__ret is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
            }

            /// <summary>
            /// Kept alive for slot 50 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MaxSizeDelegateInstance;

            /// <summary>
            /// Same result-buffer pattern as the MinSize hook.
            /// </summary>
            private static void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __ret = __target.MaxSize();
                if (__ret is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
            }

            /// <summary>
            /// Kept alive for slot 51 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;

            /// <summary>
            /// Same result-buffer pattern, filled from PreferredSize.
            /// </summary>
            private static void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __ret = __target.PreferredSize();
                if (__ret is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(global::Fentato.Interface.BSize.__Internal*) @return = *(global::Fentato.Interface.BSize.__Internal*) __ret.__Instance;
            }

            /// <summary>
            /// Kept alive for slot 52 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;

            /// <summary>
            /// Copies a BAlignment's native bytes into the caller's buffer. Its size is that of
            /// BAlignment's own __Internal, not BSize's.
            /// </summary>
            private static void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __ret = __target.LayoutAlignment();
                if (__ret is null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(global::Fentato.Interface.BAlignment.__Internal*) @return = *(global::Fentato.Interface.BAlignment.__Internal*) __ret.__Instance;
            }

            /// <summary>
            /// Kept alive for slot 53 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr _HasHeightForWidthDelegateInstance;

            /// <summary>
            /// Returns the managed bool to native code directly.
            /// </summary>
            private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __ret = __target.HasHeightForWidth();
                return __ret;
            }

            /// <summary>
            /// Kept alive for slot 54. Its hook is defined further down because it takes raw float
            /// pointers.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;

            /// <summary>
            /// Kept alive for slot 55 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;

            /// <summary>
            /// Wraps the layout with the two-argument call and passes it to SetLayout.
            /// </summary>
            private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg0 = global::Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false);
                __target.SetLayout(__arg0);
            }

            /// <summary>
            /// Kept alive for slot 56 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;

            /// <summary>
            /// Reaches the protected LayoutInvalidated with the native descendants flag.
            /// </summary>
            private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr __instance, bool descendants)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.LayoutInvalidated(descendants);
            }

            /// <summary>
            /// Kept alive for slot 57 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _DoLayoutDelegateInstance;

            /// <summary>
            /// Calls DoLayout, which subclasses may override.
            /// </summary>
            private static void _DoLayoutDelegateHook(global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.DoLayout();
            }

            /// <summary>
            /// Kept alive for slot 58 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;

            /// <summary>
            /// _tip points to a pointer. The hook reads one level through it to get the current
            /// tooltip's address, using zero when _tip itself is zero. The point arrives by value
            /// and is turned into a wrapper from the struct.
            /// </summary>
            private static bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                var __arg1 = global::Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == global::System.IntPtr.Zero ? global::System.IntPtr.Zero : new global::System.IntPtr(*(void**) _tip), false);
                var __ret = __target.GetToolTipAt(global::Fentato.Interface.BPoint.__CreateInstance(point), __arg1);
                return __ret;
            }

            /// <summary>
            /// Kept alive for slot 59; slots 60 to 63 keep their native entries.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _LayoutChangedDelegateInstance;

            /// <summary>
            /// Calls the inherited LayoutChanged on the resolved wrapper.
            /// </summary>
            private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.LayoutChanged();
            }

            /// <summary>
            /// Kept alive for slot 64, the same slot that SetLabel resolves from the captured
            /// native table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8 _SetLabelDelegateInstance;

            /// <summary>
            /// Decodes the label from UTF-8 and calls the virtual SetLabel. Without a subclass
            /// override, that call goes back to native code through the captured table.
            /// </summary>
            private static void _SetLabelDelegateHook(global::System.IntPtr __instance, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string label)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.SetLabel(label);
            }

            /// <summary>
            /// Kept alive for slot 65 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;

            /// <summary>
            /// Forwards the flag to the virtual SetEnabled, which falls back to native slot 65.
            /// </summary>
            private static void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool on)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.SetEnabled(on);
            }

            /// <summary>
            /// Kept alive for slot 66 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_alignment _SetAlignmentDelegateInstance;

            /// <summary>
            /// Forwards the enum to the virtual SetAlignment.
            /// </summary>
            private static void _SetAlignmentDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.Alignment label)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.SetAlignment(label);
            }

            /// <summary>
            /// Kept alive for slot 67 of the full table.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_float _SetDividerDelegateInstance;

            /// <summary>
            /// Forwards the position to the virtual SetDivider.
            /// </summary>
            private static void _SetDividerDelegateHook(global::System.IntPtr __instance, float position)
            {
                var __target = global::Fentato.Interface.BMenuField.__GetInstance(__instance);
                __target.SetDivider(position);
            }

            /// <summary>
            /// Turns the native float pointers into ref parameters, so whatever the managed
            /// override assigns is written straight into the caller's variables. For example, an
            /// override that sets width to 120 leaves 120 in the native caller's width.
            /// </summary>
            private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
            {
                var __target = BMenuField.__GetInstance(__instance);
                __target.GetPreferredSize(ref *_width, ref *_height);
            }

            /// <summary>
            /// width comes in by value, and min, max and preferred are written back through their
            /// pointers in the same way as in the preferred-size hook.
            /// </summary>
            private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
            {
                var __target = BMenuField.__GetInstance(__instance);
                __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
            }

            /// <summary>
            /// Builds the managed virtual tables once per process and installs them on instances.
            /// Both tables are cloned from the first instance that reaches SetupVTables, and they
            /// are shared by every instance after that.
            /// </summary>
            internal static class VTableLoader
            {
                /// <summary>
                /// Volatile, so a thread that sees true also sees the tables written before it was
                /// set, which the double-checked lock relies on.
                /// </summary>
                private static volatile bool initialized;
                /// <summary>
                /// Holds the full managed table, in which every hooked slot points at a hook.
                /// </summary>
                private static readonly global::System.IntPtr*[] ManagedVTables;
                /// <summary>
                /// Holds the table that differs from the native one only in the destructor slot.
                /// </summary>
                private static readonly global::System.IntPtr*[] ManagedVTablesDtorOnly;
                /// <summary>
                /// Function pointers for the 59 hooks, indexed by hook order rather than by table
                /// slot.
                /// </summary>
                private static readonly global::System.IntPtr[] Thunks;
                /// <summary>
                /// Shared by every instance: Tables keeps the captured native table and Methods is
                /// a per-slot array of 73 entries.
                /// </summary>
                private static global::CppSharp.Runtime.VTables VTables;
                /// <summary>
                /// Passed to every CloneTable call. Holding the list in a static field keeps
                /// whatever handles it collects reachable for the process lifetime.
                /// </summary>
                private static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles;

                /// <summary>
                /// Runs once, before the first SetupVTables call. It binds each hook to its static
                /// delegate field and converts all 59 delegates to native function pointers.
                /// </summary>
                static VTableLoader()
                {
                    ManagedVTables = new global::System.IntPtr*[1];
                    ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
                    Thunks = new global::System.IntPtr[59];
                    SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                    // Using += on a field that is still null yields a delegate for that hook
                    // alone. The field then keeps that delegate alive for the function pointer
                    // taken from it below.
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
                    _AttachedToWindowDelegateInstance += _AttachedToWindowDelegateHook;
                    _AllAttachedDelegateInstance += _AllAttachedDelegateHook;
                    _DetachedFromWindowDelegateInstance += _DetachedFromWindowDelegateHook;
                    _AllDetachedDelegateInstance += _AllDetachedDelegateHook;
                    _DrawDelegateInstance += _DrawDelegateHook;
                    _MouseDownDelegateInstance += _MouseDownDelegateHook;
                    _MouseUpDelegateInstance += _MouseUpDelegateHook;
                    _MouseMovedDelegateInstance += _MouseMovedDelegateHook;
                    _WindowActivatedDelegateInstance += _WindowActivatedDelegateHook;
                    _KeyDownDelegateInstance += _KeyDownDelegateHook;
                    _KeyUpDelegateInstance += _KeyUpDelegateHook;
                    _PulseDelegateInstance += _PulseDelegateHook;
                    _FrameMovedDelegateInstance += _FrameMovedDelegateHook;
                    _FrameResizedDelegateInstance += _FrameResizedDelegateHook;
                    _TargetedByScrollViewDelegateInstance += _TargetedByScrollViewDelegateHook;
                    _ConstrainClippingRegionDelegateInstance += _ConstrainClippingRegionDelegateHook;
                    _SetDrawingModeDelegateInstance += _SetDrawingModeDelegateHook;
                    _SetPenSizeDelegateInstance += _SetPenSizeDelegateHook;
                    _SetViewColorDelegateInstance += _SetViewColorDelegateHook;
                    _SetHighColorDelegateInstance += _SetHighColorDelegateHook;
                    _SetLowColorDelegateInstance += _SetLowColorDelegateHook;
                    _SetFontDelegateInstance += _SetFontDelegateHook;
                    _SetFlagsDelegateInstance += _SetFlagsDelegateHook;
                    _SetResizingModeDelegateInstance += _SetResizingModeDelegateHook;
                    _ScrollTo_1DelegateInstance += _ScrollTo_1DelegateHook;
                    _MakeFocusDelegateInstance += _MakeFocusDelegateHook;
                    _ShowDelegateInstance += _ShowDelegateHook;
                    _HideDelegateInstance += _HideDelegateHook;
                    _GetPreferredSizeDelegateInstance += _GetPreferredSizeDelegateHook;
                    _ResizeToPreferredDelegateInstance += _ResizeToPreferredDelegateHook;
                    _DrawAfterChildrenDelegateInstance += _DrawAfterChildrenDelegateHook;
                    _MinSizeDelegateInstance += _MinSizeDelegateHook;
                    _MaxSizeDelegateInstance += _MaxSizeDelegateHook;
                    _PreferredSizeDelegateInstance += _PreferredSizeDelegateHook;
                    _LayoutAlignmentDelegateInstance += _LayoutAlignmentDelegateHook;
                    _HasHeightForWidthDelegateInstance += _HasHeightForWidthDelegateHook;
                    _GetHeightForWidthDelegateInstance += _GetHeightForWidthDelegateHook;
                    _SetLayoutDelegateInstance += _SetLayoutDelegateHook;
                    _LayoutInvalidatedDelegateInstance += _LayoutInvalidatedDelegateHook;
                    _DoLayoutDelegateInstance += _DoLayoutDelegateHook;
                    _GetToolTipAtDelegateInstance += _GetToolTipAtDelegateHook;
                    _LayoutChangedDelegateInstance += _LayoutChangedDelegateHook;
                    _SetLabelDelegateInstance += _SetLabelDelegateHook;
                    _SetEnabledDelegateInstance += _SetEnabledDelegateHook;
                    _SetAlignmentDelegateInstance += _SetAlignmentDelegateHook;
                    _SetDividerDelegateInstance += _SetDividerDelegateHook;
                    // The index into Thunks is the hook's position, not its table slot;
                    // SetupVTables does the mapping. For example, Thunks[55] holds
                    // _SetLabelDelegateHook and lands in slot 64.
                    Thunks[0] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_dtorDelegateInstance);
                    Thunks[1] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_ArchiveDelegateInstance);
                    Thunks[2] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_PerformDelegateInstance);
                    Thunks[3] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_AllUnarchivedDelegateInstance);
                    Thunks[4] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_AllArchivedDelegateInstance);
                    Thunks[5] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_MessageReceivedDelegateInstance);
                    Thunks[6] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetNextHandlerDelegateInstance);
                    Thunks[7] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_AddFilterDelegateInstance);
                    Thunks[8] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_RemoveFilterDelegateInstance);
                    Thunks[9] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetFilterListDelegateInstance);
                    Thunks[10] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_ResolveSpecifierDelegateInstance);
                    Thunks[11] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_GetSupportedSuitesDelegateInstance);
                    Thunks[12] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SendNoticesDelegateInstance);
                    Thunks[13] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_AttachedToWindowDelegateInstance);
                    Thunks[14] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_AllAttachedDelegateInstance);
                    Thunks[15] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_DetachedFromWindowDelegateInstance);
                    Thunks[16] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_AllDetachedDelegateInstance);
                    Thunks[17] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_DrawDelegateInstance);
                    Thunks[18] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_MouseDownDelegateInstance);
                    Thunks[19] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_MouseUpDelegateInstance);
                    Thunks[20] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_MouseMovedDelegateInstance);
                    Thunks[21] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_WindowActivatedDelegateInstance);
                    Thunks[22] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_KeyDownDelegateInstance);
                    Thunks[23] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_KeyUpDelegateInstance);
                    Thunks[24] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_PulseDelegateInstance);
                    Thunks[25] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_FrameMovedDelegateInstance);
                    Thunks[26] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_FrameResizedDelegateInstance);
                    Thunks[27] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_TargetedByScrollViewDelegateInstance);
                    Thunks[28] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_ConstrainClippingRegionDelegateInstance);
                    Thunks[29] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetDrawingModeDelegateInstance);
                    Thunks[30] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetPenSizeDelegateInstance);
                    Thunks[31] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetViewColorDelegateInstance);
                    Thunks[32] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetHighColorDelegateInstance);
                    Thunks[33] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetLowColorDelegateInstance);
                    Thunks[34] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetFontDelegateInstance);
                    Thunks[35] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetFlagsDelegateInstance);
                    Thunks[36] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetResizingModeDelegateInstance);
                    Thunks[37] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_ScrollTo_1DelegateInstance);
                    Thunks[38] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_MakeFocusDelegateInstance);
                    Thunks[39] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_ShowDelegateInstance);
                    Thunks[40] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_HideDelegateInstance);
                    Thunks[41] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_GetPreferredSizeDelegateInstance);
                    Thunks[42] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_ResizeToPreferredDelegateInstance);
                    Thunks[43] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_DrawAfterChildrenDelegateInstance);
                    Thunks[44] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_MinSizeDelegateInstance);
                    Thunks[45] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_MaxSizeDelegateInstance);
                    Thunks[46] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_PreferredSizeDelegateInstance);
                    Thunks[47] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_LayoutAlignmentDelegateInstance);
                    Thunks[48] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_HasHeightForWidthDelegateInstance);
                    Thunks[49] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_GetHeightForWidthDelegateInstance);
                    Thunks[50] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetLayoutDelegateInstance);
                    Thunks[51] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_LayoutInvalidatedDelegateInstance);
                    Thunks[52] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_DoLayoutDelegateInstance);
                    Thunks[53] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_GetToolTipAtDelegateInstance);
                    Thunks[54] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_LayoutChangedDelegateInstance);
                    Thunks[55] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetLabelDelegateInstance);
                    Thunks[56] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetEnabledDelegateInstance);
                    Thunks[57] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetAlignmentDelegateInstance);
                    Thunks[58] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetDividerDelegateInstance);
                }

                /// <summary>
                /// Installs a managed table on instance and returns the shared VTables. The first
                /// call also builds both tables from that instance's current table pointer.
                /// </summary>
                public static global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
                {
                    // The first check skips the lock once setup is done. The second check, inside
                    // the lock, stops two threads racing here from both building tables.
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // Captures the native table pointer from the first instance that
                                // gets here. Dispose writes this captured value back, and the
                                // SetLabel-style methods resolve native slots from it.
                                VTables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*)(instance + 0) };
                                VTables.Methods = new global::System.Delegate[1][];

                                // Clones 73 entries of the native table and replaces only slot 1
                                // with the destructor hook. Objects carrying this table run native
                                // code for every other virtual call.
                                ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 73, 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                // Second clone of the same 73 entries, into which every hook is
                                // then written.
                                ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 73, 2);
                                ManagedVTables[0][1] = Thunks[0];
                                // Slots 1 to 5 take hooks 0 to 4. Slot 6 is skipped and keeps its
                                // native entry.
                                ManagedVTables[0][2] = Thunks[1];
                                ManagedVTables[0][3] = Thunks[2];
                                ManagedVTables[0][4] = Thunks[3];
                                ManagedVTables[0][5] = Thunks[4];
                                ManagedVTables[0][7] = Thunks[5];
                                // Slots 7 to 14 take hooks 5 to 12.
                                ManagedVTables[0][8] = Thunks[6];
                                ManagedVTables[0][9] = Thunks[7];
                                ManagedVTables[0][10] = Thunks[8];
                                ManagedVTables[0][11] = Thunks[9];
                                ManagedVTables[0][12] = Thunks[10];
                                ManagedVTables[0][13] = Thunks[11];
                                ManagedVTables[0][14] = Thunks[12];
                                // Slots 15 to 17 are skipped. Slots 18 to 59 then take hooks 13 to
                                // 54, one to one.
                                ManagedVTables[0][18] = Thunks[13];
                                ManagedVTables[0][19] = Thunks[14];
                                ManagedVTables[0][20] = Thunks[15];
                                ManagedVTables[0][21] = Thunks[16];
                                ManagedVTables[0][22] = Thunks[17];
                                ManagedVTables[0][23] = Thunks[18];
                                ManagedVTables[0][24] = Thunks[19];
                                ManagedVTables[0][25] = Thunks[20];
                                ManagedVTables[0][26] = Thunks[21];
                                ManagedVTables[0][27] = Thunks[22];
                                ManagedVTables[0][28] = Thunks[23];
                                ManagedVTables[0][29] = Thunks[24];
                                ManagedVTables[0][30] = Thunks[25];
                                ManagedVTables[0][31] = Thunks[26];
                                ManagedVTables[0][32] = Thunks[27];
                                ManagedVTables[0][33] = Thunks[28];
                                ManagedVTables[0][34] = Thunks[29];
                                ManagedVTables[0][35] = Thunks[30];
                                ManagedVTables[0][36] = Thunks[31];
                                ManagedVTables[0][37] = Thunks[32];
                                ManagedVTables[0][38] = Thunks[33];
                                ManagedVTables[0][39] = Thunks[34];
                                ManagedVTables[0][40] = Thunks[35];
                                ManagedVTables[0][41] = Thunks[36];
                                ManagedVTables[0][42] = Thunks[37];
                                ManagedVTables[0][43] = Thunks[38];
                                ManagedVTables[0][44] = Thunks[39];
                                ManagedVTables[0][45] = Thunks[40];
                                ManagedVTables[0][46] = Thunks[41];
                                ManagedVTables[0][47] = Thunks[42];
                                ManagedVTables[0][48] = Thunks[43];
                                ManagedVTables[0][49] = Thunks[44];
                                ManagedVTables[0][50] = Thunks[45];
                                ManagedVTables[0][51] = Thunks[46];
                                ManagedVTables[0][52] = Thunks[47];
                                ManagedVTables[0][53] = Thunks[48];
                                ManagedVTables[0][54] = Thunks[49];
                                ManagedVTables[0][55] = Thunks[50];
                                ManagedVTables[0][56] = Thunks[51];
                                ManagedVTables[0][57] = Thunks[52];
                                ManagedVTables[0][58] = Thunks[53];
                                ManagedVTables[0][59] = Thunks[54];
                                // Slots 60 to 63 stay native, and slots 64 to 67 take the four
                                // menu-field setters. Counting 5, 8, 42 and 4 slots gives all 59
                                // hooks; slots 0, 6, 15 to 17, 60 to 63 and 68 to 72 keep native
                                // entries.
                                ManagedVTables[0][64] = Thunks[55];
                                ManagedVTables[0][65] = Thunks[56];
                                ManagedVTables[0][66] = Thunks[57];
                                ManagedVTables[0][67] = Thunks[58];
                                // Sized to the 73 cloned entries so that any slot can get its own
                                // delegate.
                                VTables.Methods[0] = new global::System.Delegate[73];
                                // Set only after both tables and Methods are complete, so no
                                // thread can see a half-built table through the fast path.
                                initialized = true;
                            }
                        }
                    }
                    // Each call, not only the first, writes a table pointer into offset 0 of the
                    // given instance; destructorOnly selects which of the two shared tables it
                    // gets.
                    if (destructorOnly)
                        *(global::System.IntPtr*)(instance + 0) = (global::System.IntPtr) ManagedVTablesDtorOnly[0];
                    else
                        *(global::System.IntPtr*)(instance + 0) = (global::System.IntPtr) ManagedVTables[0];
                    // Every instance receives the same shared VTables, whose Tables entry holds
                    // the first instance's native table pointer.
                    return VTables;
                }
            }

            /// <summary>
            /// Exposes this wrapper's table record. When it is still empty, it is filled with
            /// whatever pointer sits at offset 0 at that moment.
            /// </summary>
            internal override global::CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    if (this.__vtables.IsEmpty)
                        this.__vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*) (this.__Instance + 0) };
                    return this.__vtables;
                }
                set => this.__vtables = value;
            }

            /// <summary>
            /// Replaces the table only when __VTables reports IsTransient. The protected
            /// constructor, the public constructors and __GetInstance all call this, and true asks
            /// for the destructor-only table.
            /// </summary>
            internal override void SetupVTables(bool destructorOnly = false)
            {
                if (this.__VTables.IsTransient)
                    this.__VTables = global::Fentato.Interface.BMenuField.VTableLoader.SetupVTables(this.__Instance, destructorOnly);
            }
        }
    }
}
