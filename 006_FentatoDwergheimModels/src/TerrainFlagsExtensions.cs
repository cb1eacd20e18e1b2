namespace Fentato.Dwergheim.Models
{
    public static class TerrainFlagsExtensions
    {
        /// <summary>
        /// Whether replacing these flags with the given ones fills the cell: the new flags are solid
        /// where these were not, so whatever stands in the cell has to leave first.
        /// </summary>
        public static bool IsClosing(this TerrainFlags existing, TerrainFlags replacement)
        {
            return (replacement & TerrainFlags.Solid) == TerrainFlags.Solid
                && (existing & TerrainFlags.Solid) != TerrainFlags.Solid;
        }
    }
}
