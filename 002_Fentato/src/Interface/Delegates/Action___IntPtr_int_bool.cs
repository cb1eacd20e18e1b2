/*
 * Declares a Cdecl void signature taking an instance pointer, an int and a bool sent as one byte.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr_int_bool(global::System.IntPtr __instance, int arg1, [MarshalAs(UnmanagedType.I1)] bool arg2);
}
