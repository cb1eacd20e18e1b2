/*
 * Declares a cdecl native function that takes an instance pointer, a signed int and a further
 * pointer, and returns int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr_int___IntPtr(global::System.IntPtr __instance, int arg1, global::System.IntPtr arg2);
}
