/*
 * Declares a cdecl native function that takes only an instance pointer and returns a 64-bit long.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate long Func_long___IntPtr(global::System.IntPtr __instance);
}
