/*
 * Models one skeleton part of an entity: its template, position index, armour item and damage as a
 * fixed-point portion of maximum health. A part is either built new from a template, with fresh
 * armour and zero damage, or restored from a saved state. State() writes it back out, storing the
 * damage as its raw fixed-point value.
 */
using System;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Entities
{
	internal class SkeletonPart : IEquatable<SkeletonPart>
	{
		internal readonly Item ArmourItem;

		internal readonly int Index;
		internal readonly SkeletonTemplatePart Template;

		/// <summary>
		/// Zero means uninjured, and any positive value counts as injured.
		/// </summary>
		internal FixedPoint DamageAsPortionOfMaxHealth;

		internal bool IsInjured => DamageAsPortionOfMaxHealth > FixedPoint.Zero;

		internal SkeletonPart(SkeletonTemplatePart templatePart, int index) : this(templatePart, index,
			ItemState.MakeItem(templatePart.BodyPart, templatePart.ArmourMaterial), FixedPoint.Zero)
		{
		}

		/// <summary>
		/// Rebuilds the damage from the raw integer that State() saves.
		/// </summary>
		internal SkeletonPart(SkeletonTemplatePart templatePart, SkeletonPartState partState) : this(templatePart,
			partState.Index, partState.ArmourItem, FixedPoint.FromRaw(partState.DamageAsPortionOfMaxHealth))
		{
		}

		private SkeletonPart(SkeletonTemplatePart templatePart, int index, ItemState armourState, FixedPoint damage)
		{
			Template = templatePart;
			Index = index;
			ArmourItem = Item.FromState(armourState);
			DamageAsPortionOfMaxHealth = damage;
		}

		internal SkeletonPartState State()
		{
			return new SkeletonPartState
			{
				BodyPart = Template.BodyPart,
				Index = Index,
				ArmourItem = ArmourItem.State(),
				DamageAsPortionOfMaxHealth = DamageAsPortionOfMaxHealth.RawValue
			};
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as SkeletonPart);
		}

		public bool Equals(SkeletonPart other)
		{
			// Two parts with the same index and body part are equal even if their armour or damage
			// differ, matching GetHashCode.
			return other != null &&
			       Index == other.Index &&
			       Template.BodyPart == other.Template.BodyPart;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(Index, Template.BodyPart);
		}
	}
}
