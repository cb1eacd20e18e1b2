using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// Pages behind a row of tab buttons, one page shown at a time: the page of the tab last
    /// pressed or selected, at first the first one added. The tabs run along the orientation,
    /// before the pages or after them.
    /// </summary>
    public class TabbedPanel : Panel
    {
        private readonly int tabHeight;
        private readonly bool tabsFirst;
        private readonly TabRow tabRow;
        private readonly List<Layout> pages = new List<Layout>();

        public int SelectedTabIndex { get; private set; } = -1;

        public TabbedPanel(Rectangle frame, int tabHeight = 32, Orientation orientation = Orientation.Horizontal, bool tabsFirst = true)
            : base(frame)
        {
            this.tabHeight = tabHeight;
            this.tabsFirst = tabsFirst;
            var rowFrame = orientation == Orientation.Horizontal
                ? new Rectangle(0, tabsFirst ? 0 : frame.Height - tabHeight, 0, tabHeight)
                : new Rectangle(tabsFirst ? 0 : frame.Width - tabHeight, 0, tabHeight, 0);
            this.tabRow = new TabRow(rowFrame, orientation);
            this.AddChild(this.tabRow);
        }

        /// <summary>
        /// Adds a tab and its page; the tab, tagged with its index, selects its page before its own
        /// action runs.
        /// </summary>
        public void Add(GroupButton tab, Layout page)
        {
            int index = this.pages.Count;
            tab.Tag = index;
            var action = tab.Action;
            tab.Action = sender =>
            {
                this.SelectTab(index);
                action?.Invoke(sender);
            };
            this.tabRow.AddChild(tab);
            this.pages.Add(page);
            if (this.tabsFirst)
            {
                if (this.tabRow.IsHorizontal)
                {
                    page.Frame.Y = this.tabHeight;
                }
                else
                {
                    page.Frame.X = this.tabHeight;
                }
            }
            this.AddChild(page);
            if (this.SelectedTabIndex < 0)
            {
                this.SelectTab(0);
            }
            else
            {
                page.Visible = false;
            }
        }

        public void SelectTab(int index)
        {
            if (index < 0 || index >= this.pages.Count)
            {
                return;
            }
            this.SelectedTabIndex = index;
            for (int i = 0; i < this.pages.Count; i++)
            {
                this.pages[i].Visible = i == index;
            }
            this.tabRow.DeselectAll();
            ((GroupButton)this.tabRow.Children[index]).State = ControlState.Selected;
        }

        /// <summary>
        /// Selects the page that is the layout or holds it; does nothing when none does.
        /// </summary>
        public void SelectTabContaining(Layout layout)
        {
            int index = this.pages.FindIndex(page => page == layout || layout.IsDescendantOf(page));
            this.SelectTab(index);
        }

        /// <summary>
        /// The tab buttons in a row, one selected.
        /// </summary>
        private class TabRow : LinearLayout, ButtonGrouping
        {
            public readonly bool IsHorizontal;

            public TabRow(Rectangle frame, Orientation orientation) : base(frame, orientation)
            {
                this.IsHorizontal = orientation == Orientation.Horizontal;
            }

            public override void AddChild(Layout child)
            {
                if (child is GroupButton button)
                {
                    button.Group = this;
                }
                base.AddChild(child);
            }

            public void DeselectAll()
            {
                foreach (var child in this.Children)
                {
                    if (child is GroupButton button)
                    {
                        button.State = ControlState.Normal;
                    }
                }
            }

            public GroupButton SelectButton(int tag)
            {
                this.DeselectAll();
                var button = this.Children.Find(child => child.Tag == tag) as GroupButton;
                if (button != null)
                {
                    button.State = ControlState.Selected;
                }
                return button;
            }
        }
    }
}
