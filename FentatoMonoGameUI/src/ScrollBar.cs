/*
 * Draws the bar for one scroll content and moves that content. It reads the content's frame,
 * offset and maximum offset to size and place the thumb, and changes the offset only through
 * SetOffset, telling the listener of a user scroll when that moved it. A press picks the part
 * under the pointer: an arrow steps once, while a press in the trough and any later drag move the
 * thumb. Its orientation comes from its own frame's shape.
 */
using System;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// The bar beside a scroll content: an arrow at each end steps it, and the thumb in the
    /// trough between shows the part in view; pressing or dragging in the trough puts the
    /// thumb's centre there. It is shown only while the content is larger than its view.
    /// </summary>
    public class ScrollBar : Control
    {
        /// <summary>
        /// Each arrow's length along the bar and the thumb's least length; the panel also makes the
        /// bar this wide.
        /// </summary>
        internal const int Thickness = 16;
        private const int ArrowStep = 32;

        public static SpriteFrame UpArrowTexture;
        public static SpriteFrame UpArrowTextureActive;
        public static SpriteFrame UpArrowTextureSelected;
        public static SpriteFrame DownArrowTexture;
        public static SpriteFrame DownArrowTextureActive;
        public static SpriteFrame DownArrowTextureSelected;
        public static SpriteFrame LeftArrowTexture;
        public static SpriteFrame LeftArrowTextureActive;
        public static SpriteFrame LeftArrowTextureSelected;
        public static SpriteFrame RightArrowTexture;
        public static SpriteFrame RightArrowTextureActive;
        public static SpriteFrame RightArrowTextureSelected;
        public static SpriteFrame ScrollThumbTexture;
        public static SpriteFrame ScrollThumbTextureActive;
        public static SpriteFrame ScrollThumbTextureSelected;
        public static SpriteFrame TroughTexture;

        private readonly ScrollContent content;
        /// <summary>
        /// -1 for the start arrow, 1 for the end arrow, 0 for the trough.
        /// </summary>
        private int pressedPart;

        public ScrollBar(Rectangle frame, ScrollContent content) : base(frame)
        {
            this.content = content;
        }

        private bool IsVertical => this.Frame.Height >= this.Frame.Width;

        private int Length => this.IsVertical ? this.Frame.Height : this.Frame.Width;

        private int ViewLength => this.IsVertical ? this.content.Frame.Height : this.content.Frame.Width;

        /// <summary>
        /// The span between the two arrows, zero when the bar is shorter than both arrows together.
        /// </summary>
        private int TroughLength => Math.Max(0, this.Length - 2 * Thickness);

        /// <summary>
        /// The thumb takes the view's share of the whole content, but at least Thickness: a 200
        /// trough with a 300 view and a 900 maximum offset gives 200 * 300 / 1200 = 50. With
        /// nothing to scroll it fills the trough.
        /// </summary>
        private int ThumbLength => this.content.MaxOffset == 0 ? this.TroughLength
            : Math.Max(Thickness, this.TroughLength * this.ViewLength / (this.ViewLength + this.content.MaxOffset));

        protected internal override void Draw(SpriteBatch spriteBatch, Rectangle container, float alpha)
        {
            if (this.content.MaxOffset > 0)
            {
                base.Draw(spriteBatch, container, alpha);
            }
        }

        protected internal override bool CatchesPointer => this.content.MaxOffset > 0;

        /// <summary>
        /// The position along the bar, from its start.
        /// </summary>
        private int Along(Point point, Rectangle container) => this.IsVertical ? point.Y - container.Y : point.X - container.X;

        protected internal override bool OnPress(Point point, Rectangle container)
        {
            int along = this.Along(point, container);
            // The first and last Thickness pixels are the arrows: on a bar 200 long, 10 picks -1,
            // 190 picks 1 and 100 picks the trough.
            this.pressedPart = along < Thickness ? -1 : along >= this.Length - Thickness ? 1 : 0;
            this.State = ControlState.Selected;
            if (this.pressedPart != 0)
            {
                // Later drags leave an arrow press alone, so holding an arrow steps only once.
                this.ScrollTo(this.content.Offset + this.pressedPart * ArrowStep);
            }
            else
            {
                this.MoveThumb(along);
            }
            return true;
        }

        public override bool OnCursorDrag(Point point, Rectangle container)
        {
            if (this.pressedPart == 0)
            {
                this.MoveThumb(this.Along(point, container));
            }
            return true;
        }

        /// <summary>
        /// Dragging past the bar keeps moving the thumb, which MoveThumb holds at the trough's
        /// ends.
        /// </summary>
        public override bool OnCursorDragOutside(Point point, Rectangle container) => this.OnCursorDrag(point, container);

        protected internal override bool OnRelease(Point point, Rectangle container)
        {
            this.State = ControlState.Normal;
            return true;
        }

        private void MoveThumb(int along)
        {
            int travel = this.TroughLength - this.ThumbLength;
            // With no room to move the thumb, a press or drag in the trough does nothing.
            if (travel <= 0)
            {
                return;
            }
            // Puts the thumb's centre at the pointer: a 200 trough and a 50 thumb leave a travel
            // of 150, so a press 116 along gives (116 - 16 - 25) / 150 = 0.5 and half the maximum
            // offset.
            float portion = Math.Clamp((along - Thickness - this.ThumbLength / 2f) / travel, 0f, 1f);
            this.ScrollTo((int)Math.Round(portion * this.content.MaxOffset));
        }

        private void ScrollTo(int offset)
        {
            // SetOffset already told the listener of the move; this adds the user's scroll only
            // when the offset changed.
            if (this.content.SetOffset(offset))
            {
                this.content.ScrollListener?.OnUserScrolled();
            }
        }

        protected override void DrawContent(SpriteBatch spriteBatch, SpriteFrame texture, Rectangle destination, Color color, float alpha)
        {
            var white = Color.White * alpha;
            bool selected = this.State == ControlState.Selected;
            // A part shows its chosen texture only while it is the pressed part of a selected bar;
            // otherwise every part shows the active or normal texture that matches the bar's
            // state.
            SpriteFrame Pick(SpriteFrame normal, SpriteFrame active, SpriteFrame chosen, int part) =>
                selected && this.pressedPart == part ? chosen : this.State == ControlState.Active ? active : normal;
            Rectangle Part(int from, int length) => this.IsVertical
                ? new Rectangle(destination.X, destination.Y + from, destination.Width, length)
                : new Rectangle(destination.X + from, destination.Y, length, destination.Height);

            TroughTexture?.Draw(spriteBatch, Part(Thickness, this.TroughLength), white);
            int travel = this.TroughLength - this.ThumbLength;
            // The thumb's start follows the offset's share of the maximum offset: a travel of 150
            // at offset 300 of 900 starts it at 16 + 50 = 66.
            int thumbStart = Thickness + (this.content.MaxOffset == 0 ? 0 : travel * this.content.Offset / this.content.MaxOffset);
            Pick(ScrollThumbTexture, ScrollThumbTextureActive, ScrollThumbTextureSelected, 0)?.Draw(spriteBatch, Part(thumbStart, this.ThumbLength), white);
            var start = this.IsVertical ? Pick(UpArrowTexture, UpArrowTextureActive, UpArrowTextureSelected, -1) : Pick(LeftArrowTexture, LeftArrowTextureActive, LeftArrowTextureSelected, -1);
            var end = this.IsVertical ? Pick(DownArrowTexture, DownArrowTextureActive, DownArrowTextureSelected, 1) : Pick(RightArrowTexture, RightArrowTextureActive, RightArrowTextureSelected, 1);
            start?.Draw(spriteBatch, Part(0, Thickness), white);
            end?.Draw(spriteBatch, Part(this.Length - Thickness, Thickness), white);
        }

        protected internal override void OnCursorEntered(Point point, Rectangle container)
        {
            // Hovering lights the bar only from Normal, so a held bar keeps its selected look;
            // leaving likewise undoes only the active look.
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
    }
}
