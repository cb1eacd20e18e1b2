/*
 * Declares a public Cdecl signature taking an instance pointer and returning a bool read from a
 * single byte.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    public unsafe delegate bool Func_bool___IntPtr(global::System.IntPtr __instance);
}
