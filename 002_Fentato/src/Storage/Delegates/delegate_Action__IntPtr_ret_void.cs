/*
 * Declares a cdecl native function with no result whose only argument is an instance pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Storage.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr(global::System.IntPtr __instance);
}
