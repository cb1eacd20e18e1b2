/*
 * Runs the game's front end from the splash screens to the start of play. It builds the title,
 * clan-creation, load, new-world, cloud, account, options and credits screens, pushes them onto
 * the shared user interface, and receives their callbacks through the handler interfaces it
 * implements. When the factory supplies a cloud tribe, the authentication component goes first and
 * calls back OnUserAuthenticated or OnNoUserFound before the title screen appears; otherwise the
 * title screen is shown directly. Tribe storage is only created at that point, keyed by the
 * current local peer id, and most title actions depend on it. Play begins by handing a networker
 * and that storage to the game, and network callbacks reach the screens through
 * EnqueueUpdateAction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Fentato.Dwergheim.Client;
using Fentato.Dwergheim.GameComponents.Lobby;
using Fentato.Dwergheim.GameComponents.User;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Models.User;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Storage;
using Fentato.Dwergheim.UI.Screens;
using Fentato.Dwergheim.UI.Screens.Options;
using Fentato.Dwergheim.UI.Screens.User;
using Fentato.Filespace;
using Fentato.MonoGameUI;
using Fentato.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.Dwergheim.GameComponents.Launch
{
    /// <summary>
    /// Serves as the single callback target for every launch screen, the lobby, the authentication
    /// flow and the cloud lobby networker, so their results all return to this component.
    /// </summary>
    public class LaunchComponent :
        DrawableGameComponent,
        AuthenticationReceiving,
        TitleScreenHandling,
        LoadGameHandling,
        TribeCreationHandling,
        LobbyListening,
        CloudGameHandling,
        ClientLobbyNetworkListening,
        OptionsScreenHandling,
        NewWorldReceiving
    {
        /// <summary>
        /// Static rather than per instance, so the splash screens appear only for the first
        /// LoadContent in the process; every later LoadContent, on any instance, goes straight to
        /// CompleteLoadContent.
        /// </summary>
        private static bool isFirstTimeLaunch = true;

        private readonly DwergheimCreating factory;
        private readonly UserInterface userInterface;
        private readonly DwergheimGame dwergheim;
        private readonly SimCreating simFactory;
        private readonly GameNetworkCreating networkFactory;
        private readonly GameStoring gameStorage;
        private readonly Tribelike cloudTribe;
        private readonly CloudPlayable cloudGame;
        /// <summary>
        /// Only created when IsCloudGame is true, and it stays null otherwise; it is added to and
        /// removed from Game.Components as the sign-in flow starts and ends.
        /// </summary>
        private UserAuthentication userAuthentication;
        /// <summary>
        /// Created lazily by OnLanGames and removed by OnLobbyExited, so at most one lobby
        /// component is registered at a time.
        /// </summary>
        private LobbyComponent lobby;
        /// <summary>
        /// Null when nobody is signed in; OnTribeCreationComplete uses this to decide between a
        /// local-only save and a cloud upload.
        /// </summary>
        private AuthenticatedUser user;
        private SpriteSheet uiTextureAtlas;
        private SpriteSheet nonGameUI;
        private Texture2D tileset;
        private Texture2D elevationTileset;
        /// <summary>
        /// Null until StartLaunch (non-cloud) or an authentication callback creates it, so
        /// DoesTribeExist reads false before then and the Can* properties stay false.
        /// </summary>
        private TribeStoring tribeStorage;
        private TitleScreen titleScreen;
        private LoadGameScreen loadGameScreen;
        private CloudGameScreen cloudGameScreen;
        private AccountScreen accountScreen;
        private TribeCreationScreen tribeCreationScreen;
        private NewWorldScreen newWorldScreen;
        private Point screenSize;
        /// <summary>
        /// Set by OnConnectedToCloudGame, ticked in Update, and cleared again by OnStartClientGame
        /// once the client game begins.
        /// </summary>
        private ClientLobbyNetworking cloudLobbyNetworker;
        private DwergheimAudioPlaying audio;
        /// <summary>
        /// Keeps repeated network errors to a single modal; only that modal's OK action resets it.
        /// </summary>
        private bool isShowingNetworkError;

        public string UserStateMessage { get; private set; }
        /// <summary>
        /// Falls back to the fixed text whenever no clan is stored, including before tribeStorage
        /// exists.
        /// </summary>
        public string TribeMessage {
            get {
                var message = "No clan loaded.";
                if (DoesTribeExist)
                {
                    message = "Clan: " + tribeStorage.LocalTribe.Tribe.Name;
                }
                return message;
            }
        }
        /// <summary>
        /// Needs both a clan and at least one save file; CanLoadGame below uses the same rule.
        /// </summary>
        public bool CanContinue { get { return DoesTribeExist && IsSaveGamePresent(); } }
        public bool CanLoadGame { get { return DoesTribeExist && IsSaveGamePresent(); } }
        public bool CanStartNewGame { get { return DoesTribeExist; } }
        public bool CanDoLanGames { get { return DoesTribeExist; } }
        /// <summary>
        /// Fixed for the component's lifetime because cloudTribe is readonly and set once in the
        /// constructor.
        /// </summary>
        public bool IsCloudGame { get { return cloudTribe != null; } }
        public bool IsUserConnectedToCloud { get { return IsCloudGame && user != null; } }
        /// <summary>
        /// Reads false while tribeStorage is still null, so it can be used before launch finishes.
        /// </summary>
        public bool DoesTribeExist { get { return tribeStorage?.DoesTribeExist ?? false; } }

        /// <summary>
        /// Builds all factories and services once, then picks the local peer id before any screen
        /// or network is created.
        /// </summary>
        public LaunchComponent(DwergheimCreating factory, 
                               DwergheimGame dwergheim, 
                               GameStorage gameStorage,
                               UserInterface userInterface) : base(dwergheim)
        {
            this.factory = factory;
            this.dwergheim = dwergheim;
            this.gameStorage = gameStorage;
            this.userInterface = userInterface;
            this.simFactory = factory.CreateSimFactory();
            var authenticator = factory.CreateAuthenticator();
            this.cloudTribe = factory.CreateCloudTribe(authenticator);
            this.cloudGame = factory.CreateCloudGame(authenticator);
            this.networkFactory = factory.CreateGameNetworkFactory(factory.CreateNetworkFactory(), 65398, 65399);
            this.audio = factory.GetAudioPlayer();

            // A temporary storage with a null id loads any locally saved clan only to read its
            // owner identity, so a saved identity is reused as the peer id on later launches.
            var localStorage = new TribeStorage(null);
            localStorage.LoadTribe();
            var ownerIdentity = localStorage.LocalTribe?.Tribe?.OwnerIdentity;
            // A missing identity and the value "0" are treated alike; both fall through to a fresh
            // GUID string.
            if (ownerIdentity != null && ownerIdentity != "0")
            {
                networkFactory.LocalPeerId = ownerIdentity;
            }
            else
            {
                networkFactory.LocalPeerId = Guid.NewGuid().ToString();
            }

            // The authentication component is only prepared here; it is not added to
            // Game.Components until StartLaunch or OnConnectToDwergCloud.
            if (IsCloudGame)
            {
                userAuthentication = new UserAuthentication(dwergheim, userInterface, this, authenticator, audio);
                userAuthentication.DrawOrder = 0;
                userAuthentication.UpdateOrder = 1;
            }
        }

        public override void Initialize()
        {
            // Captured once here and refreshed only by OnScreenSizeChanged; each screen built
            // later receives this size.
            screenSize = base.GraphicsDevice.Viewport.Bounds.Size;
            base.Initialize();
        }

        /// <summary>
        /// Takes the shared UI sheet and tilesets from the game, loads the NonGameUI sheet used by
        /// splash and credits screens, and sets the pointer sprite before any screen is shown.
        /// </summary>
        protected override void LoadContent()
        {
            var loader = new SpriteSheetLoader(Game.Content);

            uiTextureAtlas = dwergheim.UiSpriteSheet;
            nonGameUI = loader.Load("NonGameUI");

            tileset = dwergheim.Tileset;
            elevationTileset = dwergheim.ElevationTileset;

            userInterface.Pointer = uiTextureAtlas.Sprite("IconPointer");

            // On the first launch base.LoadContent and StartLaunch are deferred: the second splash
            // screen receives CompleteLoadContent as its callback.
            if (isFirstTimeLaunch)
            {
                isFirstTimeLaunch = false;
                ShowSplashScreens();
            }
            else
            {
                CompleteLoadContent();
            }
        }

        /// <summary>
        /// Launches first, then finishes the base content load; reached directly or from a splash
        /// screen callback.
        /// </summary>
        private void CompleteLoadContent()
        {
            StartLaunch();
            base.LoadContent();
        }

        /// <summary>
        /// Clears every window first so it can be re-run, as OnScreenSizeChanged does, without
        /// stacking duplicate screens.
        /// </summary>
        private void StartLaunch()
        {
            userInterface.PopAllWindows();
            if (IsCloudGame)
            {
                // In cloud builds the title screen and tribe storage wait for the authentication
                // component's callbacks.
                Game.Components.Add(userAuthentication);
            }
            else
            {
                // Local-only builds key the clan storage by the peer id chosen in the constructor.
                tribeStorage = new TribeStorage(networkFactory.LocalPeerId);
                ShowTitleScreen("Ready for LAN and single-player games");
            }
        }

        public override void Update(GameTime gameTime)
        {
            // Only ticks the cloud lobby networker while one is connecting; the value passed is
            // the frame's elapsed time in seconds.
            cloudLobbyNetworker?.Update((float) gameTime.ElapsedGameTime.TotalSeconds);
            base.Update(gameTime);
        }

        /// <summary>
        /// Replaces the peer id with the account's id before creating tribe storage, so the stored
        /// clan and any later networkers use the signed-in identity.
        /// </summary>
        public void OnUserAuthenticated(AuthenticatedUser user)
        {
            this.user = user;
            networkFactory.LocalPeerId = user.PeerId;
            Game.Components.Remove(userAuthentication);
            tribeStorage = new TribeStorage(networkFactory.LocalPeerId);
            ShowTitleScreen("Signed in to Dwerg Cloud as " + user.Email);
            // The refresh runs after ShowTitleScreen because it reports progress on titleScreen;
            // its task is not awaited, so the title screen stays responsive.
            if (IsCloudGame)
            {
                RefreshTribe();
            }
        }

        /// <summary>
        /// Keeps the peer id chosen in the constructor and shows the title screen in signed-out
        /// mode.
        /// </summary>
        public void OnNoUserFound()
        {
            Game.Components.Remove(userAuthentication);
            tribeStorage = new TribeStorage(networkFactory.LocalPeerId);
            user = null;
            ShowTitleScreen("Not signed in");
        }

        public async Task DeleteTribe(string userId)
        {
            await cloudTribe.DeleteTribe(userId);
        }

        /// <summary>
        /// Resets the saved continue option only when it points at a cloud game; single-player and
        /// LAN continues are left as they are.
        /// </summary>
        public void ClearCloudContinue()
        {
            var optionsStorage = factory.CreateOptionsStorage();
            if (optionsStorage.LoadContinueOptions().Type == ContinueType.CLOUD_GAME)
            {
                optionsStorage.SaveContinueOptions(new ContinueOptions());
            }
        }

        /// <summary>
        /// Resumes whatever the title screen's saved continue option describes.
        /// </summary>
        public void OnContinue(ContinueOptions continueOptions)
        {
            switch (continueOptions.Type)
            {
                case ContinueType.NONE:
                    break;
                case ContinueType.SINGLEPLAYER:
                    // A single-player continue loads at once and starts only when the load result
                    // is exactly the success text; any other result leaves the title screen as it
                    // was.
                    var loadResult = gameStorage.LoadGame(continueOptions.FileName);
                    if (loadResult == "World loaded OK.")
                    {
                        StartSinglePlayerGameplay();
                    }
                    break;
                case ContinueType.LAN_JOIN:
                    // The steps are queued in this order so that OnLanGames can create the lobby
                    // before the lobby calls use it; if OnLanGames refuses because a story is in
                    // progress, lobby stays null and the ?. calls do nothing.
                    dwergheim.EnqueueUpdateAction(() => OnLanGames());
                    dwergheim.EnqueueUpdateAction(() => lobby?.OnJoinLanGame());
                    dwergheim.EnqueueUpdateAction(() =>lobby?.ConnectToHostLobby(continueOptions.LanHostIpAddress));
                    break;
                case ContinueType.LAN_HOST:
                    dwergheim.EnqueueUpdateAction(() => OnLanGames());
                    dwergheim.EnqueueUpdateAction(() => lobby?.OnHostLanGame());

                    dwergheim.EnqueueUpdateAction(() => lobby?.OnHostContinueLanGame(continueOptions));
                    dwergheim.EnqueueUpdateAction(() => lobby?.OnStartGame());
                    break;
                case ContinueType.CLOUD_GAME:
                    // OnDwergCloud must run first because it creates cloudGameScreen, which
                    // OnConnectToCloudGame uses for its busy and error messages.
                    dwergheim.EnqueueUpdateAction(() => OnDwergCloud());
                    dwergheim.EnqueueUpdateAction(() => OnConnectToCloudGame(new Geoposition(
                                                                                    continueOptions.Latitude, 
                                                                                    continueOptions.Longitude)));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The tribe factory is keyed by the current peer id, and the screen reports back through
        /// OnTribeCreationComplete.
        /// </summary>
        public void OnCreateTribe()
        {
            tribeCreationScreen = new TribeCreationScreen(screenSize, 
                                                          simFactory.CreateTribeFactory(networkFactory.LocalPeerId),
                                                          tribeStorage,
                                                          factory.CreateOptionsStorage(),
                                                          this,
                                                          userInterface, 
                                                          uiTextureAtlas, 
                                                          tileset,
                                                          audio);
            userInterface.PushWindow(tribeCreationScreen);
        }

        public void OnConnectToDwergCloud()
        {
            // The component may have been removed after an earlier authentication callback, so it
            // is added back before the login screen is shown.
            if (!Game.Components.Contains(userAuthentication))
            {
                Game.Components.Add(userAuthentication);
            }
            userAuthentication.ShowLoginScreen();
        }

        public void OnDwergCloud()
        {
            cloudGameScreen = new CloudGameScreen(this,
                                                  factory.CreateOptionsStorage(),
                                                  dwergheim,
                                                  factory.CreateGeolocator(),
                                                  screenSize,
                                                  userInterface,
                                                  uiTextureAtlas,
                                                  audio);
            userInterface.PushWindow(cloudGameScreen);
        }

        /// <summary>
        /// Does nothing outside cloud builds and needs cloudGameScreen to exist; without a clan it
        /// only shows a message.
        /// </summary>
        public async Task OnConnectToCloudGame(Geoposition userGeoposition)
        {
            if (IsCloudGame)
            {
                if (DoesTribeExist)
                {
                    cloudGameScreen.ShowBusy("Connecting to cloud game...");
                    try
                    {
                        // Both outcomes are queued as update actions instead of being handled
                        // inside the callbacks; exceptions thrown before either callback fires are
                        // shown through OnError.
                        await this.cloudGame.ConnectToGame(userGeoposition, gameHost =>
                        {
                            dwergheim.EnqueueUpdateAction(() =>
                            {
                                OnConnectedToCloudGame(userGeoposition, gameHost);
                            });
                        }, errorMessage =>
                        {
                            dwergheim.EnqueueUpdateAction(() =>
                            {
                                OnFailedToConnectToCloudGame(errorMessage);
                            });
                        });
                    }
                    catch (Exception e)
                    {
                        cloudGameScreen.OnError("Unable to connect to game: " + e.Message);
                    }
                }
                else
                {
                    cloudGameScreen.ShowModalMessage("You must create a clan before connecting to a game.");
                }

            }
        }

        public void OnAccountSelected()
        {
            accountScreen = new AccountScreen(userAuthentication,
                                              screenSize,
                                              userInterface,
                                              uiTextureAtlas,
                                              audio);
            userInterface.PushWindow(accountScreen);
        }

        /// <summary>
        /// Saves the location as a cloud continue before connecting, so the title screen can later
        /// offer to reconnect at the same latitude and longitude.
        /// </summary>
        private void OnConnectedToCloudGame(Geoposition userGeoposition, GameHostAddress gameHost)
        {
            factory.CreateOptionsStorage().SaveContinueOptions(
                new ContinueOptions
                {
                    Type = ContinueType.CLOUD_GAME,
                    Latitude = userGeoposition.Latitude,
                    Longitude = userGeoposition.Longitude
                });

            // The lobby networker is keyed by the clan's owner identity rather than
            // networkFactory.LocalPeerId.
            var localPeerId = tribeStorage.LocalTribe.Tribe.OwnerIdentity;
            cloudLobbyNetworker = networkFactory.ClientLobbyNetworker(localPeerId);
            // The listener is attached before setup and connection, so every lobby event from this
            // networker reaches the handlers below.
            cloudLobbyNetworker.Listener = this;
            cloudLobbyNetworker.SetupClient();
            cloudGameScreen?.UpdateBusyMessage("Connecting to host...");
            cloudLobbyNetworker?.ConnectToHostLobby(gameHost.IpAddress);
        }

        /// <summary>
        /// Server descriptions are ignored; the host address already comes from the cloud game
        /// service.
        /// </summary>
        public void ReceiveServerDescription(byte[] serverDescription, string serverAddress, int serverPort)
        {
        }

        /// <summary>
        /// Lobby events only update screens through queued actions, and cloudGameScreen may already
        /// be gone, hence the null checks.
        /// </summary>
        public void WaitingForHostToStartGame()
        {
            dwergheim.EnqueueUpdateAction(() =>
            {
                cloudGameScreen?.UpdateBusyMessage("Waiting for host to start game...");
            });
        }

        public void HostDidDisconnect()
        {
            dwergheim.EnqueueUpdateAction(() =>
            {
                cloudGameScreen?.HideBusy();
                cloudGameScreen?.ShowModalMessage("The host disconnected.");
            });
        }

        /// <summary>
        /// Clears any stored game state and wraps the lobby connection in a peer-to-peer networker
        /// for play.
        /// </summary>
        public void OnStartClientGame()
        {
            Log.Debug("Start Cloud Client game");
            gameStorage.ClearGameState();
            var playerNetworker = networkFactory.PeerToPeerNetworker(cloudLobbyNetworker, false, true);
            // Detaching the listener and dropping the field stops Update from ticking it and keeps
            // later lobby events from reaching this component.
            cloudLobbyNetworker.Listener = null;
            cloudLobbyNetworker = null;
            dwergheim.StartGameplay(playerNetworker, tribeStorage);
        }

        /// <summary>
        /// A second error that arrives while the modal is open is dropped until OK pops the window
        /// and clears the flag.
        /// </summary>
        public void OnNetworkError()
        {
            if (!isShowingNetworkError)
            {
                isShowingNetworkError = true;
                cloudGameScreen?.HideBusy();
                cloudGameScreen?.ShowModalOptions(
                    "A network error occurred. Please check your network connection.",
                    new ModalAction("OK", () =>
                    {
                        isShowingNetworkError = false;
                        userInterface.PopWindow();
                    }));
            }
        }

        /// <summary>
        /// Queued a second time even though OnConnectToCloudGame already queues the call, so the
        /// message appears one update later than the callback.
        /// </summary>
        private void OnFailedToConnectToCloudGame(string errorMessage)
        {
            dwergheim.EnqueueUpdateAction(() =>
            {
                cloudGameScreen?.HideBusy();
                cloudGameScreen?.ShowModalMessage("An error occurred: " + errorMessage);
            });
        }

        /// <summary>
        /// The story guard is repeated in OnNewGame, OnLanGames and LoadGame; a missing storage,
        /// clan or tribe compares unequal to true and so does not block.
        /// </summary>
        public void OnLoadGame()
        {
            if (tribeStorage?.LocalTribe?.Tribe?.HasStoryInProgress() == true)
            {
                titleScreen.ShowModalMessage(
                    "You cannot move to a new world while a story is in progress. Please Continue or create a new clan.");
                return;
            }
            // Lists files in the save directory; the chosen file comes back through LoadGame.
            loadGameScreen = new LoadGameScreen(this, new GameFileLister(Files.SaveDirectory()), screenSize, userInterface, uiTextureAtlas, audio);
            userInterface.PushWindow(loadGameScreen);
        }

        /// <summary>
        /// Builds a NewWorldHandler that generates candidate worlds, with this component as its
        /// receiver for the NewWorldReceiving methods at the end of this class.
        /// </summary>
        public void OnNewGame()
        {
            if (tribeStorage?.LocalTribe?.Tribe?.HasStoryInProgress() == true)
            {
                titleScreen.ShowModalMessage(
                    "You cannot move to a new world while a story is in progress. Please Continue or create a new clan.");
                return;
            }

            // StoryDate reads the first story's current date, so the stored clan must hold at
            // least one story when a new world is started.
            var parameters = new NewWorldHandlerParameters
                             {
                                 NewWorldReceiver = this,
                                 SimFactory = simFactory,
                                 LogStorage = new LogStorage(),
                                 GraphicsDevice = GraphicsDevice,
                                 UpdateActioner = dwergheim,
                                 Tileset = tileset,
                                 ElevationTileset = elevationTileset,
                                 SpriteBatch = new SpriteBatch(GraphicsDevice),
                                 LocalPeerId = networkFactory.LocalPeerId,
                                 StoryDate = tribeStorage.LocalTribe.Stories[0].Now
                             };
            var newWorldHandler = new NewWorldHandler(parameters);
            newWorldScreen = new NewWorldScreen(newWorldHandler,
                                                screenSize,
                                                userInterface,
                                                uiTextureAtlas,
                                                audio);
            // The screen is pushed before UpdatePreview, so the first preview is drawn into a
            // window that is already on the stack.
            userInterface.PushWindow(newWorldScreen);
            newWorldScreen.UpdatePreview();
        }

        public void OnLanGames()
        {
            if (tribeStorage?.LocalTribe?.Tribe?.HasStoryInProgress() == true)
            {
                titleScreen.ShowModalMessage(
                    "You cannot move to a new world while a story is in progress. Please Continue or create a new clan.");
                return;
            }

            // Repeated calls while a lobby exists do nothing; OnLobbyExited clears the field so
            // the next call builds a fresh lobby.
            if (lobby == null)
            {
                lobby = new LobbyComponent(dwergheim, 
                                           simFactory,
                                           this,
                                           networkFactory,
                                           gameStorage,
                                           tribeStorage,
                                           factory.CreateOptionsStorage(),
                                           userInterface,
                                           audio);
                lobby.DrawOrder = 0;
                lobby.UpdateOrder = 1;
                Game.Components.Add(lobby);
            }
        }

        /// <summary>
        /// The keyboard mapper and the options screen each get their own options storage instance
        /// from the factory.
        /// </summary>
        public void OnOptions()
        {
            var keyMapping = new KeyboardMapper(factory.CreateOptionsStorage());
            var keyboardMappingScreen = new OptionsScreen(this,
                                                          keyMapping,
                                                          screenSize, 
                                                          userInterface, 
                                                          uiTextureAtlas,
                                                          audio,
                                                          dwergheim.graphicsManager,
                                                          factory.GetAnalytics(), 
                                                          factory.CreateOptionsStorage());
            userInterface.PushWindow(keyboardMappingScreen);
        }

        /// <summary>
        /// Reads Credits.json from the content root and deserialises it with System.Text.Json
        /// before building the screen.
        /// </summary>
        public void OnCredits()
        {
            var jsonFile = Path.Combine(dwergheim.Content.RootDirectory, "Credits.json");
            var creditsText = new FileHandler().LoadTextFromFile(jsonFile);
            var credits = JsonSerializer.Deserialize<Credits>(creditsText);
            var creditsScreen = new CreditsScreen(credits, 
                                                  screenSize, 
                                                  userInterface, 
                                                  uiTextureAtlas, 
                                                  nonGameUI, 
                                                  audio);
            userInterface.PushWindow(creditsScreen);
        }

        public void OnQuit()
        {
            Game.Exit();
        }

        /// <summary>
        /// Unlike OnContinue, the load result is always shown, success or failure, in a modal on
        /// the load screen.
        /// </summary>
        public void LoadGame(string filename)
        {
            if (tribeStorage?.LocalTribe?.Tribe?.HasStoryInProgress() == true)
            {
                titleScreen.ShowModalMessage(
                    "You cannot move to a new world while a story is in progress. Please Continue or create a new clan.");
                return;
            }

            var loadResult = gameStorage.LoadGame(filename);
            // OK pops the modal, and play starts only for the exact success text with a clan
            // present; for any other text the load screen stays open.
            var continueAction = new ModalAction("OK", () =>
            {
                userInterface.PopWindow();
                if (loadResult == "World loaded OK.")
                {
                    if (DoesTribeExist)
                    {
                        StartSinglePlayerGameplay();
                    }
                }
            });
            loadGameScreen.ShowModalOptions(loadResult, continueAction);
        }

        /// <summary>
        /// Takes the storage's save-result text; only the exact success text counts as a saved
        /// clan.
        /// </summary>
        public async Task OnTribeCreationComplete(string saveResult, StoriedTribeState tribe)
        {
            if (saveResult == "Clan saved OK.")
            {
                // Signed out: the clan is saved locally only; the screen shows the result and the
                // field is cleared because the modal's action does not use it.
                if (user == null)
                {
                    tribeCreationScreen.ShowModalOptions(saveResult,
                                                         new ModalAction("OK", () =>
                                                                         {
                                                                             userInterface.PopWindow();
                                                                         }));
                    tribeCreationScreen = null;
                }
                else if (IsCloudGame)
                {
                    tribeCreationScreen.ShowBusy("Uploading clan...");
                    try
                    {
                        await cloudTribe.UploadTribe(tribe,
                                                     OnTribeUploadCompleted,
                                                     OnTribeUploadFailed);
                    }
                    catch (Exception e)
                    {
                        // The local save already succeeded, so the error message still reports the
                        // clan as saved.
                        tribeCreationScreen.OnError("Unable to upload clan: " + e.Message + "\nClan saved OK.");
                    }
                }
            }
            else
            {
                // The screen is kept after a failed save so the player can try again.
                tribeCreationScreen.ShowModalMessage(saveResult);
            }
        }

        public void OnLobbyExited()
        {
            if (lobby != null)
            {
                Game.Components.Remove(lobby);
                lobby = null;
            }
        }

        public void OnKeyboardMappingSaved()
        {
        }

        /// <summary>
        /// Re-reads the viewport size and re-runs StartLaunch, which pops every window and rebuilds
        /// the title flow at the new size.
        /// </summary>
        public void OnScreenSizeChanged()
        {
            screenSize = base.GraphicsDevice.Viewport.Bounds.Size;
            StartLaunch();
        }

        /// <summary>
        /// Pops the top window before reporting the result on the creation screen; the field is
        /// cleared because the OK action does not use it.
        /// </summary>
        private void OnTribeUploadCompleted()
        {
            var saveResultMessage = "Clan saved OK. Clan uploaded to cloud.";
            userInterface.PopWindow();
            tribeCreationScreen.ShowModalOptions(saveResultMessage,
                                                 new ModalAction("OK", () =>
                                                                 {
                                                                     userInterface.PopWindow();
                                                                 }));
            tribeCreationScreen = null;
        }

        /// <summary>
        /// On failure tribeCreationScreen is kept, so the player stays on the creation screen with
        /// the message.
        /// </summary>
        private void OnTribeUploadFailed(string errorMessage)
        {
            var saveResultMessage = "Error: Unable to upload clan to cloud. " + errorMessage + " Clan saved OK.";
            userInterface.PopWindow();
            tribeCreationScreen.ShowModalMessage(saveResultMessage);
        }

        /// <summary>
        /// Three splash windows are pushed in this order; only the second one carries
        /// CompleteLoadContent as its callback, so launching resumes from it.
        /// </summary>
        private void ShowSplashScreens()
        {
            var fentatoSplashScreen = new SplashScreen(screenSize, Color.Black, userInterface, nonGameUI, audio, null);
            userInterface.PushWindow(fentatoSplashScreen);

            var FMODSplashScreen = new SplashScreen(screenSize, Color.White, userInterface, nonGameUI, audio, CompleteLoadContent, "FMODLogo");
            userInterface.PushWindow(FMODSplashScreen);

            var dwergSplashScreen = new SplashScreen(screenSize, Color.Black, userInterface, nonGameUI, audio, null, "FentatoLogo400", "DwergSagaLogo");
            userInterface.PushWindow(dwergSplashScreen);
        }

        /// <summary>
        /// Reloads the clan from storage each time, so the title reflects any change made by
        /// creation, download or upload.
        /// </summary>
        private void ShowTitleScreen(string userStateMessage)
        {
            UserStateMessage = userStateMessage;
            var localLoadResult = tribeStorage.LoadTribe();
            // This local variable shadows the screenSize field and holds the whole viewport
            // rectangle; only its Size is passed on.
            var screenSize = this.GraphicsDevice.Viewport.Bounds;
            this.titleScreen = new TitleScreen(this, factory.AppName, factory.CreateOptionsStorage().LoadContinueOptions(), screenSize.Size, userInterface, uiTextureAtlas, audio);
            userInterface.PushWindow(titleScreen);
            InitializeAnalytics();
            // The error is only shown when loading failed and a clan file has a modified date;
            // with no file the date is DateTime.MinValue, so a first launch shows no error.
            if (localLoadResult != "Clan loaded OK." && tribeStorage.GetModifiedDateUtc() != DateTime.MinValue)
            {
                titleScreen.ShowModalMessage("Unable to load your clan. Dwerg Saga only supports loading current and previous version files");
            }
        }

        /// <summary>
        /// No saved options means a first run: a disabled record with a new anonymous id is saved
        /// and applied, then the toast asks for permission.
        /// </summary>
        private void InitializeAnalytics()
        {
            var analyticOptions = factory.CreateOptionsStorage().LoadAnalyticOptions();
            if (analyticOptions == null)
            {
                SaveNewUserAnalyticOptions(false);
                RequestAnalyticsPermission();
            }
            else
            {
                ActionAnalyticOptions(analyticOptions);
            }
        }

        private void RequestAnalyticsPermission()
        {
            // Either answer goes through PermitAnalyticOptions, which keeps the anonymous id saved
            // beforehand.
            var doAccept = new ModalAction("Yes", () => PermitAnalyticOptions(true));
            var doNotAccept = new ModalAction("No", () => PermitAnalyticOptions(false));
            titleScreen.ShowToast("Allow the game to anonymously track usage? See 'Options' for details.", doAccept, doNotAccept);
        }

        private void SaveNewUserAnalyticOptions(bool isPermitted)
        {
            var analyticOptions = CreateNewAnalyticOptions(isPermitted);
            factory.CreateOptionsStorage().SaveAnalyticOptions(analyticOptions);
            ActionAnalyticOptions(analyticOptions);
        }

        /// <summary>
        /// Reloads first so the saved anonymous id is kept; a new id is only made if nothing is
        /// stored, then the answer is saved and applied.
        /// </summary>
        private void PermitAnalyticOptions(bool isPermitted)
        {
            var analyticOptions = factory.CreateOptionsStorage().LoadAnalyticOptions();
            if (analyticOptions == null)
            {
                analyticOptions = CreateNewAnalyticOptions(isPermitted);
            }
            analyticOptions.IsPermitted = isPermitted;
            factory.CreateOptionsStorage().SaveAnalyticOptions(analyticOptions);
            ActionAnalyticOptions(analyticOptions);
        }

        /// <summary>
        /// Enabling passes the stored anonymous id, so the same id is reported each time analytics
        /// is enabled.
        /// </summary>
        private void ActionAnalyticOptions(AnalyticOptions analyticOptions)
        {
            if (analyticOptions.IsPermitted)
            {
                factory.GetAnalytics().Enable(analyticOptions.AnonymousId);
            }
            else
            {
                factory.GetAnalytics().Disable();
            }
        }

        private AnalyticOptions CreateNewAnalyticOptions(bool isPermitted)
        {
            var anonymousId = Guid.NewGuid().ToString();
            return new AnalyticOptions { IsPermitted = isPermitted, AnonymousId = anonymousId };
        }

        /// <summary>
        /// True when at least one save file exists.
        /// </summary>
        private bool IsSaveGamePresent()
        {
            return Files.SaveGameFiles().Count() > 0;
        }

        /// <summary>
        /// Single-player play uses the factory's single-player networker together with the same
        /// tribe storage.
        /// </summary>
        private void StartSinglePlayerGameplay()
        {
            dwergheim.StartGameplay(networkFactory.SinglePlayerNetworker(), tribeStorage);
        }

        /// <summary>
        /// Sends the local clan's modified date so the cloud can choose one of three callbacks:
        /// newer clan, no newer clan, or failure. Only exceptions thrown while awaiting are caught
        /// here.
        /// </summary>
        private async Task RefreshTribe()
        {
            var lastSaveDate = tribeStorage.GetModifiedDateUtc();
            titleScreen.ShowBusy("Refreshing clan...");
            try
            {
                await cloudTribe.DownloadNewerTribe(networkFactory.LocalPeerId,
                                                    lastSaveDate, 
                                                    OnNewerTribe, 
                                                    OnNoNewerTribe,
                                                    OnDownloadFailed);
            }
            catch (Exception e)
            {
                titleScreen.OnError("Unable to download clan: " + e.Message);
            }
        }

        /// <summary>
        /// A newer cloud clan overwrites the local one without a prompt.
        /// </summary>
        private void OnNewerTribe(StoriedTribeState newerStoriedTribe)
        {
            tribeStorage.SaveTribe(newerStoriedTribe);
            titleScreen.HideBusy();
        }

        /// <summary>
        /// For example, a local save at 10:00 UTC and a cloud copy from 09:00 triggers an upload;
        /// equal dates or an older local copy only hide the busy indicator.
        /// </summary>
        private async Task OnNoNewerTribe(DateTime cloudTribeSaveDate)
        {
            if (tribeStorage.DoesTribeExist)
            {
                try
                {
                    if (tribeStorage.GetModifiedDateUtc() > cloudTribeSaveDate)
                    {
                        await cloudTribe.UploadTribe(tribeStorage.LocalTribe, OnUpdatedTribe, OnFailedToUpdateTribe);
                    }
                    else
                    {
                        titleScreen.HideBusy();
                    }
                }
                catch (Exception e)
                {
                    titleScreen.OnError("Unable to update clan: " + e.Message);
                }
            }
            else
            {
                titleScreen.HideBusy();
            }
        }

        private void OnDownloadFailed(string errorMessage)
        {
            titleScreen.HideBusy();
            titleScreen.ShowModalMessage("Unable to retrieve clan from Dwerg Cloud. " + errorMessage);
        }

        private void OnUpdatedTribe()
        {
            titleScreen.HideBusy();
        }

        /// <summary>
        /// The message is joined to the error text with no separating space.
        /// </summary>
        private void OnFailedToUpdateTribe(string errorMessage)
        {
            titleScreen.HideBusy();
            titleScreen.ShowModalMessage($"Unable to upload clan to Dwerg Cloud.{errorMessage}");
        }

        /// <summary>
        /// A world passes if the clan already has script states, or if it has a spawn area that can
        /// be marked away from deep water and the default spawn has an accessible edge.
        /// </summary>
        public bool IsValidWorld(SimUpdating sim, ref int seed)
        {
            var isValidWorld = tribeStorage.LocalTribe.Tribe.ScriptStates.Count > 0 ||
                                        (sim.Scriptable.HasMarkableArea(UserToolId.MARK_SPAWN, TerrainFlags.DEEP_WATER, 3, 3) &&
                                         sim.Scriptable.DefaultSpawnHasAccessibleEdge());
            // On failure a new seed is written back through ref, so the caller retries with that
            // seed.
            if (!isValidWorld)
            {
                seed = newWorldScreen.GenerateNewSeed();
            }
            return isValidWorld;
        }

        public void ShowPreview(Texture2D texture)
        {
            newWorldScreen.ShowPreview(texture);
        }

        /// <summary>
        /// Stores the generated state as the new game and then starts single-player play with it.
        /// </summary>
        public void OnNewWorldContinue(SimState simState)
        {
            gameStorage.SetNewGame(simState);
            StartSinglePlayerGameplay();
        }

        /// <summary>
        /// The seed returned here is not used; UpdatePreview reads the screen's new seed itself.
        /// </summary>
        public void ShowNextSeedPreview()
        {
            newWorldScreen.GenerateNewSeed();
            newWorldScreen.UpdatePreview();
        }
    }
}
