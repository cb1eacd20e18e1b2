/*
 * Picks a wall tile that joins up with its surroundings. Each straight neighbour that is outside
 * the world, solid terrain or another wall sets one bit of an index from 0 to 15 into a tile
 * table. The result is drawn in the wall's material colour with no flag bits.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Tools;

namespace Fentato.Dwergheim.Simulation.Entities.Buildings;

internal class Wall : Building
{
	internal Wall(BuildingState state) : base(state) { }

	internal override ViewModelPart CreateViewModelAt(Location location, Building? buildingBelow, ToolInteractable world)
	{
		Location north = location.North(), south = location.South(), west = location.West(), east = location.East();
		int blockage = 0x00;
		// Example: walls north and south give 0x03, SmallWallVertical; west and east give 0x0C,
		// SmallWallHorizontal. With nothing connected the index is 0, the full Wall tile, which
		// Floor treats as having no wall-top.
		blockage |= north.IsWithin(world.Size) && (world.TerrainFlagsAt(north) & TerrainFlags.Solid) != TerrainFlags.Solid && world.BuildingAt(north)?.Id != BuildingIds.Wall ? 0x00 : 0x01;
		blockage |= south.IsWithin(world.Size) && (world.TerrainFlagsAt(south) & TerrainFlags.Solid) != TerrainFlags.Solid && world.BuildingAt(south)?.Id != BuildingIds.Wall ? 0x00 : 0x02;
		blockage |= west.IsWithin(world.Size) && (world.TerrainFlagsAt(west) & TerrainFlags.Solid) != TerrainFlags.Solid && world.BuildingAt(west)?.Id != BuildingIds.Wall ? 0x00 : 0x04;
		blockage |= east.IsWithin(world.Size) && (world.TerrainFlagsAt(east) & TerrainFlags.Solid) != TerrainFlags.Solid && world.BuildingAt(east)?.Id != BuildingIds.Wall ? 0x00 : 0x08;

		Tile tile = TileForBlockage[blockage];
		uint rotation = 0u;

		return new ViewModelPart(tile, Material.Materials[(int)BaseMaterial].Color, (ViewModelFlags)rotation);
	}

	/// <summary>
	/// Index bits follow the mask, with 0x01 north, 0x02 south, 0x04 west and 0x08 east; all four
	/// set gives SmallWallCross.
	/// </summary>
	private static readonly Tile[] TileForBlockage = new Tile[] { Tile.Wall, Tile.SmallWallVertical, Tile.SmallWallVertical, Tile.SmallWallVertical, Tile.SmallWallHorizontal, Tile.SmallWallNorthWest, Tile.SmallWallSouthWest, Tile.SmallWallTeeWest, Tile.SmallWallHorizontal, Tile.SmallWallNorthEast, Tile.SmallWallSouthEast, Tile.SmallWallTeeEast, Tile.SmallWallHorizontal, Tile.SmallWallTeeNorth, Tile.SmallWallTeeSouth, Tile.SmallWallCross };
}
