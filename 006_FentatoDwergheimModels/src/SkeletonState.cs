/*
 * Protobuf record of a skeleton: its parts and its injuries, each a get-only list that is filled
 * in place when read.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class SkeletonState
    {
        [ProtoMember(1)]
        public List<SkeletonPartState> SkeletonParts { get; } = new List<SkeletonPartState>();
        [ProtoMember(2)]
        public List<InjuryState> Injuries { get; } = new List<InjuryState>();
    }
}
