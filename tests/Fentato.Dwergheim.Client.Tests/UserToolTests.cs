/*
 * Drives the client through Player.Client with the mouse and keyboard calls a real window would
 * make. A right-button drag with a chosen tool must reach Player as exactly one job command that
 * starts on the tile under the press. Pressing Escape before the release must send nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using Fentato.Dwergheim.Models;
using Xunit;

namespace Fentato.Dwergheim.Client.Tests
{
    /// <summary>
    /// Each test builds a fresh Player and client, so one test's commands never leak into another.
    /// </summary>
    public class UserToolTests
    {
        /// <summary>
        /// The player picks a tool and drags a box with the right button: the tool sends the job
        /// command the simulation turns into jobs, from the tile under the press.
        /// </summary>
        [Theory]
        [InlineData(UserToolId.Mine, JobCommandId.ExcavateFromTo, true)]
        [InlineData(UserToolId.Build, JobCommandId.BuildFromTo, false)]
        [InlineData(UserToolId.Stairs, JobCommandId.BuildStairsFromTo, false)]
        [InlineData(UserToolId.Farm, JobCommandId.BuildFromTo, true)]
        [InlineData(UserToolId.Harvest, JobCommandId.HarvestFromTo, true)]
        [InlineData(UserToolId.ChopTrees, JobCommandId.HarvestFromTo, true)]
        [InlineData(UserToolId.Stockpile, JobCommandId.StockpileCreate, true)]
        [InlineData(UserToolId.Workshop, JobCommandId.PlaceBlueprint, false)]
        [InlineData(UserToolId.RemoveJobs, JobCommandId.RemoveJobsFromTo, true)]
        public void DraggedBoxBecomesTheToolsJobCommand(UserToolId tool, JobCommandId expected, bool endsUnderTheRelease)
        {
            // Player collects every job command the client hands on, which the asserts then read.
            var player = new Player();
            var client = player.Client(new Dictionary<ushort, KeyboardCommand>());
            var press = new Point(100, 60);
            var release = new Point(140, 100);
            // Maps a screen point to a tile by integer division from the view position. With a
            // tile size of 16, (100, 60) gives offset (6, 3) and (140, 100) gives (8, 6), each on
            // the camera's level.
            Location TileUnder(Point point) => client.ViewPosition + new Location(point.X / client.TileSize, point.Y / client.TileSize, 0);

            client.SelectTool(tool);
            client.RightMouseButtonPressed(press);
            // Moves the pointer to the release point before the button comes up, so the box has
            // its far corner there.
            client.Update(0.016f, release, 0, false, false);
            client.RightMouseButtonReleased(release);

            // Assert.Single fails on no command and on more than one, so a tool that sent
            // duplicates would fail here.
            var command = Assert.Single(player.Commands);
            Assert.Equal(expected, command.Cmd);
            Assert.Equal(TileUnder(press), new Location(command.LocationFrom));
            // For Build, Stairs and Workshop only the start tile is checked; their end tile is not
            // compared with the release point.
            if (endsUnderTheRelease)
            {
                Assert.Equal(TileUnder(release), new Location(command.LocationTo));
            }
        }

        [Fact]
        public void EscapeDuringTheDragCancelsTheBox()
        {
            var player = new Player();
            // Bindings are keyed by the key's ushort value, so Escape needs this Cancel binding
            // for the key press to mean anything.
            var client = player.Client(new Dictionary<ushort, KeyboardCommand> { { (ushort)Fentato.UI.Keys.Escape, KeyboardCommand.Cancel } });
            client.SelectTool(UserToolId.Mine);

            client.RightMouseButtonPressed(new Point(100, 60));
            client.Update(0.016f, new Point(140, 100), 0, false, false);
            client.KeyPressed(Fentato.UI.Keys.Escape);
            client.RightMouseButtonReleased(new Point(140, 100));

            // An empty list shows that the release after Escape started no command.
            Assert.Empty(player.Commands);
        }
    }
}
