/*
 * Declares a Cdecl void signature taking an instance pointer, two pointers, a TabPosition, and a
 * bool marshalled as one byte (UnmanagedType.I1).
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface.Delegates
{
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal unsafe delegate void Action___IntPtr___IntPtr___IntPtr_Fentato_Interface_tab_position_bool(global::System.IntPtr __instance, global::System.IntPtr arg1, global::System.IntPtr arg2, global::Fentato.Interface.TabPosition arg3, [MarshalAs(UnmanagedType.I1)] bool arg4);
}
