/*
 * Plant transactions edit a dictionary that holds at most one plant for each location. Do returns
 * whether the change took effect, and Changes holds the plant the caller must update.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Flora;

namespace Fentato.Dwergheim.Simulation.Transactions.FloraTransactions
{
	class AddPlant : FloraTransacting
	{
		public List<Plant> Changes { get; } = new List<Plant>();
		
		private readonly Plant plant;

		internal AddPlant(Plant plant)
		{
			this.plant = plant;
		}

		public bool Do(Dictionary<Location, Plant> flora)
		{
			// The indexer replaces any plant already at this location without reporting it.
			flora[plant.Location] = plant;
			Changes.Add(plant);
			return true;
		}
	}

	class HarvestPlant : FloraTransacting
	{
		public List<Plant> Changes { get; } = new List<Plant>();
		
		private readonly Plant plant;
		private readonly Location at;

		internal HarvestPlant(Plant plant, Location at)
		{
			this.plant = plant;
			this.at = at;
		}

		public bool Do(Dictionary<Location, Plant> flora)
		{
			// The stored plant must be this very object, so a different plant at the same location
			// is never harvested.
			if (flora.TryGetValue(at, out Plant addressed))
				if (ReferenceEquals(addressed, plant))
				{
					// A plant that survives harvesting stays in the dictionary but is still
					// reported in Changes.
					if (addressed.IsRemovedWhenHarvested())
						flora.Remove(at);
					Changes.Add(addressed);
					return true;
				}
			return false;
		}
	}

	class RemoveAnyPlant : FloraTransacting
	{
		public List<Plant> Changes { get; } = new List<Plant>();
		
		private readonly Location at;

		internal RemoveAnyPlant(Location at)
		{
			this.at = at;
		}

		public bool Do(Dictionary<Location, Plant> flora)
		{
			// Whatever plant stands at the location is removed, with no identity check.
			if (flora.TryGetValue(at, out Plant addressed))
			{
				flora.Remove(at);
				Changes.Add(addressed);
				return true;
			}
			return false;
		}
	}

	class RemovePlant : FloraTransacting
	{
		public List<Plant> Changes { get; } = new List<Plant>();
		
		private readonly Plant plant;
		private readonly Location at;

		internal RemovePlant(Plant plant, Location at)
		{
			this.plant = plant;
			this.at = at;
		}

		public bool Do(Dictionary<Location, Plant> flora)
		{ 
			// Like HarvestPlant, this acts only when the stored plant is the same object.
			if (flora.TryGetValue(at, out Plant addressed))
				if (ReferenceEquals(addressed, plant))
				{
					flora.Remove(at);
					Changes.Add(addressed);
					return true;
				}
			return false;
		}
	}
}
