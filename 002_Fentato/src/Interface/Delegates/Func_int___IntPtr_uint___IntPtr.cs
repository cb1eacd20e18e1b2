/*
 * Declares a cdecl native function that takes an instance pointer, an unsigned 32-bit value and a
 * pointer, and returns int. SuppressUnmanagedCodeSecurity skips the runtime's per-call security
 * stack walk.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr_uint___IntPtr(global::System.IntPtr __instance, uint arg1, global::System.IntPtr arg2);
}
