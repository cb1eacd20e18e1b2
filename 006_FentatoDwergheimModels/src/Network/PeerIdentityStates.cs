/*
 * Protobuf message with two lists: peer id strings as field 1 and PeerIdentityState values as
 * field 2.
 */
using System.Collections.Generic;

using ProtoBuf;

namespace Fentato.Dwergheim.Models.Network
{
    [ProtoContract]
    public class PeerIdentityStates
    {
        [ProtoMember(1)]
        public List<string> PeerIds { get; } = new List<string>();
        [ProtoMember(2)]
        public List<PeerIdentityState> States { get; } = new List<PeerIdentityState>();
    }
}
