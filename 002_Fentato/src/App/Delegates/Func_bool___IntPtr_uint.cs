/*
 * Cdecl native callback taking the object pointer and an unsigned 32-bit value, returning a bool
 * marshalled as one byte.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.App.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    internal unsafe delegate bool Func_bool___IntPtr_uint(global::System.IntPtr __instance, uint arg1);
}
