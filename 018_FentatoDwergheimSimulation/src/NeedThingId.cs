using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The seven needs, by what satisfies them, named as the agent's needs are (Comfort is the
    /// need eating satisfies, as its template's starvation says).
    /// </summary>
    internal static class NeedThingId
    {
        internal const ThingId Food = ThingId.NeedRelaxation;
        internal const ThingId Drink = ThingId.NeedThirst;
        internal const ThingId Comfort = ThingId.NeedHunger;
        internal const ThingId Sleep = ThingId.NeedSleeping;
        internal const ThingId Health = ThingId.NeedClothing;
        internal const ThingId Social = ThingId.NeedSocialising;
        internal const ThingId Entertainment = ThingId.NeedPlaying;
    }
}
