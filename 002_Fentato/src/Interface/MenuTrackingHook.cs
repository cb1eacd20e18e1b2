using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.Interface
{
    /// <summary>
    /// Called while a menu tracks the mouse, with the menu and the state pointer given to
    /// SetTrackingHook; returning true ends the tracking.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [return: MarshalAsAttribute(UnmanagedType.I1)]
    public unsafe delegate bool MenuTrackingHook(global::System.IntPtr menu, global::System.IntPtr state);
}
