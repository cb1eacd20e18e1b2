using Fentato.MonoGameUI;
using Fentato.Dwergheim.Models;
using Fentato.MonoGameUI.Layouts;
using TexturePackerLoader;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.UI.Screens
{
    /// <summary>
    /// Represents an interface for objects that act as delegates of a load game screen.
    /// </summary>
    public interface LoadGameHandling
    {
        /// <summary>
        /// Called when a player wishes to load a game specified by its filename.
        /// </summary>
        /// <param name="filename">A filename within the saved game directory.</param>
        void LoadGame(string filename);
    }
}
