/*
 * Abstract base for social activities. It keeps a planned duration and adds each tick's time to
 * `lifetime` before the base update. Reset zeroes `lifetime` but keeps `duration`, and
 * `wasInterrupted` is left for subclasses to set and read.
 */
using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    abstract class Socialise : BaseActivity
    {
        protected FixedPoint duration;
        protected FixedPoint lifetime;
        protected bool wasInterrupted;

        public override bool IsIdle { get { return false; } }

        public Socialise(FixedPoint duration) {
            this.duration = duration;
        }

        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world) {
            lifetime += deltaSeconds;
            base.Update(deltaSeconds, performer, world);
        }

        public override void Reset() {
            lifetime = FixedPoint.Zero;
            base.Reset();
        }
    }
}
