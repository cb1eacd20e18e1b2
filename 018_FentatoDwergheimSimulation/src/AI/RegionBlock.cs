/*
 * Splits a cubic block of side size at origin into regions. The constructor visits every cell of
 * the block and starts a new flood-filled Region from each traversable cell that no existing
 * region contains, so every traversable cell ends up in some region. Later, RemoveRegion retires
 * regions and AddRegions grows new ones from given cells. Lookups scan the region list linearly.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.AI
{
    internal class RegionBlock
    {
        private readonly Location origin;
        private readonly List<Region> regions;
        private readonly int size;

        internal RegionBlock(Location origin, int size, NavigableNetwork network, ICollection<Location> allItemLocations)
        {
            this.origin = origin;
            this.size = size;
            regions = new List<Region>();

            for (var z = origin.Z; z < origin.Z + size; z++)
            {
                for (var y = origin.Y; y < origin.Y + size; y++)
                {
                    for (var x = origin.X; x < origin.X + size; x++)
                    {
                        AddNewNavigableRegion(new Location(x, y, z), network, allItemLocations);
                    }
                }
            }
        }

		// This returns a Null region if no region contains the location
        internal Region RegionContaining(Location location)
        {
            var returnValue = Region.Null;
            foreach (var region in regions)
            {
                if (region.Contains(location))
                {
                    return region;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// IsInvalid is set before the region leaves the network and this list, so code still
        /// holding a reference to it can tell it is retired.
        /// </summary>
        internal void RemoveRegion(Region region, NavigableNetwork network)
        {
            region.IsInvalid = true;
            network.RemoveRegion(region);
            regions.Remove(region);
        }

        /// <summary>
        /// Cells that are not traversable, or are already covered (including by a region created
        /// earlier in this same call), yield null and are skipped; only new regions are appended to
        /// newRegions.
        /// </summary>
        internal void AddRegions(List<Location> locations, NavigableNetwork network, ICollection<Location> allItemLocations, List<Region> newRegions)
        {
            foreach (var location in locations)
            {
                var newRegion = AddNewNavigableRegion(location, network, allItemLocations);
                if (newRegion != null)
                {
                    newRegions.Add(newRegion);
                }
            }
        }

        /// <summary>
        /// True when any region of the given segment has a cell on the world's x or y border; z is
        /// not considered. Example: with width 64, cells at X = 0 or X = 63 count.
        /// </summary>
        internal bool ContainsEdgeRegionInSegment(int segmentId, Size worldSize)
        {
            foreach (var region in regions)
            {
                if (region.Segment.Id == segmentId)
                {
                    foreach (var location in region.Locations)
                    {
                        if (location.X == 0 || location.X == worldSize.Width - 1 || location.Y == 0 || location.Y == worldSize.Height - 1)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns null, not Region.Null, when nothing is created; AddRegions relies on this.
        /// </summary>
        private Region AddNewNavigableRegion(Location location, NavigableNetwork network, ICollection<Location> allItemLocations)
        {
            Region returnRegion = null;

            // The Any scan makes each check linear in the number of regions already in the block.
            if (network.IsTraversable(location) && !regions.Any(r => r.Contains(location)))
            {
                returnRegion = new Region(location, origin, new Size(size), network, allItemLocations);
                regions.Add(returnRegion);
            }

            return returnRegion;
        }
    }
}
