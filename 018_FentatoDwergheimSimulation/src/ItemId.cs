using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The item id a job command names to mean "put it in a container".
    /// </summary>
    internal static class ItemId
    {
        internal const ThingId CONTAINER = ThingId.CONTAINER;
    }
}
