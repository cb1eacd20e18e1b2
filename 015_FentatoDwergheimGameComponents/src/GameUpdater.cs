/*
 * Declares callbacks for vetting candidate worlds, previewing them and continuing with a chosen
 * simulation state, plus a three-state playback setting.
 */
using Fentato.Dwergheim.Client;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.UI;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.Dwergheim.GameComponents
{
    internal interface NewWorldReceiving
    {
        /// <summary>
        /// The seed is passed by reference, so an implementation may change it.
        /// </summary>
        bool IsValidWorld(SimUpdating sim, ref int seed);
        void ShowPreview(Texture2D texture);
        void OnNewWorldContinue(SimState simState);
        void ShowNextSeedPreview();
    }

    internal enum PlaybackControl
    {
        Pause,
        AdvanceOneTick,
        Play
    }
}
