/*
 * Crafts itemCount items at a workshop from material items lying at the work location. Each update
 * collects the matching items there. It continues only if the workshop tool can be used at the
 * performer's location and exactly as many items match as materials are listed; otherwise it
 * fails. Progress grows by elapsed time scaled by the skill mapped from the workshop
 * responsibility. The duration is computed from the materials of the items actually found, while
 * the estimate uses the listed material ids. On completion it queues removal of the materials and
 * one AddItem per output, then credits the performer's skill.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.MathExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class CraftItem : BaseActivity
    {
        /// <summary>
        /// Base duration of 2400, before any per-material time is added.
        /// </summary>
        static readonly FixedPoint CraftItemBaseDuration = FixedPoint.FromInt(4 * 600);
        /// <summary>
        /// Added once for every material, on top of that material's own craft duration.
        /// </summary>
        static readonly FixedPoint CraftItemPartDuration = FixedPoint.FromInt(240);

        readonly UserToolId workshopTool;
        readonly ResponsibilityFlags workshopResponsibility;
        readonly ThingId itemToCraft;
        readonly ThingId itemMaterial;
        readonly int itemCount;
        readonly List<ThingId> materials;
        /// <summary>
        /// Each entry accepts only a Made item that passes both the item predicate and the material
        /// predicate at the same position.
        /// </summary>
        readonly IReadOnlyList<Func<Item, bool>> materialItemsExpected;
        readonly Location workLocation;
        readonly Location outputLocation;

        FixedPoint progress;

        internal CraftItem(UserToolId workshopTool, ResponsibilityFlags workshopResponsibility, ThingId itemToCraft, ThingId itemMaterial, int itemCount, List<ThingId> materials, List<Func<Item, bool>> materialsNeeded, List<Func<Item, bool>> itemsNeeded, Location workLocation, Location outputLocation)
        {
            this.workshopTool = workshopTool;
            this.workshopResponsibility = workshopResponsibility;
            this.itemToCraft = itemToCraft;
            this.itemMaterial = itemMaterial;
            this.itemCount = itemCount;
            this.materials = materials;
            // Zip pairs the two lists by position and stops at the shorter one, so extra entries
            // in either list are dropped.
            this.materialItemsExpected = itemsNeeded.Zip(materialsNeeded, (itemNeeded, materialNeeded) =>
            {
                return new Func<Item, bool>(item => item.Is(ItemFlags.Made) && itemNeeded(item) && materialNeeded(item));
            }).ToList();
            this.workLocation = workLocation;
            this.outputLocation = outputLocation;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            var materialItems = world.ItemsWithTraitsAt(workLocation, materialItemsExpected);

            // The found items are counted against the listed materials, not against the
            // predicates.
            if (Tool.Tools[(int)workshopTool].CanBeUsed(performer.Location, 0, world) && materialItems.Count == materials.Count)
            {
                ProgressCrafting(deltaSeconds, performer, world, materialItems);
            }
            else
            {
                Failed();
            }
        }

        public override void Reset()
        {
            progress = FixedPoint.Zero;
            base.Reset();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            var skill = ResponsibilityToSkillMap.Values[workshopResponsibility];
            // Adding One rounds up, as in ChopTree. Example: 100 units left at skill 2 gives 1 +
            // 50 = 51.
            var unfinishedDuration = FixedPoint.One + FixedPoint.Max(FixedPoint.Zero, EstimatedCraftDuration() - progress) / performer.EffectiveSkill(skill);
            return unfinishedDuration.IntValue;
        }

        void ProgressCrafting(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world, List<Item> materialItems)
        {
            var craftDuration = CraftDuration(materialItems);
            var skill = Models.ResponsibilityToSkillMap.Values[workshopResponsibility];

            var addedProgress = deltaSeconds * performer.EffectiveSkill(skill);
            progress += addedProgress;

            if (progress >= craftDuration)
            {
                RemoveMaterials(world, materialItems);

                for (var i = 0; i < itemCount; i++)
                {
                    var newItemState = ItemState.MakeItem(itemToCraft, itemMaterial, outputLocation);
                    // Every output takes the SubType of the first material item whose SubType is
                    // nonzero, or 0 if there is none.
                    newItemState.SubType = materialItems.FirstOrDefault(materialItem => materialItem.SubType != 0)?.SubType ?? 0;

                    var completeTransaction = new AddItem(new Item(newItemState), outputLocation);
                    Action<bool> callback = null;
                    // Only the last output's transaction carries Finished, so the activity's
                    // result is that transaction's result. With itemCount zero, no transaction and
                    // so no Finished callback is queued.
                    if (i == itemCount - 1)
                    {
                        callback = Finished;
                    }
                    world.AddItemTransaction(completeTransaction, callback);
                }

                var affectedThingIds = new List<ThingId>() { itemToCraft };
                affectedThingIds.AddRange(materialItems.Select(item => item.Material));
                // For a bundle, the first material's SubType is also credited when it is nonzero.
                if (itemToCraft == ThingId.Bundle)
                {
                    var subtype = materialItems.FirstOrDefault()?.SubType;
                    if (subtype != 0)
                        affectedThingIds.Add(materialItems[0].SubType);
                }
                performer.AffectForFinishingJob(skill, affectedThingIds, ItemFlags.None, true);
            }
        }


        void RemoveMaterials(ActivityInteractable world, List<Item> materialItems)
        {
            foreach (var materialThing in materialItems)
            {
                var removeTransaction = new RemoveItem(materialThing, workLocation);
                // The removal's result is ignored; completion depends only on the last AddItem.
                world.AddItemTransaction(removeTransaction, (removeSucceeded) => { });
            }
        }

        /// <summary>
        /// Example with two listed materials: 2400 + (240 + d1) + (240 + d2), where d is
        /// Material.CraftDurationFor of each material.
        /// </summary>
        FixedPoint EstimatedCraftDuration()
        {
            return CraftItemBaseDuration + materials.Aggregate(FixedPoint.Zero, (totalDuration, material) => totalDuration + CraftItemPartDuration + Material.CraftDurationFor(material));
        }

        /// <summary>
        /// Same formula as the estimate, but summed over the materials of the items actually found.
        /// </summary>
        FixedPoint CraftDuration(List<Item> materialItems)
        {
            return CraftItemBaseDuration + materialItems.Aggregate(FixedPoint.Zero, (totalDuration, materialItem) => totalDuration + CraftItemPartDuration + Material.CraftDurationFor(materialItem.Material));
        }
    }
}
