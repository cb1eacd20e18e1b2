/*
 * Tests the MonoGame UI controls by driving them through a Window's HandleMouse, HandleKeyDown and
 * HandleTextInput or through a control's own press, key and text methods, then checking callbacks,
 * state and values. WindowWithButton nests a button in a full-size panel in a window and records
 * each sender its trigger passes in, and Click feeds the window a four-call press and release.
 * Text fields, the secure field and three slider kinds are checked for caret editing, masking and
 * how pointer position maps to value.
 */
using System.Collections.Generic;
using Fentato.MonoGameUI.Layouts;
using Fentato.UI;
using Microsoft.Xna.Framework;
using Xunit;

namespace Fentato.MonoGameUI.Tests
{
    public class ControlTests
    {
        private static (Window window, Button button, List<object> triggered) WindowWithButton()
        {
            var window = new Window(new Rectangle(0, 0, 400, 300), null);
            var triggered = new List<object>();
            var button = new Button(new Rectangle(100, 100, 80, 40), sender => triggered.Add(sender)) { TriggerOnSound = "" };
            var panel = new Panel(new Rectangle(0, 0, 400, 300));
            panel.AddChild(button);
            window.AddChild(panel);
            return (window, button, triggered);
        }

        /// <summary>
        /// The flag pairs go false/false and true/false at the press point, then true/true and
        /// false/true at the release point, so one press and one release are spread over four
        /// calls.
        /// </summary>
        private static void Click(Window window, Point press, Point release)
        {
            window.HandleMouse(press, false, false, 0, out _, out _);
            window.HandleMouse(press, true, false, 0, out _, out _);
            window.HandleMouse(release, true, true, 0, out _, out _);
            window.HandleMouse(release, false, true, 0, out _, out _);
        }

        /// <summary>
        /// The button spans x 100 to 180 and y 100 to 140. Only the first row presses and releases
        /// inside it. The second releases outside at x 250 and the third presses on the panel at
        /// (20, 20), so neither may trigger, and no row may leave the button Pressed.
        /// </summary>
        [Theory]
        [InlineData(110, 110, 170, 130, 1)]
        [InlineData(110, 110, 250, 130, 0)]
        [InlineData(20, 20, 110, 110, 0)]
        public void ButtonTriggersOnlyWhenPressedAndReleasedOnIt(int pressX, int pressY, int releaseX, int releaseY, int expected)
        {
            var (window, button, triggered) = WindowWithButton();

            Click(window, new Point(pressX, pressY), new Point(releaseX, releaseY));

            Assert.Equal(expected, triggered.Count);
            Assert.NotEqual(ControlState.Pressed, button.State);
        }

        [Fact]
        public void PointerOverAControlBelongsToTheInterfaceAndOverAnEmptyContainerDoesNot()
        {
            var window = new Window(new Rectangle(0, 0, 400, 300), null);
            var container = new Layout(new Rectangle(0, 0, 400, 300));
            container.AddChild(new Button(new Rectangle(100, 100, 80, 40)));
            window.AddChild(container);

            // The asserts expect the first out flag to be true only over the button. The second
            // must be true for the press on the button and for the release over bare container
            // that ends that press, but false for a fresh press on the empty container.
            window.HandleMouse(new Point(110, 110), true, false, 0, out bool overButton, out bool buttonsOverButton);
            window.HandleMouse(new Point(10, 10), false, true, 0, out bool overContainer, out bool releaseOfPress);
            window.HandleMouse(new Point(10, 10), true, false, 0, out _, out bool pressOnContainer);

            Assert.True(overButton && buttonsOverButton && releaseOfPress);
            Assert.False(overContainer || pressOnContainer);
        }

        [Fact]
        public void FocusAdvancesThroughTheShownFocusableControlsAndWrapsRound()
        {
            var window = new Window(new Rectangle(0, 0, 400, 300), null);
            var first = new Button(new Rectangle(0, 0, 10, 10)) { IsFocusable = true };
            var hidden = new Button(new Rectangle(0, 20, 10, 10)) { IsFocusable = true, Visible = false };
            var notFocusable = new Button(new Rectangle(0, 40, 10, 10));
            var disabled = new Button(new Rectangle(0, 60, 10, 10)) { IsFocusable = true };
            var last = new TextField(new Rectangle(0, 80, 10, 10), null);
            window.AddChildren(first, hidden, notFocusable, disabled, last);
            // The disabled button is still enabled when the list is refreshed. The Tab sequence
            // first, last, first shows that it is skipped once disabled, like the hidden and
            // non-focusable ones, and that the text field takes focus without IsFocusable.
            window.RefreshFocusableControls();
            disabled.InteractionEnabled = false;

            var focussed = new List<Layout>();
            for (int i = 0; i < 3; i++)
            {
                Assert.True(window.HandleKeyDown(Keys.Tab, 0));
                focussed.Add(window.IsFocussed(first) ? first : window.IsFocussed(last) ? last : null);
            }

            Assert.Equal(new Layout[] { first, last, first }, focussed);
            Assert.Equal(ControlState.Highlighted, first.State);
        }

