/*
 * Holds a tribe's current DwergDateTime, advances it by elapsed seconds, and derives a display
 * model, a checksum and the current sunlight from it. Sunlight maps each TimeOfDay to a light
 * portion between Darkness and FullLight. The portion stays steady in daytime and at night and
 * ramps through a relation curve at dawn and evening. SunlightForDayPortion turns that portion
 * into blue and red tint amounts scaled by the two static maxima.
 */
using System;

using Fentato.MathExtensions;
using Fentato.Fluctuface;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation;

/// <summary>
/// Representation of a tribe's time and seasons interacting.
/// </summary>
class DwergTime
{
    const float Darkness = 0.6f;
    const float FullLight = 1f;
    /// <summary>
    /// Equals 0.4, the span from Darkness to FullLight; dividing by it maps a portion in that span
    /// to [0, 1].
    /// </summary>
    const float Lightness = 1f - Darkness;

    /// <summary>
    /// SunlightForDayPortion multiplies its blue and red progress by these maxima to get the tints.
    /// </summary>
    [Fluctuant("BlueTint", 0, 1)]
    public static float BlueTintMax = 0.16666f;

    [Fluctuant("RedTint", 0, 1)]
    public static float RedTintMax = 0.16666f;

    private DwergDateTime dateTime;

    internal DwergDateTime DateTime
    {
        get { return dateTime; }
    }

    internal DwergTime()
    {
        dateTime = new(DwergDate.Zero);
    }

    public DwergTime(DwergDateTime dateTime)
    {
        this.dateTime = dateTime;
    }

    internal DwergDateTimeState State() => dateTime.State();

    internal void Update(FixedPoint deltaSeconds)
    {
        dateTime = dateTime.AddingSeconds(deltaSeconds);
    }

    internal TimeDisplay DisplayModel(int localTribeYear)
    {
        TimeOfDay timeOfDay = dateTime.GetTimeOfDay();

        return new TimeDisplay
        {
            TimeOfDay = timeOfDay,
            Progress = this.GetTimeOfDayProgress(timeOfDay).FloatValue,
            Text = this.dateTime.ToString(localTribeYear),
        };
    }

    /// <summary>
    /// Each field is shifted into its own bit range and OR-ed, which stays collision-free only
    /// while every field fits the width given beside it.
    /// </summary>
    internal ulong Checksum()
    {
        var fps = dateTime.Time.RawValue;
        ulong time = (ulong)fps;            // 0 -> 25 bits
        ulong day = (ulong)dateTime.Date.Day << 25;           // 25 -> 4 bits
        var season = (uint)dateTime.Date.Season << 29;            // 29 -> 3 bits
        ulong year = (ulong)dateTime.Date.Year << 32;         // 32 -> 31 bits

        return time | day | season | year;
    }

    internal Sunlight Sunlight()
    {
        return dateTime.GetTimeOfDay() switch
        {
            TimeOfDay.Dawn => SunlightForMorning(),
            TimeOfDay.Morning => SunlightForDayPortion(FullLight),
            TimeOfDay.Noon => SunlightForDayPortion(FullLight),
            TimeOfDay.Afternoon => SunlightForDayPortion(FullLight),
            TimeOfDay.Evening => SunlightForEvening(),
            TimeOfDay.Night => SunlightForDayPortion(Darkness),
            _ => SunlightForDayPortion(Darkness),
        };
    }

    private Sunlight SunlightForDayPortion(float portion)
    {
        // Base [0.0, 1.0] on how far into both extremes we are.
        if (portion > Darkness && portion < FullLight)
        {
            // Example: portion 0.7 gives progress 0.25, which the first branch doubles to 0.5 and
            // the curve keeps at 0.5, so blueProgress is 0.5 * 0.3 = 0.15 and redProgress is 0.5.
            // Portion 0.8 gives progress 0.5, which takes the second branch with curve 0, so red
            // is 1 and blue is 0.
            float progress = (portion - Darkness) / (Lightness);

            // Apply two passes of smoothing curve
            // the first curve emphasises blue, the second curve emphasises red.
            float blueProgress;
            float redProgress;

            if (progress < 0.5f)
            {
                progress *= 2; // Only do half the curve in for each pass

                // Quadratic ease-in-out: 2p² below 0.5 and (4 - 2p)p - 1 above it, mapping [0, 1]
                // onto [0, 1] with 0.5 going to 0.5.
                progress = progress < 0.5f ? (2f * progress * progress) : ((4f - 2f * progress) * progress - 1f);
                blueProgress = (1f - progress) * (1f - portion);
                redProgress = progress;
            }
            else
            {
                blueProgress = 0f;
                progress -= 0.5f;
                progress *= 2; // Only do half the curve in for each pass

                progress = progress < 0.5f ? (2f * progress * progress) : ((4f - 2f * progress) * progress - 1f);
                // Red falls back from 1 at progress 0.5 toward 0 as the portion nears FullLight,
                // so the red tint peaks midway through the span.
                redProgress = 1f - progress;
            }

            float blueTint = blueProgress * BlueTintMax;
            float redTint = redProgress * RedTintMax;

            return new Sunlight(portion, blueProgress, blueTint, redTint);
        }
        else if (portion >= FullLight)
        {
            return new Sunlight(portion, 0f, 0f, 0f);
        }
        else
        {
            // Portions at or below Darkness, such as Night's 0.6, give blue progress 1 - portion:
            // 0.4 at Darkness, which times BlueTintMax is about 0.067.
            float blueProgress = 1f - portion;
            float blueTint = blueProgress * BlueTintMax;

            return new Sunlight(portion, blueProgress, blueTint, 0f);
        }
    }

    private Sunlight SunlightForMorning()
    {
        FixedPoint timeOfDayProgress = this.GetTimeOfDayProgress(TimeOfDay.Dawn);
        float portion = Darkness + Values.RelationCurves[2].Invoke(timeOfDayProgress).FloatValue * Lightness;

        return SunlightForDayPortion(portion);
    }

    private Sunlight SunlightForEvening()
    {
        FixedPoint timeOfDayProgress = this.GetTimeOfDayProgress(TimeOfDay.Evening);
        float portion = FullLight - Values.RelationCurves[2].Invoke(timeOfDayProgress).FloatValue * Lightness;

        return SunlightForDayPortion(portion);
    }

    private FixedPoint GetTimeOfDayProgress(TimeOfDay timeOfDay)
    {
        // Dawn wraps past the end of the period: from DawnStart on, progress reaches 0.5 when time
        // equals PeriodDuration, and after the wrap it reaches 1 at DawnEnd.
        return timeOfDay switch
        {
            TimeOfDay.Dawn => (dateTime.Time >= DwergDateTime.DawnStart) ?
                    FixedPoint.FromFloat(0.5f) - (DwergDateTime.PeriodDuration - dateTime.Time) / DwergDateTime.DawnDuration :
                    FixedPoint.FromFloat(1f) + (dateTime.Time - DwergDateTime.DawnEnd) / DwergDateTime.DawnDuration,

            TimeOfDay.Morning or TimeOfDay.Noon or TimeOfDay.Afternoon => (dateTime.Time - DwergDateTime.DawnEnd) / DwergDateTime.FullLightDuration,

            TimeOfDay.Evening => (dateTime.Time - DwergDateTime.EveningStart) / DwergDateTime.EveningDuration,

            TimeOfDay.Night => (dateTime.Time - DwergDateTime.EveningEnd) / DwergDateTime.FullDarkDuration,

            _ => FixedPoint.Zero,
        };
    }
}
