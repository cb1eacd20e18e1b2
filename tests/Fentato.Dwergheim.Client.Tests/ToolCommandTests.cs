using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Xunit;

namespace Fentato.Dwergheim.Client.Tests
{
    /// <summary>
    /// The tool paths a right click takes besides dragging a box: a door toggled with the build
    /// tool, dwergs picked and sent with the move tool, a stockpile opened with the view tool.
    /// </summary>
    public class ToolCommandTests
    {
        static readonly Point Here = new Point(100, 60);
        static readonly Point There = new Point(140, 100);

        /// <summary>
        /// What Gameplay answers the tools: the door under the pointer, the move group, the
        /// stockpile it highlights and opens.
        /// </summary>
        class Hand : Player, UIEventHandling
        {
            public ThingId Door = ThingId.None;
            public readonly List<ThingId> Group = new List<ThingId>();
            public StockpileState Editing;

            public new ThingId DoorStateAt(Location location) => Door;
            public new void SetMoveGroup(ThingId agentId) => Group.Add(agentId);
            public new List<ThingId> MoveGroupAgents() => Group;
            public new bool HighlightStockpile(Location at) => true;
            public new void StartEditingStockpile(Location at, StockpileState stockpile) => Editing = stockpile;
        }

        /// <summary>
        /// Open walkable ground with one dwerg on it and a stockpile wherever the view tool looks.
        /// </summary>
        class Ground : RockWorld, SimReadable
        {
            public Location Dwerg = Location.Anywhere;
            public readonly StockpileState Stockpile = new StockpileState { Guid = "pile" };

            public new TerrainFlags TerrainFlagsAt(Location location) => TerrainFlags.Terrain | TerrainFlags.TraversableWalk;
            public new ThingId AgentAt(Location location) => location == Dwerg ? ThingId.Dwerg1 : ThingId.None;
            public new StockpileState HighlightedStockpile() => Stockpile;
        }

        static DwergheimClient Client(Hand hand, Ground ground)
        {
            var client = new DwergheimClient(() => ground, hand, hand, new Dictionary<ushort, KeyboardCommand>(), 320, 240, 16, 32);
            client.InitializeCamera();
            return client;
        }

        static Location TileUnder(DwergheimClient client, Point point) =>
            client.ViewPosition + new Location(point.X / client.TileSize, point.Y / client.TileSize, 0);

        static void RightClick(DwergheimClient client, Point point)
        {
            client.Update(0.016f, point, 0, false, false);
            client.RightMouseButtonPressed(point);
            client.RightMouseButtonReleased(point);
        }

        /// <summary>
        /// With doors picked in the build tool, a click on an open door sends the toggle the
        /// simulation reads as "lock" (the door, then On) instead of building there.
        /// </summary>
        [Fact]
        public void ClickOnAnOpenDoorWithTheBuildToolLocksIt()
        {
            var hand = new Hand { Door = ThingId.ItemDoorOpen };
            var client = Client(hand, new Ground());
            client.SelectTool(UserToolId.Build);
            client.SetToolBuilding(UserToolId.Build, ThingId.BUILDING_FURNITURE_DOOR_ID);

            RightClick(client, Here);

            var command = Assert.Single(hand.Commands);
            Assert.Equal(JobCommandId.ToggleBuilding, command.Cmd);
            Assert.Equal(TileUnder(client, Here), new Location(command.LocationFrom));
            Assert.Equal(new[] { ThingId.Door, ThingId.On }, command.Provisions.Select(provision => provision.Item));
        }

        /// <summary>
        /// The move tool: a click on a dwerg puts it in the move group, a click on open ground
        /// sends the group there.
        /// </summary>
        [Fact]
        public void ClickOnADwergThenOnOpenGroundMovesIt()
        {
            var hand = new Hand();
            var ground = new Ground();
            var client = Client(hand, ground);
            ground.Dwerg = TileUnder(client, Here);
            client.SelectTool(UserToolId.MoveTo);

            RightClick(client, Here);
            RightClick(client, There);

            var command = Assert.Single(hand.Commands);
            Assert.Equal(JobCommandId.Move, command.Cmd);
            Assert.Equal(TileUnder(client, There), new Location(command.LocationFrom));
            Assert.Equal(new[] { ThingId.Dwerg1 }, command.Provisions.Select(provision => provision.Item));
        }

        /// <summary>
        /// A click with the view tool on a stockpile opens that stockpile's panel.
        /// </summary>
        [Fact]
        public void ClickOnAStockpileWithTheViewToolOpensItsPanel()
        {
            var hand = new Hand();
            var ground = new Ground();
            var client = Client(hand, ground);
            client.SelectTool(UserToolId.View);

            RightClick(client, Here);

            Assert.Same(ground.Stockpile, hand.Editing);
            Assert.Empty(hand.Commands);
        }
    }
}
