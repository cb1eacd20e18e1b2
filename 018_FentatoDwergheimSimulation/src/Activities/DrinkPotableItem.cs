/*
 * Consumes the first carried potable item in four parts through the performer's Drink, with a
 * drinking sound.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation.Activities
{
    internal class DrinkPotableItem : ConsumeItem
    {
        public DrinkPotableItem() : base(item => item.Is(ItemFlags.Potable), (agent, item, amount) => agent.Drink(item, amount), "InGame/Dwerg/dwergDrinking") { }
    }
}
