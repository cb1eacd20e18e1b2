/*
 * Tracks a scrolling view over a tile world as a whole-tile Position plus a sub-tile PixelOffset,
 * with a Size counted in tiles. Pixel scroll deltas enter through UpdatePosition, which picks the
 * XY or XZ routine by the current draw axis. Both routines carry whole tiles out of the offset
 * into Position, clamp against edges derived from the view and world sizes, and commit through
 * SetPosition, which notifies the listener only on a real change. Origin and RenderSize turn the
 * state into a world-clamped corner and a tile count to draw. OnDrawAxisChanged re-centres and
 * resizes when screen rows switch between the Y and Z axes.
 */
using Fentato;
using Fentato.Dwergheim.Models;
using Fentato.MathExtensions;

using System;

namespace Fentato.Dwergheim.Client
{
    internal class Camera
    {
        internal Location Position { get; private set; }
        internal Location PixelOffset { get; private set; }
        internal Size Size { get; private set; }

        /// <summary>
        /// Selects which world axis screen rows follow: Y in XY mode, or Z in XZ mode, where lower
        /// rows show lower Z.
        /// </summary>
        private ViewAxis drawAxis;
        private readonly CameraListening listener;

        internal Camera(CameraListening listener)
             : this(listener, Location.Zero, Size.Zero)
        {
        }

        /// <summary>
        /// The copy shares the listener, so moves on either instance notify the same object.
        /// </summary>
        internal Camera(Camera copy)
            : this(copy.listener, copy.Position, copy.Size, copy.PixelOffset, copy.drawAxis)
        {
        }

        internal Camera(CameraListening listener, Location position, Size size)
            : this(listener, position, size, Location.Zero, ViewAxis.XY)
        {
        }

        private Camera(CameraListening listener, Location position, Size size, Location pixelOffset, ViewAxis drawAxis)
        {
            this.listener = listener;
            Position = position;
            Size = size;
            PixelOffset = pixelOffset;
            this.drawAxis = drawAxis;
        }

        /// <summary>
        ///   The direction must be a 0/1 vector (possibly with negative values instead of 1).
        /// </summary>
        internal void UpdatePosition(Location direction, int pixelAmount, Size worldSize, int tileSize)
        {
            // Example: direction (-1, 0) and pixelAmount 8 give a pixel delta of (-8, 0); the Z of
            // direction is ignored.
            var pixelAmountLocation = new Location(
                direction.X * pixelAmount,
                direction.Y * pixelAmount,
                0);
            UpdatePosition(pixelAmountLocation, worldSize, tileSize);
        }

        internal void UpdatePosition(Location pixelAmount, Size worldSize, int tileSize)
        {
            if (drawAxis == ViewAxis.XY)
            {
                UpdatePositionXY(pixelAmount, worldSize, tileSize);
            }
            else
            {
                UpdatePositionXZ(pixelAmount, worldSize, tileSize);
            }
        }

