/*
 * Declares the Cdecl signature for a native function that takes an instance pointer and a
 * BMessenger.__Internal argument and returns an int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr_Fentato_App_BMessenger___Internal(global::System.IntPtr __instance, global::Fentato.App.BMessenger.__Internal arg1);
}
