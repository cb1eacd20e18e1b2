/*
 * Lays out stockpiles as box volumes. While no box is being dragged, cursor moves highlight the
 * stockpile under the cursor. An alternate click released on its own press tile opens the editor
 * for the client's highlighted stockpile. A finished drag sends a stockpile-create job command to
 * the client. Back/cancel unwinds one layer per call: the drag first, then the editor panel, then
 * a return to the in-game screen.
 */
using System;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client.UserTools
{
    internal class StockpileTool : VolumeTool
    {
        public StockpileTool(DwergheimClient client, UIEventHandling ui) : this(UserToolId.STOCKPILE_BUILDING, Tile.CURSOR_STOCKPILE, client, ui) { }

        /// <summary>
        /// The 16 passed to the base is the size cap that Constrain applies to every drag. The
        /// default Material is the first entry of the stockpile palette in ToolGroup.
        /// </summary>
        public StockpileTool(UserToolId toolId, Tile tile, DwergheimClient client, UIEventHandling ui) : base(toolId, client, ui, tile, ColorPalette.Sigils, 16)
        {
            Material = ThingId.MATERIAL_COOL_GRASS;
        }
        
        internal override void HandleCursorMove(Location to)
        {
            // The base has not run yet, so CursorPosition still holds the previous tile; the
            // comparison stops the highlight being resent for the same tile.
            if (!AmDefiningVolume() && CursorPosition != to)
            {
                ui.HighlightStockpile(to);
            }
            base.HandleCursorMove(to);
        }
        
        internal override void HandleAltRelease(Location at)
        {
            // Only a click without movement opens the editor. The volume started on alt press is
            // stopped first, so the base release finds no volume and does not create a 1x1
            // stockpile; with no highlighted stockpile, that 1x1 create goes ahead.
            if (altPressLocation == at)
            {
                var stockpile = client.HighlightedStockpile();
                if (stockpile != null)
                {
                    StopDefiningVolume();
                    ui.StartEditingStockpile(client.ToViewSpace(at), stockpile);
                }
            }
            base.HandleAltRelease(at);
        }

        /// <summary>
        /// Replaces the base behaviour entirely, so it re-enables the UI itself after whichever
        /// branch ran.
        /// </summary>
        internal override void BackCancel(bool escapeKey = false)
        {
            if (AmDefiningVolume())
            {
                StopDefiningVolume();
            }
            else if (ui.IsShowingStockpilePanel())
            {
                ui.EndEditingStockpile();
            }
            else
            {
                ui.ShowInGameScreen();
            }
            ui.IsUIEnabled = true;
        }

        internal override void OnPickedUp()
        {
            ui.HighlightStockpile(CursorPosition);
            base.OnPickedUp();
        }

        internal override void OnDropped(UserToolId newToolId)
        {
            // Location.Anywhere clears the highlight, and this happens only when the editor panel
            // was open.
            if (ui.IsShowingStockpilePanel())
            {
                ui.HighlightStockpile(Location.Anywhere);
                ui.EndEditingStockpile();
            }
            
            base.OnDropped(newToolId);
        }

        protected override void CompleteVolume(Location from, Location to)
        {
            // Each command gets a fresh GUID, and its single provision is the currently selected
            // Material.
            var command = new JobCommand {
                Cmd = JobCommandId.StockpileCreate,
                Stockpile = new StockpileState { Guid = Guid.NewGuid().ToString() },
                LocationFrom = new ProtoLocation(from),
                LocationTo = new ProtoLocation(to),
                Tool = toolId,
                
                Provisions = {Provision.ForItem(Material)}
            };
            
            client.HandleJobCommand(command);
        }
    }
}
