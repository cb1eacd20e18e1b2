/*
 * Story that keeps nothing: events and elapsed time are discarded, both display calls return a new
 * empty StoryDisplay, there is no saved state, and the year reads 0.
 */
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Simulation.Entities.Agents.Stories;

internal class NullStory : Storytelling
{
    public void AddEvent(StoryEvent storyEvent)
    {
        
    }

    public StoryDisplay DisplayModel()
    {
        return new StoryDisplay();
    }
    
    public StoryDisplay DisplayModel(DwergDate displayDate)
    {
        return new StoryDisplay();
    }

    public StoryState? State(ThingId agentId) => null;

    public void Update(FixedPoint deltaSeconds)
    {
    }

    public int CurrentYear => 0;
}
