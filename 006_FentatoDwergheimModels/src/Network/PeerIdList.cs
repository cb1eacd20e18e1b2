/*
 * Protobuf message carrying a list of peer id strings as field 1.
 */
using System.Collections.Generic;

using ProtoBuf;

namespace Fentato.Dwergheim.Models.Network
{
    [ProtoContract]
    public class PeerIdList
    {
        [ProtoMember(1)]
        public List<string> PeerIds { get; } = new List<string>();
    }
}
