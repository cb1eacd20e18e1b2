/*
 * Declares a Cdecl signature taking an instance pointer, a BListView.MiscCode and a pointer, and
 * returning a bool read from one byte (UnmanagedType.I1).
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    internal unsafe delegate bool Func_bool___IntPtr_Fentato_Interface_BListView_MiscCode___IntPtr(global::System.IntPtr __instance, global::Fentato.Interface.BListView.MiscCode arg1, global::System.IntPtr arg2);
}
