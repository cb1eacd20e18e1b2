/*
 * Defines byte-backed command identifiers in two sets, one for game commands and one for lobby
 * peer-list changes, each reserving zero as None.
 */
namespace Fentato.Dwergheim.Server
{
    /// <summary>
    /// The byte backing means each id fits in one byte; values run contiguously from 0x0 to 0x11.
    /// </summary>
    public enum NetCommandId : byte
    {
        None = 0x0,
        HostId = 0x1,
        NewSimulation = 0x2,
        Checksum = 0x3,
        SimulationSynch = 0x4,
        Tribe = 0x5,
        StartGame = 0x6,
        TogglePause = 0x7,
        JobCommand = 0x8,
        ToggleSystemPause = 0x9,
        DidReceiveCommand = 0xA,
        SetRandomSeed = 0xB,
        AcknowledgeReadyForSynch = 0xC,
        StartBroadcastingTribes = 0xD,
        RequestPublicIdentities = 0xE,
        PublicIdentities = 0xF,
        DoNatPunch = 0x10,
        Heartbeat = 0x11
    }
    public enum LobbyNetCommandId : byte
    {
        None = 0x0,
        PeerIdentities = 0x1,
        NewPeerId = 0x2,
        RemovePeerId = 0x3
    }
}
