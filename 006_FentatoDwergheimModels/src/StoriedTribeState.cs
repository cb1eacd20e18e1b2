namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    /// <summary>
    /// A tribe as saved on its own, with the stories of its members.
    /// </summary>
    [ProtoContract]
    public class StoriedTribeState
    {
        [ProtoMember(1)]
        public TribeState Tribe { get; set; }
        [ProtoMember(2)]
        public List<StoryState> Stories { get; } = new List<StoryState>();
        [ProtoMember(3)]
        public string SaveDate { get; set; }
    }
}
