namespace Fentato.Dwergheim.Models
{
    using Fentato.MathExtensions;

    using ProtoBuf;

    /// <summary>
    /// A plant: its entity id is the kind of plant (tree, grass, …) and Material the species.
    /// </summary>
    [ProtoContract]
    public class PlantState
    {
        /// <summary>
        /// From version 1 ages are in days, from 2 the variant is kept, from 3 the terrain flags.
        /// </summary>
        public const int CurrentVersion = 3;

        [ProtoMember(1)]
        public EntityState EntityState { get; set; }
        [ProtoMember(2)]
        public ThingId Material { get; set; }
        /// <summary>
        /// The raw value of a FixedPoint number of days.
        /// </summary>
        [ProtoMember(3)]
        public int AgeInDays { get; set; }
        [ProtoMember(4)]
        public int FruitAgeInDays { get; set; }
        [ProtoMember(5)]
        public ulong TerrainFlags { get; set; }
        [ProtoMember(6)]
        public int Variant { get; set; }
        [ProtoMember(7)]
        public int Version { get; set; }

        /// <summary>
        /// A plant of the species, ageInDays old, with its template's flags and a variant fixed by
        /// its location.
        /// </summary>
        public static PlantState MakePlant(Location location, ThingId species, byte ageInDays)
        {
            var template = PlantTemplate.Templates[species];
            return new PlantState
            {
                EntityState = new EntityState
                {
                    Id = template.Plant,
                    Name = species.NameOf(),
                    Location = new ProtoLocation(location)
                },
                Material = species,
                AgeInDays = FixedPoint.FromInt(ageInDays).RawValue,
                TerrainFlags = (ulong)template.TerrainFlags,
                Variant = template.Tiles.Length == 0 ? 0 : location.FourBitPseudoRandom(0) % template.Tiles.Length,
                Version = CurrentVersion
            };
        }

        public static PlantState MakeSeedling(Location location, ThingId species) => MakePlant(location, species, 0);
    }
}
