using System;
using Fentato.MathExtensions;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// A handle that moves a layout along the orientation between its contracted place and the
    /// far end of the rectangle it must remain within. Dragging moves the layout with the
    /// pointer and lets it go to the nearer end; a click slides it to the other end.
    /// </summary>
    public class Grab : Button
    {
        private const double SlideSeconds = 0.3;
        private const int ClickDistance = 4;

        private readonly Layout grabbed;
        private readonly Point contractedLocation;
        private readonly Orientation orientation;
        private Point pressPoint;
        private Point pressLocation;
        private bool isDragging;

        public Rectangle RemainWithin { get; set; }
        /// <summary>
        /// Called when a press on the handle takes hold of the layout.
        /// </summary>
        public Action OnGrabbed { get; set; }

        public Grab(Rectangle frame, Layout grabbed, Point contractedLocation, Rectangle remainWithin, Orientation orientation)
            : base(frame)
        {
            this.grabbed = grabbed;
            this.contractedLocation = contractedLocation;
            this.RemainWithin = remainWithin;
            this.orientation = orientation;
        }

        private bool IsVertical => this.orientation == Orientation.Vertical;

        private int Along(Point point) => this.IsVertical ? point.Y : point.X;

        /// <summary>
        /// The contracted place is given from the corner of the rectangle the layout remains
        /// within, so a sheet pulled down from above the screen starts at the rectangle's top.
        /// </summary>
        private int Contracted => this.Along(this.RemainWithin.Location) + this.Along(this.contractedLocation);

        /// <summary>
        /// The least and most places along the orientation that keep the layout within.
        /// </summary>
        private (int least, int most) Range => this.IsVertical
            ? (this.RemainWithin.Top, this.RemainWithin.Bottom - this.grabbed.Frame.Height)
            : (this.RemainWithin.Left, this.RemainWithin.Right - this.grabbed.Frame.Width);

        private int Extended
        {
            get
            {
                var (least, most) = this.Range;
                return Math.Abs(least - this.Contracted) > Math.Abs(most - this.Contracted) ? least : most;
            }
        }

        private int Current => this.Along(this.grabbed.Frame.Location);

        public bool IsExtended => Math.Abs(this.Current - this.Extended) < Math.Abs(this.Current - this.Contracted);

        private Point LocationAt(int along) => this.IsVertical
            ? new Point(this.grabbed.Frame.X, along)
            : new Point(along, this.grabbed.Frame.Y);

        public void ExtendFromContracted()
        {
            if (this.IsExtended)
            {
                return;
            }
            this.grabbed.Frame.Location = this.LocationAt(this.Contracted);
            this.SlideTo(this.Extended, null);
        }

        public void ToggleExtended(Action completion)
        {
            this.SlideTo(this.IsExtended ? this.Contracted : this.Extended, completion);
        }

        private void SlideTo(int along, Action onCompletion)
        {
            var window = this.grabbed.ParentWindow;
            if (window == null)
            {
                this.grabbed.Frame.Location = this.LocationAt(along);
                onCompletion?.Invoke();
                return;
            }
            window.CancelAnimations(this.grabbed);
            window.Add(this.grabbed.Animate().Position(this.LocationAt(along)).Over(SlideSeconds).Curving(RCurve.SineOut)
                .CompletingWith(_ => onCompletion?.Invoke()));
        }

        protected internal override bool OnPress(Point point, Rectangle container)
        {
            this.pressPoint = point;
            this.pressLocation = this.grabbed.Frame.Location;
            this.isDragging = false;
            this.OnGrabbed?.Invoke();
            return base.OnPress(point, container);
        }

        public override bool OnCursorDrag(Point point, Rectangle container)
        {
            int moved = this.Along(point) - this.Along(this.pressPoint);
            this.isDragging |= Math.Abs(moved) > ClickDistance;
            if (this.isDragging)
            {
                var (least, most) = this.Range;
                this.grabbed.Frame.Location = this.LocationAt(Math.Clamp(this.Along(this.pressLocation) + moved, Math.Min(least, most), Math.Max(least, most)));
            }
            return true;
        }

        public override bool OnCursorDragOutside(Point point, Rectangle container) => this.OnCursorDrag(point, container);

        protected internal override bool OnRelease(Point point, Rectangle container)
        {
            if (!this.isDragging)
            {
                return base.OnRelease(point, container);
            }
            this.isDragging = false;
            this.State = ControlState.Normal;
            this.SlideTo(this.IsExtended ? this.Extended : this.Contracted, null);
            return true;
        }

        protected override void Trigger()
        {
            this.ToggleExtended(null);
            base.Trigger();
        }
    }
}
