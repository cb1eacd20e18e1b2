/*
 * Picks a goal location near a target cell for the performer. It first finds accessible locations
 * adjacent to the target that lie in the same segment as the performer, and fails with NoRoute if
 * there are none. Otherwise it gathers up to eight candidate locations. The search starts in the
 * region of the first adjacent location and spreads depth-first into neighbouring regions, taking
 * each region's cells nearest-first. The candidates are shuffled from a pseudo-random start, and
 * the first one becomes GoalLocation. The work is done in a single update.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.MathExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Activities
{
    class ChooseRandomAccessibleNear : GoalProvidingActivity
    {
        /// <summary>
        /// Cap on candidate destinations; it also keeps the list short enough for
        /// ShuffleLengthEightOrShorter.
        /// </summary>
        const int MaxPossible = 8;

        readonly Location nearTo;
        /// <summary>
        /// Regions already visited by AddDestinations, so the recursion does not re-enter a region
        /// through a cycle of neighbours.
        /// </summary>
        readonly HashSet<Region> searchedRegions = new HashSet<Region>();
        public override Location GoalLocation { get; protected set; }

        internal ChooseRandomAccessibleNear(Location nearTo)
        {
            this.nearTo = nearTo;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            // Only cells in the performer's own segment are kept, because the performer can only
            // reach those.
            int actorSegmentId = world.RegionContaining(performer.Location).Segment.Id;
            var locations = world.FindAccessibleLocationsAdjacentTo(nearTo).Where(l => world.RegionContaining(l).Segment.Id == actorSegmentId).ToList();

            if (locations.Count > 0)
            {
                var possibleDestinations = new List<Location>();
                var region = world.RegionContaining(locations.First());
                AddDestinations(possibleDestinations, region, locations.First());

                // The start index comes from the performer's location combined with
                // world.RandomForTick. Math.Abs keeps it non-negative.
                var start = Math.Abs(performer.Location.PseudoRandom(world.RandomForTick));
                possibleDestinations.ShuffleLengthEightOrShorter(start);
                GoalLocation = possibleDestinations.First();
                Succeeded();
            }
            else
            {
                Failed(Provision.NoRoute);
            }
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld) => 1;

        /// <summary>
        /// Fills the list depth-first: the current region's cells come first, then the unsearched
        /// neighbours. It stops as soon as MaxPossible candidates are held.
        /// </summary>
        void AddDestinations(List<Location> possibleDestinations, Region region, Location startLocation)
        {
            if (possibleDestinations.Count >= MaxPossible)
            {
                return;
            }

            searchedRegions.Add(region);
            // Cells are sorted by squared distance to startLocation. Regions visited later are
            // also sorted against this same start, not against their own cells.
            var orderedLocations = region.Locations.OrderBy(l => Location.EuclidDistanceSquared(l, startLocation)).ToList();

            for (int i = 0; i < orderedLocations.Count && possibleDestinations.Count < MaxPossible; i++)
            {
                var location = orderedLocations[i];
                possibleDestinations.Add(location);
            }

            foreach (var neighbour in region.Neighbours)
            {
                if (possibleDestinations.Count < MaxPossible && !searchedRegions.Contains(neighbour))
                {
                    AddDestinations(possibleDestinations, neighbour, startLocation);
                }
            }

        }

    }
}
