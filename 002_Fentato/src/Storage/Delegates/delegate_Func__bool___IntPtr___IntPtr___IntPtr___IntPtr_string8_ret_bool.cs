/*
 * Declares a cdecl native function that takes an instance pointer, three more pointers and a
 * string converted by CppSharp's UTF8Marshaller. It returns a bool read as a single byte rather
 * than four.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Storage.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    internal unsafe delegate bool Func_bool___IntPtr___IntPtr___IntPtr___IntPtr_string8(global::System.IntPtr __instance, global::System.IntPtr arg1, global::System.IntPtr arg2, global::System.IntPtr arg3, [MarshalAsAttribute(UnmanagedType.CustomMarshaler, MarshalType="CppSharp.Runtime.UTF8Marshaller")] string arg4);
}
