/*
 * Chops down the tree at a fixed location over many updates. Each update checks that the chop tool
 * can still be used there and fails if it cannot. Otherwise progress grows by elapsed time scaled
 * by the performer's Forestry skill, and a chop sound plays every 40 progress units. When progress
 * first reaches the chop duration of the tree's material, a HarvestPlant transaction is queued.
 * Its callback adds the harvested items, applies job effects to the performer and finishes the
 * activity with the transaction's result.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Flora;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.Dwergheim.Simulation.Transactions;
using Fentato.Dwergheim.Simulation.Transactions.FloraTransactions;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.MathExtensions;
using System;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class ChopTree : BaseActivity
    {
        readonly Location location;
        readonly Tool tool;
        /// <summary>
        /// Skill-scaled chopping time so far, compared against Material.ChopDurationFor of the
        /// tree's material.
        /// </summary>
        FixedPoint progress;
        /// <summary>
        /// Progress value at which the next chop sound plays. It advances in steps of 40.
        /// </summary>
        FixedPoint chopSoundTime;

        public override bool IsIdle => false;

        public ChopTree(Location at)
        {
            this.location = at;
            this.tool = new ChopTreesTool();
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            if (tool.CanBeUsed(location, 0, world))
            {
                ProgressChopping(deltaSeconds, performer, world);
            }
            else
            {
                Failed();
            }
        }

        public override void Reset()
        {
            progress = FixedPoint.Zero;
            chopSoundTime = FixedPoint.Zero;
            base.Reset();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {

            // Adding One rounds the estimate up, so it never drops to zero before the tree falls.
            // Pine is used for every tree, so the estimate can differ from the real
            // duration, which depends on the tree's material.
            var unfinishedDuration = FixedPoint.One + FixedPoint.Max(FixedPoint.Zero, Material.ChopDurationFor(ThingId.Pine) - progress) / performer.EffectiveSkill(ThingId.Forestry);
            return unfinishedDuration.IntValue;
        }

        void ProgressChopping(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            var tree = world.PlantAt(location);

            var chopDuration = Material.ChopDurationFor(tree.BaseMaterial);
            var soundPeriod = FixedPoint.FromInt(40);

            // Example: 0.5 seconds at an effective skill of 2 adds 1 unit of progress.
            var addedProgress = deltaSeconds * performer.EffectiveSkill(ThingId.Forestry);
            progress += addedProgress;

            // Sounds fall at progress 0, 40, 80 and so on, and none play in the last 40 units
            // before the duration. Only one sound plays per update, so after a large step
            // chopSoundTime catches up over later updates.
            if (progress >= chopSoundTime && progress < chopDuration - soundPeriod)
            {
                chopSoundTime += soundPeriod;
                world.PlaySound("InGame/SFX/chopTree", location);
            }

            // Progress keeps growing until the transaction callback finishes the activity, so this
            // branch only queues removal on the update where progress first reaches the duration.
            if (progress >= chopDuration && progress - addedProgress < chopDuration)
            {
                RemoveTree(performer, world, tree);
                world.PlaySound("InGame/SFX/treeFalling", location);
            }
        }

        void RemoveTree(Acting performer, ActivityInteractable world, Plant plant)
        {
            var removeTreeTransaction = new HarvestPlant(plant, location);
            world.AddFloraTransaction(removeTreeTransaction, FinishRemovingTree(performer, world, plant));
        }

        /// <summary>
        /// Builds the callback run when the harvest transaction resolves. Even when didChop is
        /// false, the job is still reported to the performer as a failure and the activity finishes
        /// as failed.
        /// </summary>
        Action<bool> FinishRemovingTree(Acting performer, ActivityInteractable world, Plant plant)
        {
            return (didChop) =>
            {
                if (didChop)
                {
                    AddHarvestToWorld(world, plant);
                }

                var affectedThingIds = new System.Collections.Generic.List<ThingId>() { plant.Id, plant.BaseMaterial };
                performer.AffectForFinishingJob(ThingId.Forestry, affectedThingIds, ItemFlags.None, didChop);

                Finished(didChop);
            };
        }

        void AddHarvestToWorld(ActivityInteractable world, Plant plant)
        {
            // Each harvested item is queued as its own AddItem at the tree's location, with no
            // callback.
            var harvests = plant.Chop();

            foreach (var harvest in harvests)
            {
                world.AddItemTransaction(new AddItem(harvest, location), null);
            }
        }
    }
}
