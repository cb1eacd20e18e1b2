/*
 * Stands in for the game's sound host and options store so tests can drive audio code and then
 * read what it was asked to do. RecordingAudio keeps only the state the tests check: which banks
 * are loaded, which looped sounds are playing under which handle, and the last volume and pitch
 * set on each bus. Its other calls do nothing, and GetSoundLength returns 0. StoredOptions holds
 * the audio options in memory, and every other kind of option throws.
 */
using System;
using System.Collections.Generic;
using Fentato.Audio;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Audio.Tests
{
    /// <summary>
    /// Stands in for the sound host: keeps the loaded banks, the looped sounds playing by handle,
    /// and the last volume and pitch set on each bus.
    /// </summary>
    internal class RecordingAudio : AudioPlaying
    {
        /// <summary>
        /// A set, so loading the same bank twice keeps one entry. Unloading a bank that was never
        /// loaded leaves the set as it was.
        /// </summary>
        internal readonly HashSet<string> Banks = new HashSet<string>();
        /// <summary>
        /// Maps each handle from PlayLoopedSound to the name it was started with. An entry lasts
        /// until StopLoopedSound or StopAllSounds removes it.
        /// </summary>
        internal readonly Dictionary<nint, string> Looping = new Dictionary<nint, string>();
        /// <summary>
        /// Holds only the latest portion for each bus, because SetBusVolume overwrites by name.
        /// </summary>
        internal readonly Dictionary<string, float> BusVolumes = new Dictionary<string, float>();
        internal readonly Dictionary<string, float> BusPitches = new Dictionary<string, float>();
        /// <summary>
        /// Only ever counts up and is never reset, not even by StopAllSounds, so no two loops from
        /// one instance share a handle.
        /// </summary>
        private nint lastHandle;

        public void LoadSoundBank(string name) => Banks.Add(name);
        public void UnloadSoundBank(string name) => Banks.Remove(name);
        public void SetListenerAttributes(float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ) { }
        public void Update() { }
        public void PlaySound(string name) { }
        public void Play3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ, float volume = 1f, float pitch = 1f) { }
        /// <summary>
        /// Ignores position and orientation and shares the plain looped sound's handle sequence, so
        /// tests see 3D loops in Looping like any other.
        /// </summary>
        public nint PlayLooped3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ) => PlayLoopedSound(name);
        public nint PlayLoopedSound(string name)
        {
            // The increment comes before the store, so the first loop gets handle 1 and the second
            // gets 2. Handle 0 is never given out.
            Looping[++lastHandle] = name;
            return lastHandle;
        }
        /// <summary>
        /// Stopping a handle that is not playing changes nothing.
        /// </summary>
        public void StopLoopedSound(nint handle) => Looping.Remove(handle);
        public void StopAllSounds() => Looping.Clear();
        public void OnExit() { }
        /// <summary>
        /// Example: setting "music" to 0.5 and then to 0.2 leaves BusVolumes["music"] at 0.2.
        /// </summary>
        public void SetBusVolume(string name, float portion) => BusVolumes[name] = portion;
        public void SetBusPitch(string name, float factor) => BusPitches[name] = factor;
        public void SetInstanceVolume(nint handle, float portion) { }
        public void SetGlobalParameter(string name, float value) { }
        public int GetSoundLength(string name) => 0;
    }

    /// <summary>
    /// Options kept in memory; only the audio options are used.
    /// </summary>
    internal class StoredOptions : OptionsStoring
    {
        /// <summary>
        /// Stays null until SaveAudioOptions stores a value, so a load before any save returns
        /// null.
        /// </summary>
        internal AudioOptions Audio;

        public AudioOptions LoadAudioOptions() => Audio;
        /// <summary>
        /// Reports success every time, since the value is only kept in the field.
        /// </summary>
        public bool SaveAudioOptions(AudioOptions audioOptions)
        {
            Audio = audioOptions;
            return true;
        }
        /// <summary>
        /// Every non-audio option throws NotSupportedException, so a test that reaches them fails
        /// at once instead of reading empty data.
        /// </summary>
        public List<KeyCommandMap> LoadKeyboardMapping() => throw new NotSupportedException();
        public bool SaveKeyboardMapping(List<KeyCommandMap> keyCommandMaps) => throw new NotSupportedException();
        public UserOptions LoadUserOptions() => throw new NotSupportedException();
        public bool SaveUserOptions(UserOptions options) => throw new NotSupportedException();
        public ContinueOptions LoadContinueOptions() => throw new NotSupportedException();
        public void SaveContinueOptions(ContinueOptions continueOptions) => throw new NotSupportedException();
        public PersonalityDimensions LoadPersonalityTestScores() => throw new NotSupportedException();
        public bool SavePersonalityTestScores(PersonalityDimensions scores) => throw new NotSupportedException();
        public AnalyticOptions LoadAnalyticOptions() => throw new NotSupportedException();
        public bool SaveAnalyticOptions(AnalyticOptions analytics) => throw new NotSupportedException();
        public VideoOptions LoadVideoOptions() => throw new NotSupportedException();
        public bool SaveVideoOptions(VideoOptions video) => throw new NotSupportedException();
    }
}
