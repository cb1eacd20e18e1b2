namespace Fentato.Dwergheim.UI.Screens
{    
    /// <summary>
    /// Represents a delegate interface for handling input from a player engaged in Play mode.
    /// </summary>
    public interface InGameHandling
    {
        /// <summary>
        /// Availability flags let the menu enable or disable the matching options.
        /// </summary>
        bool CanStartNewGame { get; }

        bool CanLoadGame { get; }
        
        bool CanSaveGame { get; }

        /// <summary>
        /// Called when the player selected the resume option from the UI.
        /// </summary>
        void OnResume();
        
        /// <summary>
        /// Called when the player has the save option from the UI.
        /// </summary>
        void OnSave();

        /// <summary>
        /// Called when the player has the save tribe option from the UI.
        /// </summary>
        void OnSaveTribe();

        /// <summary>
        /// Called when the player has the load option from the UI.
        /// </summary>
        void OnLoad();
        
        /// <summary>
        /// Called when the player has the new game option from the UI.
        /// </summary>
        void OnNewGame();

        /// <summary>
        /// Called when the player has selected the options menu.
        /// </summary>
        void OnOptions();

        /// <summary>
        /// Called when the player has selected the quit option from the UI.
        /// </summary>
        void OnQuit();
    }
}
