/*
 * Builds a one-retry melee job against whatever is hostile to, or an enemy of, the tribe at the
 * given location. The agent finds a route into melee range, follows it, then attacks. Any agent
 * meets the requirements.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal class MeleeJobFactory : JobCreating
    {
        public bool IsPerformedFromAdjacent => true;

        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            // hostile may be null, and the route lambdas then fall back to the job location. They
            // read hostile's Location on each call, while the melee step always receives this same
            // reference.
            var hostile = world.HostileToOrEnemyOfTribeAt(at, jobGroup.TribeId);

            var routeFinder = new FindFirstRouteToMelee(() => hostile?.Location ?? at);
            var followRoute =
                new TraverseRouteToMeleeTarget(() => hostile?.Location ?? at, () => routeFinder.Route);

            var melee = new MeleeActivity(_ => hostile);
            var activities = new List<Activity>
            {
                routeFinder,
                followRoute,
                melee
            };

            return new Job(
                jobGroup.TribeId,
                "Melee!",
                "Failed to melee",
                priority,
                activities,
                maxRetries: 1,
                jobIndicator: JobIndicatorId.Sword,
                (_, __) => true,
                at);
        }
    }
}
