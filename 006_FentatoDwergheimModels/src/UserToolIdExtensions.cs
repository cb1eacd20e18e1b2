namespace Fentato.Dwergheim.Models
{
    /// <summary>
    /// What kind of tool a tool id is, the key command that selects it, and how a saved tool id of
    /// the old format splits into a tool and the building it placed.
    /// </summary>
    public static class UserToolIdExtensions
    {
        /// <summary>
        /// Digging and removing tools, which the job listeners group together under Mine.
        /// </summary>
        public static bool IsMiningTool(this UserToolId tool)
        {
            switch (tool)
            {
                case UserToolId.Mine:
                case UserToolId.LegacyMineStairsDown:
                case UserToolId.LegacyMineStairsUp:
                case UserToolId.LegacyMineStairsUpDown:
                case UserToolId.MinePits:
                case UserToolId.LegacyMineRampUp:
                case UserToolId.LegacyMineRampDown:
                case UserToolId.RemoveFloor:
                case UserToolId.RemoveCompletely:
                case UserToolId.RemoveRampsAndStairs:
                case UserToolId.RemoveBuildings:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The tools that send agents somewhere rather than set work there.
        /// </summary>
        public static bool IsMoveTool(this UserToolId tool)
        {
            return tool == UserToolId.MoveToAdjacent || tool == UserToolId.MoveTo || tool == UserToolId.MoveAway;
        }

        /// <summary>
        /// Whether work of this tool, placing the given building, clears a stockpile designation
        /// where it is done: digging and building do, except laying a floor, which a stockpile
        /// can stand on.
        /// </summary>
        public static bool RemovesStockpile(this UserToolId tool, Provision building)
        {
            if (tool.IsMiningTool())
            {
                return true;
            }

            switch (tool)
            {
                case UserToolId.Build:
                    return building?.Item != ThingId.Floor;
                case UserToolId.Stairs:
                case UserToolId.Farm:
                case UserToolId.Workshop:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// A tool has a key of its own when a command selects it and that command is still offered.
        /// </summary>
        public static bool IsKeyboardTool(this UserToolId tool)
        {
            return TryGetCommand(tool, out var command) && !command.IsObsolete();
        }

        /// <summary>
        /// The key command that selects the tool; ViewTool for a tool without one.
        /// </summary>
        public static KeyboardCommand FromUserToolId(this UserToolId tool)
        {
            return TryGetCommand(tool, out var command) ? command : KeyboardCommand.ViewTool;
        }

        internal static bool TryGetCommand(UserToolId tool, out KeyboardCommand command)
        {
            switch (tool)
            {
                case UserToolId.View: command = KeyboardCommand.ViewTool; return true;
                case UserToolId.Mine: command = KeyboardCommand.MineTool; return true;
                case UserToolId.ChopTrees: command = KeyboardCommand.ChopTreesTool; return true;
                case UserToolId.Harvest: command = KeyboardCommand.HarvestTool; return true;
                case UserToolId.Build: command = KeyboardCommand.BuildTool; return true;
                case UserToolId.LegacyBuildFloor: command = KeyboardCommand.FloorTool; return true;
                case UserToolId.LegacyBuildDoor: command = KeyboardCommand.DoorTool; return true;
                case UserToolId.Stairs: command = KeyboardCommand.StairsTool; return true;
                case UserToolId.RemoveJobs: command = KeyboardCommand.CancelJobsTool; return true;
                case UserToolId.Stockpile: command = KeyboardCommand.StockpileTool; return true;
                case UserToolId.MoveTo: command = KeyboardCommand.MoveToTool; return true;
                case UserToolId.Farm: command = KeyboardCommand.FarmTool; return true;
                case UserToolId.Workshop: command = KeyboardCommand.WorkshopTool; return true;
                default: command = KeyboardCommand.ViewTool; return false;
            }
        }

        /// <summary>
        /// Old saves stored one tool id for a tool and the building it placed (LegacyBuildDoor and
        /// the like). Splits such an id into today's tool and that building; any other id keeps
        /// its tool and no building.
        /// </summary>
        public static ToolBuilding LegacyIdToToolBuilding(this UserToolId tool)
        {
            switch (tool)
            {
                case UserToolId.LegacyBuildFloor:
                    return new ToolBuilding(UserToolId.Build, ThingId.Floor);
                case UserToolId.LegacyBuildDoor:
                    return new ToolBuilding(UserToolId.Build, ThingId.Door);
                case UserToolId.LegacyBuildStairsDown:
                    return new ToolBuilding(UserToolId.Build, ThingId.StairsDown);
                case UserToolId.LegacyBuildStairsUp:
                    return new ToolBuilding(UserToolId.Build, ThingId.StairsUp);
                case UserToolId.LegacyBuildStairsUpDown:
                    return new ToolBuilding(UserToolId.Build, ThingId.StairsUpDown);
                case UserToolId.LegacyMineStairsDown:
                    return new ToolBuilding(UserToolId.Stairs, ThingId.StairsDown);
                case UserToolId.LegacyMineStairsUp:
                    return new ToolBuilding(UserToolId.Stairs, ThingId.StairsUp);
                case UserToolId.LegacyMineStairsUpDown:
                    return new ToolBuilding(UserToolId.Stairs, ThingId.StairsUpDown);
                case UserToolId.LegacyMineRampUp:
                    return new ToolBuilding(UserToolId.MinePits, ThingId.RampUp);
                case UserToolId.LegacyMineRampDown:
                    return new ToolBuilding(UserToolId.MinePits, ThingId.RampDown);
                default:
                    return new ToolBuilding(tool, ThingId.Nothing);
            }
        }
    }
}
