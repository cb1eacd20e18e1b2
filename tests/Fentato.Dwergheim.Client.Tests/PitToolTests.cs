using System.Collections.Generic;
using System.Drawing;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Xunit;

namespace Fentato.Dwergheim.Client.Tests
{
    public class PitToolTests
    {
        /// <summary>
        /// Ordinary flat ground: floor on the viewed level, earth under it.
        /// </summary>
        class Flat : RockWorld, SimReadable
        {
            public int Level;
            public TerrainFlags Top = LandTerrain.Templates[(int)TerrainId.Floor].Flags;

            public new TerrainFlags TerrainFlagsAt(Location location) =>
                location.Z == Level ? Top : LandTerrain.Templates[(int)TerrainId.Earth].Flags;
        }

        /// <summary>
        /// A box dragged with the toolbar's mine tool on flat ground sends the pit tool, stretched
        /// one level down into the earth; on built stairs it sends their removal, on that level.
        /// </summary>
        [Theory]
        [InlineData(false, UserToolId.Pits, -1)]
        [InlineData(true, UserToolId.RemoveRampsAndStairs, 0)]
        public void DragWithTheMineToolSendsThePitOrTheStairsRemoval(bool onStairs, UserToolId expected, int levelsDown)
        {
            var player = new Player();
            var ground = new Flat();
            if (onStairs)
            {
                ground.Top = (TerrainFlags)BuildingTemplate.Templates[ThingId.StairsDown].Template.TerrainFlags;
            }
            var client = new DwergheimClient(() => ground, player, player, new Dictionary<ushort, KeyboardCommand>(), 320, 240, 16, 32);
            client.InitializeCamera();
            ground.Level = client.ViewPosition.Z;
            var press = new Point(100, 60);
            var release = new Point(140, 100);
            Location TileUnder(Point point) => client.ViewPosition + new Location(point.X / client.TileSize, point.Y / client.TileSize, 0);

            client.SelectTool(UserToolId.MINE);
            client.Update(0.016f, press, 0, false, false);
            client.RightMouseButtonPressed(press);
            client.Update(0.016f, release, 0, false, false);
            client.RightMouseButtonReleased(release);

            var command = Assert.Single(player.Commands);
            Assert.Equal(JobCommandId.ExcavateFromTo, command.Cmd);
            Assert.Equal(expected, command.Tool);
            Assert.Equal(TileUnder(press), new Location(command.LocationFrom));
            Assert.Equal(TileUnder(release) + new Location(0, 0, levelsDown), new Location(command.LocationTo));
        }
    }
}
