using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The metal bar that can be made from refined metal by several paths.
    /// </summary>
    internal static class ThingIds
    {
        internal const ThingId LargeBar = ThingId.Bar;
    }
}
