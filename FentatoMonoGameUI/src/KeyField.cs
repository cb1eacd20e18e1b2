using System;
using System.Collections.Generic;
using Fentato.MonoGameUI.Layouts;
using Fentato.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// Shows a key binding; while it has the focus, the next key pressed, with the modifiers
    /// held, becomes the binding and ends the focus. Escape ends it unchanged.
    /// </summary>
    public class KeyField : Control
    {
        private const string WaitingText = "...";

        private string Text { get; set; } = "";
        /// <summary>
        /// Called with the keys of the new binding, modifiers first, and its text.
        /// </summary>
        public Action<List<Keys>, string> OnKeyChanged { get; set; }

        public KeyField(Rectangle frame) : base(frame)
        {
            this.IsFocusable = true;
        }

        public void SetText(string text)
        {
            this.Text = text ?? "";
        }

        protected internal override bool OnPress(Point point, Rectangle container) => true;

        protected internal override bool OnRelease(Point point, Rectangle container) => true;

        protected internal override bool OnKeyDown(Keys key, ushort modifierBits)
        {
            if (key.IsModifier())
            {
                return true;
            }
            if (key != Keys.Escape)
            {
                var keys = ((ushort)(modifierBits | (ushort)key)).ModifiedKeyToList();
                this.Text = string.Join("+", keys);
                this.OnKeyChanged?.Invoke(keys, this.Text);
            }
            this.ParentWindow?.GiveFocusTo(null);
            return true;
        }

        protected override SpriteFrame CurrentTexture => this.Texture ?? TextField.Background;

        protected override void DrawContent(SpriteBatch spriteBatch, SpriteFrame texture, Rectangle destination, Color color, float alpha)
        {
            base.DrawContent(spriteBatch, texture, destination, color, alpha);
            bool isWaiting = this.ParentWindow?.IsFocussed(this) == true;
            var label = new Label(isWaiting ? WaitingText : this.Text, MainFont) { Alignment = ContentAlignment.Center };
            label.Frame = new Rectangle(Point.Zero, destination.Size);
            label.Draw(spriteBatch, destination, alpha);
        }
    }
}
