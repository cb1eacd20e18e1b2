/*
 * A 32 by 32 button drawn with box and check sprites held in static fields, so every check box
 * shares them. Triggering flips IsChecked before the base trigger runs, so the button's action
 * already sees the new state. Drawing lays the check over the box, at full strength when checked
 * and faint when only partly checked.
 */
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A box that is checked and unchecked by triggering it. Partly checked shows a group with
    /// only some members checked; checking or unchecking clears it.
    /// </summary>
    public class CheckBox : Button
    {
        private const int BoxSize = 32;

        /// <summary>
        /// When BoxTextureActive is null the normal box is drawn in every state.
        /// </summary>
        public static SpriteFrame BoxTexture;
        public static SpriteFrame BoxTextureActive;
        public static SpriteFrame CheckTexture;

        private bool isChecked;

        public bool IsChecked
        {
            get => this.isChecked;
            set
            {
                // Setting either true or false clears the partial state.
                this.isChecked = value;
                this.IsPartiallyChecked = false;
            }
        }

        /// <summary>
        /// Setting this leaves IsChecked alone; when both are true the check is drawn at full
        /// strength.
        /// </summary>
        public bool IsPartiallyChecked { get; set; }

        public CheckBox() : base(new Rectangle(0, 0, BoxSize, BoxSize))
        {
        }

        protected override SpriteFrame CurrentTexture =>
            this.State == ControlState.Normal || BoxTextureActive == null ? BoxTexture : BoxTextureActive;

        protected override void DrawContent(SpriteBatch spriteBatch, SpriteFrame texture, Rectangle destination, Color color, float alpha)
        {
            base.DrawContent(spriteBatch, texture, destination, color, alpha);
            if (CheckTexture == null || !(this.IsChecked || this.IsPartiallyChecked))
            {
                return;
            }
            // A partial check is the check drawn faint.
            float checkAlpha = this.IsChecked ? alpha : alpha * 0.4f;
            // Insets by an eighth on each side: a 32 by 32 box gives a 24 by 24 check offset by 4,
            // 4.
            var inset = new Rectangle(destination.X + destination.Width / 8, destination.Y + destination.Height / 8,
                destination.Width * 3 / 4, destination.Height * 3 / 4);
            CheckTexture.Draw(spriteBatch, inset, Color.White * checkAlpha);
        }

        protected override void Trigger()
        {
            // Going through IsChecked also clears any partial check.
            this.IsChecked = !this.IsChecked;
            base.Trigger();
        }
    }
}
