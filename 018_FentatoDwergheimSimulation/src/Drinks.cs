using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The first and last id of the drinks an agent may like or dislike; beer is the only one.
    /// </summary>
    internal static class Drinks
    {
        internal const ThingId Water = ThingId.Beer;
        internal const ThingId Mead = ThingId.Beer;
    }
}
