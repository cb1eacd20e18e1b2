/*
 * Each class applies one change to the building layer through Do(buildings, world) and returns
 * whether it took effect. On success it records the affected buildings in Changes and, in
 * NavigationChanges, the cells whose movement rules may have changed, so the caller can update the
 * buildings and the navigation that depends on them. Every instance starts with its own empty
 * collections, so a transaction object describes one change only. AddBuilding can also place a
 * second building, a floor, in the cell above.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Entities.Buildings;
using Fentato.Dwergheim.Simulation.Jobs;

namespace Fentato.Dwergheim.Simulation.Transactions.BuildingTransactions
{
	class AddBuilding : BuildingTransacting
	{
		public List<Building> Changes { get; }
		
		public HashSet<Location> NavigationChanges { get; }

		private readonly Building building;

		internal AddBuilding(Building building)
		{
			this.building = building;
			Changes = new List<Building>();
			NavigationChanges = new HashSet<Location>();
		}

		public bool Do(BuildingContaining buildings, AgentInteractable world)
		{
			// first check if the new terrain flags prevent existing buildings from
			// remaining where they are, and abort the transaction if necessary
			TerrainFlags existingTerrainFlags = world.TerrainFlagsAt(building.Location);
			TerrainFlags newTerrainFlags = building.TerrainFlags;
			Building existingBuilding = buildings.BuildingAt(building.Location);
			// A building already in the cell supplies the before flags in place of the world's
			// flags at that location.
			if (existingBuilding != null)
				existingTerrainFlags = existingBuilding.TerrainFlags;
			// Nothing has been changed yet when false is returned here.
			if (existingTerrainFlags.IsClosing(newTerrainFlags))
				if (world.IsLocationOccupied(building.Location)
					|| world.AnyItemsAt(building.Location))
					return false;

			// A navigation change is recorded only when the MovementProhibited bits differ between
			// the old and the new flags.
			if ((existingTerrainFlags & TerrainFlags.MovementProhibited) != (newTerrainFlags & TerrainFlags.MovementProhibited))
				NavigationChanges.Add(building.Location);
			buildings.SetBuilding(building, world);
			Changes.Add(building);
			// A mud-brick foundation or dome also gets a flatstone floor above it, with the same
			// tribe and base material. The Z test keeps Above() inside the world: with Depth 10, a
			// building at Z 9 gets no floor. The cell above must be Unoccupied once the Foreground
			// bit is ignored.
			if(building.Id == ThingId.MudBrickFoundation || building.Id == ThingId.MudBrickDome)
				if (building.Location.Z < world.Size.Depth - 1)
				{
					Location abovePoint = building.Location.Above();
					if ((world.TerrainFlagsAt(abovePoint) & ~TerrainFlags.Foreground) == TerrainFlags.Unoccupied)
					{
						Building newFloor = Building.Construct(building.TribeId, ThingId.FlatstoneFloor, abovePoint, building.BaseMaterial);
						buildings.SetBuilding(newFloor, world);
						NavigationChanges.Add(abovePoint);
						Changes.Add(newFloor);
					}
				}
			return true;
		}
	}
	
	class DoBuildingToggle : BuildingTransacting
	{
		public List<Building> Changes { get; }
		
		public HashSet<Location> NavigationChanges { get; }

		private readonly Location location;
		private readonly ThingId buildingType;
		private readonly UIEventHandling uiHandler;
		private readonly GameControlling controller;
		private readonly bool isLocal;
		private readonly bool toggle;

		internal DoBuildingToggle(Location location, ThingId buildingType, UIEventHandling uiHandler, GameControlling controller, bool isLocal, bool toggle)
		{
			this.location = location;
			this.buildingType = buildingType;
			this.uiHandler = uiHandler;
			this.controller = controller;
			this.isLocal = isLocal;
			this.toggle = toggle;
			Changes = new List<Building>();
			NavigationChanges = new HashSet<Location>();
		}

		/// <summary>
		/// Toggles the building of the given type at the location, e.g. locks a door; fails when
		/// another building stands there or the building refuses.
		/// </summary>
		public bool Do(BuildingContaining buildings, AgentInteractable world)
		{
			Building building = buildings.BuildingAt(location);
			if (building == null || building.Id != buildingType || !building.Toggle(toggle, world, uiHandler, controller, isLocal))
			{
				return false;
			}
			// On success the location is always marked for navigation, without comparing any
			// flags.
			Changes.Add(building);
			NavigationChanges.Add(location);
			return true;
		}
	}

	class RemoveBuilding : BuildingTransacting
	{
		public List<Building> Changes { get; }
		
		public HashSet<Location> NavigationChanges { get; }

		private readonly Building building;

		internal RemoveBuilding(Building building)
		{
			this.building = building;
			Changes = new List<Building>();
			NavigationChanges = new HashSet<Location>();
		}

		public bool Do(BuildingContaining buildings, AgentInteractable world)
		{
			if (buildings.BuildingAt(building.Location) != null)
			{
				// The world's flags are read before and after the removal, so the navigation check
				// compares the real terrain and not the building's own flags.
				TerrainFlags existingTerrainFlags = world.TerrainFlagsAt(building.Location);
				buildings.RemoveBuilding(building, world);
				TerrainFlags newTerrainFlags = world.TerrainFlagsAt(building.Location);
				if ((existingTerrainFlags & TerrainFlags.MovementProhibited) != (newTerrainFlags & TerrainFlags.MovementProhibited))
					NavigationChanges.Add(building.Location);
				Changes.Add(building);
				return true;
			}
			return false;
		}
	}

	class SowCrop : BuildingTransacting
	{
		public List<Building> Changes { get; }
		
		public HashSet<Location> NavigationChanges { get; }

		private readonly Location location;
		private readonly ThingId crop;

		internal SowCrop(Location location, ThingId crop)
		{
			this.location = location;
			this.crop = crop;
			Changes = new List<Building>();
			NavigationChanges = new HashSet<Location>();
		}

		public bool Do(BuildingContaining buildings, AgentInteractable world)
		{
			Building building = buildings.BuildingAt(location);
			if (building != null)
				if (building.Id == ThingId.Field)
				{
					(building as Field).Crop = crop;
					return true;
				}
			return false;
		}
	}

	class StokeFurnace : BuildingTransacting
	{
		public List<Building> Changes { get; }
		
		public HashSet<Location> NavigationChanges { get; }

		private readonly Location location;
		private readonly ThingId stokedWithMaterial;

		internal StokeFurnace(Location location, ThingId stokedWithMaterial)
		{
			this.location = location;
			this.stokedWithMaterial = stokedWithMaterial;
			Changes = new List<Building>();
			NavigationChanges = new HashSet<Location>();
		}

		public bool Do(BuildingContaining buildings, AgentInteractable world)
		{
			Building building = buildings.BuildingAt(location);
			// A missing building or a building without a workshop both end in false. Refuelling
			// records the building but no navigation change.
			Workshop workshop = building?.Workshop;
			if (workshop != null)
			{
				workshop.Refuel(stokedWithMaterial);
				Changes.Add(building);
				return true;
			}
			return false;
		}
	}
}
