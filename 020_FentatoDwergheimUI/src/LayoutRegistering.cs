/*
 * Contract for registering layouts and buttons under string ids, and for binding a keyboard
 * command to a button.
 */
using Fentato.Dwergheim.Models;
using Fentato.MonoGameUI.Layouts;

namespace Fentato.Dwergheim.UI
{
    public interface LayoutRegistering
    {
        void RegisterScriptLayout(string layoutId, Layout layout);

        void RegisterScriptButton(string buttonId, Button button);

        void AddKeyboardCommandedLayout(KeyboardCommand command, Button button);
    }
}
