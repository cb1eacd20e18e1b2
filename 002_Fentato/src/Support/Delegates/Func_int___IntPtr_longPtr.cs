/*
 * Cdecl native function signature taking an instance pointer and a pointer to a long, returning an
 * int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Support.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr_longPtr(global::System.IntPtr __instance, long* arg1);
}
