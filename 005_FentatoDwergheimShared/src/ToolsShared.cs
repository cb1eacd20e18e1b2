/*
 * Holds two volume size limits and the display label for each tool.
 */
namespace Fentato.Dwergheim.Shared
{
    public static class ToolsShared
    {
        public const int LargeMaxVolumeSize = 64;
        public const int SmallMaxVolumeSize = 16;

        /// <summary>
        /// Forty-one labels, written in the same order as the entries of ToolJobIndicatorMap, so
        /// inserting or removing one shifts every later label out of step with it. "Move To"
        /// appears twice, in the places of MoveToAdjacent and Move.
        /// </summary>
        public static readonly string[] Names = {
            "View"
            ,"Mine"
            ,"Chop Trees"
            ,"Build"
            ,"Floor"
            ,"Remove Jobs/Stockpiles"
            ,"Mine Stairs Down"
            ,"Mine Stairs Up"
            ,"Door"
            ,"Build Stairs Down"
            ,"Build Stairs Up"
            ,"Stairs"
            ,"Mine Stairs Up/Down"
            ,"Build Stairs Up/Down"
            ,"Harvest"
            ,"Move To"
            ,"Mine Ramps"
            ,"Mine Ramp Up"
            ,"Mine Ramp Down"
            ,"Remove Floor"
            ,"Remove Completely"
            ,"Remove Ramps and Stairs"
            ,"Remove Buildings"
            ,"Stockpile"
            ,"Farm"
            ,"Move To"
            ,"Attack"
            ,"Lock"
            ,"Unlock"
            ,"Sow"
            ,"Workshop"
            ,"Craft"
            ,"Fetch"
            ,"Stoke"
            ,"Smelt"
            ,"Drop Item"
            ,"Pickup Item"
            ,"Equip Item"
            ,"Butcher"
            ,"Flee"
            ,"Move Away"
        };
    }
}
