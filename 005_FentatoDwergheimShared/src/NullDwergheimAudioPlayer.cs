/*
 * Implements DwergheimAudioPlaying and AudioPlaying with members that do nothing. No sound is
 * loaded or played, and methods that return a value give fixed empty results. There is no state to
 * keep, so calls can come in any order.
 */
using System;
using Fentato.Audio;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Shared
{
    public class NullDwergheimAudioPlayer : DwergheimAudioPlaying, AudioPlaying
    {
        /// <summary>
        /// Reports no replacement music. ReplaceMusic does not change this, so it stays null.
        /// </summary>
        public string PlayingReplacementMusic => null;

        public void LoadSoundBank(string name)
        {
        }

        public void UnloadSoundBank(string name)
        {
        }

        public void SetListenerAttributes(float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ)
        {
        }

        public void Update()
        {
        }

        public void PlaySound(string name)
        {
        }

        public void Play3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ, float volume = 1, float pitch = 1)
        {
        }

        /// <summary>
        /// Returns IntPtr.Zero as the loop handle. StopLoopedSound and SetInstanceVolume accept any
        /// handle, this one included, and ignore it.
        /// </summary>
        public IntPtr PlayLooped3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ)
        {
            return IntPtr.Zero;
        }

        public IntPtr PlayLoopedSound(string name)
        {
            return IntPtr.Zero;
        }

        public void StopLoopedSound(IntPtr handle)
        {
        }

        public void StopAllSounds()
        {
        }

        public void OnExit()
        {
        }

        public void SetBusVolume(string name, float portion)
        {
        }

        public void SetBusPitch(string name, float factor)
        {
        }

        public void SetInstanceVolume(IntPtr handle, float portion)
        {
        }

        /// <summary>
        /// Keeps none of the world or camera sizes it is given, so Update(DwergheimAudioUpdate) has
        /// nothing to work from and also does nothing.
        /// </summary>
        public void Initialize(Size worldSize, Location cameraPosition, Location pixelOffset, Size cameraSize, int tileSize, int minTileSize, int maxTileSize)
        {
        }

        public void Update(DwergheimAudioUpdate update)
        {
        }

        public void OnGameExit()
        {
        }

        public void Play3DSound(string name, Location location, float volume = 1, float pitch = 1)
        {
        }

        public IntPtr PlayLooped3DSound(string name, Location location)
        {
            return IntPtr.Zero;
        }

        public void SetVolume(string group, float portion)
        {
        }

        public void SetGroupVolume(AudioGroup group, float portion)
        {
        }

        public void PlayFireAndForgetSound(string name)
        {
        }

        public void LoadSoundBanks()
        {
        }

        public void SetGlobalParameter(string name, float value)
        {
        }

        /// <summary>
        /// Every sound reports a length of zero.
        /// </summary>
        public int GetSoundLength(string name)
        {
            return 0;
        }

        /// <summary>
        /// LoadSettings and RestoreDefaultSettings return null rather than an AudioOptions,
        /// SaveSettings reports false, and the settings never show as dirty. Code reading these
        /// results gets null and false.
        /// </summary>
        public AudioOptions LoadSettings() { return null; }
        public bool SaveSettings() { return false; }
        public AudioOptions RestoreDefaultSettings() { return null; }
        public void RestoreOriginalSettings() { }
        public bool AreSettingsDirty() { return false; }

        /// <summary>
        /// Time updates and starting audio are ignored. RestoreMusic and Fade accept their delay,
        /// duration and curves without acting on them.
        /// </summary>
        public void UpdateForTime(DwergheimAudioTimeUpdate update) { }
        public void PlayStartingAudio(TimeOfDay timeOfDay, Season season) { }
        public void ReplaceMusic(string musicName) { }
        public void RestoreMusic(float delay) { }
        public void Fade(float duration, float destination = 0, RCurve pitchCurve = RCurve.Linear, RCurve volumeCurve = RCurve.Linear) { }
    }
}
