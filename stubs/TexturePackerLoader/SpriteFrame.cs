// Stand-in for the TexturePacker MonoGame loader (not the original library): one sprite of a sheet.
// Patches derive from it, so any of them goes where a sprite goes and draws itself stretched or
// tiled over the destination.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TexturePackerLoader
{
    public class SpriteFrame
    {
        public readonly Texture2D Texture;
        public readonly Rectangle SourceRectangle;
        public readonly Vector2 Size;
        public readonly Vector2 Pivot;
        public readonly bool IsRotated;

        public SpriteFrame(Texture2D texture, Rectangle sourceRectangle, Vector2 size, Vector2 pivot, bool isRotated)
        {
            this.Texture = texture;
            this.SourceRectangle = sourceRectangle;
            this.Size = size;
            this.Pivot = pivot;
            this.IsRotated = isRotated;
        }

        /// <summary>
        /// Draws the whole sprite stretched over the destination.
        /// </summary>
        public virtual void Draw(SpriteBatch spriteBatch, Rectangle destination, Color color)
        {
            spriteBatch.Draw(this.Texture, destination, this.SourceRectangle, color);
        }

        /// <summary>
        /// A part of the sprite, in sheet coordinates, from an offset and size within the sprite.
        /// </summary>
        protected Rectangle Part(int x, int y, int width, int height)
        {
            return new Rectangle(this.SourceRectangle.X + x, this.SourceRectangle.Y + y, width, height);
        }
    }
}
