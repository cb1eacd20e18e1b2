/*
 * Combinable bit flags matching Symbols.B_REQUEST_LAUNCHED, B_REQUEST_QUIT and
 * B_REQUEST_ACTIVATED.
 */
using System;

namespace Fentato.App;

[Flags]
public enum WatchingRequestFlags : uint
{
    RequestLaunched = 1,
    RequestQuit = 2,
    RequestActivated = 4
}
