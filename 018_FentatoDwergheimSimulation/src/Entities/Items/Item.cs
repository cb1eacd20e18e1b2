/*
 * The general item entity. It carries material, quality, flags, hit points and a subtype. Loading
 * through FromState and the state constructor normalises some saved values: it restores zero hit
 * points, replaces placeholder tool tiles, fills in the corpse subtype, and tidies the tool and
 * shield flags. State gives the reverse mapping. Falling and damage are not applied directly but
 * queued as transactions on the world. Flag queries and display data are derived from the item's
 * templates and material tables.
 */
using System;
using System.Collections.Generic;
using Fentato;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities.Items
{
	internal class Item : Entity, IEquatable<Item>
	{
		internal ItemFlags Flags;
		internal readonly ThingId Material;
		internal readonly ThingId SubType;
		internal readonly ItemQuality Quality;

		internal static Item FromState(ItemState state)
		{
			// Both corpses and skeletons load as Corpse, so they share its Description.
			if (state.EntityState.Id == ThingId.Corpse || state.EntityState.Id == ThingId.Skeleton)
				return new Corpse(state);

			return new Item(state);
		}

		internal int Order => ItemTemplate.Templates[Id].Order;

		/// <summary>
		/// Weight is the template size divided by 100, times 0.5, times the material's density. For
		/// example, a size of 200 and a density of 3 give 2 × 0.5 × 3 = 3.
		/// </summary>
		internal FixedPoint Weight => FixedPoint.FromInt(ItemTemplate.Templates[Id].Size) / FixedPoint.FromInt(100)
			* WeightFactor * Models.Material.Materials[(int)Material].Density;
		internal FixedPoint HitPoints { get; private set; }
		internal ColorPalette Color => Models.Material.Materials[(int)Material].Color;

		internal Item(ItemState state)
			: this(state.EntityState.Id, state.EntityState.Name, new Location(state.EntityState.Location), state.EntityState.Tile,
				(ItemFlags)state.Flags, state.Quality, state.Material, state.SubType)
		{
			HitPoints = FixedPoint.FromRaw(state.HitPoints);
			// A raw value of zero loads as full hit points. An item saved at exactly zero
			// therefore comes back at maximum.
			if (HitPoints == FixedPoint.Zero)
				HitPoints = ItemState.MaxHitPoints;

			// Items saved with the Hitodama tile get a specific tool tile for shears, hammer, axe,
			// pick or spade. Any other id keeps Hitodama.
			if (Tile == Tile.Hitodama)
			{
				if (Id == ThingId.Shears)
					Tile = Tile.SmallAnvil;
				else if (Id == ThingId.Hammer)
					Tile = Tile.SmallHammer;
				else if (Id == ThingId.Axe)
					Tile = Tile.SmallAxe;
				else if (Id == ThingId.Pick)
					Tile = Tile.SmallPick;
				else if (Id == ThingId.Spade)
					Tile = Tile.SmallSpade;
			}
			
			if (Id == ThingId.Corpse && SubType == ThingId.None)
				SubType = ThingId.Dwergh;

			// An item with any tool flag also gets the general Tool flag, so Is(ItemFlags.Tool)
			// matches it.
			if ((Flags & ItemFlagExtensions.ToolFlags) != ItemFlags.None)
				Flags |= ItemFlags.Tool;

			// The Shield flag is kept only when DoesNotBreak is also set. Otherwise it is cleared
			// on load.
			if ((Flags & ItemFlags.Shield) != ItemFlags.None && (Flags & ItemFlags.DoesNotBreak) == ItemFlags.None)
				Flags &= ~ItemFlags.Shield;
		}

		internal Item(ThingId id, string name, Location location, Tile tile, ItemFlags flags, ItemQuality quality,
			ThingId baseMaterial, ThingId subType)
			: base(id, name, location, tile)
		{
			Material = baseMaterial;
			Flags = flags;
			Quality = quality;
			HitPoints = ItemState.MaxHitPoints;
			SubType = subType;
		}

		internal ItemState State()
		{
			return new ItemState
				{
					EntityState = base.State(),
					Material = Material,
					Flags = (ulong)Flags,
					Quality = Quality,
					HitPoints = HitPoints.RawValue,
					SubType = SubType
				};
		}

		internal bool MatchesState(ItemState state)
		{
			// Location, name, tile and SubType are not compared, so two items that differ only in
			// those count as matching.
			return Id == state.EntityState.Id && Material == state.Material && (ulong)Flags == state.Flags &&
				Quality == state.Quality && HitPoints == FixedPoint.FromRaw(state.HitPoints);
		}

		public bool Equals(Item other)
		{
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

		internal override string Description()
		{
			if (SubType != ThingId.None)
				return Words.NameOf(SubType) + " " + Name;
			if (Material != ThingId.None)
				return Models.Material.Materials[(int)Material].Name + " " + Name;

			return Name;
		}

		internal bool UpdatePhysics(ActivityInteractable world)
		{
			// The Hue bits are masked off. An item falls only when the terrain under it is exactly
			// Floor with no other flags.
			if ((((TerrainFlagging)world).TerrainFlagsAt(Location) & ~(TerrainFlags.Hue)) == TerrainFlags.Floor)
			{
				FallItemOneSpace transaction = new FallItemOneSpace(this);
				// Placed and NeedsFalling are cleared only when the queued fall succeeds. The
				// return value reports only that the fall was queued.
				world.AddItemTransaction(transaction, delegate(bool success)
				{
					if (success)
						RemoveFlag(ItemFlags.Placed | ItemFlags.NeedsFalling);
				});
				return true;
			}

			return false;
		}

		internal void AddFlag(ItemFlags flag)
		{
			Flags |= flag;
		}

		internal void RemoveFlag(ItemFlags flag)
		{
			Flags &= ~flag;
		}

		internal bool CanChopTrees => (Flags & ItemFlags.CanChopTrees) == ItemFlags.CanChopTrees;
		internal bool CanMineEarth => (Flags & ItemFlags.CanMineEarth) == ItemFlags.CanMineEarth;
		internal bool CanBuild => (Flags & ItemFlags.CanBuild) == ItemFlags.CanBuild;
		/// <summary>
		/// Is and Can require every bit in flags, while IsAny needs at least one. An empty mask
		/// makes Is true and IsAny false.
		/// </summary>
		internal bool Is(ItemFlags flags) => (Flags & flags) == flags;
		internal bool IsAny(ItemFlags flags) => (Flags & flags) != 0;
		internal bool Can(ItemFlags flags) => (Flags & flags) == flags;
		internal bool IsEdible => (Flags & ItemFlags.IsEdible) == ItemFlags.IsEdible;

		internal bool IsMadeOfAny(MaterialFlags materialFlags)
		{
			return (Models.Material.Materials[(int)Material].Flags & materialFlags) != 0;
		}

		internal bool MeetsProvision(Provision provision)
		{
			return provision.IsMetBy(Id, Material, Flags, Models.Material.Materials[(int)Material].Flags, SubType);
		}

		internal static List<Item> HarvestedFrom(byte land, Location location)
		{
			List<ItemState> itemStates = ItemState.HarvestedFrom(land, location);
			List<Item> harvested = new List<Item>();
			foreach (ItemState state in itemStates)
				harvested.Add(FromState(state));
			return harvested;
		}

		internal bool IsMadeOf(ThingId material)
		{
			return material == Material;
		}

		internal void TakeDamage(FixedPoint amount, ActivityInteractable world)
		{
			// Items with no hit points left queue no further damage transaction.
			if (HitPoints > FixedPoint.Zero)
			{
				DamageItem transaction = new DamageItem(this, amount);
				world.AddItemTransaction(transaction, null);
			}
		}

		internal void ReduceHitPoints(FixedPoint amount)
		{
			// Subtracts with no lower bound, so hit points can go below zero.
			HitPoints -= amount;
		}

		internal ItemDisplay DisplayModel()
		{
			// -1 marks a stat that does not apply. Only weapons found in WeaponTraits set all four
			// values.
			int attack = -1;
			int defence = -1;
			int speed = -1;
			int range = -1;
			if (WeaponTraits.Traits.TryGetValue(Id, out WeaponTraits traits))
			{
				attack = traits.AttackFactor;
				defence = traits.DefenceFactor;
				speed = traits.Speed;
				range = traits.Range;
			}
			else if ((int)(Flags & ItemFlags.MadeOfOneMaterial) == (int)ItemFlags.MadeOfOneMaterial &&
				Material >= ThingId.Copper && Material <= ThingId.Titanium)
			{
				defence = (Models.Material.Materials[(int)Material].Strength * FixedPoint.FromInt(100) / Values.Max).IntValue;
			}

			// Hit points are shown as a percentage of the maximum. For example, half the maximum
			// gives 50.
			return new ItemDisplay(Description(), State(), ((HitPoints / ItemState.MaxHitPoints) * FixedPoint.FromInt(100)).IntValue,
				attack, defence, speed, range, Weight.FloatValue * 0.28f);
		}

		private string HitPointDescription()
		{
			// Hit points are compared as whole numbers against fixed bands: 90 and above gives an
			// empty string, then 70, 50, 30 and 10 give the four labels, and anything lower gives
			// Broken.
			int percent = HitPoints.IntValue;
			if (percent >= 90)
				return "";
			if (percent >= 70)
				return "Tarnished";
			if (percent >= 50)
				return "Impaired";
			if (percent >= 30)
				return "Battered";
			if (percent >= 10)
				return "Damaged";

			return "Broken";
		}

		private static readonly FixedPoint WeightFactor = FixedPoint.FromFloat(0.5f);
	}
}
