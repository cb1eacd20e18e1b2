/*
 * Holds the addresses of the MIME type symbols that the native "be" library exports, for code in
 * Fentato.Storage. The static constructor loads the library image at most once, on first use of
 * any property, and resolves each name. The properties have no setters, so the addresses are fixed
 * from then on. Each property holds where the symbol lives, so callers read through it to get the
 * value.
 */
using System;

namespace Fentato.Storage.__Symbols
{
    /// <summary>
    /// Addresses of the data the native "be" library exports, resolved once; a symbol the
    /// library does not export stays zero.
    /// </summary>
    internal static class be
    {
        public static IntPtr _B_APP_MIME_TYPE { get; }
        public static IntPtr _B_ELF_APP_MIME_TYPE { get; }
        public static IntPtr _B_FILE_MIME_TYPE { get; }
        public static IntPtr _B_PEF_APP_MIME_TYPE { get; }
        public static IntPtr _B_PE_APP_MIME_TYPE { get; }
        public static IntPtr _B_RESOURCE_MIME_TYPE { get; }

        static be()
        {
            var image = CppSharp.SymbolResolver.LoadImage("be", typeof(be).Assembly);
            _B_APP_MIME_TYPE = CppSharp.SymbolResolver.ResolveSymbol(image, "B_APP_MIME_TYPE");
            _B_ELF_APP_MIME_TYPE = CppSharp.SymbolResolver.ResolveSymbol(image, "B_ELF_APP_MIME_TYPE");
            _B_FILE_MIME_TYPE = CppSharp.SymbolResolver.ResolveSymbol(image, "B_FILE_MIME_TYPE");
            _B_PEF_APP_MIME_TYPE = CppSharp.SymbolResolver.ResolveSymbol(image, "B_PEF_APP_MIME_TYPE");
            _B_PE_APP_MIME_TYPE = CppSharp.SymbolResolver.ResolveSymbol(image, "B_PE_APP_MIME_TYPE");
            _B_RESOURCE_MIME_TYPE = CppSharp.SymbolResolver.ResolveSymbol(image, "B_RESOURCE_MIME_TYPE");
        }
    }
}
