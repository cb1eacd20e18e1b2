/*
 * Declares a cdecl native function that takes only an instance pointer and returns a bool
 * marshalled from one byte.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Storage.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    internal unsafe delegate bool Func_bool___IntPtr(global::System.IntPtr __instance);
}
