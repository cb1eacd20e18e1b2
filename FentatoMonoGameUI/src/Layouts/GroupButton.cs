using System;
using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// A button of a group: triggering it deselects the others of its group and selects it.
    /// A group it is added to becomes its group when it has none.
    /// </summary>
    public class GroupButton : Button
    {
        internal ButtonGrouping Group { get; set; }
        /// <summary>
        /// Called with this button when the pointer comes onto it.
        /// </summary>
        public Action<GroupButton> OnCursorEnteredAction { get; set; }

        public GroupButton(Rectangle frame, ButtonTriggerHandler action, ButtonGrouping group) : base(frame, action)
        {
            this.Group = group;
        }

        public GroupButton(Rectangle frame, ButtonTriggerHandler action, string title = null) : base(frame, action, title)
        {
        }

        protected internal override void OnCursorEntered(Point point, Rectangle container)
        {
            base.OnCursorEntered(point, container);
            this.OnCursorEnteredAction?.Invoke(this);
        }

        protected override void Trigger()
        {
            this.Group?.DeselectAll();
            this.State = ControlState.Selected;
            base.Trigger();
        }
    }
}
