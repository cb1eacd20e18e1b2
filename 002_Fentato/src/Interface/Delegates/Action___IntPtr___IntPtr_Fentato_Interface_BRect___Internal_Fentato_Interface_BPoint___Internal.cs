/*
 * Declares a Cdecl void signature that takes an instance pointer, a second pointer, then
 * BRect.__Internal and BPoint.__Internal arguments, in that order.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr___IntPtr_Fentato_Interface_BRect___Internal_Fentato_Interface_BPoint___Internal(global::System.IntPtr __instance, global::System.IntPtr arg1, global::Fentato.Interface.BRect.__Internal arg2, global::Fentato.Interface.BPoint.__Internal arg3);
}
