/*
 * A base window for game screens that keeps the UserInterface and texture atlas subclasses use to
 * build buttons, and that shows modal dialogs. Each Show method builds a vertical LinearLayout
 * containing a wrapped message, an optional text field and a row of option buttons. ShowDialog
 * then places the layout in a nine-patch frame, centres it on a screen-sized translucent black
 * panel, and pushes that as a new window onto the UserInterface. Every option button pops the
 * modal window before running its action. Toasts go through a Toaster that is created on first
 * use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fentato.Audio;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;

namespace Fentato.Dwergheim.UI.Screens
{
    public class Screen : Window
    {
        /// <summary>
        /// Corner size of the decoration sprite used by decorated button panels.
        /// </summary>
        public const int ButtonDecorationWidth = 40;
        public const int ButtonDecorationHeight = 30;

        protected const int DecoratedButtonWidth = 344;
        protected const int DecoratedButtonHeight = 74;
        protected const int SmallDecoratedButtonWidth = 220;
        protected const int SmallDecoratedButtonHeight = 62;
        protected const int ButtonHeight = 44;
        protected const int ButtonSpacing = 4;
        protected const int TextFieldHeight = 44;

        /// <summary>
        /// Width the message text wraps to and that the option buttons divide among themselves.
        /// </summary>
        private const int ModalWidth = 344;
        private const int ModalTextSpacing = 2;
        private const int ModalPanelSpacing = 16;
        private const int ModalInset = 8;

        protected readonly UserInterface ui;
        protected readonly TexturePackerLoader.SpriteSheet uiTextureAtlas;

        /// <summary>
        /// Created lazily by ShowToast and reused for later toasts.
        /// </summary>
        private Toaster toaster;

        public Screen(Point screenSize,
            UserInterface ui, TexturePackerLoader.SpriteSheet uiTextureAtlas, Fentato.Dwergheim.Shared.DwergheimAudioPlaying audio)
            : base(new Rectangle(Point.Zero, screenSize), audio)
        {
            this.ui = ui;
            this.uiTextureAtlas = uiTextureAtlas;
        }

        public void ShowToast(string message, params ModalAction[] modalActions)
        {
            if (this.toaster == null)
            {
                this.toaster = new Toaster(this.uiTextureAtlas);
            }

            this.toaster.Toast(this, message, modalActions);
        }

        public void ShowModalMessage(string message)
        {
            // A null message shows no dialog.
            if (message != null)
            {
                this.ShowModalOptions(message, new ModalAction("OK"));
            }
        }

        public void ShowModalOptions(string message, params ModalAction[] modalActions)
        {
            LinearLayout dialog = new LinearLayout(Rectangle.Empty, Orientation.Vertical, ModalPanelSpacing);
            this.AddMessage(dialog, message);
            AddOptionButtons(dialog, modalActions, option => { option.Action(); });
            this.ShowDialog(dialog);
        }

        public void ShowDestructiveModalOptions(string message, ModalAction destructiveAction, params ModalAction[] modalActions)
        {
            LinearLayout dialog = new LinearLayout(Rectangle.Empty, Orientation.Vertical, ModalPanelSpacing);
            this.AddMessage(dialog, message);

            List<ModalAction> allModalActions = new List<ModalAction>();
            // The destructive action goes first so it becomes the first child of the button row,
            // which is the child restyled below.
            allModalActions.Add(destructiveAction);
            allModalActions.AddRange(modalActions);

            Layout buttonRow = this.AddOptionButtons(dialog, allModalActions.ToArray(), option => { option.Action(); });
            Button destructiveButton = buttonRow.Children.FirstOrDefault() as Button;
            // The null-conditional covers a first child that is missing or is not a Button.
            destructiveButton?.SetDestructiveBackgrounds(this.uiTextureAtlas);

            // Uses a separate background sprite so destructive dialogs look different from
            // ordinary ones.
            this.ShowDialog(dialog, "ModalBackgroundDestructive");
        }

        public void ShowModalTextField(string message, string fieldLabel, params ModalAction[] modalActions)
        {
            LinearLayout dialog = new LinearLayout(Rectangle.Empty, Orientation.Vertical, ModalPanelSpacing);
            this.AddMessage(dialog, message);
            // The first action doubles as the field's submit action. If there are no actions,
            // submitting the field does nothing.
            TextField textField = this.AddTextField(dialog, fieldLabel, modalActions.FirstOrDefault());

            // Text-field dialogs call TextAction with the field's current text instead of Action.
            AddOptionButtons(dialog, modalActions, option => { option.TextAction(textField.Text); });
            this.ShowDialog(dialog);
        }

        protected DecoratedButtonPanel CreateDecoratedButtonPanel(Rectangle frame, ButtonTriggerHandler action,
            string title)
        {
            // Every decorated button uses the "ButtonLargeDecoration" sprite with 40x30 corners
            // and a 9-pixel middle piece.
            return new DecoratedButtonPanel(frame, action, title, this.uiTextureAtlas, "ButtonLargeDecoration",
                new Point(ButtonDecorationWidth, ButtonDecorationHeight), centralDecorationWidth: 9);
        }

        protected Button CreateButton(Rectangle frame,
            ButtonTriggerHandler action, string title = null)
        {
            Button button = new Button(frame, action, title)
            {
                IsFocusable = true
            };

            button.SetDefaultBackgrounds(this.uiTextureAtlas);
            return button;
        }

        protected GroupButton CreateGroupButton(Rectangle frame,
            ButtonTriggerHandler action, int tag, string title = null)
        {
            GroupButton button = new GroupButton(frame, action, title)
            {
                IsFocusable = true,
                Tag = tag,
            };

            button.SetDefaultBackgrounds(this.uiTextureAtlas);
            return button;
        }

        private void AddMessage(Layout dialog, string message)
        {
            LinearLayout messageLines = LinearLayout.ForText(message, InformationFont, ModalWidth, ContentAlignment.Middle,
                ModalTextSpacing);
            dialog.AddChild(messageLines);
            messageLines.CenterXInParent();
        }

        private TextField AddTextField(Layout dialog, string fieldLabel, ModalAction modalTextFieldAction)
        {
            FormLayout form = new FormLayout(new Rectangle(ModalInset, 0, ModalWidth - 2 * ModalInset, TextFieldHeight));
            Label label = new Label(fieldLabel, InformationFont);
            // The field gets the form width left after the label text and the form margin. The
            // form is 344 - 16 = 328 wide, so a label measuring 100 pixels leaves 228 minus
            // FormMargin.
            int fieldWidth = form.Frame.Width - (int) (InformationFont.MeasureString(fieldLabel).X + FormLayout.FormMargin);
            TextField input = new TextField(new Rectangle(0, 0, fieldWidth, TextFieldHeight), (text) => {
                if (modalTextFieldAction != null)
                {
                    // Pops the dialog before running the action, in the same order as the option
                    // buttons.
                    ui.PopWindow();
                    modalTextFieldAction.TextAction(text);
                }
            }, selectAllOnFocus: true);
            label.Text = fieldLabel;
            form.AddChild(label);
            form.AddChild(input);
            dialog.AddChild(form);
            return input;
        }

        private Layout AddOptionButtons(Layout dialog, ModalAction[] modalActions, Action<ModalAction> onButtonPress)
        {
            LinearLayout buttonRow = new LinearLayout(Rectangle.Empty, Orientation.Horizontal, ModalPanelSpacing);
            // Splits ModalWidth evenly after one spacing per button. Two actions give (344 - 32) /
            // 2 = 156 pixels each, and three give (344 - 48) / 3 = 98.
            int buttonWidth = (ModalWidth - ModalPanelSpacing * modalActions.Length) / modalActions.Length;
            foreach (ModalAction option in modalActions)
            {
                // Each button captures its own option. The modal is popped first, so the action
                // runs with the dialog already gone.
                Button button = new Button(new Rectangle(0, 0, buttonWidth, ButtonHeight), (object _) => {
                    ui.PopWindow();
                    onButtonPress(option);
                }, option.Title)
                {
                    IsFocusable = true
                };
                button.SetDefaultBackgrounds(this.uiTextureAtlas);
                buttonRow.AddChild(button);
            }
            dialog.AddChild(buttonRow);
            return buttonRow;
        }

        private void ShowDialog(Layout dialog)
        {
            this.ShowDialog(dialog, "ModalBackground");
        }

        private void ShowDialog(Layout dialog, string spriteName)
        {
            // A panel covering this screen's frame with 75% black dims everything behind the
            // dialog.
            Panel dimming = new Panel(this.Frame);
            dimming.BackgroundColor = Color.Black * 0.75f;

            Panel frame = new Panel
            {
                Texture = this.uiTextureAtlas.TiledObliqueNinePatch(spriteName, horizontalSplitPoint: 22, verticalSplitPoint: 14),
            };
            // The frame is sized from the dialog's size plus ModalPanelSpacing, passed through
            // SizeForObliqueTiled with the same split points, 22 and 14, as the frame texture.
            frame.Frame = new Rectangle(dialog.Frame.X - ModalInset, dialog.Frame.Y - ModalInset,
                TexturePackerLoader.SpriteSheet.SizeForObliqueTiled(dialog.Frame.Width + ModalPanelSpacing, 22, 14),
                TexturePackerLoader.SpriteSheet.SizeForObliqueTiled(dialog.Frame.Height + ModalPanelSpacing, 22, 14)
            );
            // The dialog is reset to an inset origin inside the frame, then centred within it.
            dialog.Frame = new Rectangle(ModalInset, ModalInset, dialog.Frame.Width, dialog.Frame.Height);
            frame.AddChild(dialog);
            dialog.CenterInParent();

            dimming.AddChild(frame);
            frame.CenterXInParent();
            frame.CenterYInParent();

            // A screen-sized window holds the dimmed dialog. Pushing it puts it above this screen,
            // and the option buttons pop it again.
            Window modalWindow = new Window(this.Frame, this.audio);
            modalWindow.AddChild(dimming);
            this.ui.PushWindow(modalWindow);
        }
    }
}
