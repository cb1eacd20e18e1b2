/*
 * Holds what is needed to make a job from a job group: the priority, an optional chained group and
 * the tile to draw. It also keeps the job it last made. Instances are restored from saved states
 * by looking groups up by index in a list, and are written back with State or MoveState against a
 * list of the same kind, so group order must match between saving and loading. CreateJob asks the
 * group for a job at a location and stores the result, replacing any earlier one.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Activities;
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Simulation.Tools;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    internal class JobProxy
    {
        internal readonly JobGroup JobGroup;
        internal JobGroup ChainedJobGroup;
        private Workable _job;
        internal Workable Job
        {
            get => _job;
            set => _job = value;
        }
        internal bool HasJob => Job != null;
        internal int Priority;
        internal readonly Tile DrawTile;

        /// <summary>
        /// Uses a priority of 50 when none is given.
        /// </summary>
        internal JobProxy(JobGroup jobGroup) : this(jobGroup, 50) { }

        internal JobProxy(JobProxyState state, List<JobGroup> jobGroups) : this(
            jobGroups[state.JobGroupIndex],
            state.Priority)
        {
            // State writes -1 when there is no chained group, because IndexOf of null finds
            // nothing; that value is skipped here.
            if (state.ChainedJobGroupIndex >= 0)
            {
                ChainedJobGroup = jobGroups[state.ChainedJobGroupIndex];
            }
        }

        /// <summary>
        /// A saved priority of 0 is read as 178; any other value is kept.
        /// </summary>
        internal JobProxy(MoveJobProxyState moveProxyState, List<JobGroup> jobGroups)
            : this(
                jobGroups[moveProxyState.JobGroupIndex],
                moveProxyState.Priority == 0 ? 178 : moveProxyState.Priority)
        {
        }

        internal JobProxy(JobGroup jobGroup, int priority)
        {
            JobGroup = jobGroup;
            Priority = priority;
            // The tool's tile is the default. If the first provision's item lies in 1000 to 1029,
            // that item is used as a key into BuildingTemplate.Templates, and that template's tile
            // replaces the default.
            DrawTile = Tool.Tools[(int)JobGroup.ToolId].Tile;
            if (JobGroup.Provisions.Count > 0 && (int)JobGroup.Provisions[0].Item >= 1000 && (int)JobGroup.Provisions[0].Item <= 1029)
            {
                ThingId buildingTemplateId = JobGroup.Provisions[0].Item;
                DrawTile = BuildingTemplate.Templates[buildingTemplateId].Template.EntityState.Tile;
            }
        }

        internal void CreateJob(Location at, AgentInteractable world)
        {
            // MakeJob can give null; then only a debug line is logged and HasJob stays false, so
            // MoveJobProvider.JobFor makes another attempt on its next call.
            Job = JobGroup.MakeJob(at, Priority, world);
            if (Job == null)
            {
                Log.Debug("OOPs", 1);
            }
        }

        internal JobProxyState State(ProtoLocation location, List<JobGroup> jobGroups) =>
            new JobProxyState
            {
                JobGroupIndex = jobGroups.IndexOf(JobGroup),
                ChainedJobGroupIndex = jobGroups.IndexOf(ChainedJobGroup),
                Priority = Priority,
                Location = location,
            };

        internal MoveJobProxyState MoveState(ProtoLocation location, Dictionary<ThingId, string> agentIdMap, List<JobGroup> jobGroups)
        {
            // The first provision's item is taken as the agent. With no provisions, item 0, or an
            // agent missing from agentIdMap, null is returned so the caller skips this proxy.
            // Unlike State, no chained group index is written.
            ThingId agentProvisionItem = JobGroup.Provisions.FirstOrDefault()?.Item ?? (ThingId)0;
            if (agentProvisionItem != (ThingId)0 && agentIdMap.TryGetValue(agentProvisionItem, out string uniqueId))
            {
                return new MoveJobProxyState
                {
                    JobGroupIndex = jobGroups.IndexOf(JobGroup),
                    Location = location,
                    AgentUniqueId = uniqueId,
                    Priority = Priority,
                };
            } else
            {
                return null;
            }
        }
    }
}
