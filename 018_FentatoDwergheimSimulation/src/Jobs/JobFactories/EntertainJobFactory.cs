/*
 * Builds an entertainment job: locate the nearest agent, find a route to a tile next to it, walk
 * that route, check the agent is near, then entertain. Every target location is read from the
 * located agent when it is needed, so the steps after the locate work from where that agent stands
 * at that moment.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal class EntertainJobFactory : JobCreating
    {
        /// <summary>
        /// True because the route built below ends beside the located agent rather than on its
        /// tile.
        /// </summary>
        public bool IsPerformedFromAdjacent => true;

        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            var activities = new List<Activity>();

            var locateEntertainer = new LocateNearestAgent();
            var routeToAdjacent =
                new FindFirstRouteToJobAdjacent(() => locateEntertainer.LocatedAgent.Location, false);
            var followRouteToJobAdjacent =
                new TraverseRoute(() => locateEntertainer.LocatedAgent.Location, () => routeToAdjacent.Route);

            // The vicinity check receives the route finder as well as the target's current
            // location.
            var vicinityCheck =
                new CheckInVicinity(
                    () => locateEntertainer.LocatedAgent.Location,
                    routeToAdjacent);
            var entertain = new Entertain();
            activities.Add(locateEntertainer);
            activities.Add(routeToAdjacent);
            activities.Add(followRouteToJobAdjacent);
            activities.Add(vicinityCheck);
            activities.Add(entertain);

            return new Job(
                jobGroup.TribeId,
                "Entertain",
                "Failed to entertain",
                priority,
                activities,
                maxRetries: 3,
                jobIndicator: JobIndicatorId.Play);
        }
    }
}
