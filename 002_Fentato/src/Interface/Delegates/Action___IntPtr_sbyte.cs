/*
 * Declares the Cdecl signature for a native void function that takes an instance pointer and a
 * signed byte.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr_sbyte(global::System.IntPtr __instance, sbyte arg1);
}
