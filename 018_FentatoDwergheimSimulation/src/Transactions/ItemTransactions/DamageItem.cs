/*
 * Subtracts hit points from an item. When they fall to zero or below, it removes the item from the
 * container at the item's current location. The item is added to Changes only if that removal
 * succeeds.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;

class DamageItem : ItemTransacting
{
    public List<Item> Changes { get; } = [];
    public Location Location => item.Location;
    private readonly Item item;
    private readonly FixedPoint amount;

    internal DamageItem(Item item, FixedPoint amount)
    {
        this.item = item;
        this.amount = amount;
    }

    public bool Do(ItemContaining items, AgentInteractable worldInteracting)
    {
        // An item already at zero or below is left untouched and Do returns false. Otherwise Do
        // returns true, even when the item survives or the removal fails.
        if (item.HitPoints > FixedPoint.Zero)
        {
            item.ReduceHitPoints(amount);
            if (item.HitPoints <= FixedPoint.Zero &&
                items.RemoveItemAt(item, item.Location))
            {
                Changes.Add(item);
            }
            return true;
        }

        return false;
    }
}
