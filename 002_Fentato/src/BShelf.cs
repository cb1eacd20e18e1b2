/*
 * Wraps a native shelf object in unmanaged memory so managed code can call it through exports of
 * the "be" library, and native code can call back into managed overrides. Public methods pass the
 * native pointer __Instance to the extern entry points declared in __Internal, turning wrapper
 * arguments into raw pointers and wrapping returned pointers back into managed objects. Each
 * owning wrapper records its pointer in the native-to-managed map kept by BArchivable, and the
 * static hook methods use that map to find the managed object when native code calls one of the
 * redirected table slots. VTableLoader builds the patched copies of the native table once, under a
 * lock, and installs one into each object after its native constructor has run. Dispose removes
 * the mapping, writes the captured table back before any native destructor runs, and frees memory
 * only when this wrapper allocated it.
 */
using System;
using System.Runtime.InteropServices;

namespace Fentato
{
    namespace Interface
    {
        public unsafe partial class BShelf : global::Fentato.App.BHandler, IDisposable
        {
            /// <summary>
            /// Holds state shared by every BShelf instance: the captured native table pointer, two
            /// patched copies of that table, and the function pointers of the static hooks. The new
            /// modifier hides an inherited member of the same name, so BShelf objects receive
            /// tables carrying BShelf's own hooks rather than the base class's.
            /// </summary>
            [System.Security.SuppressUnmanagedCodeSecurity]
            internal static new class VTableLoader
            {
                /// <summary>
                /// Installs a patched table into the object at instance and returns the shared
                /// VTables record. Only the first caller, under the lock, captures the object's
                /// current table pointer, clones it twice and patches slots; later callers only
                /// swap the pointer at offset 0. With destructorOnly true, the copy whose only
                /// redirected slot is slot 1 is installed; otherwise it is the copy with eighteen
                /// redirected slots. The object's constructor must already have run, because its
                /// first word is read as the native table.
                /// </summary>
                public static unsafe global::CppSharp.Runtime.VTables SetupVTables(global::System.IntPtr instance, bool destructorOnly = false)
                {
                    // Double-checked initialisation: the volatile flag lets callers skip the lock
                    // once setup is done, and the second check inside the lock stops two threads
                    // that both saw false from building the tables twice.
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // Captures the table pointer of whichever object arrives first;
                                // every later instance shares this one value. Dispose writes it
                                // back into the object, and the protected virtuals fetch their
                                // delegates through this record, so they reach the native entries
                                // rather than the managed hooks.
                                VTables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*)(instance + 0) };
                                // One delegate array per table; BShelf has a single table, index
                                // 0, whose array is allocated at the end of this block.
                                VTables.Methods = new global::System.Delegate[1][];

                                // Copy for exact BShelf instances: after cloning, only slot 1 is
                                // redirected, to the destructor hook, so every other native
                                // virtual call stays on the native entries. The static SafeHandles
                                // list is handed to CloneTable with the clone.
                                ManagedVTablesDtorOnly[0] = global::CppSharp.Runtime.VTables.CloneTable(
                                    SafeHandles, instance, 0, 32, 2);

                                // Thunks[0] is the destructor hook, so an exact BShelf still
                                // notifies the managed wrapper when native code destroys it.
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];

                                // Copy installed when destructorOnly is false, that is, for
                                // subclasses and for owning wrappers reached through
                                // __GetInstance, so native calls to the redirected slots reach
                                // managed overrides.
                                ManagedVTables[0] = global::CppSharp.Runtime.VTables.CloneTable(
                                    SafeHandles, instance, 0, 32, 2);

                                // Slots 1–5 take Thunks 0–4, slots 7–14 take Thunks 5–12 and slots
                                // 18–22 take Thunks 13–17; slots 0, 6 and 15–17 keep the cloned
                                // native entries. The protected virtuals use matching slots:
                                // SetDirty 18, CanAcceptReplicantMessage 19,
                                // CanAcceptReplicantView 20, AdjustReplicantBy 21 and
                                // ReplicantDeleted 22. A change to this mapping must be mirrored
                                // in those methods and in the Thunks order.
                                ManagedVTables[0][1] = Thunks[0];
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
                                // Thunks[13] is the SetDirty hook, matching the slot SetDirty
                                // reads through GetMethodDelegate.
                                ManagedVTables[0][18] = Thunks[13];
                                ManagedVTables[0][19] = Thunks[14];
                                ManagedVTables[0][20] = Thunks[15];
                                ManagedVTables[0][21] = Thunks[16];
                                ManagedVTables[0][22] = Thunks[17];

