/*
 * Wraps a native font object that lives in a 48-byte unmanaged block, and forwards each setter,
 * getter and measuring call to an exported function of the "be" library, passing the block's
 * address as the instance pointer. A BFont either owns its block, because a public constructor
 * allocated it and had native code initialize it, or borrows one through __CreateInstance or
 * __GetOrCreateInstance. A process-wide map from native address to a weak managed reference lets
 * an address resolve back to its wrapper, and Dispose removes that entry and frees owned memory.
 * Methods taking wrapper arrays copy each element into a contiguous native-layout buffer, call the
 * native function, and then copy the results back into the non-null elements.
 */
namespace Fentato.Interface
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using Fentato.Support;

    /// <summary>
    /// Managed handle over one native font block. Every instance method passes __Instance as the
    /// first native argument, so calls made after Dispose, when __Instance is zero, hand the native
    /// side a zero pointer.
    /// </summary>
    public unsafe class BFont : IDisposable
    {
        /// <summary>
        /// Native field layout of the font, in declaration order. Size = 48 fixes the total size,
        /// and every Marshal.AllocHGlobal in this class asks for the same 48 bytes. Reordering or
        /// retyping a field moves every later offset away from what the native functions read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 48)]
        internal struct __Internal
        {
            /// <summary>
            /// The two 16-bit ids come first, at offsets 0 and 2, and the four floats follow at
            /// offsets 4, 8, 12 and 16.
            /// </summary>
            internal ushort fFamilyID;

            internal ushort fStyleID;

            internal float fSize;

            internal float fShear;

            internal float fRotation;

            internal float fFalseBoldWidth;

            /// <summary>
            /// The one-byte spacing and encoding sit at offsets 20 and 21, then the 16-bit face at
            /// 22 and the 32-bit flags at 24. Counting 2+2+4+4+4+4+1+1+2+4 gives 28 bytes before
            /// fHeight.
            /// </summary>
            internal byte fSpacing;

            internal byte fEncoding;

            internal ushort fFace;

            internal uint fFlags;

            /// <summary>
            /// Embeds the FontHeight native layout inline at offset 28, so that struct's own size
            /// decides where fExtraFlags and _reserved fall.
            /// </summary>
            internal Fentato.Interface.FontHeight.__Internal fHeight;

            internal uint fExtraFlags;

            /// <summary>
            /// A 4-byte value type holding one uint, used only as the type of _reserved so that
            /// field takes exactly four bytes in the sequence.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, Size = 4)]
            [System.Runtime.CompilerServices.UnsafeValueType]
            public struct cr
            {
                public uint FixedElementField;
            }

            internal cr _reserved;

            /// <summary>
            /// Runs the native default initialization in place on memory the caller already
            /// allocated. The pointer must address at least 48 writable bytes.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFontC2Ev")]
            internal static extern void ctor(global::System.IntPtr __instance);

            /// <summary>
            /// Runs native copy-initialization into __instance from the block at font. The public
            /// copy constructor passes a zero pointer here when its argument is null.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFontC2EPKS_")]
            internal static extern void ctor(global::System.IntPtr __instance, global::System.IntPtr font);

            /// <summary>
            /// Both name buffers are blittable sbyte arrays, so the runtime pins them and passes a
            /// pointer to the first element. The int result is the native status, returned
            /// unchanged by the wrapper.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont17SetFamilyAndStyleEPKcS1_")]
            internal static extern int SetFamilyAndStyle(global::System.IntPtr __instance, sbyte[] family, sbyte[] style);

            /// <summary>
            /// Overload that selects family and style from a single packed 32-bit code, such as one
            /// read back from FamilyAndStyle.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont17SetFamilyAndStyleEj")]
            internal static extern void SetFamilyAndStyle(global::System.IntPtr __instance, uint code);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont16SetFamilyAndFaceEPKct")]
            internal static extern int SetFamilyAndFace(global::System.IntPtr __instance, sbyte[] family, ushort face);

            /// <summary>
            /// The native setters and getters in this group take or return plain floats, bytes,
            /// 16-bit and 32-bit values, which marshal with no conversion.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont7SetSizeEf")]
            internal static extern void SetSize(global::System.IntPtr __instance, float size);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont8SetShearEf")]
            internal static extern void SetShear(global::System.IntPtr __instance, float shear);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont11SetRotationEf")]
            internal static extern void SetRotation(global::System.IntPtr __instance, float rotation);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont17SetFalseBoldWidthEf")]
            internal static extern void SetFalseBoldWidth(global::System.IntPtr __instance, float width);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont10SetSpacingEh")]
            internal static extern void SetSpacing(global::System.IntPtr __instance, byte spacing);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont11SetEncodingEh")]
            internal static extern void SetEncoding(global::System.IntPtr __instance, byte encoding);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont7SetFaceEt")]
            internal static extern void SetFace(global::System.IntPtr __instance, ushort face);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont8SetFlagsEj")]
            internal static extern void SetFlags(global::System.IntPtr __instance, uint flags);

            /// <summary>
            /// Native code writes the family and style names into the two pinned sbyte buffers.
            /// Because the arrays are blittable, those writes land in the managed arrays directly.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont17GetFamilyAndStyleEPA64_cS1_")]
            internal static extern void GetFamilyAndStyle(global::System.IntPtr __instance, sbyte[] family, sbyte[] style);

            /// <summary>
            /// Returns the family and style packed into one 32-bit code. Passing it to the uint
            /// overload of SetFamilyAndStyle selects the same pair again.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont14FamilyAndStyleEv")]
            internal static extern uint FamilyAndStyle(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont4SizeEv")]
            internal static extern float Size(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont5ShearEv")]
            internal static extern float Shear(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont8RotationEv")]
            internal static extern float Rotation(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont14FalseBoldWidthEv")]
            internal static extern float FalseBoldWidth(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont7SpacingEv")]
            internal static extern byte Spacing(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont8EncodingEv")]
            internal static extern byte Encoding(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont4FaceEv")]
            internal static extern ushort Face(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont5FlagsEv")]
            internal static extern uint Flags(global::System.IntPtr __instance);

            /// <summary>
            /// Enum results such as FontDirection and FontFileFormat come back as their underlying
            /// integer values, with no range check.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont9DirectionEv")]
            internal static extern Fentato.Interface.FontDirection Direction(global::System.IntPtr __instance);

            /// <summary>
            /// MarshalAs I1 reads the native bool as a single byte. Without it the runtime would
            /// read a four-byte value and take in whatever bytes follow the real result.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont7IsFixedEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsFixed(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont18IsFullAndHalfFixedEv")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IsFullAndHalfFixed(global::System.IntPtr __instance);

            /// <summary>
            /// The rectangle comes back through caller-provided storage. Its address is the first
            /// argument, before the instance pointer, so swapping the two would make native code
            /// write the rectangle over the font block.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont11BoundingBoxEv")]
            internal static extern void BoundingBox(global::System.IntPtr @return, global::System.IntPtr __instance);

            /// <summary>
            /// Returns the Unicode block set by value as the UnicodeBlock native layout, which the
            /// wrapper then wraps.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont6BlocksEv")]
            internal static extern Fentato.Interface.UnicodeBlock.__Internal Blocks(global::System.IntPtr __instance);

            /// <summary>
            /// Asks whether the font covers the code point range from start to end. Both bounds are
            /// forwarded unchanged.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont13IncludesBlockEjj")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool IncludesBlock(global::System.IntPtr __instance, uint start, uint end);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont10FileFormatEv")]
            internal static extern Fentato.Interface.FontFileFormat FileFormat(global::System.IntPtr __instance);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont10CountTunedEv")]
            internal static extern int CountTuned(global::System.IntPtr __instance);

            /// <summary>
            /// Fills the native tuned-info structure at info for the entry at index. The index
            /// range is whatever CountTuned reports.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont12GetTunedInfoEiP15tuned_font_info")]
            internal static extern void GetTunedInfo(global::System.IntPtr __instance, int index, global::System.IntPtr info);

            /// <summary>
            /// Shortens the native string at inOut in place so it fits width. The mode value
            /// selects how the string is shortened and passes through unchanged.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont14TruncateStringEP7BStringjf")]
            internal static extern void TruncateString(global::System.IntPtr __instance, global::System.IntPtr inOut, uint mode, float width);

            /// <summary>
            /// The results are written into an array of native-layout string structs that the
            /// wrapper builds from managed BString objects and copies back after the call.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont19GetTruncatedStringsEPPKcijfP7BString")]
            internal static extern void GetTruncatedStrings(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.LPArray)] string[] stringArray, int numStrings, uint mode, float width, Fentato.Support.BString.__Internal[] resultArray);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont19GetTruncatedStringsEPPKcijfPPc")]
            internal static extern void GetTruncatedStrings_1(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.LPArray)] string[] stringArray, int numStrings, uint mode, float width, [MarshalAs(UnmanagedType.LPArray)] string[] resultArray);

            /// <summary>
            /// The custom marshaler converts the managed string to UTF-8 bytes before the call, so
            /// the width covers the UTF-8 form of the text.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont11StringWidthEPKc")]
            internal static extern float StringWidth(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont11StringWidthEPKci")]
            internal static extern float StringWidth(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string @string, int length);

            /// <summary>
            /// The float output array is blittable and pinned, so native code writes each width
            /// straight into widthArray, and no copy-back step is needed.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont15GetStringWidthsEPPKcPKiiPf")]
            internal static extern void GetStringWidths(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.LPArray)] string[] stringArray, int[] lengthArray, int numStrings, float[] widthArray);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont14GetEscapementsEPKciPf")]
            internal static extern void GetEscapements(global::System.IntPtr __instance, sbyte[] charArray, int numChars, float[] escapementArray);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont14GetEscapementsEPKciP16escapement_deltaPf")]
            internal static extern void GetEscapements(global::System.IntPtr __instance, sbyte[] charArray, int numChars, global::System.IntPtr delta, float[] escapementArray);

            /// <summary>
            /// Separate name for the overload that writes BPoint escapements, because its parameter
            /// list would otherwise match the float overload once the arrays are declared as
            /// structs.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont14GetEscapementsEPKciP16escapement_deltaP6BPoint")]
            internal static extern void GetEscapements_1(global::System.IntPtr __instance, sbyte[] charArray, int numChars, global::System.IntPtr delta, Fentato.Interface.BPoint.__Internal[] escapementArray);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont14GetEscapementsEPKciP16escapement_deltaP6BPointS5_")]
            internal static extern void GetEscapements(global::System.IntPtr __instance, sbyte[] charArray, int numChars, global::System.IntPtr delta, Fentato.Interface.BPoint.__Internal[] escapementArray, Fentato.Interface.BPoint.__Internal[] offsetArray);

            /// <summary>
            /// The count is named numBytes and is forwarded unchanged. Native code fills one
            /// EdgeInfo layout per entry in the supplied array.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont8GetEdgesEPKciP9edge_info")]
            internal static extern void GetEdges(global::System.IntPtr __instance, sbyte[] charArray, int numBytes, Fentato.Interface.EdgeInfo.__Internal[] edgeArray);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont9GetHeightEP11font_height")]
            internal static extern void GetHeight(global::System.IntPtr __instance, global::System.IntPtr height);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont24GetBoundingBoxesAsGlyphsEPKci16font_metric_modeP5BRect")]
            internal static extern void GetBoundingBoxesAsGlyphs(global::System.IntPtr __instance, sbyte[] charArray, int numChars, Fentato.Interface.FontMetricMode mode, Fentato.Interface.BRect.__Internal[] boundingBoxArray);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont24GetBoundingBoxesAsStringEPKci16font_metric_modeP16escapement_deltaP5BRect")]
            internal static extern void GetBoundingBoxesAsString(global::System.IntPtr __instance, sbyte[] charArray, int numChars, Fentato.Interface.FontMetricMode mode, global::System.IntPtr delta, Fentato.Interface.BRect.__Internal[] boundingBoxArray);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont26GetBoundingBoxesForStringsEPPKci16font_metric_modeP16escapement_deltaP5BRect")]
            internal static extern void GetBoundingBoxesForStrings(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.LPArray)] string[] stringArray, int numStrings, Fentato.Interface.FontMetricMode mode, Fentato.Interface.EscapementDelta.__Internal[] deltas, Fentato.Interface.BRect.__Internal[] boundingBoxArray);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont14GetGlyphShapesEPKciPP6BShape")]
            internal static extern void GetGlyphShapes(global::System.IntPtr __instance, sbyte[] charArray, int numChars, global::System.IntPtr[] glyphShapeArray);

            /// <summary>
            /// ArraySubType I1 marshals each bool in hasArray as one byte, matching a native array
            /// of one-byte booleans.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont12GetHasGlyphsEPKciPb")]
            internal static extern void GetHasGlyphs(global::System.IntPtr __instance, sbyte[] charArray, int numChars, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] bool[] hasArray);

            /// <summary>
            /// Compares two native font blocks by value on the native side. Both arguments must be
            /// valid block addresses, and the managed operator screens out nulls first.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFonteqERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorEqualEqual(global::System.IntPtr __instance, global::System.IntPtr font);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFontneERKS_")]
            [return: MarshalAsAttribute(UnmanagedType.I1)]
            internal static extern bool OperatorExclaimEqual(global::System.IntPtr __instance, global::System.IntPtr font);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZNK5BFont13PrintToStreamEv")]
            internal static extern void PrintToStream(global::System.IntPtr __instance);

            /// <summary>
            /// Loads a font from a file path, passed as UTF-8, into this font object and returns a
            /// native status code.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont8LoadFontEPKc")]
            internal static extern int LoadFont(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string path);

            /// <summary>
            /// Loads a font from a memory area id, with size and offset as 64-bit values. The
            /// managed overload defaults both to zero.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont8LoadFontEimm")]
            internal static extern int LoadFont(global::System.IntPtr __instance, int fontAreaID, ulong size, ulong offset);

            [SuppressUnmanagedCodeSecurity]
            [DllImport("be", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="_ZN5BFont10UnloadFontEv")]
            internal static extern int UnloadFont(global::System.IntPtr __instance);
        }

        /// <summary>
        /// Shared by every BFont in the process and keyed by native block address. Weak references
        /// let wrappers be collected while still listed, and Dispose and the finalizer remove
        /// entries. The concurrent dictionary allows finalizer threads and caller threads to touch
        /// it at once.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<Fentato.Interface.BFont>> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, WeakReference<Fentato.Interface.BFont>>();

        /// <summary>
        /// True only when this wrapper allocated its block, as in the public constructors and the
        /// private by-value constructor. Dispose frees memory only when this is set, so borrowed
        /// blocks are left to their real owner.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Address of the native font block. It is zero when a null pointer was wrapped or after
        /// Dispose, and the zero value is what makes a second Dispose return early.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// Wraps an existing block without allocating, registering or taking ownership. A null
        /// pointer leaves __Instance at zero, so the wrapper is unusable for native calls.
        /// </summary>
        protected BFont(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }

        /// <summary>
        /// Indexer assignment replaces any earlier entry for the same address, so the most recently
        /// recorded wrapper wins.
        /// </summary>
        internal static void __RecordNativeToManagedMapping(global::System.IntPtr native, Fentato.Interface.BFont @managed)
        {
            NativeToManagedMap[native] = new WeakReference<Fentato.Interface.BFont>(@managed);
        }

        /// <summary>
        /// Returns false both when the address was never recorded and when its wrapper has already
        /// been collected. In either case managed stays null, and the caller builds a new wrapper.
        /// </summary>
        internal static bool __TryGetNativeToManagedMapping(global::System.IntPtr native, out Fentato.Interface.BFont @managed)
        {
            @managed = default;
            WeakReference<Fentato.Interface.BFont> managedWeak;
            var found = NativeToManagedMap.TryGetValue(native, out managedWeak);
            return found && managedWeak.TryGetTarget(out managed);
        }

        /// <summary>
        /// Builds a fresh non-owning wrapper on every call, without consulting or updating the map.
        /// Two calls with one address give two distinct wrappers that still compare equal through
        /// the native operator.
        /// </summary>
        internal static Fentato.Interface.BFont __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            return new Fentato.Interface.BFont((__Internal*) native, skipVTables);
        }


        /// <summary>
        /// Reuses a live mapped wrapper when one exists. Otherwise it creates a non-owning one and
        /// records it only when saveInstance is true. For example, address A with saveInstance
        /// false gives a new wrapper each time, while with true the second call returns the first
        /// wrapper as long as it has not been collected.
        /// </summary>
        internal static global::Fentato.Interface.BFont __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            Fentato.Interface.BFont managed;
            if (__TryGetNativeToManagedMapping(native, out managed))
                return managed;
            var result = __CreateInstance(native, skipVTables);
            if (saveInstance)
                __RecordNativeToManagedMapping(native, result);
            return result;
        }

        /// <summary>
        /// Builds an owning wrapper around a heap copy of a native value, for example a struct
        /// returned by value from native code.
        /// </summary>
        internal static Fentato.Interface.BFont __CreateInstance(Fentato.Interface.BFont.__Internal native, bool skipVTables = false)
        {
            return new Fentato.Interface.BFont(native, skipVTables);
        }



        /// <summary>
        /// Allocates 48 bytes, the declared struct size, and copies the struct into them bit for
        /// bit, with no native initialization call. The returned pointer is owned by whoever stores
        /// it, here the private constructor below.
        /// </summary>
        private static void* __CopyValue(BFont.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(48);
            *(BFont.__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Chains to the protected constructor with the fresh copy, so __Instance is set first, and
        /// then marks the block as owned and registers it under its new address.
        /// </summary>
        private BFont(BFont.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
        }

        /// <summary>
        /// Allocates the block, marks it owned and registers it before native initialization, then
        /// lets native code fill all 48 bytes in place. The + 0 is the block's start, because the
        /// font data sits at offset zero.
        /// </summary>
        public BFont()
        {
            __Instance = Marshal.AllocHGlobal(48);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            Fentato.Interface.BFont.__Internal.ctor((__Instance + 0));
        }

        /// <summary>
        /// Allocates and registers a new owned block, then has native code copy the source font
        /// into it. A null font sends a zero source pointer.
        /// </summary>
        public BFont(global::Fentato.Interface.BFont font)
        {
            __Instance = Marshal.AllocHGlobal(48);
            __ownsNativeInstance = true;
            __RecordNativeToManagedMapping(__Instance, this);
            // A null argument becomes a zero pointer rather than throwing on the managed side.
            var __arg0 = ReferenceEquals(font, null) ? global::System.IntPtr.Zero : font.__Instance;
            Fentato.Interface.BFont.__Internal.ctor((__Instance + 0), __arg0);
        }

        /// <summary>
        /// Runs on the finalizer thread when Dispose was never called, releasing an owned block and
        /// its map entry through the same path.
        /// </summary>
        ~BFont()
        {
            Dispose(disposing: false, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Frees the block first and then stops the finalizer, so the memory is released once. A
        /// later Dispose call returns at the zero check.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The zero check makes repeated calls harmless. The map entry is removed before freeing,
        /// so no lookup can hand out this wrapper for a released address. Only owned blocks go back
        /// through FreeHGlobal, and __Instance is cleared in both cases.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            NativeToManagedMap.TryRemove(__Instance, out _);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// Both arrays must be non-null with exactly 64 elements, or an ArgumentOutOfRangeException
        /// is raised before any native call. The family check and conversion run before the style
        /// check, so a bad style array still aborts the call after family has been converted.
        /// </summary>
        public int SetFamilyAndStyle(char[] family, char[] style)
        {
            if (family == null || ((global::System.Array) family).Length != 64)
                throw new global::System.ArgumentOutOfRangeException("family", "The dimensions of the provided array don't match the required size.");
            var __arg0 = ReferenceEquals(family, null) ? null : new sbyte[((global::System.Array) family).Length];
            if (!ReferenceEquals(family, null))
                for (uint __i0 = 0; __i0 < ((global::System.Array) family).Length; ++__i0)
                {
                    var __element = family[__i0];
                    // Convert.ToSByte on a char throws OverflowException above 127, so only
                    // characters 0 to 127 pass. For example, 'A' (65) becomes 65, and a character
                    // with code 233 throws before native code runs.
                    __arg0[__i0] = global::System.Convert.ToSByte(__element);
                }
            if (style == null || ((global::System.Array) style).Length != 64)
                throw new global::System.ArgumentOutOfRangeException("style", "The dimensions of the provided array don't match the required size.");
            var __arg1 = ReferenceEquals(style, null) ? null : new sbyte[((global::System.Array) style).Length];
            if (!ReferenceEquals(style, null))
                for (uint __i1 = 0; __i1 < ((global::System.Array) style).Length; ++__i1)
                {
                    var __element = style[__i1];
                    __arg1[__i1] = global::System.Convert.ToSByte(__element);
                }
            // The filled sbyte buffers go to native code as pinned pointers, and the native status
            // is returned as is.
            var __ret = Fentato.Interface.BFont.__Internal.SetFamilyAndStyle(__Instance, __arg0, __arg1);
            return __ret;
        }

        /// <summary>
        /// Forwards the packed code with no checking on the managed side.
        /// </summary>
        public void SetFamilyAndStyle(uint code)
        {
            Fentato.Interface.BFont.__Internal.SetFamilyAndStyle(__Instance, code);
        }

        /// <summary>
        /// Same 64-element rule and the same 0 to 127 character limit as SetFamilyAndStyle, with
        /// the face value passed as a 16-bit number.
        /// </summary>
        public int SetFamilyAndFace(char[] family, ushort face)
        {
            if (family == null || ((global::System.Array) family).Length != 64)
                throw new global::System.ArgumentOutOfRangeException("family", "The dimensions of the provided array don't match the required size.");
            var __arg0 = ReferenceEquals(family, null) ? null : new sbyte[((global::System.Array) family).Length];
            if (!ReferenceEquals(family, null))
                for (uint __i0 = 0; __i0 < ((global::System.Array) family).Length; ++__i0)
                {
                    var __element = family[__i0];
                    __arg0[__i0] = global::System.Convert.ToSByte(__element);
                }
            // Returns the native status code unchanged.
            var __ret = Fentato.Interface.BFont.__Internal.SetFamilyAndFace(__Instance, __arg0, face);
            return __ret;
        }

        /// <summary>
        /// The setters from here to SetFlags forward their argument unchanged. Any range limits or
        /// rounding are applied on the native side.
        /// </summary>
        public void SetSize(float size)
        {
            Fentato.Interface.BFont.__Internal.SetSize(__Instance, size);
        }

        public void SetShear(float shear)
        {
            Fentato.Interface.BFont.__Internal.SetShear(__Instance, shear);
        }

        public void SetRotation(float rotation)
        {
            Fentato.Interface.BFont.__Internal.SetRotation(__Instance, rotation);
        }

        public void SetFalseBoldWidth(float width)
        {
            Fentato.Interface.BFont.__Internal.SetFalseBoldWidth(__Instance, width);
        }

        public void SetSpacing(byte spacing)
        {
            Fentato.Interface.BFont.__Internal.SetSpacing(__Instance, spacing);
        }

        public void SetEncoding(byte encoding)
        {
            Fentato.Interface.BFont.__Internal.SetEncoding(__Instance, encoding);
        }

        public void SetFace(ushort face)
        {
            Fentato.Interface.BFont.__Internal.SetFace(__Instance, face);
        }

        public void SetFlags(uint flags)
        {
            Fentato.Interface.BFont.__Internal.SetFlags(__Instance, flags);
        }

        /// <summary>
        /// The caller's arrays act as output buffers but must still be 64 elements long, and their
        /// current contents are converted first. A leftover character above 127 therefore throws
        /// OverflowException before native code fills anything.
        /// </summary>
        public void GetFamilyAndStyle(char[] family, char[] style)
        {
            if (family == null || ((global::System.Array) family).Length != 64)
                throw new global::System.ArgumentOutOfRangeException("family", "The dimensions of the provided array don't match the required size.");
            var __arg0 = ReferenceEquals(family, null) ? null : new sbyte[((global::System.Array) family).Length];
            if (!ReferenceEquals(family, null))
                for (uint __i0 = 0; __i0 < ((global::System.Array) family).Length; ++__i0)
                {
                    var __element = family[__i0];
                    __arg0[__i0] = global::System.Convert.ToSByte(__element);
                }
            if (style == null || ((global::System.Array) style).Length != 64)
                throw new global::System.ArgumentOutOfRangeException("style", "The dimensions of the provided array don't match the required size.");
            var __arg1 = ReferenceEquals(style, null) ? null : new sbyte[((global::System.Array) style).Length];
            if (!ReferenceEquals(style, null))
                for (uint __i1 = 0; __i1 < ((global::System.Array) style).Length; ++__i1)
                {
                    var __element = style[__i1];
                    __arg1[__i1] = global::System.Convert.ToSByte(__element);
                }
            // Native code writes into the pinned sbyte buffers, and the loops below copy every
            // element back, including bytes past the terminator.
            Fentato.Interface.BFont.__Internal.GetFamilyAndStyle(__Instance, __arg0, __arg1);
            for (int __i = 0; __i < family.Length; ++__i)
                family[__i] = (char) (byte) __arg0[__i];
            for (int __i = 0; __i < style.Length; ++__i)
                style[__i] = (char) (byte) __arg1[__i];
        }

        /// <summary>
        /// The getters from here to IsFullAndHalfFixed return the native result unchanged, with no
        /// caching, so each call reads the current native state.
        /// </summary>
        public uint FamilyAndStyle()
        {
            var __ret = Fentato.Interface.BFont.__Internal.FamilyAndStyle(__Instance);
            return __ret;
        }

        public float Size()
        {
            var __ret = Fentato.Interface.BFont.__Internal.Size(__Instance);
            return __ret;
        }

        public float Shear()
        {
            var __ret = Fentato.Interface.BFont.__Internal.Shear(__Instance);
            return __ret;
        }

        public float Rotation()
        {
            var __ret = Fentato.Interface.BFont.__Internal.Rotation(__Instance);
            return __ret;
        }

        public float FalseBoldWidth()
        {
            var __ret = Fentato.Interface.BFont.__Internal.FalseBoldWidth(__Instance);
            return __ret;
        }

        public byte Spacing()
        {
            var __ret = Fentato.Interface.BFont.__Internal.Spacing(__Instance);
            return __ret;
        }

        public byte Encoding()
        {
            var __ret = Fentato.Interface.BFont.__Internal.Encoding(__Instance);
            return __ret;
        }

        public ushort Face()
        {
            var __ret = Fentato.Interface.BFont.__Internal.Face(__Instance);
            return __ret;
        }

        public uint Flags()
        {
            var __ret = Fentato.Interface.BFont.__Internal.Flags(__Instance);
            return __ret;
        }

        public Fentato.Interface.FontDirection Direction()
        {
            var __ret = Fentato.Interface.BFont.__Internal.Direction(__Instance);
            return __ret;
        }

        public bool IsFixed()
        {
            var __ret = Fentato.Interface.BFont.__Internal.IsFixed(__Instance);
            return __ret;
        }

        public bool IsFullAndHalfFixed()
        {
            var __ret = Fentato.Interface.BFont.__Internal.IsFullAndHalfFixed(__Instance);
            return __ret;
        }

        /// <summary>
        /// Uses a stack-allocated BRect layout as the return slot. Native code writes into it, and
        /// the value is then copied into a new BRect wrapper, so the result does not share memory
        /// with this font.
        /// </summary>
        public Fentato.Interface.BRect BoundingBox()
        {
            var __ret = new Fentato.Interface.BRect.__Internal();
            Fentato.Interface.BFont.__Internal.BoundingBox(new IntPtr(&__ret), __Instance);
            return Fentato.Interface.BRect.__CreateInstance(__ret);
        }

        /// <summary>
        /// The native struct returned by value is wrapped through UnicodeBlock.__CreateInstance.
        /// </summary>
        public Fentato.Interface.UnicodeBlock Blocks()
        {
            var __ret = Fentato.Interface.BFont.__Internal.Blocks(__Instance);
            return Fentato.Interface.UnicodeBlock.__CreateInstance(__ret);
        }

        public bool IncludesBlock(uint start, uint end)
        {
            var __ret = Fentato.Interface.BFont.__Internal.IncludesBlock(__Instance, start, end);
            return __ret;
        }

        /// <summary>
        /// The native enum value is returned as is, with no range check.
        /// </summary>
        public Fentato.Interface.FontFileFormat FileFormat()
        {
            var __ret = Fentato.Interface.BFont.__Internal.FileFormat(__Instance);
            return __ret;
        }

        /// <summary>
        /// The native count of tuned entries. GetTunedInfo indexes that range.
        /// </summary>
        public int CountTuned()
        {
            var __ret = Fentato.Interface.BFont.__Internal.CountTuned(__Instance);
            return __ret;
        }

        /// <summary>
        /// Native code writes into info's own native block, so the results are read through the
        /// same TunedFontInfo object. A null info sends a zero pointer.
        /// </summary>
        public void GetTunedInfo(int index, TunedFontInfo info)
        {
            var __arg1 = ReferenceEquals(info, null) ? global::System.IntPtr.Zero : info.__Instance;
            Fentato.Interface.BFont.__Internal.GetTunedInfo(__Instance, index, __arg1);
        }

        /// <summary>
        /// Native code edits the string behind inOut's native block directly, so the shortened text
        /// shows through the same BString object. A null inOut sends a zero pointer.
        /// </summary>
        public void TruncateString(Fentato.Support.BString inOut, uint mode, float width)
        {
            var __arg0 = ReferenceEquals(inOut, null) ? global::System.IntPtr.Zero : inOut.__Instance;
            Fentato.Interface.BFont.__Internal.TruncateString(__Instance, __arg0, mode, width);
        }

        /// <summary>
        /// Native code wants a contiguous array of string structs, while resultArray holds
        /// references to separate wrappers. Each non-null wrapper's struct is therefore copied bit
        /// for bit into a temporary array, null slots get a zeroed struct, and the call runs.
        /// numStrings is forwarded without comparing it to either array's length.
        /// </summary>
        public void GetTruncatedStrings(string[] stringArray, int numStrings, uint mode, float width, Fentato.Support.BString[] resultArray)
        {
            var __arg4 = ReferenceEquals(resultArray, null) ? null : new Fentato.Support.BString.__Internal[((global::System.Array) resultArray).Length];
            if (!ReferenceEquals(resultArray, null))
                for (uint __i4 = 0; __i4 < ((global::System.Array) resultArray).Length; ++__i4)
                {
                    var __element = resultArray[__i4];
                    __arg4[__i4] = ReferenceEquals(__element, null) ? new global::Fentato.Support.BString.__Internal() : *(Fentato.Support.BString.__Internal*) __element.__Instance;
                }
            Fentato.Interface.BFont.__Internal.GetTruncatedStrings(__Instance, stringArray, numStrings, mode, width, __arg4);
            // Copies each result back only into slots that held a wrapper. With three slots and a
            // null in the middle, slots 0 and 2 receive their results, and slot 1's result is
            // dropped with the temporary array.
            if (!ReferenceEquals(resultArray, null))
                for (uint __i4 = 0; __i4 < ((global::System.Array) resultArray).Length; ++__i4)
                    if (!ReferenceEquals(resultArray[__i4], null))
                        *(Fentato.Support.BString.__Internal*) resultArray[__i4].__Instance = __arg4[__i4];
        }

        /// <summary>
        /// Passes stringArray and resultArray straight to the marshaler as arrays of string
        /// pointers, with no managed copying.
        /// </summary>
        public void GetTruncatedStrings(string[] stringArray, int numStrings, uint mode, float width, string[] resultArray)
        {
            Fentato.Interface.BFont.__Internal.GetTruncatedStrings_1(__Instance, stringArray, numStrings, mode, width, resultArray);
        }

        /// <summary>
        /// The UTF-8 conversion happens in the marshaler, and the float width comes back unchanged.
        /// </summary>
        public float StringWidth(string @string)
        {
            var __ret = Fentato.Interface.BFont.__Internal.StringWidth(__Instance, @string);
            return __ret;
        }

        /// <summary>
        /// The length argument is forwarded unchanged alongside the UTF-8 converted string.
        /// </summary>
        public float StringWidth(string @string, int length)
        {
            var __ret = Fentato.Interface.BFont.__Internal.StringWidth(__Instance, @string, length);
            return __ret;
        }

        /// <summary>
        /// lengthArray and widthArray are blittable, so they are pinned and read or written in
        /// place. numStrings is not checked against any array length.
        /// </summary>
        public void GetStringWidths(string[] stringArray, int[] lengthArray, int numStrings, float[] widthArray)
        {
            Fentato.Interface.BFont.__Internal.GetStringWidths(__Instance, stringArray, lengthArray, numStrings, widthArray);
        }

        /// <summary>
        /// Converts every char to sbyte, with the same 0 to 127 limit, for the whole array
        /// regardless of numChars. The float results are written straight into the pinned
        /// escapementArray.
        /// </summary>
        public void GetEscapements(char[] charArray, int numChars, float[] escapementArray)
        {
            var __arg0 = ReferenceEquals(charArray, null) ? null : new sbyte[((global::System.Array) charArray).Length];
            if (!ReferenceEquals(charArray, null))
                for (uint __i0 = 0; __i0 < ((global::System.Array) charArray).Length; ++__i0)
                {
                    var __element = charArray[__i0];
                    __arg0[__i0] = global::System.Convert.ToSByte(__element);
                }
            Fentato.Interface.BFont.__Internal.GetEscapements(__Instance, __arg0, numChars, escapementArray);
        }

        /// <summary>
        /// Same conversion. A null delta sends a zero pointer, and otherwise the native delta block
        /// is read in place.
        /// </summary>
        public void GetEscapements(char[] charArray, int numChars, Fentato.Interface.EscapementDelta delta, float[] escapementArray)
        {
            var __arg0 = ReferenceEquals(charArray, null) ? null : new sbyte[((global::System.Array) charArray).Length];
            if (!ReferenceEquals(charArray, null))
                for (uint __i0 = 0; __i0 < ((global::System.Array) charArray).Length; ++__i0)
                {
                    var __element = charArray[__i0];
                    __arg0[__i0] = global::System.Convert.ToSByte(__element);
                }
            var __arg2 = ReferenceEquals(delta, null) ? global::System.IntPtr.Zero : delta.__Instance;
            Fentato.Interface.BFont.__Internal.GetEscapements(__Instance, __arg0, numChars, __arg2, escapementArray);
        }

        /// <summary>
        /// BPoint elements are separate wrappers, so their structs are gathered into a contiguous
        /// buffer, native code writes into that buffer, and the values are copied back into
        /// non-null elements. A null element gets a zeroed struct going in, and its result is
        /// discarded.
        /// </summary>
        public void GetEscapements(char[] charArray, int numChars, Fentato.Interface.EscapementDelta delta, Fentato.Interface.BPoint[] escapementArray)
        {
            var __arg0 = ReferenceEquals(charArray, null) ? null : new sbyte[((global::System.Array) charArray).Length];
            if (!ReferenceEquals(charArray, null))
                for (uint __i0 = 0; __i0 < ((global::System.Array) charArray).Length; ++__i0)
                {
                    var __element = charArray[__i0];
                    __arg0[__i0] = global::System.Convert.ToSByte(__element);
                }
            var __arg2 = ReferenceEquals(delta, null) ? global::System.IntPtr.Zero : delta.__Instance;
            var __arg3 = ReferenceEquals(escapementArray, null) ? null : new Fentato.Interface.BPoint.__Internal[((global::System.Array) escapementArray).Length];
            if (!ReferenceEquals(escapementArray, null))
                for (uint __i3 = 0; __i3 < ((global::System.Array) escapementArray).Length; ++__i3)
                {
                    var __element = escapementArray[__i3];
                    __arg3[__i3] = ReferenceEquals(__element, null) ? new global::Fentato.Interface.BPoint.__Internal() : *(Fentato.Interface.BPoint.__Internal*) __element.__Instance;
                }
            Fentato.Interface.BFont.__Internal.GetEscapements_1(__Instance, __arg0, numChars, __arg2, __arg3);
            if (!ReferenceEquals(escapementArray, null))
                for (uint __i3 = 0; __i3 < ((global::System.Array) escapementArray).Length; ++__i3)
                    if (!ReferenceEquals(escapementArray[__i3], null))
                        *(Fentato.Interface.BPoint.__Internal*) escapementArray[__i3].__Instance = __arg3[__i3];
        }

        /// <summary>
        /// Same gather, call and scatter pattern as the BPoint overload, applied to escapementArray
        /// and offsetArray independently. A null in one array does not affect copying for the
        /// other.
        /// </summary>
        public void GetEscapements(char[] charArray, int numChars, Fentato.Interface.EscapementDelta delta, Fentato.Interface.BPoint[] escapementArray, Fentato.Interface.BPoint[] offsetArray)
        {
            var __arg0 = ReferenceEquals(charArray, null) ? null : new sbyte[((global::System.Array) charArray).Length];
            if (!ReferenceEquals(charArray, null))
                for (uint __i0 = 0; __i0 < ((global::System.Array) charArray).Length; ++__i0)
                {
                    var __element = charArray[__i0];
                    __arg0[__i0] = global::System.Convert.ToSByte(__element);
                }
            var __arg2 = ReferenceEquals(delta, null) ? global::System.IntPtr.Zero : delta.__Instance;
            var __arg3 = ReferenceEquals(escapementArray, null) ? null : new Fentato.Interface.BPoint.__Internal[((global::System.Array) escapementArray).Length];
            if (!ReferenceEquals(escapementArray, null))
                for (uint __i3 = 0; __i3 < ((global::System.Array) escapementArray).Length; ++__i3)
                {
                    var __element = escapementArray[__i3];
                    __arg3[__i3] = ReferenceEquals(__element, null) ? new global::Fentato.Interface.BPoint.__Internal() : *(Fentato.Interface.BPoint.__Internal*) __element.__Instance;
                }
            var __arg4 = ReferenceEquals(offsetArray, null) ? null : new Fentato.Interface.BPoint.__Internal[((global::System.Array) offsetArray).Length];
            if (!ReferenceEquals(offsetArray, null))
                for (uint __i4 = 0; __i4 < ((global::System.Array) offsetArray).Length; ++__i4)
                {
                    var __element = offsetArray[__i4];
                    __arg4[__i4] = ReferenceEquals(__element, null) ? new global::Fentato.Interface.BPoint.__Internal() : *(Fentato.Interface.BPoint.__Internal*) __element.__Instance;
                }
            Fentato.Interface.BFont.__Internal.GetEscapements(__Instance, __arg0, numChars, __arg2, __arg3, __arg4);
            if (!ReferenceEquals(escapementArray, null))
                for (uint __i3 = 0; __i3 < ((global::System.Array) escapementArray).Length; ++__i3)
                    if (!ReferenceEquals(escapementArray[__i3], null))
                        *(Fentato.Interface.BPoint.__Internal*) escapementArray[__i3].__Instance = __arg3[__i3];
            if (!ReferenceEquals(offsetArray, null))
                for (uint __i4 = 0; __i4 < ((global::System.Array) offsetArray).Length; ++__i4)
                    if (!ReferenceEquals(offsetArray[__i4], null))
                        *(Fentato.Interface.BPoint.__Internal*) offsetArray[__i4].__Instance = __arg4[__i4];
        }

        /// <summary>
        /// Converts the char data, then gathers each EdgeInfo wrapper's struct into a contiguous
        /// buffer for native code to fill. The results are copied back only into non-null elements.
        /// </summary>
        public void GetEdges(char[] charArray, int numBytes, Fentato.Interface.EdgeInfo[] edgeArray)
        {
            var __arg0 = ReferenceEquals(charArray, null) ? null : new sbyte[((global::System.Array) charArray).Length];
            if (!ReferenceEquals(charArray, null))
                for (uint __i0 = 0; __i0 < ((global::System.Array) charArray).Length; ++__i0)
                {
                    var __element = charArray[__i0];
                    __arg0[__i0] = global::System.Convert.ToSByte(__element);
                }
            var __arg2 = ReferenceEquals(edgeArray, null) ? null : new Fentato.Interface.EdgeInfo.__Internal[((global::System.Array) edgeArray).Length];
            if (!ReferenceEquals(edgeArray, null))
                for (uint __i2 = 0; __i2 < ((global::System.Array) edgeArray).Length; ++__i2)
                {
                    var __element = edgeArray[__i2];
                    __arg2[__i2] = ReferenceEquals(__element, null) ? new global::Fentato.Interface.EdgeInfo.__Internal() : *(Fentato.Interface.EdgeInfo.__Internal*) __element.__Instance;
                }
            Fentato.Interface.BFont.__Internal.GetEdges(__Instance, __arg0, numBytes, __arg2);
            if (!ReferenceEquals(edgeArray, null))
                for (uint __i2 = 0; __i2 < ((global::System.Array) edgeArray).Length; ++__i2)
                    if (!ReferenceEquals(edgeArray[__i2], null))
                        *(Fentato.Interface.EdgeInfo.__Internal*) edgeArray[__i2].__Instance = __arg2[__i2];
        }

        /// <summary>
        /// Native code writes the metrics into height's own native block, so they are read from
        /// that FontHeight object afterward.
        /// </summary>
        public void GetHeight(Fentato.Interface.FontHeight height)
        {
            var __arg0 = ReferenceEquals(height, null) ? global::System.IntPtr.Zero : height.__Instance;
            Fentato.Interface.BFont.__Internal.GetHeight(__Instance, __arg0);
        }

        /// <summary>
        /// Gathers the BRect wrappers into a contiguous buffer, lets native code fill one rectangle
        /// per entry using the chosen metric mode, and copies the rectangles back into the non-null
        /// wrappers.
        /// </summary>
        public void GetBoundingBoxesAsGlyphs(char[] charArray, int numChars, Fentato.Interface.FontMetricMode mode, Fentato.Interface.BRect[] boundingBoxArray)
        {
            var __arg0 = ReferenceEquals(charArray, null) ? null : new sbyte[((global::System.Array) charArray).Length];
            if (!ReferenceEquals(charArray, null))
                for (uint __i0 = 0; __i0 < ((global::System.Array) charArray).Length; ++__i0)
                {
                    var __element = charArray[__i0];
                    __arg0[__i0] = global::System.Convert.ToSByte(__element);
                }
            var __arg3 = ReferenceEquals(boundingBoxArray, null) ? null : new Fentato.Interface.BRect.__Internal[((global::System.Array) boundingBoxArray).Length];
            if (!ReferenceEquals(boundingBoxArray, null))
                for (uint __i3 = 0; __i3 < ((global::System.Array) boundingBoxArray).Length; ++__i3)
                {
                    var __element = boundingBoxArray[__i3];
                    __arg3[__i3] = ReferenceEquals(__element, null) ? new global::Fentato.Interface.BRect.__Internal() : *(Fentato.Interface.BRect.__Internal*) __element.__Instance;
                }
            Fentato.Interface.BFont.__Internal.GetBoundingBoxesAsGlyphs(__Instance, __arg0, numChars, mode, __arg3);
            if (!ReferenceEquals(boundingBoxArray, null))
                for (uint __i3 = 0; __i3 < ((global::System.Array) boundingBoxArray).Length; ++__i3)
                    if (!ReferenceEquals(boundingBoxArray[__i3], null))
                        *(Fentato.Interface.BRect.__Internal*) boundingBoxArray[__i3].__Instance = __arg3[__i3];
        }

        /// <summary>
        /// Works like the glyph version but also sends the delta's native block, or a zero pointer
        /// when delta is null, and copies only the rectangles back.
        /// </summary>
        public void GetBoundingBoxesAsString(char[] charArray, int numChars, Fentato.Interface.FontMetricMode mode, Fentato.Interface.EscapementDelta delta, Fentato.Interface.BRect[] boundingBoxArray)
        {
            var __arg0 = ReferenceEquals(charArray, null) ? null : new sbyte[((global::System.Array) charArray).Length];
            if (!ReferenceEquals(charArray, null))
                for (uint __i0 = 0; __i0 < ((global::System.Array) charArray).Length; ++__i0)
                {
                    var __element = charArray[__i0];
                    __arg0[__i0] = global::System.Convert.ToSByte(__element);
                }
            var __arg3 = ReferenceEquals(delta, null) ? global::System.IntPtr.Zero : delta.__Instance;
            var __arg4 = ReferenceEquals(boundingBoxArray, null) ? null : new Fentato.Interface.BRect.__Internal[((global::System.Array) boundingBoxArray).Length];
            if (!ReferenceEquals(boundingBoxArray, null))
                for (uint __i4 = 0; __i4 < ((global::System.Array) boundingBoxArray).Length; ++__i4)
                {
                    var __element = boundingBoxArray[__i4];
                    __arg4[__i4] = ReferenceEquals(__element, null) ? new global::Fentato.Interface.BRect.__Internal() : *(Fentato.Interface.BRect.__Internal*) __element.__Instance;
                }
            Fentato.Interface.BFont.__Internal.GetBoundingBoxesAsString(__Instance, __arg0, numChars, mode, __arg3, __arg4);
            if (!ReferenceEquals(boundingBoxArray, null))
                for (uint __i4 = 0; __i4 < ((global::System.Array) boundingBoxArray).Length; ++__i4)
                    if (!ReferenceEquals(boundingBoxArray[__i4], null))
                        *(Fentato.Interface.BRect.__Internal*) boundingBoxArray[__i4].__Instance = __arg4[__i4];
        }

        /// <summary>
        /// deltas is gathered into a contiguous input buffer and is not copied back afterward. Only
        /// the rectangles in boundingBoxArray return to their wrappers.
        /// </summary>
        public void GetBoundingBoxesForStrings(string[] stringArray, int numStrings, Fentato.Interface.FontMetricMode mode, Fentato.Interface.EscapementDelta[] deltas, Fentato.Interface.BRect[] boundingBoxArray)
        {
            var __arg4 = ReferenceEquals(deltas, null) ? null : new Fentato.Interface.EscapementDelta.__Internal[((global::System.Array) deltas).Length];
            if (!ReferenceEquals(deltas, null))
                for (uint __i4 = 0; __i4 < ((global::System.Array) deltas).Length; ++__i4)
                {
                    var __element = deltas[__i4];
                    __arg4[__i4] = ReferenceEquals(__element, null) ? new global::Fentato.Interface.EscapementDelta.__Internal() : *(Fentato.Interface.EscapementDelta.__Internal*) __element.__Instance;
                }
            var __arg5 = ReferenceEquals(boundingBoxArray, null) ? null : new Fentato.Interface.BRect.__Internal[((global::System.Array) boundingBoxArray).Length];
            if (!ReferenceEquals(boundingBoxArray, null))
                for (uint __i5 = 0; __i5 < ((global::System.Array) boundingBoxArray).Length; ++__i5)
                {
                    var __element = boundingBoxArray[__i5];
                    __arg5[__i5] = ReferenceEquals(__element, null) ? new global::Fentato.Interface.BRect.__Internal() : *(Fentato.Interface.BRect.__Internal*) __element.__Instance;
                }
            Fentato.Interface.BFont.__Internal.GetBoundingBoxesForStrings(__Instance, stringArray, numStrings, mode, __arg4, __arg5);
            if (!ReferenceEquals(boundingBoxArray, null))
                for (uint __i5 = 0; __i5 < ((global::System.Array) boundingBoxArray).Length; ++__i5)
                    if (!ReferenceEquals(boundingBoxArray[__i5], null))
                        *(Fentato.Interface.BRect.__Internal*) boundingBoxArray[__i5].__Instance = __arg5[__i5];
        }

        /// <summary>
        /// Passes each shape's native address rather than a copy, so native code works on the
        /// existing BShape objects. A null slot becomes a zero pointer.
        /// </summary>
        public void GetGlyphShapes(char[] charArray, int numChars, Fentato.Interface.BShape[] glyphShapeArray)
        {
            var __arg0 = ReferenceEquals(charArray, null) ? null : new sbyte[((global::System.Array) charArray).Length];
            if (!ReferenceEquals(charArray, null))
                for (uint __i0 = 0; __i0 < ((global::System.Array) charArray).Length; ++__i0)
                {
                    var __element = charArray[__i0];
                    __arg0[__i0] = global::System.Convert.ToSByte(__element);
                }
            var __arg2 = ReferenceEquals(glyphShapeArray, null) ? null : new global::System.IntPtr[((global::System.Array) glyphShapeArray).Length];
            if (!ReferenceEquals(glyphShapeArray, null))
                for (uint __i2 = 0; __i2 < ((global::System.Array) glyphShapeArray).Length; ++__i2)
                {
                    var __element = glyphShapeArray[__i2];
                    __arg2[__i2] = ReferenceEquals(__element, null) ? global::System.IntPtr.Zero : __element.__Instance;
                }
            Fentato.Interface.BFont.__Internal.GetGlyphShapes(__Instance, __arg0, numChars, __arg2);
        }

        /// <summary>
        /// The char data is converted as in the other methods, and hasArray is marshaled one byte
        /// per element.
        /// </summary>
        public void GetHasGlyphs(char[] charArray, int numChars, bool[] hasArray)
        {
            var __arg0 = ReferenceEquals(charArray, null) ? null : new sbyte[((global::System.Array) charArray).Length];
            if (!ReferenceEquals(charArray, null))
                for (uint __i0 = 0; __i0 < ((global::System.Array) charArray).Length; ++__i0)
                {
                    var __element = charArray[__i0];
                    __arg0[__i0] = global::System.Convert.ToSByte(__element);
                }
            Fentato.Interface.BFont.__Internal.GetHasGlyphs(__Instance, __arg0, numChars, hasArray);
        }

        /// <summary>
        /// Two nulls compare equal and a single null compares unequal. Otherwise the native
        /// operator compares the two font blocks, so distinct wrappers, or two wrappers of one
        /// address, are equal when their font settings match.
        /// </summary>
        public static bool operator ==(Fentato.Interface.BFont __op, Fentato.Interface.BFont font)
        {
            if (ReferenceEquals(__op, null) || ReferenceEquals(font, null))
                return ReferenceEquals(__op, null) && ReferenceEquals(font, null);
            var __arg1 = font.__Instance;
            var __ret = Fentato.Interface.BFont.__Internal.OperatorEqualEqual(__op.__Instance, __arg1);
            return __ret;
        }

        /// <summary>
        /// The as cast turns any non-BFont, and null, into null. Since this is never null here,
        /// that case reaches the single-null branch and yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == (obj as Fentato.Interface.BFont);
        }

        /// <summary>
        /// Mirrors the null rules of ==, but when both are present it calls the native inequality
        /// operator instead of negating the native equality result.
        /// </summary>
        public static bool operator !=(Fentato.Interface.BFont __op, Fentato.Interface.BFont font)
        {
            if (ReferenceEquals(__op, null) || ReferenceEquals(font, null))
                return !(ReferenceEquals(__op, null) && ReferenceEquals(font, null));
            var __arg1 = font.__Instance;
            var __ret = Fentato.Interface.BFont.__Internal.OperatorExclaimEqual(__op.__Instance, __arg1);
            return __ret;
        }

        /// <summary>
        /// Writes a native text dump of this font's settings. Nothing is returned to managed code.
        /// </summary>
        public void PrintToStream()
        {
            Fentato.Interface.BFont.__Internal.PrintToStream(__Instance);
        }

        /// <summary>
        /// Returns the native status code, and the path is sent as UTF-8 by the custom marshaler.
        /// </summary>
        public int LoadFont(string path)
        {
            var __ret = Fentato.Interface.BFont.__Internal.LoadFont(__Instance, path);
            return __ret;
        }

        /// <summary>
        /// size and offset default to zero when omitted and are forwarded as 64-bit values.
        /// </summary>
        public int LoadFont(int fontAreaID, ulong size = 0UL, ulong offset = 0UL)
        {
            var __ret = Fentato.Interface.BFont.__Internal.LoadFont(__Instance, fontAreaID, size, offset);
            return __ret;
        }

        /// <summary>
        /// Returns the native status code unchanged, and the managed wrapper and its memory stay as
        /// they are.
        /// </summary>
        public int UnloadFont()
        {
            var __ret = Fentato.Interface.BFont.__Internal.UnloadFont(__Instance);
            return __ret;
        }
    }
}
