/*
 * Holds the events of one part of a day in two forms. The first is a merged list, where similar
 * events are combined with counts; the second holds independent clones of each event as added. The
 * merged list drives significance, saving and past displays, while the clones are listed while
 * that part of day is in progress.
 */
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Simulation.Entities.Agents.Stories;

internal class StoryPartDay
{
    private readonly TimeOfDay timeOfDay;
    private readonly List<StoryEvent> storyEvents;
    private readonly List<StoryEvent> allStoryEvents;

    internal StoryPartDay(TimeOfDay timeOfDay)
    {
        this.timeOfDay = timeOfDay;
        storyEvents = new List<StoryEvent>();
        allStoryEvents = new List<StoryEvent>();
    }

    internal void AddEvent(StoryEvent newEvent, DwergDateTime dateTime)
    {
        // The clone is taken before TimeOfDay is overwritten and before any merging, so later
        // combining does not change the recorded copy.
        StoryEvent allStoryEvent = newEvent.DeepClone();
        allStoryEvents.Add(allStoryEvent);
        // Stamping this bucket's part of day means IsSimilar compares equal time fields, whatever
        // the incoming event's default Night1.
        newEvent.TimeOfDay = timeOfDay;
        foreach (StoryEvent storyEvent in storyEvents)
        {
            if (storyEvent.IsSimilar(newEvent))
            {
                storyEvent.CombineWithSimilar(newEvent);
                return;
            }
        }
        storyEvents.Add(newEvent);
    }

    internal StoryEvent MostSignificantEvent()
    {
        StoryEvent mostSignificant = new ();
        for (int i = 0; i < storyEvents.Count; i++)
        {
            StoryEvent storyEvent = storyEvents[i];
            if (storyEvent.Significance >= mostSignificant.Significance) { mostSignificant = storyEvent; }
        }
        return mostSignificant;
    }

    internal List<StoryItemDisplay> DisplayItems(TimeOfDay currentTimeOfDay)
    {
        List<StoryEvent> eventList = currentTimeOfDay == timeOfDay && allStoryEvents.Count >= storyEvents.Count ? allStoryEvents : storyEvents;
        List<StoryItemDisplay> itemList = new();
        foreach (StoryEvent storyEvent in eventList)
        {
            itemList.Add(storyEvent.DisplayModel());
        }
        return itemList;
    }

    internal List<StoryEventState> EventStates(DwergDate date)
    {
        List<StoryEventState> states = new();
        DwergDateTime dateTime = new DwergDateTime(date, timeOfDay);
        foreach (StoryEvent storyEvent in storyEvents)
        {
            states.Add(storyEvent.State(dateTime));
        }
        return states;
    }
}
