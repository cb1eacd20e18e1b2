/*
 * Draws a button's look for its current state and turns pointer and key input into state changes
 * and a trigger. Looks are kept per state in a texture map and a colour map. LookStates gives the
 * order in which a missing state falls back to others. OnPress remembers the state it left, and a
 * release or cursor exit reads it back. Only a release inside after a press calls Trigger, which
 * plays the sound and runs Action.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// A control that triggers its action when a press on it is released on it. It draws a
    /// background for its state, then an image and a title over it.
    /// </summary>
    public class Button : Control
    {
        /// <summary>
        /// Textures by state; a state with none falls back along LookStates, and at last on the
        /// control's own Texture.
        /// </summary>
        private readonly Dictionary<ControlState, SpriteFrame> backgrounds = new Dictionary<ControlState, SpriteFrame>();
        /// <summary>
        /// Filled only by the four-colour SetBackground, which sets no Pressed entry, so a pressed
        /// button shows the Selected colour.
        /// </summary>
        private readonly Dictionary<ControlState, Color> backgroundColors = new Dictionary<ControlState, Color>();
        private SpriteFrame foregroundImage;
        private Label foregroundLabel;

        /// <summary>
        /// Invoked by Trigger with the button itself as sender.
        /// </summary>
        public ButtonTriggerHandler Action { get; set; }
        /// <summary>
        /// The sound event played on triggering; empty plays none.
        /// </summary>
        public string TriggerOnSound { get; set; } = "UI/buttonPress";

        public Button(Rectangle frame) : base(frame)
        {
        }

        public Button(int width, int height) : base(width, height)
        {
        }

        /// <summary>
        /// Builds the frame at the origin; a title given without a font uses MainFont.
        /// </summary>
        public Button(Point size, ButtonTriggerHandler action = null, string title = null, SpriteFont font = null)
            : this(new Rectangle(Point.Zero, size), action)
        {
            if (title != null)
            {
                this.SetForeground(title, font ?? MainFont);
            }
        }

        public Button(Rectangle frame, ButtonTriggerHandler action, string title = null) : base(frame)
        {
            this.Action = action;
            if (title != null)
            {
                // Uses MainFont in white, centred.
                this.SetForeground(title);
            }
        }

        #region Looks

        /// <summary>
        /// Leaves any Highlighted texture as it is; without one, a focussed button shows Active,
        /// then Normal.
        /// </summary>
        public void SetBackground(SpriteFrame normal, SpriteFrame active, SpriteFrame selected)
        {
            this.SetBackground(normal, ControlState.Normal);
            this.SetBackground(active, ControlState.Active);
            this.SetBackground(selected, ControlState.Selected);
        }

        public void SetBackground(SpriteFrame normal, SpriteFrame active, SpriteFrame selected, SpriteFrame highlighted)
        {
            this.SetBackground(normal, active, selected);
            this.SetBackground(highlighted, ControlState.Highlighted);
        }

        public void SetBackground(SpriteFrame background, ControlState state)
        {
            this.backgrounds[state] = background;
        }

        public void SetBackground(Color normal, Color active, Color selected, Color highlighted)
        {
            this.backgroundColors[ControlState.Normal] = normal;
            this.backgroundColors[ControlState.Active] = active;
            this.backgroundColors[ControlState.Selected] = selected;
            this.backgroundColors[ControlState.Highlighted] = highlighted;
        }

        public void SetForeground(SpriteFrame image)
        {
            this.foregroundImage = image;
        }

        /// <summary>
        /// The alignment is set after the label is built, replacing the centred alignment it starts
        /// with.
        /// </summary>
        public void SetForeground(string title, ContentAlignment alignment = ContentAlignment.Center)
        {
            this.SetForeground(title, MainFont, Color.White);
            this.foregroundLabel.Alignment = alignment;
        }

        public void SetForeground(string title, SpriteFont font)
        {
            this.SetForeground(title, font, Color.White);
        }

        public void SetForeground(string title, SpriteFont font, Color color)
        {
            // Keeps the current image, so a title set after an image shows over it.
            this.SetForeground(new Label(title, font) { TextColor = color, Alignment = ContentAlignment.Center }, this.foregroundImage);
        }

        public void SetForeground(Label label, ContentAlignment alignment)
        {
            label.Alignment = alignment;
            this.SetForeground(label, this.foregroundImage);
        }

        /// <summary>
        /// A label over an image; the label is stretched over the button and aligns its text in
        /// it.
        /// </summary>
        public void SetForeground(Label label, SpriteFrame image)
        {
            this.foregroundLabel = label;
            this.foregroundImage = image;
        }

        /// <summary>
        /// The look of each state falls back on a near one: pressed on selected, highlighted on
        /// active, then all on normal.
        /// </summary>
        private static IEnumerable<ControlState> LookStates(ControlState state)
        {
            // Pressed yields Pressed, Selected, Active, Normal; Highlighted yields Highlighted,
            // Active, Normal; Normal yields Normal twice, which only repeats a lookup.
            yield return state;
            if (state == ControlState.Pressed)
            {
                yield return ControlState.Selected;
            }
            if (state == ControlState.Highlighted || state == ControlState.Pressed)
            {
                yield return ControlState.Active;
            }
            yield return ControlState.Normal;
        }

        protected override SpriteFrame CurrentTexture
        {
            get
            {
                foreach (var state in LookStates(this.State))
                {
                    if (this.backgrounds.TryGetValue(state, out var texture))
                    {
                        return texture;
                    }
                }
                // Reached only when no state along the fallback has a texture.
                return this.Texture;
            }
        }

        protected internal override void Draw(SpriteBatch spriteBatch, Rectangle container, float alpha)
        {
            if (!this.Visible)
            {
                return;
            }
            // Offset by the container's location, since Frame.Location is relative to it.
            var frame = new Rectangle(container.Location + this.Frame.Location, this.Frame.Size);
            // Folding in the button's own Alpha lets a fading parent fade everything drawn below.
            alpha *= this.Alpha;
            foreach (var state in LookStates(this.State))
            {
                if (this.backgroundColors.TryGetValue(state, out var color))
                {
                    DrawColor(spriteBatch, frame, color, alpha);
                    // Only the first colour found along the fallback is drawn.
                    break;
                }
            }
            // BackgroundColor is drawn after, over the state colour, and the texture and
            // foreground go over both.
            DrawColor(spriteBatch, frame, this.BackgroundColor, alpha);
            this.DrawContent(spriteBatch, this.CurrentTexture, frame, this.Tint, alpha);
            if (this.foregroundImage != null)
            {
                // An image keeps its size, shrunk to fit a smaller button, and is centred.
                var source = this.foregroundImage.SourceRectangle.Size;
                // A 64 by 32 image on a 32 by 32 button: scale is min(1, 0.5, 1) = 0.5, so it is
                // drawn 32 by 16, 8 pixels down from the top.
                float scale = System.Math.Min(1f, System.Math.Min(frame.Width / (float)source.X, frame.Height / (float)source.Y));
                var size = new Point((int)(source.X * scale), (int)(source.Y * scale));
                var place = ContentAlignment.Center.Place(size, frame);
                this.foregroundImage.Draw(spriteBatch, new Rectangle(place, size), Color.White * alpha);
            }
            if (this.foregroundLabel != null)
            {
                // Reset on each draw to cover the button, with the button's frame as its
                // container, so the label's alignment places the text within the button.
                this.foregroundLabel.Frame = new Rectangle(Point.Zero, frame.Size);
                this.foregroundLabel.Draw(spriteBatch, frame, alpha);
            }
            // Children come last and so sit above the foreground.
            this.DrawChildren(spriteBatch, frame, alpha);
        }

        #endregion

        #region Input

        protected internal override void OnCursorEntered(Point point, Rectangle container)
        {
            // Selected and Pressed keep their state when the pointer enters; the base call then
            // shows any tip.
            if (this.State == ControlState.Normal || this.State == ControlState.Highlighted)
            {
                this.State = ControlState.Active;
            }
            base.OnCursorEntered(point, container);
        }

        protected internal override void OnCursorExited(Point point, Rectangle container)
        {
            if (this.State == ControlState.Pressed)
            {
                // A press dragged off the button goes back to the state it had before, but never
                // to Active.
                this.State = this.StateBeforePress();
            }
            else if (this.State == ControlState.Active)
            {
                this.State = ControlState.Normal;
            }
            base.OnCursorExited(point, container);
        }

        protected internal override bool OnPress(Point point, Rectangle container)
        {
            // Pressed is never recorded, so a second press before a release still leaves a state
            // to return to.
            this.stateBeforePress = this.State == ControlState.Pressed ? ControlState.Normal : this.State;
            this.State = ControlState.Pressed;
            return true;
        }

        private ControlState stateBeforePress;

        /// <summary>
        /// The state to go back to when a press ends off the button: a hover ends with it.
        /// </summary>
        private ControlState StateBeforePress()
        {
            // A press begun on hover, Active, returns to Normal, since the pointer has left.
            return this.stateBeforePress == ControlState.Active ? ControlState.Normal : this.stateBeforePress;
        }

        /// <summary>
        /// Triggers only when the release is on the button as well as the press.
        /// </summary>
        protected internal override bool OnRelease(Point point, Rectangle container)
        {
            if (this.State != ControlState.Pressed)
            {
                // A release without a press here is still reported handled, with nothing changed.
                return true;
            }
            // Control.OnKeyDown passes the button's world frame and its centre, so Enter or Space
            // always lands inside and triggers.
            if (!container.Contains(point))
            {
                this.State = this.StateBeforePress();
                return true;
            }
            // A selected button stays selected; any other becomes Active. A Highlighted button
            // pressed by Enter thus ends Active.
            this.State = this.stateBeforePress == ControlState.Selected ? ControlState.Selected : ControlState.Active;
            this.Trigger();
            return true;
        }

        /// <summary>
        /// Runs the action as if the button were clicked, with its sound.
        /// </summary>
        protected virtual void Trigger()
        {
            // Null or empty skips the sound; it plays before the action runs, and only when the
            // button has a parent window.
            if (!string.IsNullOrEmpty(this.TriggerOnSound))
            {
                this.ParentWindow?.PlaySound(this.TriggerOnSound);
            }
            this.Action?.Invoke(this);
        }

        #endregion
    }
}
