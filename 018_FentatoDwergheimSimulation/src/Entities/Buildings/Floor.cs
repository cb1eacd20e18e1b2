/*
 * Chooses the tile and colour drawn for a floor cell. Over anything but stairs or a wall, a floor
 * shows a plain ground or stone tile. Over stairs or a wall, it asks that building below for its
 * own view model and turns that shape into a matching wall-top tile. That tile is then refined by
 * checking which neighbouring cells at this level are not open space. Flags from the building
 * below are carried through only in the wall-top case.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Tools;

namespace Fentato.Dwergheim.Simulation.Entities.Buildings;

internal class Floor : Building
{
	internal Floor(BuildingState state) : base(state) { }

	internal override ViewModelPart CreateViewModelAt(Location location, Building? buildingBelow, ToolInteractable world)
	{
		// Cells outside the world count as open space here. Only an exact OpenSpace value counts
		// as open, so any other combination of terrain flags makes the neighbour count as filled.
		bool IsNotOpenSpace(Location loci) => loci.IsWithin(world.Size) && world.TerrainFlagsAt(loci) != TerrainFlags.OpenSpace;

		// A highlighted workshop overrides the material colour; with no workshop the
		// null-coalescing yields false and the material colour is used.
		ColorPalette color = Workshop?.IsHighlighted ?? false ? ColorPalette.HighlightedBlue : Material.Materials[(int)BaseMaterial].Color;
		Tile elevationTile = Tile.FloorGround;
		// Stone materials get the stone floor tile and every other material keeps the ground tile;
		// this is also the plain tile the wall-top cases below fall back to.
		if ((Material.Materials[(int)BaseMaterial].Flags & MaterialFlags.Stone) == MaterialFlags.Stone)
		{
			elevationTile = Tile.FloorStone;
		}

		// Only stairs or a wall underneath produce a wall-top; a null building below also takes
		// this early return.
		if (buildingBelow?.Id != BuildingIds.Stairs && buildingBelow?.Id != BuildingIds.Wall)
		{
			return new ViewModelPart(elevationTile, color);
		}

		// The building below is asked for its view model at the cell beneath, with null as its own
		// below-building, so its shape comes from its neighbours at that level.
		ViewModelPart downModel = buildingBelow!.CreateViewModelAt(location.Below(), null, world);
		// An isolated wall below yields the full Wall tile, which has no wall-top counterpart, so
		// the plain floor is drawn.
		if (downModel.Tile == Tile.Wall)
		{
			return new ViewModelPart(elevationTile, color);
		}

		// Shifts by the distance between SmallWallSouthEast and WallTopSouthEast:
		// SmallWallSouthEast becomes WallTopSouthEast, and every other small-wall tile moves to
		// the entry at the same offset.
		Tile tileToDraw = downModel.Tile + (Tile.WallTopSouthEast - Tile.SmallWallSouthEast);
		ViewModelFlags flags = downModel.Flags;

		Location north = location.North(), south = location.South(), west = location.West(), east = location.East();
		Location southeast = south.East(), southwest = south.West(), northeast = north.East(), northwest = north.West();

		// Stairs tiles are not small-wall tiles, so the offset result is replaced: east-west
		// stairs take the horizontal top and north-south stairs the vertical one.
		if (downModel.Tile == Tile.StairsWest || downModel.Tile == Tile.StairsEast)
		{
			tileToDraw = Tile.WallTopHorizontal;
		}
		else if (downModel.Tile == Tile.StairsNorth || downModel.Tile == Tile.StairsSouth)
		{
			tileToDraw = Tile.WallTopVertical;
		}

		switch (tileToDraw)
		{
			// Each corner case first marks the diagonal inside the corner as filled. It then drops
			// to the plain floor when either straight neighbour away from the corner is not open,
			// so that second check wins when both apply.
			case Tile.WallTopSouthEast:
				if (IsNotOpenSpace(southeast))
				{
					tileToDraw = Tile.WallTopSouthEastFilled;
				}
				if (IsNotOpenSpace(north) || IsNotOpenSpace(west))
				{
					tileToDraw = elevationTile;
				}
				break;
			// A filled side gives the matching filled tile, and when both sides are filled the top
			// is surrounded and the plain floor is drawn. Example: north and south both not open
			// gives WallTopNorthFilled, then elevationTile.
			case Tile.WallTopHorizontal:
				if (IsNotOpenSpace(north))
				{
					tileToDraw = Tile.WallTopNorthFilled;
				}
				if (IsNotOpenSpace(south))
				{
					tileToDraw = tileToDraw == Tile.WallTopNorthFilled ? elevationTile : Tile.WallTopSouthFilled;
				}
				break;
			case Tile.WallTopSouthWest:
				if (IsNotOpenSpace(southwest))
				{
					tileToDraw = Tile.WallTopSouthWestFilled;
				}
				if (IsNotOpenSpace(north) || IsNotOpenSpace(east))
				{
					tileToDraw = elevationTile;
				}
				break;
			case Tile.WallTopVertical:
				if (IsNotOpenSpace(east))
				{
					tileToDraw = Tile.WallTopEastFilled;
				}
				if (IsNotOpenSpace(west))
				{
					tileToDraw = tileToDraw == Tile.WallTopEastFilled ? elevationTile : Tile.WallTopWestFilled;
				}
				break;
			case Tile.WallTopNorthEast:
				if (IsNotOpenSpace(northeast))
				{
					tileToDraw = Tile.WallTopNorthEastFilled;
				}
				if (IsNotOpenSpace(south) || IsNotOpenSpace(west))
				{
					tileToDraw = elevationTile;
				}
				break;
			case Tile.WallTopNorthWest:
				if (IsNotOpenSpace(northwest))
				{
					tileToDraw = Tile.WallTopNorthWestFilled;
				}
				if (IsNotOpenSpace(south) || IsNotOpenSpace(east))
				{
					tileToDraw = elevationTile;
				}
				break;
			// A cross keeps its shape only while all four diagonals are open.
			case Tile.WallTopCross:
				if (IsNotOpenSpace(northeast) || IsNotOpenSpace(southeast) || IsNotOpenSpace(northwest) || IsNotOpenSpace(southwest))
				{
					tileToDraw = elevationTile;
				}
				break;
			// A tee fills toward the side named in its tile when either diagonal on that side is
			// not open. It becomes plain floor when the opposite straight neighbour is not open,
			// overriding the fill.
			case Tile.WallTopTeeEast:
				if (IsNotOpenSpace(northeast) || IsNotOpenSpace(southeast))
				{
					tileToDraw = Tile.WallTopEastFilled;
				}
				if (IsNotOpenSpace(west))
				{
					tileToDraw = elevationTile;
				}
				break;
			case Tile.WallTopTeeSouth:
				if (IsNotOpenSpace(southwest) || IsNotOpenSpace(southeast))
				{
					tileToDraw = Tile.WallTopSouthFilled;
				}
				if (IsNotOpenSpace(north))
				{
					tileToDraw = elevationTile;
				}
				break;
			case Tile.WallTopTeeWest:
				if (IsNotOpenSpace(northwest) || IsNotOpenSpace(southwest))
				{
					tileToDraw = Tile.WallTopWestFilled;
				}
				if (IsNotOpenSpace(east))
				{
					tileToDraw = elevationTile;
				}
				break;
			case Tile.WallTopTeeNorth:
				if (IsNotOpenSpace(northwest) || IsNotOpenSpace(northeast))
				{
					tileToDraw = Tile.WallTopNorthFilled;
				}
				if (IsNotOpenSpace(south))
				{
					tileToDraw = elevationTile;
				}
				break;
		}

		// Tiles not matched by any case above are returned unchanged, together with the flags from
		// the model below.
		return new ViewModelPart(tileToDraw, color, flags);
	}

	private static readonly Tile[] WallTopToMatchWall = new Tile[] { Tile.SmallWallHorizontal, Tile.SmallWallVertical, Tile.SmallWallVertical, Tile.SmallWallVertical, Tile.SmallWallHorizontal, Tile.SmallWallNorthWest, Tile.SmallWallSouthWest, Tile.SmallWallTeeWest, Tile.SmallWallHorizontal, Tile.SmallWallNorthEast, Tile.SmallWallSouthEast, Tile.SmallWallTeeEast, Tile.SmallWallHorizontal, Tile.SmallWallTeeNorth, Tile.SmallWallTeeSouth, Tile.SmallWallCross };
}
