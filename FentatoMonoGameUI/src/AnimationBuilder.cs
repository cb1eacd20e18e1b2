using System;
using Fentato.MathExtensions;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// Describes an animation of a layout step by step; a builder can stand where its built
    /// animation is wanted.
    /// </summary>
    public class AnimationBuilder
    {
        private readonly Animation animation;

        public AnimationBuilder(Layout target)
        {
            this.animation = new Animation(target);
        }

        /// <summary>
        /// Moves from where the layout is when the animation starts.
        /// </summary>
        public AnimationBuilder Position(Point to)
        {
            this.animation.ToPosition = to;
            return this;
        }

        public AnimationBuilder Position(Point from, Point to)
        {
            this.animation.FromPosition = from;
            this.animation.ToPosition = to;
            return this;
        }

        public AnimationBuilder Opacity(float from, float to)
        {
            this.animation.FromOpacity = from;
            this.animation.ToOpacity = to;
            return this;
        }

        public AnimationBuilder Over(double seconds)
        {
            this.animation.Duration = seconds;
            return this;
        }

        public AnimationBuilder After(double seconds)
        {
            this.animation.Delay = seconds;
            return this;
        }

        public AnimationBuilder Curving(RCurve curve)
        {
            this.animation.Curve = curve;
            return this;
        }

        /// <summary>
        /// Calls step with the portion done on every frame, and end once the animation completes.
        /// </summary>
        public AnimationBuilder Function(Action<float, Layout> step, Action<Layout> end)
        {
            this.animation.Step = step;
            this.animation.StepEnd = end;
            return this;
        }

        /// <summary>
        /// As Function, for a step that gives a value; the value is not used.
        /// </summary>
        public AnimationBuilder Function<T>(Func<float, Layout, T> step, Action<Layout> end)
        {
            return this.Function((portion, layout) => { step(portion, layout); }, end);
        }

        public AnimationBuilder CompletingWith(Action<Animation> completion)
        {
            this.animation.Completion = completion;
            return this;
        }

        public AnimationBuilder RepeatForever()
        {
            this.animation.RepeatsForever = true;
            return this;
        }

        public Animation Build()
        {
            return this.animation;
        }

        public static implicit operator Animation(AnimationBuilder builder)
        {
            return builder.Build();
        }
    }
}
