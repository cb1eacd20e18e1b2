/*
 * One day's slice of the story, with events grouped by part of day into StoryPartDay buckets that
 * are created on first use. It answers three queries by walking the parts of day in enum order:
 * the strongest event, the display sections up to a given time, and the saved event states stamped
 * with this day's date.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Simulation.Entities.Agents.Stories;

internal class StoryDay
{
    private readonly int dayOfSeason;
    private readonly Dictionary<TimeOfDay, StoryPartDay> eventPartDays = new();

    internal StoryDay(int dayOfSeason)
    {
        this.dayOfSeason = dayOfSeason;
    }

    internal void AddEvent(StoryEvent storyEvent, DwergDateTime dateTime)
    {
        TimeOfDay timeOfDay = dateTime.GetTimeOfDay();
        if (!eventPartDays.TryGetValue(timeOfDay, out StoryPartDay partDay))
        {
            partDay = new StoryPartDay(timeOfDay);
            eventPartDays[timeOfDay] = partDay;
        } 

        partDay.AddEvent(storyEvent, dateTime);
    }

    internal StoryEvent MostSignificantEvent()
    {
        // Starts from an empty zero-significance event, so a day with no events yields an empty
        // description. Because the test is >=, a tie goes to the later part of day.
        StoryEvent mostSignificant = new ();
        for (byte i = 0; i <= (byte)TimeOfDay.Night2; i++)
        {
            if (eventPartDays.TryGetValue((TimeOfDay)i, out StoryPartDay partDay))
            {
                StoryEvent significantEvent = partDay.MostSignificantEvent();
                if (significantEvent.Significance >= mostSignificant.Significance) { mostSignificant = significantEvent; }
            }
        }
        return mostSignificant;
    }

    internal List<StorySectionDisplay> DisplaySections(DwergDateTime dateTime)
    {
        TimeOfDay timeOfDay = dateTime.GetTimeOfDay();
        List<StorySectionDisplay> sections = new();
        // Each part of day up to the given time gets a section, empty ones included. A day viewed
        // at its current time therefore shows no sections for parts still to come.
        for (int i = 0; i <= (int)timeOfDay; i++)
        {
            if (eventPartDays.TryGetValue((TimeOfDay)i, out StoryPartDay partDay))
            {
                sections.Add(new StorySectionDisplay(((TimeOfDay)i).ToString(), partDay.DisplayItems(timeOfDay)));
            }
            else
            {
                sections.Add(new StorySectionDisplay(((TimeOfDay)i).ToString()));
            }
        }
        return sections;
    }

    internal List<StoryEventState> EventStates(int year, Season season)
    {
        List<StoryEventState> dayStates = new();
        DwergDate date = new DwergDate(dayOfSeason, season, year);
        for (int i = 0; i < (int)TimeOfDay.Night2 + 1; i++)
        {
            if (eventPartDays.TryGetValue((TimeOfDay)i, out StoryPartDay partDay))
            {
                dayStates.AddRange(partDay.EventStates(date));
            }
        }
        return dayStates;
    }
}
