/*
 * Protobuf record of a relationship with another agent, known by name and unique id, holding an
 * integer value and integer flags.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class RelationshipState
    {
        [ProtoMember(1)]
        public string AgentName { get; set; }
        [ProtoMember(2)]
        public string AgentUniqueId { get; set; }
        [ProtoMember(3)]
        public int Value { get; set; }
        [ProtoMember(4)]
        public int Flags { get; set; }
    }
}
