/*
 * Declares a Cdecl signature taking an instance pointer and two ints, and returning a bool read
 * from a single byte.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    internal unsafe delegate bool Func_bool___IntPtr_int_int(global::System.IntPtr __instance, int arg1, int arg2);
}
