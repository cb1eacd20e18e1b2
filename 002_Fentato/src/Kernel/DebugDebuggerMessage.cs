/*
 * Debugger event codes 0 through 17 with no gaps, each equal to the matching B_DEBUGGER_MESSAGE_*
 * constant in Symbols.
 */
namespace Fentato.Kernel
{
    public enum DebugDebuggerMessage : uint
    {
        /// <summary>
        /// Zero is a real event here, not an unknown marker, so a default-initialized field
        /// silently reads as ThreadDebugged.
        /// </summary>
        DebuggerMessageThreadDebugged = 0,
        DebuggerMessageDebuggerCall = 1,
        DebuggerMessageBreakpointHit = 2,
        DebuggerMessageWatchpointHit = 3,
        DebuggerMessageSingleStep = 4,
        DebuggerMessagePreSyscall = 5,
        DebuggerMessagePostSyscall = 6,
        DebuggerMessageSignalReceived = 7,
        DebuggerMessageExceptionOccurred = 8,
        DebuggerMessageTeamCreated = 9,
        DebuggerMessageTeamDeleted = 10,
        DebuggerMessageTeamExec = 11,
        DebuggerMessageThreadCreated = 12,
        DebuggerMessageThreadDeleted = 13,
        DebuggerMessageImageCreated = 14,
        DebuggerMessageImageDeleted = 15,
        DebuggerMessageProfilerUpdate = 16,
        DebuggerMessageHandedOver = 17,
    }
}
