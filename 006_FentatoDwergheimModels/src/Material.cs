namespace Fentato.Dwergheim.Models
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fentato.MathExtensions;

    /// <summary>
    /// What a thing is made of: its look, its flags and how long work on it takes. Materials is
    /// indexed by the ThingId's value and holds an entry for every ThingId and every value a land
    /// byte can hold, so any id read as a material has one; ids not listed below get a plain
    /// grey, flagless entry. The values are placeholders of one plain scale: durations are work
    /// units, done at the worker's skill per second (a skill of 90 does 90 a second), density and
    /// strength run 0 to 180 like Values.
    /// </summary>
    public class Material
    {
        /// <summary>
        /// The material of a thing made of nothing in particular.
        /// </summary>
        public const ThingId None = ThingId.None;

        /// <summary>
        /// The low seven bits of a land byte hold its material; the top bit marks it solid.
        /// </summary>
        public const int LandMaterialMask = 0x7F;

        private static readonly FixedPoint ChopDuration = FixedPoint.FromInt(720);
        private static readonly FixedPoint DefaultBuildDuration = FixedPoint.FromInt(90);
        private static readonly FixedPoint DefaultCraftDuration = FixedPoint.FromInt(120);
        private static readonly FixedPoint TreeHarvestDuration = FixedPoint.FromInt(360);
        private static readonly FixedPoint PlantHarvestDuration = FixedPoint.FromInt(180);
        private const string HarvestingSound = "InGame/SFX/farming";
        private const string ChoppingSound = "InGame/SFX/chopTree";

        private static readonly Tile[][] SoilTextures = { new[] { Tile.Ground0, Tile.Ground1, Tile.Ground2, Tile.Ground3, Tile.Ground4 }, new[] { Tile.Loam0, Tile.Loam1, Tile.Loam2 } };
        private static readonly Tile[][] RockTextures = { new[] { Tile.GroundRocks0 }, new[] { Tile.Rock1, Tile.Rock2, Tile.Rock3, Tile.Rock4, Tile.Rock5 } };
        private static readonly Tile[][] SedimentaryTextures = { new[] { Tile.GroundRocks0 }, new[] { Tile.SedimentaryRock1, Tile.SedimentaryRock2, Tile.SedimentaryRock3, Tile.SedimentaryRock4, Tile.SedimentaryRock5 } };
        private static readonly Tile[][] OreTextures = { new[] { Tile.OreSurface }, new[] { Tile.Ore, Tile.OreNodule } };
        private static readonly Tile[][] FlintTextures = { new[] { Tile.FlintSurface }, new[] { Tile.Flint } };
        private static readonly Tile[][] FluidTextures = { new[] { Tile.Water }, new[] { Tile.Fill } };
        private static readonly Tile[][] WoodTextures = { new[] { Tile.WoodenFloor }, new[] { Tile.Block } };
        private static readonly Tile[][] PlainTextures = { new[] { Tile.Floor }, new[] { Tile.Block } };

        public readonly ThingId Id;
        public readonly ColorPalette Color;
        public readonly MaterialFlags Flags;
        public readonly FixedPoint Density;
        public readonly FixedPoint Strength;
        /// <summary>
        /// Two tile sets: [0] for the material as a surface, [1] for a solid block of it.
        /// </summary>
        public readonly Tile[][] Textures;
        private readonly FixedPoint mineDuration;
        private readonly string miningSound;

        public string Name => Id.NameOf();

        /// <summary>
        /// Keyed by (int)ThingId.
        /// </summary>
        public static readonly Dictionary<int, Material> Materials = CreateMaterials();

        /// <summary>
        /// For each metal a large bar can be made of, the ways to get it: each path lists the
        /// items that may stand for one part, the first naming the material the part is asked as.
        /// </summary>
        public static readonly Dictionary<ThingId, List<List<Provision>>> RefinedMaterials = new Dictionary<ThingId, List<List<Provision>>>
        {
            [ThingId.Copper] = new List<List<Provision>> { RefiningPath(ThingId.Copper, ThingId.CopperOre) },
            [ThingId.Tin] = new List<List<Provision>> { RefiningPath(ThingId.Tin, ThingId.TinOre) },
            [ThingId.Iron] = new List<List<Provision>> { RefiningPath(ThingId.Iron, ThingId.Iron) },
            [ThingId.Bronze] = new List<List<Provision>> { RefiningPath(ThingId.Copper, ThingId.CopperOre), RefiningPath(ThingId.Tin, ThingId.TinOre) },
        };

        private Material(ThingId id, ColorPalette color, MaterialFlags flags, int density, int strength, Tile[][] textures, int mineDuration, string miningSound)
        {
            Id = id;
            Color = color;
            Flags = flags;
            // The table lists densities in fortieths, so iron (160) weighs 4 and an iron pick 3.
            Density = FixedPoint.FromInt(density) / FixedPoint.FromInt(40);
            Strength = FixedPoint.FromInt(strength);
            Textures = textures;
            this.mineDuration = FixedPoint.FromInt(mineDuration);
            this.miningSound = miningSound;
        }

        public bool Is(MaterialFlags flags) => (Flags & flags) == flags;

        public bool IsAny(MaterialFlags flags) => (Flags & flags) != 0;

        /// <summary>
        /// Whether this material, on its own, meets the provision's material requirement.
        /// </summary>
        public bool MeetsProvision(Provision provision) =>
            provision.IsMetBy(ThingId.NO_ITEM, Id, ItemFlags.None, Flags, ThingId.NO_ITEM);

        public static ThingId IdFromLand(byte land) => (ThingId)(land & LandMaterialMask);

        public static FixedPoint MineDurationFor(ThingId material) => Materials[(int)material].mineDuration;

        public static string MiningSoundFor(ThingId material) => Materials[(int)material].miningSound;

        public static FixedPoint ChopDurationFor(ThingId treeMaterial) => ChopDuration;

        public static FixedPoint BuildDurationFor(ThingId material) =>
            Materials[(int)material].Is(MaterialFlags.Stone) ? DefaultBuildDuration * FixedPoint.Two : DefaultBuildDuration;

        public static FixedPoint CraftDurationFor(ThingId material) =>
            Materials[(int)material].IsAny(MaterialFlags.Stone | MaterialFlags.Metal) ? DefaultCraftDuration * FixedPoint.Two : DefaultCraftDuration;

        /// <summary>
        /// Keyed by the plant's kind (ThingId.Tree, Grass, FruitBush…): trees take longest.
        /// </summary>
        public static FixedPoint HarvestDurationFor(ThingId plant) => plant == ThingId.Tree ? TreeHarvestDuration : PlantHarvestDuration;

        public static string HarvestingSoundFor(ThingId plant) => plant == ThingId.Tree ? ChoppingSound : HarvestingSound;

        private static List<Provision> RefiningPath(ThingId metal, ThingId ore) =>
            new List<Provision> { new Provision(ThingId.Bar, metal), new Provision(ThingId.Ore, ore) };

        private static Dictionary<int, Material> CreateMaterials()
        {
            const string Digging = "InGame/SFX/digging";
            const string Mining = "InGame/SFX/mining";
            var soil = MaterialFlags.Soil;
            var stone = MaterialFlags.Stone;
            var fuel = MaterialFlags.Fuel;
            var wood = MaterialFlags.Wood | fuel;
            var metal = MaterialFlags.Metal | MaterialFlags.RefinedMaterial;
            var ore = MaterialFlags.Ore | stone;
            var food = MaterialFlags.Consumable;
            var crop = MaterialFlags.Plant | food;
            var leather = MaterialFlags.LEATHER;

            var materials = new Dictionary<int, Material>();
            var ids = Enum.GetValues(typeof(ThingId)).Cast<ThingId>().Concat(Enumerable.Range(0, LandMaterialMask + 1).Select(value => (ThingId)value));
            foreach (var id in ids)
            {
                materials[(int)id] = new Material(id, ColorPalette.GraniteGrey, MaterialFlags.None, 90, 90, PlainTextures, 360, Digging);
            }

            void Add(ThingId id, ColorPalette color, MaterialFlags flags, int density, int strength, Tile[][] textures, int mineDuration, string miningSound) =>
                materials[(int)id] = new Material(id, color, flags, density, strength, textures, mineDuration, miningSound);

            // The land: what the world is generated from and what mining and digging yield. Loam
            // burns, since world generation grows trees over burnable ground.
            Add(ThingId.Nothing, ColorPalette.OpenSpace, MaterialFlags.Gas, 0, 0, PlainTextures, 0, Digging);
            Add(ThingId.Loam, ColorPalette.Dirt, soil | MaterialFlags.Flammable, 60, 30, SoilTextures, 360, Digging);
            Add(ThingId.Granite, ColorPalette.GraniteGrey, stone, 130, 120, RockTextures, 1080, Mining);
            Add(ThingId.Sandstone, ColorPalette.SandstoneRed, stone, 110, 90, SedimentaryTextures, 900, Mining);
            Add(ThingId.Flint, ColorPalette.GraniteGrey, stone | MaterialFlags.ToolStone, 130, 130, FlintTextures, 1080, Mining);
            Add(ThingId.Salt, ColorPalette.WhiteSalt, stone | MaterialFlags.Consumable, 100, 60, RockTextures, 720, Mining);
            Add(ThingId.CopperOre, ColorPalette.CopperRed, ore, 140, 100, OreTextures, 1080, Mining);
            Add(ThingId.TinOre, ColorPalette.SilverWhite, ore, 140, 100, OreTextures, 1080, Mining);
            Add(ThingId.Coal, ColorPalette.Black, fuel | stone, 80, 40, RockTextures, 720, Mining);
            Add(ThingId.LavaMaterial, ColorPalette.Lava, MaterialFlags.Liquid, 130, 0, FluidTextures, 1080, Mining);
            Add(ThingId.WaterMaterial, ColorPalette.WaterBlue, MaterialFlags.Liquid, 50, 0, FluidTextures, 0, Digging);

            // Metals.
            Add(ThingId.Copper, ColorPalette.CopperRed, metal, 150, 100, OreTextures, 1080, Mining);
            Add(ThingId.Tin, ColorPalette.SilverWhite, metal, 130, 70, OreTextures, 1080, Mining);
            Add(ThingId.Bronze, ColorPalette.Bronze, metal, 150, 130, OreTextures, 1080, Mining);
            Add(ThingId.Iron, ColorPalette.Metal, metal, 160, 150, OreTextures, 1260, Mining);

            // Plants and wood; Tree and Grass stand for the wild ones world generation places.
            Add(ThingId.Oak, ColorPalette.OakBrown, wood, 70, 80, WoodTextures, 720, Mining);
            Add(ThingId.Pine, ColorPalette.PineBlonde, wood, 50, 60, WoodTextures, 720, Mining);
            Add(ThingId.Tree, ColorPalette.ConiferGreen, wood, 60, 70, WoodTextures, 720, Mining);
            Add(ThingId.Leaves, ColorPalette.ConiferGreen, MaterialFlags.Plant | MaterialFlags.Flammable, 10, 10, PlainTextures, 180, Digging);
            Add(ThingId.GrassMaterial, ColorPalette.GrassGreen, MaterialFlags.Plant, 10, 10, PlainTextures, 180, Digging);
            Add(ThingId.Grass, ColorPalette.GrassGreen, MaterialFlags.Plant, 10, 10, PlainTextures, 180, Digging);
            Add(ThingId.Blueberry, ColorPalette.BlueberryBlue, crop, 20, 10, PlainTextures, 180, Digging);
            Add(ThingId.Oat, ColorPalette.OatWhite, crop, 20, 10, PlainTextures, 180, Digging);
            Add(ThingId.Potato, ColorPalette.Tan, crop, 30, 10, PlainTextures, 180, Digging);

            // What creatures are made of.
            Add(ThingId.Flesh, ColorPalette.GibletRed, food, 40, 20, PlainTextures, 180, Digging);
            Add(ThingId.Leather, ColorPalette.BrownLeather, leather, 40, 60, PlainTextures, 180, Digging);
            Add(ThingId.Hide, ColorPalette.BrownHide, leather, 40, 50, PlainTextures, 180, Digging);
            Add(ThingId.Bone, ColorPalette.WhiteBone, MaterialFlags.None, 70, 80, PlainTextures, 360, Digging);
            Add(ThingId.Chitin, ColorPalette.BrownChitin, MaterialFlags.None, 60, 90, PlainTextures, 360, Digging);

            // The colours a stockpile can be marked in, offered as its materials.
            Add(ThingId.MATERIAL_COOL_GRASS, ColorPalette.Stockpiles0, MaterialFlags.None, 90, 90, PlainTextures, 360, Digging);
            Add(ThingId.MATERIAL_GRASS, ColorPalette.Stockpiles1, MaterialFlags.None, 90, 90, PlainTextures, 360, Digging);
            Add(ThingId.MATERIAL_DULL_GREEN, ColorPalette.Stockpiles2, MaterialFlags.None, 90, 90, PlainTextures, 360, Digging);
            Add(ThingId.MATERIAL_CYAN, ColorPalette.Stockpiles3, MaterialFlags.None, 90, 90, PlainTextures, 360, Digging);
            Add(ThingId.MATERIAL_OCHRE, ColorPalette.Stockpiles4, MaterialFlags.None, 90, 90, PlainTextures, 360, Digging);
            Add(ThingId.MATERIAL_DARK_ORCHID, ColorPalette.Stockpiles5, MaterialFlags.None, 90, 90, PlainTextures, 360, Digging);
            Add(ThingId.MATERIAL_ORANGE, ColorPalette.Stockpiles6, MaterialFlags.None, 90, 90, PlainTextures, 360, Digging);
            Add(ThingId.MATERIAL_FADING_BLUE, ColorPalette.Stockpiles7, MaterialFlags.None, 90, 90, PlainTextures, 360, Digging);
            Add(ThingId.MATERIAL_AQUAMARINE, ColorPalette.Stockpiles8, MaterialFlags.None, 90, 90, PlainTextures, 360, Digging);
            return materials;
        }
    }
}
