using System.Linq;
using Fentato.Dwergheim.Models;
using Xunit;

namespace Fentato.Dwergheim.Simulation.Tests
{
    public class MarkTests
    {
        /// <summary>
        /// A tribe's mark keeps its spot while another search for a markable area runs and finds
        /// none.
        /// </summary>
        [Fact]
        public void AMarkKeepsItsLocationsWhenAnotherSearchRuns()
        {
            var colony = Colony.Found(new ThingId[0]);
            var start = colony.World.AllAgents.First().Location;
            var marked = new Marked(colony.World, colony.World);
            marked.MarkArea(Colony.Peer, start, new ToolBuilding(UserToolId.CutDown), TerrainFlags.Floored, 1, 1, null);
            Assert.Single(marked.State().TribeMarks.Single().Locations);

            Assert.False(marked.HasMarkableArea(start, UserToolId.Build, TerrainFlags.Floored, 1, 1));

            Assert.Single(marked.State().TribeMarks.Single().Locations);
        }
    }
}
