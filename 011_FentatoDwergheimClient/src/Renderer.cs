/*
 * Turns the simulation into tile view models for a camera that looks either straight down
 * (ViewAxis.Z) or from the side (ViewAxis.X), and animates that camera's zoom and movement. Each
 * Update first steps the tile size one pixel toward a zoom target while keeping the world point
 * under the cursor in place, then eases the camera toward any pending centering target. View
 * models are double-buffered. DidFinishDrawingViewModels snapshots a camera copy and the tool
 * state and starts a background build into the work buffer. EndUpdateViewModels waits for that
 * build and swaps buffers, so ViewModel and LevelsViewModel expose the finished result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fentato.Dwergheim.Client.UserTools;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.MathExtensions;
using Point = System.Drawing.Point;

namespace Fentato.Dwergheim.Client
{
    /// <summary>
    /// Two cameras exist. camera is the live one that input and animation change. renderCamera is a
    /// copy taken when a view-model build starts, so drawing and the background build agree on the
    /// area shown even while the live camera keeps moving.
    /// </summary>
    internal class Renderer : CameraListening
    {
        /// <summary>
        /// Immutable snapshot handed to the background build. It is taken on the calling thread so
        /// the build does not read the live camera or the tool's live cursor list while they
        /// change. The cursor list is copied into a new List before it is passed in.
        /// </summary>
        private class UpdateViewModelParameters
        {
            internal Camera Camera { get; }
            internal SimReadable Simulation { get; }
            internal ToolVolume ToolVolume { get; }
            internal UserTool UserTool { get; }
            internal List<Location> CursorPositions { get; }

            public UpdateViewModelParameters(Camera camera, SimReadable simulation, ToolVolume toolVolume, UserTool userTool, List<Location> cursorPositions)
            {
                Camera = camera;
                Simulation = simulation;
                ToolVolume = toolVolume;
                UserTool = userTool;
                this.CursorPositions = cursorPositions;
            }
        }

        internal readonly int MaxTileSize;
        internal readonly int DefaultTileSize;
        /// <summary>
        /// Floor for MinTileSize, however large the world is relative to the screen.
        /// </summary>
        private const int AbsoluteMinimumTilesize = 4;
        /// <summary>
        /// Light level passed when drawing the first level below instead of the top; the Top view
        /// passes 1.
        /// </summary>
        private const float ZoomScale = 0.2f;
        /// <summary>
        /// Smallest zoom in pixels per tile, fixed at construction. The view-model buffers are
        /// sized from it, and Zoom clamps every target into the range from it to MaxTileSize.
        /// </summary>
        internal readonly int MinTileSize;
        /// <summary>
        /// Both are assigned from outside. OnCameraMoved and the view-model builds read them, so
        /// they must be set before the first camera move or update.
        /// </summary>
        internal AgentJobIndicators agentJobIndicators;
        internal Tools Tools;
        /// <summary>
        /// Tool volume to overlay, or null for none. Each build reads it once into its parameters
        /// snapshot.
        /// </summary>
        internal ToolVolume HighlightVolume { get; set; }
        /// <summary>
        /// These read the render copy, so they match what the current buffers were built from.
        /// </summary>
        internal Size ViewRenderSize => this.renderCamera.Size;
        internal Location RenderPosition => this.renderCamera.Position;

        /// <summary>
        /// Tile offset on screen at which drawing starts when the render camera sits partly outside
        /// the world. Top-down, a camera at X = -3 gives 3 columns of padding, and a negative Y
        /// does the same for rows. In side view the rows come from how far the camera's top Z
        /// exceeds the world: Depth 64 and Z 70 give 70 - 64 + 1 = 7.
        /// </summary>
        internal Location ScreenRenderPosition
        {
            get
            {
                if (this.ViewAxis == ViewAxis.Z)
                {
                    return new Location(
                        this.renderCamera.Position.X < 0 ? -this.renderCamera.Position.X : 0,
                        this.renderCamera.Position.Y < 0 ? -this.renderCamera.Position.Y : 0,
                        0);
                }
                var y = this.renderCamera.Position.Z >= this.simulation().Size.Depth 
                    ? this.renderCamera.Position.Z - this.simulation().Size.Depth + 1
                    : 0;
                return new Location(
                    this.renderCamera.Position.X < 0 ? -this.renderCamera.Position.X : 0,
                    y,
                    0);
            }
        }

        internal Location RenderPixelOffset => this.renderCamera.PixelOffset;
        /// <summary>
        /// PixelOffset, Position and ViewSize read the live camera, unlike the Render properties
        /// above.
        /// </summary>
        internal Location PixelOffset => this.camera.PixelOffset;
        internal Location Position => this.camera.Position;
        internal Size ViewSize => this.camera.Size;
        /// <summary>
        /// TileSize is the live zoom and changes every frame during a zoom. TileRenderSize is
        /// copied from it only when a build starts, so drawing uses the size the buffers were built
        /// for.
        /// </summary>
        internal int TileSize { get; private set; }
        internal int TileRenderSize { get; private set; }
        internal int ScreenWidth { get; private set; }
        internal int ScreenHeight { get; private set; }
        /// <summary>
        /// Both read the front buffer picked by buffer, while a background build writes the other
        /// one, picked by workBuffer.
        /// </summary>
        internal ViewModel[]ViewModel => this.viewModelBuffers[this.buffer];
        internal LevelsViewModel LevelsViewModel => this.levelsViewModelBuffers[this.buffer];
        internal ViewAxis ViewAxis { get; private set; }
        internal ViewLevel ViewLevel { get; private set; } = ViewLevel.Top;

        /// <summary>
        /// Two flat tile arrays laid out as row times camera width plus column, swapped by
        /// EndUpdateViewModels.
        /// </summary>
        private readonly ViewModel[][] viewModelBuffers;
        /// <summary>
        /// Two one-column strips of the world through the cursor, one per buffer, swapped together
        /// with the tile arrays.
        /// </summary>
        private readonly LevelsViewModel[] levelsViewModelBuffers;
        private readonly Camera camera;
        private Camera renderCamera;
        private readonly int viewDepth;
        /// <summary>
        /// Invoked on each use, so every read gets whatever the delegate returns at that moment
        /// rather than a value captured at construction.
        /// </summary>
        private readonly Func<SimReadable> simulation;
        /// <summary>
        /// Background build started by DidFinishDrawingViewModels; null until the first one.
        /// </summary>
        private Task viewModelTask;
        /// <summary>
        /// After a swap, buffer and workBuffer hold 0 and 1 in either order.
        /// </summary>
        private int buffer;
        private int workBuffer;
        /// <summary>
        /// Tile size that UpdateZoom walks TileSize toward, one pixel per frame. ZoomIn, ZoomOut,
        /// Zoom and CenterCameraOn set it.
        /// </summary>
        private int zoomTargetTileSize;
        /// <summary>
        /// Pending animated centering. While centeringCamera is set, Update moves toward
        /// centerCameraLocation.
        /// </summary>
        private bool centeringCamera;
        private Location centerCameraLocation;
        /// <summary>
        /// Sub-pixel remainders of the zoom anchoring shift, carried between frames so repeated
        /// rounding does not drift the cursor's world point. They are cleared when the zoom target
        /// is reached.
        /// </summary>
        private float zoomSubPixelX;
        private float zoomSubPixelY;

        /// <summary>
        /// Eased speed in pixels per second, plus the sub-pixel movement remainders for animated
        /// moves; ResetMoveCameraSpeed clears all three.
        /// </summary>
        private float moveCameraSpeed;
        private float moveCameraAccumX;
        private float moveCameraAccumY;

        /// <summary>
        /// Render buffers are sized for the smallest zoom: the ceiling of screen pixels over
        /// MinTileSize plus one spare tile per axis, times viewDepth. With a 1920x1080 screen and
        /// MinTileSize 10, each holds 193 x 109 x viewDepth entries. The level strips hold the
        /// larger of world height and depth, so either axis fits.
        /// </summary>
        internal Renderer(int screenWidth, int screenHeight, int worldWidth, int worldHeight, int defaultTileSize, int maxTileSize, int viewDepth, Func<SimReadable> simulation)
        {
            this.ScreenWidth = screenWidth;
            this.ScreenHeight = screenHeight;
            this.zoomTargetTileSize = defaultTileSize;
            this.TileSize = defaultTileSize;
            this.TileRenderSize = defaultTileSize;
            this.DefaultTileSize = defaultTileSize;
            this.MaxTileSize = maxTileSize;
            this.viewDepth = viewDepth;
            this.simulation = simulation;

            this.MinTileSize = CalculateMinTileSize(screenWidth, screenHeight, worldWidth, worldHeight, AbsoluteMinimumTilesize);

            // The live camera is built with this renderer, and the render camera starts as a copy
            // of it.
            this.camera = new Camera(this);
            this.renderCamera = new Camera(this.camera);

            var renderSize = new Size((int) Math.Ceiling(screenWidth / (float) this.MinTileSize) + 1,
              (int) Math.Ceiling(screenHeight / (float) this.MinTileSize) + 1,
              viewDepth);
            this.viewModelBuffers = new[]
            {
                new ViewModel[renderSize.Width * renderSize.Height * renderSize.Depth],
                new ViewModel[renderSize.Width * renderSize.Height * renderSize.Depth],
            };
            // Each strip starts at the start location's level, with Count set to the world depth
            // to match the initial top-down axis.
            this.levelsViewModelBuffers = new[]
            {
                new LevelsViewModel {ViewLevel = this.simulation().StartLocation.Z, Count = this.simulation().Size.Depth, ViewModels = new ViewModel[Math.Max(this.simulation().Size.Height, this.simulation().Size.Depth)]},
                new LevelsViewModel {ViewLevel = this.simulation().StartLocation.Z, Count = this.simulation().Size.Depth, ViewModels = new ViewModel[Math.Max(this.simulation().Size.Height, this.simulation().Size.Depth)]}
            };
        }

        /// <summary>
        /// Forwards a camera move to the tools, with the live camera position, and then to the job
        /// indicators.
        /// </summary>
        public void OnCameraMoved()
        {
            this.Tools.OnCameraMoved(this.camera.Position);
            this.agentJobIndicators.OnCameraMoved();
        }

        /// <summary>
        /// Centers instantly on the start location at the current tile size, then resyncs the
        /// render copy so the first frame draws from there.
        /// </summary>
        internal void InitializeCamera()
        {
            this.CenterCameraOn(this.simulation().StartLocation, this.TileSize, true);
            this.renderCamera = new Camera(this.camera);
        }

        /// <summary>
        /// Per-frame step, in order: advance the zoom one pixel around the cursor, then move toward
        /// any pending centering target. Centering stops once the move reports arrival.
        /// </summary>
        internal void Update(float deltaSeconds, Point cursor)
        {
            this.UpdateZoom(cursor);

            if (this.centeringCamera)
            {
                this.centeringCamera = !this.UpdateMoveCameraToLocation(this.centerCameraLocation, deltaSeconds, 1);
            }
        }

        /// <summary>
        /// Dispatches to the top-down or side-view easing step; returns true when the camera has
        /// arrived.
        /// </summary>
        internal bool UpdateMoveCameraToLocation(Location targetLocation, float deltaSeconds, float speedMultiplier)
        {
            if (this.ViewAxis == ViewAxis.Z)
            {
                return this.UpdateMoveCameraToLocationXY(targetLocation, deltaSeconds, speedMultiplier);
            }
            return this.UpdateMoveCameraToLocationXZ(targetLocation, deltaSeconds, speedMultiplier);
        }

        /// <summary>
        /// Called on arrival, and when an overshoot is capped, so the next move starts from rest
        /// with no carried-over fractions.
        /// </summary>
        internal void ResetMoveCameraSpeed()
        {
            this.moveCameraSpeed = 0;
            this.moveCameraAccumX = 0;
            this.moveCameraAccumY = 0;
        }

        /// <summary>
        /// Builds view models synchronously on the calling thread into buffer 1, makes buffer 1 the
        /// shown buffer, then resyncs the render camera. Unlike DidFinishDrawingViewModels, it
        /// starts no task and does no swap.
        /// </summary>
        internal void UpdateViewModels()
        {
            this.buffer = 1;
            this.workBuffer = 1;
            var parameters = new UpdateViewModelParameters(this.camera, this.simulation(), this.HighlightVolume, this.Tools.SelectedTool, new List<Location>(this.Tools.SelectedTool.CursorPositions));
            this.UpdateViewModelsWithCameraAndSimulation(parameters);
            this.renderCamera = new Camera(this.camera);
        }

        /// <summary>
        /// Gives the location relative to the live camera position, flattened to the 2D view the
        /// same way ToSpace does.
        /// </summary>
        internal Location ToViewSpace(Location location)
        {
            return this.ToSpace(location, this.camera.Position);
        }

        /// <summary>
        /// Side view swaps height and depth, so callers get width, then screen rows, then depth in
        /// both axes.
        /// </summary>
        internal Size RenderSize()
        {
            var renderSize = this.renderCamera.RenderSize(this.simulation().Size, this.ScreenWidth, this.ScreenHeight, this.TileRenderSize);
            if (this.ViewAxis == ViewAxis.Z)
            {
                return renderSize;
            }
            return new Size(renderSize.Width, renderSize.Depth, renderSize.Height);
        }

        /// <summary>
        /// Checks the offset from the live camera against the camera's size. The top-down Top view
        /// ignores the level. Side view uses -Z because rows run down from the camera's top Z:
        /// camera Z 40 and location Z 37 give row 3.
        /// </summary>
        internal bool IsVisible(Location location)
        {
            var pos = location - this.camera.Position;
            if (this.ViewAxis == ViewAxis.Z)
            {
                if (this.ViewLevel == ViewLevel.Top)
                {
                    pos = new Location(pos.X, pos.Y, 0);
                }
            }
            else
            {
                pos = new Location(pos.X, 0, -pos.Z);
            }
            return pos.IsWithin(this.camera.Size);
        }

        /// <summary>
        /// Level a follow camera should keep: the live camera's Z when top-down, -1 in side view.
        /// </summary>
        internal int ZPositionForFollowCamera()
        {
            if (this.ViewAxis == ViewAxis.Z)
            {
                return this.Position.Z;
            }
            return -1;
        }

        /// <summary>
        /// In the Top view, this is true when the location is the first open or wet cell met by
        /// scanning its column. The scan runs down from the camera level when top-down, or toward
        /// lower Y from the camera's Y in side view. First-level-below views need an exact match
        /// with the camera's level.
        /// </summary>
        internal bool IsOnLevelVisibleToCamera(Location location)
        {
            if (this.ViewAxis == ViewAxis.Z)
            {
                if (this.ViewLevel == ViewLevel.Top)
                {
                    var point = new Location(location.X, location.Y, this.Position.Z);
                    var below = this.TraversableBelow(point, this.simulation());
                    return location.Z == below.Z;
                }
                return location.Z == this.camera.Position.Z;
            }
            if (this.ViewLevel == ViewLevel.Top)
            {
                var point = new Location(location.X, this.Position.Y, location.Z);
                var below = this.FirstClosedSpaceToNorth(point, this.simulation());
                return location.Y == below.Y;
            }
            return location.Y == this.camera.Position.Y;
        }

        /// <summary>
        /// Sets a target 20 percent larger, rounded, e.g. 20 to 24; Zoom clamps it and UpdateZoom
        /// animates toward it.
        /// </summary>
        internal void ZoomIn()
        {
            this.Zoom((int)Math.Round(this.zoomTargetTileSize * 1.2f));
        }

        /// <summary>
        /// Sets a target 20 percent smaller, e.g. 20 to 16. Repeated calls compound from the
        /// target, not from the size currently shown.
        /// </summary>
        internal void ZoomOut()
        {
            this.Zoom((int)Math.Round(this.zoomTargetTileSize * 0.8f));
        }

        /// <summary>
        /// Toggles between the two axes. The visible rows in tiles are capped by world height when
        /// top-down, or by depth in side view. The zoom target is set to the current size, so any
        /// zoom in progress stops before the camera is rebuilt for the new axis.
        /// </summary>
        internal void SwitchDrawAxes()
        {
            this.ViewAxis = (ViewAxis)(((byte)this.ViewAxis + 1) % 2);
            var viewHeight = (int)Math.Ceiling(this.ScreenHeight / (float)this.TileSize);
            if (this.ViewAxis == ViewAxis.Z)
            {
                viewHeight = Math.Min(viewHeight, this.simulation().Size.Height);
            }
            else
            {
                viewHeight = Math.Min(viewHeight, this.simulation().Size.Depth);
            }
            this.zoomTargetTileSize = this.TileSize;
            this.camera.OnDrawAxisChanged(this.ViewAxis, viewHeight, this.simulation().Size);
            this.renderCamera = new Camera(this.camera);
        }

        /// <summary>
        /// Toggles between Top and FirstLevelBelow. Only entering FirstLevelBelow moves the camera,
        /// to the given level, keeping X, Y and the pixel offset.
        /// </summary>
        internal void SwitchDrawLevels(int moveCameraToDepth)
        {
            this.ViewLevel = (ViewLevel)(((byte)this.ViewLevel + 1) % 2);
            if (this.ViewLevel == ViewLevel.FirstLevelBelow)
            {
                this.UpdateCameraPosition(new Location(this.Position.X, this.Position.Y, moveCameraToDepth), this.PixelOffset);
            }
        }

        /// <summary>
        /// Recomputes the view in tiles for the new screen and refocuses on the centre of the
        /// current view. In side view the centre row is half the camera depth below its top Z,
        /// because rows run downward in Z.
        /// </summary>
        internal void ScreenSizeDidChange(int screenWidth, int screenHeight)
        {
            this.ScreenWidth = screenWidth;
            this.ScreenHeight = screenHeight;
            Size size;
            if (this.ViewAxis == ViewAxis.Z)
            {
                size = new Size(
                    (int)Math.Ceiling(this.ScreenWidth / (float)this.TileSize),
                    (int)Math.Ceiling(this.ScreenHeight / (float)this.TileSize),
                    this.viewDepth);
            }
            else
            {
                size = new Size(
                    (int)Math.Ceiling(this.ScreenWidth / (float)this.TileSize),
                    this.viewDepth,
                    (int)Math.Ceiling(this.ScreenHeight / (float)this.TileSize));
            }
            var focus = this.ViewAxis == ViewAxis.Z
                ? this.camera.Position + this.camera.Size / 2
                : new Location(this.camera.Position.X + this.camera.Size.Width / 2, this.camera.Position.Y, this.camera.Position.Z - this.camera.Size.Depth / 2);
            this.FocusCamera(size, focus);
        }

        /// <summary>
        /// Shifts the camera by whole tiles and keeps the current pixel offset.
        /// </summary>
        internal void MoveCameraBy(Size amount)
        {
            this.UpdateCameraPosition(this.camera.Position + amount, this.PixelOffset);
        }

        /// <summary>
        /// Passes the tile position and pixel offset to the camera together with the world size.
        /// </summary>
        internal void UpdateCameraPosition(Location newPosition, Location pixelOffset)
        {
            this.camera.UpdatePositionHorizontallyUnconstrained(newPosition, this.simulation().Size, pixelOffset);
        }

        /// <summary>
        /// Directional and pixel moves go through the camera with the world size and the current
        /// tile size.
        /// </summary>
        internal void UpdateCameraPosition(Location direction, int pixelAmount)
        {
            this.camera.UpdatePosition(direction, pixelAmount, this.simulation().Size, this.TileSize);
        }

        internal void MoveCameraByPixels(Location pixelAmount)
        {
            this.camera.UpdatePosition(pixelAmount, this.simulation().Size, this.TileSize);
        }

        /// <summary>
        /// A single location is centred at the default tile size.
        /// </summary>
        internal void CenterCameraOn(Location location, bool isInstant)
        {
            this.CenterCameraOn(location, this.DefaultTileSize, isInstant);
        }

        /// <summary>
        /// One location centres at the default zoom. An empty list centres on the whole world.
        /// Several locations pick a zoom that fits all of them.
        /// </summary>
        internal void CenterCameraOn(List<Location> locations, bool isInstant)
        {
            if (locations.Count == 1)
            {
                this.CenterCameraOn(locations.FirstOrDefault(), isInstant);
            }
            else if (locations.Count > 1)
            {
                // Bounds of all locations; centroid.Centroid is the point the camera is centred
                // on.
                var centroid = new RenderCentroid(locations);
                var centroidWidth = centroid.Max.X - centroid.Min.X;
                var centroidHeight = centroid.Max.Y - centroid.Min.Y;

                var margin = 5;
                var width = centroidWidth + margin * 2;
                var height = centroidHeight + margin * 2;

                // Pick the smaller fitting tile size across the two axes, bounded by MinTileSize
                // and DefaultTileSize. The selection is padded by a 5-tile margin on each side.
                var tileSize = Math.Max((int)Math.Min(this.ScreenWidth / (float) width, this.ScreenHeight / (float) height),
                    this.MinTileSize);
                // For a spread 30 tiles wide and 10 tall, the margin gives 40 by 20. On a
                // 1920x1080 screen that fits min(48, 54) = 48, and a default of 32 then caps it to
                // 32.
                tileSize = Math.Min(tileSize, this.DefaultTileSize);
                this.CenterCameraOn(centroid.Centroid, tileSize, isInstant);
            }
            else
            {
                this.CentreCameraOnWorld(isInstant);
            }
        }

        /// <summary>
        /// Converts screen pixels to a tile offset within the view, adding the pixel offset before
        /// integer division. Side view puts rows on -Z: with tile size 16, offset 0 and cursor Y
        /// 40, the result Z is -2, since division truncates toward zero.
        /// </summary>
        internal Location CursorViewLocation(Point cursor)
        {
            if (this.ViewAxis == ViewAxis.Z)
            {
                return new Location((cursor.X + this.PixelOffset.X) / this.TileSize, (cursor.Y + this.PixelOffset.Y) / this.TileSize, 0);
            }
            return new Location((cursor.X + this.PixelOffset.X) / this.TileSize, 0, -(cursor.Y + this.PixelOffset.Y) / this.TileSize);
        }

        /// <summary>
        /// Adds the live camera position and clamps into the world. In the top-down Top view it
        /// then drops to the first open or wet cell below, so the cursor lands on the visible
        /// surface.
        /// </summary>
        internal Location VisibleCursorLocation(Location cursorViewLocation)
        {
            var visibleCursor = (this.Position + cursorViewLocation).ConstrainedWithin(this.simulation().Size);
            if (this.ViewLevel == ViewLevel.Top && this.ViewAxis == ViewAxis.Z)
            {
                visibleCursor = this.TraversableBelow(visibleCursor, this.simulation());
            }
            return visibleCursor;
        }

        /// <summary>
        /// The cursor counts as visible when its render-space Z is 0, which ToCursorRenderSpace
        /// returns for the shown level.
        /// </summary>
        internal bool IsCursorVisible()
        {
            return this.CursorRenderLocation(this.camera, this.simulation(), this.Tools.SelectedTool).Z == 0;
        }

        /// <summary>
        /// Picks a zoom that fits the whole world and centres on it.
        /// </summary>
        internal void CentreCameraOnWorld(bool isInstant)
        {
            var tileSize = this.ScreenFittingTileSize();
            var center = this.CenterCameraOnWorldLocation(tileSize);

            this.CenterCameraOn(center, tileSize, isInstant);
        }

        /// <summary>
        /// Stores the zoom target and the centering target. Animated requests are carried out by
        /// Update over later frames. Instant ones set TileSize and refocus at once.
        /// </summary>
        internal void CenterCameraOn(Location location, int newTileSize, bool isInstant)
        {
            this.zoomTargetTileSize = newTileSize;
            this.centerCameraLocation = location;
            this.centeringCamera = !isInstant;
            if (isInstant)
            {
                this.TileSize = newTileSize;
                Size viewSize;
                if (this.ViewAxis == ViewAxis.Z)
                {
                    viewSize = new Size(
                        (int)Math.Ceiling(this.ScreenWidth / (float)this.TileSize),
                        (int)Math.Ceiling(this.ScreenHeight / (float)this.TileSize),
                        this.viewDepth);
                }
                else
                {
                    viewSize = new Size(
                        (int)Math.Ceiling(this.ScreenWidth / (float)this.TileSize),
                        this.viewDepth,
                        (int)Math.Ceiling(this.ScreenHeight / (float)this.TileSize));
                }
                // FocusCamera adds the spare tile and caps the camera to the world.
                this.FocusCamera(viewSize, location);
            }
        }

        internal void StopCenteringCamera()
        {
            this.centeringCamera = false;
        }

        /// <summary>
        /// Largest tile size at which the whole world fits the screen, rounded, made even and never
        /// below the floor. 1920x1080 over 200x100 gives min(9.6, 10.8) = 9.6, rounded to 10. Over
        /// 256x256 it gives about 4.2, rounded to 4. A rounded 9 becomes 8.
        /// </summary>
        private int CalculateMinTileSize(int screenWidth, int screenHeight, int worldWidth, int worldHeight, int absoluteMinimumTilesize)
        {
            var sx = screenWidth / (float)worldWidth;
            var sy = screenHeight / (float)worldHeight;
            var size = (int)Math.Round(Math.Min(sx, sy));
            var evened = size - (size % 2);
            return Math.Max(absoluteMinimumTilesize, evened);
        }

        #region Camera Update

        /// <summary>
        /// Both axes use the same anchoring; they differ only in how screen rows map to world rows.
        /// </summary>
        private void UpdateZoom(Point cursor)
        {
            if (this.ViewAxis == ViewAxis.Z)
            {
                this.UpdateZoomXY(cursor);
            }
            else
            {
                this.UpdateZoomXZ(cursor);
            }
        }

        /// <summary>
        /// Side-view zoom step. TileSize moves one pixel toward the target per call, and the camera
        /// moves so the world point under the cursor stays under it. Screen rows map to Z counted
        /// down from the top, so row pixels are measured from Depth - Z - 1.
        /// </summary>
        private void UpdateZoomXZ(Point cursor)
        {
            var deltaTileSize = Math.Sign(this.zoomTargetTileSize - this.TileSize);
            if (deltaTileSize != 0)
            {
                // Work out what camera position would result in the currently displayed cursor remaining at the same position in terms of pixel offset from top left
                var newTileSize = this.TileSize + deltaTileSize;

                // Calculate new camera size
                var newCameraSize = new Size(
                    (int)Math.Ceiling(this.ScreenWidth / (float)newTileSize),
                    this.viewDepth,
                    (int)Math.Ceiling(this.ScreenHeight / (float)newTileSize));
                // Add additional tile so we can fill the screen when zoomed out while maintaining zoom origin. The additional tile will only be visible when populated
                var worldSize = this.simulation().Size;
                // The camera is one tile wider and taller than the screen needs, capped to the
                // world.
                newCameraSize = Size.Min(newCameraSize + new Size(1, 0, 1), worldSize);

                // Restrain cursor position to visible area
                var currentTileSize = this.TileSize;
                // These are the world's pixel bounds relative to the screen. A cursor beyond them
                // is pulled onto the world edge and then onto the screen, so zooming over empty
                // margin anchors on the nearest world edge.
                var minX = -this.camera.Position.X * currentTileSize - this.PixelOffset.X;
                var maxX = (worldSize.Width - this.camera.Position.X) * currentTileSize - this.PixelOffset.X;
                var minY = -(worldSize.Depth - this.camera.Position.Z - 1) * currentTileSize - this.PixelOffset.Y;
                var maxY = (this.camera.Position.Z) * currentTileSize - this.PixelOffset.Y;
                var x = cursor.X;
                var y = cursor.Y;
                if (x >= maxX)
                {
                    x = maxX - 1;
                } else if (x < minX)
                {
                    x = minX;
                }
                if (y >= maxY)
                {
                    y = maxY - 1;
                } else if (y < minY)
                {
                    y = minY;
                }
                x = x.Clamp(0, this.ScreenWidth);
                y = y.Clamp(0, this.ScreenHeight);
                cursor = new Point(x, y);

                // Set the new tile size and resize the camera to the new size
                this.TileSize = newTileSize;
                this.camera.Resize(newCameraSize);

                // Work out the new pixel position of the cursor, compare this to the old and offset the difference - using the old camera position
                // First track the subpixel two way accumulations since this will generally result in truncating pixel positions we should like preserved.
                var zoomMultiplier = ((float)newTileSize) / ((float)currentTileSize);
                // Screen position of the world's pixel origin at the old size. The cursor minus
                // this gives the cursor's world pixel distance.
                var oldScreenOriginX = -(this.camera.Position.X * currentTileSize + this.PixelOffset.X);
                var oldScreenOriginY = -((worldSize.Depth - this.camera.Position.Z - 1) * currentTileSize + this.PixelOffset.Y);
                var deltaZoom = zoomMultiplier - 1.0f;
                var deltaCursorX = cursor.X - oldScreenOriginX;
                var deltaCursorY = cursor.Y - oldScreenOriginY;
                var deltaPixelSubX = deltaCursorX * deltaZoom + this.zoomSubPixelX;
                var deltaPixelSubY = deltaCursorY * deltaZoom + this.zoomSubPixelY;
                var deltaPixelX = (int)Math.Round(deltaPixelSubX);
                var deltaPixelY = (int)Math.Round(deltaPixelSubY);
                this.zoomSubPixelX = deltaPixelSubX - deltaPixelX;
                this.zoomSubPixelY = deltaPixelSubY - deltaPixelY;
                var newPixelPositionX = deltaPixelX - oldScreenOriginX;
                var newPixelPositionY = deltaPixelY - oldScreenOriginY;
                // Splits the new camera pixel origin into whole tiles and a pixel offset. A C#
                // remainder keeps the dividend's sign, so negative values are corrected below.
                var moveCameraPixelPositionX = newPixelPositionX % newTileSize;
                var moveCameraPixelPositionY = newPixelPositionY % newTileSize;
                var moveCameraTileDeltaX = newPixelPositionX / newTileSize;
                // The row tile is turned back into a Z level counted down from the top. A negative
                // remainder fixed below therefore raises this value instead of lowering it.
                var moveCameraTileDeltaY = worldSize.Depth - 1 - newPixelPositionY / newTileSize;
                if (moveCameraPixelPositionX < 0)
                {
                    moveCameraPixelPositionX += newTileSize;
                    moveCameraTileDeltaX--;
                }
                if (moveCameraPixelPositionY < 0)
                {
                    moveCameraPixelPositionY += newTileSize;
                    moveCameraTileDeltaY++;
                }

                var moveCameraTile = new Location(moveCameraTileDeltaX, this.camera.Position.Y, moveCameraTileDeltaY);
                var moveCameraPixel = new Location(moveCameraPixelPositionX, moveCameraPixelPositionY, 0);
                this.UpdateCameraPosition(moveCameraTile, moveCameraPixel);
                // Remainders are dropped once the target is reached, so the next zoom starts
                // clean.
                if (this.TileSize == this.zoomTargetTileSize)
                {
                    this.zoomSubPixelX = 0;
                    this.zoomSubPixelY = 0;
                }
            }
        }

        /// <summary>
        /// Top-down zoom step, with the same anchoring as the side view; screen rows map directly
        /// to Y.
        /// </summary>
        private void UpdateZoomXY(Point cursor) {
            var deltaTileSize = Math.Sign(this.zoomTargetTileSize - this.TileSize);
            if (deltaTileSize != 0)
            {
                // Work out what camera position would result in the currently displayed cursor remaining at the same position in terms of pixel offset from top left
                var newTileSize = this.TileSize + deltaTileSize;

                // Calculate new camera size
                var newCameraSize = new Size(
                    (int)Math.Ceiling(this.ScreenWidth / (float)newTileSize),
                    (int)Math.Ceiling(this.ScreenHeight / (float)newTileSize),
                    this.viewDepth);
                // Add additional tile so we can fill the screen when zoomed out while maintaining zoom origin. The additional tile will only be visible when populated
                var worldSize = this.simulation().Size;
                newCameraSize = Size.Min(newCameraSize + new Size(1, 1, 0), worldSize);

                // Restrain cursor position to visible area
                var currentTileSize = this.TileSize;
                var minX = -this.camera.Position.X * currentTileSize - this.PixelOffset.X;
                var maxX = (worldSize.Width - this.camera.Position.X) * currentTileSize - this.PixelOffset.X;
                var minY = -this.camera.Position.Y * currentTileSize - this.PixelOffset.Y;
                var maxY = (worldSize.Height - this.camera.Position.Y) * currentTileSize - this.PixelOffset.Y;
                var x = cursor.X;
                var y = cursor.Y;
                if (x >= maxX)
                {
                    x = maxX - 1;
                } else if (x < minX)
                {
                    x = minX;
                }
                if (y >= maxY)
                {
                    y = maxY - 1;
                } else if (y < minY)
                {
                    y = minY;
                }
                x = x.Clamp(0, this.ScreenWidth);
                y = y.Clamp(0, this.ScreenHeight);
                cursor = new Point(x, y);

                // Set the new tile size and resize the camera to the new size
                this.TileSize = newTileSize;
                this.camera.Resize(newCameraSize);

                // Work out the new pixel position of the cursor, compare this to the old and offset the difference - using the old camera position
                // First track the subpixel two way accumulations since this will generally result in truncating pixel positions we should like preserved.
                var zoomMultiplier = ((float)newTileSize) / ((float)currentTileSize);
                var oldScreenOriginX = -(this.camera.Position.X * currentTileSize + this.PixelOffset.X);
                var oldScreenOriginY = -(this.camera.Position.Y * currentTileSize + this.PixelOffset.Y);
                var deltaZoom = zoomMultiplier - 1.0f;
                var deltaCursorX = cursor.X - oldScreenOriginX;
                var deltaCursorY = cursor.Y - oldScreenOriginY;
                // The anchor shift is the cursor's world pixel distance times the size change,
                // plus the carried remainder. Example: tile 16 to 17, camera X 10, offset 4,
                // cursor X 96. The origin is -164 and the distance 260, so the shift is 16.25,
                // rounded to 16 with 0.25 carried.
                var deltaPixelSubX = deltaCursorX * deltaZoom + this.zoomSubPixelX;
                var deltaPixelSubY = deltaCursorY * deltaZoom + this.zoomSubPixelY;
                var deltaPixelX = (int)Math.Round(deltaPixelSubX);
                var deltaPixelY = (int)Math.Round(deltaPixelSubY);
                this.zoomSubPixelX = deltaPixelSubX - deltaPixelX;
                this.zoomSubPixelY = deltaPixelSubY - deltaPixelY;
                // New camera pixel origin: the old origin moved by the shift. Continuing the
                // example, 16 + 164 = 180, which at 17 pixels is tile 10 with offset 10. The
                // cursor then sits at world pixel 276, about 16.24 tiles, against 16.25 before.
                var newPixelPositionX = deltaPixelX - oldScreenOriginX;
                var newPixelPositionY = deltaPixelY - oldScreenOriginY;
                var moveCameraPixelPositionX = newPixelPositionX % newTileSize;
                var moveCameraPixelPositionY = newPixelPositionY % newTileSize;
                var moveCameraTileDeltaX = newPixelPositionX / newTileSize;
                var moveCameraTileDeltaY = newPixelPositionY / newTileSize;
                // A negative remainder, e.g. -5 at size 17, becomes offset 12 with one tile less.
                if (moveCameraPixelPositionX < 0)
                {
                    moveCameraPixelPositionX += newTileSize;
                    moveCameraTileDeltaX--;
                }
                if (moveCameraPixelPositionY < 0)
                {
                    moveCameraPixelPositionY += newTileSize;
                    moveCameraTileDeltaY--;
                }

                var moveCameraTile = new Location(moveCameraTileDeltaX, moveCameraTileDeltaY, this.camera.Position.Z);
                var moveCameraPixel = new Location(moveCameraPixelPositionX, moveCameraPixelPositionY, 0);
                this.UpdateCameraPosition(moveCameraTile, moveCameraPixel);
                if (this.TileSize == this.zoomTargetTileSize)
                {
                    this.zoomSubPixelX = 0;
                    this.zoomSubPixelY = 0;
                }
            }
        }

        /// <summary>
        /// One top-down easing step. It compares the pixel centre of the target tile with the pixel
        /// centre of the screen. While they differ, it moves part of the way, carrying sub-pixels,
        /// and reports not done. At zero distance it places the camera at target minus half the
        /// view, with no pixel offset, and reports done.
        /// </summary>
        private bool UpdateMoveCameraToLocationXY(Location targetLocation, float deltaSeconds, float speedMultiplier)
        {
            var isComplete = false;
            var tileSize = this.TileSize;
            var centreOfScreenAtTargetPixels = targetLocation * tileSize + new Location(tileSize / 2, tileSize / 2, 0);
            var centreOfScreenAtCameraPixels = new Location(
                this.Position.X * tileSize + this.ScreenWidth / 2 + this.PixelOffset.X,
                this.Position.Y * tileSize + this.ScreenHeight / 2 + this.PixelOffset.Y,
                0);
            var distanceFromScreenCenterToTargetPixels = centreOfScreenAtTargetPixels - centreOfScreenAtCameraPixels;
            var distanceTo = (float)Math.Sqrt(distanceFromScreenCenterToTargetPixels.X * distanceFromScreenCenterToTargetPixels.X + distanceFromScreenCenterToTargetPixels.Y * distanceFromScreenCenterToTargetPixels.Y);
            // Runs while off centre or on another level. The level always comes from the target
            // minus half the view size, even while easing.
            if (distanceTo > 0 || targetLocation.Z != this.Position.Z)
            {
                var newTileLocation = targetLocation - this.ViewSize / 2;
                var newPixelOffset = Location.Zero;

                if (distanceTo > 0)
                {
                    // easing function
                    var followMovement = this.FollowCameraMoveDistance(deltaSeconds, speedMultiplier, distanceTo);
                    (int tileX, int tileY, int pixelOffsetX, int pixelOffsetY) = this.DistanceToTilesAndPixels(tileSize, distanceFromScreenCenterToTargetPixels, distanceTo, followMovement);
                    newTileLocation = new Location(this.Position.X + tileX, this.Position.Y + tileY, newTileLocation.Z);
                    newPixelOffset = new Location(pixelOffsetX, pixelOffsetY, 0);
                }
                else
                {
                    isComplete = true;
                    this.ResetMoveCameraSpeed();
                }

                this.UpdateCameraPosition(newTileLocation, newPixelOffset);
            }
            else
            {
                isComplete = true;
                this.ResetMoveCameraSpeed();
            }
            return isComplete;
        }

        /// <summary>
        /// Side-view easing step. The target's Z is turned into a screen row measured from the
        /// world depth, and the level compared is Y. Tile rows from the pixel split are subtracted
        /// from Z, because moving down the screen means a lower Z.
        /// </summary>
        private bool UpdateMoveCameraToLocationXZ(Location targetLocation, float deltaSeconds, float speedMultiplier)
        {
            var isComplete = false;
            var tileSize = this.TileSize;
            var centreOfScreenAtTargetPixels = new Location(targetLocation.X, this.simulation().Size.Depth - targetLocation.Z + 1, targetLocation.Y) * tileSize + new Location(tileSize / 2, tileSize / 2, 0);
            var centreOfScreenAtCameraPixels = new Location(
                this.Position.X * tileSize + this.ScreenWidth / 2 + this.PixelOffset.X,
                (this.simulation().Size.Depth - this.Position.Z + 1) * tileSize + this.ScreenHeight / 2 + this.PixelOffset.Y,
                0);
            var distanceFromScreenCenterToTargetPixels = centreOfScreenAtTargetPixels - centreOfScreenAtCameraPixels;
            var distanceTo = (float)Math.Sqrt(distanceFromScreenCenterToTargetPixels.X * distanceFromScreenCenterToTargetPixels.X + distanceFromScreenCenterToTargetPixels.Y * distanceFromScreenCenterToTargetPixels.Y);
            if (distanceTo > 0 || targetLocation.Y != this.Position.Y)
            {
                var newTileLocation = targetLocation - this.ViewSize / 2;
                var newPixelOffset = Location.Zero;

                if (distanceTo > 0)
                {
                    // easing function
                    var followMovement = this.FollowCameraMoveDistance(deltaSeconds, speedMultiplier, distanceTo);
                    (int tileX, int tileY, int pixelOffsetX, int pixelOffsetY) = this.DistanceToTilesAndPixels(tileSize, distanceFromScreenCenterToTargetPixels, distanceTo, followMovement);
                    newTileLocation = new Location(this.Position.X + tileX, newTileLocation.Y, this.Position.Z - tileY);
                    newPixelOffset = new Location(pixelOffsetX, pixelOffsetY, 0);
                }
                else
                {
                    // Arrived: keeps the camera's X and Z and takes only the level from the
                    // target.
                    newTileLocation = new Location(this.Position.X, newTileLocation.Y, this.Position.Z);
                    isComplete = true;
                    this.ResetMoveCameraSpeed();
                }

                this.UpdateCameraPosition(newTileLocation, newPixelOffset);
            }
            else
            {
                isComplete = true;
                this.ResetMoveCameraSpeed();
            }
            return isComplete;
        }

        /// <summary>
        /// Scans from position.Z down to 0 for the first cell whose terrain is not Closed or that
        /// holds water. It returns the input unchanged when every cell below is closed and dry.
        /// </summary>
        private Location TraversableBelow(Location position, SimReadable sim)
        {
            for (var z = position.Z; z >= 0; z--)
            {
                var p = new Location(position.X, position.Y, z);
                var t = sim.TerrainFlagsAt(p);
                var w = sim.WaterLevelAt(p);
                if (t != TerrainFlags.Closed || w > 0)
                {
                    return p;
                }
            }
            return position;
        }

        /// <summary>
        /// Same scan along Y toward 0 at fixed X and Z, used for side view; returns the input when
        /// every cell is closed and dry.
        /// </summary>
        private Location FirstClosedSpaceToNorth(Location position, SimReadable sim)
        {
            for (var y = position.Y; y >= 0; y--)
            {
                var p = new Location(position.X, y, position.Z);
                var t = sim.TerrainFlagsAt(p);
                var w = sim.WaterLevelAt(p);
                if (t != TerrainFlags.Closed || w > 0)
                {
                    return p;
                }
            }
            return position;
        }

        /// <summary>
        /// Whole pixels per tile that fit the world on screen in each axis, clamped to the zoom
        /// range and rounded down to even; the smaller one wins. 1920x1080 over 200x100 gives 9 and
        /// 10, then 8 and 10, so 8 when MinTileSize is at most 8.
        /// </summary>
        private int ScreenFittingTileSize()
        {
            var size = this.simulation().Size;
            var screenSize = new Size(this.ScreenWidth, this.ScreenHeight);
            var tileWidth = (screenSize.Width / size.Width).Clamp(this.MinTileSize, this.MaxTileSize);
            var tileHeight = (screenSize.Height / size.Height).Clamp(this.MinTileSize, this.MaxTileSize);
            tileWidth = tileWidth / 2 * 2;
            tileHeight = tileHeight / 2 * 2;
            return Math.Min(tileWidth, tileHeight);
        }

        /// <summary>
        /// Starts from the world centre. When the world is smaller than the screen, it shifts back
        /// by half the empty margin in tiles, and it uses the highest peak's level. At tile size 8,
        /// a width of 200 on a 1920-pixel screen covers 1600 pixels, 320 short, so X moves back by
        /// round(320 / 2 / 8) = 20.
        /// </summary>
        private Location CenterCameraOnWorldLocation(int tileSize)
        {
            var size = this.simulation().Size;
            var screenSize = new Size(this.ScreenWidth, this.ScreenHeight);
            var cameraX = size.Center().X;
            var cameraY = size.Center().Y;
            if (tileSize * size.Width < screenSize.Width)
            {
                var offscreenTilesX = (int)Math.Round((screenSize.Width - tileSize * size.Width) / 2.0f / tileSize);
                cameraX -= offscreenTilesX;
            }
            if (tileSize * size.Height < screenSize.Height)
            {
                var offscreenTilesY = (int)Math.Round((screenSize.Height - tileSize * size.Height) / 2.0f / tileSize);
                cameraY -= offscreenTilesY;
            }
            return new Location(cameraX, cameraY, this.simulation().HighestPeakLocation.Z);
        }

        /// <summary>
        /// Moves along the direction to the target by followMovement pixels plus the carried
        /// remainders, rounds the magnitude, restores the sign and carries the rest. The offset is
        /// then normalised into 0..tileSize-1, with whole tiles returned separately. For tile size
        /// 16, offset 10 and a move of 25, the sum 35 gives 2 tiles and offset 3.
        /// </summary>
        private (int tileX, int tileY, int pixelOffsetX, int pixelOffsetY) DistanceToTilesAndPixels(int tileSize, Location toFocus, float distanceTo, float followMovement)
        {
            var distanceX = toFocus.X / distanceTo * followMovement + this.moveCameraAccumX;
            var distanceY = toFocus.Y / distanceTo * followMovement + this.moveCameraAccumY;
            var pixelX = (int)Math.Round(Math.Abs(distanceX)) * Math.Sign(distanceX);
            var pixelY = (int)Math.Round(Math.Abs(distanceY)) * Math.Sign(distanceY);
            this.moveCameraAccumX = distanceX - pixelX;
            this.moveCameraAccumY = distanceY - pixelY;

            var movePixelOffsetX = this.PixelOffset.X + pixelX;
            var movePixelOffsetY = this.PixelOffset.Y + pixelY;

            var movePixelTileX = 0;

            while (movePixelOffsetX >= tileSize)
            {
                movePixelOffsetX -= tileSize;
                movePixelTileX++;
            }
            while (movePixelOffsetX < 0)
            {
                movePixelOffsetX += tileSize;
                movePixelTileX--;
            }

            var movePixelTileY = 0;

            while (movePixelOffsetY >= tileSize)
            {
                movePixelOffsetY -= tileSize;
                movePixelTileY++;
            }
            while (movePixelOffsetY < 0)
            {
                movePixelOffsetY += tileSize;
                movePixelTileY--;
            }

            return (movePixelTileX, movePixelTileY, movePixelOffsetX, movePixelOffsetY);
        }

        /// <summary>
        /// Speed closes a fraction deltaSeconds of its gap to a target each frame. The target grows
        /// with the square of the distance: 3500 * d^2 / 60000 times the multiplier. Speed is then
        /// clamped to at least one pixel per frame and at most 3500. At 600 pixels with dt 0.016
        /// from rest, the target is 21000, the speed 336 and the move about 5.4 pixels. A step past
        /// the target is cut to the exact distance and the speed reset.
        /// </summary>
        private float FollowCameraMoveDistance(float deltaSeconds, float speedMultiplier, float distanceTo)
        {
            var velocity = ((3500 * ((distanceTo * distanceTo) / 60000) * speedMultiplier) - this.moveCameraSpeed) * deltaSeconds;
            this.moveCameraSpeed += velocity;
            var moveMinSpeed = 1 / deltaSeconds;
            if (this.moveCameraSpeed >= 0)
            {
                this.moveCameraSpeed = this.moveCameraSpeed.Clamp(moveMinSpeed, 3500.0f);
            }
            else
            {
                this.moveCameraSpeed = this.moveCameraSpeed.Clamp(-3500.0f, -moveMinSpeed);
            }
            var followMovement = this.moveCameraSpeed * deltaSeconds;
            if (Math.Abs(followMovement) > Math.Abs(distanceTo))
            {
                followMovement = distanceTo;
                this.ResetMoveCameraSpeed();
            }
            return followMovement;
        }

        /// <summary>
        /// Focuses with a zero pixel offset.
        /// </summary>
        private void FocusCamera(Size viewSize, Location focus)
        {
            this.FocusCamera(viewSize, focus, Location.Zero);
        }

        /// <summary>
        /// Adds the spare tile per screen axis, caps to the world, resizes the camera and places it
        /// with focus in the middle. Side view puts the top Z half the depth above focus.
        /// </summary>
        private void FocusCamera(Size viewSize, Location focus, Location pixelOffset)
        {
            Size cameraSize;
            Location cameraPosition;
            if (this.ViewAxis == ViewAxis.Z)
            {
                cameraSize = Size.Min(viewSize + new Size(1, 1, 0), this.simulation().Size);
                cameraPosition = focus - cameraSize / 2;
            }
            else
            {
                cameraSize = Size.Min(viewSize + new Size(1, 0, 1), this.simulation().Size);
                cameraPosition = new Location(focus.X - cameraSize.Width / 2, focus.Y, focus.Z + cameraSize.Depth / 2);
            }
            this.camera.Resize(cameraSize);
            this.UpdateCameraPosition(cameraPosition, pixelOffset);
        }

        /// <summary>
        /// Clamps into the zoom range. A size equal to the current one leaves any existing target
        /// untouched.
        /// </summary>
        private void Zoom(int newTileSize)
        {
            newTileSize = newTileSize.Clamp(this.MinTileSize, this.MaxTileSize);
            if (newTileSize != this.TileSize)
            {
                this.zoomTargetTileSize = newTileSize;
            }
        }

        #endregion

        #region ViewModel cursor

        /// <summary>
        /// Render-space location of the tool's current cursor for the given camera.
        /// </summary>
        private Location CursorRenderLocation(Camera cam, SimReadable sim, UserTool tool)
        {
            // Current cursor screen position
            var cursorPosition = tool.CursorPosition;
            return this.ToCursorRenderSpace(cursorPosition, tool.IsCursorLocationFixed, cam, sim);
        }

        /// <summary>
        /// Offsets the cursor from the camera origin; side view maps it to (X, 0, -Z). The top-down
        /// Top view sets Z to 0, meaning shown. A fixed cursor on another level is the exception:
        /// it is shown only if the downward scan from the camera level stops at the cursor's level.
        /// First-level-below keeps the real Z offset.
        /// </summary>
        private Location ToCursorRenderSpace(Location cursorPosition, bool isFixed, Camera cam, SimReadable sim)
        {
            var camOrigin = cam.Origin(sim.Size);
            var worldScreenLocation = cursorPosition - camOrigin;
            var z = worldScreenLocation.Z;
            if (this.ViewAxis == ViewAxis.Z)
            {
                if (this.ViewLevel == ViewLevel.Top)
                {
                    if (isFixed && cursorPosition.Z != camOrigin.Z)
                    {
                        var checkLocation = new Location(cursorPosition.X, cursorPosition.Y, camOrigin.Z);
                        if(this.TraversableBelow(checkLocation, sim).Z == cursorPosition.Z)
                        {
                            z = 0;
                        }
                    }
                    else
                    {
                        z = 0;
                    }
                }
                return new Location(worldScreenLocation.X, worldScreenLocation.Y, z);
            }
            return new Location(worldScreenLocation.X, 0, -z);
        }

        /// <summary>
        /// Uses cam.Origin for the world size as the offset, where ToViewSpace uses the camera
        /// position.
        /// </summary>
        private Location ToRenderSpace(Location location, Camera cam)
        {
            var camOrigin = cam.Origin(this.simulation().Size);
            return this.ToSpace(location, camOrigin);
        }

        /// <summary>
        /// The top-down Top view drops Z. Side view puts -Z into the row slot, so rows grow
        /// downward from the offset's Z.
        /// </summary>
        private Location ToSpace(Location location, Location offset)
        {
            var position = location - offset;
            if (this.ViewAxis == ViewAxis.Z)
            {
                if (this.ViewLevel == ViewLevel.Top)
                {
                    position = new Location(position.X, position.Y, 0);
                }
            }
            else
            {
                position = new Location(position.X, -position.Z, 0);
            }
            return position;
        }

        #endregion

        #region View Model

        /// <summary>
        /// Waits for the running build, logging and ignoring any failure, then swaps so the
        /// finished work buffer becomes the front and the old front becomes the next work buffer.
        /// The swap also happens when the task failed, showing whatever it wrote.
        /// </summary>
        internal void EndUpdateViewModels()
        {
            if (this.viewModelTask != null && !this.viewModelTask.IsCompleted)
            {
                try
                {
                    this.viewModelTask.Wait();
                }
                catch (Exception e)
                {
                    Log.Trace(e.Message);
                    Log.Trace(e.StackTrace.ToString());
                }
            }

            this.buffer = 1 - this.buffer;
            this.workBuffer = 1 - this.buffer;
        }

        /// <summary>
        /// Call after drawing. Copies the live camera and tile size as the render state, then
        /// starts a background build from that copy. EndUpdateViewModels must run before the next
        /// call, because both builds would write the same work buffer.
        /// </summary>
        internal void DidFinishDrawingViewModels()
        {
            this.renderCamera = new Camera(this.camera);
            this.TileRenderSize = this.TileSize;
            var parameters = new UpdateViewModelParameters(this.renderCamera, this.simulation(), this.HighlightVolume, this.Tools.SelectedTool, new List<Location>(this.Tools.SelectedTool.CursorPositions));
            this.viewModelTask = Task.Factory.StartNew(this.UpdateViewModelsWithCameraAndSimulation, parameters);
        }

        /// <summary>
        /// Order matters: world tiles first, then the highlight volume on top, then the cursor on
        /// top of both. Each pass also touches the levels strip.
        /// </summary>
        private void UpdateViewModelsWithCameraAndSimulation(object obj)
        {
            var parameters = obj as UpdateViewModelParameters;
            this.UpdateViewModelForWorld(parameters.Camera, parameters.Simulation);
            this.UpdateViewModelForHighlightVolume(parameters.Camera, parameters.Simulation, parameters.ToolVolume);
            this.UpdateViewModelForCursor(parameters.Camera, parameters.Simulation, parameters.UserTool, parameters.CursorPositions);
        }

        /// <summary>
        /// First-level-below views are dimmed with ZoomScale, while the Top view uses full light.
        /// </summary>
        private void UpdateViewModelForWorld(Camera cam, SimReadable sim)
        {
            switch (this.ViewLevel)
            {
                case ViewLevel.FirstLevelBelow:
                    this.UpdateViewModelForWorld(cam, sim, ZoomScale);
                    break;

                case ViewLevel.Top:
                    this.UpdateViewModelForWorld(cam, sim, 1);
                    break;
            }
        }

        /// <summary>
        /// Fills the work buffer row by row in parallel. Side view walks rows down from the
        /// origin's Z at the origin's Y, and marks out-of-world cells hidden when their index is
        /// inside the buffer. Top-down passes every render cell at the origin level to
        /// CreateViewModelAtFirstLevelBelow. All calls sit between StartCreateViewModels and
        /// EndCreateViewModels.
        /// </summary>
        private void UpdateViewModelForWorld(Camera cam, SimReadable sim, float light)
        {
            var renderSize = cam.RenderSize(sim.Size, this.ScreenWidth, this.ScreenHeight, this.TileRenderSize);
            var origin = cam.Origin(sim.Size);
            var buffer = this.viewModelBuffers[this.workBuffer];
            sim.StartCreateViewModels();
            if (this.ViewAxis == ViewAxis.X)
            {
                Parallel.For(0, renderSize.Depth, j =>
                {
                    for (var i = 0; i < renderSize.Width; i++)
                    {
                        // Row stride is the camera width, not the render width.
                        var tileRenderIndex = i + j * cam.Size.Width;
                        var worldLocation = new Location(i + origin.X, origin.Y, origin.Z - j);
                        if (worldLocation.IsWithin(sim.Size))
                        {
                            if (this.ViewLevel == ViewLevel.Top)
                            {
                                buffer[tileRenderIndex] = sim.CreateViewModelAtFirstLevelAlongNorthSouth(worldLocation, light);
                            }
                            else
                            {
                                buffer[tileRenderIndex] = sim.CreateViewModelAt(worldLocation, true);
                            }
                        }
                        else if (tileRenderIndex < buffer.Length)
                        {
                            buffer[tileRenderIndex] = Fentato.Dwergheim.Models.ViewModel.Hidden();
                        }
                    }
                });
            }
            else
            {
                Parallel.For(0, renderSize.Height, j =>
                {
                    for (var i = 0; i < renderSize.Width; i++)
                    {
                        var tileRenderIndex = i + j * cam.Size.Width;
                        var worldLocation = new Location(i + origin.X, j + origin.Y, origin.Z);
                        buffer[tileRenderIndex] = sim.CreateViewModelAtFirstLevelBelow(worldLocation, light);
                    }
                });
            }
            sim.EndCreateViewModels();
            // The strip records the camera's level: Z when top-down, Y in side view.
            var viewLevel = this.ViewAxis == ViewAxis.Z ? cam.Position.Z : cam.Position.Y;
            this.UpdateLevelsViewModelForWorld(viewLevel, sim);
        }

        /// <summary>
        /// Builds the column through the tool's live cursor position. Top-down stores every Z at
        /// index z. Side view stores every Y reversed, at Height - y - 1, so y = 0 lands last.
        /// </summary>
        private void UpdateLevelsViewModelForWorld(int viewLevel, SimReadable sim)
        {
            var locations = this.Tools.SelectedTool.CursorPosition;
            var buffer = this.levelsViewModelBuffers[this.workBuffer];
            if (this.ViewAxis == ViewAxis.Z)
            {
                for (var z = 0; z < sim.Size.Depth; z++)
                {
                    var worldLocation = new Location(locations.X, locations.Y, z);
                    buffer.ViewModels[z] = sim.CreateViewModelAt(worldLocation, false);
                }
                buffer.Count = sim.Size.Depth;
            }
            else
            {
                for (var y = 0; y < sim.Size.Height; y++)
                {
                    var worldLocation = new Location(locations.X, y, locations.Z);
                    buffer.ViewModels[sim.Size.Height - y - 1] = sim.CreateViewModelAt(worldLocation, false);
                }
                buffer.Count = sim.Size.Height;
            }
            buffer.ViewLevel = viewLevel;
        }

        /// <summary>
        /// Does nothing when no volume is set. The corners are ordered into min and max and
        /// intersected with the camera box. Side view instead bounds X and a Z range running down
        /// from the camera top, and keeps only the volume's min Y.
        /// </summary>
        private void UpdateViewModelForHighlightVolume(Camera cam, SimReadable sim, ToolVolume volume)
        {
            if (volume != null)
            {
                var buffer = this.viewModelBuffers[this.workBuffer];
                var min = Location.Min(volume.From, volume.To);
                var max = Location.Max(volume.From, volume.To);
                var iterMin = Location.Max(min, cam.Position);
                var iterMax = Location.Min(max, cam.Position + cam.Size - new Size(1));
                // Constrain to render volume when rendering ZX planes
                if (this.ViewAxis == ViewAxis.X)
                {
                    var minX = cam.Position.X;
                    var maxX = cam.Position.X + cam.Size.Width - 1;
                    var minZ = cam.Position.Z - cam.Size.Depth + 1;
                    var maxZ = cam.Position.Z;
                    iterMin = new Location(Math.Max(min.X, minX), min.Y, Math.Max(min.Z, minZ));
                    iterMax = new Location(Math.Min(max.X, maxX), min.Y, Math.Min(max.Z, maxZ));
                }
                // The top-down Top view highlights one surface cell per column. It scans down from
                // the lower of the camera Z and the volume top. It marks the found cell when the
                // tool can be used there or at the starting cell, drawing over the existing tile.
                if (this.ViewAxis == ViewAxis.Z && this.ViewLevel == ViewLevel.Top)
                {
                    var highestZ = Math.Min(cam.Position.Z, max.Z);
                    for (var y = iterMin.Y; y <= iterMax.Y; y++)
                    {
                        for (var x = iterMin.X; x <= iterMax.X; x++)
                        {
                            var belowTile = new Location(x, y, highestZ);
                            var checkTileAt = this.TraversableBelow(belowTile, sim);
                            if (sim.ToolCanBeUsed(volume.ToolId, checkTileAt, volume.Building, volume.From, volume.To) || 
                                sim.ToolCanBeUsed(volume.ToolId, belowTile, volume.Building, volume.From, volume.To))
                            {
                                var renderPosition = this.ToRenderSpace(checkTileAt, cam);
                                var bufferIndex = renderPosition.IndexIn(cam.Size);
                                buffer[bufferIndex] = HighlightViewModelOver(volume, buffer[bufferIndex], belowTile);
                            }
                        }
                    }
                }
                else
                {
                    // Other views test every cell in the box. Each usable cell gets a freshly
                    // built view model before the overlay, replacing what the world pass wrote
                    // there.
                    for (var z = iterMin.Z; z <= iterMax.Z; z++)
                    {
                        for (var yy = iterMin.Y; yy <= iterMax.Y; yy++)
                        {
                            for (var xx = iterMin.X; xx <= iterMax.X; xx++)
                            {
                                var tileLocation = new Location(xx, yy, z);
                                if (sim.ToolCanBeUsed(volume.ToolId, tileLocation, volume.Building, volume.From, volume.To))
                                {
                                    var renderPosition = this.ToRenderSpace(tileLocation, cam);
                                    var bufferIndex = renderPosition.IndexIn(cam.Size);
                                    var viewModel = sim.CreateViewModelAt(tileLocation, this.ViewAxis == ViewAxis.X);
                                    buffer[bufferIndex] = HighlightViewModelOver(volume, viewModel, tileLocation);
                                }
                            }
                        }
                    }
                }
                this.UpdateLevelsViewModelForHighlightVolume(sim, volume);
            }
        }

        /// <summary>
        /// When the cursor's column passes through the volume, overlays the strip entries over the
        /// volume's level range. Side view uses the same reversed Y indexing.
        /// </summary>
        private void UpdateLevelsViewModelForHighlightVolume(SimReadable sim, ToolVolume volume)
        {
            var min = Location.Min(volume.From, volume.To);
            var max = Location.Max(volume.From, volume.To);
            var cursor = this.Tools.SelectedTool.CursorPosition;
            var buffer = this.levelsViewModelBuffers[this.workBuffer];
            if (this.ViewAxis == ViewAxis.Z)
            {
                if (cursor.X >= min.X && cursor.X <= max.X && cursor.Y >= min.Y && cursor.Y <= max.Y)
                {
                    for (var z = min.Z; z <= max.Z; z++)
                    {
                        buffer.ViewModels[z] = HighlightViewModelOver(volume, buffer.ViewModels[z], cursor);
                    }
                }
            }
            else
            {
                if (cursor.X >= min.X && cursor.X <= max.X && cursor.Z >= min.Z && cursor.Z <= max.Z)
                {
                    for (var y = min.Y; y <= max.Y; y++)
                    {
                        buffer.ViewModels[sim.Size.Height - y - 1] = HighlightViewModelOver(volume, buffer.ViewModels[sim.Size.Height - y - 1], cursor);
                    }
                }
            }
        }

        /// <summary>
        /// Overlays each cursor position that falls inside the camera box. It is tinted by whether
        /// the tool can be used there, with the first position as the volume start. The Top view
        /// draws over the existing tile; other views use a fresh view model of that cell as the
        /// base.
        /// </summary>
        private void UpdateViewModelForCursor(Camera cam, SimReadable sim, UserTool tool, List<Location> cursorPositions)
        {
            var buffer = this.viewModelBuffers[this.workBuffer];
            var toolVolumeStart = cursorPositions.FirstOrDefault();
            foreach(var screenPosition in cursorPositions)
            {
                var cursorScreenPosition = this.ToCursorRenderSpace(screenPosition, tool.IsCursorLocationFixed, cam, sim);
                if (cursorScreenPosition.IsWithin(cam.Size))
                {
                    var bufferIndex = cursorScreenPosition.IndexIn(cam.Size);
                    var canUseAtScreenPosition = sim.ToolCanBeUsed(tool.Id, screenPosition, tool.Building, toolVolumeStart, screenPosition);
                    if (this.ViewLevel == ViewLevel.Top)
                    {
                        buffer[bufferIndex] = CursorViewModelOver(buffer[bufferIndex], tool.CursorTileAt(screenPosition), canUseAtScreenPosition);
                    }
                    else
                    {
                        var viewModel = sim.CreateViewModelAt(screenPosition, false);
                        buffer[bufferIndex] = CursorViewModelOver(viewModel, tool.CursorTileAt(screenPosition), canUseAtScreenPosition);
                    }
                }
            }
            this.UpdateLevelsViewModelForCursor(sim, tool);
        }

        /// <summary>
        /// Marks the cursor's own level in the strip, testing the tool at the cursor alone.
        /// </summary>
        private void UpdateLevelsViewModelForCursor(SimReadable sim, UserTool tool)
        {
            var toolCanBeUsed = sim.ToolCanBeUsed(tool.Id, tool.CursorPosition, tool.Building, tool.CursorPosition, tool.CursorPosition);
            if (this.ViewAxis == ViewAxis.Z)
            {
                var z = tool.CursorPosition.Z;
                var buffer = this.levelsViewModelBuffers[this.workBuffer];
                buffer.ViewModels[z] = CursorViewModelOver(buffer.ViewModels[z], tool.CursorTile, toolCanBeUsed);
            }
            else
            {
                var y = tool.CursorPosition.Y;
                var buffer = this.levelsViewModelBuffers[this.workBuffer];
                buffer.ViewModels[sim.Size.Height - y - 1] = CursorViewModelOver(buffer.ViewModels[sim.Size.Height - y - 1], tool.CursorTile, toolCanBeUsed);
            }
        }

        /// <summary>
        /// Picks the selecting or blocked colour. Below 8 entries the cursor tile is added; at 8 or
        /// more it replaces the last entry instead.
        /// </summary>
        private ViewModel CursorViewModelOver(ViewModel current, Tile cursorTile, bool toolCanBeUsed)
        {
            var viewModelCount = current.Count;
            var color = toolCanBeUsed ? ColorPalette.CursorSelectingTile : ColorPalette.CursorBlockedTile;
            if (viewModelCount < 8)
            {
                return current.AddingRemovingDarkness(cursorTile, color);
            }
            return current.ReplacingLastRemovingDarkness(cursorTile, color);
        }

        /// <summary>
        /// Same add-or-replace rule as the cursor, using the volume's tile for that world location
        /// and the volume colour.
        /// </summary>
        private static ViewModel HighlightViewModelOver(ToolVolume volume, ViewModel current, Location worldLocation)
        {
            if (current.Count < 8)
            {
                return current.AddingRemovingDarkness(volume.DrawTileAt(worldLocation), ColorPalette.CursorSelectingVolume);
            }
            return current.ReplacingLastRemovingDarkness(volume.DrawTileAt(worldLocation), ColorPalette.CursorSelectingVolume);
        }
        #endregion
    }
}
