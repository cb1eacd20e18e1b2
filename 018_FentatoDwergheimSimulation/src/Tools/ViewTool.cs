/*
 * Grants unrestricted use: it accepts any location, building and world, and the parameterless
 * constructor gives it tool id zero.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Tools
{
    internal class ViewTool : Tool
    {
        internal ViewTool() : this((UserToolId)0)
        {
        }

        internal ViewTool(UserToolId toolId) : base(toolId)
        {
        }

        internal override bool CanBeUsed(Location at, ThingId building, ToolInteractable world)
        {
            return true;
        }
    }
}
