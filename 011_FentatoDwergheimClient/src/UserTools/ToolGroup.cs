/*
 * Static tables that drive tool selection: an ordered list of tool ids, and for some tools a set
 * of building kinds paired with material choices. Several tools share the same material list
 * instances, and the public fields are neither readonly nor copied, so changing a list changes the
 * choices of every tool that uses it.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Client.UserTools
{
    /// <summary>
    /// Pairs a material with its display label; the one-argument constructor takes the label from
    /// Words.NameOf.
    /// </summary>
    public class ToolMaterialOptions
    {
        public readonly ThingId Material;
        public readonly string Description;
        
        public ToolMaterialOptions(ThingId material) : this(material, Words.NameOf(material)) {}
        
        public ToolMaterialOptions(ThingId material, string description)
        {
            Material = material;
            Description = description;
        }
    }
    
    /// <summary>
    /// Keeps references to the lists it is given, so the shared static lists below stay shared
    /// through it.
    /// </summary>
    public class BuildingOptions
    {
        public readonly List<ThingId> Buildings;
        public readonly List<ToolMaterialOptions> MaterialOptions;

        public BuildingOptions(List<ThingId> buildings, List<ToolMaterialOptions> materialOptions)
        {
            Buildings = buildings;
            MaterialOptions = materialOptions;
        }
    }
    
    public static class ToolGroup
    {
        /// <summary>
        /// Public and not readonly, so the list can be replaced or edited at runtime. VIEW, MINE,
        /// HARVEST_ANYTHING and DELETE_JOBS have no ToolOptions entry, so looking them up with the
        /// indexer would throw KeyNotFoundException.
        /// </summary>
        public static List<UserToolId> Tools = new List<UserToolId>()
        {
            UserToolId.VIEW,
            UserToolId.MINE,
            
            UserToolId.BUILD,
            UserToolId.STAIRS,
            UserToolId.HARVEST_ANYTHING,
            
            UserToolId.FARM,
            
            UserToolId.STOCKPILE_BUILDING,
            
            UserToolId.WORKSHOP,

            UserToolId.DELETE_JOBS
        };

        /// <summary>
        /// Same as AllRaw except that MATERIAL_SOIL is left out; it is used for the workshop tool.
        /// </summary>
        private static readonly List<ToolMaterialOptions> NonSoilRaw = new List<ToolMaterialOptions>()
        {
            new ToolMaterialOptions(ThingId.MATERIAL_SOIL_2), 
            new ToolMaterialOptions(ThingId.MATERIAL_STONE), 
            new ToolMaterialOptions(ThingId.MATERIAL_STONE_BRICK), 
            new ToolMaterialOptions(ThingId.MATERIAL_PINE), 
            new ToolMaterialOptions(ThingId.MATERIAL_OAK),
        };
        
        private static readonly List<ToolMaterialOptions> AllRaw = new List<ToolMaterialOptions>()
        {
            new ToolMaterialOptions(ThingId.MATERIAL_SOIL_2), 
            new ToolMaterialOptions(ThingId.MATERIAL_SOIL), 
            new ToolMaterialOptions(ThingId.MATERIAL_STONE), 
            new ToolMaterialOptions(ThingId.MATERIAL_STONE_BRICK), 
            new ToolMaterialOptions(ThingId.MATERIAL_PINE), 
            new ToolMaterialOptions(ThingId.MATERIAL_OAK),
        };
        
        /// <summary>
        /// Reuses the PINE and OAK ids from the raw lists but gives them tree labels, so the same
        /// ThingId has a different caption here.
        /// </summary>
        private static readonly List<ToolMaterialOptions> Seeds = new List<ToolMaterialOptions>()
        {
            new ToolMaterialOptions(ThingId.MATERIAL_BLUEBERRY_SEEDS, "Blueberries"), 
            new ToolMaterialOptions(ThingId.MATERIAL_OAT_SEEDS, "Oats"), 
            new ToolMaterialOptions(ThingId.MATERIAL_POTATO_SEEDS, "Potatoes"), 
            new ToolMaterialOptions(ThingId.MATERIAL_PINE, "Pine Tree"), 
            new ToolMaterialOptions(ThingId.MATERIAL_OAK, "Oak Tree"),
            new ToolMaterialOptions(ThingId.MATERIAL_GRASS_SEEDS, "Grass"),
        };
        
        /// <summary>
        /// Entry order matters to StockpileTool, whose default Material is the first item here.
        /// </summary>
        private static readonly List<ToolMaterialOptions> Stockpiles = new List<ToolMaterialOptions>()
        {
            new ToolMaterialOptions(ThingId.MATERIAL_COOL_GRASS),
            new ToolMaterialOptions(ThingId.MATERIAL_GRASS),
            new ToolMaterialOptions(ThingId.MATERIAL_DULL_GREEN),
            new ToolMaterialOptions(ThingId.MATERIAL_CYAN),
            new ToolMaterialOptions(ThingId.MATERIAL_OCHRE),
            new ToolMaterialOptions(ThingId.MATERIAL_DARK_ORCHID),
            new ToolMaterialOptions(ThingId.MATERIAL_ORANGE),
            new ToolMaterialOptions(ThingId.MATERIAL_FADING_BLUE),
            new ToolMaterialOptions(ThingId.MATERIAL_AQUAMARINE),
        };
        
        /// <summary>
        /// BUILD and STAIRS share the same AllRaw instance. BUILD's wall and door entries are also
        /// the buildings that VolumeTool restricts to straight lines.
        /// </summary>
        public static Dictionary<UserToolId, BuildingOptions> ToolOptions = new Dictionary<UserToolId, BuildingOptions>
        {
            {UserToolId.BUILD, new BuildingOptions(new List<ThingId> {ThingId.BUILDING_WALL_ID, ThingId.BUILDING_FLOOR_ID, ThingId.BUILDING_FURNITURE_DOOR_ID}, AllRaw)},
            {UserToolId.STAIRS, new BuildingOptions(new List<ThingId> {ThingId.BUILDING_STAIRS_ID}, AllRaw)},
            {UserToolId.FARM, new BuildingOptions(new List<ThingId> {ThingId.PLANT_GENERIC_ID}, Seeds)},
            {UserToolId.WORKSHOP, new BuildingOptions(new List<ThingId> { 
                ThingId.WORKSHOP_BASICCONSTRUCTION, ThingId.WORKSHOP_KILN, ThingId.WORKSHOP_GRISTMILL, 
                ThingId.WORKSHOP_CHOPPINGBLOCK, ThingId.WORKSHOP_CARPENTRY, ThingId.WORKSHOP_TANNING, 
                ThingId.WORKSHOP_MASONRY, ThingId.WORKSHOP_COOKING, ThingId.WORKSHOP_FORGE}, NonSoilRaw)},
            {UserToolId.STOCKPILE_BUILDING, new BuildingOptions(new List<ThingId> { ThingId.STOCKPILE_GENERIC}, Stockpiles)}
        };
    }
}