                                // Same length as the one passed to both CloneTable calls. It is
                                // assigned before initialized becomes true, so a thread that skips
                                // the lock never sees a record without its delegate array.
                                VTables.Methods[0] = new global::System.Delegate[32];
                                // Written last, after both copies and the record are complete; the
                                // volatile write publishes all of them to unlocked readers.
                                initialized = true;
                            }
                        }
                    }

                    // Runs on every call, first or not: the object's first word is overwritten
                    // with one of the two shared copies, so an object's dispatch follows the
                    // destructorOnly flag of its most recent setup.
                    if (destructorOnly)
                        *(global::System.IntPtr*)(instance + 0) = (global::System.IntPtr)ManagedVTablesDtorOnly[0];
                    else
                        *(global::System.IntPtr*)(instance + 0) = (global::System.IntPtr)ManagedVTables[0];
                    // The same static record is returned to every caller, so all BShelf instances
                    // share one Tables and Methods pair.
                    return VTables;
                }

                /// <summary>
                /// volatile so that the unlocked read in SetupVTables sees the write made inside
                /// the lock.
                /// </summary>
                private static volatile bool initialized;

                /// <summary>
                /// Pointers to the patched copies, one per table; index 0 is the only table here.
                /// The copies are shared by all instances and are not released by this class.
                /// </summary>
                static readonly unsafe global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];
                /// <summary>
                /// Destructor-only copy, filled once alongside ManagedVTables and installed for
                /// exact BShelf instances.
                /// </summary>
                static readonly unsafe global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
                /// <summary>
                /// Function pointers of the eighteen hooks, filled by the static constructor in the
                /// order SetupVTables reads them when placing them into slots.
                /// </summary>
                static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[18];
                /// <summary>
                /// Not readonly: SetupVTables fills its Tables and Methods on first use.
                /// </summary>
                static global::CppSharp.Runtime.VTables VTables;
                /// <summary>
                /// Passed to each CloneTable call with the cloned table memory; nothing in this
                /// class removes entries.
                /// </summary>
                static readonly global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>
                    SafeHandles = new global::System.Collections.Generic.List<global::CppSharp.Runtime.SafeUnmanagedMemoryHandle>();
                /// <summary>
                /// Stores each hook in a static delegate field before taking its function pointer.
                /// The fields keep the delegates reachable, because a pointer from
                /// Marshal.GetFunctionPointerForDelegate does not keep its delegate alive, and
                /// native code must not call into a collected one. Using += on a field that is
                /// still null simply assigns the hook.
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
                    _SetDirtyDelegateInstance += _SetDirtyDelegateHook;
                    _CanAcceptReplicantMessageDelegateInstance += _CanAcceptReplicantMessageDelegateHook;
                    _CanAcceptReplicantViewDelegateInstance += _CanAcceptReplicantViewDelegateHook;
                    _AdjustReplicantByDelegateInstance += _AdjustReplicantByDelegateHook;
                    _ReplicantDeletedDelegateInstance += _ReplicantDeletedDelegateHook;
                    // Thunk indices follow the hook order above: 0 destructor, 1 Archive, 2
                    // Perform, up to 17 ReplicantDeleted. SetupVTables relies on this order when
                    // mapping them onto table slots.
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
                    Thunks[13] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_SetDirtyDelegateInstance);
                    Thunks[14] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_CanAcceptReplicantMessageDelegateInstance);
                    Thunks[15] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_CanAcceptReplicantViewDelegateInstance);
                    Thunks[16] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_AdjustReplicantByDelegateInstance);
                    Thunks[17] = global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(_ReplicantDeletedDelegateInstance);
                }
            }

            [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 200)]
            public partial struct __Internal
            {
                [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
                [global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
                public partial struct gd
                {
                    /// <summary>
                    /// Only the first element of this reserved block has a name; StructLayout fixes
                    /// the block at 12 bytes, so the rest of the bytes have no field.
                    /// </summary>
                    public uint FixedElementField;
                }

                [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 32)]
                [global::System.Runtime.CompilerServices.UnsafeValueTypeAttribute]
                public partial struct ge
                {
                    /// <summary>
                    /// Same pattern as gd, with the block fixed at 32 bytes.
                    /// </summary>
                    public uint FixedElementField;
                }

                /// <summary>
                /// First word of the native object: the table pointer that SetupVTables reads and
                /// replaces at instance + 0, and that Dispose restores. Every field after it must
                /// keep the native order and size, because sizeof(__Internal), fixed at 200 bytes,
                /// decides how much memory the constructors and __CopyValue allocate.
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
                /// Reserved bytes kept only to hold later fields at their native offsets; nothing
                /// in this class reads them.
                /// </summary>
                internal global::Fentato.Interface.BShelf.__Internal.gd _reserved1;

                internal global::System.IntPtr fContainerView;

                internal global::System.IntPtr fStream;

                internal global::System.IntPtr fEntry;

                /// <summary>
                /// Embedded by value, not as a pointer, so the list's whole internal layout counts
                /// toward this struct's size.
                /// </summary>
                internal global::Fentato.Support.BList.__Internal fReplicants;

                internal global::System.IntPtr fFilter;

                internal uint fGenCount;

                /// <summary>
                /// The flags are stored as single bytes; this class reads and writes them only
                /// through the native accessors below, never through these fields.
                /// </summary>
                internal byte fAllowDragging;

                internal byte fDirty;

                internal byte fDisplayZombies;

                internal byte fAllowZombies;

                internal byte fTypeEnforced;

                /// <summary>
                /// Trailing reserved block that pads the struct out to the declared 200 bytes.
                /// </summary>
                internal global::Fentato.Interface.BShelf.__Internal.ge _reserved2;

                /// <summary>
                /// Constructs the shelf in place on memory the caller has already allocated at
                /// __instance. shelfType crosses as a UTF-8 string through the CppSharp marshaller,
                /// and null is passed as is.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelfC2EP5BViewbPKc")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr view, bool allowDrags, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string shelfType);

                /// <summary>
                /// Entry-ref overload. The BDataIO overload would have the same C# parameter list
                /// (IntPtr, IntPtr, IntPtr, bool, string), so it carries the separate name ctor_1.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelfC2EPK9entry_refP5BViewbPKc")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr @ref, global::System.IntPtr view, bool allowDrags, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string shelfType);

                /// <summary>
                /// Named ctor_1 because its C# signature would otherwise collide with the entry-ref
                /// overload above.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelfC2EP7BDataIOP5BViewbPKc")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void ctor_1(global::System.IntPtr __instance, global::System.IntPtr stream, global::System.IntPtr view, bool allowDrags, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string shelfType);

                /// <summary>
                /// Archive constructor. Its two-pointer signature collides with no other overload,
                /// so it keeps the plain name.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelfC2EP8BMessage")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

                /// <summary>
                /// Static export: takes no instance, only the archive pointer, and returns a raw
                /// object pointer that the public Instantiate wraps.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelf11InstantiateEP8BMessage")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

                /// <summary>
                /// Returns the native status as an int; nothing here interprets it.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelf4SaveEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern int Save(global::System.IntPtr __instance);

                /// <summary>
                /// The return is marshalled as a one-byte bool (I1). The default Boolean
                /// marshalling reads four bytes, which does not match a one-byte native bool.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BShelf7IsDirtyEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
                internal static extern bool IsDirty(global::System.IntPtr __instance);

                /// <summary>
                /// Same one-byte bool return as IsDirty; the setter below takes the new state.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BShelf14AllowsDraggingEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
                internal static extern bool AllowsDragging(global::System.IntPtr __instance);

                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelf17SetAllowsDraggingEb")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void SetAllowsDragging(global::System.IntPtr __instance, bool state);

                /// <summary>
                /// Getter and setter pair for the zombie flag, with the same one-byte bool return.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BShelf13AllowsZombiesEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
                internal static extern bool AllowsZombies(global::System.IntPtr __instance);

                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelf16SetAllowsZombiesEb")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void SetAllowsZombies(global::System.IntPtr __instance, bool state);

                /// <summary>
                /// Getter and setter pair for the zombie-display flag, with the same one-byte bool
                /// return.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BShelf15DisplaysZombiesEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
                internal static extern bool DisplaysZombies(global::System.IntPtr __instance);

                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelf18SetDisplaysZombiesEb")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void SetDisplaysZombies(global::System.IntPtr __instance, bool state);

                /// <summary>
                /// Getter and setter pair for type enforcement, with the same one-byte bool return.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BShelf14IsTypeEnforcedEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.I1)]
                internal static extern bool IsTypeEnforced(global::System.IntPtr __instance);

                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelf15SetTypeEnforcedEb")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern void SetTypeEnforced(global::System.IntPtr __instance, bool state);

                /// <summary>
                /// Stream overload. The entry-ref overload would also be (IntPtr, IntPtr), so it is
                /// named SetSaveLocation_1.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelf15SetSaveLocationEP7BDataIO")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern int SetSaveLocation(global::System.IntPtr __instance, global::System.IntPtr stream);

                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelf15SetSaveLocationEPK9entry_ref")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern int SetSaveLocation_1(global::System.IntPtr __instance, global::System.IntPtr @ref);

                /// <summary>
                /// Takes the entry_ref pointer along with the instance and returns a BDataIO
                /// pointer, which the public SaveLocation wraps.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BShelf12SaveLocationEP9entry_ref")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern global::System.IntPtr SaveLocation(global::System.IntPtr __instance, global::System.IntPtr @ref);

                /// <summary>
                /// location arrives as the BPoint wrapper's pointer; the public method refuses a
                /// null BPoint before getting here.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelf12AddReplicantEP8BMessage6BPoint")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern int AddReplicant(global::System.IntPtr __instance, global::System.IntPtr archive, global::System.IntPtr location);

                /// <summary>
                /// The view overload keeps the name; the archive overload below would clash on
                /// (IntPtr, IntPtr) and is named DeleteReplicant_1.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelf15DeleteReplicantEP5BView")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern int DeleteReplicant(global::System.IntPtr __instance, global::System.IntPtr replicant);

                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelf15DeleteReplicantEP8BMessage")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern int DeleteReplicant_1(global::System.IntPtr __instance, global::System.IntPtr archive);

                /// <summary>
                /// The int overload can share the name, because its second parameter type differs
                /// from IntPtr.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN6BShelf15DeleteReplicantEi")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern int DeleteReplicant(global::System.IntPtr __instance, int index);

                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BShelf15CountReplicantsEv")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern int CountReplicants(global::System.IntPtr __instance);

                /// <summary>
                /// uid and perr are raw pointers into storage pinned by the caller; the public
                /// overloads supply them through fixed.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BShelf11ReplicantAtEiPP5BViewPjPi")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern unsafe global::System.IntPtr ReplicantAt(global::System.IntPtr __instance, int index, global::System.IntPtr view, uint* uid, int* perr);

                /// <summary>
                /// Overloads by view, archive and id; the archive one is renamed IndexOf_1 because
                /// its C# signature equals the view one.
                /// </summary>
                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BShelf7IndexOfEPK5BView")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern int IndexOf(global::System.IntPtr __instance, global::System.IntPtr replicantView);

                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BShelf7IndexOfEPK8BMessage")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern int IndexOf_1(global::System.IntPtr __instance, global::System.IntPtr archive);

                [global::System.Runtime.InteropServices.DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK6BShelf7IndexOfEj")]
                [global::System.Security.SuppressUnmanagedCodeSecurity]
                internal static extern int IndexOf(global::System.IntPtr __instance, uint id);
            }

            /// <summary>
            /// Always makes a fresh wrapper without consulting or updating the map, so two calls
            /// with one pointer give two wrappers; zero yields null. The pointer constructor does
            /// not set __ownsNativeInstance, so this wrapper does not free the memory on its own
            /// authority.
            /// </summary>
            internal static new global::Fentato.Interface.BShelf __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new global::Fentato.Interface.BShelf(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Returns the existing wrapper when the pointer is already mapped, keeping one managed
            /// object per recorded native object. Otherwise it creates one and records it only when
            /// saveInstance is true. The cast throws InvalidCastException if the mapped object is a
            /// BArchivable that is not a BShelf.
            /// </summary>
            internal static global::Fentato.Interface.BShelf __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;

                if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out global::Fentato.Support.BArchivable __result0))
                    return (global::Fentato.Interface.BShelf) __result0;
                var obj = global::Fentato.Interface.BShelf.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, obj);
                return obj;
            }

            /// <summary>
            /// Used by every hook: a native call through a patched slot must find a mapped wrapper,
            /// or this throws. Wrappers that own their memory also ask for the full table, which
            /// SetupVTables applies only while the current record is transient.
            /// </summary>
            internal static new global::Fentato.Interface.BShelf __GetInstance(global::System.IntPtr native)
            {
                if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out global::Fentato.Support.BArchivable __result0))
                    throw new global::System.Exception("No managed instance was found");

                var obj = (BShelf) __result0;
                if (obj.__ownsNativeInstance)
                    obj.SetupVTables(false);
                return obj;
            }

            /// <summary>
            /// Value overload: the struct is copied into new unmanaged memory, so the wrapper owns
            /// a separate native block rather than the caller's storage.
            /// </summary>
            internal static new global::Fentato.Interface.BShelf __CreateInstance(global::Fentato.Interface.BShelf.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.BShelf(native, skipVTables);
            }

            /// <summary>
            /// Bitwise copy of the 200-byte layout into AllocHGlobal memory, including the table
            /// pointer in the first word. The block is freed in Dispose, because the calling
            /// constructor marks it owned.
            /// </summary>
            private static void* __CopyValue(BShelf.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BShelf.__Internal));
                *(global::Fentato.Interface.BShelf.__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// Chains to the pointer constructor with the copied block, which installs the
            /// destructor-only table unless skipVTables is true. It then marks ownership and
            /// records the mapping, so hooks invoked for this block can find the wrapper.
            /// </summary>
            private BShelf(global::Fentato.Interface.BShelf.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// A null pointer is how the public constructors chain in: they allocate and construct
            /// after this returns, so nothing is set up here. For a real pointer, the
            /// destructor-only table is installed unless skipVTables is true.
            /// </summary>
            protected BShelf(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
                if (native == null)
                    return;
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// Allocates the 200-byte block here rather than in native code, marks it owned and
            /// records the mapping before the native constructor runs, then installs tables. An
            /// exact BShelf gets the destructor-only copy. For a subclass, for example one named
            /// MyShelf, the FullName comparison is false, SetupVTables(false) installs the full
            /// copy, and native calls to the redirected slots reach MyShelf's overrides.
            /// </summary>
            public BShelf(global::Fentato.Interface.BView view, bool allowDrags = true, string shelfType = null)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BShelf.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                // A null view crosses as a zero pointer; no managed check is made.
                var __arg0 = view is null ? global::System.IntPtr.Zero : view.__Instance;
                __Internal.ctor((__Instance), __arg0, allowDrags, shelfType);
                // Must follow the native constructor: on first use, SetupVTables captures the
                // table pointer at offset 0, which holds a valid pointer only once the constructor
                // has written it.
                SetupVTables(GetType().FullName == "Fentato.Interface.BShelf");
            }

            /// <summary>
            /// Same allocate, map, construct and install sequence as the view constructor, with the
            /// entry ref's pointer passed before the view.
            /// </summary>
            public BShelf(global::Fentato.Storage.EntryRef @ref, global::Fentato.Interface.BView view, bool allowDrags = true, string shelfType = null)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BShelf.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = @ref is null ? global::System.IntPtr.Zero : @ref.__Instance;
                var __arg1 = view is null ? global::System.IntPtr.Zero : view.__Instance;
                __Internal.ctor((__Instance), __arg0, __arg1, allowDrags, shelfType);
                SetupVTables(GetType().FullName == "Fentato.Interface.BShelf");
            }

            /// <summary>
            /// Stream constructor: the stream crosses through its __PointerToBDataIO pointer and
            /// calls the renamed ctor_1 export.
            /// </summary>
            public BShelf(global::Fentato.Support.IBDataIO stream, global::Fentato.Interface.BView view, bool allowDrags = true, string shelfType = null)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BShelf.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = stream is null ? global::System.IntPtr.Zero : stream.__PointerToBDataIO;
                var __arg1 = view is null ? global::System.IntPtr.Zero : view.__Instance;
                __Internal.ctor_1((__Instance), __arg0, __arg1, allowDrags, shelfType);
                SetupVTables(GetType().FullName == "Fentato.Interface.BShelf");
            }

            /// <summary>
            /// Archive constructor, with the same sequence and only the archive pointer passed to
            /// native code.
            /// </summary>
            public BShelf(global::Fentato.App.BMessage archive)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BShelf.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
                __Internal.ctor((__Instance), __arg0);
                SetupVTables(GetType().FullName == "Fentato.Interface.BShelf");
            }

            /// <summary>
            /// Runs with disposing false. The native destructor is invoked only when this wrapper
            /// allocated the memory, so wrappers made over someone else's pointer leave that native
            /// object alone.
            /// </summary>
            ~BShelf()
            {
                Dispose(false, __ownsNativeInstance);
            }

            /// <summary>
            /// A zero __Instance means already disposed, so repeated calls return at once. The
            /// mapping is removed first, then the captured native table is written back, so later
            /// native virtual calls no longer land in hooks that would now throw in __GetInstance.
            /// With callNativeDtor set, the destructor is fetched from slot 0 of the captured
            /// table. Memory is freed only when owned, and __Instance is zeroed last.
            /// </summary>
            protected internal override void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                NativeToManagedMap.TryRemove(__Instance, out _);
                *(global::System.IntPtr*) (__Instance + 0) = __VTables.Tables[0];
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<Delegates.Action___IntPtr>(0, 0).Invoke(__Instance);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// Forwards unchanged to the base implementation. Native calls to the Archive slot
            /// arrive here through the hook, so a subclass override replaces this behaviour.
            /// </summary>
            public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
            {
                return base.Archive(archive, deep);
            }

            /// <summary>
            /// Forwards to the base handler; the MessageReceived hook calls this virtually, so
            /// subclass overrides run for native deliveries.
            /// </summary>
            public override void MessageReceived(global::Fentato.App.BMessage message)
            {
                base.MessageReceived(message);
            }

            /// <summary>
            /// Non-virtual: calls the native export directly, so the patched table plays no part.
            /// </summary>
            public int Save()
            {
                return global::Fentato.Interface.BShelf.__Internal.Save((__Instance));
            }

            /// <summary>
            /// Fetches slot 18 through the __VTables record, whose Tables holds the captured native
            /// pointer, so this reaches the native implementation even when the object's own table
            /// routes slot 18 to the hook. A subclass override is reached from native code through
            /// _SetDirtyDelegateHook.
            /// </summary>
            public virtual void SetDirty(bool state)
            {
                var __delegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 18);
                __delegate(__Instance, state);
            }

            public bool IsDirty()
            {
                return global::Fentato.Interface.BShelf.__Internal.IsDirty((__Instance));
            }

            /// <summary>
            /// Forwarded to the base; exists so the ResolveSpecifier hook dispatches virtually to
            /// any subclass override.
            /// </summary>
            public override global::Fentato.App.BHandler ResolveSpecifier(global::Fentato.App.BMessage message, int index, global::Fentato.App.BMessage specifier, int form, string property)
            {
                return base.ResolveSpecifier(message, index, specifier, form, property);
            }

            /// <summary>
            /// Forwarded to the base, as with ResolveSpecifier.
            /// </summary>
            public override int GetSupportedSuites(global::Fentato.App.BMessage data)
            {
                return base.GetSupportedSuites(data);
            }

            /// <summary>
            /// data is an opaque pointer passed through unchanged.
            /// </summary>
            public override int Perform(uint code, System.IntPtr data)
            {
                return base.Perform(code, data);
            }

            /// <summary>
            /// The flag accessors from here to SetTypeEnforced are direct native calls; no managed
            /// copy of any flag is kept, so each read reflects the native object's state at that
            /// moment.
            /// </summary>
            public bool AllowsDragging()
            {
                return global::Fentato.Interface.BShelf.__Internal.AllowsDragging((__Instance));
            }

            public void SetAllowsDragging(bool state)
            {
                global::Fentato.Interface.BShelf.__Internal.SetAllowsDragging((__Instance), state);
            }

            public bool AllowsZombies()
            {
                return global::Fentato.Interface.BShelf.__Internal.AllowsZombies((__Instance));
            }

            public void SetAllowsZombies(bool state)
            {
                global::Fentato.Interface.BShelf.__Internal.SetAllowsZombies((__Instance), state);
            }

            public bool DisplaysZombies()
            {
                return global::Fentato.Interface.BShelf.__Internal.DisplaysZombies((__Instance));
            }

            public void SetDisplaysZombies(bool state)
            {
                global::Fentato.Interface.BShelf.__Internal.SetDisplaysZombies((__Instance), state);
            }

            public bool IsTypeEnforced()
            {
                return global::Fentato.Interface.BShelf.__Internal.IsTypeEnforced((__Instance));
            }

            public void SetTypeEnforced(bool state)
            {
                global::Fentato.Interface.BShelf.__Internal.SetTypeEnforced((__Instance), state);
            }

            /// <summary>
            /// A null stream crosses as zero; the native status comes back unchanged.
            /// </summary>
            public int SetSaveLocation(global::Fentato.Support.IBDataIO stream)
            {
                var __arg0 = stream is null ? global::System.IntPtr.Zero : stream.__PointerToBDataIO;
                return global::Fentato.Interface.BShelf.__Internal.SetSaveLocation((__Instance), __arg0);
            }

            /// <summary>
            /// Entry-ref form, using the renamed SetSaveLocation_1 export; a null ref crosses as
            /// zero.
            /// </summary>
            public int SetSaveLocation(global::Fentato.Storage.EntryRef @ref)
            {
                var __arg0 = @ref is null ? global::System.IntPtr.Zero : @ref.__Instance;
                return global::Fentato.Interface.BShelf.__Internal.SetSaveLocation_1((__Instance), __arg0);
            }

            /// <summary>
            /// The ref may be null and then crosses as zero; the returned pointer is looked up or
            /// wrapped by BDataIO.__GetOrCreateInstance.
            /// </summary>
            public global::Fentato.Support.IBDataIO SaveLocation(global::Fentato.Storage.EntryRef @ref)
            {
                var __arg0 = @ref is null ? global::System.IntPtr.Zero : @ref.__Instance;
                return global::Fentato.Support.BDataIO.__GetOrCreateInstance(global::Fentato.Interface.BShelf.__Internal.SaveLocation((__Instance), __arg0), true, false);
            }

            /// <summary>
            /// archive may be null and crosses as zero, but location may not: it is passed by value
            /// to native code, so a wrapper is required and its pointer sent.
            /// </summary>
            public int AddReplicant(global::Fentato.App.BMessage archive, global::Fentato.Interface.BPoint location)
            {
                var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
                if (ReferenceEquals(location, null))
                    throw new global::System.ArgumentNullException("location", "Cannot be null because it is passed by value.");
                var __arg1 = location.__Instance;
                return global::Fentato.Interface.BShelf.__Internal.AddReplicant((__Instance), __arg0, __arg1);
            }

            /// <summary>
            /// DeleteReplicant names the replicant by its view, its archive or its index; each
            /// overload returns the native status unchanged.
            /// </summary>
            public int DeleteReplicant(global::Fentato.Interface.BView replicant)
            {
                var __arg0 = replicant is null ? global::System.IntPtr.Zero : replicant.__Instance;
                return global::Fentato.Interface.BShelf.__Internal.DeleteReplicant((__Instance), __arg0);
            }

            public int DeleteReplicant(global::Fentato.App.BMessage archive)
            {
                var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
                return global::Fentato.Interface.BShelf.__Internal.DeleteReplicant_1((__Instance), __arg0);
            }

            public int DeleteReplicant(int index)
            {
                return global::Fentato.Interface.BShelf.__Internal.DeleteReplicant((__Instance), index);
            }

            /// <summary>
            /// Count from the native side; valid indexes for DeleteReplicant(int) and ReplicantAt
            /// lie below it.
            /// </summary>
            public int CountReplicants()
            {
                return global::Fentato.Interface.BShelf.__Internal.CountReplicants((__Instance));
            }

            /// <summary>
            /// IndexOf looks a replicant up by view, archive or id and returns whatever index the
            /// native call reports; null arguments cross as zero.
            /// </summary>
            public int IndexOf(global::Fentato.Interface.BView replicantView)
            {
                var __arg0 = replicantView is null ? global::System.IntPtr.Zero : replicantView.__Instance;
                return global::Fentato.Interface.BShelf.__Internal.IndexOf((__Instance), __arg0);
            }

            public int IndexOf(global::Fentato.App.BMessage archive)
            {
                var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
                return global::Fentato.Interface.BShelf.__Internal.IndexOf_1((__Instance), __arg0);
            }

            public int IndexOf(uint id)
            {
                return global::Fentato.Interface.BShelf.__Internal.IndexOf((__Instance), id);
            }

            /// <summary>
            /// Protected virtual reading slot 19 through the captured table, so it runs the native
            /// implementation. Native code reaches subclass overrides through
            /// _CanAcceptReplicantMessageDelegateHook instead.
            /// </summary>
            protected virtual bool CanAcceptReplicantMessage(global::Fentato.App.BMessage archive)
            {
                var __ret = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr>(0, 19).Invoke(__Instance, archive is null ? global::System.IntPtr.Zero : archive.__Instance);
                return __ret;
            }

            /// <summary>
            /// Slot 20. _0 is passed by value and must be non-null; _1 and _2 may be null and cross
            /// as zero.
            /// </summary>
            protected virtual bool CanAcceptReplicantView(global::Fentato.Interface.BRect _0, global::Fentato.Interface.BView _1, global::Fentato.App.BMessage _2)
            {
                if (ReferenceEquals(_0, null))
                    throw new global::System.ArgumentNullException("_0", "Cannot be null because it is passed by value.");
                var __ret = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr___IntPtr___IntPtr>(0, 20).Invoke(__Instance, _0.__Instance, _1 is null ? global::System.IntPtr.Zero : _1.__Instance, _2 is null ? global::System.IntPtr.Zero : _2.__Instance);
                return __ret;
            }

            /// <summary>
            /// Slot 21. The native method returns a BPoint by value through a hidden result pointer
            /// passed first: a BPoint.__Internal on the stack receives the result, and a managed
            /// BPoint is created from that struct. The hook below applies the same convention in
            /// reverse.
            /// </summary>
            protected virtual global::Fentato.Interface.BPoint AdjustReplicantBy(global::Fentato.Interface.BRect _0, global::Fentato.App.BMessage _1)
            {
                if (ReferenceEquals(_0, null))
                    throw new global::System.ArgumentNullException("_0", "Cannot be null because it is passed by value.");
                var __ret = new global::Fentato.Interface.BPoint.__Internal();
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr___IntPtr>(0, 21).Invoke(new IntPtr(&__ret), __Instance, _0.__Instance, _1 is null ? global::System.IntPtr.Zero : _1.__Instance);
                return global::Fentato.Interface.BPoint.__CreateInstance(__ret);
            }

            /// <summary>
            /// Slot 22, called through the captured table; null archive or view cross as zero.
            /// </summary>
            protected virtual void ReplicantDeleted(int index, global::Fentato.App.BMessage archive, global::Fentato.Interface.BView replicant)
            {
                var __delegate = __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_int___IntPtr___IntPtr>(0, 22);
                __delegate(__Instance, index, archive is null ? global::System.IntPtr.Zero : archive.__Instance, replicant is null ? global::System.IntPtr.Zero : replicant.__Instance);
            }

            /// <summary>
            /// Each conversion constructs a new native shelf with allowDrags true and no shelf
            /// type, even for a null view, which is passed as zero.
            /// </summary>
            public static implicit operator global::Fentato.Interface.BShelf(global::Fentato.Interface.BView view)
            {
                return new global::Fentato.Interface.BShelf(view);
            }

            /// <summary>
            /// Likewise constructs a new shelf from the archive on every conversion, including a
            /// null archive.
            /// </summary>
            public static implicit operator global::Fentato.Interface.BShelf(global::Fentato.App.BMessage archive)
            {
                return new global::Fentato.Interface.BShelf(archive);
            }

            /// <summary>
            /// uid and perr get zero-initialised locals, and whatever the native call writes into
            /// them is discarded.
            /// </summary>
            public global::Fentato.App.BMessage ReplicantAt(int index, global::Fentato.Interface.BView view = default)
            {
                uint uid = 0;
                int perr = 0;
                var __ret = ReplicantAt(index, view, ref uid, ref perr);
                return __ret;
            }

            /// <summary>
            /// The caller receives uid; perr is a discarded local.
            /// </summary>
            public global::Fentato.App.BMessage ReplicantAt(int index, global::Fentato.Interface.BView view, ref uint uid)
            {
                int perr = 0;
                var __ret = ReplicantAt(index, view, ref uid, ref perr);
                return __ret;
            }

            /// <summary>
            /// fixed pins uid and perr, so the native call can write through their addresses during
            /// the call. The returned message pointer is looked up or wrapped by
            /// BMessage.__GetOrCreateInstance with false as its flag.
            /// </summary>
            public global::Fentato.App.BMessage ReplicantAt(int index, global::Fentato.Interface.BView view, ref uint uid, ref int perr)
            {
                var __arg1 = view is null ? global::System.IntPtr.Zero : view.__Instance;
                fixed (uint* __uid = &uid)
                fixed (int* __perr = &perr)
                {
                    var __ret = global::Fentato.Interface.BShelf.__Internal.ReplicantAt((__Instance), index, __arg1, __uid, __perr);
                    return global::Fentato.App.BMessage.__GetOrCreateInstance(__ret, false);
                }
            }

            /// <summary>
            /// Static: a null archive crosses as zero, and the returned pointer is looked up or
            /// wrapped as a BArchivable with true and false as its flags.
            /// </summary>
            public static global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage archive)
            {
                var __ret = global::Fentato.Interface.BShelf.__Internal.Instantiate(archive is null ? global::System.IntPtr.Zero : archive.__Instance);
                return global::Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, true, false);
            }

            /// <summary>
            /// Static so the delegate stays reachable while its function pointer sits in Thunks and
            /// in the patched tables.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

            /// <summary>
            /// Reached through slot 1 when native code destroys the object. It disposes the mapped
            /// wrapper with both flags true, which removes the mapping, restores the table and runs
            /// the slot-0 native destructor.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var __target = (BShelf) __GetInstance(__instance);
                __target.Dispose(true, true);
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

            /// <summary>
            /// Every hook below follows this pattern: find the wrapper for __instance (throwing if
            /// none is mapped), wrap each pointer argument, call the virtual method so any subclass
            /// override runs, and return its result in native form.
            /// </summary>
            private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive, bool deep)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __slot = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = __target.Archive(__slot, deep);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

            /// <summary>
            /// The code and data pointer pass through unchanged to the virtual Perform.
            /// </summary>
            private static int _PerformDelegateHook(global::System.IntPtr __instance, uint code, System.IntPtr data)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __ret = __target.Perform(code, data);
                return __ret;
            }

            private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

            /// <summary>
            /// Dispatches to the AllUnarchived member inherited by BShelf, so an override in a
            /// subclass runs.
            /// </summary>
            private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, System.IntPtr archive)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __slot = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = __target.AllUnarchived(__slot);
                return __ret;
            }

            private static global::Fentato.Support.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

            /// <summary>
            /// Dispatches to the inherited AllArchived member, mirroring the hook above.
            /// </summary>
            private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, System.IntPtr archive)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __slot = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = __target.AllArchived(__slot);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;

            /// <summary>
            /// Lets native message delivery reach MessageReceived, and through it any subclass
            /// override.
            /// </summary>
            private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, System.IntPtr message)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __slot = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                __target.MessageReceived(__slot);
            }

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;

            /// <summary>
            /// The handler pointer is looked up or wrapped as a BHandler before the inherited
            /// SetNextHandler runs.
            /// </summary>
            private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __slot = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                __target.SetNextHandler(__slot);
            }

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;

            /// <summary>
            /// AddFilter, RemoveFilter and SetFilterList wrap the filter or list pointer and call
            /// the inherited members; RemoveFilter's bool goes back as the result.
            /// </summary>
            private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __slot = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                __target.AddFilter(__slot);
            }

            private static global::Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;

            private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __slot = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                var __ret = __target.RemoveFilter(__slot);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;

            private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __slot = global::Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
                __target.SetFilterList(__slot);
            }

            private static global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;

            /// <summary>
            /// property arrives as a UTF-8 string converted by the marshaller. The returned handler
            /// goes back as its native pointer, or zero when the override returns null.
            /// </summary>
            private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, System.IntPtr message, int index, System.IntPtr specifier, int form, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string property)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __slot = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __slot1 = global::Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
                var __ret = __target.ResolveSpecifier(__slot, index, __slot1, form, property);
                return __ret is null ? global::System.IntPtr.Zero : __ret.__Instance;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;

            /// <summary>
            /// The managed result int goes back to native code unchanged.
            /// </summary>
            private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, System.IntPtr data)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __slot = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
                var __ret = __target.GetSupportedSuites(__slot);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;

            /// <summary>
            /// what passes through unchanged; only the notice pointer is wrapped.
            /// </summary>
            private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, System.IntPtr notice)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __slot = global::Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
                __target.SendNotices(what, __slot);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _SetDirtyDelegateInstance;

            /// <summary>
            /// A subclass that overrides SetDirty runs here. One that does not lands in SetDirty
            /// above, which calls the native slot-18 entry from the captured table, so control does
            /// not loop back into this hook.
            /// </summary>
            private static void _SetDirtyDelegateHook(global::System.IntPtr __instance, bool state)
            {
                var __target = (BShelf) __GetInstance(__instance);
                __target.SetDirty(state);
            }

            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr _CanAcceptReplicantMessageDelegateInstance;

            /// <summary>
            /// Native code asking whether to accept an archive reaches the managed
            /// CanAcceptReplicantMessage, and through it any override.
            /// </summary>
            private static bool _CanAcceptReplicantMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __slot = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = __target.CanAcceptReplicantMessage(__slot);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr___IntPtr___IntPtr _CanAcceptReplicantViewDelegateInstance;

            /// <summary>
            /// The rect is looked up with a two-argument call, unlike the view and the message,
            /// which pass two flags.
            /// </summary>
            private static bool _CanAcceptReplicantViewDelegateHook(global::System.IntPtr __instance, System.IntPtr _0, global::System.IntPtr _1, global::System.IntPtr _2)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var ____slot0 = global::Fentato.Interface.BRect.__GetOrCreateInstance(_0, false);
                var ____slot1 = global::Fentato.Interface.BView.__GetOrCreateInstance(_1, false, true);
                var ____slot2 = global::Fentato.App.BMessage.__GetOrCreateInstance(_2, false, true);
                var __ret = __target.CanAcceptReplicantView(____slot0, ____slot1, ____slot2);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr___IntPtr _AdjustReplicantByDelegateInstance;

            private static unsafe void _AdjustReplicantByDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr _0, global::System.IntPtr _1)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var ____slot0 = global::Fentato.Interface.BRect.__GetOrCreateInstance(_0, false);
                var ____slot1 = global::Fentato.App.BMessage.__GetOrCreateInstance(_1, false, true);
                var __ret = __target.AdjustReplicantBy(____slot0, ____slot1);
                if (ReferenceEquals(__ret, null))
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(global::Fentato.Interface.BPoint.__Internal*) @return = *(global::Fentato.Interface.BPoint.__Internal*) __ret.__Instance;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_int___IntPtr___IntPtr _ReplicantDeletedDelegateInstance;

            /// <summary>
            /// Wraps the archive and the view, then lets a subclass react to the deletion at index.
            /// </summary>
            private static void _ReplicantDeletedDelegateHook(global::System.IntPtr __instance, int index, global::System.IntPtr archive, global::System.IntPtr replicant)
            {
                var __target = (BShelf) __GetInstance(__instance);
                var __slot0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __slot1 = global::Fentato.Interface.BView.__GetOrCreateInstance(replicant, false, true);
                __target.ReplicantDeleted(index, __slot0, __slot1);
            }

            /// <summary>
            /// Fills an empty record from the object's current first word, so before SetupVTables
            /// assigns the shared record this reflects whatever table the object holds.
            /// </summary>
            internal override global::CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new global::System.IntPtr[] { *(global::System.IntPtr*)(__Instance + 0) };
                    return __vtables;
                }
                set
                {
                    __vtables = value;
                }
            }

            /// <summary>
            /// Acts only while IsTransient holds for the current record; the record returned by
            /// VTableLoader then replaces it, and the object's table is swapped according to
            /// destructorOnly.
            /// </summary>
            internal override void SetupVTables(bool destructorOnly = false)
            {
                if (__VTables.IsTransient)
                    __VTables = BShelf.VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
        }
    }
}
