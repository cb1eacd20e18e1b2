/*
 * Holds the display labels for job indicators in one shared array, kept in a fixed order.
 */
namespace Fentato.Dwergheim.Shared
{
    public static class JobIndicatorNames
    {
        /// <summary>
        /// A public static field that is not readonly, so any code can reassign it or change
        /// entries for every reader. It holds 23 labels, indices 0 to 22, with Idling at 0.
        /// </summary>
        public static string[] Names = new string[]
        {
            "Idling",
            "Mining",
            "Building Walls",
            "Laying Floors",
            "Building Doors",
            "Stairs",
            "Harvesting",
            "Moving",
            "Stockpiling",
            "Farming",
            "Socialising",
            "Eating",
            "Drinking",
            "Melee",
            "Sleep",
            "Sowing Seeds",
            "Crafting",
            "Stoking",
            "Building",
            "Butchering",
            "Insulting",
            "Loving",
            "Fleeing"
        };
    }
}
