/*
 * Names of the audio mixer buses as slash-separated paths under the master bus; All lists all
 * five, with Master first.
 */
namespace Fentato.Dwergheim.Shared
{
    public static class AudioBus
    {
        public const string Master = "MIX_BUS";
        public const string Music = "MIX_BUS/MUS_BUS";
        public const string Ambience = "MIX_BUS/AMB_BUS";
        public const string SoundEffects = "MIX_BUS/SFX_BUS";
        public const string UI = "MIX_BUS/UI_BUS";

        public static readonly string[] All = new string[] { Master, Music, Ambience, SoundEffects, UI };
    }
}
