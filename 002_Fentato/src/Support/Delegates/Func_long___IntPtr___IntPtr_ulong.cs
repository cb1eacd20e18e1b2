/*
 * Cdecl native function signature taking an instance pointer, a pointer and a ulong, and returning
 * a long.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Support.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate long Func_long___IntPtr___IntPtr_ulong(global::System.IntPtr __instance, global::System.IntPtr arg1, ulong arg2);
}
