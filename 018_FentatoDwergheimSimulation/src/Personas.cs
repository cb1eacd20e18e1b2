using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The first and last id of the creatures an agent may like or dislike. Placeholder span:
    /// the fauna.
    /// </summary>
    internal static class Personas
    {
        internal const ThingId Professor = ThingId.Mouse;
        internal const ThingId RoyalMage = ThingId.Deer;
    }
}
