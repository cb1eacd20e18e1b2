/*
 * Contract for building an instinct aimed at a location with a given priority.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts;

namespace Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts
{
    interface InstinctCreating
    {
        Instinct MakeInstinct(Location at, int priority, ActivityInteractable world);
    }
}
