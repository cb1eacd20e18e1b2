/*
 * Holds the addresses of data symbols in the native "be" library: transforms, the main screen id,
 * the fill patterns, the transparent colour and magic markers, and the three system fonts. Code in
 * Fentato.Interface uses it to reach that native data. The static constructor loads the library
 * image and resolves each name in turn. The properties have no setters, so their values are fixed
 * from then on.
 */
using System;

namespace Fentato.Interface.__Symbols
{
    /// <summary>
    /// Addresses of the data the native "be" library exports, resolved once; a symbol the
    /// library does not export stays zero.
    /// </summary>
    internal static class be
    {
        /// <summary>
        /// Each property holds where the symbol of the same name, without the leading underscore,
        /// lives in the library. Callers read through the IntPtr to get the value itself rather
        /// than using the IntPtr as the value.
        /// </summary>
        public static IntPtr _B_AFFINE_IDENTITY_TRANSFORM { get; }
        public static IntPtr _B_MAIN_SCREEN_ID { get; }
        public static IntPtr _B_MIXED_COLORS { get; }
        public static IntPtr _B_ORIGIN { get; }
        public static IntPtr _B_SOLID_HIGH { get; }
        public static IntPtr _B_SOLID_LOW { get; }
        public static IntPtr _B_TRANSPARENT_32_BIT { get; }
        public static IntPtr _B_TRANSPARENT_8_BIT { get; }
        public static IntPtr _B_TRANSPARENT_COLOR { get; }
        public static IntPtr _B_TRANSPARENT_MAGIC_CMAP8 { get; }
        public static IntPtr _B_TRANSPARENT_MAGIC_RGBA15 { get; }
        public static IntPtr _B_TRANSPARENT_MAGIC_RGBA15_BIG { get; }
        public static IntPtr _B_TRANSPARENT_MAGIC_RGBA32 { get; }
        public static IntPtr _B_TRANSPARENT_MAGIC_RGBA32_BIG { get; }
        /// <summary>
        /// The three font symbols are resolved the same way as the constants above; each property
        /// holds the symbol's location, not a copy of it.
        /// </summary>
        public static IntPtr _be_bold_font { get; }
        public static IntPtr _be_fixed_font { get; }
        public static IntPtr _be_plain_font { get; }

        /// <summary>
        /// A static constructor, so the image is loaded and every name resolved at most once, on
        /// first use of any property.
        /// </summary>
        static be()
        {
            // Every ResolveSymbol call below looks names up in this one image, so it has to be
            // loaded first.
            var image = CppSharp.SymbolResolver.LoadImage("be", typeof(be).Assembly);
            _B_AFFINE_IDENTITY_TRANSFORM = CppSharp.SymbolResolver.ResolveSymbol(image, "B_AFFINE_IDENTITY_TRANSFORM");
            _B_MAIN_SCREEN_ID = CppSharp.SymbolResolver.ResolveSymbol(image, "B_MAIN_SCREEN_ID");
            _B_MIXED_COLORS = CppSharp.SymbolResolver.ResolveSymbol(image, "B_MIXED_COLORS");
            _B_ORIGIN = CppSharp.SymbolResolver.ResolveSymbol(image, "B_ORIGIN");
            _B_SOLID_HIGH = CppSharp.SymbolResolver.ResolveSymbol(image, "B_SOLID_HIGH");
            _B_SOLID_LOW = CppSharp.SymbolResolver.ResolveSymbol(image, "B_SOLID_LOW");
            _B_TRANSPARENT_32_BIT = CppSharp.SymbolResolver.ResolveSymbol(image, "B_TRANSPARENT_32_BIT");
            _B_TRANSPARENT_8_BIT = CppSharp.SymbolResolver.ResolveSymbol(image, "B_TRANSPARENT_8_BIT");
            _B_TRANSPARENT_COLOR = CppSharp.SymbolResolver.ResolveSymbol(image, "B_TRANSPARENT_COLOR");
            _B_TRANSPARENT_MAGIC_CMAP8 = CppSharp.SymbolResolver.ResolveSymbol(image, "B_TRANSPARENT_MAGIC_CMAP8");
            _B_TRANSPARENT_MAGIC_RGBA15 = CppSharp.SymbolResolver.ResolveSymbol(image, "B_TRANSPARENT_MAGIC_RGBA15");
            _B_TRANSPARENT_MAGIC_RGBA15_BIG = CppSharp.SymbolResolver.ResolveSymbol(image, "B_TRANSPARENT_MAGIC_RGBA15_BIG");
            _B_TRANSPARENT_MAGIC_RGBA32 = CppSharp.SymbolResolver.ResolveSymbol(image, "B_TRANSPARENT_MAGIC_RGBA32");
            _B_TRANSPARENT_MAGIC_RGBA32_BIG = CppSharp.SymbolResolver.ResolveSymbol(image, "B_TRANSPARENT_MAGIC_RGBA32_BIG");
            _be_bold_font = CppSharp.SymbolResolver.ResolveSymbol(image, "be_bold_font");
            _be_fixed_font = CppSharp.SymbolResolver.ResolveSymbol(image, "be_fixed_font");
            _be_plain_font = CppSharp.SymbolResolver.ResolveSymbol(image, "be_plain_font");
        }
    }
}
