using System.Collections.Generic;
using System.Drawing;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Xunit;

namespace Fentato.Dwergheim.Client.Tests
{
    public class TopViewTests
    {
        /// <summary>
        /// Open air down to the ground two levels under the camera, earth below the ground.
        /// </summary>
        class Valley : RockWorld, SimReadable
        {
            public int Ground;

            public new TerrainFlags TerrainFlagsAt(Location location) =>
                location.Z > Ground ? LandTerrain.Templates[(int)TerrainId.Air].Flags
                : location.Z == Ground ? LandTerrain.Templates[(int)TerrainId.Floor].Flags
                : LandTerrain.Templates[(int)TerrainId.Earth].Flags;
        }

        /// <summary>
        /// In the top view the pointer's cell is the ground drawn under it, not the air at the
        /// camera's level: a stockpile box dragged there is laid on the ground.
        /// </summary>
        [Fact]
        public void PointerCellIsTheGroundBelowTheCamera()
        {
            var player = new Player();
            var valley = new Valley();
            var client = new DwergheimClient(() => valley, player, player, new Dictionary<ushort, KeyboardCommand>(), 320, 240, 16, 32);
            client.InitializeCamera();
            valley.Ground = client.ViewPosition.Z - 2;
            var press = new Point(100, 60);
            var release = new Point(140, 100);
            Location GroundUnder(Point point) => client.ViewPosition + new Location(point.X / client.TileSize, point.Y / client.TileSize, -2);

            client.SelectTool(UserToolId.Stockpile);
            client.Update(0.016f, press, 0, false, false);
            client.RightMouseButtonPressed(press);
            client.Update(0.016f, release, 0, false, false);
            client.RightMouseButtonReleased(release);

            var command = Assert.Single(player.Commands);
            Assert.Equal(GroundUnder(press), new Location(command.LocationFrom));
            Assert.Equal(GroundUnder(release), new Location(command.LocationTo));
        }

        /// <summary>
        /// Rock deeper than the screen is tall, so the side view's camera can move up and down.
        /// </summary>
        class Deep : RockWorld, SimReadable
        {
            public new Models.Size Size => new Models.Size(32, 32, 64);
            public new Location StartLocation => new Location(16, 16, 32);
        }

        /// <summary>
        /// Resizing the window in the side view keeps the camera on the same rows and level.
        /// </summary>
        [Fact]
        public void ResizeInTheSideViewKeepsTheCameraInPlace()
        {
            var player = new Player();
            var deep = new Deep();
            var client = new DwergheimClient(() => deep, player, player, new Dictionary<ushort, KeyboardCommand>(), 320, 240, 16, 32);
            client.InitializeCamera();
            client.SwitchDrawAxis();
            var before = client.ViewPosition;

            client.ScreenSizeDidChange(320, 240);

            Assert.Equal(before, client.ViewPosition);
        }

        /// <summary>
        /// Framing dwergs spread across the whole world zooms out until they all fit on screen.
        /// </summary>
        [Fact]
        public void FramingAWideGroupFitsItOnScreen()
        {
            var player = new Player();
            var client = player.Client(new Dictionary<ushort, KeyboardCommand>());

            client.FrameCameraAround(new List<Location> { new Location(0, 16, 4), new Location(31, 16, 4) }, true);

            Assert.True(client.TileSize * 32 <= 320, $"tile size {client.TileSize}");
        }

        /// <summary>
        /// Records the box the move tool selects dwergs in.
        /// </summary>
        class Picker : Player, UIEventHandling
        {
            public Location To = Location.Anywhere;

            public new void SetMoveGroupToAgentsInVolume(Location from, Location to) => To = to;
        }

        /// <summary>
        /// A box dragged with the move tool in the top view selects on the ground it outlines, not
        /// up to the camera's level.
        /// </summary>
        [Fact]
        public void MoveToolBoxSelectsOnTheGroundItOutlines()
        {
            var picker = new Picker();
            var valley = new Valley();
            var client = new DwergheimClient(() => valley, picker, picker, new Dictionary<ushort, KeyboardCommand>(), 320, 240, 16, 32);
            client.InitializeCamera();
            valley.Ground = client.ViewPosition.Z - 2;
            var press = new Point(100, 60);
            var release = new Point(140, 100);

            client.SelectTool(UserToolId.MoveTo);
            client.Update(0.016f, press, 0, false, false);
            client.RightMouseButtonPressed(press);
            client.Update(0.016f, release, 0, false, false);
            client.RightMouseButtonReleased(release);

            Assert.Equal(client.ViewPosition + new Location(release.X / client.TileSize, release.Y / client.TileSize, -2), picker.To);
        }
    }
}
