/*
 * Serializes one need, identified by its ThingId, with its current value and an extreme value.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class NeedState
    {
        [ProtoMember(1)]
        public ThingId Id { get; set; }
        [ProtoMember(2)]
        public int Value { get; set; }
        [ProtoMember(3)]
        public int ExtremeValue { get; set; }
    }
}
