/*
 * Looks up, in a single update, where an item should be stockpiled for the performer's tribe,
 * searching from the performer's tile. A found spot becomes GoalLocation and the activity
 * succeeds; Location.Anywhere means there is none and the activity fails.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class FindStockpileLocation : GoalProvidingActivity
    {
        private readonly Item itemToStock;

        public override Location GoalLocation { get; protected set; }


        internal FindStockpileLocation(Item itemToStock)
        {
            this.itemToStock = itemToStock;
        }


        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            var stockpileLocation = world.StockpileLocationForItem(itemToStock, performer.TribeId, performer.Location);
            if (stockpileLocation != Location.Anywhere)
            {
                GoalLocation = stockpileLocation;
                Succeeded();
            }
            else
            {
                Failed();
            }
        }


        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld)
        {
            // The activity finishes in one update whatever the outcome.
            return 1;
        }
    }
}
