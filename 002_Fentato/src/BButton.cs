/*
 * Wraps the native BButton class from the "be" library so managed code can create buttons and
 * managed subclasses can override its virtual methods. Each BButton object holds the address of a
 * 392-byte native object, either allocated here or adopted from native code, and a static map in
 * BArchivable links that address back to the wrapper. Plain methods call exported native functions
 * directly. VTableLoader replaces the object's virtual table pointer with a patched copy whose
 * slots lead to static hook methods. When native code calls a patched slot, the hook finds the
 * wrapper by address, wraps pointer arguments and calls the managed virtual method, so
 * constructors record the mapping before any hook can run and Dispose removes it first.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Interface
    {
        // <summary>
        // <para>This control can be used for a "command" button or for a</para>
        // <para>"default" button. The styling of the button indicates which</para>
        // <para>behavior is used. What does this mean?</para>
        // <para>- Normal behavior: the button has a gray border around it</para>
        // <para>  to differentiate it from its parent view. Can be bordered</para>
        // <para>  or "flat" ( = no border).</para>
        // <para>- Default behavior: the button has a black border and blue</para>
        // <para>  fill color. Can be bordered or "flat" ( = no border).</para>
        // <para>To set the apperance of a button as "default", call MakeDefault.</para>
        // <para>This does not prevent to handle every button just like any other</para>
        // <para>button. In fact, handling the button is the same, whether it is</para>
        // <para>a default button or not.</para>
        // <para>It's like BCheckBox. You can set the message to what you want</para>
        // <para>and when the button is pressed, it will send a message with</para>
        // <para>what equal to that if you're using BInvoker's Invoke(). Typically</para>
        // <para>you should either check the what member of the message passed</para>
        // <para>to MessageReceived or set a custom BMessenger for the button</para>
        // <para>with SetTarget().</para>
        // </summary>
        /// <remarks>
        /// <para>This control can be used for a "command" button or for a</para>
        /// <para>"default" button. The styling of the button indicates which</para>
        /// <para>behavior is used. What does this mean?</para>
        /// <para>- Normal behavior: the button has a gray border around it</para>
        /// <para>  to differentiate it from its parent view. Can be bordered</para>
        /// <para>  or "flat" ( = no border).</para>
        /// <para>- Default behavior: the button has a black border and blue</para>
        /// <para>  fill color. Can be bordered or "flat" ( = no border).</para>
        /// <para>To set the apperance of a button as "default", call MakeDefault.</para>
        /// <para>This does not prevent to handle every button just like any other</para>
        /// <para>button. In fact, handling the button is the same, whether it is</para>
        /// <para>a default button or not.</para>
        /// <para>It's like BCheckBox. You can set the message to what you want</para>
        /// <para>and when the button is pressed, it will send a message with</para>
        /// <para>what equal to that if you're using BInvoker's Invoke(). Typically</para>
        /// <para>you should either check the what member of the message passed</para>
        /// <para>to MessageReceived or set a custom BMessenger for the button</para>
        /// <para>with SetTarget().</para>
        /// </remarks>
        public unsafe partial class BButton : Fentato.Interface.BControl, IDisposable
        {
            /// <summary>
            /// Mirrors the native object's memory field by field, so that sizeof gives the 392
            /// bytes each button allocates and every field sits at its native offset; the P/Invoke
            /// declarations live here too. Adding, removing, reordering or resizing a field shifts
            /// every later offset, and native code would then read and write the wrong bytes.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 392)]
            public struct __Internal
            {
                /// <summary>
                /// In-place constructor for the frame overload. The C2 entry point constructs into
                /// memory the caller has already allocated at __instance and does not allocate
                /// itself. The CppSharp marshaller converts both strings to UTF-8 for the duration
                /// of the call.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BButtonC2E5BRectPKcS2_P8BMessagejj")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string label, global::System.IntPtr message, uint resizingMode, uint flags);
                
                /// <summary>
                /// In-place constructor without a frame, used by the name/label/message/flags
                /// overload; no resizing mode is passed on this path.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BButtonC2EPKcS1_P8BMessagej")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string label, global::System.IntPtr message, uint flags);
                
                /// <summary>
                /// In-place constructor that takes only a label and a message. The public wrapper
                /// passes a zero pointer when the message is null.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BButtonC2EPKcP8BMessage")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string label, global::System.IntPtr message);
                
                /// <summary>
                /// In-place constructor that rebuilds a button from an archive message. The public
                /// wrapper passes a zero pointer for a null archive instead of rejecting it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BButtonC2EP8BMessage")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);

                /// <summary>
                /// Static native factory that builds a new button from an archive and returns its
                /// address. The public Instantiate wraps that address, and a zero result becomes
                /// null.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BButton11InstantiateEP8BMessage")]
                internal static extern global::System.IntPtr Instantiate(global::System.IntPtr data);

                /// <summary>
                /// The native bool is one byte wide, hence the I1 return marshalling; the function
                /// is called by its exported name, not through the virtual table.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BButton9IsDefaultEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsDefault(global::System.IntPtr __instance);

                /// <summary>
                /// Same one-byte bool return as IsDefault; a direct call with no table lookup.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BButton6IsFlatEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsFlat(global::System.IntPtr __instance);

                /// <summary>
                /// Native setter behind SetFlat. It returns nothing, so its effect can only be read
                /// back through IsFlat.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BButton7SetFlatEb")]
                internal static extern void SetFlat(global::System.IntPtr __instance, bool flat);

                /// <summary>
                /// The result comes back as the uint-backed BBehavior declared below, so that
                /// enum's underlying type has to stay uint to match the native width.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BButton8BehaviorEv")]
                internal static extern global::Fentato.Interface.BButton.BBehavior Behavior(global::System.IntPtr __instance);

                /// <summary>
                /// Passes the behavior as its raw uint value with no check on the managed side.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BButton11SetBehaviorENS_9BBehaviorE")]
                internal static extern void SetBehavior(global::System.IntPtr __instance, global::Fentato.Interface.BButton.BBehavior behavior);

                /// <summary>
                /// Returns the raw address of the pop-up message. The public PopUpMessage decides
                /// how to wrap it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK7BButton12PopUpMessageEv")]
                internal static extern global::System.IntPtr PopUpMessage(global::System.IntPtr __instance);

                /// <summary>
                /// Receives only a native address; the public wrapper turns a null message into
                /// zero.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN7BButton15SetPopUpMessageEP8BMessage")]
                internal static extern void SetPopUpMessage(global::System.IntPtr __instance, global::System.IntPtr message);

                /// <summary>
                /// Reserves 12 bytes of native space as a single value. FixedElementField names the
                /// first uint, and the StructLayout size reserves the rest.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 12)]
                [System.Runtime.CompilerServices.UnsafeValueType]
                public struct db
                {
                    public uint FixedElementField;
                }
                
                /// <summary>
                /// Same scheme as db, reserving 24 bytes.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 24)]
                [System.Runtime.CompilerServices.UnsafeValueType]
                public struct dc
                {
                    public uint FixedElementField;
                }
                
                /// <summary>
                /// Reserves 4 bytes; here FixedElementField alone fills the block.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 4)]
                [System.Runtime.CompilerServices.UnsafeValueType]
                public struct dd
                {
                    public uint FixedElementField;
                }
                
                /// <summary>
                /// Reserves 8 bytes, of which FixedElementField covers the first 4.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 8)]
                [System.Runtime.CompilerServices.UnsafeValueType]
                public struct de
                {
                    public uint FixedElementField;
                }
                
                /// <summary>
                /// The virtual table pointer at offset 0. SetupVTables, the __VTables getter and
                /// Dispose all read or write the table through instance + 0, so this field must
                /// stay first.
                /// </summary>
                internal global::System.IntPtr vptr_BArchivable;
                
                internal int fArchivingToken;
                
                internal uint _reserved;
                
                /// <summary>
                /// Handler fields follow the archivable part in native order; managed code never
                /// reads them by name, but their sizes fix the offsets of everything below.
                /// </summary>
                internal int fToken;
                
                internal global::System.IntPtr fName;
                
                internal global::System.IntPtr fLooper;
                
                internal global::System.IntPtr fNextHandler;
                
                internal global::System.IntPtr fFilters;
                
                internal global::System.IntPtr fObserverList;
                
                /// <summary>
                /// Keeps 12 reserved bytes in place between the handler part and the view part of
                /// the layout.
                /// </summary>
                internal global::Fentato.Interface.BButton.__Internal.db _reserved1;
                
                internal int _unused_int1;
                
                internal uint fFlags;
                
                /// <summary>
                /// Embeds BPoint's layout by value, so the size of BPoint.__Internal feeds into
                /// every later offset.
                /// </summary>
                internal global::Fentato.Interface.BPoint.__Internal fParentOffset;
                
                internal global::System.IntPtr fOwner;
                
                internal global::System.IntPtr fParent;
                
                internal global::System.IntPtr fNextSibling;
                
                internal global::System.IntPtr fPreviousSibling;
                
                internal global::System.IntPtr fFirstChild;
                
                /// <summary>
                /// A 16-bit field. The single-byte fields that follow stand for native bools and
                /// are stored as byte so each takes exactly one byte.
                /// </summary>
                internal short fShowLevel;
                
                internal byte fTopLevelView;
                
                internal byte fNoISInteraction;
                
                internal global::System.IntPtr fCurrentPicture;
                
                internal global::System.IntPtr fCommArray;
                
                internal global::System.IntPtr fVerScroller;
                
                internal global::System.IntPtr fHorScroller;
                
                /// <summary>
                /// More one-byte bools. The two unused ones still hold their place so that fState
                /// lands at its native offset.
                /// </summary>
                internal byte fIsPrinting;
                
                internal byte fAttached;
                
                internal byte _unused_bool1;
                
                internal byte _unused_bool2;
                
                internal global::System.IntPtr fState;
                
                /// <summary>
                /// BRect's layout is embedded by value here, so its size moves every field after
                /// it.
                /// </summary>
                internal global::Fentato.Interface.BRect.__Internal fBounds;
                
                internal global::System.IntPtr fShelf;
                
                internal uint fEventMask;
                
                internal uint fEventOptions;
                
                internal uint fMouseEventOptions;
                
                internal global::System.IntPtr fLayoutData;
                
                internal global::System.IntPtr fToolTip;
                
                /// <summary>
                /// Uses dc to reserve 24 bytes before the invoker part begins.
                /// </summary>
                internal global::Fentato.Interface.BButton.__Internal.dc _reserved2;
                
                /// <summary>
                /// A second virtual table pointer, at the start of the invoker part. VTableLoader
                /// only writes at offset 0, so this table is never patched.
                /// </summary>
                internal global::System.IntPtr vptr_BInvoker;
                
                internal global::System.IntPtr fMessage;
                
                /// <summary>
                /// BMessenger's layout is embedded by value; its size decides where fReplyTo
                /// starts.
                /// </summary>
                internal global::Fentato.App.BMessenger.__Internal fMessenger;
                
                internal global::System.IntPtr fReplyTo;
                
                /// <summary>
                /// Eight-byte timeout value; as a long it also affects alignment of the fields
                /// after it.
                /// </summary>
                internal long fTimeout;
                
                internal uint fNotifyKind;
                
                /// <summary>
                /// Four reserved bytes, reserved through dd.
                /// </summary>
                internal global::Fentato.Interface.BButton.__Internal.dd _reserved3;
                
                internal global::System.IntPtr fLabel;
                
                /// <summary>
                /// The control value that the native side of SetValue changes.
                /// </summary>
                internal int fValue;
                
                /// <summary>
                /// Four one-byte bools packed together, followed by the icon pointer.
                /// </summary>
                internal byte fEnabled;
                
                internal byte fFocusChanging;
                
                internal byte fTracking;
                
                internal byte fWantsNav;
                
                internal global::System.IntPtr fIcon;
                
                /// <summary>
                /// Eight reserved bytes through de, before the cached preferred size.
                /// </summary>
                internal global::Fentato.Interface.BButton.__Internal.de _reserved4;
                
                /// <summary>
                /// BSize's layout is embedded by value.
                /// </summary>
                internal global::Fentato.Interface.BSize.__Internal fPreferredSize;
                
                internal uint fFlags1;
                
                /// <summary>
                /// Stored as the enum itself, so BBehavior's uint size sets this field's width.
                /// </summary>
                internal global::Fentato.Interface.BButton.BBehavior fBehavior;
                
                /// <summary>
                /// The last field: the pop-up message address that the native PopUpMessage reads
                /// and SetPopUpMessage writes.
                /// </summary>
                internal global::System.IntPtr fPopUpMessage;
            }

            /// <summary>
            /// The numbers cross the native boundary unchanged, so 0, 1 and 2 must keep matching
            /// the native enum and must not be renumbered.
            /// </summary>
            public enum BBehavior : uint
            {
                /// <summary>
                /// Value 0, which is also what default(BBehavior) gives in C#.
                /// </summary>
                ButtonBehavior = 0,

                ToggleBehavior = 1,

                PopUpBehavior = 2
            }

            /// <summary>
            /// Wraps an existing native address in a new BButton without looking in the map, so two
            /// calls for the same address give two distinct wrappers; zero gives null. This path
            /// goes through the protected pointer constructor, which sets neither
            /// __ownsNativeInstance nor a map entry itself.
            /// </summary>
            internal static new BButton __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                // With skipVTables false, the pointer constructor installs the destructor-only
                // table when __VTables is transient.
                return new BButton((BButton.__Internal*) native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Keeps object identity where possible. If the address is already mapped, the existing
            /// wrapper is returned; otherwise a new one is made and, only when saveInstance is
            /// true, recorded. Example: PopUpMessage passes true, so asking twice for the same
            /// native message returns the same BMessage object. With false, each call creates a
            /// throwaway wrapper.
            /// </summary>
            internal static new BButton __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;

                // The explicit cast throws InvalidCastException if the address is mapped to an
                // object of another type.
                if (Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out Fentato.Support.BArchivable managed))
                    return (BButton) managed;

                var __result0 = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, __result0);
                return __result0;
            }

            /// <summary>
            /// Every hook uses this to reach the managed object behind a native callback. Unlike
            /// __GetOrCreateInstance, it never creates a wrapper and throws when the address has no
            /// mapping, for example after Dispose has removed it.
            /// </summary>
            internal static BButton __GetInstance(global::System.IntPtr native)
            {
                if (!Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out Fentato.Support.BArchivable managed))
                    throw new global::System.Exception("No managed instance was found");

                var result = (BButton) managed;
                // For owned objects, it calls SetupVTables on each lookup; that only acts when
                // __VTables is still transient, so later callbacks cost one check.
                if (result.__ownsNativeInstance)
                    result.SetupVTables();
                return result;
            }

            /// <summary>
            /// Builds an owning wrapper around a copy of a layout value passed by value, through
            /// the private constructor below.
            /// </summary>
            internal static new BButton __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new BButton(native, skipVTables);
            }

            /// <summary>
            /// Allocates 392 bytes of unmanaged memory and copies the struct into it bitwise. The
            /// copy is shallow, so pointer fields still hold the source's addresses. The caller
            /// takes ownership of the block, and Dispose frees it once the wrapper is marked as
            /// owner.
            /// </summary>
            private static Fentato.Interface.BButton.__Internal* __CopyValue(BButton.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(BButton.__Internal));
                *(BButton.__Internal*) ret = native;
                return (Fentato.Interface.BButton.__Internal*) ret.ToPointer();
            }

            /// <summary>
            /// Marks the copy as owned and records its address only after the pointer constructor
            /// has run, so Dispose frees the block and hooks can find this wrapper.
            /// </summary>
            private BButton(BButton.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// The base step of every other constructor. Public constructors pass a null pointer,
            /// so this only runs the base setup and returns; they then allocate and construct the
            /// native object themselves. With a real address and skipVTables false, it asks for the
            /// destructor-only table, so the native destructor reaches _dtorDelegateHook while all
            /// other virtual calls stay native.
            /// </summary>
            protected BButton(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
                if (native == null)
                    return;
                if (!skipVTables)
                    SetupVTables(true);
            }
            
            // <param name="frame">Determines the size and location of the button.</param>
            // <param name="name">The view name.</param>
            // <param name="label">The string that's displayed as the label of the button.</param>
            // <param name="message">The BMessage that is sent when the button is pressed.</param>
            // <param name="resizingMode">Resizing modes for the new button.</param>
            // <param name="flags">Flags for the new button.</param>
            public BButton(Fentato.Interface.BRect frame, string name, string label, Fentato.App.BMessage message, uint resizingMode, uint flags = 2717908992) : this((void*) IntPtr.Zero, false)
            {
                // Frame goes to the native constructor by value, so null cannot be expressed and
                // is rejected.
                if (ReferenceEquals(frame, null))
                    throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
                // Both addresses are read before anything is allocated, so the frame check above
                // is the only exception path and leaves no unmanaged memory behind. A null message
                // becomes a zero pointer.
                var __arg0 = frame.__Instance;
                var __arg2 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
                // Allocates the full 392-byte layout, which the native constructor fills in place.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BButton.__Internal));
                // Set before construction so that Dispose and the finalizer free this block.
                __ownsNativeInstance = true;
                // Recorded before the native constructor runs, so the address already resolves to
                // this wrapper if a hook is entered for it.
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                // resizingMode and flags go to the native side unchanged. The strings are
                // converted to UTF-8 only for this call.
                __Internal.ctor(__Instance, __arg0, name, label, __arg2, resizingMode, flags);
                // destructorOnly is true only when the runtime type is exactly BButton. A plain
                // button then keeps native behavior for everything except the destructor, while a
                // subclass gets the full patched table, so native calls reach its overrides.
                // Example: a subclass overriding Draw gets slot 22 pointed at the Draw hook.
                SetupVTables(GetType().FullName == "Fentato.Interface.BButton");
            }
            
            // <summary>
            // <para>Constructor used when the button is inside a resizable view.</para>
            // </summary>
            // <param name="name">The view name.</param>
            // <param name="label">The string that's displayed as the label of the button.</param>
            // <param name="message">The BMessage that is sent when the button is pressed.</param>
            // <param name="flags">Flags for the new button.</param>
            // <remarks>
            // <para>Constructor used when the button is inside a resizable view.</para>
            // </remarks>
            public BButton(string name, string label, Fentato.App.BMessage message, uint flags = 2717908992) : this((void*) IntPtr.Zero, false)
            {
                // Same order as the frame constructor: allocate, mark owned, record the address,
                // construct in place, then patch the table. Here the message address is read after
                // the allocation.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BButton.__Internal));
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg2 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
                // No frame or resizing mode is passed on this path; the flags default is sent
                // unchanged when the caller omits it.
                __Internal.ctor(__Instance, name, label, __arg2, flags);
                // The same exact-type test picks between the destructor-only table and the full
                // table.
                SetupVTables(GetType().FullName == "Fentato.Interface.BButton");
            }
            
            // <summary>
            // <para>Constructor used when the button is inside a resizable view.</para>
            // </summary>
            // <param name="label">The string that's displayed as the label of the button.</param>
            // <param name="message">The BMessage that is sent when the button is pressed.</param>
            // <remarks>
            // <para>Constructor used when the button is inside a resizable view.</para>
            // </remarks>
            public BButton(string label, Fentato.App.BMessage message = null) : this((void*) IntPtr.Zero, false)
            {
                // The third variant has the same sequence; only label and message reach the native
                // side.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BButton.__Internal));
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                // The message defaults to null, which is sent as a zero pointer.
                var __arg1 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
                __Internal.ctor(__Instance, label, __arg1);
                SetupVTables(GetType().FullName == "Fentato.Interface.BButton");
            }

            /// <summary>
            /// Rebuilds a button from an archive message; the layout is allocated and owned exactly
            /// as in the other constructors.
            /// </summary>
            public BButton(Fentato.App.BMessage data) : this((void*) IntPtr.Zero, false)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BButton.__Internal));
                __ownsNativeInstance = true;
                Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                // A null archive is passed on as a zero pointer rather than rejected.
                var __arg0 = ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance;
                __Internal.ctor(__Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Interface.BButton");
            }
            
            // <param name="frame">Determines the size and location of the button.</param>
            // <param name="name">The view name.</param>
            // <param name="label">The string that's displayed as the label of the button.</param>
            // <param name="message">The BMessage that is sent when the button is pressed.</param>
            // <remarks>
            // <para>Constructor used when the button is inside a non-resizable view.</para>
            // </remarks>
            public BButton(Fentato.Interface.BRect frame, string name, string label, Fentato.App.BMessage message) : this(frame, name, label, message, 4626U, 2717908992) {}
            
            /// <summary>
            /// Finalizer path: disposing is false, and the native destructor runs only if this
            /// wrapper owns the memory, so an adopted object is never destroyed from here.
            /// </summary>
            ~BButton()
            {
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }

            /// <summary>
            /// Tears down in a fixed order: drop the map entry, put back the native table, run the
            /// native destructor if asked, free owned memory, then clear the pointer. The early
            /// return on a zero pointer makes any second call do nothing, for example a call made
            /// from the destructor hook after a direct Dispose.
            /// </summary>
            protected internal override void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                // The entry is removed first, so a hook entered for this address from now on fails
                // in __GetInstance instead of reaching a half-destroyed wrapper. The next line
                // writes Tables[0] from __VTables, the captured native table, back to offset 0, so
                // the destructor called below runs with native entries and does not re-enter
                // _dtorDelegateHook.
                Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out _);
                *(void**) (__Instance + 0) = (void*) __VTables.Tables[0];
                // Looks up slot 0 of table 0 through __VTables and calls it with the instance
                // address; with the native table restored, this is the native destructor.
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
                // Only memory this wrapper allocated is freed. A wrapper around an adopted address
                // leaves that memory to its owner.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Zeroing the pointer is what makes later calls return at the top.
                __Instance = IntPtr.Zero;
            }
            
            public override int Archive(Fentato.App.BMessage data, bool deep = true)
            {
                // Overrides like this one only forward to BControl, but they are the virtual
                // targets the hooks call. A subclass that overrides Archive is reached when native
                // code archives the button through patched slot 2.
                return base.Archive(data, deep);
            }
            
            // <param name="updateRect">The area that needs to be updated.</param>
            // <remarks>
            // <para>The function that draws the button. There's no need to call this</para>
            // <para>function yourself.</para>
            // </remarks>
            public override void Draw(Fentato.Interface.BRect updateRect)
            {
                // Native drawing reaches this through the Draw hook in slot 22 only when the full
                // table is installed, that is, for subclasses. A plain BButton keeps the native
                // Draw entry and never passes through here.
                base.Draw(updateRect);
            }
            
            // <param name="where">The point where the click occurred.</param>
            // <remarks>
            // <para>If the mouse click was inside the button, button will be</para>
            // <para>"clicked", drawn selected.</para>
            // </remarks>
            public override void MouseDown(Fentato.Interface.BPoint where)
            {
                // Reached from native code through slot 23 when the full table is installed.
                base.MouseDown(where);
            }
            
            public override void AttachedToWindow()
            {
                // Slot 18 of the full table leads here, followed by the AllAttached hook in slot
                // 19.
                base.AttachedToWindow();
            }
            
            // <param name="bytes">Not used at the moment. Pointer to an array of</para>
            // <para>bytes defining the key pressed.</param>
            // <param name="numBytes">Not used.</param>
            // <remarks>
            // <para>If the space or the enter/return is pressed, button will be receive</para>
            // <para>keyboard focus will be "clicked", drawn selected.</para>
            // </remarks>
            public override void KeyDown(string bytes, int numBytes)
            {
                // Reached through slot 27. The hook has already converted bytes from UTF-8, and
                // numBytes arrives unchanged.
                base.KeyDown(bytes, numBytes);
            }
            
            // <param name="flag">Whether to "hightlight" the button.</param>
            // <remarks>
            // <para>If true, the button will be look like the default button in</para>
            // <para>a lot of dialogs. This does not change the way the button is</para>
            // <para>handling anything at all. It only changes the look of the button.</para>
            // </remarks>
            public virtual void MakeDefault(bool flag)
            {
                // Calls slot 72 of table 0 through __VTables, whose Tables[0] is the captured
                // native table, so this runs the native MakeDefault. In the full patched table the
                // same slot 72 holds the MakeDefault hook, which is how a native call reaches a
                // subclass override, and that override's base call comes back here.
                __VTables.GetMethodDelegate<global::Fentato.Interface.Delegates.Action___IntPtr_bool>(0, 72, 0)(__Instance, flag);
            }
            
            // <param name="string">The new label of the button.</param>
            // <remarks>
            // <para>This differs from BControl::SetLabel, because button can</para>
            // <para>be in "default" state, so the layout needs to be changed, because</para>
            // <para>the button will be bigger.</para>
            // </remarks>
            public override void SetLabel(string @string)
            {
                // Reached through slot 64 in the full table.
                base.SetLabel(@string);
            }
            
            // <remarks>
            // <para>Returns whether the button is drawn as "default" button or not.</para>
            // </remarks>
            public bool IsDefault()
            {
                // A direct call by exported name with no table lookup, so no managed override can
                // change what managed callers get.
                var __ret = Fentato.Interface.BButton.__Internal.IsDefault(__Instance);
                return __ret;
            }
            
            // <remarks>
            // <para>Flat buttons don't have borders. This is the opposite of IsBordered.</para>
            // </remarks>
            public bool IsFlat()
            {
                // Also a direct native call; whether the button counts as flat is decided entirely
                // on the native side.
                var __ret = Fentato.Interface.BButton.__Internal.IsFlat(__Instance);
                return __ret;
            }
            
            // <param name="flat">Whether or not the button should be flat.</param>
            // <remarks>
            // <para>If the button is flat, it contains no borders. This is the opposite</para>
            // <para>of calling SetBordered function.</para>
            // </remarks>
            public void SetFlat(bool flat)
            {
                // Forwards the flag directly to the exported native setter.
                Fentato.Interface.BButton.__Internal.SetFlat(__Instance, flat);
            }
            
            // <remarks>
            // <para>Returns the current behavior of the button.</para>
            // <para>See the constructor above.</para>
            // </remarks>
            public Fentato.Interface.BButton.BBehavior Behavior()
            {
                // An unlisted value from the native side comes back as an unnamed BBehavior value,
                // because C# enums do not restrict their values.
                var __ret = Fentato.Interface.BButton.__Internal.Behavior(__Instance);
                return __ret;
            }
            
            // <param name="behavior">The button's new behavior.</param>
            // <remarks>
            // <para>Changes the current behavior of the button.</para>
            // <para>See the constructor above.</para>
            // </remarks>
            public void SetBehavior(Fentato.Interface.BButton.BBehavior behavior)
            {
                // C# allows any uint to be cast to BBehavior, and such a value is passed to the
                // native side unchecked here.
                Fentato.Interface.BButton.__Internal.SetBehavior(__Instance, behavior);
            }
            
            // <remarks>
            // <para>If the button is in the "popup" behavior, it may have a specific</para>
            // <para>message that should be sent to other targets. This function returns</para>
            // <para>that message.</para>
            // </remarks>
            public Fentato.App.BMessage PopUpMessage()
            {
                // Returns the raw native address of the pop-up message.
                var __ret = Fentato.Interface.BButton.__Internal.PopUpMessage(__Instance);
                // saveInstance is true, so repeated calls return one shared wrapper for the same
                // native message, and that wrapper stays in the map.
                var __result0 = Fentato.App.BMessage.__GetOrCreateInstance(__ret, saveInstance: true);
                // Returns the wrapper found or made by __GetOrCreateInstance for the address
                // above.
                return __result0;
            }
            
            // <param name="message">The message that should be sent to other targets.</param>
            // <remarks>
            // <para>If the button is in the "popup" behavior, it may have a specific</para>
            // <para>message that should be sent to other targets. This function sets</para>
            // <para>that message.</para>
            // </remarks>
            public void SetPopUpMessage(Fentato.App.BMessage message)
            {
                // Only the native address is passed on, with null becoming zero; this method does
                // not keep the managed wrapper.
                var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
                Fentato.Interface.BButton.__Internal.SetPopUpMessage(__Instance, __arg0);
            }
            
            // <param name="message">Pointer to the message that the button received.</param>
            // <remarks>
            // <para>This method is called whenever the button receives a message. To do</para>
            // <para>anything when the button receives a message, override this method.</para>
            // </remarks>
            public override void MessageReceived(Fentato.App.BMessage message)
            {
                // Native message dispatch reaches this through slot 7 when the full table is
                // installed.
                base.MessageReceived(message);
            }
            
            // <param name="active">Whether or not the button's window is active.</param>
            // <remarks>
            // <para>This method is called whenever the button's window switches</para>
            // <para>between being active and inactive. To do something when this</para>
            // <para>happens, override this method.</para>
            // </remarks>
            public override void WindowActivated(bool active)
            {
                // Reached through slot 26.
                base.WindowActivated(active);
            }
            
            // <param name="where">The current location of the mouse.</param>
            // <param name="code">Transit code: B_INSIDE_VIEW, B_ENTERED_VIEW,</para>
            // <para>B_OUTSIDE_VIEW or B_EXITED_VIEW.</param>
            // <param name="dragMessage">A pointer to the drag-and-drop message.</para>
            // <para>If not NULL and the current data source can interpret it,</para>
            // <para>BView will initiate a drag-and-drop session. Otherwise, you'll</para>
            // <para>just receive the mouse event (for example, this happens while</para>
            // <para>another view is handling a drag-and-drop operation).</param>
            // <remarks>
            // <para>The button displays the MouseDown - MouseUp events only if all</para>
            // <para>of them are registered in the same button, even if the mouse is</para>
            // <para>moved outside the button when the mouse is down. All the messages</para>
            // <para>indicates the REAL state of the mouse: mouse is clicked on or off</para>
            // <para>the button.</para>
            // </remarks>
            public override void MouseMoved(Fentato.Interface.BPoint where, uint code, Fentato.App.BMessage dragMessage)
            {
                // Reached through slot 25; the hook wraps where and dragMessage before calling
                // this.
                base.MouseMoved(where, code, dragMessage);
            }
            
            // <param name="where">The point where the mouse was released.</param>
            public override void MouseUp(Fentato.Interface.BPoint where)
            {
                // Reached through slot 24.
                base.MouseUp(where);
            }
            
            public override void DetachedFromWindow()
            {
                // Slot 20 leads here, and slot 21 leads to AllDetached.
                base.DetachedFromWindow();
            }
            
            // <param name="value">The button's new value.</param>
            // <remarks>
            // <para>Sets the value of the BControl to the state of a BButton.</para>
            // </remarks>
            public override void SetValue(int value)
            {
                // Reached through slot 65 in the full table.
                base.SetValue(value);
            }
            
            // <param name="width">A pointer to a float variable for receiving</para>
            // <para>the preferred width.</param>
            // <param name="height">A pointer to a float variable for receiving</para>
            // <para>the preferred height.</param>
            // <remarks>
            // <para>Inherited from BView and overridden by derived BControls</para>
            // <para>(BButton, BColorControl and BCheckBox) to allows containers</para>
            // <para>to have the correct, beforehand size.</para>
            // </remarks>
            public override void GetPreferredSize(ref float _width, ref float _height)
            {
                // The hook for slot 46 turns the native float pointers into refs, so values a
                // subclass writes to _width and _height land directly in the native caller's
                // variables.
                base.GetPreferredSize(ref _width, ref _height);
            }
            
            // <remarks>
            // <para>Resizes the BButton to the preferred height and width</para>
            // <para>derived from ReservedPreferredSize().</para>
            // </remarks>
            public override void ResizeToPreferred()
            {
                // Reached through slot 47.
                base.ResizeToPreferred();
            }
            
            public override int Invoke(Fentato.App.BMessage message = null)
            {
                // Two slots of the full table, 67 and 84, both lead to the Invoke hook and so to
                // this method. A null message is passed on unchanged.
                return base.Invoke(message);
            }
            
            // <param name="newPosition">The button's new position.</param>
            // <remarks>
            // <para>This method is called after the button has been moved. To do</para>
            // <para>something in such a situation, override this method.</para>
            // </remarks>
            public override void FrameMoved(Fentato.Interface.BPoint newPosition)
            {
                // Reached through slot 30 after a move.
                base.FrameMoved(newPosition);
            }
            
            // <param name="newWidth">The new width of the view.</param>
            // <param name="newHeight">The new height of the view.</param>
            // <remarks>
            // <para>This method is inherited from BView. It's called after the</para>
            // <para>button has been resized. To do something when this happens,</para>
            // <para>override this method.</para>
            // </remarks>
            public override void FrameResized(float newWidth, float newHeight)
            {
                // Reached through slot 31 with the new width and height passed by value.
                base.FrameResized(newWidth, newHeight);
            }
            
            // <param name="focus">Determines whether to focus or defocus</para>
            // <para>the button.</param>
            // <remarks>
            // <para>focus - If true, focus the button, otherwise defocus it.</para>
            // </remarks>
            public override void MakeFocus(bool focus = true)
            {
                // Reached through slot 43.
                base.MakeFocus(focus);
            }
            
            public override void AllAttached()
            {
                // Reached through slot 19.
                base.AllAttached();
            }
            
            public override void AllDetached()
            {
                // Reached through slot 21.
                base.AllDetached();
            }
            
            // <param name="message">The complete specifier message.</param>
            // <param name="index">The index at which the specifier occurs in the</para>
            // <para>complete message.</param>
            // <param name="specifier">The specifiers message.</param>
            // <param name="what">The command constant of the suites message.</param>
            // <param name="property">The property name of the suites specifier.</param>
            public override Fentato.App.BHandler ResolveSpecifier(Fentato.App.BMessage message, int index, Fentato.App.BMessage specifier, int what, string property)
            {
                // Reached through slot 12. The hook sends the returned handler's address back to
                // native code, or zero when this returns null.
                return base.ResolveSpecifier(message, index, specifier, what, property);
            }
            
            // <param name="message">The message container that should receive the</para>
            // <para>suites data.</param>
            public override int GetSupportedSuites(Fentato.App.BMessage message)
            {
                // Reached through slot 13; the returned int goes back to native code unchanged.
                return base.GetSupportedSuites(message);
            }
            
            // <param name="d">The function number for the operation to perform.</param>
            // <param name="arg">Pointer to an argument list used by the function.</param>
            // <remarks>
            // <para>Is a generic function meant to encapsulate a set of related</para>
            // <para>functions whose argument list is not fixed or is unknown or</para>
            // <para>some other place.</para>
            // </remarks>
            public override int Perform(uint d, global::System.IntPtr arg)
            {
                // Reached through slot 3. arg is passed as a raw pointer and is not interpreted on
                // the managed side.
                return base.Perform(d, arg);
            }
            
            public override BSize MinSize()
            {
                // When native code calls this through slot 49, the result must not be null: the
                // hook copies it by value into the caller's buffer and throws
                // ArgumentNullException on null.
                return base.MinSize();
            }
            
            public override BSize MaxSize()
            {
                // The same rule as MinSize applies through slot 50: never return null when native
                // code is the caller.
                return base.MaxSize();
            }
            
            public override BSize PreferredSize()
            {
                // The same rule applies through slot 51, where the hook copies the BSize layout
                // into the native return buffer.
                return base.PreferredSize();
            }
            
            public override int SetIcon(BBitmap icon, uint flags = default(uint))
            {
                // Reached through slot 68; flags defaults to zero.
                return base.SetIcon(icon, flags);
            }
            
            protected override void LayoutInvalidated(bool descendants = false)
            {
                // Protected, so only subclasses and the slot 56 hook call it.
                base.LayoutInvalidated(descendants);
            }
            
            // <param name="label">The label of the new BButton.</param>
            // <remarks>
            // <para>Constructor used when the button is inside a resizable view.</para>
            // </remarks>
            public static implicit operator BButton(string label)
            {
                // Each conversion allocates and constructs a new native button with no message,
                // owned by the new wrapper.
                return new Fentato.Interface.BButton(label);
            }

            public static implicit operator BButton(Fentato.App.BMessage data)
            {
                // The message is treated as an archive, so assigning a BMessage where a BButton is
                // expected builds a new button from it rather than attaching the message to an
                // existing one.
                return new Fentato.Interface.BButton(data);
            }

            public static new Fentato.Support.BArchivable Instantiate(Fentato.App.BMessage data)
            {
                // The result is wrapped through BArchivable, which is why the static return type
                // is BArchivable. saveInstance true records the wrapper, and a zero address gives
                // null.
                var __ret = Fentato.Interface.BButton.__Internal.Instantiate(ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance);
                var __result0 = Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, saveInstance: true);
                return __result0;
            }
            
            /// <summary>
            /// Entered when native code destroys the object through a patched destructor slot, 1 or
            /// 79, which exist in both tables. It disposes with the native destructor enabled.
            /// Dispose removes the mapping and restores the native table first, so the destructor
            /// it then calls is native and does not come back here.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Dispose(true, true);
            }
            
            /// <summary>
            /// The pattern shared by the hooks below: find the wrapper by address, throwing if none
            /// exists; wrap pointer arguments as temporary objects with saveInstance false so the
            /// map does not grow; call the virtual method; and hand its result back to native code.
            /// Here the archive call comes from slot 2.
            /// </summary>
            private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data, bool deep)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(data, saveInstance: false, skipVTables: true);
                var __ret = __target.Archive(__arg0, deep);
                return __ret;
            }
            
            /// <summary>
            /// Slot 3. Both the function number and the argument pointer are passed through
            /// untouched.
            /// </summary>
            private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr arg)
            {
                var __target = __GetInstance(__instance);
                var __ret = __target.Perform(d, arg);
                return __ret;
            }
            
            /// <summary>
            /// Slot 4. The archive is wrapped with skipVTables true, as in every hook that wraps a
            /// BMessage.
            /// </summary>
            private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(archive, saveInstance: false, skipVTables: true);
                var __ret = __target.AllUnarchived(__arg0);
                return __ret;
            }
            
            /// <summary>
            /// Slot 5. The int result goes back to native code unchanged.
            /// </summary>
            private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(archive, saveInstance: false, skipVTables: true);
                var __ret = __target.AllArchived(__arg0);
                return __ret;
            }
            
            /// <summary>
            /// Slot 7. The incoming message gets a temporary wrapper that is not recorded in the
            /// map.
            /// </summary>
            private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(message, saveInstance: false, skipVTables: true);
                __target.MessageReceived(__arg0);
            }
            
            /// <summary>
            /// Slot 8. The handler is wrapped without being recorded in the map.
            /// </summary>
            private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BHandler.__GetOrCreateInstance(handler, saveInstance: false, skipVTables: true);
                __target.SetNextHandler(__arg0);
            }
            
            /// <summary>
            /// Slot 9. The filter is wrapped as a temporary BMessageFilter.
            /// </summary>
            private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, saveInstance: false, skipVTables: true);
                __target.AddFilter(__arg0);
            }
            
            /// <summary>
            /// Slot 10. The bool result of the managed RemoveFilter is returned to native code as
            /// is.
            /// </summary>
            private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, saveInstance: false, skipVTables: true);
                var __ret = __target.RemoveFilter(__arg0);
                return __ret;
            }
            
            /// <summary>
            /// Slot 11. The filter list is wrapped as a temporary BList.
            /// </summary>
            private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.Support.BList.__GetOrCreateInstance(filters, saveInstance: false, skipVTables: true);
                __target.SetFilterList(__arg0);
            }
            
            /// <summary>
            /// Slot 12. property arrives through the UTF-8 marshaller, and the resolved handler
            /// goes back as its native address.
            /// </summary>
            private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string property)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(message, saveInstance: false, skipVTables: true);
                var __arg2 = Fentato.App.BMessage.__GetOrCreateInstance(specifier, saveInstance: false, skipVTables: true);
                var __ret = __target.ResolveSpecifier(__arg0, index, __arg2, what, property);
                // A null handler from the override becomes a zero pointer, so native code receives
                // no address.
                return __ret == null ? global::System.IntPtr.Zero : __ret.__Instance;
            }
            
            /// <summary>
            /// Slot 13. The message is the container the override fills.
            /// </summary>
            private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(message, saveInstance: false, skipVTables: true);
                var __ret = __target.GetSupportedSuites(__arg0);
                return __ret;
            }
            
            /// <summary>
            /// Slot 14. what is passed by value and the notice message is wrapped.
            /// </summary>
            private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
            {
                var __target = __GetInstance(__instance);
                var __arg1 = Fentato.App.BMessage.__GetOrCreateInstance(notice, saveInstance: false, skipVTables: true);
                __target.SendNotices(what, __arg1);
            }
            
            /// <summary>
            /// Slot 18. This hook and the next three take no arguments beyond the instance.
            /// </summary>
            private static void _AttachedToWindowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.AttachedToWindow();
            }
            
            /// <summary>
            /// Slot 19.
            /// </summary>
            private static void _AllAttachedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.AllAttached();
            }
            
            /// <summary>
            /// Slot 20.
            /// </summary>
            private static void _DetachedFromWindowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.DetachedFromWindow();
            }
            
            /// <summary>
            /// Slot 21.
            /// </summary>
            private static void _AllDetachedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.AllDetached();
            }
            
            /// <summary>
            /// Slot 22. updateRect arrives as an address and is wrapped with saveInstance false,
            /// without the skipVTables argument that the BMessage hooks pass.
            /// </summary>
            private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, saveInstance: false);
                __target.Draw(__arg0);
            }
            
            /// <summary>
            /// Slot 23. The click point arrives as an address and is wrapped as a BPoint.
            /// </summary>
            private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.Interface.BPoint.__GetOrCreateInstance(where, saveInstance: false);
                __target.MouseDown(__arg0);
            }
            
            /// <summary>
            /// Slot 24.
            /// </summary>
            private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.Interface.BPoint.__GetOrCreateInstance(where, saveInstance: false);
                __target.MouseUp(__arg0);
            }
            
            /// <summary>
            /// Slot 25. The transit code is passed by value, and the point and drag message are
            /// both wrapped.
            /// </summary>
            private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where, uint code, global::System.IntPtr dragMessage)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.Interface.BPoint.__GetOrCreateInstance(where, saveInstance: false);
                var __arg2 = Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, saveInstance: false, skipVTables: true);
                __target.MouseMoved(__arg0, code, __arg2);
            }
            
            /// <summary>
            /// Slot 26. The active flag is passed by value.
            /// </summary>
            private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool active)
            {
                var __target = __GetInstance(__instance);
                __target.WindowActivated(active);
            }
            
            /// <summary>
            /// Slot 27. bytes is converted from UTF-8 by the marshaller before the override sees
            /// it; numBytes is passed unchanged.
            /// </summary>
            private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
            {
                var __target = __GetInstance(__instance);
                __target.KeyDown(bytes, numBytes);
            }
            
            /// <summary>
            /// Slot 28. Same conversion as KeyDown.
            /// </summary>
            private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string bytes, int numBytes)
            {
                var __target = __GetInstance(__instance);
                __target.KeyUp(bytes, numBytes);
            }
            
            /// <summary>
            /// Slot 29.
            /// </summary>
            private static void _PulseDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Pulse();
            }
            
            /// <summary>
            /// Slot 30. The new position arrives as an address.
            /// </summary>
            private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newPosition)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition, saveInstance: false);
                __target.FrameMoved(__arg0);
            }
            
            /// <summary>
            /// Slot 31. Width and height are plain floats, so nothing is wrapped.
            /// </summary>
            private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float newWidth, float newHeight)
            {
                var __target = __GetInstance(__instance);
                __target.FrameResized(newWidth, newHeight);
            }
            
            /// <summary>
            /// Slot 32. The scroll view is wrapped as a temporary object.
            /// </summary>
            private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr scrollView)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, saveInstance: false, skipVTables: true);
                __target.TargetedByScrollView(__arg0);
            }
            
            /// <summary>
            /// Slot 33. The region is wrapped as a temporary object.
            /// </summary>
            private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.Interface.BRegion.__GetOrCreateInstance(region, saveInstance: false, skipVTables: true);
                __target.ConstrainClippingRegion(__arg0);
            }
            
            /// <summary>
            /// Slot 34. The drawing mode arrives by value as the enum.
            /// </summary>
            private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, Fentato.Interface.DrawingMode mode)
            {
                var __target = __GetInstance(__instance);
                __target.SetDrawingMode(mode);
            }
            
            /// <summary>
            /// Slot 35.
            /// </summary>
            private static void _SetPenSizeDelegateHook(global::System.IntPtr __instance, float size)
            {
                var __target = __GetInstance(__instance);
                __target.SetPenSize(size);
            }
            
            /// <summary>
            /// Slot 36. The color arrives by value as its layout struct, and
            /// RgbColor.__CreateInstance builds a wrapper from that value.
            /// </summary>
            private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = __GetInstance(__instance);
                __target.SetViewColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
            }
            
            /// <summary>
            /// Slot 37. Same by-value color handling.
            /// </summary>
            private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = __GetInstance(__instance);
                __target.SetHighColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
            }
            
            /// <summary>
            /// Slot 38. Same by-value color handling.
            /// </summary>
            private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = __GetInstance(__instance);
                __target.SetLowColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
            }
            
            /// <summary>
            /// Slot 39. The font is wrapped from its address, and mask is passed unchanged.
            /// </summary>
            private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint mask)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.Interface.BFont.__GetOrCreateInstance(font, saveInstance: false);
                __target.SetFont(__arg0, mask);
            }
            
            /// <summary>
            /// Slot 40.
            /// </summary>
            private static void _SetFlagsDelegateHook(global::System.IntPtr __instance, uint flags)
            {
                var __target = __GetInstance(__instance);
                __target.SetFlags(flags);
            }
            
            /// <summary>
            /// Slot 41.
            /// </summary>
            private static void _SetResizingModeDelegateHook(global::System.IntPtr __instance, uint mode)
            {
                var __target = __GetInstance(__instance);
                __target.SetResizingMode(mode);
            }
            
            /// <summary>
            /// Slot 42. The target point arrives as an address.
            /// </summary>
            private static void _ScrollTo_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.Interface.BPoint.__GetOrCreateInstance(where, saveInstance: false);
                __target.ScrollTo(__arg0);
            }
            
            /// <summary>
            /// Slot 43.
            /// </summary>
            private static void _MakeFocusDelegateHook(global::System.IntPtr __instance, bool focus)
            {
                var __target = __GetInstance(__instance);
                __target.MakeFocus(focus);
            }
            
            /// <summary>
            /// Slot 44.
            /// </summary>
            private static void _ShowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Show();
            }
            
            /// <summary>
            /// Slot 45.
            /// </summary>
            private static void _HideDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Hide();
            }
            
            /// <summary>
            /// Slot 47.
            /// </summary>
            private static void _ResizeToPreferredDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.ResizeToPreferred();
            }
            
            /// <summary>
            /// Slot 48. Same rectangle wrapping as the Draw hook.
            /// </summary>
            private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, saveInstance: false);
                __target.DrawAfterChildren(__arg0);
            }
            
            /// <summary>
            /// Slot 49 returns its BSize through a hidden buffer: the first argument is where
            /// native code expects the result, and the hook copies the wrapper's layout struct into
            /// it by value.
            /// </summary>
            private static void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                var __ret = __target.MinSize();
                if (ReferenceEquals(__ret, null))
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) __ret.__Instance;
            }
            
            /// <summary>
            /// Slot 50. Same buffer copy as MinSize.
            /// </summary>
            private static void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                var __ret = __target.MaxSize();
                if (ReferenceEquals(__ret, null))
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) __ret.__Instance;
            }
            
            /// <summary>
            /// Slot 51. Same buffer copy as MinSize.
            /// </summary>
            private static void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                var __ret = __target.PreferredSize();
                if (ReferenceEquals(__ret, null))
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(Fentato.Interface.BSize.__Internal*) @return = *(Fentato.Interface.BSize.__Internal*) __ret.__Instance;
            }
            
            /// <summary>
            /// Slot 52. Copies a BAlignment layout into the caller's buffer the same way.
            /// </summary>
            private static void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                var __ret = __target.LayoutAlignment();
                if (ReferenceEquals(__ret, null))
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(Fentato.Interface.BAlignment.__Internal*) @return = *(Fentato.Interface.BAlignment.__Internal*) __ret.__Instance;
            }
            
            /// <summary>
            /// Slot 53.
            /// </summary>
            private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                var __ret = __target.HasHeightForWidth();
                return __ret;
            }
            
            /// <summary>
            /// Slot 55. The layout is wrapped from its address.
            /// </summary>
            private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.Interface.BLayout.__GetOrCreateInstance(layout, saveInstance: false);
                __target.SetLayout(__arg0);
            }
            
            /// <summary>
            /// Slot 56.
            /// </summary>
            private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr __instance, bool descendants)
            {
                var __target = __GetInstance(__instance);
                __target.LayoutInvalidated(descendants);
            }
            
            /// <summary>
            /// Slot 57.
            /// </summary>
            private static void _DoLayoutDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.DoLayout();
            }
            
            /// <summary>
            /// Slot 58. _tip is the address of the caller's tool-tip pointer: when it is nonzero,
            /// the hook reads the pointer stored there and wraps that, and when it is zero the
            /// wrapped address is zero too. The point arrives by value. Nothing is written back
            /// through _tip here.
            /// </summary>
            private static bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
            {
                var __target = __GetInstance(__instance);
                var __arg1 = Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == IntPtr.Zero ? IntPtr.Zero : new IntPtr(*(void**) _tip), saveInstance: false);
                var __ret = __target.GetToolTipAt(global::Fentato.Interface.BPoint.__CreateInstance(point), __arg1);
                return __ret;
            }
            
            /// <summary>
            /// Slot 59.
            /// </summary>
            private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.LayoutChanged();
            }
            
            /// <summary>
            /// Slot 64. The new label arrives through the UTF-8 marshaller.
            /// </summary>
            private static void _SetLabelDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string)
            {
                var __target = __GetInstance(__instance);
                __target.SetLabel(@string);
            }
            
            /// <summary>
            /// Slot 65.
            /// </summary>
            private static void _SetValueDelegateHook(global::System.IntPtr __instance, int value)
            {
                var __target = __GetInstance(__instance);
                __target.SetValue(value);
            }
            
            /// <summary>
            /// Slot 66.
            /// </summary>
            private static void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool enabled)
            {
                var __target = __GetInstance(__instance);
                __target.SetEnabled(enabled);
            }
            
            /// <summary>
            /// Both slot 67 and slot 84 point at this hook.
            /// </summary>
            private static int _InvokeDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(message, saveInstance: false, skipVTables: true);
                var __ret = __target.Invoke(__arg0);
                return __ret;
            }
            
            /// <summary>
            /// Slot 68. The bitmap is wrapped as a temporary object, and flags is passed unchanged.
            /// </summary>
            private static int _SetIconDelegateHook(global::System.IntPtr __instance, global::System.IntPtr icon, uint flags)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.Interface.BBitmap.__GetOrCreateInstance(icon, saveInstance: false, skipVTables: true);
                var __ret = __target.SetIcon(__arg0, flags);
                return __ret;
            }
            
            /// <summary>
            /// Slot 72. An override's base call returns to MakeDefault above, which uses the
            /// captured native table.
            /// </summary>
            private static void _MakeDefaultDelegateHook(global::System.IntPtr __instance, bool flag)
            {
                var __target = __GetInstance(__instance);
                __target.MakeDefault(flag);
            }
            
            /// <summary>
            /// Slot 80.
            /// </summary>
            private static int _SetMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BMessage.__GetOrCreateInstance(message, saveInstance: false, skipVTables: true);
                var __ret = __target.SetMessage(__arg0);
                return __ret;
            }
            
            /// <summary>
            /// Slot 81. The handler and the looper are each wrapped as temporary objects.
            /// </summary>
            private static int _SetTargetDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler, global::System.IntPtr looper)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BHandler.__GetOrCreateInstance(handler, saveInstance: false, skipVTables: true);
                var __arg1 = Fentato.App.BLooper.__GetOrCreateInstance(looper, saveInstance: false, skipVTables: true);
                var __ret = __target.SetTarget(__arg0, __arg1);
                return __ret;
            }
            
            /// <summary>
            /// Slot 82. The messenger is wrapped from its address without the skipVTables argument.
            /// </summary>
            private static int _SetTarget_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr messenger)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BMessenger.__GetOrCreateInstance(messenger, saveInstance: false);
                var __ret = __target.SetTarget(__arg0);
                return __ret;
            }
            
            /// <summary>
            /// Slot 83.
            /// </summary>
            private static int _SetHandlerForReplyDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
            {
                var __target = __GetInstance(__instance);
                var __arg0 = Fentato.App.BHandler.__GetOrCreateInstance(handler, saveInstance: false, skipVTables: true);
                var __ret = __target.SetHandlerForReply(__arg0);
                return __ret;
            }

            /// <summary>
            /// Static fields keep every hook delegate reachable for the life of the process. A
            /// function pointer from Marshal.GetFunctionPointerForDelegate stays valid only while
            /// its delegate is not collected, and the patched tables keep using these pointers
            /// indefinitely.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;

            private static global::Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;

            private static global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;

            private static global::Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr _AttachedToWindowDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr _AllAttachedDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr _DetachedFromWindowDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr _AllDetachedDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseDownDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseUpDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr _PulseDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetViewColorDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetHighColorDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetLowColorDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint _SetFontDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetFlagsDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetResizingModeDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ScrollTo_1DelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _MakeFocusDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr _ShowDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr _HideDelegateInstance;

            /// <summary>
            /// The hook bound to this delegate takes raw float pointers, so the override's writes
            /// reach native memory.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MinSizeDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MaxSizeDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;

            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr _HasHeightForWidthDelegateInstance;

            /// <summary>
            /// Like the GetPreferredSize delegate, this one carries float pointers for min, max and
            /// preferred.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr _DoLayoutDelegateInstance;

            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr _LayoutChangedDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8 _SetLabelDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_int _SetValueDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _InvokeDelegateInstance;

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_uint _SetIconDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _MakeDefaultDelegateInstance;

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetMessageDelegateInstance;

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr___IntPtr _SetTargetDelegateInstance;

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetTarget_1DelegateInstance;

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetHandlerForReplyDelegateInstance;

            /// <summary>
            /// On first read while empty, captures the current table pointer at offset 0, which
            /// before patching is the table the native constructor installed. After SetupVTables
            /// assigns the shared value, Tables[0] is the native table captured by VTableLoader.
            /// Dispose and MakeDefault both read Tables[0] from here.
            /// </summary>
            internal override global::CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    if (__vtables.IsEmpty)
                    {
                        __vtables.Tables = new nint[] {*(nint*) (__Instance + 0)};
                    }
                    return __vtables;
                }

                // SetupVTables stores the shared VTables value returned by VTableLoader here.
                set { __vtables = value; }
            }

            /// <summary>
            /// Patches the table only when __VTables is transient, so repeated calls from
            /// constructors and __GetInstance do nothing once an object has been set up.
            /// </summary>
            internal override void SetupVTables(bool destructorOnly = false)
            {
                if (__VTables.IsTransient)
                {
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
                }
            }

            /// <summary>
            /// Slot 46. The native float pointers are dereferenced into refs, so the override
            /// writes straight into the caller's width and height.
            /// </summary>
            private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
            {
                var __target = BButton.__GetInstance(__instance);
                __target.GetPreferredSize(ref *_width, ref *_height);
            }

            /// <summary>
            /// Slot 54. width comes by value, while min, max and preferred are the caller's floats
            /// passed as refs, so the override writes its answers directly into them.
            /// </summary>
            private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
            {
                var __target = BButton.__GetInstance(__instance);
                __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
            }

            /// <summary>
            /// Builds two patched copies of the native table once per process and installs one of
            /// them on each object it is given. All objects share these copies, so they are cloned
            /// from whichever object reaches SetupVTables first, and slots left unpatched keep that
            /// object's native entries.
            /// </summary>
            internal static class VTableLoader
            {
                /// <summary>
                /// Read outside the lock for a fast path and set last inside it. Because it is
                /// volatile, a thread that sees true also sees both finished tables.
                /// </summary>
                private static volatile bool initialized;
                /// <summary>
                /// The full table, with every hooked slot replaced; installed for subclasses.
                /// </summary>
                private static readonly nint*[] ManagedVTables = new nint*[1];
                /// <summary>
                /// The table with only destructor slots 1 and 79 replaced; installed for plain
                /// BButton objects and for adopted addresses.
                /// </summary>
                private static readonly nint*[] ManagedVTablesDtorOnly = new nint*[1];
                /// <summary>
                /// One native-callable pointer per hook, 65 in all, at indexes 0 to 64 in the order
                /// the static constructor fills them; the slot assignments in SetupVTables refer to
                /// these indexes.
                /// </summary>
                private static readonly IntPtr[] Thunks = new IntPtr[65];
                /// <summary>
                /// The shared value handed to every object: Tables holds the native table captured
                /// from the first object, and Methods gets a 90-entry delegate array.
                /// </summary>
                private static global::CppSharp.Runtime.VTables VTables;
                /// <summary>
                /// Holds the handles for the cloned tables' unmanaged memory in a static list, so
                /// the copies stay allocated while objects point at them.
                /// </summary>
                private static readonly global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                /// <summary>
                /// Runs before the first SetupVTables call. It binds each hook to its static
                /// delegate field and then takes a function pointer for each; += on a still-null
                /// field simply assigns the one hook. The order of the Thunks assignments fixes the
                /// index each slot assignment below refers to.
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
                    _SetValueDelegateInstance += _SetValueDelegateHook;
                    _SetEnabledDelegateInstance += _SetEnabledDelegateHook;
                    _InvokeDelegateInstance += _InvokeDelegateHook;
                    _SetIconDelegateInstance += _SetIconDelegateHook;
                    _MakeDefaultDelegateInstance += _MakeDefaultDelegateHook;
                    _SetMessageDelegateInstance += _SetMessageDelegateHook;
                    _SetTargetDelegateInstance += _SetTargetDelegateHook;
                    _SetTarget_1DelegateInstance += _SetTarget_1DelegateHook;
                    _SetHandlerForReplyDelegateInstance += _SetHandlerForReplyDelegateHook;
                    // Index 0 is the destructor hook, which both tables place in slots 1 and 79.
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
                    Thunks[13] = Marshal.GetFunctionPointerForDelegate(_AttachedToWindowDelegateInstance);
                    Thunks[14] = Marshal.GetFunctionPointerForDelegate(_AllAttachedDelegateInstance);
                    Thunks[15] = Marshal.GetFunctionPointerForDelegate(_DetachedFromWindowDelegateInstance);
                    Thunks[16] = Marshal.GetFunctionPointerForDelegate(_AllDetachedDelegateInstance);
                    Thunks[17] = Marshal.GetFunctionPointerForDelegate(_DrawDelegateInstance);
                    Thunks[18] = Marshal.GetFunctionPointerForDelegate(_MouseDownDelegateInstance);
                    Thunks[19] = Marshal.GetFunctionPointerForDelegate(_MouseUpDelegateInstance);
                    Thunks[20] = Marshal.GetFunctionPointerForDelegate(_MouseMovedDelegateInstance);
                    Thunks[21] = Marshal.GetFunctionPointerForDelegate(_WindowActivatedDelegateInstance);
                    Thunks[22] = Marshal.GetFunctionPointerForDelegate(_KeyDownDelegateInstance);
                    Thunks[23] = Marshal.GetFunctionPointerForDelegate(_KeyUpDelegateInstance);
                    Thunks[24] = Marshal.GetFunctionPointerForDelegate(_PulseDelegateInstance);
                    Thunks[25] = Marshal.GetFunctionPointerForDelegate(_FrameMovedDelegateInstance);
                    Thunks[26] = Marshal.GetFunctionPointerForDelegate(_FrameResizedDelegateInstance);
                    Thunks[27] = Marshal.GetFunctionPointerForDelegate(_TargetedByScrollViewDelegateInstance);
                    Thunks[28] = Marshal.GetFunctionPointerForDelegate(_ConstrainClippingRegionDelegateInstance);
                    Thunks[29] = Marshal.GetFunctionPointerForDelegate(_SetDrawingModeDelegateInstance);
                    Thunks[30] = Marshal.GetFunctionPointerForDelegate(_SetPenSizeDelegateInstance);
                    Thunks[31] = Marshal.GetFunctionPointerForDelegate(_SetViewColorDelegateInstance);
                    Thunks[32] = Marshal.GetFunctionPointerForDelegate(_SetHighColorDelegateInstance);
                    Thunks[33] = Marshal.GetFunctionPointerForDelegate(_SetLowColorDelegateInstance);
                    Thunks[34] = Marshal.GetFunctionPointerForDelegate(_SetFontDelegateInstance);
                    Thunks[35] = Marshal.GetFunctionPointerForDelegate(_SetFlagsDelegateInstance);
                    Thunks[36] = Marshal.GetFunctionPointerForDelegate(_SetResizingModeDelegateInstance);
                    Thunks[37] = Marshal.GetFunctionPointerForDelegate(_ScrollTo_1DelegateInstance);
                    Thunks[38] = Marshal.GetFunctionPointerForDelegate(_MakeFocusDelegateInstance);
                    Thunks[39] = Marshal.GetFunctionPointerForDelegate(_ShowDelegateInstance);
                    Thunks[40] = Marshal.GetFunctionPointerForDelegate(_HideDelegateInstance);
                    // Index 41 carries the float-pointer GetPreferredSize hook; it is installed at
                    // slot 46.
                    Thunks[41] = Marshal.GetFunctionPointerForDelegate(_GetPreferredSizeDelegateInstance);
                    Thunks[42] = Marshal.GetFunctionPointerForDelegate(_ResizeToPreferredDelegateInstance);
                    Thunks[43] = Marshal.GetFunctionPointerForDelegate(_DrawAfterChildrenDelegateInstance);
                    Thunks[44] = Marshal.GetFunctionPointerForDelegate(_MinSizeDelegateInstance);
                    Thunks[45] = Marshal.GetFunctionPointerForDelegate(_MaxSizeDelegateInstance);
                    Thunks[46] = Marshal.GetFunctionPointerForDelegate(_PreferredSizeDelegateInstance);
                    Thunks[47] = Marshal.GetFunctionPointerForDelegate(_LayoutAlignmentDelegateInstance);
                    Thunks[48] = Marshal.GetFunctionPointerForDelegate(_HasHeightForWidthDelegateInstance);
                    Thunks[49] = Marshal.GetFunctionPointerForDelegate(_GetHeightForWidthDelegateInstance);
                    Thunks[50] = Marshal.GetFunctionPointerForDelegate(_SetLayoutDelegateInstance);
                    Thunks[51] = Marshal.GetFunctionPointerForDelegate(_LayoutInvalidatedDelegateInstance);
                    Thunks[52] = Marshal.GetFunctionPointerForDelegate(_DoLayoutDelegateInstance);
                    Thunks[53] = Marshal.GetFunctionPointerForDelegate(_GetToolTipAtDelegateInstance);
                    Thunks[54] = Marshal.GetFunctionPointerForDelegate(_LayoutChangedDelegateInstance);
                    Thunks[55] = Marshal.GetFunctionPointerForDelegate(_SetLabelDelegateInstance);
                    Thunks[56] = Marshal.GetFunctionPointerForDelegate(_SetValueDelegateInstance);
                    Thunks[57] = Marshal.GetFunctionPointerForDelegate(_SetEnabledDelegateInstance);
                    Thunks[58] = Marshal.GetFunctionPointerForDelegate(_InvokeDelegateInstance);
                    Thunks[59] = Marshal.GetFunctionPointerForDelegate(_SetIconDelegateInstance);
                    // Index 60 is the MakeDefault hook, which only the full table places, at slot
                    // 72.
                    Thunks[60] = Marshal.GetFunctionPointerForDelegate(_MakeDefaultDelegateInstance);
                    Thunks[61] = Marshal.GetFunctionPointerForDelegate(_SetMessageDelegateInstance);
                    Thunks[62] = Marshal.GetFunctionPointerForDelegate(_SetTargetDelegateInstance);
                    Thunks[63] = Marshal.GetFunctionPointerForDelegate(_SetTarget_1DelegateInstance);
                    Thunks[64] = Marshal.GetFunctionPointerForDelegate(_SetHandlerForReplyDelegateInstance);
                }

                /// <summary>
                /// Builds both tables on the first call, under a lock. On every call it writes one
                /// of them into the object's first word and returns the shared VTables, which the
                /// caller stores as its __VTables.
                /// </summary>
                public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
                {
                    // Double-checked initialization: the lock is taken only while initialized is
                    // still false.
                    if (!initialized)
                    {
                        // The ManagedVTables array doubles as the lock object; it is static and
                        // readonly, so every thread locks the same instance.
                        lock (ManagedVTables)
                        {
                            // Checked again inside the lock so that a second thread that waited
                            // does not rebuild the tables.
                            if (!initialized)
                            {
                                // Captures the native table of this first object. Dispose later
                                // writes this pointer back into every object it tears down, so it
                                // serves as the native table for all of them.
                                VTables.Tables = new nint[] {*(nint*) (instance + 0)};
                                // One delegate array per table; only table 0 exists.
                                VTables.Methods = new global::System.Delegate[1][];
                                // Copies 90 entries of table 0 from the object's current table
                                // into unmanaged memory tracked by SafeHandles.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles,
                                    instance, 0, 90, 2);
                                // Slots 1 and 79 both get the destructor hook; every other entry
                                // of this copy keeps its native pointer.
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                ManagedVTablesDtorOnly[0][79] = Thunks[0];
                                // A second independent 90-entry copy for the full table.
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles,
                                    instance, 0, 90, 2);
                                // Slot-to-hook mapping: each slot gets the next Thunks index in
                                // rising order, and slots 0, 6, 15 to 17, 60 to 63, 69 to 71, 73
                                // to 78 and 85 to 89 stay native. Example: slot 22 gets
                                // Thunks[17], the Draw hook, and slot 72 gets Thunks[60], the
                                // MakeDefault hook.
                                ManagedVTables[0][1] = Thunks[0];
                                ManagedVTables[0][2] = Thunks[1];
                                ManagedVTables[0][3] = Thunks[2];
                                ManagedVTables[0][4] = Thunks[3];
                                ManagedVTables[0][5] = Thunks[4];
                                // Slot 6 is skipped, so MessageReceived, Thunks[5], lands in slot
                                // 7.
                                ManagedVTables[0][7] = Thunks[5];
                                ManagedVTables[0][8] = Thunks[6];
                                ManagedVTables[0][9] = Thunks[7];
                                ManagedVTables[0][10] = Thunks[8];
                                ManagedVTables[0][11] = Thunks[9];
                                ManagedVTables[0][12] = Thunks[10];
                                ManagedVTables[0][13] = Thunks[11];
                                ManagedVTables[0][14] = Thunks[12];
                                // After the gap at 15 to 17, the view hooks start at slot 18 with
                                // AttachedToWindow.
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
                                // Slot 46 gets the GetPreferredSize hook, which writes through
                                // float pointers.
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
                                // After the gap at 60 to 63, the control hooks start at slot 64
                                // with SetLabel.
                                ManagedVTables[0][64] = Thunks[55];
                                ManagedVTables[0][65] = Thunks[56];
                                ManagedVTables[0][66] = Thunks[57];
                                ManagedVTables[0][67] = Thunks[58];
                                ManagedVTables[0][68] = Thunks[59];
                                ManagedVTables[0][72] = Thunks[60];
                                // Slot 79 gets the destructor hook again, as in the
                                // destructor-only table.
                                ManagedVTables[0][79] = Thunks[0];
                                // Slots 80 to 83 get the message and target hooks, Thunks[61] to
                                // Thunks[64].
                                ManagedVTables[0][80] = Thunks[61];
                                ManagedVTables[0][81] = Thunks[62];
                                ManagedVTables[0][82] = Thunks[63];
                                ManagedVTables[0][83] = Thunks[64];
                                // Slot 84 reuses Thunks[58], so Invoke is reached through both
                                // slot 67 and slot 84.
                                ManagedVTables[0][84] = Thunks[58];
                                // An empty delegate array sized to match the 90 cloned entries.
                                VTables.Methods[0] = new global::System.Delegate[90];
                                // Set last, still inside the lock, so the unlocked check above
                                // never sees true before both tables are complete.
                                initialized = true;
                            }
                        }
                    }

                    // Writes the chosen table into the object's first word, replacing the native
                    // table pointer; the constructors' exact-type test decides which one.
                    if (destructorOnly)
                    {
                        *(void**) (instance + 0) = ManagedVTablesDtorOnly[0];
                    }
                    else
                    {
                        *(void**) (instance + 0) = ManagedVTables[0];
                    }
                    // Every object gets the same VTables value, so after assignment each object's
                    // Tables[0] is the first object's native table.
                    return VTables;
                }
            }
        }
    }
}
