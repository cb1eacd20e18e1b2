/*
 * Builds a sowing job at at for agents with the Cultivating responsibility and Speed of at least
 * FixedPoint.One. The crop comes from the first provision. The agent locates matching seeds near
 * at, routes and walks there, picks them up, then routes and walks to the farm. There it checks
 * for an Agricultural tool and sows the provision's Material. Two CheckPockets steps are given
 * later activities of the same list, routeToFarm and sowSeeds, as their targets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    class SowSeedsJobFactory : JobCreating
    {
        public bool IsPerformedFromAdjacent => false;
        
        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            bool MeetsRequirementsFunc(Agent agent, Location a) => agent.HasResponsibility(ResponsibilityFlags.Cultivating) && agent.Speed >= FixedPoint.One;
            
            var activities = new List<Activity>();

            // This provision drives item matching, seed location, the sown Material and the job's
            // name below.
            var cropProvision = jobGroup.Provisions.FirstOrDefault();
            
            // Each call returns a new delegate over the same captured provision, so the locate,
            // pick-up and pocket checks all test the same rule.
            Func<Item, bool> MeetsCropProvision() => item => item.MeetsProvision(cropProvision);

            var locateSeeds = new LocateItem(MeetsCropProvision(), cropProvision, at);
            var routeToSeeds = new FindRoute(() => locateSeeds.GoalLocation);
            var goToSeeds = new TraverseRoute(() => locateSeeds.GoalLocation, () => routeToSeeds.Route);
            var pickUpSeeds = new PickupItem(MeetsCropProvision());
            
            var routeToFarm = new FindRoute(() => at);
            
            var checkSeedPocket = new CheckPockets(MeetsCropProvision(), routeToFarm);
            
            var goToFarm = new TraverseRoute(() => at, () => routeToFarm.Route);
            
            var sowSeeds = new SowSeeds(at, cropProvision.Material);
            
            var checkFarmToolPocket = new CheckPockets(item => item.Can(ItemFlags.Agricultural), sowSeeds);
            
            // The seed pocket check is added ahead of the steps that fetch seeds, while its target
            // routeToFarm is added later.
            activities.Add(checkSeedPocket);
            activities.Add(locateSeeds);
            activities.Add(routeToSeeds);
            activities.Add(goToSeeds);
            activities.Add(pickUpSeeds);
            activities.Add(routeToFarm);
            activities.Add(goToFarm);
            activities.Add(checkFarmToolPocket);
            activities.Add(sowSeeds);

            // The title and failure text share this name: if PluralOf returns "Carrots", they read
            // "Sow carrots" and "Failed to sow carrots".
            var cropName = Words.PluralOf(cropProvision.Material).ToLower();
            var failureText = $"Failed to sow {cropName}";
            
            // Passes ItemFlags.Agricultural after at and allows three retries.
            return new Job(tribeId: jobGroup.TribeId, $"Sow {cropName}", failureText, priority: priority, activities: activities, maxRetries: 3, JobIndicatorId.PlantingSeeds, MeetsRequirementsFunc, at, ItemFlags.Agricultural);
        }
    }
}
