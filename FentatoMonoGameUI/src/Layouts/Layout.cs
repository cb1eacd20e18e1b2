using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// The root of every view: a frame relative to its parent, children drawn in order on top of
    /// it, and the input callbacks a window routes to the layout under the pointer. Frame is a
    /// plain field, so changing it moves nothing else; a layout strategy, when there is one,
    /// places the children again on every DoLayout.
    /// </summary>
    public class Layout
    {
        public static SpriteFont TitleFont;
        public static SpriteFont MainFont;
        public static SpriteFont InformationFont;
        public static SpriteFont HeadingFont;
        public static SpriteFont ItemFont;

        /// <summary>
        /// One white pixel, made on the first draw, for solid background colours.
        /// </summary>
        private static Texture2D pixel;

        public Rectangle Frame;
        public readonly List<Layout> Children = new List<Layout>();
        public Layout Parent { get; private set; }
        public bool Visible { get; set; } = true;
        public float Alpha { get; set; } = 1f;
        public bool InteractionEnabled { get; set; } = true;
        public bool ClipsChildren { get; set; }
        public Color BackgroundColor { get; set; } = Color.Transparent;
        public int Tag { get; set; }

        protected LayoutStrategy layoutStrategy;

        public Layout() : this(Rectangle.Empty)
        {
        }

        public Layout(Rectangle frame)
        {
            this.Frame = frame;
        }

        /// <summary>
        /// A square of the given side at the origin, e.g. a spacer in a row.
        /// </summary>
        public Layout(int size) : this(new Rectangle(0, 0, size, size))
        {
        }

        public Layout(int width, int height) : this(new Rectangle(0, 0, width, height))
        {
        }

        public Layout(int x, int y, int width, int height) : this(new Rectangle(x, y, width, height))
        {
        }

        public Layout(Rectangle frame, LayoutStrategy layoutStrategy) : this(frame)
        {
            this.layoutStrategy = layoutStrategy;
        }

        public Point Size => this.Frame.Size;

        /// <summary>
        /// The window this layout is shown in, or null while it is not attached to one.
        /// </summary>
        public Window ParentWindow
        {
            get
            {
                Layout layout = this;
                while (layout != null && layout is not Window)
                {
                    layout = layout.Parent;
                }
                return layout as Window;
            }
        }

        /// <summary>
        /// Where the children are drawn relative to this frame; a scrolling layout moves them by
        /// its offset.
        /// </summary>
        protected internal virtual Point ChildOffset => Point.Zero;

        #region Children

        /// <summary>
        /// A child that has a parent is taken from it first, so a layout is never shown twice.
        /// </summary>
        public virtual void AddChild(Layout child)
        {
            child.RemoveFromParent();
            this.Children.Add(child);
            child.Parent = this;
            this.DoLayout();
        }

        public void AddChildren(params Layout[] children)
        {
            this.AddChildren((IEnumerable<Layout>)children);
        }

        public void AddChildren(IEnumerable<Layout> children)
        {
            foreach (var child in children.ToList())
            {
                this.AddChild(child);
            }
        }

        public virtual void RemoveChild(Layout child)
        {
            if (this.Children.Remove(child))
            {
                child.Parent = null;
                this.ParentWindow?.OnLayoutRemoved(child);
                this.DoLayout();
            }
        }

        public void RemoveAllChildren()
        {
            while (this.Children.Count > 0)
            {
                this.RemoveChild(this.Children[this.Children.Count - 1]);
            }
        }

        public void RemoveFromParent()
        {
            this.Parent?.RemoveChild(this);
        }

        public void BringChildToFront(Layout child)
        {
            if (this.Children.Remove(child))
            {
                this.Children.Add(child);
            }
        }

        public void SendChildToBack(Layout child)
        {
            if (this.Children.Remove(child))
            {
                this.Children.Insert(0, child);
            }
        }

        public bool IsDescendantOf(Layout ancestor)
        {
            for (var layout = this.Parent; layout != null; layout = layout.Parent)
            {
                if (layout == ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Placement

        /// <summary>
        /// Places the children by the layout strategy; without one the children keep their
        /// frames.
        /// </summary>
        public virtual void DoLayout()
        {
            this.layoutStrategy?.Apply(this);
        }

        public void CenterInParent()
        {
            this.CenterXInParent();
            this.CenterYInParent();
        }

        public void CenterXInParent()
        {
            if (this.Parent != null)
            {
                this.Frame.X = (this.Parent.Frame.Width - this.Frame.Width) / 2;
            }
        }

        public void CenterYInParent()
        {
            if (this.Parent != null)
            {
                this.Frame.Y = (this.Parent.Frame.Height - this.Frame.Height) / 2;
            }
        }

        public void AlignRightInParent()
        {
            if (this.Parent != null)
            {
                this.Frame.X = this.Parent.Frame.Width - this.Frame.Width;
            }
        }

        /// <summary>
        /// The frame in screen coordinates: the frame moved by every ancestor's frame and child
        /// offset.
        /// </summary>
        public Rectangle CalculateWorldFrame()
        {
            var frame = this.Frame;
            for (var layout = this.Parent; layout != null; layout = layout.Parent)
            {
                frame.Offset(layout.Frame.Location + layout.ChildOffset);
            }
            return frame;
        }

        /// <summary>
        /// Starts an animation of this layout; the built animation runs once a window is given
        /// it.
        /// </summary>
        public AnimationBuilder Animate()
        {
            return new AnimationBuilder(this);
        }

        #endregion

        #region Text

        /// <summary>
        /// One label per line of the text wrapped to the width, each as wide as the width.
        /// </summary>
        public static List<Layout> LayedOutText(string text, SpriteFont font, int width, ContentAlignment alignment = ContentAlignment.Left)
        {
            return LayedOutText(text, font, width, () => new Label(), alignment);
        }

        public static List<Layout> LayedOutText(string text, SpriteFont font, int width, Func<Label> createLabel, ContentAlignment alignment = ContentAlignment.Left)
        {
            var lines = new List<Layout>();
            int lineHeight = font.LineSpacing;
            foreach (var line in TextWrapping.Wrap(text, s => font.MeasureString(s).X, width))
            {
                var label = createLabel();
                label.Font = font;
                label.Text = line;
                label.Alignment = alignment;
                label.Frame = new Rectangle(0, 0, width, lineHeight);
                lines.Add(label);
            }
            return lines;
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Draws the background, then the children; the container is the parent's frame in screen
        /// coordinates, and alpha multiplies down the tree.
        /// </summary>
        protected internal virtual void Draw(SpriteBatch spriteBatch, Rectangle container, float alpha)
        {
            if (!this.Visible)
            {
                return;
            }
            var frame = new Rectangle(container.Location + this.Frame.Location, this.Frame.Size);
            alpha *= this.Alpha;
            DrawColor(spriteBatch, frame, this.BackgroundColor, alpha);
            this.DrawChildren(spriteBatch, frame, alpha);
        }

        protected void DrawChildren(SpriteBatch spriteBatch, Rectangle frame, float alpha)
        {
            if (this.Children.Count == 0)
            {
                return;
            }
            var childContainer = new Rectangle(frame.Location + this.ChildOffset, frame.Size);
            if (!this.ClipsChildren)
            {
                for (int i = 0; i < this.Children.Count; i++)
                {
                    this.Children[i].Draw(spriteBatch, childContainer, alpha);
                }
                return;
            }
            // Clipping ends the batch so the scissor rectangle applies to these children only.
            var device = spriteBatch.GraphicsDevice;
            var previous = device.ScissorRectangle;
            var clip = Rectangle.Intersect(frame, previous);
            if (clip.Width <= 0 || clip.Height <= 0)
            {
                return;
            }
            spriteBatch.End();
            device.ScissorRectangle = clip;
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, UserInterface.ScissorRasterizer);
            for (int i = 0; i < this.Children.Count; i++)
            {
                this.Children[i].Draw(spriteBatch, childContainer, alpha);
            }
            spriteBatch.End();
            device.ScissorRectangle = previous;
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, UserInterface.ScissorRasterizer);
        }

        protected static void DrawColor(SpriteBatch spriteBatch, Rectangle destination, Color color, float alpha)
        {
            if (color.A == 0 || destination.Width <= 0 || destination.Height <= 0)
            {
                return;
            }
            if (pixel == null)
            {
                pixel = new Texture2D(spriteBatch.GraphicsDevice, 1, 1);
                pixel.SetData(new[] { Color.White });
            }
            spriteBatch.Draw(pixel, destination, color * alpha);
        }

        #endregion

        #region Input

        /// <summary>
        /// Whether the pointer over this layout belongs to the interface rather than to what lies
        /// beneath it; an empty, transparent container lets it through.
        /// </summary>
        protected internal virtual bool CatchesPointer => this.BackgroundColor.A > 0;

        /// <summary>
        /// The deepest visible layout that takes input at the point, the topmost child first, or
        /// null. The origin is where this layout's frame is measured from.
        /// </summary>
        internal Layout HitTest(Point point, Point origin)
        {
            if (!this.Visible || !this.InteractionEnabled)
            {
                return null;
            }
            var frame = new Rectangle(origin + this.Frame.Location, this.Frame.Size);
            bool inside = frame.Contains(point);
            if (!inside && this.ClipsChildren)
            {
                return null;
            }
            var childOrigin = frame.Location + this.ChildOffset;
            for (int i = this.Children.Count - 1; i >= 0; i--)
            {
                var hit = this.Children[i].HitTest(point, childOrigin);
                if (hit != null)
                {
                    return hit;
                }
            }
            return inside && this.CatchesPointer ? this : null;
        }

        /// <summary>
        /// Each input callback gets the point in screen coordinates and this layout's world
        /// frame, and returns whether it used the input; an unused one goes on to the parent.
        /// </summary>
        protected internal virtual bool OnPress(Point point, Rectangle container) => false;

        protected internal virtual bool OnRelease(Point point, Rectangle container) => false;

        protected internal virtual bool OnCursorMove(Point point, Rectangle container) => false;

        protected internal virtual void OnCursorEntered(Point point, Rectangle container)
        {
        }

        protected internal virtual void OnCursorExited(Point point, Rectangle container)
        {
        }

        public virtual bool OnCursorDrag(Point point, Rectangle container) => false;

        public virtual bool OnCursorDragOutside(Point point, Rectangle container) => false;

        protected internal virtual bool OnScroll(int distance, Point point, Rectangle container) => false;

        /// <summary>
        /// A key pressed while this layout has the focus, with the modifier bits held.
        /// </summary>
        protected internal virtual bool OnKeyDown(Fentato.UI.Keys key, ushort modifierBits) => false;

        /// <summary>
        /// A character typed while this layout has the focus.
        /// </summary>
        protected internal virtual bool OnTextInput(char character) => false;

        /// <summary>
        /// Called when the focus moves onto or off this layout.
        /// </summary>
        protected internal virtual void OnFocusChanged(bool isFocussed)
        {
        }

        #endregion
    }
}
