/*
 * Protobuf record pairing a skill's ThingId with its integer value.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class SkillState
    {
        [ProtoMember(1)]
        public ThingId Id { get; set; }
        [ProtoMember(2)]
        public int Value { get; set; }
    }
}
