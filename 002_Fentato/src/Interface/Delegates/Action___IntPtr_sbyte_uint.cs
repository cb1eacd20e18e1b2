/*
 * Declares the Cdecl signature for a native void function that takes an instance pointer, a signed
 * byte and a uint.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr_sbyte_uint(global::System.IntPtr __instance, sbyte arg1, uint arg2);
}
