/*
 * Selects and moves agents. A click on an agent makes it the move group, and a click on empty
 * walkable terrain orders the current group there. A drag of at least five pixels becomes a box
 * selection kept in client.HighlightVolume. A non-null HighlightVolume is the only sign that a box
 * selection is in progress: StopSelectingAgents clears it and hides the outline, and dropping the
 * tool also empties the move group. Between presses the cursor tile and pointer show what is under
 * the cursor: a hostile, an agent or nothing.
 */
using System.Linq;
using System.Drawing;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client.UserTools
{
    class MoveTool : UserTool
    {
        private Point altPressCursorPoint;
        private Tile tile;
        /// <summary>
        /// Compared against the squared pixel distance, which needs no square root; 25 means a drag
        /// starts at 5 pixels.
        /// </summary>
        private const int DragThresholdSquared = 25;

        internal override Tile CursorTile => tile;

        public MoveTool(UserToolId toolId, DwergheimClient client, UIEventHandling ui) :
            base(toolId, client, ui)
        {
            tile = Tile.ArrowQuestionBrown;
        }

        internal override void HandleCursorMove(Location to, Point cursor)
        {
            if (isAltPressed)
            {
                // tool is already picked, but this is a drag, so select agents in range
                if (!AmSelectingAgents() && IsDragThresholdExceeded(altPressCursorPoint, cursor))
                {
                    // The box is anchored at the press location, not where the threshold was
                    // crossed.
                    client.HighlightVolume = new ToolVolume(altPressLocation, Tile.None, toolId, Building);

                    if (toolId != UserToolId.SelectAgents)
                    {
                        toolId = UserToolId.SelectAgents;
                        tile = Tile.ArrowQuestionBrown;
                        ui.UpdateToolPointer(toolId);
                    }

                    ui.ShowSelectionOutline();
                }

                // amount to outline
                if (AmSelectingAgents())
                {
                    // if there are agents below the view level, count them as part of this selection
                    var selectTo = client.ViewAxis == ViewAxis.Side ?
                        new Location(to.X, to.Y, System.Math.Max(to.Z, client.ViewPosition.Z)) :
                        to; // if offered a top down view, default to just a 2D x/y selection
                    client.HighlightVolume.To = selectTo;
                }
            }
            else
            {
                SetToolTypeForLocation(to);
            }

            base.HandleCursorMove(to, cursor);
        }

        internal override void HandleAltPress(Location at, Point cursor)
        {
            // Kept in screen pixels for the drag threshold check.
            altPressCursorPoint = cursor;
            SetToolTypeForLocation(at);
            isCursorLocationFixed = false;
            base.HandleAltPress(at, cursor);
        }

        internal override void HandleAltRelease(Location at)
        {
            if (AmSelectingAgents())
            {
                // if there are agents below the view level, count them as part of this selection
                var selectTo = client.ViewAxis == ViewAxis.Side ?
                    new Location(at.X, at.Y, System.Math.Max(at.Z, client.ViewPosition.Z)) :
                    at; // if offered a top down view, default to just a 2D x/y selection
                // The group covers everything from the box's start to the adjusted release point.
                ui.SetMoveGroupToAgentsInVolume(client.HighlightVolume.From, selectTo);
                StopSelectingAgents();
            }
            else
            {
                SetToolTypeForLocation(at);
                // A click on an agent makes it the move group; a click anywhere else tries to move
                // the current group there.
                var agent = client.AgentAt(at);
                if (agent == ThingId.None)
                {
                    MoveTo(at);
                }
                else
                {
                    ui.SetMoveGroup(agent);
                }
            }

            base.HandleAltRelease(at);
        }

        internal override void BackCancel(bool escapeKey = false)
        {
            // Back or escape first cancels a box selection; only when none is active does it
            // return to the in-game screen.
            if (AmSelectingAgents())
            {
                StopSelectingAgents();
            }
            else
            {
                ui.ShowInGameScreen();
            }
            base.BackCancel(escapeKey);
        }

        internal override void OnDropped(UserToolId newToolId)
        {
            // Both the box and the move group are cleared so neither carries over to the next
            // tool.
            StopSelectingAgents();
            ui.RemoveAllFromMoveGroup();
            base.OnDropped(newToolId);
        }

        private bool AmSelectingAgents()
        {
            return client.HighlightVolume != null;
        }

        private void StopSelectingAgents()
        {
            if (AmSelectingAgents())
            {
                client.HighlightVolume = null;
                ui.HideSelectionOutline();
            }
        }

        private void MoveTo(Location at)
        {
            var tileFlags = client.TerrainFlagsAt(at);

            // Only allow move to open walkable terrain
            if ((tileFlags & TerrainFlags.Terrain) == TerrainFlags.Terrain && (tileFlags & TerrainFlags.TraversableWalk) == TerrainFlags.TraversableWalk)
            {
                // An order is sent only if the group has agents, with each agent added as one
                // provision.
                var group = ui.MoveGroupAgents();
                if (group.Any())
                {
                    var cmd = new JobCommand
                    {
                        Cmd = JobCommandId.Move,
                        LocationFrom = new ProtoLocation(at),
                        LocationTo = new ProtoLocation(at),
                        Tool = toolId,
                    };
                    cmd.Provisions.AddRange(group.Select(agent => Provision.ForItem(agent)));
                    client.HandleJobCommand(cmd);
                }
                else
                {
                    ui.ShowMessage(UserMessage.Prompt, "Select a Dwerg to move.");
                }
            }
            else
            {
                ui.ShowMessage(UserMessage.Prompt, "Select open terrain to move to.");
            }
        }

        protected override void SetToolTypeForLocation(Location location)
        {
            var oldToolId = toolId;

            // A hostile takes precedence over an agent at the same location.
            if (client.IsHostileAt(location))
            {
                toolId = UserToolId.Attack;
                tile = Tile.ArkArrow1;
            }
            else if (client.AgentAt(location) != ThingId.None)
            {
                // Both agent and empty cases keep SelectAgents; only the tile colour differs.
                toolId = UserToolId.SelectAgents;
                tile = Tile.ArrowQuestionPurple;
            }
            else
            {
                toolId = UserToolId.SelectAgents;
                tile = Tile.ArrowQuestionBrown;
            }

            if (toolId != oldToolId)
            {
                ui.UpdateToolPointer(toolId);
            }
        }

        private static bool IsDragThresholdExceeded(Point pressStartedAtPoint, Point point)
        {
            // Example: moving 3 right and 4 down gives 9 + 16 = 25, which reaches the threshold.
            return (point.X - pressStartedAtPoint.X) * (point.X - pressStartedAtPoint.X) +
                   (point.Y - pressStartedAtPoint.Y) * (point.Y - pressStartedAtPoint.Y) >= DragThresholdSquared;
        }
    }
}
