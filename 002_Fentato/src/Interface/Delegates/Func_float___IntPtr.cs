/*
 * Declares the Cdecl signature for a native function that takes only an instance pointer and
 * returns a float.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate float Func_float___IntPtr(global::System.IntPtr __instance);
}
