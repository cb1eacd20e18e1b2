/*
 * Decides where a mining tool may be applied and what job proxy it starts there. CanBeUsed checks
 * the terrain flags at a location in a fixed order, where the first check that matches decides.
 * CreateJobProxy turns a plant on the target tile into a chained harvest or chop job.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class MineTool : Tool
    {
        /// <summary>
        /// Shared default factory used by the two-argument constructor.
        /// </summary>
        internal static readonly MineEarthJobFactory mineEarthJobFactory = new MineEarthJobFactory();

        internal MineTool(UserToolId toolId, Tile tile) : this(toolId, tile, mineEarthJobFactory) { }
        internal MineTool(UserToolId toolId, Tile tile, JobCreating jobFactory) : base(toolId, tile, jobFactory) { }

        /// <summary>
        /// Maps a building id to terrain flags; a target qualifies for that building if it has any
        /// one of the listed bits.
        /// </summary>
        private static readonly Dictionary<ThingId, TerrainFlags> terrainFlagsForMining = new Dictionary<ThingId, TerrainFlags>
        {
            { (ThingId)NaturalObject.Ramp, TerrainFlags.Mountain },
            { (ThingId)NaturalObject.Stairs, TerrainFlags.Mountain | TerrainFlags.Solid | TerrainFlags.Wall },
            { (ThingId)NaturalObject.Ladder, TerrainFlags.Mountain | TerrainFlags.Natural },
            { (ThingId)NaturalObject.RampUp, TerrainFlags.Mountain | TerrainFlags.Natural },
            { (ThingId)NaturalObject.RampDown, TerrainFlags.Mountain | TerrainFlags.Natural },
            { (ThingId)NaturalObject.Hole, TerrainFlags.Mountain | TerrainFlags.Solid | TerrainFlags.Wall },
        };

        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world)
        {
            TerrainFlags terrainFlags = world.TerrainFlagsAt(at);

            // Earth is tested before Blocked, so a tile with all Earth bits is minable even when
            // blocked.
            if ((terrainFlags & TerrainFlags.Earth) == TerrainFlags.Earth)
                return true;
            if ((terrainFlags & TerrainFlags.Blocked) == TerrainFlags.Blocked)
                return false;
            if (ToolId == UserToolId.MineEarth)
                return (terrainFlags & (TerrainFlags.Natural | TerrainFlags.Wall)) == 0 && (terrainFlags & TerrainFlags.Elevatable) == TerrainFlags.Elevatable;

            if (terrainFlagsForMining.ContainsKey(building))
                return (terrainFlags & terrainFlagsForMining[building]) != 0;

            // Building id 0 picks a rule by tool id; any other id not in the table is refused.
            if ((int)building == 0)
            {
                if (ToolId == UserToolId.MineGround)
                    return terrainFlags != TerrainFlags.Flat;
                // Path and Elevatable bits are masked off, so Solid|Flat|Path at Z 3 passes if the
                // tile below has no Mountain bit; Z 0 always fails.
                if (ToolId == UserToolId.MineWall)
                    return (terrainFlags & ~(TerrainFlags.Path | TerrainFlags.Elevatable)) == (TerrainFlags.Solid | TerrainFlags.Flat) && at.Z > 0 && (world.TerrainFlagsAt(at.Below()) & TerrainFlags.Mountain) == 0;
                return (terrainFlags & TerrainFlags.Mountain) != 0;
            }
            return false;
        }

        internal override JobProxy CreateJobProxy(JobGroup jobGroup, Location at, int priority, ToolInteractable world)
        {
            // Harvesting is checked before chopping, so a plant allowing both gets a harvest
            // chain; otherwise a bare proxy with only group and priority is returned.
            if (world.PlantAt(at)?.CanBeHarvested() ?? false)
                return ChainHarvest(jobGroup, at, priority, world);
            if (world.PlantAt(at)?.CanBeChopped() ?? false)
                return ChainChopTrees(jobGroup, at, priority, world);
            return new JobProxy(jobGroup, priority);
        }

        internal override string Instructions(ThingId building) => "Select solid or flat terrain to mine into";
    }
}
