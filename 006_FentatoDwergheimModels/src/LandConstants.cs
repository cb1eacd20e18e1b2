namespace Fentato.Dwergheim.Models
{
    /// <summary>
    /// The land is one byte a cell: the top bit marks a solid block, the low seven bits hold the
    /// material (Material.IdFromLand), so a land material's ThingId must be below 128. A cell
    /// that is not solid but has a material is a floor of it; land 0 is open air.
    /// </summary>
    public static class LandConstants
    {
        public const byte Solid = 128;

        public static byte Combine(byte typeId, ThingId material) =>
            (byte)((typeId & Solid) | ((int)material & Material.LandMaterialMask));

        public static bool IsSolid(byte land) => (land & Solid) == Solid;

        /// <summary>
        /// A floor: not solid, and made of something.
        /// </summary>
        public static bool IsTraversable(byte land) => !IsSolid(land) && Material.IdFromLand(land) != ThingId.Nothing;

        /// <summary>
        /// Air, a floor, or a solid block of earth (soil), powder (salt) or rock (anything else).
        /// </summary>
        public static TerrainId IdFromLand(byte land)
        {
            var material = Material.IdFromLand(land);
            if (!IsSolid(land))
            {
                return material == ThingId.Nothing ? TerrainId.Air : TerrainId.Floor;
            }
            if (Material.Materials[(int)material].Is(MaterialFlags.Soil))
            {
                return TerrainId.Earth;
            }
            return material == ThingId.Salt ? TerrainId.Powdery : TerrainId.Solid;
        }
    }
}
