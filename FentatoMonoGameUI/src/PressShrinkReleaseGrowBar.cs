/*
 * Draws a button from one background frame shared by every instance through a static field,
 * shrinking it by two pixels on each side while the button is pressed.
 */
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A pull bar that shrinks while pressed and grows back when released.
    /// </summary>
    public class PressShrinkReleaseGrowBar : Button
    {
        private const int Shrink = 2;

        public static SpriteFrame Background;

        public PressShrinkReleaseGrowBar(Rectangle frame, ButtonTriggerHandler action) : base(frame, action)
        {
        }

        protected override SpriteFrame CurrentTexture => Background;

        protected override void DrawContent(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, SpriteFrame texture, Rectangle destination, Color color, float alpha)
        {
            if (this.State == ControlState.Pressed)
            {
                // A negative inflate pulls every edge in: a 100 by 40 destination at (10, 10)
                // becomes 96 by 36 at (12, 12).
                destination.Inflate(-Shrink, -Shrink);
            }
            base.DrawContent(spriteBatch, texture, destination, color, alpha);
        }
    }
}
