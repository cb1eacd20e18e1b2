/*
 * Route search for combat. It draws a short-range route finder from the shared pool, steers it
 * with a navigator that avoids hostiles around the performer, and hands it back to the same pool
 * on cleanup.
 */
using System;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using static Fentato.Dwergheim.Simulation.AI.RouteFinderPools;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class FindCombatRoute : FindRouteBase
    {
        internal FindCombatRoute(Func<Location> destinationFunc) : base(destinationFunc)
        {
        }


        protected override RouteFinding<Location> CreateRouteFinder(Acting performer, ActivityInteractable world)
        {
            // If the pool yields anything other than a ShortRouteFinder, null is returned and the
            // base Update fails the activity.
            if (ShortRouteFinderPool.New() is ShortRouteFinder network)
            {
                network.Network = new HostileAvoidingNavigator(performer, world);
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
