// Stand-in for the CppSharp runtime (not served by the registry): finds the exported data
// symbols that the generated __Symbols classes of the kit bindings read.
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CppSharp
{
    public static class SymbolResolver
    {
        /// <summary>
        /// Loads a library by the name the bindings import it under; the import resolver of the
        /// calling bindings' assembly, when one is set, picks the file.
        /// </summary>
        public static IntPtr LoadImage(string name, Assembly bindings)
        {
            IntPtr image;
            if (NativeLibrary.TryLoad(name, bindings, null, out image))
                return image;
            throw new DllNotFoundException(name);
        }

        /// <summary>
        /// The address of an exported symbol, or zero when the library does not export it.
        /// </summary>
        public static IntPtr ResolveSymbol(IntPtr image, string symbol)
        {
            IntPtr address;
            return NativeLibrary.TryGetExport(image, symbol, out address) ? address : IntPtr.Zero;
        }
    }
}
