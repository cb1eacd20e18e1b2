/*
 * Builds the butchering or tanning job for a workshop job group. The first provision names the
 * product, and every later provision is an ingredient the worker must fetch. The step list runs in
 * a fixed order: all LocateItem steps first, then for each ingredient a route, a trip, a pickup, a
 * trip to the workshop's work location and a drop. It ends with a trip to the job location and one
 * craft step. Later steps read their targets through lambdas, so locations and routes found by
 * earlier steps are taken when each step runs.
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
    internal class ButcheringJobFactory : JobCreating
    {
        internal static readonly ButcheringJobFactory Instance = new ButcheringJobFactory();
        
        public bool IsPerformedFromAdjacent => false;
        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            // Provisions[0] is not an ingredient. Its Item selects the product, and CorpseAnimal
            // means butchering rather than tanning. Indexing fails if Provisions is empty.
            var type = jobGroup.Provisions[0].Item;
            var provisions = jobGroup.Provisions.Skip(1).ToList();
            
            // Applies to every ingredient: an item that is discarded, or already held by an agent,
            // cannot be claimed.
            var universalRequirements = new Func<Item, bool>(item => 
                    !item.Is(ItemFlags.IsDiscarded) && !item.Is(ItemFlags.IsHeld));

            var requirementFuncs = new List<Func<Item, bool>>();
            var provisionFuncs = new List<Func<Item, bool>>();
            
            foreach (var provision in provisions)
            {
                provisionFuncs.Add(item => item.MeetsProvision(provision));
                requirementFuncs.Add(universalRequirements);
            }
            
            // Zip pairs the two equal-length lists one to one, giving one combined predicate per
            // ingredient. Each predicate also rejects IsConsumed items, which is the flag the drop
            // step below is given, so an item carrying it matches no requirement.
            var itemRequirements = requirementFuncs
                .Zip(provisionFuncs, (itemNeeded, animalTypeNeeded) =>
                    new Func<Item, bool>(item => !item.Is(ItemFlags.IsConsumed) && itemNeeded(item) && animalTypeNeeded(item)))
                .ToList();
            
            var steps = new List<Activity>();


            var locateItems = new List<LocateItem>();
            // Walks provisions in step with itemRequirements, so each LocateItem gets the
            // provision it was built from.
            var enumerator = provisions.GetEnumerator();
            
            foreach (var itemRequired in itemRequirements)
            {
                enumerator.MoveNext();
                var provision = enumerator.Current;

                // Besides its requirement, the predicate skips any item already recorded as
                // located by a step in locateItems. The list is read when the predicate runs, not
                // when it is built, so one item is not chosen for two ingredients.
                var locate = new LocateItem(item => itemRequired(item) && 
                                                    !locateItems.Select(previousLocate => previousLocate.ItemLocated).Contains(item), 
                    provision, at);


                locateItems.Add(locate);

                steps.Add(locate);
            }

            int i = 0;

            var workshop = world.BuildingAt(at).Workshop;
            var workLocation = workshop.WorkLocation();
            var outputLocation = workshop.OutputLocation();
            
            // The counter i pairs each requirement with its LocateItem by position. Each
            // ingredient adds six steps, all after every locate step.
            foreach (var itemRequired in itemRequirements)
            {
                var locate = locateItems[i];
                
                // The route and trip targets come from locate.GoalLocation at run time, once the
                // matching LocateItem has found its item.
                var routeToItem = new FindRoute(() => locate.GoalLocation);
                var travelToItem = new TraverseRoute(() => locate.GoalLocation, () => routeToItem.Route);

                var pickupItem = new PickupItem(item => itemRequired(item));
                
                var routeToWorkshop = new FindRoute(() => workLocation);
                var travelToBuilding = new TraverseRoute(() => workLocation, () => routeToWorkshop.Route);
                
                var dropItem = new DropItem(item => itemRequired(item), ItemFlags.IsConsumed);

                steps.Add(routeToItem);
                steps.Add(travelToItem);
                steps.Add(pickupItem);
                steps.Add(routeToWorkshop);
                steps.Add(travelToBuilding);
                steps.Add(dropItem);
                
                i++;
            }

            // Only the first ingredient's SubType names the animal, for both the craft step and
            // the job titles. First throws when there is no ingredient.
            var animalType = provisions.First().SubType;
            
            var routeToButchers = new FindRoute(() => at);
            var travelToButchers = new TraverseRoute(() => at, () => routeToButchers.Route);

            var workshopTemplate = WorkshopTemplate.Templates[workshop.Id];
            
            Activity craftItem;
            // A corpse is handled by ButcherCorpse for the animal type. Any other product is made
            // by CraftItem from Leather, in the count set by that product's CraftItemTemplate,
            // using the ingredients' materials.
            if (type == ThingId.CorpseAnimal)
            {
                craftItem = new ButcherCorpse(workshopTemplate.Tool, workshopTemplate.Responsibility, animalType, 
                    provisionFuncs, requirementFuncs, workLocation, outputLocation);
            }
            else
            {
                craftItem = new CraftItem(workshopTemplate.Tool, workshopTemplate.Responsibility, type, 
                    ThingId.Leather, CraftItemTemplate.Templates[type].ProductCount,
                    provisions.Select(provision => provision.Material).ToList(),
                    provisionFuncs, requirementFuncs, workLocation, outputLocation);
            }
            
            steps.Add(routeToButchers);
            steps.Add(travelToButchers);
            steps.Add(craftItem);
            
            var skill = ResponsibilityToSkillMap.Values[workshopTemplate.Responsibility];
            var toolRequirement = ToolJobIndicatorMap.Values[workshopTemplate.Tool];

            // The lowercased forms feed only the failure text; the title keeps the casing returned
            // by Words.
            var articleLower = Words.IndefiniteArticleFor(animalType).ToLower();
            var nameLower = Words.NameOf(animalType).ToLower();
            
            var name = "";
            var failureActive = "";

            if (type == ThingId.CorpseAnimal)
            {
                // PlaceholderAnimal gets generic wording with no animal name.
                if (animalType == ThingId.PlaceholderAnimal)
                {
                    name = "Butcher animal";
                    failureActive = "Could not butcher anything";
                }
                else
                {
                    name = "Butcher " + Words.IndefiniteArticleFor(animalType) + " " + Words.NameOf(animalType);
                    failureActive = "Could not butcher " + articleLower + " " + nameLower;
                }
            }
            else
            {
                if (animalType == ThingId.PlaceholderAnimal)
                {
                    name = "Tan hide";
                    failureActive = "Could not tan a hide";
                }
                else
                {
                    name = "Tan " + Words.IndefiniteArticleFor(animalType) + " " + Words.NameOf(animalType) + " hide";
                    failureActive = "Could not tan " + articleLower + " " + nameLower + " hide";
                }
            }

            // Priority comes from the workshop, not from the priority argument. An agent qualifies
            // only with the workshop's responsibility, a skill value inside the inclusive range
            // between the workshop's minimum and maximum skill levels, and a Speed of at least
            // one.
            return new Job(jobGroup.TribeId, name, failureActive, workshop.Priority.ToJobPriority(), 
                steps, 2, toolRequirement, new Func<Agent, Location, bool>((agent, _) => 
                    agent.HasResponsibility(workshopTemplate.Responsibility) &&
                    agent.SkillValue(skill) >= Skill.ValueFromSkillLevel[(int)workshop.MinWorkerSkill] &&
                    agent.SkillValue(skill) <= Skill.ValueFromSkillLevel[(int)workshop.MaxWorkerSkill] &&
                    agent.Speed >= FixedPoint.One), 
                at, ItemFlags.IsAutoJob);
        }
    }
}
