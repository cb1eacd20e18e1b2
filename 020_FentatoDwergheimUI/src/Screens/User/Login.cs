/*
 * Builds a login form with email and password fields plus Log In, Sign Up and Reset Password
 * buttons, and forwards each choice to the AuthenticationSelecting passed in. Logging in goes
 * ahead only when both fields are non-empty; it masks the password and shows a busy message before
 * handing the credentials on. OnVerifiedSignUp and OnPasswordUpdated refill the email and show a
 * confirmation after those flows.
 */
using Fentato.Dwergheim.Shared;
using Fentato.MonoGameUI;
using Fentato.MonoGameUI.Layouts;
using Microsoft.Xna.Framework;
using TexturePackerLoader;
using Fentato.Dwergheim.Shared.UI;

namespace Fentato.Dwergheim.UI.Screens.User
{
	public class Login : AuthenticationScreen
	{
		SecureTextField passwordField;

		TextField emailField;

		/// <summary>
		/// Reads and writes the email field directly; the field exists once the constructor has run
		/// AddFields.
		/// </summary>
		public string Email
		{
			get
			{
				return this.emailField.Text;
			}
			set
			{
				this.emailField.SetText(value);
			}
		}

		public Login(AuthenticationSelecting authenticationSelecting, Microsoft.Xna.Framework.Point screenSize, UserInterface ui, SpriteSheet uiTextureAtlas, DwergheimAudioPlaying audio)
		: base(authenticationSelecting, screenSize, ui, uiTextureAtlas, audio)
		{
			this.AddFields();
		}

		public void OnVerifiedSignUp(string email)
		{
			this.emailField.SetText(email);
			this.ShowModalMessage("You have successfully signed up to Dwergheim. Please log in.");
		}

		public void OnPasswordUpdated(string email)
		{
			this.emailField.SetText(email);
			this.ShowModalMessage("Your password has been updated. Please log in.");
		}

		void AddFields()
		{
			// Centres a 344 by 220 form in Frame; a frame at 0,0 sized 1280 by 720 gives left 468
			// and top 250.
			var formLeft = Frame.X + Frame.Width / 2 - 172;
			var formTop = Frame.Y + Frame.Height / 2 - 110;
			var stackLayout = new LinearLayout(
				new Rectangle(formLeft, formTop, 344, 220),
				Orientation.Vertical,
				6);

			// TextField for email

			var formBounds = new Rectangle(0, 0, 344, 44);

			var emailLayout = new FormLayout(formBounds);
			var emailLabel = new Label(
				"Email: ",
				Layout.InformationFont
			);
			var fieldBounds = new Rectangle(0, 0, FieldWidth, formBounds.Height);
			emailField = new TextField(fieldBounds, null, true);

			emailLayout.AddChild(emailLabel);
			emailLayout.AddChild(emailField);
			// Each label is sized to its text and centred vertically once it sits in its form row.
			emailLabel.SizeToFit();
			emailLabel.CenterYInParent();

			// TextField for password

			var passwordLayout = new FormLayout(formBounds);
			var passwordLabel = new Label(
				"Password: ",
				Layout.InformationFont
			);

			// Submitting from the password field runs the same login path as the Log In button.
			passwordField = new SecureTextField(
			    fieldBounds,
				_ => this.OnLogInSelected()
			);
			passwordLayout.AddChild(passwordLabel);
			passwordLayout.AddChild(passwordField);
			passwordLabel.SizeToFit();
			passwordLabel.CenterYInParent();

			// Add the form

			stackLayout.AddChild(emailLayout);
			stackLayout.AddChild(passwordLayout);

			// Add log in, sign up and forgotten password buttons

			var buttonBounds = new Rectangle(0, 0, 344, 44);
			var loginButton = CreateButton(
				buttonBounds,
				_ => this.OnLogInSelected(),
				"Log In"
			);

			var haveAccountLabel = new Label(
				"Don't have an account?",
				Layout.InformationFont
			);
			var signUpButton = CreateButton(
				buttonBounds,
				_ => this.authenticationSelecting.OnShowSignUpSelected(),
				"Sign Up"
			);

			var resetPasswordLabel = new Label(
				"Forgotten password?",
				Layout.InformationFont
			);
			var resetPasswordButton = CreateButton(
				buttonBounds,
				_ => this.OnForgottenPasswordSelected(),
				"Reset Password"
			);

			stackLayout.AddChild(loginButton);
			stackLayout.AddChild(haveAccountLabel);
			stackLayout.AddChild(signUpButton);
			stackLayout.AddChild(resetPasswordLabel);
			stackLayout.AddChild(resetPasswordButton);

			this.AddChild(stackLayout);
		}

		void OnLogInSelected()
		{
			// If either field is empty the click does nothing, and no message is shown.
			if (emailField.Text.Length > 0 && passwordField.Text.Length > 0)
			{
				// The password is masked before the busy overlay goes up and the request is sent.
				this.passwordField.HideText();
				this.ShowBusy("Logging in...");
				this.authenticationSelecting.OnLoginSelected(
					email: emailField.Text,
					password: passwordField.Text
				);
			}
		}

		void OnForgottenPasswordSelected()
		{
			const string emailPrompt = "Please enter your email to begin resetting your password.";
			const string promptLabel = "Email: ";
			// The reset action takes the string entered in the modal text field and passes it to
			// OnResetPasswordSelected.
			var resetAction = new ModalAction("Reset", this.OnResetPasswordSelected);

			this.passwordField.HideText();
			this.ShowModalTextField(emailPrompt, promptLabel, resetAction);
		}

		void OnResetPasswordSelected(string email)
		{
			this.passwordField.HideText();
			this.ShowBusy("Resetting password...");
			// The email is passed on as typed, with no check for an empty value.
			this.authenticationSelecting.OnResetPasswordSelected(email);
		}
	}
}
