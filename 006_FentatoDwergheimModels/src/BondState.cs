namespace Fentato.Dwergheim.Models
{
    using ProtoBuf;

    /// <summary>
    /// A bond of one creature (the bonder) to another, such as a pet to its owner.
    /// </summary>
    [ProtoContract]
    public class BondState
    {
        [ProtoMember(1)]
        public string BonderUniqueId { get; set; }
        [ProtoMember(2)]
        public string BondedUniqueId { get; set; }
        [ProtoMember(3)]
        public ThingId Type { get; set; }
    }
}
