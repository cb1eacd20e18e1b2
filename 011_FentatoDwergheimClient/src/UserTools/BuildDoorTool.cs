/*
 * Makes the building tool handle doors so the tool pointer follows the orientation of the door at
 * the cursor, and so an alternate click on an existing door flips its orientation. Cursor moves
 * and alternate presses work out the tool id from the door state at that location. On release, the
 * tool either sends a change-building-type job command and swaps between the two oriented ids, or
 * falls back to the base behaviour. The isAltPressed and altPressLocation fields carry the press
 * over to the release.
 */
using System.Drawing;
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client.UserTools
{
    internal class BuildDoorTool : BuildTool
    {
        public BuildDoorTool(ThingId material, DwergheimClient client, UIEventHandling ui) : base(UserToolId.BuildDoor, material, Tile.Door, client, ui)
        { }

        internal override void HandleCursorMove(Location to, Point cursor)
        {
            // Handle door directional swiv-arounds
            if (!AmDefiningVolume())
            {
                // This step is skipped while AmDefiningVolume is true, so the tool id is left as
                // it was during that phase.
                SetToolTypeForLocation(to);
            }

            base.HandleCursorMove(to, cursor);
        }

        internal override void HandleAltPress(Location at)
        {
            SetToolTypeForLocation(at);
            // Only the plain door tool passes the press to the base class; for an oriented id the
            // press is just recorded, for the release to act on.
            if (toolId == UserToolId.BuildDoor)
            {
                base.HandleAltPress(at);
            }
            else
            {
                isAltPressed = true;
                altPressLocation = at;
            }
        }

        internal override void HandleAltRelease(Location at)
        {
            if (!AmDefiningVolume())
            {
                SetToolTypeForLocation(at);
            }

            // A flip needs the release at the same location as the press; otherwise the base
            // release handling runs.
            if (isAltPressed && at == altPressLocation)
            {
                if (toolId == UserToolId.BuildDoorLR || toolId == UserToolId.BuildDoorTB)
                {
                    // Update the underlying door state

                    var cmd = new JobCommand
                    {
                        Tool = UserToolId.BuildDoor,
                        Cmd = JobCommandId.ChangeBuildingType,
                        LocationFrom = new ProtoLocation(at),
                        LocationTo = new ProtoLocation(at)
                    };
                    cmd.Materials.Add(ThingId.Door);

                    // The second material depends on the current orientation: BuildDoorLR sends
                    // 600, BuildDoorTB sends 601.
                    cmd.Materials.Add(toolId == UserToolId.BuildDoorLR
                        ? (ThingId) 600
                        : (ThingId) 601);
                        
                    client.HandleJobCommand(cmd);

                    // Swivel the tool
                    toolId = toolId == UserToolId.BuildDoorLR
                        ? UserToolId.BuildDoorTB
                        : UserToolId.BuildDoorLR;
                    ui.UpdateToolPointer(toolId);
                    
                    // Reset to be nice (because alt press changes tool silently)
                    isAltPressed = false;
                    ui.IsUIEnabled = true;
                    // Returning here keeps the base release handling from also running after a
                    // flip.
                    return;
                }
            }

            base.HandleAltRelease(at);
        }

        protected override void SetToolTypeForLocation(Location to)
        {
            var prevToolId = toolId;
            // Only door tool ids are rewritten; any other tool id is left unchanged.
            if (toolId == UserToolId.BuildDoor
                || toolId == UserToolId.BuildDoorLR
                || toolId == UserToolId.BuildDoorTB)
            {
                var doorState = ui.DoorStateAt(to);
                // State 921 selects BuildDoorTB, 922 selects BuildDoorLR, and any other state
                // selects the plain BuildDoor tool.
                switch ((int)doorState)
                {
                    case 921:
                        toolId = UserToolId.BuildDoorTB;
                        break;
                    case 922:
                        toolId = UserToolId.BuildDoorLR;
                        break;
                    default:
                        toolId = UserToolId.BuildDoor;
                        break;
                }
            }
            // The pointer is refreshed only when the id actually changed.
            if (toolId != prevToolId)
            {
                ui.UpdateToolPointer(toolId);
            }
        }
    }
}
