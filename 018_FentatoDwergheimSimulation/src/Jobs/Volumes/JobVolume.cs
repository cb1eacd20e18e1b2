/*
 * Turns the box between From and To into job proxies for one job group, scanning from the top
 * layer down. Each cell the group's tool accepts gets a proxy at priority 50.
 * AdjustPrioritiesToAvoidSelfBlocking can then lower each new proxy by how many free accessible
 * neighbours it has, and record raised neighbouring proxies in EditedProxies. Subclasses override
 * CreateJobProxies to choose job groups cell by cell.
 */
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Tools;

namespace Fentato.Dwergheim.Simulation.Jobs.Volumes
{
	internal class JobVolume : ToolVolume
	{
		/// <summary>
		/// Supplies the tool, provisions and tribe for every proxy made here; subclasses derive
		/// further groups from it.
		/// </summary>
		protected readonly JobGroup jobGroup;

		internal string TribeId => jobGroup.TribeId;

		internal List<Provision> Provisions => jobGroup.Provisions;

		internal readonly string Guid;

		internal JobVolume(JobGroup jobGroup, Location from) : this(jobGroup, from, null)
		{
		}

		internal JobVolume(JobGroup jobGroup, Location from, string guid) :
			base(from, Tile.Floor, jobGroup.ToolId, JobGroup.BuildingFromProvisions(jobGroup.Provisions))
		{
			this.jobGroup = jobGroup;
			Guid = guid;
		}

		internal virtual JobProxyCreationResult CreateJobProxies(ToolInteractable world)
		{
			var min = Location.Min(From, To);
			var max = Location.Max(From, To);
			var usedPriority = 50;
			var result = new JobProxyCreationResult();
			var tool = Tool.Tools[(int)ToolId];
			// Only the first provision's item is checked against each cell; with no provisions,
			// ThingId.None is used.
			var thingId = Provisions.FirstOrDefault()?.Item ?? ThingId.None;
			for (var z = max.Z; z >= min.Z; z--)
			{
				for (var y = min.Y; y <= max.Y; y++)
				{
					for (var x = min.X; x <= max.X; x++)
					{
						var location = new Location(x, y, z);
						if (tool.CanBeUsed(location, thingId, world))
						{
							var createdProxy = tool.CreateJobProxy(jobGroup, location, usedPriority, world);
							result.CreatedProxies.Add(new LocatedJobProxy(location, createdProxy));
						}
					}
				}
			}
			if (result.CreatedProxies.Count > 0)
			{
				// Only these two tools get the neighbour-based priority adjustment; all other
				// tools keep a flat 50.
				if (ToolId == UserToolId.Pits || ToolId == UserToolId.RemoveConstruction)
				{
					AdjustPrioritiesToAvoidSelfBlocking(result, world);
				}
			}
			return result;
		}

		/// <summary>
		/// Each accessible neighbour costs 2 priority. A neighbour that is also being queued, or
		/// that holds a proxy of a navigation-blocking group, gives 1 back, so free neighbours cost
		/// the most.
		/// </summary>
		protected static void AdjustPrioritiesToAvoidSelfBlocking(JobProxyCreationResult creationResult, ToolInteractable world)
		{
			var lowestDifference = int.MaxValue;
			foreach (var locatedProxy in creationResult.CreatedProxies)
			{
				var neighbours = world.FindAccessibleLocationsAdjacentTo(locatedProxy.Location);
				var defaultPriority = locatedProxy.Proxy.Priority;
				foreach (var neighbour in neighbours)
				{
					locatedProxy.Proxy.Priority -= 2;
					if (creationResult.CreatedProxies.Any(s => s.Location == neighbour))
					{
						locatedProxy.Proxy.Priority += 1;
					}
					else
					{
						var existingProxy = world.JobProxyAt(neighbour);
						if (existingProxy != null)
						{
							if (existingProxy.JobGroup.WillBlockNavigation)
							{
								locatedProxy.Proxy.Priority += 1;
								// The neighbouring proxy is raised by 1, capped at 175, only while
								// its job has not progressed; each raise adds a further
								// EditedProxies entry.
								if (existingProxy.Priority < 175 && existingProxy.HasJob && !existingProxy.Job.HasProgressed)
								{
									existingProxy.Priority = System.Math.Min(existingProxy.Priority + 1, 175);
									creationResult.EditedProxies.Add(new LocatedJobProxy(neighbour, existingProxy));
								}
							}
						}
					}
				}
				// For example, 3 accessible neighbours with one of them also queued gives
				// 50-2-2-2+1 = 45, a difference of 5; no neighbours gives 0.
				var difference = defaultPriority - locatedProxy.Proxy.Priority;
				if (difference < lowestDifference)
				{
					lowestDifference = difference;
				}
			}
			// Shifting all proxies by the smallest drop returns the least-lowered one to its
			// starting priority and keeps the gaps: drops of 2 and 5 from 50 end at 50 and 47.
			foreach (var locatedProxy in creationResult.CreatedProxies)
			{
				locatedProxy.Proxy.Priority += lowestDifference;
			}
		}
	}
}
