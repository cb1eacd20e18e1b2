using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using TexturePackerLoader;

namespace Fentato.Dwergheim.GameComponents.Tests
{
    /// <summary>
    /// The player's mouse: a click is a frame with the button down over the point, then one with
    /// it up.
    /// </summary>
    internal class PlayerMouse : MousePressEventProviding
    {
        public Tuple<MouseState, MouseState> MouseStates { get; private set; }

        public void Initialize(Game game) { }

        public void OnNewFrame() { }

        public void Click(UserInterface ui, Layout control) => Click(ui, control.CalculateWorldFrame().Center);

        public void Click(UserInterface ui, Point at)
        {
            Frame(ui, new MouseState(at.X, at.Y, 0, ButtonState.Pressed, 0, 0, 0, 0), new MouseState(at.X, at.Y, 0, 0, 0, 0, 0, 0));
            Frame(ui, new MouseState(at.X, at.Y, 0, 0, 0, 0, 0, 0), new MouseState(at.X, at.Y, 0, ButtonState.Pressed, 0, 0, 0, 0));
        }

        private void Frame(UserInterface ui, MouseState current, MouseState previous)
        {
            MouseStates = Tuple.Create(current, previous);
            ui.Update(new GameTime());
            ui.PostUpdate();
        }

        /// <summary>
        /// Every layout under the given one, each before its own children.
        /// </summary>
        internal static IEnumerable<Layout> Descendants(Layout layout) =>
            layout.Children.SelectMany(child => Descendants(child).Prepend(child));

        /// <summary>
        /// Sets every font of the screens to one without a texture, each printable character 8 by 16.
        /// </summary>
        internal static void UseBlankFonts()
        {
            var characters = Enumerable.Range(32, 95).Select(c => (char)c).ToList();
            var glyphs = characters.Select(_ => new Rectangle(0, 0, 8, 16)).ToList();
            Layout.TitleFont = Layout.MainFont = Layout.InformationFont = Layout.HeadingFont = Layout.ItemFont =
                new SpriteFont(null, glyphs, glyphs, characters, 16, 0, characters.Select(_ => new Vector3(0, 8, 0)).ToList(), '?');
        }

        internal static SpriteSheet BlankSheet() =>
            new SpriteSheet(SpriteSheetLoader.Read(null, new StringReader("MissingIcon;0;0;0;32;32;32;32;0.5;0.5")), null, "MissingIcon");
    }
}
