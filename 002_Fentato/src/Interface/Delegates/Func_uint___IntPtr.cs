/*
 * Declares a cdecl native function that takes only an instance pointer and returns an unsigned
 * 32-bit value.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate uint Func_uint___IntPtr(global::System.IntPtr __instance);
}
