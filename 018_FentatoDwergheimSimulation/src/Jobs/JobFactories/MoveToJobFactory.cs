/*
 * Builds a job that sends the agent named by the first provision either to at or to a cell beside
 * it. IsPerformedFromAdjacent decides which, and the internal constructor defaults it to true. The
 * flag picks both the route activity and the title, and TraverseRoute reads the chosen finder's
 * Route lazily.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    class MoveToJobFactory : JobCreating
    {
        public bool IsPerformedFromAdjacent { get; private set; }
        
        internal MoveToJobFactory(bool isPerformedFromAdjacent = true)
        {
            IsPerformedFromAdjacent = isPerformedFromAdjacent;
        }
        
        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            // First throws on empty Provisions; this Item is compared with agent.Id in the
            // requirement passed to Job.
            var agentToMove = jobGroup.Provisions.First().Item;

            List<Activity> activities = new List<Activity>();

            RouteProvidingActivity routeTo;

            // FindRoute targets at itself. FindFirstRouteToJobAdjacent targets a neighbouring cell
            // and gets false as its second argument, where RemoveFloorJobFactory passes
            // WillBlockNavigation.
            if (!IsPerformedFromAdjacent)
            {
                routeTo = new FindRoute(() => at);
            }
            else
            {
                routeTo = new FindFirstRouteToJobAdjacent(() => at, false);
            }
            
            var moveTo = new TraverseRoute(() => at, () => routeTo.Route);

            activities.Add(routeTo);
            activities.Add(moveTo);

            const string failure = "Unable to reach destination";
            // For example, new MoveToJobFactory() gives "Move next to" and new
            // MoveToJobFactory(false) gives "Move to".
            var title = IsPerformedFromAdjacent ? "Move next to" : "Move to";

            return new Job(tribeId: jobGroup.TribeId,
                title,
                failure,
                priority: priority,
                activities: activities,
                maxRetries: 2,
                JobIndicatorId.MoveTo,
                (agent, a) => agent.Id == agentToMove && agent.Speed >= FixedPoint.One,
                at);
        }
    }
}
