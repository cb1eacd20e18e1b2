/*
 * Declares a cdecl native function that takes an instance pointer, three raw float pointers, two
 * one-byte bools and a trailing pointer, and returns int. Each float address must stay valid for
 * the whole call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr_floatPtr_floatPtr_floatPtr_bool_bool___IntPtr(global::System.IntPtr __instance, float* arg1, float* arg2, float* arg3, [MarshalAs(UnmanagedType.I1)] bool arg4, [MarshalAs(UnmanagedType.I1)] bool arg5, global::System.IntPtr arg6);
}
