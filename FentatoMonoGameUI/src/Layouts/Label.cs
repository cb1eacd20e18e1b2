/*
 * Draws one line of text in a font that falls back to the shared main font, with an optional
 * shadow behind it. Drawing runs the base content first, then DrawText, which subclasses may
 * override and which passes each line to DrawLine to measure, align and draw. Measure gives zero
 * without a font or text, so sizing and drawing both handle that case.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// One line of text in a font, placed in the frame by its alignment, with an optional
    /// shadow. Setting the text keeps the frame; SizeToFit fits the frame to the text.
    /// </summary>
    public class Label : Control
    {
        private SpriteFont font;

        public string Text { get; set; } = "";
        public Color TextColor { get; set; } = Color.White;
        public Color ShadowColor { get; set; } = Color.Transparent;
        public Point ShadowOffset { get; set; } = new Point(1, 1);
        internal ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleLeft;

        /// <summary>
        /// The main font until another is set.
        /// </summary>
        public SpriteFont Font
        {
            get => this.font ?? MainFont;
            set => this.font = value;
        }

        public Label()
        {
        }

        public Label(Rectangle frame) : base(frame)
        {
        }

        public Label(string text) : this(text, null)
        {
        }

        public Label(string text, SpriteFont font)
        {
            this.Text = text ?? "";
            this.font = font;
            // Only this constructor fits the frame to the text; the one taking a frame keeps it as
            // given.
            this.SizeToFit();
        }

        public Label(Rectangle frame, string text, SpriteFont font = null) : base(frame)
        {
            this.Text = text ?? "";
            this.font = font;
        }

        public virtual void SizeToFit()
        {
            var size = this.Measure(this.Text);
            this.Frame.Width = (int)Math.Ceiling(size.X);
            // Height is at least the font's line spacing, so an empty text still gets a line's
            // height: with a line spacing of 18, "" gives 0 wide and 18 high.
            this.Frame.Height = Math.Max((int)Math.Ceiling(size.Y), this.Font?.LineSpacing ?? 0);
        }

        protected Vector2 Measure(string text)
        {
            return this.Font == null || string.IsNullOrEmpty(text) ? Vector2.Zero : this.Font.MeasureString(text);
        }

        protected override void DrawContent(SpriteBatch spriteBatch, TexturePackerLoader.SpriteFrame texture, Rectangle destination, Color color, float alpha)
        {
            base.DrawContent(spriteBatch, texture, destination, color, alpha);
            this.DrawText(spriteBatch, destination, alpha);
        }

        protected virtual void DrawText(SpriteBatch spriteBatch, Rectangle destination, float alpha)
        {
            this.DrawLine(spriteBatch, this.Text, destination, alpha);
        }

        protected void DrawLine(SpriteBatch spriteBatch, string line, Rectangle area, float alpha)
        {
            if (this.Font == null || string.IsNullOrEmpty(line))
            {
                return;
            }
            var size = this.Measure(line);
            // The measured size is truncated to whole pixels before the alignment places it in the
            // area.
            var place = this.Alignment.Place(new Point((int)size.X, (int)size.Y), area).ToVector2();
            // A fully transparent shadow colour, the default, skips the shadow; it is drawn before
            // the text so the text lies over it.
            if (this.ShadowColor.A > 0)
            {
                spriteBatch.DrawString(this.Font, line, place + this.ShadowOffset.ToVector2(), this.ShadowColor * alpha);
            }
            spriteBatch.DrawString(this.Font, line, place, this.TextColor * alpha);
        }
    }
}
