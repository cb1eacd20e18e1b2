using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Entities.Agents.Stories;

internal partial class Story
{
    /// <summary>
    /// Saves the events year by year, oldest first, so the state constructor replays them in order.
    /// </summary>
    public StoryState State(ThingId agentId)
    {
        var state = new StoryState { AgentId = agentId, StartOfStory = startOfStory.State(), Now = now.State() };
        foreach (int year in eventYears.Keys.OrderBy(year => year))
        {
            state.Events.AddRange(eventYears[year].EventStates());
        }

        return state;
    }
}
