/*
 * Moves an item one cell down when the terrain at its current cell reads as floor once hue bits
 * are ignored. It removes the item from the container, re-adds it at the cell below and records it
 * in Changes.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;

class FallItemOneSpace : ItemTransacting
{
    public List<Item> Changes { get; } = [];
    public Location Location => item.Location;
    private readonly Item item;

    internal FallItemOneSpace(Item item)
    {
        this.item = item;
    }

    public bool Do(ItemContaining items, AgentInteractable worldInteracting)
    {
        // The origin is read from the item when Do runs, so the item falls from wherever it is at
        // that moment.
        Location from = item.Location;
        Location below = from.Below();

        // As in Item.UpdatePhysics, hue bits are ignored and the rest must read as bare floor.
        if ((worldInteracting.TerrainFlagsAt(from) & ~TerrainFlags.Hue) == TerrainFlags.Floor &&
            items.RemoveItemAt(item, from))
        {
            // The item is re-added only after a successful removal. When removal fails, nothing
            // moves and Do returns false.
            items.AddItemAt(item, below, worldInteracting);
            Changes.Add(item);
            return true;
        }

        return false;
    }
}
