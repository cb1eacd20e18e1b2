/*
 * Base for full-screen menus: it marks the screen opaque and fills its whole frame with a tiled
 * patterned background panel that subclasses can put content into. AddBackButton adds a top-left
 * Back button that pops the current window from the user interface.
 */
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI.Screens
{
    public class OpaqueScreen : Screen
    {
        internal const int FormWidth = 344;
        internal const int FieldWidth = 260;
        internal const int FieldHeight = 44;
        internal const int RowCount = 5;
        internal const int FormHeight = 220;
        internal const int ScreenEdgeSpacing = 16;
        internal const int PanelSpacing = 8;
        internal const int ItemSpacing = 4;
        internal const int BackButtonBottom = 83;

        protected Panel background;

        public OpaqueScreen(Point screenSize, Fentato.MonoGameUI.UserInterface ui, TexturePackerLoader.SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio)
            : base(screenSize, ui, uiTextureAtlas, audio)
        {
            // Set before any children are added.
            IsOpaque = true;

            background = new Panel(Frame);
            background.Texture = uiTextureAtlas.TiledObliqueNinePatch("PanelBackgroundCeltic", 22, 14);
            AddChild(background);
        }

        protected void AddBackButton()
        {
            // The Back button is 220x62, 16 pixels from the top-left corner, and is added directly
            // to the screen rather than to the background panel.
            Rectangle backRect = new Rectangle(ScreenEdgeSpacing, ScreenEdgeSpacing, 220, 62);
            var backButton = CreateDecoratedButtonPanel(backRect, _ => ui.PopWindow(), "Back");
            AddChild(backButton);
        }
    }
}
