namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;
    using System.Linq;

    using ProtoBuf;

    /// <summary>
    /// What a job needs, or why it failed. Each part that is set must be met: the item, the
    /// material and the subtype by equality, the item and material flags by sharing any bit. A
    /// part left at Nothing (or Anything) matches whatever it is given, so a provision with no
    /// part set is met by anything.
    /// </summary>
    [ProtoContract]
    public class Provision
    {
        [ProtoMember(1)]
        public ThingId Item { get; set; }
        [ProtoMember(2)]
        public ThingId Material { get; set; }
        [ProtoMember(3)]
        public ThingId SubType { get; set; }
        [ProtoMember(4)]
        public ItemFlags ItemFlags { get; set; }
        [ProtoMember(5)]
        public MaterialFlags MaterialFlags { get; set; }

        /// <summary>
        /// No need, or no reason for a failure.
        /// </summary>
        public static Provision Nothing => new Provision();

        /// <summary>
        /// Any item at all.
        /// </summary>
        public static Provision Anything => new Provision(ThingId.Anything);

        /// <summary>
        /// The reason of a job that could not be reached.
        /// </summary>
        public static Provision NoRoute => new Provision(ThingId.NoRoute);

        /// <summary>
        /// The reason of a job that found none of the material it needed.
        /// </summary>
        public static Provision NoMaterial => new Provision(ThingId.NoMaterial);

        /// <summary>
        /// Any other reason of a failure; like Nothing it names no item, so it is not recorded
        /// against a place.
        /// </summary>
        public static Provision Other => new Provision { SubType = ThingId.Anything };

        public Provision() { }

        public Provision(ThingId item) : this(item, ThingId.Nothing) { }

        public Provision(ThingId item, ThingId material)
        {
            Item = item;
            Material = material;
        }

        public Provision(ItemFlags itemFlags) : this(itemFlags, ThingId.Nothing) { }

        /// <summary>
        /// Any item with one of these flags, of the material unless it is Nothing.
        /// </summary>
        public Provision(ItemFlags itemFlags, ThingId material)
        {
            ItemFlags = itemFlags;
            Material = material;
        }

        public Provision(MaterialFlags materialFlags)
        {
            MaterialFlags = materialFlags;
        }

        public static Provision ForItem(ThingId item) => new Provision(item);

        public static Provision ForMaterial(ThingId material) => new Provision(ThingId.Nothing, material);

        public static Provision ForTool(ItemFlags toolFlags) => new Provision(toolFlags);

        public static Provision ForFind(ThingId item, ThingId material, ThingId subType) => new Provision(item, material) { SubType = subType };

        /// <summary>
        /// The failure of a job stopped by a hazard; the subtype names the hazard.
        /// </summary>
        public static Provision Hazard(ThingId hazard) => new Provision(ThingId.Hazard) { SubType = hazard };

        /// <summary>
        /// Copies of what the building's template is built from.
        /// </summary>
        public static List<Provision> ForBuilding(ThingId building) =>
            BuildingTemplate.Templates[building].BuiltFrom.Select(provision => provision.Clone()).ToList();

        public Provision Clone() => (Provision)MemberwiseClone();

        public bool IsMetBy(ThingId item, ThingId material, ItemFlags itemFlags, MaterialFlags materialFlags, ThingId subType)
        {
            return Matches(Item, item)
                && Matches(Material, material)
                && Matches(SubType, subType)
                && (ItemFlags == ItemFlags.None || (ItemFlags & itemFlags) != ItemFlags.None)
                && (MaterialFlags == MaterialFlags.None || (MaterialFlags & materialFlags) != MaterialFlags.None);
        }

        private static bool Matches(ThingId wanted, ThingId given) => wanted == ThingId.Nothing || wanted == ThingId.Anything || wanted == given;

        /// <summary>
        /// Names what is needed, in the given material when the provision names none or any, for
        /// example "oak timber".
        /// </summary>
        public string ToStringWith(ThingId material)
        {
            var parts = new List<string>();
            var madeOf = Material == ThingId.Nothing || Material == ThingId.Anything ? material : Material;
            if (madeOf != ThingId.Nothing && madeOf != ThingId.Anything)
            {
                parts.Add(madeOf.NameOf());
            }
            if (Item != ThingId.Nothing && Item != ThingId.Anything)
            {
                parts.Add(Item.NameOf());
            }
            else if (ItemFlags != ItemFlags.None)
            {
                parts.Add(ItemFlags.ToString().ToLowerInvariant());
            }
            return string.Join(" ", parts);
        }

        public override bool Equals(object obj)
        {
            return obj is Provision other && Item == other.Item && Material == other.Material && SubType == other.SubType
                && ItemFlags == other.ItemFlags && MaterialFlags == other.MaterialFlags;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = (int)Item;
                hash = (hash * 397) ^ (int)Material;
                hash = (hash * 397) ^ (int)SubType;
                hash = (hash * 397) ^ ItemFlags.GetHashCode();
                return (hash * 397) ^ (int)MaterialFlags;
            }
        }

        public static bool operator ==(Provision a, Provision b) => ReferenceEquals(a, b) || (a is not null && a.Equals(b));

        public static bool operator !=(Provision a, Provision b) => !(a == b);

        public override string ToString() => ToStringWith(ThingId.Nothing);
    }
}
