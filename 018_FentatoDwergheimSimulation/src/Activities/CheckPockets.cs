/*
 * Jumps to the successor when the performer carries any item matching the predicate, and otherwise
 * goes on to the next activity.
 */
using System;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class CheckPockets : Check
    {
        private readonly Func<Entities.Items.Item, bool> isTheItem;

        public CheckPockets(Func<Entities.Items.Item, bool> isTheItem, Activity successor) : base(successor)
        {
            this.isTheItem = isTheItem;
        }

        internal override bool DoCheck(Acting performer, ActivityInteractable world)
        {
            // The first match ends the search; an empty inventory gives false.
            foreach(Entities.Items.Item item in performer.Items)
            {
                if (isTheItem(item))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
