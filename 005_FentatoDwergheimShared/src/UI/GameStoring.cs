/*
 * Saves and loads simulation state by file name, either plain or Base64-encoded. It can also load
 * the latest game, clear the state or set a new game. Two message constants sit beside it.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public static class GameStorageMessages
    {
        /// <summary>
        /// const strings are copied into each assembly that uses them, so changing one requires
        /// rebuilding those callers.
        /// </summary>
        public const string GameSuccessfullyLoadedMessage = "World loaded OK.";
        public const string GameSuccessfullySavedMessage = "World saved OK.";
    }

    public interface GameStoring
    {
        SimState GameState { get; }
        string CurrentGameFileName { get; }

        string SaveGame(SimState gameState, string filename);
        string LoadGame(string filename);
        
        string SaveGameBase64Encoded(SimState gameState, string filename);
        string LoadGameBase64Encoded(string filename);
        
        bool LoadLatest();
        void ClearGameState();
        void SetNewGame(SimState simState);
    }
}
