/*
 * Builds a save dialog: a scrolling grid of existing game files above a row holding a filename
 * field, a Save button and a Cancel button. Each listed file becomes a GameFileButton whose Tag is
 * its position in the listing, and the screen passes itself to each button as its ButtonGrouping.
 * Clicking a file copies its name into the field. Typing sanitises the text, enables Save only for
 * a non-empty name, and highlights any listed file with a matching name, ignoring case and an
 * optional ".drg" suffix. Saving runs the same match and asks for confirmation before an existing
 * file is overwritten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI.Screens
{
    public class SaveGameScreen : OpaqueScreen, ButtonGrouping
    {
        private const int Border = 16;
        private const int SaveButtonWidth = 144;
        private const int Spacing = 8;

        private readonly SaveGameHandling handler;
        private readonly List<GameFileButton> gameFileButtons = new List<GameFileButton>();

        private TextField saveNameEdit;
        private Button saveButton;
        /// <summary>
        /// Tag of the file button most recently selected, either by a click or by a typed name that
        /// matches; clearing the highlight leaves it unchanged.
        /// </summary>
        private int selectedGameIndex;

        public SaveGameScreen(SaveGameHandling handler, GameFileListing gameFileLister, Point screenSize,
            UserInterface ui, TexturePackerLoader.SpriteSheet uiTextureAtlas, Fentato.Dwergheim.Shared.DwergheimAudioPlaying audio)
            : base(screenSize, ui, uiTextureAtlas, audio)
        {
            this.handler = handler;

            // The buttons must exist before the grid loop below, which reads the list to fill the
            // rows.
            CreateGameFileButtons(gameFileLister);

            LinearLayout layout = new LinearLayout(new Rectangle(Border, Border, screenSize.X - 2 * Border, screenSize.Y - 2 * Border), Orientation.Vertical, Spacing);

            int panelWidth = screenSize.X - 2 * Border;
            // Leaves room under the scroll panel for the button row. For a 1280x720 screen,
            // panelWidth is 1280 - 32 = 1248 and panelHeight is 720 - 32 - 74 - 16 = 598.
            int panelHeight = screenSize.Y - 2 * Border
                - DecoratedButtonHeight
                - Border;
            ScrollPanel panel = new ScrollPanel(
                new Rectangle(0, 0, panelWidth, panelHeight),
                Orientation.Vertical, spacing: 4,
                showsIndicatorsHorizontal: true, showsIndicatorsVertical: false,
                contentHugsBounds: true);
            panel.Content.BackgroundColor = new Color(0xFF849FA8);

            // Each grid cell is 408 pixels wide. A panel narrower than 408 still gets one column,
            // so the loop below always advances.
            int columnCount = Math.Max(1, panelWidth / 408);
            // Fills rows of columnCount buttons each. With panelWidth 1248 there are 1248 / 408 =
            // 3 columns, so seven files give rows holding indices 0-2, 3-5 and 6.
            for (int i = 0; i < this.gameFileButtons.Count; i += columnCount)
            {
                LinearLayout row = new LinearLayout(new Rectangle(4, 0, 408 * columnCount, 100), Orientation.Horizontal, 4);
                for (int column = 0; column < columnCount; ++column)
                {
                    int index = i + column;
                    if (index < this.gameFileButtons.Count)
                    {
                        row.AddChild(this.gameFileButtons[index]);
                    }
                }

                if (row.Children.Count > 0)
                {
                    panel.AddContent(row);
                }
            }

            LinearLayout buttonRow = new LinearLayout(new Rectangle(0, 0, panelWidth, DecoratedButtonHeight), Orientation.Horizontal, spacing: Spacing);

            // The field takes whatever width the two small buttons and three spacings leave: 1248
            // - 24 - 440 = 784 for the example width.
            Rectangle fieldFrame = new Rectangle(0, 0, panelWidth - 3 * Spacing - 2 * SmallDecoratedButtonWidth, TextFieldHeight);
            // The field's text callback takes the same save path as the Save button.
            this.saveNameEdit = new TextField(fieldFrame, text => this.OnSaveSelected(), selectAllOnFocus: true);
            this.saveNameEdit.OnTextChanged += this.OnSaveNameChanged;

            Rectangle buttonFrame = new Rectangle(0, 0, SmallDecoratedButtonWidth, DecoratedButtonHeight);
            DecoratedButtonPanel saveButtonPanel = this.CreateDecoratedButtonPanel(buttonFrame, button => this.OnSaveSelected(), "Save");
            DecoratedButtonPanel cancelButtonPanel = this.CreateDecoratedButtonPanel(buttonFrame, button => ui.PopWindow(), "Cancel");
            this.saveButton = saveButtonPanel.Button;
            // Save starts disabled and at half opacity until OnSaveNameChanged or a file click
            // supplies a non-empty name.
            this.saveButton.InteractionEnabled = false;
            this.saveButton.Alpha = 0.5f;

            buttonRow.AddChild(this.saveNameEdit);
            buttonRow.AddChild(saveButtonPanel);
            buttonRow.AddChild(cancelButtonPanel);
            // The text field is 44 pixels tall and the buttons are 74, so each child is centred
            // vertically within the row.
            foreach (Layout child in buttonRow.Children)
            {
                child.CenterYInParent();
            }

            layout.AddChild(panel);
            layout.AddChild(buttonRow);
            AddChild(layout);
        }

        public void DeselectAll()
        {
            foreach (GameFileButton button in this.gameFileButtons)
            {
                button.State = ControlState.Normal;
            }
        }

        /// <summary>
        /// Selecting a button clears all highlights and then marks one button. A tag at or past the
        /// end of the list returns null and leaves the selection as it was. A negative tag fails in
        /// the list indexer.
        /// </summary>
        public GroupButton SelectButton(int tag)
        {
            if (tag < this.gameFileButtons.Count)
            {
                this.selectedGameIndex = tag;
                this.DeselectAll();
                this.gameFileButtons[this.selectedGameIndex].State = ControlState.Selected;
                return this.gameFileButtons[tag];
            }

            return null;
        }

        private void CreateGameFileButtons(GameFileListing gameFileLister)
        {
            IEnumerable<GameFileDisplay> games = gameFileLister.ListGameFiles();
            int index = 0;
            foreach (GameFileDisplay game in games)
            {
                GameFileButton button = new GameFileButton(game, this.OnGameFileSelected, this) { Tag = index };
                button.SetDefaultBackgrounds(this.uiTextureAtlas);
                this.gameFileButtons.Add(button);
                ++index;
            }
        }

        private void OnSaveNameChanged(string text)
        {
            // The handler's sanitised form replaces the field text whenever it differs, so the
            // field only ever shows an acceptable filename.
            string name = this.handler.SanitiseFilename(text);
            if (name != text)
            {
                this.saveNameEdit.SetText(name);
            }

            this.saveButton.InteractionEnabled = name.Length > 0;
            this.saveButton.Alpha = this.saveButton.InteractionEnabled ? 1.0f : 0.5f;

            // Compares the text as received against every listed name. A match highlights that
            // button; with no match, all highlights are cleared.
            GameFileButton sameButton = this.gameFileButtons.FirstOrDefault(button => this.IsGameFileName(button, text));
            if (sameButton != null)
            {
                this.SelectButton(sameButton.Tag);
            }
            else
            {
                this.DeselectAll();
            }
        }

        private void OnSaveSelected()
        {
            string filename = this.saveNameEdit.Text;
            // An empty field does nothing.
            if (filename.Length > 0)
            {
                // For example, "Fort.DRG" matches a listed file named "fort", so it counts as
                // existing.
                bool existingFile = this.gameFileButtons.Any(button => this.IsGameFileName(button, filename));
                if (existingFile)
                {
                    // The save runs only if the player picks Overwrite.
                    // ShowDestructiveModalOptions places Overwrite first, which gives it the
                    // destructive styling.
                    ModalAction overwriteOption = new ModalAction("Overwrite", delegate ()
                    {
                        this.handler.SaveGame(filename);
                    });
                    ModalAction cancelOption = new ModalAction("Cancel");
                    this.ShowDestructiveModalOptions("Overwrite existing file " + filename + "?", overwriteOption, cancelOption);
                }
                else
                {
                    this.handler.SaveGame(filename);
                }
            }
        }

        private void OnGameFileSelected(object button)
        {
            // The cast assumes every sender is one of this screen's GameFileButtons.
            GameFileButton gameButton = (GameFileButton) button;
            string name = gameButton.Display.Name;
            this.selectedGameIndex = gameButton.Tag;
            this.saveNameEdit.SetText(name);
            // Enables Save here directly rather than relying on the name-change handler.
            this.saveButton.InteractionEnabled =  name.Length > 0;
            this.saveButton.Alpha = this.saveButton.InteractionEnabled ? 1.0f : 0.5f;
        }

        private bool IsGameFileName(GameFileButton button, string text)
        {
            string lowerCaseButtonFilename = button.Display.Name.ToLower();
            string lowerCaseText = text.ToLower();
            // Both sides are lower-cased, so "Keep" matches "keep" and "keep.drg" but not
            // "keep.sav".
            return lowerCaseButtonFilename == lowerCaseText || lowerCaseButtonFilename + ".drg" == lowerCaseText;
        }
    }
}
