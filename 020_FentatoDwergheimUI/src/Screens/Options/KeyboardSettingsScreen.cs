using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI.Screens.Options
{
    /// <summary>
    /// Provides keyboard options for connecting keyboard commands
    /// to keyboard inputs.
    /// </summary>
    class KeyboardSettingsScreen : SettingsScreen
    {
        private const int HeadingHeight = 26;
        private const int KeyHeadingsWidth = 524;
        private const int LargeSpacing = 16;
        /// <summary>
        /// Height left below the list for the save, cancel and restore buttons.
        /// </summary>
        private const int OptionButtonsLayoutHeight = 106;

        private readonly KeyboardMapping keyboardMapper;
        private readonly OptionsScreenHandling handler;
        private Rectangle cellFrame;
        private ScrollPanel scrollPanel;

        /// <summary>
        /// Gets the keyboard options screen.
        /// </summary>
        /// <param name="keyboardMapper">Maps keyboard commands to the selected key.</param>
        /// <param name="handler">Provides handling of options management.</param>
        /// <param name="screenSize">Screen frame size.</param>
        /// <param name="ui">Manages the windows.</param>
        /// <param name="uiTextureAtlas">Images for the ui.</param>
        /// <param name="audio">Plays sounds.</param>
        internal KeyboardSettingsScreen(
            KeyboardMapping keyboardMapper,
            OptionsScreenHandling handler,
            Point screenSize,
            UserInterface ui,
            SpriteSheet uiTextureAtlas,
            DwergheimAudioPlaying audio)
            : base("Keyboard Settings", screenSize, ui, uiTextureAtlas, audio)
        {
            this.keyboardMapper = keyboardMapper;
            this.handler = handler;
            // The frame is inset by LargeSpacing on each side and stops above the bottom button
            // area.
            var layoutFrame = new Rectangle(LargeSpacing, TitleHeight + LargeSpacing, screenSize.X - LargeSpacing - LargeSpacing, screenSize.Y - TitleHeight - LargeSpacing - OptionButtonsLayoutHeight);
            AddFields(layoutFrame);
        }

        /// <summary>
        /// Rebuilds every row from the mapper so the displayed keys match its current state.
        /// </summary>
        private void UpdateKeyCommandList()
        {
            var elements = new List<Layout>();
            // The enum gives each command under its other names too, so each value is taken once.
            foreach (KeyboardCommand command in Enum.GetValues<KeyboardCommand>().Distinct())
            {
                // Obsolete commands get no row and so cannot be rebound here.
                if (command.IsObsolete()) continue;
                var cell = new KeyboardCommandCell(cellFrame, keyboardMapper, command, uiTextureAtlas);
                elements.Add(cell);
            }

            // Contents are replaced rather than added to, so rebuilding never duplicates rows.
            scrollPanel.ReplaceContent(elements);
        }

        /// <summary>
        /// Adds the key command list to the form.
        /// </summary>
        private void AddFields(Rectangle layoutFrame)
        {
            var layout = new LinearLayout(layoutFrame, Orientation.Vertical, 8);

            // Rows are inset and narrowed by 32 pixels to leave space for the scroll bar.
            cellFrame = new Rectangle(8, 0, layoutFrame.Width - 16 - 16, 44);

            // Create the title bar
            var titleFrame = new Rectangle(cellFrame.X + 4, 0, cellFrame.Width - 8, HeadingHeight);
            var titleBar = new FormLayout(titleFrame);
            var commandLabel = new Label(new Rectangle(0, 0, titleFrame.Width / 2, titleFrame.Height), "Command", TitleFont);
            // Both key headings share this row, split into two halves of 262 pixels each.
            var labelRow = new Layout(new Rectangle(0, 0, KeyHeadingsWidth, titleFrame.Height));
            var primaryKeyLabel = new Label(new Rectangle(0, 0, KeyHeadingsWidth / 2, titleFrame.Height), "Primary Key", TitleFont);
            var secondaryKeyLabel = new Label(new Rectangle(KeyHeadingsWidth / 2, 0, KeyHeadingsWidth / 2, titleFrame.Height), "Secondary Key", TitleFont);
            labelRow.AddChild(primaryKeyLabel);
            labelRow.AddChild(secondaryKeyLabel);
            primaryKeyLabel.CenterYInParent();
            secondaryKeyLabel.CenterYInParent();
            titleBar.AddChild(commandLabel);
            titleBar.AddChild(labelRow);
            commandLabel.CenterYInParent();

            // The list fills what remains after the heading row and a small gap.
            var contentFrame = new Rectangle(0, 0, layoutFrame.Width, layoutFrame.Height - titleFrame.Height - LargeSpacing / 2 - 4);
            scrollPanel = new ScrollPanel(contentFrame, Orientation.Vertical, 4, true, false, true);
            scrollPanel.Content.BackgroundColor = new Color(0xff849fa8);
            UpdateKeyCommandList();

            layout.AddChild(titleBar);
            layout.AddChild(scrollPanel);
            AddChild(layout);
            layout.CenterXInParent();
        }

        /// <summary>
        /// Save the settings and display the main menu.
        /// </summary>
        protected override void OnSaveSelected()
        {
            // Conflicting bindings block saving; only the first conflict is reported.
            if (keyboardMapper.IsValid())
            {
                bool isSaved = keyboardMapper.Save();
                if (isSaved)
                {
                    // The handler is told before closing so other parts can pick up the new
                    // bindings.
                    handler.OnKeyboardMappingSaved();
                    ui.PopWindow();
                }
                else
                {
                    ShowModalMessage("Unable to save keyboard settings. Check file permissions.");
                }
            }
            else
            {
                string errorMessage = keyboardMapper.FirstConflict();
                ShowModalMessage("Unable to save.\n" + errorMessage);
            }
        }

        /// <summary>
        /// Return to default values for the settings.
        /// </summary>
        protected override void RestoreDefaults()
        {
            keyboardMapper.RestoreDefaults();
            UpdateKeyCommandList();
            // The rows were recreated, so focus navigation must be rebuilt to point at the new
            // controls.
            RefreshFocusableControls();
        }

        /// <summary>
        /// Cancels the settings and displays the main menu.
        /// </summary>
        protected override void Cancel()
        {
            // Bindings are returned to their state when the screen opened before it closes.
            keyboardMapper.RestoreOriginal();
            ui.PopWindow();
        }

        /// <summary>
        /// Determines whether the settings are dirty.
        /// </summary>
        protected override bool IsDirty()
        {
            return keyboardMapper.IsDirty();
        }
    }
}
