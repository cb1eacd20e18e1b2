/*
 * Builds a job in which an agent finds the nearest agent whose effective Performed skill exceeds
 * the performer's Aesthetics by more than Skill.Average. The agent walks beside them, confirms it
 * is close, and starts a conversation asking for a song about history. Each later step reads
 * locate.LocatedAgent through a lambda, so the target is the agent found at run time, at its
 * current Location.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Conversations.Statements;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    class SeakEntertainmentJobFactory : JobCreating
    {
        public bool IsPerformedFromAdjacent => true;

        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            List<Activity> activities = new List<Activity>();

            // The test is on a difference: with a skill of 8 and Aesthetics of 3 the margin is 5,
            // which passes only if Skill.Average is below 5.
            var locate = new LocateNearestAgent((agent, performer) => agent.EffectiveSkill(AgentSkills.Performed) - ((performer as Agent).Aesthetics) > Skill.Average);
            var routeFinder = new FindFirstRouteToJobAdjacent(() => locate.LocatedAgent.Location, false);
            var move = new TraverseRoute(() => locate.LocatedAgent.Location, () => routeFinder.Route);
            var confirmLocation = new CheckInVicinity(() => locate.LocatedAgent.Location, routeFinder);
            // The statements are built when the lambda runs, with the performer passed in, so
            // Greeting and EntertainmentRequest name the performer and whichever agent was
            // located.
            var talk = new StartConversation(() => locate.LocatedAgent, (performer) => new List<Statement>{new Greeting(performer, locate.LocatedAgent), new EntertainmentRequest(performer, CultureTraits.Song, CultureTraits.History)});
            
            activities.Add(locate);
            activities.Add(routeFinder);
            activities.Add(move);
            activities.Add(confirmLocation);
            activities.Add(talk);

            return new Job(tribeId: jobGroup.TribeId,
                "Asked for a song about our history",
                "no one would sing for them",
                priority: priority,
                activities: activities,
                maxRetries: 3,
                JobIndicatorId.Entertainment);
        }
    }
}
