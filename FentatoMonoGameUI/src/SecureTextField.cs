/*
 * Masks a text field's display with asterisks and adds a square toggle, as tall as the field, at
 * its right end that flips between the masked and the real text; the text area is narrowed by that
 * same height so the text stays clear of the toggle.
 */
using System;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A text field that shows a dot for each character, with a toggle at its right end that
    /// shows the text until HideText or another toggle.
    /// </summary>
    public class SecureTextField : TextField
    {
        private const char Mask = '*';

        public static SpriteFrame ShowPasswordIcon;
        public static SpriteFrame HidePasswordIcon;
        public static SpriteFrame BackgroundNormal;
        public static SpriteFrame BackgroundActive;
        public static SpriteFrame BackgroundHighlighted;
        public static SpriteFrame BackgroundSelected;

        private readonly Button showToggle;

        private bool IsTextShown { get; set; }

        public SecureTextField(Rectangle frame, Action<string> onDone) : base(frame, onDone)
        {
            int size = frame.Height;
            // The toggle's right edge meets the field's right edge, in the field's own
            // coordinates.
            this.showToggle = new Button(new Rectangle(frame.Width - size, 0, size, size), _ => this.SetTextShown(!this.IsTextShown))
            {
                TriggerOnSound = ""
            };
            this.showToggle.SetBackground(BackgroundNormal, BackgroundActive, BackgroundSelected, BackgroundHighlighted);
            this.AddChild(this.showToggle);
            // Starting hidden also gives the toggle its first icon.
            this.SetTextShown(false);
        }

        public void HideText()
        {
            this.SetTextShown(false);
        }

        private void SetTextShown(bool isShown)
        {
            this.IsTextShown = isShown;
            this.showToggle.SetForeground(isShown ? HidePasswordIcon : ShowPasswordIcon);
        }

        /// <summary>
        /// The mask keeps the length: a 6-character text shows as six asterisks.
        /// </summary>
        internal override string DisplayText => this.IsTextShown ? this.Text : new string(Mask, this.Text.Length);

        protected override int TextAreaWidth => base.TextAreaWidth - this.Frame.Height;
    }
}
