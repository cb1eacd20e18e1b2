using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// A creature that may appear where the land it lives in is mined out, or on the floor of a
    /// cavern of its material when the cavern is revealed. Keyed by creature. Placeholder
    /// chances: SpawnPercentageChance is out of 100 at the surface and rises with depth.
    /// </summary>
    internal class SpawnerTemplate
    {
        internal static readonly Dictionary<ThingId, SpawnerTemplate> Templates = new Dictionary<ThingId, SpawnerTemplate>
        {
            [ThingId.Flintworm] = new SpawnerTemplate(ThingId.Flintworm, 2, ThingId.Soil, new ThingId[0]),
            [ThingId.Copperpede] = new SpawnerTemplate(ThingId.Copperpede, 20, ThingId.Nothing, new[] { ThingId.CopperOre, ThingId.TinOre }),
        };

        internal readonly ThingId CreatureType;
        internal readonly int SpawnPercentageChance;
        /// <summary>
        /// A tribe flag the miner's tribe must hold; empty for none.
        /// </summary>
        internal readonly string RequiredTribeFlag = "";
        internal readonly ThingId LivesInMaterial;
        internal readonly ThingId[] LivesOnCavernMaterials;

        private SpawnerTemplate(ThingId creatureType, int spawnPercentageChance, ThingId livesInMaterial, ThingId[] livesOnCavernMaterials)
        {
            CreatureType = creatureType;
            SpawnPercentageChance = spawnPercentageChance;
            LivesInMaterial = livesInMaterial;
            LivesOnCavernMaterials = livesOnCavernMaterials;
        }
    }
}
