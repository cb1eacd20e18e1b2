/*
 * Builds the analytics consent tab: a checkbox, plus a list of tracked events that is dimmed while
 * consent is off. The stored options are read through LoadOptions, which makes a not-permitted
 * default with a new GUID when storage returns null. Toggling the checkbox only changes the
 * display. SaveSettings is what writes the choice and turns analytics on or off, and IsDirty
 * compares the checkbox with what is stored.
 */
using System;
using System.Collections.Generic;
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.UI;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI.Screens.Options
{
    class OtherTab : OptionsTab
    {
        const int PanelSpacing = 8;
        const int ItemSpacing = 4;
        const int ColumnWidth = 400;
        const int PanelHeight = 32;
        
        readonly Analysing analytics;
        readonly OptionsStoring optionsStorage;
        
        readonly CheckBox permitAnalyticsCheckbox;
        readonly ScrollPanel scrollPanel;
        readonly Label whatWeTrackLabel;

        internal OtherTab(Rectangle tabFrame,
            Analysing analytics, OptionsStoring optionsStorage, SpriteSheet uiTextureAtlas
        ) : base(tabFrame, uiTextureAtlas)
        {
            this.analytics = analytics;
            this.optionsStorage = optionsStorage;

            // Insets the content 8 pixels on every side; a 600 by 400 tab gives (8, 8, 584, 384).
            var tabLayout = new LinearLayout(new Rectangle(8, 8, Frame.Width - 16, Frame.Height - 16),
                Orientation.Vertical, PanelSpacing);

            var checkboxLayout = new FormLayout(new Rectangle(0, 0, ColumnWidth, PanelHeight));
            var checkboxLabel = new Label("Allow anonymous usage tracking", Layout.MainFont);
            permitAnalyticsCheckbox = new CheckBox();
            permitAnalyticsCheckbox.Action = this.OnAnalyticsChecked;
            
            var options = LoadOptions();
            // Starts from the stored choice, or unchecked when nothing is stored.
            permitAnalyticsCheckbox.IsChecked = options.IsPermitted;
            checkboxLayout.AddChildren(checkboxLabel, permitAnalyticsCheckbox);

            var lines = new List<string>();
            lines.Add("Starting a game");
            lines.Add("Exiting a game and game duration");
            lines.Add("Whether games are single or multiplayer");

            whatWeTrackLabel = new Label("What would be tracked", Layout.MainFont);
            var contentFrame = new Rectangle(0, 0, ColumnWidth, 100);
            scrollPanel = new ScrollPanel(contentFrame, Orientation.Vertical, ItemSpacing,
                true, false, true);
            scrollPanel.Content.BackgroundColor = new Color(0xFF849FA8);
            // A 4-pixel-high empty layout that pads the top of the list.
            scrollPanel.AddContent(new Layout(new Rectangle(0, 0, ColumnWidth, 4)));
            foreach (var line in lines)
            {
                var checkbox = new Label(line, Layout.InformationFont);
                checkbox.Frame.Offset(new Point(4, 0));
                scrollPanel.AddContent(checkbox);
            }

            tabLayout.AddChildren(checkboxLayout, whatWeTrackLabel, scrollPanel);
            this.AddChild(tabLayout);

            // Called directly so the list's opacity and the caption match the initial checkbox
            // state; the handler ignores its argument, so null is fine.
            OnAnalyticsChecked(null);
        }

        /// <summary>
        /// Reloads the options, overwrites only IsPermitted, updates analytics, then saves and
        /// returns the storage result. When nothing was stored before, the GUID made by LoadOptions
        /// in this call is the one that gets saved and used.
        /// </summary>
        internal bool SaveSettings()
        {
            var options = LoadOptions();
            options.IsPermitted = permitAnalyticsCheckbox.IsChecked;
            if (options.IsPermitted)
            {
                // Analytics is switched on or off before the save, and a failed save returns false
                // without undoing this.
                analytics.Enable(options.AnonymousId);
            }
            else
            {
                analytics.Disable();
            }

            return optionsStorage.SaveAnalyticOptions(options);
        }

        /// <summary>
        /// With nothing stored the default is not permitted, so a checked box counts as dirty.
        /// </summary>
        internal bool IsDirty()
        {
            return LoadOptions().IsPermitted != permitAnalyticsCheckbox.IsChecked;
        }

        /// <summary>
        /// Sets the checkbox back to the stored choice (unchecked when nothing is stored), then
        /// refreshes the dimming, which setting IsChecked here does not trigger itself.
        /// </summary>
        internal void RestoreDefaults()
        {
            var original = LoadOptions();
            permitAnalyticsCheckbox.IsChecked = original.IsPermitted;
            OnAnalyticsChecked(null);
        }

        internal void RestoreOriginal()
        {
        }

        /// <summary>
        /// Checked shows the list at full opacity with "What is tracked"; unchecked shows it at
        /// half opacity with "What would be tracked".
        /// </summary>
        void OnAnalyticsChecked(object button)
        {
            if (permitAnalyticsCheckbox.IsChecked)
            {
                scrollPanel.Alpha = 1f;
                whatWeTrackLabel.Alpha = 1f;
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
        /// Reads storage on every call. When nothing is stored, each call builds a new default with
        /// a different GUID, until SaveSettings persists one.
        /// </summary>
        AnalyticOptions LoadOptions()
        {
            var options = this.optionsStorage.LoadAnalyticOptions();
            if (options == null)
            {
                options = new AnalyticOptions
                {
                    IsPermitted = false,
                    AnonymousId = Guid.NewGuid().ToString(),
                };
            }

            return options;
        }
    }
}
