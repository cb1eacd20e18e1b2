/*
 * Public cdecl signature that takes one opaque pointer and returns int. Any instance handed to
 * native code must stay referenced while native code may still call it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Kernel
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    public unsafe delegate int ThreadFunc(global::System.IntPtr __0);
}
