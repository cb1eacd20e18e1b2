/*
 * Contract for an agent's story, with nullable display and state results; Story records and
 * displays events, while NullStory discards them and returns no state.
 */
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Simulation.Entities.Agents.Stories;

internal interface Storytelling
{
    void AddEvent(StoryEvent storyEvent);
    StoryDisplay? DisplayModel();
    StoryDisplay? DisplayModel(DwergDate displayDate);
    
    StoryState? State(ThingId agentId);
    void Update(FixedPoint deltaSeconds);
    
    int CurrentYear { get; }
}
