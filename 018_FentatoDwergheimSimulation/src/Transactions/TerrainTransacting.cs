/*
 * Declares a terrain operation tied to one location that runs against a raw terrain byte array,
 * exposing changed and navigation-changed location sets.
 */
using Fentato.Dwergheim.Models;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Transactions
{
    internal interface TerrainTransacting

    {
        Location Location { get; }
        HashSet<Location> NavigationChanges { get; }
        HashSet<Location> Changes { get; }
        bool Do(byte[] terrain, AgentInteractable world);
    }
}
