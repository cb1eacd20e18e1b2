/*
 * Builds the credits screen from the Credits.json copied into the test output's Content folder. It
 * checks that every group title and person name appears as a label. It then checks that pressing
 * each link button opens that link, in order, through the BrowserOpening handed to the
 * UserInterface.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.UI.Screens;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Xunit;

namespace Fentato.Dwergheim.UI.Tests
{
    public class CreditsScreenTests
    {
        private class Browser : BrowserOpening
        {
            public readonly List<Uri> Opened = new List<Uri>();

            public void Open(Uri uri) => Opened.Add(uri);
        }

        public CreditsScreenTests()
        {
            Layout.MainFont = Layout.InformationFont = Sheets.Font();
        }

        [Fact]
        public void ShippedCreditsShowEveryLinkAndOpenItInTheBrowser()
        {
            // Read as LaunchComponent.OnCredits reads it.
            var credits = JsonSerializer.Deserialize<Credits>(File.ReadAllText(Path.Combine("Content", "Credits.json")));
            var links = credits.CreditGroups.SelectMany(group => group.PeopleLinks).ToList();
            // Keeps an empty file from passing the checks below with nothing to check.
            Assert.NotEmpty(links);
            var browser = new Browser();
            var ui = new UserInterface(null, null, browser, null, null);

            var screen = new CreditsScreen(credits, new Point(1280, 800), ui, Sheets.Blank(), Sheets.Blank(), new NullDwergheimAudioPlayer());

            var texts = Sheets.Descendants(screen).OfType<Label>().Select(label => label.Text).ToList();
            Assert.All(credits.CreditGroups, group => Assert.Contains(group.Title, texts));
            Assert.All(links, link => Assert.Contains(link.Name, texts));
            // Link buttons are told apart from other buttons by having a LinearLayout as their
            // direct parent.
            var linkButtons = Sheets.Descendants(screen).OfType<Button>().Where(button => button.Parent is LinearLayout).ToList();
            foreach (var button in linkButtons)
            {
                button.Action(button);
            }
            // This compares sequences, so the buttons must be found in the same order the links
            // appear across groups. No link may open twice or be skipped.
            Assert.Equal(links.Select(link => new Uri(link.Link)), browser.Opened);
        }
    }
}
