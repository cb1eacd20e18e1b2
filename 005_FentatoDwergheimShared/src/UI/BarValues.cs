/*
 * Immutable value holder for one bar: a fractional portion plus an increase and a decrease, each
 * paired with a ThingId reason, compared field by field.
 */
using System;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared.UI
{
    public class BarValues : IEquatable<BarValues>
    {
        public readonly float Portion;
        public readonly int Increase;
        public readonly ThingId IncreaseReason;
        public readonly int Decrease;
        public readonly ThingId DecreaseReason;
        
        /// <summary>
        /// Both shorter constructors chain to the full one, so any amount left out is zero and any
        /// reason left out is ThingId.Empty.
        /// </summary>
        public BarValues() : this(0, 0, ThingId.Empty) { }
        public BarValues(float portion, int increase, ThingId increaseReason) : this(portion, increase, increaseReason, 0, ThingId.Empty) { }

        public BarValues(float portion, int increase, ThingId increaseReason, int decrease, ThingId decreaseReason)
        {
            Portion = portion;
            Increase = increase;
            IncreaseReason = increaseReason;
            Decrease = decrease;
            DecreaseReason = decreaseReason;
        }

        /// <summary>
        /// Portion is compared with exact float equality, so bars that differ only by rounding
        /// count as unequal.
        /// </summary>
        public bool Equals(BarValues other)
        {
            return Portion == other.Portion && 
                   Increase == other.Increase && IncreaseReason == other.IncreaseReason &&
                   Decrease == other.Decrease && DecreaseReason == other.DecreaseReason; 
        }
    }
}
