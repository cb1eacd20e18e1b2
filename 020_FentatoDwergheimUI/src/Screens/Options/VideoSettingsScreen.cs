/*
 * Video settings page. It lists the adapter's display modes of at least 1280x720 as "WxH" strings
 * in a drop-down, next to full-screen and borderless check boxes, and fills those controls from
 * stored options or defaults. Saving or restoring defaults compares the controls with the stored
 * options. Only when something differs does it apply them to the graphics device manager, write
 * them to storage and notify the handler. Resolutions are stored as text and parsed back into a
 * Point when read.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using TexturePackerLoader;
using System;
using Fentato.Dwergheim.Shared.UI;
using System.Linq;
using System.Collections.Generic;
using Fentato.Dwergheim.Shared;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI.Screens.Options
{
    internal class VideoSettingsScreen : SettingsScreen
    {
        private const int LargeSpacing = 16;
        /// <summary>
        /// Used as the row height of both check-box rows; the resolution row uses 22.
        /// </summary>
        private const int ResolutionDropDownHeight = 44;
        private const int ResolutionDropDownWidth = 380;
        /// <summary>
        /// Vertical position of the field column, placing it below the title.
        /// </summary>
        private const int VideoY = 80;
        private const int ContentWidth = 480;

        private readonly GraphicsDeviceManager graphics;
        private readonly OptionsStoring optionsStorage;
        private readonly OptionsScreenHandling handler;
        /// <summary>
        /// Index-aligned with the drop-down entries; SelectedResolutionSize reads this list by the
        /// drop-down's selected index.
        /// </summary>
        private readonly List<string> supportedResolutions;

        /// <summary>
        /// These are assigned by the Create methods during AddFields, so AddFields must run before
        /// SetOptions reads them.
        /// </summary>
        private DropDown resolutionDropDown;
        private CheckBox isFullScreenCheckBox;
        private CheckBox isBorderlessCheckBox;

        internal VideoSettingsScreen(GraphicsDeviceManager graphics, OptionsStoring optionsStorage, OptionsScreenHandling handler, Point screenSize, UserInterface ui, SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio)
            : base("Video Settings", screenSize, ui, uiTextureAtlas, audio)
        {
            this.graphics = graphics;
            this.optionsStorage = optionsStorage;
            this.handler = handler;

            var displayModes = graphics.GraphicsDevice.Adapter.SupportedDisplayModes;
            // Each mode becomes "WidthxHeight". For example, 1920x1080 is kept as "1920x1080",
            // while 1024x768 is dropped for being narrower than 1280.
            this.supportedResolutions = displayModes.Where(d => d.Width >= 1280 && d.Height >= 720).Select(d => $"{d.Width}x{d.Height}").ToList();
            // 1280x720 is forced in at index 0 when the adapter lacks it, so the list is never
            // empty even if no mode passes the filter.
            if (supportedResolutions.Contains("1280x720") == false)
            {
                supportedResolutions.Insert(0, "1280x720");
            }

            // Must come before SetOptions, which dereferences the controls created here.
            this.AddFields();

            var videoOptions = LoadVideoOptions();
            SetOptions(videoOptions);
        }

        private void AddFields()
        {
            var videoPanel = new LinearLayout(new Rectangle(0, VideoY, ContentWidth, 1), Orientation.Vertical, LargeSpacing);
            var videoTitle = new Label("Video", Layout.TitleFont);
            var resolutionDropDown = this.CreateResolutionDropDown();
            var isFullScreenCheckboxDisplay = this.CreateIsFullScreenCheckbox();
            var isBorderlessCheckboxDisplay = this.CreateIsBorderlessCheckBox();
            // The column order is resolution, full-screen, then borderless.
            videoPanel.AddChildren(resolutionDropDown, isFullScreenCheckboxDisplay, isBorderlessCheckboxDisplay);
            videoTitle.CenterXInParent();
            this.AddChild(videoPanel);
            videoPanel.CenterXInParent();
        }

        private VideoOptions LoadVideoOptions()
        {
            var options = optionsStorage.LoadVideoOptions();
            // If storage returns null, this falls back to the default options, so callers always
            // get an object to compare or change.
            if (options is null)
            {
                options = VideoOptions.Default();
            }
            return options;
        }

        private void SetOptions(VideoOptions values)
        {
            var resolution = $"{values.Width}x{values.Height}";
            // Selection uses the same "WxH" text as the list. A stored width of 1920 and height of
            // 1080 selects the "1920x1080" entry.
            resolutionDropDown.SetSelected(resolution);
            isFullScreenCheckBox.IsChecked = values.IsFullscreen;
            isBorderlessCheckBox.IsChecked = values.IsBorderless;
        }

        private Layout CreateResolutionDropDown()
        {
            var dropDownHeight = 22;
            var panel = new FormLayout(new Rectangle(0, 0, ContentWidth, dropDownHeight));
            var dropDownFrame = new Rectangle(0, 0, ResolutionDropDownWidth, dropDownHeight);
            resolutionDropDown = new DropDown(dropDownFrame, supportedResolutions, this);
            var label = new Label("Resolution:", Layout.MainFont);
            panel.AddChildren(label, resolutionDropDown);
            return panel;
        }

        private Layout CreateIsFullScreenCheckbox()
        {
            var panel = new FormLayout(new Rectangle(0, 0, ContentWidth, ResolutionDropDownHeight));
            isFullScreenCheckBox = new CheckBox();
            var label = new Label("Full-screen:", Layout.MainFont);
            panel.AddChildren(label, isFullScreenCheckBox);
            return panel;
        }

        private Layout CreateIsBorderlessCheckBox()
        {
            var panel = new FormLayout(new Rectangle(0, 0, ContentWidth, ResolutionDropDownHeight));
            isBorderlessCheckBox = new CheckBox();
            var label = new Label("Borderless:", Layout.MainFont);
            panel.AddChildren(label, isBorderlessCheckBox);
            return panel;
        }

        protected override void OnSaveSelected()
        {
            // Save applies any changes but does not close the screen.
            ApplyChanges();
        }

        protected override void RestoreDefaults()
        {
            // Defaults are first written into the controls and then applied, so they take effect
            // and are saved only if they differ from the stored options.
            SetOptions(VideoOptions.Default());
            ApplyChanges();
        }

        protected override void Cancel()
        {
            // Closing without applying discards the control values; storage and the graphics
            // device stay unchanged.
            ui.PopWindow();
        }

        protected override bool IsDirty()
        {
            // Compares against freshly loaded storage each time, not against the values shown when
            // the screen opened.
            var videoOptions = LoadVideoOptions();
            var resolution = SelectedResolutionSize();
            return AreOptionsDirty(videoOptions, resolution);
        }

        private void ApplyChanges()
        {
            // A freshly loaded options object is changed below and written back, so only the four
            // video fields are altered.
            var videoOptions = LoadVideoOptions();
            var resolution = SelectedResolutionSize();
            var dirty = AreOptionsDirty(videoOptions, resolution);
            if (dirty)
            {
                graphics.PreferredBackBufferWidth = resolution.X;
                graphics.PreferredBackBufferHeight = resolution.Y;
                var borderless = isBorderlessCheckBox.IsChecked;
                // Borderless is expressed by turning hardware mode switching off. With Full-screen
                // also checked, MonoGame then fills the screen with a borderless window instead of
                // changing the display mode.
                graphics.HardwareModeSwitch = (borderless == false);
                graphics.IsFullScreen = isFullScreenCheckBox.IsChecked;
                // All preferred values are set first, so one ApplyChanges call resizes and
                // switches mode together.
                graphics.ApplyChanges();

                videoOptions.Width = resolution.X;
                videoOptions.Height = resolution.Y;
                videoOptions.IsBorderless = isBorderlessCheckBox.IsChecked;
                videoOptions.IsFullscreen = isFullScreenCheckBox.IsChecked;
                // Storage is written only after the graphics device has applied the new settings.
                optionsStorage.SaveVideoOptions(videoOptions);

                // The handler is notified last, once both the device and storage reflect the new
                // size.
                handler.OnScreenSizeChanged();
            }
        }

        private Point SelectedResolutionSize()
        {
            // Parses the selected entry, for example "1600x900", split on 'x', into Point(1600,
            // 900).
            var option = supportedResolutions[resolutionDropDown.SelectedIndex];
            var parts = option.Split('x');
            var resolution = new Point(int.Parse(parts[0]), int.Parse(parts[1]));
            return resolution;
        }

        private bool AreOptionsDirty(VideoOptions videoOptions, Point selectedSize)
        {
            // Any single difference counts; for example, toggling only Borderless makes the
            // options dirty.
            return (videoOptions.Width != selectedSize.X) ||
                (videoOptions.Height != selectedSize.Y) ||
                (videoOptions.IsFullscreen != isFullScreenCheckBox.IsChecked) ||
                (videoOptions.IsBorderless != isBorderlessCheckBox.IsChecked);
        }
    }
}
