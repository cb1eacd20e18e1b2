/*
 * A Workable that is complete and successful from the moment it is made. It holds only tribe,
 * location, priority and indicator, reports no failure, and its Cancel, Reverse and Update do
 * nothing. Because IsComplete and CheckForCompletion both give true, a caller sees it finished on
 * its first check without any change to the world.
 */
using Fentato.MathExtensions;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using System;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    internal class NullJob : Workable
    {
        public string TribeId { get; private set; }
        public Location Location { get; private set; }
        public JobIndicatorId JobIndicator { get; private set; }
        public int Priority { get; set;}
        public string Name => "";
        public string FailSentence => "";
        public bool IsComplete => true;
        public bool DidSucceed => true;
        public bool WasCancelled => false;
        public Provision FailReason => Provision.Nothing;
        /// <summary>
        /// The requirement check takes any agent and location and passes.
        /// </summary>
        public Func<Agent, Location, bool> MeetsRequirementsFunc => (Agent _, Location __) => true; 
        public ItemFlags RequiredEquipment => 0;
        public bool HasProgressed => true;
        public bool IsWalking => false;

        internal NullJob(string tribeId, Location location, int priority, JobIndicatorId jobIndicator)
        {
            TribeId = tribeId;
            Location = location;
            Priority = priority;
            JobIndicator = jobIndicator;
        }

        public void Cancel(ActivityInteractable world) { }
        public bool CheckForCompletion(Agent performer, ActivityInteractable world) => true;
        /// <summary>
        /// Reports one update left even though the job is already complete.
        /// </summary>
        public int EstimatedUpdatesRemaining(Agent agent, AgentInteractable inWorld) => 1;
        public void Reverse(Agent agent, ActivityInteractable world) { }
        public void Update(FixedPoint deltaSeconds, Agent performer, AgentInteractable world) { }
    }

}
