/*
 * Declares a Cdecl pointer-returning signature taking an instance pointer, a pointer, an int, a
 * pointer, an int, then a string that CppSharp's UTF8Marshaller sends as UTF-8.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate global::System.IntPtr Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8(global::System.IntPtr __instance, global::System.IntPtr arg1, int arg2, global::System.IntPtr arg3, int arg4, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string arg5);
}
