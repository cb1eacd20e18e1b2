/*
 * Declares delegate signatures that native code can call through a cdecl function pointer, such as
 * the filter callback returning FilterResult. Each takes the native object pointer first, followed
 * by that call's own arguments. Each name spells out the return and parameter types.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.App.Delegates;

/// <summary>
/// The sbyte** argument crosses as a raw pointer with no marshalling, which is why this delegate is
/// declared unsafe.
/// </summary>
[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal unsafe delegate void Action___IntPtr_int_sbytePtrPtr(nint __instance, int arg1, sbyte** arg2);

/// <summary>
/// FilterResult is a uint enum, so the return value crosses as a plain 32-bit unsigned integer.
/// </summary>
[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate FilterResult Func_Fentato_App_filter_result___IntPtr___IntPtr___IntPtr(nint __instance, nint arg1, nint arg2);

/// <summary>
/// The last string argument is converted by the named CppSharp UTF-8 custom marshaler instead of
/// default string marshalling.
/// </summary>
[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate nint Func___IntPtr___IntPtr___IntPtr_int___IntPtr_int_string8(nint __instance, nint arg1, int arg2, nint arg3, int arg4, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string arg5);

[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate int Func_int___IntPtr(nint __instance);

[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate int Func_int___IntPtr___IntPtr(nint __instance, nint arg1);

[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate int Func_int___IntPtr___IntPtr___IntPtr(nint __instance, nint arg1, nint arg2);

/// <summary>
/// The bool is marshalled as one byte (I1), matching a C++ bool instead of the default four-byte
/// BOOL.
/// </summary>
[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate int Func_int___IntPtr___IntPtr_bool(nint __instance, nint arg1, [MarshalAs(UnmanagedType.I1)] bool arg2);

[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate int Func_int___IntPtr___IntPtr_int___IntPtr_int_string8___IntPtr(nint __instance, nint arg1, int arg2, nint arg3, int arg4, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "CppSharp.Runtime.UTF8Marshaller")] string arg5, nint arg6);

/// <summary>
/// C# long is always 64 bits wide, so the native side must take a 64-bit integer here.
/// </summary>
[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate int Func_int___IntPtr___IntPtr_long(nint __instance, nint arg1, long arg2);

[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate int Func_int___IntPtr_uint___IntPtr(nint __instance, uint arg1, nint arg2);

[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate int Func_int___IntPtr_uint___IntPtr_long(nint __instance, uint arg1, nint arg2, long arg3);

[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
internal delegate long Func_long___IntPtr(nint __instance);
