namespace Fentato.Interface;

public enum FontMetricMode : uint
{
    /// <summary>
    /// font metrics need to be identical on screen and in print
    /// </summary>
    ScreenMetric = 0,
    /// <summary>
    /// font metrics may differ on screen and in print due to different rendering
    /// </summary>
    PrintingMetric = 1
}