        internal void UpdatePositionXZ(Location pixelAmount, Size worldSize, int tileSize)
        {
            int totalPixelOffsetX = PixelOffset.X + pixelAmount.X;
            int totalPixelOffsetY = PixelOffset.Y + pixelAmount.Y;
            int positionX = Position.X + totalPixelOffsetX / tileSize;
            // Screen Y runs against Z here, so a positive pixel total lowers positionZ.
            int positionZ = Position.Z - totalPixelOffsetY / tileSize;
            int diffX = totalPixelOffsetX % tileSize;
            int diffY = totalPixelOffsetY % tileSize;
            if (diffX < 0)
            {
                diffX += tileSize;
                positionX--;
            }

            // A negative remainder borrows one tile, and because Z is inverted, that borrow raises
            // positionZ rather than lowering it.
            if (diffY < 0)
            {
                diffY += tileSize;
                positionZ++;
            }

            // The depth half is negated, so viewMinimumLocation gets Z = +Depth / 2 while X gets
            // -Width / 2.
            var scrollableRegionHalf = new Size(Size.Width / 2, 0, -Size.Depth / 2);
            Size trueSize = worldSize - scrollableRegionHalf;

            Location viewMinimumLocation = new Location(-scrollableRegionHalf.Width, 0, -scrollableRegionHalf.Depth);
            Location leftEdgeSnapThreshold = Location.Min(viewMinimumLocation, Position + new Location(1, 0, 1));
            Location rightEdgeSnapThreshold = Location.Min(viewMinimumLocation, Position);
            Size leftEdgeSnapThresholdSize = new Size(Math.Max(trueSize.Width, Position.X), trueSize.Height, Math.Max(trueSize.Depth, Position.Z));
            Size rightEdgeSnapThresholdSize = new Size(Math.Max(trueSize.Width, Position.X + 1), trueSize.Height, Math.Max(trueSize.Depth, Position.Z + 1));

            // Snap the camera to the level if it's outside the "normal" bounds
            if (positionX < leftEdgeSnapThreshold.X && pixelAmount.X < 0)
            {
                positionX = leftEdgeSnapThreshold.X;
                diffX = 0;
            }
            else if (positionX < rightEdgeSnapThreshold.X && pixelAmount.X > 0)
            {
                positionX = rightEdgeSnapThreshold.X;
                diffX = 0;
            }
            else if (positionX > rightEdgeSnapThresholdSize.Width - 1 && pixelAmount.X > 0)
            {
                positionX = rightEdgeSnapThresholdSize.Width - 1;
                diffX = tileSize - 1;
            }
            else if (positionX > leftEdgeSnapThresholdSize.Width - 1 && pixelAmount.X < 0)
            {
                positionX = leftEdgeSnapThresholdSize.Width - 1;
                diffX = tileSize - 1;
            }

            // Z snapping swaps the offsets used for X: the low Z edges keep tileSize - 1 and the
            // high ones keep 0, matching the inverted screen direction.
            if (positionZ < leftEdgeSnapThreshold.Z && pixelAmount.Y < 0)
            {
                positionZ = leftEdgeSnapThreshold.Z;
                diffY = tileSize - 1;
            }
            else if (positionZ < rightEdgeSnapThreshold.Z && pixelAmount.Y > 0)
            {
                positionZ = rightEdgeSnapThreshold.Z;
                diffY = tileSize - 1;
            }
            else if (positionZ > rightEdgeSnapThresholdSize.Depth - 1 && pixelAmount.Y > 0)
            {
                positionZ = rightEdgeSnapThresholdSize.Depth - 1;
                diffY = 0;
            }
            else if (positionZ > leftEdgeSnapThresholdSize.Depth - 1 && pixelAmount.Y < 0)
            {
                positionZ = leftEdgeSnapThresholdSize.Depth - 1;
                diffY = 0;
            }

            Location newPixelOffset = new Location(diffX, diffY, 0);
            Location newPosition = new Location(positionX, Position.Y, positionZ);
            SetPosition(newPosition, newPixelOffset);
        }

