/*
 * Checks how a land byte packs a terrain type with a layer, which terrain and material each byte
 * unpacks to, and that the byte left by mining is walkable.
 */
using Fentato.Dwergheim.Models;
using Xunit;

namespace Fentato.Dwergheim.Tables.Tests
{
    public class LandTests
    {
        [Theory]
        [InlineData(LandConstants.Solid, ThingId.SoilBlock, TerrainId.Earth, ThingId.Soil)]
        [InlineData(LandConstants.Solid, ThingId.IgneousBlock, TerrainId.Solid, ThingId.Rock)]
        [InlineData(0, ThingId.SedimentaryBlock, TerrainId.Floor, ThingId.Sandstone)]
        [InlineData(0, ThingId.Void, TerrainId.Air, ThingId.Nothing)]
        public void GeneratedLayersAreStoredAsTheirMaterial(byte typeId, ThingId layer, TerrainId terrain, ThingId material)
        {
            // The type id decides solid or open: Solid gives Earth for soil and Solid for igneous
            // rock, while 0 gives Floor, or Air when the layer is Void.
            byte land = LandConstants.Combine(typeId, layer);
            Assert.Equal(terrain, LandConstants.IdFromLand(land));
            Assert.Equal(material, Material.IdFromLand(land));
        }

        [Fact]
        public void MiningLeavesAFloorOfTheMaterialThatCanBeWalkedOn()
        {
            // Mining keeps the block's material (Rock for an igneous block) and clears the type to
            // 0, which gives a floor.
            byte mined = LandConstants.Combine(0, Material.IdFromLand(LandConstants.Combine(LandConstants.Solid, ThingId.IgneousBlock)));
            Assert.True(LandConstants.IsTraversable(mined));
            // The all-zero byte is air, and air cannot be walked on.
            Assert.False(LandConstants.IsTraversable(0));
            Assert.True(LandTerrain.Templates[(int)LandConstants.IdFromLand(mined)].IsGroundTraversable);
            Assert.Equal(TerrainFlags.None, LandTerrain.Templates[(int)TerrainId.Air].Flags);
        }
    }
}
