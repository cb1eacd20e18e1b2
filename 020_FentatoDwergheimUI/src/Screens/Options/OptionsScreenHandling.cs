/*
 * Options callbacks; VideoSettingsScreen calls OnScreenSizeChanged after applying changed video
 * settings.
 */
namespace Fentato.Dwergheim.UI.Screens.Options
{
    public interface OptionsScreenHandling
    {
        void OnKeyboardMappingSaved();

        void OnScreenSizeChanged();
    }
}
