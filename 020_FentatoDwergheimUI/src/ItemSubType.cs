using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI
{
    /// <summary>
    /// The sub-type a provision names, where None means it names no sub-type.
    /// </summary>
    internal static class ItemSubType
    {
        internal const ThingId None = ThingId.Nothing;
    }
}
