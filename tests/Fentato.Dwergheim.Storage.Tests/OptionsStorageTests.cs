/*
 * Saves audio, keyboard and video options, then reads them through a second OptionsStorage, so the
 * values come back from disk and not from the first instance. The continue options are never
 * saved, so loading them shows the value given when no file exists.
 */
using System.Collections.Generic;

using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Storage;

using Xunit;

namespace Fentato.Dwergheim.Storage.Tests
{
    [Collection("user folder")]
    public class OptionsStorageTests
    {
        [Fact]
        public void ChangedVolumeAndKeyMapSurviveAndKeepEachOther()
        {
            using (new UserFolder())
            {
                var storage = new OptionsStorage();
                // Before anything is saved, loading audio options gives null.
                Assert.Null(storage.LoadAudioOptions());

                var audio = new AudioOptions { MasterVolume = 1f, MusicVolume = 0.25f, SoundEffectsVolume = 1f, AmbienceVolume = 0.5f, UIVolume = 1f, Version = 1 };
                var keys = new List<KeyCommandMap> { new KeyCommandMap(KeyboardCommand.Targeting, 57u, "Space", 28u, "Enter") };
                Assert.True(storage.SaveAudioOptions(audio));
                Assert.True(storage.SaveKeyboardMapping(keys));
                Assert.True(storage.SaveVideoOptions(VideoOptions.Default()));

                var reloaded = new OptionsStorage();
                Assert.Equal(audio, reloaded.LoadAudioOptions());
                Assert.Equal(0.25f, reloaded.LoadAudioOptions().MusicVolume);
                Assert.Equal(keys, reloaded.LoadKeyboardMapping());
                // 1280 is the width that VideoOptions.Default() saved.
                Assert.Equal(1280, reloaded.LoadVideoOptions().Width);
                Assert.Equal(ContinueType.None, reloaded.LoadContinueOptions().Type);
            }
        }
    }
}
