/*
 * Declares the Cdecl signature for a native void function that takes an instance pointer, a
 * pointer, a uint and another pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr___IntPtr_uint___IntPtr(global::System.IntPtr __instance, global::System.IntPtr arg1, uint arg2, global::System.IntPtr arg3);
}
