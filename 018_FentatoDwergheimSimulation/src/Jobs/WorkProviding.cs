/*
 * Sets the contract for one job source that a JobProviding holds under a ResponsibilityFlags
 * value. It covers job proxies at locations, a job queue (RebuildJobQueueFromAccessibleProxies,
 * UpdateJobQueueWithProxy, UpdateQueuedJobPriority) and handing jobs to agents through FindJobFor.
 * Several members return bool where the JobProviding counterpart returns void, such as StartJob,
 * RemoveJobAt and the ResolveSucceededJob and ResolveFailedJob pair. State is taken per
 * ResponsibilityFlags and restored with InitFromState.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;
using System;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    /// <summary>
    /// Catalogues all locations which require jobs, maintaining a queue for distribution of jobs
    /// to agents as soon as possible.
    /// </summary>
    interface WorkProviding
    {
        Workable FindJobFor(Agent agent, int minimumPriority, IEnumerable<Agent> otherAgents, AgentInteractable inWorld);
        void RebuildJobQueueFromAccessibleProxies(AgentInteractable world);

        /// <summary>
        /// This fills a caller-supplied HashSet rather than returning one; GetProxyStates likewise
        /// writes into the lists it is passed.
        /// </summary>
        void GetJobGroups(HashSet<JobGroup> jobGroupsSet);
        void GetProxyStates(List<JobGroup> jobGroups, List<JobProxyState> jobProxies);
        bool IsWorkSite(Location location);

        bool StartJob(Workable job);
        void AddExistingProxySuccessListener(string tribeId, ToolBuilding tool, Func<List<LocatedJobProxy>, bool> listener);
        bool IsAnyJobProxyAt(Location location);
        bool RemoveExistingProxy(Location at, ActivityInteractable world, bool removeHazard);

        /// <summary>
        /// This takes only the proxy, with no Location; SetProxy pairs a proxy with an explicit
        /// location.
        /// </summary>
        void Add(JobProxy proxy);
        void RemoveJobsIn(string tribeId, Location min, Location max, HashSet<Location> jobsRemovedAt, ActivityInteractable world);
        bool RemoveJobAt(string tribeId, Location location, ActivityInteractable world);
        void RecreateAllJobsInProgress(AgentInteractable world);
        void RecreateAllJobsInProgress(string tribeId, AgentInteractable world);
        JobProxy JobProxyAt(Location location);
        bool ResolveSucceededJob(Workable success, AgentInteractable world);
        /// <summary>
        /// The tuple pairs the failed job with a ThingId, the same two values that
        /// JobProviding.JobFailed receives.
        /// </summary>
        bool ResolveFailedJob((Workable, ThingId) fail, AgentInteractable world);
        ulong CalculateChecksum(Size worldSize);
        void UpdateJobProxiesNextTo(IEnumerable<Location> locations, AgentInteractable world);
        void SetProxy(JobProxy proxy, Location at);
        void AllowAccessToInaccessibleProxies(HashSet<int> mergedSegmentIds);
        void AllowAccessToNoProvisionProxies(Dictionary<int, List<Item>> itemsAdded);
        void UpdateJobQueueWithProxy(JobProxy proxy, Location location, AgentInteractable world);
        ViewModelPart CreateViewModelAt(Location location, Dictionary<string, ColorPalette> tribeColors);
        string CursorTip(Location location);
        ThingId HazardTypeAt(Location location);

        JobProviderForResponsibilityState State(ResponsibilityFlags responsibility);
        /// <summary>
        /// Restoring state needs only a RegionLocating view rather than a full world interface.
        /// </summary>
        void InitFromState(JobProviderForResponsibilityState state, RegionLocating world);
        Location GetFailedJobLocation(ThingId reasonId, ThingId subTypeId);
        void UpdateQueuedJobPriority(LocatedJobProxy proxy, AgentInteractable world);
    }
}
