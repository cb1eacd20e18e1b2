/*
 * Shows the in-game menu as a 75%-black translucent overlay with a vertical stack of decorated
 * buttons. Each button forwards to the InGameHandling handler, except Resume, which pops the
 * window. The handler's Can flags decide which buttons appear, so the menu's contents are fixed
 * when the screen is built. Whenever the screen is popped, the handler is told to resume.
 */
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI.Screens
{
    public class InGameScreen : Screen
    {
        private readonly InGameHandling handler;

        public InGameScreen(Point size, InGameHandling handler, Fentato.MonoGameUI.UserInterface ui, TexturePackerLoader.SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio)
            : base(size, ui, uiTextureAtlas, audio)
        {
            this.handler = handler;

            Panel panel = new Panel(Frame) { BackgroundColor = Color.Black * 0.75f };
            // The layout starts 1 pixel tall and is centred only after every button has been
            // added, so the centring uses the filled stack.
            LinearLayout layout = new LinearLayout(new Rectangle(0, 0, DecoratedButtonWidth, 1), Orientation.Vertical, 4);
            panel.AddChild(layout);

            // All seven buttons share one 74-pixel-high rectangle; only the ones added to the
            // layout below are shown.
            Rectangle buttonRect = new Rectangle(0, 0, DecoratedButtonWidth, 74);
            var resumeButton = CreateDecoratedButtonPanel(buttonRect, _ => ui.PopWindow(), "Resume Game");
            var saveWorldButton = CreateDecoratedButtonPanel(buttonRect, _ => this.handler.OnSave(), "Save World");
            var saveClanButton = CreateDecoratedButtonPanel(buttonRect, _ => this.handler.OnSaveTribe(), "Save Clan");
            var loadButton = CreateDecoratedButtonPanel(buttonRect, _ => this.handler.OnLoad(), "Load World");
            var newButton = CreateDecoratedButtonPanel(buttonRect, _ => this.handler.OnNewGame(), "New World");
            var optionsButton = CreateDecoratedButtonPanel(buttonRect, _ => this.handler.OnOptions(), "Options");
            var quitAndSaveButton = CreateDecoratedButtonPanel(buttonRect, _ => this.handler.OnQuit(), "Save & Quit");

            layout.AddChild(resumeButton);
            // Exactly one save option is shown: the world save when the handler allows saving the
            // game, otherwise the clan save.
            if (this.handler.CanSaveGame)
                layout.AddChild(saveWorldButton);
            else
                layout.AddChild(saveClanButton);
            if (this.handler.CanLoadGame)
                layout.AddChild(loadButton);
            if (this.handler.CanStartNewGame)
                layout.AddChild(newButton);
            layout.AddChild(optionsButton);
            layout.AddChild(quitAndSaveButton);

            layout.CenterInParent();

            AddChild(panel);
        }

        /// <summary>
        /// handler.OnResume runs before the base Screen cleanup, however the menu was closed.
        /// </summary>
        public override void OnPopped()
        {
            handler.OnResume();
            base.OnPopped();
        }
    }
}
