using System.Collections.Generic;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A view on a list of layouts stacked along its orientation, scrolled by its content. A
    /// vertical panel keeps a scroll bar's width at its right. Shadows show at the edges where
    /// more lies beyond: the top and bottom ones when it shows horizontal indicators, the left
    /// and right ones when it shows vertical indicators.
    /// </summary>
    public class ScrollPanel : Control
    {
        private const int KeyStep = 32;

        public static SpriteFrame TopShadow;
        public static SpriteFrame BottomShadow;
        public static SpriteFrame LeftAndCornersShadow;
        public static SpriteFrame RightAndCornersShadow;

        private readonly Orientation orientation;
        private readonly bool showsIndicatorsHorizontal;
        private readonly bool showsIndicatorsVertical;
        private readonly bool contentHugsBounds;
        private readonly bool useVerticalAutoScrolling;
        private readonly ScrollBar scrollBar;

        public ScrollContent Content { get; }

        /// <param name="contentHugsBounds">The content's frame shrinks to its children when they
        /// take less than the view, so its background covers only them.</param>
        /// <param name="hasBackdrop">The scroll bar's trough is drawn behind the content.</param>
        /// <param name="useVerticalAutoScrolling">Content added while the view is at the end
        /// keeps the view at the end.</param>
        public ScrollPanel(Rectangle frame, Orientation orientation, int spacing,
            bool showsIndicatorsHorizontal = false, bool showsIndicatorsVertical = false, bool contentHugsBounds = false,
            bool hasBackdrop = false, bool useVerticalAutoScrolling = false)
            : base(frame)
        {
            this.orientation = orientation;
            this.showsIndicatorsHorizontal = showsIndicatorsHorizontal;
            this.showsIndicatorsVertical = showsIndicatorsVertical;
            this.contentHugsBounds = contentHugsBounds;
            this.useVerticalAutoScrolling = useVerticalAutoScrolling;
            if (hasBackdrop)
            {
                this.Texture = ScrollBar.TroughTexture;
            }
            // What lies outside the view is neither drawn nor reached by the pointer.
            this.ClipsChildren = true;
            this.Content = new ScrollContent(Rectangle.Empty, orientation, spacing);
            this.AddChild(this.Content);
            if (orientation == Orientation.Vertical)
            {
                this.scrollBar = new ScrollBar(Rectangle.Empty, this.Content);
                this.AddChild(this.scrollBar);
            }
            this.SetFrameWithSideEffects(frame);
        }

        /// <summary>
        /// A horizontal panel.
        /// </summary>
        public ScrollPanel(Rectangle frame, int spacing) : this(frame, Orientation.Horizontal, spacing)
        {
        }

        /// <summary>
        /// Sets the frame and fits the content's view and the scroll bar to it.
        /// </summary>
        public void SetFrameWithSideEffects(Rectangle frame)
        {
            this.Frame = frame;
            int barWidth = this.scrollBar == null ? 0 : ScrollBar.Thickness;
            this.Content.Frame = new Rectangle(0, 0, frame.Width - barWidth, frame.Height);
            if (this.scrollBar != null)
            {
                this.scrollBar.Frame = new Rectangle(frame.Width - barWidth, 0, barWidth, frame.Height);
            }
            this.Content.DoLayout();
            this.HugBounds();
        }

        public void AddContent(Layout layout)
        {
            this.AddContent(new[] { layout });
        }

        public void AddContent(IEnumerable<Layout> layouts)
        {
            bool wasAtEnd = this.Content.IsOffsetAtEnd();
            this.Content.AddChildren(layouts);
            this.HugBounds();
            if (this.useVerticalAutoScrolling && wasAtEnd)
            {
                this.Content.ScrollToEnd();
            }
        }

        public void ReplaceContent(IEnumerable<Layout> layouts)
        {
            this.Content.RemoveAllChildren();
            this.AddContent(layouts);
        }

        public void ClearContent()
        {
            this.Content.RemoveAllChildren();
            this.HugBounds();
        }

        /// <summary>
        /// Moves the child at one index to another, the others closing up behind it.
        /// </summary>
        public void MoveContent(int fromIndex, int toIndex)
        {
            var child = this.Content.Children[fromIndex];
            this.Content.Children.RemoveAt(fromIndex);
            this.Content.Children.Insert(toIndex, child);
            this.Content.DoLayout();
        }

        public void ScrollToStart()
        {
            this.Content.ScrollToStart();
        }

        public void ScrollToEnd()
        {
            this.Content.ScrollToEnd();
        }

        public bool IsOffsetAtEnd()
        {
            return this.Content.IsOffsetAtEnd();
        }

        /// <summary>
        /// While it has the focus, the arrow keys along it step it and the page keys move it by
        /// a view.
        /// </summary>
        protected internal override bool OnKeyDown(Fentato.UI.Keys key, ushort modifierBits)
        {
            bool vertical = this.orientation == Orientation.Vertical;
            int view = vertical ? this.Content.Frame.Height : this.Content.Frame.Width;
            int step;
            switch (key)
            {
                case Fentato.UI.Keys.Up when vertical:
                case Fentato.UI.Keys.Left when !vertical:
                    step = -KeyStep;
                    break;
                case Fentato.UI.Keys.Down when vertical:
                case Fentato.UI.Keys.Right when !vertical:
                    step = KeyStep;
                    break;
                case Fentato.UI.Keys.PageUp:
                    step = -view;
                    break;
                case Fentato.UI.Keys.PageDown:
                    step = view;
                    break;
                default:
                    return false;
            }
            if (this.Content.SetOffset(this.Content.Offset + step))
            {
                this.Content.ScrollListener?.OnUserScrolled();
            }
            return true;
        }

        private void HugBounds()
        {
            if (!this.contentHugsBounds)
            {
                return;
            }
            var size = this.Content.ContentSize;
            var view = this.Frame;
            if (this.orientation == Orientation.Vertical)
            {
                this.Content.Frame.Height = System.Math.Min(view.Height, size.Y);
            }
            else
            {
                this.Content.Frame.Width = System.Math.Min(view.Width, size.X);
            }
        }

        protected internal override void Draw(SpriteBatch spriteBatch, Rectangle container, float alpha)
        {
            base.Draw(spriteBatch, container, alpha);
            if (!this.Visible)
            {
                return;
            }
            var view = this.Content.Frame;
            view.Offset(container.Location + this.Frame.Location);
            var color = Color.White * (alpha * this.Alpha);
            bool isScrolled = this.Content.Offset > 0;
            bool hasMore = !this.Content.IsOffsetAtEnd();
            if (this.showsIndicatorsHorizontal)
            {
                if (isScrolled && this.orientation == Orientation.Vertical)
                {
                    DrawShadow(spriteBatch, TopShadow, new Rectangle(view.X, view.Y, view.Width, ShadowThickness(TopShadow, true)), color);
                }
                if (hasMore && this.orientation == Orientation.Vertical)
                {
                    int height = ShadowThickness(BottomShadow, true);
                    DrawShadow(spriteBatch, BottomShadow, new Rectangle(view.X, view.Bottom - height, view.Width, height), color);
                }
            }
            if (this.showsIndicatorsVertical && this.orientation == Orientation.Horizontal)
            {
                if (isScrolled)
                {
                    DrawShadow(spriteBatch, LeftAndCornersShadow, new Rectangle(view.X, view.Y, ShadowThickness(LeftAndCornersShadow, false), view.Height), color);
                }
                if (hasMore)
                {
                    int width = ShadowThickness(RightAndCornersShadow, false);
                    DrawShadow(spriteBatch, RightAndCornersShadow, new Rectangle(view.Right - width, view.Y, width, view.Height), color);
                }
            }
        }

        private static int ShadowThickness(SpriteFrame shadow, bool isHorizontal)
        {
            return shadow == null ? 0 : isHorizontal ? shadow.SourceRectangle.Height : shadow.SourceRectangle.Width;
        }

        private static void DrawShadow(SpriteBatch spriteBatch, SpriteFrame shadow, Rectangle destination, Color color)
        {
            shadow?.Draw(spriteBatch, destination, color);
        }
    }
}
