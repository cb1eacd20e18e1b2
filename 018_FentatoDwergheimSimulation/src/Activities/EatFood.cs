using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Simulation.Entities.Items;

namespace Fentato.Dwergheim.Simulation.Activities
{
    /// <summary>
    ///     Eat food that is available to location. Consumes entire item at once.
    /// </summary>
    internal class EatFood : ConsumeItem
    {
        /// <summary>
        /// Food items only; the sound key is handed to the base consume activity.
        /// </summary>
        public EatFood() : base(item => item.Is(ItemFlags.Food),
            (agent, item, amount) => { agent.Eat(item, amount); }, "InGame/Dwerg/dwergEating")
        {
        }
    }
}
