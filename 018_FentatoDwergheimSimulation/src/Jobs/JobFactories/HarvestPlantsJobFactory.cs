/*
 * Builds a harvesting job on the plant's own tile: route to it, walk there, check pockets for a
 * container, then harvest. The job demands Container equipment. It accepts only agents with the
 * Gather responsibility whose Speed and Farming are both at least one.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal class HarvestPlantsJobFactory : JobCreating
    {
        public bool IsPerformedFromAdjacent => false;

        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            // The location parameter is ignored; eligibility depends only on the agent.
            bool meetsRequirementsFunc(Agent agent, Location a) =>
                agent.HasResponsibility(ResponsibilityFlags.Gather) &&
                agent.Speed >= FixedPoint.One &&
                agent.Farming >= FixedPoint.One;

            var activities = new List<Activity>();

            // Route and traversal target the fixed job location, matching IsPerformedFromAdjacent
            // being false.
            var routeToHarvest = new FindRoute(() => at);
            var followRoute = new TraverseRoute(() => at, () => routeToHarvest.Route);
            var harvest = new Harvest(at);
            // The pocket check looks for a container, not for produce, and is given the harvest
            // step. It runs after arrival and before harvesting.
            var checkPockets =
                new CheckPockets(
                    item => item.Can(ItemFlags.Container),
                    harvest);
            activities.Add(routeToHarvest);
            activities.Add(followRoute);
            activities.Add(checkPockets);
            activities.Add(harvest);

            return new Job(
                jobGroup.TribeId,
                "Harvest",
                "Failed to harvest",
                priority,
                activities,
                maxRetries: 3,
                jobIndicator: JobIndicatorId.Arrow,
                meetsRequirementsFunc,
                location: at,
                requiredEquipment: ItemFlags.Container);
        }
    }
}
