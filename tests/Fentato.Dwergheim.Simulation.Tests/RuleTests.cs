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
