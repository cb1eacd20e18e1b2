/*
 * Jumps to the successor when no items are at the location, and continues otherwise.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class CheckAnyItemsAt : Check
    {
        private readonly Location location;

        public CheckAnyItemsAt(Location location, Activity successor) : base(successor)
        {
            this.location = location;
        }

        internal override bool DoCheck(Acting performer, ActivityInteractable world)
        {
            return !world.AnyItemsAt(location);
        }
    }
}
