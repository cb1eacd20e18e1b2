/*
 * A game clock made of a DwergDate plus seconds into a 960-second day period, which is split into
 * Dawn, Morning, Midday, Afternoon, Evening and Night. The static boundaries below feed
 * GetTimeOfDay and StartOfTimeOfDay. AddingSeconds rolls whole periods into DwergDate.AddingDays,
 * and subtraction gives a DwergTimeSpan of days and seconds.
 */
using Fentato.MathExtensions;
using Fentato.Dwergheim.Models;
using System;

namespace Fentato.Dwergheim.Shared
{
    public readonly struct DwergDateTime : IEquatable<DwergDateTime>
    {
        /// <summary>
        /// Static initializers run in the order written, so each boundary must stay below the
        /// values it uses; moved above them, it would read a field that is not yet set. Minute is
        /// 60 seconds.
        /// </summary>
        public static readonly FixedPoint Minute = FixedPoint.FromInt(60);

        /// <summary>
        /// A day period is 960 seconds, and AddingSeconds starts a new date each time Time reaches
        /// it.
        /// </summary>
        public static readonly FixedPoint PeriodDuration = FixedPoint.FromInt(16) * Minute;

        public static FixedPoint HalwayThrough(FixedPoint value)
        {
            return value / FixedPoint.FromInt(2);
        }

        /// <summary>
        /// Daylight is half the period, 480 seconds, and Noon falls at 240.
        /// </summary>
        public static readonly FixedPoint DaylightDuration = HalwayThrough(PeriodDuration);
        public static readonly FixedPoint Noon = DaylightDuration / FixedPoint.FromInt(2);

        public static readonly FixedPoint NightDuration = PeriodDuration / FixedPoint.FromInt(2);

        /// <summary>
        /// Each change of light takes 1/24 of the period, which is 40 seconds centred on its
        /// boundary, so half of it is 20.
        /// </summary>
        public static readonly FixedPoint TransitionDuration = PeriodDuration / FixedPoint.FromInt(24);
        public static readonly FixedPoint HalfTransitionDuration = TransitionDuration / FixedPoint.FromInt(2);

        /// <summary>
        /// Dawn straddles the wrap: it starts at 940, 20 seconds before the period ends, and ends
        /// at 20 in the next period.
        /// </summary>
        public static readonly FixedPoint DawnStart = PeriodDuration - HalfTransitionDuration;

        public static readonly FixedPoint DawnDuration = TransitionDuration;
        public static readonly FixedPoint DawnEnd = HalfTransitionDuration;

        public static readonly FixedPoint FullLightDuration = DaylightDuration - TransitionDuration;

        /// <summary>
        /// Evening begins at 20 + 440 = 460 and ends at 500, where night begins.
        /// </summary>
        public static readonly FixedPoint EveningStart = DawnEnd + FullLightDuration;
        public static readonly FixedPoint EveningDuration = TransitionDuration;
        public static readonly FixedPoint EveningEnd = EveningStart + EveningDuration;

        public static readonly FixedPoint FullDarkDuration = NightDuration - TransitionDuration;

        /// <summary>
        /// Full light lasts 440 seconds and is split into three parts of about 146.67 each. Morning
        /// therefore ends near 166.67 and Midday near 313.33, subject to FixedPoint rounding.
        /// </summary>
        public static readonly FixedPoint DayPartDuration = FullLightDuration / FixedPoint.FromInt(3);
        public static readonly FixedPoint MorningEnd = DawnEnd + DayPartDuration;
        public static readonly FixedPoint MiddayEnd = MorningEnd + DayPartDuration;

        public readonly FixedPoint Time;
        public readonly DwergDate Date;

        public static readonly DwergDateTime Zero = new DwergDateTime(DwergDate.Zero, FixedPoint.Zero);

        public DwergDateTime(DwergDateTimeState state) : this(new DwergDate(state.Date), FixedPoint.FromRaw(state.Time)) { }
        public DwergDateTime(DwergDate date) : this(date, FixedPoint.Zero) { }
        public DwergDateTime(DwergDate date, TimeOfDay timeOfDay) : this(date, StartOfTimeOfDay(timeOfDay)) { }
        public DwergDateTime(DwergDate date, FixedPoint time)
        {
            Time = time;
            Date = date;
        }

        public override string ToString()
        {
            return $"{GetTimeOfDay().ToString()}, {Date.ToString()}";
        }

        public string ToString(int year)
        {
            return $"{GetTimeOfDay().ToString()}, {Date.ToString(year)}";
        }

        public DwergDateTimeState State()
        {
            return new DwergDateTimeState { Time = Time.RawValue, Date = Date.State() };
        }

        /// <summary>
        /// Only carries forward. For example, 900 + 100 is 1000, which is at least 960, so Time
        /// becomes 40 on the next day. A sum below zero is kept as it is, and the date does not
        /// move.
        /// </summary>
        public DwergDateTime AddingSeconds(FixedPoint deltaSeconds)
        {
            var newTime = Time + deltaSeconds;
            var newDate = Date;
            while (newTime >= PeriodDuration)
            {
                newTime -= PeriodDuration;
                newDate = newDate.AddingDays(1);
            }

            return new DwergDateTime(newDate, newTime);
        }

        /// <summary>
        /// Reads the boundaries as half-open ranges: Dawn is [0, 20), Morning is [20, about
        /// 166.67), Midday runs to about 313.33, Afternoon runs to 460, Evening is [460, 500) and
        /// Night is [500, 940). A negative Time also lands on Night.
        /// </summary>
        public TimeOfDay GetTimeOfDay()
        {
            if (Time >= FixedPoint.Zero && Time < DawnEnd)
            {
                return TimeOfDay.Dawn;
            }
            else if (Time >= DawnEnd && Time < MorningEnd)
            {
                return TimeOfDay.Morning;
            }
            else if (Time >= MorningEnd && Time < MiddayEnd)
            {
                return TimeOfDay.Midday;
            }
            else if (Time >= MiddayEnd && Time < EveningStart)
            {
                return TimeOfDay.Afternoon;
            }
            else if (Time >= EveningStart && Time < EveningEnd)
            {
                return TimeOfDay.Evening;
            }
            else if (Time < DawnStart)
            {
                return TimeOfDay.Night;
            }

            // Reached when Time is 940 or more, which is the last 20 seconds of the period. These
            // count as Dawn together with the first 20 seconds of the next period.
            return TimeOfDay.Dawn;
        }

        public bool Equals(DwergDateTime other)
        {
            return Time == other.Time
                && Date == other.Date;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is DwergDateTime))
            {
                return false;
            }

