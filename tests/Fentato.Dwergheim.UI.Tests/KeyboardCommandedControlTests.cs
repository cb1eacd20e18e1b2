/*
 * Checks that flashing a keyboard-commanded button twice in quick succession still leaves it in
 * the state it had before the first flash, here Selected.
 */
using System.Collections.Generic;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Fentato.UI;
using Microsoft.Xna.Framework;
using Xunit;

namespace Fentato.Dwergheim.UI.Tests
{
    public class KeyboardCommandedControlTests
    {
        [Fact]
        public void ASecondFlashDuringTheFirstStillRestoresTheSelection()
        {
            var window = new Window(new Rectangle(0, 0, 1280, 720), null);
            var button = new GroupButton(new Rectangle(0, 0, 64, 64), null) { State = ControlState.Selected };
            window.AddChild(button);
            var control = new KeyboardCommandedControl(button, new List<Keys> { Keys.B }, Sheets.Blank());

            control.Flash();
            window.Update(0.1);
            control.Flash();
            // This update is expected to carry past the end of both flashes, so the state read
            // next is the one they restore.
            window.Update(1);

            Assert.Equal(ControlState.Selected, button.State);
        }
    }
}
