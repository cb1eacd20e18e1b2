using System.Runtime.InteropServices;
using System.Security;

namespace Fentato.App;

/// <summary>
/// Defines a filter hook for intercepting and processing BMessages.
/// </summary>
/// <returns>
/// SkipMessage to indicate the message should be considered &quot;handled&quot; and not be further processed, DispatchMessage to have it delivered as normal.
/// </returns>
/// <param name="message">
/// The message being delivered.
/// </param>
/// <param name="target">
/// The target of the message.
/// </param>
/// <param name="filter">
/// The filter to apply.
/// </param>
[SuppressUnmanagedCodeSecurity]
[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
public delegate FilterResult FilterHook(nint message, nint target, nint filter);
