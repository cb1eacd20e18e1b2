/*
 * Declares the Cdecl signature for a native void function that takes an instance pointer, two
 * pointers and a 32-bit int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr___IntPtr___IntPtr_int(global::System.IntPtr __instance, global::System.IntPtr arg1, global::System.IntPtr arg2, int arg3);
}
