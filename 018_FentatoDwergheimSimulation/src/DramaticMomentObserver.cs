using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;

namespace Fentato.Dwergheim.Simulation;

/// <summary>
/// Observes the simulation to determine if any "dramatic moments" are unfolding.
/// A dramatic moment creates drama!
/// </summary>
class DramaticMomentObserver
{
    /// <summary>
    /// Holds no state and does nothing on construction.
    /// </summary>
    public DramaticMomentObserver()
    {
    }
}
