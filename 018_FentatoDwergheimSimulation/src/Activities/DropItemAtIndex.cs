/*
 * Picks which inventory item a drop acts on. The item at the preferred index wins if it exists and
 * passes the match test; otherwise the choice falls back to the base drop's own matching.
 */
using System;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    /// <summary>
    ///     Dropping items from inventory before any other matching items.
    /// </summary>
    internal class DropItemAtIndex : DropItem
    {
        private readonly int preferredItemIndex;


        public DropItemAtIndex(Func<Item, bool> isTheItem, int preferredItemIndex, ItemFlags addFlags = 0) : base(
            isTheItem, addFlags)
        {
            this.preferredItemIndex = preferredItemIndex;
        }


        protected override Item MatchingItem(Acting performer)
        {
            // The count check stops an index past the end from being read. For example, index 3
            // with two items skips straight to the base search.
            if (performer.Items.Count > preferredItemIndex && isTheItem(performer.Items[preferredItemIndex]))
            {
                return performer.Items[preferredItemIndex];
            }

            return base.MatchingItem(performer);
        }
    }
}
