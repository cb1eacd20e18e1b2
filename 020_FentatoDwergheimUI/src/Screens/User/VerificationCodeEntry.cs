using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using TexturePackerLoader;
using Microsoft.Xna.Framework;
using Rectangle = Microsoft.Xna.Framework.Rectangle;

namespace Fentato.Dwergheim.UI.Screens.User
{
    /// <summary>
    /// Provides the buttons that are used while
    /// entering a verification code received via email.
    /// </summary>
    public class VerificationCodeEntry : AuthenticationScreen
    {
        /// <summary>
        /// Fields are kept so the Verify and Resend handlers can read them after construction.
        /// </summary>
        private TextField verifyField;
        private TextField emailField;

        /// <summary>
        /// Gets the screen used for entering a verification code
        /// received via email so that a new account can be verified.
        /// </summary>
        /// <param name="authenticationSelecting">Handles the result.</param>
        /// <param name="message">A message that helps the user understand what is happening.</param>
        /// <param name="email">The email address of the user.</param>
        /// <param name="screenSize">The size of the screen.</param>
        /// <param name="ui">Fentato UI for pushing windows.</param>
        /// <param name="uiTextureAtlas">Contains images for the control.</param>
        /// <param name="audio">Handles audio for the game.</param>
        public VerificationCodeEntry(AuthenticationSelecting authenticationSelecting, string message, string email, Point screenSize, UserInterface ui, SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio)
            : base(authenticationSelecting, screenSize, ui, uiTextureAtlas, audio)
        {
            // The message is passed in by the caller so the same screen can explain why a code is
            // being asked for.
            AddFields(message, email);
        }

        /// <summary>
        /// Informs the user that the access code was re-sent.
        /// </summary>
        /// <param name="email">Tne new email.  Could have changed from the original.</param>
        public void OnResentAccessCode(string email)
        {
            // Busy was raised by the resend request, so it is cleared before the confirmation
            // modal appears.
            HideBusy();
            ShowModalMessage("Please check your email " + email + " for your new access code.");
            // The field is updated because the resend dialog may have used a different address
            // than the one first shown.
            emailField.SetText(email);
        }

        /// <summary>
        /// Add the edit fields to the screen.
        /// </summary>
        /// <param name="message">A message to help the user understand.</param>
        /// <param name="email">The email address for the signup.</param>
        private void AddFields(string message, string email)
        {
            int centerX = Frame.X + (Frame.Width / 2);
            int centerY = Frame.Y + (Frame.Height / 2);
            int x = centerX - (ControlWidth / 2);
            int y = centerY - 110;
            // Five control heights cover a one-and-a-half-row message and two form rows; the two
            // buttons follow after that.
            var layout = new LinearLayout(new Rectangle(x, y, ControlWidth, ControlHeight * 5), Orientation.Vertical);

            // Integer arithmetic: with ControlHeight 40 the panel is 40 * 3 / 2 = 60 pixels high.
            var label = new TextPanel(new Rectangle(0, 0, ControlWidth, ControlHeight * 3 / 2), message, ContentAlignment.MiddleCenter);
            label.Font = InformationFont;

            var frame = new Rectangle(0, 0, ControlWidth, ControlHeight);
            FormLayout emailLayout = new FormLayout(frame);
            Label emailLabel = new Label("Email: ", InformationFont);
            emailField = new TextField(new Rectangle(0, 0, FieldWidth, ControlHeight), null, true);
            emailLayout.AddChild(emailLabel);
            emailLayout.AddChild(emailField);
            emailLabel.SizeToFit();
            emailLabel.CenterYInParent();
            emailField.SetText(email);

            FormLayout verifyLayout = new FormLayout(frame);
            Label verifyLabel = new Label("Code: ", InformationFont);
            verifyField = new TextField(new Rectangle(0, 0, FieldWidth, ControlHeight), null, true);
            verifyLayout.AddChild(verifyLabel);
            verifyLayout.AddChild(verifyField);
            verifyLabel.SizeToFit();
            verifyLabel.CenterYInParent();

            layout.AddChild(label);
            layout.AddChild(emailLayout);
            layout.AddChild(verifyLayout);
            var buttonFrame = new Rectangle(0, 0, ControlWidth, ControlHeight);
            Button verifyButton = CreateButton(buttonFrame, _ => OnVerifySelected(), "Verify");
            Button resendButton = CreateButton(buttonFrame, _ => OnResendSelected(), "Resend Access Code");
            layout.AddChild(verifyButton);
            layout.AddChild(resendButton);

            AddChild(layout);
        }

        /// <summary>
        /// Handles the trigger of the Verify button.
        /// </summary>
        private void OnVerifySelected()
        {
            // No empty checks are made here; blank email or code are passed straight to the
            // handler.
            string email = emailField.Text;
            string code = verifyField.Text;
            ShowBusy("Verifying...");
            authenticationSelecting.OnVerifySignUpSelected(email, code);
        }

        /// <summary>
        /// Handles the trigger of the Resend button.
        /// </summary>
        private void OnResendSelected()
        {
            // Resend asks for the address in a modal rather than reusing the email field, so a
            // user can request a code for a different address.
            string message = "If you have already signed up but have not received an access code, please enter your email address to receive a new access code.";
            var emailLabel = "Email";
            var resendAction = new ModalAction("Resend", OnResendWithEmailSelected);
            // Cancel has no callback, so choosing it only closes the modal.
            var cancelAction = new ModalAction("Cancel");
            ShowModalTextField(message, emailLabel, new []{resendAction, cancelAction});
        }

        /// <summary>
        /// Handles the user entering the email for resending the access code.
        /// </summary>
        /// <param name="email">Email to send the code to.</param>
        private void OnResendWithEmailSelected(string email)
        {
            // Busy stays up until OnResentAccessCode is called with the result.
            ShowBusy("Resending email...");
            authenticationSelecting.OnResendAccessCodeSelected(email);
        }
    }
}
