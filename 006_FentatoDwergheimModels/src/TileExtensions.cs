using System;

namespace Fentato.Dwergheim.Models
{
    public static class TileExtensions
    {
        private static readonly Tile[] Dwergs =
        {
            Tile.Dwerg, Tile.DwergForester, Tile.DwergWithLantern, Tile.DwergMiner, Tile.DwergFarmer,
            Tile.DwergYoungTough, Tile.DwergDoctor, Tile.DwergArchitect, Tile.DwergBard, Tile.DwergHunter,
            Tile.DwergDruid, Tile.DwergWizard, Tile.DwergMechanic, Tile.DwergStoker, Tile.DwergButcher,
        };

        /// <summary>
        /// Fixed seed, so every peer that generates the same agents in the same order picks the same
        /// looks.
        /// </summary>
        private static readonly Random random = new Random(4000);

        /// <summary>
        /// A Dwerg look for an agent that was given none.
        /// </summary>
        public static Tile RandomDwerg()
        {
            lock (random)
            {
                return Dwergs[random.Next(Dwergs.Length)];
            }
        }
    }
}
