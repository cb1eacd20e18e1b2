/*
 * Exercises the one shared audio player through a recording host and stored options. It checks
 * that stored volumes reach the buses, which music and ambience loops play for each season and
 * time of day, and how fades move bus volumes and pitch. Player, host and options are static, so
 * each test sees what earlier ones left behind. Several tests therefore start by stopping all
 * sounds or reloading settings. Frames moves the player on by calling Update in half-second steps
 * with a fixed camera.
 */
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Xunit;

namespace Fentato.Dwergheim.Audio.Tests
{
    /// <summary>
    /// The player is a single instance, so all tests share it (and its host) and run in order.
    /// </summary>
    public class DwergheimAudioPlayerTests
    {
        private static readonly RecordingAudio Host = new RecordingAudio();
        private static readonly StoredOptions Options = new StoredOptions();
        /// <summary>
        /// The player gets the host and options here, so it writes bus volumes and loops into Host,
        /// where the asserts read them.
        /// </summary>
        private static readonly DwergheimAudioPlaying Player = DwergheimAudioPlayer.CreateInstance(Host, Options);

        /// <summary>
        /// Each bus gets a distinct volume so a value that lands on the wrong bus shows up; only
        /// the version changes between calls.
        /// </summary>
        private static AudioOptions Stored(uint version) => new AudioOptions
        {
            MasterVolume = 0.8f, MusicVolume = 0.5f, AmbienceVolume = 0.4f, SoundEffectsVolume = 0.3f, UIVolume = 0.2f, Version = version
        };

        /// <summary>
        /// The expected UI volume depends on the stored version: 0.2 for version 1, but 0.3, the
        /// same as sound effects, for version 0.
        /// </summary>
        [Theory]
        [InlineData(1u, 0.2f)]
        [InlineData(0u, 0.3f)]
        public void StoredVolumesReachTheBuses(uint version, float uiVolume)
        {
            Options.Audio = Stored(version);

            Player.LoadSettings();

            // The expected array follows the order of AudioBus.All: master, music, ambience, sound
            // effects, UI.
            Assert.Equal(new[] { 0.8f, 0.5f, 0.4f, 0.3f, uiVolume }, AudioBus.All.Select(bus => Host.BusVolumes[bus]));
            Assert.False(Player.AreSettingsDirty());
        }

        [Fact]
        public void SeasonMusicAndAmbienceLoopUntilReplacedAndRestored()
        {
            Host.StopAllSounds();
            Player.LoadSoundBanks();

            Player.PlayStartingAudio(TimeOfDay.Morning, Season.Summer);
            Player.ReplaceMusic("Music/festival");
            // The loops are sorted so the check does not depend on the order of the dictionary.
            // The snapshot is expected to show that only the music is swapped for the festival
            // track and that both ambience loops keep playing.
            var whileReplaced = Host.Looping.Values.OrderBy(name => name).ToList();
            // With 0 the summer theme is expected back at once, with no frames run.
            Player.RestoreMusic(0f);

            Assert.Contains("Content/Music", Host.Banks);
            Assert.Equal(new[] { "InGame/AMB/ambSummerDay", "InGame/AMB/waterStream", "Music/festival" }, whileReplaced);
            Assert.Equal(new[] { "InGame/AMB/ambSummerDay", "InGame/AMB/waterStream", "Music/summerTheme" }, Host.Looping.Values.OrderBy(name => name));
            Assert.Null(Player.PlayingReplacementMusic);
        }

        [Fact]
        public void NightfallBringsTheNightSetAndTheNewDayTheDaySet()
        {
            Host.StopAllSounds();
            Player.PlayStartingAudio(TimeOfDay.Evening, Season.Winter);

            // Going from evening to night swaps the day ambience and theme for the night ones
            // while the water stream keeps looping. The next update, with the third argument true,
            // is expected to bring back the day set.
            Player.UpdateForTime(new DwergheimAudioTimeUpdate(TimeOfDay.Evening, TimeOfDay.Night, false, Season.Winter, Season.Winter, 100f, 1f));
            var atNight = Host.Looping.Values.OrderBy(name => name).ToList();
            Player.UpdateForTime(new DwergheimAudioTimeUpdate(TimeOfDay.Night, TimeOfDay.Dawn, true, Season.Winter, Season.Winter, 1f, 100f));

            Assert.Equal(new[] { "InGame/AMB/ambWinterNight", "InGame/AMB/waterStream", "Music/winterThemeNight" }, atNight);
            Assert.Equal(new[] { "InGame/AMB/ambWinterDay", "InGame/AMB/waterStream", "Music/winterTheme" }, Host.Looping.Values.OrderBy(name => name));
        }

        [Fact]
        public void DelayedRestoreAfterANewDayKeepsOneSeasonLoop()
        {
            Host.StopAllSounds();
            Player.Initialize(new Size(64, 64, 16), new Location(0, 0, 8), new Location(0, 0, 0), new Size(20, 15, 1), 32, 16, 32);
            Player.PlayStartingAudio(TimeOfDay.Morning, Season.Summer);
            Player.ReplaceMusic("Music/festival");
            // Passing 1 leaves the restore to finish during Update. The new-day update arrives
            // first, and three frames of 0.5 (1.5 in all) then pass the 1. Only one summer theme
            // loop may remain.
            Player.RestoreMusic(1f);

            Player.UpdateForTime(new DwergheimAudioTimeUpdate(TimeOfDay.Night, TimeOfDay.Dawn, true, Season.Summer, Season.Summer, 1f, 100f));
            Frames(3);

            Assert.Equal(new[] { "InGame/AMB/ambSummerDay", "InGame/AMB/waterStream", "Music/summerTheme" }, Host.Looping.Values.OrderBy(name => name));
        }

        [Fact]
        public void FadeReachesItsTargetAndComesBack()
        {
            // Reloading the stored settings sets the volumes that the final assert expects the
            // second fade to restore: 0.3, 0.4 and 0.5.
            Options.Audio = Stored(1);
            Player.LoadSettings();
            Player.Initialize(new Size(64, 64, 16), new Location(0, 0, 8), new Location(0, 0, 0), new Size(20, 15, 1), 32, 16, 32);

            Player.Fade(1f, 0f);
            Frames(3);
            var faded = (Host.BusVolumes[AudioBus.SoundEffects], Host.BusVolumes[AudioBus.Ambience], Host.BusVolumes[AudioBus.Music], Host.BusPitches[AudioBus.Ambience]);
            Player.Fade(1f, 1f);
            Frames(3);

            // After the first fade, sound effects and ambience are silent. Music is expected at
            // 0.05, a tenth of its stored 0.5, and ambience pitch at half.
            Assert.Equal((0f, 0f, 0.05f, 0.5f), faded);
            Assert.Equal((0.3f, 0.4f, 0.5f, 1f), (Host.BusVolumes[AudioBus.SoundEffects], Host.BusVolumes[AudioBus.Ambience], Host.BusVolumes[AudioBus.Music], Host.BusPitches[AudioBus.Ambience]));
        }

        /// <summary>
        /// Each frame repeats the camera values given to Initialize, so only elapsed time changes
        /// between frames.
        /// </summary>
        private static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Player.Update(new DwergheimAudioUpdate
                {
                    DeltaSeconds = 0.5f, CameraPosition = new Location(0, 0, 8), PixelOffset = new Location(0, 0, 0),
                    CameraSize = new Size(20, 15, 1), TileSize = 32, DrawAxis = ViewAxis.XY
                });
            }
        }
    }
}
