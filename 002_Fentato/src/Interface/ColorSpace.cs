namespace Fentato.Interface;

/// <summary>
/// Defines raw bitmap data formats.
/// </summary>
public enum ColorSpace : uint
{
    /// <summary>
    /// Invalid / Used as a flag in some methods.
    /// </summary>
    NoColorSpace = 0x00000000,
    /// <summary>
    /// Each Little member equals its plain member, for example Rgb32Little = Rgb32 = 0x08. Big
    /// variants add 0x1000, so Rgb32Big = 0x1008. Alpha variants add 0x2000, so Rgba32 = 0x2008.
    /// </summary>
    Rgba64 = 0x2012,
    Rgb48 = 0x11,
    Rgb32 = 0x08,
    /// <summary>
    /// Rgba32 is 0x08 | 0x2000 = 0x2008.
    /// </summary>
    Rgba32 = Rgb32 | 0x2000,
    Rgb24 = 0x03,
    Rgb16 = 0x05,
    Rgb15 = 0x10,
    Rgba15 = Rgb15 | 0x2000,
    Cmap8 = 0x04,
    Gray8 = 0x02,
    Gray1 = 0x01,
    Rgba64Big = 0x3012,
    Rgb48Big = 0x1011,
    Rgb32Big = 0x1008,
    Rgba32Big = Rgb32Big | 0x2000,
    Rgb24Big = 0x1003,
    Rgb16Big = 0x1005,
    Rgb15Big = 0x1010,
    Rgba15Big = Rgb15Big | 0x2000,
    /// <summary>
    /// These duplicate the plain values, so a switch can list only one name for each value.
    /// </summary>
    Rgba64Little = 0x2012,
    Rgb48Little = 0x11,
    Rgb32Little = 0x08,
    Rgba32Little = Rgb32Little | 0x2000,
    Rgb24Little = 0x03,
    Rgb16Little = 0x05,
    Rgb15Little = 0x10,
    Rgba15Little = Rgb15Little | 0x2000,
    Ycbcr422 = 0x4000,
    Ycbcr411 = 0x4001,
    Ycbcr444 = 0x4003,
    Ycbcr420 = 0x4004,
    Yuv422 = 0x4020,
    Yuv411 = 0x4021,
    Yuv444 = 0x4023,
    Yuv420 = 0x4024,
    Yuv9 = 0x402C,
    Yuv12 = 0x402D,
    Uvl24 = 0x4030,
    Uvl32 = 0x4031,
    /// <summary>
    /// 0x4031 | 0x6000 = 0x6031.
    /// </summary>
    Uvla32 = Uvl32 | 0x6000,
    Lab24 = 0x4032,
    Lab32 = 0x4033,
    Laba32 = Lab32 | 0x6000,
    Hsi24 = 0x4040,
    Hsi32 = 0x4041,
    Hsia32 = Hsi32 | 0x6000,
    Hsv24 = 0x4042,
    Hsv32 = 0x4043,
    Hsva32 = Hsv32 | 0x6000,
    Hls24 = 0x4044,
    Hls32 = 0x4045,
    Hlsa32 = Hls32 | 0x6000,
    Cmy24 = 0xC000 | 0x01,
    Cmy32 = 0xC000 | 0x02,
    /// <summary>
    /// 0xC002 | 0xE000 = 0xE002.
    /// </summary>
    Cmya32 = Cmy32 | 0xE000,
    Cmyk32 = 0xC000 | 0x03,
    /// <summary>
    /// In R5, it used the same value as Gray1, so this is kept the same for compatibility.
    /// Historically, this type was deprecated in favor of B_GRAY1.
    /// </summary>
    Monochrome1Bit = 0x01,
    Grayscale8Bit = 0x02,
    Color8Bit = 4,
    Rgb32Bit = 8,
    /// <summary>
    /// 16 equals Rgb15 (0x10), not Rgb16 (0x05).
    /// </summary>
    Rgb16Bit = 16,
    /// <summary>
    /// BigRgb16Bit aliases Rgb15Big (0x1010).
    /// </summary>
    BigRgb32Bit = Rgb32Big,
    BigRgb16Bit = Rgb15Big,
}
