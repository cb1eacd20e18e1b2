/*
 * Declares a cdecl native function that takes an instance pointer and a raw long pointer, which
 * must stay valid through the call, and returns int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Storage.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr_longPtr(global::System.IntPtr __instance, long* arg1);
}
