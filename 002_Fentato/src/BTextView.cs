#pragma warning disable CS0109

using __Delegates = Fentato.Interface.Delegates;
using __Internal = Fentato.Interface.BTextView.__Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato
{
    namespace Interface
    {
        public unsafe partial class BTextView : global::Fentato.Interface.BView
        {
            /// <summary>
            /// The explicit layout must match the native object byte for byte. sizeof(__Internal),
            /// 512 here, is what every constructor and __CopyValue allocate, so a smaller value
            /// would let the native constructor write past the block. Pointer-typed fields step by
            /// 8 (24, 32, 40 up to 64), so the offsets assume 8-byte pointers. The same struct also
            /// carries the DllImport entry points; member functions take the instance address as
            /// their first argument.
            /// </summary>
            [StructLayout(LayoutKind.Explicit, Size = 512)]
            public new struct __Internal
            {
                /// <summary>
                /// Stands for a fixed-size array: only one uint is declared, and the struct Size of
                /// 12 bytes carries the length, three uints. _reserved1 uses it at offset 64, which
                /// ends at 76, exactly where _unused_int1 begins.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 12)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct gz
                {
                    public uint FixedElementField;
                }

                /// <summary>
                /// Same scheme at 24 bytes, six uints; _reserved2 at offset 248 ends at 272, where
                /// fText starts.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 24)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct ha
                {
                    public uint FixedElementField;
                }

                /// <summary>
                /// Also 24 bytes; _reserved3 at offset 488 ends at 512, the Size of __Internal, so
                /// it closes the layout.
                /// </summary>
                [StructLayout(LayoutKind.Sequential, Size = 24)]
                [global::System.Runtime.CompilerServices.UnsafeValueType]
                public struct hb
                {
                    public uint FixedElementField;
                }

                /// <summary>
                /// Offset 0 holds the virtual table pointer. The wrapper reads and writes it
                /// through *(IntPtr*)(__Instance + 0) rather than through this field, in
                /// VTableLoader.SetupVTables, the __VTables getter and Dispose.
                /// </summary>
                [FieldOffset(0)]
                internal global::System.IntPtr vptr_BArchivable;

                [FieldOffset(8)]
                internal int fArchivingToken;

                [FieldOffset(12)]
                internal uint _reserved;

                /// <summary>
                /// fToken is four bytes at 16 and fName starts at 24; the four-byte gap keeps the
                /// next pointer on an 8-byte boundary. The same padding appears before
                /// fCurrentPicture (140 to 144) and before fState (180 to 184).
                /// </summary>
                [FieldOffset(16)]
                internal int fToken;

                [FieldOffset(24)]
                internal global::System.IntPtr fName;

                [FieldOffset(32)]
                internal global::System.IntPtr fLooper;

                [FieldOffset(40)]
                internal global::System.IntPtr fNextHandler;

                [FieldOffset(48)]
                internal global::System.IntPtr fFilters;

                [FieldOffset(56)]
                internal global::System.IntPtr fObserverList;

                [FieldOffset(64)]
                internal gz _reserved1;

                [FieldOffset(76)]
                internal int _unused_int1;

                [FieldOffset(80)]
                internal uint fFlags;

                /// <summary>
                /// A BPoint stored by value rather than by pointer. At offset 84 it is followed by
                /// fOwner at 96, leaving 12 bytes up to the next 8-byte aligned pointer.
                /// </summary>
                [FieldOffset(84)]
                internal BPoint.__Internal fParentOffset;

                [FieldOffset(96)]
                internal global::System.IntPtr fOwner;

                [FieldOffset(104)]
                internal global::System.IntPtr fParent;

                [FieldOffset(112)]
                internal global::System.IntPtr fNextSibling;

                [FieldOffset(120)]
                internal global::System.IntPtr fPreviousSibling;

                [FieldOffset(128)]
                internal global::System.IntPtr fFirstChild;

                /// <summary>
                /// A two-byte short at 136, then two single bytes at 138 and 139; these three
                /// fields fill the bytes before the padding that aligns fCurrentPicture.
                /// </summary>
                [FieldOffset(136)]
                internal short fShowLevel;

                [FieldOffset(138)]
                internal byte fTopLevelView;

                [FieldOffset(139)]
                internal byte fNoISInteraction;

                [FieldOffset(144)]
                internal global::System.IntPtr fCurrentPicture;

                [FieldOffset(152)]
                internal global::System.IntPtr fCommArray;

                [FieldOffset(160)]
                internal global::System.IntPtr fVerScroller;

                [FieldOffset(168)]
                internal global::System.IntPtr fHorScroller;

                /// <summary>
                /// Four one-byte fields at 176 to 179. One-byte native flags are kept as byte
                /// rather than bool throughout this layout, so each field occupies exactly one byte
                /// at its offset.
                /// </summary>
                [FieldOffset(176)]
                internal byte fIsPrinting;

                [FieldOffset(177)]
                internal byte fAttached;

                [FieldOffset(178)]
                internal byte _unused_bool1;

                [FieldOffset(179)]
                internal byte _unused_bool2;

                [FieldOffset(184)]
                internal global::System.IntPtr fState;

                /// <summary>
                /// Embedded BRect at 192; fShelf follows at 208, so the rectangle takes 16 bytes.
                /// </summary>
                [FieldOffset(192)]
                internal BRect.__Internal fBounds;

                [FieldOffset(208)]
                internal global::System.IntPtr fShelf;

                [FieldOffset(216)]
                internal uint fEventMask;

                [FieldOffset(220)]
                internal uint fEventOptions;

                [FieldOffset(224)]
                internal uint fMouseEventOptions;

                [FieldOffset(232)]
                internal global::System.IntPtr fLayoutData;

                [FieldOffset(240)]
                internal global::System.IntPtr fToolTip;

                [FieldOffset(248)]
                internal ha _reserved2;

                /// <summary>
                /// Fields from fText on follow the 24-byte _reserved2 block. fText, fLines and
                /// fStyles are raw native pointers that no code in this class dereferences; text
                /// access goes through the exported functions below.
                /// </summary>
                [FieldOffset(272)]
                internal global::System.IntPtr fText;

                [FieldOffset(280)]
                internal global::System.IntPtr fLines;

                [FieldOffset(288)]
                internal global::System.IntPtr fStyles;

                /// <summary>
                /// Second embedded BRect, 296 to 312, followed directly by the ints fSelStart and
                /// fSelEnd at 312 and 316.
                /// </summary>
                [FieldOffset(296)]
                internal BRect.__Internal fTextRect;

                [FieldOffset(312)]
                internal int fSelStart;

                [FieldOffset(316)]
                internal int fSelEnd;

                [FieldOffset(320)]
                internal byte fCaretVisible;

                /// <summary>
                /// A long at 328: the byte at 320 is followed by seven padding bytes so the 8-byte
                /// value stays aligned. fClickTime at 344 is aligned the same way.
                /// </summary>
                [FieldOffset(328)]
                internal long fCaretTime;

                [FieldOffset(336)]
                internal int fCaretOffset;

                [FieldOffset(340)]
                internal int fClickCount;

                [FieldOffset(344)]
                internal long fClickTime;

                [FieldOffset(352)]
                internal int fDragOffset;

                /// <summary>
                /// Three single bytes at 356 to 358, then the float fTabWidth at 360 after one byte
                /// of padding.
                /// </summary>
                [FieldOffset(356)]
                internal byte fCursor;

                [FieldOffset(357)]
                internal byte fActive;

                [FieldOffset(358)]
                internal byte fStylable;

                [FieldOffset(360)]
                internal float fTabWidth;

                /// <summary>
                /// Bytes at 364 to 366, then the int fMaxBytes at 368, and the pointer
                /// fDisallowedChars at 376 after four padding bytes.
                /// </summary>
                [FieldOffset(364)]
                internal byte fSelectable;

                [FieldOffset(365)]
                internal byte fEditable;

                [FieldOffset(366)]
                internal byte fWrap;

                [FieldOffset(368)]
                internal int fMaxBytes;

                [FieldOffset(376)]
                internal global::System.IntPtr fDisallowedChars;

                /// <summary>
                /// fAlignment at 384 and fColorSpace at 400 use the managed enum types directly.
                /// Each has a four-byte slot before its neighbor (388 and 404), so those enum types
                /// must stay four bytes wide.
                /// </summary>
                [FieldOffset(384)]
                internal global::Fentato.Interface.Alignment fAlignment;

                [FieldOffset(388)]
                internal byte fAutoindent;

                [FieldOffset(392)]
                internal global::System.IntPtr fOffscreen;

                [FieldOffset(400)]
                internal global::Fentato.Interface.ColorSpace fColorSpace;

                [FieldOffset(404)]
                internal byte fResizable;

                [FieldOffset(408)]
                internal global::System.IntPtr fContainerView;

                [FieldOffset(416)]
                internal global::System.IntPtr fUndo;

                [FieldOffset(424)]
                internal global::System.IntPtr fInline;

                [FieldOffset(432)]
                internal global::System.IntPtr fDragRunner;

                [FieldOffset(440)]
                internal global::System.IntPtr fClickRunner;

                /// <summary>
                /// A BPoint at 448 with the next pointer at 456, an eight-byte step here, unlike
                /// the twelve-byte gap after fParentOffset at 84, where padding was needed.
                /// </summary>
                [FieldOffset(448)]
                internal BPoint.__Internal fWhere;

                [FieldOffset(456)]
                internal global::System.IntPtr fTrackingMouse;

                [FieldOffset(464)]
                internal float fMinTextRectWidth;

                [FieldOffset(472)]
                internal global::System.IntPtr fLayoutData1;

                /// <summary>
                /// fLastClickOffset at 480 is followed by one-byte shortcut fields at 484 and 485,
                /// then _reserved3 at 488.
                /// </summary>
                [FieldOffset(480)]
                internal int fLastClickOffset;

                [FieldOffset(484)]
                internal byte fInstalledNavigateCommandWordwiseShortcuts;

                [FieldOffset(484)]
                internal byte fInstalledNavigateOptionWordwiseShortcuts;

                [FieldOffset(484)]
                internal byte fInstalledNavigateOptionLinewiseShortcuts;

                [FieldOffset(484)]
                internal byte fInstalledNavigateHomeEndDocwiseShortcuts;

                [FieldOffset(484)]
                internal byte fInstalledSelectCommandWordwiseShortcuts;

                [FieldOffset(484)]
                internal byte fInstalledSelectOptionWordwiseShortcuts;

                [FieldOffset(484)]
                internal byte fInstalledSelectOptionLinewiseShortcuts;

                [FieldOffset(484)]
                internal byte fInstalledSelectHomeEndDocwiseShortcuts;

                [FieldOffset(485)]
                internal byte fInstalledRemoveCommandWordwiseShortcuts;

                [FieldOffset(485)]
                internal byte fInstalledRemoveOptionWordwiseShortcuts;

                [FieldOffset(488)]
                internal hb _reserved3;

                /// <summary>
                /// First constructor entry point. instance must already point at sizeof(__Internal)
                /// bytes; the native constructor fills that memory in place and writes its own
                /// virtual table pointer at offset 0. C2 in the symbol is the Itanium base-object
                /// constructor. name goes through CppSharp's UTF8Marshaller, so it reaches native
                /// code as UTF-8; flags defaults to 805306368, the same default the matching public
                /// constructor uses.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextViewC2E5BRectPKcS0_jj")]
                internal static extern void ctor(global::System.IntPtr instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string name, global::System.IntPtr textRect, uint resizeMask, uint flags = 805306368);

                /// <summary>
                /// Variant that also takes initial font and color pointers. Unlike the first, flags
                /// has no default here, matching the public constructor that calls it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextViewC2E5BRectPKcS0_PK5BFontPK9rgb_colorjj")]
                internal static extern void ctor(global::System.IntPtr instance, global::System.IntPtr frame, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string name, global::System.IntPtr textRect, global::System.IntPtr initialFont, global::System.IntPtr initialColor, uint resizeMask, uint flags);

                /// <summary>
                /// Constructor with no frame or text rectangle, only a name and flags. The public
                /// BTextView(string, uint) and the implicit conversion from string reach native
                /// code through it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextViewC2EPKcj")]
                internal static extern void ctor(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string name, uint flags = 805306368);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextViewC2EPKcPK5BFontPK9rgb_colorj")]
                internal static extern void ctor(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string name, global::System.IntPtr initialFont, global::System.IntPtr initialColor, uint flags);

                /// <summary>
                /// Builds the view from an archive message; the public constructor passes a zero
                /// pointer when the archive is null.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextViewC2EP8BMessage")]
                internal static extern void ctor(global::System.IntPtr instance, global::System.IntPtr archive);

                /// <summary>
                /// Static on the native side, so there is no instance argument. The public
                /// Instantiate wraps the returned pointer and records its mapping.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView11InstantiateEP8BMessage")]
                internal static extern global::System.IntPtr Instantiate(global::System.IntPtr archive);

                /// <summary>
                /// runs defaults to a zero pointer here, and the public overloads turn a null
                /// TextRunArray into that same zero pointer.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView7SetTextEPKcPK14text_run_array")]
                internal static extern void SetText(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string text, global::System.IntPtr runs = default(global::System.IntPtr));

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView7SetTextEPKciPK14text_run_array")]
                internal static extern void SetText(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string text, int length, global::System.IntPtr runs = default(global::System.IntPtr));

                /// <summary>
                /// Reads from a native file object. file arrives as a raw pointer, and it is zero
                /// when the managed BFile is null.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView7SetTextEP5BFileiiPK14text_run_array")]
                internal static extern void SetText(global::System.IntPtr instance, global::System.IntPtr file, int offset, int length, global::System.IntPtr runs = default(global::System.IntPtr));

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView6InsertEPKcPK14text_run_array")]
                internal static extern void Insert(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string text, global::System.IntPtr runs = default(global::System.IntPtr));

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView6InsertEPKciPK14text_run_array")]
                internal static extern void Insert(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string text, int length, global::System.IntPtr runs = default(global::System.IntPtr));

                /// <summary>
                /// The only Insert entry point with an explicit offset; the other two take no
                /// position argument.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView6InsertEiPKciPK14text_run_array")]
                internal static extern void Insert(global::System.IntPtr instance, int offset, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string text, int length, global::System.IntPtr runs = default(global::System.IntPtr));

                /// <summary>
                /// The two Delete entry points differ by symbol: the Ev suffix takes no arguments,
                /// while Eii takes start and end offsets.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView6DeleteEv")]
                internal static extern void Delete(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView6DeleteEii")]
                internal static extern void Delete(global::System.IntPtr instance, int startOffset, int endOffset);

                /// <summary>
                /// NK in the symbol marks a const member. The return is a pointer into native
                /// memory; Text() copies it into a managed string straight away.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView4TextEv")]
                internal static extern global::System.IntPtr Text(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView10TextLengthEv")]
                internal static extern int TextLength(global::System.IntPtr instance);

                /// <summary>
                /// buffer is the destination the native function writes into; the public GetText
                /// supplies it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView7GetTextEiiPc")]
                internal static extern void GetText(global::System.IntPtr instance, int offset, int length, sbyte* buffer);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView6ByteAtEi")]
                internal static extern byte ByteAt(global::System.IntPtr instance, int offset);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView10CountLinesEv")]
                internal static extern int CountLines(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView11CurrentLineEv")]
                internal static extern int CurrentLine(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView8GoToLineEi")]
                internal static extern void GoToLine(global::System.IntPtr instance, int lineNumber);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView5ClearEv")]
                internal static extern void Clear(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView9SelectAllEv")]
                internal static extern void SelectAll(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView12GetSelectionEPiS0_")]
                internal static extern void GetSelection(global::System.IntPtr instance, int* _start, int* _end);

                /// <summary>
                /// Applies to the whole view rather than a range. font and color are pointers, and
                /// color defaults to zero. mode defaults to 511 both here and in the public
                /// wrapper.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView15SetFontAndColorEPK5BFontjPK9rgb_color")]
                internal static extern void SetFontAndColor(global::System.IntPtr instance, global::System.IntPtr font = default(global::System.IntPtr), uint mode = 511, global::System.IntPtr color = default(global::System.IntPtr));

                /// <summary>
                /// Range form: startOffset and endOffset come before the font, and font has no
                /// default here.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView15SetFontAndColorEiiPK5BFontjPK9rgb_color")]
                internal static extern void SetFontAndColor(global::System.IntPtr instance, int startOffset, int endOffset, global::System.IntPtr font, uint mode = 511, global::System.IntPtr color = default(global::System.IntPtr));

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView15GetFontAndColorEiP5BFontP9rgb_color")]
                internal static extern void GetFontAndColor(global::System.IntPtr instance, int offset, global::System.IntPtr _font, global::System.IntPtr _color = default(global::System.IntPtr));

                /// <summary>
                /// Query form: mode and the optional sameColor flag are written back through
                /// pointers, which the public wrapper pins with fixed.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView15GetFontAndColorEP5BFontPjP9rgb_colorPb")]
                internal static extern void GetFontAndColor(global::System.IntPtr instance, global::System.IntPtr _font, uint* _mode, global::System.IntPtr _color = default(global::System.IntPtr), bool* _sameColor = default(bool*));

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView11SetRunArrayEiiPK14text_run_array")]
                internal static extern void SetRunArray(global::System.IntPtr instance, int startOffset, int endOffset, global::System.IntPtr runs = default(global::System.IntPtr));

                /// <summary>
                /// The declaration defaults _size to a null pointer, but the public overloads
                /// always pass the address of a pinned int.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView8RunArrayEiiPi")]
                internal static extern global::System.IntPtr RunArray(global::System.IntPtr instance, int startOffset, int endOffset, int* _size = default(int*));

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView6LineAtEi")]
                internal static extern int LineAt(global::System.IntPtr instance, int offset);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView6LineAtE6BPoint")]
                internal static extern int LineAt(global::System.IntPtr instance, global::System.IntPtr point);

                /// <summary>
                /// Returns a BPoint by value. That appears here as a hidden first argument,
                /// __return, pointing at space the caller provides; instance comes second.
                /// PointAt(int, ref float) supplies a stack BPoint.__Internal for it.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView7PointAtEiPf")]
                internal static extern void PointAt(global::System.IntPtr __return, global::System.IntPtr instance, int offset, float* _height = default(float*));

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView8OffsetAtE6BPoint")]
                internal static extern int OffsetAt(global::System.IntPtr instance, global::System.IntPtr point);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView8OffsetAtEi")]
                internal static extern int OffsetAt(global::System.IntPtr instance, int line);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView9LineWidthEi")]
                internal static extern float LineWidth(global::System.IntPtr instance, int lineNumber = 0);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView10LineHeightEi")]
                internal static extern float LineHeight(global::System.IntPtr instance, int lineNumber = 0);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView10TextHeightEii")]
                internal static extern float TextHeight(global::System.IntPtr instance, int startLine, int endLine);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView13GetTextRegionEiiP7BRegion")]
                internal static extern void GetTextRegion(global::System.IntPtr instance, int startOffset, int endOffset, global::System.IntPtr outRegion);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView17ScrollToSelectionEv")]
                internal static extern void ScrollToSelection(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView9HighlightEii")]
                internal static extern void Highlight(global::System.IntPtr instance, int startOffset, int endOffset);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView11SetTextRectE5BRect")]
                internal static extern void SetTextRect(global::System.IntPtr instance, global::System.IntPtr rect);

                /// <summary>
                /// Same hidden-return shape as PointAt: __return points at a BRect.__Internal on
                /// the caller's stack.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView8TextRectEv")]
                internal static extern void TextRect(global::System.IntPtr __return, global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView9SetInsetsEffff")]
                internal static extern void SetInsets(global::System.IntPtr instance, float left, float top, float right, float bottom);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView9GetInsetsEPfS0_S0_S0_")]
                internal static extern void GetInsets(global::System.IntPtr instance, float* _left, float* _top, float* _right, float* _bottom);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView11SetStylableEb")]
                internal static extern void SetStylable(global::System.IntPtr instance, bool stylable);

                /// <summary>
                /// MarshalAs I1 reads the native bool as one byte. Without it, default Boolean
                /// marshalling would read four bytes as a Win32-style BOOL. Every bool-returning
                /// import in this struct carries the same attribute.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView10IsStylableEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsStylable(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView11SetTabWidthEf")]
                internal static extern void SetTabWidth(global::System.IntPtr instance, float width);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView8TabWidthEv")]
                internal static extern float TabWidth(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView14MakeSelectableEb")]
                internal static extern void MakeSelectable(global::System.IntPtr instance, bool selectable = true);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView12IsSelectableEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsSelectable(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView12MakeEditableEb")]
                internal static extern void MakeEditable(global::System.IntPtr instance, bool editable = true);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView10IsEditableEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsEditable(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView11SetWordWrapEb")]
                internal static extern void SetWordWrap(global::System.IntPtr instance, bool wrap);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView12DoesWordWrapEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool DoesWordWrap(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView11SetMaxBytesEi")]
                internal static extern void SetMaxBytes(global::System.IntPtr instance, int max);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView8MaxBytesEv")]
                internal static extern int MaxBytes(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView12DisallowCharEj")]
                internal static extern void DisallowChar(global::System.IntPtr instance, uint character);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView9AllowCharEj")]
                internal static extern void AllowChar(global::System.IntPtr instance, uint character);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView12SetAlignmentE9alignment")]
                internal static extern void SetAlignment(global::System.IntPtr instance, global::Fentato.Interface.Alignment align);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView9AlignmentEv")]
                internal static extern global::Fentato.Interface.Alignment Alignment(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView13SetAutoindentEb")]
                internal static extern void SetAutoindent(global::System.IntPtr instance, bool state);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView14DoesAutoindentEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool DoesAutoindent(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView13SetColorSpaceE11color_space")]
                internal static extern void SetColorSpace(global::System.IntPtr instance, global::Fentato.Interface.ColorSpace colors);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView10ColorSpaceEv")]
                internal static extern global::Fentato.Interface.ColorSpace ColorSpace(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView13MakeResizableEbP5BView")]
                internal static extern void MakeResizable(global::System.IntPtr instance, bool resize, global::System.IntPtr resizeView = default(global::System.IntPtr));

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView11IsResizableEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsResizable(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView11SetDoesUndoEb")]
                internal static extern void SetDoesUndo(global::System.IntPtr instance, bool undo);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView8DoesUndoEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool DoesUndo(global::System.IntPtr instance);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView10HideTypingEb")]
                internal static extern void HideTyping(global::System.IntPtr instance, bool enabled);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView14IsTypingHiddenEv")]
                [return: MarshalAsAttribute(UnmanagedType.I1)]
                internal static extern bool IsTypingHidden(global::System.IntPtr instance);

                /// <summary>
                /// The run-array helpers take no instance. AllocRunArray, CopyRunArray,
                /// FreeRunArray, FlattenRunArray and UnflattenRunArray are all called without a
                /// view.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView13AllocRunArrayEiPi")]
                internal static extern global::System.IntPtr AllocRunArray(int entryCount, int* outSize = default(int*));

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView12CopyRunArrayEPK14text_run_arrayi")]
                internal static extern global::System.IntPtr CopyRunArray(global::System.IntPtr orig, int countDelta = 0);

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView12FreeRunArrayEP14text_run_array")]
                internal static extern void FreeRunArray(global::System.IntPtr array);

                /// <summary>
                /// Returns a raw pointer to the flattened data, plus its size through _size; the
                /// public wrapper hands that pointer back unchanged as IntPtr.
                /// </summary>
                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView15FlattenRunArrayEPK14text_run_arrayPi")]
                internal static extern global::System.IntPtr FlattenRunArray(global::System.IntPtr runArray, int* _size = default(int*));

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZN9BTextView17UnflattenRunArrayEPKvPi")]
                internal static extern global::System.IntPtr UnflattenRunArray(global::System.IntPtr data, int* _size = default(int*));

                [SuppressUnmanagedCodeSecurity]
                [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                    EntryPoint="_ZNK9BTextView9UndoStateEPb")]
                internal static extern global::Fentato.Interface.UndoState UndoState(global::System.IntPtr instance, bool* isRedo = default(bool*));
            }

            /// <summary>
            /// Marshal.GetFunctionPointerForDelegate does not keep its delegate alive. Each hook
            /// delegate is therefore kept in a static field like this one for the life of the type.
            /// The native tables hold only the raw function pointers in Thunks, and a collected
            /// delegate would leave those pointers dangling.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr _dtorDelegateInstance;

            /// <summary>
            /// Reached when native code calls entry 1 of either managed table, the only entry the
            /// destructor-only table replaces. It looks up the wrapper, which throws if the address
            /// is no longer mapped. It then runs Dispose with callNativeDtor true, so the native
            /// table is restored and its entry 0 is called before any owned memory is freed.
            /// </summary>
            private static void _dtorDelegateHook(global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.Dispose(disposing: true, callNativeDtor: true);
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr_bool _ArchiveDelegateInstance;

            /// <summary>
            /// Every hook follows the same path. The native caller passes the object's address
            /// first, __GetInstance turns it back into the managed BTextView, pointer arguments are
            /// wrapped, and the C# virtual runs. Archive is Thunks[1], placed in slot 2; the int it
            /// returns goes straight back to the native caller.
            /// </summary>
            private static int _ArchiveDelegateHook(global::System.IntPtr instance, global::System.IntPtr archive, bool deep)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = __target.Archive(__arg0, deep);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr_uint___IntPtr _PerformDelegateInstance;

            /// <summary>
            /// Perform passes code and the raw data pointer through untouched; it is Thunks[2], in
            /// slot 3.
            /// </summary>
            private static int _PerformDelegateHook(global::System.IntPtr instance, uint code, global::System.IntPtr data)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __ret = __target.Perform(code, data);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllUnarchivedDelegateInstance;

            /// <summary>
            /// AllUnarchived and AllArchived (Thunks[3] and [4], slots 4 and 5) wrap the archive
            /// message before calling the managed override.
            /// </summary>
            private static int _AllUnarchivedDelegateHook(global::System.IntPtr instance, global::System.IntPtr archive)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = __target.AllUnarchived(__arg0);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _AllArchivedDelegateInstance;

            private static int _AllArchivedDelegateHook(global::System.IntPtr instance, global::System.IntPtr archive)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(archive, false, true);
                var __ret = __target.AllArchived(__arg0);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MessageReceivedDelegateInstance;

            /// <summary>
            /// Thunks[5], the first entry placed in slot 7. The message pointer is wrapped with the
            /// same (false, true) arguments used for every BMessage argument in these hooks.
            /// </summary>
            private static void _MessageReceivedDelegateHook(global::System.IntPtr instance, global::System.IntPtr message)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                __target.MessageReceived(__arg0);
            }

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetNextHandlerDelegateInstance;

            /// <summary>
            /// SetNextHandler, AddFilter, RemoveFilter and SetFilterList fill slots 8 to 11. Each
            /// wraps its argument in the class named by the parameter type: BHandler,
            /// BMessageFilter or BList.
            /// </summary>
            private static void _SetNextHandlerDelegateHook(global::System.IntPtr instance, global::System.IntPtr handler)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BHandler.__GetOrCreateInstance(handler, false, true);
                __target.SetNextHandler(__arg0);
            }

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _AddFilterDelegateInstance;

            private static void _AddFilterDelegateHook(global::System.IntPtr instance, global::System.IntPtr filter)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                __target.AddFilter(__arg0);
            }

            private static global::Fentato.App.Delegates.Func_bool___IntPtr___IntPtr _RemoveFilterDelegateInstance;

            private static bool _RemoveFilterDelegateHook(global::System.IntPtr instance, global::System.IntPtr filter)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BMessageFilter.__GetOrCreateInstance(filter, false, true);
                var __ret = __target.RemoveFilter(__arg0);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Action___IntPtr___IntPtr _SetFilterListDelegateInstance;

            private static void _SetFilterListDelegateHook(global::System.IntPtr instance, global::System.IntPtr filters)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.Support.BList.__GetOrCreateInstance(filters, false, true);
                __target.SetFilterList(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8 _ResolveSpecifierDelegateInstance;

            /// <summary>
            /// Slot 12. The managed result is converted back to a native pointer: a null handler
            /// becomes IntPtr.Zero, and otherwise its __Instance address goes back to the caller.
            /// </summary>
            private static global::System.IntPtr _ResolveSpecifierDelegateHook(global::System.IntPtr instance, global::System.IntPtr message, int index, global::System.IntPtr specifier, int form, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string property)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __arg2 = global::Fentato.App.BMessage.__GetOrCreateInstance(specifier, false, true);
                var __ret = __target.ResolveSpecifier(__arg0, index, __arg2, form, property);
                return __ret == null ? global::System.IntPtr.Zero : __ret.__Instance;
            }

            private static global::Fentato.Interface.Delegates.Func_int___IntPtr___IntPtr _GetSupportedSuitesDelegateInstance;

            /// <summary>
            /// Slot 13; the data pointer is wrapped so the override receives it as a BMessage.
            /// </summary>
            private static int _GetSupportedSuitesDelegateHook(global::System.IntPtr instance, global::System.IntPtr data)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(data, false, true);
                var __ret = __target.GetSupportedSuites(__arg0);
                return __ret;
            }

            private static global::Fentato.App.Delegates.Action___IntPtr_uint___IntPtr _SendNoticesDelegateInstance;

            /// <summary>
            /// Slot 14, the last of the run from 7 to 14; what is forwarded as a plain uint.
            /// </summary>
            private static void _SendNoticesDelegateHook(global::System.IntPtr instance, uint what, global::System.IntPtr notice)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg1 = global::Fentato.App.BMessage.__GetOrCreateInstance(notice, false, true);
                __target.SendNotices(what, __arg1);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _AttachedToWindowDelegateInstance;

            /// <summary>
            /// AttachedToWindow is Thunks[13], placed in slot 18, where the longest run, slots 18
            /// to 59, begins.
            /// </summary>
            private static void _AttachedToWindowDelegateHook(global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.AttachedToWindow();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _AllAttachedDelegateInstance;

            private static void _AllAttachedDelegateHook(global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.AllAttached();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _DetachedFromWindowDelegateInstance;

            private static void _DetachedFromWindowDelegateHook(global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.DetachedFromWindow();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _AllDetachedDelegateInstance;

            private static void _AllDetachedDelegateHook(global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.AllDetached();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawDelegateInstance;

            /// <summary>
            /// Slot 22. BRect is wrapped with two arguments instead of three, the form these hooks
            /// also use for BPoint, BFont, BLayout, BToolTip and TextRunArray.
            /// </summary>
            private static void _DrawDelegateHook(global::System.IntPtr instance, global::System.IntPtr updateRect)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false);
                __target.Draw(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseDownDelegateInstance;

            private static void _MouseDownDelegateHook(global::System.IntPtr instance, global::System.IntPtr @where)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false);
                __target.MouseDown(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MouseUpDelegateInstance;

            private static void _MouseUpDelegateHook(global::System.IntPtr instance, global::System.IntPtr @where)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false);
                __target.MouseUp(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint___IntPtr _MouseMovedDelegateInstance;

            /// <summary>
            /// Slot 25. The two pointer arguments are wrapped separately, where as a BPoint and
            /// dragMessage as a BMessage; code passes through as is.
            /// </summary>
            private static void _MouseMovedDelegateHook(global::System.IntPtr instance, global::System.IntPtr @where, uint code, global::System.IntPtr dragMessage)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false);
                var __arg2 = global::Fentato.App.BMessage.__GetOrCreateInstance(dragMessage, false, true);
                __target.MouseMoved(__arg0, code, __arg2);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _WindowActivatedDelegateInstance;

            private static void _WindowActivatedDelegateHook(global::System.IntPtr instance, bool active)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.WindowActivated(active);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyDownDelegateInstance;

            /// <summary>
            /// Slot 27. The marshaller decodes bytes from UTF-8 before the override sees it.
            /// numBytes is forwarded unchanged rather than recomputed, so it need not equal
            /// bytes.Length, which counts UTF-16 units: a two-byte UTF-8 character decodes to a
            /// string of Length 1.
            /// </summary>
            private static void _KeyDownDelegateHook(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.KeyDown(bytes, numBytes);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int _KeyUpDelegateInstance;

            private static void _KeyUpDelegateHook(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string bytes, int numBytes)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.KeyUp(bytes, numBytes);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _PulseDelegateInstance;

            private static void _PulseDelegateHook(global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.Pulse();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _FrameMovedDelegateInstance;

            private static void _FrameMovedDelegateHook(global::System.IntPtr instance, global::System.IntPtr newPosition)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(newPosition, false);
                __target.FrameMoved(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_float_float _FrameResizedDelegateInstance;

            /// <summary>
            /// Slot 31; width and height arrive as plain floats, so nothing needs wrapping.
            /// </summary>
            private static void _FrameResizedDelegateHook(global::System.IntPtr instance, float newWidth, float newHeight)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.FrameResized(newWidth, newHeight);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _TargetedByScrollViewDelegateInstance;

            private static void _TargetedByScrollViewDelegateHook(global::System.IntPtr instance, global::System.IntPtr scrollView)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.Interface.BScrollView.__GetOrCreateInstance(scrollView, false, true);
                __target.TargetedByScrollView(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ConstrainClippingRegionDelegateInstance;

            private static void _ConstrainClippingRegionDelegateHook(global::System.IntPtr instance, global::System.IntPtr region)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.Interface.BRegion.__GetOrCreateInstance(region, false, true);
                __target.ConstrainClippingRegion(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_drawing_mode _SetDrawingModeDelegateInstance;

            private static void _SetDrawingModeDelegateHook(global::System.IntPtr instance, global::Fentato.Interface.DrawingMode mode)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.SetDrawingMode(mode);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_float _SetPenSizeDelegateInstance;

            private static void _SetPenSizeDelegateHook(global::System.IntPtr instance, float size)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.SetPenSize(size);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetViewColorDelegateInstance;

            /// <summary>
            /// Slot 36. The color arrives by value as RgbColor.__Internal rather than as a pointer,
            /// so it is wrapped with __CreateInstance instead of a lookup. The high and low color
            /// hooks below do the same.
            /// </summary>
            private static void _SetViewColorDelegateHook(global::System.IntPtr instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.SetViewColor(global::Fentato.Interface.RgbColor.__CreateInstance(color, false));
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetHighColorDelegateInstance;

            private static void _SetHighColorDelegateHook(global::System.IntPtr instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.SetHighColor(global::Fentato.Interface.RgbColor.__CreateInstance(color, false));
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_Fentato_Interface_rgb_color___Internal _SetLowColorDelegateInstance;

            private static void _SetLowColorDelegateHook(global::System.IntPtr instance, global::Fentato.Interface.RgbColor.__Internal color)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.SetLowColor(global::Fentato.Interface.RgbColor.__CreateInstance(color, false));
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr_uint _SetFontDelegateInstance;

            /// <summary>
            /// Slot 39; the BFont pointer is wrapped and mask is passed through.
            /// </summary>
            private static void _SetFontDelegateHook(global::System.IntPtr instance, global::System.IntPtr font, uint mask)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.Interface.BFont.__GetOrCreateInstance(font, false);
                __target.SetFont(__arg0, mask);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetFlagsDelegateInstance;

            private static void _SetFlagsDelegateHook(global::System.IntPtr instance, uint flags)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.SetFlags(flags);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_uint _SetResizingModeDelegateInstance;

            private static void _SetResizingModeDelegateHook(global::System.IntPtr instance, uint mode)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.SetResizingMode(mode);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _ScrollTo_1DelegateInstance;

            private static void _ScrollTo_1DelegateHook(global::System.IntPtr instance, global::System.IntPtr @where)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(@where, false);
                __target.ScrollTo(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _MakeFocusDelegateInstance;

            private static void _MakeFocusDelegateHook(global::System.IntPtr instance, bool focus)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.MakeFocus(focus);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _ShowDelegateInstance;

            private static void _ShowDelegateHook(global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.Show();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _HideDelegateInstance;

            private static void _HideDelegateHook(global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.Hide();
            }

            /// <summary>
            /// Its hook, _GetPreferredSizeDelegateHook, is defined further down and takes raw float
            /// pointers. The delegate becomes Thunks[41], in slot 46.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_floatPtr_floatPtr _GetPreferredSizeDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr _ResizeToPreferredDelegateInstance;

            private static void _ResizeToPreferredDelegateHook(global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.ResizeToPreferred();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _DrawAfterChildrenDelegateInstance;

            private static void _DrawAfterChildrenDelegateHook(global::System.IntPtr instance, global::System.IntPtr updateRect)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.Interface.BRect.__GetOrCreateInstance(updateRect, false);
                __target.DrawAfterChildren(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MinSizeDelegateInstance;

            private static void _MinSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __ret = __target.MinSize();
                if (__ret == null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(BSize.__Internal*) @return = *(BSize.__Internal*) __ret.__Instance;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _MaxSizeDelegateInstance;

            private static void _MaxSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __ret = __target.MaxSize();
                if (__ret == null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(BSize.__Internal*) @return = *(BSize.__Internal*) __ret.__Instance;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _PreferredSizeDelegateInstance;

            private static void _PreferredSizeDelegateHook(global::System.IntPtr @return, global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __ret = __target.PreferredSize();
                if (__ret == null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(BSize.__Internal*) @return = *(BSize.__Internal*) __ret.__Instance;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _LayoutAlignmentDelegateInstance;

            private static void _LayoutAlignmentDelegateHook(global::System.IntPtr @return, global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __ret = __target.LayoutAlignment();
                if (__ret == null)
                    throw new global::System.ArgumentNullException("___ret", "Cannot be null because it is passed by value.");
                *(BAlignment.__Internal*) @return = *(BAlignment.__Internal*) __ret.__Instance;
            }

            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr _HasHeightForWidthDelegateInstance;

            /// <summary>
            /// Slot 53; the bool result is returned directly.
            /// </summary>
            private static bool _HasHeightForWidthDelegateHook(global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __ret = __target.HasHeightForWidth();
                return __ret;
            }

            /// <summary>
            /// Its hook is defined with the other pointer-based hooks near the end; it is
            /// Thunks[49], in slot 54.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_float_floatPtr_floatPtr_floatPtr _GetHeightForWidthDelegateInstance;

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _SetLayoutDelegateInstance;

            private static void _SetLayoutDelegateHook(global::System.IntPtr instance, global::System.IntPtr layout)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.Interface.BLayout.__GetOrCreateInstance(layout, false);
                __target.SetLayout(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_bool _LayoutInvalidatedDelegateInstance;

            private static void _LayoutInvalidatedDelegateHook(global::System.IntPtr instance, bool descendants)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.LayoutInvalidated(descendants);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _DoLayoutDelegateInstance;

            private static void _DoLayoutDelegateHook(global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.DoLayout();
            }

            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr_Fentato_Interface_BPoint___Internal___IntPtr _GetToolTipAtDelegateInstance;

            /// <summary>
            /// Slot 58. _tip points at a pointer, so when it is non-zero it is dereferenced once,
            /// and the BToolTip wrapper is built around the address found there. point comes by
            /// value and is copied into a new BPoint.
            /// </summary>
            private static bool _GetToolTipAtDelegateHook(global::System.IntPtr instance, global::Fentato.Interface.BPoint.__Internal point, global::System.IntPtr _tip)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg1 = global::Fentato.Interface.BToolTip.__GetOrCreateInstance(_tip == IntPtr.Zero ? IntPtr.Zero : new IntPtr(*(void**) _tip), false);
                var __ret = __target.GetToolTipAt(global::Fentato.Interface.BPoint.__CreateInstance(point, false), __arg1);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr _LayoutChangedDelegateInstance;

            private static void _LayoutChangedDelegateHook(global::System.IntPtr instance)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.LayoutChanged();
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _CutDelegateInstance;

            /// <summary>
            /// Cut is Thunks[55], the first of the run that fills slots 64 to 76. Copy, Paste,
            /// AcceptsPaste and AcceptsDrop take slots 65 to 68.
            /// </summary>
            private static void _CutDelegateHook(global::System.IntPtr instance, global::System.IntPtr clipboard)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BClipboard.__GetOrCreateInstance(clipboard, false, true);
                __target.Cut(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _CopyDelegateInstance;

            private static void _CopyDelegateHook(global::System.IntPtr instance, global::System.IntPtr clipboard)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BClipboard.__GetOrCreateInstance(clipboard, false, true);
                __target.Copy(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _PasteDelegateInstance;

            private static void _PasteDelegateHook(global::System.IntPtr instance, global::System.IntPtr clipboard)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BClipboard.__GetOrCreateInstance(clipboard, false, true);
                __target.Paste(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr _AcceptsPasteDelegateInstance;

            private static bool _AcceptsPasteDelegateHook(global::System.IntPtr instance, global::System.IntPtr clipboard)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BClipboard.__GetOrCreateInstance(clipboard, false, true);
                var __ret = __target.AcceptsPaste(__arg0);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr___IntPtr _AcceptsDropDelegateInstance;

            private static bool _AcceptsDropDelegateHook(global::System.IntPtr instance, global::System.IntPtr message)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(message, false, true);
                var __ret = __target.AcceptsDrop(__arg0);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_int_int _SelectDelegateInstance;

            /// <summary>
            /// Reached through slot 69; the offsets pass straight to the managed Select.
            /// </summary>
            private static void _SelectDelegateHook(global::System.IntPtr instance, int startOffset, int endOffset)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.Select(startOffset, endOffset);
            }

            /// <summary>
            /// FindWord's hook is defined near the end because it turns raw int pointers into ref
            /// arguments.
            /// </summary>
            private static global::Fentato.Interface.Delegates.Action___IntPtr_int_intPtr_intPtr _FindWordDelegateInstance;

            private static global::Fentato.Interface.Delegates.Func_bool___IntPtr_int _CanEndLineDelegateInstance;

            /// <summary>
            /// Slot 71, the same index CanEndLine uses when it calls the native implementation.
            /// </summary>
            private static bool _CanEndLineDelegateHook(global::System.IntPtr instance, int offset)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __ret = __target.CanEndLine(offset);
                return __ret;
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_int _ScrollToOffsetDelegateInstance;

            private static void _ScrollToOffsetDelegateHook(global::System.IntPtr instance, int offset)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.ScrollToOffset(offset);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_string8_int_int___IntPtr _InsertTextDelegateInstance;

            /// <summary>
            /// Slot 73. text arrives decoded from UTF-8, length and offset pass through unchanged,
            /// and runs is wrapped as a TextRunArray.
            /// </summary>
            private static void _InsertTextDelegateHook(global::System.IntPtr instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(CppSharp.Runtime.UTF8Marshaller))] string text, int length, int offset, global::System.IntPtr runs)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg3 = global::Fentato.Interface.TextRunArray.__GetOrCreateInstance(runs, false);
                __target.InsertText(text, length, offset, __arg3);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr_int_int _DeleteTextDelegateInstance;

            /// <summary>
            /// Slot 74, the same index DeleteText uses for its native call.
            /// </summary>
            private static void _DeleteTextDelegateHook(global::System.IntPtr instance, int fromOffset, int toOffset)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                __target.DeleteText(fromOffset, toOffset);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr _UndoDelegateInstance;

            private static void _UndoDelegateHook(global::System.IntPtr instance, global::System.IntPtr clipboard)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BClipboard.__GetOrCreateInstance(clipboard, false, true);
                __target.Undo(__arg0);
            }

            private static global::Fentato.Interface.Delegates.Action___IntPtr___IntPtr___IntPtr___IntPtr___IntPtr _GetDragParametersDelegateInstance;

            /// <summary>
            /// Slot 76, the last replaced entry. _bitmap and _handler are pointers to pointers, and
            /// each is dereferenced once when non-zero before wrapping; drag and point are wrapped
            /// directly.
            /// </summary>
            private static void _GetDragParametersDelegateHook(global::System.IntPtr instance, global::System.IntPtr drag, global::System.IntPtr _bitmap, global::System.IntPtr point, global::System.IntPtr _handler)
            {
                var __target = (global::Fentato.Interface.BTextView) global::Fentato.Interface.BTextView.__GetInstance(instance);
                var __arg0 = global::Fentato.App.BMessage.__GetOrCreateInstance(drag, false, true);
                var __arg1 = global::Fentato.Interface.BBitmap.__GetOrCreateInstance(_bitmap == IntPtr.Zero ? IntPtr.Zero : new IntPtr(*(void**) _bitmap), false, true);
                var __arg2 = global::Fentato.Interface.BPoint.__GetOrCreateInstance(point, false);
                var __arg3 = global::Fentato.App.BHandler.__GetOrCreateInstance(_handler == IntPtr.Zero ? IntPtr.Zero : new IntPtr(*(void**) _handler), false, true);
                __target.GetDragParameters(__arg0, __arg1, __arg2, __arg3);
            }

            /// <summary>
            /// Always builds a new wrapper and records no mapping, so two calls with the same
            /// address yield two distinct objects; a zero address gives null.
            /// </summary>
            internal static new BTextView __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                return new global::Fentato.Interface.BTextView(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Looks the address up in BArchivable's shared map first, so a view already known
            /// returns its existing wrapper. The cast throws InvalidCastException if that address
            /// is mapped to some other archivable type. A new wrapper is recorded only when
            /// saveInstance is true; with the default false, a later lookup creates yet another
            /// wrapper.
            /// </summary>
            internal static new BTextView __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;

                global::Fentato.Support.BArchivable __result0;
                if (global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping((global::System.IntPtr) native, out __result0))
                    return (BTextView) __result0;

                var __object = __CreateInstance(native, skipVTables);
                if (saveInstance)
                    global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping((global::System.IntPtr) native, __object);
                return __object;
            }

            /// <summary>
            /// Used by every hook. Unlike __GetOrCreateInstance it never creates a wrapper: an
            /// unmapped address, such as one already removed by Dispose, throws. For wrappers that
            /// own their native memory it calls SetupVTables on each lookup.
            /// </summary>
            internal static new BTextView __GetInstance(global::System.IntPtr native)
            {
                global::Fentato.Support.BArchivable __result0;
                if (!global::Fentato.Support.BArchivable.__TryGetNativeToManagedMapping((global::System.IntPtr) native,
                    out __result0))
                    throw new global::System.Exception("No managed instance was found");

                var __object = (BTextView) __result0;
                if (__object.__ownsNativeInstance)
                    __object.SetupVTables();
                return __object;
            }

            /// <summary>
            /// Allocates a fresh sizeof(__Internal) block with AllocHGlobal and copies the value
            /// into it. The constructor that uses it marks the wrapper as owner, so Dispose is what
            /// frees this block.
            /// </summary>
            private static void* __CopyValue(BTextView.__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BTextView.__Internal));
                *(global::Fentato.Interface.BTextView.__Internal*) ret = native;
                return ret.ToPointer();
            }

            internal static new BTextView __CreateInstance(BTextView.__Internal native, bool skipVTables = false)
            {
                return new global::Fentato.Interface.BTextView(native, skipVTables);
            }

            /// <summary>
            /// Value-copy path: __CopyValue makes the native block, the pointer constructor
            /// installs the destructor-only table unless skipVTables is set, and then ownership and
            /// the address mapping are recorded.
            /// </summary>
            private BTextView(BTextView.__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
            }

            /// <summary>
            /// Passing null, as every public constructor does, returns before touching the tables,
            /// because no native block exists yet; those constructors install the table themselves
            /// after the native constructor has run. With a real address, SetupVTables(true)
            /// installs the destructor-only table.
            /// </summary>
            protected BTextView(void* native, bool skipVTables = false)
                : base(native, skipVTables)
            {
                if (native == null)
                    return;
                if (!skipVTables)
                    SetupVTables(true);
            }

            /// <summary>
            /// Order matters in each public constructor: allocate the block, mark ownership, record
            /// the mapping, run the native constructor, then install the managed table. The table
            /// must come last because the native constructor writes its own virtual table pointer
            /// at offset 0, which would overwrite a table set earlier.
            /// </summary>
            public BTextView(global::Fentato.Interface.BRect frame, string name, global::Fentato.Interface.BRect textRect, uint resizeMask, uint flags = 805306368)
                : this((void*) null)
            {
                // frame and textRect are taken by value on the native side, so a null wrapper has
                // no data to pass. It is rejected before any memory is allocated, so nothing leaks
                // on this failure.
                if (frame is null)
                    throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
                var __arg0 = frame.__Instance;
                if (textRect is null)
                    throw new global::System.ArgumentNullException("textRect", "Cannot be null because it is passed by value.");
                var __arg2 = textRect.__Instance;
                // 512 bytes from AllocHGlobal, uninitialized until the native constructor runs.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BTextView.__Internal));
                __ownsNativeInstance = true;
                // The address is mapped to this object before the native constructor runs, so any
                // lookup of it from then on finds this wrapper.
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance), __arg0, name, __arg2, resizeMask, flags);
                // Only the exact BTextView type gets the destructor-only table. A subclass gets
                // the full table, so native virtual calls reach its overrides through the hooks.
                // For example, new BTextView(...) passes true here, while a class derived from it
                // passes false.
                SetupVTables(GetType().FullName == "Fentato.Interface.BTextView");
            }

            public BTextView(global::Fentato.Interface.BRect frame, string name, global::Fentato.Interface.BRect textRect, global::Fentato.Interface.BFont initialFont, RgbColor initialColor, uint resizeMask, uint flags)
                : this((void*) null)
            {
                if (frame is null)
                    throw new global::System.ArgumentNullException("frame", "Cannot be null because it is passed by value.");
                var __arg0 = frame.__Instance;
                if (textRect is null)
                    throw new global::System.ArgumentNullException("textRect", "Cannot be null because it is passed by value.");
                var __arg2 = textRect.__Instance;
                // Font and color are optional: a null BFont or RgbColor becomes a zero pointer for
                // the native constructor.
                var __arg3 = initialFont is null ? global::System.IntPtr.Zero : initialFont.__Instance;
                var __arg4 = initialColor is null ? global::System.IntPtr.Zero : initialColor.__Instance;
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BTextView.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance), __arg0, name, __arg2, __arg3, __arg4, resizeMask, flags);
                SetupVTables(GetType().FullName == "Fentato.Interface.BTextView");
            }

            /// <param name="name">
            /// Identifies this text editor from others and all
            /// the other views in the window.
            /// </param>
            public BTextView(string name, uint flags = 805306368)
                : this((void*) null)
            {
                // Same sequence as the rectangle constructors, but with no by-value arguments to
                // check, so nothing throws before allocation.
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BTextView.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                __Internal.ctor((__Instance), name, flags);
                SetupVTables(GetType().FullName == "Fentato.Interface.BTextView");
            }

            /// <summary>
            /// This constructor sets the initial font and text color.
            /// </summary>
            /// <param name="initialFont">Initial font.</param>
            /// <param name="initialColor">Initial color.</param>
            public BTextView(string name, global::Fentato.Interface.BFont initialFont, RgbColor initialColor, uint flags)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BTextView.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                // Here the mapping is recorded before the font and color pointers are read. The
                // result is the same, because both conversions only read __Instance.
                var __arg1 = initialFont is null ? global::System.IntPtr.Zero : initialFont.__Instance;
                var __arg2 = initialColor is null ? global::System.IntPtr.Zero : initialColor.__Instance;
                __Internal.ctor((__Instance), name, __arg1, __arg2, flags);
                SetupVTables(GetType().FullName == "Fentato.Interface.BTextView");
            }

            public BTextView(global::Fentato.App.BMessage archive)
                : this((void*) null)
            {
                __Instance = Marshal.AllocHGlobal(sizeof(global::Fentato.Interface.BTextView.__Internal));
                __ownsNativeInstance = true;
                global::Fentato.Support.BArchivable.__RecordNativeToManagedMapping(__Instance, this);
                // A null archive is passed on as a zero pointer rather than rejected.
                var __arg0 = archive is null ? global::System.IntPtr.Zero : archive.__Instance;
                __Internal.ctor((__Instance), __arg0);
                SetupVTables(GetType().FullName == "Fentato.Interface.BTextView");
            }

            /// <summary>
            /// Runs with disposing false and destroys the native object only when this wrapper owns
            /// it. A wrapper around native memory created elsewhere just drops its mapping.
            /// </summary>
            ~BTextView()
            {
                Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
            }

            protected internal override void Dispose(bool disposing, bool callNativeDtor)
            {
                // A zeroed __Instance marks a wrapper already disposed, so any later Dispose call
                // does nothing.
                if (__Instance == IntPtr.Zero)
                    return;
                global::System.WeakReference<global::Fentato.Support.BArchivable> t;
                // The mapping goes first, so hooks can no longer resolve this address. Then table
                // 0 of __VTables is written back at offset 0, so virtual calls made while the
                // native destructor runs reach that table instead of the managed hooks on an
                // object being torn down.
                NativeToManagedMap.TryRemove(__Instance, out t);
                *((IntPtr*) __Instance + 0) = __VTables.Tables[0];
                // Calls entry 0 of the restored table; the destructor hook in entry 1 of the
                // managed tables is not involved.
                if (callNativeDtor)
                    __VTables.GetMethodDelegate<__Delegates.Action___IntPtr>(0, 0)(__Instance);
                // Only memory this wrapper allocated is freed; native objects it merely wraps are
                // left to their owner.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                // Clearing the field is what makes later Dispose calls return early.
                __Instance = IntPtr.Zero;
            }

            #region Archivable
            /// <summary>
            /// Native archiving reaches this override through Thunks[1] in slot 2, so a subclass
            /// override runs whenever native code archives the view. At this level the call goes on
            /// to BView.Archive with deep unchanged.
            /// </summary>
            public override int Archive(global::Fentato.App.BMessage archive, bool deep = true)
            {
                return base.Archive(archive, deep);
            }
            #endregion

            #region View
            /// <summary>
            /// Makes necessary initializations once when attached to a window.
            /// </summary>
            /// <remarks>Hook method from view class to override for own class.</remarks>
            public override void AttachedToWindow()
            {
                // Native code reaches this through slot 18; this level adds nothing around BView's
                // handling.
                base.AttachedToWindow();
            }

            /// <summary>
            /// Cleans up or otherwise releases used resources when detached from a window.
            /// </summary>
            /// <remarks>Hook method from view class to override for own class.</remarks>
            public override void DetachedFromWindow()
            {
                // Native detach notifications arrive through slot 20 and go straight on to BView.
                base.DetachedFromWindow();
            }

            /// <summary>
            /// This is the hook function that gets called when the view must draw its contents.
            /// </summary>
            /// <param name="updateRect">The bounds of the view indicates what part of the view needs updating.</param>
            /// <remarks>Hook method from view class to override for own class.</remarks>
            public override void Draw(global::Fentato.Interface.BRect updateRect)
            {
                // Slot 22 brings native drawing requests here, with updateRect wrapped from the
                // native pointer.
                base.Draw(updateRect);
            }

            /// <summary>
            /// Hook method for this view class. Override in own class.
            /// </summary>
            public override void MouseDown(global::Fentato.Interface.BPoint where)
            {
                // MouseDown (slot 23) and MouseUp (slot 24) both wrap the native point before
                // reaching these overrides, and each defers to BView.
                base.MouseDown(where);
            }

            /// <summary>
            /// Hook method for this view class. Override in own class.
            /// </summary>
            public override void MouseUp(global::Fentato.Interface.BPoint where)
            {
                base.MouseUp(where);
            }

            /// <summary>
            /// Reply to cursor position moving.
            /// </summary>
            /// <param name="where">The location of this movement.</param>
            /// <param name="code">Indicates whether the cursor is entering or exiting the view.</param>
            /// <param name="dragMessage">To support drag and drop.</param>
            public override void MouseMoved(global::Fentato.Interface.BPoint where, uint code, global::Fentato.App.BMessage dragMessage)
            {
                // Slot 25; dragMessage is passed to BView as the hook wrapped it.
                base.MouseMoved(where, code, dragMessage);
            }

            /// <summary>
            /// Hook method for this view class. Override in own class.
            /// </summary>
            public override void WindowActivated(bool active)
            {
                // Slot 26; active passes through as a plain bool.
                base.WindowActivated(active);
            }

            /// <summary>
            /// Hook method for this view class. Override in own class.
            /// </summary>
            public override void KeyDown(string bytes, int numBytes)
            {
                // Slot 27 delivers key input here; the native byte count arrives as numBytes
                // unchanged.
                base.KeyDown(bytes, numBytes);
            }

            /// <summary>
            /// Hook method for this view class. Override in own class.
            /// </summary>
            public override void Pulse()
            {
                // Slot 29; there are no arguments to convert.
                base.Pulse();
            }

            /// <summary>
            /// Hook method for this view class. Override in own class.
            /// </summary>
            public override void FrameResized(float newWidth, float newHeight)
            {
                // Slot 31; the new size arrives as two floats.
                base.FrameResized(newWidth, newHeight);
            }

            public override void MakeFocus(bool focus = true)
            {
                // Native focus changes arrive through slot 43; focus defaults to true for direct
                // managed calls.
                base.MakeFocus(focus);
            }
            #endregion

            #region Handler

            /// <summary>
            /// Arguments from replies and commands from messages are received here.
            /// </summary>
            /// <param name="message">The message.</param>
            /// <remarks>Hook method from handler class to override for own class.</remarks>
            public override void MessageReceived(global::Fentato.App.BMessage message)
            {
                // Slot 7 routes native message delivery here; this level hands each message to
                // BView unchanged.
                base.MessageReceived(message);
            }

            /// <summary>
            /// Identify and return a <see cref="BHandler"/> that should respond to a message with a given specifier pair.
            /// </summary>
            /// <param name="message">The message to handle.</param>
            /// <param name="index">The current index of the specifier.</param>
            /// <param name="specifier">The specifier message.</param>
            /// <param name="form">The type of result to retrieve.</param>
            /// <param name="property">The property to affect.</param>
            /// <returns>A BHandler that can handle the message.</returns>
            /// <remarks>Hook method from handler class to override for own class.</remarks>
            public override global::Fentato.App.BHandler ResolveSpecifier(global::Fentato.App.BMessage message, int index, global::Fentato.App.BMessage specifier, int form, string property)
            {
                // The hook turns whatever handler comes back into a native pointer, sending null
                // back as IntPtr.Zero.
                var __ret = base.ResolveSpecifier(message, index, specifier, form, property);
                return __ret;
            }

            /// <summary>
            /// Returns a description of the scripting suites that this object supports.
            /// </summary>
            /// <param name="data">Message that is filled with the description.</param>
            /// <returns>Error code</returns>
            public override int GetSupportedSuites(global::Fentato.App.BMessage data)
            {
                // Slot 13; the returned int goes back to native code unchanged.
                var __ret = base.GetSupportedSuites(data);
                return __ret;
            }

            public override int Perform(uint code, global::System.IntPtr data)
            {
                // Reached from slot 3; code and data are forwarded to BView as received.
                var __ret = base.Perform(code, data);
                return __ret;
            }
            #endregion

            /// <summary>
            /// Non-virtual: this and the other plain members call the exported function directly
            /// instead of going through a table, so no hook is involved and subclasses cannot
            /// override them. A null runs becomes a zero pointer.
            /// </summary>
            public void SetText(string text, global::Fentato.Interface.TextRunArray runs = null)
            {
                var __arg1 = ReferenceEquals(runs, null) ? global::System.IntPtr.Zero : runs.__Instance;
                __Internal.SetText((__Instance), text, __arg1);
            }

            /// <summary>
            /// length is forwarded as given; the wrapper does not compare it with text.Length or
            /// with the UTF-8 byte count of text.
            /// </summary>
            public void SetText(string text, int length, global::Fentato.Interface.TextRunArray runs = null)
            {
                var __arg2 = ReferenceEquals(runs, null) ? global::System.IntPtr.Zero : runs.__Instance;
                __Internal.SetText((__Instance), text, length, __arg2);
            }

            public void SetText(global::Fentato.Storage.BFile file, int offset, int length, global::Fentato.Interface.TextRunArray runs = null)
            {
                // A null BFile is not rejected here; it reaches native code as a zero pointer.
                var __arg0 = file is null ? global::System.IntPtr.Zero : file.__Instance;
                var __arg3 = ReferenceEquals(runs, null) ? global::System.IntPtr.Zero : runs.__Instance;
                __Internal.SetText((__Instance), __arg0, offset, length, __arg3);
            }

            public void Insert(string text, global::Fentato.Interface.TextRunArray runs = null)
            {
                var __arg1 = ReferenceEquals(runs, null) ? global::System.IntPtr.Zero : runs.__Instance;
                __Internal.Insert((__Instance), text, __arg1);
            }

            public void Insert(string text, int length, global::Fentato.Interface.TextRunArray runs = null)
            {
                var __arg2 = ReferenceEquals(runs, null) ? global::System.IntPtr.Zero : runs.__Instance;
                __Internal.Insert((__Instance), text, length, __arg2);
            }

            /// <summary>
            /// The only Insert with a position; the other two pass no offset to native code.
            /// </summary>
            public void Insert(int offset, string text, int length, global::Fentato.Interface.TextRunArray runs = null)
            {
                var __arg3 = ReferenceEquals(runs, null) ? global::System.IntPtr.Zero : runs.__Instance;
                __Internal.Insert((__Instance), offset, text, length, __arg3);
            }

            /// <summary>
            /// This overload takes no range, while the next takes explicit start and end offsets;
            /// both call native code directly.
            /// </summary>
            public void Delete()
            {
                __Internal.Delete((__Instance));
            }

            public void Delete(int startOffset, int endOffset)
            {
                __Internal.Delete((__Instance), startOffset, endOffset);
            }

            public string Text()
            {
                // The native pointer into the view's storage is decoded as UTF-8 into a new
                // managed string, so the result does not change when the text is edited later.
                var __ret = __Internal.Text((__Instance));
                return CppSharp.Runtime.MarshalUtil.GetString(Encoding.UTF8, __ret);
            }

            public int TextLength()
            {
                var __ret = __Internal.TextLength((__Instance));
                return __ret;
            }

            public void GetText(int offset, int length, char* buffer)
            {
                // The char* buffer is reinterpreted as sbyte* before the native call; offset and
                // length are forwarded unchanged.
                var __arg2 = (sbyte*) buffer;
                __Internal.GetText((__Instance), offset, length, __arg2);
            }

            public byte ByteAt(int offset)
            {
                // Returns the byte native code reports for offset; nothing is decoded here.
                var __ret = __Internal.ByteAt((__Instance), offset);
                return __ret;
            }

            public int CountLines()
            {
                // The line and position queries that follow are direct calls; their numbers are
                // returned exactly as native code reports them.
                var __ret = __Internal.CountLines((__Instance));
                return __ret;
            }

            public int CurrentLine()
            {
                var __ret = __Internal.CurrentLine((__Instance));
                return __ret;
            }

            public void GoToLine(int lineNumber)
            {
                // lineNumber is forwarded without a range check.
                __Internal.GoToLine((__Instance), lineNumber);
            }

            public virtual void Cut(global::Fentato.App.BClipboard clipboard)
            {
                // Virtual members fetch their native implementation from slot 64 of __VTables
                // table 0. Once the loader has run, that table is the native one captured before
                // the swap, so a subclass override calling base.Cut reaches native code. Calling
                // through the object's current managed table would loop back into _CutDelegateHook
                // and the override.
                var __slot = __VTables.GetMethodDelegate<__Delegates.Action___IntPtr___IntPtr>(0, 64);
                var __arg0 = ReferenceEquals(clipboard, null) ? global::System.IntPtr.Zero : clipboard.__Instance;
                __slot((__Instance), __arg0);
            }

            public virtual void Copy(global::Fentato.App.BClipboard clipboard)
            {
                // Slot 65, native Copy, by the same route as Cut.
                var __slot = __VTables.GetMethodDelegate<__Delegates.Action___IntPtr___IntPtr>(0, 65);
                var __arg0 = ReferenceEquals(clipboard, null) ? global::System.IntPtr.Zero : clipboard.__Instance;
                __slot((__Instance), __arg0);
            }

            public virtual void Paste(global::Fentato.App.BClipboard clipboard)
            {
                // Slot 66, native Paste.
                var __slot = __VTables.GetMethodDelegate<__Delegates.Action___IntPtr___IntPtr>(0, 66);
                var __arg0 = ReferenceEquals(clipboard, null) ? global::System.IntPtr.Zero : clipboard.__Instance;
                __slot((__Instance), __arg0);
            }

            public void Clear()
            {
                // Non-virtual, unlike Cut, Copy and Paste: it calls the exported Clear directly
                // and has no hook, so a subclass cannot intercept it here.
                __Internal.Clear((__Instance));
            }

            public virtual bool AcceptsPaste(global::Fentato.App.BClipboard clipboard)
            {
                // Slot 67; the bool result from native code is returned as is.
                var __slot = __VTables.GetMethodDelegate<__Delegates.Func_bool___IntPtr___IntPtr>(0, 67);
                var __arg0 = ReferenceEquals(clipboard, null) ? global::System.IntPtr.Zero : clipboard.__Instance;
                var __ret = __slot((__Instance), __arg0);
                return __ret;
            }

            public virtual bool AcceptsDrop(global::Fentato.App.BMessage message)
            {
                // Slot 68; a null message becomes a zero pointer.
                var __slot = __VTables.GetMethodDelegate<__Delegates.Func_bool___IntPtr___IntPtr>(0, 68);
                var __arg0 = ReferenceEquals(message, null) ? global::System.IntPtr.Zero : message.__Instance;
                var __ret = __slot((__Instance), __arg0);
                return __ret;
            }

            /// <summary>
            /// Slot 69 matches thunk 60 (Select); slot 70 is FindWord.
            /// </summary>
            public virtual void Select(int startOffset, int endOffset)
            {
                // Calls native Select through slot 69 without storing the delegate first.
                __VTables.GetMethodDelegate<__Delegates.Action___IntPtr_int_int>(0, 69)((__Instance), startOffset, endOffset);
            }

            public virtual void FindWord(int offset, ref int _fromOffset, ref int _toOffset)
            {
                // fixed pins both ref arguments, so the native call through slot 70 writes the two
                // offsets straight into the caller's variables.
                fixed (int* __fromOffset = &_fromOffset, __toOffset = &_toOffset)
                {
                    __VTables.GetMethodDelegate<__Delegates.Action___IntPtr_int_intPtr_intPtr>(0, 70)((__Instance), offset, __fromOffset, __toOffset);
                }
            }

            public void SelectAll()
            {
                // Calls the exported SelectAll directly.
                __Internal.SelectAll((__Instance));
            }

            public void SetFontAndColor(global::Fentato.Interface.BFont font, uint mode = 511, RgbColor color = null)
            {
                // A null font or color becomes a zero pointer; mode defaults to 511, the same
                // value the import declares.
                var __arg0 = ReferenceEquals(font, null) ? global::System.IntPtr.Zero : font.__Instance;
                var __arg2 = ReferenceEquals(color, null) ? global::System.IntPtr.Zero : color.__Instance;
                __Internal.SetFontAndColor((__Instance), __arg0, mode, __arg2);
            }

            public void SetFontAndColor(int startOffset, int endOffset, global::Fentato.Interface.BFont font, uint mode = 511, RgbColor color = null)
            {
                var __arg2 = ReferenceEquals(font, null) ? global::System.IntPtr.Zero : font.__Instance;
                var __arg4 = ReferenceEquals(color, null) ? global::System.IntPtr.Zero : color.__Instance;
                // Range form: the offsets precede font, and mode and color keep the same defaults
                // as the whole-view overload.
                __Internal.SetFontAndColor((__Instance), startOffset, endOffset, __arg2, mode, __arg4);
            }

            public void GetFontAndColor(int offset, global::Fentato.Interface.BFont _font, RgbColor _color = null)
            {
                // _font and _color are objects whose native memory receives the result at offset;
                // null for either sends a zero pointer.
                var __arg1 = ReferenceEquals(_font, null) ? global::System.IntPtr.Zero : _font.__Instance;
                var __arg2 = ReferenceEquals(_color, null) ? global::System.IntPtr.Zero : _color.__Instance;
                __Internal.GetFontAndColor((__Instance), offset, __arg1, __arg2);
            }

            public void GetFontAndColor(global::Fentato.Interface.BFont _font, ref uint _mode, RgbColor _color = null)
            {
                // A throwaway local stands in for _sameColor, so this overload always passes a
                // valid pointer and discards what native code writes there.
                var _sameColor = false;
                GetFontAndColor(_font, ref _mode, _color, ref _sameColor);
            }

            public void GetFontAndColor(global::Fentato.Interface.BFont _font, ref uint _mode, RgbColor _color, ref bool _sameColor)
            {
                var __arg0 = ReferenceEquals(_font, null) ? global::System.IntPtr.Zero : _font.__Instance;
                var __arg2 = ReferenceEquals(_color, null) ? global::System.IntPtr.Zero : _color.__Instance;
                // Both ref arguments are pinned for the call, so native code writes mode and
                // sameColor directly into the caller's variables.
                fixed (uint* __mode = &_mode)
                fixed (bool* __sameColor = &_sameColor)
                {
                    __Internal.GetFontAndColor((__Instance), __arg0, __mode, __arg2, __sameColor);
                }
            }

            public void SetRunArray(int startOffset, int endOffset, global::Fentato.Interface.TextRunArray runs)
            {
                var __arg2 = ReferenceEquals(runs, null) ? global::System.IntPtr.Zero : runs.__Instance;
                // A null runs is forwarded as a zero pointer.
                __Internal.SetRunArray((__Instance), startOffset, endOffset, __arg2);
            }

            public global::Fentato.Interface.TextRunArray RunArray(int startOffset, int endOffset)
            {
                // The size written by native code lands in this local and is dropped.
                int _size = default;
                return RunArray(startOffset, endOffset, ref _size);
            }

            public global::Fentato.Interface.TextRunArray RunArray(int startOffset, int endOffset, ref int _size)
            {
                fixed (int* __size = &_size)
                {
                    var __ret = __Internal.RunArray((__Instance), startOffset, endOffset, __size);
                    // Wraps the returned native pointer as a TextRunArray while _size is still
                    // pinned.
                    return global::Fentato.Interface.TextRunArray.__GetOrCreateInstance(__ret, false);
                }
            }

            public int LineAt(int offset)
            {
                var __ret = __Internal.LineAt((__Instance), offset);
                return __ret;
            }

            public int LineAt(global::Fentato.Interface.BPoint point)
            {
                // The point is taken by value on the native side, so null is rejected before the
                // call.
                if (point is null)
                    throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
                var __arg0 = point.__Instance;
                var __ret = __Internal.LineAt((__Instance), __arg0);
                return __ret;
            }

            public global::Fentato.Interface.BPoint PointAt(int offset)
            {
                // The height written back by native code is discarded here.
                var _height = default(float);
                return PointAt(offset, ref _height);
            }

            public global::Fentato.Interface.BPoint PointAt(int offset, ref float _height)
            {
                // Stack space for the returned point. Its address goes in as the hidden __return
                // argument, and __CreateInstance copies the filled value into a new BPoint.
                var __ret = new global::Fentato.Interface.BPoint.__Internal();
                fixed (float* __height = &_height)
                {
                    __Internal.PointAt(new IntPtr(&__ret), (__Instance), offset, __height);
                }
                return global::Fentato.Interface.BPoint.__CreateInstance(__ret);
            }

            public int OffsetAt(global::Fentato.Interface.BPoint point)
            {
                if (point is null)
                    throw new global::System.ArgumentNullException("point", "Cannot be null because it is passed by value.");
                var __arg0 = point.__Instance;
                var __ret = __Internal.OffsetAt((__Instance), __arg0);
                return __ret;
            }

            public int OffsetAt(int line)
            {
                var __ret = __Internal.OffsetAt((__Instance), line);
                return __ret;
            }

            public virtual bool CanEndLine(int offset)
            {
                // Slot 71 holds the native implementation. A subclass can override CanEndLine, and
                // native code reaches the override through _CanEndLineDelegateHook when the full
                // table is installed.
                var __slot = __VTables.GetMethodDelegate<__Delegates.Func_bool___IntPtr_int>(0, 71);
                var __ret = __slot((__Instance), offset);
                return __ret;
            }

            public float LineWidth(int lineNumber = 0)
            {
                // lineNumber defaults to 0 in both the import and this wrapper; LineHeight does
                // the same.
                var __ret = __Internal.LineWidth((__Instance), lineNumber);
                return __ret;
            }

            public float LineHeight(int lineNumber = 0)
            {
                var __ret = __Internal.LineHeight((__Instance), lineNumber);
                return __ret;
            }

            public float TextHeight(int startLine, int endLine)
            {
                // Both line numbers are forwarded unchanged.
                var __ret = __Internal.TextHeight((__Instance), startLine, endLine);
                return __ret;
            }

            public void GetTextRegion(int startOffset, int endOffset, global::Fentato.Interface.BRegion outRegion)
            {
                var __arg2 = ReferenceEquals(outRegion, null) ? global::System.IntPtr.Zero : outRegion.__Instance;
                // outRegion receives the result in its native memory; null sends a zero pointer.
                __Internal.GetTextRegion((__Instance), startOffset, endOffset, __arg2);
            }

            public virtual void ScrollToOffset(int offset)
            {
                // Slot 72, native ScrollToOffset.
                __VTables.GetMethodDelegate<__Delegates.Action___IntPtr_int>(0, 72)((__Instance), offset);
            }

            public void ScrollToSelection()
            {
                __Internal.ScrollToSelection((__Instance));
            }

            public void Highlight(int startOffset, int endOffset)
            {
                __Internal.Highlight((__Instance), startOffset, endOffset);
            }

            public void SetTextRect(global::Fentato.Interface.BRect rect)
            {
                // Rejected when null, for the same by-value reason as the constructors'
                // rectangles.
                if (rect is null)
                    throw new global::System.ArgumentNullException("rect", "Cannot be null because it is passed by value.");
                var __arg0 = rect.__Instance;
                __Internal.SetTextRect((__Instance), __arg0);
            }

            public global::Fentato.Interface.BRect TextRect()
            {
                // Same hidden-return pattern as PointAt: a BRect.__Internal on the stack is copied
                // into a new BRect.
                var __ret = new global::Fentato.Interface.BRect.__Internal();
                __Internal.TextRect(new IntPtr(&__ret), (__Instance));
                return global::Fentato.Interface.BRect.__CreateInstance(__ret);
            }

            public void SetInsets(float left, float top, float right, float bottom)
            {
                // The four floats are forwarded unchanged.
                __Internal.SetInsets((__Instance), left, top, right, bottom);
            }

            public void SetStylable(bool stylable)
            {
                // From here to IsTypingHidden, each setting is a setter and getter pair calling
                // exported functions directly; the imports' I1 marshalling reads each getter's
                // bool as a single byte.
                __Internal.SetStylable((__Instance), stylable);
            }

            public bool IsStylable()
            {
                var __ret = __Internal.IsStylable((__Instance));
                return __ret;
            }

            public void SetTabWidth(float width)
            {
                __Internal.SetTabWidth((__Instance), width);
            }

            public float TabWidth()
            {
                var __ret = __Internal.TabWidth((__Instance));
                return __ret;
            }

            public void MakeSelectable(bool selectable = true)
            {
                __Internal.MakeSelectable((__Instance), selectable);
            }

            public bool IsSelectable()
            {
                var __ret = __Internal.IsSelectable((__Instance));
                return __ret;
            }

            public void MakeEditable(bool editable = true)
            {
                __Internal.MakeEditable((__Instance), editable);
            }

            public bool IsEditable()
            {
                var __ret = __Internal.IsEditable((__Instance));
                return __ret;
            }

            public void SetWordWrap(bool wrap)
            {
                __Internal.SetWordWrap((__Instance), wrap);
            }

            public bool DoesWordWrap()
            {
                var __ret = __Internal.DoesWordWrap((__Instance));
                return __ret;
            }

            public void SetMaxBytes(int max)
            {
                // max is forwarded unchanged; the wrapper applies no range check.
                __Internal.SetMaxBytes((__Instance), max);
            }

            public int MaxBytes()
            {
                var __ret = __Internal.MaxBytes((__Instance));
                return __ret;
            }

            public void DisallowChar(uint character)
            {
                // character is a uint code forwarded unchanged; AllowChar takes the same form.
                __Internal.DisallowChar((__Instance), character);
            }

            public void AllowChar(uint character)
            {
                __Internal.AllowChar((__Instance), character);
            }

            public void SetAlignment(global::Fentato.Interface.Alignment align)
            {
                __Internal.SetAlignment((__Instance), align);
            }

            public global::Fentato.Interface.Alignment Alignment()
            {
                var __ret = __Internal.Alignment((__Instance));
                return __ret;
            }

            public void SetAutoindent(bool state)
            {
                __Internal.SetAutoindent((__Instance), state);
            }

            public bool DoesAutoindent()
            {
                var __ret = __Internal.DoesAutoindent((__Instance));
                return __ret;
            }

            public void SetColorSpace(global::Fentato.Interface.ColorSpace colors)
            {
                __Internal.SetColorSpace((__Instance), colors);
            }

            public global::Fentato.Interface.ColorSpace ColorSpace()
            {
                var __ret = __Internal.ColorSpace((__Instance));
                return __ret;
            }

            public void MakeResizable(bool resize, global::Fentato.Interface.BView resizeView = null)
            {
                // resizeView is optional; null becomes a zero pointer.
                var __arg1 = ReferenceEquals(resizeView, null) ? global::System.IntPtr.Zero : resizeView.__Instance;
                __Internal.MakeResizable((__Instance), resize, __arg1);
            }

            public bool IsResizable()
            {
                var __ret = __Internal.IsResizable((__Instance));
                return __ret;
            }

            public void SetDoesUndo(bool undo)
            {
                __Internal.SetDoesUndo((__Instance), undo);
            }

            public bool DoesUndo()
            {
                var __ret = __Internal.DoesUndo((__Instance));
                return __ret;
            }

            public void HideTyping(bool enabled)
            {
                __Internal.HideTyping((__Instance), enabled);
            }

            public bool IsTypingHidden()
            {
                var __ret = __Internal.IsTypingHidden((__Instance));
                return __ret;
            }

            public static global::Fentato.Interface.TextRunArray AllocRunArray(int entryCount)
            {
                // The size written by native code goes into a local and is dropped.
                int outSize = default;
                return AllocRunArray(entryCount, ref outSize);
            }

            public static global::Fentato.Interface.TextRunArray AllocRunArray(int entryCount, ref int outSize)
            {
                fixed (int* __outSize = &outSize)
                {
                    // Static on the native side too, so no view address is passed.
                    var __ret = __Internal.AllocRunArray(entryCount, __outSize);
                    return global::Fentato.Interface.TextRunArray.__GetOrCreateInstance(__ret, false);
                }
            }

            public static global::Fentato.Interface.TextRunArray CopyRunArray(global::Fentato.Interface.TextRunArray orig, int countDelta = 0)
            {
                // countDelta defaults to 0; a null orig is forwarded as a zero pointer rather than
                // rejected.
                var __ret = __Internal.CopyRunArray(ReferenceEquals(orig, null) ? global::System.IntPtr.Zero : orig.__Instance, countDelta);
                return global::Fentato.Interface.TextRunArray.__GetOrCreateInstance(__ret, false);
            }

            public static void FreeRunArray(global::Fentato.Interface.TextRunArray array)
            {
                // Only the native pointer is passed; the managed array object is left as it was.
                __Internal.FreeRunArray(ReferenceEquals(array, null) ? global::System.IntPtr.Zero : array.__Instance);
            }

            public static IntPtr FlattenRunArray(global::Fentato.Interface.TextRunArray runArray)
            {
                int _size = default;
                return FlattenRunArray(runArray, ref _size);
            }

            public static IntPtr FlattenRunArray(global::Fentato.Interface.TextRunArray runArray, ref int _size)
            {
                fixed (int* __size = &_size)
                {
                    // Returns the raw pointer from native code as is; the size is written through
                    // the pinned _size.
                    return __Internal.FlattenRunArray(ReferenceEquals(runArray, null) ? global::System.IntPtr.Zero : runArray.__Instance, __size);
                }
            }

            public static global::Fentato.Interface.TextRunArray UnflattenRunArray(global::System.IntPtr data)
            {
                int _size = default;
                return UnflattenRunArray(data, ref _size);
            }

            public static global::Fentato.Interface.TextRunArray UnflattenRunArray(global::System.IntPtr data, ref int _size)
            {
                fixed (int* __size = &_size)
                {
                    // data is a raw pointer passed unchanged, and the result is wrapped as a
                    // TextRunArray.
                    var __ret = __Internal.UnflattenRunArray(data, __size);
                    return global::Fentato.Interface.TextRunArray.__GetOrCreateInstance(__ret, false);
                }
            }

            public override void ResizeToPreferred()
            {
                // ResizeToPreferred (slot 47), GetPreferredSize (46), AllAttached (19) and
                // AllDetached (21) are entered from native code through their hooks and defer to
                // BView unchanged.
                base.ResizeToPreferred();
            }

            public override void GetPreferredSize(ref float _width, ref float _height)
            {
                base.GetPreferredSize(ref _width, ref _height);
            }

            public override void AllAttached()
            {
                base.AllAttached();
            }

            public override void AllDetached()
            {
                base.AllDetached();
            }

            protected virtual void InsertText(string text, int length, int offset, global::Fentato.Interface.TextRunArray runs)
            {
                // Protected. Native code reaches it through slot 73, and the same slot index
                // fetches the native implementation here; a null runs becomes a zero pointer.
                var __slot = __VTables.GetMethodDelegate<__Delegates.Action___IntPtr_string8_int_int___IntPtr>(0, 73);
                var __arg3 = ReferenceEquals(runs, null) ? global::System.IntPtr.Zero : runs.__Instance;
                __slot((__Instance), text, length, offset, __arg3);
            }

            protected virtual void DeleteText(int fromOffset, int toOffset)
            {
                // Slot 74, native DeleteText, with the offsets forwarded unchanged.
                __VTables.GetMethodDelegate<__Delegates.Action___IntPtr_int_int>(0, 74)((__Instance), fromOffset, toOffset);
            }

            public virtual void Undo(global::Fentato.App.BClipboard clipboard)
            {
                // Slot 75; a null clipboard becomes a zero pointer.
                var __slot = __VTables.GetMethodDelegate<__Delegates.Action___IntPtr___IntPtr>(0, 75);
                var __arg0 = ReferenceEquals(clipboard, null) ? global::System.IntPtr.Zero : clipboard.__Instance;
                __slot((__Instance), __arg0);
            }

            protected virtual void GetDragParameters(global::Fentato.App.BMessage drag, global::Fentato.Interface.BBitmap _bitmap, global::Fentato.Interface.BPoint point, global::Fentato.App.BHandler _handler)
            {
                var __slot = __VTables.GetMethodDelegate<__Delegates.Action___IntPtr___IntPtr___IntPtr___IntPtr___IntPtr>(0, 76);
                var __arg0 = ReferenceEquals(drag, null) ? global::System.IntPtr.Zero : drag.__Instance;
                // _bitmap and _handler go in as pointers to pointers. The instance address of each
                // wrapper, or zero for null, is stored in a local, and native code receives that
                // local's address through slot 76.
                var ____bitmap = _bitmap?.__Instance ?? IntPtr.Zero;
                var __arg1 = new IntPtr(&____bitmap);
                var __arg2 = ReferenceEquals(point, null) ? global::System.IntPtr.Zero : point.__Instance;
                var ____handler = _handler?.__Instance ?? IntPtr.Zero;
                var __arg3 = new IntPtr(&____handler);
                __slot((__Instance), __arg0, __arg1, __arg2, __arg3);
            }

            protected override void LayoutInvalidated(bool descendants = false)
            {
                // LayoutInvalidated is slot 56 and DoLayout slot 57, and the size queries MinSize,
                // MaxSize and PreferredSize are slots 49 to 51. These overrides defer to BView,
                // and for the size queries the hook copies the result into native memory.
                base.LayoutInvalidated(descendants);
            }

            public override void DoLayout()
            {
                base.DoLayout();
            }

            public override global::Fentato.Interface.BSize MinSize()
            {
                var __ret = base.MinSize();
                return __ret;
            }

            public override global::Fentato.Interface.BSize MaxSize()
            {
                var __ret = base.MaxSize();
                return __ret;
            }

            public override global::Fentato.Interface.BSize PreferredSize()
            {
                var __ret = base.PreferredSize();
                return __ret;
            }

            public override bool HasHeightForWidth()
            {
                // HasHeightForWidth (slot 53) and GetHeightForWidth (slot 54) also defer to BView.
                // When called from its hook, GetHeightForWidth's ref arguments alias native
                // memory.
                var __ret = base.HasHeightForWidth();
                return __ret;
            }

            public override void GetHeightForWidth(float width, ref float min, ref float max, ref float preferred)
            {
                base.GetHeightForWidth(width, ref min, ref max, ref preferred);
            }

            public static implicit operator global::Fentato.Interface.BTextView(string name)
            {
                // Every conversion from a string constructs a new native view with that name; it
                // never looks up an existing one.
                return new global::Fentato.Interface.BTextView(name);
            }

            public static implicit operator global::Fentato.Interface.BTextView(global::Fentato.App.BMessage archive)
            {
                // Also constructs a new view, through the archive constructor.
                return new global::Fentato.Interface.BTextView(archive: archive);
            }

            public static global::Fentato.Support.BArchivable Instantiate(global::Fentato.App.BMessage archive)
            {
                // A null archive is forwarded as a zero pointer.
                var __ret = __Internal.Instantiate(ReferenceEquals(archive, null) ? global::System.IntPtr.Zero : archive.__Instance);
                // Wrapped with saveInstance true, so the returned object's address is mapped and
                // later hooks can find it.
                return global::Fentato.Support.BArchivable.__GetOrCreateInstance(__ret, saveInstance: true);
            }

            /// <summary>
            /// The table set the virtual wrappers use to reach native implementations.
            /// </summary>
            internal override CppSharp.Runtime.VTables __VTables
            {
                get
                {
                    // On first use with no tables, the pointer currently at offset 0 becomes table
                    // 0. SetupVTables later replaces this with the loader's shared set, whose
                    // table 0 is the native table captured before any swap.
                    if (__vtables.IsEmpty)
                        __vtables.Tables = new IntPtr[] { *(IntPtr*) (__Instance + 0) };
                    return __vtables;
                }

                set
                {
                    __vtables = value;
                }
            }

            internal override void SetupVTables(bool destructorOnly = false)
            {
                // The loader is consulted only while IsTransient reports true; its result becomes
                // this wrapper's table set.
                if (__VTables.IsTransient)
                    __VTables = VTableLoader.SetupVTables(__Instance, destructorOnly);
            }

            /// <summary>
            /// ref *_width and ref *_height alias the native floats, so whatever the managed
            /// override assigns is written straight into the caller's memory with no copy-back
            /// step.
            /// </summary>
            private static unsafe void _GetPreferredSizeDelegateHook(global::System.IntPtr __instance, float* _width, float* _height)
            {
                var __target = BTextView.__GetInstance(__instance);
                __target.GetPreferredSize(ref *_width, ref *_height);
            }

            private static unsafe void _GetHeightForWidthDelegateHook(global::System.IntPtr __instance, float width, float* min, float* max, float* preferred)
            {
                // Same aliasing for min, max and preferred; width arrives by value.
                var __target = BTextView.__GetInstance(__instance);
                __target.GetHeightForWidth(width, ref *min, ref *max, ref *preferred);
            }

            private static unsafe void _FindWordDelegateHook(global::System.IntPtr __instance, int offset, int* _fromOffset, int* _toOffset)
            {
                // The two offset pointers become ref arguments, so the override's results land
                // directly in native memory.
                var __target = BTextView.__GetInstance(__instance);
                __target.FindWord(offset, ref *_fromOffset, ref *_toOffset);
            }

            /// <summary>
            /// Builds the managed virtual tables once per process and installs one of them on each
            /// instance. Every BTextView instance, subclasses included, shares these two tables.
            /// </summary>
            internal static class VTableLoader
            {
                /// <summary>
                /// volatile, so a thread that sees true in the double-checked lock in SetupVTables
                /// also sees the tables written before it.
                /// </summary>
                private static volatile bool initialized;
                /// <summary>
                /// Arrays of one, because only the table pointer at offset 0 is replaced.
                /// </summary>
                private static readonly IntPtr*[] ManagedVTables = new IntPtr*[1];
                private static readonly IntPtr*[] ManagedVTablesDtorOnly = new IntPtr*[1];
                /// <summary>
                /// One entry per hook. Its length must equal the 68-entry hooks array built in the
                /// static constructor, or the fill loop throws and the type fails to initialize.
                /// </summary>
                private static readonly IntPtr[] Thunks = new IntPtr[68];
                private static CppSharp.Runtime.VTables VTables;
                /// <summary>
                /// Holds the handles CloneTable is given for the copied tables, keeping that memory
                /// referenced while the tables are in use.
                /// </summary>
                private static readonly List<CppSharp.Runtime.SafeUnmanagedMemoryHandle> SafeHandles
                    = new List<CppSharp.Runtime.SafeUnmanagedMemoryHandle>();

                static VTableLoader()
                {
                    // += on a null delegate field simply assigns, so each field ends up holding
                    // exactly one hook.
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
                    _CutDelegateInstance += _CutDelegateHook;
                    _CopyDelegateInstance += _CopyDelegateHook;
                    _PasteDelegateInstance += _PasteDelegateHook;
                    _AcceptsPasteDelegateInstance += _AcceptsPasteDelegateHook;
                    _AcceptsDropDelegateInstance += _AcceptsDropDelegateHook;
                    _SelectDelegateInstance += _SelectDelegateHook;
                    _FindWordDelegateInstance += _FindWordDelegateHook;
                    _CanEndLineDelegateInstance += _CanEndLineDelegateHook;
                    _ScrollToOffsetDelegateInstance += _ScrollToOffsetDelegateHook;
                    _InsertTextDelegateInstance += _InsertTextDelegateHook;
                    _DeleteTextDelegateInstance += _DeleteTextDelegateHook;
                    _UndoDelegateInstance += _UndoDelegateHook;
                    _GetDragParametersDelegateInstance += _GetDragParametersDelegateHook;

                    // The order here defines each thunk index and so each slot: index 0 is the
                    // destructor hook and index 67 is GetDragParameters. Inserting a hook in the
                    // middle shifts every later thunk into a different slot unless the copy loops
                    // in SetupVTables change to match.
                    var hooks = new Delegate[]
                    {
                        _dtorDelegateInstance, _ArchiveDelegateInstance, _PerformDelegateInstance,
                        _AllUnarchivedDelegateInstance, _AllArchivedDelegateInstance, _MessageReceivedDelegateInstance,
                        _SetNextHandlerDelegateInstance, _AddFilterDelegateInstance, _RemoveFilterDelegateInstance,
                        _SetFilterListDelegateInstance, _ResolveSpecifierDelegateInstance, _GetSupportedSuitesDelegateInstance,
                        _SendNoticesDelegateInstance, _AttachedToWindowDelegateInstance, _AllAttachedDelegateInstance,
                        _DetachedFromWindowDelegateInstance, _AllDetachedDelegateInstance, _DrawDelegateInstance,
                        _MouseDownDelegateInstance, _MouseUpDelegateInstance, _MouseMovedDelegateInstance,
                        _WindowActivatedDelegateInstance, _KeyDownDelegateInstance, _KeyUpDelegateInstance,
                        _PulseDelegateInstance, _FrameMovedDelegateInstance, _FrameResizedDelegateInstance,
                        _TargetedByScrollViewDelegateInstance, _ConstrainClippingRegionDelegateInstance, _SetDrawingModeDelegateInstance,
                        _SetPenSizeDelegateInstance, _SetViewColorDelegateInstance, _SetHighColorDelegateInstance,
                        _SetLowColorDelegateInstance, _SetFontDelegateInstance, _SetFlagsDelegateInstance,
                        _SetResizingModeDelegateInstance, _ScrollTo_1DelegateInstance, _MakeFocusDelegateInstance,
                        _ShowDelegateInstance, _HideDelegateInstance, _GetPreferredSizeDelegateInstance,
                        _ResizeToPreferredDelegateInstance, _DrawAfterChildrenDelegateInstance, _MinSizeDelegateInstance,
                        _MaxSizeDelegateInstance, _PreferredSizeDelegateInstance, _LayoutAlignmentDelegateInstance,
                        _HasHeightForWidthDelegateInstance, _GetHeightForWidthDelegateInstance, _SetLayoutDelegateInstance,
                        _LayoutInvalidatedDelegateInstance, _DoLayoutDelegateInstance, _GetToolTipAtDelegateInstance,
                        _LayoutChangedDelegateInstance, _CutDelegateInstance, _CopyDelegateInstance,
                        _PasteDelegateInstance, _AcceptsPasteDelegateInstance, _AcceptsDropDelegateInstance,
                        _SelectDelegateInstance, _FindWordDelegateInstance, _CanEndLineDelegateInstance,
                        _ScrollToOffsetDelegateInstance, _InsertTextDelegateInstance, _DeleteTextDelegateInstance,
                        _UndoDelegateInstance, _GetDragParametersDelegateInstance,
                    };
                    // Converts each delegate to a native function pointer once; the delegates stay
                    // alive through their static fields.
                    for (int i = 0; i < hooks.Length; i++)
                        Thunks[i] = Marshal.GetFunctionPointerForDelegate(hooks[i]);
                }

                public static CppSharp.Runtime.VTables SetupVTables(IntPtr instance, bool destructorOnly = false)
                {
                    // Double-checked: the first caller builds the tables under the lock, and later
                    // callers skip the lock once initialized is true.
                    if (!initialized)
                    {
                        lock (ManagedVTables)
                        {
                            if (!initialized)
                            {
                                // The native table of the first instance seen becomes table 0 of
                                // the shared set, so every later instance is taken to carry the
                                // same native table.
                                VTables.Tables = new IntPtr[] { *(IntPtr*) (instance + 0) };
                                VTables.Methods = new Delegate[1][];

                                // The destructor-only copy keeps every copied entry except entry
                                // 1, which gets the destructor hook.
                                ManagedVTablesDtorOnly[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 89, 2);
                                ManagedVTablesDtorOnly[0][1] = Thunks[0];

                                // Full copy of the same 89 entries; the loops below replace 68 of
                                // them (5 + 8 + 42 + 13).
                                ManagedVTables[0] = CppSharp.Runtime.VTables.CloneTable(SafeHandles, instance, 0, 89, 2);
                                // Slots 1-5, 7-14, 18-59 and 64-76 take the thunks in order.
                                for (int i = 0; i < 5; i++)
                                    ManagedVTables[0][1 + i] = Thunks[i];
                                // Eight thunks, indices 5 to 12, go to slots 7 to 14:
                                // MessageReceived is Thunks[5] in slot 7, and SendNotices is
                                // Thunks[12] in slot 14.
                                for (int i = 0; i < 8; i++)
                                    ManagedVTables[0][7 + i] = Thunks[5 + i];
                                // Forty-two thunks, indices 13 to 54, run from AttachedToWindow in
                                // slot 18 to LayoutChanged in slot 59.
                                for (int i = 0; i < 42; i++)
                                    ManagedVTables[0][18 + i] = Thunks[13 + i];
                                // Thirteen thunks, indices 55 to 67, fill slots 64 to 76: Cut
                                // lands in 64 and GetDragParameters in 76, the slot indices the
                                // virtual wrappers above use.
                                for (int i = 0; i < 13; i++)
                                    ManagedVTables[0][64 + i] = Thunks[55 + i];
                                // Room for 89 delegates for table 0, one per copied entry.
                                VTables.Methods[0] = new Delegate[89];
                                // Set last, inside the lock, so no thread sees initialized as true
                                // before all the tables above exist.
                                initialized = true;
                            }
                        }
                    }

                    // Swaps the instance's table pointer at offset 0. The native object keeps its
                    // memory; only the functions its virtual calls reach change.
                    if (destructorOnly)
                        *(IntPtr**) (instance + 0) = ManagedVTablesDtorOnly[0];
                    else
                        *(IntPtr**) (instance + 0) = ManagedVTables[0];
                    // Returns the shared set, whose table 0 is the native table captured from the
                    // first instance; __VTables stores it, and Dispose writes that table back.
                    return VTables;
                }
            }
        }
    }
}
