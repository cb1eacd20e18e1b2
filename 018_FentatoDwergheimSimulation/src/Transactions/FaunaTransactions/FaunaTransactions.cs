/*
 * Each class applies one change to the animal population through Do(fauna, world) and returns
 * whether it took effect. Changes collects the animals the caller must update; it stays empty for
 * outcomes that alter nothing it tracks, such as a mere injury or a redirection. The move classes
 * run world checks first and call fauna.Move last, so the collection changes only when every check
 * passes. Death and explicit removal both notify the world through OnAnimalRemoved.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.MathExtensions;
using static Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts.MoveToAdjacentInstinctFactory;

namespace Fentato.Dwergheim.Simulation.Transactions.FaunaTransactions
{
	class AddAnimal : FaunaTransacting
	{
		public List<Animal> Changes { get; } = new List<Animal>();
		
		private readonly Animal animal;

		public AddAnimal(Animal animal)
		{
			this.animal = animal;
		}

		public bool Do(FaunaContaining fauna, AgentInteractable world)
		{
			// The animal is added and success reported without checking whether it is already
			// present.
			fauna.Add(animal);
			Changes.Add(animal);
			return true;
		}
	}

	class DamageAnimal : FaunaTransacting
	{
		public List<Animal> Changes { get; } = new List<Animal>();
		
		private readonly Animal animal;
		private readonly FixedPoint amount;
		private readonly ThingId reason;

		public DamageAnimal(Animal animal, FixedPoint amount, ThingId reason)
		{
			this.animal = animal;
			this.amount = amount;
			this.reason = reason;
		}

		public bool Do(FaunaContaining fauna, AgentInteractable world)
		{
			// A dead animal is ignored and false returned, so the death handling runs at most
			// once.
			if (animal.Health > FixedPoint.Zero)
			{
				animal.ReduceHealth(amount, world);
				if (animal.Health <= FixedPoint.Zero)
				{
					world.PlaySound(animal.DeathSound, animal.Location);
					// The animal enters Changes only on death; an injury leaves Changes empty.
					RemoveDeadAnimal(fauna);
					world.OnAnimalRemoved(animal);
				}
				else if (reason >= ThingId.MeleeAttackMan && reason <= ThingId.RangedAttackElf
					|| reason >= ThingId.AttackSquare && reason <= ThingId.AttackReach
					|| reason == ThingId.StairWell)
				{
					// Reached only for reasons in the two ThingId attack ranges or StairWell;
					// other injuries make no sound.
					world.PlaySound(animal.InjuredSound, animal.Location);
				}
				return true;
			}
			return false;
		}

		private void RemoveDeadAnimal(FaunaContaining fauna)
		{
			fauna.Remove(animal);
			Changes.Add(animal);
		}
	}

	class DirectAnimal : FaunaTransacting
	{
		public List<Animal> Changes { get; } = new List<Animal>();
		
		private readonly Animal animal;
		private readonly Location adjacentTo;

		internal DirectAnimal(Animal animal, Location adjacentTo)
		{
			this.animal = animal;
			this.adjacentTo = adjacentTo;
		}

		public bool Do(FaunaContaining fauna, AgentInteractable world)
		{
			// Only this animal, picked by its UniqueId, gets the instinct from the statically
			// imported factory Instance, aimed at adjacentTo. Success is always reported and
			// Changes stays empty.
			fauna.SetAnimalInstincts(new List<string>() { animal.UniqueId },
				Instance, adjacentTo, 180, null, world);
			return true;
		}
	}

	class MoveAnimalDiagonally : FaunaTransacting
	{
		public List<Animal> Changes { get; } = new List<Animal>();
		
		private readonly Animal animal;
		private readonly Location from;
		private readonly Location halfway;
		private readonly Location to;
		private readonly bool isDestination;

		public MoveAnimalDiagonally(Animal animal, Location from, Location halfway, Location to, bool isDestination)
		{
			this.animal = animal;
			this.from = from;
			this.halfway = halfway;
			this.to = to;
			this.isDestination = isDestination;
		}

		public bool Do(FaunaContaining fauna, AgentInteractable world)
		{
			// The checks match the agent diagonal move: both legs traversable, no hostile and
			// fewer than two actors at the target. fauna.Move runs only when they all pass.
			if (world.CanTraverseOneSpace(from, halfway) && world.CanTraverseOneSpace(halfway, to)
				&& world.HostileToOrEnemyOfActorAt(to, animal) == null
				&& world.ActorsAt(to).Count < 2
				&& fauna.Move(animal, from, to, world))
			{
				Changes.Add(animal);
				return true;
			}
			return false;
		}
	}

	class MoveAnimalOneSpace : FaunaTransacting
	{
		public List<Animal> Changes { get; } = new List<Animal>();
		
		private readonly Animal animal;
		private readonly Location from;
		private readonly Location to;
		private readonly bool isDestination;

		public MoveAnimalOneSpace(Animal animal, Location from, Location to, bool isDestination)
		{
			this.animal = animal;
			this.from = from;
			this.to = to;
			this.isDestination = isDestination;
		}

		public bool Do(FaunaContaining fauna, AgentInteractable world)
		{
			// The single-step move uses the same checks as the diagonal move, with one traversal
			// test.
			if (world.CanTraverseOneSpace(from, to)
				&& world.HostileToOrEnemyOfActorAt(to, animal) == null
				&& world.ActorsAt(to).Count < 2
				&& fauna.Move(animal, from, to, world))
			{
				Changes.Add(animal);
				return true;
			}
			return false;
		}
	}

	class RemoveAnimal : FaunaTransacting
	{
		public List<Animal> Changes { get; } = new List<Animal>();
		
		private readonly Animal animal;

		public RemoveAnimal(Animal animal)
		{
			this.animal = animal;
		}

		public bool Do(FaunaContaining fauna, AgentInteractable world)
		{
			// Nothing is recorded or announced when fauna.Remove reports that nothing was removed.
			if (fauna.Remove(animal))
			{
				Changes.Add(animal);
				world.OnAnimalRemoved(animal);
				return true;
			}
			return false;
		}
	}
}
