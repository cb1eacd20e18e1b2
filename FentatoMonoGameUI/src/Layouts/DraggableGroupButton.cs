using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// A group button that keeps reporting drags while a press on it moves, so the pointer can
    /// carry what it stands for off the bar.
    /// </summary>
    public class DraggableGroupButton : GroupButton
    {
        public DraggableGroupButton(ButtonTriggerHandler action, Rectangle frame, ButtonGrouping group) : base(frame, action, group)
        {
            this.IsDraggingEnabled = true;
        }
    }
}
