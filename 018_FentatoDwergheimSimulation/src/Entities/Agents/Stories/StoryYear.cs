/*
 * One year of a story, splitting events into StorySeason objects by season on first use.
 * DisplayModel builds the page for one date from three summaries: the strongest event of the whole
 * year, of the season up to that day, and of the day itself, plus that day's sections. EventStates
 * flattens all seasons back into saved states in season order.
 */
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Simulation.Entities.Agents.Stories;

internal class StoryYear
{
    private readonly int year;
    private readonly Dictionary<Season, StorySeason> eventSeasons = new();

    internal StoryYear(int year)
    {
        this.year = year;
    }

    internal void AddEvent(StoryEvent storyEvent, DwergDateTime dateTime)
    {
        Season season = dateTime.Date.Season;
        if (!eventSeasons.TryGetValue(season, out StorySeason eventSeason))
        {
            eventSeason = new StorySeason(season);
            eventSeasons[season] = eventSeason;
        }

        eventSeason.AddEvent(storyEvent, dateTime);
    }

    internal StoryDisplay DisplayModel(DwergDateTime now, DwergDate displayDate, DwergDate startDate)
    {
        Season season = displayDate.Season;
        StoryEvent mostSignificantEvent = new ();
        // Casts 0 to 3 to Season and covers every stored season of the year, including days after
        // the display date.
        for (byte i = 0; i < 4; i++)
        {
            if (eventSeasons.TryGetValue((Season)i, out StorySeason eventSeason))
            {
                StoryEvent significantEvent = eventSeason.MostSignificantEvent();
                if (significantEvent.Significance >= mostSignificantEvent.Significance) { mostSignificantEvent = significantEvent; }
            }
        }
        
        // A season with no events gets a fresh, unstored StorySeason, so its summaries are empty
        // and its sections come from SectionsWithoutEvents.
        if (!eventSeasons.TryGetValue(season, out StorySeason displaySeason))
        {
            displaySeason = new StorySeason(season);
        }
        StoryEvent mostSignificant = displaySeason.MostSignificantEvent(day: displayDate.Day);
        StoryEvent mostSignificantDisplayed = displaySeason.MostSignificantEventOn(day: displayDate.Day);

        List<StorySectionDisplay> sections;
        // Today's sections stop at the current time of day; an earlier date is shown through
        // Night2.
        if (now.Date == displayDate)
        {
            sections = displaySeason.DisplaySectionsFor(now);
        }
        else
        {
            sections = displaySeason.DisplaySectionsFor(new DwergDateTime(displayDate, TimeOfDay.Night2));
        }

        return new StoryDisplay(
            today: now.Date,
            displayDate,
            startDate,
            daySummary: mostSignificantDisplayed.DisplayModel().Description,
            seasonSummary: mostSignificant.DisplayModel().Description,
            yearSummary: mostSignificantEvent.DisplayModel().Description,
            sections: sections);
    }

    internal List<StoryEventState> EventStates()
    {
        List<StoryEventState> states = new();
        for (byte i = 0; i < 4; i++)
        {
            if (eventSeasons.TryGetValue((Season)i, out StorySeason eventSeason))
            {
                states.AddRange(eventSeason.EventStates(year));
            }
        }
        return states;
    }
}
