using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.Simulation
{
    /// <summary>
    /// The palette entries job volumes of other tribes are drawn in, one per tribe in turn.
    /// </summary>
    internal static class Colors
    {
        internal static readonly ColorPalette[] JobVolumeRemotes =
        {
            ColorPalette.JobVolumeRemotes0, ColorPalette.JobVolumeRemotes1, ColorPalette.JobVolumeRemotes2, ColorPalette.JobVolumeRemotes3,
            ColorPalette.JobVolumeRemotes4, ColorPalette.JobVolumeRemotes5, ColorPalette.JobVolumeRemotes6, ColorPalette.JobVolumeRemotes7,
            ColorPalette.JobVolumeRemotes8, ColorPalette.JobVolumeRemotes9, ColorPalette.JobVolumeRemotes10, ColorPalette.JobVolumeRemotes11,
        };
    }
}
