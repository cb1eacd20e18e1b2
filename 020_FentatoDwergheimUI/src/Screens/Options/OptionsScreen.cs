/*
 * Opaque options menu that builds a title and a centred vertical column of four buttons (Keyboard,
 * Video, Audio, Analytics) in its constructor. Pressing a button pushes the matching settings
 * screen onto the user interface. The dependencies this screen holds are not used by the menu
 * itself; they are handed on to those sub-screens. Only the keyboard and video screens receive the
 * handler, which VideoSettingsScreen uses to report a screen size change.
 */
using Microsoft.Xna.Framework;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.Dwergheim.Shared.UI;
using TexturePackerLoader;
using Fentato.Dwergheim.Shared;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.Dwergheim.UI.Screens.Options
{
    public class OptionsScreen : OpaqueScreen
    {
        /// <summary>
        /// Height of the title label, which sits 16 down from the top and spans the full frame
        /// width.
        /// </summary>
        private const int TitleHeight = 36;
        private const int Spacing = 8;

        private readonly OptionsScreenHandling handler;
        private readonly KeyboardMapping keyboardMapper;
        private readonly DwergheimAudioPlaying audioPlayer;
        /// <summary>
        /// Held only to pass on to VideoSettingsScreen, which applies resolution and full-screen
        /// changes through it.
        /// </summary>
        private readonly GraphicsDeviceManager graphics;
        private readonly Analysing analytics;
        private readonly OptionsStoring optionsStorage;
        private readonly UserInterface userInterface;

        public OptionsScreen(OptionsScreenHandling handler, KeyboardMapping keyboardMapper, Point screenSize, UserInterface ui, TexturePackerLoader.SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio, GraphicsDeviceManager graphics, Analysing analytics, OptionsStoring optionsStorage)
            : base(screenSize, ui, uiTextureAtlas, audio)
        {
            this.handler = handler;
            this.keyboardMapper = keyboardMapper;
            this.userInterface = ui;
            this.audioPlayer = audio;
            this.graphics = graphics;
            this.analytics = analytics;
            this.optionsStorage = optionsStorage;

            AddTitle();
            AddButtons();
        }

        private void AddTitle()
        {
            var titleLabel = new TextPanel(new Rectangle(0, 16, Frame.Width, OptionsScreen.TitleHeight), "Options", ContentAlignment.MiddleCenter) 
            { 
                Font = Layout.TitleFont 
            };
            AddChild(titleLabel);
        }

        private void AddButtons()
        {
            // The width of 344 matches the button frame, so the column is one button wide, with 4
            // between stacked buttons.
            var panel = new LinearLayout(new Rectangle(0, 0, 344, 1), Orientation.Vertical, 4);
            // The column goes into the inherited background rather than directly into this screen,
            // unlike the title label.
            background.AddChild(panel);
            // Rectangle is a struct, so each button gets its own copy of this frame.
            var buttonFrame = new Rectangle(0, 0, 344, 74);

            // The click argument is ignored; each lambda only forwards to its matching handler
            // method.
            var keyboardButton = CreateDecoratedButtonPanel(buttonFrame, (object obj) => { OnKeyboardOptions(); }, "Keyboard");
            var videoButton = CreateDecoratedButtonPanel(buttonFrame, (object obj) => { OnVideoOptions(); }, "Video");
            var audioButton = CreateDecoratedButtonPanel(buttonFrame, (object obj) => { OnAudioOptions(); }, "Audio");
            var analyticsButton = CreateDecoratedButtonPanel(buttonFrame, (object obj) => { OnAnalyticsOptions(); }, "Analytics");

            panel.AddChild(keyboardButton);
            panel.AddChild(videoButton);
            panel.AddChild(audioButton);
            panel.AddChild(analyticsButton);
            panel.CenterInParent();

            // The inherited back button is added after the centred column.
            AddBackButton();
        }

        private void OnKeyboardOptions()
        {
            // Each press builds a fresh sub-screen and pushes it on top of this menu. Settings
            // screens pop themselves off on cancel, which brings the user back here.
            var settings = new KeyboardSettingsScreen(keyboardMapper, handler, Frame.Size, userInterface, uiTextureAtlas, audioPlayer);
            userInterface.PushWindow(settings);
        }

        private void OnVideoOptions()
        {
            // The video screen also gets storage and the handler, so it can persist settings and
            // call OnScreenSizeChanged after applying them.
            var settings = new VideoSettingsScreen(graphics, optionsStorage, handler, Frame.Size, ui, uiTextureAtlas, audioPlayer);
            userInterface.PushWindow(settings);
        }

        private void OnAudioOptions()
        {
            // The audio screen gets only the shared screen pieces and the audio player.
            var settings = new AudioSettingsScreen(Frame.Size, ui, uiTextureAtlas, audioPlayer);
            userInterface.PushWindow(settings);
        }

        private void OnAnalyticsOptions()
        {
            // The analytics screen gets the analytics service and options storage.
            var settings = new AnalyticsSettingsScreen(analytics, optionsStorage, Frame.Size, ui, uiTextureAtlas, audioPlayer);
            userInterface.PushWindow(settings);
        }
    }
}
