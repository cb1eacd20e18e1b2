/*
 * Base panel for every legend tab, giving it the tiled oblique nine-patch background from the UI
 * atlas.
 */
using Microsoft.Xna.Framework;
using Fentato.MonoGameUI.Layouts;

namespace Fentato.Dwergheim.UI
{
    public class LegendTab : Panel
    {
        internal LegendTab(Rectangle frame, TexturePackerLoader.SpriteSheet uiTextureAtlas)
            : base(frame)
        {
            Texture = uiTextureAtlas.TiledObliqueNinePatch("LegendBackground", 14, 8);
        }
    }
}
