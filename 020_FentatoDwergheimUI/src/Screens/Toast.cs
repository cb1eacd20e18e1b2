/*
 * Shows notification panels that slide up from a window's bottom edge, one at a time. Toaster
 * holds the visible Toast in current and queues any request that arrives while one is showing. A
 * toast without actions slides off after a delay based on its message width. A toast with actions
 * stays until one of its buttons runs hideAction. When the slide-off finishes, ShowNextToast
 * removes the panel and shows the next queued request.
 */
using Fentato.MathExtensions;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using TexturePackerLoader;

namespace Fentato.Dwergheim.UI.Screens
{
    internal class Toast : Panel
    {
        private const int PanelSpacing = 8;
        private const int Padding = 16;
        private const int ButtonWidth = 72;
        private const int ButtonHeight = 44;
        internal const int LipHeight = 14;
        /// <summary>
        /// Every toast has this same height; only its width depends on the content.
        /// </summary>
        internal static readonly int Height = SpriteSheet.SizeForObliqueTiled(90, 22, LipHeight);

        internal Toast(string message, SpriteSheet uiTextureAtlas, Action hideAction, params ModalAction[] modalActions)
        {
            if (modalActions.Length == 0)
            {
                AddChild(new Label(message, Layout.InformationFont));
            }
            else
            {
                var buttonRow = new LinearLayout(Rectangle.Empty, Orientation.Horizontal, PanelSpacing);
                buttonRow.AddChild(new Label(message, Layout.InformationFont));
                foreach (var option in modalActions)
                {
                    // Each button first hides the toast and only then runs the chosen action.
                    Button button = new(new(0, 0, ButtonWidth, ButtonHeight), (_) =>
                    {
                        hideAction.Invoke();
                        option.Action.Invoke();
                    }, option.Title)
                    {
                        IsFocusable = true
                    };
                    button.SetDefaultBackgrounds(uiTextureAtlas);
                    buttonRow.AddChild(button);
                }
                foreach (Layout child in buttonRow.Children)
                {
                    child.CenterYInParent();
                }
                AddChild(buttonRow);
            }
            // The only child added above is either the lone label or the button row, so index 0 is
            // the content to size around.
            var content = Children[0];
            // The width is the content width plus 32, and the height is always the shared Height.
            Frame = new(0, 0, SpriteSheet.SizeForObliqueTiled(content.Frame.Width + 32, 22, LipHeight), Height);
            content.CenterInParent();
            Texture = uiTextureAtlas.TiledObliqueNinePatch("ModalBackground", 22, LipHeight);
        }
    }

    public class Toaster
    {
        private readonly SpriteSheet uiTextureAtlas;
        private Toast? current;
        private Queue<ToastParameters> queue = new();

        public Toaster(SpriteSheet uiTextureAtlas)
        {
            this.uiTextureAtlas = uiTextureAtlas;
        }

        public void Toast(Window window, string message, params ModalAction[] modalActions)
        {
            if (this.current == null)
            {
                var size = Layout.InformationFont.MeasureString(message).ToPoint();
                int startY = window.Frame.Bottom;
                // Display time scales with text width at 25 px per second, clamped to 2 to 15
                // seconds. For example, 100 px gives 4 s, 500 px gives 20 s clamped to 15, and 25
                // px gives 1 s raised to 2.
                double delay = (size.X / 25d).Clamp(2, 15);
                // The hide callback slides the toast off with no delay. Action buttons use it to
                // dismiss the toast at once.
                Toast current = this.current = new(message, uiTextureAtlas, () =>
                {
                    AnimateOff(window, startY, 0);
                }, modalActions);
                window.AddChild(current);
                current.CenterXInParent();
                AnimateOn(window, startY);
                // Only toasts without actions schedule their own dismissal.
                if (modalActions.Length == 0)
                {
                    AnimateOff(window, startY, delay);
                }
            }
            else
            {
                // The window is not queued with the request. A queued toast appears in the window
                // passed down from the toast that finishes before it.
                queue.Enqueue(new(message, modalActions));
            }
        }

        private void AnimateOn(Window window, int startY)
        {
            // The toast rises by Height minus LipHeight, so its lip stays below the window's
            // bottom edge. For example, with a Height of 100 it rises 86 px.
            int finalY = startY - Screens.Toast.Height + Screens.Toast.LipHeight;
            var animation = current!.Animate().Position(new(current.Frame.X, startY), new(current.Frame.X, finalY)).Over(0.3).Curving(MathExtensions.RCurve.Elastic);
            window.Add(animation);
        }

        private void AnimateOff(Window window, int startY, double delay)
        {
            int finalY = startY - Screens.Toast.Height + Screens.Toast.LipHeight;
            // Slides back along the same path, linearly, after the delay; when it completes, the
            // next queued toast is shown.
            var animation = current!.Animate().After(delay).Position(new(current.Frame.X, finalY), new(current.Frame.X, startY)).Over(0.3).Curving(MathExtensions.RCurve.Linear).CompletingWith((_) =>
            {
                ShowNextToast(window);
            });
            window.Add(animation);
        }

        private void ShowNextToast(Window window)
        {
            current?.RemoveFromParent();
            // current is cleared before dequeuing so that the call to Toast below shows the next
            // message instead of queuing it again.
            current = null;
            if (queue.Count > 0)
            {
                var next = queue.Dequeue();
                Toast(window, next.Message, next.ModalActions);
            }
        }
    }

    /// <summary>
    /// Holds a toast request deferred while another toast is on screen.
    /// </summary>
    internal class ToastParameters
    {
        internal readonly string Message;
        internal readonly ModalAction[] ModalActions;

        public ToastParameters(string message, ModalAction[] modalActions)
        {
            Message = message;
            ModalActions = modalActions;
        }
    }
}
