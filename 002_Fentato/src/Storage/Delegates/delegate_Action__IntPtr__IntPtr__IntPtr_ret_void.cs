/*
 * Declares a cdecl native function with no result that takes an instance pointer and two further
 * opaque pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Storage.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr___IntPtr___IntPtr(global::System.IntPtr __instance, global::System.IntPtr arg1, global::System.IntPtr arg2);
}
