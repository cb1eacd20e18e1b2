/*
 * Three archetype states, the own, the beloved and the hated one, serialized under protobuf tags 1
 * to 3.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class PersonalityState
    {
        [ProtoMember(1)]
        public ArchetypeState Archetype { get; set; }
        [ProtoMember(2)]
        public ArchetypeState Beloved { get; set; }
        [ProtoMember(3)]
        public ArchetypeState Hated { get; set; }
    }
}
