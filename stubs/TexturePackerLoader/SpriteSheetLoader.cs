// Stand-in for the TexturePacker MonoGame loader (not the original library): reads a sheet's
// texture through the ContentManager and its sprite data from <name>.txt beside it in the content
// root. Each data line is name;rotated;x;y;width;height;sourceWidth;sourceHeight;pivotX;pivotY, and
// lines starting with # are comments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace TexturePackerLoader
{
    public class SpriteSheetLoader
    {
        private readonly ContentManager contentManager;

        public SpriteSheetLoader(ContentManager contentManager)
        {
            this.contentManager = contentManager;
        }

        public SpriteSheet Load(string name)
        {
            return this.Load(name, null, null);
        }

        public SpriteSheet Load(string name, Dictionary<string, string> pseudonyms, string missingName)
        {
            var texture = this.contentManager.Load<Texture2D>(name);
            var dataPath = Path.Combine(this.contentManager.RootDirectory, name + ".txt");
            using var stream = TitleContainer.OpenStream(dataPath);
            using var reader = new StreamReader(stream);
            return new SpriteSheet(Read(texture, reader), pseudonyms, missingName);
        }

        public static Dictionary<string, SpriteFrame> Read(Texture2D texture, TextReader reader)
        {
            var sprites = new Dictionary<string, SpriteFrame>();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                var fields = line.Split(';');
                if (fields.Length < 10)
                {
                    throw new FormatException($"Sprite data line has {fields.Length} of 10 fields: {line}");
                }
                int Int(int index) => int.Parse(fields[index], CultureInfo.InvariantCulture);
                float Float(int index) => float.Parse(fields[index], CultureInfo.InvariantCulture);
                sprites[fields[0]] = new SpriteFrame(texture,
                    new Rectangle(Int(2), Int(3), Int(4), Int(5)),
                    new Vector2(Int(6), Int(7)),
                    new Vector2(Float(8), Float(9)),
                    fields[1] == "1");
            }
            return sprites;
        }
    }
}
