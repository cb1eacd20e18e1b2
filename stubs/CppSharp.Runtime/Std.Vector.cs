// Stand-in for the CppSharp generator's Std support (not served by the registry): the layout of
// std::vector, the only Std type the kit bindings name (as a field of BAlert).
using System;
using System.Runtime.InteropServices;

namespace Std
{
    public static class Vector
    {
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        public struct __Internal
        {
            internal IntPtr _M_start;

            internal IntPtr _M_finish;

            internal IntPtr _M_end_of_storage;
        }
    }
}
