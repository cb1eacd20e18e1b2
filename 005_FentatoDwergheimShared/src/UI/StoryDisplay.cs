/*
 * Builds the display model for a dated story page. A StoryDisplay holds the current, shown and
 * start dates, three summary strings and ordered sections. Each section is a titled list of items,
 * and each item has icons, text and a location. Equality chains down the levels: StoryDisplay
 * compares its sections with SequenceEqual, which calls StorySectionDisplay's IEquatable Equals,
 * and that compares items through StoryItemDisplay's.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class StoryDisplay: IEquatable<StoryDisplay>
    {
        /// <summary>
        /// Only Today can be written after construction; the other fields are readonly.
        /// </summary>
        public DwergDate Today;
        public readonly DwergDate DisplayDate;
        public readonly DwergDate StartDate;
        public readonly string DaySummary;
        public readonly string SeasonSummary;
        public readonly string YearSummary;
        public readonly List<StorySectionDisplay> Sections;

        /// <summary>
        /// Uses DwergDate.Zero for all three dates and leaves the summaries and sections empty.
        /// </summary>
        public StoryDisplay() : this(DwergDate.Zero, DwergDate.Zero, DwergDate.Zero)
        {
        }

        /// <summary>
        /// Makes a page whose Today comes from now, with blank summaries. Its sections run from the
        /// first time of day through the display time's, and each one is empty.
        /// </summary>
        public static StoryDisplay DayWithoutEvents(
            DwergDateTime now,
            DwergDateTime displayDateTime,
            DwergDate startDate
        ) {
            return new StoryDisplay(
                now.Date,
                displayDateTime.Date,
                startDate,
                "",
                "",
                "",
                SectionsWithoutEvents(displayDateTime.GetTimeOfDay())
            );
        }

        public static List<StorySectionDisplay> SectionsWithoutEvents(TimeOfDay timeOfDay)
        {
            var result = new List<StorySectionDisplay>();
            // The bound is inclusive, so a time of day with underlying value 2 yields three
            // sections, for values 0, 1 and 2.
            for (int i = 0; i <= (byte)timeOfDay; i++)
            {
                // Casting through byte turns the counter back into the enum; the section title is
                // the value's enum name, or its digits if no member is declared for it.
                TimeOfDay section = (TimeOfDay)(byte)i;
                result.Add(new StorySectionDisplay(section.ToString()));
            }

            return result;
        }

        public StoryDisplay(DwergDate today, DwergDate displayDate, DwergDate startDate): this(
            today,
            displayDate,
            startDate,
            "",
            "",
            "",
            new List<StorySectionDisplay>()
        ) {
        }
        
        public StoryDisplay(
            DwergDate today,
            DwergDate displayDate,
            DwergDate startDate,
            string daySummary,
            string seasonSummary,
            string yearSummary,
            List<StorySectionDisplay> sections
        ) {
            Today = today;
            DisplayDate = displayDate;
            StartDate = startDate;
            DaySummary = daySummary;
            SeasonSummary = seasonSummary;
            YearSummary = yearSummary;
            Sections = sections;
        }

        public bool Equals(StoryDisplay other)
        {
            return Today == other.Today &&
                   DisplayDate == other.DisplayDate &&
                   StartDate == other.StartDate &&
                   DaySummary == other.DaySummary &&
                   SeasonSummary == other.SeasonSummary &&
                   YearSummary == other.YearSummary &&
                   Sections.SequenceEqual(other.Sections);
        }

        public override string ToString()
        {
            // Shows the display date, the day summary and only a count of the sections, not their
            // contents.
            return $"{DisplayDate}, DaySummary: {DaySummary}, Sections: {Sections.Count}";
        }
    }
    
    public class StoryItemDisplay: IEquatable<StoryItemDisplay>
    {
        public readonly List<ThingId> Icons;
        public readonly string Description;
        public readonly Location Location;

        public StoryItemDisplay(List<ThingId> icons, string description, Location location)
        {
            Icons = icons;
            Description = description;
            Location = location;
        }

        public bool Equals(StoryItemDisplay other)
        {
            return Icons.SequenceEqual(other.Icons) &&
                   Description == other.Description &&
                   Location == other.Location;
        }
    }

    public class StorySectionDisplay: IEquatable<StorySectionDisplay>
    {
        public readonly string Title;
        public readonly List<StoryItemDisplay> Items;

        public StorySectionDisplay(string title): this(title, new List<StoryItemDisplay>())
        {
        }
        
        public StorySectionDisplay(string title, List<StoryItemDisplay> items)
        {
            Title = title;
            Items = items;
        }

        public bool Equals(StorySectionDisplay other)
        {
            return Title == other.Title &&
                   Items.SequenceEqual(other.Items);
        }
    }
}
