/*
 * Keeps one tribe-tagged job proxy per map location and a priority-ordered queue of the jobs that
 * agents have not yet started, and picks work for agents from them. Jobs that fail are recorded by
 * cause: no route (grouped by map segment), a missing provision (grouped by segment and provision)
 * or a hazard (per location). Agent searches leave those locations out until world changes clear
 * the records. FindJobFor first spirals around the agent and then walks the queue; both paths then
 * flood-fill the surrounding block for a higher-priority job. Starting a job means taking it out
 * of the queue, so queue membership is how the code tells unstarted jobs from jobs in progress.
 */
using Fentato.AI;
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.MathExtensions;
using Fentato.Mathematics;

namespace Fentato.Dwergheim.Simulation.Jobs {
    class WorkProvider : WorkProviding {
        /// <summary>
        /// Orders jobs by descending priority and then by ascending location, so the first element
        /// of a set sorted with it is the most urgent job. Because a SortedSet treats a comparison
        /// of zero as equality, two jobs with the same priority and location count as one entry.
        /// </summary>
        class ByPriority : IComparer<Workable> {
            public int Compare(Workable x, Workable y) {
                int difference = y.Priority.CompareTo(x.Priority);
                return difference == 0 ? x.Location.CompareTo(y.Location) : difference;
            }
        }
        /// <summary>
        /// Supplies the height-map update for removed proxies, the sink for chained proxies, and
        /// the path finder and spiral size used by the vicinity search.
        /// </summary>
        private readonly JobCoordinating jobCoordinator;
        private readonly Dictionary<Location, JobProxy> jobProxies = new Dictionary<Location, JobProxy>();
        /// <summary>
        /// Holds only jobs that no agent has started yet: StartJob removes a job, and several
        /// methods use Contains or a failed Remove on this set to mean the job is in progress.
        /// </summary>
        private readonly SortedSet<Workable> jobQueue = new SortedSet<Workable>(new ByPriority());

        /// <summary>
        /// Segment id to the locations whose jobs failed for lack of a route. One location can sit
        /// in several segments' sets, because a failure is recorded under every segment accessible
        /// from the job.
        /// </summary>
        private readonly Dictionary<int, HashSet<Location>> inaccessibleProxiesInSegments =
            new Dictionary<int, HashSet<Location>>();
        /// <summary>
        /// Segment id to provision to the locations whose jobs failed because the agent lacked that
        /// provision.
        /// </summary>
        private readonly Dictionary<int, Dictionary<Provision, HashSet<Location>>> noProvisionsProxiesFromSegments =
            new Dictionary<int, Dictionary<Provision, HashSet<Location>>>();
        /// <summary>
        /// Location to hazard subtype. A value of Haunting is kept as an entry but is treated
        /// everywhere as having no active warning: it is not ignored in searches, not drawn and not
        /// shown in tips.
        /// </summary>
        private readonly Dictionary<Location, ThingId> hazardousWarnings = new Dictionary<Location, ThingId>();

        public WorkProvider(JobCoordinating jobCoordinator) {
            this.jobCoordinator = jobCoordinator;
        }

