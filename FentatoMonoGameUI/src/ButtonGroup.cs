using System.Linq;
using Fentato.MonoGameUI.Layouts;
using Fentato.MonoGameUI.LayoutStrategies;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI
{
    /// <summary>
    /// A layout of group buttons of which at most one is selected; each group button added
    /// without a group joins this one.
    /// </summary>
    public class ButtonGroup : LinearLayout, ButtonGrouping
    {
        public ButtonGroup(Rectangle frame, LayoutStrategy layoutStrategy = null) : base(frame, layoutStrategy)
        {
        }

        public override void AddChild(Layout child)
        {
            if (child is GroupButton button && button.Group == null)
            {
                button.Group = this;
            }
            base.AddChild(child);
        }

        public void DeselectAll()
        {
            foreach (var button in this.Children.OfType<GroupButton>())
            {
                button.State = ControlState.Normal;
            }
        }

        /// <summary>
        /// Selects the first button with the tag, or none when no button has it.
        /// </summary>
        public GroupButton SelectButton(int tag)
        {
            this.DeselectAll();
            var button = this.Children.OfType<GroupButton>().FirstOrDefault(b => b.Tag == tag);
            if (button != null)
            {
                button.State = ControlState.Selected;
            }
            return button;
        }
    }
}
