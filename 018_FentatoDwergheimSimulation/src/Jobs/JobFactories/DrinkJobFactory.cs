/*
 * Builds a drinking job from two activity sequences passed to Job in order. The first uses a
 * potable item: it checks the agent's pockets, then locates, fetches and drinks one from the
 * world. The second locates a water source, walks there and drinks from it. Route and traverse
 * steps read their target through lambdas, so they see a locate's goal only after that locate has
 * run.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal sealed class DrinkJobFactory : JobCreating
    {
        public bool IsPerformedFromAdjacent => false;

        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {

            var pickUpActivites = new List<Activity>();
            // Provision.Anything leaves the choice to the Potable predicate alone.
            var locate = new LocateItem(item => item.Is(ItemFlags.Potable), Provision.Anything);
            var findRoute = new FindRoute(() => locate.GoalLocation);
            var goTo = new TraverseRoute(() => locate.GoalLocation, () => findRoute.Route);
            var pickUp = new PickupItem(item => item.Is(ItemFlags.Potable));
            var drink = new DrinkPotableItem();
            // Put first so carried items are checked before any search; it gets the same Potable
            // test and the drink step.
            var pocketCheck = new CheckPockets(item => item.Is(ItemFlags.Potable), drink);
            pickUpActivites.Add(pocketCheck);
            pickUpActivites.Add(locate);
            pickUpActivites.Add(findRoute);
            pickUpActivites.Add(goTo);
            pickUpActivites.Add(pickUp);
            pickUpActivites.Add(drink);

            var drinkFromSourceActivites = new List<Activity>();
            var locateSource = new LocateWaterSource();
            var findRouteToSource = new FindRoute(() => locateSource.GoalLocation);
            var goToSource = new TraverseRoute(() => locateSource.GoalLocation, () => findRouteToSource.Route);
            var drinkFromSource = new DrinkFromWaterSource(() => locateSource.GoalLocation);

            drinkFromSourceActivites.Add(locateSource);
            drinkFromSourceActivites.Add(findRouteToSource);
            drinkFromSourceActivites.Add(goToSource);
            drinkFromSourceActivites.Add(drinkFromSource);

            var altJobs = new List<List<Activity>>{pickUpActivites, drinkFromSourceActivites};
            // Takes the caller's priority as given.
            return new Job(jobGroup.TribeId, "Drink", "Could not find anything to drink", priority, altJobs, 3, JobIndicatorId.Drink);
        }
    }
}
