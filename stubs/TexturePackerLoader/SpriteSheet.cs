// Stand-in for the TexturePacker MonoGame loader (not the original library): the sprites of one
// sheet by name. A name the sheet lacks goes through the pseudonyms, then to the missing sprite.
using System;
using System.Collections.Generic;

namespace TexturePackerLoader
{
    public class SpriteSheet
    {
        private readonly Dictionary<string, SpriteFrame> sprites;
        private readonly Dictionary<string, string> pseudonyms;
        private readonly string missingName;

        public SpriteSheet(Dictionary<string, SpriteFrame> sprites, Dictionary<string, string> pseudonyms, string missingName)
        {
            this.sprites = sprites;
            this.pseudonyms = pseudonyms ?? new Dictionary<string, string>();
            this.missingName = missingName;
        }

        /// <summary>
        /// Throws for a name that is neither in the sheet nor among the pseudonyms when the sheet
        /// has no missing sprite.
        /// </summary>
        public SpriteFrame Sprite(string name)
        {
            if (name != null && this.sprites.TryGetValue(name, out var sprite))
            {
                return sprite;
            }
            if (name != null && this.pseudonyms.TryGetValue(name, out var pseudonym) && this.sprites.TryGetValue(pseudonym, out sprite))
            {
                return sprite;
            }
            if (this.missingName != null && this.sprites.TryGetValue(this.missingName, out sprite))
            {
                return sprite;
            }
            throw new KeyNotFoundException($"No sprite '{name}' in the sheet");
        }

        /// <summary>
        /// Corners are a third of the sprite's width and height.
        /// </summary>
        public NinePatch NinePatch(string name)
        {
            var sprite = this.Sprite(name);
            return new NinePatch(sprite, sprite.SourceRectangle.Width / 3, sprite.SourceRectangle.Height / 3);
        }

        public NinePatch DecorationNinePatch(string name, int padding)
        {
            return new NinePatch(this.Sprite(name), padding, padding);
        }

        public VerticalPatch VerticalPatch(string name)
        {
            var sprite = this.Sprite(name);
            return new VerticalPatch(sprite, sprite.SourceRectangle.Height / 3);
        }

        public TiledNinePatch TiledNinePatch(string name, int cornerSize, int tileSize, bool edges)
        {
            return new TiledNinePatch(this.Sprite(name), cornerSize, tileSize, edges);
        }

        /// <summary>
        /// The corners reach to the horizontal split point and the edges and centre repeat a tile
        /// as long as the vertical split point; see SizeForObliqueTiled.
        /// </summary>
        public TiledNinePatch TiledObliqueNinePatch(string name, int horizontalSplitPoint, int verticalSplitPoint)
        {
            return new TiledNinePatch(this.Sprite(name), horizontalSplitPoint, verticalSplitPoint, true);
        }

        /// <summary>
        /// The least length of at least size that holds two corners and a whole number (one or
        /// more) of tiles, e.g. 50 with corners of 4 and tiles of 12 gives 56.
        /// </summary>
        public static int SizeForTiled(int size, int cornerSize, int tileSize)
        {
            int tiles = Math.Max(1, (int)Math.Ceiling((size - 2 * cornerSize) / (double)tileSize));
            return 2 * cornerSize + tiles * tileSize;
        }

        public static int SizeForObliqueTiled(int size, int horizontalSplitPoint, int verticalSplitPoint)
        {
            return SizeForTiled(size, horizontalSplitPoint, verticalSplitPoint);
        }
    }
}
