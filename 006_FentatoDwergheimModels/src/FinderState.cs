/*
 * Describes a thing by its ThingId, material and subtype, plus a FoundThing string, as protobuf
 * fields 1 to 4.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class FinderState
    {
        [ProtoMember(1)]
        public ThingId Thing { get; set; }
        [ProtoMember(2)]
        public ThingId Material { get; set; }
        [ProtoMember(3)]
        public ThingId SubType { get; set; }
        [ProtoMember(4)]
        public string FoundThing { get; set; }
    }
}
