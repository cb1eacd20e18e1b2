/*
 * Defines the Stairs tool, which is performed from an adjacent tile and has no job factory of its
 * own. It rejects submerged tiles, and farmed tiles unless they already have stairs, a ramp or
 * unmined earth. Plants are chained to harvest or chop before the plain job.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class StairsTool : Tool
    {
        /// <summary>
        /// Overriding this makes the worker act from a neighbouring tile rather than standing on
        /// the target.
        /// </summary>
        internal override bool IsPerformedFromAdjacent => true;

        internal StairsTool() : base(UserToolId.Stairs)
        {
        }

        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world)
        {
            TerrainFlags flags = world.TerrainFlagsAt(at);

            // Submerged is ruled out first. After that, a tile passes if it is not farmed, or if
            // Stairs, Ramp or UnminedEarth is set. Farmed, Viable and Open alone fails.
            return (flags & TerrainFlags.Submerged) == TerrainFlags.None
                && ((flags & (TerrainFlags.Farmed | TerrainFlags.Submerged)) == TerrainFlags.None
                || (flags & TerrainFlags.Stairs) == TerrainFlags.Stairs
                || (flags & TerrainFlags.Ramp) == TerrainFlags.Ramp
                || (flags & TerrainFlags.UnminedEarth) == TerrainFlags.UnminedEarth);
        }

        /// <summary>
        /// Harvest is tried before chop; otherwise the group's plain proxy is returned.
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

        internal override string Instructions(ThingId building) => "Select clear terrain to build stairs on";
    }
}
