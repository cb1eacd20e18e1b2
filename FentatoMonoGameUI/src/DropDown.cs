/*
 * The button shows the selected option's text and its own action toggles a vertical list of option
 * buttons. The list is added to the host rather than to the dropdown, placed in host coordinates
 * just under the dropdown. Each item selects its index and then removes the list. SelectedIndex
 * starts at 0, and the list field is cleared whenever the list is hidden, so each opening builds a
 * new one.
 */
using System.Collections.Generic;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A button showing the chosen one of its options. Pressed, it lists the options under
    /// itself in the host, in front of the host's other children; choosing one closes the list.
    /// </summary>
    public class DropDown : Button
    {
        /// <summary>
        /// Static, so all dropdowns share these sprites.
        /// </summary>
        public static SpriteFrame ButtonNormal;
        public static SpriteFrame ButtonActive;
        public static SpriteFrame ButtonSelected;
        public static SpriteFrame ItemNormal;
        public static SpriteFrame ItemActive;
        public static SpriteFrame ItemSelected;

        private readonly List<string> options;
        private readonly Layout host;
        private LinearLayout list;

        public int SelectedIndex { get; private set; }

        public DropDown(Rectangle frame, List<string> options, Layout host) : base(frame)
        {
            this.options = options;
            this.host = host;
            this.TriggerOnSound = "";
            this.SetBackground(ButtonNormal, ButtonActive, ButtonSelected);
            this.Action = _ => this.ToggleDropDown();
            this.ShowSelected();
        }

        /// <summary>
        /// A list that has been removed from its parent counts as closed, and the next press builds
        /// a new one.
        /// </summary>
        private bool IsDroppedDown => this.list?.Parent != null;

        /// <summary>
        /// Chooses the option with the text; does nothing when there is none.
        /// </summary>
        public void SetSelected(string option)
        {
            // Matches the first equal option; text that is not among the options leaves the
            // selection as it was.
            int index = this.options.IndexOf(option);
            if (index >= 0)
            {
                this.Select(index);
            }
        }

        public void HideDropDown()
        {
            this.list?.RemoveFromParent();
            this.list = null;
        }

        private void Select(int index)
        {
            this.SelectedIndex = index;
            this.ShowSelected();
        }

        private void ShowSelected()
        {
            // An index past the options, as with an empty list at the starting index 0, shows
            // empty text.
            this.SetForeground(this.options.Count > this.SelectedIndex ? this.options[this.SelectedIndex] : "");
        }

        private void ToggleDropDown()
        {
            if (this.IsDroppedDown)
            {
                this.HideDropDown();
                return;
            }
            // Subtracting the host's world origin turns the dropdown's bottom-left into host
            // coordinates: a dropdown at world (100, 200), 150 by 30, in a host at (40, 50) puts
            // the list at (60, 180).
            var below = this.CalculateWorldFrame();
            var hostPlace = this.host.CalculateWorldFrame().Location;
            this.list = new LinearLayout(new Rectangle(below.X - hostPlace.X, below.Bottom - hostPlace.Y, below.Width, 0), Orientation.Vertical);
            for (int i = 0; i < this.options.Count; i++)
            {
                // Copies the loop counter so each item's action keeps its own index rather than
                // the counter's final value.
                int index = i;
                // Each item takes the dropdown's own width and height.
                var item = new Button(new Rectangle(0, 0, below.Width, below.Height), _ =>
                {
                    this.Select(index);
                    this.HideDropDown();
                }, this.options[i]);
                item.SetBackground(ItemNormal, ItemActive, ItemSelected);
                if (index == this.SelectedIndex)
                {
                    item.State = ControlState.Selected;
                }
                this.list.AddChild(item);
            }
            this.host.AddChild(this.list);
        }
    }
}
