using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Conversations;
using Fentato.Dwergheim.Simulation.Conversations.Statements;
using Fentato.Dwergheim.Simulation.Entities.Agents.Stories;
using Fentato.MathExtensions;
using Xunit;

namespace Fentato.Dwergheim.Simulation.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Asking actors off a spot goes ahead at once when nobody stands on it, and when the one
        /// on it may not be asked (a builder's site): that one is left where it stands.
        /// </summary>
        [Theory]
        [InlineData(false, 1)]
        [InlineData(true, 0)]
        public void AskingActorsOffASpotGoesAheadWhenNoneMayBeAsked(bool isTaken, int maxActors)
        {
            var colony = Colony.Found(new ThingId[0]);
            var members = colony.World.AllAgents.ToList();
            var spot = isTaken ? members[1].Location
                : colony.World.RegionContaining(members[0].Location).Locations.First(at => colony.World.ActorsAt(at).Count == 0);

            var ask = new AskActorsToMoveAway(spot, maxActors);
            ask.Update(Colony.Tick, members[0], colony.World);

            Assert.True(ask.IsComplete && ask.DidSucceed);
            Assert.Equal(isTaken, colony.World.ActorsAt(spot).Count == 1);
        }

        /// <summary>
        /// A member asked to move off its spot walks away, also when the one asking is already
        /// talking to someone else and the request joins that talk.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AMemberAskedToMoveWalksOffItsSpot(bool isAskerTalking)
        {
            var colony = Colony.Found(new ThingId[0]);
            var members = colony.World.AllAgents.ToList();
            var (asker, asked) = (members[0], members[1]);
            var spot = asked.Location;
            if (isAskerTalking)
            {
                colony.World.Converse(asker, members[2], new Conversation(new List<Entities.Agents.Agent> { asker, members[2] }));
            }

            var request = new StartConversation(() => asked, performer => new List<Statement> { new Request(performer, asked, UserToolId.Jog, spot, 50) });
            request.Update(Colony.Tick, asker, colony.World);

            Assert.True(colony.RunUntil(() => asked.Location != spot, 300));
        }

        /// <summary>
        /// A sequence that finished and was reset runs again from its first step.
        /// </summary>
        [Fact]
        public void ASequenceRunsAgainFromItsFirstStepAfterAReset()
        {
            var colony = Colony.Found(new ThingId[0]);
            var member = colony.World.AllAgents.First();
            var sequence = new CompositeActivity(new List<Activity> { new Idle(FixedPoint.One), new Idle(FixedPoint.One) });
            sequence.Update(FixedPoint.Two, member, colony.World);
            sequence.Update(FixedPoint.Two, member, colony.World);
            Assert.True(sequence.DidSucceed);

            sequence.Reset();
            sequence.Update(FixedPoint.Two, member, colony.World);

            Assert.False(sequence.IsComplete);
            sequence.Update(FixedPoint.Two, member, colony.World);
            Assert.True(sequence.DidSucceed);
        }

        /// <summary>
        /// A check for dangers that passed and was reset waits its whole span again before it
        /// passes.
        /// </summary>
        [Fact]
        public void ACheckForDangersWaitsItsWholeSpanAgainAfterAReset()
        {
            var colony = Colony.Found(new ThingId[0]);
            var member = colony.World.AllAgents.First();
            var check = new CheckForDangers(FixedPoint.FromFloat(1.5f), (at, world) => new List<Location>(), new NoOpActivity());
            check.Update(FixedPoint.Two, member, colony.World);
            Assert.True(check.IsComplete);

            check.Reset();
            check.Update(Colony.Tick, member, colony.World);

            Assert.False(check.IsComplete);
        }

        /// <summary>
        /// A script step that waits for a command and, when it comes, waits for the next one: the
        /// second wait is kept and ends with the next command.
        /// </summary>
        [Fact]
        public void ACommandListenerAddedWhenTheLastOneFiredWaitsForTheNextCommand()
        {
            var colony = Colony.Found(new ThingId[0]);
            var sim = (SimScriptable)colony.Sim;
            var wait = new JobCommand { Cmd = JobCommandId.Remove, Tool = UserToolId.RemoveJobs };
            var steps = 0;
            sim.AddCommandListener(Colony.Peer, wait, () => { steps++; sim.AddCommandListener(Colony.Peer, wait, () => steps++); });
            var at = colony.World.AllAgents.First().Location;

            colony.Command(JobCommandId.Remove, UserToolId.RemoveJobs, at, at);
            colony.Command(JobCommandId.Remove, UserToolId.RemoveJobs, at, at);

            Assert.Equal(2, steps);
        }

        /// <summary>
        /// A job done from beside it is walked to on the first of the positions offered for it.
        /// </summary>
        [Fact]
        public void ARouteToAJobDoneFromBesideItEndsOnTheFirstPositionOffered()
        {
            var colony = Colony.Found(new ThingId[0]);
            var member = colony.World.AllAgents.First();
            var job = colony.MinableCellNearTribe();
            var positions = colony.World.FindPositionsForJobAdjacent(job, member, false);

            var find = new FindFirstRouteToJob(true, job);
            for (int i = 0; i < 100 && !find.IsComplete; i++)
            {
                find.Update(Colony.Tick, member, colony.World);
            }

            Assert.True(positions.Count > 1 && find.DidSucceed);
            Assert.Equal(positions[0], find.Route.Last());
        }

        /// <summary>
        /// A cave far larger than the call stack is deep is revealed whole from one opened cell.
        /// </summary>
        [Fact]
        public void ALargeCaveOpenedAtOneCellIsRevealedWhole()
        {
            var size = new Size(400, 400, 1);
            var cells = Enumerable.Range(0, size.Width * size.Height).Select(i => new ProtoLocation(new Location(i % size.Width, i / size.Width, 0))).ToList();
            var caverns = new Caverns(cells, size);

            var revealed = caverns.UpdateForNavigationChanges(new HashSet<Location> { Location.Zero }, new OpenCave());

            Assert.Equal(cells.Count, revealed.Count);
        }

        private class OpenCave : TerrainFlagging
        {
            public TerrainFlags TerrainFlagsAt(Location location) => TerrainFlags.Navigable;
        }

        /// <summary>
        /// Opening the one cell where three closed-off ways meet joins all three into one.
        /// </summary>
        [Fact]
        public void OpeningTheCellWhereThreeWaysMeetJoinsAllThree()
        {
            var ground = new Ground();
            ground.Open.UnionWith(Enumerable.Range(0, 15).Where(x => x != 7).Select(x => new Location(x, 7, 0)));
            ground.Open.UnionWith(Enumerable.Range(0, 7).Select(y => new Location(7, y, 0)));
            var network = new AI.NavigableNetwork(new Size(15, 15, 1), 5);
            network.GenerateNavigationMesh(ground, new List<Location>());
            var (west, east, north) = (new Location(0, 7, 0), new Location(14, 7, 0), new Location(7, 0, 0));
            Assert.False(network.CanNavigate(west, east) || network.CanNavigate(west, north) || network.CanNavigate(east, north));

            ground.Open.Add(new Location(7, 7, 0));
            network.UpdateForChangedLocations(new[] { new Location(7, 7, 0) }, ground, new List<Location>());

            Assert.True(network.CanNavigate(west, east) && network.CanNavigate(west, north) && network.CanNavigate(east, north));
        }

        /// <summary>
        /// A stretch of ground beside two water sources still has water when one of them runs dry.
        /// </summary>
        [Fact]
        public void GroundBesideTwoWaterSourcesKeepsWaterWhenOneRunsDry()
        {
            var ground = new Ground();
            ground.Open.UnionWith(Enumerable.Range(0, 5).Select(x => new Location(x, 7, 0)));
            ground.Water.UnionWith(new[] { new Location(2, 7, 0), new Location(3, 7, 0) });
            var network = new AI.NavigableNetwork(new Size(15, 15, 1), 5);
            network.GenerateNavigationMesh(ground, new List<Location>());
            Assert.True(network.RegionContaining(new Location(0, 7, 0)).HasWaterSource);

            network.UpdateWaterSources(new HashSet<Location> { new Location(2, 7, 0) }, new HashSet<Location>());

            Assert.True(network.RegionContaining(new Location(0, 7, 0)).HasWaterSource);
        }

        private class Ground : NavigationFlagging
        {
            public readonly HashSet<Location> Open = new HashSet<Location>();
            public readonly HashSet<Location> Water = new HashSet<Location>();

            public TerrainFlags TerrainFlagsAt(Location location) => Open.Contains(location) ? TerrainFlags.GroundTraversable : TerrainFlags.Solid;

            public void GetFluidStatus(Location location, out bool isBlocked, out bool isWaterSource)
            {
                isBlocked = false;
                isWaterSource = Water.Contains(location);
            }
        }

        [Fact]
        public void AStoryReadsTheSameAfterASaveAndLoad()
        {
            var story = new Story(DwergDateTime.Zero);
            story.Update(FixedPoint.FromInt(600));
            story.AddEvent(new StoryEvent(new List<ThingId> { ThingId.Mining }, FixedPoint.FromInt(3), "Dug out a cave", new Location(1, 2, 3)));
            story.Update(FixedPoint.FromInt(600));
            story.AddEvent(new StoryEvent(new List<ThingId> { ThingId.Sleep }, FixedPoint.One, "Slept"));

            var restored = new Story(story.State(ThingId.Dwerg0));

            Assert.Equal(2, restored.State(ThingId.Dwerg0).Events.Count);
            Assert.True(story.DisplayModel().Equals(restored.DisplayModel()));
        }
    }
}
