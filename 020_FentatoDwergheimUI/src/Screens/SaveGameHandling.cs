namespace Fentato.Dwergheim.UI.Screens
{
    /// <summary>
    /// Represents an interface for objects that act as delegates of a save game screen.
    /// </summary>
    public interface SaveGameHandling
    {
        /// <summary>
        /// Called with a filename to save the current game under.
        /// </summary>
        void SaveGame(string filename);

        /// <summary>
        /// Returns a version of the specified filename that has all non-alphanumeric and
        /// unsupported symbols replaced by suitable characters.
        /// </summary>
        /// <param name="filename">The filename to sanitise.</param>
        /// <returns>A filename.</returns>
        string SanitiseFilename(string filename);
    }
}
