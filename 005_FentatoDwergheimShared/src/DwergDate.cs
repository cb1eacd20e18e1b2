/*
 * A calendar date made of a day, a season and a year, where a season holds 15 days and a year
 * holds four seasons. AddingDays and AddingSeasons carry overflow into the next unit in both
 * directions. State and the state constructor convert to and from DwergDateState. Equality and
 * ordering compare the year, then the season, then the day.
 */
using System;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared
{
    public readonly struct DwergDate : IEquatable<DwergDate>
    {
        public const int SeasonDurationInDays = 15;

        public readonly int Day;
        public readonly Season Season;
        public readonly int Year;

        public static DwergDate Zero = new DwergDate(DwergDateState.Zero);
        /// <summary>
        /// DwergDateState holds the season as an int, and this cast back mirrors the one that State
        /// makes.
        /// </summary>
        public DwergDate(DwergDateState state) : this(state.Day, (Season)state.Season, state.Year) { }
        public DwergDate(int day, Season season, int year)
        {
            Day = day;
            Season = season;
            Year = year;
        }

        public override string ToString()
        {
            return $"Day {Day}, {Season} {Year}";
        }

        public DwergDateState State()
        {
            return new DwergDateState { Day = Day, Season = (int)Season, Year = Year };
        }

        /// <summary>
        /// Keeps the result's day within 1 to 15 by moving whole seasons. For example, Day 10 plus
        /// 20 is 30, which loses 15 once to give Day 15 of the next season. Day 1 minus 1 is 0,
        /// which gains 15 to give Day 15 of the previous season.
        /// </summary>
        public DwergDate AddingDays(int days)
        {
            var newDay = Day + days;
            var newSeason = Season;
            var newYear = Year;
            while (newDay > SeasonDurationInDays)
            {
                newDay -= SeasonDurationInDays;
                // The year goes up whenever the season wraps round to Spring.
                newSeason = (Season)(((byte)newSeason + 1) % 4);
                if (newSeason == Season.Spring)
                {
                    newYear++;
                }
            }
            while (newDay < 1)
            {
                newDay += SeasonDurationInDays;
                // Casting to byte turns 0 - 1 into 255, and 255 % 4 is 3, so stepping back from
                // season 0 wraps to season 3 instead of going negative. The year goes down
                // whenever the step lands on Winter.
                newSeason = (Season)((byte)((byte)newSeason - 1) % 4);
                if (newSeason == Season.Winter)
                {
                    newYear--;
                }
            }

            return new DwergDate(newDay, newSeason, newYear);
        }

        public DwergDate SettingDayOfSeason(int dayOfSeason)
        {
            return new DwergDate(dayOfSeason, Season, Year);
        }

        /// <summary>
        /// The day is kept, and seasons are counted as 0 to 3. For example, season 3 plus 2 is 5,
        /// which becomes season 1 of the next year.
        /// </summary>
        public DwergDate AddingSeasons(int seasons)
        {
            var newSeason = (int)Season + seasons;
            var newYear = Year;
            while (newSeason > 3)
            {
                newSeason -= 4;
                newYear++;
            }
            while (newSeason < 0)
            {
                newSeason += 4;
                newYear--;
            }

            return new DwergDate(Day, (Season)newSeason, newYear);
        }

        public DwergDate AddingYears(int years)
        {
            return new DwergDate(Day, Season, Year + years);
        }

        public bool Equals(DwergDate other)
        {
            return Day == other.Day
                && Season == other.Season
                && Year == other.Year;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is DwergDate))
            {
                return false;
            }

            var other = (DwergDate)obj;
            return Equals(other);
        }

        /// <summary>
        /// Equal dates always give equal hashes, but different dates can collide. For example, Day
        /// 2 of Year 3 and Day 3 of Year 2 in the same season both give 1.
        /// </summary>
        public override int GetHashCode()
        {
            return Day ^ (byte)Season ^ Year;
        }

        public static bool operator ==(DwergDate a, DwergDate b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(DwergDate a, DwergDate b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Seasons are compared by their numeric value, so the order of seasons follows the enum
        /// values.
        /// </summary>
        public static bool operator <(DwergDate a, DwergDate b)
        {
            return (a.Year < b.Year)
                || (a.Year == b.Year && (byte)a.Season < (byte)b.Season)
                || (a.Year == b.Year && a.Season == b.Season && a.Day < b.Day);
        }

        public static bool operator >(DwergDate a, DwergDate b)
        {
            return (a.Year > b.Year)
                || (a.Year == b.Year && (byte)a.Season > (byte)b.Season)
                || (a.Year == b.Year && a.Season == b.Season && a.Day > b.Day);
        }

        public static bool operator <=(DwergDate a, DwergDate b)
        {
            return a < b || a == b;
        }

        public static bool operator >=(DwergDate a, DwergDate b)
        {
            return a > b || a == b;
        }

        /// <summary>
        /// Formats the date with the given year in place of Year. DwergDateTime.ToString(int)
        /// relies on it.
        /// </summary>
        internal string ToString(int year)
        {
            return $"Day {Day}, {Season} {year}";
        }
    }
}
