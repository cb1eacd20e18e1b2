using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI.Screens
{
    /// <summary>
    /// Receives the result of choosing the chief personality.
    /// </summary>
    internal interface ChiefPersonalityHandling
    {
        /// <summary>
        /// Called when the player has finished selecting the chief personality.
        /// </summary>
        /// <param name="chiefPersonality">
        /// The chief personality.
        /// </param>
        void CreateTribe(PersonalityDimensions chiefPersonality);
    }
}
