/*
 * Pairs a job proxy with the location it was ordered at; subclasses may override Location to
 * report another place.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Jobs
{
    internal class LocatedJobProxy
    {
        internal virtual Location Location { get; }
        internal readonly JobProxy Proxy;

        internal LocatedJobProxy(Location location, JobProxy proxy)
        {
            Location = location;
            Proxy = proxy;
        }
    }
}
