/*
 * Cdecl native function signature taking an instance pointer, a long, a pointer and a ulong,
 * returning a long.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Storage.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate long Func_long___IntPtr_long___IntPtr_ulong(global::System.IntPtr __instance, long arg1, global::System.IntPtr arg2, ulong arg3);
}
