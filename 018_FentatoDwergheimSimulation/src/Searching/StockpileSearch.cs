/*
 * Finds regions in the stockpile's connected segment that hold matching items on tiles outside the
 * stockpile. It runs a breadth-first search spread across Update calls, with a fixed cost budget
 * for each call. Matches gather in a set ordered by ByDistanceFrom against the stockpile centroid,
 * farthest first. When items change, UpdateForRegionItemChanges forgets and requeues the affected
 * regions, so later Update calls rescan them. IsInAnySegment tells the caller whether the
 * stockpile's segment split or merged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Searching
{
    internal class StockpileSearch
    {
        internal const int MaxIterationsPerUpdate = 50;
        
        internal IReadOnlyCollection<Region> RegionsContainingItems => regionsContainingItemsToStock;
        internal int RegionsSearchedCount => searchedRegions.Count;

        protected readonly Queue<Region> regionQueue;
        private readonly HashSet<Region> searchedRegions;
        private readonly SortedSet<Region> regionsContainingItemsToStock;
        private readonly HashSet<Location> stockpileLocations;
        private readonly Location stockpileCentroid;
        private readonly List<Func<Item, bool>> isItemToStock;
        
        private int iterations;
        private int stockpileSegmentId;
        

        internal StockpileSearch(HashSet<Location> stockpileLocations, Func<Item, bool> isItemToStock)
        {
            this.stockpileLocations = stockpileLocations;
            this.isItemToStock = new List<Func<Item, bool>> { isItemToStock };
            // stockpileLocations must be non-empty, because the sum is divided by its count and
            // First() is called on it later.
            stockpileCentroid = stockpileLocations.Aggregate(Location.Zero, (accum, next) => accum + next) / stockpileLocations.Count;
            regionQueue = new Queue<Region>();
            searchedRegions = new HashSet<Region>();
            // The set's comparer orders regions at the same block distance by a per-instance
            // order, so each of them is kept.
            regionsContainingItemsToStock = new SortedSet<Region>(new ByDistanceFrom(stockpileCentroid));
            // Stays -1 until the first stockpile tile lies in a region with a real segment.
            stockpileSegmentId = -1;
        }

        internal void Update(ActivityInteractable world)
        {
            iterations = 0;
            if (searchedRegions.Count == 0)
            {
                // If the first stockpile region has segment id -1, nothing is queued and the
                // searched set stays empty, so later Update calls try the seeding again.
                EnqueueFirstRegion(world);
            }
            if (IsSearchFinished())
            {
                return;
            }
            SearchRegions(world);
        }

        private void EnqueueFirstRegion(ActivityInteractable world)
        {
            var firstStockpileLocation = stockpileLocations.First();
            var firstRegion = world.RegionContaining(firstStockpileLocation);
            if (firstRegion.Segment.Id == -1)
            {
                return;
            }
            stockpileSegmentId = firstRegion.Segment.Id;
            regionQueue.Enqueue(firstRegion);
            iterations++;
        }
        
        private void SearchRegions(ActivityInteractable world)
        {
            while (regionQueue.Count > 0 && iterations < MaxIterationsPerUpdate)
            {
                var searchRegion = regionQueue.Dequeue();
                // Regions that became invalid or changed segment after being queued are dropped
                // and cost no budget.
                if (searchRegion.IsInvalid || searchRegion.Segment.Id != stockpileSegmentId)
                {
                    continue;
                }
                SearchRegion(world, searchRegion);
                EnqueueNewNeighbouringRegions(searchRegion);
                // SearchRegion also charges one unit per item location it checks. Example: 3
                // checked locations and 4 neighbours cost 8 in total.
                iterations += searchRegion.Neighbours.Count + 1;
            }
        }

        internal void UpdateForRegionItemChanges(HashSet<Region> regionItemChanges)
        {
            // Changed regions are removed from both sets so they are searched again and re-judged.
            // Regions now invalid or outside the segment are pruned as well.
            searchedRegions.ExceptWith(regionItemChanges);
            searchedRegions.RemoveWhere(r => r.IsInvalid || r.Segment.Id != stockpileSegmentId);
            regionsContainingItemsToStock.ExceptWith(regionItemChanges);
            regionsContainingItemsToStock.RemoveWhere(r => r.IsInvalid || r.Segment.Id != stockpileSegmentId);
            // Only changed regions in the stockpile's segment are requeued.
            foreach (var changedRegion in regionItemChanges.Where(r => r.Segment.Id == stockpileSegmentId))
            {
                regionQueue.Enqueue(changedRegion);
            }
        }

        protected virtual bool IsSearchFinished()
        {
            return regionQueue.Count == 0;
        }

        private void SearchRegion(ActivityInteractable world, Region searchRegion)
        {
            // Items already lying on stockpile tiles don't count as items to stock.
            var itemLocationsWithStockableItems = searchRegion.ItemLocations.Except(stockpileLocations);
            foreach (var location in itemLocationsWithStockableItems)
            {
                iterations++;
                if (world.ItemsWithTraitsAt(location, isItemToStock).Count > 0)
                {
                    regionsContainingItemsToStock.Add(searchRegion);
                    // One matching location is enough to mark the region, so the rest are skipped.
                    break;
                }
            }
            searchedRegions.Add(searchRegion);
        }

        internal bool IsInAnySegment(SegmentChanges segmentChanges)
        {
            // A null argument means no segment changes, so the result is false.
            return segmentChanges != null
                && (segmentChanges.FragmentedSegmentIds.Contains(stockpileSegmentId)
                    || segmentChanges.MergedSegmentIds.Contains(stockpileSegmentId));
        }

        private void EnqueueNewNeighbouringRegions(Region searchRegion)
        {
            foreach (var neighbour in searchRegion.Neighbours.OrderBy(r => Location.BlockDistance(r.Centroid, stockpileCentroid)))
            {
                if (searchedRegions.Contains(neighbour) || regionQueue.Contains(neighbour))
                {
                    continue;
                }
                regionQueue.Enqueue(neighbour);
            }
        }
    }

    /// <summary>
    /// Orders regions by block distance from a fixed location, largest first. Ties between distinct
    /// regions are broken by a stable first-seen number, so a SortedSet keeps regions that share a
    /// distance.
    /// </summary>
    internal class ByDistanceFrom : IComparer<Region>
    {
        private readonly Location location;
        /// <summary>
        /// Entries are keyed by reference and held weakly, so regions dropped elsewhere can still
        /// be collected.
        /// </summary>
        private readonly ConditionalWeakTable<Region, object> order = new ConditionalWeakTable<Region, object>();
        private long nextOrder;
    
        internal ByDistanceFrom(Location location)
        {
            this.location = location;
            
        }

        /// <summary>
        /// The arguments are compared in reverse order, so the sort runs from the greatest distance
        /// down. Distinct regions at equal distances are ordered by when this comparer first saw them.
        /// </summary>
        public int Compare(Region r1, Region r2)
        {
            var byDistance = Location.BlockDistance(location, r2.Centroid).CompareTo(Location.BlockDistance(location, r1.Centroid));
            // The same instance must compare as 0 so that the set can find and remove it.
            if (byDistance != 0 || ReferenceEquals(r1, r2))
            {
                return byDistance;
            }
            return OrderOf(r1).CompareTo(OrderOf(r2));
        }

        private long OrderOf(Region region)
        {
            // Example: A and then B are compared at equal distance. A gets 0 and B gets 1, so A
            // sorts before B from then on.
            return (long)order.GetValue(region, _ => nextOrder++);
        }
    }
}
