/*
 * Builds the game's title menu: a version label in the bottom-right corner, a column with the user
 * and tribe status messages near the top-left, and a centred column of decorated buttons whose
 * click callbacks forward to the TitleScreenHandling handler. The constructor lays everything out
 * once. OnAppear then re-reads the handler's flags each time the screen is shown: it enables or
 * dims the continue, load, new-world and LAN buttons, retitles the cloud button, and refreshes
 * both status labels before calling the base implementation.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI.Screens
{
    public class TitleScreen : BusyScreen
    {
        private readonly Point screenSize;
        private readonly TitleScreenHandling handler;
        private readonly ContinueOptions continueOptions;
        private readonly Button continueGame;
        private readonly Button dwergiverseButton, loadGame, newGame, lanGames;
        private readonly Label userLabel, tribeLabel;

        public TitleScreen(TitleScreenHandling handler, string appName, ContinueOptions continueOptions, Point screenSize, UserInterface ui, SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio) : base(screenSize, ui, uiTextureAtlas, audio)
        {
            this.screenSize = screenSize;
            this.handler = handler;
            this.continueOptions = continueOptions;
            string text = "Version: " + appName;
            // The measured text size, not the label's frame, fixes the position below, so the
            // label sits 16 px in from the right and bottom edges.
            Vector2 textSize = Layout.MainFont.MeasureString(text);
            Label version = new Label(text)
            {
                TextColor = Color.White,
                ShadowColor = Color.Black,
                ShadowOffset = new(1, 1),
                Font = Layout.MainFont
            };
            version.SizeToFit();
            // Example: on a 1280x720 screen with text measuring 200x20, the label's origin is
            // (1280-16-200, 720-16-20) = (1064, 684).
            version.Frame = new((int)(screenSize.X - 16 - textSize.X), (int)(screenSize.Y - 16 - textSize.Y), version.Frame.Width, version.Frame.Height);
            // This column leaves a 32 px margin on the left, right and top, is 100 px tall, and
            // stacks the user and tribe labels 8 px apart.
            var userTribeColumn = new LinearLayout(new(32, 32, screenSize.X - 64, 100), Orientation.Vertical, 8);
            userLabel = new Label(handler.UserStateMessage)
            {
                TextColor = Color.White,
                ShadowColor = Color.Black,
                ShadowOffset = new(1, 1),
                Font = Layout.MainFont
            };
            tribeLabel = new Label(handler.TribeMessage)
            {
                TextColor = Color.White,
                ShadowColor = Color.Black,
                ShadowOffset = new(1, 1),
                Font = Layout.MainFont
            };
            userTribeColumn.AddChild(userLabel);
            userTribeColumn.AddChild(tribeLabel);
            background.AddChild(userTribeColumn);
            background.AddChild(version);
            // The column is as wide as buttonRect, so each 344-wide panel spans it exactly.
            var buttonColumn = new LinearLayout(new(0, 0, 344, 1), Orientation.Vertical, 4);
            background.AddChild(buttonColumn);
            Rectangle buttonRect = new(0, 0, 344, 74);
            // The continue button's title comes from continueOptions when the screen is built, and
            // OnAppear does not change it.
            var continueGamePanel = CreateDecoratedButtonPanel(buttonRect, (_) =>
            {
                handler.OnContinue(continueOptions);
            }, continueOptions.ToString());
            var createTribePanel = CreateDecoratedButtonPanel(buttonRect, (_) =>
            {
                handler.OnCreateTribe();
            }, "Create Clan");
            var dwergiversePanel = CreateDecoratedButtonPanel(buttonRect, OnDwergiverseButton, "Connect to Dwerg Cloud");
            var loadGamePanel = CreateDecoratedButtonPanel(buttonRect, (_) =>
            {
                handler.OnLoadGame();
            }, "Load World");
            var newGamePanel = CreateDecoratedButtonPanel(buttonRect, (_) =>
            {
                handler.OnNewGame();
            }, "New World");
            var lanGamesPanel = CreateDecoratedButtonPanel(buttonRect, (_) =>
            {
                handler.OnLanGames();
            }, "LAN Games");
            var creditsPanel = CreateDecoratedButtonPanel(buttonRect, (_) =>
            {
                handler.OnCredits();
            }, "Credits");
            var optionsPanel = CreateDecoratedButtonPanel(buttonRect, (_) =>
            {
                handler.OnOptions();
            }, "Options");
            var quitPanel = CreateDecoratedButtonPanel(buttonRect, (_) =>
            {
                handler.OnQuit();
            }, "Quit");
            // Only these five buttons are kept in fields because OnAppear changes their state; the
            // other panels never change after construction.
            continueGame = continueGamePanel.Button;
            dwergiverseButton = dwergiversePanel.Button;
            loadGame = loadGamePanel.Button;
            newGame = newGamePanel.Button;
            lanGames = lanGamesPanel.Button;
            buttonColumn.AddChild(continueGamePanel);
            buttonColumn.AddChild(createTribePanel);
            // IsCloudGame is read only here, so it decides once whether the cloud panel appears.
            // The panel is still created and its button stored either way, so OnAppear can set its
            // title even when it is not shown.
            if (handler.IsCloudGame)
            {
                buttonColumn.AddChild(dwergiversePanel);
            }
            buttonColumn.AddChild(loadGamePanel);
            buttonColumn.AddChild(newGamePanel);
            buttonColumn.AddChild(lanGamesPanel);
            buttonColumn.AddChild(optionsPanel);
            buttonColumn.AddChild(creditsPanel);
            buttonColumn.AddChild(quitPanel);
            // Centring comes after every panel is added, so it works on the column with all its
            // buttons.
            buttonColumn.CenterInParent();
            RefreshFocusableControls();
        }

        /// <summary>
        /// Checks IsCloudGame again before acting. A connected user is sent to the cloud view;
        /// otherwise the connection flow starts.
        /// </summary>
        private void OnDwergiverseButton(object? obj)
        {
            if (handler.IsCloudGame)
            {
                if (handler.IsUserConnectedToCloud)
                {
                    handler.OnDwergCloud();
                }
                else
                {
                    handler.OnConnectToDwergCloud();
                }
            }
        }

        public override void OnAppear()
        {
            // Continue is enabled only when at least one save file was found and the handler also
            // allows starting a new game.
            continueGame.InteractionEnabled = continueOptions.Type != ContinueType.NoSaveFilesFound && handler.CanStartNewGame;
            // Disabled buttons are drawn at half opacity, and the same pattern repeats for the
            // buttons below.
            continueGame.Alpha = continueGame.InteractionEnabled ? 1 : 0.5f;
            if (handler.IsUserConnectedToCloud)
            {
                dwergiverseButton.SetForeground("Dwerg Cloud");
            }
            else
            {
                dwergiverseButton.SetForeground("Connect to Dwerg Cloud");
            }
            loadGame.InteractionEnabled = handler.CanLoadGame;
            loadGame.Alpha = loadGame.InteractionEnabled ? 1 : 0.5f;
            newGame.InteractionEnabled = handler.CanStartNewGame;
            newGame.Alpha = newGame.InteractionEnabled ? 1 : 0.5f;
            lanGames.InteractionEnabled = handler.CanDoLanGames;
            lanGames.Alpha = lanGames.InteractionEnabled ? 1 : 0.5f;
            userLabel.Text = handler.UserStateMessage;
            // Resizing after each text change keeps the label's frame matched to the new message
            // length.
            userLabel.SizeToFit();
            tribeLabel.Text = handler.TribeMessage;
            tribeLabel.SizeToFit();
            base.OnAppear();
        }
    }
}