        internal void UpdatePositionXY(Location pixelAmount, Size worldSize, int tileSize)
        {
            int totalPixelOffsetX = PixelOffset.X + pixelAmount.X;
            int totalPixelOffsetY = PixelOffset.Y + pixelAmount.Y;
            // Integer division truncates toward zero, so a negative total leaves a negative
            // remainder, which is fixed below. Example: tileSize 32, PixelOffset.X 5 and
            // pixelAmount.X -10 give a total of -5, -5 / 32 = 0 and -5 % 32 = -5, which becomes
            // diffX 27 with positionX one tile lower.
            int positionX = Position.X + totalPixelOffsetX / tileSize;
            int positionY = Position.Y + totalPixelOffsetY / tileSize;
            int diffX = totalPixelOffsetX % tileSize;
            int diffY = totalPixelOffsetY % tileSize;
            if (diffX < 0)
            {
                diffX += tileSize;
                positionX--;
            }

            if (diffY < 0)
            {
                diffY += tileSize;
                positionY--;
            }

            // With a view 20 tiles wide, the half is 10, so the left edge sits at X = -10 and a
            // world edge can reach the middle of the view; the upper edges come from worldSize
            // less this half.
            var scrollableRegionHalf = new Size(Size.Width / 2, Size.Height / 2, 0);
            Size trueSize = worldSize - scrollableRegionHalf;

            Location viewMinimumLocation = new Location(-scrollableRegionHalf.Width, -scrollableRegionHalf.Height, 0);
            // When Position already lies beyond the half-view bound, the low bound becomes
            // Position + 1. Example: Position.X -20 with half 10 gives -19, so scrolling further
            // out steps the camera one tile back in.
            Location leftEdgeSnapThreshold = Location.Min(viewMinimumLocation, Position + new Location(1, 1, 0));
            Location rightEdgeSnapThreshold = Location.Min(viewMinimumLocation, Position);
            Size leftEdgeSnapThresholdSize = new Size(Math.Max(trueSize.Width, Position.X), Math.Max(trueSize.Height, Position.Y), trueSize.Depth);
            Size rightEdgeSnapThresholdSize = new Size(Math.Max(trueSize.Width, Position.X + 1), Math.Max(trueSize.Height, Position.Y + 1), trueSize.Depth);

            // Snap the camera to the level if it's outside the "normal" bounds
            if (positionX < leftEdgeSnapThreshold.X && pixelAmount.X < 0)
            {
                positionX = leftEdgeSnapThreshold.X;
                diffX = 0;
            }
            else if (positionX < rightEdgeSnapThreshold.X && pixelAmount.X > 0)
            {
                positionX = rightEdgeSnapThreshold.X;
                diffX = 0;
            }
            else if (positionX > leftEdgeSnapThresholdSize.Width - 1 && pixelAmount.X > 0)
            {
                positionX = leftEdgeSnapThresholdSize.Width - 1;
                diffX = tileSize - 1;
            }
            else if (positionX > rightEdgeSnapThresholdSize.Width - 1 && pixelAmount.X < 0)
            {
                positionX = rightEdgeSnapThresholdSize.Width - 1;
                diffX = tileSize - 1;
            }

            if (positionY < leftEdgeSnapThreshold.Y && pixelAmount.Y < 0)
            {
                positionY = leftEdgeSnapThreshold.Y;
                diffY = 0;
            }
            else if (positionY < rightEdgeSnapThreshold.Y && pixelAmount.Y > 0)
            {
                positionY = rightEdgeSnapThreshold.Y;
                diffY = 0;
            }
            else if (positionY > leftEdgeSnapThresholdSize.Height - 1 && pixelAmount.Y > 0)
            {
                positionY = leftEdgeSnapThresholdSize.Height - 1;
                diffY = tileSize - 1;
            }
            else if (positionY > rightEdgeSnapThresholdSize.Height - 1 && pixelAmount.Y < 0)
            {
                positionY = rightEdgeSnapThresholdSize.Height - 1;
                diffY = tileSize - 1;
            }

            Location newPixelOffset = new Location(diffX, diffY, 0);
            Location newPosition = new Location(positionX, positionY, Position.Z);
            SetPosition(newPosition, newPixelOffset);
        }

        /// <summary>
        /// Only the axis that is not shown as rows is clamped to the world; X and the row axis, and
        /// pixelOffset, are taken without any edge limits.
        /// </summary>
        internal void UpdatePositionHorizontallyUnconstrained(Location position, Size worldSize, Location pixelOffset)
        {
            if (drawAxis == ViewAxis.XY)
            {
                position = new Location(position.X, position.Y, position.Z.Clamp(0, worldSize.Depth - 1));
            }
            else
            {
                position = new Location(position.X, position.Y.Clamp(0, worldSize.Height - 1), position.Z);
            }

            SetPosition(position, pixelOffset);
        }

        internal void Resize(Size size)
        {
            Size = size;
        }

        /// <summary>
        /// Every axis is clamped to at least 0, and only Z also gets an upper limit. Example:
        /// Position (-3, 2, 50) with depth 10 gives (0, 2, 9).
        /// </summary>
        internal Location Origin(Size worldSize)
        {
            return new Location(
                Math.Max(0, Position.X),
                Math.Max(0, Position.Y),
                Math.Max(0, Math.Min(worldSize.Depth - 1, Position.Z)));
        }

