/*
 * Declares a Cdecl signature taking an instance pointer, a pointer, an int and a one-byte bool,
 * and returning a bool read from one byte.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    internal unsafe delegate bool Func_bool___IntPtr___IntPtr_int_bool(global::System.IntPtr __instance, global::System.IntPtr arg1, int arg2, [MarshalAs(UnmanagedType.I1)] bool arg3);
}
