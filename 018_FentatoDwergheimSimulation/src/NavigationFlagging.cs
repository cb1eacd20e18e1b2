/*
 * Adds to terrain flagging a per-location fluid query that returns blockage and water-source
 * status through out parameters.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    interface NavigationFlagging : TerrainFlagging
    {
        void GetFluidStatus(Location location, out bool isBlocked, out bool isWaterSource);
    }
}
