/*
 * Lists saved games as a grid of selectable file buttons inside a vertical scroll panel, with Load
 * and Cancel buttons below it. The file list is read once from the GameFileListing when the screen
 * is built. Each button's Tag equals its position in gameFileButtons, and selection and loading
 * both use that index. The screen is the ButtonGrouping for its buttons and keeps one of them in
 * the Active and Selected state. Load hands the selected file's name to the LoadGameHandling
 * handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI.Screens
{
    public class LoadGameScreen : OpaqueScreen, ButtonGrouping
    {
        private const int Border = 16;
        private const int LoadButtonWidth = 144;
        private const int Spacing = 8;

        private readonly LoadGameHandling handler;
        private readonly List<GameFileButton> gameFileButtons = new List<GameFileButton>();
        /// <summary>
        /// Index into gameFileButtons of the chosen file; stays 0 when the list is empty, which
        /// OnLoadSelected checks for.
        /// </summary>
        private int selectedGameIndex;

        public LoadGameScreen(LoadGameHandling handler, GameFileListing gameFileLister, Point screenSize, Fentato.MonoGameUI.UserInterface ui, TexturePackerLoader.SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio)
            : base(screenSize, ui, uiTextureAtlas, audio)
        {
            this.handler = handler;

            CreateGameFileButtons(gameFileLister);

            var layout = new LinearLayout(new Rectangle(Border, Border, screenSize.X - 2 * Border, screenSize.Y - 2 * Border), Orientation.Vertical, Spacing);

            int contentWidth = screenSize.X - 2 * Border;
            // The scroll area height leaves room for the 74-pixel button row plus a Border gap;
            // for a 1280x720 screen, contentWidth is 1248 and contentHeight is 720 - 32 - 74 - 16
            // = 598.
            int contentHeight = screenSize.Y - 2 * Border - 74 - Border;
            var scrollPanel = new ScrollPanel(new Rectangle(0, 0, contentWidth, contentHeight), Orientation.Vertical, 4, true, false, true);
            scrollPanel.Content.BackgroundColor = new Color(0xFF849FA8);

            // Each file button takes a 408-pixel slot. Content narrower than 408 still gets one per
            // row, so the row loop below always advances.
            int itemsPerRow = Math.Max(1, contentWidth / 408);

            // Buttons are split into rows of itemsPerRow; at 1248 pixels that is 3 per row, so 7
            // files give rows of 3, 3 and 1.
            for (int i = 0; i < gameFileButtons.Count; i += itemsPerRow)
            {
                var rowLayout = new LinearLayout(new Rectangle(4, 0, 408 * itemsPerRow, 100), Orientation.Horizontal, 4);

                for (int j = 0; j < itemsPerRow; j++)
                {
                    int buttonIndex = i + j;
                    // The last row may be partial; indices past the end of the list are skipped.
                    if (buttonIndex < gameFileButtons.Count)
                    {
                        rowLayout.AddChild(gameFileButtons[buttonIndex]);
                    }
                }

                if (rowLayout.Children.Count > 0)
                {
                    scrollPanel.AddContent(rowLayout);
                }
            }

            var loadLayout = new LinearLayout(new Rectangle(0, 0, contentWidth, 74), Orientation.Horizontal, Spacing);

            var loadBackButtonRect = new Rectangle(0, 0, LoadButtonWidth + 76, 74);
            var loadButton = CreateDecoratedButtonPanel(loadBackButtonRect, _ => OnLoadSelected(), "Load");
            var backButton = CreateDecoratedButtonPanel(loadBackButtonRect, _ => ui.PopWindow(), "Cancel");

            loadLayout.AddChild(loadButton);
            loadLayout.AddChild(backButton);

            layout.AddChild(scrollPanel);
            layout.AddChild(loadLayout);

            AddChild(layout);

            // Preselects the first file; with no files SelectButton returns null and nothing is
            // highlighted.
            SelectButton(0);
        }

        private void OnLoadSelected()
        {
            // The range check makes Load do nothing when there are no saved games.
            if (selectedGameIndex < gameFileButtons.Count)
            {
                var filename = gameFileButtons[selectedGameIndex].Display.Filename;
                handler.LoadGame(filename);
            }
        }

        public void DeselectAll()
        {
            foreach (GameFileButton button in gameFileButtons)
                button.State = ControlState.Normal;
        }

        /// <summary>
        /// tag is an index into gameFileButtons; an out-of-range tag leaves the index and every
        /// button state unchanged and returns null.
        /// </summary>
        public GroupButton SelectButton(int tag)
        {
            if (tag < gameFileButtons.Count)
            {
                selectedGameIndex = tag;
                DeselectAll();
                gameFileButtons[selectedGameIndex].State = ControlState.Active | ControlState.Selected;
                return gameFileButtons[tag];
            }
            return null;

        }

        private void CreateGameFileButtons(GameFileListing gameFileLister)
        {
            var gameFileDisplayables = gameFileLister.ListGameFiles();

            int index = 0;
            foreach (var gameFileDisplay in gameFileDisplayables)
            {
                // The click callback records only the index, not the highlight; Tag must be the
                // list position for this to select the right file.
                var button = new GameFileButton(gameFileDisplay, btn => { selectedGameIndex = (btn as Button).Tag; }, this);
                button.Tag = index;
                button.SetDefaultBackgrounds(this.uiTextureAtlas);
                gameFileButtons.Add(button);
                ++index;
            }
        }
    }
}
