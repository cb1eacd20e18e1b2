/*
 * Cdecl native function signature taking an instance pointer, a uint, another pointer and a long,
 * returning an int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Support.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr_uint___IntPtr_long(global::System.IntPtr __instance, uint arg1, global::System.IntPtr arg2, long arg3);
}
