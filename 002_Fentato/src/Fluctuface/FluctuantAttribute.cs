using System;

namespace Fentato.Fluctuface
{
    /// <summary>
    /// Marks a static field as a tuning value that can be changed while the program runs, under
    /// the given name and within [Min, Max].
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class FluctuantAttribute : Attribute
    {
        public string Name { get; }

        public float Min { get; }

        public float Max { get; }

        public FluctuantAttribute(string name, float min, float max)
        {
            this.Name = name;
            this.Min = min;
            this.Max = max;
        }
    }
}
