/*
 * Checks that joining from the LAN lobby connects to the host the user selected, not to whatever
 * sits in that slot after a refresh. Lobby records every address the screen asks to connect to.
 * The test presses the join button through its action.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.UI.Screens;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Xunit;

namespace Fentato.Dwergheim.UI.Tests
{
    public class ClientLobbyScreenTests
    {
        private class Lobby : ClientLobbyHandling
        {
            public readonly List<string> Connected = new List<string>();

            public void ConnectToHostLobby(string address) => Connected.Add(address);
            public void CancelJoinLanGame() { }
            public void OnBusyPopped() { }
        }

        public ClientLobbyScreenTests()
        {
            // Laying out text needs fonts; Sheets.Font supplies fixed-size glyphs without a
            // texture.
            Layout.MainFont = Layout.InformationFont = Sheets.Font();
        }

        private static LanHostDisplay Host(string name, string address) =>
            new LanHostDisplay { Address = address, Port = 4000, Description = new ServerDescription { Name = name } };

        [Fact]
        public void JoinConnectsToTheSelectedHostAfterTheHostListChanges()
        {
            var lobby = new Lobby();
            var screen = new ClientLobbyScreen(lobby, new Point(1280, 800), new UserInterface(null, null, null, null, null), Sheets.Blank(), new NullDwergheimAudioPlayer());
            var first = Host("First", "10.0.0.1");
            var second = Host("Second", "10.0.0.2");
            screen.HostsDidChange(new List<LanHostDisplay> { first, second });
            // Selects the second host of the first list.
            screen.SelectButton(1);

            // A new host takes the front slot, as a freed dictionary slot does.
            screen.HostsDidChange(new List<LanHostDisplay> { Host("Third", "10.0.0.3"), first, second });
            // The first DecoratedButtonPanel in the tree is taken as the join button.
            var join = Sheets.Descendants(screen).OfType<DecoratedButtonPanel>().First().Button;
            join.Action(join);

            // Exactly one connection is made, to the second host, even though slot 1 now holds the
            // first host.
            Assert.Equal(new[] { "10.0.0.2" }, lobby.Connected);
        }
    }
}
