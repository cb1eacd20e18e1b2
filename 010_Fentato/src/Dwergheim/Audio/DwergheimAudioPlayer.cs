/*
 * Bridges the game's camera, clock and options to an underlying audio player, which it wraps as a
 * single shared instance. Tile coordinates become audio space through WorldScale, with Y and Z
 * flipped against the world height and depth. Each frame, Update places the listener, smooths its
 * velocity and counts down delayed music. Season and time-of-day changes swap the music and
 * ambience tracks it tracks by name. Group volumes are kept in groupVolumes and pushed to buses,
 * while the loaded AudioOptions serve as the baseline for saving, dirty checks and reverting.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Fentato.Audio;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;

namespace Dwergheim.Audio
{
	public class DwergheimAudioPlayer : DwergheimAudioPlaying, AudioPlaying
	{
		/// <summary>
		/// Shared instance handed out by CreateInstance; once set, later calls get it back and
		/// their arguments are not used.
		/// </summary>
		private static DwergheimAudioPlayer instance;

		/// <summary>
		/// Audio units per tile. Every tile coordinate, including camera and sound positions, is
		/// multiplied by this.
		/// </summary>
		private static float WorldScale = 100f;
		private static float SpeedScale = 1f;
		/// <summary>
		/// Largest change in listener velocity allowed in one Update, in audio units per second.
		/// </summary>
		private static float MaxDeltaV = 4f;
		/// <summary>
		/// Half a tile in audio units, used to move a sound from a tile's corner to its middle.
		/// </summary>
		private static float TileCentering = WorldScale / 2;

		/// <summary>
		/// Indexed by the season's integer value, so seasons must map to 0 through 3. The entry is
		/// spliced between "amb" and "Night" in the ambience event path.
		/// </summary>
		private static readonly string[] SeasonalNightAmbiences = {"", "", "", "Winter"};

		private readonly Fentato.Audio.AudioPlaying audioPlayer;
		private readonly OptionsStoring storage;
		private readonly AudioOptions DefaultSettings = new AudioOptions()
		{
			MasterVolume = 1f,
			MusicVolume = 1f,
			AmbienceVolume = 1f,
			SoundEffectsVolume = 1f
		};
		/// <summary>
		/// Volume the user last chose for each group. The Effects entry is also the base that zoom
		/// scaling multiplies.
		/// </summary>
		private readonly Dictionary<AudioGroup, float> groupVolumes = new Dictionary<AudioGroup, float>()
		{
			{ AudioGroup.Master, 1f },
			{ AudioGroup.Music, 1f },
			{ AudioGroup.Ambience, 1f },
			{ AudioGroup.Effects, 1f }
		};
		/// <summary>
		/// Buses that each group's volume is written to. Effects drives both the sound-effect and
		/// UI buses.
		/// </summary>
		private readonly Dictionary<AudioGroup, List<string>> groupBuses = new Dictionary<AudioGroup, List<string>>()
		{
			{ AudioGroup.Master, new List<string>() { "MIX_BUS" } },
			{ AudioGroup.Music, new List<string>() { "MIX_BUS/MUS_BUS" } },
			{ AudioGroup.Ambience, new List<string>() { "MIX_BUS/AMB_BUS" } },
			{ AudioGroup.Effects, new List<string>() { "MIX_BUS/SFX_BUS", "MIX_BUS/UI_BUS" } }
		};

		/// <summary>
		/// Options as last loaded. SaveSettings, AreSettingsDirty and RestoreOriginalSettings read
		/// its fields, so LoadSettings must run before them.
		/// </summary>
		private AudioOptions settings;

		private Size worldSize;
		private int minTileSize;
		private int maxTileSize;
		private int currentTileSize;
		private DrawAxis drawAxis;
		private Vector3 position;
		private Vector3 velocity;
		/// <summary>
		/// Full event paths of the current ambience and seasonal music, kept so the same path can
		/// be stopped later.
		/// </summary>
		private string timeOfDayAmbience;
		private string seasonMusic;
		/// <summary>
		/// Non-null while ReplaceMusic's track is playing in place of the seasonal music.
		/// </summary>
		private string replacementMusic;
		/// <summary>
		/// Seconds left before the seasonal music restarts. Zero or below means nothing is pending.
		/// </summary>
		private float restoreMusicDelay;

		public static DwergheimAudioPlayer CreateInstance(Fentato.Audio.AudioPlaying audioPlayer, OptionsStoring storage)
		{
			if (instance == null)
			{
				instance = new DwergheimAudioPlayer(audioPlayer, storage);
			}

			return instance;
		}

		private DwergheimAudioPlayer(Fentato.Audio.AudioPlaying audioPlayer, OptionsStoring storage)
		{
			this.audioPlayer = audioPlayer;
			this.storage = storage;
		}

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
		/// The current tile size starts at the maximum, so the first Update with a smaller tile
		/// size scales the effects bus for zoom. The starting listener sits at the middle of the
		/// camera footprint, plus the pixel offset as a fraction of a tile.
		/// </summary>
		public void Initialize(Size worldSize, Location cameraPosition, Location pixelOffset, Size cameraSize, int tileSize, int minTileSize, int maxTileSize)
		{
			this.worldSize = worldSize;
			this.minTileSize = minTileSize;
			this.maxTileSize = maxTileSize;
			this.currentTileSize = maxTileSize;

			var cameraFootprintUL = new Location(cameraPosition.X + cameraSize.Width / 2, cameraPosition.Y + cameraSize.Height / 2, cameraPosition.Z);

			position = new Vector3(
				(cameraFootprintUL.X + (float)pixelOffset.X / tileSize) * WorldScale,
				(worldSize.Height - cameraFootprintUL.Y + (float)(tileSize - pixelOffset.Y) / tileSize) * WorldScale,
				(worldSize.Depth - cameraFootprintUL.Z) * WorldScale
			);

			drawAxis = DrawAxis.Horizontal;
		}

		public void PlayStartingAudio(TimeOfDay timeOfDay, Season season)
		{
			// Builds, for example, "Music/" + "spring" + "Theme" from a season printed as
			// "Spring".
			seasonMusic = "Music/" + season.ToString().ToLowerInvariant() + "Theme";
			audioPlayer.PlaySound(seasonMusic);

			if (timeOfDay == TimeOfDay.Night)
			{
				// Night ambience comes from the seasonal table. Day ambience uses the season name
				// as printed, without lowercasing it as the music path does.
				timeOfDayAmbience = "InGame/AMB/amb" + SeasonalNightAmbiences[(int)season] + "Night";
			}
			else
			{
				timeOfDayAmbience = "InGame/AMB/amb" + season.ToString() + "Day";
			}
			audioPlayer.PlaySound(timeOfDayAmbience);

			audioPlayer.PlaySound("InGame/AMB/waterStream");
		}

		public void UpdateForTime(DwergheimAudioTimeUpdate update)
		{
			// Only the Dusk-to-Night step switches to night tracks. A new day switches back to day
			// tracks. Other updates change only the two global progress parameters.
			if (update.PreviousTimeOfDay == TimeOfDay.Dusk && update.CurrentTimeOfDay == TimeOfDay.Night)
			{
				UpdateAmbience(SeasonalNightAmbiences[(int)update.CurrentSeason] + "Night");
				UpdateMusic(update.CurrentSeason.ToString().ToLowerInvariant() + "ThemeNight");
			}
			else if (update.IsNewDay)
			{
				UpdateAmbience(update.CurrentSeason.ToString() + "Day");
				UpdateMusic(update.CurrentSeason.ToString().ToLowerInvariant() + "Theme");
			}

			audioPlayer.SetGlobalParameter("DayTime", update.DayProgress);
			audioPlayer.SetGlobalParameter("NightTime", update.NightProgress);
		}

		/// <summary>
		/// Stops any earlier replacement and the seasonal music, then starts the new track. Zeroing
		/// the delay cancels a restore still pending from RestoreMusic.
		/// </summary>
		public void ReplaceMusic(string musicName)
		{
			if (!string.IsNullOrEmpty(replacementMusic))
			{
				audioPlayer.StopSound(replacementMusic);
			}
			replacementMusic = musicName;
			restoreMusicDelay = 0f;
			if (!string.IsNullOrEmpty(seasonMusic))
			{
				audioPlayer.StopSound(seasonMusic);
			}
			audioPlayer.PlaySound(replacementMusic);
		}

		/// <summary>
		/// With a positive delay, the seasonal music restarts in a later Update once
		/// RestoreDelayedMusic has counted the delay down.
		/// </summary>
		public void RestoreMusic(float delay)
		{
			if (replacementMusic != null)
			{
				audioPlayer.StopSound(replacementMusic);
			}
			replacementMusic = null;
			if (delay <= 0f)
			{
				audioPlayer.PlaySound(seasonMusic);
			}
			else
			{
				restoreMusicDelay = delay;
			}
		}

		public void Update(DwergheimAudioUpdate update)
		{
			var cameraPosition = CameraPosition(update);
			var cameraForward = CameraForward(update);
			var cameraUp = CameraUp(update);

			RestoreDelayedMusic(update.DeltaSeconds);

			if (drawAxis != update.DrawAxis)
			{
				drawAxis = update.DrawAxis;
				position = cameraPosition;
				velocity = Vector3.Zero;
			}

			// Compares the speed the camera now needs with the stored velocity. For example, a
			// 10-unit move over 0.1 s asks for 100 units per second. From a velocity of 0, that
			// change is clamped to MaxDeltaV, so velocity becomes 4 in that direction.
			var deltaV = (cameraPosition - position) / update.DeltaSeconds * SpeedScale;
			deltaV -= velocity;
			var distanceSq = deltaV.LengthSquared();

			// Zoom scaling is applied only when the tile size changes. A later SetGroupVolume on
			// Effects writes the unscaled value to the bus until the next zoom change.
			if (currentTileSize != update.TileSize)
			{
				AdjustSoundEffectVolumeForZoom(update.TileSize);
				currentTileSize = update.TileSize;
			}

			if (distanceSq > (MaxDeltaV * MaxDeltaV))
			{
				deltaV = deltaV / (float)System.Math.Sqrt(distanceSq);
				deltaV = deltaV * MaxDeltaV;
			}

			// The listener position jumps straight to the camera. Only velocity is smoothed, which
			// limits sudden Doppler shifts.
			position = cameraPosition;
			velocity += deltaV;

			audioPlayer.SetGlobalParameter("OutdoorsPercentage", update.PerFrameOutdoorTilePercentage);
			audioPlayer.SetGlobalParameter("VisibleWater", update.PerFrameWaterTilePercentage);

			audioPlayer.SetListenerAttributes(position.X, position.Y, position.Z, velocity.X, velocity.Y, velocity.Z, cameraForward.X, cameraForward.Y, cameraForward.Z, cameraUp.X, cameraUp.Y, cameraUp.Z);
			audioPlayer.Update();
		}

		public void Play3DSound(string name, Location location, float volume = 1f, float pitch = 1f)
		{
			var audioPosition = LocationToAudioPosition(location);

			// Sounds are placed with zero velocity, facing -Z with +Y as up.
			audioPlayer.Play3DSound(name, audioPosition.X, audioPosition.Y, audioPosition.Z, 0f, 0f, 0f, 0f, 0f, -1f, 0f, 1f, 0f, volume, pitch);
		}

		public void PlayLooped3DSound(string name, Location location)
		{
			var audioPosition = LocationToAudioPosition(location);

			audioPlayer.PlayLooped3DSound(name, audioPosition.X, audioPosition.Y, audioPosition.Z, 0f, 0f, 0f, 0f, 0f, -1f, 0f, 1f, 0f);
		}

		/// <summary>
		/// Records the portion so it can be saved and compared, then writes it to every bus of the
		/// group.
		/// </summary>
		public void SetGroupVolume(AudioGroup group, float portion)
		{
			groupVolumes[group] = portion;

			foreach (var bus in groupBuses[group])
			{
				audioPlayer.SetBusVolume(bus, portion);
			}
		}

		/// <summary>
		/// Falls back to a copy of the defaults when storage returns null, then applies all four
		/// volumes to the buses.
		/// </summary>
		public AudioOptions LoadSettings()
		{
			settings = storage.LoadAudioOptions();
			if (settings == null)
			{
				settings = CopyDefaults();
			}

			SetGroupVolume(AudioGroup.Master, settings.MasterVolume);
			SetGroupVolume(AudioGroup.Music, settings.MusicVolume);
			SetGroupVolume(AudioGroup.Ambience, settings.AmbienceVolume);
			SetGroupVolume(AudioGroup.Effects, settings.SoundEffectsVolume);

			return settings;
		}

		/// <summary>
		/// Copies the live group volumes into the loaded options object before asking storage to
		/// persist it.
		/// </summary>
		public bool SaveSettings()
		{
			settings.MasterVolume = groupVolumes[AudioGroup.Master];
			settings.MusicVolume = groupVolumes[AudioGroup.Music];
			settings.AmbienceVolume = groupVolumes[AudioGroup.Ambience];
			settings.SoundEffectsVolume = groupVolumes[AudioGroup.Effects];

			return storage.SaveAudioOptions(settings);
		}

		/// <summary>
		/// Applies the defaults to the buses but leaves settings untouched, so AreSettingsDirty
		/// reports true until the result is saved.
		/// </summary>
		public AudioOptions RestoreDefaultSettings()
		{
			var defaults = CopyDefaults();

			SetGroupVolume(AudioGroup.Master, defaults.MasterVolume);
			SetGroupVolume(AudioGroup.Music, defaults.MusicVolume);
			SetGroupVolume(AudioGroup.Ambience, defaults.AmbienceVolume);
			SetGroupVolume(AudioGroup.Effects, defaults.SoundEffectsVolume);

			return defaults;
		}

		/// <summary>
		/// Pushes the last loaded or saved volumes back to the buses, undoing unsaved changes.
		/// </summary>
		public void RestoreOriginalSettings()
		{
			SetGroupVolume(AudioGroup.Master, settings.MasterVolume);
			SetGroupVolume(AudioGroup.Music, settings.MusicVolume);
			SetGroupVolume(AudioGroup.Ambience, settings.AmbienceVolume);
			SetGroupVolume(AudioGroup.Effects, settings.SoundEffectsVolume);
		}

		/// <summary>
		/// Compares floats exactly. Any slider change that differs from the stored value counts as
		/// dirty.
		/// </summary>
		public bool AreSettingsDirty()
		{
			return groupVolumes[AudioGroup.Master] != settings.MasterVolume
				|| groupVolumes[AudioGroup.Music] != settings.MusicVolume
				|| groupVolumes[AudioGroup.Ambience] != settings.AmbienceVolume
				|| groupVolumes[AudioGroup.Effects] != settings.SoundEffectsVolume;
		}

		/// <summary>
		/// Stops the old ambience by its stored path before playing the new one.
		/// </summary>
		private void UpdateAmbience(string ambienceName)
		{
			audioPlayer.StopSound(timeOfDayAmbience);

			timeOfDayAmbience = "InGame/AMB/amb" + ambienceName;
			audioPlayer.PlaySound(timeOfDayAmbience);
		}

		/// <summary>
		/// While a replacement track is active, only the stored path changes, so RestoreMusic later
		/// starts the new seasonal track.
		/// </summary>
		private void UpdateMusic(string musicName)
		{
			audioPlayer.StopSound(seasonMusic);

			seasonMusic = "Music/" + musicName;
			if (replacementMusic == null)
			{
				audioPlayer.PlaySound(seasonMusic);
			}
		}

		/// <summary>
		/// Horizontal view: the listener is at the centre of the footprint in X and Y. Vertical
		/// view: it is at the centre in X and Z. In both, the pixel offset moves it by a fraction
		/// of a tile.
		/// </summary>
		private Vector3 CameraPosition(DwergheimAudioUpdate update)
		{
			if (update.DrawAxis == DrawAxis.Horizontal)
			{
				var cameraFootprintUL = new Location(update.CameraPosition.X + update.CameraSize.Width / 2, update.CameraPosition.Y + update.CameraSize.Height / 2, update.CameraPosition.Z);

				return new Vector3(
					(cameraFootprintUL.X + (float)update.PixelOffset.X / update.TileSize) * WorldScale,
					(worldSize.Height - cameraFootprintUL.Y - (float)update.PixelOffset.Y / update.TileSize) * WorldScale,
					(worldSize.Depth - cameraFootprintUL.Z) * WorldScale
				);
			}
			else
			{
				var cameraFootprintUL = new Location(update.CameraPosition.X + update.CameraSize.Width / 2, update.CameraPosition.Y, update.CameraPosition.Z - update.CameraSize.Depth / 2);

				return new Vector3(
					(cameraFootprintUL.X + (float)update.PixelOffset.X / update.TileSize) * WorldScale,
					(worldSize.Height - cameraFootprintUL.Y) * WorldScale,
					(worldSize.Depth - cameraFootprintUL.Z - (float)(update.TileSize - update.PixelOffset.Y) / update.TileSize) * WorldScale
				);
			}
		}

		/// <summary>
		/// Horizontal view faces +Z with +Y up. Vertical view faces -Y with +Z up. These match the
		/// axes swapped in CameraPosition.
		/// </summary>
		private Vector3 CameraForward(DwergheimAudioUpdate update)
		{
			if (update.DrawAxis == DrawAxis.Horizontal)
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
			if (update.DrawAxis == DrawAxis.Horizontal)
			{
				return new Vector3(0f, 1f, 0f);
			}
			else
			{
				return new Vector3(0f, 0f, 1f);
			}
		}

		/// <summary>
		/// Called every Update. The music starts on the frame where the countdown first reaches
		/// zero or below.
		/// </summary>
		private void RestoreDelayedMusic(float deltaSeconds)
		{
			if (restoreMusicDelay > 0f)
			{
				restoreMusicDelay -= deltaSeconds;
				if (restoreMusicDelay <= 0f)
				{
					audioPlayer.PlaySound(seasonMusic);
				}
			}
		}

		/// <summary>
		/// Scales linearly from silent at the smallest tile size to the full configured level at
		/// the largest. For example, min 8, max 32 and tile 20 give 12/24 = 0.5, and times an
		/// effects volume of 0.8 that is 0.4. Only the sound-effect bus is scaled; the UI bus is
		/// left as it was.
		/// </summary>
		private void AdjustSoundEffectVolumeForZoom(int newTileSize)
		{
			float zoomedVolume = (float)(newTileSize - minTileSize) / (maxTileSize - minTileSize);
			float configuredVolume = groupVolumes[AudioGroup.Effects];
			float newVolume = zoomedVolume * configuredVolume;

			audioPlayer.SetBusVolume("MIX_BUS/SFX_BUS", newVolume);
		}

		/// <summary>
		/// For example, tile (3, 5, 1) in a world of height 20 and depth 4 gives X 300+50 = 350, Y
		/// 1500-50 = 1450 and Z 300-50 = 250.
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
			return new AudioOptions()
			{
				MasterVolume = DefaultSettings.MasterVolume,
				MusicVolume = DefaultSettings.MusicVolume,
				AmbienceVolume = DefaultSettings.AmbienceVolume,
				SoundEffectsVolume = DefaultSettings.SoundEffectsVolume
			};
		}

		/// <summary>
		/// The members from here down pass straight through to the wrapped player, so callers can
		/// use this class wherever the base audio interface is expected.
		/// </summary>
		public void LoadSoundBank(string name)
		{
			this.audioPlayer.LoadSoundBank(name);
		}

		public void UnloadSoundBank(string name)
		{
			this.audioPlayer.UnloadSoundBank(name);
		}

		public void SetListenerAttributes(float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ)
		{
			this.audioPlayer.SetListenerAttributes(x, y, z, speedX, speedY, speedZ, unitForwardX, unitForwardY, unitForwardZ, unitUpX, unitUpY, unitUpZ);
		}

		public void Update()
		{
			this.audioPlayer.Update();
		}

		public void PlayFireAndForgetSound(string name)
		{
			this.audioPlayer.PlayFireAndForgetSound(name);
		}

		public void Play3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ, float volume = 1f, float pitch = 1f)
		{
			this.audioPlayer.Play3DSound(name, x, y, z, speedX, speedY, speedZ, unitForwardX, unitForwardY, unitForwardZ, unitUpX, unitUpY, unitUpZ, volume, pitch);
		}

		public void PlayLooped3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ)
		{
			this.audioPlayer.PlayLooped3DSound(name, x, y, z, speedX, speedY, speedZ, unitForwardX, unitForwardY, unitForwardZ, unitUpX, unitUpY, unitUpZ);
		}

		public void OnExit()
		{
			this.audioPlayer.OnExit();
		}

		public void PlaySound(string name)
		{
			this.audioPlayer.PlaySound(name);
		}

		public void StopSound(string name)
		{
			this.audioPlayer.StopSound(name);
		}

		public void StopAllSounds()
		{
			this.audioPlayer.StopAllSounds();
		}

		public void SetBusVolume(string name, float portion)
		{
			this.audioPlayer.SetBusVolume(name, portion);
		}

		public void SetGlobalParameter(string name, float value)
		{
			this.audioPlayer.SetGlobalParameter(name, value);
		}

		public int GetSoundLength(string name)
		{
			return this.audioPlayer.GetSoundLength(name);
		}
	}
}
