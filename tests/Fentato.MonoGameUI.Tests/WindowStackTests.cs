/*
 * Drives a UserInterface with a scripted mouse to check its window stack: pushes and pops, the
 * lifecycle calls each window gets, and that clicks and keys go to the top window. Mouse.Frame
 * sets the current and previous mouse state and runs one Update and PostUpdate. RecordingWindow
 * logs its lifecycle calls and its button's clicks to a shared list.
 */
using System;
using System.Collections.Generic;
using Fentato.MonoGameUI.Layouts;
using Fentato.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Keys = Fentato.UI.Keys;

namespace Fentato.MonoGameUI.Tests
{
    public class WindowStackTests
    {
        private class Mouse : MousePressEventProviding
        {
            public Tuple<MouseState, MouseState> MouseStates { get; set; }

            public void Initialize(Game game)
            {
            }

            public void OnNewFrame()
            {
            }

            /// <summary>
            /// Only the left button differs between the two states, set by isDown and wasDown, so
            /// each call is one frame of a press, hold or release at (x, y).
            /// </summary>
            public void Frame(UserInterface ui, int x, int y, bool isDown, bool wasDown)
            {
                var current = new MouseState(x, y, 0, isDown ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
                var previous = new MouseState(x, y, 0, wasDown ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
                this.MouseStates = Tuple.Create(current, previous);
                ui.Update(new GameTime());
                ui.PostUpdate();
            }
        }

        private class RecordingWindow : Window
        {
            public readonly List<string> Events;
            private readonly string name;

            public RecordingWindow(string name, List<string> events) : base(new Rectangle(0, 0, 200, 200), null)
            {
                this.name = name;
                this.Events = events;
                var button = new Button(new Rectangle(10, 10, 50, 50), _ => events.Add(name + " clicked")) { TriggerOnSound = "" };
                this.AddChild(button);
            }

            public override void OnPushed() => this.Events.Add(this.name + " pushed");

            public override void OnPopped() => this.Events.Add(this.name + " popped");

            public override void OnAppear() => this.Events.Add(this.name + " appeared");
        }

        [Fact]
        public void StackPushesAndPopsAboveItsBottomWindowAndRoutesInputToTheTop()
        {
            var events = new List<string>();
            var mouse = new Mouse();
            var ui = new UserInterface(null, mouse, null, null, null);
            var escapes = 0;
            // The binding counts each Escape and returns true, since the incremented count is
            // always above 0.
            ui.KeyBindings[Keys.Escape] = _ => ++escapes > 0;
            var bottom = new RecordingWindow("bottom", events);
            var top = new RecordingWindow("top", events);

            ui.PushWindow(bottom);
            ui.PushWindow(top);
            // The press frame and the release frame at (20, 20) land on the top window's button
            // (10 to 60 each way), so only "top clicked" is logged. The later move to (150, 150)
            // meets no control and is not handled.
            mouse.Frame(ui, 20, 20, true, false);
            mouse.Frame(ui, 20, 20, false, true);
            bool didHandleButtons = ui.DidHandleMouseButtons;
            ui.OnKeyDown(Keys.Escape);
            mouse.Frame(ui, 150, 150, false, false);

            Assert.Equal(top, ui.TopWindow());
            Assert.True(didHandleButtons);
            Assert.True(ui.DidHandleKeyboardInput);
            Assert.False(ui.DidHandleMouseMove);
            // The first pop removes the top window, and the bottom one appears again. The second
            // pop returns false and keeps the bottom window.
            Assert.True(ui.PopWindow());
            Assert.False(ui.PopWindow());
            Assert.Equal(bottom, ui.TopWindow());
            Assert.Equal(1, escapes);
            Assert.Equal(new[] { "bottom pushed", "bottom appeared", "top pushed", "top appeared", "top clicked", "top popped", "bottom appeared" }, events);
        }
    }
}
