/*
 * Declares a Cdecl void signature taking an instance pointer, a float and a raw sbyte pointer that
 * must stay valid during the call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr_float_sbytePtr(global::System.IntPtr __instance, float arg1, sbyte* arg2);
}
