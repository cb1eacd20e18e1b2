/*
 * Steps a timed fade of the effects, ambience and music buses. DwergheimAudioPlayer.Fade creates
 * it, and it is updated once per frame until IsFinished. Each Update turns the remaining time into
 * a 0-to-1 portion and passes it through the chosen curves. It then writes scaled levels into the
 * shared gameVolumes table and the buses, using busVolumes as the unscaled base.
 */
using Fentato.Audio;
using Fentato.Dwergheim.Shared;

using Microsoft.Xna.Framework;

using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Audio
{
    internal class Fader
    {
        private readonly AudioPlaying audioPlayer;

        private readonly Dictionary<string, float> gameVolumes;

        private readonly IReadOnlyDictionary<string, float> busVolumes;

        private float fadeDuration;

        private float fadeTimer;

        private MathExtensions.RCurve pitchFadeCurve;

        private MathExtensions.RCurve volumeFadeCurve;

        private float fadeDirection;

        private float currentFade;

        private static readonly string[] FadeBuses = { "MIX_BUS/SFX_BUS", "MIX_BUS/AMB_BUS", "MIX_BUS/MUS_BUS" };

        internal float CurrentFade => currentFade;

        internal bool IsFinished => fadeTimer <= 0f;

        internal Fader(float duration, float destination, MathExtensions.RCurve pitchRate, MathExtensions.RCurve volumeRate,
            float currentFade, AudioPlaying audioPlayer, Dictionary<string, float> gameVolumes, IReadOnlyDictionary<string, float> busVolumes)
        {
            this.currentFade = currentFade;
            this.audioPlayer = audioPlayer;
            this.gameVolumes = gameVolumes;
            this.busVolumes = busVolumes;

            this.fadeDuration = duration;
            fadeTimer = fadeDuration;
            pitchFadeCurve = pitchRate;
            volumeFadeCurve = volumeRate;
            // The destination only picks the direction: a destination at or above the start fades
            // up, and one below fades down. Example: start 1 and destination 0 give 1, a fade
            // down.
            fadeDirection = destination >= currentFade ? -1 : 1;
        }

        internal void Update(float deltaSeconds)
        {
            float timePortion = 0f;

            fadeTimer = Math.Max(0f, fadeTimer - deltaSeconds);

            // A zero timer leaves the portion at 0, which also avoids dividing by a zero duration.
            // Example: duration 2 and a 0.5 s step give 0.75 when fading down and 0.25 when fading
            // up.
            if (fadeTimer != 0)
                timePortion = fadeTimer / fadeDuration;

            if (fadeDirection == -1)
                timePortion = 1 - timePortion;

            float pitchFade = (float)MathExtensions.RelationCurve.Fn[(int)pitchFadeCurve](timePortion);

            float volumeFade = (float)MathExtensions.RelationCurve.Fn[(int)volumeFadeCurve](timePortion);

            currentFade = timePortion;

            foreach (string bus in FadeBuses)
            {
                // Music keeps at least a tenth of the user's level, and its pitch is left
                // untouched.
                if (bus == "MIX_BUS/MUS_BUS")
                {
                    // friendly fade for music
                    float newVolume = 0.1f * busVolumes["MIX_BUS/MUS_BUS"];
                    float volume = Math.Max(volumeFade * busVolumes["MIX_BUS/MUS_BUS"], newVolume);
                    gameVolumes["MIX_BUS/MUS_BUS"] = volume;
                    audioPlayer.SetBusVolume(bus, volume);
                }
                else
                {
                    // Pitch on the other buses is floored at 0.5.
                    float minpitchFade = Math.Max(0.5f, pitchFade);
                    float volume = volumeFade * busVolumes[bus];
                    gameVolumes[bus] = volume;
                    audioPlayer.SetBusVolume(bus, volume);
                    audioPlayer.SetBusPitch(bus, minpitchFade);
                }
            }
        }
    }
}
