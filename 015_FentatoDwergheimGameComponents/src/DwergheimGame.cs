/*
 * Runs the game loop and switches between a menu-side launch component and a gameplay component,
 * with one user-interface component kept above both. The constructor wires up logging, audio,
 * graphics and the UI. Initialize applies saved video options, loads fonts and atlas textures into
 * static widget fields, hooks window keys and calls Launch. StartGameplay swaps the launch
 * component for a new Gameplay and stops the menu music; QuitGameplay tears gameplay down and
 * calls Launch again. Work from other threads enters through a concurrent queue that Update drains
 * one action per frame, and session start and end are reported to analytics.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Fentato.Audio;
using Fentato.Dwergheim.Client;
using Fentato.Dwergheim.GameComponents.Launch;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.GameNetwork;
using Fentato.Dwergheim.Shared.UI;
using Fentato.Dwergheim.Storage;
using Fentato.Dwergheim.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.Dwergheim.GameComponents {
    /// <summary>
    /// Implements UpdateActioning through EnqueueUpdateAction and CancelQueue; everything else is
    /// MonoGame lifecycle overrides plus the switching between launch and gameplay components.
    /// </summary>
    public class DwergheimGame: Game, UpdateActioning {
        public readonly GraphicsDeviceManager graphicsManager;
        /// <summary>
        /// Concurrent so any thread can hand work to the game thread; Update runs at most one of
        /// these per frame.
        /// </summary>
        private readonly ConcurrentQueue<Action> updateActions = new ConcurrentQueue<Action>();
        private readonly MousePressEventProviding mousePressEventProvider;
        private readonly UserInterface userInterface;
        private readonly GameStorage gameStorage;
        private readonly string[] launchArguments;
        private readonly DwergheimCreating factory;
        private readonly DwergheimAudioPlaying audio;
        /// <summary>
        /// Set by Launch and cleared by StartGameplay when gameplay replaces it.
        /// </summary>
        private LaunchComponent launchComponent;
        /// <summary>
        /// Non-null only between StartGameplay and QuitGameplay; Update, BeginDraw, EndDraw and the
        /// key and mouse handlers treat null as the menu state.
        /// </summary>
        private Gameplay gameplay;
        /// <summary>
        /// Holds the handle from PlayLoopedSound in Launch so StartGameplay can stop that exact
        /// loop.
        /// </summary>
        private IntPtr menuMusicHandle = IntPtr.Zero;
        /// <summary>
        /// Written by TrackSessionStart and read by TrackSessionEnd, so the end event reports the
        /// mode and duration of the most recently started session.
        /// </summary>
        private DateTime sessionStartTime;
        private bool isSinglePlayerSession;
        /// <summary>
        /// Assigned in LoadCommonContent during Initialize; null until then.
        /// </summary>
        internal TexturePackerLoader.SpriteSheet UiSpriteSheet { get; private set; }
        internal Texture2D Tileset { get; private set; }
        /// <summary>
        /// A copy of Tileset with selected cells overwritten from the elevation texture, built by
        /// CreateElevationTileset.
        /// </summary>
        internal Texture2D ElevationTileset { get; private set; }

        #region Construction

        public DwergheimGame() {
        }

        public DwergheimGame(string[] args, DwergheimCreating factory, MousePressEventProviding mousePressEventProvider, BrowserOpening browserOpener, TextClipboarding clipboard) {
            this.launchArguments = args;
            this.factory = factory;
            this.mousePressEventProvider = mousePressEventProvider;
            // Installed first so every later setup step already has a logger.
            Log.Logger = new NonBlockingLogger(false);
            // The provider is bound to this game before the UserInterface below receives it.
            mousePressEventProvider.Initialize(this);
                
            Files.CreateApplicationDirectories();
            audio = factory.GetAudioPlayer();
            SimpleSerializer.PrepareSerializers();

            // MonoGame expects the GraphicsDeviceManager to be created in the Game constructor;
            // window size and fullscreen are applied later in Initialize from saved options.
            graphicsManager = new GraphicsDeviceManager(this);
            IsFixedTimeStep = true;
            Content.RootDirectory = "Content";
            userInterface = new UserInterface(this, mousePressEventProvider, browserOpener, clipboard, audio) {
                KeyBindings = new Dictionary<Keys, Func<IEnumerable<Keys>, bool>> {
                    { Keys.Escape, _ => {
                        // Escape is first offered to gameplay (false when there is none); if it is
                        // not consumed, the top window is popped. Returning true marks the key as
                        // handled.
                        bool didStopEscape = gameplay?.EscapeScriptContinue() ?? false;
                        if (!didStopEscape) didStopEscape = userInterface.PopWindow();
                        return didStopEscape;
                    }},
                },
                DrawOrder = 1,
                UpdateOrder = 0
            };
            Components.Add(userInterface);
            // One storage instance is passed to every LaunchComponent and Gameplay created later,
            // so it survives the switches between them.
            gameStorage = new GameStorage();
        }
        #endregion

        #region Interaction with UI

        /// <summary>
        /// Callable from any thread; the action runs on the game thread in a later Update. Five
        /// queued actions take five frames to run.
        /// </summary>
        public void EnqueueUpdateAction(Action action) {
            updateActions.Enqueue(action);
        }

        /// <summary>
        /// Drops actions not yet dequeued; an action already running in Update is unaffected.
        /// </summary>
        public void CancelQueue() {
            updateActions.Clear();
        }

        /// <summary>
        /// Forwarded only while gameplay exists; ignored on the menu.
        /// </summary>
        public void OnMouseMovedOutside(Point point) {
            gameplay?.OnMouseMovedOutside(point);
        }
        #endregion

        #region Boilerplate

        protected override void Initialize() {
            var videoOptions = new OptionsStorage().LoadVideoOptions();
            // Falls back to defaults when no saved options could be loaded.
            if (videoOptions == null) videoOptions = VideoOptions.Default();
            graphicsManager.PreferredBackBufferWidth = videoOptions.Width;
            graphicsManager.PreferredBackBufferHeight = videoOptions.Height;
            graphicsManager.IsFullScreen = videoOptions.IsFullscreen;
            // With HardwareModeSwitch false, MonoGame's fullscreen is a borderless window instead
            // of a display-mode change, hence the inversion of IsBorderless.
            graphicsManager.HardwareModeSwitch = !videoOptions.IsBorderless;
            // Commits back-buffer size and fullscreen mode before any content is loaded.
            graphicsManager.ApplyChanges();

            // Fonts and widget textures are assigned before Launch adds the launch component and
            // before base.Initialize initializes the components.
            LoadCommonContent();
            Window.KeyDown += OnKeyDown;
            Window.KeyUp += OnKeyUp;
            Launch();

            // Called last so the UI and launch components added above are initialized by the base
            // class.
            base.Initialize();
        }

        protected override void Update(GameTime gameTime) {
            // Only one queued action per frame, however many are waiting.
            if (updateActions.TryDequeue(out var action)) {
                action();
            }

            mousePressEventProvider.OnNewFrame();

            // Audio is updated here only on the menu; while gameplay exists this call is skipped.
            if (gameplay == null) {
                audio.Update();
            }
            base.Update(gameTime);
            // Runs after base.Update, so after every component's Update for this frame.
            userInterface.PostUpdate();
        }

        protected override bool BeginDraw() {
            GraphicsDevice.Clear(Color.Black);
            // Gameplay view models end their update before drawing; DidFinishDrawingViewModels in
            // EndDraw closes the pair after the frame is drawn.
            gameplay?.EndUpdateViewModels();
            return base.BeginDraw();
        }

        protected override void EndDraw() {
            gameplay?.DidFinishDrawingViewModels();
            base.EndDraw();
        }

        protected override void OnExiting(object sender, ExitingEventArgs args) {
            // The session end is reported only when the game closes during gameplay.
            if (gameplay != null) {
                TrackSessionEnd();
                // Blocks the game thread for 100 ms after the end event is sent, before shutdown
                // continues.
                System.Threading.Thread.Sleep(100);
            }
            // Shutdown order: windows popped, then gameplay exit, then audio exit, then the base
            // handler.
            userInterface.PopAllWindows();
            gameplay?.OnExit();
            audio.OnExit();
            base.OnExiting(sender, args);
        }

        #endregion

        #region Notifications

        internal void QuitGameplay() {
            // Reported first, while the session fields still describe this session.
            TrackSessionEnd();
            audio.StopAllSounds();
            userInterface.PopAllWindows();
            // Removed and nulled before Launch, so Update resumes audio.Update and gameplay stops
            // receiving keys and mouse events.
            Components.Remove(gameplay);
            gameplay = null;
            audio.OnGameExit();
            // Restarts the menu music and adds a fresh launch component.
            Launch();
        }

        internal void StartGameplay(PeerToPeerNetworking network, TribeStoring tribeStorage) {
            userInterface.PopAllWindows();
            // Removing the launch component stops its updates and drawing before gameplay is
            // added.
            Components.Remove(launchComponent);
            launchComponent = null;
            // A new Gameplay is built on every start, sharing the UI, factory, mouse provider and
            // game storage.
            gameplay = new Gameplay(this, userInterface, factory, mousePressEventProvider, network, tribeStorage, gameStorage);
            gameplay.DrawOrder = 0;
            gameplay.UpdateOrder = 1;
            Components.Add(gameplay);
            // Stops the menu loop using the handle stored by Launch.
            audio.StopLoopedSound(menuMusicHandle);
            // The network's IsLocal flag is recorded as the single-player flag for analytics.
            TrackSessionStart(network.IsLocal);
        }
        #endregion

        #region Setup

        private void LoadCommonContent() {
            Layout.TitleFont = Content.Load<SpriteFont>("Fonts/Title");
            Layout.MainFont = Content.Load<SpriteFont>("Fonts/Main");
            Layout.InformationFont = Content.Load<SpriteFont>("Fonts/Information");
            Layout.HeadingFont = Content.Load<SpriteFont>("Fonts/Heading");
            Layout.ItemFont = Content.Load<SpriteFont>("Fonts/Item");
            var spriteSheetLoader = new TexturePackerLoader.SpriteSheetLoader(Content);
            // Maps sprite names to other sprite names in the atlas. Dictionary.Add throws on a
            // duplicate key, so the facet ranges and the two entries below must never yield the
            // same name twice.
            Dictionary<string, string> pseudonyms = new Dictionary<string, string>();
            AddPersonalityIcons(pseudonyms);
            // Two icon names resolve to the IconGrass sprite.
            pseudonyms.Add("IconGrassMaterial", "IconGrass");
            pseudonyms.Add("IconFirstPlant", "IconGrass");
            UiSpriteSheet = spriteSheetLoader.Load("UITextureAtlas", pseudonyms, "MissingIcon");
            Tileset = Content.Load<Texture2D>("Tileset");
            // Built from the already loaded Tileset, so Tileset must be assigned first.
            ElevationTileset = CreateElevationTileset(Tileset, Content.Load<Texture2D>("ElevationTileset"));

            // Widget textures are static fields, shared by every instance of each widget class,
            // and set once here.
            ScrollPanel.BottomShadow = UiSpriteSheet.Sprite("ShadowBottom");
            ScrollPanel.TopShadow = UiSpriteSheet.NinePatch("ShadowTop");
            ScrollPanel.LeftAndCornersShadow = UiSpriteSheet.VerticalPatch("ShadowLeftAndCorners");
            ScrollPanel.RightAndCornersShadow = UiSpriteSheet.NinePatch("ShadowRightAndCorners");

            ScrollBar.UpArrowTexture = UiSpriteSheet.Sprite("IconScrollBarUp");
            ScrollBar.UpArrowTextureActive = UiSpriteSheet.Sprite("IconScrollBarUpActive");
            ScrollBar.UpArrowTextureSelected = UiSpriteSheet.Sprite("IconScrollBarUpSelected");
            ScrollBar.DownArrowTexture = UiSpriteSheet.Sprite("IconScrollBarDown");
            ScrollBar.DownArrowTextureActive = UiSpriteSheet.Sprite("IconScrollBarDownActive");
            ScrollBar.DownArrowTextureSelected = UiSpriteSheet.Sprite("IconScrollBarDownSelected");
            ScrollBar.LeftArrowTexture = UiSpriteSheet.Sprite("IconScrollBarLeft");
            ScrollBar.LeftArrowTextureActive = UiSpriteSheet.Sprite("IconScrollBarLeftActive");
            ScrollBar.LeftArrowTextureSelected = UiSpriteSheet.Sprite("IconScrollBarLeftSelected");
            ScrollBar.RightArrowTexture = UiSpriteSheet.Sprite("IconScrollBarRight");
            ScrollBar.RightArrowTextureActive = UiSpriteSheet.Sprite("IconScrollBarRightActive");
            ScrollBar.RightArrowTextureSelected = UiSpriteSheet.Sprite("IconScrollBarRightSelected");
            // The scroll thumb reuses the button nine-patches, as do drop-down items and tree
            // buttons.
            ScrollBar.ScrollThumbTexture = UiSpriteSheet.NinePatch("ButtonNormal");
            ScrollBar.ScrollThumbTextureActive = UiSpriteSheet.NinePatch("ButtonActive");
            ScrollBar.ScrollThumbTextureSelected = UiSpriteSheet.NinePatch("ButtonSelected");
            ScrollBar.TroughTexture = UiSpriteSheet.NinePatch("ScrollBarBackground");

            TextField.Background = UiSpriteSheet.NinePatch("TextFieldBackground");
            TextField.IBar = UiSpriteSheet.Sprite("TextFieldIBar");

            SecureTextField.ShowPasswordIcon = UiSpriteSheet.Sprite("IconShowPassword");
            SecureTextField.HidePasswordIcon = UiSpriteSheet.Sprite("IconHidePassword");
            SecureTextField.BackgroundNormal = UiSpriteSheet.NinePatch("ButtonToggleNormal");
            SecureTextField.BackgroundActive = UiSpriteSheet.NinePatch("ButtonToggleActive");
            SecureTextField.BackgroundHighlighted = UiSpriteSheet.NinePatch("ButtonToggleHighlighted");
            SecureTextField.BackgroundSelected = UiSpriteSheet.NinePatch("ButtonToggleSelected");

            // The check box frame reuses the text field background.
            CheckBox.BoxTexture = UiSpriteSheet.NinePatch("TextFieldBackground");
            CheckBox.BoxTextureActive = UiSpriteSheet.Sprite("ButtonCheckBoxActive");
            CheckBox.CheckTexture = UiSpriteSheet.Sprite("IconCheck");

            Slider.IndicatorTextureNormal = UiSpriteSheet.Sprite("ButtonNormal");
            Slider.IndicatorTextureActive = UiSpriteSheet.Sprite("ButtonActive");
            Slider.IndicatorTextureSelected = UiSpriteSheet.Sprite("ButtonSelected");
            Slider.TrackTextureLeft = UiSpriteSheet.NinePatch("SliderTrackLeft");
            Slider.TrackTextureRight = UiSpriteSheet.NinePatch("SliderTrackRight");

            DualSlider.TrackTextureLeft = UiSpriteSheet.NinePatch("DualSliderTrackLeft");
            DualSlider.TrackTextureMiddle = UiSpriteSheet.NinePatch("DualSliderTrackMiddle");

            DropDown.ButtonNormal = UiSpriteSheet.Sprite("DropDownNormal");
            DropDown.ButtonActive = UiSpriteSheet.Sprite("DropDownActive");
            DropDown.ButtonSelected = UiSpriteSheet.Sprite("DropDownSelected");
            DropDown.ItemNormal = UiSpriteSheet.NinePatch("ButtonNormal");
            DropDown.ItemActive = UiSpriteSheet.NinePatch("ButtonActive");
            DropDown.ItemSelected = UiSpriteSheet.NinePatch("ButtonSelected");

            TreeTextures.ButtonNormal = UiSpriteSheet.NinePatch("ButtonNormal");
            TreeTextures.ButtonActive = UiSpriteSheet.NinePatch("ButtonActive");
            TreeTextures.ButtonSelected = UiSpriteSheet.NinePatch("ButtonSelected");
            TreeTextures.Plus = UiSpriteSheet.Sprite("IconPlus");
            TreeTextures.Minus = UiSpriteSheet.Sprite("IconMinus");

            PressShrinkReleaseGrowBar.Background = UiSpriteSheet.NinePatch("ButtonPullDown");
            TopBar.Background = UiSpriteSheet.NinePatch("BackgroundTopBar");

            // Sound banks are loaded before audio settings.
            audio.LoadSoundBanks();
            audio.LoadSettings();
        }
        
        private void OnKeyDown(object sender, InputKeyEventArgs e) {
            // The key is normalized once so the UI and gameplay receive the same value.
            var key = KeyExtensions.ReinterpretVisuallySimilarKey(e.Key);
            userInterface.OnKeyDown(key);
            // Gameplay gets the key whatever the UI did with it, but only while gameplay exists.
            gameplay?.OnKeyDown(key);
        }

        private void OnKeyUp(object sender, InputKeyEventArgs e) {
            var key = KeyExtensions.ReinterpretVisuallySimilarKey(e.Key);
            userInterface.OnKeyUp(key);
            gameplay?.OnKeyUp(key);
        }

        private void Launch() {
            menuMusicHandle = audio.PlayLoopedSound("Music/openGame");
            // Same orders as gameplay: drawn under and updated after the UI.
            launchComponent = new LaunchComponent(factory, this, gameStorage, userInterface) {DrawOrder = 0, UpdateOrder = 1};
            Components.Add(launchComponent);
        }
        #endregion

        #region Setup

        /// <summary>
        /// Ten facet groups; every id in each inclusive range maps to one shared icon sprite.
        /// </summary>
        private void AddPersonalityIcons(Dictionary<string, string> pseudonyms) {
            AddIcons(pseudonyms, ThingId.FacetExtraverted_First, ThingId.FacetExtraverted_Last, "IconFacetsExtraverted");
            AddIcons(pseudonyms, ThingId.FacetIntroverted_First, ThingId.FacetIntroverted_Last, "IconFacetsIntroverted");
            AddIcons(pseudonyms, ThingId.FacetAgreeableness_First, ThingId.FacetAgreeableness_Last, "IconFacetsAgreeableness");
            AddIcons(pseudonyms, ThingId.FacetDisagreeableness_First, ThingId.FacetDisagreeableness_Last, "IconFacetsDisagreeableness");
            AddIcons(pseudonyms, ThingId.FacetConscientiousness_First, ThingId.FacetConscientiousness_Last, "IconFacetsConscientiousness");
            AddIcons(pseudonyms, ThingId.FacetUnconscientiousness_First, ThingId.FacetUnconscientiousness_Last, "IconFacetsUnconscientiousness");
            AddIcons(pseudonyms, ThingId.FacetStability_First, ThingId.FacetStability_Last, "IconFacetsStability");
            AddIcons(pseudonyms, ThingId.FacetNeuroticism_First, ThingId.FacetNeuroticism_Last, "IconFacetsNeurotic");
            AddIcons(pseudonyms, ThingId.FacetOpenness_First, ThingId.FacetOpenness_Last, "IconFacetsOpenness");
            AddIcons(pseudonyms, ThingId.FacetClosedness_First, ThingId.FacetClosedness_Last, "IconFacetsClosedness");
        }

        private void TrackSessionStart(bool isSinglePlayer) {
            isSinglePlayerSession = isSinglePlayer;
            sessionStartTime = DateTime.UtcNow;
            factory.GetAnalytics().SendEvent("InGame", "StartGameplay", isSinglePlayerSession ? "SinglePlayer" : "Multiplayer");
        }

        private void TrackSessionEnd() {
            // Time since the last TrackSessionStart.
            TimeSpan timeNow = DateTime.UtcNow - sessionStartTime;
            // Truncated to whole seconds: 2 minutes 5.8 seconds gives 125, and that count is what
            // gets sent.
            long intervalMinutes = (long)timeNow.TotalSeconds;
            // A negative span, such as after the clock moves back, is sent as 0.
            intervalMinutes = intervalMinutes > 0 ? intervalMinutes : 0;
            factory.GetAnalytics().SendEvent("InGame", "EndGameplay", isSinglePlayerSession ? "SinglePlayer" : "Multiplayer", intervalMinutes);
        }

        /// <summary>
        /// Adds "Icon" plus the enum member's name for each id from first through last inclusive,
        /// all mapped to the same target; nothing is added when first is greater than last. Enum
        /// ToString yields the member name, or the number if no member has that value.
        /// </summary>
        private static void AddIcons(Dictionary<string, string> pseudonyms, ThingId first, ThingId last, string to) {
            for (var id = first; id <= last; id ++) {
                var icon = "Icon" + id;
                pseudonyms.Add(icon, to);
            }
        }

        /// <summary>
        /// Returns a new texture and leaves planSource unchanged; only the listed tiles' cells are
        /// copied from elevationSource.
        /// </summary>
        private Texture2D CreateElevationTileset(Texture2D planSource, Texture2D elevationSource) {
            // Tiles not in this list keep their art from the plan tileset.
            var importedTiles = new[] {Tile.WoodenFloor, Tile.WaterTopLeft, Tile.WaterTop, Tile.WaterTopRight, Tile.WaterLeft, Tile.WaterMiddle, Tile.WaterRight, Tile.WaterBottomLeft, Tile.WaterBottom, Tile.WaterBottomRight, Tile.SandSideBoundsBottom, Tile.SandSideBottom, Tile.BorderSandTopLeft, Tile.BorderSandTop, Tile.BorderSandTopRight, Tile.BorderSandLeft, Tile.Sand, Tile.BorderSandRight, Tile.BorderSandBottomLeft, Tile.BorderSandBottom, Tile.BorderSandBottomRight, Tile.SandCornerTopLeft, Tile.SandCornerTopRight, Tile.SandCornerBottomLeft, Tile.SandCornerBottomRight, Tile.SandSideBoundsBottomLeft, Tile.SandSideBoundsBottomRight, Tile.SandSideBoundsTopLeft, Tile.SandSideBoundsTopRight, Tile.SandSideBoundsLeftTop, Tile.SandSideBoundsRightTop, Tile.SandSideBoundsLeft, Tile.SandSideBoundsRight, Tile.SandSideTop, Tile.SandSideLeft, Tile.SandSideRight, Tile.SandSideTopLeftCorner, Tile.SandSideTopRightCorner, Tile.SandSideBottomLeftCorner, Tile.SandSideBottomRightCorner, Tile.SandSideTopRight, Tile.SandSideTopLeft, Tile.SandSideDoubleBottom, Tile.SandSideBottomRight, Tile.SandSideBottomLeft, Tile.Grass, Tile.GrassBoundsTopLeft, Tile.GrassBoundsTop, Tile.GrassBoundsTopRight, Tile.GrassBoundsLeft, Tile.GrassBoundsRight, Tile.GrassBoundsBottomLeft, Tile.GrassBoundsBottom, Tile.GrassBoundsBottomRight, Tile.Stone, Tile.SchnaagslossDoorLeft, Tile.SchnaagslossDoorRight, Tile.BorderGrayTopLeft, Tile.BorderGrayTop, Tile.BorderGrayTopRight, Tile.BorderGrayLeft, Tile.BorderGray, Tile.BorderGrayRight, Tile.BorderGrayBottomLeft, Tile.BorderGrayBottom, Tile.BorderGrayBottomRight, Tile.SandColumnWithShadowTop, Tile.SandColumnWithShadowMiddle, Tile.SandColumnWithShadowBottom, Tile.GrassMaskTop, Tile.GrassMaskBottom, Tile.StoneToPetrifiedWood, Tile.PetrifiedWood, Tile.PetrifiedWoodSharpBrokenEdgeBottom, Tile.RockyFloorSquiggleDownAndLeft, Tile.StandingStone, Tile.LowerStandingStone, Tile.SandPathTurnLeftToBottom, Tile.SandPathTurnRightToTop, Tile.SandPathLeftToRight, Tile.WoodenFloorLeftEdge, Tile.WoodenFloorRightEdge, Tile.WoodenMachineBaseTopLeftCorner, Tile.WoodenMachineBaseTopRightCorner, Tile.WoodenMachineOutputLeftMiddle, Tile.WoodenMachineOutputRightMiddle, Tile.RockyFloorBorderTop, Tile.RockyFloorBorderLeft, Tile.RockyFloorBorderRight, Tile.RockyFloorBorderBottomLeftCorner, Tile.RockyFloorBorderBottom, Tile.RockyFloorBorderBottomRightCorner, Tile.Tile152, Tile.RockyFloorSquiggleUpAndRight, Tile.RockyFloorWithSquigglesToTopRight, Tile.RockyFloorWithSquigglesToBottomLeft, Tile.UnevenRockySpotsAndWeb, Tile.RockySpotLeftTop, Tile.RockySpotLeft, Tile.RockySpotLeftBottom, Tile.Web, Tile.WoodenMachineBase, Tile.WoodenMachineOutputLeftTop, Tile.WoodenMachineOutputLeftBottom, Tile.WoodenMachineOutputRightTop, Tile.WoodenMachineOutputRightBottom, Tile.Ladder, Tile.GreenTree, Tile.GreenTreeTop, Tile.GreenTreeBottomLeft, Tile.RandomBushOrMushroom, Tile.Bush, Tile.BrokenStone, Tile.CutWood, Tile.DomedWood};
            var result = planSource.Duplicate(GraphicsDevice);
            foreach (Tile tile in importedTiles) {
                // Treats the enum value as a cell index in a grid 16 cells wide: value 37 gives
                // horizontal cell 5 (x = 160) and vertical cell 2 (y = 64). The variable named row
                // holds the horizontal index used for X.
                int row = (int)tile % 16;
                int column = (int)tile / 16;
                const int size = 32;
                var rect = new Rectangle(row * size, column * size, size, size);
                // 32 × 32 = 1024 pixels per cell.
                const int pixelCount = size * size;
                var pixels = new Color[pixelCount];
                // Both textures must contain the cell; GetData and SetData throw if the rectangle
                // falls outside.
                elevationSource.GetData(0, rect, pixels, 0, pixelCount);
                // Written to the same rectangle, so the elevation art replaces the plan art in
                // place.
                result.SetData(0, rect, pixels, 0, pixelCount);
            }
            return result;
        }
        #endregion
    }

    public static class TextureExtension {
        /// <summary>
        /// Copies a texture through a CPU-side pixel array into a new texture of the same size.
        /// </summary>
        public static Texture2D Duplicate(this Texture2D src, GraphicsDevice graphics) {
            // The constructor gives the default Color surface format and no mipmaps.
            var result = new Texture2D(graphics, src.Width, src.Height);
            int pixelCount = src.Width * src.Height;
            var pixels = new Color[pixelCount];
            // Reads the whole of level 0 into the array and writes it to the copy; the Color array
            // must match the source format or GetData throws.
            src.GetData(0, new Rectangle(0, 0, src.Width, src.Height), pixels, 0, pixelCount);
            result.SetData(pixels);
            return result;
        }
    }
}
