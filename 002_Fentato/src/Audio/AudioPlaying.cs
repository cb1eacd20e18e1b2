namespace Fentato.Audio
{
    /// <summary>
    /// Plays named sounds through sound banks and buses, in 2D or placed in 3D around a listener.
    /// Looped sounds return a handle that identifies them for later control.
    /// </summary>
    public interface AudioPlaying
    {
        void LoadSoundBank(string name);
        void UnloadSoundBank(string name);
        void SetListenerAttributes(float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ);
        void Update();
        void PlaySound(string name);
        void Play3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ, float volume = 1f, float pitch = 1f);
        nint PlayLooped3DSound(string name, float x, float y, float z, float speedX, float speedY, float speedZ, float unitForwardX, float unitForwardY, float unitForwardZ, float unitUpX, float unitUpY, float unitUpZ);
        nint PlayLoopedSound(string name);
        void StopLoopedSound(nint handle);
        void StopAllSounds();
        void OnExit();
        void SetBusVolume(string name, float portion);
        void SetBusPitch(string name, float factor);
        void SetInstanceVolume(nint handle, float portion);
        void SetGlobalParameter(string name, float value);
        int GetSoundLength(string name);
    }
}
