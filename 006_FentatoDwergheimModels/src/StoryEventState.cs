/*
 * Protobuf record of one story event: when and where it happened, its description, the things
 * involved, and a signed-byte positivity (-128 to 127). It also holds its significance, a count
 * and a version.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class StoryEventState
    {
        [ProtoMember(1)]
        public DwergDateTimeState DateTime { get; set; }
        [ProtoMember(2)]
        public string Description { get; set; }
        [ProtoMember(3)]
        public ProtoLocation Location { get; set; }
        [ProtoMember(4)]
        public List<ThingId> Things { get; } = new List<ThingId>();
        [ProtoMember(5)]
        public sbyte Positivity { get; set; }
        [ProtoMember(6)]
        public int Significance { get; set; }
        [ProtoMember(7)]
        public int Count { get; set; }
        [ProtoMember(8)]
        public uint Version { get; set; }
    }
}
