/*
 * Places an item into an item container and records it in Changes. The location defaults to the
 * item's own location, and Do always reports success.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;

class AddItem : ItemTransacting
{
    /// <summary>
    /// The location is read from the item here, when the transaction is built, not when Do runs.
    /// </summary>
    internal AddItem(Item item) : this(item, item.Location)
    { }
    public List<Item> Changes { get; } = [];
    public Location Location { get; }
    private readonly Item item;

    internal AddItem(Item item, Location at)
    {
        this.item = item;
        Location = at;
    }

    public bool Do(ItemContaining items, AgentInteractable worldInteracting)
    {
        items.AddItemAt(item, Location, worldInteracting);
        Changes.Add(item);
        return true;
    }
}
