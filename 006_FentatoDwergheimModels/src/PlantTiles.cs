namespace Fentato.Dwergheim.Models
{
    /// <summary>
    /// The tiles of one look of a plant: one for each stage of growth, one when grown and one
    /// when its fruit is ripe.
    /// </summary>
    public class PlantTiles
    {
        public readonly Tile[] Immature;
        public readonly Tile Mature;
        public readonly Tile Ripened;

        public PlantTiles(Tile[] immature, Tile mature, Tile ripened)
        {
            Immature = immature;
            Mature = mature;
            Ripened = ripened;
        }
    }
}
