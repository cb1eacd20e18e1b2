using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The skills mining and harvesting use.
    /// </summary>
    internal static class SkillId
    {
        internal const ThingId Mining = ThingId.Mining;
        internal const ThingId Harvest = ThingId.Farming;
    }
}
