/*
 * Builds a full-window panel of 75 percent black holding a spinner sprite centred in it and a
 * message label below the spinner, and adds it to the window. Update turns the spinner at one full
 * turn per second before the base update runs. Popping runs the base pop handling and then tells
 * the listener, if there is one.
 */
using Fentato.Audio;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A window that dims what is under it, takes all input and turns a busy sprite over a
    /// message until it is popped; then it tells its listener.
    /// </summary>
    public class BusyWindow : Window
    {
        private const float TurnsPerSecond = 1f;
        private const int MessageSpacing = 16;

        private readonly BusyListening listener;
        private readonly Panel spinner;
        private readonly Label message;

        public BusyWindow(Rectangle frame, SpriteFrame busySprite, AudioPlaying audio, string message, BusyListening listener)
            : base(frame, audio)
        {
            this.listener = listener;
            // The dimming panel starts at its parent's origin and takes the window's full size.
            var dimming = new Panel(new Rectangle(Point.Zero, frame.Size)) { BackgroundColor = Color.Black * 0.75f };
            var size = busySprite.SourceRectangle.Size;
            // Origin at the sprite's centre so the rotation turns the spinner about its middle.
            this.spinner = new Panel(new Rectangle(Point.Zero, size))
            {
                Texture = busySprite,
                Origin = size.ToVector2() / 2,
                InteractionEnabled = false
            };
            this.message = new Label(message, InformationFont) { InteractionEnabled = false };
            dimming.AddChild(this.spinner);
            dimming.AddChild(this.message);
            // The spinner is centred before the message is placed, because PlaceMessage reads the
            // spinner's bottom edge.
            this.spinner.CenterInParent();
            this.PlaceMessage();
            this.AddChild(dimming);
        }

        public void UpdateMessage(string message)
        {
            this.message.Text = message;
            this.PlaceMessage();
        }

        public override void Update(double deltaSeconds)
        {
            // Adds TwoPi per turn for the seconds passed and wraps below TwoPi: half a second adds
            // pi.
            this.spinner.LocalRotation = (this.spinner.LocalRotation + (float)(deltaSeconds * TurnsPerSecond * MathHelper.TwoPi)) % MathHelper.TwoPi;
            base.Update(deltaSeconds);
        }

        public override void OnPopped()
        {
            base.OnPopped();
            this.listener?.OnBusyPopped();
        }

        private void PlaceMessage()
        {
            // Sizing to the text first lets the centring use the new width; the top is then set 16
            // below the spinner.
            this.message.SizeToFit();
            this.message.CenterXInParent();
            this.message.Frame.Y = this.spinner.Frame.Bottom + MessageSpacing;
        }
    }
}
