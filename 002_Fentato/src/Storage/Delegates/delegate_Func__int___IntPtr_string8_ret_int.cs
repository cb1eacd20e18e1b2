/*
 * Cdecl native function taking an instance pointer and a string, which CppSharp's UTF8Marshaller
 * passes as UTF-8, and returning an int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Storage.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr_string8(global::System.IntPtr __instance, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string arg1);
}
