/*
 * A single story entry holding the involved things, a description, a location and a part of day,
 * with significance kept as a magnitude plus a separate sign. Part-day buckets merge similar
 * entries by summing magnitudes and raising a repeat count that the display appends. State and the
 * StoryEventState constructor convert to and from the saved, versioned form.
 */
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Simulation.Entities.Agents.Stories;

internal class StoryEvent
{
    private const uint CurrentVersion = 1;
    
    internal Location Location => location;
    internal TimeOfDay TimeOfDay;
    /// <summary>
    /// The public signed constructors set this from an absolute value, and it is only grown by
    /// CombineWithSimilar; the sign lives in positivity.
    /// </summary>
    internal FixedPoint Significance { get; private set; }
    
    private readonly sbyte positivity;
    private readonly List<ThingId> things;
    private int count;
    private readonly string description;
    private readonly Location location;

    /// <summary>
    /// Empty, zero-significance event used as the starting point when searching for the most
    /// significant event.
    /// </summary>
    internal StoryEvent()
        : this(new List<ThingId>(), FixedPoint.Zero, "", Location.OffMap)
    { }

    /// <summary>
    /// Splits the signed significance: for example, -3 becomes positivity -1 and Significance 3.
    /// Time of day starts as Night1 and is overwritten when a StoryPartDay files the event.
    /// </summary>
    internal StoryEvent(List<ThingId> things, FixedPoint significance, string description)
        : this(things,
               positivity: (sbyte)(significance > FixedPoint.Zero ? 1 : (significance < FixedPoint.Zero) ? -1 : 0),
               significanceMagnitude: FixedPoint.Abs(significance),
               description,
               Location.OffMap,
               timeOfDay: TimeOfDay.Night1,
               count: 1)
    { }

    internal StoryEvent(List<ThingId> things, FixedPoint significance, string description, Location location)
        : this(things,
               positivity: (sbyte)(significance > FixedPoint.Zero ? 1 : (significance < FixedPoint.Zero) ? -1 : 0),
               significanceMagnitude: FixedPoint.Abs(significance),
               description,
               location,
               timeOfDay: TimeOfDay.Night1,
               count: 1)
    { }

    /// <summary>
    /// Saved states before version 1 carry no location, so they load as OffMap. The part of day is
    /// recovered from the saved date-time.
    /// </summary>
    public StoryEvent(StoryEventState state)
        : this(things: state.Things,
               positivity: (sbyte)state.Positivity,
               significanceMagnitude: FixedPoint.FromRaw(state.Significance),
               description: state.Description,
               location: state.Version < 1 ? Location.OffMap : new Location(state.Location),
               timeOfDay: new DwergDateTime(state.DateTime).GetTimeOfDay(),
               count: state.Count)
    { }

    private StoryEvent(List<ThingId> things, sbyte positivity, FixedPoint significanceMagnitude, string description, Location location, TimeOfDay timeOfDay, int count)
    {
        this.things = things;
        this.positivity = positivity;
        Significance = significanceMagnitude;
        this.description = description;
        this.location = location;
        TimeOfDay = timeOfDay;
        this.count = count;
    }

    internal StoryEvent DeepClone()
    {
        return new StoryEvent(
            things: new List<ThingId>(things),
            positivity: positivity,
            significanceMagnitude: Significance,
            description,
            location,
            TimeOfDay,
            count);
    }

    /// <summary>
    /// Magnitude and count are not compared, so events that differ only in strength merge. The
    /// things must match in the same order.
    /// </summary>
    internal bool IsSimilar(StoryEvent other)
    {
        return TimeOfDay == other.TimeOfDay
            && positivity == other.positivity
            && location == other.location
            && things.SequenceEqual(other.things)
            && description == other.description;
    }

    /// <summary>
    /// Adds the other event's magnitude and counts one more occurrence, ignoring the other's own
    /// count: merging strengths 2 and 3 gives 5 and count 2.
    /// </summary>
    internal void CombineWithSimilar(StoryEvent other)
    {
        Significance += other.Significance;
        count += 1;
    }

    internal StoryItemDisplay DisplayModel()
    {
        string displayDescription = description;
        if (count > 1)
        {
            displayDescription += " (x" + count.ToString() + ")";
        }
        return new StoryItemDisplay(things.Take(2).ToList(), displayDescription, location);
    }

    internal StoryEventState State(DwergDateTime dateTime)
    {
        StoryEventState state =  new StoryEventState
        {
            Significance = Significance.RawValue,
            DateTime = dateTime.State(),
            Positivity = positivity,
            Count = count,
            Description = description,
            Location = new ProtoLocation(location),
            Version = CurrentVersion
        };

        state.Things.AddRange(things);

        return state;
    }
}
