using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The skills conversations and fights use. Placeholder choices among the skill ids.
    /// </summary>
    internal static class Skills
    {
        internal const ThingId Conversing = ThingId.Socialising;
        internal const ThingId Aggression = ThingId.MeleeCombat;
        internal const ThingId Entertaining = ThingId.Musicianship;
    }
}
