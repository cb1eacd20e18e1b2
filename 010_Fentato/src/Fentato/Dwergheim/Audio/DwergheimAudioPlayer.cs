/*
 * Wraps a lower-level AudioPlaying player as one shared instance that drives the game's music,
 * ambience and listener. Initialize and LoadSettings set up the listener position and bus volumes.
 * PlayStartingAudio starts the looped season music, time-of-day ambience and water stream, and
 * UpdateForTime, ReplaceMusic and RestoreMusic swap those loops through handles that are zeroed
 * when stopped. Each frame, Update turns the camera into a smoothed listener position and
 * velocity, rescales effects for zoom, steps any Fader and then calls the wrapped player's Update.
 * Volumes live in two tables: busVolumes holds the user's chosen levels and gameVolumes the levels
 * currently in effect.
 */
using Fentato.Audio;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;

using Microsoft.Xna.Framework;

using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Audio
{
    public class DwergheimAudioPlayer : DwergheimAudioPlaying, AudioPlaying
    {
        /// <summary>
        /// Template for the default options. CopyDefaults hands out fresh copies, so callers that
        /// edit a returned object never change it, and SaveSettings stamps its Version on saved
        /// settings.
        /// </summary>
        private readonly AudioOptions DefaultSettings = new AudioOptions
        {
            MasterVolume = 1f, MusicVolume = 1f, AmbienceVolume = 1f,
            SoundEffectsVolume = 1f, Version = 1u, UIVolume = 1f
        };

        /// <summary>
        /// The user's chosen level per bus. Settings are saved from and compared against this
        /// table, and the Fader uses it as the unscaled base it multiplies.
        /// </summary>
        private readonly Dictionary<string, float> busVolumes = new Dictionary<string, float>
        {
            { "MIX_BUS", 1f }, { "MIX_BUS/MUS_BUS", 1f }, { "MIX_BUS/AMB_BUS", 1f },
            { "MIX_BUS/SFX_BUS", 1f }, { "MIX_BUS/UI_BUS", 1f }
        };

        /// <summary>
        /// The level actually in effect per bus. SetVolume writes it alongside busVolumes, the
        /// Fader overwrites it with faded levels, and AdjustVolumesForZoom reads its effects entry.
        /// </summary>
        private readonly Dictionary<string, float> gameVolumes = new Dictionary<string, float>
        {
            { "MIX_BUS", 1f }, { "MIX_BUS/MUS_BUS", 1f }, { "MIX_BUS/AMB_BUS", 1f },
            { "MIX_BUS/SFX_BUS", 1f }, { "MIX_BUS/UI_BUS", 1f }
        };

        /// <summary>
        /// Handles of the tracked looped instances. IntPtr.Zero means nothing is playing, which
        /// PlayingReplacementMusic and RestoreDelayedMusic rely on.
        /// </summary>
        nint timeOfDayAmbienceHandle = IntPtr.Zero, waterAmbienceHandle = IntPtr.Zero, seasonMusicHandle = IntPtr.Zero, replacementMusicHandle = IntPtr.Zero;

        /// <summary>
        /// The last loaded or saved settings. SaveSettings, RestoreOriginalSettings and
        /// AreSettingsDirty dereference it, so LoadSettings must run first.
        /// </summary>
        AudioOptions settings;

        private static DwergheimAudioPlayer instance;

        private Size worldSize;
        private int minTileSize, maxTileSize, currentTileSize;
        private ViewAxis drawAxis;
        /// <summary>
        /// Listener state from the previous frame, which Update uses to derive and smooth velocity.
        /// </summary>
        private Vector3 position, velocity;

        /// <summary>
        /// Cue names kept so loops can be restarted later. seasonMusic is updated even while a
        /// replacement track plays.
        /// </summary>
        private string timeOfDayAmbience, seasonMusic, replacementMusic;
        /// <summary>
        /// Seconds left before season music resumes after RestoreMusic. Zero or less means no
        /// restore is pending.
        /// </summary>
        private float restoreMusicDelay;

        private Fader fader;

        /// <summary>
        /// Fade level that the next Fader starts from. It is 1 at full level and follows the
        /// running fader's CurrentFade.
        /// </summary>
        private float currentFade;

        /// <summary>
        /// One tile spans 100 audio units, and TileCentering moves a tile's corner to its middle.
        /// Static initializers run in textual order, so TileCentering is 50. MaxDeltaV caps how
        /// much the listener velocity may change in one frame.
        /// </summary>
        private static float WorldScale = 100f, SpeedScale = 1f, MaxDeltaV = 4f, TileCentering = WorldScale / 2f;

        /// <summary>
        /// Indexed by the season's numeric value. Indices 0 to 2 give the shared cue "ambNight",
        /// and index 3 gives "ambWinterNight".
        /// </summary>
        private static readonly string[] SeasonalNightAmbiences = { "", "", "", "Winter" };

        /// <summary>
        /// Maps each volume group to the buses it sets. A group absent from this table makes the
        /// lookup in SetGroupVolume throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<AudioGroup, string[]> GroupBuses = new Dictionary<AudioGroup, string[]>
        {
            { AudioGroup.Master, new[] { AudioBus.Master } }, { AudioGroup.Music, new[] { AudioBus.Music } },
            { AudioGroup.Ambience, new[] { AudioBus.Ambience } }, { AudioGroup.SoundEffects, new[] { AudioBus.SoundEffects, AudioBus.UI } }
        };

        /// <summary>
        /// Null unless the replacement track's handle is live, so a stopped replacement reads as
        /// none.
        /// </summary>
        public string PlayingReplacementMusic => replacementMusicHandle == IntPtr.Zero ? null : replacementMusic;

        /// <summary>
        /// The first call builds the shared instance; later calls return it and ignore their
        /// arguments.
        /// </summary>
        public static DwergheimAudioPlayer CreateInstance(AudioPlaying audioPlayer, OptionsStoring storage)
        {
            if (instance == null)
            {
                instance = new DwergheimAudioPlayer(audioPlayer, storage);
            }

            return instance;
        }

        private readonly AudioPlaying audioPlayer;
        private readonly OptionsStoring storage;

        private DwergheimAudioPlayer(AudioPlaying audioPlayer, OptionsStoring storage)
        {
            this.audioPlayer = audioPlayer;
            this.storage = storage;
            // Starts at full level, so the first Fade has a reference point to compare its
            // destination against.
            currentFade = 1f;
        }

        #region DwergheimAudioPlaying

        public void LoadSoundBanks()
        {
            audioPlayer.LoadSoundBank("Content/Master");
            audioPlayer.LoadSoundBank("Content/Ambience");
            audioPlayer.LoadSoundBank("Content/Music");
            audioPlayer.LoadSoundBank("Content/SoundEffects");
            audioPlayer.LoadSoundBank("Content/UI");
            audioPlayer.LoadSoundBank("Content/DIA");
        }

        /// <summary>
        /// Sets the starting listener position from the camera's center tile, flipping Y and Z so
        /// that larger world rows or depths lie lower in audio space. Example: Height 100, camera Y
        /// 10 and height 20 give a center Y of 20; with tileSize 32 and pixel Y 0, the Y coordinate
        /// is (100 - 20 + 32/32) * 100 = 8100.
        /// </summary>
        public void Initialize(Size worldSize, Location cameraPosition, Location pixelOffset, Size cameraSize, int tileSize, int minTileSize, int maxTileSize)
        {
            this.worldSize = worldSize;

            this.minTileSize = minTileSize;
            this.maxTileSize = maxTileSize;
            // Starts at the maximum, so the first Update with any other tile size triggers
            // AdjustVolumesForZoom.
            this.currentTileSize = maxTileSize;

            var center = new Location(
                cameraPosition.X + cameraSize.Width / 2,
                cameraPosition.Y + cameraSize.Height / 2,
                cameraPosition.Z
            );

            position = new Vector3(
                (center.X + (float)pixelOffset.X / tileSize) * WorldScale,
                (worldSize.Height - center.Y + (float)(tileSize - pixelOffset.Y) / tileSize) * WorldScale,
                (worldSize.Depth - center.Z) * WorldScale
            );

            // The XY view is taken as the start. Update snaps the position and zeroes velocity
            // once the reported axis differs.
            this.drawAxis = ViewAxis.XY;
        }

        public void PlayStartingAudio(TimeOfDay timeOfDay, Season season)
        {
            // Night starts the night theme; any other time of day starts the day theme.
            if (timeOfDay == TimeOfDay.Night)
            {
                // Music cues use the lowercased season name, while ambience cues use the name
                // exactly as ToString returns it.
                seasonMusic = "Music/" + season.ToString().ToLowerInvariant() + "ThemeNight";
                timeOfDayAmbience = "InGame/AMB/amb" + SeasonalNightAmbiences[(int)season] + "Night";
            }
            else
            {
                seasonMusic = "Music/" + season.ToString().ToLowerInvariant() + "Theme";
                timeOfDayAmbience = "InGame/AMB/amb" + season.ToString() + "Day";
            }

            seasonMusicHandle = PlayLoopedSound(seasonMusic);

            timeOfDayAmbienceHandle = PlayLoopedSound(timeOfDayAmbience);

            // The water stream loop keeps running. Only its instance volume changes, through
            // AdjustVolumesForZoom.
            waterAmbienceHandle = PlayLoopedSound("InGame/AMB/waterStream");
        }

        public void UpdateForTime(DwergheimAudioTimeUpdate update)
        {
            // Night music and ambience switch only on the Evening to Night step; the day set is
            // restored only when IsNewDay is true.
            if (update.PreviousTimeOfDay == TimeOfDay.Evening && update.CurrentTimeOfDay == TimeOfDay.Night)
            {
                UpdateAmbience(SeasonalNightAmbiences[(int)update.CurrentSeason] + "Night");
                UpdateMusic(update.CurrentSeason.ToString().ToLowerInvariant() + "ThemeNight");
            }
            else if (update.IsNewDay)
            {
                UpdateAmbience(update.CurrentSeason.ToString() + "Day");
                UpdateMusic(update.CurrentSeason.ToString().ToLowerInvariant() + "Theme");
            }

            // Both progress parameters are pushed on every call, not only when the music or
            // ambience set changes.
            audioPlayer.SetGlobalParameter("DayTime", update.DayProgress);

            audioPlayer.SetGlobalParameter("NightTime", update.NightProgress);
        }

        /// <summary>
        /// Stops any earlier replacement and the season loop before starting the new track. Zeroing
        /// restoreMusicDelay cancels a pending delayed restore, which would otherwise start season
        /// music over the replacement.
        /// </summary>
        public void ReplaceMusic(string musicName)
        {
            StopReplacementMusic();

            replacementMusic = musicName;

            // fade out seasons music
            StopSeasonMusic();

            replacementMusicHandle = PlayLoopedSound(replacementMusic);

            restoreMusicDelay = 0f;
        }

        /// <summary>
        /// Clearing replacementMusic lets UpdateMusic start season loops again. The season cue
        /// played here is the latest one UpdateMusic recorded during the replacement.
        /// </summary>
        public void RestoreMusic(float delay)
        {
            StopReplacementMusic();

            replacementMusic = null;

            if (delay <= 0f)
            {
                seasonMusicHandle = PlayLoopedSound(seasonMusic);
            }
            else
            {
                // RestoreDelayedMusic counts this down on each Update.
                restoreMusicDelay = delay;
            }
        }

        /// <summary>
        /// Replaces any running fader with one that starts from currentFade. The destination only
        /// picks the direction, because the Fader always ends at 0 or 1.
        /// </summary>
        public void Fade(float duration, float destination = 0, MathExtensions.RCurve pitchRate = MathExtensions.RCurve.Linear, MathExtensions.RCurve volumeRate = MathExtensions.RCurve.Linear)
        {
            fader = new Fader(duration, destination, pitchRate, volumeRate, currentFade, audioPlayer, gameVolumes, busVolumes);
        }

        /// <summary>
        /// Position, velocity and the fader are updated first, then the parameters and listener
        /// attributes are set. The wrapped player's Update runs last, so it sees this frame's
        /// values.
        /// </summary>
        public void Update(DwergheimAudioUpdate update)
        {
            var position = CameraPosition(update);

            var forward = CameraForward(update);

            var up = CameraUp(update);

            RestoreDelayedMusic(update.DeltaSeconds);

            if (drawAxis != update.DrawAxis)
            {
                drawAxis = update.DrawAxis;
                this.position = position;
                velocity = Vector3.Zero;
            }

            // Smoothing between actual position and calculated position
            var newVelocity = (position - this.position) / update.DeltaSeconds * SpeedScale - velocity;

            // newVelocity holds the change from the current velocity to the measured one
            // (displacement over DeltaSeconds), not the velocity itself.
            float sqrDeltaVelocity = newVelocity.LengthSquared();

            // Update volumes when the tile scale changes during zooming
            if (currentTileSize != update.TileSize)
            {
                AdjustVolumesForZoom(update.TileSize);
                currentTileSize = update.TileSize;
            }

            // Gradual change of velocity
            if (sqrDeltaVelocity > MaxDeltaV * MaxDeltaV)
            {
                // Normalize
                newVelocity /= (float)Math.Sqrt(sqrDeltaVelocity);

                // Rescale to max
                newVelocity *= MaxDeltaV;
            }

            this.position = position;

            // Example: with velocity 0, a 100-unit move in 0.1 s measures 1000. The change is
            // clamped to length 4, so velocity becomes 4 along that direction and catches up over
            // later frames.
            velocity += newVelocity;

            // A finished fader is dropped, but currentFade keeps its final value for the next
            // Fade.
            if (fader != null)
            {
                fader.Update(update.DeltaSeconds);

                currentFade = fader.CurrentFade;

                if (fader.IsFinished)
                    fader = null;
            }

            audioPlayer.SetGlobalParameter("OutdoorsPercentage", update.PerFrameOutdoorTilePercentage);

            audioPlayer.SetGlobalParameter("VisibleWater", update.PerFrameWaterTilePercentage);

            audioPlayer.SetListenerAttributes(
                this.position.X, this.position.Y, this.position.Z,
                velocity.X, velocity.Y, velocity.Z,
                forward.X, forward.Y, forward.Z,
                up.X, up.Y, up.Z
            );

            audioPlayer.Update();
        }

        /// <summary>
        /// Clears any fade and puts every bus in AudioBus.All back at the user's level and pitch 1,
        /// undoing the Fader's changes.
        /// </summary>
        public void OnGameExit()
        {
            fader = null;

            foreach (var bus in AudioBus.All)
            {
                SetVolume(bus, busVolumes[bus]);

                SetBusPitch(bus, 1f);
            }
        }

        /// <summary>
        /// Plays a one-shot at the tile's center, stationary, facing -Z with +Y up.
        /// </summary>
        public void Play3DSound(string name, Location location, float volume = 1f, float pitch = 1f)
        {
            var position = LocationToAudioPosition(location);

            audioPlayer.Play3DSound(name,
                position.X, position.Y, position.Z,
                 0f, 0f, 0f, // speed
                 0f, 0f, -1f, // towards
                 0f, 1f, 0f, // up
                volume, pitch
            );
        }

        /// <summary>
        /// Returns the loop's handle. This class does not track it, so stopping it is up to the
        /// caller.
        /// </summary>
        public nint PlayLooped3DSound(string name, Location location)
        {
            var position = LocationToAudioPosition(location);

            return audioPlayer.PlayLooped3DSound(name,
                position.X, position.Y, position.Z,
                 0f, 0f, 0f, // speed
                 0f, 0f, -1f, // towards
                 0f, 1f, 0f // up
            );
        }

        /// <summary>
        /// Writes both tables and the bus. It therefore overrides any faded or zoom-scaled level
        /// until the next Fader step or zoom change.
        /// </summary>
        public void SetVolume(string bus, float portion)
        {
            busVolumes[bus] = portion;

            gameVolumes[bus] = portion;

            audioPlayer.SetBusVolume(bus, portion);
        }

        /// <summary>
        /// The older grouping of buses: the effects group drives the effects and UI buses together.
        /// </summary>
        public void SetGroupVolume(AudioGroup group, float portion)
        {
            foreach (var bus in GroupBuses[group])
                SetVolume(bus, portion);
        }

        public void PlayFireAndForgetSound(string name)
            => audioPlayer.PlaySound(name);

        /// <summary>
        /// A null result from storage falls back to a copy of the defaults. Each value is applied
        /// through SetVolume, so both tables match the loaded settings.
        /// </summary>
        public AudioOptions LoadSettings()
        {
            settings = storage.LoadAudioOptions();

            if (settings == null)
                settings = CopyDefaults();

            SetVolume("MIX_BUS", settings.MasterVolume);

            SetVolume("MIX_BUS/MUS_BUS", settings.MusicVolume);

            SetVolume("MIX_BUS/AMB_BUS", settings.AmbienceVolume);

            SetVolume("MIX_BUS/SFX_BUS", settings.SoundEffectsVolume);

            // For Version 0 settings, the UI level is copied from the effects level.
            if (settings.Version == 0)
                settings.UIVolume = settings.SoundEffectsVolume;

            SetVolume("MIX_BUS/UI_BUS", settings.UIVolume);

            return settings;
        }

        /// <summary>
        /// Copies the live user levels into settings and stamps the current Version, so the Version
        /// 0 copy in LoadSettings does not run on the next load. Returns the storage's result.
        /// </summary>
        public bool SaveSettings()
        {
            settings.MasterVolume = busVolumes["MIX_BUS"];

            settings.MusicVolume = busVolumes["MIX_BUS/MUS_BUS"];

            settings.AmbienceVolume = busVolumes["MIX_BUS/AMB_BUS"];

            settings.SoundEffectsVolume = busVolumes["MIX_BUS/SFX_BUS"];

            settings.UIVolume = busVolumes["MIX_BUS/UI_BUS"];

            settings.Version = DefaultSettings.Version;

            return storage.SaveAudioOptions(settings);
        }

        /// <summary>
        /// Applies the defaults without replacing settings. If the stored values differ,
        /// AreSettingsDirty stays true until SaveSettings runs.
        /// </summary>
        public AudioOptions RestoreDefaultSettings()
        {
            var defaults = CopyDefaults();

            SetVolume("MIX_BUS", defaults.MasterVolume);

            SetVolume("MIX_BUS/MUS_BUS", defaults.MusicVolume);

            SetVolume("MIX_BUS/AMB_BUS", defaults.AmbienceVolume);

            SetVolume("MIX_BUS/SFX_BUS", defaults.SoundEffectsVolume);

            SetVolume("MIX_BUS/UI_BUS", defaults.UIVolume);

            return defaults;
        }

        /// <summary>
        /// Reapplies the last loaded or saved settings, dropping levels set through SetVolume since
        /// then.
        /// </summary>
        public void RestoreOriginalSettings()
        {
            SetVolume("MIX_BUS", settings.MasterVolume);

            SetVolume("MIX_BUS/MUS_BUS", settings.MusicVolume);

            SetVolume("MIX_BUS/AMB_BUS", settings.AmbienceVolume);

            SetVolume("MIX_BUS/SFX_BUS", settings.SoundEffectsVolume);

            SetVolume("MIX_BUS/UI_BUS", settings.UIVolume);
        }

        /// <summary>
        /// Compares the user levels with settings by exact float equality. Faded levels in
        /// gameVolumes do not count.
        /// </summary>
        public bool AreSettingsDirty()
        {
            return busVolumes["MIX_BUS"] != settings.MasterVolume
                || busVolumes["MIX_BUS/MUS_BUS"] != settings.MusicVolume
                || busVolumes["MIX_BUS/AMB_BUS"] != settings.AmbienceVolume
                || busVolumes["MIX_BUS/SFX_BUS"] != settings.SoundEffectsVolume
                || busVolumes["MIX_BUS/UI_BUS"] != settings.UIVolume;
        }

        #endregion DwergheimAudioPlaying

        #region private methods

        /// <summary>
        /// Builds the cue from the ambience suffix; for example, "WinterNight" becomes
        /// "InGame/AMB/ambWinterNight".
        /// </summary>
        private void UpdateAmbience(string ambienceName)
        {
            StopTimeOfDayAmbience();

            timeOfDayAmbience = "InGame/AMB/amb" + ambienceName;

            timeOfDayAmbienceHandle = audioPlayer.PlayLoopedSound(timeOfDayAmbience);
        }

        /// <summary>
        /// While replacement music plays, only the name is updated. RestoreMusic or
        /// RestoreDelayedMusic starts the loop later.
        /// </summary>
        private void UpdateMusic(string musicName)
        {
            // fade out days music
            StopSeasonMusic();

            seasonMusic = "Music/" + musicName;

            if (replacementMusic == null)
                seasonMusicHandle = audioPlayer.PlayLoopedSound(seasonMusic);
        }

        private void StopSeasonMusic()
        {
            StopLooped(ref seasonMusicHandle);
        }

        private void StopTimeOfDayAmbience()
        {
            StopLooped(ref timeOfDayAmbienceHandle);
        }

        private void StopReplacementMusic()
        {
            StopLooped(ref replacementMusicHandle);
        }

        /// <summary>
        /// Zeroing the handle marks the slot as idle, which PlayingReplacementMusic and
        /// RestoreDelayedMusic check.
        /// </summary>
        private void StopLooped(ref nint handle)
        {
            audioPlayer.StopLoopedSound(handle);
            handle = IntPtr.Zero;
        }

        /// <summary>
        /// Places the listener at the camera's center tile in audio units. In the XY view the
        /// center is shifted by half the camera's width and height. In the other view it is shifted
        /// by half its width and depth, and the pixel offset's Y moves the listener along depth
        /// instead of height.
        /// </summary>
        private Vector3 CameraPosition(DwergheimAudioUpdate update)
        {
            if (update.DrawAxis == ViewAxis.XY)
            {
                var center = new Location(
                    update.CameraPosition.X + update.CameraSize.Width / 2,
                    update.CameraPosition.Y + update.CameraSize.Height / 2,
                    update.CameraPosition.Z
                );

                return new Vector3(
                    (center.X + (float)update.PixelOffset.X / update.TileSize) * WorldScale,
                    (worldSize.Height - center.Y - (float)update.PixelOffset.Y / update.TileSize) * WorldScale,
                    (worldSize.Depth - center.Z) * WorldScale
                );
            }
            else
            {
                var center = new Location(
                    update.CameraPosition.X + update.CameraSize.Width / 2,
                    update.CameraPosition.Y,
                    update.CameraPosition.Z - update.CameraSize.Depth / 2
                );

                return new Vector3(
                    (center.X + (float)update.PixelOffset.X / update.TileSize) * WorldScale,
                    (worldSize.Height - center.Y) * WorldScale,
                    (worldSize.Depth - center.Z - (float)(update.TileSize - update.PixelOffset.Y) / update.TileSize) * WorldScale
                );
            }
        }

        /// <summary>
        /// The XY view faces +Z with +Y up; the other view faces -Y with +Z up.
        /// </summary>
        private Vector3 CameraForward(DwergheimAudioUpdate update)
        {
            if (update.DrawAxis == ViewAxis.XY)
            {
                return new Vector3(0f, 0f, 1f);
            }
            else
            {
                return new Vector3(0f, -1f, 0f);
            }
        }

        private Vector3 CameraUp(DwergheimAudioUpdate update)
        {
            if (update.DrawAxis == ViewAxis.XY)
            {
                return new Vector3(0f, 1f, 0f);
            }
            else
            {
                return new Vector3(0f, 0f, 1f);
            }
        }

        private void RestoreDelayedMusic(float deltaSeconds)
        {
            // Counts down only while a restore is pending; season music starts on the frame the
            // delay crosses zero, unless it is already playing.
            if (restoreMusicDelay > 0)
            {
                restoreMusicDelay -= deltaSeconds;

                if (restoreMusicDelay <= 0 && seasonMusicHandle == IntPtr.Zero)
                {
                    seasonMusicHandle = audioPlayer.PlayLoopedSound(seasonMusic);
                }
            }
        }

        /// <summary>
        /// Scales the effects level and the water stream by zoom, where scaling is 0 at minTileSize
        /// and 1 at maxTileSize. Example: min 8, max 32 and new 20 give 0.5, so an effects level of
        /// 0.8 becomes 0.4. gameVolumes is read but not written, so the unscaled level stays the
        /// base.
        /// </summary>
        private void AdjustVolumesForZoom(int newTileSize)
        {
            float scaling = (float)(newTileSize - minTileSize) / (maxTileSize - minTileSize);

            float portion = gameVolumes["MIX_BUS/SFX_BUS"];

            float effectPortion = scaling * portion;

            audioPlayer.SetBusVolume("MIX_BUS/SFX_BUS", effectPortion);

            audioPlayer.SetInstanceVolume(waterAmbienceHandle, effectPortion);
        }

        /// <summary>
        /// Maps a tile to its center in audio space, flipping Y and Z. Example: Height 64, Depth 8
        /// and Location (3, 10, 2) give (350, 5350, 550).
        /// </summary>
        private Vector3 LocationToAudioPosition(Location location)
        {
            return new Vector3(
                location.X * WorldScale + TileCentering,
                (worldSize.Height - location.Y) * WorldScale - TileCentering,
                (worldSize.Depth - location.Z) * WorldScale - TileCentering
            );
        }

        private AudioOptions CopyDefaults()
        {
            return new AudioOptions
            {
                MasterVolume = DefaultSettings.MasterVolume,
                MusicVolume = DefaultSettings.MusicVolume,
                AmbienceVolume = DefaultSettings.AmbienceVolume,
                SoundEffectsVolume = DefaultSettings.SoundEffectsVolume,
                Version = DefaultSettings.Version,
                UIVolume = DefaultSettings.UIVolume
            };
        }

        #endregion private methods

        #region AudioPlaying

        /// <summary>
        /// Members below pass straight to the wrapped player and skip this class's handle tracking
        /// and volume tables. SetBusVolume here, for example, does not change what SaveSettings or
        /// AreSettingsDirty see.
        /// </summary>
        public void LoadSoundBank(string name) => audioPlayer.LoadSoundBank(name);

        public void UnloadSoundBank(string name) => audioPlayer.UnloadSoundBank(name);

        public void SetListenerAttributes(float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ)
            => audioPlayer.SetListenerAttributes(x, y, z, speedX, speedY, speedZ, unitForwardX, unitForwardY, unitForwardZ, unitUpX, unitUpY, unitUpZ);

        public void Update()
            => audioPlayer.Update();

        public void PlaySound(string name)
            => audioPlayer.PlaySound(name);

        public void Play3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ, float volume = 1f, float pitch = 1f)
            => audioPlayer.Play3DSound(name, x, y, z, speedX, speedY, speedZ, unitForwardX, unitForwardY, unitForwardZ, unitUpX, unitUpY, unitUpZ, volume, pitch);

        public nint PlayLooped3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ)
            => audioPlayer.PlayLooped3DSound(name, x, y, z, speedX, speedY, speedZ, unitForwardX, unitForwardY, unitForwardZ, unitUpX, unitUpY, unitUpZ);

        public void OnExit()
            => audioPlayer.OnExit();

        public nint PlayLoopedSound(string name)
            => audioPlayer.PlayLoopedSound(name);

        public void StopLoopedSound(nint handle)
            => audioPlayer.StopLoopedSound(handle);

        public void StopAllSounds()
            => audioPlayer.StopAllSounds();

        public void SetBusVolume(string name, float portion)
            => audioPlayer.SetBusVolume(name, portion);

        public void SetBusPitch(string name, float factor)
            => audioPlayer.SetBusPitch(name, factor);

        public void SetInstanceVolume(nint handle, float portion)
            => audioPlayer.SetInstanceVolume(handle, portion);

        public void SetGlobalParameter(string name, float value)
            => audioPlayer.SetGlobalParameter(name, value);

        public int GetSoundLength(string name)
            => audioPlayer.GetSoundLength(name);

        #endregion AudioPlaying
    }
}
