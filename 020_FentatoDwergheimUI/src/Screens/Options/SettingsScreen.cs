/*
 * Abstract base for settings pages. It builds a title and a bottom row of Save, Restore Defaults
 * and Cancel buttons, and leaves saving, restoring, cancelling and change detection to subclasses.
 * Restore always asks for confirmation in a destructive modal. Cancel asks only when IsDirty
 * reports changes. In both cases the subclass hook runs only on the confirming option. The base
 * constructor builds these buttons before a subclass constructor body runs.
 */
using Microsoft.Xna.Framework;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using TexturePackerLoader;
using Fentato.Dwergheim.Shared;

namespace Fentato.Dwergheim.UI.Screens.Options
{
    internal abstract class SettingsScreen : OpaqueScreen
    {
        protected const int TitleHeight = 36;
        private const int Spacing = 8;

        /// <summary>
        /// Kept as a field because OnAppear focuses it each time the screen appears.
        /// </summary>
        private DecoratedButtonPanel saveButton;
        private string title;

        internal SettingsScreen(string title, Point screenSize, UserInterface ui, SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio)
            : base(screenSize, ui, uiTextureAtlas, audio)
        {
            this.title = title;

            AddTitle(title);
            AddButtons();
        }

        public override void OnAppear()
        {
            base.OnAppear();

            // Focus starts on Save, so a confirm key acts on Save first.
            GiveFocusTo(saveButton.Button);
        }

        private void AddTitle(string title)
        {
            var titleLabel = new TextPanel(new Rectangle(0, 16, Frame.Width, TitleHeight), title, ContentAlignment.MiddleCenter)
            {
                Font = Layout.TitleFont
            };
            AddChild(titleLabel);
        }

        private void AddButtons()
        {
            // The row sits 90 above the bottom and its buttons are 74 high, leaving a 16 margin
            // that matches the 16 side inset. For example, a frame height of 720 puts the row at
            // 630–704.
            var panel = new LinearLayout(new Rectangle(16, Frame.Height - 90, Frame.Width - 32, 74), Orientation.Horizontal, Spacing);
            var buttonFrame = new Rectangle(0, 0, 220, 74);
            saveButton = CreateDecoratedButtonPanel(buttonFrame, (object obj) => { OnSaveSelected(); }, "Save");
            var restoreButton = CreateDecoratedButtonPanel(buttonFrame, (object obj) => { OnRestoreSelected(); }, "Restore Defaults");
            var cancelButton = CreateDecoratedButtonPanel(buttonFrame, (object obj) => { OnCancelSelected(); }, "Cancel");

            panel.AddChild(saveButton);
            panel.AddChild(restoreButton);
            panel.AddChild(cancelButton);
            AddChild(panel);
        }

        protected abstract void OnSaveSelected();        
        protected abstract void RestoreDefaults();

        protected virtual void OnRestoreSelected()
        {
            // RestoreDefaults runs only if "Restore" is chosen; "Cancel" has no action and just
            // closes the modal.
            var okOption = new ModalAction("Restore", RestoreDefaults);
            var cancelOption = new ModalAction("Cancel");
            // The page title is built into the message, for example "Video Settings will be
            // restored to their defaults. Confirm restore?".
            ShowDestructiveModalOptions(title + " will be restored to their defaults. Confirm restore?", okOption, cancelOption);
        }

        protected abstract void Cancel();
        protected abstract bool IsDirty();

        protected virtual void OnCancelSelected()
        {
            // Asks only when there are unsaved edits. The subclass Cancel is expected to close the
            // page, since the base does not pop the window on that path.
            if (IsDirty())
            {
                var yesOption = new ModalAction("Yes", Cancel);
                var noOption = new ModalAction("No");
                ShowDestructiveModalOptions("Any changes to " + title + " will be lost. Are you sure?", yesOption, noOption);
            }
            else
            {
                // With nothing changed, the page closes immediately without a prompt.
                ui.PopWindow();
            }
        }
    }
}
