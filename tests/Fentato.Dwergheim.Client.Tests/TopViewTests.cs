using System.Collections.Generic;
using System.Drawing;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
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
    }
}
