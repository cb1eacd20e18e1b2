/*
 * Maps the base slider's 0 to 1 portions onto whole numbers from lower to upper, and snaps each
 * user move to the nearest whole number. The constructor wires the base change callback to report
 * the pair as numbers through OnChanged.
 */
using System;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A dual slider over the whole numbers from lower to upper; OnChanged hears of the new pair
    /// when the user changes it.
    /// </summary>
    public class DualOrdinalSlider : DualSlider
    {
        private readonly int lower;
        private readonly int upper;

        private int LowerValue => this.ValueOf(this.LowerPortion);
        private int UpperValue => this.ValueOf(this.UpperPortion);
        public Action<int, int> OnChanged { get; set; }

        public DualOrdinalSlider(Rectangle frame, int trackHeight, Point indicatorSize, int lower, int upper)
            : base(frame, trackHeight, indicatorSize)
        {
            this.lower = lower;
            this.upper = upper;
            this.OnPortionsChanged = (_, _) => this.OnChanged?.Invoke(this.LowerValue, this.UpperValue);
        }

        public void SetValues(int lowerValue, int upperValue)
        {
            // Values outside the bounds are clamped by SetPortions, and because SetPortions
            // reports nothing, setting values from code does not call OnChanged.
            this.SetPortions(this.PortionOf(lowerValue), this.PortionOf(upperValue));
        }

        /// <summary>
        /// Rounds to the nearest whole number: from 0 to 10, portion 0.34 gives 3.
        /// </summary>
        private int ValueOf(float portion) => this.lower + (int)Math.Round(portion * (this.upper - this.lower));

        /// <summary>
        /// Equal bounds give 0 rather than dividing by zero.
        /// </summary>
        private float PortionOf(int value) => this.upper == this.lower ? 0 : (value - this.lower) / (float)(this.upper - this.lower);

        protected override float Snap(float portion) => this.PortionOf(this.ValueOf(portion));
    }
}
