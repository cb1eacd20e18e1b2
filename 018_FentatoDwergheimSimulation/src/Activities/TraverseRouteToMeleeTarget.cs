/*
 * Walks an actor toward a melee target and keeps its chosen standing cell claimed through melee
 * reservations in world.Warfare. From the route's midpoint on, each update checks whether the
 * actor already stands beside the target or whether the route's end is still a free neighbour of
 * it; otherwise it starts a route finder over the target's free neighbours. While finder is set,
 * Update only drives it; when it succeeds, its route replaces the current one, progress resets and
 * the destination is reserved. Finishing through FinishedTraverseRoute, and Reverse, both release
 * the actor's reservation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    class TraverseRouteToMeleeTarget : TraverseRoute
    {
        /// <summary>
        /// Kept alongside the base class's approximate destination so that reroutes can read the
        /// target's current cell.
        /// </summary>
        readonly Func<Location> targetLocationFunc;
        /// <summary>
        /// Non-null only while a reroute search is running; it is cleared when the finder succeeds
        /// and by Reset.
        /// </summary>
        FindFirstRouteToClosestInCluster finder;

        public TraverseRouteToMeleeTarget(Func<Location> targetLocationFunc, Func<ReadOnlyCollection<Location>> initialRouteFunc, int maxOccupancy = 0) : base(targetLocationFunc, initialRouteFunc, maxOccupancy)
        {
            this.targetLocationFunc = targetLocationFunc;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            if (UpdateDiversion(deltaSeconds, performer, world)) { return; }

            if (finder == null)
            {
                var route = routeFunc();
                if (route == null)
                {
                    // Unlike the base class's null-route failure, this also drops the actor's
                    // reservation.
                    Failed();
                    world.Warfare.RemoveMeleeReservationFor(performer.UniqueId);
                    return;
                }

                var targetLocation = targetLocationFunc();

                // Integer midpoint: a 9-cell route is checked from index 4 on, while a 2-cell
                // route is checked from the start.
                if (progress >= (route.Count - 1) / 2)
                {
                    var targetAdjacents = world.AllNeighboursFor(targetLocation);
                    // The actor is already beside the target, and IsMeleeReservationAt reports no
                    // reservation on its own cell for this performer.
                    if (targetAdjacents.Contains(performer.Location) && !world.Warfare.IsMeleeReservationAt(performer.Location, performer.UniqueId))
                    {
                        if (world.IsCrowded(performer.Location))
                        {
                            // Crowded at the route's end, so look for another neighbouring cell
                            // with the combat route finder.
                            if (progress == route.Count - 1)
                            {
                                ReRouteToTarget(deltaSeconds, performer, targetAdjacents, world,
                                    destinations =>
                                        new FindCombatRouteAroundHostile(() => destinations));
                            }
                            else // keep going with current route until we can reroute where it ends
                            {
                                base.Update(deltaSeconds, performer, world);
                            }
                        }
                        // near enough and not crowded, so succeed now
                        else
                        {
                            FinishedTraverseRoute(performer, true, world);
                        }
                    }
                    else if (!targetAdjacents.Contains(route.Last()) || world.IsLocationOccupied(route.Last()))
                    {
                        ReRouteToTarget(deltaSeconds, performer, targetAdjacents, world,
                            destinations =>
                                new FindFirstRouteToClosestInCluster(() => destinations));
                    }
                    else
                    {
                        base.Update(deltaSeconds, performer, world);
                    }
                }
                else
                {
                    base.Update(deltaSeconds, performer, world);
                }
            }
            else
            {
                UpdateFinder(deltaSeconds, performer, world);
            }
        }

        public override void Reverse(Acting performer, ActivityInteractable world)
        {
            world.Warfare.RemoveMeleeReservationFor(performer.UniqueId);
            base.Reverse(performer, world);
        }

        public override void Reset()
        {
            finder = null;
            base.Reset();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            // Without a running finder, the map volume is returned as the estimate.
            if (finder == null) return ((Tools.ToolInteractable)inWorld).Size.Volume();

            return finder.EstimatedUpdatesRemaining(performer, inWorld);
        }

        protected override void FinishedTraverseRoute(Acting performer, bool successfully, ActivityInteractable world)
        {
            world.Warfare.RemoveMeleeReservationFor(performer.UniqueId);
            base.FinishedTraverseRoute(performer, successfully, world);
        }

        /// <summary>
        /// Releases the actor's reservation, then keeps target neighbours that are either the
        /// actor's own uncrowded cell or unoccupied, and not reserved according to
        /// IsMeleeReservationAt. These are sorted nearest first by squared distance and given to
        /// the new finder, which is updated at once; with no candidate, the traversal fails.
        /// </summary>
        void ReRouteToTarget(FixedPoint deltaSeconds, Acting performer, List<Location> targetAdjacents, ActivityInteractable world, Func<List<Location>, FindFirstRouteToClosestInCluster> makeRouteFinder)
        {
            var rerouteDestinations = new List<Location>();

            world.Warfare.RemoveMeleeReservationFor(performer.UniqueId);
            foreach (var location in targetAdjacents)
            {
                if (((location == performer.Location && !world.IsCrowded(location))
                    || !world.IsLocationOccupied(location))
                    && !world.Warfare.IsMeleeReservationAt(location, performer.UniqueId))
                {
                    rerouteDestinations.Add(location);
                }
            }

            if (rerouteDestinations.Count > 0)
            {
                rerouteDestinations = rerouteDestinations.OrderBy(location => Location.EuclidDistanceSquared(performer.Location, location)).ToList();

                finder = makeRouteFinder(rerouteDestinations);
                UpdateFinder(deltaSeconds, performer, world);
            }
            else
            {
                FinishedTraverseRoute(performer, false, world);
            }
        }

        void UpdateFinder(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            finder.Update(deltaSeconds, performer, world);

            if (finder.IsComplete)
            {
                if (finder.DidSucceed)
                {
                    // The last cell of the finder's route is the chosen standing cell.
                    var destination = finder.Route.Last();

                    // someone beat us to the location, try to look for another, avoiding where we are because we're on the edge of their target area
                    if (world.Warfare.IsMeleeReservationAt(destination, performer.UniqueId))
                    {
                        var targetLocation = targetLocationFunc();
                        var targetAdjacents = world.AllNeighboursFor(targetLocation);

                        Func<List<Location>, FindFirstRouteToClosestInCluster> makeRouteFinder;
                        // A squared distance below 16 means under 4 cells in straight-line
                        // distance, and there the combat finder replaces the cluster finder.
                        if (Location.EuclidDistanceSquared(performer.Location, targetLocation) < 16)
                        {
                            // FindCombatRouteAroundHostile fits this delegate's return type, so it
                            // derives from FindFirstRouteToClosestInCluster.
                            makeRouteFinder = destinations => new FindCombatRouteAroundHostile(() => destinations);
                        }
                        else
                        {
                            makeRouteFinder = destinations => new FindFirstRouteToClosestInCluster(() => destinations);
                        }

                        ReRouteToTarget(deltaSeconds, performer, targetAdjacents, world, makeRouteFinder);
                    }
                    else
                    {
                        // The cell is claimed before the route is adopted, so later
                        // IsMeleeReservationAt checks, including those in ReRouteToTarget, can see
                        // it. The route is captured so that routeFunc stays fixed after finder is
                        // cleared.
                        world.Warfare.AddMeleeReservationAt(destination, performer.UniqueId);
                        var newRoute = finder.Route;
                        progress = 0;
                        stepProgress = FixedPoint.Zero;
                        routeFunc = () => newRoute;

                        finder = null;
                    }
                }
                else
                {
                    // A finder that fails ends the traversal unsuccessfully, which also releases
                    // the reservation.
                    FinishedTraverseRoute(performer, false, world);
                }
            }
        }
    }
}
