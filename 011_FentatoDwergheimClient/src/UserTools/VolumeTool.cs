/*
 * Turns alternate-button drags into box selections. Alt press creates the client's HighlightVolume
 * anchored at the press tile. Cursor moves clamp the far corner through Constrain and show the box
 * size. Alt release passes both corners to CompleteVolume and then clears the volume. A box is in
 * progress exactly when the client's HighlightVolume is non-null, so this state lives on the
 * client rather than on the tool.
 */
using System;

using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using System.Collections.Generic;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.Client.UserTools
{
    internal class VolumeTool : UserTool
    {
        protected Tile tile;
        protected ColorPalette color;
        
        /// <summary>
        /// Passed to ConstrainDimensions as the size cap for a drag; the default is 64.
        /// </summary>
        readonly int maxSize;

        internal override Tile CursorTile
        {
            get { return tile; }
        }

        public VolumeTool(UserToolId toolId, DwergheimClient client, UIEventHandling ui, Tile tile, ColorPalette color, int maxSize = 64) : base(toolId, client, ui)
        {
            this.tile = tile;
            this.color = color;
            this.maxSize = maxSize;
        }
        
        /// <summary>
        /// Unpins any context-panel cursor and shows "1x1", because the new volume starts and ends
        /// on the press tile.
        /// </summary>
        internal override void HandleAltPress(Location at)
        {
            isCursorLocationFixed = false;
            ui.ShowToolFeedback("1x1", depthTools.Contains(toolId));
            client.HighlightVolume = new ToolVolume(at, tile, toolId, Building);
            base.HandleAltPress(at);
        }
        
        /// <summary>
        /// The release tile is constrained before use, and the constrained value is also what the
        /// base receives. CompleteVolume runs before StopDefiningVolume because the start corner is
        /// read from HighlightVolume.
        /// </summary>
        internal override void HandleAltRelease(Location at)
        {
            if (AmDefiningVolume())
            {
                at = Constrain(at);
                CompleteVolume(client.HighlightVolume.From, at);
                StopDefiningVolume();
            }
            
            base.HandleAltRelease(at);
        }
        
        /// <summary>
        /// Sizes are inclusive: from (2,3,5) to (6,3,5) shows "5x1", and with to.Z of 7 it shows
        /// "5x1x3". The constrained point is also passed to the base, so the shared cursor follows
        /// the clamped corner rather than the raw one.
        /// </summary>
        internal override void HandleCursorMove(Location to)
        {
            if (AmDefiningVolume())
            {
                var from = client.HighlightVolume.From;
                to = Constrain(to);
                
                var size = new Size(Math.Abs(from.X - to.X) + 1, Math.Abs(from.Y - to.Y) + 1, Math.Abs(from.Z - to.Z) + 1);
                if (size.Depth > 1)
                {
                    ui.ShowToolFeedback(size.Width + "x" + size.Height + "x" + size.Depth, depthTools.Contains(toolId));
                }
                else
                {
                    ui.ShowToolFeedback(size.Width + "x" + size.Height, depthTools.Contains(toolId));
                }
                
                client.HighlightVolume.To = to;
            }
            
            base.HandleCursorMove(to);
        }
        
        /// <summary>
        /// A primary release on the alt-press tile while alt is still held cancels a drag in
        /// progress. With no drag, it pins the cursor on that tile and opens the context panel
        /// there.
        /// </summary>
        internal override void HandleRelease(Location at)
        {
            if (isAltPressed && at == altPressLocation)
            {
                if (AmDefiningVolume())
                {
                    StopDefiningVolume();
                }
                else
                {
                    pressLocation = at;
                    
                    ui.ShowInformation(client.CollateInformation(at));
                    ui.ShowContextPanel(client.ContextDisplay(at), client.ToViewSpace(at));
                    isCursorLocationFixed = true;
                }
            }
            
            base.HandleRelease(at);
        }
        
        /// <summary>
        /// Unwinds one layer per call, in this order: the drag, then a pinned context panel, then
        /// the in-game screen.
        /// </summary>
        internal override void BackCancel(bool escapeKey = false)
        {
            if (AmDefiningVolume())
            {
                StopDefiningVolume();
            }
            else if (isCursorLocationFixed)
            {
                EndShowing();
            }
            else
            {
                ui.ShowInGameScreen();
            }
            ui.IsUIEnabled = true;
        }
        
        /// <summary>
        /// Unpins the cursor and drops any drag before the base clears the press flags.
        /// </summary>
        internal override void OnDropped(UserToolId newToolId)
        {
            ReleaseCursor();
            StopDefiningVolume();
            
            base.OnDropped(newToolId);
        }

        /// <summary>
        /// Returns how far the raw point is from the constrained one. For a wall dragged from
        /// (0,0,0) to (5,2,0), width 5 is at least height 2, so the point snaps to (5,0,0) and the
        /// result is (0,2,0), provided the size cap leaves it unchanged.
        /// </summary>
        internal override Location ConstraintDelta(Location to)
        {
            if (AmDefiningVolume())
            {
                var vertexTo = Constrain(to);
                return to - vertexTo;
            }
            return Location.Zero;
        }

        protected virtual void CompleteVolume(Location from, Location to)
        {
        }
        
        protected bool AmDefiningVolume()
        {
            return client.HighlightVolume != null;
        }
        
        /// <summary>
        /// Rules apply in order. Stairs lock to the start column. Walls and doors snap to the
        /// dominant horizontal axis, with ties going to X. Single-level tools flatten to the start
        /// level. The size cap comes last, so it clamps the already adjusted point.
        /// </summary>
        protected Location Constrain(Location to)
        {
            var @from = client.HighlightVolume.From;
            
            if (toolId == UserToolId.STAIRS)
            {
                to = new Location(@from.X, @from.Y, to.Z);
            }
            else if (IsLineConstrained())
            {
                var absoluteDelta = (@from-to).ToAbsoluteSize();
                if (absoluteDelta.Width >= absoluteDelta.Height)
                {
                    to = new Location(to.X, @from.Y, to.Z);
                }
                else if (absoluteDelta.Height >= absoluteDelta.Width)
                {
                    to = new Location(@from.X, to.Y, to.Z);
                }
            }

            if (IsSingleLevel())
            {
                to = new Location(to.X, to.Y, @from.Z);
            }

            return to.ConstrainDimensions(@from, maxSize);
        }
        
        /// <summary>
        /// Guarded so that calling it with no drag in progress leaves the tool feedback untouched.
        /// </summary>
        protected void StopDefiningVolume()
        {
            if (AmDefiningVolume())
            {
                ui.HideToolFeedback();
                client.HighlightVolume = null;
            }
        }

        bool IsLineConstrained()
        {
            return lineConstrainedBuildings.Contains(Building);
        }
        
        bool IsSingleLevel()
        {
            return singleLevelTools.Contains(toolId);
        }

        /// <summary>
        /// Matched against Building rather than the tool id, so the line rule follows the selected
        /// building kind.
        /// </summary>
        static readonly HashSet<ThingId> lineConstrainedBuildings = new HashSet<ThingId>()
        {
            ThingId.BUILDING_WALL_ID, ThingId.BUILDING_FURNITURE_DOOR_ID
        };

        static readonly HashSet<UserToolId> singleLevelTools = new HashSet<UserToolId>()
        {
            UserToolId.STOCKPILE_BUILDING
        };
        
        /// <summary>
        /// Membership is passed to ShowToolFeedback alongside every size string.
        /// </summary>
        static readonly HashSet<UserToolId> depthTools = new HashSet<UserToolId>()
        {
            UserToolId.STAIRS, UserToolId.ZONE_MINE
        };
    }
}
