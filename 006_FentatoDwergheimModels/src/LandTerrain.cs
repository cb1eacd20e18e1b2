namespace Fentato.Dwergheim.Models
{
    using System;
    using System.Linq;

    /// <summary>
    /// The terrain flags a kind of land gives its cell, indexed by (int)TerrainId. Air gives none,
    /// so a cell of open air reads as empty; a floor can be walked on; solid land blocks water and
    /// movement and can be mined (earth, powder and rock alike). The flag choices are
    /// placeholders of that plain kind.
    /// </summary>
    public readonly struct LandTerrain
    {
        public readonly TerrainFlags Flags;

        public bool IsGroundTraversable => (Flags & TerrainFlags.GroundTraversable) == TerrainFlags.GroundTraversable;

        public static readonly LandTerrain[] Templates = CreateTemplates();

        private LandTerrain(TerrainFlags flags)
        {
            Flags = flags;
        }

        private static LandTerrain[] CreateTemplates()
        {
            var ids = Enum.GetValues(typeof(TerrainId)).Cast<TerrainId>().ToList();
            var templates = new LandTerrain[ids.Max(id => (int)id) + 1];
            var floor = TerrainFlags.GroundTraversable | TerrainFlags.Occupiable;
            var solid = TerrainFlags.Solid | TerrainFlags.IsWaterBlocking | TerrainFlags.Ground | TerrainFlags.Elevatable | TerrainFlags.Mountain;
            templates[(int)TerrainId.Floor] = new LandTerrain(floor);
            templates[(int)TerrainId.Solid] = new LandTerrain(solid | TerrainFlags.Rock | TerrainFlags.UnminedEarth);
            templates[(int)TerrainId.Earth] = new LandTerrain(solid | TerrainFlags.Earth | TerrainFlags.UnminedEarth);
            templates[(int)TerrainId.Powdery] = new LandTerrain(solid | TerrainFlags.SoftEarth);
            templates[(int)TerrainId.Air] = new LandTerrain(TerrainFlags.None);
            return templates;
        }
    }
}
