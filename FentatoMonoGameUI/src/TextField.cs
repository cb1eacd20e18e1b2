using System;
using Fentato.MonoGameUI.Layouts;
using Fentato.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// One line of editable text. While it has the focus, typing goes in at the caret, Back and
    /// Delete remove around it, Left, Right, Home and End move it, Control+C and Control+V copy
    /// and paste all of it through the clipboard, and Enter ends editing with the text. A field
    /// that selects all on focus has its text replaced by the first edit.
    /// </summary>
    public class TextField : Control
    {
        protected const int TextInset = 8;

        public static SpriteFrame Background;
        public static SpriteFrame IBar;

        private readonly Action<string> onDone;
        private readonly bool selectAllOnFocus;
        private bool isAllSelected;

        public string Text { get; private set; } = "";
        private int CaretIndex { get; set; }
        /// <summary>
        /// Called with the text after each edit by the user.
        /// </summary>
        public Action<string> OnTextChanged { get; set; }

        public TextField(Rectangle frame, Action<string> onDone, bool selectAllOnFocus = false) : base(frame)
        {
            this.onDone = onDone;
            this.selectAllOnFocus = selectAllOnFocus;
            this.IsFocusable = true;
        }

        public TextField(Point size, Action<string> onDone, bool selectAllOnFocus = false)
            : this(new Rectangle(Point.Zero, size), onDone, selectAllOnFocus)
        {
        }

        /// <summary>
        /// Replaces the text without telling OnTextChanged; the caret goes to the end.
        /// </summary>
        public void SetText(string text)
        {
            this.Text = text ?? "";
            this.CaretIndex = this.Text.Length;
            this.isAllSelected = false;
        }

        /// <summary>
        /// What is drawn for the text.
        /// </summary>
        internal virtual string DisplayText => this.Text;

        protected virtual int TextAreaWidth => this.Frame.Width - 2 * TextInset;

        protected SpriteFont Font => MainFont;

        protected internal override void OnFocusChanged(bool isFocussed)
        {
            base.OnFocusChanged(isFocussed);
            this.isAllSelected = isFocussed && this.selectAllOnFocus && this.Text.Length > 0;
            this.CaretIndex = this.Text.Length;
        }

        protected internal override bool OnPress(Point point, Rectangle container) => true;

        protected internal override bool OnRelease(Point point, Rectangle container) => true;

        protected internal override bool OnTextInput(char character)
        {
            this.Edit(character.ToString(), 0, 0);
            return true;
        }

        protected internal override bool OnKeyDown(Keys key, ushort modifierBits)
        {
            bool control = KeyExtensions.IsModifierPressed(Keys.Control, modifierBits);
            switch (key)
            {
                case Keys.Back:
                    this.Edit("", 1, 0);
                    return true;
                case Keys.Delete:
                    this.Edit("", 0, 1);
                    return true;
                case Keys.Left:
                    this.MoveCaret(this.CaretIndex - 1);
                    return true;
                case Keys.Right:
                    this.MoveCaret(this.CaretIndex + 1);
                    return true;
                case Keys.Home:
                    this.MoveCaret(0);
                    return true;
                case Keys.End:
                    this.MoveCaret(this.Text.Length);
                    return true;
                case Keys.Enter:
                    this.onDone?.Invoke(this.Text);
                    return true;
                case Keys.V when control:
                    this.Edit(this.ParentWindow?.UserInterface?.Clipboard?.GetText() ?? "", 0, 0);
                    return true;
                case Keys.C when control:
                    this.ParentWindow?.UserInterface?.Clipboard?.SetText(this.Text);
                    return true;
                default:
                    // Keys that make characters come as typing; the rest are not used.
                    return key != Keys.Tab && key != Keys.Escape && !key.IsModifier() && !control;
            }
        }

        private void MoveCaret(int index)
        {
            this.isAllSelected = false;
            this.CaretIndex = Math.Clamp(index, 0, this.Text.Length);
        }

        /// <summary>
        /// Removes so many characters before and after the caret, or all the text while it is
        /// selected, and puts the insert at the caret.
        /// </summary>
        private void Edit(string insert, int before, int after)
        {
            insert = insert.Replace("\r", "").Replace("\n", "");
            string text = this.Text;
            int caret = this.CaretIndex;
            if (this.isAllSelected)
            {
                text = "";
                caret = 0;
                before = after = 0;
                this.isAllSelected = false;
            }
            int start = Math.Max(0, caret - before);
            int end = Math.Min(text.Length, caret + after);
            text = text.Substring(0, start) + insert + text.Substring(end);
            if (text == this.Text && start + insert.Length == this.CaretIndex)
            {
                return;
            }
            this.Text = text;
            this.CaretIndex = start + insert.Length;
            this.OnTextChanged?.Invoke(this.Text);
        }

        protected override SpriteFrame CurrentTexture => this.Texture ?? Background;

        protected override void DrawContent(SpriteBatch spriteBatch, SpriteFrame texture, Rectangle destination, Color color, float alpha)
        {
            base.DrawContent(spriteBatch, texture, destination, color, alpha);
            var font = this.Font;
            if (font == null)
            {
                return;
            }
            // The part of the text around the caret that fits the field is drawn.
            string shown = this.DisplayText;
            int width = this.TextAreaWidth;
            int start = 0;
            while (start < this.CaretIndex && font.MeasureString(shown.Substring(start, this.CaretIndex - start)).X > width)
            {
                start++;
            }
            int end = shown.Length;
            while (end > this.CaretIndex && font.MeasureString(shown.Substring(start, end - start)).X > width)
            {
                end--;
            }
            string visible = shown.Substring(start, end - start);
            var position = new Vector2(destination.X + TextInset, destination.Y + (destination.Height - font.LineSpacing) / 2);
            if (this.isAllSelected && visible.Length > 0)
            {
                DrawColor(spriteBatch, new Rectangle(position.ToPoint(), font.MeasureString(visible).ToPoint()), Color.CornflowerBlue, alpha * 0.6f);
            }
            spriteBatch.DrawString(font, visible, position, Color.White * alpha);
            if (this.ParentWindow?.IsFocussed(this) == true && IBar != null)
            {
                int caretX = (int)position.X + (int)font.MeasureString(shown.Substring(start, this.CaretIndex - start)).X;
                IBar.Draw(spriteBatch, new Rectangle(caretX, (int)position.Y, Math.Max(2, IBar.SourceRectangle.Width), font.LineSpacing), Color.White * alpha);
            }
        }
    }
}
