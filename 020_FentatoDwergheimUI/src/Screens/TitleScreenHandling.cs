using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI.Screens
{    
    public interface TitleScreenHandling
    {
        /// <summary>
        /// Text shown on the title screen for the user's state and for the tribe.
        /// </summary>
        string UserStateMessage { get; }

        string TribeMessage { get; }

        /// <summary>
        /// Availability flags used to enable the matching title-screen options.
        /// </summary>
        bool CanLoadGame { get; }

        bool CanStartNewGame { get; }

        bool CanDoLanGames { get; }
        
        bool IsCloudGame { get; }

        bool IsUserConnectedToCloud { get; }
        
        /// <summary>
        /// Continues the game with the given options.
        /// </summary>
        void OnContinue(ContinueOptions continueOptions);

        /// <summary>
        /// Called when the player wants to create a tribe.
        /// </summary>
        void OnCreateTribe();

        /// <summary>
        /// Called when the player wants to connect to Dwerg Cloud.
        /// Called only for cloud games.
        /// </summary>
        void OnConnectToDwergCloud();

        /// <summary>
        /// Called when the player wants to load a game.
        /// </summary>
        void OnLoadGame();

        /// <summary>
        /// Called when the player wants to play a new game.
        /// </summary>
        void OnNewGame();
        
        void OnLanGames();

        void OnOptions();

        void OnQuit();

        void OnCredits();

        void OnDwergCloud();
    }
}
