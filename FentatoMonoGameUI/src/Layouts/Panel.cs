using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// A layout that draws a texture, a sprite or a patch, over its frame under its children,
    /// tinted and turned about its origin.
    /// </summary>
    public class Panel : Layout
    {
        public SpriteFrame Texture { get; set; }
        public Color Tint { get; set; } = Color.White;
        /// <summary>
        /// The point of the texture, in its own pixels, that the rotation turns about.
        /// </summary>
        public Vector2 Origin { get; set; }
        public float LocalRotation { get; set; }

        public Panel()
        {
        }

        public Panel(Rectangle frame) : base(frame)
        {
        }

        /// <summary>
        /// A square of the given side at the origin.
        /// </summary>
        public Panel(int size) : base(size)
        {
        }

        public Panel(int width, int height) : base(width, height)
        {
        }

        public Panel(int x, int y, int width, int height) : base(new Rectangle(x, y, width, height))
        {
        }

        public Panel(Rectangle frame, LayoutStrategy layoutStrategy) : base(frame, layoutStrategy)
        {
        }

        protected internal override bool CatchesPointer => base.CatchesPointer || this.Texture != null;

        protected internal override void Draw(SpriteBatch spriteBatch, Rectangle container, float alpha)
        {
            if (!this.Visible)
            {
                return;
            }
            var frame = new Rectangle(container.Location + this.Frame.Location, this.Frame.Size);
            alpha *= this.Alpha;
            DrawColor(spriteBatch, frame, this.BackgroundColor, alpha);
            this.DrawContent(spriteBatch, this.CurrentTexture, frame, this.Tint, alpha);
            this.DrawChildren(spriteBatch, frame, alpha);
        }

        /// <summary>
        /// The texture drawn now; a control picks one by its state.
        /// </summary>
        protected virtual SpriteFrame CurrentTexture => this.Texture;

        protected virtual void DrawContent(SpriteBatch spriteBatch, SpriteFrame texture, Rectangle destination, Color color, float alpha)
        {
            if (texture == null || texture.Texture == null)
            {
                return;
            }
            if (this.LocalRotation == 0f)
            {
                texture.Draw(spriteBatch, destination, color * alpha);
                return;
            }
            // Turned sprites are drawn whole: the origin lands on its place in the frame.
            var source = texture.SourceRectangle;
            var scale = new Vector2(destination.Width / (float)source.Width, destination.Height / (float)source.Height);
            var position = destination.Location.ToVector2() + this.Origin * scale;
            spriteBatch.Draw(texture.Texture, position, source, color * alpha, this.LocalRotation, this.Origin, scale, SpriteEffects.None, 0f);
        }
    }
}
