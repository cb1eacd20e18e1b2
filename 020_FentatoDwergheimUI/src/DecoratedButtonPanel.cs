/*
 * A panel that draws a decoration nine-patch around a focusable button inset by half the
 * decoration size on each side.
 */
using System;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI
{
    public class DecoratedButtonPanel : Panel
    {
        public readonly Button Button;
        public DecoratedButtonPanel(Rectangle frame, ButtonTriggerHandler action, string title, SpriteSheet uiTextureAtlas, String decorationSprite, Point decorationSize, int centralDecorationWidth) : base(frame)
        {
            // Example: a 200 by 60 frame with decorationSize 20 by 10 gives a button at (10, 5)
            // sized 180 by 50.
            var buttonFrame = new Rectangle(decorationSize.X / 2, decorationSize.Y / 2, frame.Width - decorationSize.X, frame.Height - decorationSize.Y);
            Button = new Button(buttonFrame, action, title) {IsFocusable = true};
            Button.SetDefaultBackgrounds(uiTextureAtlas);
            AddChild(Button);

            Texture = uiTextureAtlas.DecorationNinePatch(decorationSprite, centralDecorationWidth);

        }
    }
}