        /// <summary>
        /// Rebuilds the failure records from saved state. The saved provision's item picks the
        /// bucket. Inaccessible and no-provision locations are filed under the segment of the
        /// region that contains the location itself, and only the first location of an inaccessible
        /// or hazard entry is read.
        /// </summary>
        public void InitFromState(JobProviderForResponsibilityState state, RegionLocating world) {
            foreach (FailedProxyState failedProxy in state.FailedProxies) {
                switch (failedProxy.FailProvision.Item) {
                    case ThingId.Locations: {
                        Location location = new Location(failedProxy.Locations[0]);
                        int regionSegmentId = world.RegionContaining(location).Segment.Id;
                        if (!inaccessibleProxiesInSegments.TryGetValue(regionSegmentId, out HashSet<Location> proxyLocations)) {
                            proxyLocations = new HashSet<Location>();
                            inaccessibleProxiesInSegments.Add(regionSegmentId, proxyLocations);
                        }

                        proxyLocations.Add(location);
                        break;
                    }
                    case ThingId.Hazard:
                        hazardousWarnings[new Location(failedProxy.Locations[0])] = failedProxy.FailProvision.SubType;
                        break;
                    default:
                        foreach (ProtoLocation protoLocation in failedProxy.Locations) {
                            Location location = new Location(protoLocation);
                            int regionSegmentId = world.RegionContaining(location).Segment.Id;
                            if (!noProvisionsProxiesFromSegments.TryGetValue(regionSegmentId,
                                out Dictionary<Provision, HashSet<Location>> provisionsLocations)) {
                                provisionsLocations = new Dictionary<Provision, HashSet<Location>>();
                                noProvisionsProxiesFromSegments.Add(regionSegmentId, provisionsLocations);
                            }
                            if (!provisionsLocations.TryGetValue(failedProxy.FailProvision, out HashSet<Location> proxyLocations)) {
                                proxyLocations = new HashSet<Location>();
                                provisionsLocations.Add(failedProxy.FailProvision, proxyLocations);
                            }

                            proxyLocations.Add(location);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Flattens the three failure records into saved entries: one per hazard, one NoRoute entry
        /// per location per segment (so a location held by two segments is written twice), and one
        /// entry per segment and provision that lists all of its locations.
        /// </summary>
        public JobProviderForResponsibilityState State(ResponsibilityFlags responsibility) {
            JobProviderForResponsibilityState state =
                new JobProviderForResponsibilityState { Responsibility = (uint)responsibility };

            foreach (KeyValuePair<Location, ThingId> hazardousWarning in hazardousWarnings) {
                FailedProxyState failedProxy = new FailedProxyState {
                    FailProvision = Provision.Hazard(hazardousWarning.Value)
                };
                failedProxy.Locations.Add(new ProtoLocation(hazardousWarning.Key));
                state.FailedProxies.Add(failedProxy);
            }

            foreach (HashSet<Location> inaccessibleProxyLocations in inaccessibleProxiesInSegments.Values) {
                state.FailedProxies.AddRange(inaccessibleProxyLocations.Select(location => new FailedProxyState {
                    FailProvision = Provision.NoRoute,
                    Locations = { new ProtoLocation(location) }
                }));
            }

            foreach (Dictionary<Provision, HashSet<Location>> provisionsLocations in
                noProvisionsProxiesFromSegments.Values) {
                foreach (KeyValuePair<Provision, HashSet<Location>> failureProxy in provisionsLocations) {
                    FailedProxyState failedProxy = new FailedProxyState { FailProvision = failureProxy.Key };
                    failedProxy.Locations.AddRange(failureProxy.Value.Select(location => new ProtoLocation(location)));
                    state.FailedProxies.Add(failedProxy);
                }
            }

            return state;
        }

        /// <summary>
        /// Raises the floor to the top queued priority only when that priority beats both the given
        /// floor and 50. For example, floor 20 with top 80 becomes 80, and floor 20 with top 40
        /// stays 20. On an empty queue the nullable comparisons are false and the floor is
        /// unchanged.
        /// </summary>
        public virtual Workable FindJobFor(Agent agent, int minimumPriority,
            IEnumerable<Agent> otherAgents, AgentInteractable inWorld) {

            int? topPriority = jobQueue.FirstOrDefault()?.Priority;
            if (topPriority > minimumPriority && topPriority > 50) {
                minimumPriority = topPriority.Value;
            }

            // Works out the agent's ignore set once and shares it between the vicinity search and
            // the queue search.
            HashSet<Location> ignoredBecauseOfAccessOrLackOfProvision = InvalidJobProxyLocationsForAgent(
                agent, inWorld.RegionContaining(agent.Location).Segment.Id);

            return FindJobInAgentsVicinity(agent, ignoredBecauseOfAccessOrLackOfProvision, minimumPriority, inWorld) ??
                   FindHighestPriorityJobForAgent(agent, ignoredBecauseOfAccessOrLackOfProvision, minimumPriority,
                       otherAgents, inWorld);
        }

        /// <summary>
        /// Runs every proxy back through the accessibility check, so each job is dropped, recreated
        /// or left running according to its tool's current view of the world.
        /// </summary>
        public void RebuildJobQueueFromAccessibleProxies(AgentInteractable world) {
            foreach (KeyValuePair<Location, JobProxy> kv in jobProxies) {
                Location location = kv.Key;
                JobProxy jobProxy = kv.Value;

                UpdateJobQueueWithProxy(jobProxy, location, world);
            }
        }

        /// <summary>
        /// Gathers both the main and the chained group of every proxy; the caller's set removes
        /// duplicates.
        /// </summary>
        public void GetJobGroups(HashSet<JobGroup> jobGroupsSet) {
            foreach (JobProxy jobProxy in jobProxies.Values) {
                jobGroupsSet.Add(jobProxy.JobGroup);
                if (jobProxy.ChainedJobGroup != null) {
                    jobGroupsSet.Add(jobProxy.ChainedJobGroup);
                }
            }
        }

        public void GetProxyStates(List<JobGroup> jobGroups, List<JobProxyState> proxyStates) {
            foreach (KeyValuePair<Location, JobProxy> kv in jobProxies) {
                JobProxy jobProxy = kv.Value;
                ProtoLocation protoLocation = new ProtoLocation(kv.Key);
                proxyStates.Add(jobProxy.State(protoLocation, jobGroups));
            }
        }

        /// <summary>
        /// A location counts as a work site while a proxy is there and either has no job yet or its
        /// job is not complete.
        /// </summary>
        public bool IsWorkSite(Location location) {
            return jobProxies.TryGetValue(location, out JobProxy jobProxy) && (!jobProxy.HasJob || !jobProxy.Job.IsComplete);
        }

        /// <summary>
        /// Returns false when the job is not queued, for example when another agent has already
        /// started it. This stops a job from being started twice.
        /// </summary>
        public bool StartJob(Workable job) {
            return jobQueue.Remove(job);
        }

        /// <summary>
        /// Selects this tribe's proxies made with the given tool. When the tool names a building,
        /// the proxy's first provision item must match it. The listener is called exactly once,
        /// even with an empty list, and its result is discarded.
        /// </summary>
        public void AddExistingProxySuccessListener(string tribeId, ToolBuilding tool, Func<List<LocatedJobProxy>, bool> listener) {
            List<LocatedJobProxy> locatedProxies = new List<LocatedJobProxy>();

            foreach (KeyValuePair<Location, JobProxy> proxy in jobProxies) {
                JobProxy jobProxy = proxy.Value;
                if (jobProxy.JobGroup.TribeId == tribeId && jobProxy.JobGroup.ToolId == tool.Tool && (tool.Building == ThingId.None ||
                    jobProxy.JobGroup.Provisions.FirstOrDefault()?.Item == tool.Building)) {

                    Location location = proxy.Key;
                    locatedProxies.Add(new LocatedJobProxy(location, jobProxy));
                }
            }

            listener(locatedProxies);
        }

        public bool IsAnyJobProxyAt(Location location) {
            return jobProxies.ContainsKey(location);
        }

        /// <summary>
        /// Unlike RemoveJobAt, this does no tribe check and lets the caller keep the hazard
        /// warning. The job is cancelled and dequeued before the proxy itself is dropped.
        /// </summary>
        public bool RemoveExistingProxy(Location at, ActivityInteractable world, bool removeHazard) {
            if (jobProxies.TryGetValue(at, out JobProxy jobProxy)) {
                if (jobProxy.HasJob) {
                    jobProxy.Job.Cancel(world);
                    jobQueue.Remove(jobProxy.Job);
                }

                RemoveProxy(at, removeHazard);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only queues the proxy's job; the proxy is registered by location through SetProxy. A job
        /// that compares equal to one already queued is not added again.
        /// </summary>
        public void Add(JobProxy proxy) {
            jobQueue.Add(proxy.Job);
        }

        /// <summary>
        /// Walks the inclusive box with z outermost and x innermost. For example, min (0,0,0) and
        /// max (1,1,0) visit four locations. Only proxies of the given tribe are removed, and each
        /// removed location is reported to the caller's set.
        /// </summary>
        public void RemoveJobsIn(string tribeId, Location min, Location max, HashSet<Location> jobsRemovedAt, ActivityInteractable world) {
            for (int z = min.Z; z <= max.Z; ++z) {
                for (int y = min.Y; y <= max.Y; ++y) {
                    for (int x = min.X; x <= max.X; ++x) {
                        Location location = new Location(x, y, z);

                        if (RemoveJobAt(tribeId, location, world)) {
                            jobsRemovedAt.Add(location);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the proxy only when it belongs to the tribe, and always clears its hazard
        /// warning. Returns false when no matching proxy was removed.
        /// </summary>
        public bool RemoveJobAt(string tribeId, Location location, ActivityInteractable world) {
            if (jobProxies.TryGetValue(location, out JobProxy jobProxy) && jobProxy.JobGroup.TribeId == tribeId) {
                if (jobProxy.HasJob) {
                    jobProxy.Job.Cancel(world);
                    jobQueue.Remove(jobProxy.Job);
                }

                return RemoveProxy(location, true);
            }

            return false;
        }

        /// <summary>
        /// Puts every started but unfinished job back in the queue as a fresh job.
        /// </summary>
        public void RecreateAllJobsInProgress(AgentInteractable world) {
            foreach (KeyValuePair<Location, JobProxy> kv in jobProxies) {
                RecreateJobInProgress(kv.Key, kv.Value, world);
            }
        }

        /// <summary>
        /// Same as the overload above, limited to proxies whose job group belongs to the tribe.
        /// </summary>
        public void RecreateAllJobsInProgress(string tribeId, AgentInteractable world) {
            foreach (KeyValuePair<Location, JobProxy> kv in jobProxies.Where(proxy => proxy.Value.JobGroup.TribeId == tribeId)) {
                RecreateJobInProgress(kv.Key, kv.Value, world);
            }
        }

        /// <summary>
        /// Returns null when no proxy is at the location.
        /// </summary>
        public JobProxy JobProxyAt(Location location) {
            jobProxies.TryGetValue(location, out JobProxy proxy);
            return proxy;
        }

        /// <summary>
        /// Acts only if the proxy at the job's location still holds this exact job; a stale success
        /// is ignored and returns false. When a chained group exists, a new proxy is built through
        /// that group's tool at the same location and priority and handed to the coordinator.
        /// </summary>
        public virtual bool ResolveSucceededJob(Workable success, AgentInteractable world) {
            Location location = success.Location;
            if (jobProxies.TryGetValue(location, out JobProxy jobProxy) && jobProxy.Job == success) {
                RemoveProxy(location, true);
                if (jobProxy.ChainedJobGroup != null) {
                    UserToolId tool = jobProxy.ChainedJobGroup.ToolId;
                    JobProxy chainedProxy = Tool.Tools[(int)tool].CreateJobProxy(jobProxy.ChainedJobGroup, location, jobProxy.Priority, world);
                    jobCoordinator.AddChainedProxy(chainedProxy, location, world);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Records why the job failed and then, if the failed job is still the proxy's current one,
        /// queues a replacement. Returns true whenever a proxy exists at the location, even one
        /// whose job has since changed.
        /// </summary>
        public bool ResolveFailedJob((Workable, ThingId) fail, AgentInteractable world) {
            if (jobProxies.TryGetValue(fail.Item1.Location, out JobProxy proxy)) {
                bool sameJob = proxy.Job == fail.Item1;
                switch (fail.Item1.FailReason.Item) {
                    case ThingId.Locations:
                        // A route failure is filed under every segment reachable from the job's
                        // location, not just the agent's.
                        foreach (int segmentId in world.SegmentsAccessibleFrom(fail.Item1.Location)) {
                            if (!inaccessibleProxiesInSegments.TryGetValue(segmentId, out HashSet<Location> failedLocationsForSegment)) {
                                failedLocationsForSegment = new HashSet<Location>();
                                inaccessibleProxiesInSegments.Add(segmentId, failedLocationsForSegment);
                            }

                            failedLocationsForSegment.Add(fail.Item1.Location);
                        }

                        break;
                    case ThingId.Hazard:
                        hazardousWarnings[fail.Item1.Location] = fail.Item1.FailReason.SubType;
                        break;
                    // A failure reason of None records nothing, but the job is still replaced
                    // below.
                    case ThingId.None:
                        break;
                    default: {
                        // A missing provision is filed under the failing agent's segment; a
                        // segment id of -1 skips recording.
                        int segmentId = world.AgentSegmentId(fail.Item2);
                        Provision provisionFail = fail.Item1.FailReason;

                        if (segmentId != -1) {
                            if (!noProvisionsProxiesFromSegments.TryGetValue(segmentId,
                                out Dictionary<Provision, HashSet<Location>> failedLocationsForSegment)) {
                                failedLocationsForSegment = new Dictionary<Provision, HashSet<Location>>();
                                noProvisionsProxiesFromSegments.Add(segmentId, failedLocationsForSegment);
                            }

                            if (!failedLocationsForSegment.TryGetValue(provisionFail,
                                out HashSet<Location> failedLocationsForProvision)) {
                                failedLocationsForProvision = new HashSet<Location>();
                                failedLocationsForSegment.Add(provisionFail, failedLocationsForProvision);
                            }

                            failedLocationsForProvision.Add(fail.Item1.Location);
                        }

                        break;
                    }
                }

                if (sameJob) {
                    proxy.CreateJob(fail.Item1.Location, world);
                    jobQueue.Add(proxy.Job);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Combines the entries with XOR so the result does not depend on dictionary order. Each
        /// proxy contributes its location index shifted left 48, which keeps only the low 16 bits
        /// of the index, and its tool id shifted left 32. When it has a job, the tool value is
        /// shifted a further 8 bits. The queue size is mixed in at bit 56.
        /// </summary>
        public ulong CalculateChecksum(Size worldSize) {
            ulong checksum = 0;

            foreach (Location location in jobProxies.Keys) {
                JobProxy proxy = jobProxies[location];
                ulong regionLocationChecksum = (ulong)location.IndexIn(worldSize) << 48;
                ulong toolId = ((ulong)proxy.JobGroup.ToolId << 32);
                ulong priorityChecksum = (ulong)((proxy.HasJob ? (long)toolId : 0L) << 8);

                checksum ^= regionLocationChecksum ^ toolId ^ priorityChecksum;
            }

            checksum ^= (ulong)jobQueue.Count << 56;

            return checksum;
        }

        /// <summary>
        /// Reacts to changes at the given locations by revisiting the proxies next to them. It also
        /// forgets any route or provision failure recorded at those neighbours, so they become
        /// candidates again.
        /// </summary>
        public void UpdateJobProxiesNextTo(IEnumerable<Location> locations, AgentInteractable world) {
            HashSet<Location> adjacentLocations = new HashSet<Location>();
            foreach (Location location in locations) {
                IEnumerable<Location> ajacentsTo = world.AdjacentsTo(location);
                adjacentLocations.UnionWith(ajacentsTo);
            }

            foreach (Location location in adjacentLocations) {
                if (jobProxies.TryGetValue(location, out JobProxy jobProxy)) {
                    if (jobProxy.JobGroup.WillBlockNavigation) {
                        // Raises a navigation-blocking proxy by 2 per call, capped at 175. For
                        // example, 174 becomes 175 and 175 stays 175. The raise happens before the
                        // queue update, so a job recreated there is built after the new priority
                        // is set.
                        jobProxy.Priority = Math.Min(jobProxy.Priority + 2, 175);
                    }
                    UpdateJobQueueWithProxy(jobProxy, location, world);
                }
            }

            foreach (HashSet<Location> inaccessibleProxyLocations in inaccessibleProxiesInSegments.Values) {
                inaccessibleProxyLocations.ExceptWith(adjacentLocations);
            }
            foreach (Dictionary<Provision, HashSet<Location>> proxyLocationsAndProvisions in
                noProvisionsProxiesFromSegments.Values) {
                foreach (HashSet<Location> provisionProxyLocations in proxyLocationsAndProvisions.Values) {
                    provisionProxyLocations.ExceptWith(adjacentLocations);
                }
            }
        }

        /// <summary>
        /// Replaces any proxy at the location. An existing hazard warning there is downgraded to
        /// Haunting rather than deleted, so searches stop avoiding the new proxy while HazardTypeAt
        /// still reports an entry.
        /// </summary>
        public void SetProxy(JobProxy proxy, Location at) {
            jobProxies[at] = proxy;
            if (hazardousWarnings.ContainsKey(at)) {
                hazardousWarnings[at] = ThingId.Haunting;
            }
        }

        /// <summary>
        /// Returns the first match in dictionary order, or OffMap if none. A hazard reason matches
        /// on subtype. A NoRoute reason searches the provision-failure buckets for a NoRoute
        /// provision whose location set is not empty.
        /// </summary>
        public Location GetFailedJobLocation(ThingId reasonId, ThingId subTypeId) {
            if (reasonId == ThingId.Hazard) {
                foreach (KeyValuePair<Location, ThingId> hazardousWarning in hazardousWarnings) {
                    if (hazardousWarning.Value == subTypeId) {
                        return hazardousWarning.Key;
                    }
                }
            } else if (reasonId == ThingId.NoRoute) {
                foreach (Dictionary<Provision, HashSet<Location>> provisionsLocations in
                    noProvisionsProxiesFromSegments.Values) {
                    foreach (KeyValuePair<Provision, HashSet<Location>> failureProxy in provisionsLocations) {
                        Provision provisionFail = failureProxy.Key;
                        HashSet<Location> proxyLocations = failureProxy.Value;
                        if (provisionFail.Item == ThingId.NoRoute && proxyLocations.Count > 0) {
                            return proxyLocations.FirstOrDefault();
                        }
                    }
                }
            }
            return Location.OffMap;
        }

        /// <summary>
        /// Recreates the job only if there is none yet or the current job was still queued. A
        /// started job, which is no longer in the queue, is left running.
        /// </summary>
        public void UpdateQueuedJobPriority(LocatedJobProxy locatedProxy, AgentInteractable world) {
            if (jobProxies.TryGetValue(locatedProxy.Location, out JobProxy jobProxy)) {
                if (!jobProxy.HasJob || jobQueue.Remove(jobProxy.Job)) {
                    jobProxy.CreateJob(locatedProxy.Location, world);
                    jobQueue.Add(jobProxy.Job);
                }
            }
        }

        /// <summary>
        /// Besides dropping the proxy, this updates the coordinator's height map and clears the
        /// location's route and provision failures. The hazard entry is removed only on request.
        /// </summary>
        private bool RemoveProxy(Location at, bool removeHazard) {
            bool removedProxy = jobProxies.Remove(at);
            if (removedProxy) {
                jobCoordinator.UpdateHeightMapForRemovedProxy(at);
                ClearInaccessibleAndNoProvisionsAt(at);
                if (removeHazard) {
                    hazardousWarnings.Remove(at);
                }
            }
            return removedProxy;
        }

        /// <summary>
        /// Handles merged segments. Their route-failure sets are gathered and dropped, and their
        /// provision failures are discarded. Then every gathered location is removed from all other
        /// segments' sets too. For example, a location held by segments 3 and 7 leaves both when
        /// only 3 merges.
        /// </summary>
        public void AllowAccessToInaccessibleProxies(HashSet<int> mergedSegmentIds) {
            HashSet<Location> uncoveredProxies = new HashSet<Location>();

            foreach (int segmentId in mergedSegmentIds) {
                if (inaccessibleProxiesInSegments.TryGetValue(segmentId, out HashSet<Location> proxyLocations)) {
                    uncoveredProxies.UnionWith(proxyLocations);
                    inaccessibleProxiesInSegments.Remove(segmentId);
                }

                noProvisionsProxiesFromSegments.Remove(segmentId);
            }

            foreach (Location gainedAccess in uncoveredProxies) {
                foreach (HashSet<Location> proxyLocations in inaccessibleProxiesInSegments.Values) {
                    proxyLocations.Remove(gainedAccess);
                }
            }
        }

        /// <summary>
        /// For each segment that received items, drops every provision bucket that any new item
        /// satisfies. Matching provisions are collected first because removing keys while the Where
        /// query is still enumerating the dictionary would fail. A provision met by two items is
        /// listed twice, which is harmless since the second Remove finds nothing.
        /// </summary>
        public void AllowAccessToNoProvisionProxies(Dictionary<int, List<Item>> itemsAdded) {
            foreach (KeyValuePair<int, List<Item>> kv in itemsAdded) {
                int segmentId = kv.Key;
                if (noProvisionsProxiesFromSegments.TryGetValue(segmentId,
                    out Dictionary<Provision, HashSet<Location>> proxyLocations)) {
                    List<Item> added = kv.Value;
                    List<Provision> provisions = new List<Provision>();
                    foreach (Item item in added) {
                        provisions.AddRange(
                            proxyLocations.Where(pair => item.MeetsProvision(pair.Key)).Select(pair => pair.Key));
                    }
                    foreach (Provision provision in provisions) {
                        proxyLocations.Remove(provision);
                    }
                }
            }
        }

        /// <summary>
        /// If the tool says the location is not reachable, any job is cancelled, dequeued and
        /// cleared. Otherwise the job is rebuilt only when none exists or it was still queued. The
        /// Remove runs before CreateJob so it matches the old job, and a job already in progress is
        /// not touched.
        /// </summary>
        public void UpdateJobQueueWithProxy(JobProxy proxy, Location location, AgentInteractable world) {
            if (!Tool.Tools[(int)proxy.JobGroup.ToolId].IsAccessible(location, world)) {
                if (proxy.HasJob) {
                    proxy.Job.Cancel(world);
                    jobQueue.Remove(proxy.Job);
                    proxy.Job = null;
                }
            } else {
                if (!proxy.HasJob || jobQueue.Remove(proxy.Job)) {
                    proxy.CreateJob(location, world);
                    jobQueue.Add(proxy.Job);
                }
            }
        }

        /// <summary>
        /// Returns null when no proxy is at the location or the tribe has no palette entry. With
        /// the debug palette, route and provision failures show in red, and an active hazard other
        /// than Haunting shows as an orange square; otherwise the proxy is drawn in its tribe's
        /// colour.
        /// </summary>
        public ViewModelPart CreateViewModelAt(Location location, Dictionary<string, ColorPalette> tribeColors) {
            JobProxy proxy = JobProxyAt(location);
            if (proxy != null) {
                if (tribeColors.TryGetValue(proxy.JobGroup.TribeId, out ColorPalette tribeColor)) {
                    if (tribeColor == ColorPalette.Debug) {
                        foreach (HashSet<Location> inaccessibleProxyLocations in inaccessibleProxiesInSegments.Values) {
                            if (inaccessibleProxyLocations.Contains(location)) {
                                return new ViewModelPart(proxy.DrawTile, ColorPalette.DebugRed);
                            }
                        }
                        foreach (Dictionary<Provision, HashSet<Location>> provisionsLocations in noProvisionsProxiesFromSegments.Values) {
                            foreach (HashSet<Location> noProvisionLocations in provisionsLocations.Values) {
                                if (noProvisionLocations.Contains(location)) {
                                    return new ViewModelPart(proxy.DrawTile, ColorPalette.DebugRed);
                                }
                            }
                        }

                        if (hazardousWarnings.TryGetValue(location, out ThingId hazardousWarning) && hazardousWarning != ThingId.Haunting) {
                            return new ViewModelPart(Tile.Square, ColorPalette.DebugOrange);
                        }
                    }
                    return new ViewModelPart(proxy.DrawTile, tribeColor);
                }
            }

            return null;
        }

        /// <summary>
        /// Reports the first applicable status in a fixed order: route failure, then missing
        /// provision, then active hazard. Returns null when there is none.
        /// </summary>
        public string CursorTip(Location location) {
            foreach (HashSet<Location> inaccessibleProxyLocations in inaccessibleProxiesInSegments.Values) {
                if (inaccessibleProxyLocations.Contains(location)) {
                    return "Inaccessible";
                }
            }
            foreach (Dictionary<Provision, HashSet<Location>> provisionsLocations in noProvisionsProxiesFromSegments.Values) {
                foreach (KeyValuePair<Provision, HashSet<Location>> noProvisionLocations in provisionsLocations) {
                    if (noProvisionLocations.Value.Contains(location)) {
                        return $"Needs: {noProvisionLocations.Key}";
                    }
                }
            }
            if (hazardousWarnings.TryGetValue(location, out ThingId hazardousWarning) && hazardousWarning != ThingId.Haunting) {
                return $"Hazard: {hazardousWarning.NameOf()}";
            }
            return null;
        }

        /// <summary>
        /// Unlike the tip and the debug view, this also returns Haunting; it returns None when the
        /// location has no entry.
        /// </summary>
        public ThingId HazardTypeAt(Location location) {
            if (hazardousWarnings.TryGetValue(location, out ThingId hazardousWarning)) {
                return hazardousWarning;
            }
            return ThingId.None;
        }

        /// <summary>
        /// Checks a square of VicinitySize cells on the agent's own Z level, spiralling out from
        /// the centre, for a valid, queued job of this tribe at or above the floor that the agent
        /// can route to. Any match then goes through the contiguous-block check, so the result may
        /// be a different, higher-priority job or null.
        /// </summary>
        private Workable FindJobInAgentsVicinity(Agent agent, HashSet<Location> ignoredLocations,
            int minimumPriority, AgentInteractable inWorld) {
            Workable jobInVicinity = null;

            RouteFinder<Location> vicinityPathFinder = jobCoordinator.VicinityPathFinder;
            Func<Location, JobProxy> funcValidProxy = location => {
                if (jobProxies.TryGetValue(location, out JobProxy proxy) &&
                    proxy.JobGroup.TribeId == agent.TribeId &&
                    proxy.HasJob && proxy.Job.MeetsRequirementsFunc(agent, location) &&
                    !ignoredLocations.Contains(location)) {
                    return proxy;
                }

                return null;
            };

            vicinityPathFinder.Network = inWorld;
            Spiral.LoopClockwiseFromCentre(jobCoordinator.VicinitySize, jobCoordinator.VicinitySize,
                (x, y) => {
                    // Shifts spiral coordinates by -2 on both axes. For example, spiral (2,2) is
                    // the agent's own cell and (0,0) is two cells back on X and Y.
                    Location possibleLocation = new Location(agent.Location.X + x - 2,
                        agent.Location.Y + y - 2, agent.Location.Z);

                    JobProxy proxy = funcValidProxy(possibleLocation);
                    if (proxy != null && proxy.Job.Priority >= minimumPriority) {
                        List<Location> positionsForJob;
                        // Jobs done from an adjacent cell are tried from each candidate standing
                        // position; others require reaching the job cell itself.
                        if (Tool.Tools[(int)proxy.JobGroup.ToolId].IsPerformedFromAdjacent) {
                            positionsForJob = inWorld.FindPositionsForJobAdjacent(possibleLocation, agent,
                                proxy.JobGroup.WillBlockNavigation);
                        } else {
                            positionsForJob = new List<Location> { possibleLocation };
                        }

                        foreach (Location position in positionsForJob) {
                            // Resets the shared path finder before each attempt so that no state
                            // carries over from the previous route search.
                            vicinityPathFinder.GoIdle();
                            vicinityPathFinder.NewFrame();
                            if (vicinityPathFinder.FindRoute(agent.Location, position, out _) == FindRouteState.FoundRoute &&
                                jobQueue.Contains(proxy.Job)) {
                                jobInVicinity = proxy.Job;
                                // Records the match and returns true to signal the spiral that a
                                // job was found.
                                return true;
                            }
                        }
                    }
                    return false;
                });

            return PriorityJobInContiguousBlock(jobInVicinity, agent, ignoredLocations, inWorld);
        }

        /// <summary>
        /// Returns the input job unchanged when it is null or already at the 175 cap. Otherwise it
        /// returns the best queued job in the block, or null when the block holds a started job
        /// above all queued ones or the search passes 256 proxies.
        /// </summary>
        private Workable PriorityJobInContiguousBlock(Workable job, Agent agent, HashSet<Location> ignoredLocations, AgentInteractable world) {
            //jobs with currently max priority should not add significant amount of processing time
            if (job != null && job.Priority < 175) {
                /*
                 * Get the jobs of the same tribe accessible adjacent (if applicable) to all jobs that
                 * require a high priority job recursively.
                 * This is potentially very time consuming, so the search stops at a maximum block count.
                 */
                Func<Location, JobProxy> funcValidProxy = location => {
                    if (jobProxies.TryGetValue(location, out JobProxy proxy) &&
                        proxy.JobGroup.TribeId == agent.TribeId &&
                        proxy.HasJob && proxy.Job.MeetsRequirementsFunc(agent, location) &&
                        !ignoredLocations.Contains(location)) {
                        return proxy;
                    }

                    return null;
                };

                int blockCount = 0;
                int maxBlockCount = 256;
                SortedSet<Workable> higherPriorityJobs = new SortedSet<Workable>(new ByPriority());
                HashSet<Location> searchedLocations = new HashSet<Location>{job.Location};
                higherPriorityJobs.Add(job);
                if (PrioritisedJobsInContiguousBlockFrom(job.Location, job.Priority, funcValidProxy, higherPriorityJobs,
                    searchedLocations, ref blockCount, maxBlockCount, world)) {
                    job = higherPriorityJobs.FirstOrDefault();
                } else {
                    job = null;
                }
            }

            return job;
        }

        /// <summary>
        /// Recursively floods from a location through accessible neighbours that hold valid
        /// proxies, visiting each location once and counting proxies in the shared blockCount.
        /// Returns false as soon as the count passes the maximum, which aborts the whole search.
        /// </summary>
        private bool PrioritisedJobsInContiguousBlockFrom(Location location, int higherThan,
            Func<Location, JobProxy> funcValidProxy, SortedSet<Workable> higherPriorityJobs,
            HashSet<Location> searchedLocations, ref int blockCount, int maxBlockCount, AgentInteractable inWorld) {

            foreach (Location adjacentLocation in inWorld.FindAccessibleLocationsAdjacentTo(location)) {
                if (!searchedLocations.Contains(adjacentLocation)) {
                    searchedLocations.Add(adjacentLocation);
                    JobProxy proxy = funcValidProxy(adjacentLocation);
                    if (proxy != null) {
                        ++blockCount;
                        if (blockCount > maxBlockCount) {
                            return false;
                        }

                        // A higher queued job joins the candidates. A higher job that is already
                        // started raises the bar instead and evicts lower candidates. For example,
                        // starting at 60 with a queued 80 and a started 90 nearby, both 60 and 80
                        // are dropped. The raised bar is a local copy, so it affects later
                        // neighbours in this call and the deeper calls, but not the callers.
                        if (proxy.Job.Priority > higherThan) {
                            if (jobQueue.Contains(proxy.Job)) {
                                higherPriorityJobs.Add(proxy.Job);
                            } else {
                                higherThan = proxy.Job.Priority;
                                higherPriorityJobs.RemoveWhere(job => job.Priority < higherThan);
                            }
                        }

                        if (!PrioritisedJobsInContiguousBlockFrom(adjacentLocation, higherThan, funcValidProxy,
                            higherPriorityJobs, searchedLocations, ref blockCount, maxBlockCount, inWorld)) {
                            return false;
                        }
                    }
                }
            }

            return blockCount <= maxBlockCount;
        }

        /// <summary>
        /// Walks the queue from the highest priority down and returns the first job of the agent's
        /// tribe that it qualifies for and is not ignoring, provided no other agent would reach
        /// that job sooner. Returns null at once if the top queued job is below the floor.
        /// </summary>
        private Workable FindHighestPriorityJobForAgent(Agent agent, HashSet<Location> ignoredLocations,
            int minimumPriority, IEnumerable<Agent> otherAgents, AgentInteractable inWorld) {

            if (jobQueue.FirstOrDefault()?.Priority < minimumPriority) {
                return null;
            }

            Dictionary<ThingId, HashSet<Location>>
                otherAgentsIgnoredLocations = new Dictionary<ThingId, HashSet<Location>>();
            List<Agent> otherAgentsList = otherAgents.ToList();
            foreach (Agent otherAgent in otherAgentsList) {
                // Builds each other agent's ignore set up front; agent ids must be distinct
                // because Add throws on a repeated key.
                otherAgentsIgnoredLocations.Add(otherAgent.Id,
                    InvalidJobProxyLocationsForAgent(otherAgent, inWorld.RegionContaining(otherAgent.Location).Segment.Id));
            }

            foreach (Workable jobInQueue in jobQueue) {
                if (jobInQueue.TribeId == agent.TribeId && jobInQueue.MeetsRequirementsFunc(agent, agent.Location) &&
                    !ignoredLocations.Contains(jobInQueue.Location)) {
                    // Estimates travel time as block distance times one step's distance times the
                    // estimate factor, divided by the agent's speed. For example, a job 10 blocks
                    // away costs ten steps' worth scaled by the factor and the speed.
                    FixedPoint timeToJob = FixedPoint.FromInt(
                                               Location.BlockDistance(agent.Location, jobInQueue.Location)) *
                                           TraverseRoute.OneStepDistance *
                                           BaseActivity.DurationFactorForEstimates / agent.Speed;

                    bool agentIsClosest = true;
                    //prevent two villagers going for the same job when one is closer and has enough time and another closer again without time
                    //since the latter need would be estimated as great enough to be more important
                    Agent closestOtherAgent = null;

                    foreach (Agent otherAgent in otherAgentsList) {
                        if (!otherAgentsIgnoredLocations[otherAgent.Id].Contains(jobInQueue.Location) &&
                            otherAgent.CanDoJobBefore(jobInQueue, inWorld, timeToJob)) {
                            agentIsClosest = false;
                            closestOtherAgent = otherAgent;
                            break;
                        }
                    }
                    if (agentIsClosest) {
                        // The block check can upgrade the job or reject it; on rejection the walk
                        // moves on to the next queued job.
                        Workable jobInQueueWithNearby = PriorityJobInContiguousBlock(jobInQueue, agent, ignoredLocations, inWorld);
                        if (jobInQueueWithNearby != null) {
                            return jobInQueueWithNearby;
                        }
                    } else {
                        // Takes the faster agent out of consideration for lower jobs, so in this
                        // pass each other agent can be counted as claiming only one job.
                        otherAgentsList.Remove(closestOtherAgent);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Applies only to jobs that are started (no longer queued) and not complete. The job is
        /// cancelled, its current priority is copied into the proxy, and a replacement job is
        /// queued.
        /// </summary>
        private void RecreateJobInProgress(Location location, JobProxy proxy, AgentInteractable world) {
            if (proxy.HasJob && !proxy.Job.IsComplete && !jobQueue.Contains(proxy.Job)) {
                proxy.Job.Cancel(world);
                proxy.Priority = proxy.Job.Priority;
                proxy.CreateJob(location, world);

                jobQueue.Add(proxy.Job);
            }
        }

        /// <summary>
        /// A route-failed location is ignored when it is recorded under some other segment but not
        /// under the agent's own segment. Provision failures from the agent's segment are ignored
        /// when the agent lacks that provision, and every hazard except Haunting is ignored.
        /// </summary>
        private HashSet<Location> InvalidJobProxyLocationsForAgent(Agent agent, int agentSegmentId) {
            HashSet<Location> ignoredLocations = new HashSet<Location>();
            foreach (KeyValuePair<int, HashSet<Location>> inaccessibleProxies in inaccessibleProxiesInSegments) {
                int segmentId = inaccessibleProxies.Key;
                if (agentSegmentId != segmentId) {
                    ignoredLocations.UnionWith(inaccessibleProxies.Value);
                }
            }

            if (inaccessibleProxiesInSegments.TryGetValue(agentSegmentId, out HashSet<Location> inaccessibleLocationsFromSegment)) {
                ignoredLocations.ExceptWith(inaccessibleLocationsFromSegment);
            }

            if (noProvisionsProxiesFromSegments.TryGetValue(agentSegmentId, out Dictionary<Provision, HashSet<Location>> noProvisionsSegment)) {
                foreach (KeyValuePair<Provision, HashSet<Location>> noProvisionsLocations in noProvisionsSegment) {
                    Provision provision = noProvisionsLocations.Key;
                    if (!agent.HasProvision(provision)) {
                        HashSet<Location> noProvisionsProxyLocations = noProvisionsLocations.Value;
                        ignoredLocations.UnionWith(noProvisionsProxyLocations);
                    }
                }
            }

            ignoredLocations.UnionWith(hazardousWarnings.Where(kv => kv.Value != ThingId.Haunting).Select(kv => kv.Key));

            return ignoredLocations;
        }

        /// <summary>
        /// Removes the location from every failure set, leaving empty sets and maps in place.
        /// </summary>
        private void ClearInaccessibleAndNoProvisionsAt(Location at) {
            foreach (Dictionary<Provision, HashSet<Location>> provisionsLocations in noProvisionsProxiesFromSegments.Values) {
                foreach (HashSet<Location> noProvisionLocations in provisionsLocations.Values) {
                    noProvisionLocations.Remove(at);
                }
            }

            foreach (HashSet<Location> inaccessibleLocations in inaccessibleProxiesInSegments.Values) {
                inaccessibleLocations.Remove(at);
            }
        }
    }
}
