/*
 * A mood value plus its modifiers; the get-only list starts empty, so it is never null.
 */
namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class MoodState
    {
        [ProtoMember(1)]
        public int Value { get; set; }
        [ProtoMember(2)]
        public List<MoodModifierState> Modifiers { get; } = new List<MoodModifierState>();
    }
}
