/*
 * A protobuf snapshot of a list of item states, with a checksum beside them.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class ItemsState
    {
        [ProtoMember(1)]
        public List<ItemState> Items { get; } = new List<ItemState>();
        [ProtoMember(2)]
        public ulong Checksum { get; set; }
    }
}
