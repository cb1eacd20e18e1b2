/*
 * One season of a story year, with StoryDay objects keyed by day of season and created on first
 * use. Significance lookups scan from day 1 up to a given day, 15 by default, so callers can ask
 * for the strongest event of the season so far. Saving walks days 1 to 15 in order.
 */
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Simulation.Entities.Agents.Stories;

internal class StorySeason
{
    private readonly Season season;
    private readonly Dictionary<int, StoryDay> eventDays = new();

    internal StorySeason(Season season)
    {
        this.season = season;
    }

    internal void AddEvent(StoryEvent storyEvent, DwergDateTime dateTime)
    {
        int dayOfSeason = dateTime.Date.Day;
        if (!eventDays.TryGetValue(dayOfSeason, out StoryDay day))
        {
            day = new StoryDay(dayOfSeason);
            eventDays[dayOfSeason] = day;
        }

        day.AddEvent(storyEvent, dateTime);
    }

    internal StoryEvent MostSignificantEvent()
    {
        return MostSignificantEvent(15);
    }

    /// <summary>
    /// Scans from day 1 through the given day inclusive, and ties go to the later day. For day 4,
    /// with equally strong events on days 2 and 4, day 4's event wins.
    /// </summary>
    internal StoryEvent MostSignificantEvent(int day)
    {
        StoryEvent mostSignificant = new ();
        for (int i = 1; i <= day; i += 1)
        {
            if (eventDays.TryGetValue(i, out StoryDay dayModel))
            {
                StoryEvent significantEvent = MostSignificantEventOn(i);
                if (significantEvent.Significance >= mostSignificant.Significance) { mostSignificant = significantEvent; }
            }
        }
        return mostSignificant;
    }

    internal StoryEvent MostSignificantEventOn(int day)
    {
        if (eventDays.TryGetValue(day, out StoryDay dayModel))
        {
            return dayModel.MostSignificantEvent();
        }
        return new StoryEvent();
    }

    internal List<StorySectionDisplay> DisplaySectionsFor(DwergDateTime dateTime)
    {
        if (eventDays.TryGetValue(dateTime.Date.Day, out StoryDay day))
        {
            return day.DisplaySections(dateTime);
        }
        // A day without events still yields empty sections up to the given time of day.
        return StoryDisplay.SectionsWithoutEvents(dateTime.GetTimeOfDay());
    }

    internal List<StoryEventState> EventStates(int year)
    {
        List<StoryEventState> seasonStates = new();
        for (int i = 1; i < 16; i++)
        {
            if (eventDays.TryGetValue(i, out StoryDay day))
            {
                seasonStates.AddRange(day.EventStates(year, season));
            }
        }
        return seasonStates;
    }
}
