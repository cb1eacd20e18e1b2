using System;
using System.IO;
using System.Linq;
using Fentato.Dwergheim.Main;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.UI;
using Xunit;

namespace Fentato.Dwergheim.Server.Tests
{
    /// <summary>
    /// One LAN game, started once: the dedicated server's side against a game client's side.
    /// </summary>
    public sealed class RunningGame : IDisposable
    {
        internal LanGame Game { get; } = new LanGame(46398, 46399);

        public RunningGame()
        {
            try
            {
                Game.Start(1234);
            }
            catch
            {
                // A fixture that fails to start is not disposed: free its ports for the next one.
                Game.Dispose();
                throw;
            }
        }

        public void Dispose() => Game.Dispose();
    }

    /// <summary>
    /// The games bind the same ports and the stand-in reads its address from the environment, so
    /// one game runs at a time.
    /// </summary>
    [CollectionDefinition("LAN game", DisableParallelization = true)]
    public class LanGameCollection
    {
    }

    [Collection("LAN game")]
    public class LockstepTests : IClassFixture<RunningGame>
    {
        /// <summary>
        /// The place of the jobs in the checksum components (SimulationComponent.Job).
        /// </summary>
        private const int JobComponent = 7;
        private readonly LanGame game;

        public LockstepTests(RunningGame running)
        {
            game = running.Game;
            game.RunUntil(() => !game.Host.IsPaused && !game.Client.IsPaused);
        }

        [Fact]
        public void JobCommandFromOnePeerRunsOnBothAtTheSameTick()
        {
            var sim = game.Client.Simulation;
            var size = WorldSizeConfiguration.Sizes[0];
            var at = Enumerable.Range(0, size.Depth).Select(z => new Location(size.Width / 2, size.Height / 2, size.Depth - 1 - z))
                .First(location => sim.ToolCanBeUsed(UserToolId.Mine, location, ThingId.None, location, location));
            var hostJobs = game.Host.Simulation.ChecksumComponents[JobComponent];
            var clientJobs = sim.ChecksumComponents[JobComponent];
            ulong? hostTick = null, clientTick = null;
            var sentOn = game.Client.GameTick;

            game.Client.HandleJobCommand(new JobCommand { Cmd = JobCommandId.ExcavateFromTo, Tool = UserToolId.Mine, LocationFrom = new ProtoLocation(at), LocationTo = new ProtoLocation(at + new Location(2, 2, 0)) });
            game.RunUntil(() =>
            {
                hostTick ??= game.Host.Simulation.ChecksumComponents[JobComponent] != hostJobs ? game.Host.GameTick : null;
                clientTick ??= game.Client.Simulation.ChecksumComponents[JobComponent] != clientJobs ? game.Client.GameTick : null;
                return hostTick != null && clientTick != null;
            });

            Assert.Equal(sentOn + DwergheimServer.CommandGameTickDelay + 1, clientTick);
            Assert.Equal(clientTick, hostTick);
            Assert.Equal(game.Host.Simulation.ChecksumComponents[JobComponent], game.Client.Simulation.ChecksumComponents[JobComponent]);
        }

        [Theory]
        [InlineData(0UL, false)]
        [InlineData(1UL, true)]
        public void HostChecksumThatDiffersMakesTheClientResync(ulong offset, bool isResyncExpected)
        {
            var tick = game.Client.GameTick;
            game.RunUntil(() => game.Client.GameTick > tick);
            var clientSim = game.Client.Simulation;
            // The checksum of the tick the client ran last, as a host in step with it would send.
            var hostChecksum = new ChecksumCommand { Checksum = clientSim.Checksum + offset, TickToCheckOn = game.Client.GameTick - 1 };

            game.Client.ReceiveData(new[] { (byte)NetCommandId.Checksum }.Concat(SimpleSerializer.Serialize(hostChecksum)).ToArray(), PeerIdentity.DedicatedServerPeerId);
            var waited = System.Diagnostics.Stopwatch.StartNew();
            game.RunUntil(() => game.Client.Simulation != clientSim && !game.Client.IsPaused || !isResyncExpected && waited.ElapsedMilliseconds > 1500);

            Assert.Equal(isResyncExpected, game.Client.Simulation != clientSim);
        }
    }

    /// <summary>
    /// A game of its own: taking a state draws the host's next seed, which the peers' games would
    /// then not share.
    /// </summary>
    [Collection("LAN game")]
    public class SaveTests : IClassFixture<RunningGame>
    {
        private readonly LanGame game;

        public SaveTests(RunningGame running)
        {
            game = running.Game;
            game.RunUntil(() => game.Host.GameTick > 20);
        }

        [Theory]
        [InlineData("world.drg")]
        [InlineData("world")]
        public void SavedWorldLoadsBackAsTheWorldThatRan(string name)
        {
            var factory = new DwergheimFactory("Fentato.Dwergheim.Server.Tests", new NullDwergheimAudioPlayer(), new NullAnalytics());
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + name);
            var saved = game.Host.Simulation.StateForSave();
            var storage = factory.CreateGameStorage();
            var loaded = factory.CreateGameStorage();
            try
            {
                Assert.Equal("World saved OK.", name.EndsWith(".drg") ? storage.SaveGame(saved, file) : storage.SaveGameBase64Encoded(saved, file));
                Assert.Equal("World loaded OK.", name.EndsWith(".drg") ? loaded.LoadGame(file) : loaded.LoadGameBase64Encoded(file));
            }
            finally
            {
                File.Delete(file);
            }

            var reloaded = factory.CreateSimFactory().CreateSimFromState(loaded.GameState, new NullUIEventHandler(), new NullDwergheimAudioPlayer());
            Assert.Equal(saved.World.Seed, reloaded.CurrentRandomSeed);
            // Taking a state draws the world's next seed, so only the seed is set back.
            var resaved = reloaded.StateForSave();
            resaved.World.Seed = saved.World.Seed;
            Assert.Equal(SimpleSerializer.Serialize(saved), SimpleSerializer.Serialize(resaved));
        }
    }
}
