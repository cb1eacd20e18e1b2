using Fentato.Dwergheim.Models;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    /// <summary>
    /// Provides an interface for detecting when a craft job has been completed properly.
    /// </summary>
    interface CraftJobListening
    {
        /// <summary>
        /// Provisions holds what was used in crafting the item.
        /// </summary>
        void OnCraftJobCompleted(string tribeId, Location location, ThingId itemCrafted, IEnumerable<Provision> provisions);
    }
}
