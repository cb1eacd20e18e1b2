namespace Fentato.Dwergheim.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// How a plant of a material grows, keyed by that material (the crop a field is sown with,
    /// or what world generation places: Oak, Pine and Grass for wild trees and grass). Plant is the kind it grows as (ThingId.Tree,
    /// Grass, FruitBush, Cereal or Vegetable). The values are placeholders: temperatures in
    /// degrees, ages in days, nutrition in the units eating restores, fertility and disease
    /// resistance graded 0 to 3 (see Words.SoilFertility and Words.PlantDiseaseResistance).
    /// </summary>
    public class PlantTemplate
    {
        public readonly ThingId Plant;
        public readonly int MinGrowingTemperature;
        public readonly int MaxGrowingTemperature;
        public readonly int MaturationAge;
        public readonly int FruitRipeningAge;
        public readonly int Nutrition;
        public readonly int MinimumSoilFertility;
        public readonly int DiseaseResistance;
        public readonly TerrainFlags TerrainFlags;
        /// <summary>
        /// The looks a plant may take, one chosen for each plant.
        /// </summary>
        public readonly PlantTiles[] Tiles;

        public static readonly Dictionary<ThingId, PlantTemplate> Templates = CreateTemplates();

        private PlantTemplate(ThingId plant, int maturationAge, int fruitRipeningAge, int nutrition, int minimumSoilFertility, int diseaseResistance, params PlantTiles[] tiles)
        {
            Plant = plant;
            MinGrowingTemperature = 5;
            MaxGrowingTemperature = 30;
            MaturationAge = maturationAge;
            FruitRipeningAge = fruitRipeningAge;
            Nutrition = nutrition;
            MinimumSoilFertility = minimumSoilFertility;
            DiseaseResistance = diseaseResistance;
            TerrainFlags = TerrainFlags.None;
            Tiles = tiles;
        }

        private static PlantTiles Look(Tile mature, params Tile[] immature) => new PlantTiles(immature, mature, mature);

        private static Dictionary<ThingId, PlantTemplate> CreateTemplates()
        {
            var deciduous = Look(Tile.DeciduousTree1, Tile.DeciduousTreeSapling, Tile.TreeLevel0, Tile.TreeLevel1);
            var deciduous2 = Look(Tile.DeciduousTree2, Tile.DeciduousTreeSapling, Tile.TreeLevel0, Tile.TreeLevel1);
            var conifer = Look(Tile.ConiferousTree2, Tile.ConiferousTreeSapling, Tile.TreeLevel0, Tile.TreeLevel2);
            var grass = Look(Tile.Grass, Tile.Grass0, Tile.Grass1, Tile.Grass2);
            var bush = new PlantTiles(new[] { Tile.YoungBush }, Tile.Bush, Tile.FruitBush);
            var cereal = new PlantTiles(new[] { Tile.Cereal0, Tile.Cereal1, Tile.Cereal2 }, Tile.Cereal3, Tile.Oats);
            var vegetable = new PlantTiles(new[] { Tile.Vegetables0, Tile.Vegetables1, Tile.Vegetables2 }, Tile.Vegetables3, Tile.Potatoes);

            var grassPlant = new PlantTemplate(ThingId.Grass, 3, 0, 5, 0, 3, grass);
            return new Dictionary<ThingId, PlantTemplate>
            {
                [ThingId.Oak] = new PlantTemplate(ThingId.Tree, 20, 0, 0, 1, 3, deciduous, deciduous2),
                [ThingId.Pine] = new PlantTemplate(ThingId.Tree, 20, 0, 0, 1, 3, conifer),
                [ThingId.Tree] = new PlantTemplate(ThingId.Tree, 20, 0, 0, 0, 3, deciduous, deciduous2, conifer),
                [ThingId.Grass] = grassPlant,
                [ThingId.GrassMaterial] = grassPlant,
                [ThingId.Blueberry] = new PlantTemplate(ThingId.FruitBush, 10, 4, 20, 1, 1, bush),
                [ThingId.Oat] = new PlantTemplate(ThingId.Cereal, 8, 0, 30, 2, 2, cereal),
                [ThingId.Potato] = new PlantTemplate(ThingId.Vegetable, 8, 0, 40, 2, 1, vegetable),
            };
        }
    }
}
