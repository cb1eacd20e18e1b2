/*
 * Binds a native C++ class exported by the "be" library to a managed wrapper. The native object
 * lives in a 384-byte unmanaged block laid out as __Internal, and it is built through P/Invoke
 * constructor entry points. Each wrapper is recorded in BArchivable's native-to-managed map, so a
 * raw native pointer can be turned back into the same C# object. VTableLoader builds, once,
 * patched copies of the native virtual table whose slots point at static hook methods; each hook
 * finds the wrapper with __GetInstance and calls the matching virtual member, which lets C#
 * overrides run when native code dispatches. Constructors allocate, register, construct natively
 * and only then swap the table pointer; Dispose undoes these steps in reverse.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Interface
    {
        public unsafe partial class BRadioButton : global::Fentato.Interface.BControl, global::System.IDisposable
        {
            [StructLayout(LayoutKind.Sequential, Size = 384)]
            public unsafe partial struct __Internal
            {
                [StructLayout(LayoutKind.Sequential, Size = 12)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812", Justification = "AutoLayout")]
                public partial struct fo
                {
                    /// <summary>
                    /// StructLayout pads this type to 12 bytes although it declares only one 4-byte
                    /// uint, so _reserved1 takes 12 bytes of __Internal; FixedElementField reaches
                    /// only the first four of them.
                    /// </summary>
                    public uint FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 24)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812", Justification = "AutoLayout")]
                public partial struct fp
                {
                    /// <summary>
                    /// Padded to 24 bytes by StructLayout; only the first 4 bytes are reachable
                    /// through FixedElementField, and the rest only hold the place of later fields
                    /// in __Internal.
                    /// </summary>
                    public uint FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 4)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812", Justification = "AutoLayout")]
                public partial struct fq
                {
                    /// <summary>
                    /// Size 4 equals the single uint, so no padding is added here; it still must
                    /// stay a separate type so that __Internal keeps its declared field order and
                    /// offsets.
                    /// </summary>
                    public uint FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 8)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812", Justification = "AutoLayout")]
                public partial struct fr
                {
                    /// <summary>
                    /// Padded to 8 bytes; only the first 4 are named. _reserved4 uses this type, so
                    /// changing the size moves fOutlined and _reserved5 and breaks the 384-byte
                    /// layout.
                    /// </summary>
                    public uint FixedElementField;
                }

                [StructLayout(LayoutKind.Sequential, Size = 8)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812", Justification = "AutoLayout")]
                public partial struct fs
                {
                    /// <summary>
                    /// Padded to 8 bytes, the last block of __Internal; together with the fields
                    /// before it, it must add up to the 384 bytes given on the outer StructLayout.
                    /// </summary>
                    public uint FixedElementField;
                }

                /// <summary>
                /// Constructs the native object in place at __instance, which the caller has
                /// already allocated; name and label are passed through CppSharp's UTF8Marshaller,
                /// and frame and message are raw native pointers taken from the managed wrappers.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN12BRadioButtonC2E5BRectPKcS2_P8BMessagejj")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string label, global::System.IntPtr message, uint resizingMode, uint flags);

                /// <summary>
                /// Constructor entry point without a frame or resizing mode; the public constructor
                /// with four arguments feeds it, and only message may be passed as IntPtr.Zero by
                /// that caller.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN12BRadioButtonC2EPKcS1_P8BMessagej")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string name, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string label, global::System.IntPtr message, uint flags);

                /// <summary>
                /// Constructor entry point that takes just a label and a message; like the others
                /// it returns nothing and writes into the block at __instance.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN12BRadioButtonC2EPKcP8BMessage")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string label, global::System.IntPtr message);

                /// <summary>
                /// Constructor entry point that takes a native message pointer, used by the
                /// archive-based public constructor and so also by the implicit conversion from
                /// BMessage.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN12BRadioButtonC2EP8BMessage")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr data);

                /// <summary>
                /// Returns a pointer to a native object created by the library from an archive
                /// message; the static Instantiate method below turns that pointer into a managed
                /// wrapper.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN12BRadioButton11InstantiateEP8BMessage")]
                internal static extern global::System.IntPtr Instantiate(global::System.IntPtr data);

                /// <summary>
                /// Vtable pointer at offset 0. The code here reads and writes only this pointer:
                /// __VTables captures it, VTableLoader swaps it for a managed table, and Dispose
                /// puts the captured native table back.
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
                /// Twelve bytes taken up through the padded fo type; the field exists so that the
                /// offsets of fFlags and everything after it match the native object.
                /// </summary>
                internal global::Fentato.Interface.BRadioButton.__Internal.fo _reserved1;

                internal int _unused_int1;

                internal uint fFlags;

                /// <summary>
                /// BPoint.__Internal is embedded by value, not by pointer, so its whole size counts
                /// toward the offsets of the fields that follow.
                /// </summary>
                internal global::Fentato.Interface.BPoint.__Internal fParentOffset;

                internal global::System.IntPtr fOwner;

                internal global::System.IntPtr fParent;

                internal global::System.IntPtr fNextSibling;

                internal global::System.IntPtr fPreviousSibling;

                internal global::System.IntPtr fFirstChild;

                internal short fShowLevel;

                internal byte fTopLevelView;

                internal byte fNoISInteraction;

                internal global::System.IntPtr fCurrentPicture;

                internal global::System.IntPtr fCommArray;

                internal global::System.IntPtr fVerScroller;

                internal global::System.IntPtr fHorScroller;

                internal byte fIsPrinting;

                internal byte fAttached;

                internal byte _unused_bool1;

                internal byte _unused_bool2;

                internal global::System.IntPtr fState;

                /// <summary>
                /// Embedded by value like fParentOffset; its size from BRect.__Internal decides
                /// where fShelf and later fields begin.
                /// </summary>
                internal global::Fentato.Interface.BRect.__Internal fBounds;

                internal global::System.IntPtr fShelf;

                internal uint fEventMask;

                internal uint fEventOptions;

                internal uint fMouseEventOptions;

                internal global::System.IntPtr fLayoutData;

                internal global::System.IntPtr fToolTip;

                /// <summary>
                /// Twenty-four bytes of place-holding through fp; removing or resizing it would
                /// move vptr_BInvoker and every field after it.
                /// </summary>
                internal global::Fentato.Interface.BRadioButton.__Internal.fp _reserved2;

                /// <summary>
                /// A second vtable pointer inside the same object. Nothing in this class reads or
                /// rewrites it: only the pointer at offset 0 is swapped.
                /// </summary>
                internal global::System.IntPtr vptr_BInvoker;

                internal global::System.IntPtr fMessage;

                /// <summary>
                /// BMessenger.__Internal is embedded by value, so its size sits between fMessage
                /// and fReplyTo in the native layout.
                /// </summary>
                internal global::Fentato.App.BMessenger.__Internal fMessenger;

                internal global::System.IntPtr fReplyTo;

                internal long fTimeout;

                internal uint fNotifyKind;

                internal global::Fentato.Interface.BRadioButton.__Internal.fq _reserved3;

                internal global::System.IntPtr fLabel;

                internal int fValue;

                internal byte fEnabled;

                internal byte fFocusChanging;

                internal byte fTracking;

                internal byte fWantsNav;

                internal global::System.IntPtr fIcon;

                internal global::Fentato.Interface.BRadioButton.__Internal.fr _reserved4;

                internal byte fOutlined;

                /// <summary>
                /// Last field; with the padding types, the struct comes to the 384 bytes declared
                /// on its StructLayout, which is also the byte count that every AllocHGlobal call
                /// in this class uses.
                /// </summary>
                internal global::Fentato.Interface.BRadioButton.__Internal.fs _reserved5;
            }

            /// <summary>
            /// Wraps an existing native pointer without looking in the map and without registering
            /// the result, so two calls with one pointer give two different wrappers. Zero gives
            /// null. This method does not set __ownsNativeInstance.
            /// </summary>
            internal static new BRadioButton __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new BRadioButton(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Returns the wrapper already mapped to native if there is one, and otherwise makes a
            /// new one. Only when saveInstance is true is the new wrapper recorded, so later
            /// lookups by __GetInstance can find it; with false, the next call makes yet another
            /// wrapper.
            /// </summary>
            internal static new BRadioButton __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                global::Fentato.Support.BArchivable __result0;
                // A mapped object is cast to BRadioButton; if the map holds a different
                // BArchivable type for this address, the cast throws InvalidCastException.
                if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                    return (BRadioButton) __result0;
                var __object = BRadioButton.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(native, __object);
                return __object;
            }

            /// <summary>
            /// Used by every native-to-managed hook below; unlike __GetOrCreateInstance it never
            /// creates a wrapper and throws when the pointer is not in the map, so each object that
            /// native code calls back on must have been registered.
            /// </summary>
            internal static new BRadioButton __GetInstance(global::System.IntPtr native)
            {
                global::Fentato.Support.BArchivable __result0;
                if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping(native, out __result0))
                    throw new global::System.Exception("No managed instance was found");

                var managed = (BRadioButton) __result0;
                // For wrappers that own their native block, SetupVTables is called again with its
                // default of false; that call changes nothing unless __VTables reports
                // IsTransient.
                if (managed.__ownsNativeInstance)
                    managed.SetupVTables();
                return managed;
            }

            /// <summary>
            /// Makes an owning wrapper around a copy of native; the struct passed in is not touched
            /// afterwards, and the private constructor below does the copying and the registration.
            /// </summary>
            internal static BRadioButton __CreateInstance(global::Fentato.Interface.BRadioButton.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.BRadioButton(native, skipVTables);
            }

            /// <summary>
            /// Allocates 384 bytes and copies the struct into them byte for byte; no native copy
            /// constructor runs, so pointer fields such as fLabel or fName in the copy hold the
            /// same addresses as the source.
            /// </summary>
            private static void* __CopyValue(BRadioButton.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(384);
                *(global::Fentato.Interface.BRadioButton.__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// The chained constructor wraps the fresh copy and installs tables unless skipVTables
            /// is set; ownership and registration are set only after that, so Dispose later frees
            /// the copied block.
            /// </summary>
            private BRadioButton(global::Fentato.Interface.BRadioButton.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Base constructor for all paths. A null pointer returns at once, which the public
            /// constructors rely on: they chain here with null and set __Instance themselves. For a
            /// real pointer, the destructor-only table is installed unless skipVTables is true.
            /// </summary>
            protected BRadioButton(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
                if (native == null)
                    return;
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// Main constructor. It allocates the block, registers it, runs the native constructor
            /// into it and then installs tables; 570425344U is the default flags value passed on
            /// unchanged.
            /// </summary>
            public BRadioButton(global::Fentato.Interface.BRect frame, string name, string label, global::Fentato.App.BMessage message, uint resizingMode, uint flags = 570425344U)
                : this((void*) null)
            {
                // frame is passed by value natively, so there must be a native BRect to read; a
                // null message, on the other hand, is allowed and becomes IntPtr.Zero.
                if (ReferenceEquals(frame, null))
                    throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
                var __arg0 = frame.__Instance;
                var __arg1 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
                // 384 matches the declared size of __Internal; the native constructor writes into
                // this block and does not allocate its own.
                __Instance = Marshal.AllocHGlobal(384);
                __ownsNativeInstance = true;
                // The wrapper is recorded before the native constructor and table setup, so it is
                // already in the map by the time the swapped table can send native calls into the
                // hooks.
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor(__Instance, __arg0, name, label, __arg1, resizingMode, flags);
                // Passes true only when the runtime type is exactly BRadioButton: such objects get
                // the table that redirects only the destructor, while C# subclasses get the full
                // table so that their overrides are reached from native code.
                SetupVTables(GetType().FullName == "Fentato.Interface.BRadioButton");
            }

            /// <summary>
            /// Same allocate, register, construct, install order as the main constructor, without a
            /// frame or resizing mode; message may be null.
            /// </summary>
            public BRadioButton(string name, string label, global::Fentato.App.BMessage message, uint flags = 570425344U)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(384);
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg2 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
                // The strings go through the UTF-8 marshaller; the native object is already
                // registered under __Instance at this point.
                __Internal.ctor(__Instance, name, label, __arg2, flags);
                SetupVTables(GetType().FullName == "Fentato.Interface.BRadioButton");
            }

            /// <summary>
            /// Label-and-message constructor; the steps and their order match the other public
            /// constructors, and a null message becomes IntPtr.Zero.
            /// </summary>
            public BRadioButton(string label, global::Fentato.App.BMessage message)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(384);
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg1 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
                __Internal.ctor(__Instance, label, __arg1);
                SetupVTables(GetType().FullName == "Fentato.Interface.BRadioButton");
            }

            /// <summary>
            /// Builds the object from an archive message through the native archive constructor;
            /// data may be null and is then passed as IntPtr.Zero.
            /// </summary>
            public BRadioButton(global::Fentato.App.BMessage data)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(384);
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                var __arg0 = ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance;
                __Internal.ctor(__Instance, __arg0);
                SetupVTables(GetType().FullName == "Fentato.Interface.BRadioButton");
            }

            /// <summary>
            /// Fills in the resizing mode 4626U and the flags 570425344U and forwards to the main
            /// constructor, so the frame null check there applies here too.
            /// </summary>
            public BRadioButton(global::Fentato.Interface.BRect frame, string name, string label, global::Fentato.App.BMessage message)
                : this(frame, name, label, message, 4626U, 570425344U)
            {
            }

            /// <summary>
            /// Runs the native destructor only for wrappers that own their block; wrappers made by
            /// __CreateInstance around someone else's pointer only unregister and restore the
            /// table.
            /// </summary>
            ~BRadioButton()
            {
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }

            /// <summary>
            /// Defers to BControl. For objects carrying the full managed table, native calls
            /// through slot 2 go to _ArchiveDelegateHook and end here, so a subclass override is
            /// what native archiving reaches.
            /// </summary>
            public override int Archive(global::Fentato.App.BMessage data, bool deep = true)
            {
                var __ret = base.Archive(data, deep);
                return __ret;
            }

            /// <summary>
            /// Native dispatch through slot 22 reaches this method through _DrawDelegateHook
            /// (Thunks[17]) when the object has the full table; the update rectangle arrives as a
            /// BRect wrapper made from a native pointer.
            /// </summary>
            public override void Draw(global::Fentato.Interface.BRect updateRect)
            {
                base.Draw(updateRect);
            }

            /// <summary>
            /// Reached from slot 23 through _MouseDownDelegateHook; the point is wrapped from a
            /// native pointer with the default BPoint.__GetOrCreateInstance arguments.
            /// </summary>
            public override void MouseDown(global::Fentato.Interface.BPoint where)
            {
                base.MouseDown(where);
            }

            /// <summary>
            /// Reached from slot 18 through Thunks[13]; it simply defers to BControl.
            /// </summary>
            public override void AttachedToWindow()
            {
                base.AttachedToWindow();
            }

            /// <summary>
            /// Reached from slot 27 through Thunks[22]; bytes comes through the UTF-8 marshaller
            /// and numBytes is passed as is, so the two may differ in count when the input is not
            /// plain ASCII.
            /// </summary>
            public override void KeyDown(string bytes, int numBytes)
            {
                base.KeyDown(bytes, numBytes);
            }

            /// <summary>
            /// Reached from slot 65 through Thunks[56]; it defers to BControl without changing the
            /// value.
            /// </summary>
            public override void SetValue(int value)
            {
                base.SetValue(value);
            }

            /// <summary>
            /// Reached from slot 46 through Thunks[41]; the hook hands in refs that point at the
            /// native float out-parameters, so values written here go straight back to the caller.
            /// </summary>
            public override void GetPreferredSize(ref float _width, ref float _height)
            {
                base.GetPreferredSize(ref _width, ref _height);
            }

            /// <summary>
            /// Reached from slot 47 through Thunks[42]; it defers to BControl.
            /// </summary>
            public override void ResizeToPreferred()
            {
                base.ResizeToPreferred();
            }

            /// <summary>
            /// Thunks[58] is placed in both slot 67 and slot 82, so native calls through either
            /// slot end here; message defaults to null.
            /// </summary>
            public override int Invoke(global::Fentato.App.BMessage message = null)
            {
                var __ret = base.Invoke(message);
                return __ret;
            }

            /// <summary>
            /// Reached from slot 7 through Thunks[5]; the message wrapper is made without being
            /// recorded in the map.
            /// </summary>
            public override void MessageReceived(global::Fentato.App.BMessage message)
            {
                base.MessageReceived(message);
            }

            /// <summary>
            /// Reached from slot 26 through Thunks[21]; the bool is passed through unchanged.
            /// </summary>
            public override void WindowActivated(bool active)
            {
                base.WindowActivated(active);
            }

            /// <summary>
            /// Reached from slot 24 through Thunks[19]; it defers to BControl.
            /// </summary>
            public override void MouseUp(global::Fentato.Interface.BPoint where)
            {
                base.MouseUp(where);
            }

            /// <summary>
            /// Reached from slot 25 through Thunks[20]; dragMessage may wrap a zero pointer,
            /// depending on what BMessage.__GetOrCreateInstance returns for it.
            /// </summary>
            public override void MouseMoved(global::Fentato.Interface.BPoint where, uint code, global::Fentato.App.BMessage dragMessage)
            {
                base.MouseMoved(where, code, dragMessage);
            }

            /// <summary>
            /// Reached from slot 20 through Thunks[15]; it defers to BControl.
            /// </summary>
            public override void DetachedFromWindow()
            {
                base.DetachedFromWindow();
            }

            /// <summary>
            /// Reached from slot 30 through Thunks[25]; the position is wrapped from a native
            /// BPoint pointer.
            /// </summary>
            public override void FrameMoved(global::Fentato.Interface.BPoint newPosition)
            {
                base.FrameMoved(newPosition);
            }

            /// <summary>
            /// Reached from slot 31 through Thunks[26]; the sizes are plain floats passed by value.
            /// </summary>
            public override void FrameResized(float newWidth, float newHeight)
            {
                base.FrameResized(newWidth, newHeight);
            }

            /// <summary>
            /// Reached from slot 12 through Thunks[10]; the hook turns a null result into
            /// IntPtr.Zero for the native caller.
            /// </summary>
            public override global::Fentato.App.BHandler ResolveSpecifier(global::Fentato.App.BMessage message, int index, global::Fentato.App.BMessage specifier, int what, string property)
            {
                var __ret = base.ResolveSpecifier(message, index, specifier, what, property);
                return __ret;
            }

            /// <summary>
            /// Reached from slot 43 through Thunks[38]; focus defaults to true on the managed side
            /// only, since native callers always pass a value.
            /// </summary>
            public override void MakeFocus(bool focus = true)
            {
                base.MakeFocus(focus);
            }

            /// <summary>
            /// Reached from slot 19 through Thunks[14]; it defers to BControl.
            /// </summary>
            public override void AllAttached()
            {
                base.AllAttached();
            }

            /// <summary>
            /// Reached from slot 21 through Thunks[16]; it defers to BControl.
            /// </summary>
            public override void AllDetached()
            {
                base.AllDetached();
            }

            /// <summary>
            /// Reached from slot 13 through Thunks[11]; the int result goes back to native
            /// unchanged.
            /// </summary>
            public override int GetSupportedSuites(global::Fentato.App.BMessage message)
            {
                var __ret = base.GetSupportedSuites(message);
                return __ret;
            }

            /// <summary>
            /// Reached from slot 3 through Thunks[2]; argument is an untyped native pointer and is
            /// passed on as is.
            /// </summary>
            public override int Perform(uint d, global::System.IntPtr argument)
            {
                var __ret = base.Perform(d, argument);
                return __ret;
            }

            /// <summary>
            /// Reached from slot 50 through Thunks[45]; the hook copies the returned BSize by value
            /// into the native return buffer, so it must not return null.
            /// </summary>
            public override global::Fentato.Interface.BSize MaxSize()
            {
                var __ret = base.MaxSize();
                return __ret;
            }

            /// <summary>
            /// Reached from slot 52 through Thunks[47]; as with MaxSize, a null result makes the
            /// hook throw, because the alignment is copied into the caller's buffer.
            /// </summary>
            public override global::Fentato.Interface.BAlignment LayoutAlignment()
            {
                var __ret = base.LayoutAlignment();
                return __ret;
            }

            /// <summary>
            /// Reached from slot 68 through Thunks[59]; flags defaults to 0 on the managed side.
            /// </summary>
            public override int SetIcon(global::Fentato.Interface.BBitmap icon, uint flags = 0U)
            {
                var __ret = base.SetIcon(icon, flags);
                return __ret;
            }

            /// <summary>
            /// Tears down the binding in an order that matters. A zero __Instance returns at once,
            /// so repeated calls are harmless. The wrapper is unregistered first, so lookups stop
            /// finding it; the native table is put back before the destructor runs, so its virtual
            /// calls do not re-enter the managed hooks; the block is freed only when owned; and the
            /// pointer is cleared last.
            /// </summary>
            protected internal override void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                global::System.WeakReference<global::Fentato.Support.BArchivable> __dummy;
                // TryRemove does not fail when the address is absent. The statement after it
                // writes the captured native table, Tables[0], back at offset 0, replacing
                // whichever managed copy VTableLoader installed.
                global::Fentato.Support.BArchivable.NativeToManagedMap.TryRemove(__Instance, out __dummy);
                *(global::System.IntPtr*) ((IntPtr) __Instance + 0) = __VTables.Tables[0];
                // The native destructor is reached through the table delegate that __VTables
                // returns, not through a P/Invoke entry point; it runs even for wrappers that do
                // not own the block when the caller asks for it, as _dtorDelegateHook does.
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<Fentato.Interface.Delegates.Action___IntPtr>(0, 0, 0)(__Instance);
                // Only blocks allocated by this class through AllocHGlobal are freed here; memory
                // owned elsewhere is left alone after its destructor runs.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Clearing the pointer makes a later Dispose or the finalizer return at the first
                // check.
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// Each conversion builds a brand-new native object from the archive message through
            /// the public constructor, so the result owns its block and must be disposed like any
            /// other instance.
            /// </summary>
            public static implicit operator BRadioButton(global::Fentato.App.BMessage data)
            {
                return new global::Fentato.Interface.BRadioButton((global::Fentato.App.BMessage) data);
            }

            /// <summary>
            /// The native Instantiate creates the object; the pointer is wrapped with saveInstance
            /// true, so hooks can find the wrapper later. The return type is BArchivable, so
            /// callers cast to BRadioButton themselves.
            /// </summary>
            public static global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage data)
            {
                var __ret = global::Fentato.Support.BArchivable.__GetOrCreateInstance(global::Fentato.Interface.BRadioButton.__Internal.Instantiate(ReferenceEquals(data, null) ? global::System.IntPtr.Zero : data.__Instance), true);
                return __ret;
            }

            /// <summary>
            /// The hook delegates are kept in static fields so that they are not garbage-collected
            /// while native tables still hold the function pointers made from them.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

            /// <summary>
            /// Reached when native code destroys an object that carries a managed table (slot 1 or
            /// 77). It finds the wrapper and calls Dispose with both flags true; Dispose restores
            /// the native table first, so the destructor it runs does not come back here.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Dispose(true, true);
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

            /// <summary>
            /// Native-to-managed bridge for Archive: the native data pointer becomes a BMessage
            /// wrapper and the int status goes back unchanged. As with every hook, the instance
            /// must be in the map or __GetInstance throws.
            /// </summary>
            private static int _ArchiveDelegateHook(global::System.IntPtr __instance, global::System.IntPtr data, bool deep)
            {
                var __target = __GetInstance(__instance);
                // Passes false and true as the extra arguments, which in this class's own
                // __GetOrCreateInstance are saveInstance and skipVTables; wrappers made this way
                // for callback arguments are not added to the map and get no managed tables.
                var __dataWrapper = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
                var __ret = __target.Archive(__dataWrapper, deep);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

            /// <summary>
            /// Passes the selector and the raw pointer through unchanged and returns the managed
            /// result to native code.
            /// </summary>
            private static int _PerformDelegateHook(global::System.IntPtr __instance, uint d, global::System.IntPtr argument)
            {
                var __target = __GetInstance(__instance);
                var __ret = __target.Perform(d, argument);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

            /// <summary>
            /// Wraps the archive message and forwards to AllUnarchived; the status from the managed
            /// override is returned to the native caller.
            /// </summary>
            private static int _AllUnarchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var __target = __GetInstance(__instance);
                var __archiveWrapper = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = __target.AllUnarchived(__archiveWrapper);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

            /// <summary>
            /// Same wrapping as the AllUnarchived hook, forwarding to AllArchived.
            /// </summary>
            private static int _AllArchivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr archive)
            {
                var __target = __GetInstance(__instance);
                var __archiveWrapper = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = __target.AllArchived(__archiveWrapper);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;

            /// <summary>
            /// Wraps the incoming message and calls MessageReceived; nothing is returned to native
            /// code.
            /// </summary>
            private static void _MessageReceivedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = __GetInstance(__instance);
                var __messageWrapper = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                __target.MessageReceived(__messageWrapper);
            }

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;

            /// <summary>
            /// The handler pointer is wrapped through BHandler.__GetOrCreateInstance, which reuses
            /// an existing mapped wrapper when there is one.
            /// </summary>
            private static void _SetNextHandlerDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
            {
                var __target = __GetInstance(__instance);
                var __handlerWrapper = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                __target.SetNextHandler(__handlerWrapper);
            }

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;

            /// <summary>
            /// Wraps the filter pointer and forwards it to AddFilter.
            /// </summary>
            private static void _AddFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = __GetInstance(__instance);
                var __filterWrapper = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                __target.AddFilter(__filterWrapper);
            }

            private static global::Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;

            /// <summary>
            /// Wraps the filter and returns the managed bool straight to native code.
            /// </summary>
            private static bool _RemoveFilterDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filter)
            {
                var __target = __GetInstance(__instance);
                var __filterWrapper = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                var __ret = __target.RemoveFilter(__filterWrapper);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;

            /// <summary>
            /// The native filter list pointer is wrapped as a BList before SetFilterList is called.
            /// </summary>
            private static void _SetFilterListDelegateHook(global::System.IntPtr __instance, global::System.IntPtr filters)
            {
                var __target = __GetInstance(__instance);
                var __filtersWrapper = global::Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
                __target.SetFilterList(__filtersWrapper);
            }

            private static global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;

            /// <summary>
            /// Both message pointers are wrapped, property comes through the UTF-8 marshaller, and
            /// the managed result is handed back as a native pointer.
            /// </summary>
            private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int what, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string property)
            {
                var __target = __GetInstance(__instance);
                var __messageWrapper = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __specifierWrapper = global::Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
                var __ret = __target.ResolveSpecifier(__messageWrapper, index, __specifierWrapper, what, property);
                // A null managed result becomes IntPtr.Zero; otherwise the handler's own native
                // address is returned, so the handler must stay alive while native code uses it.
                return (__ret != null) ? __ret.__Instance : global::System.IntPtr.Zero;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;

            /// <summary>
            /// Wraps the message and returns the managed status to native code.
            /// </summary>
            private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = __GetInstance(__instance);
                var __messageWrapper = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __ret = __target.GetSupportedSuites(__messageWrapper);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;

            /// <summary>
            /// Wraps the notice and forwards what unchanged to SendNotices.
            /// </summary>
            private static void _SendNoticesDelegateHook(global::System.IntPtr __instance, uint what, global::System.IntPtr notice)
            {
                var __target = __GetInstance(__instance);
                var __noticeWrapper = global::Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
                __target.SendNotices(what, __noticeWrapper);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _AttachedToWindowDelegateInstance;

            /// <summary>
            /// Hooks with no arguments, such as this one, only look up the wrapper and call the
            /// virtual method.
            /// </summary>
            private static void _AttachedToWindowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.AttachedToWindow();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _AllAttachedDelegateInstance;

            private static void _AllAttachedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.AllAttached();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _DetachedFromWindowDelegateInstance;

            private static void _DetachedFromWindowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.DetachedFromWindow();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _AllDetachedDelegateInstance;

            private static void _AllDetachedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.AllDetached();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawDelegateInstance;

            /// <summary>
            /// The update rectangle arrives as a pointer and is wrapped with
            /// BRect.__GetOrCreateInstance using its default arguments, unlike the message hooks
            /// that pass false and true.
            /// </summary>
            private static void _DrawDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
            {
                var __target = __GetInstance(__instance);
                var __updateRectWrapper = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect);
                __target.Draw(__updateRectWrapper);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseDownDelegateInstance;

            /// <summary>
            /// The point arrives as a pointer to native memory and is wrapped before the call.
            /// </summary>
            private static void _MouseDownDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var __target = __GetInstance(__instance);
                var __whereWrapper = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where);
                __target.MouseDown(__whereWrapper);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseUpDelegateInstance;

            private static void _MouseUpDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var __target = __GetInstance(__instance);
                var __whereWrapper = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where);
                __target.MouseUp(__whereWrapper);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;

            /// <summary>
            /// Combines a wrapped point, a plain uint code and a wrapped drag message in one call
            /// to MouseMoved.
            /// </summary>
            private static void _MouseMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr where, uint code, global::System.IntPtr dragMessage)
            {
                var __target = __GetInstance(__instance);
                var __whereWrapper = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where);
                var __dragMessageWrapper = global::Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, true);
                __target.MouseMoved(__whereWrapper, code, __dragMessageWrapper);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;

            private static void _WindowActivatedDelegateHook(global::System.IntPtr __instance, bool active)
            {
                var __target = __GetInstance(__instance);
                __target.WindowActivated(active);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;

            /// <summary>
            /// KeyDown and KeyUp use the same delegate type: a UTF-8 marshalled string plus a byte
            /// count.
            /// </summary>
            private static void _KeyDownDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
            {
                var __target = __GetInstance(__instance);
                __target.KeyDown(bytes, numBytes);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;

            private static void _KeyUpDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
            {
                var __target = __GetInstance(__instance);
                __target.KeyUp(bytes, numBytes);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _PulseDelegateInstance;

            private static void _PulseDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Pulse();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;

            private static void _FrameMovedDelegateHook(global::System.IntPtr __instance, global::System.IntPtr newPosition)
            {
                var __target = __GetInstance(__instance);
                var __newPositionWrapper = global::Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition);
                __target.FrameMoved(__newPositionWrapper);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;

            /// <summary>
            /// Floats are passed by value, so no wrapping is needed here.
            /// </summary>
            private static void _FrameResizedDelegateHook(global::System.IntPtr __instance, float newWidth, float newHeight)
            {
                var __target = __GetInstance(__instance);
                __target.FrameResized(newWidth, newHeight);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;

            private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr __instance, global::System.IntPtr scrollView)
            {
                var __target = __GetInstance(__instance);
                // The scroll view pointer is wrapped with the same false and true arguments as the
                // message hooks.
                var __scrollViewWrapper = global::Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, true);
                __target.TargetedByScrollView(__scrollViewWrapper);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;

            private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr __instance, global::System.IntPtr region)
            {
                var __target = __GetInstance(__instance);
                var __regionWrapper = global::Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, true);
                __target.ConstrainClippingRegion(__regionWrapper);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;

            /// <summary>
            /// The drawing mode arrives as an enum value and is passed on without conversion.
            /// </summary>
            private static void _SetDrawingModeDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.DrawingMode mode)
            {
                var __target = __GetInstance(__instance);
                __target.SetDrawingMode(mode);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;

            private static void _SetPenSizeDelegateHook(global::System.IntPtr __instance, float size)
            {
                var __target = __GetInstance(__instance);
                __target.SetPenSize(size);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetViewColorDelegateInstance;

            /// <summary>
            /// The color arrives by value as RgbColor.__Internal and is turned into a managed
            /// RgbColor with __CreateInstance; the high- and low-color hooks below do the same.
            /// </summary>
            private static void _SetViewColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = __GetInstance(__instance);
                __target.SetViewColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetHighColorDelegateInstance;

            private static void _SetHighColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = __GetInstance(__instance);
                __target.SetHighColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetLowColorDelegateInstance;

            private static void _SetLowColorDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = __GetInstance(__instance);
                __target.SetLowColor(global::Fentato.Interface.RgbColor.__CreateInstance(color));
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint _SetFontDelegateInstance;

            /// <summary>
            /// The font arrives as a pointer and is wrapped with defaults; mask is passed
            /// unchanged.
            /// </summary>
            private static void _SetFontDelegateHook(global::System.IntPtr __instance, global::System.IntPtr font, uint mask)
            {
                var __target = __GetInstance(__instance);
                var __fontWrapper = global::Fentato.Interface.BFont.__GetOrCreateInstance(font);
                __target.SetFont(__fontWrapper, mask);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetFlagsDelegateInstance;

            private static void _SetFlagsDelegateHook(global::System.IntPtr __instance, uint flags)
            {
                var __target = __GetInstance(__instance);
                __target.SetFlags(flags);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetResizingModeDelegateInstance;

            private static void _SetResizingModeDelegateHook(global::System.IntPtr __instance, uint mode)
            {
                var __target = __GetInstance(__instance);
                __target.SetResizingMode(mode);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ScrollTo_1DelegateInstance;

            private static void _ScrollTo_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr where)
            {
                var __target = __GetInstance(__instance);
                var __whereWrapper = global::Fentato.Interface.BPoint.__GetOrCreateInstance(where);
                __target.ScrollTo(__whereWrapper);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _MakeFocusDelegateInstance;

            private static void _MakeFocusDelegateHook(global::System.IntPtr __instance, bool focus)
            {
                var __target = __GetInstance(__instance);
                __target.MakeFocus(focus);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _ShowDelegateInstance;

            private static void _ShowDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Show();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _HideDelegateInstance;

            private static void _HideDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.Hide();
            }

            /// <summary>
            /// Its hook, _GetPreferredSizeDelegateHook, is declared further down after __VTables,
            /// because it takes raw float pointers.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;

            private static void _ResizeToPreferredDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.ResizeToPreferred();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;

            private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr __instance, global::System.IntPtr updateRect)
            {
                var __target = __GetInstance(__instance);
                var __updateRectWrapper = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect);
                __target.DrawAfterChildren(__updateRectWrapper);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MinSizeDelegateInstance;

            private static void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                var __ret = __target.MinSize();
                // A null result cannot be copied into the caller's buffer, so it is reported as an
                // exception instead. The following statement copies the BSize.__Internal bytes
                // from the result's native block into @return.
                if (ReferenceEquals(__ret, null))
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *((global::Fentato.Interface.BSize.__Internal*) @return) = *((global::Fentato.Interface.BSize.__Internal*) __ret.__Instance);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MaxSizeDelegateInstance;

            /// <summary>
            /// Same return-buffer pattern as MinSize, for MaxSize.
            /// </summary>
            private static void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                var __ret = __target.MaxSize();
                if (ReferenceEquals(__ret, null))
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *((global::Fentato.Interface.BSize.__Internal*) @return) = *((global::Fentato.Interface.BSize.__Internal*) __ret.__Instance);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;

            /// <summary>
            /// Same return-buffer pattern, for PreferredSize.
            /// </summary>
            private static void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                var __ret = __target.PreferredSize();
                if (ReferenceEquals(__ret, null))
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *((global::Fentato.Interface.BSize.__Internal*) @return) = *((global::Fentato.Interface.BSize.__Internal*) __ret.__Instance);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;

            /// <summary>
            /// Same pattern, but the bytes copied are BAlignment.__Internal rather than BSize.
            /// </summary>
            private static void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                var __ret = __target.LayoutAlignment();
                if (ReferenceEquals(__ret, null))
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *((global::Fentato.Interface.BAlignment.__Internal*) @return) = *((global::Fentato.Interface.BAlignment.__Internal*) __ret.__Instance);
            }

            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr _HasHeightForWidthDelegateInstance;

            /// <summary>
            /// Returns the managed bool straight to native code.
            /// </summary>
            private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                var __ret = __target.HasHeightForWidth();
                return __ret;
            }

            /// <summary>
            /// Its hook, _GetHeightForWidthDelegateHook, is declared after __VTables and writes
            /// through three float pointers.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;

            /// <summary>
            /// The layout pointer is wrapped with BLayout.__GetOrCreateInstance defaults before
            /// SetLayout is called.
            /// </summary>
            private static void _SetLayoutDelegateHook(global::System.IntPtr __instance, global::System.IntPtr layout)
            {
                var __target = __GetInstance(__instance);
                var __layoutWrapper = global::Fentato.Interface.BLayout.__GetOrCreateInstance(layout);
                __target.SetLayout(__layoutWrapper);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;

            private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr __instance, bool descendants)
            {
                var __target = __GetInstance(__instance);
                __target.LayoutInvalidated(descendants);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _DoLayoutDelegateInstance;

            private static void _DoLayoutDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.DoLayout();
            }

            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;

            /// <summary>
            /// The point arrives by value as BPoint.__Internal, while the tooltip arrives as a
            /// pointer to a pointer.
            /// </summary>
            private static bool _GetToolTipAtDelegateHook(global::System.IntPtr __instance, global::Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
            {
                var __target = __GetInstance(__instance);
                // A zero _tip gives a zero tooltip pointer; otherwise it is dereferenced once to
                // reach the BToolTip that native code is currently holding.
                var ___tipWrapper = global::Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == global::System.IntPtr.Zero ? global::System.IntPtr.Zero : *(global::System.IntPtr*) _tip);
                var __ret = __target.GetToolTipAt(global::Fentato.Interface.BPoint.__CreateInstance(point), ___tipWrapper);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _LayoutChangedDelegateInstance;

            private static void _LayoutChangedDelegateHook(global::System.IntPtr __instance)
            {
                var __target = __GetInstance(__instance);
                __target.LayoutChanged();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8 _SetLabelDelegateInstance;

            /// <summary>
            /// The label string is converted from UTF-8 by the marshaller before SetLabel receives
            /// it.
            /// </summary>
            private static void _SetLabelDelegateHook(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string @string)
            {
                var __target = __GetInstance(__instance);
                __target.SetLabel(@string);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_int _SetValueDelegateInstance;

            /// <summary>
            /// Forwards the int unchanged; this is the native entry point behind the SetValue
            /// override above.
            /// </summary>
            private static void _SetValueDelegateHook(global::System.IntPtr __instance, int value)
            {
                var __target = __GetInstance(__instance);
                __target.SetValue(value);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _SetEnabledDelegateInstance;

            private static void _SetEnabledDelegateHook(global::System.IntPtr __instance, bool enabled)
            {
                var __target = __GetInstance(__instance);
                __target.SetEnabled(enabled);
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _InvokeDelegateInstance;

            /// <summary>
            /// Serves both slot 67 and slot 82, since Thunks[58] is placed in both.
            /// </summary>
            private static int _InvokeDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = __GetInstance(__instance);
                var __messageWrapper = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __ret = __target.Invoke(__messageWrapper);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_uint _SetIconDelegateInstance;

            /// <summary>
            /// Wraps the bitmap pointer and returns the managed status.
            /// </summary>
            private static int _SetIconDelegateHook(global::System.IntPtr __instance, global::System.IntPtr icon, uint flags)
            {
                var __target = __GetInstance(__instance);
                var __iconWrapper = global::Fentato.Interface.BBitmap.__GetOrCreateInstance(icon, false, true);
                var __ret = __target.SetIcon(__iconWrapper, flags);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetMessageDelegateInstance;

            /// <summary>
            /// Wraps the message and returns the status from SetMessage.
            /// </summary>
            private static int _SetMessageDelegateHook(global::System.IntPtr __instance, global::System.IntPtr message)
            {
                var __target = __GetInstance(__instance);
                var __messageWrapper = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __ret = __target.SetMessage(__messageWrapper);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr___IntPtr _SetTargetDelegateInstance;

            /// <summary>
            /// Both the handler and the looper are wrapped, and the overload of SetTarget taking
            /// two arguments is called.
            /// </summary>
            private static int _SetTargetDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler, global::System.IntPtr looper)
            {
                var __target = __GetInstance(__instance);
                var __handlerWrapper = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                var __looperWrapper = global::Fentato.App.BLooper.__GetOrCreateInstance(looper, false, true);
                var __ret = __target.SetTarget(__handlerWrapper, __looperWrapper);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetTarget_1DelegateInstance;

            /// <summary>
            /// The messenger is wrapped with BMessenger defaults and the single-argument SetTarget
            /// overload is called.
            /// </summary>
            private static int _SetTarget_1DelegateHook(global::System.IntPtr __instance, global::System.IntPtr messenger)
            {
                var __target = __GetInstance(__instance);
                var __messengerWrapper = global::Fentato.App.BMessenger.__GetOrCreateInstance(messenger);
                var __ret = __target.SetTarget(__messengerWrapper);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Func_int___IntPtr___IntPtr _SetHandlerForReplyDelegateInstance;

            /// <summary>
            /// Wraps the handler and returns the status from SetHandlerForReply.
            /// </summary>
            private static int _SetHandlerForReplyDelegateHook(global::System.IntPtr __instance, global::System.IntPtr handler)
            {
                var __target = __GetInstance(__instance);
                var __handlerWrapper = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                var __ret = __target.SetHandlerForReply(__handlerWrapper);
                return __ret;
            }

            /// <summary>
            /// Table information for this instance, used by Dispose to restore the native table and
            /// to find the destructor delegate.
            /// </summary>
            internal override CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    // On first use, reads the vtable pointer at offset 0 and keeps it as
                    // Tables[0]. Read before any swap, this is the native table; read after
                    // SetupVTables has swapped it, it would be the managed copy.
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new [] {
                            *(global::System.IntPtr*)((IntPtr) __Instance + 0)
                        };
                    return __vtables;
                }
                // SetupVTables stores the loader's shared VTables here, so all set-up instances
                // end up with the same captured native table.
                set => __vtables = value;
            }

            /// <summary>
            /// The float pointers are dereferenced into refs, so the managed override writes
            /// directly into the native caller's variables; for example, an override that sets
            /// _width to 120 leaves 120 in the native width.
            /// </summary>
            private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
            {
                var __target = BRadioButton.__GetInstance(__instance);
                __target.GetPreferredSize(ref *_width, ref *_height);
            }

            /// <summary>
            /// width comes by value, while min, max and preferred come as pointers turned into
            /// refs, so the managed override fills all three native outputs in place.
            /// </summary>
            private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
            {
                var __target = BRadioButton.__GetInstance(__instance);
                __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
            }

            /// <summary>
            /// Builds the managed table copies once per process and installs one of them into each
            /// instance that asks; all instances share the same two copies and the same captured
            /// native table.
            /// </summary>
            internal static class VTableLoader
            {
                /// <summary>
                /// volatile so that the flag read outside the lock in SetupVTables sees the write
                /// made inside it by another thread.
                /// </summary>
                private static volatile bool initialized;
                /// <summary>
                /// Holds the full managed table; it is also used as the lock object.
                /// </summary>
                private static unsafe readonly global::System.IntPtr*[] ManagedVTables = new global::System.IntPtr*[1];
                /// <summary>
                /// Holds the copy in which only the destructor slots are redirected; exact
                /// BRadioButton instances get this one.
                /// </summary>
                private static unsafe readonly global::System.IntPtr*[] ManagedVTablesDtorOnly = new global::System.IntPtr*[1];
                /// <summary>
                /// Sixty-four native-callable function pointers, one for each hook, in the order
                /// the static constructor assigns them.
                /// </summary>
                private static readonly global::System.IntPtr[] Thunks = new global::System.IntPtr[64];
                private static CppSharp.Runtime.VTables VTables;
                /// <summary>
                /// Passed to every CloneTable call; because the list is static and readonly, the
                /// handles it receives stay reachable for as long as the process runs.
                /// </summary>
                private static readonly global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles = new global::System.Collections.Generic.List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                /// <summary>
                /// The runtime runs this once before the first use of VTableLoader, so the hooks
                /// and thunks exist before SetupVTables can copy them into a table.
                /// </summary>
                static VTableLoader()
                {
                    // The delegate fields start null, so += here works as a plain assignment; each
                    // field is set only in this constructor.
                    global::Fentato.Interface.BRadioButton._dtorDelegateInstance += _dtorDelegateHook;
                    global::Fentato.Interface.BRadioButton._ArchiveDelegateInstance += _ArchiveDelegateHook;
                    global::Fentato.Interface.BRadioButton._PerformDelegateInstance += _PerformDelegateHook;
                    global::Fentato.Interface.BRadioButton._AllUnarchivedDelegateInstance += _AllUnarchivedDelegateHook;
                    global::Fentato.Interface.BRadioButton._AllArchivedDelegateInstance += _AllArchivedDelegateHook;
                    global::Fentato.Interface.BRadioButton._MessageReceivedDelegateInstance += _MessageReceivedDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetNextHandlerDelegateInstance += _SetNextHandlerDelegateHook;
                    global::Fentato.Interface.BRadioButton._AddFilterDelegateInstance += _AddFilterDelegateHook;
                    global::Fentato.Interface.BRadioButton._RemoveFilterDelegateInstance += _RemoveFilterDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetFilterListDelegateInstance += _SetFilterListDelegateHook;
                    global::Fentato.Interface.BRadioButton._ResolveSpecifierDelegateInstance += _ResolveSpecifierDelegateHook;
                    global::Fentato.Interface.BRadioButton._GetSupportedSuitesDelegateInstance += _GetSupportedSuitesDelegateHook;
                    global::Fentato.Interface.BRadioButton._SendNoticesDelegateInstance += _SendNoticesDelegateHook;
                    global::Fentato.Interface.BRadioButton._AttachedToWindowDelegateInstance += _AttachedToWindowDelegateHook;
                    global::Fentato.Interface.BRadioButton._AllAttachedDelegateInstance += _AllAttachedDelegateHook;
                    global::Fentato.Interface.BRadioButton._DetachedFromWindowDelegateInstance += _DetachedFromWindowDelegateHook;
                    global::Fentato.Interface.BRadioButton._AllDetachedDelegateInstance += _AllDetachedDelegateHook;
                    global::Fentato.Interface.BRadioButton._DrawDelegateInstance += _DrawDelegateHook;
                    global::Fentato.Interface.BRadioButton._MouseDownDelegateInstance += _MouseDownDelegateHook;
                    global::Fentato.Interface.BRadioButton._MouseUpDelegateInstance += _MouseUpDelegateHook;
                    global::Fentato.Interface.BRadioButton._MouseMovedDelegateInstance += _MouseMovedDelegateHook;
                    global::Fentato.Interface.BRadioButton._WindowActivatedDelegateInstance += _WindowActivatedDelegateHook;
                    global::Fentato.Interface.BRadioButton._KeyDownDelegateInstance += _KeyDownDelegateHook;
                    global::Fentato.Interface.BRadioButton._KeyUpDelegateInstance += _KeyUpDelegateHook;
                    global::Fentato.Interface.BRadioButton._PulseDelegateInstance += _PulseDelegateHook;
                    global::Fentato.Interface.BRadioButton._FrameMovedDelegateInstance += _FrameMovedDelegateHook;
                    global::Fentato.Interface.BRadioButton._FrameResizedDelegateInstance += _FrameResizedDelegateHook;
                    global::Fentato.Interface.BRadioButton._TargetedByScrollViewDelegateInstance += _TargetedByScrollViewDelegateHook;
                    global::Fentato.Interface.BRadioButton._ConstrainClippingRegionDelegateInstance += _ConstrainClippingRegionDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetDrawingModeDelegateInstance += _SetDrawingModeDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetPenSizeDelegateInstance += _SetPenSizeDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetViewColorDelegateInstance += _SetViewColorDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetHighColorDelegateInstance += _SetHighColorDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetLowColorDelegateInstance += _SetLowColorDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetFontDelegateInstance += _SetFontDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetFlagsDelegateInstance += _SetFlagsDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetResizingModeDelegateInstance += _SetResizingModeDelegateHook;
                    global::Fentato.Interface.BRadioButton._ScrollTo_1DelegateInstance += _ScrollTo_1DelegateHook;
                    global::Fentato.Interface.BRadioButton._MakeFocusDelegateInstance += _MakeFocusDelegateHook;
                    global::Fentato.Interface.BRadioButton._ShowDelegateInstance += _ShowDelegateHook;
                    global::Fentato.Interface.BRadioButton._HideDelegateInstance += _HideDelegateHook;
                    global::Fentato.Interface.BRadioButton._GetPreferredSizeDelegateInstance += _GetPreferredSizeDelegateHook;
                    global::Fentato.Interface.BRadioButton._ResizeToPreferredDelegateInstance += _ResizeToPreferredDelegateHook;
                    global::Fentato.Interface.BRadioButton._DrawAfterChildrenDelegateInstance += _DrawAfterChildrenDelegateHook;
                    global::Fentato.Interface.BRadioButton._MinSizeDelegateInstance += _MinSizeDelegateHook;
                    global::Fentato.Interface.BRadioButton._MaxSizeDelegateInstance += _MaxSizeDelegateHook;
                    global::Fentato.Interface.BRadioButton._PreferredSizeDelegateInstance += _PreferredSizeDelegateHook;
                    global::Fentato.Interface.BRadioButton._LayoutAlignmentDelegateInstance += _LayoutAlignmentDelegateHook;
                    global::Fentato.Interface.BRadioButton._HasHeightForWidthDelegateInstance += _HasHeightForWidthDelegateHook;
                    global::Fentato.Interface.BRadioButton._GetHeightForWidthDelegateInstance += _GetHeightForWidthDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetLayoutDelegateInstance += _SetLayoutDelegateHook;
                    global::Fentato.Interface.BRadioButton._LayoutInvalidatedDelegateInstance += _LayoutInvalidatedDelegateHook;
                    global::Fentato.Interface.BRadioButton._DoLayoutDelegateInstance += _DoLayoutDelegateHook;
                    global::Fentato.Interface.BRadioButton._GetToolTipAtDelegateInstance += _GetToolTipAtDelegateHook;
                    global::Fentato.Interface.BRadioButton._LayoutChangedDelegateInstance += _LayoutChangedDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetLabelDelegateInstance += _SetLabelDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetValueDelegateInstance += _SetValueDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetEnabledDelegateInstance += _SetEnabledDelegateHook;
                    global::Fentato.Interface.BRadioButton._InvokeDelegateInstance += _InvokeDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetIconDelegateInstance += _SetIconDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetMessageDelegateInstance += _SetMessageDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetTargetDelegateInstance += _SetTargetDelegateHook;
                    global::Fentato.Interface.BRadioButton._SetTarget_1DelegateInstance += _SetTarget_1DelegateHook;
                    global::Fentato.Interface.BRadioButton._SetHandlerForReplyDelegateInstance += _SetHandlerForReplyDelegateHook;
                    // Each delegate becomes a native function pointer. The index here is the thunk
                    // number used below, not the table slot: Thunks[0] is the destructor hook and
                    // Thunks[58] is Invoke.
                    Thunks[0] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._dtorDelegateInstance);
                    Thunks[1] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._ArchiveDelegateInstance);
                    Thunks[2] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._PerformDelegateInstance);
                    Thunks[3] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._AllUnarchivedDelegateInstance);
                    Thunks[4] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._AllArchivedDelegateInstance);
                    Thunks[5] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._MessageReceivedDelegateInstance);
                    Thunks[6] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetNextHandlerDelegateInstance);
                    Thunks[7] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._AddFilterDelegateInstance);
                    Thunks[8] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._RemoveFilterDelegateInstance);
                    Thunks[9] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetFilterListDelegateInstance);
                    Thunks[10] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._ResolveSpecifierDelegateInstance);
                    Thunks[11] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._GetSupportedSuitesDelegateInstance);
                    Thunks[12] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SendNoticesDelegateInstance);
                    Thunks[13] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._AttachedToWindowDelegateInstance);
                    Thunks[14] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._AllAttachedDelegateInstance);
                    Thunks[15] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._DetachedFromWindowDelegateInstance);
                    Thunks[16] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._AllDetachedDelegateInstance);
                    Thunks[17] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._DrawDelegateInstance);
                    Thunks[18] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._MouseDownDelegateInstance);
                    Thunks[19] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._MouseUpDelegateInstance);
                    Thunks[20] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._MouseMovedDelegateInstance);
                    Thunks[21] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._WindowActivatedDelegateInstance);
                    Thunks[22] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._KeyDownDelegateInstance);
                    Thunks[23] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._KeyUpDelegateInstance);
                    Thunks[24] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._PulseDelegateInstance);
                    Thunks[25] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._FrameMovedDelegateInstance);
                    Thunks[26] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._FrameResizedDelegateInstance);
                    Thunks[27] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._TargetedByScrollViewDelegateInstance);
                    Thunks[28] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._ConstrainClippingRegionDelegateInstance);
                    Thunks[29] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetDrawingModeDelegateInstance);
                    Thunks[30] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetPenSizeDelegateInstance);
                    Thunks[31] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetViewColorDelegateInstance);
                    Thunks[32] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetHighColorDelegateInstance);
                    Thunks[33] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetLowColorDelegateInstance);
                    Thunks[34] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetFontDelegateInstance);
                    Thunks[35] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetFlagsDelegateInstance);
                    Thunks[36] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetResizingModeDelegateInstance);
                    Thunks[37] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._ScrollTo_1DelegateInstance);
                    Thunks[38] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._MakeFocusDelegateInstance);
                    Thunks[39] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._ShowDelegateInstance);
                    Thunks[40] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._HideDelegateInstance);
                    Thunks[41] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._GetPreferredSizeDelegateInstance);
                    Thunks[42] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._ResizeToPreferredDelegateInstance);
                    Thunks[43] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._DrawAfterChildrenDelegateInstance);
                    Thunks[44] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._MinSizeDelegateInstance);
                    Thunks[45] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._MaxSizeDelegateInstance);
                    Thunks[46] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._PreferredSizeDelegateInstance);
                    Thunks[47] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._LayoutAlignmentDelegateInstance);
                    Thunks[48] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._HasHeightForWidthDelegateInstance);
                    Thunks[49] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._GetHeightForWidthDelegateInstance);
                    Thunks[50] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetLayoutDelegateInstance);
                    Thunks[51] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._LayoutInvalidatedDelegateInstance);
                    Thunks[52] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._DoLayoutDelegateInstance);
                    Thunks[53] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._GetToolTipAtDelegateInstance);
                    Thunks[54] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._LayoutChangedDelegateInstance);
                    Thunks[55] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetLabelDelegateInstance);
                    Thunks[56] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetValueDelegateInstance);
                    Thunks[57] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetEnabledDelegateInstance);
                    Thunks[58] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._InvokeDelegateInstance);
                    Thunks[59] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetIconDelegateInstance);
                    Thunks[60] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetMessageDelegateInstance);
                    Thunks[61] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetTargetDelegateInstance);
                    Thunks[62] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetTarget_1DelegateInstance);
                    Thunks[63] = Marshal.GetFunctionPointerForDelegate(global::Fentato.Interface.BRadioButton._SetHandlerForReplyDelegateInstance);
                }

                /// <summary>
                /// Returns the shared VTables and writes a managed table pointer at offset 0 of
                /// instance. The first call also captures the native table from that instance, so
                /// the first instance passed in must still carry its native table pointer.
                /// </summary>
                public static unsafe CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
                {
                    if (!initialized)
                    {
                        // Double-checked locking: the flag is tested again inside the lock, so if
                        // two threads arrive together only one builds the tables.
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // Captures the native table pointer from the first instance;
                                // Dispose later writes this value back into each instance before
                                // its destructor runs.
                                VTables.Tables = new [] {
                                    *(global::System.IntPtr*)((IntPtr) instance + 0)
                                };
                                // One array of delegates per table; only table 0 exists here.
                                VTables.Methods = new System.Delegate[1][];
                                // The destructor-only copy: after CloneTable, only slots 1 and 77
                                // are overwritten, both with the destructor thunk.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 88, 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];
                                ManagedVTablesDtorOnly[0][77] = Thunks[0];
                                // The full copy comes from the same CloneTable call and is then
                                // overwritten slot by slot with thunks; slot 0 is left as
                                // CloneTable returned it.
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 88, 2);
                                // Slots map to thunks with gaps: slots 1 to 5 take thunks 0 to 4,
                                // then slot 7 takes Thunks[5], because slot 6 is not overwritten.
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
                                // Slots 15, 16 and 17 are skipped, so slot 18 takes Thunks[13],
                                // AttachedToWindow, and from here slot minus 5 gives the thunk
                                // number up to slot 59.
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
                                // Slots 60 to 63 are skipped, so slot 64 takes Thunks[55],
                                // SetLabel; slots 64 to 68 take thunks 55 to 59.
                                ManagedVTables[0][64] = Thunks[55];
                                ManagedVTables[0][65] = Thunks[56];
                                ManagedVTables[0][66] = Thunks[57];
                                ManagedVTables[0][67] = Thunks[58];
                                ManagedVTables[0][68] = Thunks[59];
                                // Slot 77 takes the destructor thunk again, as in the
                                // destructor-only copy; slots 69 to 76 are not overwritten.
                                ManagedVTables[0][77] = Thunks[0];
                                // Slots 78 to 81 take thunks 60 to 63, the SetMessage, both
                                // SetTarget and SetHandlerForReply hooks.
                                ManagedVTables[0][78] = Thunks[60];
                                ManagedVTables[0][79] = Thunks[61];
                                ManagedVTables[0][80] = Thunks[62];
                                ManagedVTables[0][81] = Thunks[63];
                                // Slot 82 reuses Thunks[58], so this slot and slot 67 both reach
                                // the Invoke hook; slots 83 to 87 are not overwritten.
                                ManagedVTables[0][82] = Thunks[58];
                                // Allocates an empty 88-entry delegate array for table 0.
                                VTables.Methods[0] = new System.Delegate[88];
                                // Set last, after both copies are complete, so that a thread
                                // passing the unlocked check never sees half-built tables.
                                initialized = true;
                            }
                        }
                    }
                    // Each call swaps the instance's pointer at offset 0, including calls made
                    // after initialization; the choice between the two copies is made per
                    // instance.
                    if (destructorOnly)
                        *(global::System.IntPtr*)((IntPtr) instance + 0) = (global::System.IntPtr) ManagedVTablesDtorOnly[0];
                    else
                        *(global::System.IntPtr*)((IntPtr) instance + 0) = (global::System.IntPtr) ManagedVTables[0];
                    // The same shared VTables object is returned to every caller, and it holds the
                    // native table captured from the first instance.
                    return VTables;
                }
            }

            /// <summary>
            /// Installs managed tables only while __VTables reports IsTransient; after that,
            /// further calls leave the instance's table pointer as it is.
            /// </summary>
            internal override void SetupVTables(bool destructorOnly = false)
            {
                // The property getter captures this instance's current table pointer first if it
                // has not been read yet; the loader's shared VTables then replaces it.
                if (__VTables.IsTransient)
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }
        }
    }
}
