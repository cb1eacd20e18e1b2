/*
 * Cdecl native callback taking the object pointer, an unsigned 32-bit value and a pointer;
 * BWindow's SendNotices hook uses it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.App.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr_uint___IntPtr(global::System.IntPtr __instance, uint arg1, global::System.IntPtr arg2);
}
