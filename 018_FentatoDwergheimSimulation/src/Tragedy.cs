using Fentato.MathExtensions;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation;
using Fentato.Dwergheim.Simulation.Activities;

namespace Fentato.Dwergheim.Simulation;

/// <summary>
/// A horrific event, normally caused by inappropriate actions on the part of a hero resulting in his death.
/// </summary>
partial class Tragedy : DramaticMoment
{
    /// <summary>
    /// Fixed display name of this moment.
    /// </summary>
    public string Name => "Tragedy";
}
