/*
 * Removes an item from the container at a location fixed at construction. It records the item in
 * Changes and returns true only when the container reports that the removal succeeded.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;

class RemoveItem : ItemTransacting
{
    internal RemoveItem(Item item, Location at)
    {
        this.item = item;
        Location = at;
    }
    public List<Item> Changes { get; } = [];
    public Location Location { get; }
    private readonly Item item;

    public bool Do(ItemContaining items, AgentInteractable worldInteracting)
    {
        if(items.RemoveItemAt(item, Location))
        {
            Changes.Add(item);
            return true;
        }

        return false;
    }
}
