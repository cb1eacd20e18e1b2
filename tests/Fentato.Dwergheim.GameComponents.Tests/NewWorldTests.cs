using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation;
using Fentato.Dwergheim.Storage;
using Xunit;

namespace Fentato.Dwergheim.GameComponents.Tests
{
    [Collection("user folder")]
    public class NewWorldTests
    {
        /// <summary>
        /// New World in play, for a clan with no script states: a generated world of a fixed seed,
        /// with rock to mark beside a spawn that reaches the edge, is accepted and keeps its seed.
        /// </summary>
        [Fact]
        public void InPlayNewWorldAcceptsAGeneratedWorldWithASpawnArea()
        {
            using (new UserFolder())
            {
                var tribeStorage = new TribeStorage("peer");
                var clan = new StoriedTribeState { Tribe = new TribeState() };
                clan.Tribe.Members.Add(new AgentState());
                tribeStorage.SaveTribe(clan);
                using var game = new TestFactory().Game();
                game.StartGameplay(new JoinedNetwork(), tribeStorage);
                var gameplay = game.Components.OfType<Gameplay>().Single();
                var seed = 1;
                var sim = new SimFactory().CreateGeneratedSim("peer", WorldSizeConfiguration.Sizes[0], DwergDateTime.Zero, seed, null, null);

                Assert.True(gameplay.IsValidWorld(sim, ref seed));
                Assert.Equal(1, seed);
            }
        }
    }
}
