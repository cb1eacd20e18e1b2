/*
 * Do works directly on a Location-to-Plant dictionary rather than a container interface, and
 * returns bool.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Flora;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Transactions
{
    interface FloraTransacting
    {
        List<Plant> Changes { get; }
        bool Do(Dictionary<Location,Plant> flora);
    }
}
