/*
 * Fills a 256-entry table of packed colours once, in the static constructor, and turns a palette
 * entry into its packed value through the Value extension. Set converts each 0xRRGGBB literal into
 * the byte order the table holds. The three loops fill runs of palette entries by adding an offset
 * to the first entry of each run, so they depend on those entries being numbered one after
 * another. Any palette entry whose numeric value is 256 or more would fall outside the table.
 */
using Fentato.Dwergheim.Models;

namespace Fentato.Dwergheim.UI
{
    /// <summary>
    /// The colour of each palette entry, as packed values in MonoGame's Color order (alpha in the
    /// top byte, then blue, green and red). Entries the palette does not name stay transparent.
    /// </summary>
    public static class ColorUtil
    {
        /// <summary>
        /// Indexed by the palette entry's numeric value; slots never set stay zero, which packs as
        /// black with zero alpha.
        /// </summary>
        public static readonly uint[] ColorMap = new uint[256];

        static ColorUtil()
        {
            // Clear gets alpha 0 and is fully transparent, while Hidden below takes the default
            // alpha of 255 and is opaque black.
            Set(ColorPalette.Clear, 0x000000, 0);
            Set(ColorPalette.Hidden, 0x000000);
            Set(ColorPalette.OpenSpace, 0x9fc7e0);
            Set(ColorPalette.Lava, 0xe0501a);
            Set(ColorPalette.Rock, 0x8a8580);
            Set(ColorPalette.Dirt, 0x8b6a45);
            Set(ColorPalette.GrassGreen, 0x5f9a3c);
            Set(ColorPalette.Black, 0x101010);
            Set(ColorPalette.Warrior, 0xb03a2e);
            Set(ColorPalette.Tan, 0xd2b48c);
            Set(ColorPalette.ConiferGreen, 0x2f6b3a);
            Set(ColorPalette.Metal, 0xa8adb3);
            Set(ColorPalette.OakBrown, 0x7a5230);
            Set(ColorPalette.SkyBlue, 0x87ceeb);
            Set(ColorPalette.PineBlonde, 0xd8bf86);
            Set(ColorPalette.SteelBlue, 0x4682b4);
            Set(ColorPalette.OceanBlue, 0x1f5f99);
            Set(ColorPalette.GraniteGrey, 0x6e6a69);
            Set(ColorPalette.SandstoneRed, 0xb5654a);
            Set(ColorPalette.WaterBlue, 0x3a7bd5);
            Set(ColorPalette.RampDownBlack, 0x202020);
            Set(ColorPalette.White, 0xffffff);
            Set(ColorPalette.OatWhite, 0xefe6cf);
            Set(ColorPalette.CopperRed, 0xb87333);
            Set(ColorPalette.SilverWhite, 0xd9d9de);
            Set(ColorPalette.Bronze, 0xcd7f32);
            Set(ColorPalette.MalachiteGreen, 0x0bda51);
            Set(ColorPalette.BrownLeather, 0x8b5a2b);
            Set(ColorPalette.BlueberryBlue, 0x4f86f7);
            Set(ColorPalette.GibletRed, 0x9e2a2b);
            Set(ColorPalette.WhiteSalt, 0xf4f4f0);
            Set(ColorPalette.WhiteBone, 0xe3dac9);
            Set(ColorPalette.BrownHide, 0x9a6b43);
            Set(ColorPalette.BrownChitin, 0x6b4a2b);
            // The transparent greys darken what lies below them: the number in the name is the
            // alpha.
            byte[] greyAlphas = { 1, 2, 15, 30, 45, 60, 75, 90, 105, 120, 135, 150, 165, 180, 195 };
            // Fifteen consecutive entries from TransparentGrey1 on, all black, each taking the
            // alpha at its position: i = 2 sets TransparentGrey1 + 2 with alpha 15.
            for (var i = 0; i < greyAlphas.Length; i++)
            {
                Set((ColorPalette)((int)ColorPalette.TransparentGrey1 + i), 0x000000, greyAlphas[i]);
            }
            Set(ColorPalette.Highlight, 0x40e0ff);
            Set(ColorPalette.Cursor, 0xffffff);
            Set(ColorPalette.JobVolumeLocal, 0xffd800);
            // Twelve colours for the consecutive entries starting at JobVolumeRemotes0.
            uint[] remotes = { 0xff3030, 0x30ff30, 0x3080ff, 0xff30ff, 0x30ffff, 0xff8030, 0x8030ff, 0x80ff30, 0xff3080, 0x30ff80, 0x3030ff, 0xc0c0c0 };
            for (var i = 0; i < remotes.Length; i++)
            {
                Set((ColorPalette)((int)ColorPalette.JobVolumeRemotes0 + i), remotes[i]);
            }
            // Ten colours for the consecutive entries starting at Stockpiles0.
            uint[] stockpiles = { 0xe8e8e8, 0x4cbb17, 0xffd300, 0xf0c040, 0x32cd32, 0x1f75fe, 0x9b30ff, 0xe03030, 0xff8c1a, 0x40c0c0 };
            for (var i = 0; i < stockpiles.Length; i++)
            {
                Set((ColorPalette)((int)ColorPalette.Stockpiles0 + i), stockpiles[i]);
            }
            Set(ColorPalette.Mark, 0xffe135);
            Set(ColorPalette.FailedJob, 0xff2020);
            Set(ColorPalette.HazardousJob, 0xff9020);
            Set(ColorPalette.Debug, 0xff00ff);
            Set(ColorPalette.BlueDarkest, 0x0a1a40);
            Set(ColorPalette.CyanDarkest, 0x0a3a40);
            Set(ColorPalette.Cyan, 0x00e0e0);
            Set(ColorPalette.GreenDarkest, 0x0a400a);
            Set(ColorPalette.Green, 0x20c020);
            Set(ColorPalette.YellowDarkest, 0x40400a);
            Set(ColorPalette.Orange, 0xff8c00);
            Set(ColorPalette.RedDarkest, 0x400a0a);
            Set(ColorPalette.Red, 0xe02020);
            Set(ColorPalette.Magenta, 0xe020e0);
            Set(ColorPalette.WhiteDarkest, 0x404040);
            Set(ColorPalette.DarkWoodLight, 0x5c4033);
            Set(ColorPalette.StoneCart, 0x7d7873);
        }

        /// <summary>
        /// An extension on the palette enum, so a call reads color.Value(); an entry never set
        /// gives 0.
        /// </summary>
        public static uint Value(this ColorPalette color)
        {
            return ColorMap[(int)color];
        }

        /// <summary>
        /// Stores a colour given as 0xRRGGBB, with its alpha.
        /// </summary>
        static void Set(ColorPalette color, uint rgb, byte alpha = 255)
        {
            // Splits the literal into its channels; the masks drop anything above the low 24 bits.
            var r = (rgb >> 16) & 0xff;
            var g = (rgb >> 8) & 0xff;
            var b = rgb & 0xff;
            // Red goes to the lowest byte and blue to the third: 0xe0501a with full alpha packs to
            // 0xff1a50e0.
            ColorMap[(int)color] = ((uint)alpha << 24) | (b << 16) | (g << 8) | r;
        }
    }
}
