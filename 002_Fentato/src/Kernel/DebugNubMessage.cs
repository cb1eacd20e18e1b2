/*
 * Request codes 0 through 18 without gaps, each equal to the B_DEBUG_* request constant of the
 * same name in Symbols.
 */
namespace Fentato.Kernel
{
    public enum DebugNubMessage : uint
    {
        DebugMessageReadMemory = 0,
        DebugMessageWriteMemory = 1,
        DebugMessageSetTeamFlags = 2,
        DebugMessageSetThreadFlags = 3,
        DebugMessageContinueThread = 4,
        DebugMessageSetCpuState = 5,
        DebugMessageGetCpuState = 6,
        DebugMessageSetBreakpoint = 7,
        DebugMessageClearBreakpoint = 8,
        DebugMessageSetWatchpoint = 9,
        DebugMessageClearWatchpoint = 10,
        DebugMessageSetSignalMasks = 11,
        DebugMessageGetSignalMasks = 12,
        DebugMessageSetSignalHandler = 13,
        DebugMessageGetSignalHandler = 14,
        DebugMessagePrepareHandover = 15,
        /// <summary>
        /// These last three members drop the Message part of their names but keep the same
        /// numbering, 16 to 18.
        /// </summary>
        DebugStartProfiler = 16,
        DebugStopProfiler = 17,
        DebugWriteCoreFile = 18,
    }
}
