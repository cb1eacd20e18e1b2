// Stand-in for the TexturePacker MonoGame loader (not the original library): a sprite cut into
// three columns and three rows. Corners keep their size, edges and centre stretch.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TexturePackerLoader
{
    public class NinePatch : SpriteFrame
    {
        /// <summary>
        /// Width of the left and right columns and height of the top and bottom rows.
        /// </summary>
        protected readonly int cornerWidth;
        protected readonly int cornerHeight;

        public NinePatch(SpriteFrame sprite, int cornerWidth, int cornerHeight)
            : base(sprite.Texture, sprite.SourceRectangle, sprite.Size, sprite.Pivot, sprite.IsRotated)
        {
            this.cornerWidth = Math.Min(cornerWidth, sprite.SourceRectangle.Width / 2);
            this.cornerHeight = Math.Min(cornerHeight, sprite.SourceRectangle.Height / 2);
        }

        public override void Draw(SpriteBatch spriteBatch, Rectangle destination, Color color)
        {
            // A destination smaller than two corners squeezes them to fit.
            int left = Math.Min(this.cornerWidth, destination.Width / 2);
            int top = Math.Min(this.cornerHeight, destination.Height / 2);
            int[] sourceX = Cuts(this.SourceRectangle.Width, this.cornerWidth);
            int[] sourceY = Cuts(this.SourceRectangle.Height, this.cornerHeight);
            int[] destinationX = Cuts(destination.Width, left);
            int[] destinationY = Cuts(destination.Height, top);
            for (int row = 0; row < 3; row++)
            {
                for (int column = 0; column < 3; column++)
                {
                    var source = this.Part(sourceX[column], sourceY[row], sourceX[column + 1] - sourceX[column], sourceY[row + 1] - sourceY[row]);
                    var target = new Rectangle(destination.X + destinationX[column], destination.Y + destinationY[row],
                        destinationX[column + 1] - destinationX[column], destinationY[row + 1] - destinationY[row]);
                    this.DrawPart(spriteBatch, source, target, color, column == 1, row == 1);
                }
            }
        }

        /// <summary>
        /// Draws one of the nine parts; a middle column or row may be tiled instead of stretched.
        /// </summary>
        protected virtual void DrawPart(SpriteBatch spriteBatch, Rectangle source, Rectangle target, Color color, bool isMiddleColumn, bool isMiddleRow)
        {
            if (target.Width > 0 && target.Height > 0 && source.Width > 0 && source.Height > 0)
            {
                spriteBatch.Draw(this.Texture, target, source, color);
            }
        }

        private static int[] Cuts(int length, int corner)
        {
            return new[] { 0, corner, length - corner, length };
        }
    }
}
