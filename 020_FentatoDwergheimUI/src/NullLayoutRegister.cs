/*
 * Accepts layout, button and keyboard-command registrations and discards every one, for callers
 * that need a LayoutRegistering but want nothing kept.
 */
using Fentato.Dwergheim.Models;
using Fentato.MonoGameUI.Layouts;

namespace Fentato.Dwergheim.UI {
    internal class NullLayoutRegister : LayoutRegistering {
        public void RegisterScriptLayout(string layoutId, Layout layout) {
        }

        public void RegisterScriptButton(string buttonId, Button button) {
        }

        public void AddKeyboardCommandedLayout(KeyboardCommand command, Button button) {
        }
    }
}
