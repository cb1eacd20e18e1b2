using System;
using System.Collections.Generic;
using System.IO;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Storage;
using Fentato.UI;
using Xunit;

namespace Fentato.Dwergheim.Client.Tests
{
    [Collection("user folder")]
    public class KeyboardMapperTests : IDisposable
    {
        private readonly string previous = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        private readonly string root = Path.Combine(Path.GetTempPath(), "dwerg-client-tests-" + Guid.NewGuid().ToString("N"));

        public KeyboardMapperTests()
        {
            // The options are stored where the game keeps them, under a fresh data folder.
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", root);
            Files.CreateApplicationDirectories();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", previous);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Options → keyboard: a chord given to a command is saved, and the next game's client acts
        /// on it, and only with its modifier.
        /// </summary>
        [Fact]
        public void RemappedChordIsStoredAndDrivesTheNextClient()
        {
            var mapper = new KeyboardMapper(new OptionsStorage());
            mapper.SetPrimaryKey(KeyboardCommand.Pause, new List<Keys> { Keys.Control, Keys.P }, "Ctrl+P");
            Assert.True(mapper.IsDirty());
            Assert.True(mapper.Save());

            var reloaded = new KeyboardMapper(new OptionsStorage());
            var player = new Player();
            var client = player.Client(reloaded.KeyBindings());

            Assert.Null(client.KeyPressed(Keys.P, 0));
            client.KeyReleased(Keys.P, 0);
            Assert.Equal(KeyboardCommand.Pause, client.KeyPressed(Keys.P, Keys.Control.ModifierBits()));
            Assert.Equal(1, player.Pauses);
            Assert.Equal("Ctrl+P", reloaded.GetDisplay(KeyboardCommand.Pause).PrimaryKey);
            Assert.False(reloaded.IsDirty());
        }

        /// <summary>
        /// A key bound twice is named to the player and never saved; Escape stays on Cancel.
        /// </summary>
        [Fact]
        public void ClashIsNamedAndNotSavedAndCancelKeepsEscape()
        {
            var mapper = new KeyboardMapper(new OptionsStorage());
            mapper.SetSecondaryKey(KeyboardCommand.Pause, new List<Keys> { Keys.W }, "W");
            mapper.SetPrimaryKey(KeyboardCommand.Cancel, new List<Keys> { Keys.K }, "K");

            Assert.False(mapper.IsValid());
            Assert.StartsWith("W is bound to both", mapper.FirstConflict());
            Assert.False(mapper.Save());
            Assert.Empty(new OptionsStorage().LoadKeyboardMapping());
            Assert.Equal(new List<Keys> { Keys.Escape }, mapper.GetPrimaryKeys(KeyboardCommand.Cancel));
        }
    }

    [CollectionDefinition("user folder", DisableParallelization = true)]
    public class UserFolderCollection
    {
    }
}
