/*
 * Implements the default pointer tool, which retargets itself on every cursor move to whatever
 * lies under the cursor (closed door, open door, stockpile, workshop or nothing) and acts on that
 * target when alt is pressed and released at one spot. Alt-dragging instead moves the camera level
 * by the change in Y or Z, measured from drag start fields set in HandleAltPress. An alt click on
 * a door sends a build job that swaps it. On a stockpile or workshop it opens an editing panel,
 * and elsewhere it shows information and fixes the cursor until escape.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using System.Drawing;

namespace Fentato.Dwergheim.Client.UserTools
{
    internal class ViewTool : UserTool
    {
        /// <summary>
        /// Drag start coordinates. Each is advanced whenever the camera moves, so each move applies
        /// only its own step: start Y 5, cursor at Y 7 gives MoveCameraLevelBy(-2) and start 7.
        /// </summary>
        private int yAltDragpointStart;
        private int zAltDragpointStart;

        /// <summary>
        /// Edge scrolling is off while either the press or the alt press is held.
        /// </summary>
        internal override bool IsScreenEdgeScrollingAllowed => !(isPressed || isAltPressed);

        /// <summary>
        /// Starts with no target; the first cursor move or alt press sets one.
        /// </summary>
        public ViewTool(DwergheimClient client,
            UIEventHandling ui) : this(UserToolId.None, client, ui) { }

        public ViewTool(UserToolId toolId, DwergheimClient client,
            UIEventHandling ui) : base(toolId, client, ui) { }

        internal override void HandleCursorMove(Location to, Point cursor)
        {
            // Retargeting runs before the base handling on every move, so the tool id tracks the
            // location under the cursor.
            SetToolTypeForLocation(to);
            base.HandleCursorMove(to, cursor);

            if (isAltPressed)
            {
                // With YPlusDown the level axis is Y, otherwise Z; the camera moves by the negated
                // difference.
                if (client.ViewAxis == ViewAxis.YPlusDown)
                {
                    var dy = to.Y - yAltDragpointStart;
                    if (dy != 0)
                    {
                        client.MoveCameraLevelBy(-dy);
                        yAltDragpointStart = to.Y;
                    }
                }
                else
                {
                    var dz = to.Z - zAltDragpointStart;
                    if (dz != 0)
                    {
                        client.MoveCameraLevelBy(-dz);
                        zAltDragpointStart = to.Z;
                    }
                }
            }
        }

        internal override void HandleRelease(Location at)
        {
            // A plain click, pressed and released at one location, unfixes the cursor that an alt
            // click fixed.
            if (isPressed && pressLocation == at)
            {
                isCursorLocationFixed = false;
            }
            base.HandleRelease(at);
        }

        internal override void HandleAltPress(Location at)
        {
            SetToolTypeForLocation(at);
            base.HandleAltPress(at);

            yAltDragpointStart = at.Y;
            zAltDragpointStart = at.Z;
        }

        internal override void HandleAltRelease(Location at)
        {
            SetToolTypeForLocation(at);
            // Only an alt release at the alt press location counts as a click; an alt drag only
            // moves the camera.
            if (isAltPressed && at == altPressLocation)
            {
                pressLocation = at;

                if (toolId == UserToolId.OpenClosedDoor ||
                    toolId == UserToolId.ClosedOpenDoor)
                {
                    var command = new JobCommand
                    {
                        Tool = UserToolId.None,
                        Cmd = JobCommandId.Build,
                        LocationFrom = new ProtoLocation(at),
                        LocationTo = new ProtoLocation(at)
                    };
                    // The build job provides a bag of sand and the door item for the opposite
                    // state: a closed door (ClosedOpenDoor) gets DoorOpened, an open door gets
                    // Door.
                    command.Provisions.Add(Provision.ForItem(ThingId.BagOfSand));
                    command.Provisions.Add(toolId == UserToolId.OpenClosedDoor
                        ? Provision.ForItem(ThingId.Door)
                        : Provision.ForItem(ThingId.DoorOpened));
                    client.HandleJobCommand(command);

                    // Flips the tool id and the pointer to the opposite door tool.
                    toolId = toolId == UserToolId.OpenClosedDoor
                        ? UserToolId.ClosedOpenDoor
                        : UserToolId.OpenClosedDoor;
                    ui.UpdateToolPointer(toolId);
                }
                else if (toolId == UserToolId.HighlightStockpile)
                {
                    var stockpile = client.HighlightedStockpile();
                    if (stockpile != null)
                    {
                        ui.StartEditingStockpile(client.ToViewSpace(at), stockpile);
                    }
                }
                else if (toolId == UserToolId.HighlightWorkshop)
                {
                    var workshop = client.HighlightedWorkshop();
                    if (workshop != null)
                    {
                        ui.StartEditingWorkshop(client.ToViewSpace(at), workshop);
                    }
                }
                else
                {
                    ui.ShowInformation(client.CollateInformation(at));
                    ui.ShowContextPanel(client.ContextDisplay(at), client.ToViewSpace(at));
                    // The cursor stays fixed until a plain click, an escape or a tool drop.
                    isCursorLocationFixed = true;
                }
            }
            base.HandleAltRelease(at);
        }

        internal override void BackCancel(bool escapeKey = false)
        {
            // Only escape acts, and each press closes one layer in order: fixed view, stockpile
            // panel, workshop panel, then the in-game screen.
            if (escapeKey)
            {
                if (isCursorLocationFixed)
                {
                    EndShowing();
                    return;
                }
                if (ui.IsShowingStockpilePanel())
                {
                    ui.EndEditingStockpile();
                    return;
                }
                if (ui.IsShowingWorkshopPanel())
                {
                    ui.EndEditingWorkshop();
                    return;
                }

                ui.ShowInGameScreen();
            }
        }

        internal override void OnDropped(UserToolId newToolId)
        {
            ReleaseCursor();

            toolId = UserToolId.None;
            // A panel stays open only when the new tool is its matching highlight tool; otherwise
            // its highlight is cleared with Location.Anywhere and the panel closed.
            if (newToolId != UserToolId.HighlightStockpile && ui.IsShowingStockpilePanel())
            {
                ui.HighlightStockpile(Location.Anywhere);
                ui.EndEditingStockpile();
            }
            if (newToolId != UserToolId.HighlightWorkshop && ui.IsShowingWorkshopPanel())
            {
                ui.HighlightWorkshop(Location.Anywhere);
                ui.EndEditingWorkshop();
            }

            base.OnDropped(newToolId);
        }

        protected override void SetToolTypeForLocation(Location location)
        {
            // Priority is closed door, open door, stockpile, workshop. The UI highlight calls
            // double as hit tests, so the workshop is tested only where no stockpile is.
            var wasHighlightedTool = toolId;

            var doorState = ui.DoorStateAt(location);
            if (doorState == ThingId.DoorClosed)
            {
                toolId = UserToolId.ClosedOpenDoor;
            }
            else if (doorState == ThingId.DoorOpen)
            {
                toolId = UserToolId.OpenClosedDoor;
            }
            else if (ui.HighlightStockpile(location))
            {
                toolId = UserToolId.HighlightStockpile;
            }
            else if (ui.HighlightWorkshop(location))
            {
                toolId = UserToolId.HighlightWorkshop;
            }
            else
            {
                toolId = UserToolId.None;
            }

            // When the target changes, the highlight call is repeated for the stockpile if the old
            // or new tool is stockpile, otherwise for the workshop, and the pointer is updated.
            if (toolId != wasHighlightedTool)
            {
                if (toolId == UserToolId.HighlightStockpile ||
                    wasHighlightedTool == UserToolId.HighlightStockpile)
                {
                    ui.HighlightStockpile(location);
                }
                else if (toolId == UserToolId.HighlightWorkshop ||
                    wasHighlightedTool == UserToolId.HighlightWorkshop)
                {
                    ui.HighlightWorkshop(location);
                }
                ui.UpdateToolPointer(toolId);
            }
        }
    }
}
