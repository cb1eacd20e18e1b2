/*
 * When the performer carries at least two items flagged as made tools, drops the first of them at
 * the performer's location. The item is removed from the performer only if the AddItem transaction
 * succeeds. With fewer tools the activity succeeds at once, and it drops at most one tool per run.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Agents;
using Fentato.Dwergheim.Simulation.Entities.Items;
using Fentato.Dwergheim.Simulation.Transactions.ItemTransactions;
using Fentato.MathExtensions;
using System.Linq;

namespace Fentato.Dwergheim.Simulation.Activities
{
    class DropExcessTools : BaseActivity
    {
        const int ThresholdBeforeDropping = 2;

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            var tools = performer.Items.Where(item => item.Is(ItemFlags.Tool | ItemFlags.Made)).ToList();
            if (tools.Count >= ThresholdBeforeDropping)
            {
                var toolsToDrop = tools[0];
                // The activity stays incomplete until this callback runs. Finished reports the
                // transaction's result, and the tool leaves the inventory only on success.
                world.AddItemTransaction(new AddItem(toolsToDrop, performer.Location), (didSucceed) =>
                {
                    Finished(didSucceed);
                    if (didSucceed)
                    {
                        performer.Remove(toolsToDrop);
                    }
                });
            }
            else
            {
                Succeeded();
            }
        }

        public override int EstimatedUpdatesRemaining(Acting performer, ActivityInteractable inWorld) => 1;
    }
}
