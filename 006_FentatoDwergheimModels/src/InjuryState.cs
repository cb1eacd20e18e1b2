/*
 * A protobuf record of one injury: the characteristic it affects, an effect, a duration, whether
 * it needs sleep, and the body parts it is on.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class InjuryState
    {
        [ProtoMember(1)]
        public ThingId AffectingCharacteristic { get; set; }
        [ProtoMember(2)]
        public int Effect { get; set; }
        [ProtoMember(3)]
        public int Duration { get; set; }
        [ProtoMember(4)]
        public bool RequiresSleep { get; set; }
        [ProtoMember(5)]
        public List<SkeletonPartState> OnBodyParts { get; } = new List<SkeletonPartState>();
    }
}
