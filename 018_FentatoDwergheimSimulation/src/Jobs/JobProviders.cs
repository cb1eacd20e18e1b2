/*
 * Routes job work for a simulation to one work provider per responsibility, plus a separate
 * move-job provider for proxies placed with a move tool. Placed proxies are mapped from their tool
 * to a responsibility and stored in that provider. The column and height of each one is also kept
 * in a local height map, which gives fast "is anything here" checks before the providers are
 * asked. Agents get work by checking move jobs first, then each responsibility they hold in a
 * fixed order. Job success and failure are only recorded when reported, and are settled later in
 * ResolveCompletedJobs, which also fires per-tribe success listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.AI;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Jobs.JobFactories;

namespace Fentato.Dwergheim.Simulation.Jobs {
    /// <summary>
    /// Most lookups by tool use the dictionary indexer, so a proxy whose tool is missing from
    /// responsibilityForTool throws KeyNotFoundException rather than being ignored.
    /// </summary>
    internal class JobProviders : JobProviding, JobCoordinating {
        /// <summary>
        /// Tools mapped to None or Clear have no provider from the constructor, so their proxies
        /// are silently dropped by the TryGetValue checks unless AddWorkProvider registers one.
        /// </summary>
        internal static readonly Dictionary<UserToolId, ResponsibilityFlags> DefaultResponsibilityForTool
            = new Dictionary<UserToolId, ResponsibilityFlags> {
                { UserToolId.MoveTool, ResponsibilityFlags.None },

                { UserToolId.Pickaxe, ResponsibilityFlags.Mine },
                { UserToolId.PreciseChop, ResponsibilityFlags.GatherWood },
                { UserToolId.CutTree, ResponsibilityFlags.GatherItem },

                { UserToolId.WorkRaiseTool, ResponsibilityFlags.GatherItem },
                { UserToolId.WorkSmoothTool, ResponsibilityFlags.None },
                { UserToolId.WorkFillTool, ResponsibilityFlags.Mine },
                
                { UserToolId.Smith, ResponsibilityFlags.Mine },

                { UserToolId.WorkChopTool, ResponsibilityFlags.GatherItem },
                { UserToolId.WorkRemoveTool, ResponsibilityFlags.GatherItem },
                { UserToolId.WorkBuildTool, ResponsibilityFlags.GatherItem },

                { UserToolId.PlantBush, ResponsibilityFlags.None },

                { UserToolId.DigChannel, ResponsibilityFlags.Mine },

                { UserToolId.LegacyBuildStairsUpDown, ResponsibilityFlags.GatherItem },
                { UserToolId.DropSelection, ResponsibilityFlags.Dig },
                { UserToolId.MoveToAdjacent, ResponsibilityFlags.None },
                { UserToolId.ClearStockpileTool, ResponsibilityFlags.Mine },

                { UserToolId.CreatePortal, ResponsibilityFlags.Mine },
                { UserToolId.HealTool, ResponsibilityFlags.Mine },

                { UserToolId.Forge, ResponsibilityFlags.Mine },
                { UserToolId.RemoveCompletely, ResponsibilityFlags.Mine },
                { UserToolId.Kitchen, ResponsibilityFlags.Mine },
                { UserToolId.RemoveBuildings, ResponsibilityFlags.Mine },
                { UserToolId.Stockpile, ResponsibilityFlags.Clear },
                { UserToolId.Sacrifice, ResponsibilityFlags.Dig },
                { UserToolId.Tavern, ResponsibilityFlags.None },
                { UserToolId.ResearchCentre, ResponsibilityFlags.None },
                { UserToolId.Market, ResponsibilityFlags.None },
                { UserToolId.PrepareMeal, ResponsibilityFlags.None },
                { UserToolId.Embroiderer, ResponsibilityFlags.Dig },
                { UserToolId.CraftBag, ResponsibilityFlags.GatherItem },
                { UserToolId.TreePlanter, ResponsibilityFlags.CraftMeal },
                { UserToolId.FieldLab, ResponsibilityFlags.CraftMeal },
                { UserToolId.SciFiBuilder, ResponsibilityFlags.CraftBag },
                { UserToolId.AncientArtisansWorkshop, ResponsibilityFlags.CraftBag },
                { UserToolId.Library, ResponsibilityFlags.None },
                { UserToolId.QuantumSingularityCollider, ResponsibilityFlags.None },
                { UserToolId.SisterhoodEmporium, ResponsibilityFlags.None },
                { UserToolId.Pattern, ResponsibilityFlags.CraftExoticItem },
                { UserToolId.InspectTool, ResponsibilityFlags.None },
                { UserToolId.CancelTool, ResponsibilityFlags.None }
            };

        /// <summary>
        /// FindJobFor walks this list in order, so Dig is offered before every other duty and Clear
        /// last; Clear is skipped unless a provider is added for it.
        /// </summary>
        internal static readonly List<ResponsibilityFlags> DefaultResponsibilityOrder = new List<ResponsibilityFlags> {
            ResponsibilityFlags.Dig,
            ResponsibilityFlags.CraftExoticItem,
            ResponsibilityFlags.GatherWood,
            ResponsibilityFlags.GatherItem,
            ResponsibilityFlags.Mine,
            ResponsibilityFlags.CraftMeal,
            ResponsibilityFlags.CraftBag,
            ResponsibilityFlags.Clear
        };

        /// <summary>
        /// Many methods below loop over Values and stop at the first provider that answers; that
        /// follows the dictionary's enumeration order, not DefaultResponsibilityOrder.
        /// </summary>
        private readonly Dictionary<ResponsibilityFlags, WorkProviding> workForResponsibilities
            = new Dictionary<ResponsibilityFlags, WorkProviding>();

        private readonly Dictionary<UserToolId, ResponsibilityFlags> responsibilityForTool;
        private readonly List<ResponsibilityFlags> defaultResponsibilityOrder;

        /// <summary>
        /// Keyed by column; each set holds the Z heights that have a proxy, sorted highest first by
        /// DescendingComparer, so JobProxyHeightBetween can stop at the first match.
        /// </summary>
        private readonly Dictionary<PlanarLocation, SortedSet<byte>> proxyHeightMap =
            new Dictionary<PlanarLocation, SortedSet<byte>>();
        /// <summary>
        /// Filled by JobSucceeded and JobFailed and emptied only in ResolveCompletedJobs, so
        /// reports have no effect until that call.
        /// </summary>
        private readonly List<Workable> succeededJobs = new List<Workable>();
        private readonly List<(Workable job, ThingId failingAgent)> failedJobs = new List<(Workable, ThingId)>();
        /// <summary>
        /// Tribe id to job location to a predicate; the entry is removed once a success at that
        /// location makes the predicate return true, or when jobs there are removed, and empty
        /// tribes are dropped.
        /// </summary>
        private readonly Dictionary<string, Dictionary<Location, Func<bool>>> jobSucceededListeners
            = new Dictionary<string, Dictionary<Location, Func<bool>>>();

        private readonly MoveJobProvider moveJobProvider;

        /// <summary>
        /// Also sizes the vicinity route finder in the constructor.
        /// </summary>
        public int VicinitySize => 5;
        public RouteFinder<Location> VicinityPathFinder { get; private set; }

        internal JobProviders(CraftJobListening craftJobListener)
            : this(DefaultResponsibilityForTool, DefaultResponsibilityOrder, craftJobListener) {
        }

        internal JobProviders(Dictionary<UserToolId, ResponsibilityFlags> responsibilityForTool,
                              List<ResponsibilityFlags> defaultResponsibilityOrder,
                              CraftJobListening craftJobListener) {
            this.responsibilityForTool = responsibilityForTool;
            this.defaultResponsibilityOrder = defaultResponsibilityOrder;

            // With VicinitySize 5 this gives (5+2)*(5+2) = 49 siblings and 5*5 = 25 segments.
            int maximumSiblingCount = (VicinitySize + 2) * (VicinitySize + 2);
            int maximumSegmentCount = VicinitySize * VicinitySize;
            VicinityPathFinder
                = new RouteFinder<Location>(maximumSiblingCount, maximumSiblingCount, maximumSegmentCount);
            moveJobProvider = new MoveJobProvider();

            // Four gathering and digging duties share the plain WorkProvider type; the three craft
            // duties below get CraftWorkProvider instances that all report to the same craft
            // listener.
            workForResponsibilities[ResponsibilityFlags.GatherItem] = new WorkProvider(this);
            workForResponsibilities[ResponsibilityFlags.Mine] = new WorkProvider(this);
            workForResponsibilities[ResponsibilityFlags.GatherWood] = new WorkProvider(this);
            workForResponsibilities[ResponsibilityFlags.Dig] = new WorkProvider(this);
            workForResponsibilities[ResponsibilityFlags.CraftMeal] = new CraftWorkProvider(this, craftJobListener);
            workForResponsibilities[ResponsibilityFlags.CraftBag] = new CraftWorkProvider(this, craftJobListener);
            workForResponsibilities[ResponsibilityFlags.CraftExoticItem] = new CraftWorkProvider(this, craftJobListener);
        }

        /// <summary>
        /// Chains to the default constructor first so every provider exists before saved proxies
        /// and provider state are loaded into them.
        /// </summary>
        internal JobProviders(JobProviderState state, CraftJobListening craftJobListener, RegionLocating world)
            : this(craftJobListener) {
            // Groups are rebuilt in saved order, the same order in which State writes them after
            // passing that list to GetProxyStates, and each JobProxy is given the list to find its
            // group.
            List<JobGroup> jobGroups = state.JobGroups.Select(groupState => new JobGroup(groupState)).ToList();

            foreach (var proxyState in state.JobProxies) {
                var at = new Location(proxyState.Location);
                var proxy = new JobProxy(proxyState, jobGroups);
                // SetProxy also records the height, so the height map is rebuilt from the saved
                // proxies rather than saved itself.
                SetProxy(proxy, at);
            }

            foreach (var workState in state.WorkForResponsibilities) {
                // Saved state for a responsibility with no registered provider is skipped.
                if (workForResponsibilities.TryGetValue((ResponsibilityFlags)workState.Responsibility,
                                                        out var workProvider)) {
                    workProvider.InitFromState(workState, world);
                }
            }

            // Replaces the empty move provider created by the chained constructor with one
            // restored from the saved move groups and proxies.
            moveJobProvider = new MoveJobProvider(state.MoveJobGroups, state.MoveJobProxies);
        }

        /// <summary>
        /// Replaces any provider already registered for the responsibility; this is the only way to
        /// serve None or Clear.
        /// </summary>
        public void AddWorkProvider(ResponsibilityFlags responsibility, WorkProviding workProvider) {
            workForResponsibilities[responsibility] = workProvider;
        }

        public void RebuildJobQueueFromAccessibleProxies(AgentInteractable world) {
            foreach (var workProvider in workForResponsibilities.Values) {
                workProvider.RebuildJobQueueFromAccessibleProxies(world);
            }
        }

        public void RecreateMoveJobs(Dictionary<string, ThingId> agentIdsMap, AgentInteractable world) {
            moveJobProvider.RecreateMoveJobs(agentIdsMap, world);
        }

        public JobProviderState State(Dictionary<ThingId, string> agentIdMap) {
            var result = new JobProviderState();

            // A set, so a group reached through several proxies or providers is saved once.
            var jobGroups = new HashSet<JobGroup>();
            foreach (var workProvider in workForResponsibilities.Values) {
                workProvider.GetJobGroups(jobGroups);
            }

            var jobGroupsList = jobGroups.ToList();
            foreach (var workProvider in workForResponsibilities.Values) {
                workProvider.GetProxyStates(jobGroupsList, result.JobProxies);
            }

            // Group states go out in jobGroupsList order, the order that GetProxyStates was given
            // above.
            result.JobGroups.AddRange(jobGroupsList.Select(jobGroup => jobGroup.State()));
            foreach (var kvp in workForResponsibilities) {
                var responsibility = kvp.Key;
                var instance = kvp.Value;
                result.WorkForResponsibilities.Add(instance.State(responsibility));
            }

            moveJobProvider.AddToState(result, agentIdMap);

            return result;
        }

        public bool IsWorkSite(Location location) {
            foreach (var workProvider in workForResponsibilities.Values) {
                if (workProvider.IsWorkSite(location)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A move job queued for this agent always wins; the responsibility search and the
        /// equipment check below only run when there is none.
        /// </summary>
        public Workable FindJobFor(Agent agent, int minimumPriority, IEnumerable<Agent> otherAgents,
                                   AgentInteractable inWorld) {
            Workable result = moveJobProvider.JobFor(agent.Id, inWorld);
            if (result == null) {
                // The order of defaultResponsibilityOrder decides which duty is served first, and
                // the first provider that returns a job wins. A responsibility in this order that
                // has no registered provider is skipped.
                foreach (var responsibility in defaultResponsibilityOrder) {
                    if (agent.HasResponsibility(responsibility)
                        && workForResponsibilities.TryGetValue(responsibility, out var workProvider)) {
                        // Lazy filter; it is evaluated only if the provider enumerates it.
                        IEnumerable<Agent> eligibleAgents
                            = otherAgents.Where(otherAgent => otherAgent.HasResponsibility(responsibility));
                        result = workProvider.FindJobFor(agent, minimumPriority, eligibleAgents, inWorld);
                        if (result != null) {
                            break;
                        }
                    }
                }
                // When the chosen job needs equipment the agent lacks, a fetch-tool job at the
                // same location is returned instead, one priority higher, e.g. priority 3 becomes
                // a fetch job at 4.
                if (result != null && result.RequiredEquipment != ItemFlags.None
                    && agent.HasItemThatCan(result.RequiredEquipment) == false) {
                    result = FetchToolJobFactory.Instance.MakeJob(agent.TribeId, result.RequiredEquipment,
                                                                  result.Location, result.Priority + 1, inWorld);
                }
            }
            return result;
        }

        public void StartJob(Workable job, ThingId performerId) {
            // Non-move jobs are offered to each provider until one reports that it started the
            // job.
            if (moveJobProvider.IsMoveJobFor(job, performerId) == false) {
                foreach (var workProvider in workForResponsibilities.Values) {
                    if (workProvider.StartJob(job)) {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// One predicate per tribe and location; a second call for the same location replaces the
        /// first.
        /// </summary>
        public void AddJobSucceededListener(string tribeId, Location jobLocation, Func<bool> isListenerSatisfied) {
            if (jobSucceededListeners.TryGetValue(tribeId, out var listenersForLocation) == false) {
                listenersForLocation = new Dictionary<Location, Func<bool>>();
                jobSucceededListeners.Add(tribeId, listenersForLocation);
            }
            listenersForLocation[jobLocation] = isListenerSatisfied;
        }

        public void AddExistingProxySuccessListener(string tribeId, ToolBuilding tool,
                                                    Func<List<LocatedJobProxy>, bool> listener) {
            // Throws if the building's tool has no mapped responsibility; a mapped one with no
            // provider is ignored.
            ResponsibilityFlags responsibility = responsibilityForTool[tool.Tool];
            if (workForResponsibilities.TryGetValue(responsibility, out var workProvider)) {
                workProvider.AddExistingProxySuccessListener(tribeId, tool, listener);
            }
        }

        public void RemoveJobsFor(ThingId agentId) {
            moveJobProvider.RemoveJobFor(agentId);
        }

        public void RemoveJobsTargettingAnimal(string animalId) {
            moveJobProvider.RemoveJobsTargettingAnimal(animalId);
        }

        public bool IsAnyJobProxyAt(Location location) {
            // Matches on the column only, so a proxy at any height above or below location counts.
            return proxyHeightMap.ContainsKey(new PlanarLocation(location)) || moveJobProvider.IsAnyJobAt(location);
        }

        public string CursorTip(Location location) {
            // The column check is a cheap filter; providers are asked only when some proxy exists
            // in that column.
            if (proxyHeightMap.ContainsKey(new PlanarLocation(location))) {
                foreach (var workProvider in workForResponsibilities.Values) {
                    string result = workProvider.CursorTip(location);
                    if (result != null) {
                        return result;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only the Mine provider is asked; ThingId.None when no provider is registered for it.
        /// </summary>
        public ThingId MiningHazardTypeAt(Location location) {
            if (workForResponsibilities.TryGetValue(ResponsibilityFlags.Mine, out var workProvider)) {
                return workProvider.HazardTypeAt(location);
            }
            return ThingId.None;
        }

        public Location GetFailedJobLocation(ThingId reasonId, ThingId subTypeId) {
            foreach (var workProvider in workForResponsibilities.Values) {
                Location result = workProvider.GetFailedJobLocation(reasonId, subTypeId);
                // Location.OffMap marks "not found", so the first provider with a real location
                // wins.
                if (result != Location.OffMap) {
                    return result;
                }
            }
            return Location.OffMap;
        }

        public void UpdateJobPriorities(List<LocatedJobProxy> editedProxies, AgentInteractable world) {
            foreach (var tuple in editedProxies) {
                JobProxy proxy = tuple.Proxy;
                // Each edited proxy is routed by its group's tool; the indexer throws on an
                // unmapped tool.
                ResponsibilityFlags responsibility = responsibilityForTool[proxy.JobGroup.ToolId];
                if (workForResponsibilities.TryGetValue(responsibility, out var workProvider)) {
                    workProvider.UpdateQueuedJobPriority(tuple, world);
                }
            }
        }

        /// <summary>
        /// Move-tool proxies go to the move provider along with IsJobListenerFor as a callback; the
        /// others first clear whatever proxy one provider already holds at that spot.
        /// </summary>
        public void Add(JobProxy proxy, Location at, ActivityInteractable world) {
            if (proxy.JobGroup.ToolId.IsMoveTool()) {
                moveJobProvider.Add(proxy, at, IsJobListenerFor, world);
            } else {
                foreach (var workProvider in workForResponsibilities.Values) {
                    if (workProvider.RemoveExistingProxy(at, world, false)) {
                        break;
                    }
                }
                // If the tool's responsibility has no provider, the old proxy is still gone but
                // nothing is stored.
                SetProxy(proxy, at);
            }
        }

        /// <summary>
        /// Passes the proxy to its provider's Add without touching the height map, unlike SetProxy
        /// and AddChainedProxy.
        /// </summary>
        public void Enqueue(JobProxy proxy) {
            ResponsibilityFlags responsibility = responsibilityForTool[proxy.JobGroup.ToolId];
            if (workForResponsibilities.TryGetValue(responsibility, out var workProvider)) {
                workProvider.Add(proxy);
            }
        }

        /// <summary>
        /// Providers and the move provider add the cleared locations to jobsRemovedAt, and every
        /// location in that set then loses its success listener for this tribe.
        /// </summary>
        public void RemoveJobsIn(string tribeId, Location min, Location max, HashSet<Location> jobsRemovedAt,
                                 ActivityInteractable world) {
            foreach (var workProvider in workForResponsibilities.Values) {
                workProvider.RemoveJobsIn(tribeId, min, max, jobsRemovedAt, world);
            }
            moveJobProvider.RemoveJobsIn(tribeId, min, max, jobsRemovedAt, world);

            if (jobSucceededListeners.TryGetValue(tribeId, out var listenersForLocation)) {
                foreach (Location location in jobsRemovedAt) {
                    listenersForLocation.Remove(location);
                }
                if (listenersForLocation.Count == 0) {
                    jobSucceededListeners.Remove(tribeId);
                }
            }
        }

        /// <summary>
        /// Tribe-scoped removal offered to every provider, with no early stop.
        /// </summary>
        public void RemoveJobAt(string tribeId, Location location, ActivityInteractable world) {
            foreach (var workProvider in workForResponsibilities.Values) {
                workProvider.RemoveJobAt(tribeId, location, world);
            }
        }

        /// <summary>
        /// Unlike Add, this passes true and does not stop at the first provider that removes a
        /// proxy.
        /// </summary>
        public void RemoveJobAt(Location location, ActivityInteractable world) {
            foreach (var workProvider in workForResponsibilities.Values) {
                workProvider.RemoveExistingProxy(location, world, true);
            }
        }

        public void RecreateAllJobsInProgress(AgentInteractable world) {
            foreach (var workProvider in workForResponsibilities.Values) {
                workProvider.RecreateAllJobsInProgress(world);
            }
            moveJobProvider.RecreateAllJobsInProgress(world);
        }

        public void RecreateAllJobsInProgress(string tribeId, AgentInteractable world) {
            foreach (var workProvider in workForResponsibilities.Values) {
                workProvider.RecreateAllJobsInProgress(tribeId, world);
            }
            moveJobProvider.RecreateAllJobsInProgress(tribeId, world);
        }

        public ViewModelPart CreateViewModelAt(Location location, Dictionary<string, ColorPalette> tribeColors) {
            // A move proxy at the location takes precedence over work proxies when drawing.
            JobProxy moveProxy = moveJobProvider.MoveJobProxyAt(location);
            if (moveProxy == null) {
                if (proxyHeightMap.ContainsKey(new PlanarLocation(location))) {
                    foreach (var workProvider in workForResponsibilities.Values) {
                        ViewModelPart result = workProvider.CreateViewModelAt(location, tribeColors);
                        if (result != null) {
                            return result;
                        }
                    }
                }
            } else if (tribeColors.ContainsKey(moveProxy.JobGroup.TribeId)) {
                // The proxy's draw tile is passed through as the part's bitmask.
                ulong bitmask = (ulong)moveProxy.DrawTile;
                var color = tribeColors[moveProxy.JobGroup.TribeId];
                return new ViewModelPart(bitmask, color, ViewModelFlags.None);
            }
            return null;
        }

        /// <summary>
        /// Returns the highest proxy height in the column that is at or below at.Z and at or above
        /// bottom, or 0 when there is none; a proxy at height 0 therefore also gives 0.
        /// </summary>
        public byte JobProxyHeightBetween(Location at, byte bottom) {
            var key = new PlanarLocation(at);
            byte top = (byte)at.Z;
            if (proxyHeightMap.TryGetValue(key, out var set)) {
                // Sets iterate highest first, so the first height not above top is the answer or
                // nothing is. E.g. heights {12, 8, 3}, at.Z 10, bottom 5 gives 8; with bottom 9 it
                // gives 0.
                foreach (byte setElement in set) {
                    if (setElement <= top) {
                        return setElement >= bottom ? setElement : (byte)(0);
                    }
                }
            }
            return 0;
        }

        public void JobSucceeded(Workable job) {
            succeededJobs.Add(job);
        }

        public void JobFailed(Workable job, ThingId failingAgent) {
            failedJobs.Add((job, failingAgent));
        }

        /// <summary>
        /// Drains both buffers: each success is claimed by the first provider that resolves it,
        /// otherwise by the move provider, and each failure likewise.
        /// </summary>
        public void ResolveCompletedJobs(AgentInteractable world) {
            foreach (var job in succeededJobs) {
                // Read before any provider resolves the job, and used for the listener lookup
                // below.
                Location jobLocation = job.Location;
                bool resolved = false;
                foreach (var workProvider in workForResponsibilities.Values) {
                    resolved = workProvider.ResolveSucceededJob(job, world);
                    if (resolved) {
                        break;
                    }
                }
                if (resolved == false) {
                    // Successes no work provider claimed are tried as move-proxy removals.
                    resolved = moveJobProvider.RemoveMoveProxy(job);
                }
                // Listeners are checked only for resolved jobs with a tribe; a predicate returning
                // false leaves the listener for a later success at that location.
                if (resolved && job.TribeId != null
                    && jobSucceededListeners.TryGetValue(job.TribeId, out var listenersForLocation)
                    && listenersForLocation.TryGetValue(jobLocation, out var successCriteria)
                    && successCriteria()) {
                    listenersForLocation.Remove(jobLocation);
                    if (listenersForLocation.Count == 0) {
                        jobSucceededListeners.Remove(job.TribeId);
                    }
                }
            }
            succeededJobs.Clear();

            foreach (var failedJob in failedJobs) {
                bool resolved = false;
                foreach (var workProvider in workForResponsibilities.Values) {
                    if (workProvider.ResolveFailedJob(failedJob, world)) {
                        resolved = true;
                        break;
                    }
                }
                if (resolved == false) {
                    // Failures no work provider claimed go to the move provider, which gets
                    // IsJobListenerFor as well.
                    moveJobProvider.ResolveFailedJob(failedJob, IsJobListenerFor, world);
                }
            }
            failedJobs.Clear();
        }

        /// <summary>
        /// XOR of each work provider's checksum, so the result does not depend on enumeration
        /// order; the move provider, height map and listeners do not take part, and two equal
        /// provider checksums cancel.
        /// </summary>
        public ulong CalculateChecksum(Size worldSize) {
            ulong result = 0;

            foreach (var workProvider in workForResponsibilities.Values) {
                result ^= workProvider.CalculateChecksum(worldSize);
            }

            return result;
        }

        /// <summary>
        /// Searches work providers only; move proxies at the location are not returned.
        /// </summary>
        public JobProxy JobProxyAt(Location location) {
            foreach (var workProvider in workForResponsibilities.Values) {
                JobProxy result = workProvider.JobProxyAt(location);
                if (result != null) {
                    return result;
                }
            }

            return null;
        }

        /// <summary>
        /// Passes the merged segment ids on to every provider.
        /// </summary>
        public void AllowAccessToInaccessibleProxies(HashSet<int> mergedSegmentIds) {
            foreach (var workProvider in workForResponsibilities.Values) {
                workProvider.AllowAccessToInaccessibleProxies(mergedSegmentIds);
            }
        }

        public void AllowAccessToNoProvisionProxies(Dictionary<int, List<Item>> itemsAdded) {
            foreach (var workProvider in workForResponsibilities.Values) {
                workProvider.AllowAccessToNoProvisionProxies(itemsAdded);
            }
        }

        public void UpdateJobProxiesNextTo(IEnumerable<Location> locations, AgentInteractable world) {
            foreach (var workProvider in workForResponsibilities.Values) {
                workProvider.UpdateJobProxiesNextTo(locations, world);
            }
        }

        /// <summary>
        /// Drops the Z from its column and removes the column once empty, so column ContainsKey
        /// checks stay accurate.
        /// </summary>
        public void UpdateHeightMapForRemovedProxy(Location at) {
            var key = new PlanarLocation(at);
            if (proxyHeightMap.TryGetValue(key, out var set)) {
                set.Remove((byte)at.Z);
                if (set.Count == 0) {
                    proxyHeightMap.Remove(key);
                }
            }
        }

        /// <summary>
        /// Like SetProxy, but the provider's job queue is also updated, after the height has been
        /// recorded.
        /// </summary>
        public void AddChainedProxy(JobProxy proxy, Location at, AgentInteractable world) {
            ResponsibilityFlags responsibility = responsibilityForTool[proxy.JobGroup.ToolId];
            if (workForResponsibilities.TryGetValue(responsibility, out var workProvider)) {
                workProvider.SetProxy(proxy, at);
                UpdateHeightMapForNewProxy(at);
                workProvider.UpdateJobQueueWithProxy(proxy, at, world);
            }
        }

        private void SetProxy(JobProxy proxy, Location at) {
            ResponsibilityFlags responsibility = responsibilityForTool[proxy.JobGroup.ToolId];
            if (workForResponsibilities.TryGetValue(responsibility, out var workProvider)) {
                workProvider.SetProxy(proxy, at);
                UpdateHeightMapForNewProxy(at);
            }
        }

        /// <summary>
        /// Column sets are made on first use with the descending comparer; adding a height already
        /// present is a no-op, so one removal clears that height for all proxies there.
        /// </summary>
        private void UpdateHeightMapForNewProxy(Location at) {
            var key = new PlanarLocation(at);
            if (proxyHeightMap.TryGetValue(key, out var set) == false) {
                set = new SortedSet<byte>(new DescendingComparer<byte>());
                proxyHeightMap[key] = set;
            }
            set.Add((byte)at.Z);
        }

        /// <summary>
        /// False for a null tribe; used as a callback by the move provider.
        /// </summary>
        internal bool IsJobListenerFor(string tribeId, Location location) {
            return tribeId != null && jobSucceededListeners.TryGetValue(tribeId, out var listenersForLocation)
                   && listenersForLocation.ContainsKey(location);
        }

        /// <summary>
        /// Swaps the arguments of the default comparer, so a SortedSet using it iterates largest
        /// first.
        /// </summary>
        private class DescendingComparer<T> : IComparer<T> {
            public int Compare(T x, T y) {
                return Comparer<T>.Default.Compare(y, x);
            }
        }
    }
}
