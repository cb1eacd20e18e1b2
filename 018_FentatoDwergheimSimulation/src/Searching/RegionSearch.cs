/*
 * Runs a breadth-first search over map regions that is spread across calls. Each Update call gets
 * a fixed cost budget and resumes from the queue, the searched set and the origin kept from
 * earlier calls. The first call picks a start region and an origin. Each region's candidate
 * locations are tested against the goal, and neighbours are queued nearest first. The caller keeps
 * calling Update until the inherited IsComplete is set, and the closest found location then
 * becomes the goal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Searching
{
    internal class RegionSearch : Search
    {
        /// <summary>
        /// The budget is in cost units, not regions: each region costs its candidate count plus its
        /// neighbour count plus one.
        /// </summary>
        internal const int MaxIterationsPerUpdate = 100;
        
        protected readonly Queue<Region> regionQueue;
        private readonly HashSet<Region> searchedRegions;
        private readonly Func<Region, IEnumerable<Location>> locationsInARegionToSearch;
        
        /// <summary>
        /// This origin is used for every distance check. It may be the target, the performer's
        /// location or an accessible tile next to the target.
        /// </summary>
        private Location searchingFrom;
        private int iterations;

        internal int RegionsSearchedCount => searchedRegions.Count;

        internal RegionSearch(Func<Location, ActivityInteractable, bool> isGoalLocatedAt, Func<Region, IEnumerable<Location>> locationsInARegionToSearch,
            int maxDistance = -1) : base(isGoalLocatedAt, maxDistance)
        {
            regionQueue = new Queue<Region>();
            searchedRegions = new HashSet<Region>();
            this.locationsInARegionToSearch = locationsInARegionToSearch;
        }

        internal void Update(Location location, Location performerLocation, ActivityInteractable world)
        {
            iterations = 0;
            // Only the first call seeds the queue, because the searched set is empty until a
            // region has been processed.
            if (searchedRegions.Count == 0)
            {
                EnqueueFirstRegion(location, performerLocation, world);
            }
            SearchRegions(world);
            // The search stops at the first batch that finds any goal, so the closest pick is made
            // among locations found so far, not over the whole map.
            if (IsSearchFinished())
            {
                ChooseClosestLocation(searchingFrom);
            }
        }

        private void EnqueueFirstRegion(Location location, Location performerLocation, ActivityInteractable world)
        {
            var firstRegion = world.RegionContaining(location);
            searchingFrom = location;
            // When the target's region has segment id -1, the search starts from a neighbouring
            // accessible region instead.
            if (firstRegion.Segment.Id == -1)
            {
                firstRegion = FindAccessibleRegionToStartFrom(location, performerLocation, world);
            }
            else
            {
                var performerRegion = world.RegionContaining(performerLocation);
                // When the performer's segment differs from the target's, both the start region
                // and the origin switch to the performer.
                if (performerRegion.Segment.Id != firstRegion.Segment.Id)
                {
                    searchingFrom = performerLocation;
                    firstRegion = performerRegion;
                }
            }
            regionQueue.Enqueue(firstRegion);
            iterations++;
        }

        private void SearchRegions(ActivityInteractable world)
        {
            // The budget is checked only before each region, so the last region can overshoot it.
            // Example: at 90 used, a region with 10 candidates and 3 neighbours still runs and
            // ends at 104.
            while (regionQueue.Count > 0 && iterations < MaxIterationsPerUpdate)
            {
                var searchRegion = regionQueue.Dequeue();
                SearchRegion(world, searchRegion);
                EnqueueNewNeighbouringRegions(searchRegion);
                iterations += locationsInARegionToSearch(searchRegion).Count() + searchRegion.Neighbours.Count + 1;
            }
        }

        protected virtual bool IsSearchFinished()
        {
            // The search also finishes when the queue empties with nothing found.
            return locations.Count > 0 || regionQueue.Count == 0;
        }

        private Region FindAccessibleRegionToStartFrom(Location location, Location performerLocation, ActivityInteractable world)
        {
            var adjacentLocations = world.FindAccessibleLocationsAdjacentTo(location);
            var performerRegion = world.RegionContaining(performerLocation);
            var adjacentRegion = Region.Null;
            iterations++;
            // The first adjacent tile whose region is in the performer's segment wins, and its
            // location becomes the origin.
            foreach (var adjacentLocation in adjacentLocations)
            {
                iterations++;
                adjacentRegion = world.RegionContaining((adjacentLocation));
                if (adjacentRegion.Segment.Id == -1 || adjacentRegion.Segment.Id != performerRegion.Segment.Id)
                {
                    continue;
                }
                searchingFrom = adjacentLocation;
                break;
            }
            // Looks only at the last adjacent region examined. If that one is inaccessible, is in
            // a different segment, or there were no adjacent tiles, the performer's region is used.
            if (adjacentRegion.Segment.Id == -1 || adjacentRegion.Segment.Id != performerRegion.Segment.Id)
            {
                searchingFrom = performerLocation;
                adjacentRegion = performerRegion;
            }
            return adjacentRegion;
        }

        private void SearchRegion(ActivityInteractable world, Region searchRegion)
        {
            foreach (var locationInRegion in locationsInARegionToSearch(searchRegion))
            {
                if (SearchLocation(searchingFrom, locationInRegion, world))
                {
                    locations.Add(locationInRegion);
                }
            }
            searchedRegions.Add(searchRegion);
        }

        private void EnqueueNewNeighbouringRegions(Region searchRegion)
        {
            // Neighbours are queued in order of their centroid's block distance from the origin,
            // so nearer regions are searched first.
            foreach (var neighbour in searchRegion.Neighbours.OrderBy(r => Location.BlockDistance(r.Centroid, searchingFrom)))
            {
                if (searchedRegions.Contains(neighbour) || regionQueue.Contains(neighbour) || !WithinMaxDistance(neighbour))
                {
                    continue;
                }
                regionQueue.Enqueue(neighbour);
            }
        }

        private bool WithinMaxDistance(Region region)
        {
            // A region counts as in range if any one of its locations is within maxDistance of the
            // origin, and -1 disables the limit.
            return maxDistance == -1 || region.Locations.Any(location => Location.BlockDistance(searchingFrom, location) <= maxDistance);
        }
    }
}
