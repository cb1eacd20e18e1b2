/*
 * Lists the audio channels; Effects is an alias equal to SoundEffects.
 */
namespace Fentato.Dwergheim.Shared
{
    public enum AudioGroup
    {
        Master,
        Music,
        Ambience,
        SoundEffects,
        Effects = SoundEffects
    }
}
