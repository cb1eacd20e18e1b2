/*
 * Declares a Cdecl signature taking an instance pointer, a pointer and a raw DrawingMode pointer,
 * and returning a pointer to the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate global::System.IntPtr Func___IntPtr___IntPtr___IntPtr_Fentato_Interface_drawing_modePtr(global::System.IntPtr __instance, global::System.IntPtr arg1, global::Fentato.Interface.DrawingMode* arg2);
}
