namespace Fentato.Dwergheim.Models
{
    using System;
    using System.Collections.Generic;
    using Fentato.MathExtensions;

    /// <summary>
    /// What a building starts as (its tile and terrain flags, in Template), what it is built from
    /// and how long building it takes before the materials' own time is added. Every ThingId has
    /// an entry, so any id can be asked for; ids not listed get a plain block built from nothing
    /// (so any material may be chosen for it). The values are placeholders: walls, floors, doors,
    /// stairs, ramps and workshop pieces each take one item of stone, wood or soil, a field
    /// takes nothing, and the durations are work units on the scale of Material's.
    /// </summary>
    public class BuildingTemplate
    {
        public readonly BuildingState Template;
        public readonly Provision[] BuiltFrom;
        public readonly FixedPoint BaseBuildDuration;

        public static readonly Dictionary<ThingId, BuildingTemplate> Templates = CreateTemplates();

        private BuildingTemplate(ThingId id, Tile tile, TerrainFlags flags, int baseBuildDuration, Provision[] builtFrom)
        {
            Template = new BuildingState
            {
                EntityState = new EntityState { Id = id, Name = id.NameOf(), Tile = tile },
                TerrainFlags = (ulong)flags,
            };
            BuiltFrom = builtFrom;
            BaseBuildDuration = FixedPoint.FromInt(baseBuildDuration);
        }

        private static Dictionary<ThingId, BuildingTemplate> CreateTemplates()
        {
            var anyBuildingMaterial = new[] { new Provision(MaterialFlags.Stone | MaterialFlags.Wood | MaterialFlags.Soil) { Material = ThingId.Anything } };
            var nothing = new Provision[0];
            var templates = new Dictionary<ThingId, BuildingTemplate>();
            foreach (ThingId id in Enum.GetValues(typeof(ThingId)))
            {
                templates[id] = new BuildingTemplate(id, Tile.Block, TerrainFlags.Building, 360, nothing);
            }

            void Add(TerrainFlags flags, Tile tile, int baseBuildDuration, params ThingId[] ids)
            {
                foreach (var id in ids)
                {
                    templates[id] = new BuildingTemplate(id, tile, flags, baseBuildDuration, anyBuildingMaterial);
                }
            }

            var passable = TerrainFlags.Floor | TerrainFlags.Walkable | TerrainFlags.Building;
            // A built floor is a structure: the pieces of a workshop are built on it.
            Add(passable | TerrainFlags.Structure, Tile.Floor, 180, ThingId.Floor);
            Add(TerrainFlags.Wall | TerrainFlags.Solid | TerrainFlags.Blocking | TerrainFlags.Building, Tile.WallNSEW, 360, ThingId.Wall);
            Add(TerrainFlags.Door | passable, Tile.DoorNS, 360, ThingId.Door);
            Add(TerrainFlags.StairsUp | TerrainFlags.Floor | TerrainFlags.Walkable | TerrainFlags.Building, Tile.StairsUp, 540, ThingId.StairsUp);
            Add(TerrainFlags.StairsDown | TerrainFlags.Construction | passable, Tile.StairsDown, 540, ThingId.StairsDown);
            Add(TerrainFlags.StairsUp | TerrainFlags.StairsDown | TerrainFlags.Walkable | TerrainFlags.Building, Tile.StairsUpAndDown, 540, ThingId.StairsUpDown);
            Add(TerrainFlags.Ramp | TerrainFlags.Construction | TerrainFlags.TraversableUp | TerrainFlags.Walkable | TerrainFlags.Building, Tile.RampUp, 360, ThingId.RampUp);
            Add(TerrainFlags.Ramp | TerrainFlags.Construction | TerrainFlags.TraversableDown | TerrainFlags.Walkable | TerrainFlags.Building, Tile.RampDown, 360, ThingId.RampDown);
            Add(passable, Tile.Table, 360, ThingId.WorkBench, ThingId.CarpentryWorkshop, ThingId.Toolshop);
            Add(passable, Tile.WoodStove, 360, ThingId.WoodStove, ThingId.WoodSmelter);
            Add(passable, Tile.SoakingTub, 360, ThingId.Tub, ThingId.Tanners);
            Add(passable, Tile.Stool, 360, ThingId.Stool, ThingId.Butchers);
            Add(passable, Tile.Crate, 360, ThingId.Crate);
            Add(passable, Tile.Bucket, 360, ThingId.Bucket);
            Add(passable, Tile.DryingRack, 360, ThingId.DryingRack);
            Add(passable, Tile.Anvil, 360, ThingId.Anvil);
            Add(passable, Tile.MeatHooks, 360, ThingId.MeatHooks);
            Add(passable, Tile.WeaponRack, 360, ThingId.WeaponRack);
            Add(passable, Tile.ArmourStand, 360, ThingId.ArmourStand);
            Add(passable, Tile.Floor, 360, ThingId.Dock, ThingId.Platform, ThingId.Well, ThingId.Bridge, ThingId.WaterPump, ThingId.Fishtrap);
            templates[ThingId.Field] = new BuildingTemplate(ThingId.Field, Tile.FarmBackground, passable, 180, nothing);
            return templates;
        }
    }
}
