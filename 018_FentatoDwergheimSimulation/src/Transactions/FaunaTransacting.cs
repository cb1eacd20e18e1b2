/*
 * FaunaContaining is the animal store that a FaunaTransacting works against: Do receives it with
 * the world and returns a bool, and Changes exposes a List of Animal. Remove and Move report their
 * result as bool, while Add returns nothing.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Fauna;
using Fentato.Dwergheim.Simulation.Entities.Fauna.Instincts;
using Fentato.MathExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Transactions
{
    interface FaunaContaining
    {
        void Add(Animal animal);
        bool Remove(Animal animal);
        bool Move(Animal animal, Location from, Location to, AgentInteractable world);
        void SetAnimalInstincts(List<string> animalIds, InstinctCreating instinctFactory, Location destination, int priority, Action onCompleted, AgentInteractable world);
    }
    interface FaunaTransacting
    {
        List<Animal> Changes { get; }
        bool Do(FaunaContaining fauna, AgentInteractable world);
    }
}
