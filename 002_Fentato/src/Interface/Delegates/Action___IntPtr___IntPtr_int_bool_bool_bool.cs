/*
 * Declares a Cdecl void signature taking an instance pointer, a pointer, an int, then three bools
 * each marshalled as one byte (UnmanagedType.I1).
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr___IntPtr_int_bool_bool_bool(global::System.IntPtr __instance, global::System.IntPtr arg1, int arg2, [MarshalAs(UnmanagedType.I1)] bool arg3, [MarshalAs(UnmanagedType.I1)] bool arg4, [MarshalAs(UnmanagedType.I1)] bool arg5);
}
