/*
 * Protobuf record holding the list of melees, which starts empty.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class WarfareState
    {
        [ProtoMember(1)]
        public List<MeleeState> Melees { get; } = new List<MeleeState>();
    }
}
