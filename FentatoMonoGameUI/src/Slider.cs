/*
 * Holds a portion from 0 to 1 and turns input into new portions. Presses and drags map the pointer
 * through PortionAt, keys add KeyStepPortion, and both pass through the virtual ChangeByUser so a
 * subclass can snap them. SetValue only clamps and stores. Drawing places the thumb with
 * IndicatorFrame, which shares PortionAt's travel, and splits the track at the thumb's centre.
 */
using System;
using Fentato.MonoGameUI.Layouts;
using Fentato.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A thumb on a track across the frame, for a value from 0 at the left to 1 at the right.
    /// Pressing or dragging puts the thumb's centre under the pointer; Left and Right move it
    /// by a step while it has the focus. OnChanged hears of the user's changes only.
    /// </summary>
    public class Slider : Control
    {
        /// <summary>
        /// By default a key moves a twentieth of the range.
        /// </summary>
        protected const float KeyStep = 0.05f;

        public static SpriteFrame IndicatorTextureNormal;
        public static SpriteFrame IndicatorTextureActive;
        public static SpriteFrame IndicatorTextureSelected;
        public static SpriteFrame TrackTextureLeft;
        public static SpriteFrame TrackTextureRight;

        protected readonly int trackHeight;
        protected readonly Point indicatorSize;

        internal float Portion { get; private set; }
        public SliderChangeHandler OnChanged { get; set; }

        public Slider(Rectangle frame, int trackHeight, Point indicatorSize) : base(frame)
        {
            this.trackHeight = trackHeight;
            this.indicatorSize = indicatorSize;
        }

        public void SetValue(float portion)
        {
            // A value past either end is kept at that end, so 1.5 is stored as 1.
            this.Portion = Math.Clamp(portion, 0f, 1f);
        }

        /// <summary>
        /// The portion for a point across the frame, with the thumb's centre on it.
        /// </summary>
        protected float PortionAt(Point point, Rectangle container)
        {
            int travel = container.Width - this.indicatorSize.X;
            if (travel <= 0)
            {
                return 0;
            }
            // The thumb's centre travels from half its width in from each edge: a 220-wide frame
            // and a 20-wide thumb give a travel of 200, and a pointer 110 in gives (110 - 10) /
            // 200 = 0.5. A frame no wider than the thumb gives 0.
            return Math.Clamp((point.X - container.X - this.indicatorSize.X / 2f) / travel, 0f, 1f);
        }

        /// <summary>
        /// Sets the portion the user chose; the portion kept may differ, as an ordinal slider's
        /// steps.
        /// </summary>
        protected virtual void ChangeByUser(float portion)
        {
            float before = this.Portion;
            this.SetValue(portion);
            // OnChanged fires only when the stored portion differs, so dragging on past an end
            // raises nothing more.
            if (this.Portion != before)
            {
                this.OnChanged?.Invoke(this.Portion);
            }
        }

        protected virtual float KeyStepPortion => KeyStep;

        protected internal override bool OnPress(Point point, Rectangle container)
        {
            // The press selects the slider, which shows the selected thumb until the release.
            this.State = ControlState.Selected;
            this.ChangeByUser(this.PortionAt(point, container));
            return true;
        }

        public override bool OnCursorDrag(Point point, Rectangle container)
        {
            this.ChangeByUser(this.PortionAt(point, container));
            return true;
        }

        public override bool OnCursorDragOutside(Point point, Rectangle container)
        {
            return this.OnCursorDrag(point, container);
        }

        protected internal override bool OnRelease(Point point, Rectangle container)
        {
            // On release the look goes back to active while the pointer is still over the slider,
            // and to normal if not.
            this.State = container.Contains(point) ? ControlState.Active : ControlState.Normal;
            return true;
        }

        protected internal override void OnCursorEntered(Point point, Rectangle container)
        {
            if (this.State == ControlState.Normal)
            {
                this.State = ControlState.Active;
            }
            base.OnCursorEntered(point, container);
        }

        protected internal override void OnCursorExited(Point point, Rectangle container)
        {
            if (this.State == ControlState.Active)
            {
                this.State = ControlState.Normal;
            }
            base.OnCursorExited(point, container);
        }

        protected internal override bool OnKeyDown(Keys key, ushort modifierBits)
        {
            if (key == Keys.Left || key == Keys.Right)
            {
                // At 0.98, Right gives 1.03, which SetValue keeps as 1; at 1 already, Right
                // changes nothing and raises nothing.
                this.ChangeByUser(this.Portion + (key == Keys.Right ? 1 : -1) * this.KeyStepPortion);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The frame of a thumb at the portion, in the container.
        /// </summary>
        protected Rectangle IndicatorFrame(Rectangle container, float portion)
        {
            // At portion 0.5, a 220-wide frame with a 20-wide thumb starts the thumb 100 in, its
            // centre 110 in, where a press would set 0.5.
            int x = container.X + (int)Math.Round(portion * (container.Width - this.indicatorSize.X));
            int y = container.Y + (container.Height - this.indicatorSize.Y) / 2;
            return new Rectangle(x, y, this.indicatorSize.X, this.indicatorSize.Y);
        }

        protected Rectangle Track(Rectangle container, int fromX, int toX)
        {
            // The track is centred across the frame, and a span ending before it starts gets no
            // width.
            return new Rectangle(fromX, container.Y + (container.Height - this.trackHeight) / 2, Math.Max(0, toX - fromX), this.trackHeight);
        }

        /// <summary>
        /// Pressed shares the selected thumb, and any state but normal, selected or pressed shows
        /// the active one.
        /// </summary>
        protected SpriteFrame IndicatorTexture =>
            this.State == ControlState.Selected || this.State == ControlState.Pressed ? IndicatorTextureSelected
            : this.State == ControlState.Normal ? IndicatorTextureNormal : IndicatorTextureActive;

        protected override void DrawContent(SpriteBatch spriteBatch, SpriteFrame texture, Rectangle destination, Color color, float alpha)
        {
            base.DrawContent(spriteBatch, texture, destination, color, alpha);
            var indicator = this.IndicatorFrame(destination, this.Portion);
            // The left track ends and the right one begins at the thumb's centre, and the thumb is
            // drawn last over the join.
            TrackTextureLeft?.Draw(spriteBatch, this.Track(destination, destination.X, indicator.Center.X), Color.White * alpha);
            TrackTextureRight?.Draw(spriteBatch, this.Track(destination, indicator.Center.X, destination.Right), Color.White * alpha);
            this.IndicatorTexture?.Draw(spriteBatch, indicator, Color.White * alpha);
        }
    }
}
