/*
 * Shows a full-screen coloured background with the given logo sprites stacked vertically at their
 * source size and centred. The window closes itself: OnAppear records the time, Update pops the
 * window once three seconds have passed since then, and OnPopped runs the onClosed callback.
 */
using System;
using Fentato.Audio;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI.Screens
{
    public class SplashScreen : Window
    {
        private const int LogoSpacing = 64;

        private readonly UserInterface ui;
        private readonly Action onClosed;

        /// <summary>
        /// This holds DateTime's default until OnAppear sets it, so an Update before OnAppear would
        /// already see three seconds as elapsed.
        /// </summary>
        private DateTime appearTime;

        public SplashScreen(Point screenSize, Color backgroundColor,
            UserInterface ui, TexturePackerLoader.SpriteSheet nonGameUI, Fentato.Dwergheim.Shared.DwergheimAudioPlaying audio, Action onClosed, params string[] logos)
            : base(new Rectangle(Point.Zero, screenSize), audio)
        {
            this.ui = ui;
            this.onClosed = onClosed;

            Panel background = new Panel(screenSize.X, screenSize.Y)
            {
                BackgroundColor = backgroundColor
            };

            LinearLayout logosLayout = new LinearLayout(Rectangle.Empty, Orientation.Vertical, LogoSpacing);
            foreach (string logo in logos)
            {
                TexturePackerLoader.SpriteFrame logoSprite = nonGameUI.Sprite(logo);

                Panel logoPanel = new Panel(new Rectangle(0, 0, logoSprite.SourceRectangle.Width, logoSprite.SourceRectangle.Height))
                {
                    Texture = logoSprite
                };
                logosLayout.AddChild(logoPanel);
            }

            // Centres each logo horizontally within the stack, so logos of different widths line
            // up on a common centre.
            foreach (Layout logoPanel in logosLayout.Children)
            {
                logoPanel.CenterXInParent();
            }
            background.AddChild(logosLayout);
            logosLayout.CenterInParent();
            // Shifts the stack up by LogoSpacing (64 pixels) from the exact centre.
            logosLayout.Frame.Offset(0, -LogoSpacing);

            AddChild(background);
        }

        public override void Update(double deltaSeconds)
        {
            if ((DateTime.UtcNow - this.appearTime).TotalSeconds >= 3)
            {
                this.ui.PopWindow();
            }

            base.Update(deltaSeconds);
        }

        public override void OnAppear()
        {
            this.appearTime = DateTime.UtcNow;
            base.OnAppear();
        }

        public override void OnPopped()
        {
            // onClosed may be null; the callback runs before the base class handles the pop.
            this.onClosed?.Invoke();
            base.OnPopped();
        }
    }
}
