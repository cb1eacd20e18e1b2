namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    /// <summary>
    /// An order in a workshop's queue: how many of an item to make, and from what.
    /// </summary>
    [ProtoContract]
    public class WorkshopQueueItem
    {
        [ProtoMember(1)]
        public ThingId Item { get; set; }
        [ProtoMember(2)]
        public int Count { get; set; }
        /// <summary>
        /// Saves before Provisions held only materials here.
        /// </summary>
        [ProtoMember(3)]
        public List<ThingId> LegacyMaterials { get; } = new List<ThingId>();
        [ProtoMember(4)]
        public List<Provision> Provisions { get; } = new List<Provision>();
    }
}
