/*
 * Cdecl native function signature taking only an instance pointer and returning a uint.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Storage.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate uint Func_uint___IntPtr(global::System.IntPtr __instance);
}
