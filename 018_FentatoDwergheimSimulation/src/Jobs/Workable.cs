using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;
using System;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    /// <summary>
    /// A concrete job that an agent performs, created from a proxy.
    /// </summary>
    interface Workable
    {
        string TribeId { get; }
        string Name { get; }
        string FailSentence { get; }
        /// <summary>
        /// A value on the JobPriorities scale.
        /// </summary>
        int Priority { get; }
        /// <summary>
        /// Takes the candidate agent and its location, and returns whether that agent may take the
        /// job.
        /// </summary>
        Func<Agent, Location, bool> MeetsRequirementsFunc { get; }
        Location Location { get; }
        JobIndicatorId JobIndicator { get; }
        /// <summary>
        /// In addition to MeetsRequirementsFunc, provide articles they must already be holding
        /// to complete the job.
        /// </summary>
        ItemFlags RequiredEquipment { get;  }
        bool IsComplete { get; }
        /// <summary>
        /// Only meaningful once IsComplete is true.
        /// </summary>
        bool DidSucceed { get; }
        /// <summary>
        /// Cancelled jobs are complete but are told apart from failures.
        /// </summary>
        bool WasCancelled { get; }
        Provision FailReason { get; }
        /// <summary>
        /// Is true if an incomplete job has had any elements added to it (e.g an equipment item is brought
        /// to a build site, or a tile is started to be dug in a plateau).
        /// </summary>
        bool HasProgressed { get; }
        bool IsWalking { get; }

        void Update(FixedPoint deltaSeconds, Agent performer, AgentInteractable world);
        int EstimatedUpdatesRemaining(Agent agent, AgentInteractable inWorld);
        void Cancel(ActivityInteractable world);
        void Reverse(Agent agent, ActivityInteractable world);
        /// <summary>
        /// Returns whether the job has completed, checked from the performer's point of view.
        /// </summary>
        bool CheckForCompletion(Agent performer, ActivityInteractable world);
    }
}
