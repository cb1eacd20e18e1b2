/*
 * Decides where the workshop tool may be applied, at one location or at each location of a
 * selected volume. Both checks need the terrain flags there to pass a bitmask test, then refuse a
 * spot whose building already has a built workshop.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class WorkshopTool : Tool
    {
        private const TerrainFlags RequiredGroundFlags = (TerrainFlags)9;
        private const TerrainFlags DisallowedFlags = (TerrainFlags)854;

        public WorkshopTool(UserToolId toolId) : base(toolId)
        {
        }

        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world)
        {
            var terrainFlags = world.TerrainFlagsAt(at);
            if (IsTerrainOK(terrainFlags))
            {
                var existing = world.BuildingAt(at);
                // A building with no workshop, or one not yet built, gives null or false, so the
                // spot is still allowed.
                return existing == null 
                       || existing.Workshop?.IsBuilt != true;
            }
            return false;
        }

        internal override bool CanBeUsedWithin(Location at, ThingId building, ToolInteractable world, Location volumeStart, Location volumeEnd)
        {
            var terrainFlags = world.TerrainFlagsAt(at);
            if (IsTerrainOK(terrainFlags))
            {
                // The volume's start location passes on terrain alone, even where a built workshop
                // stands.
                if (at == volumeStart) return true;
                
                var existing = world.BuildingAt(at);
                return existing == null 
                       || existing.Workshop?.IsBuilt != true;
            }
            return false;
        }

        internal override string Instructions(ThingId building)
        {
            return "Select clear, flat terrain to build workshops on";
        }

        /// <summary>
        /// Every bit of RequiredGroundFlags must be set and no bit of DisallowedFlags may be, so
        /// flags equal to RequiredGroundFlags alone pass.
        /// </summary>
        private static bool IsTerrainOK(TerrainFlags terrainFlags)
        {
            var isGround = (terrainFlags & RequiredGroundFlags) == RequiredGroundFlags;
            var notOnWater = (terrainFlags & DisallowedFlags) == 0;
            var isOkForBuilding = isGround && notOnWater;
            return isOkForBuilding;
        }
    }
}
