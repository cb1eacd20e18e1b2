/*
 * Loads the native library named "be" through CppSharp's resolver, looks up eight exported data
 * symbols there, and exposes their addresses as read-only properties. The static constructor runs
 * before any property is first read, so every lookup happens together.
 */
using System;

namespace Fentato.App.__Symbols
{
    /// <summary>
    /// Addresses of the data the native "be" library exports, resolved once; a symbol the
    /// library does not export stays zero.
    /// </summary>
    internal static class be
    {
        /// <summary>
        /// Each property holds the address where the symbol lives, not its contents; a caller has
        /// to read through it.
        /// </summary>
        public static IntPtr _B_CURSOR_I_BEAM { get; }
        public static IntPtr _B_CURSOR_SYSTEM_DEFAULT { get; }
        public static IntPtr _B_HAND_CURSOR { get; }
        public static IntPtr _B_I_BEAM_CURSOR { get; }
        public static IntPtr _be_app { get; }
        public static IntPtr _be_app_messenger { get; }
        public static IntPtr _be_clipboard { get; }
        public static IntPtr _be_roster { get; }

        static be()
        {
            // The library is found relative to this assembly; each lookup passes the exported
            // name, which is the property name without its leading underscore.
            var image = CppSharp.SymbolResolver.LoadImage("be", typeof(be).Assembly);
            _B_CURSOR_I_BEAM = CppSharp.SymbolResolver.ResolveSymbol(image, "B_CURSOR_I_BEAM");
            _B_CURSOR_SYSTEM_DEFAULT = CppSharp.SymbolResolver.ResolveSymbol(image, "B_CURSOR_SYSTEM_DEFAULT");
            _B_HAND_CURSOR = CppSharp.SymbolResolver.ResolveSymbol(image, "B_HAND_CURSOR");
            _B_I_BEAM_CURSOR = CppSharp.SymbolResolver.ResolveSymbol(image, "B_I_BEAM_CURSOR");
            _be_app = CppSharp.SymbolResolver.ResolveSymbol(image, "be_app");
            _be_app_messenger = CppSharp.SymbolResolver.ResolveSymbol(image, "be_app_messenger");
            _be_clipboard = CppSharp.SymbolResolver.ResolveSymbol(image, "be_clipboard");
            _be_roster = CppSharp.SymbolResolver.ResolveSymbol(image, "be_roster");
        }
    }
}
