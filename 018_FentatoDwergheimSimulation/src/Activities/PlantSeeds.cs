/*
 * Non-idle activity that otherwise inherits all its behaviour from BaseActivity.
 */
namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class PlantSeeds : BaseActivity
    {
        public override bool IsIdle => false;

        public PlantSeeds()
        {
        }
    }
}
