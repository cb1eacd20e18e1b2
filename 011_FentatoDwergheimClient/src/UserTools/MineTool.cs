/*
 * Volume tool for digging-type jobs. Between drags it picks Mine, StairsUp, StairsDown, Roof or
 * Deconstruct from the terrain flags at the cursor and sets the matching tile. Every choice is
 * sent as an ExcavateFromTo command with the chosen id as Tool. StairsUp and Roof also show a
 * prompt, and StairsUp may stretch the range down one level.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client.UserTools
{
    class MineTool : VolumeTool
    {
        public MineTool(DwergheimClient client, UIEventHandling ui) :
            this(UserToolId.Mine, Tile.InvisibleToolExcavate, client, ui)
        {
        }

        public MineTool(UserToolId toolId, Tile tile, DwergheimClient client, UIEventHandling ui) :
            base(toolId, client, ui, tile, ColorPalette.Blue, 16)
        {
        }

        internal override void HandleCursorMove(Location to)
        {
            // The type changes only when no drag is in progress.
            if (!AmDefiningVolume())
            {
                SetToolTypeForLocation(to);
            }

            base.HandleCursorMove(to);
        }

        protected override void CompleteVolume(Location from, Location to)
        {
            // A StairsUp drag that stays on one level above level zero is stretched down one
            // level. Example: from Z 5 to Z 5 is sent as Z 5 to Z 4.
            if (toolId == UserToolId.StairsUp && from.Z == to.Z && to.Z > 0)
            {
                // Singular when from equals to, which means a single cell.
                var levelsAdjusted = (from - to == Location.Zero) ? "Ramp" : "Ramps";
                levelsAdjusted += " extended to level below.";
                to = to.Below();
                ui.ShowMessage(UserMessage.Prompt, levelsAdjusted);
            }
            else if (toolId == UserToolId.Roof)
            {
                ui.ShowMessage(UserMessage.Prompt, "Tops and bottoms will be removed");
            }

            var cmd = new JobCommand
            {
                Cmd = JobCommandId.ExcavateFromTo,
                LocationFrom = new ProtoLocation(from),
                LocationTo = new ProtoLocation(to),
                Tool = toolId
            };
            client.HandleJobCommand(cmd);
        }

        protected override void SetToolTypeForLocation(Location location)
        {
            var tileFlags = client.TerrainFlagsAt(location);

            // A cavity gives Mine before any other flag is checked.
            if ((tileFlags & TerrainFlags.Cavity) == TerrainFlags.Cavity)
            {
                toolId = UserToolId.Mine;
                tile = Tile.InvisibleToolExcavate;
            }
            else if ((tileFlags & ~TerrainFlags.Ramp) == (TerrainFlags.Terrain | TerrainFlags.TraversableWalk) && location.Z > 0 && (client.TerrainFlagsAt(location.Below()) & TerrainFlags.Hollow) != 0)
            {
                // Flags that are exactly Terrain plus TraversableWalk, ignoring Ramp, above level
                // zero, with a hollow cell below.
                toolId = UserToolId.StairsUp;
                tile = Tile.InvisibleToolUp;
            }
            else if ((tileFlags & ~TerrainFlags.Ramp) == (TerrainFlags.Terrain | TerrainFlags.TraversableWalk) && location.Z > 0 && (client.TerrainFlagsAt(location.Below()) & TerrainFlags.Hollow) == 0)
            {
                // The same walkable terrain, but the cell below is not hollow.
                toolId = UserToolId.StairsDown;
                tile = Tile.InvisibleStairToolDown;
            }
            else if ((tileFlags & (TerrainFlags.Building | TerrainFlags.Structure)) != TerrainFlags.None)
            {
                // Any building or structure flag gives Roof.
                toolId = UserToolId.Roof;
                tile = Tile.InvisibleStairToolDown;
            }
            else if ((tileFlags & TerrainFlags.Constructed) == TerrainFlags.Constructed)
            {
                toolId = UserToolId.Deconstruct;
                tile = Tile.InvisibleStairToolDown;
            }
            else
            {
                // Everything else, including walkable terrain at level zero, falls back to Mine.
                toolId = UserToolId.Mine;
                tile = Tile.InvisibleToolExcavate;
            }
        }
    }
}
