/*
 * Builds a floor-removal job at at for agents with the Mining responsibility and Speed of at least
 * FixedPoint.One. The agent goes beside the site, checks for items on it, steps onto it to haul
 * Earth and Rock items away, and returns beside it. It then asks actors to move away, checks its
 * pockets for a tool that can mine earth, and mines. Each route finder hands its Route to the
 * following TraverseRoute through a lambda, so every traverse has its own finder.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Conversations;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    class RemoveFloorJobFactory : JobCreating
    {
        public bool IsPerformedFromAdjacent => true;
        
        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            bool MeetsRequirementsFunc(Agent agent, Location a) => agent.HasResponsibility(ResponsibilityFlags.Mining) && agent.Speed >= FixedPoint.One;
            
            List<Activity> activities = new List<Activity>();

            // Read once here and given to both adjacent route finders.
            var navigationBlocking = jobGroup.WillBlockNavigation;
            var routeToRemoveFloorFrom = new FindFirstRouteToJobAdjacent(() => at, navigationBlocking);
            var moveToRemoveFloorFrom = new TraverseRoute(() => at, () => routeToRemoveFloorFrom.Route);
            
            var routeToRemoveFloorSite = new FindRoute(() => at); 
            var moveToRemoveFloorSite = new TraverseRoute(() => at, () => routeToRemoveFloorSite.Route);
            
            var haulItemsAway = new MoveItemsAway(at, ItemFlags.Earth | ItemFlags.Rock);
            
            // A separate finder, so this leg gets its own Route instead of reusing the one
            // computed for the first approach.
            var routeToMineFromToComplete = new FindFirstRouteToJobAdjacent(() => at, navigationBlocking);
            var moveToMineFromToComplete = new TraverseRoute(() => at, () => routeToMineFromToComplete.Route);

            var mineEarth = new MineEarth(at, jobGroup.ToolId, ThingId.Null);
            // CheckPockets and CheckAnyItemsAt are handed the same instances, mineEarth and
            // askActorsToMoveAway, that are added to the activity list later.
            var carryToolForExactLocation = new CheckPockets(item => item.CanMineEarth, mineEarth);
            var askActorsToMoveAway = new AskActorsToMoveAway(at, 1);
            var checkItemsAtExactLocation = new CheckAnyItemsAt(at, askActorsToMoveAway);
            
            activities.Add(routeToRemoveFloorFrom);
            activities.Add(moveToRemoveFloorFrom);
            activities.Add(checkItemsAtExactLocation);
            activities.Add(routeToRemoveFloorSite);
            activities.Add(moveToRemoveFloorSite);
            activities.Add(haulItemsAway);
            activities.Add(routeToMineFromToComplete);
            activities.Add(moveToMineFromToComplete);
            activities.Add(askActorsToMoveAway);
            activities.Add(carryToolForExactLocation);
            activities.Add(mineEarth);

            const string failureText = "Failed to remove a floor";

            // Passes ItemFlags.Mining after at and allows three retries.
            return new Job(tribeId: jobGroup.TribeId,
                "Remove Floor",
                failureText,
                priority: priority,
                activities: activities,
                maxRetries: 3,
                JobIndicatorId.MineFloor,
                MeetsRequirementsFunc,
                at,
                ItemFlags.Mining);
        }
    }
}
