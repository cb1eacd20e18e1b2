/*
 * Turns the From–To box of a build tool into located job proxies, one for each cell that passes
 * CanBeUsed and does not already hold the requested building in the requested material. For most
 * buildings it then adds support jobs at the edges of the volume: a BuildRamp-tool job under
 * unconstructed cells that rest on natural wall, a mine-stairs-down job where a StairsUp building
 * sits below, and a ramp-removal job where a ramp stands above. For buildings whose template
 * includes Blocking, the created cells and the added wall jobs go through the shared priority
 * adjustment. The proxies it edits come back beside the created list in a JobProxyCreationResult.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Tools;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Jobs.Volumes
{
    internal class BuildVolume : JobVolume
    {
        /// <summary>
        /// For each building, the target flags that mean it cannot go there; a building missing from
        /// this table gets no job when CanBeUsed comes to the final check.
        /// </summary>
        private static readonly Dictionary<ThingId, TerrainFlags> terrainFlagsForNotBuilding = new Dictionary<ThingId, TerrainFlags>
        {
            { ThingId.Undefined, TerrainFlags.None },
            { ThingId.Ramp, TerrainFlags.Air },
            { ThingId.Stockpile, TerrainFlags.Air },
            { ThingId.StairsDown, TerrainFlags.Blocking },
            { ThingId.StairsUpDown, TerrainFlags.Blocking },
            { ThingId.StairsUp, TerrainFlags.Blocking },
            { ThingId.FarmPlot, TerrainFlags.Blocking | TerrainFlags.Solid },
        };

        /// <summary>
        /// These groups are created once per volume, so every extra proxy of one kind that
        /// CreateJobProxies adds shares a single group rather than the volume's own jobGroup.
        /// </summary>
        private readonly JobGroup removeRampDownGroup;
        private readonly JobGroup removeRampGroup;
        private readonly JobGroup buildWallGroup;
        private readonly JobGroup mineStairsDownGroup;

        internal BuildVolume(JobGroup jobGroup, Location from) : base(jobGroup, from)
        {
            removeRampDownGroup = jobGroup.CreateWithTool(UserToolId.RemoveRampDown);
            removeRampGroup = jobGroup.CreateWithToolAndBuilding(UserToolId.RemoveRamp, ThingId.Undefined);
            // buildWallGroup pairs the BuildRamp tool with the Ramp building; CreateWallProxy uses
            // it for cells below the volume.
            buildWallGroup = jobGroup.CreateWithToolAndBuilding(UserToolId.BuildRamp, ThingId.Ramp);
            mineStairsDownGroup = jobGroup.CreateWithToolAndBuilding(UserToolId.MineStairsDown, ThingId.StairsDown);
        }

        internal override JobProxyCreationResult CreateJobProxies(ToolInteractable world)
        {
            // Only From's terrain flags are read, and CanBeUsed uses them to decide what kind of
            // target every cell may be, so the whole volume follows its starting corner.
            var terrainFlags = world.TerrainFlagsAt(From);
            var min = Location.Min(From, To);
            var max = Location.Max(From, To);
            var result = new List<LocatedJobProxy>();
            var tool = Tool.Tools[(int)ToolId];
            // Provisions[0] names the building, and a second provision, if present, fixes its
            // material; with only one, Water is passed and IsBuildingAlreadyThere then accepts any
            // base material.
            var item = Provisions[0].Item;
            var material = Provisions.Count > 1 ? Provisions[1].Material : ThingId.Water;
            // Layers are visited from the top down, so result lists upper layers first.
            for (int z = max.Z; z >= min.Z; z--)
            {
                for (int y = min.Y; y <= max.Y; y++)
                {
                    for (int x = min.X; x <= max.X; x++)
                    {
                        var location = new Location(x, y, z);
                        // The isOnSameLevel argument is true only when the whole box is a single
                        // layer; CanBeUsed needs it before it accepts Undefined over plain air.
                        if (CanBeUsed(terrainFlags, location, item, location.Z == From.Z && From.Z == To.Z, world)
                            && !IsBuildingAlreadyThere(location, item, material, world))
                        {
                            // Every proxy gets priority 50, the same value used for the support
                            // jobs below.
                            var createdProxy = tool.CreateJobProxy(jobGroup, location, 50, world);
                            result.Add(new LocatedJobProxy(location, createdProxy));
                        }
                    }
                }
            }
            // Stays null unless the template includes Blocking; then the ?.Add calls do nothing
            // and null > 0 evaluates false, so no reordering happens.
            List<LocatedJobProxy> fallingLocations = null;
            if (((TerrainFlags)BuildingTemplate.Templates[item].Template.TerrainFlags & TerrainFlags.Blocking) == TerrainFlags.Blocking)
            {
                fallingLocations = new List<LocatedJobProxy>(result);
            }
            // Stairs and farm plots get no support jobs.
            if (item != ThingId.StairsDown
                && item != ThingId.StairsUpDown
                && item != ThingId.StairsUp
                && item != ThingId.FarmPlot)
            {
                // Support jobs collect here and are appended only after the loop, because adding
                // to result while foreach enumerates it would throw.
                var levelMaterials = new List<LocatedJobProxy>();
                foreach (var proxy in result)
                {
                    var location = proxy.Location;
                    var locationFlags = world.TerrainFlagsAt(location);
                    if ((locationFlags & TerrainFlags.Constructed) == TerrainFlags.None)
                    {
                        var above = location.Above();
                        var below = location.Below();
                        // Z > 0 keeps below inside the world, and a cell whose lower neighbour is
                        // itself in result is skipped. Example: in a two-layer box only the lower
                        // layer's cells can get jobs underneath.
                        if (location.Z > 0
                            && !result.Any(lp => lp.Location == below))
                        {
                            var flagsBelow = world.TerrainFlagsAt(below);
                            // A job is added only when the cell below is Wall and is not falling.
                            if ((flagsBelow & TerrainFlags.Wall) == TerrainFlags.Wall
                                && (flagsBelow & TerrainFlags.Fall) == TerrainFlags.None)
                            {
                                // A StairsUp building below gets a MineStairsDown proxy instead of
                                // a BuildRamp-tool proxy.
                                if (world.BuildingAt(below)?.Id == ThingId.StairsUp)
                                {
                                    levelMaterials.Add(CreateStairsDownProxy(below, world));
                                }
                                else
                                {
                                    var wallProxy = CreateWallProxy(below, world);
                                    levelMaterials.Add(wallProxy);
                                    // BuildRamp-tool proxies join fallingLocations so the priority
                                    // pass sees them too; stairs and removal proxies do not.
                                    fallingLocations?.Add(wallProxy);
                                }
                            }
                        }
                        // Mirrors the check below at the top boundary, where Depth - 1 is the
                        // highest valid Z.
                        if (location.Z < world.Size.Depth - 1
                            && !result.Any(lp => lp.Location == above))
                        {
                            var flagsAbove = world.TerrainFlagsAt(above);
                            if ((flagsAbove & TerrainFlags.Ramp) == TerrainFlags.Ramp
                                && (flagsAbove & TerrainFlags.Fall) == TerrainFlags.None)
                            {
                                // A non-falling ramp directly above gets a removal job;
                                // CreateRemoveDownProxy picks the tool from the building being
                                // placed.
                                levelMaterials.Add(CreateRemoveDownProxy(above, item, world));
                            }
                        }
                    }
                }
                result.AddRange(levelMaterials);
            }
            if (fallingLocations?.Count > 0)
            {
                // The affected cells are wrapped in a temporary result so the shared pass can edit
                // them; only the proxies it reports as edited are returned, beside the full
                // created list.
                var reordering = new JobProxyCreationResult(fallingLocations);
                JobVolume.AdjustPrioritiesToAvoidSelfBlocking(reordering, world);
                return new JobProxyCreationResult(result, reordering.EditedProxies);
            }
            return new JobProxyCreationResult(result);
        }
        
        /// <summary>
        /// The first branch that matches decides: a falling target is rejected, then Undefined over
        /// air, farm plots, three cases keyed on the start flags, and finally the table lookup.
        /// </summary>
        internal static bool CanBeUsed(TerrainFlags startTerrainFlags, Location location, ThingId building, bool isOnSameLevel, ToolInteractable world)
        {
            var targetTerrainFlags = world.TerrainFlagsAt(location);
            if ((targetTerrainFlags & TerrainFlags.Fall) == TerrainFlags.Fall)
            {
                return false;
            }
            // The target must be exactly Air, with no other flag set.
            if (building == ThingId.Undefined
                && targetTerrainFlags == TerrainFlags.Air
                && isOnSameLevel)
            {
                return true;
            }
            if (building == ThingId.FarmPlot)
            {
                // A farm plot needs both Air and Support, no Solid, and Soil ground; the start
                // terrain plays no part.
                return (targetTerrainFlags & (TerrainFlags.Air | TerrainFlags.Support)) == (TerrainFlags.Air | TerrainFlags.Support)
                    && (targetTerrainFlags & TerrainFlags.Solid) == TerrainFlags.None
                    && world.GroundMaterialAt(location) == ThingId.Soil;
            }
            if ((startTerrainFlags & TerrainFlags.Structure) != TerrainFlags.None)
            {
                // A start with any Structure bit limits every target to cells that also carry a
                // Structure bit.
                return (targetTerrainFlags & TerrainFlags.Structure) != TerrainFlags.None;
            }
            // start is not structure
            if ((startTerrainFlags & TerrainFlags.Constructed) == TerrainFlags.None
                && (startTerrainFlags & TerrainFlags.Solid) != TerrainFlags.None)
            {
                // A start in unconstructed solid accepts unconstructed targets that are either
                // solid or supported air, but never constructed ones.
                return (targetTerrainFlags & TerrainFlags.Constructed) == TerrainFlags.None
                    && ((targetTerrainFlags & TerrainFlags.Solid) != TerrainFlags.None || (targetTerrainFlags & (TerrainFlags.Air | TerrainFlags.Support)) == (TerrainFlags.Air | TerrainFlags.Support));
            }
            // start is air or stockpile/farmplot => target must be air or stockpile or farmplot
            if ((startTerrainFlags & ~TerrainFlags.Zone) == (TerrainFlags.Air | TerrainFlags.Support))
            {
                // Zone bits are masked out on both sides, so zoned and unzoned supported air
                // compare equal; any other extra flag makes the target fail.
                return (targetTerrainFlags & ~TerrainFlags.Zone) == (TerrainFlags.Air | TerrainFlags.Support);
            }
            // The building must be listed, and the target must differ from its entry as a whole
            // value, not as a mask. Example: for Ramp, a target of exactly Air is rejected, while
            // Air | Support passes.
            return terrainFlagsForNotBuilding.TryGetValue(building, out var notBuilding) && targetTerrainFlags != notBuilding;
        }

        /// <summary>
        /// CreateJobProxies skips cells this returns true for, so applying the tool again over
        /// finished work queues nothing new there.
        /// </summary>
        private bool IsBuildingAlreadyThere(Location location, ThingId building, ThingId material, ToolInteractable world)
        {
            var builtBuilding = world.BuildingAt(location);
            return builtBuilding != null
                && builtBuilding.Id == building
                && (material == ThingId.Water || builtBuilding?.BaseMaterial == material);
        }

        private LocatedJobProxy CreateRemoveDownProxy(Location location, ThingId building, ToolInteractable world)
        {
            JobProxy proxy;
            // Placing a Ramp removes with RemoveRamp in removeRampGroup; every other building uses
            // RemoveRampDown in removeRampDownGroup.
            if (building == ThingId.Ramp)
            {
                proxy = Tool.Tools[(int)UserToolId.RemoveRamp].CreateJobProxy(removeRampGroup, location, 50, world);
            }
            else
            {
                proxy = Tool.Tools[(int)UserToolId.RemoveRampDown].CreateJobProxy(removeRampDownGroup, location, 50, world);
            }
            return new LocatedJobProxy(location, proxy);
        }

        private LocatedJobProxy CreateWallProxy(Location location, ToolInteractable world)
        {
            var proxy = Tool.Tools[(int)UserToolId.BuildRamp].CreateJobProxy(buildWallGroup, location, 50, world);
            return new LocatedJobProxy(location, proxy);
        }

        private LocatedJobProxy CreateStairsDownProxy(Location location, ToolInteractable world)
        {
            var proxy = Tool.Tools[(int)UserToolId.MineStairsDown].CreateJobProxy(mineStairsDownGroup, location, 50, world);
            return new LocatedJobProxy(location, proxy);
        }
    }

    /// <summary>
    /// Count covers both created and edited proxies. The constructors store the lists they are
    /// given without copying, so CreatedProxies is the very list the caller built.
    /// </summary>
    internal class JobProxyCreationResult
    {
        internal readonly List<LocatedJobProxy> CreatedProxies;
        internal readonly List<LocatedJobProxy> EditedProxies;
        internal int Count => CreatedProxies.Count + EditedProxies.Count;

        internal JobProxyCreationResult() : this(new List<LocatedJobProxy>(), new List<LocatedJobProxy>())
        {
        }

        internal JobProxyCreationResult(List<LocatedJobProxy> createdProxies) : this(createdProxies, new List<LocatedJobProxy>())
        {
        }

        internal JobProxyCreationResult(List<LocatedJobProxy> createdProxies, List<LocatedJobProxy> editedProxies)
        {
            CreatedProxies = createdProxies;
            EditedProxies = editedProxies;
        }
    }
}
