using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The skill an agent entertains others with.
    /// </summary>
    internal static class AgentSkills
    {
        internal const ThingId Performed = ThingId.Musicianship;
    }
}
