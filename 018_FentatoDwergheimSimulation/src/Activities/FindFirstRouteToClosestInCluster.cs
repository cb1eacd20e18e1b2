using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Activities
{
    /// <summary>
    ///     Finds first route to any of destinations, in order. Completes when route found or there's an indication
    ///     that there might be a shorter route, but still uses first route after checking a reasonable number of
    ///     alternatives.
    /// </summary>
    internal class FindFirstRouteToClosestInCluster : FindFirstRouteToAnyInCluster
    {
        internal FindFirstRouteToClosestInCluster(Func<List<Location>> destinationsFunc) : base(destinationsFunc)
        {
        }


        protected override void CheckProgress()
        {
            if (routeFinder.DidSucceed)
            {
                // If success, but existing shortest route, then continue only if this is shorter.
                if (Route == null || Route.Count > routeFinder.Route.Count)
                {
                    route = routeFinder.Route;
                }

                routeFinder = null;
                progress++;
                // If quick succeed or checked all, then return successfully
                if (route.Count <= 3 || progress >= destinationsFunc().Count)
                {
                    Succeeded();
                }
            }
            else if (routeFinder.IsComplete)
            {
                progress++;
                if (progress >= destinationsFunc().Count)
                {
                    // A failed last candidate still succeeds when an earlier candidate gave a
                    // route.
                    if (route != null)
                    {
                        Succeeded();
                    }
                    else
                    {
                        Failed(routeFinder.FailReason);
                    }
                }

                routeFinder = null;
            }
        }
    }
}
