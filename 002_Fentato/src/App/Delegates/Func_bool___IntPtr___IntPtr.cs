/*
 * Cdecl native callback taking the object pointer and one pointer, returning a one-byte bool;
 * BWindow's RemoveFilter and RemoveCommonFilter hooks use it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.App.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    internal unsafe delegate bool Func_bool___IntPtr___IntPtr(global::System.IntPtr __instance, global::System.IntPtr arg1);
}
