using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    /// <summary>
    /// A factory for jobs of one kind at a location.
    /// </summary>
    interface JobCreating
    {
        /// <summary>
        /// When true, the agent works the tile from a neighbouring tile instead of standing on it.
        /// </summary>
        bool IsPerformedFromAdjacent { get; }
        /// <summary>
        /// This method does not guarantee that a job will be returned-
        /// it will be null if no job is required.
        /// </summary>
        /// <param name="at">At.</param>
        /// <param name="world">World.</param>
        Workable MakeJob(JobGroup jobGroup, Location at, int priority, ActivityInteractable world);
    }
}
