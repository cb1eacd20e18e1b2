/*
 * One serializable mood modifier: its cause, a text description, a size and the whole seconds
 * left.
 */
namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    [ProtoContract]
    public class MoodModifierState
    {
        [ProtoMember(1)]
        public ThingId Cause { get; set; }
        [ProtoMember(2)]
        public string Description { get; set; }
        [ProtoMember(3)]
        public int Size { get; set; }
        [ProtoMember(4)]
        public int SecondsLeft { get; set; }
    }
}
