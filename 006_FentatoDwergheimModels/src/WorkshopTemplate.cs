namespace Fentato.Dwergheim.Models
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A multi-tile workshop: its footprint, the building and tile standing on each cell, where
    /// the worker stands and the product appears, and what it crafts. Cells are laid out
    /// x + y * Width + z * Width * Height from the corner the player starts the footprint at
    /// (From); the far corner (To) may lie in any direction, and when the footprint is turned a
    /// quarter its width runs along y. The footprints and recipes are placeholders: two by two,
    /// on the first row the workshop's own piece (the building of its id, such as the anvil of
    /// the forge) and a crate, stool or bucket, and on the second floor, where the worker stands.
    /// </summary>
    public class WorkshopTemplate
    {
        public readonly ThingId Id;
        public readonly Size Size;
        /// <summary>
        /// The building on each cell; ThingId.Floor marks a cell with floor only.
        /// </summary>
        public readonly ThingId[] Buildings;
        public readonly Tile[] Tiles;
        public readonly Location WorkerLocation;
        public readonly Location WorkLocation;
        public readonly Location OutputLocation;
        /// <summary>
        /// The materials it burns, or Ignore for a workshop that needs no fuel.
        /// </summary>
        public readonly MaterialFlags Fuel;
        public readonly UserToolId Tool;
        public readonly ResponsibilityFlags Responsibility;
        public readonly ThingId[] CraftItems;
        public readonly ThingId[] CraftMaterials;
        public readonly ThingId[] CraftSubTypes;

        public string Name => Id.NameOf();

        public static readonly Dictionary<ThingId, WorkshopTemplate> Templates = CreateTemplates();

        private WorkshopTemplate(ThingId id, ThingId[] furniture, MaterialFlags fuel, UserToolId tool, ResponsibilityFlags responsibility,
            ThingId[] craftItems, ThingId[] craftMaterials, ThingId[] craftSubTypes)
        {
            Id = id;
            Size = new Size(2, 2, 1);
            Buildings = new[] { furniture[0], furniture[1], ThingId.Floor, ThingId.Floor };
            Tiles = Array.ConvertAll(Buildings, TileFor);
            WorkerLocation = new Location(0, 1, 0);
            WorkLocation = new Location(0, 1, 0);
            OutputLocation = new Location(1, 1, 0);
            Fuel = fuel;
            Tool = tool;
            Responsibility = responsibility;
            CraftItems = craftItems;
            CraftMaterials = craftMaterials;
            CraftSubTypes = craftSubTypes;
        }

        /// <summary>
        /// The cell's index in Buildings and Tiles. A volume larger than the footprint repeats it.
        /// </summary>
        public int IndexForLocationInVolume(Location from, Location to, Location location)
        {
            var local = ToLocalLocation(from, to, location);
            return Location.IndexIn(local.X, local.Y, local.Z, Size);
        }

        public Tile TileForLocationInVolume(Location from, Location to, Location location) =>
            Tiles[IndexForLocationInVolume(from, to, location)];

        public ThingId BuildingForLocationInVolume(Location from, Location to, Location location) =>
            Buildings[IndexForLocationInVolume(from, to, location)];

        /// <summary>
        /// Where a cell of the footprint (such as WorkerLocation) lies in the world.
        /// </summary>
        public Location ToWorldLocation(Location from, Location to, Location localLocation)
        {
            bool isTurned = IsTurned(from, to);
            int alongX = isTurned ? localLocation.Y : localLocation.X;
            int alongY = isTurned ? localLocation.X : localLocation.Y;
            return new Location(
                from.X + (alongX * Direction(from.X, to.X)),
                from.Y + (alongY * Direction(from.Y, to.Y)),
                from.Z + (localLocation.Z * Direction(from.Z, to.Z)));
        }

        private Location ToLocalLocation(Location from, Location to, Location location)
        {
            int alongX = (location.X - from.X) * Direction(from.X, to.X);
            int alongY = (location.Y - from.Y) * Direction(from.Y, to.Y);
            int alongZ = (location.Z - from.Z) * Direction(from.Z, to.Z);
            bool isTurned = IsTurned(from, to);
            return new Location(
                Wrap(isTurned ? alongY : alongX, Size.Width),
                Wrap(isTurned ? alongX : alongY, Size.Height),
                Wrap(alongZ, Size.Depth));
        }

        /// <summary>
        /// A footprint is turned when its span along x is the template's height and not its width.
        /// </summary>
        private bool IsTurned(Location from, Location to)
        {
            int spanX = Math.Abs(to.X - from.X) + 1;
            int spanY = Math.Abs(to.Y - from.Y) + 1;
            return Size.Width != Size.Height && spanX == Size.Height && spanY == Size.Width;
        }

        private static int Direction(int from, int to) => to < from ? -1 : 1;

        private static int Wrap(int value, int span) => ((value % span) + span) % span;

        private static Tile TileFor(ThingId building) =>
            BuildingTemplate.Templates.TryGetValue(building, out var template) ? template.Template.EntityState.Tile : Tile.Floor;

        private static Dictionary<ThingId, WorkshopTemplate> CreateTemplates()
        {
            var woods = new[] { ThingId.Oak, ThingId.Pine, ThingId.Tree };
            var stones = new[] { ThingId.Granite, ThingId.Sandstone, ThingId.Flint, ThingId.Salt };
            var soils = new[] { ThingId.Loam };
            var metals = new[] { ThingId.Copper, ThingId.Tin, ThingId.Bronze, ThingId.Iron };
            var grains = new[] { ThingId.Oat };
            var none = new ThingId[0];
            var crafter = ResponsibilityFlags.Crafter;
            var noFuel = MaterialFlags.Ignore;
            var fuel = MaterialFlags.Fuel;

            var templates = new Dictionary<ThingId, WorkshopTemplate>();
            void Add(ThingId id, ThingId second, MaterialFlags burns, UserToolId tool, ResponsibilityFlags responsibility,
                ThingId[] items, ThingId[] materials, ThingId[] subTypes) =>
                templates[id] = new WorkshopTemplate(id, new[] { id, second }, burns, tool, responsibility, items, materials, subTypes);

            Add(ThingId.WORKSHOP_BASICCONSTRUCTION, ThingId.Crate, noFuel, UserToolId.Craft, crafter,
                new[] { ThingId.Pick, ThingId.Axe, ThingId.Hammer }, Join(woods, stones), none);
            Add(ThingId.WORKSHOP_KILN, ThingId.Crate, fuel, UserToolId.Craft, crafter,
                new[] { ThingId.Slab }, soils, none);
            Add(ThingId.WORKSHOP_GRISTMILL, ThingId.Bucket, noFuel, UserToolId.Craft, crafter,
                new[] { ThingId.Bread }, grains, none);
            Add(ThingId.WORKSHOP_CHOPPINGBLOCK, ThingId.Crate, noFuel, UserToolId.Craft, crafter,
                new[] { ThingId.Slab }, woods, none);
            Add(ThingId.WORKSHOP_CARPENTRY, ThingId.Stool, noFuel, UserToolId.Craft, crafter,
                new[] { ThingId.Club, ThingId.Shield, ThingId.Spade }, woods, none);
            Add(ThingId.WORKSHOP_TANNING, ThingId.DryingRack, noFuel, UserToolId.Butchering, ResponsibilityFlags.Butcher,
                new[] { ThingId.CorpseAnimal, ThingId.Leather }, new[] { ThingId.Hide }, CraftItemTemplate.Creatures);
            Add(ThingId.WORKSHOP_MASONRY, ThingId.Crate, noFuel, UserToolId.Craft, crafter,
                new[] { ThingId.Slab }, stones, none);
            Add(ThingId.WORKSHOP_COOKING, ThingId.Bucket, fuel, UserToolId.Craft, crafter,
                new[] { ThingId.Beer }, grains, none);
            Add(ThingId.WORKSHOP_FORGE, ThingId.Bucket, fuel, UserToolId.Craft, crafter,
                new[] { ThingId.Bar }, metals, none);
            return templates;
        }

        private static ThingId[] Join(ThingId[] first, ThingId[] second)
        {
            var joined = new ThingId[first.Length + second.Length];
            first.CopyTo(joined, 0);
            second.CopyTo(joined, first.Length);
            return joined;
        }
    }
}
