using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Transactions
{
    interface ItemContaining
    {
        void AddItemAt(Item item, Location location, AgentInteractable world);
        /// <summary>
        /// Returns false if the item was not at that location.
        /// </summary>
        bool RemoveItemAt(Item item, Location location);
    }
    /// <summary>
    /// A class which contains many of the methods required to process a item job.
    /// </summary>
    interface ItemTransacting
    {
        List<Item> Changes { get; }
        /// <summary>
        /// The location this transaction affects.
        /// </summary>
        Location Location { get; }

        bool Do(ItemContaining items, AgentInteractable worldInteracting);
    }
}
