/*
 * Pairs a job indicator id with a display name; both are fixed once the object is built.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared
{
    public class JobIndicator
    {
        public readonly JobIndicatorId Indicator;
        public readonly string Name;

        public JobIndicator(JobIndicatorId indicator, string name)
        {
            Indicator = indicator;
            Name = name;
        }
    }
}
