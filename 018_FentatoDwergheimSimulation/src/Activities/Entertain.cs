using Fentato.MathExtensions;

namespace Fentato.Dwergheim.Simulation.Activities
{
    /// <summary>
    ///     Entertain performer. Careful: Might or might not take longer than specified Duration, as a performer may
    ///     linger longer for entertainment value. Has normal regain for Social need but additional Fun need regain.
    /// </summary>
    internal class Entertain : Socialise
    {
        /// <summary>
        /// Default duration of six.
        /// </summary>
        public Entertain() : this(FixedPoint.FromInt(6))
        {
        }


        public Entertain(FixedPoint duration) : base(duration)
        {
        }


        public override void Update(FixedPoint deltaSeconds, Acting performer, ActivityInteractable world)
        {
            // Fun is regained before the base Socialise update, which also handles the Social need
            // and completion.
            performer.Entertain(deltaSeconds, world);
            base.Update(deltaSeconds, performer, world);
        }
    }
}
