using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using TexturePackerLoader;
using Microsoft.Xna.Framework;
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI.Screens.Options
{
    /// <summary>
    /// Provides audio options for the volume levels.
    /// </summary>
    class AudioSettingsScreen : SettingsScreen
    {
        /// <summary>
        /// Used for the slider height and for the square thumb, which is SliderHeight by
        /// SliderHeight.
        /// </summary>
        private const int SliderHeight = 44;
        private const int SliderWidth = 380;
        private const int SliderTrackHeight = 16;
        /// <summary>
        /// Vertical offset of the volume block, leaving room for the screen title above it.
        /// </summary>
        private const int VolumeY = 80;
        private const int ContentWidth = 480;

        /// <summary>
        /// Kept separately so handlers and save, cancel and restore all act on the same audio
        /// instance.
        /// </summary>
        private readonly DwergheimAudioPlaying dwergheimAudio;
        private Slider masterSlider;
        private Slider musicSlider;
        private Slider ambienceSlider;
        private Slider effectsSlider;
        private Slider uiSlider;

        /// <summary>
        /// Gets the audio option screen.
        /// </summary>
        internal AudioSettingsScreen(Point screenSize, UserInterface ui, SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio)
            : base("Audio Settings", screenSize, ui, uiTextureAtlas, audio)
        {
            dwergheimAudio = audio;
            AddFields();
            // Sliders must exist before their values are set, so AddFields runs first.
            SetVolumeSliders(audio.LoadSettings());
        }

        /// <summary>
        /// Sets the volume sliders to the given values.
        /// </summary>
        private void SetVolumeSliders(AudioOptions values)
        {
            masterSlider.SetValue(values.MasterVolume);
            musicSlider.SetValue(values.MusicVolume);
            ambienceSlider.SetValue(values.AmbienceVolume);
            effectsSlider.SetValue(values.SoundEffectsVolume);
            uiSlider.SetValue(values.UIVolume);
        }

        /// <summary>
        /// Adds the volume sliders to the form.
        /// </summary>
        private void AddFields()
        {
            // Height 1 is a starting value; the linear layout is given its size as children are
            // added.
            var layout = new LinearLayout(new Rectangle(0, VolumeY, ContentWidth, 1), Orientation.Vertical, 8);

            var volumeLabel = new Label("Volume", TitleFont);
            FormLayout masterFormLayout = CreateVolumeSliderLayout("Master", OnMasterVolumeChanged, out masterSlider);
            FormLayout musicFormLayout = CreateVolumeSliderLayout("Music", OnMusicVolumeChanged, out musicSlider);
            FormLayout ambienceFormLayout = CreateVolumeSliderLayout("Ambience", OnAmbienceVolumeChanged, out ambienceSlider);
            FormLayout effectsFormLayout = CreateVolumeSliderLayout("Effects", OnEffectsVolumeChanged, out effectsSlider);
            FormLayout uiFormLayout = CreateVolumeSliderLayout("UI", OnUIVolumeChanged, out uiSlider);

            layout.AddChildren(volumeLabel, masterFormLayout, musicFormLayout, ambienceFormLayout, effectsFormLayout, uiFormLayout);
            // Centring happens after the label is added because it centres within its parent.
            volumeLabel.CenterXInParent();

            AddChild(layout);
            // Centred after AddChild for the same reason, since the layout needs a parent to
            // centre in.
            layout.CenterXInParent();
        }

        /// <summary>
        /// Creates a form layout with a volume control.
        /// </summary>
        /// <param name="title">Identifies the volume control.</param>
        /// <param name="onChanged">Handles value changed.</param>
        /// <param name="slider">Is set to the slider control.</param>
        private FormLayout CreateVolumeSliderLayout(string title, SliderChangeHandler onChanged, out Slider slider)
        {
            var formLayout = new FormLayout(new Rectangle(0, 0, ContentWidth, SliderHeight));
            var label = new Label(title, MainFont);
            slider = new Slider(new Rectangle(0, 0, SliderWidth, SliderHeight), SliderTrackHeight, new Point(SliderHeight, SliderHeight));
            // Focusable so the sliders can be reached and adjusted without a pointer.
            slider.IsFocusable = true;
            slider.OnChanged = onChanged;
            formLayout.AddChildren(label, slider);
            return formLayout;
        }

        /// <summary>
        /// Handles changing the volume.
        /// </summary>
        /// <param name="portion">Portion of the volume control.</param>
        private void OnMasterVolumeChanged(float portion)
        {
            // The music, ambience, effects and UI buses sit under this one, so master scales all
            // of them.
            dwergheimAudio.SetVolume("MIX_BUS", portion);
        }

        /// <summary>
        /// Handles changing the music volume.
        /// </summary>
        /// <param name="portion">Portion of the volume control.</param>
        private void OnMusicVolumeChanged(float portion)
        {
            dwergheimAudio.SetVolume("MIX_BUS/MUS_BUS", portion);
        }

        /// <summary>
        /// Handles changing the ambience volume.
        /// </summary>
        /// <param name="portion">Portion of the volume control.</param>
        private void OnAmbienceVolumeChanged(float portion)
        {
            dwergheimAudio.SetVolume("MIX_BUS/AMB_BUS", portion);
            // A sample sound is played so the new ambience level can be heard while dragging.
            dwergheimAudio.PlaySound("UI/buttonAmb");
        }

        /// <summary>
        /// Handles changing the sound effects volume.
        /// </summary>
        /// <param name="portion">Portion of the volume control.</param>
        private void OnEffectsVolumeChanged(float portion)
        {
            dwergheimAudio.SetVolume("MIX_BUS/SFX_BUS", portion);
        }

        /// <summary>
        /// Handles changing the UI volume.
        /// </summary>
        /// <param name="portion">Portion of the volume control.</param>
        private void OnUIVolumeChanged(float portion)
        {
            dwergheimAudio.SetVolume("MIX_BUS/UI_BUS", portion);
        }

        /// <summary>
        /// Save the settings and display the main menu.
        /// </summary>
        protected override void OnSaveSelected()
        {
            // Volumes are already applied while dragging, so save only persists the current state
            // held by the audio object.
            bool isSaved = dwergheimAudio.SaveSettings();
            if (isSaved)
            {
                ui.PopWindow();
            }
            else
            {
                ShowModalMessage("Unable to save audio settings. Check file permissions.");
            }
        }

        /// <summary>
        /// Return to default values for the settings.
        /// </summary>
        protected override void RestoreDefaults()
        {
            // Restoring defaults updates the audio first; the sliders are then set to match the
            // returned values.
            AudioOptions options = dwergheimAudio.RestoreDefaultSettings();
            SetVolumeSliders(options);
        }

        /// <summary>
        /// Cancels the settings and displays the main menu.
        /// </summary>
        protected override void Cancel()
        {
            // restore the original options
            dwergheimAudio.RestoreOriginalSettings();
            // The original levels are restored before closing, so no live slider change survives a
            // cancel.
            ui.PopWindow();
        }

        /// <summary>
        /// Determines whether the settings are dirty.
        /// </summary>
        protected override bool IsDirty()
        {
            // Dirty state is held by the audio object, which tracks changes since the screen
            // opened.
            return dwergheimAudio.AreSettingsDirty();
        }
    }
}
