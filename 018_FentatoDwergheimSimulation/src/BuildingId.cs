using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The building a farm plot is.
    /// </summary>
    internal static class BuildingId
    {
        internal const ThingId Farm = ThingId.Field;
    }
}
