using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.AI
{
    /// <summary>
    /// Provides regions for given locations.
    /// </summary>
    interface RegionLocating
    {
        /// <summary>
        /// Returns the region containing the given location.
        /// </summary>
        /// <param name="location">Location.</param>
        Region RegionContaining(Location location);
    }
}
