/*
 * Builds a job that makes one agent leave location at. A FirstSuccessful wrapper holds four
 * LocateLocation candidates, each rejecting at itself and judging cells by occupancy or crowding
 * in world. FindRoute and TraverseRoute then read the succeeding candidate's goal through lambdas.
 * Only the agent named by the first provision, with Speed of at least FixedPoint.One, meets the
 * job's requirements.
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
    class MoveAwayJobFactory : JobCreating
    {
        /// <summary>
        /// Shared single instance; the factory has no fields, so each MakeJob call builds its own
        /// activities.
        /// </summary>
        internal static readonly MoveAwayJobFactory Instance = new MoveAwayJobFactory();

        public bool IsPerformedFromAdjacent => false;
        
        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            // First throws when Provisions is empty, so callers must supply a provision whose Item
            // holds the agent's Id.
            var agentToMove = jobGroup.Provisions.First().Item;

            bool MeetsRequirementsFunc(Agent agent, Location a) => agent.Id == agentToMove && agent.Speed >= FixedPoint.One;

            List<Activity> activities = new List<Activity>();

            var locateClearEscape = new LocateLocation(location => location != at && !world.IsLocationOccupied(location));
            var locateNotCrowdedEscape = new LocateLocation(location => location != at && !world.IsCrowded(location));
            var locateFullyEmptyEscape = new LocateLocation(location => location != at && !world.IsLocationOccupied(location));
            var locateAnyUncrowdedEscape = new LocateLocation(location => location != at && !world.IsCrowded(location));

            var firstSuccess = new FirstSuccessful<LocateLocation>(
                new List<LocateLocation>
                {
                    locateClearEscape,
                    locateNotCrowdedEscape,
                    locateFullyEmptyEscape,
                    locateAnyUncrowdedEscape
                });
            
            // The goal is read only when the lambda runs, so it uses the cell chosen by whichever
            // candidate succeeded; with no SucceedingAct it falls back to Location.Anywhere.
            var routeAway = new FindRoute(() => firstSuccess.SucceedingAct?.GoalLocation ?? Location.Anywhere);
            // Reads routeAway.Route lazily as well, so this step depends on routeAway having
            // produced a route before it.
            var moveAway = new TraverseRoute(() => firstSuccess.SucceedingAct?.GoalLocation ?? Location.Anywhere, () => routeAway.Route);

            activities.Add(firstSuccess);
            activities.Add(routeAway);
            activities.Add(moveAway);

            const string failure = "Unable to move away";

            return new Job(tribeId: jobGroup.TribeId,
                "Move away",
                failure,
                priority: priority,
                activities: activities,
                maxRetries: 2,
                JobIndicatorId.MoveTo,
                MeetsRequirementsFunc,
                at);
        }
    }
}
