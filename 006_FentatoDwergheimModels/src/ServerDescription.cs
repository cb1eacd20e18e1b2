namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// What a LAN host advertises to peers looking for a game.
    /// </summary>
    [ProtoContract]
    public class ServerDescription
    {
        [ProtoMember(1)]
        public string Name { get; set; }
    }
}
