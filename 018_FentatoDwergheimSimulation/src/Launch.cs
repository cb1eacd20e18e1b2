/*
 * Declares an internal Launch class with only an empty constructor.
 */
namespace Fentato.Dwergheim.Simulation
{
    internal class Launch
    {
        public Launch()
        {
        }
    }
}
