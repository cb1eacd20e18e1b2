/*
 * Declares a cdecl native function that takes an instance pointer, a uint, a pointer and a 64-bit
 * long, and returns int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr_uint___IntPtr_long(global::System.IntPtr __instance, uint arg1, global::System.IntPtr arg2, long arg3);
}
