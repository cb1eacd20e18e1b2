/*
 * Turns a dragged volume into a BuildFromTo job that names the building and the items it needs,
 * optionally swapping each needed item for a raw item of the chosen material. Setting Building
 * reloads the cursor tile from the building's template and works out the tool type again. For
 * doors the tool moves between Build, DoorOpen and DoorClose according to the door state under the
 * cursor. A click on an existing door, with press and release at the same spot, sends a
 * single-location build command that sets its open or closed state instead of building a volume.
 */
using System.Linq;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client.UserTools
{
    class BuildTool : VolumeTool
    {
        private ThingId building;

        internal override ThingId Building
        {
            get => building;
            set
            {
                building = value;
                // The tile comes from BuildingTemplate.Templates, so every building assigned here
                // needs an entry there.
                tile = BuildingTemplate.Templates[building].Template.EntityState.Tile;
                // Works out the tool type again at the current cursor, so switching to or away
                // from Door updates the pointer at once.
                SetToolTypeForLocation(CursorPosition);
            }
        }

        public BuildTool(UserToolId toolId, ThingId material, Tile tile, DwergheimClient client, UIEventHandling ui) :
            base(toolId, client, ui, tile, ColorPalette.Blue, 16)
        {
            // Goes through the property setter, which replaces the tile given to the constructor
            // with the workshop template's tile.
            Building = ThingId.Workshop;
            Material = material;
        }

        internal override void HandleCursorMove(Location to, System.Drawing.Point cursor)
        {
            // While a volume is being dragged the tool type is kept fixed; otherwise a door tool
            // follows the door state under the cursor.
            if (Building == ThingId.Door && !AmDefiningVolume())
            {
                SetToolTypeForLocation(to);
            }
            base.HandleCursorMove(to, cursor);
        }

        internal override void HandleAltPress(Location at)
        {
            if (Building == ThingId.Door)
            {
                SetToolTypeForLocation(at);
            }

            // Build and these farm ids start an ordinary volume through the base class; the door
            // ids only record the press, so HandleAltRelease can tell a click from a drag.
            if (toolId == UserToolId.Build || toolId == UserToolId.FarmRemove || toolId == UserToolId.Cut || toolId == UserToolId.Harvest)
            {
                base.HandleAltPress(at);
                return;
            }

            isAltPressed = true;
            altPressLocation = at;
        }

        internal override void HandleAltRelease(Location at)
        {
            if (Building == ThingId.Door && !AmDefiningVolume())
            {
                SetToolTypeForLocation(at);
            }

            // A door toggle fires only when the release lands on the press location; anything else
            // goes through the inherited release handling.
            if (Building == ThingId.Door && isAltPressed && at == altPressLocation)
            {
                if (toolId == UserToolId.DoorOpen || toolId == UserToolId.DoorClose)
                {
                    var cmd = new JobCommand
                    {
                        Tool = UserToolId.None,
                        Cmd = JobCommandId.BuildX1,
                        LocationFrom = new ProtoLocation(at),
                        LocationTo = new ProtoLocation(at)
                    };
                    // The first provision names the door and the second the state it should be set
                    // to.
                    cmd.Provisions.Add(Provision.ForItem(ThingId.Door));
                    cmd.Provisions.Add(toolId == UserToolId.DoorOpen ? Provision.ForItem(ThingId.DoorOpen) : Provision.ForItem(ThingId.DoorClosed));
                    client.HandleJobCommand(cmd);
                    // Flips to the opposite door action and updates the pointer to match.
                    toolId = toolId == UserToolId.DoorOpen ? UserToolId.DoorClose : UserToolId.DoorOpen;
                    ui.UpdateToolPointer(toolId);
                    // The press state is cleared and the UI is enabled again here, because the
                    // return skips base.HandleAltRelease.
                    isAltPressed = false;
                    ui.IsUIEnabled = true;
                    return;
                }
            }

            base.HandleAltRelease(at);
        }

        protected override void CompleteVolume(Location from, Location to)
        {
            var cmd = new JobCommand
            {
                Cmd = JobCommandId.BuildFromTo,
                LocationFrom = new ProtoLocation(from),
                LocationTo = new ProtoLocation(to),
                Tool = toolId
            };

            // The building itself comes first, followed by the items it needs.
            cmd.Provisions.Add(Provision.ForItem(Building));

            // With a material chosen, each needed provision is replaced one for one by a raw item
            // of that material, so the count is kept. Example: a building that needs three
            // provisions, with material M, gets three Raw M provisions.
            if (Material != ThingId.None)
            {
                cmd.Provisions.AddRange(
                    Provision.ForBuilding(Building).Select(
                        _ => new Provision(ItemFlags.Raw, Material)));
            }
            else
            {
                cmd.Provisions.AddRange(Provision.ForBuilding(Building));
            }

            client.HandleJobCommand(cmd);
        }

        protected override void SetToolTypeForLocation(Location location)
        {
            var oldToolId = toolId;

            if (Building == ThingId.Door)
            {
                // Only the build and door ids are switched; any other id on a door tool stays as
                // it is.
                if (toolId == UserToolId.Build || toolId == UserToolId.DoorOpen || toolId == UserToolId.DoorClose)
                {
                    switch (ui.DoorStateAt(location))
                    {
                        case ThingId.ItemDoorClosed:
                            toolId = UserToolId.DoorClose;
                            break;
                        case ThingId.ItemDoorOpen:
                            toolId = UserToolId.DoorOpen;
                            break;
                        default:
                            toolId = UserToolId.Build;
                            break;
                    }
                }
            }
            else
            {
                // Buildings other than doors always use Build.
                toolId = UserToolId.Build;
            }

            // The pointer is refreshed only when the id actually changed.
            if (toolId != oldToolId)
            {
                ui.UpdateToolPointer(toolId);
            }
        }
    }
}
