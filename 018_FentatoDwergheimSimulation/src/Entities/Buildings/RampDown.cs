/*
 * Draws the top of a ramp from the level above. When an up-ramp sits below, its tile is looked up
 * and swapped for the matching down-ramp tile, keeping its flags; otherwise a blocked chasm is
 * shown in wet-stone colour. The cell contributes nothing as elevation.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Tools;

namespace Fentato.Dwergheim.Simulation.Entities.Buildings;

internal class RampDown : Building
{
	internal RampDown(BuildingState state) : base(state) { }

	internal override ViewModelPart CreateViewModelAt(Location location, Building? buildingBelow, ToolInteractable world)
	{
		Tile tile = Tile.ChasmBlocked;
		ViewModelFlags flags = ViewModelFlags.None;
		// Every tile RampUp.CreateViewModelAt can return is a key in the table below, so the
		// lookup always finds a match for an up-ramp.
		if (buildingBelow != null && buildingBelow.Id == BuildingIds.RampUp)
		{
			ViewModelPart belowModel = buildingBelow.CreateViewModelAt(location.Below(), null, world);
			tile = DownRampToMatchUpRamp[belowModel.Tile];
			flags = belowModel.Flags;
		}
		return new ViewModelPart(tile, ColorPalette.WetStone, flags);
	}

	internal override ViewModelPart CreateElevationViewModelAt(Location location, ToolInteractable world)
	{
		return new ViewModelPart();
	}

	/// <summary>
	/// Chasm and ChasmBlocked swap with each other rather than mapping to themselves.
	/// </summary>
	private static readonly Dictionary<Tile, Tile> DownRampToMatchUpRamp = new()
	{
		{Tile.RampUpBlocked1, Tile.RampDownBlocked1},
		{Tile.RampUpBlocked2, Tile.RampDownBlocked2},
		{Tile.RampUpWest, Tile.RampDownWest},
		{Tile.RampUpNorth, Tile.RampDownNorth},
		{Tile.RampUpSouth, Tile.RampDownSouth},
		{Tile.RampUpEast, Tile.RampDownEast},
		{Tile.ChasmBlocked, Tile.Chasm},
		{Tile.Chasm, Tile.ChasmBlocked},
		{Tile.ChasmUp, Tile.ChasmDown},
		{Tile.ChasmMiddle, Tile.ChasmMiddleDown}
	};
}
