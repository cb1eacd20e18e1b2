/*
 * Defines a tool that removes ramps and stairs by reusing MineTool's mine-earth job factory.
 * Plants on the tile are chained to harvest or chop first.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class RemoveRampsAndStairsTool : Tool
    {
        /// <summary>
        /// The job factory is MineTool's static mineEarthJobFactory, shared with that tool rather
        /// than created here.
        /// </summary>
        internal RemoveRampsAndStairsTool() : base(UserToolId.RemoveRampAndStairs, Tile.FuelWood, MineTool.mineEarthJobFactory)
        {
        }

        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world)
        {
            TerrainFlags flags = world.TerrainFlagsAt(at);

            // A ramp or stairs bit must be set, and the tile must be neither submerged nor
            // unmined.
            return (flags & (TerrainFlags.Ramp | TerrainFlags.Stairs)) != TerrainFlags.None && (flags & (TerrainFlags.Submerged | TerrainFlags.UnminedEarth)) == TerrainFlags.None;
        }

        /// <summary>
        /// Harvest is tried before chop, and anything else gets a plain proxy.
        /// </summary>
        internal override JobProxy CreateJobProxy(JobGroup jobGroup, Location at, int priority, ToolInteractable world)
        {
            if (world.PlantAt(at)?.CanBeHarvested() ?? false)
            {
                return ChainHarvest(jobGroup, at, priority, world);
            }

            if (world.PlantAt(at)?.CanBeChopped() ?? false)
            {
                return ChainChopTrees(jobGroup, at, priority, world);
            }

            return new JobProxy(jobGroup, priority);
        }

        internal override string Instructions(ThingId building) => "Select ramps or stairs to remove";
    }
}
