/*
 * Declares the Cdecl signature for a native void function that takes an instance pointer, an int
 * and two pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr_int___IntPtr___IntPtr(global::System.IntPtr __instance, int arg1, global::System.IntPtr arg2, global::System.IntPtr arg3);
}
