/*
 * An activity that reports itself complete and successful at once.
 */
namespace Fentato.Dwergheim.Simulation.Activities
{
    class NoOpActivity : BaseActivity
    {
        public override bool DidSucceed { get { return true; } }
        public override bool IsComplete { get { return true; } }
    }
}
