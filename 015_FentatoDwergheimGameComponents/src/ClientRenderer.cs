using Fentato.Dwergheim.Client;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.Dwergheim.GameComponents
{
    /// <summary>
    /// Draws the view models a client has built: each cell's layers, bottom first, as tiles of the
    /// tileset (the elevation tileset in the side view) tinted by a palette that follows the
    /// sunlight.
    /// </summary>
    internal class ClientRenderer
    {
        private const float NightDesaturation = 0.5f;
        private readonly uint[] palette = (uint[])ColorUtil.ColorMap.Clone();

        /// <summary>
        /// Darkens the sunlit colours by the light's portion, draws them towards grey and blue as
        /// the night comes, and warms them with red at dawn and dusk. Colours outside the sunlit
        /// range keep their values.
        /// </summary>
        internal void TintColorPaletteForSunlight(Sunlight sunlight)
        {
            for (var index = (int)ColorPalette.FirstSunlightTinted; index <= (int)ColorPalette.LastSunlightTinted; index++)
            {
                var color = new Color(ColorUtil.ColorMap[index]);
                var rgb = color.ToVector3() * sunlight.Portion;
                var grey = (rgb.X + rgb.Y + rgb.Z) / 3f;
                rgb = Vector3.Lerp(rgb, new Vector3(grey), sunlight.BlueProgress * NightDesaturation);
                rgb.X += (1f - rgb.X) * sunlight.RedTint;
                rgb.Z += (1f - rgb.Z) * sunlight.BlueTint;
                palette[index] = new Color(rgb.X, rgb.Y, rgb.Z, color.A / 255f).PackedValue;
            }
        }

        internal void Draw(SpriteBatch spriteBatch, DwergheimClient client, Texture2D tileset, Texture2D elevationTileset)
        {
            var viewModels = client.ViewModel;
            var renderSize = client.RenderSize();
            var stride = client.ViewRenderSize.Width;
            var tileSize = client.TileRenderSize;
            var screenPosition = client.ScreenRenderPosition;
            var pixelOffset = client.RenderPixelOffset;
            var texture = client.ViewAxis == ViewAxis.Plan ? tileset : elevationTileset;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null);
            for (var j = 0; j < renderSize.Height; j++)
            {
                for (var i = 0; i < renderSize.Width; i++)
                {
                    var index = i + j * stride;
                    if (index >= viewModels.Length)
                    {
                        continue;
                    }
                    var destination = new Rectangle(
                        (i + screenPosition.X) * tileSize - pixelOffset.X,
                        (j + screenPosition.Y) * tileSize - pixelOffset.Y,
                        tileSize,
                        tileSize);
                    DrawViewModel(spriteBatch, texture, viewModels[index], destination);
                }
            }
            spriteBatch.End();
        }

        /// <summary>
        /// Tiles and colours hold a byte a layer and flags two bits a layer, lowest first; the
        /// flag bits are the sprite's flips.
        /// </summary>
        private void DrawViewModel(SpriteBatch spriteBatch, Texture2D texture, ViewModel viewModel, Rectangle destination)
        {
            var tiles = viewModel.Tiles;
            var colors = viewModel.Colors;
            var flags = viewModel.Flags;
            for (var layer = 0; layer < viewModel.Count; layer++)
            {
                var tile = (int)(tiles & 0xff);
                var source = new Rectangle(
                    tile % Gameplay.TilesPerRow * Gameplay.SourceTileSize,
                    tile / Gameplay.TilesPerRow * Gameplay.SourceTileSize,
                    Gameplay.SourceTileSize,
                    Gameplay.SourceTileSize);
                var color = new Color(palette[(int)(colors & 0xff)]);
                spriteBatch.Draw(texture, destination, source, color, 0, Vector2.Zero, (SpriteEffects)(flags & 0b11), 0);
                tiles >>= 8;
                colors >>= 8;
                flags >>= 2;
            }
        }
    }
}
