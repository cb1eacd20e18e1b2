/*
 * Identifies a network peer for serialization: a string id plus the IP address and port to reach
 * it.
 */
namespace Fentato.Dwergheim.Models.Network
{
    using ProtoBuf;

    [ProtoContract]
    public class PeerIdentityState
    {
        [ProtoMember(1)]
        public string Id { get; set; }
        [ProtoMember(2)]
        public string IpAddress { get; set; }
        [ProtoMember(3)]
        public int Port { get; set; }
    }
}
