/*
 * Builds the audio options tab, with four volume sliders (master, music, ambience, effects)
 * stacked under a "Volume" title. The constructor first builds the rows, then fills the sliders
 * from the audio service's saved settings. That order is required because the slider fields are
 * only assigned inside AddFields. After that, each slider's change handler sends its new portion
 * straight to the matching audio group on the same service.
 */
using Fentato.Dwergheim.Models;
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI.Screens.Options
{
    class AudioTab : OptionsTab
    {
        const int PanelSpacing = 8;
        const int SliderHeight = 44;
        const int SliderWidth = 380;
        const int SliderTrackHeight = 16;
        const int VolumeY = 80;
        const int ContentWidth = 480;

        /// <summary>
        /// Audio service that supplies the initial settings and receives every per-group volume
        /// change.
        /// </summary>
        readonly DwergheimAudioPlaying audio;

        /// <summary>
        /// Assigned through the out parameters in AddFields, so they stay null until the
        /// constructor has run it.
        /// </summary>
        Slider masterSlider;
        Slider musicSlider;
        Slider ambienceSlider;
        Slider effectsSlider;

        internal AudioTab(Rectangle frame, DwergheimAudioPlaying audio, SpriteSheet uiTextureAtlas)
            : base(frame, uiTextureAtlas)
        {
            this.audio = audio;

            AddFields();
            // Must follow AddFields, because SetVolumeSliders dereferences all four slider fields.
            SetVolumeSliders(audio.LoadSettings());
        }

        /// <summary>
        /// Moves each slider to the matching value in the given settings, so callers outside the
        /// tab can resync the sliders.
        /// </summary>
        internal void SetVolumeSliders(AudioOptions values)
        {
            masterSlider.SetValue(values.MasterVolume);
            musicSlider.SetValue(values.MusicVolume);
            ambienceSlider.SetValue(values.AmbienceVolume);
            effectsSlider.SetValue(values.SoundEffectsVolume);
        }

        void AddFields()
        {
            // Vertical column at y = VolumeY (80), ContentWidth (480) wide, with PanelSpacing (8)
            // between the title and each slider row.
            var volumeSettingsLayout = new LinearLayout(new Rectangle(0, VolumeY, ContentWidth, 1),
                Orientation.Vertical, PanelSpacing);

            var volumeTitle = new Label("Volume", Layout.TitleFont);

            var masterLayout = CreateVolumeSliderLayout("Master", OnMasterVolumeChanged,
                out masterSlider);

            var musicLayout = CreateVolumeSliderLayout("Music", OnMusicVolumeChanged,
                out musicSlider);

            var ambienceLayout = CreateVolumeSliderLayout("Ambience", OnAmbienceVolumeChanged,
                out ambienceSlider);

            var effectsLayout = CreateVolumeSliderLayout("Effects", OnEffectsVolumeChanged,
                out effectsSlider);

            volumeSettingsLayout.AddChildren(
                volumeTitle,
                masterLayout,
                musicLayout,
                ambienceLayout,
                effectsLayout);
            
            // Runs after the title has been added to the layout, which is the parent it centres
            // within.
            volumeTitle.CenterXInParent();

            AddChild(volumeSettingsLayout);
            // Centring happens after AddChild, once the tab itself is the parent.
            volumeSettingsLayout.CenterXInParent();
        }

        /// <summary>
        /// Builds one labelled row of ContentWidth by SliderHeight (480 by 44) with a 380-wide
        /// slider. The slider goes back through out so the caller keeps a reference for later
        /// SetValue calls.
        /// </summary>
        FormLayout CreateVolumeSliderLayout(string title, SliderChangeHandler onChanged, out Slider slider)
        {
            var layout = new FormLayout(new Rectangle(0, 0, ContentWidth, SliderHeight));
            var label = new Label(title, Layout.MainFont);

            var sliderFrame = new Rectangle(0, 0, SliderWidth, SliderHeight);
            slider = new Slider(sliderFrame, SliderTrackHeight,
                new Point(SliderHeight, SliderHeight))
            {
                IsFocusable = true,
            };

            // Each slider gets its own handler, which ties the row to a single audio group.
            slider.OnChanged = onChanged;

            layout.AddChildren(label, slider);
            return layout;
        }

        void OnMasterVolumeChanged(float portion)
        {
            audio.SetGroupVolume(AudioGroup.Master, portion);
        }

        void OnMusicVolumeChanged(float portion)
        {
            audio.SetGroupVolume(AudioGroup.Music, portion);
        }

        void OnAmbienceVolumeChanged(float portion)
        {
            audio.SetGroupVolume(AudioGroup.Ambience, portion);
            // Besides setting the level, it plays a UI sound on every ambience change, so the new
            // level can be heard.
            audio.PlayFireAndForgetSound("UI/buttonAmb");
        }

        void OnEffectsVolumeChanged(float portion)
        {
            audio.SetGroupVolume(AudioGroup.Effects, portion);
        }
    }
}
