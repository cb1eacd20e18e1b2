/*
 * Declares a cdecl native function that takes an instance pointer, a pointer and a bool marshalled
 * as one byte, and returns int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Storage.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr___IntPtr_bool(global::System.IntPtr __instance, global::System.IntPtr arg1, [MarshalAsAttribute(UnmanagedType.I1)] bool arg2);
}
