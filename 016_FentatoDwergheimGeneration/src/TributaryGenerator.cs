/*
 * Picks tributary sources on high ground, routes each toward the nearest river water and carves
 * the routes into the terrain. Layers are scanned downward from just above the highest terrain.
 * Each unexamined horizontal patch of solid rock or leaves is flood-filled once, and a point in it
 * is taken as a source when the tile beneath is ringed by floor. A bounded route finder over
 * TributaryPathNavigator then finds a path to the water. Beds are only recorded on the river while
 * routing, and digging happens in a separate pass after all sources are chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.AI;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Generation
{
    internal class TributaryGenerator
    {
        private readonly River river;
        private readonly GeneratedTerrain terrain;
        private readonly int highestTerrain;
        private readonly int waterTableHeight;
        private readonly TributaryPathNavigator pathNavigator;


        public TributaryGenerator(River river, GeneratedTerrain terrain, int highestTerrain, int waterTableHeight)
        {
            this.river = river;
            this.terrain = terrain;
            this.highestTerrain = highestTerrain;
            this.waterTableHeight = waterTableHeight;
            pathNavigator = new TributaryPathNavigator(terrain);
        }


        internal void AddTributariesToRiver()
        {
            AddTributariesFromPeaks();
            DigTributaryBeds();
        }


        private void AddTributariesFromPeaks()
        {
            var examined = new HashSet<Location>();
            var size = terrain.Size;
            // Only layers at least three above the water table are scanned for peaks.
            int lowestMountain = waterTableHeight + 3;
            // Clamping to Depth - 1 keeps every scanned z inside the volume.
            int start = Math.Min(highestTerrain + 1, size.Depth - 1);
            
            // Pulling the floor to start - 2 still lets the z loop visit two layers, start and
            // start - 1.
            if (lowestMountain >= start)
            {
                // in mountainless worlds this can happen
                lowestMountain = start - 2;
            }
            
            // start from the highest point in the terrain...
            for (int z = start; z > lowestMountain; z--)
            {
                // The outermost ring of x and y is never used as a starting tile.
                for (int y = 1; y < size.Height - 1; y++)
                {
                    for (int x = 1; x < size.Width - 1; x++)
                    {
                        var peakPosition = new Location(x, y, z);
                        if (terrain.IdAt(peakPosition) != TerrainId.Solid
                            || examined.Contains(peakPosition))
                        {
                            continue;
                        }
                        
                        // find lots of connected tiles
                        var mountainTop = new HashSet<Location>();
                        // The Contains check on mountainTop stops the fill from revisiting tiles,
                        // so it ends once the connected same-layer patch is collected.
                        GeneratedTerrain.HorizontalFloodFill(
                            peakPosition,
                            location => mountainTop.Add(location),
                            neighbour => terrain.IsValid(neighbour)
                                && !mountainTop.Contains(neighbour)
                                && terrain.IdAt(neighbour) == TerrainId.Solid
                                && (terrain.MaterialIdAt(neighbour) == ThingId.Rock
                                || terrain.MaterialIdAt(neighbour) == ThingId.Leaves));
                        // Marking the whole patch as examined gives each patch at most one
                        // tributary attempt.
                        examined.UnionWith(mountainTop);
                        
                        // ...so long as we're away from the edge of the map and considered a peak
                        var peakIsh = mountainTop.FirstOrDefault(location => 
                            location.X >= 1 && location.X < size.Width - 1 &&
                            location.Y >= 1 && location.Y < size.Height - 1 &&
                            HasSolidNeighbours(location.Below()));
                        // Location.Zero is the marker for a patch with no usable candidate.
                        if (peakIsh == Location.Zero)
                        {
                            continue;
                        }
                        
                        AddTributaryFrom(peakIsh);
                        
                        // max of three tributaries
                        if (river.TributarySources.Count >= 3)
                        {
                            // The count is checked only after an attempt, so scanning stops as
                            // soon as the river holds three sources.
                            return;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns true only when all four cardinal neighbours are Floor, because Aggregate starts
        /// at true and ANDs in each neighbour.
        /// </summary>
        private bool HasSolidNeighbours(Location location)
        {
            return Directions.Cardinals
                .Select(direction => location + direction)
                .Aggregate(true, (hasSolid, neighbour) => 
                    hasSolid && terrain.IdAt(neighbour) == TerrainId.Floor);
        }


        private void AddTributaryFrom(Location peak)
        {
            // For a 64 x 64 x 32 map the limit is (64 + 64 + 32) / 4 = 40.
            int maxTributaryLength = (terrain.Size.Width + terrain.Size.Height + terrain.Size.Depth) / 4;
            
            // The int.MaxValue location is a sentinel that the first water tile replaces. After
            // that, the tile with the smaller squared Euclidean distance to the peak is kept.
            var closestWater = river.Water.Aggregate(new Location(int.MaxValue), (closest, current) =>
            {
                if (closest == new Location(int.MaxValue))
                {
                    return current;
                }
                int distanceFromClosestSquared = Location.EuclidDistanceSquared(closest, peak);
                int distanceFromCurrentSquared = Location.EuclidDistanceSquared(current, peak);
                return distanceFromCurrentSquared < distanceFromClosestSquared ? current : closest;
            });
            // The length cutoff uses block distance, while the nearest water is chosen by
            // Euclidean distance.
            int blockDistance = Location.BlockDistance(peak, closestWater);
            if (blockDistance > maxTributaryLength)
            {
                return;
            }
            
            // tributaries end at a water source
            var tributaryEnd = closestWater.Above();
            var tributary = RouteToWater(peak, tributaryEnd, blockDistance);
            if (tributary.Count <= 0)
            {
                return;
            }
            
            // The source is recorded one tile below the peak. The route's floor tiles are stored
            // separately.
            river.TributarySources.Add(peak.Below());
            river.TributaryWaters.Add(tributary);
        }
        
        private HashSet<Location> RouteToWater(Location peak, Location water, int blockDistance)
        {
            var size = terrain.Size;
            // Search limits grow with the square of the distance. A distance of 10 gives 100 rows,
            // a queue of 500 and 1000 examinations. Max keeps a distance of 0 at 1 row.
            var maxRows = Math.Max(1, blockDistance * blockDistance);
            int maxQueueLength = maxRows * 5;
            int maxExaminationLength = maxQueueLength * 2;
            var routeFinder = new RouteFinder<Location>(maxRows, maxQueueLength, maxExaminationLength);
            routeFinder.Network = pathNavigator;
            var result = new HashSet<Location>();
            if (routeFinder.FindRoute(peak, water, out var route) == FindRouteState.FoundRoute)
            {
                // stop one before the last, as we don't need the water
                for (int i = 0; i < route.Count - 1; i++)
                {
                    var location = route[i].node;
                    location.IndexIn(size);
                    var floor = location.Below();
                    
                    // Every route step contributes its floor to the result. Only steps through
                    // solid terrain become beds that are later dug out.
                    if (terrain.IdAt(location) == TerrainId.Solid)
                    {
                        river.TributaryBeds.Add(floor);
                    }
                    result.Add(floor);
                }
            }
            // An empty set means no route was found, and the caller then records nothing.
            return result;
        }


        /// <summary>
        /// Runs after all routes are chosen, so every bed is dug against the unmodified routing
        /// terrain.
        /// </summary>
        private void DigTributaryBeds()
        {
            var size = terrain.Size;
            foreach (var bed in river.TributaryBeds)
            {
                int bedIndex = bed.IndexIn(size);
                var aboveBed = bed.Above();
                int aboveBedIndex = aboveBed.IndexIn(size);
                var belowBed = bed.Below();
                int belowBedIndex = belowBed.IndexIn(size);

                var belowMaterial = ThingId.Soil;
                
                // dig the tributary itself
                if (aboveBedIndex < size.Volume())
                {
                    terrain[aboveBedIndex] = 0;
                }
                
                // if we have an actual tile there, then use it's matter
                if (belowBedIndex >= 0)
                {
                    belowMaterial = terrain.MaterialIdAt(belowBed);
                }
                
                // fill the bed itself with water
                terrain[bedIndex] = LandConstants.Combine((byte)0, belowMaterial);
            }
        }
    }
}
