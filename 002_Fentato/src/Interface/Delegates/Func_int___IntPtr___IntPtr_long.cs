/*
 * Declares the Cdecl signature for a native function that takes an instance pointer, a pointer and
 * a 64-bit long, and returns an int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr___IntPtr_long(global::System.IntPtr __instance, global::System.IntPtr arg1, long arg2);
}
