/*
 * Builds a socialising job. It picks the nearest agent who is not asleep, plans a route to a spot
 * next to them, walks it, confirms they are still nearby, then starts a conversation with them.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal class ConverseJobFactory : JobCreating
    {
        public bool IsPerformedFromAdjacent => true;
        
        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            var steps = new List<Activity>();
            
            var locateAgent = new LocateNearestAgent((agent, performer) => !agent.IsSleeping);
            // This step and every one after it read LocatedAgent through a lambda, so they use the
            // agent's position at the moment each step runs, after LocateNearestAgent has chosen
            // the agent.
            var routeToAgent = new FindFirstRouteToJobAdjacent(() => locateAgent.LocatedAgent.Location, false);
            var travelToAgent = new TraverseRoute(() => locateAgent.LocatedAgent.Location, () => routeToAgent.Route);
            var checkNearAgent = new CheckInVicinity(() => locateAgent.LocatedAgent.Location, routeToAgent);
            var initiateConversation = new StartConversation(() => locateAgent.LocatedAgent);
            
            steps.Add(locateAgent);
            steps.Add(routeToAgent);
            steps.Add(travelToAgent);
            steps.Add(checkNearAgent);
            steps.Add(initiateConversation);
            
            // The job gets no location, eligibility check or item flag, so any agent of the tribe
            // can take it.
            return new Job(jobGroup.TribeId, "Socialise", "Couldn't find anyone to socialise with", priority, steps, 
                3, JobIndicatorId.Talk);
        }
    }
}
