/*
 * Cdecl native function signature taking an instance pointer, another pointer and a bool passed as
 * one byte, returning an int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Support.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr___IntPtr_bool(global::System.IntPtr __instance, global::System.IntPtr arg1, [MarshalAs(UnmanagedType.I1)] bool arg2);
}
