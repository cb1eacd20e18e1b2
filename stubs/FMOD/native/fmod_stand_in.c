/* Stand-in for the native FMOD core and studio libraries (not FMOD itself): an empty shared
   library, built twice as FMOD/fmod.dll and FMOD/fmodstudio.dll, so the game's start finds and
   loads them. No sound is made; Fentato.Audio.Fmod.FmodAudio keeps the audio state. */
int fmod_stand_in_version = 1;
