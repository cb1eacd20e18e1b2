using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// An image in a frame, sized by its fit and placed by its alignment.
    /// </summary>
    public class ImageControl : Control
    {
        private readonly ContentAlignment alignment = ContentAlignment.Center;

        public ContentFit Fit { get; set; } = ContentFit.Fit;

        public ImageControl(int size) : base(size, size)
        {
        }

        public ImageControl(int width, int height) : base(width, height)
        {
        }

        public ImageControl(int x, int y, int width, int height) : base(new Rectangle(x, y, width, height))
        {
        }

        public ImageControl(Rectangle frame, ContentAlignment alignment = ContentAlignment.Center) : base(frame)
        {
            this.alignment = alignment;
        }

        /// <summary>
        /// The size an image of the given size takes in the frame.
        /// </summary>
        internal static Point FittedSize(ContentFit fit, Point image, Point frame)
        {
            if (image.X <= 0 || image.Y <= 0)
            {
                return Point.Zero;
            }
            float scale = Math.Min(frame.X / (float)image.X, frame.Y / (float)image.Y);
            switch (fit)
            {
                case ContentFit.Stretch:
                    return frame;
                case ContentFit.CenteredOriginal:
                    return image;
                case ContentFit.ScaleDown:
                    scale = Math.Min(1f, scale);
                    break;
            }
            return new Point((int)(image.X * scale), (int)(image.Y * scale));
        }

        protected override void DrawContent(SpriteBatch spriteBatch, SpriteFrame texture, Rectangle destination, Color color, float alpha)
        {
            if (texture == null || texture.Texture == null)
            {
                return;
            }
            // Patches fill the frame whatever the fit, as they are made to stretch.
            var size = texture is NinePatch ? destination.Size : FittedSize(this.Fit, texture.SourceRectangle.Size, destination.Size);
            base.DrawContent(spriteBatch, texture, new Rectangle(this.alignment.Place(size, destination), size), color, alpha);
        }
    }
}
