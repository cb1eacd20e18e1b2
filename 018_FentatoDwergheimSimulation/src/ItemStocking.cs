/*
 * Exposes only the item lookup by location, which ActivityInteractable also declares with the same
 * signature.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation
{
    interface ItemStocking
    {
        List<Item> ItemsAt(Location location);
    }
}
