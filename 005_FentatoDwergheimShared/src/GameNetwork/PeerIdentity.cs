/*
 * Pairs a peer id with an IP endpoint and converts it to and from PeerIdentityState, writing the
 * address as text and parsing it back. Peers are compared by both id and endpoint.
 */
using System;
using System.Net;
using Fentato.Dwergheim.Models.Network;

namespace Fentato.Dwergheim.Shared.GameNetwork
{
    public class PeerIdentity: IEquatable<PeerIdentity>
    {
        public const string DedicatedServerPeerId = "DedicatedServerPeerId";
        
        public readonly string Id;
        public readonly IPEndPoint EndPoint;
        
        public PeerIdentity(string id, IPEndPoint endPoint)
        {
            Id = id;
            EndPoint = endPoint;
        }

        public PeerIdentity(PeerIdentityState state)
        {
            Id = state.Id;
            // IPAddress.Parse throws on a null or malformed string, so the state must carry valid
            // address text; IPEndPoint also rejects a port outside 0 to 65535.
            var ipAddress = IPAddress.Parse(state.IpAddress);
            EndPoint = new IPEndPoint(ipAddress, state.Port);
        }
        
        public PeerIdentityState State()
        {
            return new PeerIdentityState()
            {
                Id = Id,
                IpAddress = EndPoint.Address.ToString(),
                Port = EndPoint.Port
            };
        }

        public override bool Equals(object obj)
        {
            // A null argument, or one of another type, becomes null through the as-cast, and the
            // typed Equals then returns false.
            return Equals(obj as PeerIdentity);
        }

        public bool Equals(PeerIdentity other)
        {
            return other != null &&
                   other.Id == Id &&
                   other.EndPoint.Equals(EndPoint);
        }

        public override int GetHashCode()
        {
            // Hashes only the id. Equal peers share an id and so a hash, while peers with the same
            // id and different endpoints share a hash but stay unequal.
            return Id.GetHashCode();
        }
    }
}
