/*
 * Holds, in a fixed order, the sprite names used for job indicator icons.
 */
namespace Fentato.Dwergheim.UI
{
    public class JobIndicatorIcons
    {
        /// <summary>
        /// Lookups are by position, so inserting or reordering entries changes the name that every
        /// later index returns. The same build sprite name appears at two positions, and both
        /// resolve to it.
        /// </summary>
        public static readonly string[] Icons = new[]
        {
            "MissingIcon",
            "IconJobIndicatorMine",
            "IconJobIndicatorBuild",
            "IconJobIndicatorBuildFloor",
            "IconJobIndicatorBuildDoor",
            "IconJobIndicatorStairs",
            "IconJobIndicatorHarvest",
            "IconJobIndicatorMove",
            "IconJobIndicatorStockpile",
            "IconJobIndicatorFarm",
            "IconJobIndicatorSocial",
            "IconJobIndicatorEat",
            "IconJobIndicatorDrink",
            "IconJobIndicatorMelee",
            "IconJobIndicatorSleep",
            "IconJobIndicatorSowSeeds",
            "IconJobIndicatorCraft",
            "IconJobIndicatorStoke",
            "IconJobIndicatorBuild",
            "IconJobIndicatorButcher",
            "IconJobIndicatorSocialLove",
            "IconJobIndicatorSocialInsult",
            "IconJobIndicatorFlee"
        };
    }
}
