/*
 * Runs the base route search with a short-range finder from the shared pool, steered by a
 * navigator built from the world that avoids occupied tiles. The finder is returned to the same
 * pool on cleanup.
 */
using System;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using static Fentato.Dwergheim.Simulation.AI.RouteFinderPools;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class FindRouteAround : FindRouteBase
    {
        internal FindRouteAround(Func<Location> destinationFunc) : base(destinationFunc)
        {
        }


        protected override RouteFinding<Location> CreateRouteFinder(Acting performer, ActivityInteractable world)
        {
            // GoIdle puts the pooled finder into its idle state before the first search. A pool
            // entry of the wrong type yields null, and the base then fails the activity.
            if (ShortRouteFinderPool.New() is ShortRouteFinder network)
            {
                network.Network = new OccupiedAvoidingNavigator(world);
                network.GoIdle();
                return network;
            }

            return null;
        }


        protected override void DestroyRouteFinder(RouteFinding<Location> routeFinder)
        {
            ShortRouteFinderPool.Delete((ShortRouteFinder) routeFinder);
        }
    }
}