        /// <summary>
        /// Counts the tiles to draw along X and along the row axis: the tiles the screen can hold,
        /// less those lying beyond either world edge at the current Position.
        /// </summary>
        internal Size RenderSize(Size worldSize, int screenWidth, int screenHeight, int tileSize)
        {
            int worldMinimumRelevantY;
            int worldFileCount;
            Func<int, int, Size> buildSize;
            if (drawAxis == ViewAxis.XY)
            {
                worldMinimumRelevantY = -Position.Y;
                worldFileCount = worldSize.Height;
                buildSize = (w, h) => new Size(w, h, 1);
            }
            else
            {
                // Row r shows Z = Position.Z - r, so world depths 0 to Depth - 1 occupy rows
                // Position.Z - Depth + 1 through Position.Z.
                worldMinimumRelevantY = Position.Z - worldSize.Depth + 1;
                worldFileCount = worldSize.Depth;
                buildSize = (w, h) => new Size(w, 1, h);
            }

            int worldMaximumRelevantY = worldMinimumRelevantY + worldFileCount;

            int mathematicalMinimumX = 0;
            int mathematicalMinimumY = 0;
            // A non-zero offset exposes a partial extra tile. Example: width 800 and tileSize 32
            // give 25 columns, or 26 when PixelOffset.X is 4.
            int mathematicalMaximumX = (int)Math.Ceiling(screenWidth / (float)tileSize) + (PixelOffset.X > 0 ? 1 : 0);
            int mathematicalMaximumY = (int)Math.Ceiling(screenHeight / (float)tileSize) + (PixelOffset.Y > 0 ? 1 : 0);

            int worldMinimumRelevantX = -Position.X;
            int worldMaximumRelevantX = worldMinimumRelevantX + worldSize.Width;

            // Example: Position.X -10 and world width 100 put the world in columns 10 to 110, so
            // with 25 screen columns w = 25 - 10 = 15.
            int relevantMinimumX = Math.Max(mathematicalMinimumX, worldMinimumRelevantX);
            int relevantMaximumX = Math.Min(mathematicalMaximumX, worldMaximumRelevantX);
            int relevantMinimumY = Math.Max(mathematicalMinimumY, worldMinimumRelevantY);
            int relevantMaximumY = Math.Min(mathematicalMaximumY, worldMaximumRelevantY);
            int w = relevantMaximumX - relevantMinimumX;
            int h = relevantMaximumY - relevantMinimumY;
            w = w.Clamp(0, worldSize.Width);
            h = h.Clamp(0, worldFileCount);
            // If either extent is empty, the block is empty, so both extents become 0.
            w = h == 0 ? 0 : w;
            h = w == 0 ? 0 : h;
            return buildSize(w, h);
        }

        internal void SetPosition(Location position, Location pixelOffset)
        {
            // An unchanged position sends no notification, so calling this every frame does not
            // trigger the listener.
            bool changed = Position != position || pixelOffset != PixelOffset;
            if (changed)
            {
                PixelOffset = pixelOffset;
                Position = position;
                listener.OnCameraMoved();
            }
        }

        internal void OnDrawAxisChanged(ViewAxis drawAxis, int ySize, Size worldSize)
        {
            this.drawAxis = drawAxis;
            
            if (drawAxis == ViewAxis.XZ)
            {
                // On entering XZ, the world Y at the middle of the old view becomes the level
                // shown, and Z shifts by the same half; this uses the old Size.Height, because
                // Resize runs afterwards.
                var position = new Location(Position.X, (Position.Y + Size.Height / 2).Clamp(0, worldSize.Height - 1), Position.Z + Size.Height / 2);
                SetPosition(position, PixelOffset);
                Resize(new Size(Size.Width, 1, ySize));
            }
            else
            {
                // On leaving XZ, Resize runs first, so Size.Height below is the new ySize;
                // swapping these calls would shift Y and Z by the old height.
                Resize(new Size(Size.Width, ySize, 1));
                Location position = new Location(Position.X, Position.Y - Size.Height / 2, (Position.Z - Size.Height / 2).Clamp(0, worldSize.Depth - 1));
                SetPosition(position, PixelOffset);
            }
        }
    }
}
