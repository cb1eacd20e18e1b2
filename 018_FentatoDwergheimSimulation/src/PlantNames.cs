using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The words after a plant's material in its description ("Oak Tree", "Oak Sapling"), keyed
    /// by the plant's kind. Placeholder words.
    /// </summary>
    internal class PlantNames
    {
        internal static readonly Dictionary<ThingId, PlantNames> Names = new Dictionary<ThingId, PlantNames>
        {
            [ThingId.Tree] = new PlantNames("Tree", "Sapling"),
            [ThingId.Grass] = new PlantNames("Grass", "Shoots"),
            [ThingId.FruitBush] = new PlantNames("Bush", "Seedling"),
            [ThingId.Cereal] = new PlantNames("Crop", "Seedling"),
            [ThingId.Vegetable] = new PlantNames("Crop", "Seedling"),
        };

        internal readonly string Mature;
        internal readonly string Immature;

        private PlantNames(string mature, string immature)
        {
            Mature = mature;
            Immature = immature;
        }
    }
}
