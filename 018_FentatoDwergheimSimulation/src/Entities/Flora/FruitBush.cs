/*
 * A plant that, once mature, grows fruit on a second clock that works like the base plant's age
 * clock. Fruit age is counted in whole days plus a seconds remainder within the current day.
 * Update lets the base class spend time on growth first and then passes the leftover seconds to
 * Ripen. Harvest sets fruit age back to zero and keeps the bush, so it can ripen again. Save and
 * load use the same fractional-day encoding as Plant.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Flora
{
	internal class FruitBush : Plant
	{
		/// <summary>
		/// Whole days of fruit age. Between saves this always holds a floored value.
		/// </summary>
		private FixedPoint fruitAgeInDays;
		/// <summary>
		/// Seconds already gathered toward the next fruit day, in the range [0, PeriodDuration).
		/// </summary>
		private FixedPoint partOfDayFruitAge;

		internal FruitBush(PlantState state) : base(state)
		{
			// In version 0 states, fruit age was stored in seconds. From version 1 on, it is
			// stored in days, with the fraction of a day included.
			if (state.Version >= 1)
			{
				fruitAgeInDays = FixedPoint.FromRaw(state.FruitAgeInDays);
			}
			else
			{
				FixedPoint fruitAge = FixedPoint.FromRaw(state.FruitAgeInDays);
				fruitAgeInDays = fruitAge / DwergDateTime.PeriodDuration;
			}

			// The stored value is split into its parts. For example, a value of 2.25 days becomes
			// fruitAgeInDays 2 and partOfDayFruitAge 0.25 × PeriodDuration.
			FixedPoint subDayAge = fruitAgeInDays - FixedPoint.Floor(fruitAgeInDays);
			partOfDayFruitAge = subDayAge * DwergDateTime.PeriodDuration;
			fruitAgeInDays = FixedPoint.Floor(fruitAgeInDays);
			// This runs after the fruit age is known, so it replaces the tile the base constructor
			// chose and can show the ripened tile.
			Tile = TileForAge();
		}

		internal override PlantState State()
		{
			PlantState state = base.State();
			// Once the fruit is ripe, no part-day is folded in. A ripe bush therefore saves only
			// whole days.
			if (!IsRipe())
			{
				FixedPoint subDayAge = partOfDayFruitAge / DwergDateTime.PeriodDuration;
				// The day fraction is added in before the raw value is written. Afterwards the
				// field is floored again, so the in-memory invariant still holds after saving.
				fruitAgeInDays += subDayAge;
				FixedPoint subDay = fruitAgeInDays - FixedPoint.Floor(fruitAgeInDays);
				partOfDayFruitAge = subDay * DwergDateTime.PeriodDuration;
			}
			state.FruitAgeInDays = fruitAgeInDays.RawValue;
			fruitAgeInDays = FixedPoint.Floor(fruitAgeInDays);
			return state;
		}

		internal override FixedPoint Update(FixedPoint deltaSeconds, Weather weather)
		{
			// The base class uses up time while the plant is still immature. Only the seconds left
			// after it reaches maturity can ripen fruit within the same update.
			deltaSeconds = base.Update(deltaSeconds, weather);
			if (IsMature() && !IsRipe())
				Ripen(deltaSeconds, weather);
			return deltaSeconds;
		}

		internal override FixedPoint Nutrition()
		{
			if (IsMature())
			{
				PlantTemplate template = PlantTemplate.Templates[BaseMaterial];
				// Nutrition scales with ripeness. For example, a fruit ripening age of 4, a fruit
				// age of 2 days and a template nutrition of 10 give 5. An immature bush always
				// reports One.
				return fruitAgeInDays / FixedPoint.FromInt(template.FruitRipeningAge) * FixedPoint.FromInt(template.Nutrition);
			}

			return FixedPoint.One;
		}

		internal override bool CanBeHarvested()
		{
			return IsRipe();
		}

		internal override List<Item> Harvest()
		{
			// The base Harvest is not called. The plant's own age is kept, so the bush stays
			// mature and starts a new fruit cycle from zero.
			fruitAgeInDays = FixedPoint.Zero;
			partOfDayFruitAge = FixedPoint.Zero;
			Tile = PlantTemplate.Templates[BaseMaterial].Tiles[variant].Mature;
			return new List<Item> { Harvests.Fruit(Location, BaseMaterial) };
		}

		protected override Tile TileForAge()
		{
			if (IsRipe())
				return PlantTemplate.Templates[BaseMaterial].Tiles[variant].Ripened;
			return base.TileForAge();
		}

		private bool IsRipe()
		{
			// Only whole days count toward ripeness. The part-day remainder is ignored.
			return IsMature() && fruitAgeInDays.IntValue >= PlantTemplate.Templates[BaseMaterial].FruitRipeningAge;
		}

		private void Ripen(FixedPoint deltaSeconds, Weather weather)
		{
			PlantTemplate template = PlantTemplate.Templates[BaseMaterial];
			// Fruit ripens only when the temperature lies inside the template's inclusive growing
			// range. Outside it, the call does nothing.
			if (weather.Temperature.IntValue >= template.MinGrowingTemperature &&
				weather.Temperature.IntValue <= template.MaxGrowingTemperature)
			{
				// Sunlight scales elapsed time. The loop turns every full PeriodDuration into one
				// fruit day, so a large delta can add several days.
				partOfDayFruitAge += deltaSeconds * weather.Sunlight;
				while (partOfDayFruitAge >= DwergDateTime.PeriodDuration)
				{
					fruitAgeInDays += FixedPoint.One;
					partOfDayFruitAge -= DwergDateTime.PeriodDuration;
				}
				Tile = TileForAge();
			}
		}
	}
}
