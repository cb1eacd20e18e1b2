namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// How many of one kind of creature a spawner has made.
    /// </summary>
    [ProtoContract]
    public class SpawnCount
    {
        [ProtoMember(1)]
        public ThingId CreatureType { get; set; }
        [ProtoMember(2)]
        public int Count { get; set; }
    }
}
