using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// A creature that wanders in from the map's edge in herds, up to MaxOnMap at a time. Keyed
    /// by creature. Placeholder numbers.
    /// </summary>
    internal class WanderingSpawnerTemplate
    {
        internal static readonly Dictionary<ThingId, WanderingSpawnerTemplate> Templates = new Dictionary<ThingId, WanderingSpawnerTemplate>
        {
            [ThingId.Deer] = new WanderingSpawnerTemplate(ThingId.Deer, 6, 2, 4, 5),
            [ThingId.Mouse] = new WanderingSpawnerTemplate(ThingId.Mouse, 4, 1, 2, 5),
        };

        internal readonly ThingId CreatureType;
        internal readonly int MaxOnMap;
        internal readonly int HerdMin;
        internal readonly int HerdMax;
        internal readonly int SpawnPercentageChance;

        private WanderingSpawnerTemplate(ThingId creatureType, int maxOnMap, int herdMin, int herdMax, int spawnPercentageChance)
        {
            CreatureType = creatureType;
            MaxOnMap = maxOnMap;
            HerdMin = herdMin;
            HerdMax = herdMax;
            SpawnPercentageChance = spawnPercentageChance;
        }
    }
}
