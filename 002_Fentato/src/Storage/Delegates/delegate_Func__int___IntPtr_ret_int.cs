/*
 * Declares a cdecl native function whose only argument is an instance pointer and whose result is
 * int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Storage.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr(global::System.IntPtr __instance);
}
