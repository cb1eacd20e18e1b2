/*
 * Checks that the save game screen can be built at 400 pixels wide, narrower than one list cell,
 * with one save listed. Saves implements both the listing and saving interfaces. It returns a
 * single file and does nothing on save.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.UI.Screens;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Xunit;

namespace Fentato.Dwergheim.UI.Tests
{
    public class SaveGameScreenTests
    {
        private class Saves : GameFileListing, SaveGameHandling
        {
            public IEnumerable<GameFileDisplay> ListGameFiles() =>
                new[] { new GameFileDisplay("first.sav", "First", "Spring 1", new DateTime(2020, 1, 1)) };

            public void SaveGame(string filename) { }

            public string SanitiseFilename(string filename) => filename;
        }

        public SaveGameScreenTests()
        {
            Layout.TitleFont = Layout.MainFont = Layout.InformationFont = Layout.HeadingFont = Layout.ItemFont = Sheets.Font();
        }

        [Fact]
        public void ListsASaveOnAScreenNarrowerThanOneCell()
        {
            var saves = new Saves();
            // The screen is built on a worker task, so a build that never finishes shows up as a
            // failed wait instead of a hung test run.
            var screen = Task.Run(() => new SaveGameScreen(saves, saves, new Point(400, 600), new UserInterface(null, null, null, null, null), Sheets.Blank(), new NullDwergheimAudioPlayer()));

            Assert.True(screen.Wait(TimeSpan.FromSeconds(10)), "The screen was not built within 10 seconds.");
        }
    }
}
