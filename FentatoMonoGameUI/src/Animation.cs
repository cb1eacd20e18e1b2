using System;
using Fentato.MathExtensions;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A change of one layout over time, run by the window it is added to: after its delay it
    /// moves the layout, fades it or calls its function with the portion done, shaped by its
    /// curve, then completes, or starts again when it repeats forever.
    /// </summary>
    public class Animation
    {
        public Layout Target { get; }

        internal double Delay;
        internal double Duration;
        internal RCurve Curve = RCurve.Linear;
        internal bool RepeatsForever;
        internal Point? FromPosition;
        internal Point? ToPosition;
        internal float? FromOpacity;
        internal float? ToOpacity;
        internal Action<float, Layout> Step;
        internal Action<Layout> StepEnd;
        internal Action<Animation> Completion;

        private double elapsed;
        private bool hasStarted;
        private Point startPosition;

        internal Animation(Layout target)
        {
            this.Target = target;
        }

        /// <summary>
        /// Moves the animation on by the seconds passed; true once it has completed.
        /// </summary>
        internal bool Advance(double seconds)
        {
            this.elapsed += seconds;
            if (this.elapsed < this.Delay)
            {
                return false;
            }
            if (!this.hasStarted)
            {
                this.hasStarted = true;
                this.startPosition = this.FromPosition ?? this.Target.Frame.Location;
            }
            double time = this.Duration <= 0 ? 1 : Math.Min(1, (this.elapsed - this.Delay) / this.Duration);
            float portion = (float)RelationCurve.Fn[(int)this.Curve](time);
            this.Apply(portion);
            if (time < 1)
            {
                return false;
            }
            if (this.RepeatsForever)
            {
                this.elapsed = this.Delay;
                return false;
            }
            this.StepEnd?.Invoke(this.Target);
            this.Completion?.Invoke(this);
            return true;
        }

        private void Apply(float portion)
        {
            if (this.ToPosition is Point to)
            {
                var from = this.startPosition.ToVector2();
                var position = from + (to.ToVector2() - from) * portion;
                this.Target.Frame.Location = new Point((int)Math.Round(position.X), (int)Math.Round(position.Y));
            }
            if (this.ToOpacity is float toOpacity)
            {
                float fromOpacity = this.FromOpacity ?? this.Target.Alpha;
                this.Target.Alpha = fromOpacity + (toOpacity - fromOpacity) * portion;
            }
            this.Step?.Invoke(portion, this.Target);
        }
    }
}
