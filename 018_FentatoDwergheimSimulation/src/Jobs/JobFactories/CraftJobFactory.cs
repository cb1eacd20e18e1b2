/*
 * Builds a crafting job at a workshop from a job group whose first provision names the product and
 * whose remaining provisions name the ingredients. Each ingredient becomes a provision plus two
 * predicates, and a metal ingredient of a large bar becomes one such entry per refining path. The
 * entries drive a fixed activity order: every ingredient slot is located first, then each item is
 * fetched and dropped at the workshop's work location, then the worker walks to the job location
 * and runs the craft step. The workshop template's tool decides the title and item flag, and the
 * agent filter checks responsibility, skill range and speed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Tools;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal sealed class CraftJobFactory : JobCreating
    {
        /// <summary>
        /// Shared instance; the class has no other fields, so one object serves every call.
        /// </summary>
        internal static readonly CraftJobFactory Instance = new();

        public bool IsPerformedFromAdjacent => false;

        public Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world)
        {
            // Provision zero carries the product to craft; the ingredients are the provisions
            // after it.
            var item = jobGroup.Provisions[0].Item;

            var provisions = jobGroup.Provisions.Skip(1);
            var expandedProvisions = new List<Provision>();
            // Items flagged GoalItem or OwnEquipped are never used; ValidAltMat also rejects items
            // made of any material carrying MaterialFlags.Category.
            bool ValidItem(Entities.Items.Item item) => !item.Is(ItemFlags.GoalItem) && !item.Is(ItemFlags.OwnEquipped);
            bool ValidAltMat(Entities.Items.Item item) => !item.IsMadeOfAny(MaterialFlags.Category) && ValidItem(item);
            // Parallel lists: entry n of each belongs to entry n of expandedProvisions, and the
            // Zip and enumerator walk below rely on that alignment.
            var itemRequireds = new List<Func<Entities.Items.Item, bool>>();
            var provisionRequireds = new List<Func<Entities.Items.Item, bool>>();

            var itemCount = CraftItemTemplate.Templates[item].ProductCount;
            foreach (var provision in provisions)
            {
                // Only a large bar whose ingredient is a refinable metal is expanded; every other
                // ingredient passes through unchanged.
                if (item == ThingIds.LargeBar && Material.RefinedMaterials.ContainsKey(provision.Material) && Material.Materials[(int)provision.Material].Is(MaterialFlags.Metal))
                {
                    var altMatPaths = Material.RefinedMaterials[provision.Material];
                    foreach (var altMatPath in altMatPaths)
                    {
                        var optionsNeeded = new List<Func<Entities.Items.Item, bool>>();
                        // Each refining path becomes its own provision, named by the material of
                        // the path's first option.
                        expandedProvisions.Add(new Provision(ItemFlags.Material, altMatPath.First().Material));

                        foreach (var option in altMatPath)
                        {
                            // An item satisfies the path if its id and material match any one
                            // option of the path.
                            optionsNeeded.Add(item => item.Id == option.Item && item.IsMadeOf(option.Material));
                        }

                        provisionRequireds.Add(item => optionsNeeded.Any(option => option(item)));
                        itemRequireds.Add(ValidItem);
                    }

                    // Each expanded metal multiplies the output: ProductCount 1 with a metal of 3
                    // paths gives itemCount 3, and a second such metal with 2 paths makes it 6.
                    itemCount *= altMatPaths.Count();
                }
                else
                {
                    expandedProvisions.Add(provision);
                    provisionRequireds.Add(item => item.MeetsProvision(provision));
                    itemRequireds.Add(ValidAltMat);
                }
            }

            // Joins each slot's two predicates into one that also rejects Stockpiled items. Zip is
            // deferred, so each of the two loops below enumerates it anew.
            var operations = itemRequireds.Zip(provisionRequireds, (itemNeeded, provisionNeeded) => (Func<Entities.Items.Item, bool>)(item => !item.Is(ItemFlags.Stockpiled) && itemNeeded(item) && provisionNeeded(item)));
            var createItemActivities = new List<Activity>();
            var locateItems = new List<LocateItem>();

            // Steps through expandedProvisions alongside operations, one provision per ingredient
            // slot.
            var enumerator = expandedProvisions.GetEnumerator();
            foreach (var itemRequired in operations)
            {
                enumerator.MoveNext();
                var provision = enumerator.Current;

                // The extra check skips items already claimed by other locates, so two slots
                // asking for the same kind of item end up with different items.
                var locate = new LocateItem(
                    item => itemRequired(item) && !locateItems.Select(previousLocate => previousLocate.ItemLocated).Contains(item),
                    provision,
                    at
                );
                locateItems.Add(locate);
                // Locates go ahead of all fetch steps, so every ingredient is found before the
                // first is carried.
                createItemActivities.Add(locate);
            }

            var i = 0;
            var workshop = world.BuildingAt(at).Workshop!;
            var workLocation = workshop.WorkLocation();
            var outputLocation = workshop.OutputLocation();
            // Second pass over the same slots: slot i fetches the item found by locateItems[i] and
            // carries it to the work location.
            foreach (var itemRequired in operations)
            {
                var locate = locateItems[i];
                var routeToItem = new FindRoute(() => locate.GoalLocation);
                var goToItem = new TraverseRoute(() => locate.GoalLocation, () => routeToItem.Route);
                var pickUpItem = new PickupItem(item => itemRequired(item));
                var routeToWorkshop = new FindRoute(() => workLocation);
                var goToWorkshop = new TraverseRoute(() => workLocation, () => routeToWorkshop.Route);
                // The drop passes ItemFlags.Stockpiled, the flag the slot predicate rejects.
                var dropItem = new DropItem(item => itemRequired(item), ItemFlags.Stockpiled);
                createItemActivities.Add(routeToItem);
                createItemActivities.Add(goToItem);
                createItemActivities.Add(pickUpItem);
                createItemActivities.Add(routeToWorkshop);
                createItemActivities.Add(goToWorkshop);
                createItemActivities.Add(dropItem);
                i += 1;
            }

            var routeToCraftingStation = new FindRoute(() => at);
            var goToCraftingStation = new TraverseRoute(() => at, () => routeToCraftingStation.Route);
            var workshopTemplate = WorkshopTemplate.Templates[workshop.Id];

            // Uses the first original ingredient, not the expanded list; ThingId.None when there
            // are no ingredients. It also names the material in the smelt title.
            var requiredMaterial = provisions.FirstOrDefault()?.Material ?? ThingId.None;
            // Receives the same expanded materials and predicate lists that built the fetch steps,
            // plus the scaled itemCount.
            var sustenance = new CraftItem(
                workshopTemplate.Tool,
                workshopTemplate.Responsibility,
                item,
                requiredMaterial,
                itemCount,
                expandedProvisions.Select(provision => provision.Material).ToList(),
                provisionRequireds,
                itemRequireds,
                workLocation,
                outputLocation
            );
            createItemActivities.Add(routeToCraftingStation);
            createItemActivities.Add(goToCraftingStation);
            createItemActivities.Add(sustenance);

            // Both lookups are keyed by the template; the skill feeds the agent filter and the
            // tool becomes the job indicator.
            var skill = ResponsibilityToSkillMap.Values[workshopTemplate.Responsibility];
            var tool = ToolJobIndicatorMap.Values[workshopTemplate.Tool];

            var itemFlags = ItemFlags.None;
            if (workshopTemplate.Tool == UserToolId.Tongs || workshopTemplate.Tool == UserToolId.Stoker)
            {
                // Don't count this make job, when the item is still inside.
                itemFlags = ItemFlags.Inside;
            }

            var jobTitle = $"Craft {Fentato.Dwergheim.Models.Words.NameOf(item).ToLower()}";
            var onFail = $"Could not craft {Fentato.Dwergheim.Models.Words.NameOf(item).ToLower()}";
            // Tongs jobs are titled by the input material and Stoker jobs by the workshop's name;
            // all others by the product.
            if (workshopTemplate.Tool == UserToolId.Tongs)
            {
                jobTitle = $"Smelt {Fentato.Dwergheim.Models.Words.NameOf(requiredMaterial).ToLower()}";
                onFail = $"Could not smelt {Fentato.Dwergheim.Models.Words.NameOf(requiredMaterial).ToLower()}";
            }
            else if (workshopTemplate.Tool == UserToolId.Stoker)
            {
                jobTitle = $"Stoke {workshop.Name}";
                onFail = $"Could not stoke {workshop.Name}";
            }

            // Priority comes from the workshop, not from the priority argument.
            return new Job(
                jobGroup.TribeId,
                jobTitle,
                onFail,
                workshop.Priority.ToJobPriority(),
                createItemActivities,
                2,
                tool,
                (agent, _) => {
                    // An agent qualifies only with the workshop's responsibility, a skill value
                    // between the values of the minimum and maximum worker levels inclusive, and
                    // speed of at least one in fixed point.
                    return
                        agent.HasResponsibility(workshopTemplate.Responsibility)
                        && agent.SkillValue(skill) >= Skill.ValueFromSkillLevel[(int)workshop.MinWorkerSkill]
                        && agent.SkillValue(skill) <= Skill.ValueFromSkillLevel[(int)workshop.MaxWorkerSkill]
                        && agent.Speed >= MathExtensions.FixedPoint.One;
                },
                at,
                itemFlags
            );
        }
    }
}
