/*
 * Eats a matching item lying on the performer's tile in ten timed bites rather than all at once.
 * Each update looks up the first matching item there anew and adds the elapsed time to a progress
 * timer. Each time two seconds build up, the performer eats a tenth of the need's maximum. The
 * tenth bite queues the item's removal, and the activity finishes when that transaction reports
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    /// <summary>
    ///     Eat item at performer location. Consumes small amounts gradually.
    /// </summary>
    internal class EatItemInWorld : BaseActivity
    {
        private static readonly FixedPoint EatItemPartDuration = FixedPoint.FromInt(2);

        private const int EatItemConsumePartTotal = 10;

        private readonly Func<Item, bool> isTheItem;

        private readonly string consumeSound;

        /// <summary>
        /// Bites taken so far, from 0 up to the ten-bite total; cleared by Reset.
        /// </summary>
        private int eatPartCount;

        /// <summary>
        /// Seconds gathered toward the next bite; any overshoot past two seconds is kept rather
        /// than dropped.
        /// </summary>
        private FixedPoint progress;

        internal EatItemInWorld(Func<Item, bool> isTheItem, string consumeSound = "")
        {
            this.isTheItem = isTheItem;
            this.consumeSound = consumeSound;
        }


        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            var item = FirstMatchingItemAt(performer.Location, world);

            // With no matching item on the tile the activity fails, whatever bites were already
            // taken.
            if (item == null)
            {
                Failed();
                return;
            }

            progress += deltaSeconds;
            if (progress >= EatItemPartDuration)
            {
                // Ten bites of a tenth of Need.Max each add up to the need's full maximum over
                // twenty seconds.
                var amount = Need.Max / FixedPoint.FromInt(EatItemConsumePartTotal);
                progress -= EatItemPartDuration;
                eatPartCount++;
                performer.Eat(item, amount);
                if (eatPartCount >= EatItemConsumePartTotal)
                {
                    // Finished is deferred to the removal callback, so success depends on that
                    // transaction succeeding. No eating sound plays for this last bite.
                    world.AddItemTransaction(new RemoveItem(item, performer.Location),
                        didSucceed => { Finished(didSucceed); });

                    ConsumeItem.DropSeedsFromFruit(item, performer, world);
                    return;
                }

                world.PlaySound(consumeSound, performer.Location);
            }
        }


        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            // For example, after three bites with 0.5 s gathered this gives 7 × 2 − 0.5 = 13.5
            // seconds, which is then scaled by the estimate factor and clamped at zero.
            var remainingProgress = FixedPoint.FromInt(EatItemConsumePartTotal - eatPartCount) *
                                    EatItemPartDuration - progress;
            return FixedPoint.Max(FixedPoint.Zero, remainingProgress * DurationFactorForEstimates).IntValue;
        }


        public override void Reset()
        {
            progress = FixedPoint.Zero;
            eatPartCount = 0;
            base.Reset();
        }


        private Item FirstMatchingItemAt(Location location, ActivityInteractable world)
        {
            return world.ItemsWithTraitsAt(location, new List<Func<Item, bool>> {isTheItem}).FirstOrDefault();
        }
    }
}
