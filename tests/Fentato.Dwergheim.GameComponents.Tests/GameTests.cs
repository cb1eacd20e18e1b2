using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.GameComponents.Launch;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Storage;
using Fentato.MonoGameUI;
using Microsoft.Xna.Framework;
using Xunit;

namespace Fentato.Dwergheim.GameComponents.Tests
{
    [Collection("user folder")]
    public class GameTests
    {
        /// <summary>
        /// Title → Continue: the last single-player save is loaded and play starts on the local
        /// network; a save that is gone leaves the player on the title.
        /// </summary>
        [Theory]
        [InlineData("Hill", true)]
        [InlineData("Gone", false)]
        public void ContinueLoadsTheLastSaveAndStartsSinglePlayer(string continueWith, bool starts)
        {
            using (new UserFolder())
            {
                var world = new SimState { Version = 1, World = new WorldState { Name = "Hill" } };
                new GameStorage().SaveGame(world, Files.NameToSavePathWithExtension("Hill"));
                var factory = new TestFactory();
                using var game = factory.Game();
                var storage = new GameStorage();
                var launch = new LaunchComponent(factory, game, storage, new UserInterface(game, new StillMouse(), null, null, null));

                launch.OnContinue(new ContinueOptions { Type = ContinueType.Local, FileName = Files.NameToSavePathWithExtension(continueWith) });

                Assert.Equal(starts, game.Components.OfType<Gameplay>().Any());
                Assert.Equal(starts ? new[] { "StartGameplay SinglePlayer" } : new string[0], factory.Events);
                Assert.Equal(starts ? "Hill" : null, storage.GameState?.World.Name);
            }
        }

        /// <summary>
        /// A LAN client's gameplay makes its server through the factory, hands it the network's
        /// data, and sends the stockpile filter with the mark the simulation reads as "allow".
        /// Quitting shuts the network and returns to the launch menu.
        /// </summary>
        [Fact]
        public void ClientGameplaySendsStockpileFilterToItsServerAndQuitsToLaunch()
        {
            using (new UserFolder())
            {
                var factory = new TestFactory();
                using var game = factory.Game();
                var network = new JoinedNetwork();
                game.StartGameplay(network, new TribeStorage("peer"));
                var gameplay = game.Components.OfType<Gameplay>().Single();

                gameplay.Update(new GameTime());
                gameplay.EnableStockpileItem(new List<ThingId> { ThingId.Axe }, true, "pile");
                gameplay.EnableStockpileItem(new List<ThingId> { ThingId.Axe }, false, "pile");
                gameplay.OnQuit();

                Assert.Same(factory.Server, network.DataReceiver);
                Assert.Collection(factory.Server.Commands,
                    allow => Assert.Equal((JobCommandId.UpdateStockpileProvisions, "pile", ThingId.On, ThingId.Axe), (allow.Cmd, allow.Stockpile.Guid, allow.Provisions[0].Item, allow.Provisions[1].Item)),
                    ban => Assert.NotEqual(ThingId.On, ban.Provisions[0].Item));
                Assert.True(network.IsShutDown);
                Assert.Empty(game.Components.OfType<Gameplay>());
                Assert.Single(game.Components.OfType<LaunchComponent>());
                Assert.Equal(new[] { "StartGameplay Multiplayer", "EndGameplay Multiplayer" }, factory.Events);
            }
        }
    }
}
