namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class AnimalState
    {
        [ProtoMember(1)]
        public EntityState EntityState { get; set; }
        [ProtoMember(2)]
        public string UniqueId { get; set; }
        /// <summary>
        /// The tribe of a pet; empty for a wild animal.
        /// </summary>
        [ProtoMember(3)]
        public string TribeId { get; set; }
        [ProtoMember(4)]
        public string HerdId { get; set; }
        /// <summary>
        /// The raw value of a FixedPoint; zero is read as full health.
        /// </summary>
        [ProtoMember(5)]
        public int Health { get; set; }
        [ProtoMember(6)]
        public SkeletonState Skeleton { get; set; }
        [ProtoMember(7)]
        public List<BondState> BonderBonds { get; } = new List<BondState>();
        [ProtoMember(8)]
        public int Version { get; set; }

        /// <summary>
        /// A name such as "deer 3" for the number-th animal of a kind.
        /// </summary>
        public static string DescriptiveAnimalName(ThingId animal, int number) => $"{animal.NameOf()} {number}";

        /// <summary>
        /// A new wild animal with an id made from its kind, number and location.
        /// </summary>
        public static AnimalState CreateAnimal(ThingId animal, int number, Location location) =>
            CreateAnimal(ThingIdentities.UniqueIdFor(animal, number, location), animal, number, location);

        public static AnimalState CreateAnimal(string uniqueId, ThingId animal, int number, Location location) =>
            CreateAnimal(uniqueId, animal, DescriptiveAnimalName(animal, number), location);

        public static AnimalState CreateAnimal(string uniqueId, ThingId animal, string name, Location location)
        {
            return new AnimalState
            {
                EntityState = new EntityState
                {
                    Id = animal,
                    Name = name,
                    Location = new ProtoLocation(location),
                    Tile = ThingIdentities.TileFor(animal)
                },
                UniqueId = uniqueId
            };
        }
    }
}
