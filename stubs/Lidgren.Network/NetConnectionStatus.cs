// Stand-in for Lidgren.Network (not the original library): connection states, in the same order as
// Fentato.Dwergheim.Shared.Network.NetworkConnectionStatus so a cast maps them.
namespace Lidgren.Network
{
    public enum NetConnectionStatus
    {
        None,
        InitiatedConnect,
        ReceivedInitiation,
        RespondedAwaitingApproval,
        RespondedConnect,
        Connected,
        Disconnecting,
        Disconnected,
    }
}
