/*
 * Shows a busy window over the screen and takes it away again. ShowBusy pushes a window with a
 * large busy indicator and the message onto the interface, passing this screen as its listener.
 * UpdateBusyMessage changes the window's text, and HideBusy pops it. OnError swaps the busy window
 * for a modal message.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI.Screens
{
    public class BusyScreen : OpaqueScreen, BusyListening
    {
        #region Globals

        private BusyWindow busy;

        #endregion

        public BusyScreen(Point screenSize, UserInterface ui, TexturePackerLoader.SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio) : base(screenSize, ui, uiTextureAtlas, audio)
        {
        }

        public void ShowBusy(string message)
        {
            busy = new BusyWindow(
                this.Frame,
                uiTextureAtlas.Sprite("BusyIndicatorLarge"),
                audio,
                message,
                this
            );

            ui.PushWindow(busy);
        }

        public void UpdateBusyMessage(string message) => busy?.UpdateMessage(message);

        public void HideBusy()
        {
            // The null check means HideBusy pops nothing when no busy window is recorded, so a
            // second call in a row does not pop another window.
            if (busy != null)
            {
                ui.PopWindow();
                busy = null;
            }
        }

        public void OnError(string message)
        {
            HideBusy();
            ShowModalMessage(message);
        }

        public virtual void OnBusyPopped() { }
    }
}
