/*
 * Protobuf record of one skeleton part: its body part and index, any armour item on it, and its
 * damage as an integer portion of max health.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class SkeletonPartState
    {
        [ProtoMember(1)]
        public ThingId BodyPart { get; set; }
        [ProtoMember(2)]
        public int Index { get; set; }
        [ProtoMember(3)]
        public ItemState ArmourItem { get; set; }
        [ProtoMember(4)]
        public int DamageAsPortionOfMaxHealth { get; set; }
    }
}
