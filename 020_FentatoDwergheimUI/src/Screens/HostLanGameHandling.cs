/*
 * Host-side LAN callbacks to continue, load or start a game, plus tribe-exists and can-load flags.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI.Screens
{
    public interface HostLanGameHandling
    {
        bool DoesTribeExist { get; }

        bool CanLoadGame { get; }
        
        void OnHostContinueLanGame(ContinueOptions continueOptions);

        void OnHostLoadLanGame();
        
        void OnHostNewLanGame();
    }
}
