// Stand-in for the FMOD host (not FMOD itself): the AudioPlaying the game's start builds its audio
// player over. It keeps what a real host would (loaded banks, playing instances and their handles,
// bus volumes and pitches, global parameters, the listener) and plays no sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Audio.Fmod
{
    /// <summary>
    /// Records audio requests instead of playing them: each start takes the next handle from a
    /// counter and stores the instance under it with its name, loop flag and volume. Update drops
    /// every instance that is not looped, so a one-shot lasts only until the next Update. A looped
    /// instance stays until StopLoopedSound, StopAllSounds or OnExit removes it. Bank names, bus
    /// values, global parameters and listener values are only stored.
    /// </summary>
    public class FmodAudio : AudioPlaying
    {
        private readonly HashSet<string> banks = new HashSet<string>();
        private readonly Dictionary<nint, Instance> instances = new Dictionary<nint, Instance>();
        private readonly Dictionary<string, float> busVolumes = new Dictionary<string, float>();
        private readonly Dictionary<string, float> busPitches = new Dictionary<string, float>();
        private readonly Dictionary<string, float> globalParameters = new Dictionary<string, float>();
        private readonly float[] listener = new float[12];
        private nint lastHandle;

        private FmodAudio()
        {
        }

        public static FmodAudio CreateInstance() => new FmodAudio();

        public void LoadSoundBank(string name)
        {
            banks.Add(name);
            Log.Debug("FMOD: bank " + name + " loaded");
        }

        public void UnloadSoundBank(string name) => banks.Remove(name);

        public void SetListenerAttributes(float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ)
        {
            var values = new[] { x, y, z, speedX, speedY, speedZ, unitForwardX, unitForwardY, unitForwardZ, unitUpX, unitUpY, unitUpZ };
            Array.Copy(values, listener, listener.Length);
        }

        /// <summary>
        /// One-shot sounds end at once, as they have no length here.
        /// </summary>
        public void Update()
        {
            foreach (var handle in instances.Where(instance => !instance.Value.IsLooped).Select(instance => instance.Key).ToList())
            {
                instances.Remove(handle);
            }
        }

        public void PlaySound(string name) => Start(name, false);

        public void Play3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ, float volume = 1f, float pitch = 1f)
        {
            instances[Start(name, false)].Volume = volume;
        }

        public nint PlayLooped3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ)
            => Start(name, true);

        /// <summary>
        /// Handles start at 1: the callers take 0 for "not playing".
        /// </summary>
        public nint PlayLoopedSound(string name) => Start(name, true);

        public void StopLoopedSound(nint handle)
        {
            if (instances.Remove(handle))
            {
                Log.Debug("FMOD: handle " + handle + " stopped");
            }
        }

        public void StopAllSounds()
        {
            instances.Clear();
            Log.Debug("FMOD: all sounds stopped");
        }

        public void OnExit()
        {
            instances.Clear();
            banks.Clear();
        }

        public void SetBusVolume(string name, float portion) => busVolumes[name] = portion;

        public void SetBusPitch(string name, float factor) => busPitches[name] = factor;

        public void SetInstanceVolume(nint handle, float portion)
        {
            if (instances.TryGetValue(handle, out var instance))
            {
                instance.Volume = portion;
            }
        }

        public void SetGlobalParameter(string name, float value) => globalParameters[name] = value;

        /// <summary>
        /// Milliseconds; no event has any sound here, so every length is 0.
        /// </summary>
        public int GetSoundLength(string name) => 0;

        private nint Start(string name, bool isLooped)
        {
            lastHandle++;
            Log.Debug("FMOD: event " + name + (isLooped ? " looped, handle " : ", handle ") + lastHandle);
            instances[lastHandle] = new Instance { Name = name, IsLooped = isLooped, Volume = 1f };
            return lastHandle;
        }

        private class Instance
        {
            internal string Name;
            internal bool IsLooped;
            internal float Volume;
        }
    }
}
