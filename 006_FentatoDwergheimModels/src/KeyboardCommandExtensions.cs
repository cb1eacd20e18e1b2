/*
 * Maps keyboard commands to the labels shown for them, marks the commands no longer offered, and
 * finds the command behind a tool button. FromUserToolId turns a tool and its building into a
 * command, picking out floors and doors under Build. IsKeyboardTool joins
 * UserToolIdExtensions.TryGetCommand with that mapping and IsObsolete to decide whether a button
 * gets a key.
 */
namespace Fentato.Dwergheim.Models
{
    /// <summary>
    /// The names key commands are shown under, which commands are no longer offered, and the
    /// command of a tool button.
    /// </summary>
    public static class KeyboardCommandExtensions
    {
        /// <summary>
        /// Kept in the enum so stored bindings still read, but not shown or bound any more: the
        /// four fixed view commands gave way to SwitchDrawAxis and SwitchDrawLevels, and farms are
        /// laid out with the farm button.
        /// </summary>
        public static bool IsObsolete(this KeyboardCommand command)
        {
            // Exactly five commands are obsolete; any value not listed falls to default and is
            // offered.
            switch (command)
            {
                case KeyboardCommand.ViewPlanWithDepth:
                case KeyboardCommand.ViewPlanOneLevel:
                case KeyboardCommand.ViewElevationWithDepth:
                case KeyboardCommand.ViewElevationOneLevel:
                case KeyboardCommand.FarmTool:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The label shown for a command.
        /// </summary>
        public static string DisplayString(this KeyboardCommand command)
        {
            switch (command)
            {
                // Each case returns its own label, so a command left out is not an error; it shows
                // its enum name instead.
                case KeyboardCommand.ViewTool: return "View";
                case KeyboardCommand.ChopTreesTool: return "Chop Trees";
                case KeyboardCommand.HarvestTool: return "Harvest";
                case KeyboardCommand.MineTool: return "Mine";
                case KeyboardCommand.BuildTool: return "Build";
                case KeyboardCommand.FloorTool: return "Build Floor";
                case KeyboardCommand.StairsTool: return "Stairs";
                case KeyboardCommand.DoorTool: return "Build Door";
                case KeyboardCommand.CancelJobsTool: return "Remove Jobs";
                case KeyboardCommand.PauseToggle: return "Pause";
                case KeyboardCommand.PlayOneTick: return "Advance One Tick";
                case KeyboardCommand.Play: return "Play";
                case KeyboardCommand.PlayX2: return "Play x2";
                case KeyboardCommand.PlayX4: return "Play x4";
                case KeyboardCommand.PlayX8: return "Play x8";
                case KeyboardCommand.Cancel: return "Cancel";
                case KeyboardCommand.LegendToggle: return "Legend";
                case KeyboardCommand.MoveCameraNorth: return "Move North";
                case KeyboardCommand.MoveCameraSouth: return "Move South";
                case KeyboardCommand.MoveCameraWest: return "Move West";
                case KeyboardCommand.MoveCameraEast: return "Move East";
                case KeyboardCommand.MoveCameraUp: return "Level Up";
                case KeyboardCommand.MoveCameraDown: return "Level Down";
                case KeyboardCommand.ZoomIn: return "Zoom In";
                case KeyboardCommand.ZoomOut: return "Zoom Out";
                case KeyboardCommand.CentreCameraOnWorld: return "Centre on World";
                case KeyboardCommand.CycleAgents: return "Next Dwerg";
                // The obsolete commands keep their labels too; IsObsolete, not this switch,
                // decides what is offered.
                case KeyboardCommand.ViewPlanWithDepth: return "Plan with Depth";
                case KeyboardCommand.ViewPlanOneLevel: return "Plan, One Level";
                case KeyboardCommand.ViewElevationWithDepth: return "Elevation with Depth";
                case KeyboardCommand.ViewElevationOneLevel: return "Elevation, One Level";
                case KeyboardCommand.StockpileTool: return "Stockpile";
                case KeyboardCommand.MoveToTool: return "Move Dwergs";
                case KeyboardCommand.SwitchDrawAxis: return "Switch View Axis";
                case KeyboardCommand.SwitchDrawLevels: return "Switch View Levels";
                case KeyboardCommand.SelectAll: return "Select All";
                case KeyboardCommand.DeselectAll: return "Deselect All";
                case KeyboardCommand.FarmTool: return "Farm";
                case KeyboardCommand.WorkshopTool: return "Workshop";
                case KeyboardCommand.ToggleHud: return "Show or Hide HUD";
                // Any command not listed falls back to its enum name.
                default: return command.ToString();
            }
        }

        /// <summary>
        /// Whether the button of a tool's building has a key: Build has separate keys for floors
        /// and doors.
        /// </summary>
        public static bool IsKeyboardTool(UserToolId tool, ThingId building)
        {
            // Both must hold: the tool alone must have a command in UserToolIdExtensions, and the
            // command this class maps from the tool and building must not be obsolete. So Build
            // with a floor is judged by FloorTool, not by the command Build maps to.
            return UserToolIdExtensions.TryGetCommand(tool, out _) && !FromUserToolId(tool, building).IsObsolete();
        }

        /// <summary>
        /// Build with Floor gives FloorTool and Build with Door gives DoorTool; every other pair,
        /// Build with any other building included, gives the tool's own command.
        /// </summary>
        public static KeyboardCommand FromUserToolId(UserToolId tool, ThingId building)
        {
            // The tool is tested first, so a Floor or Door building under any other tool is not
            // special.
            if (tool == UserToolId.Build && building == ThingId.Floor)
            {
                return KeyboardCommand.FloorTool;
            }
            if (tool == UserToolId.Build && building == ThingId.Door)
            {
                return KeyboardCommand.DoorTool;
            }
            // This is the one-argument extension on UserToolId, not this class's two-argument
            // method of the same name, so the call does not recurse.
            return tool.FromUserToolId();
        }
    }
}
