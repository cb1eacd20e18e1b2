/*
 * Draws one 16-by-16 cell of the tileset as an item icon, tinted by a palette colour and faded by
 * the control's alpha. The cell position is derived from the tile value. The icon is drawn at the
 * destination's top-left corner at a fixed size, whatever the frame's size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Fentato.Dwergheim.Models;
using Fentato.MonoGameUI.Layouts;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    internal class ItemIcon : Control
    {
        private readonly Tile tile;
        private readonly Texture2D tileset;
        private readonly ColorPalette color;

        internal ItemIcon(Rectangle frame, Tile tile, ColorPalette color, Texture2D tileset) : base(frame)
        {
            this.tile = tile;
            this.tileset = tileset;
            this.color = color;
            BackgroundColor = Color.White;
        }

        protected override void DrawContent(SpriteBatch spriteBatch, SpriteFrame texture, Rectangle destination,
            Color clr, float alpha)
        {
            int x = destination.X;
            int y = destination.Y;

            // Tiles are read from a 16-column grid with 32-pixel steps and a 16-pixel vertical
            // offset. For example, tile 37 gives x = 5 * 32 = 160 and y = 2 * 32 + 16 = 80.
            var tileIndex = (int)tile;
            int i = tileIndex % 16 * 32;
            int j = (tileIndex / 16) * 32 + 16;
            Rectangle source = new Rectangle(i, j, 16, 16);
            Rectangle destinationRectangle = new Rectangle(x, y, 16, 16);
            // Multiplying the tint by alpha scales every channel, so the icon fades along with the
            // control.
            Color tint = new Color(ColorUtil.ColorMap[(int)color]);
            
            spriteBatch.Draw(tileset, destinationRectangle, source, tint * alpha, 0f, Vector2.Zero, SpriteEffects.None, 0f);
        }
    }
}
