/*
 * Sets the contract for a job service that holds WorkProviding instances, added by
 * ResponsibilityFlags through AddWorkProvider. It offers much the same surface they do, including
 * FindJobFor, IsWorkSite, proxy lookup and the RemoveJobsIn and RecreateAllJobsInProgress
 * overloads. Unlike WorkProviding, it attaches a location when a proxy is added and takes the
 * performer's ThingId when a job starts. Job outcomes arrive through JobSucceeded and JobFailed,
 * and ResolveCompletedJobs is handed the world separately.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    /// <summary>
    /// Catalogues all locations which require jobs, maintaining a queue for distribution of jobs
    /// to agents as soon as possible.
    /// </summary>
    interface JobProviding
    {
        Workable FindJobFor(Agent agent, int minimumPriority, IEnumerable<Agent> otherAgents, AgentInteractable inWorld);
        void RebuildJobQueueFromAccessibleProxies(AgentInteractable world);
        /// <summary>
        /// State takes a ThingId-to-string map for agents, while RecreateMoveJobs takes the
        /// reverse, string-to-ThingId, map.
        /// </summary>
        JobProviderState State(Dictionary<ThingId, string> agentIdMap);
        void AddWorkProvider(ResponsibilityFlags responsibility, WorkProviding workProvider);
        void RecreateMoveJobs(Dictionary<string, ThingId> agentIdsMap, AgentInteractable world);
        bool IsWorkSite(Location location);

        void Add(JobProxy proxy, Location at, ActivityInteractable world);
        void Enqueue(JobProxy proxy);
        void JobSucceeded(Workable job);
        /// <summary>
        /// The failing agent's ThingId travels with the job, which matches the (Workable, ThingId)
        /// pair that WorkProviding.ResolveFailedJob accepts.
        /// </summary>
        void JobFailed(Workable job, ThingId failingAgent);
        void ResolveCompletedJobs(AgentInteractable world);
        ulong CalculateChecksum(Size worldSize);
        JobProxy JobProxyAt(Location location);
        void AllowAccessToInaccessibleProxies(HashSet<int> mergedSegmentIds);
        void AllowAccessToNoProvisionProxies(Dictionary<int, List<Item>> itemsAdded);
        void UpdateJobProxiesNextTo(IEnumerable<Location> locations, AgentInteractable world);
        void RemoveJobsIn(string tribeId, Location min, Location max, HashSet<Location> jobsRemovedAt, ActivityInteractable world);
        void RemoveJobAt(string tribeId, Location location, ActivityInteractable world);
        /// <summary>
        /// Unlike the overload above, this one takes no tribeId.
        /// </summary>
        void RemoveJobAt(Location location, ActivityInteractable world);
        void RecreateAllJobsInProgress(AgentInteractable world);
        void RecreateAllJobsInProgress(string tribeId, AgentInteractable world);
        byte JobProxyHeightBetween(Location at, byte bottom);
        void AddJobSucceededListener(string tribeId, Location jobLocation, Func<bool> isListenerSatisfied);
        ViewModelPart CreateViewModelAt(Location location, Dictionary<string, ColorPalette> tribeColors);
        void AddExistingProxySuccessListener(string tribeId, Models.ToolBuilding tool, Func<List<LocatedJobProxy>, bool> listener);
        void StartJob(Workable job, ThingId performerId);
        void RemoveJobsFor(ThingId agentId);
        void RemoveJobsTargettingAnimal(string animalId);
        bool IsAnyJobProxyAt(Location location);
        string CursorTip(Location location);
        /// <summary>
        /// This is named MiningHazardTypeAt here but HazardTypeAt on WorkProviding; both return a
        /// ThingId for a Location.
        /// </summary>
        ThingId MiningHazardTypeAt(Location location);
        Location GetFailedJobLocation(ThingId reasonId, ThingId subTypeId);
        void UpdateJobPriorities(List<LocatedJobProxy> editedProxies, AgentInteractable world);
    }
}