        [Fact]
        public void TextFieldEditsAtTheCaretAndEndsWithEnter()
        {
            string done = null;
            var changes = new List<string>();
            var field = new TextField(new Rectangle(0, 0, 100, 20), text => done = text) { OnTextChanged = changes.Add };
            field.SetText("helo");

            // Left puts the caret before the final o, so "l" makes "hello". End then Back gives
            // "hell", and Home then Delete gives "ell". Enter hands "ell" to the done callback,
            // while caret moves and Enter add nothing to the change list.
            field.OnKeyDown(Keys.Left, 0);
            field.OnTextInput('l');
            field.OnKeyDown(Keys.End, 0);
            field.OnKeyDown(Keys.Back, 0);
            field.OnKeyDown(Keys.Home, 0);
            field.OnKeyDown(Keys.Delete, 0);
            field.OnKeyDown(Keys.Enter, 0);

            Assert.Equal(new[] { "hello", "hell", "ell" }, changes);
            Assert.Equal("ell", done);
        }

        [Fact]
        public void TextFieldThatSelectsAllOnFocusIsReplacedByTheFirstTyping()
        {
            var window = new Window(new Rectangle(0, 0, 400, 300), null);
            var field = new TextField(new Rectangle(0, 0, 100, 20), null, selectAllOnFocus: true);
            window.AddChild(field);
            field.SetText("old name");

            // Focusing selects all of "old name", so the first typed character replaces it and the
            // second is appended.
            window.GiveFocusTo(field);
            window.HandleTextInput('n');
            window.HandleTextInput('u');

            Assert.Equal("nu", field.Text);
        }

        [Fact]
        public void SecureTextFieldShowsOneMarkACharacterUntilShown()
        {
            var field = new SecureTextField(new Rectangle(0, 0, 200, 40), null);
            field.SetText("secret");

            // Six characters give six marks. The show toggle is the field's first child, and a
            // press and release on it reveals the text until HideText.
            Assert.Equal("******", field.DisplayText);
            var toggle = (Button)field.Children[0];
            toggle.OnPress(Point.Zero, new Rectangle(0, 0, 40, 40));
            toggle.OnRelease(Point.Zero, new Rectangle(0, 0, 40, 40));
            Assert.Equal("secret", field.DisplayText);
            field.HideText();
            Assert.Equal("******", field.DisplayText);
        }

        [Theory]
        [InlineData(10, 0f)]
        [InlineData(60, 0.5f)]
        [InlineData(110, 1f)]
        [InlineData(500, 1f)]
        public void SliderPutsTheThumbCentreUnderThePointer(int x, float expected)
        {
            // With a 120-wide frame and a 20-wide thumb the centre runs from 10 to 110, so portion
            // is (x - 10) / 100 clamped to 0..1: 60 gives 0.5 and 500 gives 1. Starting at 0.25
            // means every row changes the value and must report it.
            float? changed = null;
            var slider = new Slider(new Rectangle(0, 0, 120, 20), 4, new Point(20, 20)) { OnChanged = value => changed = value };
            slider.SetValue(0.25f);

            slider.OnPress(new Point(x, 10), new Rectangle(0, 0, 120, 20));

            Assert.Equal(expected, slider.Portion, 3);
            Assert.Equal(expected, changed);
        }

        [Fact]
        public void OrdinalSliderSnapsToWholeStepsAndReportsOnlyChanges()
        {
            // Over 2 to 6 the value is 2 + portion × 4. The press at 60 gives 4, the drag to 70
            // gives 4.4, which snaps back to 4 and is not reported, and Right steps to 5, so
            // portion is (5 - 2) / 4 = 0.75.
            var values = new List<int>();
            var slider = new OrdinalSlider(new Rectangle(0, 0, 120, 20), 4, new Point(20, 20), 2, 6) { OnChanged = values.Add };
            slider.SetValue(3);
            var frame = new Rectangle(0, 0, 120, 20);

            slider.OnPress(new Point(60, 10), frame);
            slider.OnCursorDrag(new Point(70, 10), frame);
            slider.OnKeyDown(Keys.Right, 0);

            Assert.Equal(new[] { 4, 5 }, values);
            Assert.Equal(0.75f, slider.Portion);
        }

        [Fact]
        public void DualOrdinalSliderMovesTheNearerThumbAndNeverPastTheOther()
        {
            // The press at 80 is portion 0.7, value 7, which is nearer the upper thumb at 8 than
            // the lower at 2, so the upper moves. Dragging to 0 then takes it down only as far as
            // the lower thumb, giving (2, 2).
            var ranges = new List<(int, int)>();
            var slider = new DualOrdinalSlider(new Rectangle(0, 0, 120, 20), 4, new Point(20, 20), 0, 10) { OnChanged = (lower, upper) => ranges.Add((lower, upper)) };
            slider.SetValues(2, 8);
            var frame = new Rectangle(0, 0, 120, 20);

            slider.OnPress(new Point(80, 10), frame);
            slider.OnCursorDrag(new Point(0, 10), frame);

            Assert.Equal(new[] { (2, 7), (2, 2) }, ranges);
        }
    }
}
