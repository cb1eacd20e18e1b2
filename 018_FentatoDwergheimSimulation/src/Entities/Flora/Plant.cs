/*
 * Base class for every plant entity. Its FromState maps a saved entity id to the matching
 * subclass. Age is kept as whole days plus a remainder of seconds within the current day. Update
 * advances that age, weighted by sunlight and limited by temperature, until the plant is mature,
 * and then gives back the time it did not use. State and the constructor convert between this
 * split form and one fixed-point day count, and they also accept older save versions. Subclasses
 * override the harvest and chop hooks and can extend TileForAge.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Flora
{
	internal abstract class Plant : Entity, IEquatable<Plant>
	{
		internal readonly ThingId BaseMaterial;
		internal readonly TerrainFlags Flags;
		/// <summary>
		/// An index into the template's Tiles array. It picks one of the visual variants.
		/// </summary>
		protected int variant;

		internal static Plant FromState(PlantState plantState)
		{
			switch (plantState.EntityState.Id)
			{
				case ThingId.Grass:
					return new Grass(plantState);
				case ThingId.Tree:
					return new Tree(plantState);
				case ThingId.FruitBush:
					return new FruitBush(plantState);
				case ThingId.Cereal:
					return new Cereal(plantState);
				case ThingId.Vegetable:
					return new Vegetable(plantState);
				default:
					// An unknown id gives null, so callers have to handle a missing plant.
					return null;
			}	
		}

		private FixedPoint ageInDays;
		private FixedPoint partOfDayAge;

		protected Plant(PlantState state) : base(state.EntityState)
		{
			BaseMaterial = state.Material;
			PlantTemplate template = PlantTemplate.Templates[BaseMaterial];
			// Saves older than version 3 carry no terrain flags, so the template's flags are used.
			if (state.Version > 2)
				Flags = (TerrainFlags) state.TerrainFlags;
			else
				Flags = (TerrainFlags) template.TerrainFlags;

			if (state.Version >= 1)
			{
				ageInDays = FixedPoint.FromRaw(state.AgeInDays);
			}
			else
			{
				// In version 0, age was stored in seconds, so it is converted to days here.
				FixedPoint age = FixedPoint.FromRaw(state.AgeInDays);
				ageInDays = age / DwergDateTime.PeriodDuration;
			}

			// For example, 3.5 days loaded becomes ageInDays 3 and partOfDayAge 0.5 ×
			// PeriodDuration.
			FixedPoint subDayAge = ageInDays - FixedPoint.Floor(ageInDays);
			partOfDayAge = subDayAge * DwergDateTime.PeriodDuration;
			ageInDays = FixedPoint.Floor(ageInDays);

			if (state.Version >= 2)
				variant = state.Variant;
			else
				variant = Location.FourBitPseudoRandom(0) % template.Tiles.Length;

			Tile = TileForAge();
		}

		internal virtual PlantState State()
		{
			// An immature plant saves its fraction of a day, while a mature plant saves only whole
			// days. After the raw value is written, ageInDays is floored again.
			if (!IsMature())
			{
				FixedPoint subDayAge = partOfDayAge / DwergDateTime.PeriodDuration;
				ageInDays += subDayAge;
				FixedPoint subDay = ageInDays - FixedPoint.Floor(ageInDays);
				partOfDayAge = subDay * DwergDateTime.PeriodDuration;
			}
			PlantState state = new PlantState();
			state.EntityState = base.State();
			state.Material = BaseMaterial;
			state.TerrainFlags = (ulong)Flags;
			state.AgeInDays = ageInDays.RawValue;
			ageInDays = FixedPoint.Floor(ageInDays);
			// Saves are always written as version 3, the newest format the constructor reads.
			state.Version = 3;
			state.Variant = variant;
			return state;
		}

		internal bool IsMadeOfAny(List<ThingId> materials)
		{
			return materials.Contains(BaseMaterial);
		}

		internal virtual bool CanBeChopped()
		{
			return false;
		}

		internal virtual bool CanBeHarvested()
		{
			return false;
		}

		internal virtual bool IsRemovedWhenHarvested()
		{
			return false;
		}

		internal virtual FixedPoint Update(FixedPoint deltaSeconds, Weather weather)
		{
			// A mature plant does not use up any time. All of deltaSeconds goes back to the
			// caller, which subclasses can spend on other work.
			if (IsMature())
				return deltaSeconds;

			return Grow(deltaSeconds, weather);
		}

		internal virtual List<Item> Chop()
		{
			// Chopping resets the age to zero, so the plant grows again from its first immature
			// tile.
			ageInDays = FixedPoint.Zero;
			partOfDayAge = FixedPoint.Zero;
			Tile = TileForAge();
			return new List<Item>();
		}

		internal virtual List<Item> Harvest()
		{
			return new List<Item>();
		}

		internal virtual FixedPoint Nutrition()
		{
			PlantTemplate template = PlantTemplate.Templates[BaseMaterial];
			// Nutrition scales with growth. It is the fraction of the maturation age reached,
			// times the template's nutrition, counting whole days only.
			return ageInDays / FixedPoint.FromInt(template.MaturationAge) * FixedPoint.FromInt(template.Nutrition);
		}

		internal override string Description()
		{
			// Plants with no entry in PlantNames are described by their material name alone.
			if (PlantNames.Names.TryGetValue(Id, out PlantNames names))
			{
				if (IsMature())
					return Material.Materials[(int)BaseMaterial].Name + " " + names.Mature;
				
				return Material.Materials[(int)BaseMaterial].Name + " " + names.Immature;
			}
			
			return Material.Materials[(int)BaseMaterial].Name;
		}

		public bool Equals(Plant other)
		{
			// Equality is by reference. The hash comes from Location, so two references to the
			// same object always hash the same.
			return ReferenceEquals(this, other);
		}

		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public override int GetHashCode()
		{
			return Location.GetHashCode();
		}

		protected bool IsMature()
		{
			// Only whole days are compared with the template's maturation age.
			return ageInDays.IntValue >= PlantTemplate.Templates[BaseMaterial].MaturationAge;
		}

		protected virtual Tile TileForAge()
		{
			var template = PlantTemplate.Templates[BaseMaterial];
			var tiles = template.Tiles[variant];
			if (IsMature())
				return tiles.Mature;

			int count = tiles.Immature.Length;
			FixedPoint ages = FixedPoint.FromInt(count);
			FixedPoint subDayAge = partOfDayAge / DwergDateTime.PeriodDuration;
			// The immature tiles are spread evenly over the maturation period. For example, 3
			// tiles, a maturation age of 6 and an age of 2.5 days give floor(2.5 / 6 × 3) = 1. The
			// index is clamped so that it stays in range.
			int index = FixedPoint.Floor((ageInDays + subDayAge) / FixedPoint.FromInt(template.MaturationAge) * ages).IntValue.Clamp(0, count - 1);
			return tiles.Immature[index];
		}

		private FixedPoint Grow(FixedPoint deltaSeconds, Weather weather)
		{
			PlantTemplate template = PlantTemplate.Templates[BaseMaterial];
			if (weather.Temperature.IntValue >= template.MinGrowingTemperature &&
				weather.Temperature.IntValue <= template.MaxGrowingTemperature)
			{
				// The starting values are saved so that, on reaching maturity, the time used to
				// get there can be worked out.
				FixedPoint prevDayAge = partOfDayAge;
				FixedPoint prevAge = ageInDays;
				partOfDayAge += deltaSeconds * weather.Sunlight;
				while (partOfDayAge >= DwergDateTime.PeriodDuration)
				{
					ageInDays += FixedPoint.One;
					partOfDayAge -= DwergDateTime.PeriodDuration;
					if (IsMature())
					{
						// This removes the time spent up to the maturity boundary. For example,
						// with PeriodDuration 100, a starting part-day of 30 and one day gained,
						// 70 is subtracted. The loop then stops, and the remainder is returned for
						// later use.
						deltaSeconds -= (ageInDays - prevAge) * DwergDateTime.PeriodDuration - prevDayAge;
						break;
					}
				}
				// The tile is updated on every growing step, even when no whole day has passed,
				// because TileForAge also uses the part-day.
				Tile = TileForAge();
			}
			return deltaSeconds;
		}
	}
}
