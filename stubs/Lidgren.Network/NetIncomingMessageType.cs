// Stand-in for Lidgren.Network (not the original library): the message kinds 003 names, with the
// same bit values as Fentato.Dwergheim.Shared.Network.NetworkIncomingMessageType so a cast maps them.
namespace Lidgren.Network
{
    public enum NetIncomingMessageType
    {
        StatusChanged = 1 << 0,
        UnconnectedData = 1 << 1,
        ConnectionApproval = 1 << 2,
        Data = 1 << 3,
        DiscoveryRequest = 1 << 5,
        DiscoveryResponse = 1 << 6,
    }
}
