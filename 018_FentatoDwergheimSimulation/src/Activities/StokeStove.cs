/*
 * Feeds a carried fuel item into the stove at a location. Progress builds by time × smithing skill
 * until it reaches the stoke duration of the fuel's material. A StokeFurnace transaction is then
 * queued, and its callback finishes the activity and removes the fuel on success. Carrying no
 * matching fuel fails the activity.
 */
using System;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Transactions.BuildingTransactions;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    class StokeStove : BaseActivity
    {
        private readonly Func<Item, bool> isFuelItem;
        private readonly Location stoveLocation;
        private FixedPoint progress;

        public StokeStove(Func<Item, bool> isFuelItem, Location stoveLocation) {
            this.isFuelItem = isFuelItem;
            this.stoveLocation = stoveLocation;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world) {
            // The fuel is looked up again each Update as the first carried item matching the
            // predicate.
            Item fuel = performer.Items.FirstOrDefault(isFuelItem);
            if (fuel != null) {
                FixedPoint duration = fuel.Material.StokeDurationFor();
                progress += deltaSeconds * performer.EffectiveSkill(ThingId.Smithing);
                if (progress >= duration) {
                    StokeFurnace stokeFurnace = new StokeFurnace(stoveLocation, fuel.Material);
                    world.AddBuildingTransaction(stokeFurnace, didSucceed => {
                        Finished(didSucceed);
                        if (didSucceed)
                            performer.Remove(fuel);
                    });
                }
            }
            else {
                Failed();
            }
        }

        public override void Reset() {
            progress = FixedPoint.Zero;
            base.Reset();
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld) {
            // The estimate always uses coal's stoke duration, whatever fuel is carried; for
            // example, remaining 6 with skill 2 gives 1 + 3 = 4.
            return (FixedPoint.One + FixedPoint.Max(FixedPoint.Zero, ThingId.Coal.StokeDurationFor() - progress) / performer.EffectiveSkill(ThingId.Smithing)).IntValue;
        }
    }
}
