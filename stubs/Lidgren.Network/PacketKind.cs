// Stand-in for Lidgren.Network (not the original library): the kinds of UDP packet the stand-in
// sends. Every packet starts with the app identifier, then one of these bytes.
namespace Lidgren.Network
{
    internal enum PacketKind : byte
    {
        Connect = 1,
        ConnectResponse,
        ConnectionEstablished,
        Data,
        Ack,
        Ping,
        Pong,
        Disconnect,
        DiscoveryRequest,
        DiscoveryResponse,
        Unconnected,
    }
}
