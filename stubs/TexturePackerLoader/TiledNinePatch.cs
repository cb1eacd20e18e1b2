// Stand-in for the TexturePacker MonoGame loader (not the original library): a nine-patch whose
// centre, and edges when asked, repeat a tile of the sprite instead of stretching it. Sizes made
// by SpriteSheet.SizeForTiled hold a whole number of tiles.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TexturePackerLoader
{
    public class TiledNinePatch : NinePatch
    {
        private readonly int tileSize;
        private readonly bool tilesEdges;

        public TiledNinePatch(SpriteFrame sprite, int cornerSize, int tileSize, bool tilesEdges)
            : base(sprite, cornerSize, cornerSize)
        {
            this.tileSize = Math.Max(1, tileSize);
            this.tilesEdges = tilesEdges;
        }

        protected override void DrawPart(SpriteBatch spriteBatch, Rectangle source, Rectangle target, Color color, bool isMiddleColumn, bool isMiddleRow)
        {
            bool isCentre = isMiddleColumn && isMiddleRow;
            if (!isCentre && !(this.tilesEdges && (isMiddleColumn || isMiddleRow)))
            {
                base.DrawPart(spriteBatch, source, target, color, isMiddleColumn, isMiddleRow);
                return;
            }
            // One tile is the first tileSize pixels of the middle part, or less when the sprite is
            // smaller; the last tile in a row or column is cut short.
            int tileWidth = isMiddleColumn ? Math.Min(this.tileSize, source.Width) : target.Width;
            int tileHeight = isMiddleRow ? Math.Min(this.tileSize, source.Height) : target.Height;
            if (tileWidth <= 0 || tileHeight <= 0)
            {
                return;
            }
            for (int y = 0; y < target.Height; y += tileHeight)
            {
                for (int x = 0; x < target.Width; x += tileWidth)
                {
                    int width = Math.Min(tileWidth, target.Width - x);
                    int height = Math.Min(tileHeight, target.Height - y);
                    int sourceWidth = isMiddleColumn ? width : source.Width;
                    int sourceHeight = isMiddleRow ? height : source.Height;
                    spriteBatch.Draw(this.Texture, new Rectangle(target.X + x, target.Y + y, width, height),
                        new Rectangle(source.X, source.Y, sourceWidth, sourceHeight), color);
                }
            }
        }
    }
}
