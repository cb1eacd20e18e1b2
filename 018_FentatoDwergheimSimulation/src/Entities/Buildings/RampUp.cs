/*
 * Picks a ramp tile and flag bits based on which neighbouring cells are solid. Both methods build
 * the same index, 0 to 19, from the four straight neighbours, or from the first solid diagonal
 * when none of those is solid. CreateViewModelAt reads that index through one pair of tables and
 * uses a fixed wood colour. CreateElevationViewModelAt reads it through another pair and uses the
 * material colour. RampDown reuses the tile from CreateViewModelAt through its own lookup.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Tools;

namespace Fentato.Dwergheim.Simulation.Entities.Buildings;

internal class RampUp : Building
{
	internal RampUp(BuildingState state) : base(state) { }

	internal override ViewModelPart CreateViewModelAt(Location location, Building? buildingBelow, ToolInteractable world)
	{
		Location north = location.North(), south = location.South(), west = location.West(), east = location.East();
		int blockage = 0x00;
		// Bits 0x01, 0x02, 0x04 and 0x08 mark north, south, west and east as blocked, and a cell
		// outside the world counts as blocked. Example: north and west solid gives 0x05,
		// RampUpWest with flags 0; north and east gives 0x09, RampUpWest with flags 0b001.
		blockage |= north.IsWithin(world.Size) && (world.TerrainFlagsAt(north) & TerrainFlags.Solid) != TerrainFlags.Solid ? 0x00 : 0x01;
		blockage |= south.IsWithin(world.Size) && (world.TerrainFlagsAt(south) & TerrainFlags.Solid) != TerrainFlags.Solid ? 0x00 : 0x02;
		blockage |= west.IsWithin(world.Size) && (world.TerrainFlagsAt(west) & TerrainFlags.Solid) != TerrainFlags.Solid ? 0x00 : 0x04;
		blockage |= east.IsWithin(world.Size) && (world.TerrainFlagsAt(east) & TerrainFlags.Solid) != TerrainFlags.Solid ? 0x00 : 0x08;

		// With no straight neighbour blocked, diagonals are tried in the order north-west,
		// north-east, south-west, south-east. Only the first blocked one counts, giving 0x10 to
		// 0x13 (16 to 19); if none is blocked the index stays 0.
		if (blockage == 0x00)
		{
			Location northWest = north.West(), northEast = north.East(), southWest = south.West(), southEast = south.East();
			if (!northWest.IsWithin(world.Size) || (world.TerrainFlagsAt(northWest) & TerrainFlags.Solid) == TerrainFlags.Solid)
			{
				blockage = 0x10;
			}
			else if (!northEast.IsWithin(world.Size) || (world.TerrainFlagsAt(northEast) & TerrainFlags.Solid) == TerrainFlags.Solid)
			{
				blockage = 0x11;
			}
			else if (!southWest.IsWithin(world.Size) || (world.TerrainFlagsAt(southWest) & TerrainFlags.Solid) == TerrainFlags.Solid)
			{
				blockage = 0x12;
			}
			else if (!southEast.IsWithin(world.Size) || (world.TerrainFlagsAt(southEast) & TerrainFlags.Solid) == TerrainFlags.Solid)
			{
				blockage = 0x13;
			}
		}

		// The index never exceeds 19, matching the 20 entries of each table; the flag value is
		// cast straight into ViewModelFlags.
		Tile tile = TileForBlockage[blockage];
		uint rotation = FlagsForBlockage[blockage];

		return new ViewModelPart(tile, ColorPalette.DarkWoodLight, (ViewModelFlags)rotation);
	}

	/// <summary>
	/// Builds the same mask and diagonal fallback as CreateViewModelAt, so both pairs of tables are
	/// indexed by identical values.
	/// </summary>
	internal override ViewModelPart CreateElevationViewModelAt(Location location, ToolInteractable world)
	{
		Location north = location.North(), south = location.South(), west = location.West(), east = location.East();
		int blockage = 0x00;
		blockage |= north.IsWithin(world.Size) && (world.TerrainFlagsAt(north) & TerrainFlags.Solid) != TerrainFlags.Solid ? 0x00 : 0x01;
		blockage |= south.IsWithin(world.Size) && (world.TerrainFlagsAt(south) & TerrainFlags.Solid) != TerrainFlags.Solid ? 0x00 : 0x02;
		blockage |= west.IsWithin(world.Size) && (world.TerrainFlagsAt(west) & TerrainFlags.Solid) != TerrainFlags.Solid ? 0x00 : 0x04;
		blockage |= east.IsWithin(world.Size) && (world.TerrainFlagsAt(east) & TerrainFlags.Solid) != TerrainFlags.Solid ? 0x00 : 0x08;

		if (blockage == 0x00)
		{
			Location northWest = north.West(), northEast = north.East(), southWest = south.West(), southEast = south.East();
			if (!northWest.IsWithin(world.Size) || (world.TerrainFlagsAt(northWest) & TerrainFlags.Solid) == TerrainFlags.Solid)
			{
				blockage = 0x10;
			}
			else if (!northEast.IsWithin(world.Size) || (world.TerrainFlagsAt(northEast) & TerrainFlags.Solid) == TerrainFlags.Solid)
			{
				blockage = 0x11;
			}
			else if (!southWest.IsWithin(world.Size) || (world.TerrainFlagsAt(southWest) & TerrainFlags.Solid) == TerrainFlags.Solid)
			{
				blockage = 0x12;
			}
			else if (!southEast.IsWithin(world.Size) || (world.TerrainFlagsAt(southEast) & TerrainFlags.Solid) == TerrainFlags.Solid)
			{
				blockage = 0x13;
			}
		}

		// Example: with only south blocked, the index is 2, giving RampDownBlocked1 with no flag
		// bits here, while CreateViewModelAt shows RampUpBlocked1 with 0b010 for the same cell.
		Tile tile = ElevationTileForBlockage[blockage];
		uint rotation = ElevationFlagsForBlockage[blockage];

		return new ViewModelPart(tile, Material.Materials[(int)BaseMaterial].Color, (ViewModelFlags)rotation);
	}

	/// <summary>
	/// Entries 0 to 15 cover every combination of blocked straight neighbours, and 16 to 19 give
	/// one entry per diagonal. Index 15, all four sides blocked, gives ChasmBlocked; index 3, north
	/// and south only, gives ChasmUp.
	/// </summary>
	private static readonly Tile[] TileForBlockage = new Tile[] {Tile.Chasm, Tile.RampUpBlocked1, Tile.RampUpBlocked1, Tile.ChasmUp, Tile.RampUpBlocked2, Tile.RampUpWest, Tile.RampUpWest, Tile.RampUpNorth, Tile.RampUpBlocked2, Tile.RampUpWest, Tile.RampUpWest, Tile.RampUpNorth, Tile.ChasmMiddle, Tile.RampUpSouth, Tile.RampUpSouth, Tile.ChasmBlocked, Tile.RampUpEast, Tile.RampUpEast, Tile.RampUpEast, Tile.RampUpEast };
	private static readonly uint[] FlagsForBlockage = new uint[] { 0b000, 0b000, 0b010, 0b000, 0b000, 0b000, 0b010, 0b000, 0b001, 0b001, 0b011, 0b001, 0b000, 0b000, 0b010, 0b000, 0b000, 0b001, 0b010, 0b011 };

	/// <summary>
	/// Every mask with the south bit set draws RampDownBlocked1, and the two later diagonal
	/// entries, 18 and 19, draw RampDownWest.
	/// </summary>
	private static readonly Tile[] ElevationTileForBlockage = new Tile[] { Tile.Chasm, Tile.RampUpBlocked1, Tile.RampDownBlocked1, Tile.RampDownBlocked1, Tile.RampUpBlocked2, Tile.RampUpWest, Tile.RampDownBlocked1, Tile.RampDownBlocked1, Tile.RampUpBlocked2, Tile.RampUpWest, Tile.RampDownBlocked1, Tile.RampDownBlocked1, Tile.ChasmMiddle, Tile.RampUpSouth, Tile.RampDownBlocked1, Tile.RampDownBlocked1, Tile.RampUpEast, Tile.RampUpEast, Tile.RampDownWest, Tile.RampDownWest };
	private static readonly uint[] ElevationFlagsForBlockage = new uint[] { 0b000, 0b000, 0b000, 0b000, 0b000, 0b000, 0b000, 0b000, 0b001, 0b001, 0b000, 0b000, 0b000, 0b000, 0b000, 0b000, 0b000, 0b001, 0b001, 0b000 };
}
