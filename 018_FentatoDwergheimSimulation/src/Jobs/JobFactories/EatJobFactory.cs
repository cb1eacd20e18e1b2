/*
 * Builds an eating job as an ordered list of activities. The agent first checks its own pockets
 * for something edible. Otherwise it locates any edible item, finds and follows a route to it,
 * picks it up and eats it. The job is created with three retries and the Eat indicator.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal class EatJobFactory : JobCreating
    {
        public bool IsPerformedFromAdjacent => false;

        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            var activities = new List<Activity>();

            // The same edibility test is shared by the locate, pickup and pocket-check steps, so
            // all three agree on what counts as food.
            bool isItemSatisfied(Item entity) => entity.IsEdible;
            var provision = Provision.Anything;
            var locateFoodAt = new LocateItem(isItemSatisfied, provision);
            // These lambdas read GoalLocation and Route when invoked, not when built, so each
            // later activity sees what the earlier one produced once it has run; this is why the
            // list order below matters.
            var routeToFood = new FindRoute(() => locateFoodAt.GoalLocation);
            var followRoute = new TraverseRoute(() => locateFoodAt.GoalLocation, () => routeToFood.Route);
            var takeFood = new PickupItem(isItemSatisfied);
            var eat = new EatFood();
            // CheckPockets is handed the eat activity itself and is added first, ahead of the
            // search steps.
            var checkPockets =
                new CheckPockets(
                    item => isItemSatisfied(item),
                    eat);
            activities.Add(checkPockets);
            activities.Add(locateFoodAt);
            activities.Add(routeToFood);
            activities.Add(followRoute);
            activities.Add(takeFood);
            activities.Add(eat);

            return new Job(
                jobGroup.TribeId,
                "Eat",
                "Could not find anything to eat",
                priority,
                activities,
                maxRetries: 3,
                jobIndicator: JobIndicatorId.Eat);
        }
    }
}
