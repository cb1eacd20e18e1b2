/*
 * Shows a short message strip that slides in from the left and hides itself after five seconds.
 * ShowMessage either reuses one label for text that fits the target width or builds a stack of
 * wrapped labels. It then restarts the slide-in animation and a cancellable hide timer.
 * currentMessage and cancelHideMessage are the state shared between a call and its pending hide.
 */
using System.Threading;
using System.Threading.Tasks;
using Fentato.Dwergheim.Shared.UI;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI {
    public class MessagesLayout : LinearLayout {
        private Label singleLineMessage;
        /// <summary>
        /// The resting frame the strip slides into; Frame itself is moved off to the left on every
        /// show.
        /// </summary>
        private readonly Rectangle targetFrame;

        public MessagesLayout(Rectangle frame) : base(frame, Orientation.Vertical, 4) {
            targetFrame = frame;
            singleLineMessage = CreateLabel();
            singleLineMessage.Frame = new Rectangle(0, 0, frame.Width, 32);
            Visible = false;
        }

        public const int Height = 96;

        private string currentMessage;
        private CancellationTokenSource cancelHideMessage = new CancellationTokenSource();

        private Label CreateLabel() {
            return new Label() {
                Font = MainFont,
                TextColor = Color.White,
                ShadowColor = Color.Black,
                ShadowOffset = new Point(1, 1),
            };
        }

        public void ShowMessage(UserMessage message, string description) {
            // A repeat of the text already shown is ignored, so it neither re-animates nor extends
            // the timer; the hide clears currentMessage so the same text can show again later.
            if (currentMessage == description) return;
            currentMessage = description;
            // The old source is cancelled before a new one is made, so the previous delay's
            // continuation sees IsCanceled and will not hide the new message early.
            cancelHideMessage.Cancel();
            // For example, with a 400 px target, text measuring 350 px goes into the single label,
            // while 520 px is split into several wrapped labels.
            var messageIsSingleLine = singleLineMessage.Font.MeasureString(description).X <= targetFrame.Width;
            if (messageIsSingleLine) {
                // The single label is added only when it is not already a child, so consecutive
                // one-line messages just swap its text.
                if (singleLineMessage.Parent == null) {
                    RemoveAllChildren();
                    AddChild(singleLineMessage);
                }
                singleLineMessage.Text = description;
            } else {
                RemoveAllChildren();
                var texts = LayedOutText(description, MainFont, targetFrame.Width, () => CreateLabel(), ContentAlignment.MiddleLeft);
                AddChildren(texts);
            }
            // Starting one full width left of the target lets the animation slide the strip into
            // place over 0.3 seconds.
            Frame = new Rectangle(-targetFrame.Width, targetFrame.Y, targetFrame.Width, targetFrame.Height);
            var animation = Animate().Position(targetFrame.Location).Over(0.3).Curving(MathExtensions.RCurve.EaseOutQuart);
            ParentWindow?.Add(animation);
            Visible = true;
            cancelHideMessage = new CancellationTokenSource();
            Task.Delay(5000, cancelHideMessage.Token).ContinueWith(task => {
                if (task.IsCanceled) return;
                currentMessage = null;
                Visible = false;
            });
        }
    }
}
