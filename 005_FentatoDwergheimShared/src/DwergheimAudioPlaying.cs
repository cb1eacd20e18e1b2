/*
 * Extends the general AudioPlaying contract with game-specific audio. It covers setup from world
 * and camera geometry, per-frame and time-of-day updates, positional one-shot and looped sounds,
 * and bus and group volumes. It also covers a settings cycle of load, save, restore and dirty
 * check, and music replacement with a delayed restore.
 */
using Fentato.Audio;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Shared
{
	public interface DwergheimAudioPlaying: AudioPlaying
	{
		string PlayingReplacementMusic { get; }
		void Initialize(Size worldSize, Location cameraPosition, Location pixelOffset, Size cameraSize, int tileSize, int minTileSize, int maxTileSize);
		void Update(DwergheimAudioUpdate update);
		void OnGameExit();
		void Play3DSound(string name, Location location, float volume = 1f, float pitch = 1f);
		/// <summary>
		/// Returns an nint handle for the looped sound, unlike the one-shot Play3DSound, which
		/// returns nothing.
		/// </summary>
		nint PlayLooped3DSound(string name, Location location);
		void SetVolume(string bus, float portion);
		void SetGroupVolume(AudioGroup group, float portion);
		/// <summary>
		/// Plays a sound once with no handle kept, such as a sample of a volume being set.
		/// </summary>
		void PlayFireAndForgetSound(string name);
		void LoadSoundBanks();
		AudioOptions LoadSettings();
		bool SaveSettings();
		AudioOptions RestoreDefaultSettings();
		void RestoreOriginalSettings();
		bool AreSettingsDirty();
		void UpdateForTime(DwergheimAudioTimeUpdate update);
		void PlayStartingAudio(TimeOfDay timeOfDay, Season season);
		void ReplaceMusic(string musicName);
		void RestoreMusic(float delay);
		void Fade(float duration, float destination = 0f, RCurve pitchCurve = default, RCurve volumeCurve = default);
	}
}
