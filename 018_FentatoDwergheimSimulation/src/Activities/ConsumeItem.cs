/*
 * Consumes a carried item in four parts, one for each accumulated second. Each update looks up the
 * first carried item that matches the predicate and fails if there is none. Each part passes a
 * quarter of Need.Max to the consume callback. After the fourth part, the item is removed from the
 * performer, fruit leaves seeds and the activity succeeds; earlier parts play the consume sound.
 * Subclasses supply the predicate, the callback and the sound.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.MathExtensions;
using System;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class ConsumeItem : BaseActivity
    {
        const int ConsumeCount = 4;

        static readonly FixedPoint ConsumePartDuration = FixedPoint.FromInt(1);

        readonly Func<Item, bool> isTheItem;
        readonly Action<Acting, Item, FixedPoint> doConsumePart;
        readonly string consumeSound;
        FixedPoint progress;
        int consumePartCount;

        public override bool IsIdle => false;

        internal ConsumeItem(Func<Item, bool> isTheItem, Action<Acting, Item, FixedPoint> doConsumePart, string consumeSound)
        {
            this.isTheItem = isTheItem;
            this.doConsumePart = doConsumePart;
            this.consumeSound = consumeSound;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            Item item = null;
            // The item is looked up again on every update, so if it leaves the inventory partway
            // through, the activity fails.
            foreach (var potentialItem in performer.Items)
            {
                if (isTheItem(potentialItem))
                {
                    item = potentialItem;
                    break;
                }
            }

            if (item != null)
            {
                // At most one part is consumed per update, however large deltaSeconds is.
                this.progress += deltaSeconds;
                if (this.progress >= ConsumePartDuration)
                {
                    var consumeAmount = Need.Max / FixedPoint.FromInt(ConsumeCount);
                    // Subtracting instead of zeroing keeps any overshoot. Example: 1.5 seconds
                    // gives one part and carries 0.5 seconds forward.
                    this.progress -= ConsumePartDuration;
                    this.consumePartCount++;
                    this.doConsumePart(performer, item, consumeAmount);
                    if (this.consumePartCount >= ConsumeCount)
                    {
                        performer.Remove(item);
                        DropSeedsFromFruit(item, performer, world);
                        Succeeded();
                    }
                    else
                    {
                        world.PlaySound(consumeSound, performer.Location);

                    }
                }
            }
            else
            {
                Failed();
            }
        }

        internal static void DropSeedsFromFruit(Item consumedItem, Acting performer, ActivityInteractable world)
        {
            // Only fruit leaves seeds, placed at the performer's location with the eaten
            // item's material.
            if (consumedItem.Id == ThingId.Fruit) {

                var seeds = Harvests.Seeds(performer.Location, consumedItem.Material);
                world.AddItemTransaction(new AddItem(seeds, performer.Location), null);
            }
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            // Example: after one part with 0.5 seconds carried, the estimate is (4 - 1) * 1 - 0.5
            // = 2.5 before conversion to an integer.
            var unfinishedDuration = FixedPoint.FromInt(ConsumeCount - this.consumePartCount) * ConsumePartDuration - this.progress;
            return unfinishedDuration.IntValue;
        }
        public override void Reset()
        {
            this.consumePartCount = 0;
            this.progress = FixedPoint.Zero;
            base.Reset();
        }

    }
}
