using Microsoft.Xna.Framework;

namespace Fentato.MonoGameUI.Layouts
{
    /// <summary>
    /// Shows a control's tip message near a screen point, and hides it.
    /// </summary>
    public interface ControlTipping
    {
        void ShowTip(string message, Point point);
        void HideTip();
    }
}
