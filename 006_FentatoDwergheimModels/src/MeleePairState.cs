/*
 * A serializable record of one attacker and target pair, both referred to by string id, with an
 * attack progress count and the attacked body parts.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class MeleePairState
    {
        [ProtoMember(1)]
        public string AttackerId { get; set; }
        [ProtoMember(2)]
        public string TargetId { get; set; }
        [ProtoMember(3)]
        public int AttackProgress { get; set; }
        [ProtoMember(4)]
        public List<ThingId> AttackedBodyParts { get; } = new List<ThingId>();
    }
}
