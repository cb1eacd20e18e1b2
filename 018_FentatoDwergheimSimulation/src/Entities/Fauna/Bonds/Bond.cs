/*
 * A relationship between two actors; it saves their unique ids and can supply an instinct. The
 * base class supplies none.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;

namespace Fentato.Dwergheim.Simulation.Entities.Fauna.Bonds
{
    internal class Bond
    {
        protected readonly Acting bonder;
        protected readonly Acting bonded;

        internal Bond(Acting bonder, Acting bonded)
        {
            this.bonder = bonder;
            this.bonded = bonded;
        }

        /// <summary>
        /// Returns null here.
        /// </summary>
        internal virtual Instincts.Instinct MakeInstinct(AgentInteractable world)
        {
            return null;
        }

        internal virtual BondState State()
        {
            return new BondState { BonderUniqueId = bonder.UniqueId, BondedUniqueId = bonded.UniqueId };
        }

        /// <summary>
        /// Only `Pet` yields a bond; every other type returns null.
        /// </summary>
        internal static Bond MakeBond(ThingId bondType, Acting bonder, Acting bonded)
        {
            if (bondType == ThingId.Pet)
            {
                return new PetBond(bonder, bonded);
            }
            return null;
        }
    }
}
