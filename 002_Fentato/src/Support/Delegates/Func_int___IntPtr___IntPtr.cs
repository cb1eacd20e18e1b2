/*
 * Public cdecl native function signature taking an instance pointer and another pointer, returning
 * an int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Support.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    public unsafe delegate int Func_int___IntPtr___IntPtr(global::System.IntPtr __instance, global::System.IntPtr arg1);
}
