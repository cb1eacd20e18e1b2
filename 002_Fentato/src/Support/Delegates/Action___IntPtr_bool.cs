/*
 * Cdecl native function signature taking an instance pointer and a bool passed as a single byte.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Support.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr_bool(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.I1)] bool arg1);
}
