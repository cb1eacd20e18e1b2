/*
 * Finds a route to some tile beside a job location. The first update only asks the world for
 * candidate positions next to the job and picks a child finder. No positions fails with NoRoute,
 * one uses a plain FindRoute, and several are tried in order through FindFirstRouteToAnyInCluster.
 * Later updates drive that child. Once it exists, success, completion, failure reason and route
 * all read through to it.
 */
using System;
using System.Collections.ObjectModel;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class FindFirstRouteToJobAdjacent : RouteProvidingActivity
    {
        private readonly Func<Location> jobLocationFunc;
        private RouteProvidingActivity finder;
        private Location jobLocation;
        /// <summary>
        /// Passed on unchanged to the world's position search.
        /// </summary>
        private bool willBlockNavigation;

        public override bool DidSucceed => finder?.DidSucceed ?? base.DidSucceed;

        public override bool IsComplete => finder?.IsComplete ?? base.IsComplete;

        /// <summary>
        /// The child's reason is used only once it has finished without success. Before that, the
        /// activity's own reason applies, such as the NoRoute set when no position was found.
        /// </summary>
        public override Provision FailReason =>
            finder?.IsComplete == true && finder?.DidSucceed == false ? finder.FailReason : base.FailReason;


        public override ReadOnlyCollection<Location> Route => finder?.Route;


        public FindFirstRouteToJobAdjacent(Func<Location> jobLocationFunc, bool willBlockNavigation = false)
        {
            this.jobLocationFunc = jobLocationFunc;
            this.willBlockNavigation = willBlockNavigation;
        }


        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            if (finder == null)
            {
                jobLocation = jobLocationFunc();
                var destinations = world.FindPositionsForJobAdjacent(jobLocation, performer, willBlockNavigation);

                if (destinations.Count == 0)
                {
                    Failed(Provision.NoRoute);
                }
                else if (destinations.Count == 1)
                {
                    finder = new FindRoute(() => destinations[0]);
                }
                else
                {
                    finder = new FindFirstRouteToAnyInCluster(() => destinations);
                }
            }
            else
            {
                finder.Update(deltaSeconds, performer, world);
            }
        }


        public override void Reset()
        {
            // The child is dropped rather than reset, so the next update recomputes the candidate
            // positions.
            finder = null;
            base.Reset();
        }


        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            if (finder == null)
            {
                // Before any child exists, the estimate runs straight to the job location itself
                // rather than to a tile beside it.
                return EstimateUpdatesFromEndpoints(performer.Location, jobLocationFunc());
            }

            return finder.EstimatedUpdatesRemaining(performer, inWorld);
        }
    }
}
