using System.Collections.Generic;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// An event involving a protagonist and other actors. PreUpdate gathers what is active before
    /// Update runs.
    /// </summary>
    interface DramaticMoment
    {
        string Name { get; }
        Acting GetProtagonist();
        IEnumerable<Acting> GetActors();
        void PreUpdate(); // should gather a list of objects that are happening NOW and will be updated with Update()
        bool WillTrigger(); // will it attempt to trigger now?
        void Update(FixedPoint deltaSeconds); // update the dramatic moment while it's happening
    }
}
