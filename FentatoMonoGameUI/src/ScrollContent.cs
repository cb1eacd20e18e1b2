/*
 * Keeps the stacked children and the scroll offset that it gives them as ChildOffset. DoLayout
 * places the children and re-clamps the offset to the new size. Every offset change goes through
 * SetOffset, which tells the listener, and moves by the wheel or a drag also tell it of the user's
 * scroll. A press stores where a drag starts, and the release ends it.
 */
using System;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// The scrolling part of a scroll panel. Its frame is the view; its children stack along the
    /// orientation from its start, and the offset moves them back along it, held between the
    /// start and the point where the last child's end meets the view's end. Dragging it or
    /// turning the wheel over it scrolls it, and its listener hears of it.
    /// </summary>
    public class ScrollContent : Layout
    {
        private const int WheelNotch = 120;
        private const int PixelsPerNotch = 48;

        private readonly Orientation orientation;
        private readonly int spacing;
        private int offset;
        private int dragStartOffset;
        private Point dragStartPoint;

        public ScrollListening ScrollListener { get; set; }
        public bool IsBeingDragged { get; private set; }
        /// <summary>
        /// The size the children take up together.
        /// </summary>
        public Point ContentSize { get; private set; }
        internal int Offset => this.offset;

        public ScrollContent(Rectangle frame, Orientation orientation, int spacing) : base(frame)
        {
            this.orientation = orientation;
            this.spacing = spacing;
            this.ClipsChildren = true;
        }

        private bool IsVertical => this.orientation == Orientation.Vertical;

        private int ViewLength => this.IsVertical ? this.Frame.Height : this.Frame.Width;

        private int ContentLength => this.IsVertical ? this.ContentSize.Y : this.ContentSize.X;

        /// <summary>
        /// Zero while the children fit in the view, which leaves nothing to scroll.
        /// </summary>
        internal int MaxOffset => Math.Max(0, this.ContentLength - this.ViewLength);

        protected internal override Point ChildOffset => this.IsVertical ? new Point(0, -this.offset) : new Point(-this.offset, 0);

        protected internal override bool CatchesPointer => true;

        public override void DoLayout()
        {
            int position = 0;
            int across = 0;
            foreach (var child in this.Children)
            {
                if (this.IsVertical)
                {
                    // Each child keeps its place across the stack; across grows to the farthest
                    // far edge, so in a vertical stack a child at x 10 and 50 wide makes the width
                    // at least 60.
                    child.Frame.Y = position;
                    position += child.Frame.Height + this.spacing;
                    across = Math.Max(across, child.Frame.Right);
                }
                else
                {
                    child.Frame.X = position;
                    position += child.Frame.Width + this.spacing;
                    across = Math.Max(across, child.Frame.Bottom);
                }
            }
            // Takes back the spacing after the last child: heights 30 and 40 with spacing 5 give
            // 80, and no children give 0.
            int length = Math.Max(0, position - this.spacing);
            this.ContentSize = this.IsVertical ? new Point(across, length) : new Point(length, across);
            // Re-clamps the offset so shorter content does not leave the view past its end.
            this.SetOffset(this.offset);
        }

        /// <summary>
        /// Moves to the offset held between the start and the end; true when it moved.
        /// </summary>
        internal bool SetOffset(int newOffset)
        {
            int clamped = Math.Clamp(newOffset, 0, this.MaxOffset);
            // A request past either end that clamps to the current offset counts as no move and
            // tells no one.
            if (clamped == this.offset)
            {
                return false;
            }
            this.offset = clamped;
            this.ScrollListener?.OnScrolled();
            return true;
        }

        public void ScrollToStart()
        {
            this.SetOffset(0);
        }

        public void ScrollToEnd()
        {
            this.SetOffset(this.MaxOffset);
        }

        public bool IsOffsetAtEnd()
        {
            // True whenever the children fit the view, as both sides are then zero.
            return this.offset >= this.MaxOffset;
        }

        private void ScrollByUser(int newOffset)
        {
            if (this.SetOffset(newOffset))
            {
                this.ScrollListener?.OnUserScrolled();
            }
        }

        protected internal override bool OnScroll(int distance, Point point, Rectangle container)
        {
            if (this.MaxOffset == 0)
            {
                return false;
            }
            // A positive distance scrolls toward the start: 240 moves 240 * 48 / 120 = 96 pixels
            // back, and the integer division makes a distance under 3 either way move nothing.
            this.ScrollByUser(this.offset - distance * PixelsPerNotch / WheelNotch);
            return true;
        }

        protected internal override bool OnPress(Point point, Rectangle container)
        {
            this.dragStartPoint = point;
            // Each drag step sets the offset from the press's start rather than adding to the last
            // step.
            this.dragStartOffset = this.offset;
            return true;
        }

        public override bool OnCursorDrag(Point point, Rectangle container)
        {
            // Only a drag marks the content as dragged, so a plain press and release does not tell
            // the listener a drag ended.
            this.IsBeingDragged = true;
            int moved = this.IsVertical ? point.Y - this.dragStartPoint.Y : point.X - this.dragStartPoint.X;
            // The content follows the pointer: pressed at y 100 with offset 50, dragging to y 70
            // gives 50 - (-30) = 80.
            this.ScrollByUser(this.dragStartOffset - moved);
            return true;
        }

        public override bool OnCursorDragOutside(Point point, Rectangle container)
        {
            return this.OnCursorDrag(point, container);
        }

        protected internal override bool OnRelease(Point point, Rectangle container)
        {
            if (this.IsBeingDragged)
            {
                this.IsBeingDragged = false;
                this.ScrollListener?.OnDragScrollEnded();
            }
            return true;
        }
    }
}
