/*
 * Declares a cdecl native function that takes an instance pointer and one further opaque pointer,
 * and returns int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Storage.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr___IntPtr(global::System.IntPtr __instance, global::System.IntPtr arg1);
}
