/*
 * Tracks the places where work is wanted and hands jobs to agents. Stationary job proxies are
 * keyed by location, and their jobs wait in a priority-ordered queue. Move-type proxies are keyed
 * by the agent they direct. FindJobFor checks an agent's own move proxy first, then nearby
 * proxies, then the whole queue, then other registered work providers. Agents report outcomes
 * through JobSucceeded and JobFailed, which only buffer them; ResolveCompletedJobs later applies
 * them by chaining, removing or requeueing proxies. State and the state constructor save and
 * restore all of this, and RecreateMoveJobs must run after loading to bring back move proxies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.AI;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Tools;
using Fentato.MathExtensions;
using Fentato.Mathematics;

namespace Fentato.Dwergheim.Simulation.Jobs
{
	class JobProvider : JobProviding, WorkProviding
	{
		/// <summary>
		/// Side length of the square around an agent that FindJobInAgentsVicinity searches; with 5
		/// the offsets run from -2 to +2.
		/// </summary>
		const int VicinitySize = 5;

		readonly Dictionary<Location, JobProxy> jobProxies = new Dictionary<Location, JobProxy>();
		/// <summary>
		/// For each planar column, the Z levels holding a stationary proxy, kept in descending
		/// order so JobProxyHeightBetween meets the highest level first.
		/// </summary>
		readonly Dictionary<PlanarLocation, SortedSet<byte>> proxyHeightMap = new Dictionary<PlanarLocation, SortedSet<byte>>();
		/// <summary>
		/// Only jobs in this set can be handed out by the queue search; a job that has been started
		/// is removed from it, and several methods use that to tell waiting jobs from jobs in
		/// progress.
		/// </summary>
		readonly SortedSet<Workable> jobQueue = new SortedSet<Workable>(new ByPriority());

		/// <summary>
		/// Buffers filled between ResolveCompletedJobs calls, so proxies are not changed while
		/// agents report results.
		/// </summary>
		readonly List<Workable> succeededJobs = new List<Workable>();
		readonly List<Tuple<Workable, ThingId>> failedJobs = new List<Tuple<Workable, ThingId>>();

		/// <summary>
		/// Per agent, proxies that agent failed with no route or no material; that agent skips
		/// these locations until the lists are cleared or the proxy is removed.
		/// </summary>
		readonly Dictionary<ThingId, List<LocatedJobProxy>> inaccessibleProxies = new Dictionary<ThingId, List<LocatedJobProxy>>();
		readonly Dictionary<ThingId, List<LocatedJobProxy>> noMaterialProxies = new Dictionary<ThingId, List<LocatedJobProxy>>();

		/// <summary>
		/// One-shot success callbacks by tribe, then by job location; a callback fires once in
		/// ResolveCompletedJobs and is then removed.
		/// </summary>
		readonly Dictionary<string, Dictionary<Location, Action>> jobSucceededListeners =
			new Dictionary<string, Dictionary<Location, Action>>();

		/// <summary>
		/// Keyed by the agent being directed, so each agent has at most one move proxy.
		/// </summary>
		readonly Dictionary<ThingId, MoveJobProxy> moveJobProxies = new Dictionary<ThingId, MoveJobProxy>();

		readonly Dictionary<ResponsibilityFlags, WorkProviding> workForResponsibilities =
			new Dictionary<ResponsibilityFlags, WorkProviding>();

		readonly Fentato.AI.RouteFinder<Location> vicinityPathFinder;

		/// <summary>
		/// Saved move-proxy data kept from loading until RecreateMoveJobs can map saved agent ids
		/// to live ones.
		/// </summary>
		readonly List<JobGroupState> moveJobGroupStates = new List<JobGroupState>();
		readonly List<MoveJobProxyState> moveJobProxyStates = new List<MoveJobProxyState>();

		internal JobProvider() {
			// The same route finder is reused for every vicinity search and reset before each
			// route attempt.
			vicinityPathFinder = new RouteFinder<Location>(
				49, 49, 5 * VicinitySize, 17071);
		}

		internal JobProvider(JobProviderState state) : this() {
			// Rebuilds the groups first, because each saved proxy refers to its group by index
			// into this list.
			List<JobGroup> jobGroups = state.JobGroups
				.Select(groupState => new JobGroup(groupState))
				.ToList();
			foreach (var proxyState in state.JobProxies) {
				var location = new Location(proxyState.Location);
				var proxy = new JobProxy(proxyState, jobGroups);
				SetProxy(proxy, location);
			}
			moveJobGroupStates = state.MoveJobGroups;
			moveJobProxyStates = state.MoveJobProxies;
		}

		/// <summary>
		/// Collects the distinct job groups so each proxy can save its group as an index into one
		/// shared list. Move proxies get their own group list, and a move proxy whose MoveState
		/// returns null is left out. Saving also clears the per-agent inaccessible and no-material
		/// lists.
		/// </summary>
		public JobProviderState State(Dictionary<ThingId, string> agentIdMap) {
			var state = new JobProviderState();
			var existingGroups = new HashSet<JobGroup>();
			foreach (var proxy in jobProxies.Values) {
				existingGroups.Add(proxy.JobGroup);
				var unused = proxy.JobGroup;
				if (proxy.ChainedJobGroup != null) {
					existingGroups.Add(proxy.ChainedJobGroup);
				}
			}
			var jobGroups = existingGroups.ToList();
			foreach (var (location, proxy) in jobProxies) {
				var protoLocation = new ProtoLocation(location);
				state.JobProxies.Add(proxy.State(protoLocation, jobGroups));
			}
			existingGroups.Clear();
			foreach (var moveProxy in moveJobProxies.Values) {
				existingGroups.Add(moveProxy.Proxy.JobGroup);
				var unused = moveProxy.Proxy.JobGroup;
				if (moveProxy.Proxy.ChainedJobGroup != null) {
					existingGroups.Add(moveProxy.Proxy.ChainedJobGroup);
				}
			}
			var movingJobGroups = existingGroups.ToList();
			foreach (var moveProxy in moveJobProxies.Values) {
				var protoLocation = new ProtoLocation(moveProxy.Location);
				var moveProxyState = moveProxy.Proxy.MoveState(protoLocation, agentIdMap, movingJobGroups);
				if (moveProxyState is {} proxyState) {
					state.MoveJobProxies.Add(proxyState);
				}
			}
			state.JobGroups.AddRange(jobGroups.Select(jobGroup => jobGroup.State()));
			state.MoveJobGroups.AddRange(movingJobGroups.Select(jobGroup => jobGroup.State()));
			inaccessibleProxies.Clear();
			noMaterialProxies.Clear();
			return state;
		}

		public void AddWorkProvider(ResponsibilityFlags responsibility, WorkProviding workProvider)
		{
			// One provider per responsibility; adding a second provider for the same flags
			// replaces the first.
			workForResponsibilities[responsibility] = workProvider;
		}

		/// <summary>
		/// Recomputes each stationary proxy's job against the current world.
		/// </summary>
		public void RebuildJobQueueFromAccessibleProxies(AgentInteractable world)
		{
			foreach (var (location, proxy) in jobProxies) {
				UpdateJobQueueWithProxy(proxy, location, world);
			}
		}

		/// <summary>
		/// Skips any saved move proxy whose agent unique id has no match in the map. It makes sure
		/// the agent's id is in the group details, finds the hostile target again for attack jobs,
		/// and creates the job right away. The saved data is then cleared, so a second call does
		/// nothing.
		/// </summary>
		public void RecreateMoveJobs(Dictionary<string, ThingId> agentIdsMap, AgentInteractable world)
		{
			var tempJobGroups = moveJobGroupStates.Select(groupState => new JobGroup(groupState)).ToList();
			foreach (var moveJobProxyState in moveJobProxyStates) {
				var agentUniqueId = moveJobProxyState.AgentUniqueId;
				if (!agentIdsMap.TryGetValue(agentUniqueId, out var agentId)) {
					continue;
				}
				var location = new Location(moveJobProxyState.Location);
				var jobGroup = tempJobGroups[moveJobProxyState.JobGroupIndex];
				var details = jobGroup.Details;
				if (!details.Contains(agentId)) {
					details.Add(agentId);
				}
				var proxy = new JobProxy(moveJobProxyState, tempJobGroups);
				Acting? hostile = null;
				if (jobGroup.ToolId == UserToolId.Attack) {
					hostile = world.HostileAt(location, jobGroup.TribeId);
				}
				SetMoveProxy(agentId, proxy, location, hostile);
				proxy.CreateJob(location, world);
			}
			tempJobGroups.Clear();
			moveJobProxyStates.Clear();
		}

		public bool IsWorkSite(Location location)
		{
			// True if a proxy exists here and either has no job yet or has a job that is not
			// complete.
			return jobProxies.TryGetValue(location, out var proxy) && (!proxy.HasJob || !proxy.Job.IsComplete);
		}

		/// <summary>
		/// If the agent has its own move proxy, that job is returned and nothing else is searched.
		/// </summary>
		public Workable? FindJobFor(Agent agent, int minimumPriority, IEnumerable<Agent> otherAgents, AgentInteractable inWorld)
		{
			if (moveJobProxies.TryGetValue(agent.Id, out var proxy)) {
				if (!proxy.Proxy.HasJob) {
					proxy.Proxy.CreateJob(proxy.Location, inWorld);
				}
				return proxy.Proxy.Job;
			}
			var nextJob = jobQueue.FirstOrDefault();
			// If the queue head's priority is above both the caller's minimum and 50, the minimum
			// rises to that priority. For example, minimum 10 with head 60 becomes 60, while
			// minimum 10 with head 40 stays 10.
			var workingOnHighPriorityJob = nextJob?.Priority > minimumPriority && nextJob.Priority > 50;
			if (workingOnHighPriorityJob) {
				minimumPriority = nextJob!.Priority;
			}
			// Locations this agent already failed for lack of a route or material are skipped in
			// both searches.
			var ignoredLocations = InvalidJobProxyLocationsForAgent(agent.Id);
			var job = FindJobInAgentsVicinity(agent, ignoredLocations, minimumPriority, inWorld)
				?? FindHighestPriorityJobForAgent(agent, ignoredLocations, minimumPriority, otherAgents, inWorld);
			// Other providers are tried in dictionary order, and only for responsibilities the
			// agent has.
			if (job == null) {
				foreach (var (responsibility, workProvider) in workForResponsibilities) {
					if (!agent.HasResponsibility(responsibility)) {
						continue;
					}
					if (workProvider.FindJobFor(agent, minimumPriority, otherAgents, inWorld) is {} workableJob) {
						job = workableJob;
						break;
					}
				}
			}
			return job;
		}

		public void StartJob(Workable job)
		{
			// Removing the job from the queue marks it as in progress, so searches stop offering
			// it and RecreateJobInProgress can later see it was started.
			jobQueue.Remove(job);
		}

		public void AddJobSucceededListener(string tribeId, Location jobLocation, Action onSuccess)
		{
			if (!jobSucceededListeners.TryGetValue(tribeId, out var listenersForLocation)) {
				listenersForLocation = new Dictionary<Location, Action>();
				jobSucceededListeners.Add(tribeId, listenersForLocation);
			}
			listenersForLocation[jobLocation] = onSuccess;
		}

		/// <summary>
		/// Passes the listener every stationary proxy that matches both the tribe and the tool. The
		/// listener's return value is not used.
		/// </summary>
		public void AddExistingProxySuccessListener(string tribeId, UserToolId toolId, Func<List<LocatedJobProxy>, bool> listener)
		{
			var existingProxies = new List<LocatedJobProxy>();
			foreach (var (location, proxy) in jobProxies) {
				if (proxy.JobGroup.TribeId == tribeId && proxy.JobGroup.ToolId == toolId) {
					existingProxies.Add(new LocatedJobProxy(location, proxy));
				}
			}
			listener(existingProxies);
		}

		public void RemoveJobsFor(ThingId agentId)
		{
			moveJobProxies.Remove(agentId);
		}

		/// <summary>
		/// Collects the agent ids first, because entries cannot be removed from the dictionary
		/// while it is being enumerated.
		/// </summary>
		public void RemoveJobsTargettingAnimal(string animalId)
		{
			var agentsWithJobsForAnimal = new HashSet<ThingId>();
			foreach ((ThingId agentId, MoveJobProxy moveProxy) in moveJobProxies) {
				if (moveProxy.AttachedTo?.UniqueId == animalId) {
					agentsWithJobsForAnimal.Add(agentId);
				}
			}
			foreach (var agentId in agentsWithJobsForAnimal) {
				moveJobProxies.Remove(agentId);
			}
		}

		public bool IsAnyJobProxyAt(Location location)
		{
			return jobProxies.ContainsKey(location)
				|| moveJobProxies.Values.Any(moveJobProxy => moveJobProxy.Location == location);
		}

		/// <summary>
		/// Move-tool proxies are keyed by the first id in the group details. Any job that agent
		/// already has is cancelled, unless a success listener is waiting at the existing move
		/// proxy's location; in that case the existing proxy is kept and the new one is dropped.
		/// Stationary proxies replace whatever proxy sits at the location. Add does not queue a
		/// job; Enqueue does that.
		/// </summary>
		public void Add(JobProxy proxy, Location at, ActivityInteractable world)
		{
			if (proxy.JobGroup.ToolId.IsMoveTool()) {
				var thing = proxy.JobGroup.Details.FirstOrDefault();
				var newProxy = true;
				if (moveJobProxies.TryGetValue(thing, out var existingProxy)) {
					if (IsJobListenerFor(proxy.JobGroup.TribeId, existingProxy.Location)) {
						// Do not override move proxy when tag job is replacing it
						newProxy = false;
					} else if (existingProxy.Proxy.HasJob) {
						existingProxy.Proxy.Job!.Cancel();
					} else {
						world.CancelJobForAgent(thing);
					}
				} else {
					world.CancelJobForAgent(thing);
				}
				if (newProxy) {
					Acting? hostile = null;
					if (proxy.JobGroup.ToolId == UserToolId.Attack) {
						hostile = world.HostileAt(at, proxy.JobGroup.TribeId);
					}
					SetMoveProxy(thing, proxy, at, hostile);
				}
				return;
			}
			// The old proxy's job is cancelled and taken out of the queue before the proxy goes,
			// so no orphaned job stays queued.
			if (jobProxies.TryGetValue(at, out var existing)) {
				if (existing.HasJob) {
					existing.Job!.Cancel();
					jobQueue.Remove(existing.Job);
				}
				RemoveProxy(at);
			}
			SetProxy(proxy, at);
		}

		/// <summary>
		/// Expects the proxy to have a job already; move-tool jobs are never queued.
		/// </summary>
		public void Enqueue(JobProxy proxy)
		{
			if (!proxy.JobGroup.ToolId.IsMoveTool()) {
				jobQueue.Add(proxy.Job!);
			}
		}

		/// <summary>
		/// Both corners are inclusive. Only proxies of the given tribe are removed, and the result
		/// is true if at least one was.
		/// </summary>
		public bool RemoveJobsIn(string tribeId, Location min, Location max)
		{
			var removed = false;
			for (var z = min.Z; z <= max.Z; ++z) {
				for (var y = min.Y; y <= max.Y; ++y) {
					for (var x = min.X; x <= max.X; ++x) {
						var location = new Location(x, y, z);
						if (jobProxies.TryGetValue(location, out var tribeProxy) && tribeProxy.JobGroup.TribeId == tribeId) {
							if (tribeProxy.HasJob) {
								tribeProxy.Job!.Cancel();
								jobQueue.Remove(tribeProxy.Job);
							}
							removed |= RemoveProxy(location);
						}
					}
				}
			}
			return removed;
		}

		/// <summary>
		/// Restarts stationary jobs that were in progress, and every incomplete move job.
		/// </summary>
		public void RecreateAllJobsInProgress(AgentInteractable world)
		{
			foreach (var (location, proxy) in jobProxies) {
				RecreateJobInProgress(location, proxy, world);
			}
			foreach (var locatedMoveProxy in moveJobProxies.Values) {
				RecreateMoveJobInProgress(locatedMoveProxy.Location, locatedMoveProxy.Proxy, world);
			}
		}

		public void RecreateAllJobsInProgress(string tribeId, AgentInteractable world)
		{
			foreach (var proxy in jobProxies.Where(proxy => proxy.Value.JobGroup.TribeId == tribeId)) {
				RecreateJobInProgress(proxy.Key, proxy.Value, world);
			}
			foreach (var proxy in moveJobProxies.Values.Where(proxy => proxy.Proxy.JobGroup.TribeId == tribeId)) {
				RecreateMoveJobInProgress(proxy.Location, proxy.Proxy, world);
			}
		}

		public ViewModelPart? CreateViewModelAt(Location location, Dictionary<string, ColorPalette> tribeColors)
		{
			var proxy = MoveJobProxyAt(location) ?? JobProxyAt(location);
			if (proxy is not null && tribeColors.ContainsKey(proxy.JobGroup.TribeId)) {
				return new ViewModelPart(proxy.DrawTile, tribeColors[proxy.JobGroup.TribeId]);
			}
			return null;
		}

		/// <summary>
		/// Walks the column's heights from highest to lowest and takes the first one at or below
		/// the Z of at. If that height is below bottom, it returns 0. For example, with heights {9,
		/// 6, 2} and Z 7, the result is 6 when bottom is 4 and 0 when bottom is 7. It also returns
		/// 0 when no proxy is at or below Z.
		/// </summary>
		public byte JobProxyHeightBetween(Location at, byte bottom)
		{
			var plainCoord = new PlanarLocation(at);
			var atHeight = (byte)at.Z;
			if (proxyHeightMap.TryGetValue(plainCoord, out var heightSet)) {
				foreach (var height in heightSet) {
					if (height <= atHeight) {
						return height < bottom ? (byte)0 : height;
					}
				}
			}
			return 0;
		}

		public void JobSucceeded(Workable job)
		{
			succeededJobs.Add(job);
		}

		public void JobFailed(Workable job, ThingId failingAgent)
		{
			failedJobs.Add(Tuple.Create(job, failingAgent));
		}

		public void ResolveCompletedJobs(AgentInteractable world)
		{
			foreach (var doneJob in succeededJobs) {
				var location = doneJob.Location;
				// The proxy must still own this exact job. Otherwise the job is treated as a move
				// job, which covers the case where the stationary proxy was replaced.
				if (jobProxies.TryGetValue(location, out var proxy) && proxy.Job == doneJob) {
					if (proxy.ChainedJobGroup == null) {
						RemoveProxy(location);
					} else {
						var toolId = proxy.ChainedJobGroup.ToolId;
						// A chained group replaces the finished proxy at the same location with
						// the same priority, and its job is queued through the usual reachability
						// check.
						var nextProxy = Tool.Tools[(int)toolId].CreateJobProxy(proxy.ChainedJobGroup, location, proxy.Priority, world);
						nextProxy.Priority = proxy.Priority;
						jobProxies[location] = nextProxy;
						UpdateJobQueueWithProxy(nextProxy, location, world);
					}
				} else {
					RemoveMoveProxy(doneJob);
				}
				// The success callback runs once and is dropped, and the tribe's entry is removed
				// when it has no callbacks left.
				if (doneJob.TribeId is {} tribeId
					&& jobSucceededListeners.TryGetValue(tribeId, out var jobListeners)
					&& jobListeners.TryGetValue(location, out var listener)) {
					listener();
					jobListeners.Remove(location);
					if (jobListeners.Count == 0) {
						jobSucceededListeners.Remove(tribeId);
					}
				}
			}
			succeededJobs.Clear();
			foreach (var (failedJob, failedAgent) in failedJobs) {
				// Each failure lowers priority by one, but not below zero: 5 becomes 4, and 0
				// stays 0.
				var updatedPriority = Math.Max(0, failedJob.Priority - 1);
				if (jobProxies.TryGetValue(failedJob.Location, out var failedProxy)) {
					if (failedJob.FailReason == FailReason.NoRoute) {
						if (!inaccessibleProxies.TryGetValue(failedAgent, out var proxyList)) {
							proxyList = new List<LocatedJobProxy>();
							inaccessibleProxies.Add(failedAgent, proxyList);
						}
						// The location is recorded only for the agent that failed, so other agents
						// can still be given the job.
						proxyList.Add(new LocatedJobProxy(failedJob.Location, failedProxy));
					} else if (failedJob.FailReason == FailReason.NoMaterial) {
						if (!noMaterialProxies.TryGetValue(failedAgent, out var proxyList)) {
							proxyList = new List<LocatedJobProxy>();
							noMaterialProxies.Add(failedAgent, proxyList);
						}
						proxyList.Add(new LocatedJobProxy(failedJob.Location, failedProxy));
					}
					failedProxy.Priority = updatedPriority;
					// The stationary job is created again at the lower priority and put back in
					// the queue.
					failedProxy.CreateJob(failedJob.Location, world);
					jobQueue.Add(failedProxy.Job!);
				} else {
					// Move proxies are matched by the location they were created at, since the job
					// location is compared to OriginalLocation.
					var (originalLocation, locationMoveProxy) = MoveJobProxyAtOriginalLocation(failedJob.Location);
					if (locationMoveProxy is not null) {
						// A route failure with no success listener at that location drops the
						// agent's move proxy. Any other failure gives it a new job at the lower
						// priority.
						if (failedJob.FailReason == FailReason.NoRoute && !IsJobListenerFor(failedJob.TribeId, failedJob.Location)) {
							// Agent will be stuck here idle, remove the job
							moveJobProxies.Remove(originalLocation);
						} else {
							var agentId = locationMoveProxy.Proxy.JobGroup.Details[0];
							var moveProxy = locationMoveProxy.Proxy;
							moveProxy.Priority = updatedPriority;
							moveProxy.CreateJob(locationMoveProxy.Location, world);
							SetMoveProxy(agentId, locationMoveProxy.Proxy, locationMoveProxy.Location, locationMoveProxy.AttachedTo);
						}
					}
				}
			}
			failedJobs.Clear();
		}

		/// <summary>
		/// XORs one value per proxy, so iteration order does not change the result. Bits from 48 up
		/// hold the location index, bits from 32 hold the tool id, and a proxy with a job adds the
		/// tool id again from bit 40. For example, index 3 and tool 2 with a job give
		/// (3&lt;&lt;48)^(2&lt;&lt;32)^(2&lt;&lt;40). The queue count is mixed in at bit 56.
		/// </summary>
		public ulong CalculateChecksum(Size worldSize)
		{
			var checksum = (ulong)0;
			foreach (var location in jobProxies.Keys) {
				var proxy = jobProxies[location];
				var locationPart = (ulong)location.IndexIn(worldSize) << 48;
				var toolPart = (ulong)proxy.JobGroup.ToolId << 32;
				var jobPart = (proxy.HasJob ? (long)toolPart : 0) << 8;
				checksum ^= locationPart ^ toolPart ^ (ulong)jobPart;
			}
			checksum ^= (ulong)jobQueue.Count << 56;
			return checksum;
		}

		public JobProxy JobProxyAt(Location location)
		{
			jobProxies.TryGetValue(location, out var proxy);
			// Returns null when no proxy exists here, despite the non-nullable return type.
			return proxy!;
		}

		public void AllowAccessToInaccessibleProxies(AgentInteractable world)
		{
			inaccessibleProxies.Clear();
		}

		public void AllowAccessToNoMaterialProxies(AgentInteractable world)
		{
			noMaterialProxies.Clear();
		}

		/// <summary>
		/// Updates the proxies next to changed locations, since a change can open or close the
		/// positions a job is worked from.
		/// </summary>
		public void UpdateJobProxiesNextTo(IEnumerable<Location> locations, AgentInteractable world) {
			foreach (var location in locations) {
				foreach (var adjacent in world.AdjacentsTo(location)) {
					if (jobProxies.TryGetValue(adjacent, out var proxy)) {
						UpdateJobQueueWithProxy(proxy, adjacent, world);
					}
				}
			}
		}

		/// <summary>
		/// Gathers the locations this agent failed for lack of a route or material.
		/// </summary>
		private HashSet<Location> InvalidJobProxyLocationsForAgent(ThingId agentId) {
			var ignoredLocations = new HashSet<Location>();
			if (inaccessibleProxies.TryGetValue(agentId, out var proxies)) {
				foreach (var inaccessibleProxy in proxies) {
					ignoredLocations.Add(inaccessibleProxy.Location);
				}
			}
			if (noMaterialProxies.TryGetValue(agentId, out var noMaterialProxyList)) {
				foreach (var proxy in noMaterialProxyList) {
					ignoredLocations.Add(proxy.Location);
				}
			}
			return ignoredLocations;
		}

		private Workable? FindJobInAgentsVicinity(Agent agent, HashSet<Location> ignoredLocations, int minimumPriority, AgentInteractable inWorld)
		{
			Workable? jobInVicinity = null;
			vicinityPathFinder.Network = inWorld;
			// Visits the square in a clockwise spiral from its centre and stops at the first
			// reachable match. The offset subtracts VicinitySize / 2, so x = 0 maps to two tiles
			// left of the agent. Only the agent's own Z level is searched.
			Spiral.LoopClockwiseFromCentre(VicinitySize, VicinitySize, (int x, int y) => {
				var vicinityLocation = new Location(agent.Location.X + x - VicinitySize / 2, agent.Location.Y + y - VicinitySize / 2, agent.Location.Z);
				if (jobProxies.TryGetValue(vicinityLocation, out var proxy)
					&& proxy.JobGroup.TribeId == agent.TribeId
					&& proxy.HasJob
					&& proxy.Job!.Priority >= minimumPriority
					&& proxy.Job!.MeetsRequirementsFunc(agent, vicinityLocation)
					&& ignoredLocations.Contains(vicinityLocation) == false) {
					var job = proxy.Job;
					var adjacent = Tool.Tools[(int)proxy.JobGroup.ToolId].IsPerformedFromAdjacent;
					var destinations = inWorld.FindPositionsForJob(adjacent, vicinityLocation, agent);
					// When there is more than one candidate position, the first one is skipped.
					foreach (var position in destinations.Count == 1 ? destinations : destinations.Skip(1)) {
						vicinityPathFinder.GoIdle();
						vicinityPathFinder.NewFrame();
						// The job counts only if a route is found and it is still waiting in the
						// queue, not already started.
						if (vicinityPathFinder.FindRoute(agent.Location, position, out var _) == FindRouteState.FoundRoute && jobQueue.Contains(job)) {
							jobInVicinity = job;
							return true;
						}
					}
				}
				return false;
			});
			return jobInVicinity;
		}

		private Workable? FindHighestPriorityJobForAgent(Agent agent, HashSet<Location> ignoredLocations, int minimumPriority, IEnumerable<Agent> otherAgents, AgentInteractable inWorld)
		{
			// If the queue's first job is below the minimum, the search stops. An empty queue
			// gives null, and the comparison is then false.
			var firstJobHasLowPriority = jobQueue.FirstOrDefault()?.Priority < minimumPriority;
			if (firstJobHasLowPriority) {
				return null;
			}
			// Each other agent's failed locations are computed once, not again for every job.
			var ignoredJobLocations = new Dictionary<ThingId, HashSet<Location>>();
			foreach (var otherAgent in otherAgents) {
				ignoredJobLocations.Add(otherAgent.Id, InvalidJobProxyLocationsForAgent(otherAgent.Id));
			}
			foreach (var job in jobQueue) {
				if (job.TribeId != agent.TribeId) {
					continue;
				}
				if (job.MeetsRequirementsFunc(agent, agent.Location)
					&& !ignoredLocations.Contains(job.Location)) {
					// Estimated time for this agent to reach the job: block distance divided by
					// speed, so 10 blocks at speed 2 gives 5.
					var distance = FixedPoint.FromInt(Location.BlockDistance(agent.Location, job.Location)) / agent.Speed;
					var noAgentCanDoJobAtLocation = true;
					foreach (var otherAgent in otherAgents) {
						if (ignoredJobLocations[otherAgent.Id].Contains(job.Location) == false
							&& otherAgent.CanDoJobBefore(job, inWorld, distance)) {
							noAgentCanDoJobAtLocation = false;
							break;
						}
					}
					// The job goes to this agent only if no other agent able to do it would finish
					// it sooner.
					if (noAgentCanDoJobAtLocation) {
						return job;
					}
				}
			}
			return null;
		}

		private JobProxy? MoveJobProxyAt(Location location)
		{
			return moveJobProxies.Values.FirstOrDefault(locatedMoveProxy => locatedMoveProxy.Location == location)?.Proxy;
		}

		private KeyValuePair<ThingId, MoveJobProxy> MoveJobProxyAtOriginalLocation(Location location)
		{
			return moveJobProxies.FirstOrDefault(kv => kv.Value.OriginalLocation == location);
		}

		/// <summary>
		/// Every stationary proxy insertion must go through here so the height map stays in step
		/// with jobProxies.
		/// </summary>
		private void SetProxy(JobProxy proxy, Location at)
		{
			jobProxies[at] = proxy;
			UpdateHeightMapForNewProxy(at);
		}

		private void SetMoveProxy(ThingId agentId, JobProxy proxy, Location location, Acting? hostile)
		{
			moveJobProxies[agentId] = new MoveJobProxy(location, proxy, hostile);
		}

		private void UpdateHeightMapForNewProxy(Location at)
		{
			var plainCoord = new PlanarLocation(at);
			if (!proxyHeightMap.TryGetValue(plainCoord, out var heightSet)) {
				// Descending order lets JobProxyHeightBetween stop at the first height at or below
				// the query.
				heightSet = new SortedSet<byte>(new DescendingComparer<byte>());
				proxyHeightMap[plainCoord] = heightSet;
			}
			heightSet.Add((byte)at.Z);
		}

		/// <summary>
		/// When removal succeeds, it also clears per-agent failure records and the height entry, so
		/// a later proxy at the same spot starts fresh.
		/// </summary>
		private bool RemoveProxy(Location at)
		{
			var removed = jobProxies.Remove(at);
			if (removed) {
				ClearInaccessibleAndNoMaterialAt(at);
				UpdateHeightMapForRemovedProxy(at);
			}
			return removed;
		}

		private void ClearInaccessibleAndNoMaterialAt(Location at)
		{
			foreach (var proxyList in noMaterialProxies.Values) {
				proxyList.RemoveAll(locatedJobProxy => locatedJobProxy.Location == at);
			}
			foreach (var proxyList in inaccessibleProxies.Values) {
				proxyList.RemoveAll(locatedJobProxy => locatedJobProxy.Location == at);
			}
		}

		private void RemoveMoveProxy(Workable job)
		{
			var location = job.Location;
			var agentMoveProxy = moveJobProxies.FirstOrDefault(kv => kv.Value.OriginalLocation == location && kv.Value.Proxy.Job == job);
			// FirstOrDefault gives a default pair when nothing matches, and a key of zero is
			// treated as no match.
			if ((int)agentMoveProxy.Key != 0 && agentMoveProxy.Value.Proxy.Job == job) {
				moveJobProxies.Remove(agentMoveProxy.Key);
			}
		}

		private void UpdateHeightMapForRemovedProxy(Location at)
		{
			var plainCoord = new PlanarLocation(at);
			if (proxyHeightMap.TryGetValue(plainCoord, out var heightSet)) {
				heightSet.Remove((byte)at.Z);
				if (heightSet.Count == 0) {
					proxyHeightMap.Remove(plainCoord);
				}
			}
		}

		/// <summary>
		/// Looks for positions to work from, leaving out positions that are work sites or occupied.
		/// If none remain, the job is cancelled and dropped. Otherwise a new job is queued, but
		/// only when the proxy had no job or its job was still waiting; a job already started is
		/// left alone.
		/// </summary>
		private void UpdateJobQueueWithProxy(JobProxy proxy, Location location, AgentInteractable world)
		{
			var adjacent = Tool.Tools[(int)proxy.JobGroup.ToolId].IsPerformedFromAdjacent;
			var destinations = world.FindPositionsForJob(
				adjacent,
				location,
				position => IsWorkSite(position) || world.IsLocationOccupied(position));
			if (destinations == null || destinations.Count == 0) {
				if (proxy.HasJob) {
					proxy.Job!.Cancel();
					jobQueue.Remove(proxy.Job);
					proxy.Job = null;
				}
			} else if (!proxy.HasJob || jobQueue.Remove(proxy.Job!)) {
				proxy.CreateJob(location, world);
				jobQueue.Add(proxy.Job!);
			}
		}

		private void RecreateJobInProgress(Location location, JobProxy proxy, AgentInteractable world)
		{
			// A job that is incomplete and missing from the queue is in progress. It is cancelled
			// and created again with its old priority, then queued.
			if (proxy.HasJob && !proxy.Job!.IsComplete && !jobQueue.Contains(proxy.Job)) {
				proxy.Job.Cancel();
				proxy.Priority = proxy.Job.Priority;
				proxy.CreateJob(location, world);
				jobQueue.Add(proxy.Job);
			}
		}

		private void RecreateMoveJobInProgress(Location location, JobProxy proxy, AgentInteractable world)
		{
			// Move jobs are recreated the same way but never queued, since FindJobFor returns them
			// straight from moveJobProxies.
			if (proxy.HasJob && !proxy.Job!.IsComplete) {
				proxy.Job.Cancel();
				proxy.Priority = proxy.Job.Priority;
				proxy.CreateJob(location, world);
			}
		}

		/// <summary>
		/// True only when a success callback is registered for this tribe at this location.
		/// </summary>
		private bool IsJobListenerFor(string? tribeId, Location location) {
			return tribeId != null
				&& jobSucceededListeners.TryGetValue(tribeId, out var proxyListeners)
				&& proxyListeners.ContainsKey(location);
		}
	}
}
