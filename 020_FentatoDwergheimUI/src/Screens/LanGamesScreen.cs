/*
 * Offers hosting or joining a LAN game on the opaque patterned background and passes each choice
 * to the LanGamesHandling handler. Whenever the screen is popped, including through the Back
 * button, it tells the handler that the lobby was exited.
 */
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI.Screens
{
    public class LanGamesScreen : OpaqueScreen
    {
        private readonly LanGamesHandling handler;

        public LanGamesScreen(LanGamesHandling handler, Point screenSize, Fentato.MonoGameUI.UserInterface ui, TexturePackerLoader.SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio)
            : base(screenSize, ui, uiTextureAtlas, audio)
        {
            this.handler = handler;

            LinearLayout layout = new LinearLayout(new Rectangle(0, 0, FormWidth, 1), Orientation.Vertical, 4);
            // The buttons go inside the inherited background panel rather than directly on the
            // screen.
            background.AddChild(layout);

            Rectangle buttonRect = new Rectangle(0, 0, FormWidth, 74);
            var hostButton = CreateDecoratedButtonPanel(buttonRect, _ => this.handler.OnHostLanGame(), "Host LAN Game");
            var joinButton = CreateDecoratedButtonPanel(buttonRect, _ => this.handler.OnJoinLanGame(), "Join LAN Game");

            layout.AddChild(hostButton);
            layout.AddChild(joinButton);
            layout.CenterInParent();
            AddBackButton();
        }

        /// <summary>
        /// OnLobbyExited runs before the base cleanup.
        /// </summary>
        public override void OnPopped()
        {
            handler.OnLobbyExited();
            base.OnPopped();
        }
    }
}
