using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// Buildings that change how their neighbours look.
    /// </summary>
    internal static class BuildingIds
    {
        internal const ThingId Wall = ThingId.Wall;
        internal const ThingId Stairs = ThingId.StairsUpDown;
        internal const ThingId RampUp = ThingId.RampUp;
    }
}
