namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using Fentato.MathExtensions;

    using ProtoBuf;

    [ProtoContract]
    public class ItemState
    {
        /// <summary>
        /// The hit points of an undamaged item.
        /// </summary>
        public static readonly FixedPoint MaxHitPoints = FixedPoint.FromInt(100);

        [ProtoMember(1)]
        public EntityState EntityState { get; set; }
        [ProtoMember(2)]
        public ThingId Material { get; set; }
        [ProtoMember(3)]
        public ThingId SubType { get; set; }
        [ProtoMember(4)]
        public ulong Flags { get; set; }
        [ProtoMember(5)]
        public ItemQuality Quality { get; set; }
        /// <summary>
        /// The raw value of a FixedPoint; zero is read as undamaged.
        /// </summary>
        [ProtoMember(6)]
        public int HitPoints { get; set; }

        /// <summary>
        /// A new, undamaged item of average quality with its template's flags.
        /// </summary>
        public static ItemState MakeItem(ThingId item, ThingId material) => MakeItem(item, material, Location.Zero);

        public static ItemState MakeItem(ThingId item, ThingId material, Location location)
        {
            return new ItemState
            {
                EntityState = new EntityState
                {
                    Id = item,
                    Name = item.NameOf(),
                    Location = new ProtoLocation(location),
                    Tile = ThingIdentities.TileFor(item)
                },
                Material = material,
                Flags = (ulong)ItemTemplate.Templates[item].Flags,
                Quality = ItemQuality.Average,
                HitPoints = MaxHitPoints.RawValue
            };
        }

        /// <summary>
        /// What digging out a cell of land leaves behind: ore from ore, rubble from stone, a pile
        /// from anything else solid, and nothing from air, fluids or gases.
        /// </summary>
        public static List<ItemState> HarvestedFrom(byte land, Location location)
        {
            var items = new List<ItemState>();
            var material = Models.Material.IdFromLand(land);
            if (material == ThingId.Nothing)
            {
                return items;
            }
            var flags = Models.Material.Materials[(int)material].Flags;
            if ((flags & (MaterialFlags.Liquid | MaterialFlags.Gas)) != MaterialFlags.None)
            {
                return items;
            }
            var item = (flags & MaterialFlags.Ore) != MaterialFlags.None ? ThingId.Ore
                : (flags & (MaterialFlags.Stone | MaterialFlags.ToolStone)) != MaterialFlags.None ? ThingId.Rubble
                : ThingId.Pile;
            items.Add(MakeItem(item, material, location));
            return items;
        }
    }
}
