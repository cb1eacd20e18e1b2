/*
 * Sows a seedling of the given crop on a BedOfEarth building. Each Update first checks that
 * building is still there and fails otherwise. Progress grows by time × farming skill until it
 * reaches SowDuration. Then a matching carried seed is required, and an AddPlant transaction is
 * queued. Its callback removes the seed and queues SowCrop on success, reports the job outcome to
 * the performer, and finishes the activity.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Transactions.BuildingTransactions;
using Fentato.Dwergheim.Simulation.Transactions.FloraTransactions;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    class SowSeeds : BaseActivity
    {
        internal static readonly FixedPoint SowDuration = FixedPoint.FromInt(40);

        private readonly Location location;
        private readonly ThingId crop;
        private FixedPoint progress;

        private FixedPoint sowSoundTime;

        public override bool IsIdle { get { return false; } }

        public SowSeeds(Location at, ThingId crop) {
            location = at;
            this.crop = crop;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world) {
            if (world.BuildingAt(location)?.Id == ThingId.BedOfEarth) {
                ProgressSowing(deltaSeconds, performer, world);
            }
            else {
                Failed();
            }
        }

        public override void Reset() {
            progress = FixedPoint.Zero;
            sowSoundTime = FixedPoint.Zero;
            base.Reset();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld) {
            // One update plus remaining work over skill; for example, progress 10 with skill 2
            // gives 1 + 30 / 2 = 16.
            return (FixedPoint.One +
                     FixedPoint.Max(FixedPoint.Zero, SowDuration - progress) / performer.EffectiveSkill(ThingId.Farming)).
                IntValue;
        }

        private void ProgressSowing(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world) {
            FixedPoint safetyMargin = FixedPoint.FromInt(40);
            progress += deltaSeconds * performer.EffectiveSkill(ThingId.Farming);

            if (progress >= sowSoundTime && progress < SowDuration - safetyMargin) {
                sowSoundTime += safetyMargin;
                world.PlaySound("InGame/SFX/farming", location);
            }

            // Sowing is attempted once progress reaches the full duration, with a final sound.
            if (progress >= SowDuration) {
                SowSeedling(performer, world);
                world.PlaySound("InGame/SFX/farming", location);
            }
        }

        private void SowSeedling(Acting performer, ActivityInteractable world) {
            // Only a carried seed whose material is the crop counts; without one the activity
            // fails before any transaction is queued.
            Item seeds = performer.Items.FirstOrDefault(item => item.Id == ThingId.Seeds && item.Material == crop);
            if (seeds == null) {
                Failed();
                return;
            }

            Entities.Flora.Plant seedling = Entities.Flora.Plant.FromState(PlantState.MakeSeedling(location, crop));
            AddPlant transaction = new AddPlant(seedling);
            world.AddFloraTransaction(transaction, FinishSowing(seeds, seedling, performer, world));
        }

        /// <summary>
        /// The seed is removed only if the plant was added. The performer is told the job's outcome
        /// either way, along with the plant's id and base material.
        /// </summary>
        private System.Action<bool> FinishSowing(Item seeds, Entities.Flora.Plant plant, Acting performer, ActivityInteractable world) {
            return didSow => {
                if (didSow) {
                    performer.Remove(seeds);
                    SowCrop sowCrop = new SowCrop(location, crop);
                    // No callback is passed, so the SowCrop result does not affect this activity.
                    world.AddBuildingTransaction(sowCrop, null);
                }
                List<ThingId> performerIdentity = new List<ThingId> { plant.Id, plant.BaseMaterial };
                performer.AffectForFinishingJob(ThingId.Farming, performerIdentity, ItemFlags.Keepsake, didSow);
                Finished(didSow);
            };
        }
    }
}
