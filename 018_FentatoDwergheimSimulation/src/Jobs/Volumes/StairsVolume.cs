/*
 * Plans a volume of stairs by walking every cell of the marked box and giving each one a mining or
 * a construction job, for a down, up or up-down staircase. JobGroupAt picks mining or construction
 * from the terrain flags. CreateProxyWith picks the stair variant. It links a cell to the one
 * above and below when that neighbour lies inside the box, holds stairs, or already has a pending
 * stair job. CreateProxy then asks the tool whether the job is allowed, and only the cells that
 * get a proxy are returned.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Tools;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Jobs.Volumes
{
    class StairsVolume : JobVolume
    {
        /// <summary>
        /// Indices into mineGroups and buildGroups that select the stair variant; both arrays use
        /// the same three slots.
        /// </summary>
        private const int Down = 0;
        private const int Up = 1;
        private const int UpDown = 2;
        private const int JobPriority = 50;

        /// <summary>
        /// Filled once in the constructor: mining jobs carve stairs out of rock, building jobs
        /// construct them, one group per stair variant.
        /// </summary>
        private readonly JobGroup[] mineGroups = new JobGroup[3];
        private readonly JobGroup[] buildGroups = new JobGroup[3];

        internal StairsVolume(JobGroup jobGroup, Location from)
            : base(jobGroup, from)
        {
            mineGroups[Down] = jobGroup.CreateWithToolAndBuilding(UserToolId.Mine, ThingId.StairsDown);
            mineGroups[Up] = jobGroup.CreateWithToolAndBuilding(UserToolId.Mine, ThingId.StairsUp);
            mineGroups[UpDown] = jobGroup.CreateWithToolAndBuilding(UserToolId.Mine, ThingId.StairsUpDown);
            buildGroups[Down] = jobGroup.CreateWithToolAndBuilding(UserToolId.Construct, ThingId.StairsDown);
            buildGroups[Up] = jobGroup.CreateWithToolAndBuilding(UserToolId.Construct, ThingId.StairsUp);
            buildGroups[UpDown] = jobGroup.CreateWithToolAndBuilding(UserToolId.Construct, ThingId.StairsUpDown);
        }

        internal override JobProxyCreationResult CreateJobProxies(ToolInteractable world)
        {
            Location min = Location.Min(From, To);
            Location max = Location.Max(From, To);
            JobProxyCreationResult result = new JobProxyCreationResult();

            // Layers run from the highest Z down, then Y and X ascending; each cell is judged
            // against its neighbours and the box bounds, not against proxies made earlier in this
            // loop.
            for (int z = max.Z; z >= min.Z; z--)
            {
                for (int y = min.Y; y <= max.Y; y++)
                {
                    for (int x = min.X; x <= max.X; x++)
                    {
                        Location location = new Location(x, y, z);
                        JobGroup[] possibleJobGroups = JobGroupAt(location, world, min.Z, max.Z);
                        // A null proxy means the tool refused this cell, so the cell is skipped.
                        JobProxy jobProxy = CreateProxyWith(possibleJobGroups, location, world, min.Z, max.Z);

                        if (jobProxy != null)
                        {
                            result.CreatedProxies.Add(new LocatedJobProxy(location, jobProxy));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Chooses mining or construction for one cell; anything not matched below is constructed.
        /// </summary>
        private JobGroup[] JobGroupAt(Location at, ToolInteractable world, int zBottom, int zTop)
        {
            TerrainFlags flags = world.TerrainFlagsAt(at);

            if ((flags & (TerrainFlags.FloorForIndex0 | TerrainFlags.FloorForIndex4)) != TerrainFlags.Zero)
            {
                return mineGroups;
            }
            // With FloorForIndex1 set, the cell is mined only when StairsUp is also present;
            // otherwise it falls through to construction.
            if ((flags & TerrainFlags.FloorForIndex1) == TerrainFlags.FloorForIndex1)
            {
                if ((flags & TerrainFlags.StairsUp) == TerrainFlags.StairsUp)
                {
                    return mineGroups;
                }
            }
            else if ((flags & TerrainFlags.Floor) == TerrainFlags.Floor)
            {
                // A plain floor is mined only when stairs lead up into it from below and nothing
                // leads down into it from above.
                if (StairsComingUp(at.Below(), world, zBottom) && !StairsComingDown(at.Above(), world, zTop))
                {
                    return mineGroups;
                }
            }

            return buildGroups;
        }

        /// <summary>
        /// Example for a box spanning Z 3..5 with nothing outside: Z=5 has its below inside but its
        /// above outside, so Down; Z=4 has both inside, so UpDown; Z=3 has its below outside but
        /// its above inside, so Up.
        /// </summary>
        private JobProxy CreateProxyWith(JobGroup[] jobGroups, Location at, ToolInteractable world, int zBottom, int zTop)
        {
            Location above = at.Above();
            Location below = at.Below();

            // The bounds checks treat Above as higher Z; at the top layer of the world only a
            // downward link is possible.
            if (above.Z < world.Size.Depth)
            {
                TerrainFlags abovePropertyFlags = world.TerrainFlagsAt(above);
                JobProxy jobProxyAbove = world.JobProxyAt(above);

                if (below.Z >= 0)
                {
                    TerrainFlags belowPropertyFlags = world.TerrainFlagsAt(below);
                    JobProxy jobProxyBelow = world.JobProxyAt(below);

                    // The cell below counts as connected if it is inside the box or already offers
                    // stairs going up.
                    if (below.Z >= zBottom || StairsComingUp(belowPropertyFlags, jobProxyBelow))
                    {
                        if (above.Z <= zTop || StairsComingDown(abovePropertyFlags, jobProxyAbove))
                        {
                            return CreateProxy(jobGroups[UpDown], at, world);
                        }
                        else
                        {
                            return CreateProxy(jobGroups[Down], at, world);
                        }
                    }
                }

                // No usable connection below, so an upward link alone gives Up.
                if (above.Z <= zTop || StairsComingDown(abovePropertyFlags, jobProxyAbove))
                {
                    return CreateProxy(jobGroups[Up], at, world);
                }
            }
            else
            {
                if (below.Z >= 0)
                {
                    TerrainFlags belowPropertyFlags = world.TerrainFlagsAt(below);
                    JobProxy jobProxyBelow = world.JobProxyAt(below);

                    if (below.Z >= zBottom || StairsComingUp(belowPropertyFlags, jobProxyBelow))
                    {
                        return CreateProxy(jobGroups[Down], at, world);
                    }
                }
            }

            // Reached when no neighbour connects, as in a one-layer box with no stairs around it,
            // and also when the top layer of the world has no link below.
            return CreateProxy(jobGroups[UpDown], at, world);
        }

        private bool StairsComingDown(Location location, ToolInteractable world, int zTop)
        {
            // A neighbour outside the world never connects; inside the world, any Z up to the box
            // top counts as part of the planned stairs.
            return location.IsWithin(world.Size) && (location.Z <= zTop || StairsComingDown(world.TerrainFlagsAt(location), world.JobProxyAt(location)));
        }

        private bool StairsComingUp(Location location, ToolInteractable world, int zBottom)
        {
            return location.IsWithin(world.Size) && (location.Z >= zBottom || StairsComingUp(world.TerrainFlagsAt(location), world.JobProxyAt(location)));
        }

        private bool StairsComingUp(TerrainFlags flags, JobProxy jobProxy)
        {
            // Existing StairsUp terrain counts only without FloorForIndex4; a pending job counts
            // when its group's first provision names StairsUp or StairsUpDown.
            return (flags & (TerrainFlags.StairsUp | TerrainFlags.FloorForIndex4)) == TerrainFlags.StairsUp || jobProxy != null && jobProxy.JobGroup.Provisions.FirstOrDefault()?.Item == ThingId.StairsUp || jobProxy != null && jobProxy.JobGroup.Provisions.FirstOrDefault()?.Item == ThingId.StairsUpDown;
        }

        private bool StairsComingDown(TerrainFlags flags, JobProxy jobProxy)
        {
            // Mirror of the upward check, using StairsDown terrain or a pending StairsDown or
            // StairsUpDown job.
            return (flags & (TerrainFlags.StairsDown | TerrainFlags.FloorForIndex4)) == TerrainFlags.StairsDown || jobProxy != null && jobProxy.JobGroup.Provisions.FirstOrDefault()?.Item == ThingId.StairsDown || jobProxy != null && jobProxy.JobGroup.Provisions.FirstOrDefault()?.Item == ThingId.StairsUpDown;
        }

        private JobProxy CreateProxy(JobGroup group, Location at, ToolInteractable world)
        {
            Tool tool = Tool.Tools[(int)group.ToolId];
            // The first provision's item, or the default ThingId when the group has none, is what
            // CanBeUsed checks against.
            ThingId material = group.Provisions.FirstOrDefault()?.Item ?? default(ThingId);

            if (tool.CanBeUsed(at, material, world))
            {
                return tool.CreateJobProxy(group, at, JobPriority, world);
            }
            // Null tells CreateJobProxies to leave this cell without a job.
            return null;
        }
    }
}
