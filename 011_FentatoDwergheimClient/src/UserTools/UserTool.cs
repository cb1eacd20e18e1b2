/*
 * Base for map-interaction tools. It tracks button state, keeps the cursor tile that every tool
 * instance shares, and switches the UI on and off around presses. A primary-button drag pans the
 * camera by the pixel distance moved since the last event. The cursor can be pinned to the press
 * tile while a context panel is shown; while pinned, cursor moves snap back to it and camera moves
 * reposition the panels. Tools builds a fixed-position array of new tool instances in which null
 * marks an empty slot.
 */
using Fentato.Dwergheim.Models;

using System.Drawing;

using System.Collections.Generic;

using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.Client.UserTools
{
    internal abstract class UserTool
    {
        /// <summary>
        /// Static, so every tool instance reads and writes the same cursor tile, and switching
        /// tools keeps the cursor where it was.
        /// </summary>
        private static Location cursorPosition;
        
        internal ThingId Material;
        
        protected readonly DwergheimClient client;
        protected readonly UIEventHandling ui;
        
        protected UserToolId toolId;

        protected Location pressLocation;
        protected Location altPressLocation;
        
        protected bool isPressed;
        protected bool isAltPressed;
        protected bool isCursorLocationFixed;
        
        /// <summary>
        /// Pixel anchor for drag panning; it is reset after each camera step so that deltas never
        /// add up twice.
        /// </summary>
        Point dragpointStart;

        /// <summary>
        /// Each call builds new instances, so HarvestTool appears as two distinct objects. Slots
        /// are positional: inserting or removing an entry shifts every later tool, and a null slot
        /// yields no tool.
        /// </summary>
        internal static UserTool[] Tools(DwergheimClient client, UIEventHandling ui)
        {
            return new UserTool[]
            {
                new ViewTool(client, ui),
                new MineTool(client, ui),
                new HarvestTool(client, ui),
                
                new BuildTool(UserToolId.BUILD, ThingId.MATERIAL_SOIL_2, Tile.CURSOR_BUILD, client, ui),
                null,
                new RemoveJobsTool(client, ui),
                
                null,
                null,
                null,
                null,
                null,
                
                new StairsTool(UserToolId.STAIRS, ThingId.MATERIAL_SOIL_2, Tile.CURSOR_STAIRS, client, ui),
                null,
                null,
                new HarvestTool(client, ui),
                
                null,
                new MineTool(UserToolId.ZONE_MINE, Tile.CURSOR_MINE, client, ui),
                null,
                null,
                new MineTool(UserToolId.ZONE_CLIFF, Tile.CURSOR_ZONE, client, ui),
                
                null,
                new MineTool(UserToolId.ZONE_HOLLOW, Tile.CURSOR_ZONE, client, ui),
                new MineTool(UserToolId.ZONE_WATER, Tile.CURSOR_ZONE, client, ui),
                new StockpileTool(client, ui),
                new FarmTool(UserToolId.FARM, ThingId.MATERIAL_BLUEBERRY_SEEDS, Tile.CURSOR_FARM, client, ui),
                
                new MoveTool(UserToolId.MOVE, client, ui),
                null,
                null,
                null,
                
                null,
                
                new WorkshopTool(UserToolId.WORKSHOP, ThingId.WORKSHOP_BASICCONSTRUCTION, client, ui),
                
                null,
                null,
                null,
                null,
                
                null,
                null,
                null,
                null,
                
                null,
                null,
            };
        }
        
        internal Location CursorPosition
        {
            get { return cursorPosition; }
        }
        
        /// <summary>
        /// Builds a new one-item list on every get.
        /// </summary>
        internal virtual List<Location> CursorPositions 
        { 
            get { return new List<Location> {cursorPosition}; }
        }
        
        internal bool IsCursorLocationFixed
        {
            get { return isCursorLocationFixed; }
        }
        
        internal virtual bool IsScreenEdgeScrollingAllowed
        {
            get { return true; }
        }
        
        internal UserToolId Id 
        { 
            get { return toolId; }
        }
        
        internal virtual Tile CursorTile
        {
            get { return Tile.CURSOR_NOT_ALLOWED; }
        }
        
        internal virtual ThingId Building { get; set; }
        
        internal UserTool(UserToolId toolId, DwergheimClient client, UIEventHandling ui) 
        {
            this.toolId = toolId;
            
            this.client = client;
            this.ui = ui;
        }
        
        /// <summary>
        /// Sets the shared cursor without refreshing information or panels.
        /// </summary>
        internal void OnCameraInitialised(Location at)
        {
            cursorPosition = at;
        }
        
        /// <summary>
        /// Runs the location overload first, then records the pixel anchor used by the pixel-aware
        /// cursor move.
        /// </summary>
        internal virtual void HandlePress(Location at, Point cursor)
        {
            HandlePress(at);
            dragpointStart = cursor;
        }
        
        internal virtual void HandlePress(Location at)
        {
            isPressed = true;
            pressLocation = at;
            ui.HideContextPanel();
        }
        
        /// <summary>
        /// The delta is anchor minus cursor: an anchor at (100,50) with the cursor at (90,60) moves
        /// the camera by (10,-10,0), and the anchor becomes (90,60). Zero deltas are skipped, so
        /// the camera is not asked to move on events without pixel motion.
        /// </summary>
        internal virtual void HandleCursorMove(Location to, Point cursor)
        {
            HandleCursorMove(to);
            
            if (isPressed)
            {
                var deltaX = dragpointStart.X - cursor.X;
                var deltaY = dragpointStart.Y - cursor.Y;
                
                if (deltaX != 0 || deltaY != 0)
                {
                    client.MoveCameraByPixels(new Location(deltaX, deltaY, 0));
                    dragpointStart = cursor;
                }
            }
        }
        
        /// <summary>
        /// While pinned, the cursor is forced back to the press tile and no new information is
        /// shown. Otherwise information is collated only when the tile actually changes. The UI is
        /// disabled while either button is held and re-enabled on release.
        /// </summary>
        internal virtual void HandleCursorMove(Location to)
        {
            if (isCursorLocationFixed)
            {
                cursorPosition = pressLocation;
            }
            else if (cursorPosition != to)
            {
                cursorPosition = to;
                ui.ShowInformation(client.CollateInformation(to));
            }
                
            if (isPressed || isAltPressed)
            {
                ui.IsUIEnabled = false;
            }
        }
        
        /// <summary>
        /// Leaves the alt state alone, so alternate-button handling stays in progress across a
        /// primary release.
        /// </summary>
        internal virtual void HandleRelease(Location at)
        {
            isPressed = false;
            ui.IsUIEnabled = true;
        }

        internal virtual void HandleAltPress(Location at, Point cursor)
        {
            HandleAltPress(at);
        }
        
        internal virtual void HandleAltPress(Location at) 
        {
            isAltPressed = true;
            altPressLocation = at;
        }
        
        internal virtual void HandleAltRelease(Location at) 
        {
            isAltPressed = false;
            ui.IsUIEnabled = true;
        }
        
        /// <summary>
        /// escapeKey is not read here; subclasses receive it through the override.
        /// </summary>
        internal virtual void BackCancel(bool escapeKey = false)
        {
            ui.IsUIEnabled = true;
        }
        
        /// <summary>
        /// Clears both press flags so that a tool picked up again later does not resume mid-press
        /// and keep the UI disabled.
        /// </summary>
        internal virtual void OnDropped(UserToolId newToolId)
        {
            isPressed = false;
            isAltPressed = false;
            ui.IsUIEnabled = true;
        }
        
        /// <summary>
        /// Lets the subclass adapt to the current tile before the UI pointer is updated to this
        /// tool.
        /// </summary>
        internal virtual void OnPickedUp()
        {
            SetToolTypeForLocation(CursorPosition);
            ui.UpdateToolPointer(toolId);
        }
        
        /// <summary>
        /// Only a pinned cursor has panels tied to the press tile, so only then are the panels
        /// moved to that tile's new view-space position.
        /// </summary>
        internal virtual void OnCameraMoved(Location newLocation)
        {
            if (isCursorLocationFixed)
            {
                ui.UpdateGamePanelPositions(client.ToViewSpace(pressLocation));
            }
        }
        
        /// <summary>
        /// Sets the cursor, press and alt-press tiles to the same spot and unpins the cursor. Later
        /// same-tile checks, such as alt-release against altPressLocation, then compare against the
        /// new spot.
        /// </summary>
        internal void MoveCursorTo(Location location)
        {
            cursorPosition = location;
            pressLocation = location;
            altPressLocation = location;
            isCursorLocationFixed = false;
            
            ui.HideContextPanel();
            ui.ShowInformation(client.CollateInformation(cursorPosition));
        }
        
        /// <summary>
        /// The default ignores the location; subclasses can vary the tile per position.
        /// </summary>
        internal virtual Tile CursorTileAt(Location location)
        {
            return CursorTile;
        }

        /// <summary>
        /// Zero means the cursor is not corrected.
        /// </summary>
        internal virtual Location ConstraintDelta(Location to)
        {
            return Location.Zero;
        }

        protected virtual void SetToolTypeForLocation(Location location)
        {
        }
        
        /// <summary>
        /// Hides the context panel and then unpins, which also refreshes the information for the
        /// current cursor.
        /// </summary>
        protected void EndShowing()
        {
            ui.HideContextPanel();
            ReleaseCursor();
        }
        
        protected void ReleaseCursor()
        {
            ui.IsUIEnabled = true;
            isCursorLocationFixed = false;
            ui.ShowInformation(client.CollateInformation(cursorPosition));
        }
    }
}
