using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// Styles and subjects of entertainment.
    /// </summary>
    internal static class CultureTraits
    {
        internal const ThingId Song = ThingId.Song;
        internal const ThingId History = ThingId.History;
    }
}
