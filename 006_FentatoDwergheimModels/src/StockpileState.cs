namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    /// <summary>
    /// A stockpile and the items it takes: ItemTypes and MaterialTypes are lists of what is let
    /// in, or kept out when the matching Is…Blacklist is set.
    /// </summary>
    [ProtoContract]
    public class StockpileState
    {
        [ProtoMember(1)]
        public string Guid { get; set; }
        [ProtoMember(2)]
        public string TribeId { get; set; }
        [ProtoMember(3)]
        public string Name { get; set; }
        [ProtoMember(4)]
        public Tile Tile { get; set; }
        [ProtoMember(5)]
        public List<ThingId> ItemTypes { get; } = new List<ThingId>();
        [ProtoMember(6)]
        public List<ThingId> MaterialTypes { get; } = new List<ThingId>();
        [ProtoMember(7)]
        public bool IsItemTypesBlacklist { get; set; }
        [ProtoMember(8)]
        public bool IsMaterialTypesBlacklist { get; set; }
        [ProtoMember(9)]
        public ItemQuality MinQuality { get; set; }
        [ProtoMember(10)]
        public ItemQuality MaxQuality { get; set; }
        [ProtoMember(11)]
        public int MinHitPoints { get; set; }
        [ProtoMember(12)]
        public int MaxHitPoints { get; set; }
        [ProtoMember(13)]
        public StockpilePriority Priority { get; set; }
        [ProtoMember(14)]
        public int CollectionRadius { get; set; }
        [ProtoMember(15)]
        public uint ColorIndex { get; set; }
        /// <summary>
        /// Saves before ColorIndex kept a palette offset here; nonzero wins over ColorIndex.
        /// </summary>
        [ProtoMember(16)]
        public int LegacyColor { get; set; }
        [ProtoMember(17)]
        public bool IsEnabled { get; set; }
        [ProtoMember(18)]
        public bool IsRottenAllowed { get; set; }
        [ProtoMember(19)]
        public bool IsFreshAllowed { get; set; }
        [ProtoMember(20)]
        public List<ProtoLocation> Locations { get; } = new List<ProtoLocation>();
    }
}
