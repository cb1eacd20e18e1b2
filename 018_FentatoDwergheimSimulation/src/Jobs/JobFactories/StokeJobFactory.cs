/*
 * Builds the job that feeds a workshop's stove. The job first finds an item that has the ash flag
 * and is made of one of the workshop template's fuel materials. It then routes to that item, picks
 * it up, routes to the workshop's work location and stokes it. The steps run in list order. Later
 * steps read the item's location and the computed routes through lambdas, because these are only
 * known once the earlier activities have run. Agents qualify if they hold the pyrotechnician
 * responsibility, have science within the workshop's skill band, and have speed of at least one.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal class StokeJobFactory : JobCreating
    {
        internal static readonly StokeJobFactory Instance = new StokeJobFactory();

        public bool IsPerformedFromAdjacent => false;

        public Workable MakeJob(
            JobGroup jobGroup,
            Location at,
            int priority,
            ActivityInteractable world
        )
        {
            var workshop = world.BuildingAt(at).Workshop;
            var workLocation = workshop.WorkLocation();
            // The template is looked up by the workshop's id. Its fuel materials drive both the
            // item search and the pickup and stoke filters.
            var template = WorkshopTemplate.Templates[workshop.Id];
            var fuel = template.Fuel;
            bool itemRequired(Entities.Items.Item item) => item.Is(ItemFlags.Ash) && item.IsMadeOfAny(fuel);

            var locate = new LocateItem(itemRequired, new Provision(ItemFlags.Ash) { MaterialFlags = fuel }, at);
            // The goal is read through a lambda so the route uses the location `locate` finds when
            // it runs, not one fixed at build time.
            var routeToItem = new FindRoute(() => locate.GoalLocation);
            var goToItem = new TraverseRoute(() => locate.GoalLocation, () => routeToItem.Route);
            var pickup = new PickupItem(item => itemRequired(item));

            var routeToWorkshop = new FindRoute(() => workLocation);
            var goToWorkshop = new TraverseRoute(() => workLocation, () => routeToWorkshop.Route);
            var stoke = new StokeStove(item => itemRequired(item), workLocation);

            var activities = new List<Activity> { locate, routeToItem, goToItem, pickup, routeToWorkshop, goToWorkshop, stoke };

            return new Job(
                jobGroup.TribeId,
                $"Stoke {workshop.Name}",
                $"Could not stoke {workshop.Name}",
                workshop.Priority.ToJobPriority(),
                activities,
                2,
                Shared.JobIndicatorId.ForgeStoking,
                (agent, _) => agent.HasResponsibility(ResponsibilityFlags.Pyrotechnician)
                            && agent.Science >= Skill.ValueFromSkillLevel[(int)workshop.MinWorkerSkill]
                            && agent.Science <= Skill.ValueFromSkillLevel[(int)workshop.MaxWorkerSkill]
                            && agent.Speed >= MathExtensions.FixedPoint.One,
                at,
                ItemFlags.Fuel);
        }
    }
}
