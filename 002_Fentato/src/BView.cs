/*
 * Lays out the memory of a native view object and declares the native entry points that act on it,
 * so managed code can drive a native view through a raw instance pointer. The __Internal struct
 * lists the native fields in order and fixes its size at 272 bytes, so a buffer of that size can
 * hold a view that one of the ctor entries builds in place. Most later entries take that instance
 * pointer as their first argument, or as their second when a result buffer comes first. The be
 * library serves most calls, while a few colour and scrolling setters come from FentatoGlue.
 * Geometry values cross as addresses of their own __Internal buffers, and geometry results are
 * written into a buffer the caller passes ahead of the instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Interface
    {
        public unsafe partial class BView : Fentato.App.BHandler, IDisposable
        {
            [StructLayout(LayoutKind.Sequential, Size = 272)]
            public partial struct __Internal
            {
                /// <summary>
                /// Pointer-sized slot at offset zero. With sequential layout, fields sit in
                /// declaration order at natural alignment, so removing, adding or reordering any
                /// field here moves the later fields away from the offsets the native class uses.
                /// </summary>
                internal global::System.IntPtr vptr_BArchivable;

                /// <summary>
                /// Four-byte int at offset 8 in a 64-bit process, since it directly follows the
                /// 8-byte leading pointer; in a 32-bit process it sits at offset 4 instead.
                /// </summary>
                internal int fArchivingToken;

                /// <summary>
                /// Four-byte slot that makes the preceding pair fill bytes 8 to 16 in a 64-bit
                /// process, so fToken begins at 16. No entry in this struct reads it, but deleting
                /// it would pull fToken and the later fields four bytes toward the start.
                /// </summary>
                internal uint _reserved;

                /// <summary>
                /// Ends at offset 20 in a 64-bit process, so sequential layout adds four bytes of
                /// padding before fName and starts that pointer at the 8-aligned offset 24.
                /// </summary>
                internal int fToken;

                /// <summary>
                /// Holds only the address of the native name text, not a managed string. Reading
                /// the name means marshalling from this pointer by hand, which is why the ctor and
                /// FindView entries pass names through the UTF-8 marshaler and don't touch this
                /// field.
                /// </summary>
                internal global::System.IntPtr fName;

                /// <summary>
                /// Plain address copied as a number; the struct never follows it, so holding a copy
                /// of this value keeps nothing alive on the native side.
                /// </summary>
                internal global::System.IntPtr fLooper;

                /// <summary>
                /// Another pointer-sized link, kept in the same position so the offsets of the
                /// fields after it still line up.
                /// </summary>
                internal global::System.IntPtr fNextHandler;

                /// <summary>
                /// Pointer-sized slot between the handler links; like the other IntPtr fields it
                /// holds an address, and nothing here follows it.
                /// </summary>
                internal global::System.IntPtr fFilters;

                /// <summary>
                /// Last of the four consecutive pointers that follow fName. In a 64-bit process
                /// these four fill bytes 32 to 64, so this slot ends at 64.
                /// </summary>
                internal global::System.IntPtr fObserverList;

                /// <summary>
                /// Field stored inline by value, so its type's own size sets how far every field
                /// from _unused_int1 onward is pushed back. It must stay directly after
                /// fObserverList.
                /// </summary>
                internal global::Fentato.Interface.BView.__Internal.cs _reserved1;

                /// <summary>
                /// Four-byte int kept for layout only; nothing in these declarations reads it, but
                /// removing it would shift fFlags and the rest.
                /// </summary>
                internal int _unused_int1;

                /// <summary>
                /// Unsigned 32-bit value, the same width as the flags argument of the ctor entries
                /// and the result of the Flags entry.
                /// </summary>
                internal uint fFlags;

                /// <summary>
                /// Embedded by value, not as a pointer, so the struct includes the full size of
                /// BPoint.__Internal here. A change to that type's layout also moves fOwner and
                /// every field after it.
                /// </summary>
                internal global::Fentato.Interface.BPoint.__Internal fParentOffset;

                /// <summary>
                /// Start of five pointer fields that follow fParentOffset. Each is a bare address;
                /// none is tracked or released from the managed side.
                /// </summary>
                internal global::System.IntPtr fOwner;

                /// <summary>
                /// Address-sized field of the same kind that the Parent entry returns; the entry
                /// and the field are separate reads, and nothing here keeps them in step.
                /// </summary>
                internal global::System.IntPtr fParent;

                /// <summary>
                /// Sibling link stored as a raw address, the same representation the NextSibling
                /// entry returns.
                /// </summary>
                internal global::System.IntPtr fNextSibling;

                /// <summary>
                /// Sibling link stored as a raw address, the same representation the
                /// PreviousSibling entry returns.
                /// </summary>
                internal global::System.IntPtr fPreviousSibling;

                /// <summary>
                /// Address of the first child as a plain IntPtr. CountChildren and ChildAt give
                /// indexed access through the entry points instead of walking this field.
                /// </summary>
                internal global::System.IntPtr fFirstChild;

                /// <summary>
                /// Two-byte short. Together with the two one-byte fields after it, it fills four
                /// bytes, after which sequential layout pads up to the next pointer alignment
                /// before fCurrentPicture.
                /// </summary>
                internal short fShowLevel;

                /// <summary>
                /// Stored as byte rather than C# bool, because a bool field in a marshalled struct
                /// defaults to a four-byte Win32 BOOL and would widen the field from one byte to
                /// four.
                /// </summary>
                internal byte fTopLevelView;

                /// <summary>
                /// One-byte flag kept as byte for the same width reason as fTopLevelView; it shares
                /// the four-byte group that starts at fShowLevel.
                /// </summary>
                internal byte fNoISInteraction;

                /// <summary>
                /// Pointer-aligned address that starts a run of four pointer fields after the
                /// short-and-bytes group.
                /// </summary>
                internal global::System.IntPtr fCurrentPicture;

                /// <summary>
                /// Raw address kept in place for the layout; the picture entries below never take
                /// it as an argument.
                /// </summary>
                internal global::System.IntPtr fCommArray;

                /// <summary>
                /// Address slot for the vertical scroller, the same kind of value the ScrollBar
                /// entry returns when asked for a direction.
                /// </summary>
                internal global::System.IntPtr fVerScroller;

                /// <summary>
                /// Horizontal counterpart of fVerScroller, also a bare pointer-sized address.
                /// </summary>
                internal global::System.IntPtr fHorScroller;

                /// <summary>
                /// First of four one-byte fields that together fill four bytes before the
                /// pointer-aligned fState.
                /// </summary>
                internal byte fIsPrinting;

                /// <summary>
                /// One-byte flag; like the other byte fields it stores the native one-byte bool
                /// width, where zero is false and any nonzero byte is true.
                /// </summary>
                internal byte fAttached;

                /// <summary>
                /// Unused one-byte slot that keeps the four-byte group complete, so fState's
                /// alignment padding stays as the native layout expects.
                /// </summary>
                internal byte _unused_bool1;

                /// <summary>
                /// Last byte of the four-byte group; removing it changes the amount of padding
                /// inserted before fState.
                /// </summary>
                internal byte _unused_bool2;

                /// <summary>
                /// Pointer-sized address following the byte group; on 64-bit it is aligned to 8
                /// bytes.
                /// </summary>
                internal global::System.IntPtr fState;

                /// <summary>
                /// Embedded BRect stored inline, so the struct carries the whole rectangle here;
                /// the Bounds entry returns its rectangle through a separate result buffer, not by
                /// exposing this field.
                /// </summary>
                internal global::Fentato.Interface.BRect.__Internal fBounds;

                /// <summary>
                /// Pointer field between the embedded rectangle and the event fields.
                /// </summary>
                internal global::System.IntPtr fShelf;

                /// <summary>
                /// Unsigned 32-bit mask, the same width the SetEventMask mask argument and the
                /// EventMask result use.
                /// </summary>
                internal uint fEventMask;

                /// <summary>
                /// Unsigned 32-bit options value, the same type as the options argument of
                /// SetEventMask.
                /// </summary>
                internal uint fEventOptions;

                /// <summary>
                /// Unsigned 32-bit options value, the same type as the options argument of
                /// SetMouseEventMask.
                /// </summary>
                internal uint fMouseEventOptions;

                /// <summary>
                /// Pointer-sized address; after three uint fields sequential layout may insert four
                /// bytes of padding so this field starts on an 8-byte boundary in a 64-bit process.
                /// </summary>
                internal global::System.IntPtr fLayoutData;

                /// <summary>
                /// Raw address of the same kind the ToolTip entry returns.
                /// </summary>
                internal global::System.IntPtr fToolTip;

                /// <summary>
                /// Final field. StructLayout Size = 272 gives the struct at least 272 bytes, so if
                /// the fields end before that, the marshalled size is still padded out to 272,
                /// which is the size the ctor buffers must match.
                /// </summary>
                internal global::Fentato.Interface.BView.__Internal.ct _reserved2;

                /// <summary>
                /// Builds a native view in place at __instance and returns nothing; the caller must
                /// first allocate writable memory of this struct's size and keep it fixed during
                /// the call. The name is converted to a null-terminated UTF-8 buffer by the custom
                /// marshaler, and layout goes through as a bare address.
                /// SuppressUnmanagedCodeSecurity skips the code-access stack walk on .NET Framework
                /// and has no effect on .NET Core.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BViewC2EPKcjP7BLayout")]
                internal static extern void ctor(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint flags, global::System.IntPtr layout);

                /// <summary>
                /// Same in-place contract as the layout-based ctor, but frame is the address of a
                /// BRect.__Internal buffer. resizingMode and flags are both uint, so swapping them
                /// compiles without a warning and passes the values in the wrong order.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BViewC2E5BRectPKcjj")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name, uint resizingMode, uint flags);

                /// <summary>
                /// Third in-place constructor, taking only the address of an archive message. Like
                /// the others it resolves from "be" when first called; a missing library raises
                /// DllNotFoundException and a mismatched symbol raises EntryPointNotFoundException
                /// at that call, not at load time.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BViewC2EP8BMessage")]
                internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr archive);

                /// <summary>
                /// Static entry with no instance argument. Unlike the ctor entries, which fill
                /// memory the caller supplies, it returns an address produced on the native side.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11InstantiateEP8BMessage")]
                internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

                /// <summary>
                /// Void overload taking a child and a before address; passing IntPtr.Zero for
                /// before hands the native side a null pointer. It differs from the layout-item
                /// overload by its extra parameter, which is how C# tells the two apart.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8AddChildEPS_S0_")]
                internal static extern void AddChild(global::System.IntPtr __instance, global::System.IntPtr child, global::System.IntPtr before);

                /// <summary>
                /// Layout-item overload that reports success as a one-byte bool; MarshalAs I1 is
                /// needed because a bool return otherwise defaults to a four-byte BOOL.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8AddChildEP11BLayoutItem")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool AddChild(global::System.IntPtr __instance, global::System.IntPtr child);

                /// <summary>
                /// MarshalAs I1 reads the native one-byte bool result as a single byte. Without it
                /// the marshaler reads four bytes, and leftover upper bytes in the return register
                /// could turn a false into true.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11RemoveChildEPS_")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool RemoveChild(global::System.IntPtr __instance, global::System.IntPtr child);

                /// <summary>
                /// Returns a 32-bit count, the same int type that ChildAt takes as its index, so
                /// values pass between the two without conversion.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView13CountChildrenEv")]
                internal static extern int CountChildren(global::System.IntPtr __instance);

                /// <summary>
                /// Returns the child's address as IntPtr; the index goes through unchecked, so any
                /// range checking happens on the native side.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView7ChildAtEi")]
                internal static extern global::System.IntPtr ChildAt(global::System.IntPtr __instance, int index);

                /// <summary>
                /// Returns a bare address. At this level the only possible check is a comparison
                /// with IntPtr.Zero; wrapping the address in a managed object is left to the
                /// caller.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView11NextSiblingEv")]
                internal static extern global::System.IntPtr NextSibling(global::System.IntPtr __instance);

                /// <summary>
                /// Mirror of NextSibling, returning the previous sibling's address in the same raw
                /// form.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView15PreviousSiblingEv")]
                internal static extern global::System.IntPtr PreviousSibling(global::System.IntPtr __instance);

                /// <summary>
                /// Detaches this view and reports the outcome as a one-byte bool read through
                /// MarshalAs I1.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10RemoveSelfEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool RemoveSelf(global::System.IntPtr __instance);

                /// <summary>
                /// Query that returns the owning window's address; the caller receives a raw IntPtr
                /// with no ownership attached to it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView6WindowEv")]
                internal static extern global::System.IntPtr Window(global::System.IntPtr __instance);

                /// <summary>
                /// startRect is the address of a BRect.__Internal buffer and style a uint. It pairs
                /// by name with EndRectTracking, which takes no arguments.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView17BeginRectTrackingE5BRectj")]
                internal static extern void BeginRectTracking(global::System.IntPtr __instance, global::System.IntPtr startRect, uint style);

                /// <summary>
                /// Closes the tracking started by BeginRectTracking; it takes only the instance
                /// pointer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView15EndRectTrackingEv")]
                internal static extern void EndRectTracking(global::System.IntPtr __instance);

                /// <summary>
                /// location must point to a writable BPoint.__Internal buffer that the native side
                /// fills, and buttons to a writable uint, for example the address of a local inside
                /// a fixed or unsafe block. checkMessageQueue is a plain bool parameter.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8GetMouseEP6BPointPjb")]
                internal static extern void GetMouse(global::System.IntPtr __instance, global::System.IntPtr location, uint* buttons, bool checkMessageQueue);

                /// <summary>
                /// Rectangle form of the drag call: message, dragRect and replyTo are all bare
                /// addresses, with dragRect pointing to a BRect.__Internal buffer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11DragMessageEP8BMessage5BRectP8BHandler")]
                internal static extern void DragMessage(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr dragRect, global::System.IntPtr replyTo);

                /// <summary>
                /// The offset travels as a pointer to its BPoint, as BPoint arguments do elsewhere.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11DragMessageEP8BMessageP7BBitmap6BPointP8BHandler")]
                internal static extern void DragMessage(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr bitmap, global::System.IntPtr offset, global::System.IntPtr replyTo);

                /// <summary>
                /// Adds a DrawingMode argument between bitmap and offset. The enum is marshalled as
                /// its underlying integer, so its C# underlying type must match the native enum
                /// width.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11DragMessageEP8BMessageP7BBitmap12drawing_mode6BPointP8BHandler")]
                internal static extern void DragMessage(global::System.IntPtr __instance, global::System.IntPtr message, global::System.IntPtr bitmap, global::Fentato.Interface.DrawingMode dragMode, global::System.IntPtr offset, global::System.IntPtr replyTo);

                /// <summary>
                /// Looks up a view by name. The string is marshalled to UTF-8 for the duration of
                /// the call, and the match comes back as a raw address.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView8FindViewEPKc")]
                internal static extern global::System.IntPtr FindView(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string name);

                /// <summary>
                /// Returns the parent's address in the same raw form as the sibling queries.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView6ParentEv")]
                internal static extern global::System.IntPtr Parent(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView6BoundsEv")]
                internal static extern void Bounds(global::System.IntPtr @return, global::System.IntPtr __instance);

                /// <summary>
                /// Same hidden-result pattern as Bounds: the caller passes a BRect-sized buffer
                /// first and reads the rectangle from it after the call.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView5FrameEv")]
                internal static extern void Frame(global::System.IntPtr @return, global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView15ConvertToScreenE6BPoint")]
                internal static extern void ConvertToScreen(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr point);

                /// <summary>
                /// Inverse of ConvertToScreen with the same three-argument shape: result buffer,
                /// instance, input point address.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView17ConvertFromScreenE6BPoint")]
                internal static extern void ConvertFromScreen(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr point);

                /// <summary>
                /// The _1 suffix is needed because the BRect form has exactly the same C# parameter
                /// list as the BPoint form, three IntPtr values, which C# can't overload. Only the
                /// EntryPoint separates them, so both buffers here must be BRect-sized.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView15ConvertToScreenE5BRect")]
                internal static extern void ConvertToScreen_1(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr rect);

                /// <summary>
                /// BRect version of ConvertFromScreen; it carries the _1 suffix for the same
                /// overload clash, and a BPoint-sized buffer here would be too small for the
                /// rectangle written back.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView17ConvertFromScreenE5BRect")]
                internal static extern void ConvertFromScreen_1(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr rect);

                /// <summary>
                /// Point conversion to the parent's space, using the same result-buffer-first order
                /// as the screen conversions.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView15ConvertToParentE6BPoint")]
                internal static extern void ConvertToParent(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr point);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView17ConvertFromParentE6BPoint")]
                internal static extern void ConvertFromParent(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr point);

                /// <summary>
                /// Rectangle counterpart of ConvertToParent. It takes the _1 suffix because its
                /// three IntPtr parameters match the point version exactly.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView15ConvertToParentE5BRect")]
                internal static extern void ConvertToParent_1(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr rect);

                /// <summary>
                /// Rectangle counterpart of ConvertFromParent, suffixed _1 for the same reason; the
                /// buffers must hold BRect.__Internal values.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView17ConvertFromParentE5BRect")]
                internal static extern void ConvertFromParent_1(global::System.IntPtr @return, global::System.IntPtr __instance, global::System.IntPtr rect);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView7LeftTopEv")]
                internal static extern void LeftTop(global::System.IntPtr @return, global::System.IntPtr __instance);

                /// <summary>
                /// region is the address of a caller-owned BRegion that the native side fills, not
                /// a result buffer, so it comes after __instance.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView17GetClippingRegionEP7BRegion")]
                internal static extern void GetClippingRegion(global::System.IntPtr __instance, global::System.IntPtr region);

                /// <summary>
                /// sync is passed as a plain bool parameter. The picture placement point is passed
                /// by pointer, as elsewhere.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView13ClipToPictureEP8BPicture6BPointb")]
                internal static extern void ClipToPicture(global::System.IntPtr __instance, global::System.IntPtr picture, global::System.IntPtr @where, bool sync);

                /// <summary>
                /// Same shape as ClipToPicture: picture address, placement point address and a
                /// plain bool sync.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView20ClipToInversePictureEP8BPicture6BPointb")]
                internal static extern void ClipToInversePicture(global::System.IntPtr __instance, global::System.IntPtr picture, global::System.IntPtr @where, bool sync);

                /// <summary>
                /// rect is the address of a BRect.__Internal buffer read for the duration of the
                /// call.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10ClipToRectE5BRect")]
                internal static extern void ClipToRect(global::System.IntPtr __instance, global::System.IntPtr rect);

                /// <summary>
                /// Inverse counterpart of ClipToRect with the same single rectangle-address
                /// argument.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView17ClipToInverseRectE5BRect")]
                internal static extern void ClipToInverseRect(global::System.IntPtr __instance, global::System.IntPtr rect);

                /// <summary>
                /// shape is passed as a bare address; the call does not take ownership of anything
                /// on the managed side.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11ClipToShapeEP6BShape")]
                internal static extern void ClipToShape(global::System.IntPtr __instance, global::System.IntPtr shape);

                /// <summary>
                /// Inverse counterpart of ClipToShape, with the same argument shape.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView18ClipToInverseShapeEP6BShape")]
                internal static extern void ClipToInverseShape(global::System.IntPtr __instance, global::System.IntPtr shape);

                /// <summary>
                /// Returns the enum by value; it is read from the native return register as the
                /// enum's underlying integer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView11DrawingModeEv")]
                internal static extern global::Fentato.Interface.DrawingMode DrawingMode(global::System.IntPtr __instance);

                /// <summary>
                /// Both enums go by value as their underlying integers, source alpha first and
                /// alpha function second; the order mirrors GetBlendingMode.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView15SetBlendingModeE12source_alpha14alpha_function")]
                internal static extern void SetBlendingMode(global::System.IntPtr __instance, global::Fentato.Interface.SourceAlpha srcAlpha, global::Fentato.Interface.AlphaFunction alphaFunc);

                /// <summary>
                /// Output form of SetBlendingMode: each pointer must address a writable enum
                /// variable, for example &amp;local, which the native side fills.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView15GetBlendingModeEP12source_alphaP14alpha_function")]
                internal static extern void GetBlendingMode(global::System.IntPtr __instance, global::Fentato.Interface.SourceAlpha* srcAlpha, global::Fentato.Interface.AlphaFunction* alphaFunc);

                /// <summary>
                /// Returns the pen width as a float, the same float type used by the other pen and
                /// line measures.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView7PenSizeEv")]
                internal static extern float PenSize(global::System.IntPtr __instance);

                /// <summary>
                /// cursor is a bare address and sync a plain bool; nothing on the managed side is
                /// retained after the call.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView13SetViewCursorEPK7BCursorb")]
                internal static extern void SetViewCursor(global::System.IntPtr __instance, global::System.IntPtr cursor, bool sync);

                /// <summary>
                /// One-byte bool result read through MarshalAs I1, like the other boolean queries.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView16HasDefaultColorsEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool HasDefaultColors(global::System.IntPtr __instance);

                /// <summary>
                /// Same I1 marshalling as HasDefaultColors, so a nonzero native byte reads as true.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView15HasSystemColorsEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool HasSystemColors(global::System.IntPtr __instance);

                /// <summary>
                /// Takes only the instance pointer; after it the colour getters such as ViewColor,
                /// HighColor and LowColor report whatever the native side adopted.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView17AdoptParentColorsEv")]
                internal static extern void AdoptParentColors(global::System.IntPtr __instance);

                /// <summary>
                /// Instance-only counterpart of AdoptParentColors.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView17AdoptSystemColorsEv")]
                internal static extern void AdoptSystemColors(global::System.IntPtr __instance);

                /// <summary>
                /// view is the address of another native view, not a managed object, so the caller
                /// must pass the instance pointer of the view whose colours are copied.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView15AdoptViewColorsEPS_")]
                internal static extern void AdoptViewColors(global::System.IntPtr __instance, global::System.IntPtr view);

                /// <summary>
                /// Resolved from FentatoGlue rather than be, and takes the four colour channels as
                /// separate bytes in red, green, blue, alpha order. Changing the order or the
                /// library name breaks the lookup or swaps channels.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView12SetViewColorEhhhh")]
                internal static extern void SetViewColor(global::System.IntPtr __instance, byte red, byte green, byte blue, byte alpha);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView9ViewColorEv")]
                internal static extern global::Fentato.Interface.RgbColor.__Internal ViewColor(global::System.IntPtr __instance);

                /// <summary>
                /// which selects a colour role and tint is a float modifier; the pair matches what
                /// ViewUIColor returns through its result and out-pointer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView14SetViewUIColorE11color_whichf")]
                internal static extern void SetViewUIColor(global::System.IntPtr __instance, global::Fentato.Interface.ColorWhich which, float tint);

                /// <summary>
                /// Returns the role as a ColorWhich and writes the tint through tint, which must
                /// point to a writable float.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView11ViewUIColorEPf")]
                internal static extern global::Fentato.Interface.ColorWhich ViewUIColor(global::System.IntPtr __instance, float* tint);

                /// <summary>
                /// Source and destination rects are passed by pointer, like the IntPtr-based BRect
                /// parameters elsewhere.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView13SetViewBitmapEPK7BBitmap5BRectS3_jj")]
                internal static extern void SetViewBitmap(global::System.IntPtr __instance, global::System.IntPtr bitmap, global::System.IntPtr srcRect, global::System.IntPtr dstRect, uint followFlags, uint options);

                /// <summary>
                /// Overload without rectangles: bitmap address plus followFlags and options, both
                /// uint and therefore easy to swap without a compile error.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView13SetViewBitmapEPK7BBitmapjj")]
                internal static extern void SetViewBitmap(global::System.IntPtr __instance, global::System.IntPtr bitmap, uint followFlags, uint options);

                /// <summary>
                /// Instance-only call that undoes a bitmap set through SetViewBitmap.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView15ClearViewBitmapEv")]
                internal static extern void ClearViewBitmap(global::System.IntPtr __instance);

                /// <summary>
                /// Returns an int rather than void, so the caller receives the native result
                /// unchanged. colorKey is an address of an rgb colour value, not a by-value
                /// RgbColor.__Internal like AddLine uses.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView14SetViewOverlayEPK7BBitmap5BRectS3_P9rgb_colorjj")]
                internal static extern int SetViewOverlay(global::System.IntPtr __instance, global::System.IntPtr overlay, global::System.IntPtr srcRect, global::System.IntPtr dstRect, global::System.IntPtr colorKey, uint followFlags, uint options);

                /// <summary>
                /// Short overlay form without source and destination rectangles; it keeps the int
                /// result and colorKey address of the long form.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView14SetViewOverlayEPK7BBitmapP9rgb_colorjj")]
                internal static extern int SetViewOverlay(global::System.IntPtr __instance, global::System.IntPtr overlay, global::System.IntPtr colorKey, uint followFlags, uint options);

                /// <summary>
                /// Instance-only call that clears the overlay set by either SetViewOverlay
                /// overload.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView16ClearViewOverlayEv")]
                internal static extern void ClearViewOverlay(global::System.IntPtr __instance);

                /// <summary>
                /// FentatoGlue entry with four separate channel bytes, the same as SetViewColor.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView12SetHighColorEhhhh")]
                internal static extern void SetHighColor(global::System.IntPtr __instance, byte red, byte green, byte blue, byte alpha);

                /// <summary>
                /// By-value colour result like ViewColor; the caller receives a copy, so changing
                /// it does not alter the view.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView9HighColorEv")]
                internal static extern global::Fentato.Interface.RgbColor.__Internal HighColor(global::System.IntPtr __instance);

                /// <summary>
                /// Role-and-tint setter for the high colour, with the same argument types as
                /// SetViewUIColor.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView14SetHighUIColorE11color_whichf")]
                internal static extern void SetHighUIColor(global::System.IntPtr __instance, global::Fentato.Interface.ColorWhich which, float tint);

                /// <summary>
                /// Returns the high colour role and writes its tint through a float pointer that
                /// must be writable.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView11HighUIColorEPf")]
                internal static extern global::Fentato.Interface.ColorWhich HighUIColor(global::System.IntPtr __instance, float* tint);

                /// <summary>
                /// FentatoGlue entry with four separate channel bytes.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11SetLowColorEhhhh")]
                internal static extern void SetLowColor(global::System.IntPtr __instance, byte red, byte green, byte blue, byte alpha);

                /// <summary>
                /// Returns the low colour by value, like HighColor and ViewColor.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView8LowColorEv")]
                internal static extern global::Fentato.Interface.RgbColor.__Internal LowColor(global::System.IntPtr __instance);

                /// <summary>
                /// Role-and-tint setter for the low colour; tint is a float, not a byte, unlike the
                /// channel setters from FentatoGlue.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView13SetLowUIColorE11color_whichf")]
                internal static extern void SetLowUIColor(global::System.IntPtr __instance, global::Fentato.Interface.ColorWhich which, float tint);

                /// <summary>
                /// Low colour counterpart of HighUIColor, with the same result-plus-out-pointer
                /// shape.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView10LowUIColorEPf")]
                internal static extern global::Fentato.Interface.ColorWhich LowUIColor(global::System.IntPtr __instance, float* tint);

                /// <summary>
                /// Sets cap, join and miter limit together; the three getters that follow each
                /// return one of these values with the same types.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11SetLineModeE8cap_mode9join_modef")]
                internal static extern void SetLineMode(global::System.IntPtr __instance, global::Fentato.Interface.CapMode lineCap, global::Fentato.Interface.JoinMode lineJoin, float miterLimit);

                /// <summary>
                /// Returns the join mode enum set by SetLineMode.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView12LineJoinModeEv")]
                internal static extern global::Fentato.Interface.JoinMode LineJoinMode(global::System.IntPtr __instance);

                /// <summary>
                /// Returns the cap mode enum set by SetLineMode.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView11LineCapModeEv")]
                internal static extern global::Fentato.Interface.CapMode LineCapMode(global::System.IntPtr __instance);

                /// <summary>
                /// Returns the miter limit as the same float passed to SetLineMode.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView14LineMiterLimitEv")]
                internal static extern float LineMiterLimit(global::System.IntPtr __instance);

                /// <summary>
                /// The rule travels as a plain int, not an enum, so the compiler accepts any
                /// integer here and nothing on this side checks it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11SetFillRuleEi")]
                internal static extern void SetFillRule(global::System.IntPtr __instance, int rule);

                /// <summary>
                /// Returns the raw int set through SetFillRule.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView8FillRuleEv")]
                internal static extern int FillRule(global::System.IntPtr __instance);

                /// <summary>
                /// Point-address overload; the float pair overload that follows covers the same
                /// call with the two coordinates passed directly.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView9SetOriginE6BPoint")]
                internal static extern void SetOrigin(global::System.IntPtr __instance, global::System.IntPtr @where);

                /// <summary>
                /// Coordinate overload; it differs from the point form by taking two floats, so no
                /// suffix is needed.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView9SetOriginEff")]
                internal static extern void SetOrigin(global::System.IntPtr __instance, float x, float y);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView6OriginEv")]
                internal static extern void Origin(global::System.IntPtr @return, global::System.IntPtr __instance);

                /// <summary>
                /// transform is the address of a buffer holding the affine transform's data, read
                /// during the call.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView12SetTransformE16BAffineTransform")]
                internal static extern void SetTransform(global::System.IntPtr __instance, global::System.IntPtr transform);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView9TransformEv")]
                internal static extern void Transform(global::System.IntPtr @return, global::System.IntPtr __instance);

                /// <summary>
                /// Takes doubles, unlike the float coordinates used by MoveBy and SetOrigin; float
                /// arguments widen implicitly, so callers can pass either.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11TranslateByEdd")]
                internal static extern void TranslateBy(global::System.IntPtr __instance, double x, double y);

                /// <summary>
                /// Scale factors as doubles, in the same x-then-y order as TranslateBy.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView7ScaleByEdd")]
                internal static extern void ScaleBy(global::System.IntPtr __instance, double x, double y);

                /// <summary>
                /// A single double angle; going by the parameter name it is in radians, so a half
                /// turn is about 3.14159 rather than 180.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8RotateByEd")]
                internal static extern void RotateBy(global::System.IntPtr __instance, double angleRadians);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView11TransformToE16coordinate_space")]
                internal static extern void TransformTo(global::System.IntPtr @return, global::System.IntPtr __instance, global::Fentato.Interface.CoordinateSpace basis);

                /// <summary>
                /// Instance-only call; it pairs by name with PopState, and the native side keeps
                /// the state between the two calls.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView9PushStateEv")]
                internal static extern void PushState(global::System.IntPtr __instance);

                /// <summary>
                /// Counterpart of PushState, also taking only the instance pointer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8PopStateEv")]
                internal static extern void PopState(global::System.IntPtr __instance);

                /// <summary>
                /// Point-address overload of the pen move; the float overload below takes the
                /// coordinates directly.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView9MovePenToE6BPoint")]
                internal static extern void MovePenTo(global::System.IntPtr __instance, global::System.IntPtr pt);

                /// <summary>
                /// Absolute pen position as two floats; it differs from the point form by its
                /// parameter types.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView9MovePenToEff")]
                internal static extern void MovePenTo(global::System.IntPtr __instance, float x, float y);

                /// <summary>
                /// Relative move by two float deltas, unlike MovePenTo's absolute coordinates.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView9MovePenByEff")]
                internal static extern void MovePenBy(global::System.IntPtr __instance, float x, float y);

                /// <summary>
                /// Returns the pen position through a BPoint-sized buffer passed before the
                /// instance.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView11PenLocationEv")]
                internal static extern void PenLocation(global::System.IntPtr @return, global::System.IntPtr __instance);

                /// <summary>
                /// toPoint is an address while pattern is copied onto the call by value as a
                /// Pattern.__Internal struct, so the caller needs no pinned buffer for the pattern.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10StrokeLineE6BPoint7pattern")]
                internal static extern void StrokeLine(global::System.IntPtr __instance, global::System.IntPtr toPoint, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Two-point form; start and end are separate BPoint addresses, and swapping them
                /// compiles since both are IntPtr.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10StrokeLineE6BPointS0_7pattern")]
                internal static extern void StrokeLine(global::System.IntPtr __instance, global::System.IntPtr start, global::System.IntPtr end, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// The count travels as a plain int; by name the call opens the group that AddLine
                /// adds to and EndLineArray closes.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView14BeginLineArrayEi")]
                internal static extern void BeginLineArray(global::System.IntPtr __instance, int count);

                /// <summary>
                /// Unlike the stroke calls, the colour is a by-value RgbColor.__Internal, so each
                /// line carries its own colour without a pattern.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView7AddLineE6BPointS0_9rgb_color")]
                internal static extern void AddLine(global::System.IntPtr __instance, global::System.IntPtr start, global::System.IntPtr end, global::Fentato.Interface.RgbColor.__Internal color);

                /// <summary>
                /// Instance-only close for the BeginLineArray group.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView12EndLineArrayEv")]
                internal static extern void EndLineArray(global::System.IntPtr __instance);

                /// <summary>
                /// polygon is an address of a polygon object; closed is a plain bool and the
                /// pattern is copied by value.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView13StrokePolygonEPK8BPolygonb7pattern")]
                internal static extern void StrokePolygon(global::System.IntPtr __instance, global::System.IntPtr polygon, bool closed, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// pointArray must address numPoints consecutive BPoint.__Internal values; with
                /// numPoints = 3 the native side reads three point structs from that address.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView13StrokePolygonEPK6BPointib7pattern")]
                internal static extern void StrokePolygon(global::System.IntPtr __instance, global::System.IntPtr pointArray, int numPoints, bool closed, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Adds a bounds address between the point count and closed; both bounds and
                /// pointArray are IntPtr, so the argument order is all that keeps them apart.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView13StrokePolygonEPK6BPointi5BRectb7pattern")]
                internal static extern void StrokePolygon(global::System.IntPtr __instance, global::System.IntPtr pointArray, int numPoints, global::System.IntPtr bounds, bool closed, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Polygon-object fill with a by-value pattern, matching the polygon stroke's
                /// argument style.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11FillPolygonEPK8BPolygon7pattern")]
                internal static extern void FillPolygon(global::System.IntPtr __instance, global::System.IntPtr polygon, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Point-array fill; as with StrokePolygon, the array must hold at least numPoints
                /// BPoint.__Internal entries.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11FillPolygonEPK6BPointi7pattern")]
                internal static extern void FillPolygon(global::System.IntPtr __instance, global::System.IntPtr pointArray, int numPoints, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Point-array fill with an extra bounds rectangle address before the pattern.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11FillPolygonEPK6BPointi5BRect7pattern")]
                internal static extern void FillPolygon(global::System.IntPtr __instance, global::System.IntPtr pointArray, int numPoints, global::System.IntPtr bounds, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Gradient overload: the gradient is an address, not a by-value struct, so it
                /// differs from the pattern form by parameter type.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11FillPolygonEPK8BPolygonRK9BGradient")]
                internal static extern void FillPolygon(global::System.IntPtr __instance, global::System.IntPtr polygon, global::System.IntPtr gradient);

                /// <summary>
                /// Point-array gradient fill; numPoints still limits how many points are read from
                /// pointArray.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11FillPolygonEPK6BPointiRK9BGradient")]
                internal static extern void FillPolygon(global::System.IntPtr __instance, global::System.IntPtr pointArray, int numPoints, global::System.IntPtr gradient);

                /// <summary>
                /// Point array, count, bounds address and gradient address, in that order.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11FillPolygonEPK6BPointi5BRectRK9BGradient")]
                internal static extern void FillPolygon(global::System.IntPtr __instance, global::System.IntPtr pointArray, int numPoints, global::System.IntPtr bounds, global::System.IntPtr gradient);

                /// <summary>
                /// Three point addresses followed by a bounds address and a by-value pattern; all
                /// four geometry arguments are IntPtr and easy to misorder.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView14StrokeTriangleE6BPointS0_S0_5BRect7pattern")]
                internal static extern void StrokeTriangle(global::System.IntPtr __instance, global::System.IntPtr point1, global::System.IntPtr point2, global::System.IntPtr point3, global::System.IntPtr bounds, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Triangle stroke without bounds, so only the three point addresses come before
                /// the pattern.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView14StrokeTriangleE6BPointS0_S0_7pattern")]
                internal static extern void StrokeTriangle(global::System.IntPtr __instance, global::System.IntPtr point1, global::System.IntPtr point2, global::System.IntPtr point3, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Pattern fill from three point addresses, mirroring the shorter StrokeTriangle
                /// overload.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView12FillTriangleE6BPointS0_S0_7pattern")]
                internal static extern void FillTriangle(global::System.IntPtr __instance, global::System.IntPtr point1, global::System.IntPtr point2, global::System.IntPtr point3, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Pattern fill with an extra bounds address after the three points.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView12FillTriangleE6BPointS0_S0_5BRect7pattern")]
                internal static extern void FillTriangle(global::System.IntPtr __instance, global::System.IntPtr point1, global::System.IntPtr point2, global::System.IntPtr point3, global::System.IntPtr bounds, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Gradient fill; the gradient's address takes the place of the pattern struct.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView12FillTriangleE6BPointS0_S0_RK9BGradient")]
                internal static extern void FillTriangle(global::System.IntPtr __instance, global::System.IntPtr point1, global::System.IntPtr point2, global::System.IntPtr point3, global::System.IntPtr gradient);

                /// <summary>
                /// Bounds and gradient addresses after the three points, so five IntPtr values
                /// follow the instance in a fixed order.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView12FillTriangleE6BPointS0_S0_5BRectRK9BGradient")]
                internal static extern void FillTriangle(global::System.IntPtr __instance, global::System.IntPtr point1, global::System.IntPtr point2, global::System.IntPtr point3, global::System.IntPtr bounds, global::System.IntPtr gradient);

                /// <summary>
                /// rect addresses a BRect.__Internal buffer; the pattern is copied by value.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10StrokeRectE5BRect7pattern")]
                internal static extern void StrokeRect(global::System.IntPtr __instance, global::System.IntPtr rect, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Pattern fill of a rectangle; the overload below swaps the pattern for a gradient
                /// address.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8FillRectE5BRect7pattern")]
                internal static extern void FillRect(global::System.IntPtr __instance, global::System.IntPtr rect, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Gradient overload of FillRect, separated from the pattern form by the gradient's
                /// IntPtr type.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8FillRectE5BRectRK9BGradient")]
                internal static extern void FillRect(global::System.IntPtr __instance, global::System.IntPtr rect, global::System.IntPtr gradient);

                /// <summary>
                /// rectegion is the address of a region object, and the pattern is copied by value.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10FillRegionEP7BRegion7pattern")]
                internal static extern void FillRegion(global::System.IntPtr __instance, global::System.IntPtr rectegion, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Gradient form of FillRegion, with both arguments passed as addresses.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10FillRegionEP7BRegionRK9BGradient")]
                internal static extern void FillRegion(global::System.IntPtr __instance, global::System.IntPtr rectegion, global::System.IntPtr gradient);

                /// <summary>
                /// Takes a single rectangle address and no pattern or colour argument.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10InvertRectE5BRect")]
                internal static extern void InvertRect(global::System.IntPtr __instance, global::System.IntPtr rect);

                /// <summary>
                /// The two float radii come after the rectangle address, horizontal first, then the
                /// by-value pattern.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView15StrokeRoundRectE5BRectff7pattern")]
                internal static extern void StrokeRoundRect(global::System.IntPtr __instance, global::System.IntPtr rect, float xRadius, float yRadius, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Pattern fill with the same rectangle-and-radii order as StrokeRoundRect.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView13FillRoundRectE5BRectff7pattern")]
                internal static extern void FillRoundRect(global::System.IntPtr __instance, global::System.IntPtr rect, float xRadius, float yRadius, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Gradient variant of FillRoundRect; its radii stay floats.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView13FillRoundRectE5BRectffRK9BGradient")]
                internal static extern void FillRoundRect(global::System.IntPtr __instance, global::System.IntPtr rect, float xRadius, float yRadius, global::System.IntPtr gradient);

                /// <summary>
                /// Centre-and-radii form; the center address is followed by horizontal and vertical
                /// radii as floats.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView13StrokeEllipseE6BPointff7pattern")]
                internal static extern void StrokeEllipse(global::System.IntPtr __instance, global::System.IntPtr center, float xRadius, float yRadius, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Bounding-rectangle form of the ellipse stroke; it differs from the centre form
                /// by lacking the two radius floats.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView13StrokeEllipseE5BRect7pattern")]
                internal static extern void StrokeEllipse(global::System.IntPtr __instance, global::System.IntPtr rect, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Centre-and-radii pattern fill, mirroring the StrokeEllipse argument order.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11FillEllipseE6BPointff7pattern")]
                internal static extern void FillEllipse(global::System.IntPtr __instance, global::System.IntPtr center, float xRadius, float yRadius, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Rectangle-bounded pattern fill of an ellipse.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11FillEllipseE5BRect7pattern")]
                internal static extern void FillEllipse(global::System.IntPtr __instance, global::System.IntPtr rect, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Centre-and-radii gradient fill, with the gradient passed by address.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11FillEllipseE6BPointffRK9BGradient")]
                internal static extern void FillEllipse(global::System.IntPtr __instance, global::System.IntPtr center, float xRadius, float yRadius, global::System.IntPtr gradient);

                /// <summary>
                /// Rectangle-bounded gradient fill; both of its arguments after the instance are
                /// addresses.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11FillEllipseE5BRectRK9BGradient")]
                internal static extern void FillEllipse(global::System.IntPtr __instance, global::System.IntPtr rect, global::System.IntPtr gradient);

                /// <summary>
                /// Centre, two radii, then start and sweep angles, all as floats; the names leave
                /// the angle unit to the native side.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView9StrokeArcE6BPointffff7pattern")]
                internal static extern void StrokeArc(global::System.IntPtr __instance, global::System.IntPtr center, float xRadius, float yRadius, float startAngle, float arcAngle, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Rectangle-bounded arc, so the radii are dropped and only the two angle floats
                /// remain.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView9StrokeArcE5BRectff7pattern")]
                internal static extern void StrokeArc(global::System.IntPtr __instance, global::System.IntPtr rect, float startAngle, float arcAngle, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Filled counterpart of the centre-based StrokeArc, in the same argument order.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView7FillArcE6BPointffff7pattern")]
                internal static extern void FillArc(global::System.IntPtr __instance, global::System.IntPtr center, float xRadius, float yRadius, float startAngle, float arcAngle, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Rectangle-bounded arc fill with a by-value pattern.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView7FillArcE5BRectff7pattern")]
                internal static extern void FillArc(global::System.IntPtr __instance, global::System.IntPtr rect, float startAngle, float arcAngle, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Centre-based arc fill with a gradient address in place of the pattern.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView7FillArcE6BPointffffRK9BGradient")]
                internal static extern void FillArc(global::System.IntPtr __instance, global::System.IntPtr center, float xRadius, float yRadius, float startAngle, float arcAngle, global::System.IntPtr gradient);

                /// <summary>
                /// Rectangle-bounded arc fill with a gradient address.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView7FillArcE5BRectffRK9BGradient")]
                internal static extern void FillArc(global::System.IntPtr __instance, global::System.IntPtr rect, float startAngle, float arcAngle, global::System.IntPtr gradient);

                /// <summary>
                /// controlPoints is the address of consecutive BPoint.__Internal values. No count
                /// is passed, so the native side decides how many points it reads and the buffer
                /// must be at least that long.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView12StrokeBezierEP6BPoint7pattern")]
                internal static extern void StrokeBezier(global::System.IntPtr __instance, global::System.IntPtr controlPoints, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Pattern fill reading the same kind of uncounted control-point array as
                /// StrokeBezier.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10FillBezierEP6BPoint7pattern")]
                internal static extern void FillBezier(global::System.IntPtr __instance, global::System.IntPtr controlPoints, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Gradient form of FillBezier; the control points and gradient are both addresses.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10FillBezierEP6BPointRK9BGradient")]
                internal static extern void FillBezier(global::System.IntPtr __instance, global::System.IntPtr controlPoints, global::System.IntPtr gradient);

                /// <summary>
                /// shape is a bare address and the pattern goes by value.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11StrokeShapeEP6BShape7pattern")]
                internal static extern void StrokeShape(global::System.IntPtr __instance, global::System.IntPtr shape, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Pattern fill of a shape, mirroring StrokeShape.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView9FillShapeEP6BShape7pattern")]
                internal static extern void FillShape(global::System.IntPtr __instance, global::System.IntPtr shape, global::Fentato.Interface.Pattern.__Internal pattern);

                /// <summary>
                /// Gradient fill of a shape; both arguments after the instance are addresses.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView9FillShapeEP6BShapeRK9BGradient")]
                internal static extern void FillShape(global::System.IntPtr __instance, global::System.IntPtr shape, global::System.IntPtr gradient);

                /// <summary>
                /// src and dst are both BRect addresses; because both are IntPtr, swapping them
                /// compiles and copies in the opposite direction.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8CopyBitsE5BRectS0_")]
                internal static extern void CopyBits(global::System.IntPtr __instance, global::System.IntPtr src, global::System.IntPtr dst);

                /// <summary>
                /// Bitmap address, source rectangle, view rectangle and a uint options value, in
                /// that order.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView15DrawBitmapAsyncEPK7BBitmap5BRectS3_j")]
                internal static extern void DrawBitmapAsync(global::System.IntPtr __instance, global::System.IntPtr aBitmap, global::System.IntPtr bitmapRect, global::System.IntPtr viewRect, uint options);

                /// <summary>
                /// Same as the four-argument asynchronous form but without options.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView15DrawBitmapAsyncEPK7BBitmap5BRectS3_")]
                internal static extern void DrawBitmapAsync(global::System.IntPtr __instance, global::System.IntPtr aBitmap, global::System.IntPtr bitmapRect, global::System.IntPtr viewRect);

                /// <summary>
                /// Only a destination view rectangle; this two-IntPtr shape clashes with the
                /// point-placement form, hence that form's _1 suffix.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView15DrawBitmapAsyncEPK7BBitmap5BRect")]
                internal static extern void DrawBitmapAsync(global::System.IntPtr __instance, global::System.IntPtr aBitmap, global::System.IntPtr viewRect);

                /// <summary>
                /// The _1 suffix marks the point-placement overload. The point is passed by pointer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView15DrawBitmapAsyncEPK7BBitmap6BPoint")]
                internal static extern void DrawBitmapAsync_1(global::System.IntPtr __instance, global::System.IntPtr aBitmap, global::System.IntPtr @where);

                /// <summary>
                /// Shortest asynchronous form: only the bitmap address after the instance.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView15DrawBitmapAsyncEPK7BBitmap")]
                internal static extern void DrawBitmapAsync(global::System.IntPtr __instance, global::System.IntPtr aBitmap);

                /// <summary>
                /// Blocking counterpart of the four-argument asynchronous draw, with the same
                /// argument order.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10DrawBitmapEPK7BBitmap5BRectS3_j")]
                internal static extern void DrawBitmap(global::System.IntPtr __instance, global::System.IntPtr aBitmap, global::System.IntPtr bitmapRect, global::System.IntPtr viewRect, uint options);

                /// <summary>
                /// Blocking draw with source and view rectangles but no options.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10DrawBitmapEPK7BBitmap5BRectS3_")]
                internal static extern void DrawBitmap(global::System.IntPtr __instance, global::System.IntPtr aBitmap, global::System.IntPtr bitmapRect, global::System.IntPtr viewRect);

                /// <summary>
                /// Blocking draw into a view rectangle; it shares its C# parameter list with the
                /// point form below.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10DrawBitmapEPK7BBitmap5BRect")]
                internal static extern void DrawBitmap(global::System.IntPtr __instance, global::System.IntPtr aBitmap, global::System.IntPtr viewRect);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10DrawBitmapEPK7BBitmap6BPoint")]
                internal static extern void DrawBitmap_1(global::System.IntPtr __instance, global::System.IntPtr aBitmap, global::System.IntPtr @where);

                /// <summary>
                /// Blocking draw with only the bitmap address.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10DrawBitmapEPK7BBitmap")]
                internal static extern void DrawBitmap(global::System.IntPtr __instance, global::System.IntPtr aBitmap);

                /// <summary>
                /// Tiled asynchronous draw: view rectangle address, then a phase point address.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView20DrawTiledBitmapAsyncEPK7BBitmap5BRect6BPoint")]
                internal static extern void DrawTiledBitmapAsync(global::System.IntPtr __instance, global::System.IntPtr aBitmap, global::System.IntPtr viewRect, global::System.IntPtr phase);

                /// <summary>
                /// Blocking counterpart of DrawTiledBitmapAsync with the same three addresses.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView15DrawTiledBitmapEPK7BBitmap5BRect6BPoint")]
                internal static extern void DrawTiledBitmap(global::System.IntPtr __instance, global::System.IntPtr aBitmap, global::System.IntPtr viewRect, global::System.IntPtr phase);

                /// <summary>
                /// Passes a single signed byte, so only one byte of text crosses. A character above
                /// 127 needs an explicit cast, and a character that encodes to several UTF-8 bytes
                /// can't be sent through this entry.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8DrawCharEc")]
                internal static extern void DrawChar(global::System.IntPtr __instance, sbyte aChar);

                /// <summary>
                /// Single-byte character plus a location point address.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8DrawCharEc6BPoint")]
                internal static extern void DrawChar(global::System.IntPtr __instance, sbyte aChar, global::System.IntPtr location);

                /// <summary>
                /// The string becomes a UTF-8 buffer for the call; passing IntPtr.Zero as delta
                /// hands a null pointer to the native side.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10DrawStringEPKcP16escapement_delta")]
                internal static extern void DrawString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string, global::System.IntPtr delta);

                /// <summary>
                /// Adds a location point address between the string and delta.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10DrawStringEPKc6BPointP16escapement_delta")]
                internal static extern void DrawString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string, global::System.IntPtr location, global::System.IntPtr delta);

                /// <summary>
                /// length goes as-is next to the UTF-8 buffer, and a C# string's Length counts
                /// UTF-16 units, not UTF-8 bytes: "é" has Length 1 but encodes to 2 bytes, so a
                /// count taken from Length differs from the buffer size for non-ASCII text.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10DrawStringEPKciP16escapement_delta")]
                internal static extern void DrawString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string, int length, global::System.IntPtr delta);

                /// <summary>
                /// Combines an explicit length with a location address; the same UTF-16 versus
                /// UTF-8 counting gap applies to length.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10DrawStringEPKci6BPointP16escapement_delta")]
                internal static extern void DrawString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string, int length, global::System.IntPtr location, global::System.IntPtr delta);

                /// <summary>
                /// locations addresses locationCount consecutive BPoint.__Internal values; the
                /// count is the only size information sent along.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10DrawStringEPKcPK6BPointi")]
                internal static extern void DrawString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string, global::System.IntPtr locations, int locationCount);

                /// <summary>
                /// Explicit text length plus a point array; two separate ints, length and
                /// locationCount, both travel unchanged.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10DrawStringEPKciPK6BPointi")]
                internal static extern void DrawString(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string, int length, global::System.IntPtr locations, int locationCount);

                /// <summary>
                /// font is the address of a caller-owned font object that the native side fills, so
                /// the caller must allocate it first.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView7GetFontEP5BFont")]
                internal static extern void GetFont(global::System.IntPtr __instance, global::System.IntPtr font);

                /// <summary>
                /// in_out is the address of a native string object changed in place; mode is a uint
                /// and width a float limit.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView14TruncateStringEP7BStringjf")]
                internal static extern void TruncateString(global::System.IntPtr __instance, global::System.IntPtr in_out, uint mode, float width);

                /// <summary>
                /// Measures the whole string after UTF-8 conversion and returns the width as a
                /// float.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView11StringWidthEPKc")]
                internal static extern float StringWidth(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string);

                /// <summary>
                /// Measures only length units of the converted buffer; the UTF-16 versus UTF-8
                /// count caveat of DrawString applies here too.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView11StringWidthEPKci")]
                internal static extern float StringWidth(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string, int length);

                /// <summary>
                /// The three arrays are marshalled as LPArray. lengthArray and widthArray must each
                /// hold at least numStrings entries; widthArray, a blittable float array, is pinned
                /// during the call, so native writes land in it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView15GetStringWidthsEPPcPiiPf")]
                internal static extern void GetStringWidths(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.LPArray)] string[] stringArray, [MarshalAs(UnmanagedType.LPArray)] int[] lengthArray, int numStrings, [MarshalAs(UnmanagedType.LPArray)] float[] widthArray);

                /// <summary>
                /// Takes a single float size; the font as a whole comes back through GetFont.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11SetFontSizeEf")]
                internal static extern void SetFontSize(global::System.IntPtr __instance, float size);

                /// <summary>
                /// Plain bool parameter with no MarshalAs attribute, passed the same way as the
                /// other bool arguments here.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView17ForceFontAliasingEb")]
                internal static extern void ForceFontAliasing(global::System.IntPtr __instance, bool enable);

                /// <summary>
                /// height is the address of a caller-owned font-height record filled by the native
                /// side.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView13GetFontHeightEP11font_height")]
                internal static extern void GetFontHeight(global::System.IntPtr __instance, global::System.IntPtr height);

                /// <summary>
                /// Rectangle form of Invalidate; it needs rect-sized data behind invalRect.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10InvalidateE5BRect")]
                internal static extern void Invalidate(global::System.IntPtr __instance, global::System.IntPtr invalRect);

                /// <summary>
                /// Suffixed _1 because the region form has the same (IntPtr, IntPtr) C# parameters
                /// as the rectangle form; passing a rectangle address here would be read as a
                /// region.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10InvalidateEPK7BRegion")]
                internal static extern void Invalidate_1(global::System.IntPtr __instance, global::System.IntPtr invalRegion);

                /// <summary>
                /// Instance-only overload that invalidates without naming an area.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10InvalidateEv")]
                internal static extern void Invalidate(global::System.IntPtr __instance);

                /// <summary>
                /// delay is a 64-bit long; its unit is set on the native side and not converted
                /// here.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView17DelayedInvalidateEl")]
                internal static extern void DelayedInvalidate(global::System.IntPtr __instance, long delay);

                /// <summary>
                /// Delayed form with a rectangle address after the delay.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView17DelayedInvalidateEl5BRect")]
                internal static extern void DelayedInvalidate(global::System.IntPtr __instance, long delay, global::System.IntPtr invalRect);

                /// <summary>
                /// filename is a raw sbyte pointer, not marshalled, so the caller must keep the
                /// bytes in place, for example via fixed, until the call returns; offset is a
                /// 64-bit long.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11SetDiskModeEPcl")]
                internal static extern void SetDiskMode(global::System.IntPtr __instance, sbyte* filename, long offset);

                /// <summary>
                /// a_picture is a picture object address; by name it opens recording that
                /// EndPicture closes.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView12BeginPictureEP8BPicture")]
                internal static extern void BeginPicture(global::System.IntPtr __instance, global::System.IntPtr a_picture);

                /// <summary>
                /// Same single picture-address argument as BeginPicture.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView15AppendToPictureEP8BPicture")]
                internal static extern void AppendToPicture(global::System.IntPtr __instance, global::System.IntPtr a_picture);

                /// <summary>
                /// Returns an address; callers must compare it with IntPtr.Zero themselves, since
                /// nothing here checks it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10EndPictureEv")]
                internal static extern global::System.IntPtr EndPicture(global::System.IntPtr __instance);

                /// <summary>
                /// Draws a picture object given by address, with no placement point.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11DrawPictureEPK8BPicture")]
                internal static extern void DrawPicture(global::System.IntPtr __instance, global::System.IntPtr a_picture);

                /// <summary>
                /// Adds a placement point address after the picture.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11DrawPictureEPK8BPicture6BPoint")]
                internal static extern void DrawPicture(global::System.IntPtr __instance, global::System.IntPtr a_picture, global::System.IntPtr @where);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11DrawPictureEPKcl6BPoint")]
                internal static extern void DrawPicture(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string filename, long offset, global::System.IntPtr @where);

                /// <summary>
                /// Asynchronous counterpart of the single-argument DrawPicture.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView16DrawPictureAsyncEPK8BPicture")]
                internal static extern void DrawPictureAsync(global::System.IntPtr __instance, global::System.IntPtr a_picture);

                /// <summary>
                /// Asynchronous draw with a placement point address.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView16DrawPictureAsyncEPK8BPicture6BPoint")]
                internal static extern void DrawPictureAsync(global::System.IntPtr __instance, global::System.IntPtr a_picture, global::System.IntPtr @where);

                /// <summary>
                /// Asynchronous file-based draw with the same filename, offset and point order as
                /// DrawPicture.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView16DrawPictureAsyncEPKcl6BPoint")]
                internal static extern void DrawPictureAsync(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string filename, long offset, global::System.IntPtr @where);

                /// <summary>
                /// opacity is a byte, so values range from 0 to 255; a larger int needs an explicit
                /// cast that wraps in unchecked code, as in (byte)300 giving 44.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10BeginLayerEh")]
                internal static extern void BeginLayer(global::System.IntPtr __instance, byte opacity);

                /// <summary>
                /// Instance-only counterpart of BeginLayer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8EndLayerEv")]
                internal static extern void EndLayer(global::System.IntPtr __instance);

                /// <summary>
                /// mask and options are both uint and easy to swap; the int result comes back
                /// unchanged.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView12SetEventMaskEjj")]
                internal static extern int SetEventMask(global::System.IntPtr __instance, uint mask, uint options);

                /// <summary>
                /// Returns the mask as uint, the same type SetEventMask takes.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView9EventMaskEv")]
                internal static extern uint EventMask(global::System.IntPtr __instance);

                /// <summary>
                /// Mouse-specific mask setter with the same (uint, uint) shape and int result as
                /// SetEventMask.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView17SetMouseEventMaskEjj")]
                internal static extern int SetMouseEventMask(global::System.IntPtr __instance, uint mask, uint options);

                /// <summary>
                /// Returns the 32-bit flags value, the same width passed to the ctor entries.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView5FlagsEv")]
                internal static extern uint Flags(global::System.IntPtr __instance);

                /// <summary>
                /// Returns the resizing mode as a uint, the same type the rectangle ctor takes for
                /// resizingMode.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView12ResizingModeEv")]
                internal static extern uint ResizingMode(global::System.IntPtr __instance);

                /// <summary>
                /// Relative move by horizontal and vertical float deltas.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView6MoveByEff")]
                internal static extern void MoveBy(global::System.IntPtr __instance, float dh, float dv);

                /// <summary>
                /// Point-address overload; the float pair overload below covers the same move with
                /// direct coordinates.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView6MoveToE6BPoint")]
                internal static extern void MoveTo(global::System.IntPtr __instance, global::System.IntPtr @where);

                /// <summary>
                /// Absolute move by two floats; separate from the point form by parameter types.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView6MoveToEff")]
                internal static extern void MoveTo(global::System.IntPtr __instance, float x, float y);

                /// <summary>
                /// Relative resize by float deltas, dh then dv.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8ResizeByEff")]
                internal static extern void ResizeBy(global::System.IntPtr __instance, float dh, float dv);

                /// <summary>
                /// Absolute resize by width and height as floats.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8ResizeToEff")]
                internal static extern void ResizeTo(global::System.IntPtr __instance, float width, float height);

                /// <summary>
                /// Size-object overload; size is the address of a size buffer, not two floats.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8ResizeToE5BSize")]
                internal static extern void ResizeTo(global::System.IntPtr __instance, global::System.IntPtr size);

                /// <summary>
                /// Relative scroll by two float deltas, with the same naming as MoveBy and
                /// ResizeBy.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8ScrollByEff")]
                internal static extern void ScrollBy(global::System.IntPtr __instance, float dh, float dv);

                /// <summary>
                /// Resolved from FentatoGlue rather than be, unlike ScrollBy above.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("FentatoGlue", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8ScrollToEff")]
                internal static extern void ScrollTo(global::System.IntPtr __instance, float x, float y);

                /// <summary>
                /// Boolean query read through MarshalAs I1.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView7IsFocusEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsFocus(global::System.IntPtr __instance);

                /// <summary>
                /// Instance-only hidden check; the overload below adds a reference view.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView8IsHiddenEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsHidden(global::System.IntPtr __instance);

                /// <summary>
                /// looking_from is another view's address; the result is a one-byte bool read with
                /// I1.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView8IsHiddenEPKS_")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsHidden(global::System.IntPtr __instance, global::System.IntPtr looking_from);

                /// <summary>
                /// Instance-only call returning nothing; Sync below has the same shape.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView5FlushEv")]
                internal static extern void Flush(global::System.IntPtr __instance);

                /// <summary>
                /// Instance-only call with no result, matching Flush's signature.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView4SyncEv")]
                internal static extern void Sync(global::System.IntPtr __instance);

                /// <summary>
                /// direction goes as the orientation enum's underlying integer, and the scroll bar
                /// comes back as a raw address.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView9ScrollBarE11orientation")]
                internal static extern global::System.IntPtr ScrollBar(global::System.IntPtr __instance, global::Fentato.Interface.Orientation direction);

                /// <summary>
                /// One-byte bool result read through MarshalAs I1.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView10IsPrintingEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsPrinting(global::System.IntPtr __instance);

                /// <summary>
                /// Takes a single float scale; Scale below returns the same float type.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView8SetScaleEf")]
                internal static extern void SetScale(global::System.IntPtr __instance, float scale);

                /// <summary>
                /// Returns the scale as a float.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView5ScaleEv")]
                internal static extern float Scale(global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView18SetExplicitMinSizeE5BSize")]
                internal static extern void SetExplicitMinSize(global::System.IntPtr __instance, global::System.IntPtr size);

                /// <summary>
                /// Same address-based size argument as SetExplicitMinSize.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView18SetExplicitMaxSizeE5BSize")]
                internal static extern void SetExplicitMaxSize(global::System.IntPtr __instance, global::System.IntPtr size);

                /// <summary>
                /// Address-based size argument, mirrored by ExplicitPreferredSize.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView24SetExplicitPreferredSizeE5BSize")]
                internal static extern void SetExplicitPreferredSize(global::System.IntPtr __instance, global::System.IntPtr size);

                /// <summary>
                /// One size address for the whole explicit size.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView15SetExplicitSizeE5BSize")]
                internal static extern void SetExplicitSize(global::System.IntPtr __instance, global::System.IntPtr size);

                /// <summary>
                /// alignment is the address of an alignment value, read during the call.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView20SetExplicitAlignmentE10BAlignment")]
                internal static extern void SetExplicitAlignment(global::System.IntPtr __instance, global::System.IntPtr alignment);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView15ExplicitMinSizeEv")]
                internal static extern void ExplicitMinSize(global::System.IntPtr @return, global::System.IntPtr __instance);

                /// <summary>
                /// Same result-buffer pattern as ExplicitMinSize.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView15ExplicitMaxSizeEv")]
                internal static extern void ExplicitMaxSize(global::System.IntPtr @return, global::System.IntPtr __instance);

                /// <summary>
                /// Same result-buffer pattern; the buffer must be large enough for a size value.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView21ExplicitPreferredSizeEv")]
                internal static extern void ExplicitPreferredSize(global::System.IntPtr @return, global::System.IntPtr __instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView17ExplicitAlignmentEv")]
                internal static extern void ExplicitAlignment(global::System.IntPtr @return, global::System.IntPtr __instance);

                /// <summary>
                /// descendants is a plain bool parameter.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView16InvalidateLayoutEb")]
                internal static extern void InvalidateLayout(global::System.IntPtr __instance, bool descendants);

                /// <summary>
                /// Returns the layout's address as a raw IntPtr.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView9GetLayoutEv")]
                internal static extern global::System.IntPtr GetLayout(global::System.IntPtr __instance);

                /// <summary>
                /// Instance-only switch; by name it pairs with DisableLayoutInvalidation below.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView24EnableLayoutInvalidationEv")]
                internal static extern void EnableLayoutInvalidation(global::System.IntPtr __instance);

                /// <summary>
                /// Counterpart of EnableLayoutInvalidation; IsLayoutInvalidationDisabled reports
                /// the resulting state.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView25DisableLayoutInvalidationEv")]
                internal static extern void DisableLayoutInvalidation(global::System.IntPtr __instance);

                /// <summary>
                /// One-byte bool result read through MarshalAs I1.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView28IsLayoutInvalidationDisabledEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsLayoutInvalidationDisabled(global::System.IntPtr __instance);

                /// <summary>
                /// Boolean query marshalled as I1, like the other true-or-false results.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView13IsLayoutValidEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsLayoutValid(global::System.IntPtr __instance);

                /// <summary>
                /// Instance-only call with no arguments or result.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView23ResetLayoutInvalidationEv")]
                internal static extern void ResetLayoutInvalidation(global::System.IntPtr __instance);

                /// <summary>
                /// Returns the context's address without any managed wrapper.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView13LayoutContextEv")]
                internal static extern global::System.IntPtr LayoutContext(global::System.IntPtr __instance);

                /// <summary>
                /// force is a plain bool argument.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView6LayoutEb")]
                internal static extern void Layout(global::System.IntPtr __instance, bool force);

                /// <summary>
                /// Instance-only call with no result.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView8RelayoutEv")]
                internal static extern void Relayout(global::System.IntPtr __instance);

                /// <summary>
                /// Text overload: a C# null literal binds to this string overload, because IntPtr
                /// is a struct and null can't convert to it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10SetToolTipEPKc")]
                internal static extern void SetToolTip(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string text);

                /// <summary>
                /// Tool-tip object overload taking a bare address; IntPtr.Zero passes a null
                /// pointer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView10SetToolTipEP8BToolTip")]
                internal static extern void SetToolTip(global::System.IntPtr __instance, global::System.IntPtr tip);

                /// <summary>
                /// Returns the current tool tip's address, the same kind of value SetToolTip takes.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK5BView7ToolTipEv")]
                internal static extern global::System.IntPtr ToolTip(global::System.IntPtr __instance);

                /// <summary>
                /// tip is a tool-tip object address passed through unchanged.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11ShowToolTipEP8BToolTip")]
                internal static extern void ShowToolTip(global::System.IntPtr __instance, global::System.IntPtr tip);

                /// <summary>
                /// Instance-only call that pairs with ShowToolTip.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView11HideToolTipEv")]
                internal static extern void HideToolTip(global::System.IntPtr __instance);

                /// <summary>
                /// _0 is passed as a bare address and _1 as a float, and the int result comes back
                /// unchanged to the caller.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN5BView25ScrollWithMouseWheelDeltaEP10BScrollBarf")]
                internal static extern int ScrollWithMouseWheelDelta(global::System.IntPtr __instance, global::System.IntPtr _0, float _1);
            }
        }
    }
}
