/*
 * Wraps the list of melee pairs so that it serializes as one protobuf message.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class MeleeState
    {
        [ProtoMember(1)]
        public List<MeleePairState> MeleePairs { get; } = new List<MeleePairState>();
    }
}
