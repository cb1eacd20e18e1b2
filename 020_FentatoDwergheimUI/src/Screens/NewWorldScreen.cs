/*
 * Lets the player pick a world size and a seed, shows a preview image of the generated world, and
 * continues once the player confirms. Changing the size, or entering a different seed, restarts
 * generation as a background task through NewWorldHandling. The finished texture arrives through
 * ShowPreview. Only the latest generation's token source is kept, and CancelGeneration cancels it
 * before a new run or before continuing. Continue either proceeds at once or, if the typed seed
 * forces a fresh generation, waits for that preview through continueAfterPreviewGenerated.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI.Screens
{
    public class NewWorldScreen : BusyScreen
    {
        private const int Spacing = 8;
        private const int DecoratedSpacing = 48;
        private const int SizeButtonWidth = 146;
        private const int DecoratedSizeButtonWidth = 186;

        private readonly NewWorldHandling handler;
        private readonly Panel previewPanel;
        /// <summary>
        /// Static, so the last chosen size carries over to later instances of this screen and is
        /// preselected in the constructor.
        /// </summary>
        private static WorldSize worldSize;
        private TextField seedField;
        private int seed;
        private LinearLayout seedLayout;
        private bool continueAfterPreviewGenerated;
        private CancellationTokenSource cancelGenerationTokenSource;

        public NewWorldScreen(NewWorldHandling handler, Point screenSize, Fentato.MonoGameUI.UserInterface ui, TexturePackerLoader.SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio)
            : base(screenSize, ui, uiTextureAtlas, audio)
        {
            this.handler = handler;

            AddBackButton();

            int edge = 16;

            // Each size button's Tag is its WorldSize value cast to int, which OnWorldSizeSelected
            // casts back.
            ButtonGroup worldSizeGroup = new ButtonGroup(new Rectangle(0, edge + 15, 1, 44), new LinearLayoutStrategy(Orientation.Horizontal, DecoratedSpacing, Direction.Forward)) { BackgroundColor = Color.Transparent };
            var sizeButtonRect = new Rectangle(0, 0, SizeButtonWidth, 44);
            var smallButton = CreateGroupButton(sizeButtonRect, OnWorldSizeSelected, (int)WorldSize.Small, "Small World");
            var mediumButton = CreateGroupButton(sizeButtonRect, OnWorldSizeSelected, (int)WorldSize.Medium, "Medium World");
            var bigButton = CreateGroupButton(sizeButtonRect, OnWorldSizeSelected, (int)WorldSize.Big, "Large World");
            worldSizeGroup.AddChildren(smallButton, mediumButton, bigButton);

            // Three nine-patch decoration panels, one per size button, go in a strip 40 pixels
            // wider and 30 taller than the button group, and the strip is added to the screen
            // before the group.
            LinearLayout worldSizeDecorationLayout = new LinearLayout(new Rectangle(0, edge, worldSizeGroup.Frame.Width + 40, worldSizeGroup.Frame.Height + 30), Orientation.Horizontal, 8);
            var decoratedSizeButtonRect = new Rectangle(0, 0, DecoratedSizeButtonWidth, worldSizeGroup.Frame.Height + 30);
            worldSizeGroup.SelectButton((int)worldSize);
            for (int i = 0; i < 3; ++i)
            {
                Panel decoration = new Panel(decoratedSizeButtonRect) { Texture = uiTextureAtlas.DecorationNinePatch("ButtonLargeDecoration", 9) };
                worldSizeDecorationLayout.AddChild(decoration);
            }

            var bottomForm = new Rectangle(0, screenSize.Y - 74 - 16, 344, 74);
            var continueButton = CreateDecoratedButtonPanel(bottomForm, _ => OnContinue(), "Continue");

            seedLayout = new LinearLayout(Orientation.Horizontal, 8);

            var seedLabel = new Label("Seed", Layout.InformationFont);
            // Editing the seed regenerates the preview only when the text parses as an int
            // different from the current seed.
            seedField = new TextField(new Point(160, 44), seedString =>
            {
                GeneratePreviewWithSeedString(seedString);
            }, true);
            var newSeedButton = new Button(new Point(123, 44), _ =>
            {
                GenerateNewPreview();
            }, "New Seed");
            seedLayout.AddChildren(seedLabel, seedField, newSeedButton);
            seedLabel.CenterYInParent();
            newSeedButton.SetDefaultBackgrounds(uiTextureAtlas);

            // The preview fills the height left between the seed row and the Continue button at a
            // 16:9 ratio; a height of 600 gives a width of 1066.
            int top = worldSizeDecorationLayout.Frame.Bottom + 8 + seedLayout.Frame.Bottom + 8;
            int height = screenSize.Y - top - continueButton.Frame.Height - 16 - 8;
            int width = (int)(height * 1.77777777f);
            Rectangle previewFrame = new Rectangle(0, top, width, height);
            // Hidden until ShowPreview supplies the first texture.
            previewPanel = new Panel(previewFrame) { Visible = false };

            AddChildren(
            worldSizeDecorationLayout,
            worldSizeGroup,
            seedLayout,
            previewPanel,
            continueButton);

            worldSizeDecorationLayout.CenterXInParent();
            worldSizeGroup.CenterXInParent();
            seedLayout.CenterXInParent();
            // After horizontal centring, the seed row is moved to 8 pixels below the decoration
            // strip, keeping its centred X.
            seedLayout.Frame = new Rectangle(seedLayout.Frame.X, worldSizeDecorationLayout.Frame.Bottom + 8, seedLayout.Size.X, seedLayout.Size.Y);
            continueButton.CenterXInParent();
            previewPanel.CenterXInParent();

            // Picks and displays an initial seed; the constructor itself never calls
            // UpdatePreview.
            GenerateNewSeed();
        }

        public override void OnPopped()
        {
            handler.CleanUp();
            base.OnPopped();
        }

        public void UpdatePreview()
        {
            // The previous run is cancelled before a fresh token source is created, so only one
            // source is ever held.
            CancelGeneration();
            ShowBusy("Generating world...");

            cancelGenerationTokenSource = new CancellationTokenSource();
            // The token stops a task that has not started yet, and a running OnGenerateWorld
            // drops its world and preview once it is cancelled.
            var token = cancelGenerationTokenSource.Token;
            Task.Factory.StartNew(() => handler.OnGenerateWorld(worldSize, seed, token), token);
        }

        public void ShowPreview(Texture2D previewTexture)
        {
            HideBusy();
            // The source rectangle is the configured world size scaled by 8, the region of
            // previewTexture the panel shows.
            Size previewSize = WorldSizeConfiguration.Sizes[(int)worldSize] * 8;
            Rectangle previewRect = new Rectangle(0, 0, previewSize.Width, previewSize.Height);
            SpriteFrame previewFrame = new SpriteFrame(previewTexture, previewRect, new Vector2(1f, 1f), new Vector2(0f, 0f), false);
            previewPanel.Texture = previewFrame;
            previewPanel.Visible = true;

            // Set by OnContinue when Continue had to start a new generation; the finished preview
            // then completes the continue.
            if (continueAfterPreviewGenerated)
            {
                CancelGeneration();
                handler.OnNewWorldContinue();
            }
        }

        public int GenerateNewSeed()
        {
            // Seeded from the current UTC tick count, narrowed to int.
            seed = (int)DateTime.UtcNow.Ticks;
            seedField.SetText(seed.ToString());
            return seed;
        }

        private void GenerateNewPreview()
        {
            GenerateNewSeed();
            UpdatePreview();
        }

        private void OnWorldSizeSelected(object button)
        {
            // Reselecting the current size does nothing, so no generation is restarted.
            WorldSize newSize = (WorldSize)((button as GroupButton).Tag);
            if (worldSize != newSize)
            {
                worldSize = newSize;
                UpdatePreview();
            }
        }

        /// <summary>
        /// Returns true only when a new generation was started; with seed 7, the text "42" restarts
        /// generation, while "7" or "abc" returns false.
        /// </summary>
        private bool GeneratePreviewWithSeedString(string seedString)
        {
            int newSeed;
            if (int.TryParse(seedString, out newSeed))
            {
                if (seed != newSeed)
                {
                    seed = newSeed;
                    UpdatePreview();
                    return true;
                }
            }

            return false;
        }

        private void OnContinue()
        {
            // If the field holds an unapplied seed, continuing waits for that preview; otherwise
            // any running generation is cancelled and the handler continues with the current seed
            // and size.
            var isGenerating = GeneratePreviewWithSeedString(seedField.Text);

            if (isGenerating)
            {
                this.continueAfterPreviewGenerated = true;
            }
            else
            {
                CancelGeneration();
                handler.OnNewWorldContinue();
            }
        }

        private void CancelGeneration()
        {
            // The null-conditional call also works before any generation has started, and clearing
            // the field makes a repeated call a no-op.
            this.cancelGenerationTokenSource?.Cancel();
            this.cancelGenerationTokenSource = null;
        }
    }
}
