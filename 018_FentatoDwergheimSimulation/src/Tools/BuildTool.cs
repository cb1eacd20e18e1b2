/*
 * Defines building tools whose placement checks go to BuildVolume. When a job is created, a tile
 * holding a harvestable or choppable plant, or unmined or soft earth, is first routed through the
 * base class chaining helpers; otherwise it gets a plain job proxy. All instances share one
 * BuildJobFactory.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;
using Fentato.Dwergheim.Simulation.Jobs.Volumes;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class BuildTool : Tool
    {
        private static readonly BuildJobFactory buildJobFactory = new BuildJobFactory();

        public BuildTool(UserToolId toolId, Tile tile) : base(toolId, tile, buildJobFactory)
        {
        }

        /// <summary>
        /// During a drag, terrain flags are read at the volume's start tile, not at `at`. The
        /// fourth argument is true only when `at` lies on the start's level.
        /// </summary>
        internal override bool CanBeUsedWithin(Location at, ThingId building, ToolInteractable world, Location volumeStart, Location volumeEnd)
            => BuildVolume.CanBeUsed(world.TerrainFlagsAt(volumeStart), at, building, volumeStart.Z == at.Z, world);

        /// <summary>
        /// A single click passes true, since the tile is its own start.
        /// </summary>
        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world)
            => BuildVolume.CanBeUsed(world.TerrainFlagsAt(at), at, building, true, world);

        internal override JobProxy CreateJobProxy(JobGroup jobGroup, Location at, int priority, ToolInteractable world)
        {
            TerrainFlags flags = world.TerrainFlagsAt(at);

            // The checks run in a fixed order: harvestable plant, then choppable plant, then
            // earth. A plant on soft earth therefore goes to a plant helper and never to
            // ChainMineEarth.
            if (world.PlantAt(at)?.CanBeHarvested() ?? false)
            {
                return ChainHarvest(jobGroup, at, priority, world);
            }

            if (world.PlantAt(at)?.CanBeChopped() ?? false)
            {
                return ChainChopTrees(jobGroup, at, priority, world);
            }

            if ((flags & (TerrainFlags.UnminedEarth | TerrainFlags.SoftEarth)) != TerrainFlags.None)
            {
                return ChainMineEarth(jobGroup, at, priority, world);
            }

            // A clear tile gets a proxy for the unchanged group at the given priority.
            return new JobProxy(jobGroup, priority);
        }

        internal override string Instructions(ThingId building)
        {
            // Only farms get their own prompt; every other building id falls through to the
            // generic text.
            if (building == BuildingId.Farm)
            {
                return "Select flat loam to plough";
            }

            return "Select clear terrain to build on";
        }
    }
}
