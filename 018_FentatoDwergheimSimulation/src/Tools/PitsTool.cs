/*
 * Defines the Pits tool, which digs into solid earth or into flat open ground above the lowest
 * level, and has no job factory of its own. Drags take one of two shapes. A trench volume, judged
 * by IsTrenchVolume from the drag's extent and end tiles, accepts flat ground and earth lying
 * under open ground. Any other earth is limited to MinePitsVolume's pyramid, and ground outside it
 * must be flat and open.
 */
using System;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Jobs.Volumes;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class PitsTool : Tool
    {
        /// <summary>
        /// Only the id and tile are given, with no job factory.
        /// </summary>
        internal PitsTool() : base(UserToolId.Pits, Tile.Pits) { }

        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world)
        {
            TerrainFlags flags = world.TerrainFlagsAt(at);

            // The mask drops Ramp, Stairs, Farmed and Explored, so the remaining bits must be
            // exactly Viable and Open. Viable, Open and Explored passes; adding any other flag
            // fails. Level 0 is excluded for flat ground; earth passes at any level. Submerged
            // rejects both cases.
            return ((flags & (TerrainFlags.UnminedEarth | TerrainFlags.SoftEarth)) != TerrainFlags.None || ((flags & ~(TerrainFlags.Ramp | TerrainFlags.Stairs | TerrainFlags.Farmed | TerrainFlags.Explored)) == (TerrainFlags.Viable | TerrainFlags.Open) && at.Z > 0))
                && (flags & TerrainFlags.Submerged) == TerrainFlags.None;
        }

        internal override bool CanBeUsedWithin(Location at, ThingId building, ToolInteractable world, Location volumeStart, Location volumeEnd)
        {
            TerrainFlags flags = world.TerrainFlagsAt(at);

            // In a trench, flat ground is dug directly, and earth only where the tile above it is
            // open.
            if (IsTrenchVolume(volumeStart, volumeEnd, world))
            {
                if (((flags & ~(TerrainFlags.Ramp | TerrainFlags.Stairs | TerrainFlags.Farmed | TerrainFlags.Explored)) == (TerrainFlags.Viable | TerrainFlags.Open)) && at.Z > 0)
                {
                    return true;
                }
                else if ((flags & (TerrainFlags.UnminedEarth | TerrainFlags.SoftEarth)) != TerrainFlags.None
                    && at.Z < world.Size.Depth - 1
                    && ((world.TerrainFlagsAt(at.Above()) & (TerrainFlags.Viable | TerrainFlags.Open)) == (TerrainFlags.Viable | TerrainFlags.Open)))
                {
                    return true;
                }

                return false;
            }

            // Outside trench mode, earth counts only inside the pyramid spanned by the normalised
            // corners.
            if ((flags & (TerrainFlags.UnminedEarth | TerrainFlags.SoftEarth)) != TerrainFlags.None)
            {
                Location min = Location.Min(volumeStart, volumeEnd);
                Location max = Location.Max(volumeStart, volumeEnd);

                return MinePitsVolume.IsWithinPyramid(at, min, max);
            }

            // Any other tile falls back to the flat, open ground rule used in CanBeUsed.
            return (flags & ~(TerrainFlags.Ramp | TerrainFlags.Stairs | TerrainFlags.Farmed | TerrainFlags.Explored)) == (TerrainFlags.Viable | TerrainFlags.Open) && at.Z > 0;
        }

        /// <summary>
        /// Plants come first, harvest before chop. Earth is chained to mining only for groups whose
        /// tool id is Trench; every other group gets a plain proxy.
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

            if (jobGroup.ToolId == UserToolId.Trench && ((world.TerrainFlagsAt(at) & (TerrainFlags.UnminedEarth | TerrainFlags.SoftEarth)) != TerrainFlags.None))
            {
                return ChainMineEarth(jobGroup, at, priority, world);
            }

            return new JobProxy(jobGroup, priority);
        }

        internal override string Instructions(ThingId building) => "Select solid or flat terrain to mine into";

        /// <summary>
        /// A drag counts as a trench only if it is not wide in both directions on one level, and
        /// both end tiles are viable, open and not unmined.
        /// </summary>
        internal static bool IsTrenchVolume(Location from, Location to, ToolInteractable world)
        {
            Location min = Location.Min(from, to);
            Location max = Location.Max(from, to);
            Size size = new Size(max - min);

            // With a difference of 3 by 4 on one level, the smaller side is 3, so this is no
            // trench. A difference of 1 by 6 passes on to the end-tile test. Drags spanning levels
            // always pass on.
            if (Math.Min(size.Width, size.Height) >= 2 && min.Z == max.Z)
            {
                return false;
            }

            TerrainFlags fromFlags = world.TerrainFlagsAt(from);
            TerrainFlags toFlags = world.TerrainFlagsAt(to);

            // Viable and Open must be set in both end tiles, and UnminedEarth must be set in
            // neither.
            return ((fromFlags & toFlags) & (TerrainFlags.Viable | TerrainFlags.Open)) == (TerrainFlags.Viable | TerrainFlags.Open) && ((fromFlags | toFlags) & TerrainFlags.UnminedEarth) == TerrainFlags.None;
        }
    }
}
