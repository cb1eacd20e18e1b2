using System;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A slider over the whole numbers from lower to upper: the thumb snaps to the nearest one,
    /// and OnChanged hears of the new number when the user changes it.
    /// </summary>
    public class OrdinalSlider : Slider
    {
        private readonly int lower;
        private readonly int upper;

        public int Value => this.lower + (int)Math.Round(this.Portion * (this.upper - this.lower));
        public new Action<int> OnChanged { get; set; }

        public OrdinalSlider(Rectangle frame, int trackHeight, Point indicatorSize, int lower, int upper)
            : base(frame, trackHeight, indicatorSize)
        {
            this.lower = lower;
            this.upper = upper;
        }

        public void SetValue(int value)
        {
            base.SetValue(this.PortionOf(value));
        }

        private float PortionOf(int value)
        {
            return this.upper == this.lower ? 0 : (Math.Clamp(value, Math.Min(this.lower, this.upper), Math.Max(this.lower, this.upper)) - this.lower) / (float)(this.upper - this.lower);
        }

        protected override void ChangeByUser(float portion)
        {
            int before = this.Value;
            base.SetValue(this.PortionOf(this.lower + (int)Math.Round(portion * (this.upper - this.lower))));
            if (this.Value != before)
            {
                this.OnChanged?.Invoke(this.Value);
            }
        }

        /// <summary>
        /// A key moves one number.
        /// </summary>
        protected override float KeyStepPortion => this.upper == this.lower ? 0 : 1f / Math.Abs(this.upper - this.lower);
    }
}
