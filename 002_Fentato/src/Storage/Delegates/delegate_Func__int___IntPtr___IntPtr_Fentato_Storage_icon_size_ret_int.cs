/*
 * Declares a cdecl native function that takes an instance pointer, a pointer and an IconSize
 * passed as its underlying uint, and returns int.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Storage.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate int Func_int___IntPtr___IntPtr_Fentato_Storage_icon_size(global::System.IntPtr __instance, global::System.IntPtr arg1, Fentato.Storage.IconSize arg2);
}
