/*
 * Keeps at most one move job proxy per agent, keyed by the agent's ThingId from the job group's
 * first provision. A proxy may be attached to a hostile actor; then its Location follows that
 * actor while OriginalLocation keeps the ordered cell. Saved group and proxy states given to the
 * constructor wait until RecreateMoveJobs rebuilds them once live agent ids are known, and
 * AddToState writes the current proxies back out. Jobs are made lazily in JobFor and remade after
 * failures or on request. Proxies are dropped when removed by agent, by attached animal, by
 * finished job or by area.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    internal class MoveJobProvider
    {
        /// <summary>
        /// One entry per agent; assigning through SetMoveProxy replaces any earlier proxy for that
        /// agent.
        /// </summary>
        private readonly Dictionary<ThingId, MoveJobProxy> moveJobProxies = new Dictionary<ThingId, MoveJobProxy>();
        /// <summary>
        /// Saved states waiting for RecreateMoveJobs, which empties both lists after use.
        /// </summary>
        private readonly List<JobGroupState> moveJobGroupStates;
        private readonly List<MoveJobProxyState> moveJobProxyStates;

        internal MoveJobProvider() : this(new List<JobGroupState>(), new List<MoveJobProxyState>()) { }

        internal MoveJobProvider(List<JobGroupState> moveJobGroupStates, List<MoveJobProxyState> moveJobProxyStates)
        {
            this.moveJobGroupStates = moveJobGroupStates;
            this.moveJobProxyStates = moveJobProxyStates;
        }

        internal void RecreateMoveJobs(Dictionary<string, ThingId> agentIdsMap, AgentInteractable world)
        {
            // Groups are rebuilt in saved order so each saved JobGroupIndex points at the right
            // group.
            List<JobGroup> jobGroups = moveJobGroupStates.Select(groupState => new JobGroup(groupState)).ToList();
            foreach (MoveJobProxyState proxyState in moveJobProxyStates)
            {
                string uniqueId = proxyState.AgentUniqueId;
                // Proxies whose agent unique id has no live ThingId are dropped.
                if (agentIdsMap.TryGetValue(uniqueId, out ThingId agentId))
                {
                    Location location = new Location(proxyState.Location);
                    JobGroup group = jobGroups[proxyState.JobGroupIndex];
                    List<Provision> provisions = group.Provisions;
                    // The group's first provision with an item in 4001 to 4200 is overwritten with
                    // the agent's current ThingId. If there is no such provision, one for the
                    // agent is appended.
                    Provision remintedAgent = provisions.FirstOrDefault(provision => (int)provision.Item >= 4001 && (int)provision.Item <= 4200);
                    if (remintedAgent == null)
                    {
                        provisions.Add(Provision.ForItem(agentId));
                    } else
                    {
                        remintedAgent.Item = agentId;
                    }
                    // proxyState is a MoveJobProxyState, so the overload that maps a saved
                    // priority of 0 to 178 is the one used.
                    JobProxy proxy = new JobProxy(proxyState, jobGroups);
                    Acting attachedTo = null;
                    // Only Move groups look up a hostile at the target; if one is found, the
                    // proxy's location follows it.
                    if (group.ToolId == UserToolId.Move)
                    {
                        attachedTo = world.HostileToOrEnemyOfTribeAt(location, group.TribeId);
                    }
                    SetMoveProxy(agentId, proxy, location, attachedTo);
                    // The proxy is stored before its job is made.
                    proxy.CreateJob(location, world);
                }
            }
            // Clearing makes any later call do nothing.
            moveJobGroupStates.Clear();
            moveJobProxyStates.Clear();
        }

        internal void AddToState(JobProviderState state, Dictionary<ThingId, string> agentIdMap)
        {
            // A set collects each distinct group once, chained groups included. Its list form
            // fixes the indexes each saved proxy refers to.
            HashSet<JobGroup> jobGroups = new HashSet<JobGroup>();
            foreach (MoveJobProxy proxy in moveJobProxies.Values)
            {
                jobGroups.Add(proxy.Proxy.JobGroup);
                if (proxy.Proxy.ChainedJobGroup != null)
                {
                    jobGroups.Add(proxy.Proxy.ChainedJobGroup);
                }
            }
            List<JobGroup> jobGroupsList = jobGroups.ToList();
            foreach (MoveJobProxy moveProxy in moveJobProxies.Values)
            {
                ProtoLocation location = new ProtoLocation(moveProxy.Location);
                MoveJobProxyState proxyState = moveProxy.Proxy.MoveState(location, agentIdMap, jobGroupsList);
                // Proxies whose agent has no unique id are left out, but their groups are still
                // saved.
                if (proxyState != null)
                {
                    state.MoveJobProxies.Add(proxyState);
                }
            }
            // Groups are appended in the order of jobGroupsList, which keeps the saved indexes
            // lined up on load.
            state.MoveJobGroups.AddRange(jobGroupsList.Select(jobGroup => jobGroup.State()));
        }

        internal Workable JobFor(ThingId agentId, AgentInteractable inWorld)
        {
            if (moveJobProxies.TryGetValue(agentId, out MoveJobProxy moveProxy))
            {
                // The job is made on first request, or again after CreateJob gave null. It is made
                // at the proxy's current Location, which for an attached proxy is where the
                // hostile now stands.
                if (!moveProxy.Proxy.HasJob)
                {
                    moveProxy.Proxy.CreateJob(moveProxy.Location, inWorld);
                }
                return moveProxy.Proxy.Job;
            }
            return null;
        }

        /// <summary>
        /// True only if the agent's proxy holds this very job and the job sits where the proxy now
        /// points; an attached proxy whose target has moved gives false.
        /// </summary>
        internal bool IsMoveJobFor(Workable job, ThingId agentId) =>
            moveJobProxies.TryGetValue(agentId, out MoveJobProxy proxy)
            && proxy.Proxy.Job == job
            && proxy.Location == job.Location;

        /// <summary>
        /// Only forgets the proxy; any job it made is not cancelled here.
        /// </summary>
        internal void RemoveJobFor(ThingId agentId) => moveJobProxies.Remove(agentId);

        internal void RemoveJobsTargettingAnimal(string animalId)
        {
            // Keys are gathered first and removed afterwards, because changing a Dictionary while
            // enumerating it throws.
            List<ThingId> agentsIdsRemoved = new List<ThingId>();
            foreach (ThingId agentId in moveJobProxies.Keys)
            {
                if (moveJobProxies[agentId].AttachedTo?.UniqueId == animalId)
                {
                    agentsIdsRemoved.Add(agentId);
                }
            }
            foreach (ThingId agentId in agentsIdsRemoved)
            {
                moveJobProxies.Remove(agentId);
            }
        }

        /// <summary>
        /// Compares against the current Location, so attached proxies match where their target is
        /// now.
        /// </summary>
        internal bool IsAnyJobAt(Location location) => moveJobProxies.Values.Any(moveJobProxy => moveJobProxy.Location == location);

        internal void Add(JobProxy proxy, Location at, Func<string, Location, bool> isJobListenerFor, ActivityInteractable world)
        {
            // The first provision's item is taken as the agent, so a group with no provisions
            // throws here.
            ThingId agent = proxy.JobGroup.Provisions[0].Item;
            bool shouldSet = true;
            if (moveJobProxies.TryGetValue(agent, out MoveJobProxy currentLocatedProxy))
            {
                // The existing proxy is kept if the tribe has a job listener at its current
                // location or its priority is strictly higher. With equal priority the new one
                // wins: an existing 60 against a new 50 is kept, while 50 against 50 is replaced.
                if (isJobListenerFor(proxy.JobGroup.TribeId, currentLocatedProxy.Location) || currentLocatedProxy.Proxy.Priority > proxy.Priority)
                {
                    shouldSet = false;
                } else
                {
                    // Before replacing, both the world's job for the agent and the old proxy's job
                    // are cancelled.
                    world.CancelJobForAgent(agent);
                    currentLocatedProxy.Proxy.Job?.Cancel(world);
                }
            } else
            {
                // With no proxy for the agent, whatever job the world has for it is cancelled.
                world.CancelJobForAgent(agent);
            }
            if (shouldSet)
            {
                Acting hostile = null;
                if (proxy.JobGroup.ToolId == UserToolId.Move)
                {
                    hostile = world.HostileToOrEnemyOfTribeAt(at, proxy.JobGroup.TribeId);
                }
                // No job is made here; JobFor makes it when asked for the agent.
                SetMoveProxy(agent, proxy, at, hostile);
            }
        }

        /// <summary>
        /// Both overloads remake each unfinished job; the second one does so only for proxies whose
        /// group belongs to the given tribe.
        /// </summary>
        internal void RecreateAllJobsInProgress(AgentInteractable world)
        {
            foreach (MoveJobProxy moveProxy in moveJobProxies.Values)
            {
                RecreateMoveJobInProgress(moveProxy.Location, moveProxy.Proxy, world);
            }
        }

        internal void RecreateAllJobsInProgress(string tribeId, AgentInteractable world)
        {
            foreach (MoveJobProxy moveProxy in moveJobProxies.Values.Where(proxy => proxy.Proxy.JobGroup.TribeId == tribeId))
            {
                RecreateMoveJobInProgress(moveProxy.Location, moveProxy.Proxy, world);
            }
        }

        /// <summary>
        /// Returns the first proxy whose current Location matches, or null when there is none.
        /// </summary>
        internal JobProxy MoveJobProxyAt(Location location) => moveJobProxies.Values.FirstOrDefault(locatedMoveProxy => locatedMoveProxy.Location == location)?.Proxy;

        internal bool RemoveMoveProxy(Workable job)
        {
            Location forLocation = job.Location;
            // Matches on OriginalLocation against the job's location, together with the same job
            // instance.
            KeyValuePair<ThingId, MoveJobProxy> foundMoveProxy = moveJobProxies.FirstOrDefault(agentMoveProxy => agentMoveProxy.Value.OriginalLocation == forLocation && agentMoveProxy.Value.Proxy.Job == job);
            // When nothing matches, FirstOrDefault gives a default pair whose key is 0, so the key
            // test prevents a removal.
            if ((int)foundMoveProxy.Key != 0 && foundMoveProxy.Value.Proxy.Job == job && moveJobProxies.Remove(foundMoveProxy.Key))
            {
                return true;
            }
            return false;
        }

        internal void ResolveFailedJob((Workable job, ThingId agentId) fail, Func<string, Location, bool> isJobListenerFor, AgentInteractable world)
        {
            // Acts only when the failed job is the one this agent's proxy holds; other failures
            // are ignored.
            if (moveJobProxies.TryGetValue(fail.agentId, out MoveJobProxy moveProxy) && fail.job == moveProxy.Proxy.Job)
            {
                Workable job = fail.job;
                // A Post_ForWork failure with no job listener for the tribe at the job's location
                // drops the proxy instead of retrying.
                if (job.FailReason.Item == ThingId.Post_ForWork && !isJobListenerFor(job.TribeId, job.Location))
                {
                    moveJobProxies.Remove(fail.agentId);
                    return;
                }
                ThingId agent = moveProxy.Proxy.JobGroup.Provisions[0].Item;
                // The job is made again at the current location and the proxy is stored anew with
                // the same attached actor. Since the followed Location is passed in,
                // OriginalLocation becomes where the actor stands now.
                moveProxy.Proxy.CreateJob(moveProxy.Location, world);
                SetMoveProxy(agent, moveProxy.Proxy, moveProxy.Location, moveProxy.AttachedTo);
            }
        }

        internal void RemoveJobsIn(string tribeId, Location min, Location max, HashSet<Location> jobsRemovedAt, ActivityInteractable world)
        {
            // Each proxy whose current Location lies in the inclusive box from min to max on all
            // three axes is collected. If min exceeds max on any axis, nothing matches.
            List<KeyValuePair<ThingId, MoveJobProxy>> moveProxiesToRemove = new List<KeyValuePair<ThingId, MoveJobProxy>>();
            foreach (KeyValuePair<ThingId, MoveJobProxy> moveProxy in moveJobProxies)
            {
                for (int z = min.Z; z <= max.Z; z++)
                {
                    for (int y = min.Y; y <= max.Y; y++)
                    {
                        for (int x = min.X; x <= max.X; x++)
                        {
                            Location orderedLocation = new Location(x, y, z);
                            if (moveProxy.Value.Location == orderedLocation)
                            {
                                moveProxiesToRemove.Add(moveProxy);
                            }
                        }
                    }
                }
            }
            // Removal happens after the scan because the dictionary cannot change while it is
            // being enumerated.
            foreach (KeyValuePair<ThingId, MoveJobProxy> moveProxyToRemove in moveProxiesToRemove)
            {
                ThingId agentId = moveProxyToRemove.Key;
                JobProxy moveJobProxy = moveProxyToRemove.Value.Proxy;
                if (moveJobProxy.HasJob)
                {
                    moveJobProxy.Job.Cancel(world);
                }
                moveJobProxies.Remove(agentId);
                // The recorded location is the proxy's current one, read again here for attached
                // proxies.
                jobsRemovedAt.Add(moveProxyToRemove.Value.Location);
            }
        }

        /// <summary>
        /// Builds a new MoveJobProxy each time, so its OriginalLocation is the location given now.
        /// </summary>
        private void SetMoveProxy(ThingId agentId, JobProxy proxy, Location location, Acting hostile) => moveJobProxies[agentId] = new MoveJobProxy(location, proxy, hostile);

        private void RecreateMoveJobInProgress(Location location, JobProxy proxy, AgentInteractable world)
        {
            // Complete jobs are left alone. An unfinished one is cancelled and made again, after
            // its priority is first copied back into the proxy because the job's Priority can be
            // set and may differ.
            if (proxy.HasJob && !proxy.Job.IsComplete)
            {
                proxy.Job.Cancel(world);
                proxy.Priority = proxy.Job.Priority;
                proxy.CreateJob(location, world);
            }
        }
    }

    /// <summary>
    /// Location follows the attached actor and falls back to the ordered cell when AttachedTo is
    /// null. For example, a proxy ordered at one cell whose actor has walked elsewhere reports the
    /// actor's new cell, while OriginalLocation still gives the ordered one.
    /// </summary>
    internal class MoveJobProxy : LocatedJobProxy
    {
        internal override Location Location => AttachedTo?.Location ?? base.Location;
        internal Location OriginalLocation => base.Location;
        internal Acting AttachedTo { get; }

        internal MoveJobProxy(Location location, JobProxy proxy, Acting attachedTo) : base(location, proxy) => AttachedTo = attachedTo;
    }

}
