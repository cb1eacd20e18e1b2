/*
 * Plans a flight route away from the nearest danger. The first update only builds a list of flee
 * targets: up to three tiles from each region bordering the performer's region, sorted so tiles on
 * the safe side and farther from the danger come first. Later updates try a FindRoute to the head
 * of the list. On success its route is taken and the activity succeeds; on failure the head is
 * removed and the next target is tried, until the list is empty and the activity fails. With no
 * dangers at all it succeeds at once with an empty route.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    /// <summary>
    ///     Find a route away from danger by fleeing to locations far enough away.
    /// </summary>
    internal class FindRouteAwayFrom : RouteProvidingActivity
    {
        private readonly Func<IEnumerable<Location>> dangersFunc;

        /// <summary>
        /// Null until the first update; after that, the remaining flee targets, head first,
        /// shrinking as attempts fail.
        /// </summary>
        private List<Location> locationsToFleeTo;

        private FindRoute routeFinder;

        private ReadOnlyCollection<Location> route;

        public override ReadOnlyCollection<Location> Route => route;

        /// <summary>
        /// Location.Zero is returned when no target is left.
        /// </summary>
        internal Location FirstDestination => locationsToFleeTo?.FirstOrDefault() ?? Location.Zero;


        public FindRouteAwayFrom(Func<IEnumerable<Location>> dangersFunc)
        {
            this.dangersFunc = dangersFunc;
        }


        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            // In order, each update drives an active finder, else starts one on the head target,
            // else builds the target list.
            if (routeFinder != null)
            {
                UpdateRouteFinder(deltaSeconds, performer, world);
            }
            else if (locationsToFleeTo != null)
            {
                if (locationsToFleeTo.Count > 0)
                {
                    routeFinder = new FindRoute(() => locationsToFleeTo[0]);
                }

                // Only reached with an empty list, where UpdateLocationsToFleeTo fails the
                // activity.
                if (routeFinder == null)
                {
                    UpdateLocationsToFleeTo();
                }
                else
                {
                    UpdateRouteFinder(deltaSeconds, performer, world);
                }
            }
            else
            {
                locationsToFleeTo = FindLocationsToFleeTo(performer, world);
            }
        }


        private List<Location> FindLocationsToFleeTo(Acting performer, ActivityInteractable world)
        {
            var dangers = dangersFunc().ToList();
            var closestDangerIndex = FindClosestDanger(dangers, performer.Location);
            var candidates = new List<Location>();
            // A negative index means the danger list was empty.
            if (closestDangerIndex >= 0)
            {
                var dangerLocation = dangers[closestDangerIndex];
                var currentRegion = ((RegionLocating) world).RegionContaining(performer.Location);
                foreach (var neighbourRegion in currentRegion.Neighbours)
                {
                    var addedCount = 0;
                    foreach (var location in neighbourRegion.Locations)
                    {
                        candidates.Add(location);
                        addedCount++;
                        // Only the first three locations each neighbour region yields are taken,
                        // which keeps the candidate list short.
                        if (addedCount >= 3)
                        {
                            break;
                        }
                    }
                }

                candidates.Sort(ByFurthestFromDanger(performer.Location, dangerLocation));
            }
            else
            {
                // With nothing to flee from, an empty route counts as success. The empty candidate
                // list is still returned and stored.
                route = new ReadOnlyCollection<Location>(new List<Location>());
                Succeeded();
            }

            return candidates;
        }


        public override void Reset()
        {
            routeFinder?.Reset();
            routeFinder = null;
            route = null;
            locationsToFleeTo = null;
            base.Reset();
        }


        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            if (locationsToFleeTo == null || locationsToFleeTo.Count == 0)
            {
                // Guesstimate fleeing twelve tiles away along every axis.
                return EstimateUpdatesFromEndpoints(performer.Location, performer.Location + new Location(12, 12, 12));
            }

            if (routeFinder == null)
            {
                // Once targets exist but no search is running, the estimate goes straight to the
                // head target.
                return EstimateUpdatesFromEndpoints(performer.Location, FirstDestination);
            }

            return routeFinder.EstimatedUpdatesRemaining(performer, inWorld);
        }


        private void UpdateLocationsToFleeTo()
        {
            if (locationsToFleeTo.Count == 0)
            {
                Failed();
                return;
            }

            // The failed head is removed so the next update starts a search for the new head.
            locationsToFleeTo.RemoveAt(0);
        }


        private void UpdateRouteFinder(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            routeFinder.Update(deltaSeconds, performer, world);
            if (routeFinder.DidSucceed)
            {
                route = routeFinder.Route;
                routeFinder = null;
                Succeeded();
                return;
            }

            if (routeFinder.IsComplete)
            {
                // A search that finished without success moves on to the next target, or fails the
                // activity when none is left.
                routeFinder = null;
                UpdateLocationsToFleeTo();
            }
        }


        private int FindClosestDanger(List<Location> dangers, Location performerLocation)
        {
            var closestDistance = int.MaxValue;
            var closestIndex = -1;
            for (var i = 0; i < dangers.Count; i++)
            {
                var distance = Location.EuclidDistanceSquared(dangers[i], performerLocation);
                // The strict comparison keeps the first of equally close dangers. For example,
                // dangers at squared distances 9, 4 and 4 give index 1.
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closestIndex = i;
                }
            }

            return closestIndex;
        }


        private static Comparison<Location> ByFurthestFromDanger(Location performerLocation, Location dangerLocation)
        {
            // A tile is on the safe side when it is farther from the danger than from the
            // performer. Safe tiles sort before unsafe ones, and within each group the tile
            // farther from the danger comes first. For example, with the performer at the origin
            // and the danger at (4,0,0), tile (-2,0,0) has 36 to the danger and 4 to the
            // performer, so it is safe. Tile (3,0,0) has 1 against 9, so it is unsafe and compares
            // as later.
            return delegate(Location a, Location b)
            {
                var aToDanger = Location.EuclidDistanceSquared(a, dangerLocation);
                var aToPerformer = Location.EuclidDistanceSquared(a, performerLocation);
                var bToDanger = Location.EuclidDistanceSquared(b, dangerLocation);
                var bToPerformer = Location.EuclidDistanceSquared(b, performerLocation);
                int result;
                if (aToDanger > aToPerformer)
                {
                    // When both are on the safe side, the one further from the danger comes
                    // first.
                    result = bToDanger <= bToPerformer || bToDanger < aToDanger ? -1 : bToDanger > aToDanger ? 1 : 0;
                }
                else if (bToDanger > bToPerformer)
                {
                    result = 1;
                }
                else if (aToDanger > bToDanger)
                {
                    result = -1;
                }
                else
                {
                    result = bToDanger > aToDanger ? 1 : 0;
                }

                return result;
            };
        }
    }
}
