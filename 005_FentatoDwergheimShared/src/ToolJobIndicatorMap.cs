/*
 * Maps each user tool to the job indicator shown for it. Values is a public, writable static
 * field, so any code can read or change the table.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Shared
{
    /// <summary>
    /// Many tools share one indicator. For example, every stair and ladder tool shows Stairs, and
    /// Smelt shows Stoke. View, RemoveJobs, Lock, Unlock and the item tools show Idle.
    /// </summary>
    public static class ToolJobIndicatorMap
    {
        /// <summary>
        /// Built with a collection initializer, which calls Add for each pair, so listing a tool
        /// twice fails with an exception the first time the class is used. Reading a tool that is
        /// not a key through the indexer throws KeyNotFoundException; TryGetValue avoids that.
        /// Beyond the summary above: both harvest tools show Harvest, every tool named
        /// Mine-something shows Mine, BuildWall and BuildWorkshop show Build, PreyOn shows Melee
        /// and Work shows Craft. MoveToAdjacent, Move, Fetch, Flee and MoveAway all show Move.
        /// </summary>
        public static Dictionary<UserToolId, JobIndicatorId> Values = new Dictionary<UserToolId, JobIndicatorId>()
        {
            { UserToolId.View, JobIndicatorId.Idle },
            { UserToolId.Mine, JobIndicatorId.Mine },
            { UserToolId.HarvestWood, JobIndicatorId.Harvest },
            { UserToolId.BuildWall, JobIndicatorId.Build },
            { UserToolId.BuildFloor, JobIndicatorId.BuildFloor },
            { UserToolId.RemoveJobs, JobIndicatorId.Idle},
            { UserToolId.BuildStairs, JobIndicatorId.Stairs },
            { UserToolId.BuildLadder, JobIndicatorId.Stairs },
            { UserToolId.BuildDoor, JobIndicatorId.BuildDoor },
            { UserToolId.BuildStairsDown, JobIndicatorId.Stairs },
            { UserToolId.BuildStairsUp, JobIndicatorId.Stairs },
            { UserToolId.BuildLadderDown, JobIndicatorId.Stairs },
            { UserToolId.BuildLadderUp, JobIndicatorId.Stairs },
            { UserToolId.BuildStairsDownOrLadderUp, JobIndicatorId.Stairs },
            { UserToolId.HarvestFood, JobIndicatorId.Harvest },
            { UserToolId.MoveToAdjacent, JobIndicatorId.Move },
            { UserToolId.MineRamp, JobIndicatorId.Mine },
            { UserToolId.MineRampUp, JobIndicatorId.Mine },
            { UserToolId.MineRampDown, JobIndicatorId.Mine },
            { UserToolId.MineFloor, JobIndicatorId.Mine },
            { UserToolId.MineAll, JobIndicatorId.Mine },
            { UserToolId.MineRampsAndStairs, JobIndicatorId.Mine },
            { UserToolId.MineBuilding, JobIndicatorId.Mine },
            { UserToolId.StockpileFood, JobIndicatorId.Stockpile },
            { UserToolId.Farm, JobIndicatorId.Farm },
            { UserToolId.Move, JobIndicatorId.Move },
            { UserToolId.PreyOn, JobIndicatorId.Melee },
            { UserToolId.Lock, JobIndicatorId.Idle },
            { UserToolId.Unlock, JobIndicatorId.Idle },
            { UserToolId.Sow, JobIndicatorId.SowSeeds},
            { UserToolId.BuildWorkshop, JobIndicatorId.Build},
            { UserToolId.Work, JobIndicatorId.Craft},
            { UserToolId.Fetch, JobIndicatorId.Move},
            { UserToolId.Stoke, JobIndicatorId.Stoke},
            { UserToolId.Smelt, JobIndicatorId.Stoke},
            { UserToolId.DropItem, JobIndicatorId.Idle},
            { UserToolId.PickupItem, JobIndicatorId.Idle},
            { UserToolId.EquipItem, JobIndicatorId.Idle},
            { UserToolId.Butcher, JobIndicatorId.Butcher},
            { UserToolId.Flee, JobIndicatorId.Move},
            { UserToolId.MoveAway, JobIndicatorId.Move}
        };
    }
}
