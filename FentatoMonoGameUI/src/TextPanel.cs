using System;
using System.Collections.Generic;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A label whose text wraps to the frame's width; the block of lines is placed by the
    /// alignment, each line aligned across.
    /// </summary>
    public class TextPanel : Label
    {
        public TextPanel(Rectangle frame, string text, ContentAlignment alignment = ContentAlignment.Left) : base(frame, text, null)
        {
            this.Alignment = alignment;
        }

        public List<string> Lines => TextWrapping.Wrap(this.Text, s => this.Measure(s).X, this.Frame.Width);

        /// <summary>
        /// Fits the height to the wrapped lines; a frame without width takes the widest line.
        /// </summary>
        public override void SizeToFit()
        {
            var lines = this.Lines;
            if (this.Frame.Width <= 0)
            {
                foreach (var line in lines)
                {
                    this.Frame.Width = Math.Max(this.Frame.Width, (int)Math.Ceiling(this.Measure(line).X));
                }
            }
            this.Frame.Height = lines.Count * (this.Font?.LineSpacing ?? 0);
        }

        protected override void DrawText(SpriteBatch spriteBatch, Rectangle destination, float alpha)
        {
            if (this.Font == null)
            {
                return;
            }
            var lines = this.Lines;
            int lineHeight = this.Font.LineSpacing;
            var block = this.Alignment.Place(new Point(destination.Width, lines.Count * lineHeight), destination);
            for (int i = 0; i < lines.Count; i++)
            {
                this.DrawLine(spriteBatch, lines[i], new Rectangle(destination.X, block.Y + i * lineHeight, destination.Width, lineHeight), alpha);
            }
        }
    }
}
