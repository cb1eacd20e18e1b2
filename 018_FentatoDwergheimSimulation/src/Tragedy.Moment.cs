using System.Collections.Generic;
using System.Linq;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Simulation.Activities;

namespace Fentato.Dwergheim.Simulation;

/// <summary>
/// The moment's course. A tragedy needs a hero whose own actions lead to his death, but the
/// observer builds it with no world to watch, so there is never a hero and it never triggers.
/// </summary>
partial class Tragedy
{
    public Acting GetProtagonist() => null;

    public IEnumerable<Acting> GetActors() => Enumerable.Empty<Acting>();

    public void PreUpdate()
    {
    }

    public bool WillTrigger() => false;

    public void Update(FixedPoint deltaSeconds)
    {
    }
}
