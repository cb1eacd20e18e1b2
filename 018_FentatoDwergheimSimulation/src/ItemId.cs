using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The item id a job command names to mean "on" (a door locked, an item equipped, a
    /// stockpile's listed items let in); any other id means "off". The door tool sends the raw
    /// 600 for it.
    /// </summary>
    internal static class ItemId
    {
        internal const ThingId CONTAINER = ThingId.On;
    }
}
