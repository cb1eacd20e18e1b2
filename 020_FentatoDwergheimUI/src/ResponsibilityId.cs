using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI
{
    /// <summary>
    /// The two ways a responsibility toggle sent from a legend goes, as the tribe screen reads the
    /// last provision of the command: Dwerg takes the responsibility on, ChilledOut lets it go.
    /// </summary>
    internal static class ResponsibilityId
    {
        internal const ThingId Dwerg = ThingId.On;
        internal const ThingId ChilledOut = ThingId.Off;
    }
}
