using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The first and last id of the furniture an agent may like or dislike. Placeholder span:
    /// stool to crate.
    /// </summary>
    internal static class Itemtypes
    {
        internal const ThingId Quarters = ThingId.Stool;
        internal const ThingId Item = ThingId.Crate;
    }
}
