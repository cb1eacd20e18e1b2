/*
 * Drops the first carried item that matches a predicate at the performer's location, using an
 * AddItem transaction. The transaction's callback finishes the activity. On success it also
 * remembers the item, runs onDropped and removes the item from the performer. Reset and Reverse
 * both run onReset on the remembered item and forget it, so the effect of onDropped is undone at
 * most once per drop. The first constructor turns a flag set into callbacks that add those flags
 * on drop and remove them on undo.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.MathExtensions;
using System;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class DropItem : BaseActivity
    {
        protected readonly Func<Item, bool> isTheItem;
        readonly Action<Item> onDropped;
        readonly Action<Item> onReset;
        /// <summary>
        /// Set only after a successful drop, and cleared when Reset or Reverse undoes it.
        /// </summary>
        Item itemDropped;

        public DropItem(Func<Item, bool> isTheItem, ItemFlags addFlags = ItemFlags.None)
            : this(isTheItem,
                  (item) => item.AddFlag(addFlags),
                  (item) => item.RemoveFlag(addFlags))
        { }

        public DropItem(Func<Item, bool> isTheItem, Action<Item> onDropped, Action<Item> onReset)
        {
            this.isTheItem = isTheItem;
            this.onDropped = onDropped;
            this.onReset = onReset;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            var item = MatchingItem(performer);

            if (item != null)
            {
                world.AddItemTransaction(new AddItem(item, performer.Location), (didSucceed) =>
                {
                    Finished(didSucceed);
                    if (didSucceed)
                    {
                        itemDropped = item;
                        onDropped(item);
                        performer.Remove(item);
                    }
                });
            }
            else
            {
                Failed();
            }
        }

        public override void Reset()
        {
            if (itemDropped != null)
            {
                onReset(itemDropped);
                itemDropped = null;
            }

            base.Reset();
        }

        public override void Reverse(Acting performer, ActivityInteractable world)
        {
            if (itemDropped != null)
            {
                onReset(itemDropped);
                itemDropped = null;
            }

            base.Reverse(performer, world);
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld) => 1;

        /// <summary>
        /// Subclasses may pick the item differently. A null result makes Update fail.
        /// </summary>
        protected virtual Item MatchingItem(Acting performer) => performer.Items.FirstOrDefault(isTheItem);
    }
}
