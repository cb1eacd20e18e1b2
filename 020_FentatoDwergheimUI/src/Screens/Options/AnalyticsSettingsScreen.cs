/*
 * Lets the player switch anonymous usage tracking on or off, and shows what would be tracked. The
 * stored options are read again through LoadOptions each time they are needed: in the constructor,
 * when saving and when checking for changes. When storage returns null, LoadOptions supplies a
 * record that is not permitted and has a fresh identifier. Saving switches analytics on or off
 * before writing the options, and the window closes only if the write succeeds. OnAnalyticsChecked
 * keeps the dimming and heading of the tracked-items list in step with the checkbox, so code that
 * sets the checkbox itself calls it afterwards.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI.Screens.Options
{
    /// <summary>
    /// Provides the option for permitting anonymous usage tracking.
    /// </summary>
    class AnalyticsSettingsScreen : SettingsScreen
    {
        private const int ColumnWidth = 400;
        private const int PanelHeight = 32;

        private readonly Analysing analytics;
        private readonly OptionsStoring optionsStorage;
        private readonly CheckBox permitAnalyticsCheckbox;
        private readonly Label whatWeTrackLabel;
        private readonly ScrollPanel scrollPanel;

        /// <summary>
        /// Gets the analytics settings screen.
        /// </summary>
        internal AnalyticsSettingsScreen(
            Analysing analytics,
            OptionsStoring optionsStorage,
            Point screenSize,
            UserInterface ui,
            SpriteSheet uiTextureAtlas,
            DwergheimAudioPlaying audio)
            : base("Analytics Settings", screenSize, ui, uiTextureAtlas, audio)
        {
            this.analytics = analytics;
            this.optionsStorage = optionsStorage;

            // The column starts 24 pixels in and just below the title, with 8 pixels between
            // children, and is 32 pixels shorter than the frame.
            var vLayout = new LinearLayout(new Rectangle(24, TitleHeight, Frame.Width - 16, Frame.Height - 16 - 16), Orientation.Vertical, 8);

            var formLayout = new FormLayout(new Rectangle(0, 0, ColumnWidth, PanelHeight));
            var permitAnalyticsLabel = new Label("Allow anonymous usage tracking", MainFont);
            permitAnalyticsCheckbox = new CheckBox();
            permitAnalyticsCheckbox.Action = OnAnalyticsChecked;
            // When nothing is stored, this falls back to a record that is not permitted, so the
            // checkbox starts unchecked.
            AnalyticOptions options = LoadOptions();
            permitAnalyticsCheckbox.IsChecked = options.IsPermitted;
            formLayout.AddChildren(permitAnalyticsLabel, permitAnalyticsCheckbox);

            var informationStrings = new List<string>();
            informationStrings.Add("Starting a game");
            informationStrings.Add("Exiting a game and game duration");
            informationStrings.Add("Whether games are single or multiplayer");
            whatWeTrackLabel = new Label("What would be tracked", MainFont);
            var scrollFrame = new Rectangle(0, 0, ColumnWidth, 100);
            scrollPanel = new ScrollPanel(scrollFrame, Orientation.Vertical, 4, true, false, true);
            scrollPanel.Content.BackgroundColor = new Color(0xff849fa8);
            // An empty 4-pixel-high layout serves as top padding before the first entry.
            scrollPanel.AddContent(new Layout(new Rectangle(0, 0, ColumnWidth, 4)));
            foreach (string information in informationStrings)
            {
                var informationLabel = new Label(information, InformationFont);
                // Moves each entry 4 pixels right, away from the panel's left edge.
                informationLabel.Frame.Offset(new Point(4, 0));
                scrollPanel.AddContent(informationLabel);
            }

            vLayout.AddChildren(formLayout, whatWeTrackLabel, scrollPanel);
            AddChild(vLayout);
            // This runs only after scrollPanel and whatWeTrackLabel exist, because the handler
            // writes to both. It sets the starting dimming and heading to match the stored
            // permission.
            OnAnalyticsChecked(null);
        }

        /// <summary>
        /// Performs a save of the settings.
        /// </summary>
        protected override void OnSaveSelected()
        {
            // The options are reloaded so the stored AnonymousId is kept. If nothing is stored,
            // the new identifier made here is the one that gets saved.
            AnalyticOptions options = LoadOptions();
            options.IsPermitted = permitAnalyticsCheckbox.IsChecked;
            if (options.IsPermitted)
            {
                // Analytics changes state before the save below is tried, so the switch takes
                // effect even when the save fails and the message is shown.
                analytics.Enable(options.AnonymousId);
            }
            else
            {
                analytics.Disable();
            }

            bool isSaved = optionsStorage.SaveAnalyticOptions(options);
            if (isSaved)
            {
                // The window closes only after a successful save. On failure it stays open, so the
                // player can retry or cancel.
                ui.PopWindow();
            }
            else
            {
                ShowModalMessage("Unable to save Analytics Settings. Check file permissions.");
            }
        }

        /// <summary>
        /// Compares the current option to the original.
        ///  </summary>
        protected override bool IsDirty()
        {
            // The comparison is against storage, not against a value cached when the screen
            // opened. With nothing stored, the baseline is not permitted.
            AnalyticOptions options = LoadOptions();
            return options.IsPermitted != permitAnalyticsCheckbox.IsChecked;
        }

        /// <summary>
        /// Restores the original options.
        /// </summary>
        protected override void RestoreDefaults()
        {
            // Only the checkbox changes here. Nothing reaches storage or analytics until Save is
            // selected.
            permitAnalyticsCheckbox.IsChecked = false;
            // Setting IsChecked in code is followed by an explicit call to the handler, so the
            // display matches the new value.
            OnAnalyticsChecked(null);
        }

        /// <summary>
        /// Delegates the cancel operation.
        /// </summary>
        protected override void Cancel()
        {
            ui.PopWindow();
        }

        /// <summary>
        /// Dims the what we track if not permitted.
        /// </summary>
        /// <param name="button">Identifies the button that triggered the action.</param>
        private void OnAnalyticsChecked(Object button)
        {
            // Checked gives full opacity and the heading "What is tracked". Unchecked gives half
            // opacity and "What would be tracked". The parameter is not read, which is why the
            // screen's own calls pass null.
            if (permitAnalyticsCheckbox.IsChecked)
            {
                scrollPanel.Alpha = 1.0f;
                whatWeTrackLabel.Alpha = 1.0f;
                whatWeTrackLabel.Text = "What is tracked";
            }
            else
            {
                scrollPanel.Alpha = 0.5f;
                whatWeTrackLabel.Alpha = 0.5f;
                whatWeTrackLabel.Text = "What would be tracked";
            }
        }

        /// <summary>
        /// Loads from storage.
        /// </summary>
        private AnalyticOptions LoadOptions()
        {
            AnalyticOptions options = optionsStorage.LoadAnalyticOptions();
            // A null result means nothing is stored. Each such call makes a new GUID, so the
            // identifier stays unsettled until one record is saved.
            if (options == null)
            {
                options = new AnalyticOptions();
                options.IsPermitted = false;
                options.AnonymousId = Guid.NewGuid().ToString();
            }

            return options;
        }
    }
}
