/*
 * Checks SpriteSheet lookups over a two-sprite sheet parsed from semicolon-separated text: a
 * direct name, a pseudonym mapped to a name, and an unknown name that falls back to the missing
 * sprite or throws when none is given.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using TexturePackerLoader;
using Xunit;

namespace Fentato.MonoGameUI.Tests
{
    public class SpriteSheetTests
    {
        private const string Data = "# name;rotated;x;y;width;height;sourceWidth;sourceHeight;pivotX;pivotY\n"
            + "IconGrass;0;0;0;32;32;32;32;0.5;0.5\n"
            + "MissingIcon;0;32;0;16;16;16;16;0.5;0.5\n";

        /// <summary>
        /// IconFirstPlant maps to IconGrass, so it gets the 32-wide sprite at x 0. IconUnknown
        /// matches neither and gets MissingIcon, 16 wide at x 32.
        /// </summary>
        [Theory]
        [InlineData("IconGrass", 0, 32)]
        [InlineData("IconFirstPlant", 0, 32)]
        [InlineData("IconUnknown", 32, 16)]
        public void SheetFindsASpriteByNameThenByPseudonymThenFallsBackToTheMissingSprite(string name, int x, int width)
        {
            var sheet = new SpriteSheet(SpriteSheetLoader.Read(null, new StringReader(Data)),
                new Dictionary<string, string> { { "IconFirstPlant", "IconGrass" } }, "MissingIcon");

            var sprite = sheet.Sprite(name);

            Assert.Equal(new Rectangle(x, 0, width, width), sprite.SourceRectangle);
        }

        [Fact]
        public void SheetWithoutAMissingSpriteRejectsAnUnknownName()
        {
            var sheet = new SpriteSheet(SpriteSheetLoader.Read(null, new StringReader(Data)), null, null);

            Assert.Throws<KeyNotFoundException>(() => sheet.Sprite("IconUnknown"));
        }
    }
}
