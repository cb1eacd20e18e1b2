/*
 * Declares the Cdecl signature for a native void function that takes an instance pointer, a
 * pointer and two floats.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr___IntPtr_float_float(global::System.IntPtr __instance, global::System.IntPtr arg1, float arg2, float arg3);
}
