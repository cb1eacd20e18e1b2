using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The items butchering a creature's corpse yields, all of its hide. Placeholder lists: a
    /// skin where the creature has fur, and its head or tail.
    /// </summary>
    internal static class CorpseParts
    {
        internal static readonly Dictionary<ThingId, IReadOnlyList<ThingId>> CreatureCorpseParts = new Dictionary<ThingId, IReadOnlyList<ThingId>>
        {
            [ThingId.Deer] = new[] { ThingId.Skin, ThingId.Head },
            [ThingId.Mouse] = new[] { ThingId.Tail },
            [ThingId.DireWolf] = new[] { ThingId.Skin, ThingId.Tail },
            [ThingId.Bear] = new[] { ThingId.Skin, ThingId.Skin, ThingId.Head },
            [ThingId.Flintworm] = new[] { ThingId.Tail },
            [ThingId.Copperpede] = new[] { ThingId.Tail },
            [ThingId.PlaceholderAnimal] = new[] { ThingId.Skin },
            [ThingId.CreatureSkinnableFriendly] = new[] { ThingId.Skin },
        };
    }
}
