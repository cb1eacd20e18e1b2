/*
 * Declares a Cdecl void signature taking an instance pointer, a pointer, a BRect.__Internal and a
 * bool marshalled as a single byte.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr___IntPtr_Fentato_Interface_BRect___Internal_bool(global::System.IntPtr __instance, global::System.IntPtr arg1, global::Fentato.Interface.BRect.__Internal arg2, [MarshalAs(UnmanagedType.I1)] bool arg3);
}