            var other = (DwergDateTime)obj;
            return Equals(other);
        }

        public override int GetHashCode()
        {
            return Time.GetHashCode() ^ Date.GetHashCode();
        }

        /// <summary>
        /// Dawn maps to 0 rather than DawnStart, so a time built from Dawn sits at the start of the
        /// period. Night starts at EveningEnd, which is 500. An unlisted value also gives 0.
        /// </summary>
        public static FixedPoint StartOfTimeOfDay(TimeOfDay timeOfDay)
        {
            switch (timeOfDay)
            {
                case TimeOfDay.Dawn:
                    return FixedPoint.Zero;
                case TimeOfDay.Morning:
                    return DawnEnd;
                case TimeOfDay.Midday:
                    return MorningEnd;
                case TimeOfDay.Afternoon:
                    return MiddayEnd;
                case TimeOfDay.Evening:
                    return EveningStart;
                case TimeOfDay.Night:
                    return EveningEnd;
            }

            return FixedPoint.Zero;
        }

        public static bool operator ==(DwergDateTime a, DwergDateTime b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(DwergDateTime a, DwergDateTime b)
        {
            return !(a == b);
        }

        public static bool operator <(DwergDateTime a, DwergDateTime b)
        {
            return a.Date < b.Date || (a.Date == b.Date && a.Time < b.Time);
        }

        public static bool operator >(DwergDateTime a, DwergDateTime b)
        {
            return a.Date > b.Date || (a.Date == b.Date && a.Time > b.Time);
        }

        public static bool operator <=(DwergDateTime a, DwergDateTime b)
        {
            return a < b || a == b;
        }

        public static bool operator >=(DwergDateTime a, DwergDateTime b)
        {
            return a > b || a == b;
        }

        /// <summary>
        /// Counts a year as 60 days and a season as 15, then subtracts the times. For example, Day
        /// 2 at 100 minus Day 1 at 900 gives 1 day and -800 seconds, which borrows to 0 days and
        /// 160 seconds.
        /// </summary>
        public static DwergTimeSpan operator -(DwergDateTime a, DwergDateTime b)
        {
            var totalYears = a.Date.Year - b.Date.Year;
            var totalSeasons = (byte)a.Date.Season - (byte)b.Date.Season;
            var totalDays = a.Date.Day - b.Date.Day;

            var days = totalYears * DwergDate.SeasonDurationInDays * 4 +
                        totalSeasons * DwergDate.SeasonDurationInDays +
                        totalDays;

            var seconds = a.Time - b.Time;
            // The borrow applies only when days is positive, so a result with zero days can keep
            // negative seconds.
            if (days > 0 && seconds < FixedPoint.Zero) 
            { 
                days--;
                seconds += PeriodDuration;
            }

            return new DwergTimeSpan(days, seconds);
        }
    }

    /// <summary>
    /// Plain days plus seconds, with no normalizing. The comparisons order by Days first and then
    /// by Seconds, and no equality operators are defined.
    /// </summary>
    public struct DwergTimeSpan
    {
        public static readonly DwergTimeSpan Zero = new DwergTimeSpan(FixedPoint.Zero);

        public readonly int Days;
        public readonly FixedPoint Seconds;

        public DwergTimeSpan(FixedPoint seconds) : this(0, seconds) { }
        public DwergTimeSpan(int days, FixedPoint seconds)
        {
            Days = days;
            Seconds = seconds;
        }

        public static bool operator >(DwergTimeSpan a, DwergTimeSpan b)
        {
            return a.Days > b.Days || (a.Days == b.Days && a.Seconds > b.Seconds);
        }

        public static bool operator <(DwergTimeSpan a, DwergTimeSpan b)
        {
            return a.Days < b.Days || (a.Days == b.Days && a.Seconds < b.Seconds);
        }
    }
}
