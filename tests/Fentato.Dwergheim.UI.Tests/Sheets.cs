using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI.Tests
{
    internal static class Sheets
    {
        /// <summary>
        /// Every layout below the given one, each child before its own children.
        /// </summary>
        internal static IEnumerable<Layout> Descendants(Layout layout) =>
            layout.Children.SelectMany(child => Descendants(child).Prepend(child));

        /// <summary>
        /// A sheet without a texture whose every name falls back to one blank sprite.
        /// </summary>
        internal static SpriteSheet Blank() =>
            new SpriteSheet(SpriteSheetLoader.Read(null, new StringReader("MissingIcon;0;0;0;32;32;32;32;0.5;0.5")), null, "MissingIcon");

        /// <summary>
        /// A font without a texture, each printable character 8 by 16, for measuring text.
        /// </summary>
        internal static SpriteFont Font()
        {
            var characters = Enumerable.Range(32, 95).Select(c => (char)c).ToList();
            var glyphs = characters.Select(_ => new Rectangle(0, 0, 8, 16)).ToList();
            var kerning = characters.Select(_ => new Vector3(0, 8, 0)).ToList();
            return new SpriteFont(null, glyphs, glyphs, characters, 16, 0, kerning, '?');
        }
    }
}
