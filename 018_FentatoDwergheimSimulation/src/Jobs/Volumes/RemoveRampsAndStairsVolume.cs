using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Tools;
using System.Collections.Generic;

namespace Fentato.Dwergheim.Simulation.Jobs.Volumes
{
	/// <summary>
	/// Removes ramps and floors in the marked box, plus the matching half directly outside it, so
	/// no lone ramp or floor piece is left behind.
	/// </summary>
	internal class RemoveRampsAndStairsVolume : JobVolume
	{
		private readonly JobGroup removeRampDownGroup;
		private readonly JobGroup removeRampUpGroup;

		internal RemoveRampsAndStairsVolume(JobGroup jobGroup, Location from) : base(jobGroup, from)
		{
			removeRampDownGroup = jobGroup.CreateWithTool(UserToolId.RemoveConstruction);
			removeRampUpGroup = jobGroup.CreateWithTool(UserToolId.RemoveFloor);
		}

		internal override JobProxyCreationResult CreateJobProxies(ToolInteractable world)
		{
			var min = Location.Min(From, To);
			var max = Location.Max(From, To);
			var result = new JobProxyCreationResult();
			for (var z = max.Z; z >= min.Z; z--)
			{
				for (var y = min.Y; y <= max.Y; y++)
				{
					for (var x = min.X; x <= max.X; x++)
					{
						var location = new Location(x, y, z);
						var terrainFlags = world.TerrainFlagsAt(location);
						if ((terrainFlags & TerrainFlags.Construction) == TerrainFlags.Construction)
						{
							result.CreatedProxies.Add(CreateRemoveDownProxy(location, world));
							// The floor below is handled only when it lies under the bottom of the
							// box; inside the box the loop reaches it by itself.
							if (location.Z > 0 && location.Z - 1 < min.Z)
							{
								// Check whether the rampless floor exists below this location
								var locationBelow = location.Below();
								var flagsBelow = world.TerrainFlagsAt(locationBelow);
								if ((flagsBelow & TerrainFlags.Floor) == TerrainFlags.Floor)
								{
									var locatedProxy = CreateRemoveUpProxy(locationBelow, world);
									// We also need to add an unload signal to the job group (and unload the floor...)
									if ((flagsBelow & TerrainFlags.Construction) == TerrainFlags.Construction)
									{
										var groupWithJobChain = jobGroup.CreateWithToolAndBuilding(UserToolId.DigShape, ThingId.JobChainUnloadFloor);
										locatedProxy.Proxy.ChainedJobGroup = groupWithJobChain;
									}
									result.CreatedProxies.Add(locatedProxy);
								}
							}
						}
						else if ((terrainFlags & TerrainFlags.Floor) == TerrainFlags.Floor)
						{
							result.CreatedProxies.Add(CreateRemoveUpProxy(location, world));
							// Only applies when the tile above lies over the top of the box and is
							// still inside the world, so the read above stays in bounds.
							if (location.Z < world.Size.Depth - 1 && location.Z + 1 > max.Z)
							{
								// Check whether a ramp exists above this location
								var locationAbove = location.Above();
								var flagsAbove = world.TerrainFlagsAt(locationAbove);
								if ((flagsAbove & TerrainFlags.Construction) == TerrainFlags.Construction)
								{
									// Remove the ramp, but at a lower priority, so that we remove it after we've removed the ground underneath it.
									var locatedProxy = CreateRemoveDownProxy(locationAbove, world);
									// We also need to request that we remove the bed item from this square
									// (if it exists... but it will do nothing if there's nothing there.
									if ((flagsAbove & TerrainFlags.Floor) == TerrainFlags.Floor)
									{
										var unloadJobGroup = new JobGroup(jobGroup.TribeId, UserToolId.DeconstructItem, new List<Provision>
										{
											Provision.ForItem(ThingId.Bed),
											new Provision((ItemFlags)(1 << (int)ItemFlow.Haulable), ThingId.Dirt)
										});
										locatedProxy.Proxy.ChainedJobGroup = unloadJobGroup;
									}
									result.CreatedProxies.Add(locatedProxy);
								}
							}
						}
					}
				}
			}
			if (result.CreatedProxies.Count > 0)
			{
				// The adjustment always runs here, because removing floors and ramps can cut off
				// the workers' own way out.
				AdjustPrioritiesToAvoidSelfBlocking(result, world);
			}
			return result;
		}

		private LocatedJobProxy CreateRemoveDownProxy(Location location, ToolInteractable world)
		{
			var proxy = Tool.Tools[(int)removeRampDownGroup.ToolId].CreateJobProxy(removeRampDownGroup, location, 50, world);
			return new LocatedJobProxy(location, proxy);
		}

		private LocatedJobProxy CreateRemoveUpProxy(Location location, ToolInteractable world)
		{
			var proxy = Tool.Tools[(int)removeRampUpGroup.ToolId].CreateJobProxy(removeRampUpGroup, location, 50, world);
			return new LocatedJobProxy(location, proxy);
		}
	}
}
