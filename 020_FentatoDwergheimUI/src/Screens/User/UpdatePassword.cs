/*
 * Collects an email, a new password and a verification code, then hands them to the
 * authenticationSelecting handler given to the constructor. AddFields stacks an explanatory text,
 * three labelled rows and a button in one column centred on the frame. The button and the code
 * field both lead to OnUpdatePasswordSelected. It checks the password length, then the email, then
 * the code, and stops with a modal message at the first failure. If all three pass, it shows a
 * busy indicator and passes the values on.
 */
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;
using Rectangle = Microsoft.Xna.Framework.Rectangle;

namespace Fentato.Dwergheim.UI.Screens.User
{
    /// <summary>
    /// Provides the Update Password button.  This is only
    /// intended to be called following the Lost Password
    /// sequence.
    /// </summary>
    public class UpdatePassword : AuthenticationScreen
    {
        /// <summary>
        /// These fields are set in AddFields and read when the update is submitted.
        /// </summary>
        private SecureTextField passwordField;
        private TextField emailField;
        private TextField codeField;

        /// <summary>
        /// Create the Update Password screen.
        /// </summary>
        /// <param name="authenticationSelecting">Handles the result.</param>
        /// <param name="email">The users email address.</param>
        /// <param name="screenSize">The size of the screen.</param>
        /// <param name="ui">Fentato UI for pushing windows.</param>
        /// <param name="uiTextureAtlas">Contains images for the control.</param>
        /// <param name="audio">Handles audio for the game.</param>
        public UpdatePassword(AuthenticationSelecting authenticationSelecting, string email, Point screenSize, UserInterface ui, SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio)
            : base(authenticationSelecting, screenSize, ui, uiTextureAtlas, audio)
        {
            AddFields(email);
        }

        /// <summary>
        /// Add the edit fields to the screen.
        /// </summary>
        /// <param name="email">The email address for signing in.</param>
        private void AddFields(string email)
        {
            // The column is centred horizontally, and its top sits 110 pixels above the frame's
            // vertical centre. For example, a frame at (0, 0, 1280, 720) with ControlWidth 400
            // gives x = 640 - 200 = 440 and y = 360 - 110 = 250.
            int centerX = Frame.X + (Frame.Width / 2);
            int centerY = Frame.Y + (Frame.Height / 2);
            int x = centerX - (ControlWidth / 2);
            int y = centerY - 110;
            var layout = new LinearLayout(new Rectangle(x, y, ControlWidth, ControlHeight * 5), Orientation.Vertical);

            var text = "A verification code has been sent to " + email + ". Please enter a new password and the verification code to update your password.";
            var textPanel = new TextPanel(new Rectangle(0, 0, ControlWidth, ControlHeight * 2), text, ContentAlignment.MiddleCenter);
            textPanel.Font = InformationFont;

            // Rectangle is a struct, so each FormLayout built from this frame gets its own copy.
            var frame = new Rectangle(0, 0, ControlWidth, ControlHeight);
            FormLayout emailLayout = new FormLayout(frame);
            Label emailLabel = new Label("Email: ", InformationFont);
            emailField = new TextField(new Rectangle(0, 0, FieldWidth, ControlHeight), null, true);
            emailLayout.AddChild(emailLabel);
            emailLayout.AddChild(emailField);
            // The email passed to the constructor is both shown in the message and used to prefill
            // this field.
            emailField.SetText(email);
            // Each label is sized to its text before being centred vertically within its row.
            emailLabel.SizeToFit();
            emailLabel.CenterYInParent();

            FormLayout passwordLayout = new FormLayout(frame);
            Label passwordLabel = new Label("New Password: ", InformationFont);
            // The email and password fields get no submit handler. Only the code field and the
            // button start the update.
            passwordField = new SecureTextField(new Rectangle(0, 0, FieldWidth, ControlHeight), null);
            passwordLayout.AddChild(passwordLabel);
            passwordLayout.AddChild(passwordField);
            passwordLabel.SizeToFit();
            passwordLabel.CenterYInParent();

            FormLayout codeLayout = new FormLayout(frame);
            Label codeLabel = new Label("Code: ");
            // The discard parameter ignores whatever the field passes, so both routes run the same
            // validation.
            codeField = new TextField(new Rectangle(0, 0, FieldWidth, ControlHeight), _ => OnUpdatePasswordSelected());
            codeLayout.AddChild(codeLabel);
            codeLayout.AddChild(codeField);
            codeLabel.SizeToFit();
            codeLabel.CenterYInParent();

            layout.AddChild(textPanel);
            layout.AddChild(emailLayout);
            layout.AddChild(passwordLayout);
            layout.AddChild(codeLayout);
            var buttonFrame = new Rectangle(0, 0, ControlWidth, ControlHeight);
            Button updatePasswordButton = CreateButton(buttonFrame, _ => OnUpdatePasswordSelected(), "Update Password");
            layout.AddChild(updatePasswordButton);

            AddChild(layout);
        }

        /// <summary>
        /// Confirms that all of the fields have valid data.
        /// </summary>
        private void OnUpdatePasswordSelected()
        {
            // This runs before any check, so it happens even when validation stops early.
            passwordField.HideText();
            // The checks run in order and return at the first failure, so only one message
            // appears. A 7-character password such as "abc1234" is rejected before the email or
            // code is looked at.
            if (passwordField.Text.Length < 8)
            {
                ShowModalMessage("Password must be at least 8 characters long.");
                return;
            }

            var email = emailField.Text;
            // Only an empty string is rejected. Text made only of spaces passes.
            if (email.Length == 0)
            {
                ShowModalMessage("Please enter an email address.");
                return;
            }

            var code = codeField.Text;
            if (code.Length == 0)
            {
                ShowModalMessage("Please enter the verification code.");
                return;
            }

            // The busy indicator is shown before the handoff, and this screen does not hide it
            // itself.
            ShowBusy("Updating password...");
            authenticationSelecting.OnUpdatePasswordSelected(email, passwordField.Text, code);
        }
    }
}
