/*
 * Stores a fluid source as a read-only location and byte rate, and converts between it and
 * FluidSourceState through the constructors and State.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Fluids;

internal readonly struct Source
{
    internal readonly Location Location;
    internal readonly byte Rate;

    /// <summary>
    /// Narrows the state's rate to a byte before delegating.
    /// </summary>
    internal Source(FluidSourceState src) :
        this(new Location(src.Location), (byte) src.Rate)
    {
    }

    internal Source(Location location, byte rate)
    {
        Location location1 = location;
        byte rate1 = rate;

        Location = location1;
        Rate = rate1;
    }

    /// <summary>
    /// Builds a fresh state object on each call.
    /// </summary>
    internal FluidSourceState State()
    {
        return new FluidSourceState
        {
            Location = new ProtoLocation(Location), Rate = Rate
        };
    }
}
