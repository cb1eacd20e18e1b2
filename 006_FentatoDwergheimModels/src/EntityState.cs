namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// What every entity in the world has.
    /// </summary>
    [ProtoContract]
    public class EntityState
    {
        [ProtoMember(1)]
        public ThingId Id { get; set; }
        [ProtoMember(2)]
        public string Name { get; set; }
        [ProtoMember(3)]
        public ProtoLocation Location { get; set; }
        [ProtoMember(4)]
        public Tile Tile { get; set; }
    }
}
