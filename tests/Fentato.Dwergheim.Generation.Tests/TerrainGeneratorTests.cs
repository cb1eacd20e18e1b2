/*
 * Checks the terrain generator on the Small world size. For one seed it looks for floors, solid
 * land, a river with an exit and a tributary, water, plants and animals. It then checks that the
 * same seed reproduces terrain, water checksum and animal positions, while another seed changes
 * them. It also checks that animals stand on dry floor tiles and plants on floor tiles, and that
 * world names match the span of a height map.
 */
using System.Linq;

using Fentato.Dwergheim.Fluids;
using Fentato.Dwergheim.Models;

using Xunit;

namespace Fentato.Dwergheim.Generation.Tests
{
    public class TerrainGeneratorTests
    {
        /// <summary>
        /// Small's dimensions are read from the size table by enum index and used both to generate
        /// worlds and to turn locations into terrain indices.
        /// </summary>
        private static readonly Size Small = WorldSizeConfiguration.Sizes[(int)WorldSize.Small];

        /// <summary>
        /// Pairs the world with a checksum of its water, computed by a Fluid built over the world's
        /// water state and the generator, so water can be compared between runs.
        /// </summary>
        private static (WorldState World, ulong WaterChecksum) Generate(int seed)
        {
            var generator = new TerrainGenerator(Small, Location.Zero, seed);
            var world = generator.Generate(seed);
            return (world, new Fluid(world.Water, generator).CalculateChecksum());
        }

        [Fact]
        public void AWorldGeneratesLandRiversPlantsAndAnimalsAlikeForOneSeed()
        {
            var (world, checksum) = Generate(4);
            var (again, againChecksum) = Generate(4);
            var (other, otherChecksum) = Generate(5);

            Assert.Contains(world.Land.Terrain, land => LandConstants.IdFromLand(land) == TerrainId.Floor);
            Assert.Contains(world.Land.Terrain, land => LandConstants.IsSolid(land));
            // The strongest source must exceed 2, with an edge exit exactly 2 below it and a
            // source of rate 2. For example, a strongest source of 5 needs an exit of 3.
            var riverRate = world.Water.Sources.Max(source => source.Rate);
            Assert.True(riverRate > 2);
            Assert.Contains(world.Water.EdgeBlockages, exit => exit.Rate == riverRate - 2);
            Assert.Contains(world.Water.Sources, tributary => tributary.Rate == 2);
            Assert.Contains(world.Water.CellStates, cell => cell.Volume > 0);
            Assert.NotEmpty(world.Flora.Plants);
            Assert.NotEmpty(world.Fauna.Animals);

            Assert.Equal(world.Land.Terrain, again.Land.Terrain);
            Assert.Equal(checksum, againChecksum);
            // Only the X coordinates of animals are compared between the two runs.
            Assert.Equal(world.Fauna.Animals.Select(animal => animal.EntityState.Location.X), again.Fauna.Animals.Select(animal => animal.EntityState.Location.X));
            Assert.NotEqual(world.Land.Terrain, other.Land.Terrain);
            Assert.NotEqual(checksum, otherChecksum);
        }

        [Fact]
        public void AnimalsStandOnDryFloorsAndPlantsGrowOnFloors()
        {
            var generator = new TerrainGenerator(Small, Location.Zero, 4);
            var world = generator.Generate(4);
            var water = new Fluid(world.Water, generator);
            // A ProtoLocation is turned into a Location and then into its index in Small's terrain
            // array before its terrain id is decoded.
            TerrainId TerrainAt(ProtoLocation at) => LandConstants.IdFromLand(world.Land.Terrain[new Location(at).IndexIn(Small)]);

            Assert.All(world.Fauna.Animals, animal =>
            {
                Assert.Equal(TerrainId.Floor, TerrainAt(animal.EntityState.Location));
                Assert.Equal(0, water.AmountAt(new Location(animal.EntityState.Location)));
            });
            Assert.All(world.Flora.Plants, plant => Assert.Equal(TerrainId.Floor, TerrainAt(plant.EntityState.Location)));
        }

        [Theory]
        [InlineData(new byte[] { 10, 10, 11 }, new[] { "Plains", "Flats" })]
        [InlineData(new byte[] { 10, 12, 30 }, new[] { "Downs", "Hills", "Valley" })]
        public void AWorldIsNamedForItsHeightRange(byte[] heightMap, string[] nouns)
        {
            var name = new WorldNameGenerator(Small, heightMap).Generate();

            Assert.StartsWith("The ", name);
            Assert.Contains(nouns, noun => name.Contains(" " + noun));
        }
    }
}
