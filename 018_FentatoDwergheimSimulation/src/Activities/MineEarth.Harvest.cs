using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Transactions.FloraTransactions;

namespace Fentato.Dwergheim.Simulation.Activities;

internal partial class MineEarth
{
    /// <summary>
    /// Whatever grows on the mined cell goes with it.
    /// </summary>
    private void RemoveAnyFlora(ActivityInteractable world)
    {
        world.AddFloraTransaction(new RemoveAnyPlant(location), succeeded => { });
    }

    /// <summary>
    /// The items the mined land leaves at the location, e.g. rubble from stone.
    /// </summary>
    private List<Item> LandHarvest(byte land)
    {
        return ItemState.HarvestedFrom(land, location).Select(state => new Item(state)).ToList();
    }
}
