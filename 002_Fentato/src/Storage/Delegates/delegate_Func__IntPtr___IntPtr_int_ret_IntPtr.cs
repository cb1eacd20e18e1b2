/*
 * Declares a cdecl native function that takes an instance pointer and an int and returns a raw
 * pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Storage.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate IntPtr Func___IntPtr___IntPtr_int(global::System.IntPtr __instance, int arg1);
}
