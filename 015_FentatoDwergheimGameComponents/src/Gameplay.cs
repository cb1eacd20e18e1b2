/*
 * Runs the in-game session as one MonoGame component. It waits for the peer-to-peer network,
 * builds a game server from the stored world and clan, and creates a client view with its HUD. On
 * every running frame it sends queued keyboard and mouse input to the client, steps the server by
 * the elapsed stopwatch ticks and refreshes the HUD. Through its handler interfaces it answers the
 * server, the client and the menu screens, turning stockpile, workshop, move-group and script
 * requests into job commands or panel changes. Save, load, new-world and resize flows all finish
 * by replacing the server through CreateLaunchGame.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Fentato.Dwergheim.Client;
using Fentato.Dwergheim.Client.UserTools;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Storage;
using Fentato.Dwergheim.UI;
using Fentato.Dwergheim.UI.Screens;
using Fentato.Dwergheim.UI.Screens.Options;
using Fentato.MathExtensions;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.LayoutStrategies;
using Fentato.MonoGameUI.Layouts;
using Fentato.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Keys = Fentato.UI.Keys;

namespace Fentato.Dwergheim.GameComponents
{
    /// <summary>
    /// The class passes itself as the handler when it creates screens, servers, clients and panels,
    /// so all of their callbacks come back to this one object and share its fields.
    /// </summary>
    public class Gameplay : DrawableGameComponent, BusyListening, InGameHandling, LoadGameHandling, SaveGameHandling, OptionsScreenHandling, NewWorldReceiving, UIEventHandling, UIScriptable, LayoutRegistering
    {
        private readonly DwergheimGame dwergheim;
        private readonly UserInterface userInterface;
        private readonly DwergheimCreating factory;
        private readonly SimCreating simFactory;
        private readonly MousePressEventProviding mousePressEventProvider;
        private readonly PeerToPeerNetworking network;
        private readonly TribeStoring tribeStorage;
        private readonly GameStoring gameStorage;
        private readonly DwergheimAudioPlaying audio;
        private readonly KeyboardMapping keyboardMapper;
        /// <summary>
        /// Counts raw stopwatch ticks between running frames. Every waiting branch of Update
        /// restarts it, so the first running frame gets only one frame's ticks and never the time
        /// spent connecting or building the server.
        /// </summary>
        private readonly Stopwatch gameTimer;
        private readonly ClientRenderer clientRenderer;
        private SpriteBatch spriteBatch = null!;
        /// <summary>
        /// Stays null until the server calls CreateClient. CreateLaunchGame sets it back to null so
        /// that the next callback builds a new client and a new HUD for the new server.
        /// </summary>
        private DwergheimClient? client;
        /// <summary>
        /// Stays null until CreateServer runs. While it is null, Update tries to launch a game
        /// again on every frame.
        /// </summary>
        private DwergheimServing? server;
        private Texture2D tileset = null!;
        private Texture2D elevationTileset = null!;
        /// <summary>
        /// OnKeyDown and OnKeyUp fill these lists between frames and UpdateInput empties them. Both
        /// lists are cleared on each focused frame, even when another window kept the keys from
        /// reaching the client.
        /// </summary>
        private List<Keys> keysDown = new();
        private List<Keys> keysUp = new();
        /// <summary>
        /// Built from the keys held in the last keyboard state that was passed to the client. It
        /// keeps its old value while a window above the HUD holds keyboard input.
        /// </summary>
        private ushort activeModifierBits;
        private TexturePackerLoader.SpriteSheet uiTextureAtlas = null!;
        private TexturePackerLoader.SpriteFrame pointer = null!;
        private TexturePackerLoader.SpriteFrame toolPointer = null!;
        private Panel selectionOutline = null!;
        /// <summary>
        /// Holds the drag origin in world pixels, which is the camera origin plus the pointer
        /// position at the start. Because of this the outline stays anchored to the map while the
        /// camera scrolls.
        /// </summary>
        private Point selectionStartPoint;
        /// <summary>
        /// The top-left corner is the mouse position and the size is the game pointer sprite's
        /// size. It is only refreshed when the UI did not handle the mouse move, so otherwise it
        /// keeps the last position over the map.
        /// </summary>
        private Rectangle pointerFrame;
        /// <summary>
        /// Set from the viewport in Initialize and again in OnScreenSizeChanged. The screen field
        /// further down holds the full viewport bounds.
        /// </summary>
        private Point screenSize;
        private const int OpenToolbarButtonSize = 13;
        private const int OpenToolbarVerticalOffset = 10;
        private const int ButtonWidth = 71;
        private const int ButtonHeight = 44;
        private const int Margin = 12;
        private BusyWindow? busyIndicator;
        /// <summary>
        /// SourceTileSize and TilesPerRow are handed to the levels control together with the
        /// tileset. LevelsTileSize, which is 32 / 2 = 16, is the starting row height that
        /// CreateLevelsBar shrinks until the bar fits.
        /// </summary>
        internal const int SourceTileSize = 32;
        internal const int TilesPerRow = 16;
        private const int LevelsTileSize = SourceTileSize / 2;
        /// <summary>
        /// SaveCurrentGame returns one of these three strings. OnQuit and SaveGame compare against
        /// them to decide whether the player may leave or must stay.
        /// </summary>
        internal const string SaveSucceeded = "World & Clan saved OK.";
        internal const string SaveSucceededButTribeDeleted = "World saved, but your clan is no more!";
        internal const string SaveFailed = "Unable to save World & Clan.";
        private const int ToolbarButtonSpacing = 8;
        /// <summary>
        /// Each command maps to a single control. AddKeyboardCommandedLayout overwrites any earlier
        /// entry for the same command, and CreateUI clears the whole map before the HUD is rebuilt.
        /// </summary>
        private readonly Dictionary<KeyboardCommand, KeyboardCommandedControl> keyboardCommandedControls = new();
        private InGameScreen? inGameScreen;
        private LoadGameScreen? loadGameScreen;
        private SaveGameScreen? saveGameScreen;
        private NewWorldScreen? newWorldScreen;
        private Window UI = null!;
        private Toolbar toolbar = null!;
        private Button drawAxisSwitch = null!;
        private Button drawLevelsSwitch = null!;
        private InformationPanel infoPanel = null!;
        private ContextPanel contextPanel = null!;
        private StockpilePanel stockpilePanel = null!;
        private WorkshopPanel workshopPanel = null!;
        private ToolFeedback toolFeedback = null!;
        private CursorFeedback cursorFeedback = null!;
        private MessagesLayout messagesLayout = null!;
        private ControlTip toolTip = null!;
        private LevelsControl levelsPanel = null!;
        private Panel levelsContainer = null!;
        private Legend legend = null!;
        private CelestialClock celestialClock = null!;
        private DateTimeLabel dateTimeLabel = null!;
        private Toolbar gameSpeedToolbar = null!;
        private const int MaxPlaySpeedMultiplier = 8;
        private GroupButton playButton = null!;
        private Label worldNameLabel = null!;
        private Rectangle screen;
        private bool canUserControlPlayback;
        /// <summary>
        /// Frames left in the highlight countdown that GameDidResume starts for a single-tick
        /// advance. UpdateUI counts it down.
        /// </summary>
        private int flashAdvanceOneTickButton;
        private TexturePackerLoader.SpriteFrame bubbleSprite;
        /// <summary>
        /// All three tables are keyed by tool. The detail group slides up when a tool with
        /// materials is picked. Building bars exist only for tools with more than one building.
        /// Material bars exist for every tool in ToolGroup.ToolOptions.
        /// </summary>
        private readonly Dictionary<Models.UserToolId, Layout> toolDetailBars = new();
        private readonly Dictionary<Models.UserToolId, Toolbar> toolBuildingBars = new();
        private readonly Dictionary<Models.UserToolId, Toolbar> toolMaterialBars = new();
        /// <summary>
        /// The detail group that is shown or sliding in. It is null when no group is shown, and it
        /// becomes null at the start of a slide-out rather than at its end.
        /// </summary>
        private Layout? activeToolDetailBars;
        private ShowScriptedUIPanel showScriptableUIPanel = null!;
        private ScriptTaskButton scriptTask = null!;
        private ImageControl storyInProgress = null!;
        private ScriptWaitingForUserButton waitingForUser = null!;
        /// <summary>
        /// LoadContent fills this set from the user options. SaveTribe writes it back over the
        /// stored set each time it runs.
        /// </summary>
        public HashSet<string> UserPersistentScriptFlags { get; private set; } = new();
        /// <summary>
        /// Id lookups used when scripts highlight or hide controls. InitializeButton adds every
        /// button to both tables under its foreground sprite name. A later button with the same
        /// icon replaces the earlier one, and the key keeps its first name even after the button's
        /// icon changes.
        /// </summary>
        private readonly Dictionary<string, Layout> scriptableLayouts = new();
        private readonly Dictionary<string, Button> scriptableButtons = new();

        public Gameplay(
            DwergheimGame dwergheim,
            UserInterface userInterface,
            DwergheimCreating factory,
            MousePressEventProviding mousePressEventProvider,
            PeerToPeerNetworking network,
            TribeStoring tribeStorage,
            GameStoring gameStorage)
            : base(dwergheim)
        {
            this.dwergheim = dwergheim;
            this.userInterface = userInterface;
            this.factory = factory;
            // The sim factory, the audio player and the keyboard mapper are each made once here.
            // Every server and client built later shares them.
            this.simFactory = factory.CreateSimFactory();
            this.audio = factory.GetAudioPlayer();
            this.mousePressEventProvider = mousePressEventProvider;
            this.network = network;
            this.tribeStorage = tribeStorage;
            this.gameStorage = gameStorage;
            this.clientRenderer = new();
            this.keyboardMapper = new KeyboardMapper(factory.CreateOptionsStorage());
            this.gameTimer = new();
        }

        public override void Initialize()
        {
            // The viewport size is read before base.Initialize. For a DrawableGameComponent that
            // call goes on to LoadContent, so anything screen-sized built from there on sees the
            // real size.
            screenSize = GraphicsDevice.Viewport.Bounds.Size;
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            tileset = dwergheim.Tileset;
            elevationTileset = dwergheim.ElevationTileset;

            // Script flags that persist for the user are loaded once per session. Saving later
            // replaces the stored list with this set.
            foreach (var persistentFlag in factory.CreateOptionsStorage().LoadUserOptions().UserPersistentScriptFlags)
            {
                UserPersistentScriptFlags.Add(persistentFlag);
            }

            // Only networked sessions set up the peer server. A local game never updates
            // connectivity and never waits for peers.
            if (!network.IsLocal)
            {
                network.SetupServer();
            }

            // This pushes only the empty root window. The HUD controls are added later by
            // CreateUI, once the server asks for a client.
            LoadUIContent();

            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            // Each frame is in one of three states: still connecting, no server yet, or running.
            // secondsPassed drives the network, the client and the audio, while the server is
            // stepped by stopwatch ticks.
            float secondsPassed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (!network.IsLocal)
            {
                network.UpdateConnectivity(secondsPassed);
            }

            // Until every peer is connected, the frame only shows the busy window and keeps the
            // audio running.
            if (!network.IsLocal && !network.IsNetworkFullyConnected)
            {
                ShowBusy();
                audio.Update();
                gameTimer.Restart();
            }
            else if (server is null)
            {
                // CreateLaunchGame can leave the server null, for example for a host with no
                // stored world. In that case this branch runs again on the next frame.
                CreateLaunchGame();
                audio.Update();
                gameTimer.Restart();
            }
            else
            {
                // Ticks since the previous running frame. The stopwatch is restarted at once so
                // the next frame measures only its own span.
                long ticksPassed = gameTimer.ElapsedTicks;
                gameTimer.Restart();

                // A local game runs at once. A networked server first goes through its start phase
                // through UpdateStartGame until it reports that the game is running.
                if (IsLocal || server.IsGameRunning)
                {
                    // A network client cannot resume a paused host, so it sees the busy window
                    // until the host resumes play.
                    if (!network.IsHost && server.IsPaused)
                    {
                        ShowBusy();
                    }
                    else
                    {
                        HideBusy();
                    }

                    // Input is read before client.Update, so the client works with this frame's
                    // pointer position and modifier bits.
                    UpdateInput();

                    // Don't allow to perform in-game activities if another window is blocking the game screen.
                    if (userInterface.TopWindow() == UI)
                    {
                        // Besides the pointer and the modifiers, the client is told whether the UI
                        // already used the mouse move or the keyboard, so it does not act on the
                        // same input a second time.
                        client!.Update(secondsPassed, new(pointerFrame.X, pointerFrame.Y), activeModifierBits, userInterface.DidHandleMouseMove, userInterface.DidHandleKeyboardInput);
                    }

                    // The server is stepped after the client has queued this frame's commands. The
                    // HUD is then refreshed from the stepped simulation.
                    server.Update(ticksPassed);

                    UpdateUI(server.Simulation);

                    // The map colours are tinted from the simulation's current sunlight value on
                    // every frame.
                    clientRenderer.TintColorPaletteForSunlight(server.Simulation.Sunlight());

                    // The audio gets the camera position, pixel offset, view size, tile size and
                    // axis, plus the share of outdoor and water tiles in the frame. It uses them
                    // to place and mix sound around what is visible.
                    audio.Update(new()
                    {
                        DeltaSeconds = secondsPassed,
                        CameraPosition = client!.ViewRenderPosition,
                        PixelOffset = client.RenderPixelOffset,
                        CameraSize = client.ViewRenderSize,
                        TileSize = client.TileRenderSize,
                        PerFrameOutdoorTilePercentage = server.Simulation.PerFrameOutdoorTilePercentage,
                        PerFrameWaterTilePercentage = server.Simulation.PerFrameWaterTilePercentage,
                        DrawAxis = client.ViewAxis,
                    });
                }
                else
                {
                    server.UpdateStartGame(secondsPassed);
                    audio.Update();
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// The busy window calls this when it is popped. Clearing the reference lets ShowBusy push
        /// a new busy window later; without it ShowBusy would never show one again.
        /// </summary>
        public void OnBusyPopped() => busyIndicator = null;

        internal void OnExit()
        {
            network.Shutdown();
        }

        private void ShowBusy()
        {
            // At most one busy window exists at a time, so calling this on every waiting frame
            // pushes it only once.
            if (busyIndicator is null)
            {
                busyIndicator = new(new(Point.Zero, screenSize), uiTextureAtlas.Sprite("BusyIndicatorLarge"), audio, "Networking...", this);
                userInterface.PushWindow(busyIndicator);
            }
        }

        private void HideBusy()
        {
            // The window is popped only when it is the top window. A window pushed above it stays
            // in place, and the busy window stays under it until it reaches the top.
            if (busyIndicator is not null && userInterface.TopWindow() == busyIndicator)
            {
                userInterface.PopWindow();
            }
        }

        private StoriedTribeState? LocalTribe => tribeStorage.LocalTribe;
        
        private void CreateLaunchGame()
        {
            // Setting the client to null first means the next CreateClient callback builds a fresh
            // client and HUD instead of refreshing the old ones.
            client = null;
            // With a stored world and a stored clan, this peer builds a host simulation from that
            // state, dated from the clan's first story if it has one. A network peer that is not
            // the host builds a server with no simulation. A host without stored state does
            // nothing.
            if (gameStorage.GameState is not null && tribeStorage.LocalTribe is not null)
            {
                var peerId = tribeStorage.LocalTribe.Tribe.OwnerIdentity;
                var dateTime = tribeStorage.LocalTribe.Stories.FirstOrDefault()?.Now;
                var sim = simFactory.CreateHostSimFromState(peerId, dateTime, gameStorage.GameState, this, audio);
                CreateGame(sim, gameStorage.GameState);
            }
            else if (!network.IsHost)
            {
                CreateClientGame();
            }
        }

        private void CreateClientGame()
        {
            CreateServer(null);
        }

        private void CreateGame(SimUpdating? sim, SimState simState)
        {
            // Every new server gets the local clan. Spawning happens only when no peers are
            // connected.
            CreateServer(sim);
            server!.AddTribe(LocalTribe!.Tribe);

            if (network.PeerCount == 0)
            {
                // Pausing first makes OnPlayButton take its paused branch. Play then starts at
                // speed 1 with a fade-in instead of doubling whatever speed the new server had.
                server.SpawnTribes(LocalTribe.Stories, simState);
                if (!server.IsPaused)
                {
                    ((GameControlling)server).TogglePause();
                }
                OnPlayButton(null);
                gameSpeedToolbar.SelectButton(2); // select the play button
            }
        }

        private void CreateServer(SimUpdating? sim)
        {
            // A world loaded or made in play replaces the one whose music and ambience still loop.
            audio.StopAllSounds();
            // Scripts are read from a Scripts folder under the content root directory.
            string scriptDir = Path.Combine(dwergheim.Content.RootDirectory, "Scripts");
            ScriptRunning scriptRunner = factory.CreateScriptRunner(scriptDir);
            // The last argument is true for local games and for hosts, and false for network
            // clients.
            server = factory.CreateDwergheimServerWithLocalTribe(
                sim,
                simFactory,
                scriptRunner,
                LocalTribe!,
                network,
                this,
                audio,
                IsLocal || network.IsHost);

            // Tell the network to start pumping data to the server
            network.DataReceiver = server;
        }

        /// <summary>
        /// A network client can never start, load or save a game. Loading also needs an existing
        /// clan and at least one save file, and saving needs a clan.
        /// </summary>
        public bool CanStartNewGame
        {
            get
            {
                return !IsNetworkClient;
            }
        }

        public bool CanLoadGame
        {
            get
            {
                return !IsNetworkClient && DoesTribeExist && IsSaveGamePresent;
            }
        }

        public bool CanSaveGame
        {
            get
            {
                return !IsNetworkClient && DoesTribeExist;
            }
        }

        private bool IsNetworkGame => network.IsNetworkGame;

        private bool IsNetworkClient => IsNetworkGame && !network.IsHost;

        private bool IsLocal => network.IsLocal;

        private bool DoesTribeExist => tribeStorage?.DoesTribeExist ?? false;

        /// <summary>
        /// Each read enumerates the save file listing again.
        /// </summary>
        private bool IsSaveGamePresent => Files.SaveGameFiles().Count() > 0;

        public void OnResume()
        {
            // Resumes only when the server is paused, because TogglePause flips the state and
            // would pause a running game.
            if (server!.IsPaused)
            {
                server.TogglePause();
            }
        }

        public void OnSave()
        {
            // Each call builds a new save screen over a listing of the save directory. That screen
            // calls back into SaveGame and SanitiseFilename.
            saveGameScreen = new(this, new GameFileLister(Files.SaveDirectory()), screenSize, userInterface, uiTextureAtlas, audio);
            userInterface.PushWindow(saveGameScreen);
        }

        public void OnSaveTribe()
        {
            SaveTribe();
        }

        public void OnLoad()
        {
            // Loading another world is blocked while the story-in-progress icon is shown on the
            // HUD.
            if (IsStoryInProgress())
            {
                inGameScreen!.ShowModalMessage("You cannot move to a new world while a story is in progress. Please finish the current story or create a new clan.");
            }
            else
            {
                loadGameScreen = new(this, new GameFileLister(Files.SaveDirectory()), screenSize, userInterface, uiTextureAtlas, audio);
                userInterface.PushWindow(loadGameScreen);
            }
        }

        public void OnNewGame()
        {
            if (IsStoryInProgress())
            {
                inGameScreen!.ShowModalMessage("You cannot move to a new world while a story is in progress. Please finish the current story or create a new clan.");
            }
            else
            {
                // The handler gets the local owner identity, the first story's date and the
                // rendering resources it needs to draw previews. Through NewWorldReceiver it calls
                // back into IsValidWorld, ShowPreview and OnNewWorldContinue.
                var newWorldHandler = new NewWorldHandler(new()
                {
                    ElevationTileset = elevationTileset,
                    GraphicsDevice = GraphicsDevice,
                    LocalPeerId = tribeStorage.LocalTribe!.Tribe.OwnerIdentity,
                    LogStorage = new LogStorage(),
                    NewWorldReceiver = this,
                    SimFactory = simFactory,
                    SpriteBatch = spriteBatch,
                    StoryDate = tribeStorage.LocalTribe.Stories[0].Now,
                    Tileset = tileset,
                    UpdateActioner = dwergheim,
                });
                newWorldScreen = new(newWorldHandler, screenSize, userInterface, uiTextureAtlas, audio);
                userInterface.PushWindow(newWorldScreen);
                // The first preview is requested only after the screen is on the window stack.
                newWorldScreen.UpdatePreview();
            }
        }

        public void OnOptions()
        {
            // The options screen gets the keyboard mapper, so saving a mapping there leads to
            // OnKeyboardMappingSaved.
            var screen = new OptionsScreen(this, keyboardMapper, screenSize, userInterface, uiTextureAtlas, audio, dwergheim.graphicsManager, factory.GetAnalytics(), factory.CreateOptionsStorage());
            userInterface.PushWindow(screen);
        }

        public void OnQuit()
        {
            // With a world running, quitting saves first. The player leaves only when the world
            // was saved; any other result is shown in a modal and play goes on.
            if (server!.Simulation is not null)
            {
                string result = SaveCurrentGame(null);
                if (result == SaveSucceeded ||
                    result == SaveSucceededButTribeDeleted)
                {
                    Quit();
                }
                else
                {
                    inGameScreen!.ShowModalMessage(result);
                }
            }
            else
            {
                Quit();
            }
        }

        private void Quit()
        {
            // Network shutdown comes before the game is told to leave gameplay.
            network.Shutdown();
            (Game as DwergheimGame)!.QuitGameplay();
        }

        private string SaveTribe()
        {
            // The persistent script flags are written into the user options as a full replacement,
            // and then the clan is saved. The return value is the clan storage's own message,
            // which callers compare with literal strings such as "Clan saved OK.".
            var options = factory.CreateOptionsStorage();
            var userOptions = options.LoadUserOptions();
            var tribe = server!.LocalTribeStateForSave();
            userOptions.UserPersistentScriptFlags.Clear();
            userOptions.UserPersistentScriptFlags.AddRange(UserPersistentScriptFlags);
            options.SaveUserOptions(userOptions);
            return tribeStorage.SaveTribe(tribe);
        }

        public void LoadGame(string filename)
        {
            // The current clan is saved before the world is switched. If storage reports that the
            // clan no longer exists, the only choice offered is to quit.
            var saveTribeResult = SaveTribe();

            if (saveTribeResult == "Your clan is no more! Create a new one.")
            {
                var action = new ModalAction("OK", Quit);
                loadGameScreen!.ShowModalOptions("Your clan is no more! Create a new one.", action);
            }
            else
            {
                var loadResult = gameStorage.LoadGame(filename);

                // World and clan results are shown together in one modal. OK pops one window and
                // relaunches only when the world reports "World loaded OK." and the clan reports
                // "Clan saved OK.".
                var action = new ModalAction("OK", () =>
                {
                    userInterface.PopWindow();

                    if (loadResult == "World loaded OK." &&
                        saveTribeResult == "Clan saved OK.")
                    {
                        CreateLaunchGame();
                    }
                });

                loadGameScreen!.ShowModalOptions(loadResult + " " + saveTribeResult, action);
            }
        }

        public void SaveGame(string filename)
        {
            // The typed name is turned into a full save path with the save extension before any
            // writing.
            var gameFilename = Files.NameToSavePathWithExtension(filename);

            string result = SaveCurrentGame(gameFilename);

            if (result == SaveSucceeded)
            {
                // On a full success, OK pops two windows off the stack. A saved world whose clan
                // is gone leaves quitting as the only choice. Any other result is shown as a plain
                // message.
                var action = new ModalAction("OK", () =>
                {
                    userInterface.PopWindow();
                    userInterface.PopWindow();
                });

                saveGameScreen!.ShowModalOptions(result, action);
            }
            else if (result == SaveSucceededButTribeDeleted)
            {
                var action = new ModalAction("OK", Quit);
                saveGameScreen!.ShowModalOptions(SaveSucceededButTribeDeleted, action);
            }
            else
            {
                saveGameScreen!.ShowModalMessage(result);
            }
        }

        public string SanitiseFilename(string filename)
        {
            // Removes each character that .NET lists as invalid in a path. That list depends on
            // the operating system: "a|b" becomes "ab" on Windows but stays unchanged on Linux,
            // where only the null character is listed.
            foreach (char invalidChar in Path.GetInvalidPathChars())
            {
                filename = filename.Replace(invalidChar.ToString(), "");
            }

            return filename;
        }

        public void OnKeyboardMappingSaved()
        {
            // The client gets the new bindings first. Then each registered HUD control gets its
            // new primary keys, so the key hints it shows match the mapping.
            client!.AssignKeyBindings(keyboardMapper.KeyBindings());
            foreach (var commandedControl in keyboardCommandedControls)
            {
                var command = commandedControl.Key;
                var keys = keyboardMapper.GetPrimaryKeys(command);
                commandedControl.Value.ReplaceKeys(keys);
            }
        }

        public void OnScreenSizeChanged()
        {
            // All windows are discarded, open menus included, and a new root window of the new
            // size is pushed. The world is saved, then a new server and client are launched so
            // every layout is rebuilt at the new size. The in-game menu is reopened, which pauses
            // the game.
            screen = GraphicsDevice.Viewport.Bounds;
            screenSize = screen.Size;

            userInterface.PopAllWindows();

            UI = new(new(0, 0, screen.Width, screen.Height), audio);
            userInterface.PushWindow(UI);

            SaveCurrentGame(null);

            CreateLaunchGame();
            ShowInGameScreen();
        }

        private string SaveCurrentGame(string? filename)
        {
            // This needs a running simulation. A null filename, as passed on quit and resize, goes
            // straight to game storage.
            var simState = server!.Simulation!.StateForSave();
            var result = gameStorage.SaveGame(simState, filename);

            var options = factory.CreateOptionsStorage();

            string result2 = SaveTribe();

            // Records how the next session should continue. A local game stores its save file
            // name.
            if (network.IsLocal)
            {
                options.SaveContinueOptions(new()
                {
                    Type = ContinueType.LocalGame,
                    FileName = gameStorage.CurrentGameFileName,
                });
            }
            else if (network.IsNetworkGame)
            {
                // A host stores the file to reopen. A LAN client stores the host address to
                // reconnect to. A cloud client stores nothing.
                if (network.IsHost)
                {
                    options.SaveContinueOptions(new()
                    {
                        Type = ContinueType.NetworkHost,
                        FileName = gameStorage.CurrentGameFileName,
                    });
                }
                else if (!network.IsClientCloudGame)
                {
                    options.SaveContinueOptions(new()
                    {
                        Type = ContinueType.NetworkClient,
                        LanHostIpAddress = network.HostIpAddress,
                    });
                }
            }

            // A world saved with a saved clan counts as success. A world saved while the clan is
            // gone gets its own result. Every other combination, including any failed world save,
            // returns SaveFailed.
            if (result == "World saved OK." &&
                result2 == "Clan saved OK.")
            {
                return SaveSucceeded;
            }

            if (result == "World saved OK." &&
                result2 == "Your clan is no more! Create a new one.")
            {
                return SaveSucceededButTribeDeleted;
            }

            return SaveFailed;
        }

        internal void OnMouseMovedOutside(Point point)
        {
            // Clamps the point into the window. On a 1280 by 720 screen, x = 1300 becomes 1279 and
            // y = -5 becomes 0.
            var x = MathHelper.Clamp(point.X, 0, screenSize.X - 1);
            var y = MathHelper.Clamp(point.Y, 0, screenSize.Y - 1);
            Mouse.SetPosition(x, y);
        }

        internal void OnKeyDown(Keys key)
        {
            // Presses are only queued here. They reach the client in the next UpdateInput, and
            // only when the HUD window is on top.
            keysDown.Add(key);
        }

        internal void OnKeyUp(Keys key)
        {
            keysUp.Add(key);
        }

        private void UpdateInput()
        {
            // Input is read only while the game window has focus. Without focus nothing is
            // cleared, so queued keys wait for the next focused frame.
            if (Game.IsActive)
            {
                var currentKeyboardState = Keyboard.GetState();

                // Don't allow to perform in-game activities if another window is blocking the game screen.
                if (!userInterface.DidHandleKeyboardInput && userInterface.TopWindow() == UI)
                {
                    UpdateKeyboardInput(currentKeyboardState);
                }

                // The queues are cleared even when the keys were not forwarded. Presses made while
                // a menu was on top are dropped, not replayed later.
                keysDown.Clear();
                keysUp.Clear();

                // Get the current state
                var mouseState = Mouse.GetState();

                if (!userInterface.DidHandleMouseMove)
                {
                    // Only a mouse move the UI did not take moves the in-game pointer and the
                    // selection outline.
                    pointerFrame = new(mouseState.Position, pointer.SourceRectangle.Size);

                    if (selectionOutline.Visible)
                    {
                        // The camera origin in world pixels is the view position times the tile
                        // size, plus the pixel offset. Subtracting it from the stored start turns
                        // the drag origin back into screen space for the current camera.
                        var startLocation = client!.ViewRenderPosition * client.TileSize;
                        if (client.ViewAxis == ViewAxis.Elevation)
                        {
                            // In elevation view the depth axis is flipped and moved into Y, so
                            // that the origin matches the axes the elevation view is drawn in.
                            startLocation = new(startLocation.X, server!.Simulation!.Size.Depth - startLocation.Z, startLocation.Y);
                        }
                        startLocation += client.PixelOffset;
                        // Example: the start was stored as (120, 80) and the origin is now (110,
                        // 50), so the start renders at (10, 30). With the pointer at (60, 70) the
                        // outline is left 10, top 30, width 50, height 40, whichever way the drag
                        // went.
                        var renderStartPoint = new Point(selectionStartPoint.X - startLocation.X, selectionStartPoint.Y - startLocation.Y);
                        var left = Math.Min(pointerFrame.X, renderStartPoint.X);
                        var top = Math.Min(pointerFrame.Y, renderStartPoint.Y);
                        var width = Math.Abs(pointerFrame.X - renderStartPoint.X);
                        var height = Math.Abs(pointerFrame.Y - renderStartPoint.Y);

                        selectionOutline.Frame = new(left, top, width, height);
                    }
                }

                if (!userInterface.DidHandleMouseButtons)
                {
                    // The provider gives a (current, previous) pair. Null means there is no state
                    // to compare this frame, so no button edges are sent.
                    var mouseEvent = mousePressEventProvider.MouseStates;
                    if (mouseEvent is not null)
                    {
                        var (current, previous) = mouseEvent;

                        UpdateMouseButtonPresses(current, previous);
                    }
                }
            }
        }

        private void UpdateKeyboardInput(KeyboardState currentKeyboardState)
        {
            // Held keys are cast to the game's key type, and visually similar keys are folded
            // together before the modifier bits are taken. Modifiers come from everything held;
            // commands come only from queued presses.
            var keysPressed = currentKeyboardState.GetPressedKeys().Cast<Keys>().ReinterpretVisuallySimilarKeys();
            activeModifierBits = keysPressed.GetModifierKeyBits();

            foreach (var key in keysDown)
            {
                // When a press maps to a command with a registered HUD control, that control
                // flashes so the player sees which button the key stood for.
                var command = client!.KeyPressed(key, activeModifierBits);
                if (command.HasValue && keyboardCommandedControls.TryGetValue(command.Value, out var control))
                {
                    control.Flash();
                }
            }

            foreach (var key in keysUp)
            {
                client!.KeyReleased(key, activeModifierBits);
            }
        }

        private void UpdateMouseButtonPresses(MouseState current, MouseState previous)
        {
            // Clicks use pointerFrame and not the raw mouse state, so they land where the in-game
            // pointer was last drawn.
            var mousePosition = new System.Drawing.Point(pointerFrame.X, pointerFrame.Y);

            if (current.ScrollWheelValue != previous.ScrollWheelValue)
            {
                // Delta is previous minus current. A wheel value rising from 0 to 120 sends -120
                // to the client.
                var delta = previous.ScrollWheelValue - current.ScrollWheelValue;
                client!.MouseWheelScrolled(delta, activeModifierBits);
            }

            // Press and release are found as edges between the two states. A button held across
            // both frames sends nothing.
            if (previous.LeftButton == ButtonState.Released && current.LeftButton == ButtonState.Pressed)
            {
                client!.LeftMouseButtonPressed(mousePosition);
            }
            else if (previous.LeftButton == ButtonState.Pressed && current.LeftButton == ButtonState.Released)
            {
                client!.LeftMouseButtonReleased(mousePosition);
            }

            if (previous.RightButton == ButtonState.Released && current.RightButton == ButtonState.Pressed)
            {
                client!.RightMouseButtonPressed(mousePosition);
            }
            else if (previous.RightButton == ButtonState.Pressed && current.RightButton == ButtonState.Released)
            {
                client!.RightMouseButtonReleased(mousePosition);
            }
        }

        /// <summary>
        /// A world passes if the clan already has script states, or if it has more than one
        /// segment, the 3x3 spawn area the title asks for and a reachable spawn edge. When it
        /// fails, a new seed is written back through ref so the caller can retry.
        /// </summary>
        public bool IsValidWorld(SimUpdating sim, ref int seed)
        {
            var isLocalDefaultStartArea = tribeStorage.LocalTribe!.Tribe.ScriptStates.Count > 0;
            var isStartAreaPresent = sim.Scriptable.SegmentCount > 1;
            var hasMarkableArea = sim.Scriptable.HasMarkableArea(Models.UserToolId.MARK_SPAWN, TerrainFlags.DEEP_WATER, 3, 3);
            var hasAccessibleEdge = sim.Scriptable.DefaultSpawnHasAccessibleEdge();

            var isValid = isLocalDefaultStartArea || (isStartAreaPresent && hasMarkableArea && hasAccessibleEdge);

            if (!isValid)
            {
                // The retry seed comes from the open new-world screen, so this callback needs that
                // screen to exist.
                seed = newWorldScreen!.GenerateNewSeed();
                Log.Debug("Invalid world seed: " + seed);
            }

            return isValid;
        }

        public void ShowPreview(Texture2D texture)
        {
            newWorldScreen!.ShowPreview(texture);
        }

        public void OnNewWorldContinue(SimState simState)
        {
            // The clan is saved before the new world becomes the current game. The new-world
            // screen is popped and its reference cleared before the launch builds the new server.
            SaveTribe();

            gameStorage.SetNewGame(simState);
            userInterface.PopWindow();
            newWorldScreen = null;
            CreateLaunchGame();
        }

        public void ShowNextSeedPreview()
        {
            newWorldScreen!.GenerateNewSeed();
            newWorldScreen.UpdatePreview();
        }

        internal void EndUpdateViewModels()
        {
            // Forwarded only once drawing is possible, so the client is never called before it
            // exists.
            if (IsReadyToDraw())
            {
                client!.EndUpdateViewModels();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Before the game runs or the HUD exists, only the base component draws.
            if (!IsReadyToDraw())
            {
                base.Draw(gameTime);
                return;
            }

            // The renderer draws the map with both tilesets. Job bubbles and the two pointers are
            // then drawn in one alpha-blended batch on top of it.
            clientRenderer.Draw(spriteBatch, client!, tileset, elevationTileset);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, null, null, null);

            DrawJobIndicatorSprites();

            if (!userInterface.DidHandleMouseMove)
            {
                // The tool icon sits 7 pixels right of and below the pointer and is drawn first,
                // so the main pointer covers it where they overlap.
                var toolViewPointer = new Rectangle(pointerFrame.X + 7, pointerFrame.Y + 7, toolPointer.SourceRectangle.Width, toolPointer.SourceRectangle.Height);
                spriteBatch.Draw(toolPointer.Texture, toolViewPointer, toolPointer.SourceRectangle, Color.White);

                spriteBatch.Draw(pointer.Texture, pointerFrame, pointer.SourceRectangle, Color.White);
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }

        internal void DidFinishDrawingViewModels()
        {
            if (IsReadyToDraw())
            {
                client!.DidFinishDrawingViewModels();
            }
        }

        private bool IsReadyToDraw()
        {
            // toolPointer is only set in CreateUI, so a non-null value means the HUD exists.
            return (IsLocal || server?.IsGameRunning == true) &&
                client is not null &&
                toolPointer is not null;
        }

        private void DrawJobIndicatorSprites()
        {
            // Each particle draws a thought bubble and then its job icon. For a 24 by 20 bubble at
            // particle (100, 100), the bubble rectangle starts at (82, 87) and the icon at (88,
            // 90), with the icon sized from the particle and both faded by its alpha.
            foreach (var location in client!.JobIndicatorParticles.Keys)
            {
                foreach (var particle in client.JobIndicatorParticles[location])
                {
                    string spriteId = JobIndicatorIcons.Icons[particle.SpriteId];
                    var jobIndicatorSprite = uiTextureAtlas.Sprite(spriteId);

                    int width = bubbleSprite.SourceRectangle.Width;
                    int height = bubbleSprite.SourceRectangle.Height;
                    spriteBatch.Draw(bubbleSprite.Texture,
                        new Rectangle((int)(particle.X - 6 - (width / 2)), (int)(particle.Y - 3 - (height / 2)), width, height),
                        bubbleSprite.SourceRectangle, Color.White * particle.Alpha);

                    spriteBatch.Draw(jobIndicatorSprite.Texture,
                        new Rectangle((int)(particle.X - (width / 2)), (int)(particle.Y - (height / 2)), (int)particle.Width, (int)particle.Height),
                        jobIndicatorSprite.SourceRectangle, Color.White * particle.Alpha);
                }
            }
        }

        private List<ThingId> selectedAgents = new();
        /// <summary>
        /// The first selected agent is the one the legend shows. Setting it replaces the whole
        /// selection, and 0 leaves the selection empty.
        /// </summary>
        private ThingId legendAgentId
        {
            get => selectedAgents.FirstOrDefault();
            set
            {
                selectedAgents.Clear();

                if (value != 0)
                {
                    selectedAgents.Add(value);
                }
            }
        }

        private void UpdateUI(SimReadable sim)
        {
            // Refreshes the world information under the cursor before moving the feedback labels
            // to the pointer.
            RefreshInformationAtCursor();

            if (!userInterface.DidHandleMouseMove)
            {
                if (toolFeedback.Visible)
                {
                    toolFeedback.FollowPointer(pointerFrame);
                }

                if (cursorFeedback.Visible)
                {
                    cursorFeedback.FollowPointer(pointerFrame);
                }
            }

            // GameDidResume sets 9. The button is highlighted while the value goes from 9 down to
            // 2, which is eight frames, and is set back to normal when it reaches 1.
            if (flashAdvanceOneTickButton >= 2)
            {
                gameSpeedToolbar.Buttons()[1].State = ControlState.Highlighted;
                flashAdvanceOneTickButton--;
            }
            else if (flashAdvanceOneTickButton == 1)
            {
                gameSpeedToolbar.Buttons()[1].State = ControlState.Normal;
                flashAdvanceOneTickButton--;
            }

            UpdateLegend(sim);

            var timeDisplay = sim.TimeDisplay();
            dateTimeLabel.Update(timeDisplay);
            celestialClock.Update(timeDisplay);
        }

        private void UpdateLegend(SimReadable sim)
        {
            // The agent list in the legend is rebuilt only when the simulation reports a change in
            // the number of agents.
            if (sim.DidAgentCountChange)
            {
                RefreshLegendForChangesInAgents(sim);
            }

            // An id of 0 means no agent is shown, so the per-agent display is skipped. Job and
            // injury indicators still update.
            if (legendAgentId != 0)
            {
                LegendDisplay display = sim.AgentLegend(legendAgentId);
                legend.Update(display, server!);
            }

            legend.UpdateJobIndicators(sim.AgentJobIndicators);
            legend.UpdateInjuryIndicators(sim.InjuredAgents);
        }

        private void LoadUIContent()
        {
            // Sets up the UI sprite atlas, the default pointer and the root window. The HUD
            // controls themselves wait for CreateUI.
            screen = GraphicsDevice.Viewport.Bounds;

            uiTextureAtlas = dwergheim.UiSpriteSheet;
            userInterface.Pointer = uiTextureAtlas.Sprite("IconPointer");

            UI = new(new(0, 0, screen.Width, screen.Height), audio);
            userInterface.PushWindow(UI);
        }

        private void CreateUI(bool isLocal, bool isHost, Func<SimReadable> sim)
        {
            // Removing index 0 until none are left empties the root without changing the list
            // while looping over it.
            while (UI.Children.Count > 0)
            {
                UI.Children[0].RemoveFromParent();
            }
            keyboardCommandedControls.Clear();

            // The order matters. The tooltip comes first because most controls take it. The
            // information panel comes before the playback toolbar and the levels bar, which read
            // its frame. The legend comes before the message label and the script widgets, and the
            // axis switch before the levels bar.
            CreateToolTip();
            CreateUserToolsToolbar();
            CreateBuildingAndMaterialToolbars();
            CreateInformationPanel(sim);
            CreateGameSpeedToolbar(sim, isLocal, isHost);
            CreateContextPanel();
            CreateStockpilePanel(sim);
            CreateWorkshopPanel();
            CreateToolFeedback();
            CreateCursorFeedback();
            CreateLegend(sim);
            CreateMessageLabel();
            CreateTimeAndWorldNamePanel();
            CreateDrawAxesSwitch();
            CreateDrawLevelsSwitch();
            CreateLevelsBar(sim().Size.Depth, false);
            CreateMenuButton();
            CreateZoomButtons();

            // Setting the pointers here is what makes IsReadyToDraw true.
            bubbleSprite = uiTextureAtlas.Sprite("ThoughtBubble");

            pointer = uiTextureAtlas.Sprite("IconGamePointer");
            toolPointer = uiTextureAtlas.Sprite("IconToolView");

            // The outline is made once but is only added to the root while a drag is shown. It
            // takes no interaction.
            selectionOutline = new()
            {
                Texture = uiTextureAtlas.NinePatch("SelectionOutline"),
                InteractionEnabled = false,
                Visible = false,
            };

            // The toolbar exists now, so its tool ids can be passed to the simulation.
            UpdateAvailableTools();

            CreateShowUIPanel();
            CreateScriptTask();
            CreateScriptWaitingForUser();
            CreateStoryInProgressPanel();
            // Restacking comes last, after the script widgets have been created.
            BringImportantPanelsToFront();
        }

        private void BringImportantPanelsToFront()
        {
            // Call this after adding children to the root. Script prompts, the editors and the
            // tips are raised, while tool feedback and the information panel are sent behind the
            // rest of the HUD.
            UI.BringChildToFront(scriptTask);
            UI.BringChildToFront(waitingForUser);
            UI.BringChildToFront(stockpilePanel);
            UI.BringChildToFront(workshopPanel);
            UI.BringChildToFront(contextPanel);
            UI.BringChildToFront(toolTip);
            UI.BringChildToFront(cursorFeedback);
            UI.SendChildToBack(toolFeedback);
            UI.SendChildToBack(infoPanel);
        }

        private void CreateToolTip()
        {
            // The tooltip starts hidden. Controls get it through their Tip property and show it on
            // hover.
            toolTip = new(new(8, -12), screenSize)
            {
                Texture = uiTextureAtlas.NinePatch("ScrollBarBackground"),
                Visible = false,
            };
            UI.AddChild(toolTip);
        }

        private void CreateUserToolsToolbar()
        {
            var buttonHeight = ButtonHeight;
            var buttonWidth = ButtonWidth;
            // Each button takes its height plus the spacing. Ten tools at 44 + 8 give 520 pixels,
            // so on a 720 pixel screen y = 100. CenterYInParent re-centres the bar after it is
            // added, since centring needs a parent.
            var toolbarHeight = ToolGroup.Tools.Count * (buttonHeight + ToolbarButtonSpacing);
            var y = (screen.Height - toolbarHeight) / 2;
            var margin = Margin;
            var toolbarOrigin = new Point(margin, y);
            toolbar = new(new(toolbarOrigin.X, toolbarOrigin.Y, 0, ButtonHeight),
                new LinearLayoutStrategy(Orientation.Vertical, ToolbarButtonSpacing, Direction.After))
            {
                BackgroundColor = Color.Transparent,
            };

            foreach (var toolId in ToolGroup.Tools)
            {
                var button = CreateToolButton(toolId, SelectTool, 0, 0);

                if (toolId.IsKeyboardTool())
                {
                    var command = toolId.FromUserToolId();
                    AddKeyboardCommandedLayout(command, button);
                }

                // Hovering a tool shows its information with the building and material the client
                // currently has for that tool.
                button.OnCursorEnteredAction += (GroupButton btn) =>
                {
                    var toolId = (Models.UserToolId)btn.Tag!;
                    infoPanel.UpdateToolInfo(ToolInformation.ForTool(toolId, client!.GetToolBuilding(toolId), client.GetToolMaterial(toolId)));
                };

                toolbar.Add(button);
            }

            // The first tool button starts selected.
            toolbar.Buttons()[0].State = ControlState.Selected;

            UI.AddChild(toolbar);

            toolbar.CenterYInParent();
        }

        private void CreateBuildingAndMaterialToolbars()
        {
            foreach (var (toolId, options) in ToolGroup.ToolOptions)
            {
                Toolbar? buildingBar = null;
                // A building bar exists only when there is a choice of buildings. A single
                // building is set on the client directly, and a tool with none gets no building.
                if (options.Buildings.Count > 1)
                {
                    buildingBar = new(new(Point.Zero, new(ButtonWidth, ButtonHeight)),
                        new LinearLayoutStrategy(Orientation.Horizontal, ToolbarButtonSpacing, Direction.After))
                    {
                        BackgroundColor = Color.Transparent,
                    };

                    foreach (var building in options.Buildings)
                    {
                        // The click handler reads the tool's current material when it runs, so
                        // switching buildings keeps whatever material is selected.
                        var buildingButton = new GroupButton(
                            new(0, 0, ButtonWidth, ButtonHeight),
                            _ => OnToolBuildingButton(toolId, building, client!.GetToolMaterial(toolId)))
                        { Tag = (int)building };

                        InitializeButton(buildingButton, Things.ButtonIconFor(building), Words.NameOf(building));

                        if (KeyboardCommandExtensions.IsKeyboardTool(toolId, building))
                        {
                            var command = KeyboardCommandExtensions.FromUserToolId(toolId, building);
                            AddKeyboardCommandedLayout(command, buildingButton);
                        }

                        buildingButton.OnCursorEnteredAction += (GroupButton btn) =>
                        {
                            infoPanel.UpdateToolInfo(ToolInformation.ForTool(toolId, building, client!.GetToolMaterial(toolId)));
                        };

                        buildingBar.Add(buildingButton);
                    }

                    // The first listed building is selected on the bar and on the client, so they
                    // agree from the start.
                    buildingBar.SelectButton((int)options.Buildings.First());
                    client!.SetToolBuilding(toolId, options.Buildings.First());
                    toolBuildingBars[toolId] = buildingBar;
                }
                else if (options.Buildings.Count == 1)
                {
                    client!.SetToolBuilding(toolId, options.Buildings[0]);
                }

                // A material bar is made and stored for every tool. It is only shown as part of a
                // detail group when the tool has at least one material option.
                var materialBar = new Toolbar(new(Point.Zero, new(ButtonWidth, ButtonHeight)),
                    new LinearLayoutStrategy(Orientation.Horizontal, ToolbarButtonSpacing, Direction.After))
                {
                    BackgroundColor = Color.Transparent,
                };

                foreach (var materialOptions in options.MaterialOptions)
                {
                    var materialButton = new GroupButton(
                        new(0, 0, ButtonWidth, ButtonHeight),
                        _ => OnToolMaterialButton(toolId, client!.GetToolBuilding(toolId), materialOptions.Material))
                    { Tag = (int)materialOptions.Material };

                    InitializeButton(materialButton, Things.ButtonIconFor(materialOptions.Material), materialOptions.Description);
                    materialButton.OnCursorEnteredAction += (GroupButton btn) =>
                    {
                        infoPanel.UpdateToolInfo(ToolInformation.ForTool(toolId, client!.GetToolBuilding(toolId), (ThingId)btn.Tag!));
                    };

                    materialBar.Add(materialButton);
                }

                toolMaterialBars[toolId] = materialBar;

                // A tool with buildings but no material options gets no detail group, so its
                // building bar is never shown.
                if (options.MaterialOptions.Count > 0)
                {
                    var detailsGroup = new LinearLayout(Orientation.Vertical, ToolbarButtonSpacing);
                    if (buildingBar is not null)
                        detailsGroup.AddChild(buildingBar);
                    detailsGroup.AddChild(materialBar);

                    // The first material is selected on both the bar and the client.
                    materialBar.SelectButton((int)options.MaterialOptions.First().Material);
                    client!.SetToolMaterial(toolId, options.MaterialOptions.First().Material);
                    toolDetailBars[toolId] = detailsGroup;
                }
            }
        }

        private void OnToolBuildingButton(Models.UserToolId toolId, ThingId building, ThingId material)
        {
            client!.SetToolBuilding(toolId, building);
            // Re-selecting through SelectToolBuilding checks material compatibility again and can
            // move the material selection.
            SelectToolBuilding(toolId, building);
            infoPanel.UpdateToolInfo(ToolInformation.ForTool(toolId, building, client.GetToolMaterial(toolId)));
        }

        private void OnToolMaterialButton(Models.UserToolId toolId, ThingId building, ThingId material)
        {
            client!.SetToolMaterial(toolId, material);
            infoPanel.UpdateToolInfo(ToolInformation.ForTool(toolId, building, material));
        }

        private void CreateDrawAxesSwitch()
        {
            int margin = Margin;
            // Two buttons in from the right edge. On a 1280 pixel screen: 1280 - 12 - 71 - 8 - 71
            // = 1118. The depth switch sits at 1280 - 12 - 71 = 1197.
            int x = screenSize.X - margin - ButtonWidth - ToolbarButtonSpacing - ButtonWidth;
            var frame = new Rectangle(x, margin, ButtonWidth, ButtonHeight);
            drawAxisSwitch = new Button(frame, _ => SwitchDrawAxis());
            InitializeButton(drawAxisSwitch, "IconViewAxisPlan", "Plan");
            AddKeyboardCommandedLayout(KeyboardCommand.DrawElevation, drawAxisSwitch);

            UI.AddChild(drawAxisSwitch);
        }

        private void CreateDrawLevelsSwitch()
        {
            int margin = Margin;
            int x = screenSize.X - margin - ButtonWidth;
            var frame = new Rectangle(x, margin, ButtonWidth, ButtonHeight);
            drawLevelsSwitch = new Button(frame, _ => SwitchDrawLevels());
            InitializeButton(drawLevelsSwitch, "IconViewLevelsDepth", "Depth");
            AddKeyboardCommandedLayout(KeyboardCommand.DrawDepth, drawLevelsSwitch);

            UI.AddChild(drawLevelsSwitch);
        }

        private void CreateMenuButton()
        {
            var frame = new Rectangle(Margin, Margin, ButtonWidth, ButtonHeight);
            var button = new Button(frame, _ => ShowInGameScreen());
            InitializeButton(button, "IconMenu", "Menu");
            AddKeyboardCommandedLayout(KeyboardCommand.MenuScreen, button);
            UI.AddChild(button);
        }

        private void CreateZoomButtons()
        {
            // The menu button ends at 12 + 71 = 83, so the first zoom button starts at 91 after
            // the 8 pixel spacing. The next one is 71 + 8 = 79 further along, at 170.
            var x = 91;
            createZoomButton(x, _ => client!.ZoomOut(), "IconZoomOut", "Zoom Out", KeyboardCommand.ZoomOut);
            x += 79;
            createZoomButton(x, _ => client!.ZoomIn(), "IconZoomIn", "Zoom In", KeyboardCommand.ZoomIn);

            void createZoomButton(int x, ButtonTriggerHandler handler, string icon, string tipText, KeyboardCommand command)
            {
                var frame = new Rectangle(x, Margin, ButtonWidth, ButtonHeight);
                var button = new Button(frame, handler);
                InitializeButton(button, icon, tipText);
                AddKeyboardCommandedLayout(command, button);
                UI.AddChild(button);
            }
        }

        private void CreateGameSpeedToolbar(Func<SimReadable> sim, bool isLocal, bool isHost)
        {
            // The date label sits above the playback row. On a 720 pixel screen: 720 - 12 - 44 - 7
            // - 15 = 642.
            var dateY = screen.Height - Margin - ButtonHeight - 7 - 15;
            var dateWidth = infoPanel.Frame.Left - Margin;
            dateTimeLabel = new(new(14, dateY), dateWidth);
            var dateX = infoPanel.Frame.Left - Margin - dateTimeLabel.Frame.Width;
            var datePosition = new Point(dateX, dateY);
            dateTimeLabel.Frame = new(datePosition, dateTimeLabel.Size);
            UI.AddChild(dateTimeLabel);

            // This must be set before the playback buttons are created, because
            // CreatePlaybackButton reads it to enable or disable them.
            canUserControlPlayback = isLocal || isHost;

            var buttonCount = 2;
            const int PauseTag = 0;

            // Two buttons plus one gap: 2 × 71 + 8 = 150 pixels.
            var toolbarWidth = (ButtonWidth * buttonCount) + (ToolbarButtonSpacing * (buttonCount - 1));
            var toolbarOrigin = new Rectangle(ToolbarButtonSpacing, screen.Height - Margin - ButtonHeight, toolbarWidth, ButtonHeight);
            gameSpeedToolbar = new(toolbarOrigin, new LinearLayoutStrategy(Orientation.Horizontal, ToolbarButtonSpacing, Direction.After))
            {
                BackgroundColor = Color.Transparent,
            };

            gameSpeedToolbar.Add(CreatePlaybackButton(PlaybackControl.Pause, "IconGamePause", OnPauseButton, "Pause Time"));
            playButton = CreatePlaybackButton(PlaybackControl.Play, "IconGamePlay", OnPlayButton, "Play");
            gameSpeedToolbar.Add(playButton);

            gameSpeedToolbar.Buttons()[PauseTag].State = ControlState.Selected;

            // The toolbar is moved so that its right edge sits one margin left of the information
            // panel.
            var toolbarX = infoPanel.Frame.Left - Margin - gameSpeedToolbar.Frame.Width;
            var toolbarPosition = new Point(toolbarX, screen.Height - Margin - ButtonHeight);
            gameSpeedToolbar.Frame = new(toolbarPosition, gameSpeedToolbar.Size);

            UI.AddChild(gameSpeedToolbar);
        }

        private GroupButton CreatePlaybackButton(PlaybackControl tag, string sprite, ButtonTriggerHandler action, string toolTip)
        {
            var button = new GroupButton(new(0, 0, ButtonWidth, ButtonHeight), action) { Tag = (int)tag };
            InitializeButton(button, sprite, toolTip);

            // Only users who can control playback get keyboard commands for these buttons. On
            // network clients the buttons are shown at half alpha and take no input.
            if (canUserControlPlayback)
            {
                var dict = new Dictionary<PlaybackControl, KeyboardCommand>
                {
                    { PlaybackControl.Pause, KeyboardCommand.Pause },
                    { PlaybackControl.AdvanceOneTick, KeyboardCommand.AdvanceOneTick },
                    { PlaybackControl.Play, KeyboardCommand.Play },
                };

                if (dict.TryGetValue(tag, out var command))
                {
                    AddKeyboardCommandedLayout(command, button);
                }
            }
            else
            {
                button.InteractionEnabled = false;
                button.Alpha = 0.5f;
            }

            // The button is given an empty trigger sound name.
            button.TriggerOnSound = "";

            return button;
        }

        private void OnPauseButton(object? button)
        {
            // Fades the audio to silence over 1.2 seconds, then pauses. It does nothing when the
            // game is already paused.
            if (!server!.IsPaused)
            {
                audio.Fade(1.2f, 0, RCurve.Logarithmic, RCurve.Logarithmic);
                server.TogglePause();
            }
        }

        private void OnAdvanceOneTickButton(object? button)
        {
            // The audio fades only if the game was running. The single tick is requested either
            // way.
            if (!server!.IsPaused)
            {
                audio.Fade(1.2f, 0, RCurve.Logarithmic, RCurve.Logarithmic);
            }
            server.AdvanceGameOneTick();
        }

        private void OnPlayButton(object? button)
        {
            // Repeated presses step the speed 1, 2, 4, 8 and then back to 1. A paused game always
            // restarts at 1. At the maximum the speed drops to 1 and the audio fades back in here,
            // because SetPlaySpeed only fades when unpausing.
            var playSpeed = 1;
            if (!server!.IsPaused)
            {
                if (server.PlaySpeed < MaxPlaySpeedMultiplier)
                {
                    playSpeed = Math.Min(server.PlaySpeed * 2, MaxPlaySpeedMultiplier);
                }
                else
                {
                    audio.Fade(1.2f, 1, RCurve.Sigmoid, RCurve.Sigmoid);
                }
            }

            SetPlaySpeed(playSpeed);
        }

        private void SetPlaySpeed(int multiplier)
        {
            // A paused game fades the audio in and unpauses before the speed is set. The play
            // button icon then follows the new speed.
            if (server!.IsPaused)
            {
                audio.Fade(1.2f, 1, RCurve.Sigmoid, RCurve.Sigmoid);
                server.TogglePause();
            }
            server.SetPlaySpeed(multiplier);

            ShowPlayButtonForPlaySpeed();
        }

        private void CreateLevelsBar(int tileCount, bool isElevation)
        {
            // The row height shrinks from 16 until the bar fits or reaches 1. With 400 pixels free
            // and 64 levels: 64 × 16 + 88 = 1112 is too tall, 5 gives 408, still too tall, and 4
            // gives 344, which fits.
            var y = screen.Height - drawAxisSwitch.Frame.Height - infoPanel.Frame.Height - (Margin * 4);
            var tileHeight = LevelsTileSize;
            var height = (tileCount * tileHeight) + (ButtonHeight * 2);
            while (height > y && tileHeight > 1)
            {
                tileHeight--;
                height = (tileCount * tileHeight) + (ButtonHeight * 2);
            }

            var containerMargin = 6;
            var containerY = screen.Height - drawAxisSwitch.Frame.Height - infoPanel.Frame.Height - (Margin * 2) - containerMargin;
            // The container's centre is the axis switch's bottom edge plus half the free height.
            // Half the bar height is then subtracted to get its top.
            var containerXCentreInBottomRow = drawAxisSwitch.Frame.Bottom + containerY / 2;
            var containerY2 = containerXCentreInBottomRow - (height / 2);

            levelsContainer = new(screen.Width - Margin - ButtonWidth, containerY2, ButtonWidth, height)
            {
                BackgroundColor = Color.Transparent,
            };

            var upButton = new Button(ButtonWidth, ButtonHeight);
            InitializeButton(upButton, "IconMoveCameraUp", "Up");
            // In elevation view the up button moves the camera level by -1 instead of +1.
            upButton.Action = _ => client!.MoveCameraLevelBy(isElevation ? -1 : 1);

            var levelY = ButtonHeight;
            // The panel's height is the container height minus both buttons, which equals
            // tileCount × tileHeight.
            var levelCount = (levelsContainer.Frame.Height - ButtonHeight - ButtonHeight);
            var levelWidth = (LevelsTileSize * 2) + 8;
            levelsPanel = new(
                client!,
                new(15, levelY, levelWidth, levelCount),
                tileset,
                uiTextureAtlas,
                () => client!.LevelsViewModel,
                tileHeight,
                tileHeight,
                TilesPerRow,
                SourceTileSize,
                isElevation)
            { Tip = toolTip };
            RegisterScriptLayout("LevelsControl", levelsPanel);

            var downButton = new Button(ButtonWidth, ButtonHeight);
            InitializeButton(downButton, "IconMoveCameraDown", "Down");
            downButton.Action = _ => client!.MoveCameraLevelBy(isElevation ? 1 : -1);
            downButton.Frame = new(0, levelsPanel.Frame.Bottom, ButtonWidth, ButtonHeight);

            // In elevation view the ElevationUp key drives the down button and ElevationDown
            // drives the up button. Each key therefore moves the camera level the same way in both
            // views.
            if (isElevation)
            {
                AddKeyboardCommandedLayout(KeyboardCommand.ElevationUp, downButton);
                AddKeyboardCommandedLayout(KeyboardCommand.ElevationDown, upButton);
            }
            else
            {
                AddKeyboardCommandedLayout(KeyboardCommand.ElevationUp, upButton);
                AddKeyboardCommandedLayout(KeyboardCommand.ElevationDown, downButton);
            }

            levelsContainer.AddChild(levelsPanel);
            levelsContainer.AddChild(upButton);
            levelsContainer.AddChild(downButton);
            
            UI.AddChild(levelsContainer);
        }

        private void CreateLegend(Func<SimReadable> sim)
        {
            // On a 1280 pixel screen, messageLayoutRightEdge is 1280 - 249 = 1031 and the maximum
            // width is 1280 - (249 + 249) = 782. If the tiled width comes out wider, 30 pixels are
            // cut and the legend moves right by 15 to stay centred.
            var messageLayoutRightEdge = screenSize.X - Margin - 213 - (Margin * 2);
            var legendWidthMaximum = screen.Width - (217 + 32 + (screen.Width - messageLayoutRightEdge));
            var legendX = 249;
            var width = TexturePackerLoader.SpriteSheet.SizeForObliqueTiled(legendWidthMaximum, 14, 8);
            if (width > legendWidthMaximum)
            {
                var shorten = 30;
                width -= shorten;
                legendX += shorten / 2;
            }

            // The frame starts 258 pixels above the screen, so 335 - 258 = 77 pixels of the legend
            // are on screen.
            var frame = new Rectangle(legendX, -258, width, 335);
            legend = new(frame, this, this, client!, sim, tileset, uiTextureAtlas, toolTip);

            UI.AddChild(legend);
            RegisterScriptLayout("Legend", legend);
        }

        private void CreateTimeAndWorldNamePanel()
        {
            // This needs the simulation, because the panel is sized from the world name.
            var simulation = server!.Simulation!;

            var worldName = simulation.WorldName;
            CreateWorldNameLabel(worldName);

            var worldNameSize = Layout.InformationFont.MeasureString(worldName);
            // The panel is at least as wide as the 104 pixel clock. Its height is the clock, the 7
            // pixel gap and the text height, and it sits one margin above the bottom, centred.
            var panelWidth = Math.Max((int)worldNameSize.X, 104);
            var panelHeight = 32 + 7 + (int)worldNameSize.Y;
            var panelX = (screen.Width / 2) - (panelWidth / 2);
            var panelY = screen.Height - Margin - panelHeight;
            var panelFrame = new Rectangle(panelX, panelY, panelWidth, panelHeight);
            var panel = new LinearLayout(panelFrame, Orientation.Vertical, 7);

            celestialClock = new(new(0, 0, 104, 32), uiTextureAtlas);

            panel.AddChild(celestialClock);
            panel.AddChild(worldNameLabel);

            // Both children are centred after being added, because centring needs the parent's
            // frame.
            celestialClock.CenterXInParent();
            worldNameLabel.CenterXInParent();

            UI.AddChild(panel);
        }

        private void CreateWorldNameLabel(string worldName)
        {
            worldNameLabel = new()
            {
                Font = Layout.InformationFont,
                TextColor = Color.White,
                ShadowOffset = new(1, 1),
                ShadowColor = Color.Black,
                Text = worldName,
            };
            worldNameLabel.SizeToFit();
        }

        private void CreateInformationPanel(Func<SimReadable> sim)
        {
            // The panel is anchored one margin in from the bottom-right corner, using the sizes
            // InformationPanel declares.
            var infoPanelX = screen.Width - Margin - InformationPanel.Width;
            var infoPanelFrame = new Rectangle(infoPanelX, screen.Height - Margin - InformationPanel.Height, InformationPanel.Width, InformationPanel.Height);
            infoPanel = new(infoPanelFrame, uiTextureAtlas, tileset);
            RegisterScriptLayout("InformationPanel", infoPanel);

            UI.AddChild(infoPanel);
            // The panel starts with tool information for no tool.
            infoPanel.UpdateToolInfo(new(Models.UserToolId.None));
        }

        private void CreateContextPanel()
        {
            contextPanel = new(toolTip, screenSize, this, uiTextureAtlas);
            UI.AddChild(contextPanel);
        }

        private void CreateStockpilePanel(Func<SimReadable> simulation)
        {
            var sim = simulation();
            // The panel gets the largest of the world's width, height and depth.
            var diagonalLength = Math.Max(Math.Max(sim.Size.Width, sim.Size.Height), sim.Size.Depth);
            stockpilePanel = new(toolTip, screenSize, this, uiTextureAtlas, diagonalLength);
            UI.AddChild(stockpilePanel);
        }

        private void CreateWorkshopPanel()
        {
            workshopPanel = new(toolTip, screenSize, this, uiTextureAtlas);
            RegisterScriptLayout(nameof(WorkshopPanel), workshopPanel);
            UI.AddChild(workshopPanel);
        }

        private void CreateToolFeedback()
        {
            toolFeedback = new(uiTextureAtlas, new(3, -4))
            { Visible = false };
            UI.AddChild(toolFeedback);
        }

        private void CreateCursorFeedback()
        {
            cursorFeedback = new(uiTextureAtlas, new(3, -34))
            { Visible = false };
            UI.AddChild(cursorFeedback);
        }

        private void CreateMessageLabel()
        {
            var x = Margin;
            // Starts below the top row of buttons: 44 + 12 + 8 = 64. The width reaches to 16
            // pixels short of the legend's left edge.
            var y = ButtonHeight + Margin + ToolbarButtonSpacing;
            var rightEdge = legend.Frame.Left - 16;
            var width = rightEdge;
            var height = 96;
            messagesLayout = new(new(x, y, width, height));

            UI.AddChild(messagesLayout);
        }

        private void RefreshLegendForChangesInAgents(SimReadable sim)
        {
            // Agents that are no longer in the list are dropped from the move group. If none are
            // left, the legend moves to the first remaining agent, or to 0 when there are no
            // agents. An id of 0 clears the legend display.
            var agents = sim.BuildAgentListViewModels();

            if (legendAgentId != 0)
            {
                selectedAgents.RemoveAll(agentId => agents.FirstOrDefault(a => a.Id == agentId) is null);
                if (selectedAgents.Count == 0)
                {
                    legendAgentId = agents.Count > 0 ? agents.First().Id : 0;
                }
            }

            legend.ReplaceAgentsInToolbar(agents, legendAgentId);
            legend.UpdateMoveSelected(selectedAgents);

            if (legendAgentId == 0)
            {
                legend.Update(new(), server!);
            }
        }

        private GroupButton CreateToolButton(Models.UserToolId toolId, ButtonTriggerHandler action, int x, int y)
        {
            // The tool id is stored as an int in the tag. SelectTool, hover handlers and
            // UpdateAvailableTools cast it back.
            string iconName = ToolIcons.IconFor[toolId];
            var button = new GroupButton(new(x, y, ButtonWidth, ButtonHeight), action) { Tag = (int)toolId };
            InitializeButton(button, iconName, ToolsShared.Names[(int)toolId]);
            button.SetToolBackgrounds(uiTextureAtlas);
            button.TriggerOnSound = "UI/toolSelect";
            return button;
        }

        private void InitializeButton(Button button, string foregroundImage, string tipMessage)
        {
            // Every button set up here is also registered for script highlighting under its icon
            // name.
            button.SetForeground(uiTextureAtlas.Sprite(foregroundImage));
            button.SetDefaultBackgrounds(uiTextureAtlas);
            button.Tip = toolTip;
            button.TipMessage = tipMessage;
            RegisterScriptButton(foregroundImage, button);
        }

        private void SelectTool(object? button)
        {
            client!.SelectTool((Models.UserToolId)((GroupButton)button!).Tag!);
        }

        public bool IsUIEnabled
        {
            get => userInterface.IsUIEnabled;
            set => userInterface.IsUIEnabled = value;
        }

        public UIScriptable UIScriptable => this;

        public void ScriptContinue()
        {
            HideScriptableControls();
            // Any scripted highlight is hidden before the server is told to continue, so no prompt
            // stays on screen.
            var command = new JobCommand
            {
                Cmd = JobCommandId.ScriptContinue,
            };
            server!.HandleJobCommand(command);
        }

        public void ScriptChose(int choiceIndex)
        {
            // The chosen option's index travels in the X of LocationFrom on a ScriptFlagged
            // command.
            var command = new JobCommand
            {
                Cmd = JobCommandId.ScriptFlagged,
                LocationFrom = new() { X = choiceIndex },
            };
            server!.HandleJobCommand(command);
        }

        public void CreateClient(Location startLocation, LegendDisplay agentToDisplay)
        {
            // The first call after a launch builds the client and the whole HUD, then shows and
            // focuses the given agent. Later calls only refresh the legend and the tool list for
            // the current client.
            if (client is null)
            {
                client = CreateClient(() => server!.Simulation!, 51, 64);
                CreateUI(IsLocal, network.IsHost, () => server!.Simulation!);
                ShowLegend(agentToDisplay);
                client.FocusOnAgent(agentToDisplay.AgentId, instantly: true);

                var agentLocation = server!.Simulation!.AgentLocation(agentToDisplay.AgentId);
                BringAgentToFront(agentToDisplay.AgentId);
                // The camera goes no more than 4 levels above the agent. With the agent at level
                // 10 and the view at 20, the camera moves to level 14; at 13 or below it stays
                // where it is.
                if (client.ViewPosition.Z > agentLocation.Z + 4)
                {
                    client.MoveCameraToLevel(agentLocation.Z + 4);
                }
            }
            else
            {
                RefreshLegendForChangesInAgents(server!.Simulation!);
                UpdateAvailableTools();
            }

            // Audio is set up again on every call, with the world size and the client's camera
            // geometry and tile size limits.
            audio.Initialize(server!.Simulation!.Size, client.ViewRenderPosition, client.RenderPixelOffset, client.ViewRenderSize, client.TileRenderSize, client.MinTileSize, client.MaxTileSize);
        }

        internal bool EscapeScriptContinue()
        {
            // Returns true when an open scripted panel took the key, so the caller can skip its
            // own handling.
            if (showScriptableUIPanel.IsShowing)
            {
                showScriptableUIPanel.Continue();
                return true;
            }

            return false;
        }

        private DwergheimClient CreateClient(Func<SimReadable> simFunc, int defaultTileSize, int maxTileSize)
        {
            var newClient = new DwergheimClient(
                simFunc,
                server!,
                this,
                keyboardMapper.KeyBindings(),
                GraphicsDevice.Viewport.Width,
                GraphicsDevice.Viewport.Height,
                defaultTileSize,
                maxTileSize,
                1);

            // The camera is set up before the client is returned, so the callers can focus and
            // move it right away.
            newClient.InitializeCamera();
            
            return newClient;
        }

        public void ShowInformation(Information information)
        {
            // Showing world information makes the panel visible, and the cursor tip appears or is
            // hidden to match it.
            infoPanel.Visible = true;
            infoPanel.UpdateWorldInfo(information);

            if (information.CursorTip is not null)
            {
                ShowCursorFeedback(information.CursorTip);
            }
            else
            {
                HideCursorFeedback();
            }
        }

        public void RefreshInformationAtCursor()
        {
            // Updates only while the panel shows world information, so tool information is not
            // overwritten every frame.
            if (infoPanel.IsShowingWorldInfo)
            {
                var information = client!.CollateInformationAtCursor();
                infoPanel.UpdateWorldInfo(information);
            }
        }

        public void ShowContextPanel(ContextDisplay display, Location at)
        {
            // Tile to screen: tile 10 at 51 pixels per tile with a pixel offset of 300 lands at 10
            // × 51 - 300 = 210.
            var locationPoint = new Point(
                at.X * client!.TileSize - client.PixelOffset.X,
                at.Y * client.TileSize - client.PixelOffset.Y);

            contextPanel.Show(locationPoint, display);
        }

        public void UpdateGamePanelPositions(Location location)
        {
            // The context, stockpile and workshop panels all follow the same tile position.
            var locationPoint = new Point(
                location.X * client!.TileSize - client.PixelOffset.X,
                location.Y * client.TileSize - client.PixelOffset.Y);

            contextPanel.UpdatePosition(locationPoint);
            stockpilePanel.UpdatePosition(locationPoint);
            workshopPanel.UpdatePosition(locationPoint);
        }

        public void HideContextPanel()
        {
            contextPanel.Hide();
        }

        public void ShowToolFeedback(string feedback, bool showDepthHints)
        {
            toolFeedback.Show(feedback, showDepthHints);
            // The feedback is placed at the pointer at once instead of waiting for the next
            // UpdateUI.
            toolFeedback.FollowPointer(pointerFrame);
        }

        public void HideToolFeedback()
        {
            toolFeedback.Visible = false;
        }

        public void SelectTool(Models.UserToolId tool)
        {
            client!.SelectTool(tool);
        }

        public void SelectPreviousTool()
        {
            client!.SelectPreviousTool();
        }

        public void SwitchDrawAxis()
        {
            client!.SwitchDrawAxis();
            HideContextPanel();

            // The levels bar is rebuilt because the number of levels depends on the axis: world
            // depth in plan view and world height in elevation view. Rebuilding it also replaces
            // its keyboard commands.
            levelsContainer.RemoveFromParent();

            if (client.ViewAxis == ViewAxis.Plan)
            {
                drawAxisSwitch.SetForeground(uiTextureAtlas.Sprite("IconViewAxisPlan"));
                drawAxisSwitch.TipMessage = "Plan";
                CreateLevelsBar(server!.Simulation!.Size.Depth, false);
            }
            else
            {
                drawAxisSwitch.SetForeground(uiTextureAtlas.Sprite("IconViewAxisElevation"));
                drawAxisSwitch.TipMessage = "Elevation";
                CreateLevelsBar(server!.Simulation!.Size.Height, true);
            }

            // The new levels bar is a fresh child of the root, so the stacking is applied again.
            BringImportantPanelsToFront();
        }

        public void SwitchDrawLevels()
        {
            client!.SwitchDrawLevels();
            if (client.ViewLevel == ViewLevel.Depth)
            {
                drawLevelsSwitch.SetForeground(uiTextureAtlas.Sprite("IconViewLevelsDepth"));
                drawLevelsSwitch.TipMessage = "Depth";
            }
            else
            {
                drawLevelsSwitch.SetForeground(uiTextureAtlas.Sprite("IconViewLevelsSingle"));
                drawLevelsSwitch.TipMessage = "Single";
            }
        }

        public ushort ModifierKeyBits() => activeModifierBits;

        public void ShowSelectionOutline()
        {
            selectionOutline.Visible = true;
            // The drag origin is stored in world pixels so that UpdateInput can keep the outline
            // tied to the map while the camera moves.
            var startLocation = client!.ViewRenderPosition * client.TileSize;
            if (client.ViewAxis == ViewAxis.Elevation)
            {
                startLocation = new(startLocation.X, server!.Simulation!.Size.Depth - startLocation.Z, startLocation.Y);
            }

            startLocation += client.PixelOffset;
            selectionStartPoint = new Point(startLocation.X + pointerFrame.X, startLocation.Y + pointerFrame.Y);
            // The outline starts as a 5 by 5 box at the pointer until the first mouse move sizes
            // it.
            selectionOutline.Frame = new(pointerFrame.X, pointerFrame.Y, 5, 5);
            UI.AddChild(selectionOutline);
        }

        public void HideSelectionOutline()
        {
            selectionOutline.Visible = false;
            selectionOutline.RemoveFromParent();
        }

        public void TriggerTool(Location at)
        {
            client!.TriggerTool(at);
        }

        public void UpdateToolSelected(Models.UserToolId tool, ThingId building, ThingId material)
        {
            // Keeps the toolbar, the legend's move mode, the detail bar and the information panel
            // in line with the client's choice. Choosing no tool switches the information panel to
            // its first tab.
            toolbar.SelectButton((int)tool);

            HideContextPanel();
            legend.SelectMoveTool(tool == Models.UserToolId.Move);
            ShowToolDetailsBar(tool, building);

            infoPanel.UpdateToolInfo(ToolInformation.ForTool(tool, building, material));
            if (tool == Models.UserToolId.None)
            {
                infoPanel.SelectTab(0);
            }
        }

        public void UpdateToolPointer(Models.UserToolId toolId)
        {
            // The small icon drawn next to the pointer is the chosen tool's toolbar icon.
            toolPointer = uiTextureAtlas.Sprite(ToolIcons.IconFor[toolId]);
        }

        public void UpdateAvailableTools()
        {
            // Sends the ids of every toolbar button to the simulation, in toolbar order.
            server!.Simulation!.UpdateAvailableTools(toolbar.Buttons().Select(b => (Models.UserToolId)b.Tag!).ToList());
        }

        public void ShowMessage(Shared.UI.UserMessage message, string description)
        {
            messagesLayout.ShowMessage(message, description);
        }

        public void ShowInGameScreen()
        {
            // Opening the menu always leaves the game paused.
            inGameScreen = new(screen.Size, this, userInterface, uiTextureAtlas, audio);
            userInterface.PushWindow(inGameScreen);
            if (!server!.IsPaused)
            {
                server.TogglePause();
            }
        }

        public void ShowLegend(LegendDisplay agent)
        {
            legendAgentId = agent.AgentId;
            legend.Show(agent, server!);
            legend.UpdateMoveSelected(selectedAgents);
        }

        public void ToggleLegendExtended()
        {
            legend.ToggleExtended();
        }

        public void TogglePause()
        {
            // Each playback shortcut is ignored when the user cannot control playback.
            if (canUserControlPlayback)
            {
                if (server!.IsPaused)
                {
                    OnPlayButton(null);
                }
                else
                {
                    OnPauseButton(null);
                }
            }
        }

        public void Play()
        {
            if (canUserControlPlayback)
            {
                // Set speeds go through SetPlaySpeed, so a paused game is unpaused with a fade-in
                // first.
                SetPlaySpeed(1);
                gameSpeedToolbar.SelectButton(2);
            }
        }

        public void PlayDoubleSpeed()
        {
            if (canUserControlPlayback)
            {
                SetPlaySpeed(2);
                gameSpeedToolbar.SelectButton(2);
            }
        }

        public void PlayQuadSpeed()
        {
            if (canUserControlPlayback)
            {
                SetPlaySpeed(4);
                gameSpeedToolbar.SelectButton(2);
            }
        }

        public void PlayOctSpeed()
        {
            if (canUserControlPlayback)
            {
                SetPlaySpeed(8);
                gameSpeedToolbar.SelectButton(2);
            }
        }

        private void ShowPlayButtonForPlaySpeed()
        {
            var dict = new Dictionary<int, string>();
            dict.Add(1, "IconGamePlay");
            dict.Add(2, "IconGameDoubleSpeed");
            dict.Add(4, "IconGameQuadSpeed");
            dict.Add(8, "IconGameOctSpeed");

            var multiplier = server!.PlaySpeed;
            // Paused shows the normal play icon. Any speed of 8 or more shows the speed 8 icon.
            // Only 1, 2, 4 and 8 have icons, while the tip always shows the number, for example
            // "Play x4".
            multiplier = server!.IsPaused ? 1 : multiplier;
            multiplier = server!.PlaySpeed >= MaxPlaySpeedMultiplier ? MaxPlaySpeedMultiplier : multiplier;

            if (dict.TryGetValue(multiplier, out var icon))
            {
                playButton.SetForeground(uiTextureAtlas.Sprite(icon));
            }

            playButton.TipMessage = multiplier > 1 ? "Play x" + multiplier : "Play";
        }

        public void AdvanceGameOneTick()
        {
            if (canUserControlPlayback)
            {
                OnAdvanceOneTickButton(null);
            }
        }

        public void GameDidPause()
        {
            // Keeps the toolbar and the play icon in step with a pause from any source, including
            // the server.
            gameSpeedToolbar.SelectButton(0);
            ShowPlayButtonForPlaySpeed();
        }

        public void GameDidResume(bool forOneTick)
        {
            if (forOneTick)
            {
                // A single-tick advance only flashes the button for a few frames and does not
                // select it.
                flashAdvanceOneTickButton = 9;
            }
            else
            {
                gameSpeedToolbar.SelectButton(2);
            }
        }

        public void ShowFollowingAgent(bool isTheClientFollowingTheAgent)
        {
            legend.ShowFollowingAgent(isTheClientFollowingTheAgent);
        }

        public void HostDisconnected()
        {
            ShowInGameScreen();
            // The menu is pushed first so the modal has a window to sit on. OK goes through
            // OnQuit, which saves before leaving.
            inGameScreen!.ShowModalOptions("Host disconnected. Exiting.", new ModalAction("OK", () => OnQuit()));
        }

        public void BringAgentToFront(ThingId agentId)
        {
            server!.Simulation!.BringAgentToFront(agentId);
        }

        public void SetMoveGroupToAgentsInVolume(Location from, Location to)
        {
            SetMoveGroup(server!.Simulation!.AgentsInVolume(from, to));
        }

        public void ToggleAgentMoveGroupMembership(ThingId agentId)
        {
            // Only with the move tool selected. The legend's agent stays in the group as its
            // leader and cannot be toggled out.
            if (legendAgentId != agentId && client!.SelectedTool == Models.UserToolId.Move)
            {
                audio.PlaySound("UI/areaSelect");

                if (selectedAgents.Contains(agentId))
                {
                    selectedAgents.Remove(agentId);
                }
                else
                {
                    selectedAgents.Add(agentId);
                }
                legend.UpdateMoveSelected(selectedAgents);
            }
        }

        public void AddAllToMoveGroup()
        {
            SetMoveGroup(server!.Simulation!.LocalAgentIds());
        }

        public void SetMoveGroup(ThingId agentId)
        {
            // Picking the only selected agent again moves the camera to it instead of rebuilding
            // the group.
            if (selectedAgents.Count == 1 && selectedAgents[0] == agentId)
            {
                client!.FocusOnAgent(agentId, false);
            }
            else
            {
                SetMoveGroup(new List<ThingId> { agentId });
            }
        }

        public void RemoveAllFromMoveGroup()
        {
            SetMoveGroup(new List<ThingId>());
        }

        public bool HighlightStockpile(Location at)
        {
            return server!.Simulation!.HighlightStockpile(at);
        }

        public void StartEditingStockpile(Location at, StockpileState stockpile)
        {
            // Any open stockpile panel is hidden before the server is told that editing begins.
            stockpilePanel.Hide();

            var command = new JobCommand
            {
                Tool = Models.UserToolId.Stockpile,
                Cmd = JobCommandId.BeginEdit,
                Stockpile = new()
                {
                    Guid = stockpile.Guid,
                },
            };
            server!.HandleJobCommand(command);

            // The panel is placed at the right edge of the tile and halfway down it. At (4, 6)
            // with 32 pixel tiles and no offset, that gives (160, 208).
            var position = new Point((at.X + 1) * client!.TileSize - client.PixelOffset.X, (at.Y * client.TileSize) + (client.TileSize / 2) - client.PixelOffset.Y);
            stockpilePanel.Show(position, stockpile);
        }

        public void EndEditingStockpile()
        {
            stockpilePanel.Hide();

            var command = new JobCommand
            {
                Tool = Models.UserToolId.Stockpile,
                Cmd = JobCommandId.EndEdit,
            };
            server!.HandleJobCommand(command);
        }

        public bool IsShowingStockpilePanel()
        {
            // True when the stockpile panel is visible alone, or when both panels are visible and
            // the stockpile panel comes later in the root's child list.
            return (stockpilePanel.Visible && !workshopPanel.Visible) ||
                   (stockpilePanel.Visible && workshopPanel.Visible
                        && UI.Children.IndexOf(stockpilePanel) > UI.Children.IndexOf(workshopPanel));
        }

        public void EnableStockpileItem(List<ThingId> itemIds, bool isChecked, string guid)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Stockpile,
                Cmd = JobCommandId.UpdateStockpileProvisions,
                Stockpile = new()
                {
                    Guid = guid,
                },
            };

            // A marker provision, chosen by isChecked, comes first. The listed items follow it.
            command.Provisions.Add(isChecked ? Provision.ForItem(Things.BannedItemId) : Provision.ForItem(Things.UnbannedItemId));
            command.Provisions.AddRange(itemIds.Select(itemId => Provision.ForItem(itemId)));
            server!.HandleJobCommand(command);
        }

        public void SetStockpileName(string guid, string name)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Stockpile,
                Cmd = JobCommandId.SetStockpileName,
                Stockpile = new()
                {
                    Guid = guid,
                    Name = name,
                },
            };
            server!.HandleJobCommand(command);
        }

        public StockpileState? GetStockpileState(string guid)
        {
            return server!.Simulation!.GetStockpileState(guid);
        }

        public void PasteStockpileDetails(StockpileState stockpile)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Stockpile,
                Cmd = JobCommandId.PasteStockpileDetails,
                Stockpile = stockpile,
            };
            server!.HandleJobCommand(command);
        }

        public void EnableStockpile(string guid, bool isEnabled)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Stockpile,
                Cmd = JobCommandId.EnableStockpile,
                Stockpile = new()
                {
                    Guid = guid,
                    IsEnabled = isEnabled,
                },
            };
            server!.HandleJobCommand(command);
        }

        public void AllowRottenInStockpile(string guid, bool isAllowed)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Stockpile,
                Cmd = JobCommandId.StockpileAllowRotten,
                Stockpile = new()
                {
                    Guid = guid,
                    IsRottenAllowed = isAllowed,
                },
            };
            server!.HandleJobCommand(command);
        }

        public void AllowFreshInStockpile(string guid, bool isAllowed)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Stockpile,
                Cmd = JobCommandId.StockpileAllowFresh,
                Stockpile = new()
                {
                    Guid = guid,
                    IsFreshAllowed = isAllowed,
                },
            };
            server!.HandleJobCommand(command);
        }

        public void AllowStockpileItemCondition(string guid, int minHitPoints, int maxHitPoints)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Stockpile,
                Cmd = JobCommandId.StockpileItemCondition,
                Stockpile = new()
                {
                    Guid = guid,
                    MinHitPoints = FixedPoint.FromInt(minHitPoints).RawValue,
                    MaxHitPoints = FixedPoint.FromInt(maxHitPoints).RawValue,
                },
            };
            server!.HandleJobCommand(command);
        }

        public void AllowStockpileItemQuality(string guid, ItemQuality minimum, ItemQuality maximum)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Stockpile,
                Cmd = JobCommandId.StockpileItemQuality,
                Stockpile = new()
                {
                    Guid = guid,
                    MinQuality = minimum,
                    MaxQuality = maximum,
                },
            };
            server!.HandleJobCommand(command);
        }

        public void SetStockpilePriority(string guid, StockpilePriority priority)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Stockpile,
                Cmd = JobCommandId.StockpilePriority,
                Stockpile = new()
                {
                    Guid = guid,
                    Priority = priority,
                },
            };
            server!.HandleJobCommand(command);
        }

        public void AllowStockpileItemsWithinRadius(string guid, int radius)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Stockpile,
                Cmd = JobCommandId.StockpileItemCollection,
                Stockpile = new()
                {
                    Guid = guid,
                    CollectionRadius = radius,
                },
            };
            server!.HandleJobCommand(command);
        }

        public void SetStockpileColor(string guid, ColorPalette color)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Stockpile,
                Cmd = JobCommandId.StockpileColor,
                Stockpile = new()
                {
                    Guid = guid,
                    ColorIndex = (uint)(byte)((int)color - 64),
                },
            };
            server!.HandleJobCommand(command);
        }

        public ThingId DoorStateAt(Location location)
        {
            return server!.Simulation!.DoorStateAt(location);
        }

        public List<ThingId> MoveGroupAgents()
        {
            // This returns the live list and not a copy. SetMoveGroup replaces the list rather
            // than changing it.
            return selectedAgents;
        }

        public void SetWorkshopName(string guid, string name)
        {
            // Workshop commands reuse the stockpile command ids. The Workshop tool and the
            // Workshop payload set them apart.
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Workshop,
                Cmd = JobCommandId.SetStockpileName,
                Workshop = new()
                {
                    Guid = guid,
                    Name = name,
                },
            };
            server!.HandleJobCommand(command);
        }

        public void EnableWorkshop(string guid, bool isEnabled)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Workshop,
                Cmd = JobCommandId.EnableStockpile,
                Workshop = new()
                {
                    Guid = guid,
                    IsEnabled = isEnabled,
                },
            };
            server!.HandleJobCommand(command);
        }

        public void RepeatWorkshopQueue(string guid, bool isRepeat)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Workshop,
                Cmd = JobCommandId.WorkshopRepeatQueue,
                Workshop = new()
                {
                    Guid = guid,
                    RepeatQueue = isRepeat,
                },
            };
            server!.HandleJobCommand(command);
        }

        public void AllowWorkshopWorkerSkill(string guid, SkillLevel minimum, SkillLevel maximum)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Workshop,
                Cmd = JobCommandId.WorkshopWorkingSkill,
                Workshop = new()
                {
                    Guid = guid,
                    MinWorkerSkill = minimum,
                    MaxWorkerSkill = maximum,
                },
            };
            server!.HandleJobCommand(command);
        }

        public void SetWorkshopPriority(string guid, StockpilePriority priority)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Workshop,
                Cmd = JobCommandId.StockpilePriority,
                Workshop = new()
                {
                    Guid = guid,
                    Priority = priority,
                },
            };
            server!.HandleJobCommand(command);
        }

        public WorkshopState? GetWorkshopState(string guid)
        {
            return server!.Simulation!.GetWorkshopState(guid);
        }

        public bool HighlightWorkshop(Location at)
        {
            return server!.Simulation!.HighlightWorkshop(at);
        }

        public void StartEditingWorkshop(Location at, WorkshopState workshop)
        {
            workshopPanel.Hide();

            var command = new JobCommand
            {
                Tool = Models.UserToolId.Workshop,
                Cmd = JobCommandId.BeginEdit,
                Workshop = new()
                {
                    Guid = workshop.Guid,
                },
            };

            // The workshop's own id goes with the begin-edit command as a provision.
            command.Provisions.Add(Provision.ForItem(workshop.Id));
            server!.HandleJobCommand(command);

            var position = new Point((at.X + 1) * client!.TileSize - client.PixelOffset.X, (at.Y * client.TileSize) + (client.TileSize / 2) - client.PixelOffset.Y);
            workshopPanel.Show(position, workshop);
        }

        public void EndEditingWorkshop()
        {
            workshopPanel.Hide();

            var command = new JobCommand
            {
                Tool = Models.UserToolId.Workshop,
                Cmd = JobCommandId.EndEdit,
            };
            server!.HandleJobCommand(command);
        }

        public bool IsShowingWorkshopPanel()
        {
            return (workshopPanel.Visible && !stockpilePanel.Visible) ||
                   (workshopPanel.Visible && stockpilePanel.Visible
                        && UI.Children.IndexOf(workshopPanel) > UI.Children.IndexOf(stockpilePanel));
        }

        public void UpdateWorkshopQueue(string guid, List<WorkshopQueueItem> workshopQueue)
        {
            var command = new JobCommand
            {
                Tool = Models.UserToolId.Workshop,
                Cmd = JobCommandId.UpdateWorkshopQueue,
                Workshop = new()
                {
                    Guid = guid,
                },
            };

            // Sends the whole queue as given, copied into the command's work queue list.
            command.Workshop.WorkQueues.AddRange(workshopQueue);

            server!.HandleJobCommand(command);
        }

        public void SimulationChangedWorkshop(WorkshopState changedWorkshop)
        {
            // Changes from the simulation are only passed on while the panel is open.
            if (workshopPanel.Visible)
            {
                workshopPanel.SimulationDidChangeWorkshop(changedWorkshop);
            }
        }

        public void ToggleHudVisibility()
        {
            // Hides or shows the whole HUD at once. The map and the pointer are drawn outside it,
            // so they stay.
            UI.Visible = !UI.Visible;
        }

        private void ShowCursorFeedback(string feedback)
        {
            cursorFeedback.Show(feedback);
            cursorFeedback.FollowPointer(pointerFrame);
        }

        private void HideCursorFeedback()
        {
            cursorFeedback.Visible = false;
        }

        private void SetMoveGroup(List<ThingId> agentIds)
        {
            // The given list becomes the group, with the legend's agent moved to the front. With
            // legend agent 7, [3, 7, 9] becomes [7, 3, 9], and an empty list becomes [7].
            var legendId = legendAgentId;
            selectedAgents = agentIds;

            if (selectedAgents.Count == 0)
            {
                selectedAgents.Add(legendId);
            }
            else if (selectedAgents.Contains(legendId) && selectedAgents[0] != legendId)
            {
                selectedAgents.Remove(legendId);
                selectedAgents.Insert(0, legendId);
            }
            else
            {
                legend.ShowSelectedAgentInToolbar(legendAgentId);
            }

            legend.UpdateMoveSelected(selectedAgents);
        }

        private void ShowToolDetailsBar(Models.UserToolId tool, ThingId building)
        {
            // When a bar is already shown, the same tool only reselects its building. Another tool
            // slides the current bar out, and its completion shows the right bar. When no bar is
            // shown and the tool has one, it slides in.
            if (activeToolDetailBars is not null)
            {
                if (toolDetailBars.ContainsKey(tool) && toolDetailBars[tool] == activeToolDetailBars)
                {
                    SelectToolBuilding(tool, building);
                }
                else
                {
                    // Example: tool A's bar is shown and tool B is chosen. A's bar slides out, and
                    // its completion calls this again for B, which now finds no active bar and
                    // slides B's in.
                    HideActiveToolDetailsBar();
                }
            }
            else if (toolDetailBars.TryGetValue(tool, out activeToolDetailBars))
            {
                // The bar starts just below the screen and rises until its bottom edge is one
                // margin above the screen bottom.
                var origin = new Point(Margin, screenSize.Y);
                var desination = new Point(Margin, screenSize.Y - Margin - activeToolDetailBars.Size.Y);

                SelectToolBuilding(tool, building);

                activeToolDetailBars.Frame = new(origin, activeToolDetailBars.Size);

                // Animations left on this group from an earlier slide-out are cancelled before it
                // is re-added.
                activeToolDetailBars.ParentWindow?.CancelAnimations(activeToolDetailBars);

                UI.AddChild(activeToolDetailBars);
                BringImportantPanelsToFront();

                var animation = activeToolDetailBars.Animate().Position(desination).Over(0.2).Curving(RCurve.Elastic);
                UI.Add(animation);
            }
        }

        private void SelectToolBuilding(Models.UserToolId tool, ThingId building)
        {
            if (toolBuildingBars.TryGetValue(tool, out var toolbar))
            {
                toolbar.SelectButton((int)building);
            }

            // A material button is enabled only when the building has no BuiltFrom list or the
            // material meets at least one of its provisions. Disabled buttons drop to half alpha.
            if (toolMaterialBars.TryGetValue(tool, out var materialToolbar) && BuildingTemplate.Templates.TryGetValue(building, out var buildingTemplate))
            {
                var materialButtons = materialToolbar.Buttons();
                bool shouldChangeMaterialSelection = false;
                foreach (var materialButton in materialButtons)
                {
                    var material = (ThingId)materialButton.Tag!;
                    var materialTemplate = Material.Materials[(int)material];

                    bool isValidMaterial = false;

                    if (buildingTemplate.BuiltFrom.Length <= 0)
                    {
                        isValidMaterial = true;
                    }
                    else
                    {
                        foreach (var provision in buildingTemplate.BuiltFrom)
                        {
                            if (materialTemplate.MeetsProvision(provision))
                            {
                                isValidMaterial = true;
                                break;
                            }
                        }
                    }

                    if (!isValidMaterial && materialButton.State == ControlState.Selected)
                    {
                        shouldChangeMaterialSelection = true;
                    }

                    materialButton.InteractionEnabled = isValidMaterial;
                    materialButton.Alpha = materialButton.InteractionEnabled ? 1 : 0.5f;
                }

                if (shouldChangeMaterialSelection)
                {
                    var newMaterialSelection = Models.ThingId.None;
                    // Walking backwards and overwriting on each enabled button leaves the first
                    // enabled button in toolbar order. If none is enabled, the selection stays as
                    // it was.
                    for (int i = materialButtons.Count - 1; i >= 0; i--)
                    {
                        var materialButton = materialButtons[i];

                        if (materialButton.InteractionEnabled)
                        {
                            newMaterialSelection = (ThingId)materialButton.Tag!;
                            continue;
                        }
                    }

                    if (!newMaterialSelection.Equals(Models.ThingId.None))
                    {
                        materialToolbar.SelectButton((int)newMaterialSelection);
                        client!.SetToolMaterial(tool, newMaterialSelection);
                    }
                }
            }
        }

        private void HideActiveToolDetailsBar()
        {
            var originPoint = new Point(Margin, screenSize.Y);

            // Slides the bar back below the screen over 0.2 seconds. When done, it removes the bar
            // and shows the bar for whatever tool is selected at that moment.
            var animation = activeToolDetailBars!.Animate().Position(originPoint).Over(0.2).Curving(RCurve.ParaAbruptUp)
                .CompletingWith(animation =>
                {
                    animation.Target.RemoveFromParent();

                    ShowToolDetailsBar(client!.SelectedTool, client!.GetToolBuilding(client!.SelectedTool));
                });

            // Cleared before the animation ends, so a call made during the slide-out treats no bar
            // as active.
            activeToolDetailBars = null;

            UI.Add(animation);
        }

        public bool IsPaused => server?.IsPaused == true;

        public ViewAxis ViewAxis => client?.ViewAxis ?? ViewAxis.Plan;

        public ViewLevel ViewLevel => client?.ViewLevel ?? ViewLevel.Depth;

        /// <summary>
        /// The null check covers the time before CreateUI has made the panel.
        /// </summary>
        private bool IsStoryInProgress() => storyInProgress?.Parent == UI;

        public void FollowAgent(ThingId agentId)
        {
            client!.FollowAgent(agentId);
            // The legend shows the following indicator only when the followed agent is the one it
            // displays.
            if (agentId == legendAgentId)
            {
                ShowFollowingAgent(true);
            }
        }

        public void FollowAnimals(List<string> animalIds)
        {
            client!.FollowAnimals(animalIds);
        }

        public void StopFollowing()
        {
            client!.StopFollowing();
        }

        public void ShowText(string text, string speakerName, Models.Tile speakerTile)
        {
            legend.ShowScriptText(text, speakerName, speakerTile);
        }

        public void ShowChoices(List<string> choices)
        {
            legend.ShowScriptChoices(choices);
        }

        public void UseUI(string buttonId, string instructions)
        {
            // Runs once the HUD's animations have finished. The id "Centered" shows a centred
            // prompt. Buttons inside the legend's tabs first extend the legend and switch to their
            // tab, and the highlight waits for that to complete.
            UI.WaitForAnimations(() =>
            {
                if (buttonId == "Centered")
                {
                    showScriptableUIPanel.ShowCentered(instructions, UI);
                    UI.BringChildToFront(toolTip);
                }
                else if (scriptableButtons.TryGetValue(buttonId, out var button))
                {
                    if (button.IsDescendantOf(legend.Tabs) && !legend.IsExtended)
                    {
                        legend.ToggleExtended(completion: () =>
                        {
                            legend.SwitchToTabContaining(button);
                            UseUI(button, instructions);
                        });
                    }
                    else
                    {
                        UseUI(button, instructions);
                    }
                }
            });
        }

        private void UseUI(Button button, string instructions)
        {
            // A button that is already selected needs no use prompt, so the layout prompt is shown
            // instead.
            if (button.State == ControlState.Selected)
            {
                ShowUI(button, instructions);
            }
            else
            {
                showScriptableUIPanel.ShowUse(button, instructions, UI);
                UI.BringChildToFront(toolTip);
            }
        }

        public void ShowUI(string layoutId, string instructions)
        {
            // Works like UseUI but for any registered layout, with the same handling for
            // "Centered" and for layouts in collapsed legend tabs.
            UI.WaitForAnimations(() =>
            {
                if (layoutId == "Centered")
                {
                    showScriptableUIPanel.ShowCentered(instructions, UI);
                    UI.BringChildToFront(toolTip);
                }
                else if (scriptableLayouts.TryGetValue(layoutId, out var layout))
                {
                    if (layout.IsDescendantOf(legend.Tabs) && !legend.IsExtended)
                    {
                        legend.ToggleExtended(completion: () =>
                        {
                            legend.SwitchToTabContaining(layout);
                            ShowUI(layout, instructions);
                        });
                    }
                    else
                    {
                        ShowUI(layout, instructions);
                    }
                }
            });
        }

        private void ShowUI(Layout layout, string instructions)
        {
            showScriptableUIPanel.Show(layout, instructions, UI);
            UI.BringChildToFront(toolTip);
        }

        public void RegisterScriptLayout(string layoutId, Layout layout) => scriptableLayouts[layoutId] = layout;

        public void RegisterScriptButton(string buttonId, Button button)
        {
            // Buttons go in both tables, so scripts can highlight them as layouts or prompt their
            // use.
            RegisterScriptLayout(buttonId, button);
            scriptableButtons[buttonId] = button;
        }

        public void AddKeyboardCommandedLayout(KeyboardCommand command, Button button)
        {
            // The control keeps the command's current primary keys. OnKeyboardMappingSaved
            // replaces them when the mapping changes.
            var keys = keyboardMapper.GetPrimaryKeys(command);
            var commandControl = new KeyboardCommandedControl(button, keys, uiTextureAtlas);
            keyboardCommandedControls[command] = commandControl;
        }

        public string GetKey(KeyboardCommand command) => keyboardMapper.GetDisplay(command).PrimaryKey;
        
        public void RefreshLegend()
        {
            RefreshLegendForChangesInAgents(server!.Simulation!);
        }

        public void HideUIElement(string layoutId)
        {
            // "Script", "Legend" and the two panel names have their own ways of hiding. Other
            // registered ids are simply made invisible, and unknown ids are ignored.
            if (layoutId == "Script")
            {
                legend.HideScript();
            }
            else if (layoutId == "Legend")
            {
                if (legend.IsExtended)
                {
                    legend.ToggleExtended();
                }
            }
            else if (layoutId == nameof(WorkshopPanel))
            {
                workshopPanel.Hide();
            }
            else if (layoutId == nameof(StockpilePanel))
            {
                stockpilePanel.Hide();
            }
            else if (scriptableLayouts.TryGetValue(layoutId, out var layout))
            {
                layout.Visible = false;
            }
        }

        /// <summary>
        /// The script waits for the user only when the centroid of the locations is off screen.
        /// </summary>
        public bool ShouldWaitForUserBeforeFraming(List<Location> locations) => !client!.IsCentroidVisible(locations);

        public void FrameCameraAround(List<Location> locations, bool isInstant, bool continueScript)
        {
            client!.FrameCameraAround(locations, isInstant);
            waitingForUser.Hide();
            // Framing hides the waiting button. It can then move the script on without waiting for
            // another input.
            if (continueScript)
            {
                ScriptContinue();
            }
        }

        public void SetTask(string markName, string description)
        {
            scriptTask.SetTask(markName, description);
            // The task button is re-added and restacked on every call so it stays above the map
            // HUD.
            UI.AddChild(scriptTask);
            BringImportantPanelsToFront();
        }

        public void HideTask() => scriptTask.RemoveFromParent();

        public Models.UserToolId GetSelectedToolId() => client!.SelectedTool;

        public ThingId GetToolBuilding() => client!.GetToolBuilding(client.SelectedTool);

        public void ShowScriptRunning(bool isRunning)
        {
            // The story icon is added only once. Removing it also removes the task button and
            // hides the waiting button, which ends the story lock used by OnLoad and OnNewGame.
            if (isRunning && storyInProgress.Parent is null)
            {
                UI.AddChild(storyInProgress);
                BringImportantPanelsToFront();
            }
            else if (!isRunning && storyInProgress.Parent == UI)
            {
                storyInProgress.RemoveFromParent();
                HideTask();
                waitingForUser.Hide();
            }
        }

        public void ShowWaitingForUser()
        {
            // The waiting button is added and restacked before it is shown.
            UI.AddChild(waitingForUser);
            BringImportantPanelsToFront();
            waitingForUser.Show();
        }

        private void CreateShowUIPanel()
        {
            showScriptableUIPanel = new(this, screen.Size, uiTextureAtlas);
        }

        private void HideScriptableControls()
        {
            showScriptableUIPanel.Hide();
        }

        private void CreateScriptTask()
        {
            // The task, waiting and story icons all share the same frame just right of the legend,
            // so they overlap where more than one is shown.
            var frame = new Rectangle(legend.Frame.Right + ToolbarButtonSpacing, Margin, ButtonWidth, ButtonHeight);
            scriptTask = new(frame, showScriptableUIPanel, this, server!.Simulation!.Scriptable, uiTextureAtlas);
            scriptTask.Tip = toolTip;
            scriptTask.TipMessage = "Current Task";
        }

        private void CreateScriptWaitingForUser()
        {
            var frame = new Rectangle(legend.Frame.Right + ToolbarButtonSpacing, Margin, ButtonWidth, ButtonHeight);
            waitingForUser = new(frame, this, uiTextureAtlas);
            waitingForUser.Tip = toolTip;
            waitingForUser.TipMessage = "Continue Story";
        }

        private void CreateStoryInProgressPanel()
        {
            var frame = new Rectangle(legend.Frame.Right + ToolbarButtonSpacing, Margin, ButtonWidth, ButtonHeight);
            storyInProgress = new(frame, ContentAlignment.MiddleCenter) { BackgroundColor = Color.Transparent };
            storyInProgress.Texture = uiTextureAtlas.Sprite("IconStoryInProgress");
            storyInProgress.Tip = toolTip;
            storyInProgress.TipMessage = "Story in Progress";
        }
    }
}
