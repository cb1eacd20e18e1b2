using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The span of ids that holds every need (Food to Thinking), and the need that resting
    /// meets.
    /// </summary>
    internal static class Needs
    {
        private static readonly ThingId[] All =
        {
            NeedThingId.Food, NeedThingId.Drink, NeedThingId.Comfort, NeedThingId.Sleep,
            NeedThingId.Health, NeedThingId.Social, NeedThingId.Entertainment,
        };

        internal static readonly ThingId Food = All.Min();
        internal static readonly ThingId Thinking = All.Max();
        internal const ThingId Resting = NeedThingId.Sleep;
    }
}
