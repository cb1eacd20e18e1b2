/*
 * Root of an agent's story. Events are filed under the year of the story's own clock, which Update
 * advances by the elapsed seconds. Each StoryYear then spreads them into seasons, days and parts
 * of day. Display requests are bounded by the start of the story and the current date. Restoring
 * from a StoryState replays each saved event at its recorded time.
 */
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Simulation.Entities.Agents.Stories;

internal partial class Story : Storytelling
{
    private readonly Dictionary<int, StoryYear> eventYears = new();
    private readonly DwergDateTime startOfStory;
    private DwergDateTime now;

    internal Story() : this(DwergDateTime.Zero) { }

    internal Story(DwergDateTime startDateTime)
        : this(eventYears: new Dictionary<int, StoryYear>(), startOfStory: startDateTime, now: startDateTime)
    { }
    
    internal Story(StoryState state)
        : this(new Dictionary<int, StoryYear>(), new DwergDateTime(state.StartOfStory), new DwergDateTime(state.StartOfStory))
    {
        foreach (StoryEventState eventState in state.Events)
        {
            StoryEvent storyEvent = new StoryEvent(eventState);
            // AddEvent files events by the current clock, so the clock is set to each saved
            // event's time before adding it. The saved current time is restored once all events
            // are in.
            now = new DwergDateTime(eventState.DateTime);
            AddEvent(storyEvent);
        }

        now = new DwergDateTime(state.Now);
    }
    
    private Story(Dictionary<int, StoryYear> eventYears, DwergDateTime startOfStory, DwergDateTime now)
    {
        this.eventYears = eventYears;
        this.startOfStory = startOfStory;
        this.now = now;
    }

    public void Update(FixedPoint deltaSeconds)
    {
        now = now.AddingSeconds(deltaSeconds);
    }

    public void AddEvent(StoryEvent storyEvent)
    {
        if (!eventYears.TryGetValue(now.Date.Year, out StoryYear eventYear))
        {
            eventYear = new StoryYear(now.Date.Year);
            eventYears[now.Date.Year] = eventYear;
        }

        eventYear.AddEvent(storyEvent, now);
    }

    public StoryDisplay DisplayModel()
    {
        return DisplayModel(now.Date);
    }

    public StoryDisplay DisplayModel(DwergDate displayDate)
    {
        if (displayDate > now.Date || displayDate < startOfStory.Date) { return new StoryDisplay(); }

        if (eventYears.TryGetValue(displayDate.Year, out StoryYear year))
        {
            return year.DisplayModel(now, displayDate, startOfStory.Date);
        }
        
        // With no events that year, today's page stops at the current time of day, while an
        // earlier day is shown through Night2, so it appears complete.
        if (now.Date == displayDate)
        {
            return StoryDisplay.DayWithoutEvents(now, now, startOfStory.Date);
        }

        return StoryDisplay.DayWithoutEvents(now, new DwergDateTime(displayDate, TimeOfDay.Night2), startOfStory.Date);
    }

    public int CurrentYear => now.Date.Year;
}
