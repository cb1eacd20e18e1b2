/*
 * Builds a one-step pick-up job for a tribe. Its only activity is a PickupItemAtIndex that accepts
 * items matching itemState, starting from preferredItemIndex. The job has a fixed priority of 50,
 * one retry and no indicator.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation.Activities;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    class PickUpItemJobFactory
    {
        internal static readonly PickUpItemJobFactory Instance = new PickUpItemJobFactory();
        
        internal Workable MakeJob(string tribeId, ItemState itemState, int preferredItemIndex, ActivityInteractable world)
        {
            var locateItem = new List<Activity>
            {
                new PickupItemAtIndex(item => item.MatchesState(itemState), preferredItemIndex)
            };

            // Unlike the JobCreating factories, this passes no requirement predicate and no
            // location.
            return new Job(tribeId, "Pick Up", "Failed to pick up an item", 50, locateItem, 1, JobIndicatorId.None);
        }
    }
}
