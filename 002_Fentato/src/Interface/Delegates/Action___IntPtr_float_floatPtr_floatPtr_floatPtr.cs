/*
 * Declares a Cdecl void signature taking an instance pointer, a float, then three raw float
 * pointers that must stay valid during the call.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr_float_floatPtr_floatPtr_floatPtr(global::System.IntPtr __instance, float arg1, float* arg2, float* arg3, float* arg4);
}
