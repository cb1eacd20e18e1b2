/*
 * Shared base panel for every options tab, giving each one a tiled nine-patch background from the
 * atlas sprite "TabsUpTopBackground".
 */
using Fentato.Dwergheim.Models;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI.Screens.Options
{
    class OptionsTab : Panel
    {
        internal OptionsTab(Rectangle frame, SpriteSheet uiTextureAtlas)
            : base(frame)
        {
            this.Texture = uiTextureAtlas.TiledNinePatch("TabsUpTopBackground", 5, 14,
                edges: true);
        }
    }
}
