/*
 * Builds a one-step job that drops a carried item matching the given state, with
 * preferredItemIndex passed to the drop step, at a fixed priority of 50.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Simulation;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Activities;

namespace Fentato.Dwergheim.Simulation.Jobs.JobFactories
{
    internal sealed class DropItemJobFactory
    {
        internal static readonly DropItemJobFactory Instance = new Jobs.JobFactories.DropItemJobFactory();

        internal Workable MakeJob(string tribeId, ItemState itemState, int preferredItemIndex, ActivityInteractable world)
        {
            var actions = new List<Activity>{
                new DropItemAtIndex(item => item.MatchesState(itemState), preferredItemIndex)
            };

            // Both texts come from the state's entity id: its lowercased indefinite article, then
            // its lowercased name.
            var name = itemState.EntityState.Id;
            var article = Words.IndefiniteArticleFor(name).ToLower();
            var itemName = Words.NameOf(name).ToLower();
            var job = $"Drop {article} {itemName}";
            var onFail = $"Failed to drop {article} {itemName}";
            return new Job(tribeId, job, onFail, 50, actions, 1, JobIndicatorId.Undefined);
        }
    }
}
