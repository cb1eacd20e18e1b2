/*
 * Groups buildings and workshops with a checksum and an accumulator in one protobuf message; the
 * numbered tags fix each field's place on the wire.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class BuildingsState
    {
        [ProtoMember(1)]
        public List<BuildingState> Buildings { get; } = new List<BuildingState>();
        [ProtoMember(2)]
        public List<WorkshopState> Workshops { get; } = new List<WorkshopState>();
        [ProtoMember(3)]
        public ulong Checksum { get; set; }
        [ProtoMember(4)]
        public int UpdateAccumulator { get; set; }
    }
}
