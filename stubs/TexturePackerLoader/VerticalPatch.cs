// Stand-in for the TexturePacker MonoGame loader (not the original library): a sprite cut into a
// top, middle and bottom row. The rows keep their height and the middle stretches; all stretch
// across.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TexturePackerLoader
{
    public class VerticalPatch : NinePatch
    {
        public VerticalPatch(SpriteFrame sprite, int capHeight)
            : base(sprite, 0, capHeight)
        {
        }

        public override void Draw(SpriteBatch spriteBatch, Rectangle destination, Color color)
        {
            int cap = System.Math.Min(this.cornerHeight, destination.Height / 2);
            int width = this.SourceRectangle.Width;
            int height = this.SourceRectangle.Height;
            spriteBatch.Draw(this.Texture, new Rectangle(destination.X, destination.Y, destination.Width, cap),
                this.Part(0, 0, width, this.cornerHeight), color);
            spriteBatch.Draw(this.Texture, new Rectangle(destination.X, destination.Y + cap, destination.Width, destination.Height - 2 * cap),
                this.Part(0, this.cornerHeight, width, height - 2 * this.cornerHeight), color);
            spriteBatch.Draw(this.Texture, new Rectangle(destination.X, destination.Bottom - cap, destination.Width, cap),
                this.Part(0, height - this.cornerHeight, width, this.cornerHeight), color);
        }
    }
}
