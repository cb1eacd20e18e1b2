/*
 * Builds a flee job for one specific agent, taken from the group's first provision. It checks for
 * hostile animals within earshot of the job location, finds a route away from them and follows it,
 * ending in a no-op step. Only that agent can take the job, and only while its Speed is at least
 * one.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal class FleeJobFactory : JobCreating
    {
        internal FleeJobFactory() { }

        public bool IsPerformedFromAdjacent => false;

        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            // Provisions must hold at least one entry, since First throws
            // InvalidOperationException on an empty sequence. The provision's Item is compared
            // with agent ids later.
            var fleeingAgent = jobGroup.Provisions.First().Item;
            bool IsHostile(Animal animal, Agent agent) => animal.IsHostileTo(agent);

            var noOp = new NoOpActivity();
            // The range is 1.5 plus the location's pseudo-random value for this tick divided by 7.
            // A value of 7 gives 7/7 + 1.5 = 2.5, and 0 gives 1.5.
            var range = (FixedPoint.FromInt(at.FourBitPseudoRandom((byte)world.RandomForTick)) /
                        FixedPoint.FromInt(7)) +
                        FixedPoint.FromFloat(1.5f);

            IEnumerable<Location> dangerousAnimalsInEarshot(Location location, ActivityInteractable wrld)
            {
                // If the fleeing agent no longer exists, no dangers are reported. The query is
                // lazy, so hostility is tested when the result is enumerated.
                var agent = world.Agents.AgentById(fleeingAgent);
                if (agent == null)
                {
                    return new List<Location>();
                }

                return from animal in world.Fauna.WithinEarshot(at, world)
                    where IsHostile(animal, agent)
                    select animal.Location;
            }

            // noOp is given to CheckForDangers and also closes the activity list.
            var checkForDangers = new CheckForDangers(range, dangerousAnimalsInEarshot, noOp);
            var fleeFromDangers = new FindRouteAwayFrom(() => checkForDangers.Dangers);
            var followRoute = new TraverseRoute(
                () => fleeFromDangers.FirstDestination,
                () => fleeFromDangers.Route,
                1);

            var activities = new List<Activity>
            {
                checkForDangers,
                fleeFromDangers,
                followRoute,
                noOp
            };
            return new Job(
                jobGroup.TribeId,
                "Flee!",
                "Unable to flee",
                priority,
                activities,
                maxRetries: 2,
                jobIndicator: JobIndicatorId.Panic,
                (agent, _) => agent.Id == fleeingAgent && agent.Speed >= FixedPoint.One,
                at);
        }
    }
}
