/*
 * Persistence for user settings. Seven Load and Save pairs cover key mapping, user, continue,
 * audio, personality scores, analytics and video options.
 */
using Fentato.Dwergheim.Models;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Shared.UI
{
    public interface OptionsStoring
    {
        List<KeyCommandMap> LoadKeyboardMapping();
        bool SaveKeyboardMapping(List<KeyCommandMap> keyCommandMaps);
        UserOptions LoadUserOptions();
        bool SaveUserOptions(UserOptions options);
        ContinueOptions LoadContinueOptions();
        /// <summary>
        /// The only save returning void; the other six return a bool.
        /// </summary>
        void SaveContinueOptions(ContinueOptions continueOptions);
        AudioOptions LoadAudioOptions();
        bool SaveAudioOptions(AudioOptions audioOptions);
        PersonalityDimensions LoadPersonalityTestScores();
        bool SavePersonalityTestScores(PersonalityDimensions scores);
        AnalyticOptions LoadAnalyticOptions();
        bool SaveAnalyticOptions(AnalyticOptions analytics);
        VideoOptions LoadVideoOptions();
        bool SaveVideoOptions(VideoOptions video);
    }
}
