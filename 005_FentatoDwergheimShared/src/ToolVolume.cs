/*
 * A one-cell volume made by a tool, carrying the tile to draw, the tool id and a building id.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared
{
    public class ToolVolume : Volume
    {
        public readonly Tile DrawTile;
        public readonly UserToolId ToolId;
        public readonly ThingId Building;

        public ToolVolume(Location from, Tile drawTile, UserToolId tool, ThingId building) : base(from)
        {
            To = from;
            DrawTile = drawTile;
            ToolId = tool;
            Building = building;
        }

        /// <summary>
        /// Returns the same tile for every location; subclasses may override it to vary the tile by
        /// location.
        /// </summary>
        public virtual Tile DrawTileAt(Location location)
        {
            return DrawTile;
        }
    }
}
