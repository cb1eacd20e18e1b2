namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// Whether the player lets the game send anonymous usage events, and the id they go under.
    /// </summary>
    [ProtoContract]
    public class AnalyticOptions
    {
        [ProtoMember(1)]
        public bool IsPermitted { get; set; }
        [ProtoMember(2)]
        public string AnonymousId { get; set; }
    }
}
