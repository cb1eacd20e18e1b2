/*
 * Lets the player drag out a workshop blueprint on the map, or open an existing workshop for
 * editing. An alt press over empty ground starts a highlight volume anchored at the press.
 * Constrain snaps the volume's far corner so the rectangle matches the template footprint, and alt
 * release sends a PlaceBlueprint job command. An alt click on a highlighted workshop opens the
 * editing panel instead. A non-null client.HighlightVolume is the shared state that marks a drag
 * in progress, and cursorPositions holds the tiles the cursor covers.
 */
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client.UserTools
{
    class WorkshopTool : UserTool
    {
        ThingId workshopId;
        /// <summary>
        /// Setting the building through this property reloads template as well; writing workshopId
        /// alone would leave a stale template.
        /// </summary>
        internal override ThingId Building
        {
            get => workshopId;
            set
            {
                workshopId = value;
                template = WorkshopTemplate.Templates[workshopId];
            }
        }
        WorkshopTemplate template;

        public WorkshopTool(UserToolId toolId, ThingId workshopId, DwergheimClient client, UIEventHandling ui) : base(toolId, client, ui)
        {
            this.workshopId = workshopId;
            template = WorkshopTemplate.Templates[workshopId];
            Material = ThingId.Empty;
        }

        internal override void HandleAltPress(Location at)
        {
            // HighlightWorkshop reports whether the press is over an existing workshop, and a new
            // drag starts only when it is not.
            if (!ui.HighlightWorkshop(at))
            {
                isCursorLocationFixed = false;
                ui.ShowToolFeedback($"{template.Size.Width}x{template.Size.Height}", false);
                client.HighlightVolume = new WorkshopToolVolume(at, workshopId, template);
                ((Volume)client.HighlightVolume).To = Constrain(at);
                // A volume now exists, so this reduces the cursor to the single pressed tile.
                UpdateCursorPositions(at, false);
            }

            base.HandleAltPress(at);
        }

        internal override void HandleAltRelease(Location at)
        {
            if (AmDefiningVolume())
            {
                // Snapping again at release keeps the placed blueprint at the template's size
                // wherever the cursor ended.
                at = Constrain(at);
                CompleteWorkshop(((Volume)client.HighlightVolume).From, at);
                // The volume is cleared only after its From has been read for the command.
                StopDefiningVolume();
            }
            else if (altPressLocation == at)
            {
                // A release on the press tile with no drag counts as a click, and it opens the
                // highlighted workshop's panel at the view-space point.
                var state = client.HighlightedWorkshop();
                if (state != null)
                {
                    StopDefiningVolume();
                    ui.StartEditingWorkshop(client.ToViewSpace(at), state);
                }
            }

            base.HandleAltRelease(at);
        }

        internal override void BackCancel(bool escapeKey = false)
        {
            // Each call undoes one level: first an active drag, then an open workshop panel, and
            // otherwise it returns to the in-game screen. The UI is re-enabled in every case.
            if (AmDefiningVolume())
            {
                StopDefiningVolume();
            }
            else if (ui.IsShowingWorkshopPanel())
            {
                ui.EndEditingWorkshop();
            }
            else
            {
                ui.ShowInGameScreen();
            }
            ui.IsUIEnabled = true;
        }

        internal override void OnPickedUp()
        { 
            // Recomputes the footprint for the current cursor position so that it shows correctly
            // before the next move.
            var overWorkshop = ui.HighlightWorkshop(CursorPosition);
            UpdateCursorPositions(CursorPosition, overWorkshop);
            base.OnPickedUp();
        }

        internal override void OnDropped(UserToolId newToolId)
        {
            if (ui.IsShowingWorkshopPanel())
            {
                // Passing Location.Anywhere drops the current workshop highlight before the panel
                // closes.
                ui.HighlightWorkshop(Location.Anywhere);
                ui.EndEditingWorkshop();
            }
            ReleaseCursor();
            StopDefiningVolume();
            base.OnDropped(newToolId);
        }

        internal override Tile CursorTileAt(Location location)
        {
            // During a drag or over a workshop the plain cursor tile is shown; otherwise each
            // footprint tile gets its part of the template.
            if (AmDefiningVolume() || ui.HighlightWorkshop(location))
            {
                return CursorTile;
            }

            var from = CursorPosition;
            var to = from + template.Size - new Size(1);
            // The location is tested by its offset back from the footprint's far corner, measured
            // against the template size.
            if ((to - location).IsWithin(template.Size))
            {
                return template.TileForLocationInVolume(from, to, location);
            }

            return CursorTile;
        }

        private void UpdateCursorPositions(Location cursorPosition, bool isOverWorkshop)
        {
            // The list is rebuilt on each call. During a drag or over a workshop it holds only the
            // cursor tile.
            cursorPositions.Clear();
            if (isOverWorkshop || AmDefiningVolume())
            {
                cursorPositions.Add(cursorPosition);
            }
            else
            {
                // Adds every footprint tile offset from the cursor. For example, a 3x2x1 template
                // at (5,5,0) adds x 5..7 and y 5..6, six tiles. Tiles that fail the WorldSize
                // check are skipped.
                for (var z = 0; z < template.Size.Depth; z++)
                for (var y = 0; y < template.Size.Height; y++)
                for (var x = 0; x < template.Size.Width; x++)
                {
                    var loc = cursorPosition + new Location(x, y, z);
                    if (loc.IsWithin(client.WorldSize))
                    {
                        cursorPositions.Add(loc);
                    }
                }
            }
        }

        internal override List<Location> CursorPositions => cursorPositions;
        /// <summary>
        /// One list instance is reused and returned by CursorPositions, so holders of it see later
        /// rebuilds.
        /// </summary>
        readonly List<Location> cursorPositions = new List<Location>();

        private void CompleteWorkshop(Location from, Location to)
        {
            // Each placement gets a new GUID string as the workshop state's identity.
            var cmd = new JobCommand
            {
                Cmd = JobCommandId.PlaceBlueprint,
                LocationFrom = new ProtoLocation(from),
                LocationTo = new ProtoLocation(to),
                Tool = toolId,
                Workshop = new WorkshopState { Guid = System.Guid.NewGuid().ToString() }
            };
            // The workshop item goes first, so a material, when present, is the second provision.
            cmd.Provisions.Add(Provision.ForItem(workshopId));
            // The workshop volume reads the material from provision 1; the material bar's first
            // choice is set on the tool when the bars are made, so it is there from the start.
            if (Material != ThingId.None)
            {
                cmd.Provisions.Add(new Provision(ItemFlags.Material, Material));
            }
            client.HandleJobCommand(cmd);
        }

        /// <summary>
        /// A non-null highlight volume is the only marker of a drag in progress.
        /// </summary>
        private bool AmDefiningVolume() => client.HighlightVolume != null;

        private void StopDefiningVolume()
        {
            if (AmDefiningVolume())
            {
                ui.HideToolFeedback();
                client.HighlightVolume = null;
            }
        }

        private Location Constrain(Location to)
        {
            // Snaps the drag end so the rectangle from From is exactly the template's width by
            // height, lying in the drag's quadrant and rotated according to the drag direction.
            var from = ((Volume)client.HighlightVolume).From;
            var x = to.X;
            var y = to.Y;
            var w = template.Size.Width;
            var h = template.Size.Height;
            // After this swap, w is the longer side and h the shorter.
            if (template.Size.Height > template.Size.Width)
            {
                var oldW = w;
                w = h;
                h = oldW;
            }

            if (x == from.X)
            {
                // An unmoved drag keeps the template's own orientation, with Width along x and
                // Height along y.
                if (y == from.Y)
                {
                    if (template.Size.Height > template.Size.Width)
                    {
                        x = from.X + h - 1;
                        y = from.Y + w - 1;
                    }
                    else
                    {
                        x = from.X + w - 1;
                        y = from.Y + h - 1;
                    }
                }
                else if (y > from.Y)
                {
                    // Same column, larger y: the long side runs toward larger y and the short side
                    // toward smaller x.
                    x = from.X - h + 1;
                    y = from.Y + w - 1;
                }
                else
                {
                    // Same column, smaller y: the long side runs toward smaller y and the short
                    // side toward larger x.
                    x = from.X + h - 1;
                    y = from.Y - w + 1;
                }
            }
            else if (x > from.X)
            {
                if (y == from.Y)
                {
                    // Same row, larger x: the long side runs along x and the short side toward
                    // larger y.
                    x = from.X + w - 1;
                    y = from.Y + h - 1;
                }
                else if (y > from.Y)
                {
                    // The axis with more travel gets the long side. For example, a 3x2 template (w
                    // 3, h 2) from (0,0) dragged to (1,4) has y travel 4 against x travel 1, so
                    // the end becomes (1,2), two wide and three tall.
                    if (y - from.Y > x - from.X)
                    {
                        x = from.X + h - 1;
                        y = from.Y + w - 1;
                    }
                    else
                    {
                        x = from.X + w - 1;
                        y = from.Y + h - 1;
                    }
                }
                else
                {
                    // The axis with more travel gets the long side; on a tie it runs along y.
                    if ((x - from.X) > (from.Y - y))
                    {
                        x = from.X + w - 1;
                        y = from.Y - h + 1;
                    }
                    else
                    {
                        x = from.X + h - 1;
                        y = from.Y - w + 1;
                    }
                }
            }
            else
            {
                if (y == from.Y)
                {
                    // Same row, smaller x: the long side runs toward smaller x and the short side
                    // toward smaller y.
                    x = from.X - w + 1;
                    y = from.Y - h + 1;
                }
                else if (y > from.Y)
                {
                    // The long side goes on the axis with more travel; on a tie it runs along y.
                    if ((from.X - x) > (y - from.Y))
                    {
                        x = from.X - w + 1;
                        y = from.Y + h - 1;
                    }
                    else
                    {
                        x = from.X - h + 1;
                        y = from.Y + w - 1;
                    }
                }
                else if ((from.Y - y) > (from.X - x))
                {
                    // Smaller x and y with more travel in y: the long side runs along y.
                    x = from.X - h + 1;
                    y = from.Y - w + 1;
                }
                else
                {
                    // Otherwise, ties included, the long side runs along x.
                    x = from.X - w + 1;
                    y = from.Y - h + 1;
                }
            }

            // Clamping to the world's last column and row can make the rectangle smaller than the
            // template; the layer stays that of From.
            x = System.Math.Min(x, client.WorldSize.Width - 1);
            y = System.Math.Min(y, client.WorldSize.Height - 1);
            return new Location(x, y, from.Z);
        }
    }
}
