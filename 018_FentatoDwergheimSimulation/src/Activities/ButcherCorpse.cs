/*
 * Butchers exactly one corpse lying at a work location into the parts listed for its creature
 * type, and puts those parts at an output location. Each update requires the workshop tool to be
 * usable at the performer's location and exactly one matching corpse at the work location, and
 * fails otherwise. Progress grows by time weighted by the skill mapped from the workshop's
 * responsibility. Once the duration for that creature is reached, the corpse removal and one item
 * addition per part are queued, and the outcome of the last part's addition completes the
 * activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using MathExtensions = Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class ButcherCorpse : BaseActivity
    {
        private readonly UserToolId workshopTool;
        private readonly ResponsibilityFlags workshopResponsibility;
        private readonly ThingId creatureType;
        private readonly IReadOnlyList<System.Func<Item, bool>> animalCorpsesExpected;
        private readonly Location workLocation;
        private readonly Location outputLocation;
        private MathExtensions.FixedPoint progress;

        internal ButcherCorpse(UserToolId workshopTool,
            ResponsibilityFlags workshopResponsibility,
            ThingId creatureType,
            List<System.Func<Item, bool>> animalTypesNeeded,
            List<System.Func<Item, bool>> itemsNeeded,
            Location workLocation,
            Location outputLocation)
        {
            this.workshopTool = workshopTool;
            this.workshopResponsibility = workshopResponsibility;
            this.creatureType = creatureType;
            // Each resulting filter joins the item check and the creature-type check at the same
            // index and also requires the material-for-building flag; Zip stops at the shorter
            // list.
            animalCorpsesExpected = itemsNeeded.Zip<System.Func<Item, bool>, System.Func<Item, bool>, System.Func<Item, bool>>(animalTypesNeeded,
                (Func<Item, bool> itemNeeded, Func<Item, bool> animalTypeNeeded) =>
                {
                    return item => item.Is(ItemFlags.IsMaterialForBuilding) && itemNeeded(item) && animalTypeNeeded(item);
                }).ToList();
            this.workLocation = workLocation;
            this.outputLocation = outputLocation;
        }

        public override void Update(
            MathExtensions.FixedPoint deltaSeconds,
            Acting performer,
            ActivityInteractable world)
        {
            var materialItems = world.ItemsWithTraitsAt(workLocation, animalCorpsesExpected);
            // The tool is tested at the performer's location, while the corpse is looked for at
            // the work location.
            if (Tool.Tools[(int)workshopTool].CanBeUsed(performer.Location, ThingId.Nothing, world) &&
                materialItems.Count == 1)
            {
                ProgressButchering(deltaSeconds, performer, world, materialItems);
            }
            else
            {
                Failed();
            }
        }

        public override void Reset()
        {
            progress = MathExtensions.FixedPoint.Zero;
            base.Reset();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            ThingId skill = ResponsibilityToSkillMap.Values[workshopResponsibility];
            MathExtensions.FixedPoint estimatedDurationSeconds = EstimatedButcheringDuration();
            // The estimate uses a fixed worst case of eight parts, so it can be larger than the
            // real duration: 1800 + 8 × (180 + hide craft time), minus progress, divided by skill,
            // plus one.
            return (MathExtensions.FixedPoint.One +
                    MathExtensions.FixedPoint.Max(MathExtensions.FixedPoint.Zero,
                        estimatedDurationSeconds - progress) / performer.EffectiveSkill(skill)).IntValue;
        }

        private void ProgressButchering(MathExtensions.FixedPoint deltaSeconds,
            Acting performer,
            ActivityInteractable world,
            List<Item> materialItems)
        {
            var corpse = materialItems[0];
            // The corpse's SubType, not the creatureType field, decides which creature's parts and
            // duration are used.
            ThingId actualCreature = corpse.SubType;
            IReadOnlyList<ThingId> actualPartsReceived = CorpseParts.CreatureCorpseParts[actualCreature];
            MathExtensions.FixedPoint durationSeconds =
                ButcheringDuration(actualCreature, actualPartsReceived.Count);
            ThingId skill = ResponsibilityToSkillMap.Values[workshopResponsibility];
            progress += deltaSeconds * performer.EffectiveSkill(skill);
            if (progress >= durationSeconds)
            {
                RemoveMaterials(world, materialItems);
                for (int i = 0; i < actualPartsReceived.Count; ++i)
                {
                    // Every part is made with material Hide and tagged with the creature as its
                    // subtype.
                    ItemState itemState = ItemState.MakeItem(actualPartsReceived[i], ThingId.Hide, outputLocation);
                    itemState.SubType = actualCreature;
                    AddItem addItem = new AddItem(new Item(itemState), outputLocation);
                    // Earlier parts get no callback; only the last part's callback goes to
                    // Finished, so the activity succeeds or fails with that one addition.
                    Action<bool> onComplete = null;
                    if (i == actualPartsReceived.Count - 1)
                    {
                        // Butchering succeeds if the last one makes it in.
                        onComplete = Finished;
                    }

                    world.AddItemTransaction(addItem, onComplete);
                }

                // The list passed on holds the creature id first, then the material of each
                // matched corpse.
                var materialThingIds = new List<ThingId> { actualCreature };
                materialThingIds.AddRange(materialItems.Select(item => item.Material));
                performer.AffectForFinishingJob(skill, materialThingIds, ItemFlags.None, true);
            }
        }

        private void RemoveMaterials(ActivityInteractable world, List<Item> materialItems)
        {
            foreach (Item material in materialItems)
            {
                RemoveItem action = new RemoveItem(material, workLocation);
                world.AddItemTransaction(
                    action,
                    (bool removeSucceeded) =>
                    {
                    });
            }
        }

        private MathExtensions.FixedPoint EstimatedButcheringDuration()
        {
            // Same formula as ButcheringDuration with the part count fixed at 8.
            MathExtensions.FixedPoint maxDuration = ButcherCorpseBaseDuration +
                                                    (ButcherCorpsePartDuration +
                                                     Material.CraftDurationFor(ThingId.Hide)) *
                                                    MathExtensions.FixedPoint.FromInt(8);
            return maxDuration;
        }

        private MathExtensions.FixedPoint ButcheringDuration(ThingId actualCreature, int partsCount)
        {
            // The creature's part list, when present, replaces the count passed in; the passed
            // count is used only for creatures missing from that map.
            if (CorpseParts.CreatureCorpseParts.TryGetValue(actualCreature,
                out IReadOnlyList<ThingId> actualPartsReceived))
            {
                partsCount = actualPartsReceived.Count;
            }

            return ButcherCorpseBaseDuration + (ButcherCorpsePartDuration + Material.CraftDurationFor(ThingId.Hide)) *
                   MathExtensions.FixedPoint.FromInt(partsCount);
        }

        /// <summary>
        /// 1800 seconds of base time per corpse, since durations here are compared against
        /// accumulated deltaSeconds.
        /// </summary>
        private static readonly MathExtensions.FixedPoint ButcherCorpseBaseDuration =
            MathExtensions.FixedPoint.FromInt(30 * 60);

        /// <summary>
        /// 180 seconds per part, added to the hide crafting time for each part.
        /// </summary>
        private static readonly MathExtensions.FixedPoint ButcherCorpsePartDuration =
            MathExtensions.FixedPoint.FromInt(3 * 60);
    }
}
