using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The kinds of bond an agent holds with an animal, as saved in BondState.Type.
    /// </summary>
    internal static class ResponsibilityIds
    {
        internal const ThingId PET = ThingId.BondPet;
    }
}
