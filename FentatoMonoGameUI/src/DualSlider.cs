/*
 * Holds the two thumbs as portions of the track, with the lower never above the upper. A press
 * picks the thumb to move by distance, then press, drag and drag outside all go through MoveThumb,
 * which turns the cursor's x into a portion, lets a subclass snap it, stops it at the other thumb
 * and reports only real changes. Drawing splits the track at the thumbs' centres, with the left
 * texture outside the range and the middle texture between, and draws both thumbs with Slider's
 * indicator sprites for the current state.
 */
using System;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// Two thumbs on one track for a range from 0 to 1: a press takes the nearer thumb and a
    /// drag moves it, never past the other.
    /// </summary>
    public class DualSlider : Control
    {
        /// <summary>
        /// Static, so every dual slider shares these track sprites.
        /// </summary>
        public static SpriteFrame TrackTextureLeft;
        public static SpriteFrame TrackTextureMiddle;

        protected readonly int trackHeight;
        protected readonly Point indicatorSize;
        private bool isMovingUpper;

        protected float LowerPortion { get; private set; }
        protected float UpperPortion { get; private set; } = 1f;
        protected Action<float, float> OnPortionsChanged { get; set; }

        public DualSlider(Rectangle frame, int trackHeight, Point indicatorSize) : base(frame)
        {
            this.trackHeight = trackHeight;
            this.indicatorSize = indicatorSize;
        }

        protected void SetPortions(float lower, float upper)
        {
            // Puts an out-of-order pair in order and clamps both to 0 to 1: (0.8, 0.3) becomes 0.3
            // and 0.8. Nothing is reported.
            this.LowerPortion = Math.Clamp(Math.Min(lower, upper), 0f, 1f);
            this.UpperPortion = Math.Clamp(Math.Max(lower, upper), 0f, 1f);
        }

        /// <summary>
        /// Sets the thumb the user moves; an ordinal slider snaps the portion first.
        /// </summary>
        protected virtual float Snap(float portion) => portion;

        private void MoveThumb(Point point, Rectangle container)
        {
            // Travel is the distance the thumb's left edge can move; a thumb as wide as the
            // container leaves none, and the portion is then 0.
            int travel = container.Width - this.indicatorSize.X;
            // Measured from the thumb's centre: with the container at x 0, 220 wide, and a thumb
            // 20 wide, travel is 200 and a cursor at x 110 gives (110 - 10) / 200 = 0.5.
            float portion = travel <= 0 ? 0 : Math.Clamp((point.X - container.X - this.indicatorSize.X / 2f) / travel, 0f, 1f);
            portion = this.Snap(portion);
            // The old portions are kept to tell afterwards whether anything moved.
            float lower = this.LowerPortion;
            float upper = this.UpperPortion;
            if (this.isMovingUpper)
            {
                // The moving thumb stops at the other one rather than passing it.
                this.UpperPortion = Math.Max(portion, this.LowerPortion);
            }
            else
            {
                this.LowerPortion = Math.Min(portion, this.UpperPortion);
            }
            // Reports only a real change, so a drag within one snapped step stays silent.
            if (lower != this.LowerPortion || upper != this.UpperPortion)
            {
                this.OnPortionsChanged?.Invoke(this.LowerPortion, this.UpperPortion);
            }
        }

        protected internal override bool OnPress(Point point, Rectangle container)
        {
            // Here travel is at least 1 and the portion is not clamped, since it only serves to
            // choose a thumb.
            int travel = Math.Max(1, container.Width - this.indicatorSize.X);
            float portion = (point.X - container.X - this.indicatorSize.X / 2f) / travel;
            // The nearer thumb moves, and the lower one on a tie; when both thumbs sit together
            // and the press lies to their right, the upper moves so the pair can be pulled apart
            // that way.
            this.isMovingUpper = Math.Abs(portion - this.UpperPortion) < Math.Abs(portion - this.LowerPortion)
                || (this.LowerPortion == this.UpperPortion && portion > this.UpperPortion);
            // Selected marks the drag in progress; OnRelease puts the state back to Normal.
            this.State = ControlState.Selected;
            this.MoveThumb(point, container);
            return true;
        }

        public override bool OnCursorDrag(Point point, Rectangle container)
        {
            this.MoveThumb(point, container);
            return true;
        }

        public override bool OnCursorDragOutside(Point point, Rectangle container)
        {
            this.MoveThumb(point, container);
            return true;
        }

        protected internal override bool OnRelease(Point point, Rectangle container)
        {
            this.State = ControlState.Normal;
            return true;
        }

        protected override void DrawContent(SpriteBatch spriteBatch, SpriteFrame texture, Rectangle destination, Color color, float alpha)
        {
            base.DrawContent(spriteBatch, texture, destination, color, alpha);
            int travel = destination.Width - this.indicatorSize.X;
            int y = destination.Y + (destination.Height - this.indicatorSize.Y) / 2;
            // Uses the same travel as MoveThumb, so each thumb draws where its portion was picked,
            // centred vertically.
            var lower = new Rectangle(destination.X + (int)Math.Round(this.LowerPortion * travel), y, this.indicatorSize.X, this.indicatorSize.Y);
            var upper = new Rectangle(destination.X + (int)Math.Round(this.UpperPortion * travel), y, this.indicatorSize.X, this.indicatorSize.Y);
            int trackY = destination.Y + (destination.Height - this.trackHeight) / 2;
            // Math.Max stops a track piece from getting a negative width.
            Rectangle Track(int from, int to) => new Rectangle(from, trackY, Math.Max(0, to - from), this.trackHeight);
            TrackTextureLeft?.Draw(spriteBatch, Track(destination.X, lower.Center.X), Color.White * alpha);
            TrackTextureMiddle?.Draw(spriteBatch, Track(lower.Center.X, upper.Center.X), Color.White * alpha);
            TrackTextureLeft?.Draw(spriteBatch, Track(upper.Center.X, destination.Right), Color.White * alpha);
            // Selected while dragging, Normal at rest, and the active sprite otherwise; both
            // thumbs use the same sprite.
            var indicator = this.State == ControlState.Selected ? Slider.IndicatorTextureSelected
                : this.State == ControlState.Normal ? Slider.IndicatorTextureNormal : Slider.IndicatorTextureActive;
            indicator?.Draw(spriteBatch, lower, Color.White * alpha);
            indicator?.Draw(spriteBatch, upper, Color.White * alpha);
        }
    }
}
