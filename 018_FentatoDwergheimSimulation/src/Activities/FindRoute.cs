/*
 * Runs the base route search with a region-bound route finder drawn from its shared pool. The
 * finder is given the world so it can search by regions, and it is returned to that pool on
 * cleanup.
 */
using System;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using static Fentato.Dwergheim.Simulation.AI.RouteFinderPools;

namespace Fentato.Dwergheim.Simulation.Activities
{
    /// <summary>
    ///     Finds a route by region clusters unless route is short enough.
    /// </summary>
    internal class FindRoute : FindRouteBase
    {
        internal FindRoute(Func<Location> destinationFunc) : base(destinationFunc)
        {
        }


        protected override RouteFinding<Location> CreateRouteFinder(Acting performer, ActivityInteractable world)
        {
            // Anything other than a RegionBoundRouteFinder from the pool leads to null, which the
            // base Update turns into failure.
            if (RegionBoundRouteFinderPool.New() is RegionBoundRouteFinder network)
            {
                network.World = world;
                network.GoIdle();
                return network;
            }

            return null;
        }


        protected override void DestroyRouteFinder(RouteFinding<Location> routeFinder)
        {
            RegionBoundRouteFinderPool.Delete((RegionBoundRouteFinder) routeFinder);
        }
    }
}
