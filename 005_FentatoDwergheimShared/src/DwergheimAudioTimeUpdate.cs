/*
 * An immutable snapshot of time-of-day and season changes for the audio player's UpdateForTime.
 * Each previous and current pair lets a receiver see a transition, and IsNewDay marks a change of
 * day.
 */
namespace Fentato.Dwergheim.Shared
{
    public class DwergheimAudioTimeUpdate
    {
        public readonly TimeOfDay PreviousTimeOfDay;
        public readonly TimeOfDay CurrentTimeOfDay;
        public readonly bool IsNewDay;
        public readonly Season PreviousSeason;
        public readonly Season CurrentSeason;
        /// <summary>
        /// Day and night progress are plain floats, with no range check here.
        /// </summary>
        public readonly float DayProgress;
        public readonly float NightProgress;

        public DwergheimAudioTimeUpdate(TimeOfDay previousTimeOfDay, TimeOfDay currentTimeOfDay, bool isNewDay, Season previousSeason, Season currentSeason, float dayProgress, float nightProgress)
        {
            PreviousTimeOfDay = previousTimeOfDay;
            CurrentTimeOfDay = currentTimeOfDay;
            IsNewDay = isNewDay;
            PreviousSeason = previousSeason;
            CurrentSeason = currentSeason;
            DayProgress = dayProgress;
            NightProgress = nightProgress;
        }
    }
}
