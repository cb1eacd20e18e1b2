/*
 * Queues digging for a pit or trench volume with the Dig tool, tagging each cell with one of four
 * groups derived from the volume's group: ramp up, ramp down, plain dig or remove construction.
 * CreateJobProxies builds a trench when PitsTool.IsTrenchVolume says so. Otherwise it builds a
 * stepped pit whose rectangle shrinks going down, choosing groups by ring and lowering priorities
 * layer by layer. IsWithinPyramid tests that stepped shape for one location.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Jobs;
using Fentato.Dwergheim.Simulation.Tools;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Jobs.Volumes
{
	internal class MinePitsVolume : JobVolume
	{
		/// <summary>
		/// Both ramp groups use the DigShape tool with a ramp building; the plain dig group uses
		/// DigShape alone.
		/// </summary>
		private readonly JobGroup mineRampUpGroup;
		private readonly JobGroup mineRampDownGroup;
		private readonly JobGroup mineSolidGroup;
		private readonly JobGroup removeCompletelyGroup;

		internal MinePitsVolume(JobGroup jobGroup, Location from) : base(jobGroup, from)
		{
			mineRampUpGroup = jobGroup.CreateWithToolAndBuilding(UserToolId.DigShape, ThingId.MineRampUp);
			mineRampDownGroup = jobGroup.CreateWithToolAndBuilding(UserToolId.DigShape, ThingId.MineRampDown);
			mineSolidGroup = jobGroup.CreateWithTool(UserToolId.DigShape);
			removeCompletelyGroup = jobGroup.CreateWithTool(UserToolId.RemoveConstruction);
		}

		internal override JobProxyCreationResult CreateJobProxies(ToolInteractable world)
		{
			if (PitsTool.IsTrenchVolume(From, To, world))
			{
				return CreateTrenchJobProxies(world);
			}
			return CreatePitJobProxies(world);
		}

		/// <summary>
		/// Every cell the Dig tool accepts inside the volume gets a priority 50 proxy; no priority
		/// adjustment follows.
		/// </summary>
		private JobProxyCreationResult CreateTrenchJobProxies(ToolInteractable world)
		{
			var min = Location.Min(From, To);
			var max = Location.Max(From, To);
			var usedPriority = 50;
			var result = new JobProxyCreationResult();
			var tool = Tool.Tools[(int)UserToolId.Dig];
			for (var z = max.Z; z >= min.Z; z--)
			{
				for (var y = min.Y; y <= max.Y; y++)
				{
					for (var x = min.X; x <= max.X; x++)
					{
						var location = new Location(x, y, z);
						if (tool.CanBeUsedWithin(location, ThingId.None, world, From, To))
						{
							var terrainFlags = world.TerrainFlagsAt(location);
							// A cell with both Diggable and Digson is opened downward, or has its
							// construction removed if it has one; plain terrain gets a ramp up
							// instead.
							if ((terrainFlags & (TerrainFlags.Diggable | TerrainFlags.Digson)) == (TerrainFlags.Diggable | TerrainFlags.Digson))
							{
								if ((terrainFlags & TerrainFlags.Construction) == TerrainFlags.Construction)
								{
									var createdProxy = tool.CreateJobProxy(removeCompletelyGroup, location, usedPriority, world);
									result.CreatedProxies.Add(new LocatedJobProxy(location, createdProxy));
								}
								else
								{
									var createdProxy = tool.CreateJobProxy(mineRampDownGroup, location, usedPriority, world);
									result.CreatedProxies.Add(new LocatedJobProxy(location, createdProxy));
								}
								// On the lowest layer, the terrain cell just below the volume also
								// gets a ramp up; at z 0 this is skipped.
								if (z > 0 && z == min.Z)
								{
									// Create a ramp-up below this level
									var lowerLocation = location.Below();
									if ((world.TerrainFlagsAt(lowerLocation) & TerrainFlags.Terrain) == TerrainFlags.Terrain)
									{
										var createdProxy = tool.CreateJobProxy(mineRampUpGroup, lowerLocation, usedPriority, world);
										result.CreatedProxies.Add(new LocatedJobProxy(lowerLocation, createdProxy));
									}
								}
							}
							else if ((terrainFlags & TerrainFlags.Terrain) == TerrainFlags.Terrain)
							{
								// We can dig a ramp up here.
								var createdProxy = tool.CreateJobProxy(mineRampUpGroup, location, usedPriority, world);
								result.CreatedProxies.Add(new LocatedJobProxy(location, createdProxy));
							}
						}
					}
				}
			}
			return result;
		}

		private JobProxyCreationResult CreatePitJobProxies(ToolInteractable world)
		{
			var min = Location.Min(From, To);
			var max = Location.Max(From, To);
			var result = new JobProxyCreationResult();
			var layer = 0;
			var minMineRamps = mineRampDownGroup;
			var midRemoveConstruction = removeCompletelyGroup;
			var maxMineRemoveConstruction = removeCompletelyGroup;
			var size = new Size(max - min) + new Size(1);
			// Build a Pyramid...
			var maxes = System.Math.Min(size.Width, size.Height);
			// For a 5x5x3 volume, maxes is 5, overlayZ is min(3, 4) = 3 layers, levels is 3 and
			// priorityOffset is 3 + 3 + 6 = 12.
			var overlayZ = System.Math.Min(size.Depth, (maxes + 1) / 2 + 1);
			var levels = (System.Math.Max(size.Width, size.Height) + 1) / 2;
			var priorityOffset = overlayZ + levels + levels * (levels + 1) / 2;
			var tool = Tool.Tools[(int)UserToolId.Dig];
			var thingId = Provisions.FirstOrDefault()?.Item ?? ThingId.None;
			var z = max.Z;
			for (var remainingLevels = overlayZ; remainingLevels > 0; remainingLevels--)
			{
				var yMin = min.Y + layer;
				var yMax = max.Y - layer;
				var xMin = min.X + layer;
				var xMax = max.X - layer;
				for (var y = yMin; y <= yMax; y++)
				{
					var proximityToEdgeY = System.Math.Min(System.Math.Abs(y - yMin), System.Math.Abs(y - yMax));
					for (var x = xMin; x <= xMax; x++)
					{
						var location = new Location(x, y, z);
						if (tool.CanBeUsed(location, thingId, world))
						{
							// The outer ring of the current rectangle takes minMineRamps, the
							// second ring the middle group (plain dig on the bottom layer), and
							// the interior the max group.
							var builtUsedJobGroup = maxMineRemoveConstruction;
							if (x == xMin || x == xMax || y == yMin || y == yMax)
							{
								builtUsedJobGroup = minMineRamps;
							}
							else if (x == xMin + 1 || x == xMax - 1 || y == yMin + 1 || y == yMax - 1)
							{
								if (z == min.Z)
								{
									// Bottom only have to have a dig flag
									builtUsedJobGroup = mineSolidGroup;
								}
								else
								{
									builtUsedJobGroup = midRemoveConstruction;
								}
							}
							var terrainFlags = world.TerrainFlagsAt(location);
							// A ramp down is skipped on construction without Assignable. A ramp up
							// is skipped on floor, or on diggable Digson ground, without
							// Assignable.
							if (ReferenceEquals(builtUsedJobGroup, mineRampDownGroup) && (terrainFlags & (TerrainFlags.Construction | TerrainFlags.Assignable)) == TerrainFlags.Construction)
							{
								continue;
							}
							if (ReferenceEquals(builtUsedJobGroup, mineRampUpGroup) &&
								((terrainFlags & (TerrainFlags.Floor | TerrainFlags.Assignable)) == TerrainFlags.Floor ||
								 (terrainFlags & (TerrainFlags.Diggable | TerrainFlags.Digson | TerrainFlags.Assignable)) == (TerrainFlags.Diggable | TerrainFlags.Digson)))
							{
								continue;
							}
							var proximityToEdgeX = System.Math.Min(System.Math.Abs(x - xMin), System.Math.Abs(x - xMax));
							// Priority rises toward the centre by the distance to the nearer edge:
							// with offset 12 on a 5x5 layer, edges get 62 and the centre 64.
							var proximity = 50 + priorityOffset + System.Math.Min(proximityToEdgeX, proximityToEdgeY);
							var createdProxy = tool.CreateJobProxy(builtUsedJobGroup, location, proximity, world);

							result.CreatedProxies.Add(new LocatedJobProxy(location, createdProxy));
						}
					}
				}
				// The offset drops by levels + 1 per layer, giving 12, 8, 4 in the 5x5x3 example,
				// so lower layers get smaller numbers.
				priorityOffset -= levels + 1;
				// The top layer only switches the groups to ramp up, ramp down and remove
				// construction, so the next layer reuses its rectangle; after that, each layer is
				// inset one more cell per side.
				if (z < max.Z)
				{
					layer += 1;
					levels -= 1;
				}
				else
				{
					minMineRamps = mineRampUpGroup;
					midRemoveConstruction = mineRampDownGroup;
					maxMineRemoveConstruction = removeCompletelyGroup;
				}
				// Once the next layer is the bottom one, its interior uses plain digging.
				if (z == min.Z + 1)
				{
					maxMineRemoveConstruction = mineSolidGroup;
				}
				z--;
			}
			return result;
		}

		/// <summary>
		/// Uses the pit's stepped shape: level = depth - height above min - 2 insets X and Y. In a
		/// 5x5x3 volume the bottom layer spans 1..3, the middle 0..4 and the top -1..5.
		/// </summary>
		internal static bool IsWithinPyramid(Location at, Location volumeMin, Location volumeMax)
		{
			var size = volumeMax - volumeMin + new Size(1);
			var sizeFromMin = at - volumeMin;
			int withinX = size.X, withinY = size.Y, level = size.Z - sizeFromMin.Z - 2;
			withinX -= level * 2;
			withinY -= level * 2;
			int xMin = level, xMax = level + withinX, yMin = level, yMax = level + withinY;
			return sizeFromMin.X >= xMin && sizeFromMin.X < xMax && sizeFromMin.Y >= yMin && sizeFromMin.Y < yMax;
		}
	}
}
